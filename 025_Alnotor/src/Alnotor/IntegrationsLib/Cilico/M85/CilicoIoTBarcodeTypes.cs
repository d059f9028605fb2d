/*
 * Pushes scanner defaults to the Cilico M85 and works out the symbology of each scanned barcode.
 * First-run setup uses three channels: a reflected call into the TMS scanner service class, a
 * Binder transaction to the bound ScanServer, and setting broadcasts for trimming, terminator and
 * receive model. Resolve checks a fixed list of intent extras and maps their text through a
 * case-insensitive table, falling back to a guess from the barcode length. The scanner class calls
 * these static methods from its construction and from its pause and resume handlers.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Dalvik.SystemInterop;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Core.DeviceDependency;

namespace Alnotor.IntegrationsLib.Cilico.M85
{
	internal static class CilicoIoTBarcodeTypes
	{
		private const string OlcScanPackageName = "com.olc.scan";
		private const string TmsScannerApkPath = "/system/priv-app/ScanServerR/ScanServerR.apk";
		private const string TmsScannerLibraryApkPath = "/system/app/library_olc_scan/library_olc_scan.apk";
		private const string TmsScannerServiceClass = "com.tms.scanner.service.ScannerService";
		private const string ScanServerAction = "com.olc.scan.ScanServer";
		private const string ScanServerInterfaceDescriptor = "com.olc.scan.IScanServer";
		private const string ScanSettingsConfigAction = "com.scan.setting.scansettinsconfig";
		private const string ScanSettingsConfigTagExtra = "PARAME_TAG";
		private const string ScanSettingsConfigStateExtra = "PARAME_STATE";
		private const string BarcodeReceiveModelTag = "setBarcodeReceiveModel";
		private const string TerminatorAction = "android.intent.TERMINATOR";
		private const string TrimLeftAction = "android.intent.action.TRIMLEFT";
		private const string TrimRightAction = "android.intent.action.TRIMRIGHT";
		private const int BarcodeReceiveModelBroadcast = 2;
		private const int BarcodeReceiveModelFastAndBroadcast = 3;
		private const int SetCm30ScanParamTransaction = 44;
		private const int TmsUpca = 0x01;
		private const int TmsUpca2 = 0x40;
		private const int TmsUpca5 = 0x41;
		private const int TmsUpcaSystemCharacter = 0x3F;
		private const int TmsEnable = 1;
		private const int TerminatorEnter = 1;
		private const int DisableTrim = 0;
		private const int ScanServerBindTimeoutMilliseconds = 2000;
		private const string UpcaCodeName = "UPCA";
		private const string SysDataParamName = "SysData";
		private const string UsSysDataParamName = "UsSysData";
		private const string OnlyDataParamName = "OnlyData";
		private const string EnabledValue = "1";
		private const string DisabledValue = "0";

		/// <summary>
		/// Resolve tries these names in this order, so a known value under an earlier name wins
		/// over later ones.
		/// </summary>
		private static readonly string[] BarcodeTypeExtraNames =
		{
			"type",
			"BARTYPE",
			"BARNAME",
			"BARBYTE",
			"symbologyID",
			"symbology_id",
			"symbology",
			"barcode_type",
			"barcodeType",
			"CODE_TYPE",
			"code_type",
			"SCAN_BARCODE_TYPE"
		};
		/// <summary>
		/// Keys cover numeric codes and symbology names in several spellings. The comparer ignores
		/// case, so upc-a and UPC-A hit the same entry, and MapTypeString trims the key before
		/// lookup.
		/// </summary>
		private static readonly Dictionary<string, BarcodeType> BarcodeTypesByCode = new Dictionary<string, BarcodeType>(StringComparer.OrdinalIgnoreCase)
		{
			{ "0", BarcodeType.Code39 },
			{ "1", BarcodeType.UPCA },
			{ "2", BarcodeType.UPCE },
			{ "3", BarcodeType.EAN13 },
			{ "4", BarcodeType.EAN8 },
			{ "6", BarcodeType.Interleaved25 },
			{ "7", BarcodeType.Codabar },
			{ "8", BarcodeType.Code128 },
			{ "9", BarcodeType.Code93 },
			{ "10", BarcodeType.Code11 },
			{ "11", BarcodeType.MSI },
			{ "12", BarcodeType.UPCE1 },
			{ "14", BarcodeType.GS1_128 },
			{ "15", BarcodeType.PDF417 },

			{ "292", BarcodeType.DataMatrix },
			{ "293", BarcodeType.QRCode },
			{ "338", BarcodeType.GS1_DataBarOnLimited },
			{ "339", BarcodeType.GS1_DataBarLimited },
			{ "340", BarcodeType.GS1_DataBarExpanded },

			{ "EAN-8", BarcodeType.EAN8 },
			{ "EAN8", BarcodeType.EAN8 },
			{ "EAN-13", BarcodeType.EAN13 },
			{ "EAN13", BarcodeType.EAN13 },
			{ "EAN-13 + 2 SUPPLEMENTA", BarcodeType.EAN13_2 },
			{ "EAN-13 + 2 SUPPLEMENTAL", BarcodeType.EAN13_2 },
			{ "EAN13+2", BarcodeType.EAN13_2 },
			{ "EAN-13 + 5 SUPPLEMENTA", BarcodeType.EAN13_5 },
			{ "EAN-13 + 5 SUPPLEMENTAL", BarcodeType.EAN13_5 },
			{ "EAN13+5", BarcodeType.EAN13_5 },
			{ "UPC-A", BarcodeType.UPCA },
			{ "UPCA", BarcodeType.UPCA },
			{ "UPC-A + 2 SUPPLEMENTA", BarcodeType.UPCA2 },
			{ "UPC-A + 2 SUPPLEMENTAL", BarcodeType.UPCA2 },
			{ "UPC-A +2", BarcodeType.UPCA2 },
			{ "UPCA+2", BarcodeType.UPCA2 },
			{ "UPC-A + 5 SUPPLEMENTA", BarcodeType.UPCA5 },
			{ "UPC-A + 5 SUPPLEMENTAL", BarcodeType.UPCA5 },
			{ "UPC-A +5", BarcodeType.UPCA5 },
			{ "UPCA+5", BarcodeType.UPCA5 },
			{ "UPC-E", BarcodeType.UPCE },
			{ "UPCE", BarcodeType.UPCE },
			{ "UPCE0", BarcodeType.UPCE },
			{ "UPC-E1", BarcodeType.UPCE1 },
			{ "UPCE1", BarcodeType.UPCE1 },
			{ "CODE128", BarcodeType.Code128 },
			{ "CODE 128", BarcodeType.Code128 },
			{ "CODE39", BarcodeType.Code39 },
			{ "CODE 39", BarcodeType.Code39 },
			{ "CODE93", BarcodeType.Code93 },
			{ "CODE 93", BarcodeType.Code93 },
			{ "CODE11", BarcodeType.Code11 },
			{ "CODE 11", BarcodeType.Code11 },
			{ "CODABAR", BarcodeType.Codabar },
			{ "ITF", BarcodeType.Interleaved25 },
			{ "IATA25", BarcodeType.Interleaved25 },
			{ "INTERLEAVED2OF5", BarcodeType.Interleaved25 },
			{ "INTERLEAVED 2 OF 5", BarcodeType.Interleaved25 },
			{ "GS1128", BarcodeType.GS1_128 },
			{ "GS1-128", BarcodeType.GS1_128 },
			{ "EAN128", BarcodeType.GS1_128 },
			{ "EAN-128", BarcodeType.GS1_128 },
			{ "PDF417", BarcodeType.PDF417 },
			{ "PDF-417", BarcodeType.PDF417 },
			{ "DM", BarcodeType.DataMatrix },
			{ "DATAMATRIX", BarcodeType.DataMatrix },
			{ "DATA MATRIX", BarcodeType.DataMatrix },
			{ "QRCODE", BarcodeType.QRCode },
			{ "QR CODE", BarcodeType.QRCode },
			{ "QR", BarcodeType.QRCode },
			{ "GS1_DATABAR_14", BarcodeType.GS1_DataBarOnLimited },
			{ "GS1 DATABAR-14", BarcodeType.GS1_DataBarOnLimited },
			{ "GS1 DATABAR 14", BarcodeType.GS1_DataBarOnLimited },
			{ "GS1_DATABAR_LIMITED", BarcodeType.GS1_DataBarLimited },
			{ "GS1 DATABAR LIMITED", BarcodeType.GS1_DataBarLimited },
			{ "GS1_DATABAR_EXPANDED", BarcodeType.GS1_DataBarExpanded },
			{ "GS1 DATABAR EXPANDED", BarcodeType.GS1_DataBarExpanded }
		};

		/// <summary>
		/// Runs every setup step in order. The TMS and ScanServer steps catch and log their own
		/// failures, so a missing vendor service does not stop the broadcasts that follow. The
		/// scanner runs this again on its retries, so it must tolerate repeats.
		/// </summary>
		internal static void EnableFirstRunDefaults(Context context)
		{
			Log.Write("CilicoM85Integration FirstRun barcode defaults setup started", Log.LogType.Debug);
			ApplyTmsUpcaDefaults(context);
			SetCm30UpcaSystemCharacterMode(context);
			DisableBarcodeTrimming(context);
			EnableEnterTerminator(context);
			SetBarcodeReceiveModel(context, BarcodeReceiveModelBroadcast);
			Log.Write("CilicoM85Integration FirstRun barcode defaults setup finished", Log.LogType.Debug);
		}

		/// <summary>
		/// Selects the broadcast-only receive model; the scanner calls this on resume, before
		/// registering its receiver.
		/// </summary>
		internal static void EnableAppReceiveMode(Context context)
		{
			SetBarcodeReceiveModel(context, BarcodeReceiveModelBroadcast);
		}

		/// <summary>
		/// Selects the fast-and-broadcast receive model; the scanner calls this on pause, after it
		/// stops listening.
		/// </summary>
		internal static void EnableExternalReceiveMode(Context context)
		{
			SetBarcodeReceiveModel(context, BarcodeReceiveModelFastAndBroadcast);
		}

		/// <summary>
		/// Returns the first known type found in the listed extras, with UPC-A refined by length;
		/// with no usable extra it guesses from the length alone. Example: extra type = "1" maps to
		/// UPCA, and a 14-character barcode turns that into UPCA2; with no extras, a 13-character
		/// barcode gives EAN13.
		/// </summary>
		internal static BarcodeType Resolve(Intent intent, string barcode)
		{
			if (intent == null)
				return BarcodeType.Unknown;

			foreach (var extraName in BarcodeTypeExtraNames)
			{
				// An extra that is present but empty or unmapped does not stop the search; the
				// loop moves on to the next name.
				if (!intent.HasExtra(extraName))
					continue;

				var barcodeType = MapTypeString(ReadExtraAsString(intent, extraName));
				if (barcodeType != BarcodeType.Unknown)
					return RefineUpcaByLength(barcode, barcodeType);
			}

			return InferFromLength(barcode);
		}

		/// <summary>
		/// The setting goes out as a tag/state pair, with the model number sent as a string.
		/// </summary>
		private static void SetBarcodeReceiveModel(Context context, int receiveModel)
		{
			var intent = new Intent(ScanSettingsConfigAction);
			intent.PutExtra(ScanSettingsConfigTagExtra, BarcodeReceiveModelTag);
			intent.PutExtra(ScanSettingsConfigStateExtra, receiveModel.ToString());
			context.SendBroadcast(intent);
			Log.Write($"CilicoM85Integration barcode receive model sent: {receiveModel}", Log.LogType.Debug);
		}

		/// <summary>
		/// Binds to the ScanServer, waits for its binder and sets three UPC-A parameters. A bind
		/// failure, a timeout or any exception is logged and ends the method without rethrowing.
		/// </summary>
		private static void SetCm30UpcaSystemCharacterMode(Context context)
		{
			ServiceConnection connection = null;
			var isBound = false;

			try
			{
				var serverConnection = new ScanServerConnection();
				connection = new ServiceConnection(serverConnection);
				var intent = new Intent(ScanServerAction);
				intent.SetPackage(OlcScanPackageName);
				// BindService only reports whether binding started; the binder itself arrives
				// later through ScanServerConnection.
				isBound = context.BindService(intent, connection, Bind.AutoCreate);
				if (!isBound)
				{
					Log.Write("CilicoM85Integration ScanServer bind failed", Log.LogType.Error);
					return;
				}

				// Blocks the calling thread for up to 2000 ms waiting for OnServiceConnected. If
				// the service disconnects first, the task faults and Wait throws, which the catch
				// below logs.
				if (!serverConnection.BinderTask.Wait(ScanServerBindTimeoutMilliseconds))
				{
					Log.Write("CilicoM85Integration ScanServer bind timeout", Log.LogType.Error);
					return;
				}

				// SysData is turned on while UsSysData and OnlyData are turned off; each result
				// code is only logged inside SetCm30ScanParam.
				var scanServer = serverConnection.BinderTask.Result;
				SetCm30ScanParam(scanServer, UpcaCodeName, SysDataParamName, EnabledValue);
				SetCm30ScanParam(scanServer, UpcaCodeName, UsSysDataParamName, DisabledValue);
				SetCm30ScanParam(scanServer, UpcaCodeName, OnlyDataParamName, DisabledValue);
				Log.Write("CilicoM85Integration CM30 UPC-A data mode set to SystemCharacter + DATA", Log.LogType.Debug);
			}
			catch (System.Exception ex)
			{
				Log.Write("CilicoM85Integration CM30 UPC-A data mode setup failed", ex, Log.LogType.Error);
			}
			finally
			{
				// Unbinds only when BindService reported success, whether the method returned
				// early, finished or failed.
				if (isBound && connection != null)
				{
					try
					{
						context.UnbindService(connection);
					}
					catch (System.Exception ex)
					{
						Log.Write("CilicoM85Integration ScanServer unbind failed", ex, Log.LogType.Error);
					}
				}
			}
		}

		/// <summary>
		/// Sends one parameter as a raw Binder transaction: the interface token, then code name,
		/// parameter name and value as strings. Parcel fields are read back in write order, so this
		/// order must not change. Returns the int the service replies with, or -1 when Transact
		/// reports failure.
		/// </summary>
		private static int SetCm30ScanParam(IBinder scanServer, string codeName, string paramName, string value)
		{
			var request = Parcel.Obtain();
			var reply = Parcel.Obtain();
			try
			{
				request.WriteInterfaceToken(ScanServerInterfaceDescriptor);
				request.WriteString(codeName);
				request.WriteString(paramName);
				request.WriteString(value);
				// Flags 0 make this a two-way call, so reply is filled before Transact returns.
				var isSent = scanServer.Transact(SetCm30ScanParamTransaction, request, reply, 0);
				if (!isSent)
				{
					Log.Write($"CilicoM85Integration CM30 scan parameter transact failed: {codeName}.{paramName}={value}", Log.LogType.Error);
					return -1;
				}

				// Throws if the service wrote an exception into the reply; that exception reaches
				// the caller's catch.
				reply.ReadException();
				var result = reply.ReadInt();
				Log.Write($"CilicoM85Integration CM30 scan parameter set: {codeName}.{paramName}={value}, result={result}", Log.LogType.Debug);
				return result;
			}
			finally
			{
				// Parcels come from a pool and are returned to it on every path, including
				// exceptions.
				reply.Recycle();
				request.Recycle();
			}
		}

		/// <summary>
		/// Loads the TMS scanner service class and creates an instance with its no-argument
		/// constructor. It then passes one map of four UPC-A settings through setScannerConfigItem.
		/// If that method is absent, result is null and is only logged; exceptions are caught and
		/// logged.
		/// </summary>
		private static void ApplyTmsUpcaDefaults(Context context)
		{
			try
			{
				var scannerService = LoadTmsScannerServiceClass(context);
				var scannerServiceObject = scannerService.NewInstance();
				var configItems = new Java.Util.HashMap();
				PutTmsSetting(configItems, TmsUpca, TmsEnable);
				PutTmsSetting(configItems, TmsUpca2, TmsEnable);
				PutTmsSetting(configItems, TmsUpca5, TmsEnable);
				PutTmsSetting(configItems, TmsUpcaSystemCharacter, TmsEnable);

				var setMethod = FindMethod(scannerService, "setScannerConfigItem", 1);
				var result = setMethod?.Invoke(scannerServiceObject, configItems);
				Log.Write($"CilicoM85Integration TMS UPC defaults result: {result}", Log.LogType.Debug);
			}
			catch (System.Exception ex)
			{
				Log.Write("CilicoM85Integration TMS UPC defaults failed", ex, Log.LogType.Error);
			}
		}

		/// <summary>
		/// First tries a DexClassLoader over both system APKs, joined with ':' as the dex path
		/// separator, with a private app directory for optimized output. If that throws, it loads
		/// the class through the scan package's context instead. Failures in that fallback
		/// propagate to ApplyTmsUpcaDefaults.
		/// </summary>
		private static Java.Lang.Class LoadTmsScannerServiceClass(Context context)
		{
			try
			{
				var optimizedDirectory = context.GetDir("cilico_m85_tms_dex", FileCreationMode.Private);
				var loader = new DexClassLoader($"{TmsScannerApkPath}:{TmsScannerLibraryApkPath}", optimizedDirectory.AbsolutePath, null, context.ClassLoader);
				Log.Write("CilicoM85Integration TMS class loaded by DexClassLoader", Log.LogType.Debug);
				return loader.LoadClass(TmsScannerServiceClass);
			}
			catch (System.Exception ex)
			{
				Log.Write("CilicoM85Integration TMS DexClassLoader failed, trying package context", ex, Log.LogType.Error);
			}

			var appContext = context.CreatePackageContext(OlcScanPackageName, PackageContextFlags.IncludeCode | PackageContextFlags.IgnoreSecurity);
			Log.Write("CilicoM85Integration TMS class loaded by package context", Log.LogType.Debug);
			return appContext.ClassLoader.LoadClass(TmsScannerServiceClass);
		}

		/// <summary>
		/// Keys and values are boxed as java.lang.Short; an int outside the short range would wrap
		/// during the cast.
		/// </summary>
		private static void PutTmsSetting(Java.Util.HashMap configItems, int parameter, int value)
		{
			configItems.Put(new Java.Lang.Short((short)parameter), new Java.Lang.Short((short)value));
		}

		/// <summary>
		/// Returns the first public method matching the name and parameter count, so overloads with
		/// the same count are not told apart. Returns null and logs an error when nothing matches.
		/// </summary>
		private static Java.Lang.Reflect.Method FindMethod(Java.Lang.Class javaClass, string methodName, int parameterCount)
		{
			foreach (var method in javaClass.GetMethods())
			{
				if (method?.Name == methodName && method.GetParameterTypes()?.Length == parameterCount)
					return method;
			}

			Log.Write($"CilicoM85Integration method not found: {javaClass.Name}.{methodName}/{parameterCount}", Log.LogType.Error);
			return null;
		}

		private static void EnableEnterTerminator(Context context)
		{
			var intent = new Intent(TerminatorAction);
			// The extra key is the action string itself, carrying the int code TerminatorEnter.
			intent.PutExtra(TerminatorAction, TerminatorEnter);
			context.SendBroadcast(intent);
			Log.Write("CilicoM85Integration scanner enter terminator sent", Log.LogType.Debug);
		}

		private static void DisableBarcodeTrimming(Context context)
		{
			SendIntSetting(context, TrimLeftAction, DisableTrim);
			SendIntSetting(context, TrimRightAction, DisableTrim);
			Log.Write("CilicoM85Integration scanner barcode trimming disabled", Log.LogType.Debug);
		}

		/// <summary>
		/// Same pattern as the terminator broadcast: the action string doubles as the extra key for
		/// the int value.
		/// </summary>
		private static void SendIntSetting(Context context, string action, int value)
		{
			var intent = new Intent(action);
			intent.PutExtra(action, value);
			context.SendBroadcast(intent);
		}

		/// <summary>
		/// Tries a string extra first. If that is null or empty, it falls back to the raw bundle
		/// value's ToString, so an int extra of 8 becomes "8". A missing value or a failed read
		/// comes back empty or null, and MapTypeString treats both as Unknown.
		/// </summary>
		private static string ReadExtraAsString(Intent intent, string extraName)
		{
			try
			{
				var value = intent.GetStringExtra(extraName);
				if (!string.IsNullOrEmpty(value))
					return value;

				if (intent.Extras != null && intent.Extras.ContainsKey(extraName))
					return intent.Extras.Get(extraName)?.ToString();
			}
			catch (System.Exception ex)
			{
				Log.Write($"Cilico M85 barcode type extra read failed for '{extraName}'", ex);
			}

			return string.Empty;
		}

		/// <summary>
		/// Blank input is Unknown; otherwise the trimmed text is looked up, so " ean-13 " gives
		/// EAN13.
		/// </summary>
		private static BarcodeType MapTypeString(string codeType)
		{
			if (string.IsNullOrWhiteSpace(codeType))
				return BarcodeType.Unknown;

			return BarcodeTypesByCode.TryGetValue(codeType.Trim(), out var barcodeType)
				? barcodeType
				: BarcodeType.Unknown;
		}

		/// <summary>
		/// Only five trimmed lengths are recognized: 8 gives EAN8, 12 UPCA, 13 EAN13, 14 UPCA2 and
		/// 17 UPCA5. Any other length, including all-whitespace input, is Unknown.
		/// </summary>
		private static BarcodeType InferFromLength(string barcode)
		{
			if (string.IsNullOrEmpty(barcode))
				return BarcodeType.Unknown;

			switch (barcode.Trim().Length)
			{
				case 8:
					return BarcodeType.EAN8;
				case 12:
					return BarcodeType.UPCA;
				case 13:
					return BarcodeType.EAN13;
				case 14:
					return BarcodeType.UPCA2;
				case 17:
					return BarcodeType.UPCA5;
				default:
					return BarcodeType.Unknown;
			}
		}

		/// <summary>
		/// Only a UPCA result changes: 14 trimmed characters (12 plus 2) become UPCA2 and 17 (12
		/// plus 5) become UPCA5. Other types and lengths pass through unchanged.
		/// </summary>
		private static BarcodeType RefineUpcaByLength(string barcode, BarcodeType barcodeType)
		{
			if (barcodeType != BarcodeType.UPCA || string.IsNullOrEmpty(barcode))
				return barcodeType;

			switch (barcode.Trim().Length)
			{
				case 14:
					return BarcodeType.UPCA2;
				case 17:
					return BarcodeType.UPCA5;
				default:
					return barcodeType;
			}
		}

		/// <summary>
		/// Turns the Android bind callbacks into a task that SetCm30UpcaSystemCharacterMode waits
		/// on. The Try methods keep the first outcome, so a disconnect after connecting, or a
		/// repeated callback, changes nothing.
		/// </summary>
		private sealed class ScanServerConnection : ISharpServiceConnection
		{
			private readonly TaskCompletionSource<IBinder> _binderTask = new TaskCompletionSource<IBinder>();

			public Task<IBinder> BinderTask
			{
				get
				{
					return _binderTask.Task;
				}
			}

			public void OnServiceConnected(ComponentName name, IBinder service)
			{
				_binderTask.TrySetResult(service);
			}

			public void OnServiceDisconnected(ComponentName name)
			{
				_binderTask.TrySetException(new System.Exception("ScanServer disconnected"));
			}
		}
	}
}
