/*
 * Drives a Datalogic DLR-BT001 RFID reader over a Bluetooth socket through the vendor library,
 * turning generic read and write commands into its inventory and write calls. TurnOn connects and
 * attaches the tag listener and a Bluetooth broadcast receiver. Reading runs an event-driven
 * inventory, started at once or by holding a hardware trigger key, and each notified tag goes
 * through ProcessTagEvent to OnSuccessfulRead. Writing needs a TID prefilter and an EPC write,
 * then retries a filtered inventory plus write every 500 ms on a pool thread. All state changes go
 * through SetState, and Bluetooth loss tears down via DisconnectInternal.
 */
using System;
using System.Threading;
using Com.Datalogic.RFIDLibrary;
using Android.Views;
using Android.OS;
using Android.Content;

using MelleVia;
using MelleVia.Commands;
using MelleVia.LLRP;
using LlrpWrite = MelleVia.LLRP.Write;
using LlrpPreFilter = MelleVia.LLRP.PreFilter;

using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Warehouse.Compact.Core.Rfid;
using Alnotor.Warehouse.Compact.DeviceDependency;

namespace Alnotor.Compact.Core.DatalogicDLRBT001
{
	/// <summary>
	/// Привод RFID считывателя Datalogic DLR-BT001, подключаемого по bluetooth
	/// </summary>
	public class DatalogicDLRBT001RfidReader : DeviceIndependedBluetoothRfidReader
	{
		const double GAIN = 8; //dBd
		const double LOSS = 1.5; //dBd?
		const string DEFAULT_SOURCE = "Source_0";
		const double MAX_ERP = 500;
		/// <summary>
		/// Used only by TxPower: 10 raised to this is about 2.73, the ratio applied between the
		/// library's Power value and the 0..MAX_ERP scale.
		/// </summary>
		const double GAIN_FACTOR_EXP = 0.43599999999999994;
		
		const int WAIT_READER_DISCONNECT_TIMEOUT = 3000;

		DLRFIDReader _reader = new DLRFIDReader();
		DLRFIDLogicalSource _source;
		DLRFIDRfidListener _readerListener;
		RfidReadCommand _readCommand;
		RfidWriteCommand _writeCommand;
		/// <summary>
		/// Signalled whenever no write loop should run: WriteTagsInt resets it, and ReadTags,
		/// TurnOn and DisconnectInternal set it, which ends the pool-thread loop at its next 500 ms
		/// wait.
		/// </summary>
		ManualResetEvent _stopWrite = new ManualResetEvent(false);
		BluetoothStatusReceiver _statusReceiver;
		bool _statusReceiverRegistered;
		/// <summary>
		/// Changed only through SetState, so OnStateChanged fires once per real change.
		/// </summary>
		RfidReaderState _state;
		LlrpPreFilter _writePrefilter;
		string _writeTIDBankDataPrefilter;
		AccessWrite _writeAcc;

		public DatalogicDLRBT001RfidReader()
		{
			// Created once so the same listener instance is added on each connect and removed on
			// each disconnect.
			_readerListener = new DLRFIDRfidListener(this.ProcessTagEvent);
		}

		public override void Dispose()
		{
			// Disconnects before base disposal; TurnOff does nothing when the reader is already
			// off.
			this.TurnOff();
			base.Dispose();
		}

		public override bool AllowTagReading
		{
			get { return true; }
		}

		public override bool AllowTagWriting
		{
			get { return true; }
		}

		public override RfidReaderState State
		{
			get { return _state; }
		}

		public override uint TxPower
		{
			get 
			{
				if (!this.IsTurnedOn)
					return 0;

				// Example: Power 183 gives 183 × 2.73 ≈ 499.4 ERP, then 499.4 × 100 / 500 ≈ 99.9,
				// truncated to 99.
				var erp = this._reader.Power * Math.Pow(10, GAIN_FACTOR_EXP);
				var erp_power = (uint)(erp * 100 / MAX_ERP); //scale 0..500 -> 0-100
				return erp_power;
			}
			set 
			{ 
				if (!this.IsTurnedOn)
					return;

				// Inverse of the getter: 100 gives ERP 500, divided by about 2.73 gives 183.1,
				// truncated to 183; since both directions truncate, reading back after setting 100
				// yields 99.
				var erp = MAX_ERP * value / 100;
				erp = erp / Math.Pow(10, GAIN_FACTOR_EXP);
				int erp_power = (int)erp;
				this._reader.Power = erp_power;
			}
		}

		public override void ReadTags(RfidReadCommand command)
		{
			// Cancels any running write loop and drops the write command before switching to read
			// mode.
			_stopWrite.Set();
			_writeCommand = null;
			_readCommand = command;
			_sessionTags.Clear();

			RfidReader.LoadBannedTags();
			// With a hardware trigger the new inventory waits for OnGlobalKeyDown; otherwise it
			// starts here with the Datalogic trigger flag set.
			StopInventory();

			if (!CommonDevice.Current.IsSupportHardwareTriggerKey)
			{
				InitializeInventory(true);
				SetState(RfidReaderState.Reading);
			}
		}

		public override void TurnOff()
		{
			if (!this.IsTurnedOn)
				return;

			DisconnectInternal();

			SetState(RfidReaderState.TurnedOff);
		}

		public override void TurnOn()
		{
			if (this.IsTurnedOn)
				return;

			ConnectInternal();
			_stopWrite.Set();

			_readCommand = null;
			_writeCommand = null;
			SetState(RfidReaderState.Idle);
		}

		protected override void WriteTagsInt(RfidWriteCommand command, bool immediately)
		{
			_readCommand = null;

			if (!this.IsTurnedOn)
				throw new InvalidOperationException("Reader is turned off");

			_sessionTags.Clear();
			this.SetTagsForFilter(null);

			RfidReader.LoadBannedTags();
			StopInventory();

			if (_source == null)
				_source = _reader.GetSource(DEFAULT_SOURCE);

			_writeCommand = command;

			//write to the target bank after reading it. These readings have to read only the desired tag
			//bind before conversion, because Llrp conversion need read mask
			command.DataBind();
			Command llrpCommand = new Command(command);
			// Both checks throw before _stopWrite is reset, so a rejected command starts no loop
			// and leaves the state unchanged.
			InitTIDWritingFilter(llrpCommand);
			if (_writePrefilter == null)
				throw new NotSupportedException(LR.Get("Tag recording on this reader is only available if the tag is filtered by the bank's TID."));

			InitWriteAccess(llrpCommand);
			if (_writeAcc == null)
				throw new NotSupportedException(LR.Get("No tag encoding information was found in the write command."));

			// Kept as a string so ProcessWritingTag can prefix-match each notified tag's TID
			// against it.
			_writeTIDBankDataPrefilter = HexString.GetString(_writePrefilter.Data);

			_stopWrite.Reset();
			// Each pass tries a filtered inventory and write. The loop stops on the first success
			// or the first exception, both of which return to Idle and raise the matching event,
			// or once _stopWrite is set. A pass that finds no single tag just waits 500 ms and
			// retries.
			ThreadPool.QueueUserWorkItem(o =>
			{
				do
				{
					try
					{
						if (WriteTagWithReading())
						{
							SetState(RfidReaderState.Idle);
							this.OnSuccessfulWrite(_writeCommand);
							break;
						}
					}
					catch (Exception e)
					{
						SetState(RfidReaderState.Idle);
						this.OnFailedWrite(_writeCommand, e);
						break;
					}
				}
				while (!_stopWrite.WaitOne(500));
			});

			// Set after queuing; from here ProcessTagEvent routes notified tags to
			// ProcessWritingTag.
			SetState(RfidReaderState.Writing);
		}

		protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
		{
			// Android reports the initial press with RepeatCount 0, so inventory starts only on
			// the first auto-repeat of a held trigger key, and only in Idle with a read command
			// pending; later repeats have a higher count and are ignored.
			if (
				_readCommand != null
				&& CommonDevice.Current.IsSupportHardwareTriggerKey
				&& e.Event.RepeatCount == 1
				&& this.State == RfidReaderState.Idle
				&& CommonDevice.Current.IsTriggerKey((int)e.KeyCode)
			)
			{
				_sessionTags.Clear();
				InitializeInventory(false);
				SetState(RfidReaderState.Reading);
				e.Handled = true;
			}

			base.OnGlobalKeyDown(sender, e);
		}

		protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
		{
			// Releasing the trigger aborts the inventory; the read command is kept, so the next
			// hold restarts it.
			if (
				_readCommand != null
				&& CommonDevice.Current.IsSupportHardwareTriggerKey
				&& this.State == RfidReaderState.Reading
				&& CommonDevice.Current.IsTriggerKey((int)e.KeyCode)
			)
			{
				StopInventory();
				e.Handled = true;
			}

			base.OnGlobalKeyUp(sender, e);
		}

		private void InitTIDWritingFilter(Command command)
		{
			// With several TID prefilters the last one wins; null means none, which WriteTagsInt
			// rejects.
			_writePrefilter = null;
			foreach (LlrpPreFilter filter in command.Prefilters)
				if (filter.BankId == RfidBankId.Tid)
					_writePrefilter = filter;
		}

		private void InitWriteAccess(Command command)
		{
			// Takes the first EPC-bank write and ignores writes to other banks.
			_writeAcc = null;
			foreach (AccessWrite w in command.Writes)
				if (w.BankId == RfidBankId.Epc)
				{
					_writeAcc = w;
					break;
				}
		}

		private void StopInventory()
		{
			if (!this.IsTurnedOn)
				return;

			// Aborts only in Reading, so in Idle or Writing this does nothing.
			if (this.State != RfidReaderState.Reading)
				return;

			_reader.InventoryAbort();
			SetState(RfidReaderState.Idle);
		}

		private void InitializeInventory(bool useDatalogicTrigger)
		{
			if (_readCommand == null)
				return;

			_reader.InventoryAbort();

			if (_source == null)
				_source = _reader.GetSource(DEFAULT_SOURCE);

			//инвентаризация только по одной задаче
			_source.ReadCycle = 0;

			//bind before conversion, because Llrp conversion need read mask
			_readCommand.DataBind();
			var llrpCommand = new Command(_readCommand);
			bool readTID = NeedTIDReading(llrpCommand);
			byte[] mask;
			short offset;
			short length;
			CreateInventoryEPCPrefilters(llrpCommand, out mask, out offset, out length);
			short processMask = CreateInventoryProcessMask(readTID, useDatalogicTrigger);

			_source.Session_EPC_C1G2 = GetSession(_readCommand.Session);
			_source.EventInventoryTag(
				mask, //byte[] mask,
				offset, //short offset,
				length, //short length,
				processMask //short processMask
			);
		}

		DLRFIDLogicalSourceConstants GetSession(InventorySession session)
		{
			switch (session)
			{
				case InventorySession.S0: return DLRFIDLogicalSourceConstants.EpcC1g2SessionS0;
				case InventorySession.S1: return DLRFIDLogicalSourceConstants.EpcC1g2SessionS1;
				case InventorySession.S2: return DLRFIDLogicalSourceConstants.EpcC1g2SessionS2;
				case InventorySession.S3: return DLRFIDLogicalSourceConstants.EpcC1g2SessionS3;
				// Any other session value falls back to S1.
				default: return DLRFIDLogicalSourceConstants.EpcC1g2SessionS1;
			}
		}

		bool NeedTIDReading(Command llrpReadCommand)
		{
			// True when any read access targets the TID bank, which adds the TID bit to the
			// process mask.
			foreach (AccessRead acc in llrpReadCommand.Reads)
				if (acc.BankId == RfidBankId.Tid)
					return true;
			return false;
		}

		/// <summary>
		/// Only EPC prefilters are accepted; any other bank throws. The mask is the last EPC
		/// filter's data, and with no filter it is 4 zero bytes with length and
		/// offset 0.
		/// </summary>
		void CreateInventoryEPCPrefilters(Command llrpReadCommand, out byte[] mask, out short offset, out short length)
		{
			mask = new byte[4];
			length = 0;
			offset = 0;

			// With several EPC filters each overwrites the previous one, and a non-EPC filter
			// throws even after EPC ones.
			foreach (LlrpPreFilter filter in llrpReadCommand.Prefilters)
				if (filter.BankId != RfidBankId.Epc)
					throw new NotSupportedException("Фильтрация по банку " + filter.BankId + " не поддерживается.");
				else
				{
					mask = filter.Data;
					length = (short)filter.LengthInBits;
					offset = (short)filter.OffsetInBits;
				}
		}

		private short CreateInventoryProcessMask(bool readTID, bool useDatalogicTrigger)
		{
			short processMask = 0;
						
			// Base mask is 38 with the Datalogic trigger and 6 without; TID reading ORs in 16,
			// giving 54 or 22.
			if (useDatalogicTrigger)
				processMask = 38;
			else
				processMask = 6;

			if (readTID)
				processMask = (short)(processMask | 16);

			return processMask;
		}

		private void ConnectInternal()
		{
			// The stream is opened first, then the library connects on BluetoothSocket, then the
			// listener and broadcast receiver are attached; DisconnectInternal undoes these in
			// roughly reverse order.
			this.OpenConnectionStream();
			_reader.Connect(this.BluetoothSocket);
			_reader.AddDLRFIDEventListener(_readerListener);

			RegisterBluetoothConnectionChangeReceiver();
		}

		private void DisconnectInternal()
		{
			DisconnectInternal(true);
		}

		/// <summary>
		/// Public so BluetoothStatusReceiver can tear down on link loss. It stops any write loop
		/// and detaches the listener before the library disconnect, then closes the stream,
		/// unregisters the receiver and marks TurnedOff; false skips only the library disconnect.
		/// </summary>
		public void DisconnectInternal(bool callDisconnectReader)
		{
			_stopWrite.Set();
			_reader.RemoveDLRFIDEventListener(_readerListener);
			if (callDisconnectReader)
				SafeDisconnectReader();
			CloseConnectionStream();

			UnregisterBluetoothConnectionChangeReceiver();
			SetState(RfidReaderState.TurnedOff);
		}

		void SafeDisconnectReader()
		{
			// Runs Disconnect on a background thread and waits up to
			// WAIT_READER_DISCONNECT_TIMEOUT (3000 ms); if it has not returned by then, the thread
			// is aborted so teardown cannot hang.
			using (ManualResetEvent waith = new ManualResetEvent(false))
			{
				Thread disconnectThread = new Thread(
					() =>
					{
						_reader.Disconnect();
						waith.Set();
					}
				);
				disconnectThread.IsBackground = true;
				disconnectThread.Start();
				if (!waith.WaitOne(WAIT_READER_DISCONNECT_TIMEOUT))
					disconnectThread.Abort();
			}
		}

		private void ProcessTagEvent(DLRFIDEvent evt)
		{
			// Each notification is handled separately: a null tag is skipped, and an exception is
			// logged before moving to the next. While Writing, a true result from
			// ProcessWritingTag ends processing of the rest of this event.
			foreach (DLRFIDNotify notify in evt.Data)
			{
				try
				{
					var tag = CreateReadTag(notify);
					if (tag == null)
						continue;

					if (this.State == RfidReaderState.Writing)
					{
						if (ProcessWritingTag(tag, notify))
							return;
					}
					else
					{
						this.OnSuccessfulRead(_readCommand, new[] { tag });
					}
				}
				catch (Exception exc)
				{
					Log.Write("DatalogicDLRBT001RfidReader.ProcessTagEvent exception", exc);
				}
			}
		}

#region Write

		private bool ProcessWritingTag(RfidTag tag, DLRFIDNotify d)
		{
			// False means keep going: write setup is incomplete, the TID does not match, or no
			// single tag was written. True means the write finished or failed and was reported.
			if (_writePrefilter == null || string.IsNullOrEmpty(_writeTIDBankDataPrefilter) || _writeAcc == null)
				return false;

			try
			{
				//фильтр по TID банку 32 бита * 2 байта * 8 = 512 бит
				string sTID = "";
				// A tag without TID data gives an empty string and is skipped, since the prefilter
				// string is non-empty here.
				var b = d.GetTID();
				if (b != null && b.Length > 0)
					sTID = HexString.GetBinaryString(BitStream.RotateBytes(b));
				if (!sTID.StartsWith(_writeTIDBankDataPrefilter))
					return false;

				if (!WriteTagWithReading())
					return false;

				SetState(RfidReaderState.Idle);
				return true;
			}
			catch (Exception e)
			{
				Log.Write("ProcessWritingTag", e);

				//предыдущая запись окончилась ошибкой - выключить считыватель
				SetState(RfidReaderState.Idle);
				OnFailedWrite(_writeCommand, e);
				return true;
			}
		}

		private bool WriteTagWithReading()
		{
			// One-off inventory filtered by the TID prefilter; anything other than exactly one tag
			// returns false, so the caller retries.
			DLRFIDTag[] tags = _source.InventoryTag(
				2,
				_writePrefilter.Data,
				(short)_writePrefilter.LengthInBits,
				(short)_writePrefilter.OffsetInBits
			);

			if (tags == null || tags.Length != 1)
				return false;

			// Pauses one second between the filtered inventory and the write.
			Thread.Sleep(1000);

			// Word offset to byte offset: 3 words become 6 bytes.
			int memoryOffsetBytes = _writeAcc.OffsetInWords * 2;
			byte[] bufferToWrite = _writeAcc.Data;
			int bufferLength = _writeAcc.DataLength;
			// Example: OffsetInWords 0 and DataLength 14 write the last 12 bytes of Data starting
			// at byte 2. A DataLength under 2 makes the array size negative and throws, which
			// callers report as a failed write.
			if (memoryOffsetBytes == 0) // для любого tag'а, начиная с UCode, которые не пишут CRC в Epc bank, с адреса 0
			{
				int lenCrc = 2;
				byte[] tmp = new byte[bufferLength - lenCrc];
				Array.Copy(bufferToWrite, lenCrc, tmp, 0, tmp.Length);
				bufferToWrite = tmp;
				bufferLength -= lenCrc;
				memoryOffsetBytes = lenCrc;
			}

			// Byte order is rotated, as it is for the TID and EPC data read in CreateReadTag.
			bufferToWrite = BitStream.RotateBytes(bufferToWrite);

			//Запись новой информации в банк
			//Чтение и запись должны идти, как единая операция
			_source.WriteTagData_EPC_C1G2(
				tags[0],
				1, // memory bank to write new data into
				(short)memoryOffsetBytes, // memory offset where writing should start
				(short)bufferLength, // number of bytes to write
				bufferToWrite //byte buffer that contains data to write
			);

			return true;
		}

#endregion

		private RfidTag CreateReadTag(DLRFIDNotify notify)
		{
			// TID and EPC bytes are rotated and turned into binary strings, and a missing TID
			// becomes an empty string. The base overload resolves them to an RfidTag or null using
			// the current read command, which is null while writing.
			string sTID = "";
				var b = notify.GetTID();
			if (b != null && b.Length > 0)
				sTID = HexString.GetBinaryString(BitStream.RotateBytes(b));
			string bankEpcData = HexString.GetBinaryString(BitStream.RotateBytes(notify.GetTagID()));
			return this.CreateReadTag(bankEpcData, sTID, this._readCommand);
		}

		private void SetState(RfidReaderState state)
		{
			// Only an actual change raises OnStateChanged; repeated calls with the same value are
			// silent.
			if (_state != state)
			{
				_state = state;
				this.OnStateChanged();
			}
		}

		private void RegisterBluetoothConnectionChangeReceiver()
		{
			// The flag stops a reconnect from registering twice. One receiver instance is
			// registered for two actions, and a single UnregisterReceiver call removes both.
			if (_statusReceiverRegistered)
				return;
			if (_statusReceiver == null)
				_statusReceiver = new BluetoothStatusReceiver(this);
			IntentFilter filter = new IntentFilter(global::Android.Bluetooth.BluetoothDevice.ActionAclDisconnected); //global::Android.Bluetooth.BluetoothDevice.ActionAclDisconnected - broadcasts intent for low-level disconnection from a remote device
			Alnotor.Common.Context.RegisterReceiver(_statusReceiver, filter);
			filter = new IntentFilter(global::Android.Bluetooth.BluetoothAdapter.ActionStateChanged); //global::Android.Bluetooth.BluetoothAdapter.ActionStateChanged - broadcasts intent for changes to the state of the adapter
			Alnotor.Common.Context.RegisterReceiver(_statusReceiver, filter);
			_statusReceiverRegistered = true;
		}

		private void UnregisterBluetoothConnectionChangeReceiver()
		{
			if (_statusReceiver != null && _statusReceiverRegistered)
			{
				Alnotor.Common.Context.UnregisterReceiver(_statusReceiver);
				_statusReceiverRegistered = false;
			}
		}
    }

	/// <summary>
	/// Следит за отвалом соединения с ридером по bluetooth и отключает ридер
	/// </summary>
	class BluetoothStatusReceiver : global::Android.Content.BroadcastReceiver
	{
		DatalogicDLRBT001RfidReader _reader;

		public BluetoothStatusReceiver(DatalogicDLRBT001RfidReader reader)
		{
			_reader = reader;
		}

		/// <summary>
		/// Disconnects on an adapter state change while Bluetooth is disabled, or on any ACL
		/// disconnect, since the device is not checked; &amp;&amp; binds tighter than ||. This runs
		/// on the broadcast thread and can block for up to the 3 s disconnect timeout.
		/// </summary>
		public override void OnReceive(Context context, Intent intent)
		{
			//DIO-27900 - EDA51: Datalogic RFID SDK. BT disconnect is invisible
			if (string.Compare(intent.Action, global::Android.Bluetooth.BluetoothAdapter.ActionStateChanged) == 0 &&
					!global::Android.Bluetooth.BluetoothAdapter.DefaultAdapter.IsEnabled
				  ||
				  string.Compare(intent.Action, global::Android.Bluetooth.BluetoothDevice.ActionAclDisconnected) == 0)
			{
				_reader.DisconnectInternal(true);
			}
		}
	}

	/// <summary>
	/// Deriving from Java.Lang.Object lets Xamarin expose this to Java as the library's listener;
	/// every tag notification is forwarded unchanged to the delegate, on whatever thread the
	/// library calls it.
	/// </summary>
	class DLRFIDRfidListener : Java.Lang.Object, IDLRFIDEventListener
	{
		public delegate void TagReadEventHandler (DLRFIDEvent evt);

		TagReadEventHandler _onTag;

		public DLRFIDRfidListener(TagReadEventHandler onTagDelegate)
		{
			_onTag = onTagDelegate;
		}

		public void DLRFIDTagNotify(DLRFIDEvent evt)
		{
			_onTag(evt);
		}
	}
}
