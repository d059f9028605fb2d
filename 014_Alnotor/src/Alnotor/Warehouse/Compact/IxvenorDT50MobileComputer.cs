/*
 * Drives a handheld's built-in RFID module through the Com.Lorrora.Usdk RfidManager, and picks
 * which reader driver the device uses. IxvenorDT50MobileComputer probes the module when it is
 * built: it creates a throwaway IxvenorDT50RfidFirmware12, then IxvenorDT50Rfid, and parses the
 * firmware string into a Version. Version 1.20 or later selects the firmware-12 driver. That
 * driver connects in its constructor by waiting for the SDK init callback, which stores the
 * manager and firmware string that its other methods share. Reads start an inventory whose tags
 * arrive on the Listener callback and go to OnSuccessfulRead; writes and locks call the manager
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Android.Content;
using Android.Device;

using MelleVia;
using Alnotor.Compact.Core.Ixvenor.i6200s;

using HardwareRfid = Alnotor.Compact.Hardware.RFIDTools.RfidReaderExtended;
using Ixvenor = Alnotor.Compact.Hardware.RFIDTools;
using MelleVia.RfidTools;
using Alnotor.Compact.Hardware.RFIDTools;
using Alnotor.Compact.Hardware.RFIDTools.Helpers;

using Com.Lorrora.Usdk;
using Android.Graphics;
using Android.Views;
using Com.Lorrora.Usdk.Rfid.Aidl;
using Com.Lorrora.Usdk.Listener;
using Com.Lorrora.Usdk.Rfid;
using Com.Lorrora.Usdk.Util;
using Object = Java.Lang.Object;
using static MelleVia.RfidReader.PropertiesNames;
using AlnotorLog = Alnotor.Log;

using LorroraRfidManager = Com.Lorrora.Usdk.Rfid.RfidManager;

namespace Alnotor.Warehouse.Compact
{
	#region Firmware 12.x

	internal class IxvenorDT50RfidFirmware12 : HardwareRfid, IFirmwareVersionProvider
	{
		/// <summary>
		/// Получение прошивки модуля которая на данный момент поддерживается Alnotor 
		/// из любого потока на Android 13 версии системы
		/// </summary>
		/// <returns>Прошивку в виде строки версия</returns>
		///		<code>
		///			using (var RFID = new IxvenorDT50RfidFirmware12())
		///			{
		/// 	        RFID.Initialize();
		/// 	        return RFID.GetFirmwareAsync().Result;
		///			}
		///		</code>
		public async Task<string> GetFirmwareAsync()
		{
			// Polls the firmware string that InitListener sets, every 100 ms and at most 40 times,
			// so the wait is about 4 seconds. If nothing arrived, it returns the empty string that
			// _firmware starts with.
			var attempts = 0;
			var maxAttemptsNumber = 40;
			while (string.IsNullOrEmpty(Firmware) && attempts < maxAttemptsNumber)
			{
				await Task.Delay(100);
				attempts++;
			}

			return Firmware;
		}

		/// <summary>
		/// Получение FirmwareVersion из главного потока
		/// </summary>
		/// <returns></returns>
		///		<code>
		///			using (var RFID = new IxvenorDT50RfidFirmware12())
		///			{
		/// 	        RFID.Initialize();
		/// 	        return RFID.GetFirmware();
		///			}
		///		</code>
		public string GetFirmware()
		{
			// Returns an empty string both when no manager was obtained and when reading the
			// version throws.
			try
			{
				if (_rfidManager != null)
				{
					return _rfidManager.FirmwareVersion;
				}
			}

			catch (Exception) { }


			return "";
		}

		// Из UI потока
		public string Firmware { get { return _firmware; } }

		public override void TurnOn()
		{
			// The manager's IsConnected is checked only when both flags are already set. Otherwise
			// the connection is retried, and the reader is marked on even if RfidConnect returned
			// false.
			if (_isTurnedOn && _isConnected && _rfidManager.IsConnected)
				return;
			_isConnected = RfidConnect();
			_isTurnedOn = true;
		}

		public override void TurnOff()
		{
			if (!_isTurnedOn)
				return;

			// Only clears the flag; an inventory in progress is stopped by RfidStopReading, not
			// here.
			_isTurnedOn = false;
		}

		/// <summary>
		/// Maps the bank enum to the sbyte code the SDK takes, filled in once by the static
		/// constructor. The implicit operator lets callers write (IxvenorBank)bankId.
		/// </summary>
		private class IxvenorBank : Ixvenor.Converter<RfidBankId, sbyte>
		{
			static IxvenorBank()
				{
				AddConversion(RfidBankId.Passwords, 0);
				AddConversion(RfidBankId.Epc, 1);
				AddConversion(RfidBankId.Tid, 2);
				AddConversion(RfidBankId.User, 3);
			}

			public IxvenorBank(RfidBankId id)
				: base(id)
			{ }

			public static implicit operator IxvenorBank(RfidBankId bankId)
			{
				return new IxvenorBank(bankId);
			}
		}

		/// <summary>
		/// Same pattern for inventory sessions: S0 to S3 map to 0 to 3, and RfidRead assigns the
		/// result to InventoryParameter.Session.
		/// </summary>
		private class IxvenorSession : Ixvenor.Converter<InventorySession, sbyte>
		{
			static IxvenorSession()
			{
				AddConversion(InventorySession.S0, 0);
				AddConversion(InventorySession.S1, 1);
				AddConversion(InventorySession.S2, 2);
				AddConversion(InventorySession.S3, 3);
			}

			public IxvenorSession(InventorySession id)
				: base(id)
			{ }

			public static implicit operator IxvenorSession(InventorySession session)
			{
				return new IxvenorSession(session);
			}
		}

		/// <summary>
		/// Lock payload codes do not follow enum order: Writable maps to 1 and RewritableWithPass
		/// maps to 0.
		/// </summary>
		private class IxvenorLock : Ixvenor.Converter<LockPayload, sbyte>
		{
			static IxvenorLock()
			{
				AddConversion(LockPayload.Writable, 1);
				AddConversion(LockPayload.RewritableWithPass, 0);
				AddConversion(LockPayload.RewritableWithPermPass, 2);
				AddConversion(LockPayload.UnWritabletWithPass, 3);
			}

			public IxvenorLock(LockPayload id)
				: base(id)
			{ }

			public static implicit operator IxvenorLock(LockPayload session)
			{
				return new IxvenorLock(session);
			}
		}



		#region Реализация внутренних функций

		/// <summary>
		/// Callback для обмена с ридером
		/// </summary>
		private class Listener : Java.Lang.Object, IRfidCallback
		{
			private readonly IxvenorDT50RfidFirmware12 _reader;

			internal Listener(IxvenorDT50RfidFirmware12 reader)
			{
				_reader = reader;
			}

			/*
	 		* Параметр EPC Тег EPC, скорее всего строка шестнадцатеричного типа
			* Параметр strRSSI Тег EPC, который представляет целое число в десятичной форме, является абсолютным значением отрицательного числа, это значение находится в диапазоне от 0 до 127;
			* Параметр данных Тег EPC имеет данные пользователя структуры записи данных, которая представляет собой строку шестнадцатеричного типа
	 		*/
			/// <summary>
			/// Callback на считывание метки
			/// </summary>
			/// <param name="epc">EPC тег идентификатор в виде шестнадцетричной строки</param>
			/// <param name="data">Данные выборочного банка данных (TID или User)</param>
			/// <param name="strRSSI">Сила сигнала</param>
			public void OnInventoryTag(string epc, string data, string strRSSI)
			{
				try
				{
					// Tags that arrive after cancellation, or after the reader was turned off or
					// stopped, are dropped silently.
					var token = _reader.Data.CancellationToken;
					if (token.IsCancellationRequested)
						return;

					// Для порядка
					if ((!_reader._isTurnedOn) || (!_reader._isReading)) return;

					// убираем пробелы в EPC
					data = data?.Replace(" ", "");
					epc = epc?.Replace(" ", "");

					// The SDK reports RSSI as a magnitude, so "65" becomes -65. A null or
					// non-numeric string throws, and the catch below logs it.
					int convertedRSSI = Int32.Parse(strRSSI);
					if (convertedRSSI > 0)
						convertedRSSI = -convertedRSSI;

					MelleVia.RfidTag tag = null;

					// RfidRead stores QueryMode as the bank id minus one, so adding one recovers
					// the bank. For a User query the tag is created without data, and the User
					// bank is decoded separately. Any other mode leaves tag null, and the read is
					// discarded.
					switch (_reader._rfidManager.QueryMode + 1)
					{
						case (int)RfidBankId.Epc://включен только epc
						case (int)RfidBankId.Tid://включен только tid
							tag = _reader.CreateReadTag(epc, data, (RfidCommand)_reader.Data.ReadData.ReadCommand);
							break;
						case (int)RfidBankId.User:
							tag = _reader.CreateReadTag(epc, "", (RfidCommand)_reader.Data.ReadData.ReadCommand);
							if (tag != null)
								tag.USER = RfidTag.USER_BANK.Decode(data);
							break;
					}

					if (tag == null)
						return;

					tag.PeakRSSI = convertedRSSI;
					tag.Command = (RfidCommand)_reader.Data.ReadData.ReadCommand;
					tag.FirstTimeSeen = DateTime.Now;

					// Each callback reports exactly one tag.
					_reader.OnSuccessfulRead((RfidCommand)_reader.Data.ReadCommand, new[] { tag });
				}

				catch (Exception ex)
				{
					AlnotorLog.Write(ex, AlnotorLog.LogType.Debug);
				}

			}

			public void OnInventoryTagEnd()
			{
			}
		}


		/// <summary>
		/// Receives the result of the USDKManager.Init call that InitRfidReader starts.
		/// </summary>
		private class InitListener : Java.Lang.Object, Com.Lorrora.Usdk.Listener.IInitListener
		{
			IxvenorDT50RfidFirmware12 _reader;

			public InitListener(IxvenorDT50RfidFirmware12 reader)
			{
				_reader = reader;
			}

			public void OnStatus(bool status)
			{
				if (status)
				{
					// Синхронный метод экземпляра, который возвращает модуль RFID (модуль спонтанного чтения встроенного DAT или модуль внешней коммуникации)
					try
					{
						// On success this fetches the manager, enables the pogo pin and opens the
						// serial port at 115200 baud. It registers the callback only if that port
						// opens.
						_reader._rfidManager = Com.Lorrora.Usdk.USDKManager.Instance.RfidManager;
						_reader._isConnected = true;

						// После включения на устройстве Урово нужно активировать OTG pogo pin
						OtgUtils.SetPOGOPINEnable(true);

						_reader._rfidManager.InitPogo();
						if (_reader._rfidManager.ConnectCom("/dev/ttyHSL0", 115200))
							_reader._rfidManager.RegisterCallback(_reader._listener);

						_reader._firmware = _reader._rfidManager.FirmwareVersion;
					}
					finally
					{
						// Set in finally so the constructor's wait ends even when a step above
						// throws. On a failed status the event is never set, and the wait runs its
						// full 10 seconds.
						_reader._manualResetEvent.Set();
					}
				}
				else
				{
					AlnotorLog.Write("initRfid  fail.", AlnotorLog.LogType.Debug);
				}
			}
		}

		// Состояние объекта
		private System.Threading.ManualResetEventSlim _manualResetEvent = new System.Threading.ManualResetEventSlim();
		/// <summary>
		/// True from the start of RfidRead until RfidStopReading. It prevents a second inventory
		/// and ends the StartRead retry loop.
		/// </summary>
		private bool _isReading;
		private bool _isConnected;

		/// <summary>
		/// Serialises RfidRead and RfidWrite.
		/// </summary>
		private readonly object _lockObj = new object();
		private bool _isTurnedOn;

		private readonly IxvenorDT50RfidFirmware12.Listener _listener;
		private readonly IxvenorDT50RfidFirmware12.InitListener _listenerInit;

		private LorroraRfidManager _rfidManager;

		#endregion

		/// <summary>
		/// Blocks for up to 10 seconds in InitRfidReader, then connects. If init did not succeed,
		/// _rfidManager is still null and RfidConnected becomes false.
		/// </summary>
		public IxvenorDT50RfidFirmware12()
		{
			_listener = new Listener(this);
			_listenerInit = new InitListener(this);
			InitRfidReader();
			RfidConnected = RfidConnect();
		}

		public override void Dispose()
		{
			// Disconnects and zeroes output power before unregistering and releasing the SDK
			// manager.
			if (_rfidManager != null)
			{
				RfidDisconnect();
				_rfidManager.UnregisterCallback(_listener);
				_rfidManager.Release();
				_rfidManager.Dispose();
			}

			base.Dispose();
		}


		#region Конфигурация RfidReaderExtended

		private string _firmware = string.Empty;

		/// <summary>
		/// Returns false when init never produced a manager. Registers the listener only when this
		/// call made the connection.
		/// </summary>
		protected override bool RfidConnect()
		{
			if (_rfidManager == null)
				return false;

			if (_rfidManager.IsConnected)
			{
				_isConnected = true;
				return true;
			}

			_isConnected = _rfidManager.Connect();
			if (_isConnected)
			{
				_rfidManager.RegisterCallback(_listener);
			}
			

			return _isConnected;
		}

		protected override void RfidInitialize()
		{
			RFIDSDKManager.Instance.Power(true);
		}

		protected override bool HardwareFiltering
		{
			get { return false; }
		}

		/// <summary>
		/// Power range reported to the base reader is 0x01 to 0x21 (33); RfidSetPower passes the
		/// value to the SDK as an sbyte.
		/// </summary>
		protected override uint MinPower => 0x01;

		protected override uint MaxPower => 0x21;

		protected override uint? RfidGetPower()
		{

			// A zero or negative reading is reported as unknown (null).
			if (_rfidManager.OutputPower > 0)
				return (uint)_rfidManager.OutputPower;

			return null;
		}

		protected override void RfidSetPower(uint power)
		{
			// Power changes are ignored while the module is not live.
			if (!_rfidManager.IsLive)
				return;

			_rfidManager.SetOutputPower((sbyte)power);
		}

		protected override void RfidRead(ReadData data)
		{
			try
			{
				// Checked once without the lock to return quickly, then again inside it, because
				// another thread may start a read or turn the reader off in between.
				if ((!_isTurnedOn) || (_isReading) || (Data.CancellationToken.IsCancellationRequested))
					return;

				lock (_lockObj)
				{
					if ((!_isTurnedOn) || (_isReading) || (Data.CancellationToken.IsCancellationRequested))
						return;

					if (!_isConnected)
						return;

					// Set before StartRead so RfidStopReading can end the retry loop from another
					// thread.
					_isReading = true;

					_rfidManager.RegisterCallback(_listener);
					_rfidManager.InventoryParameter.Session = (int)(IxvenorSession)data.Session;

					_rfidManager.QueryMode = (int)data.Bank - 1;

					// While StartRead returns -1, it is retried every 200 ms up to 50 times, about
					// 10 seconds, with the lock held. The loop ends early when _isReading is
					// cleared or cancellation is requested.
					for (int i = 0, k = 50; (_rfidManager.StartRead() == -1) && (i < k) && _isReading; i++)
					{
						if (Data.CancellationToken.IsCancellationRequested)
							return;

						System.Threading.Thread.Sleep(200);
					}
				}
			}
			catch (Exception e)
			{
				AlnotorLog.Write(e);
			}
		}

		protected override void RfidStopReading()
		{
			// Does nothing to the module when no inventory is running, but logs either way.
			if (_isReading)
			{
				_rfidManager.StopInventory();
				SetTagsForFilter(null); // Clear filter
				_isReading = false;
				_rfidManager.ClearMask();
			}
			AlnotorLog.Write("Rfid Read stopping.", AlnotorLog.LogType.Debug);
		}

		protected override WriteResult RfidWrite(Filter target, WriteBankData bankData, RfidData password)
		{
			try
			{
				if (!_isTurnedOn)
					return WriteResult.None;

				// Returns None when the reader is not turned on and Failure when it is not
				// connected. A nonzero SDK result or an exception also returns None.
				lock (_lockObj)
				{
					if (!_isConnected)
						return WriteResult.Failure;

					// EPC writes go through WithMinOffset(4) before the offset is passed on.
					if (bankData.Bank == RfidBankId.Epc)
					{
						//sometimes 2 words, it's normal
						bankData = bankData.WithMinOffset(4);
					}

					int res;
                    // A TID filter uses WriteTagByTid with the data as a string. Any other filter
                    // uses WriteTag with the data as bytes and an explicit word length.
                    if (target.Bank == RfidBankId.Tid)
                    {
						res = _rfidManager.WriteTagByTid((string)target.Data, (IxvenorBank)bankData.Write.BankId, (sbyte)bankData.Offset.Words, (byte[])password, (string)bankData.Data);
                    }
					else
						res = _rfidManager.WriteTag((string)target.Data, (byte[])password, (IxvenorBank)bankData.Write.BankId, (sbyte)bankData.Offset.Words,
								(sbyte)bankData.Length.Words, (byte[])bankData.Data);
					return res == 0 ? WriteResult.Success : WriteResult.None;
				}

			}
			catch (Exception e)
			{
				AlnotorLog.Write(e);
				return WriteResult.None;
			}
		}

		protected override WriteResult RfidWriteLock(Filter target, RfidData password, RfidBankId rfidBankId, MelleVia.LockPayload lockPayload)
		{
			// Runs without the lock or the on/connected checks. An SDK result of 0 means success,
			// and anything else maps to None.
			var writeResult = _rfidManager.LockbyTID((sbyte)target.Length.Words, (byte[])target.Data, (IxvenorBank)rfidBankId, (IxvenorLock)lockPayload, (byte[])password);

			return writeResult != 0 ? WriteResult.None : WriteResult.Success;
		}

		protected override void RfidStopWriting()
		{
			_rfidManager.ClearMask();
		}

		protected override HashSet<Keycode> TriggerKeys { get { return IxvenorDT50MobileComputer.RfidKeycodeList; } }

		#endregion

		#region Реализация внутренних функций

		/// <summary>
		/// Resets the event before starting init, so an earlier Set cannot end this wait at once.
		/// </summary>
		private void InitRfidReader()
		{

			_manualResetEvent.Reset();
			USDKManager.Instance.Init(_listenerInit);
			_manualResetEvent.Wait(10000);
		}


		/// <summary>
		/// Returns whether the module is still connected, so false means disconnected or no
		/// manager.
		/// </summary>
		private bool RfidDisconnect()
		{
			if (_rfidManager == null)
				return false;

			if (_rfidManager.IsConnected)
			{
				_isConnected = !_rfidManager.DisConnect();
			}
			_rfidManager.SetOutputPower((sbyte)0);

			return _isConnected;
		}
		#endregion
	}

	#endregion

	public class IxvenorDT50MobileComputer : Alnotor.Compact.Core.Ixvenor.i6200s.IxvenorSDKMobileComputer
	{
		public override bool IsRfidSupported
		{
			get
			{
				// Version 1.20 or later, going by the Major and Minor checks, selects the
				// firmware-12 driver. A null version, where detection failed, falls back to
				// IxvenorDT50Rfid. Keep this in step with CreateRfidReaderObject.
				if (_rfidFirmwareVersion != null && _rfidFirmwareVersion >= new System.Version(1, 20))
					return RfidReaderExtended.IsRfidSupported<IxvenorDT50RfidFirmware12>();
				else
					return RfidReaderExtended.IsRfidSupported<IxvenorDT50Rfid>();
			}
		}

		protected override RfidReader CreateRfidReaderObject()
		{
			if (_rfidFirmwareVersion != null && _rfidFirmwareVersion >= new System.Version(1, 20))
				return RfidReaderExtended.GetRfidReaderObject<IxvenorDT50RfidFirmware12>();
			else
				return RfidReaderExtended.GetRfidReaderObject<IxvenorDT50Rfid>();
		}

		// Код клавиши триггера RFID в таблице Keycode
		private const int RFID_HANDLE_BUTTON = 523;

		/// <summary>
		/// This single trigger key is also what IxvenorDT50RfidFirmware12.TriggerKeys returns.
		/// </summary>
		public static HashSet<Keycode> RfidKeycodeList = new HashSet<Keycode>() { (Keycode)IxvenorDT50MobileComputer.RFID_HANDLE_BUTTON };

		/// <summary>
		/// Probes the firmware-12 driver first and tries IxvenorDT50Rfid only on a null result. If
		/// both fail, the version stays null and the older driver is used.
		/// </summary>
		public IxvenorDT50MobileComputer(Context context) : base(context) {
			try
			{
				_rfidFirmwareVersion = GetRFIDVersion<IxvenorDT50RfidFirmware12>();
				if (_rfidFirmwareVersion == null)
					_rfidFirmwareVersion = GetRFIDVersion<IxvenorDT50Rfid>();
			}
			catch (Exception ex)
			{
				AlnotorLog.Write(ex);
			}
		}

		/// <summary>
		/// Builds the model string from the Android DeviceManager id: "DT50-" followed by that id.
		/// </summary>
		protected override string GetModelAndCode()
		{
			var dm = new DeviceManager();
			return $"DT50-{dm.DeviceId}";
		}

		private System.Version _rfidFirmwareVersion = null;

		/// <summary>
		/// Each probe creates, initialises and disposes a full reader, and blocks on
		/// GetFirmwareAsync. A string such as "1.20" becomes Version(1, 20). A string that
		/// System.Version cannot parse throws, is logged, and yields null.
		/// </summary>
		private System.Version GetRFIDVersion<RfidReaderType>() where RfidReaderType : RfidReader, IFirmwareVersionProvider, new()
		{
			try
			{
				using (var RFID = new RfidReaderType())
				{
					RFID.Initialize();
					var firmareLine = RFID.GetFirmwareAsync().Result;

					if (!string.IsNullOrEmpty(firmareLine))
					{
						return new System.Version(firmareLine);
					}
				}
			}
			catch (Exception ex)
			{
				AlnotorLog.Write(ex);
			}

			return null;
		}
	}

	#region Helpers

	/// <summary>
	/// Implemented by both reader types, so GetRFIDVersion can read firmware through its generic
	/// constraint.
	/// </summary>
	public interface IFirmwareVersionProvider
	{
		Task<string> GetFirmwareAsync();
	}

    #endregion
}
