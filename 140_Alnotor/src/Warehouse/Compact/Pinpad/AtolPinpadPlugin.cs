/*
 * Runs card payments, refunds and reconciliation on an Atol pinpad through a bound plugin service.
 * Every public operation follows the same order: load settings, release the cash register, then
 * wait up to 40 seconds for OnServiceConnected to supply the binder. Purchase and refund first
 * call checkReconciliation, which performs an automatic reconciliation once per day, tracked by a
 * flag file holding the last run's date. All outcomes are reported back through pinpadAction.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Alnotor.Warehouse.Compact.Plugins;
using Com.Alnotor.Plugin;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Alnotor.Compact.CustomSettings;
using Alnotor.CompactForms;
using Alnotor.Warehouse.WirelessDevices;
using MagId;
using Exception = System.Exception;


namespace Alnotor.Warehouse.Compact.Pinpad
{
	class AtolPinpadPlugin : PluginManagerBase<AtolPinpadPluginConnection>
	{
		private const string intentName = "com.alnotor.intent.pinpadPluginAtol";
		private const string pluginName = "com.alnotor.android.ZalvaVik.v3.AtolPinpad";

		public AtolPinpadPluginConnection GetPluginConnection()
		{
			// The same intent string is passed as both arguments to the base class lookup.
			return GetRemoteService(intentName, intentName);
		}
		
		#region PluginManagerBase

		protected override AtolPinpadPluginConnection CreatePluginConnection()
		{
			return new AtolPinpadPluginConnection();
		}

		#endregion
	}

	class AtolPinpadPluginConnection : Java.Lang.Object, IPluginConnection, IServiceConnection, IPinpadService
	{
		/// <summary>
		/// Maps the configured pinpad type description to the reader type code sent to the plugin.
		/// Any description not listed here makes translateReaderType throw.
		/// </summary>
		private static Dictionary<string, string> pinpadTypes = new Dictionary<string, string>
		{
			{"60Ф", "75"},
		};

		internal IPinpadAction pinpadAction = null;
		private IPluginInterop _pinpad = null;
		/// <summary>
		/// Set by LoadSettings. Each public operation checks it right after loading and stops with
		/// an error when it is false.
		/// </summary>
		private	bool OK = false;
		private string readerAddress = "";
		private string readerType = "";
		/// <summary>
		/// Created on the first wait and reset before each later one. It is the only link between
		/// WaitForServiceConnected and the binder callback.
		/// </summary>
		private System.Threading.ManualResetEvent serviceConnectMre;

		#region IPluginConnection

		public bool IsConnected
		{
			// True from OnServiceConnected until OnServiceDisconnected clears the interface.
			get { return _pinpad != null; }
		}

		#endregion

		#region IServiceConnection
		
		public void OnServiceConnected(ComponentName name, IBinder service)
		{
			// Storing the interface before calling Set ensures the waiting thread sees a non-null
			// _pinpad when it wakes.
			_pinpad = IPluginInteropStub.AsInterface(service);
			if (serviceConnectMre != null)
				serviceConnectMre.Set();
		}

		public void OnServiceDisconnected(ComponentName name)
		{
			_pinpad = null;
		}
		
		#endregion

		/// <summary>
		/// Returns 0 on success, -1 when the settings or the reconciliation fail, and -2 when the
		/// reconciliation succeeded but its date could not be recorded.
		/// </summary>
		public int Reconciliation()
		{
			LoadSettings();
			if (!OK)
			{
				pinpadAction.FinishByError(LR.Get("Error downloading settings"));
				return -1;
			}
			
			CleanupConnection();
			pinpadAction.ShowState(LR.Get("Connecting to the service..."));
			WaitForServiceConnected(40000);
			
			// Passing true makes ReconciliationInner report success itself. On failure it has
			// already reported, so only the code is returned here.
			if (ReconciliationInner(true) == 0)
			{
                if (!WriteFlagFile())
                    return -2;
				return 0;
			}
			else
			{
				return -1;
			}
		}


		/// <summary>
		/// When processResult is false, success is left unreported so a purchase or refund can
		/// continue afterwards. Failures are always reported through Finish(false, ...). If Invoke
		/// itself throws, the message passed is null.
		/// </summary>
		private int ReconciliationInner(bool processResult)
		{
			string resultString = null;
			if (_pinpad != null)
			{
				try
				{
					pinpadAction.ShowState(LR.Get("Data reconciliation..."));
					resultString = _pinpad.Invoke("reconciliation", new string[] { readerAddress, readerType, getPrintReportParam() });
					// The plugin reply counts as successful only when it begins with "OK". Any
					// other text is logged and becomes a failure.
					if (!resultString.StartsWith("OK"))
					{
						Log.Write(resultString);
						throw new Exception(LR.Get("Data reconciliation attempt failed"));
					}
				}
				catch (Exception e)
				{
					if (Log.IsInitialized) Log.Write(e);
					pinpadAction.Finish(false, resultString);
					return -1;
				}
			}
			else
			{
				pinpadAction.Finish(false, LR.Get("Error during reconciliation: pinpad is null"));
				return -1;
			}
			if (processResult) pinpadAction.Finish(true, null);
			return 0;
		}

		/// <summary>
		/// Reads the session key "PrintReport" and falls back to the localized "Print Report" key
		/// when the first is missing or empty. It returns "1" only for "1" or any casing of "true",
		/// so "TRUE" gives "1" while "yes" or a missing value gives "0".
		/// </summary>
		private string getPrintReportParam()
		{
			string resultString = null;
			resultString = getParam("PrintReport");
			if ((resultString == null) || (resultString == "") )
			{
				resultString = getParam(LR.Get("Print Report"));
			}
			
			if ((resultString != null) && (resultString != ""))
			{
				if ((resultString == "1") || string.Equals(resultString, "true", StringComparison.OrdinalIgnoreCase))
				{
					return "1";
				}
			}
			return "0";

		}
		
		private string getParam(string paramName)
		{
			string resultString = null;
			if (pinpadAction.Session.Contains(paramName))
			{
				resultString = pinpadAction.Session[paramName].ToString();
			}
			return resultString;
		}

		/// <summary>
		/// Проверяем, что сверка была произведена сегодня:
		/// если файл не существует - производим сверку
		/// если файл существует - проверяем в нем день и месяц 
		///    если день и месяц не сегодняшние - производим сверку
		///    если день и месяц сегодняшние - возвращаем true
		/// </summary>
		/// <returns></returns>
		private bool checkReconciliation()
		{
		    string flagFileName = GetFlagFileName();
		    string txt = File.Exists(flagFileName) ? File.ReadAllText(flagFileName) : null;
		    // The flag file holds DateTime.Now.Date in invariant format, MM/dd/yyyy followed by
		    // the time, so characters 3 and 4 are the day digits. Only the day is compared with
		    // today.
		    if (string.IsNullOrEmpty(txt) || txt.Substring(3, 2) != DateTime.Now.Day.ToString("00"))
		    {
		        //ночь прошла, сверку надо автоматически сделать
		        if (ReconciliationInner(false) == 0)
		            return WriteFlagFile();
                return false;
            }

            return true;
        }

	    private static string GetFlagFileName()
	    {
	        return Path.Combine(Alnotor.Warehouse.PathConfiguration.DatabaseConfigurationPath, "AtolActivity.last");
	    }

	    private static bool WriteFlagFile()
	    {
	        try
	        {
	            string flagFileName = GetFlagFileName();
	            // Writes only the date part, so the time portion is always midnight.
	            File.WriteAllText(flagFileName, DateTime.Now.Date.ToString(CultureInfo.InvariantCulture));
	            return true;
	        }
	        catch (Exception)
	        {
	            return false;
	        }
        }

	    public void PaymentReversal(PinpadPaymentReversalArgs args)
		{
			LoadSettings();
			if (!OK)
			{
				pinpadAction.FinishByError(LR.Get("Error downloading settings"));
				return;
			}
			
			CleanupConnection();
			pinpadAction.ShowState(LR.Get("Connecting to the service..."));
			WaitForServiceConnected(40000);
			if (_pinpad != null)
			{
				try
				{
					// When an automatic reconciliation is needed and fails, no refund is
					// attempted. The failure has already been reported by ReconciliationInner.
					if (checkReconciliation())
					{
						pinpadAction.ShowState(LR.Get("Processing return... "));
						PinpadPluginHelper.processReverceResult(_pinpad.Invoke("reverce", new string[] {args.Amount.ToString(), args.TransId, readerAddress, readerType, ""}), pinpadAction);
					}
				}
				catch (Exception e)
				{
					if(Log.IsInitialized) Log.Write(e);
					pinpadAction.FinishByError(LR.Get("Unknown error processing payment"));
				}
			}
			else
			{
				pinpadAction.FinishByError(LR.Get("Payment processing error: pinpad is null"));
			}
		}

		public void Purchase()
		{
			try
			{
				LoadSettings();
				if (!OK)
				{
					pinpadAction.FinishByError(LR.Get("Error downloading settings"));
					return;
				}
				
				CleanupConnection();
				pinpadAction.ShowState(LR.Get("Connecting to the service..."));
				WaitForServiceConnected(40000);

				if (_pinpad != null)
				{
					try
					{
						if (checkReconciliation())
						{
							decimal amount = pinpadAction.GetAmount();
							pinpadAction.ShowState(LR.Get("Processing payment... "));
							// The amount is formatted with the invariant culture so the plugin
							// receives a dot as the decimal separator whatever the device locale.
							// Parsing the reply and reporting it are handled by
							// processPurchaseResult.
							PinpadPluginHelper.processPurchaseResult(_pinpad.Invoke("purchase", new string[] {amount.ToString(CultureInfo.InvariantCulture), readerAddress, readerType, ""}), amount, pinpadAction);
						}
					}
					catch (Exception e)
					{
						if(Log.IsInitialized) Log.Write(e);
						pinpadAction.FinishByError(LR.Get("Unknown error processing payment"));
					}
				}
				else
				{
					// Reached when the 40 second wait ends without OnServiceConnected having
					// supplied the binder.
					pinpadAction.FinishByError(LR.Get("No service connection"), false, -1);
				}
			}
			catch
			{
			}
		}

		private void CleanupConnection()
		{
			pinpadAction.ShowState(LR.Get("Releasing the connection... "));
			// The cash register connection is released before the pinpad service is used. This
			// happens on every operation, even when the binder is already connected.
			CashRegister cashRegister = CommonDevice.Current.GetCashRegister();
			if (cashRegister != null) cashRegister.Disconnect();
		}

		private void LoadSettings()
		{
			try
			{
				// The type defaults to "60Ф". An unknown type throws inside translateReaderType,
				// which the catch below turns into OK = false.
				readerType = translateReaderType(PinpadServiceBase.GetFromGlobalVars("AtolPinpadType", "60Ф").ToString());
				readerAddress = null;
				// The reader address may arrive either as a wireless device entry or as a plain
				// string. Any other value, including null, leaves OK false.
				var receiver = pinpadAction.Session.FindTemplateValue(pinpadAction.BluetoothDevice);
				if (receiver is WirelessDeviceView)
				{
					readerAddress = (receiver as WirelessDeviceView).Address;
				}
				else if (receiver is string)
				{
					readerAddress = receiver as string;
				}
				else
				{
					OK = false;
					return;
				}
				OK = true;
			}
			catch (Exception e)
			{
				Log.Write("error loading settings for Atol pinpad plugin:  readerType=" + readerType + ", readerAddress=" + readerAddress);
				Log.Write(e);
				OK = false;
			}
		}

		private string translateReaderType(string description)
		{
			if (pinpadTypes.ContainsKey(description))
			{
				return pinpadTypes[description];
			}
			else
			{
				throw new Exception(string.Format(LR.Get("Unknown pinpad type: '{0}'"), description));
			}
		}

		/// <summary>
		/// Returns immediately when already bound. Otherwise it blocks the calling thread until
		/// OnServiceConnected sets the event or the timeout in milliseconds expires. After a
		/// timeout _pinpad stays null, and each caller checks that itself.
		/// </summary>
		private void WaitForServiceConnected(int timeout)
		{
			if(_pinpad != null)
				return;
			
			if(serviceConnectMre == null)
				serviceConnectMre = new System.Threading.ManualResetEvent(false);
			else serviceConnectMre.Reset();
			
			serviceConnectMre.WaitOne(timeout);
		}
	}
}
