/*
 * Runs the Nordic RFID module for the RfidReaderExtended base through the shared NordicApi:
 * connect and capability checks, power mapping, continuous inventory reading, tag writes and bank
 * locks. Reading subscribes onReadingEvent to the API listener and starts an inventory stream. The
 * handler restarts a stream that stops and drains tag storage into ProcessReadTag until
 * RfidStopReading clears _isReading and unsubscribes. Each operation first calls setupScanner so
 * that the IR config selects the bank, word offset and length the request needs.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Com.Nordicid.Nurapi;
using Alnotor.Compact.Hardware.RFIDTools;
using Alnotor.Compact.Hardware.RFIDTools.Helpers;
using MelleVia;

namespace Alnotor.Compact.Hardware.Nordic
{
	class NordicRfidReader : RfidReaderExtended
	{
		/// <summary>
		/// Maps LockPayload values to the lock action codes registered in the static constructor;
		/// the explicit cast in RfidWriteLock goes through the implicit operator.
		/// </summary>
		private class NordicLock : RFIDTools.Converter<LockPayload, sbyte>
		{
			static NordicLock()
			{
				AddConversion(LockPayload.LockUnselected, 0);
				AddConversion(LockPayload.LockReadOnly, 2);
				AddConversion(LockPayload.LockAll, 3);
			}

			public NordicLock(LockPayload id)
				: base(id)
			{

			}

			public static implicit operator NordicLock(LockPayload session)
			{
				return new NordicLock(session);
			}
		}

		private Context _context;
		/// <summary>
		/// Volatile because the API listener's inventory callback reads it while RfidRead and
		/// RfidStopReading change it.
		/// </summary>
		volatile bool _isReading = false;
		/// <summary>
		/// Set only for the length of a WriteTag call; it stays set if that call leaves with an
		/// exception other than NurApiException.
		/// </summary>
		volatile bool _isWriting = false;

		internal NordicRfidReader(Context context)
		{
			_context = context;
		}

		/// <summary>
		/// Builds a new set on every access, so callers must not expect a shared instance.
		/// </summary>
		protected override HashSet<Keycode> TriggerKeys { get { return new HashSet<Keycode> { Keycode.ButtonL1, Keycode.ButtonR1 }; } }
		protected override uint MinPower { get { return 0; } }
		protected override uint MaxPower { get { return 19; } }

		protected override bool HardwareFiltering { get { return false; } }
		public override bool AllowTagReading { get { return true; } }
		public override bool AllowTagWriting { get { return true; } }

		protected override bool RfidConnect()
		{
			return NordicApi.Connect(_context);
		}

		protected override void RfidInitialize()
		{
			if (!NordicApi.NurScanner.IsConnected)
			{ throw new Exception("Rfid reader is not connected."); }
			// Disconnects before throwing, so a device without the RFID module does not keep the
			// shared connection open.
			if (!NordicApi.NurAcces.IsSupported)
			{
				NordicApi.Disconnect();
				throw new ArgumentNullException(LR.Get("This device does not have RFID module"));
			}
		}

		public override void TurnOn()
		{
		}

		public override void TurnOff()
		{
		}

		protected override uint? RfidGetPower()
		{
			// The TX level runs opposite to the power value: a level of 0 reports power 19, and a
			// level of 4 reports 15.
			return (uint)(this.MaxPower - NordicApi.NurScanner.SetupTxLevel);
		}

		protected override void RfidSetPower(uint power)
		{
			// Inverse of RfidGetPower: power 15 stores level 19 - 15 = 4, and power 19 stores 0.
			NordicApi.NurScanner.SetupTxLevel = (int)(this.MaxPower - power);
		}

		protected override void RfidRead(ReadData data)
		{
			// The guard keeps onReadingEvent from being subscribed twice while a stream is already
			// running.
			if (!_isReading)
			{
				Log.Write("Rfid Read starting.", Log.LogType.Verbose);
				try
				{
					// Clears tags left from an earlier session so that they are not reported again
					// by the first event.
					NordicApi.NurScanner.Storage.Clear();
					setupScanner(data);
					NordicApi.ApiListener.RfidScanCallBack += onReadingEvent;
					NordicApi.NurScanner.StartInventoryStream();
					_isReading = true;
				}
				catch (Exception e)
				{
					Log.Write(e, Log.LogType.Error);
				}
			}
		}
		protected override void RfidStopReading()
		{
			Log.Write("Rfid Read stopping.", Log.LogType.Verbose);
			try
			{
				// Unsubscribes only while a stream runs, but _isReading is cleared in either case
				// so that late events are ignored.
				if (NordicApi.NurScanner.IsInventoryStreamRunning)
				{
					NordicApi.ApiListener.RfidScanCallBack -= onReadingEvent;
					NordicApi.NurScanner.StopInventoryStream();
				}
				_isReading = false;
			}
			catch (Exception e)
			{
				Log.Write(e, Log.LogType.Error);
			}
		}

		protected override WriteResult RfidWrite(Filter target, WriteBankData bankData, RfidData password)
		{
			try
			{
				if (bankData.Bank == RfidBankId.Epc)
				{
					bankData = bankData.WithMinOffset(2);
					// This branch runs only when an earlier write left _isWriting set. A short
					// inventory then checks whether a tag already carries the requested EPC, and
					// success is reported without writing again.
					if (_isWriting)
					{
						setupScanner(bankData);
						var inventory = NordicApi.NurScanner.Inventory(3, 50, 0);
						for (int i = 0; i < inventory.NumTagsFound; i++)
						{

							string epc = NordicApi.NurScanner.FetchTagAt(true, i).EpcString;
							if (epc.Equals(bankData.Data.String))
							{
								return WriteResult.Success;
							}
						}
					}
				}
				_isWriting = true;
				setupScanner(target);
				// Bank offsets are turned from bytes into 16-bit words: a 4-byte offset becomes
				// word 2. The password is parsed by intPass.
				NordicApi.NurScanner.WriteTag(intPass(password), (int)target.Bank, target.Offset.Bits, target.Length.Bits, target.Data.ByteArray, (int)bankData.Bank, bankData.Offset.Bytes/2, bankData.Length.Bytes, bankData.Data.ByteArray);
				_isWriting = false;
				return WriteResult.Success;
			}
			catch (NurApiException ex)
			{
				_isWriting = false;
				Log.Write(LR.Get("Tag writing error.")+ ex, Log.LogType.Verbose);
			}
			// A NurApiException is logged and reported as WriteResult.None; other exceptions pass
			// to the caller.
			return WriteResult.None;
		}

		protected override WriteResult RfidWriteLock(Filter target, RfidData password, RfidBankId bank, LockPayload lockType)
		{
			sbyte selector;
			// Selects a single bank bit for the lock mask: Reserved 8, EPC 4, TID 2, User 1; any
			// other bank throws ArgumentException.
			switch (bank)
			{
				case RfidBankId.Reserved:
					selector = 8;
					break;
				case RfidBankId.Epc:
					selector = 4;
					break;
				case RfidBankId.Tid:
					selector = 2;
					break;
				case RfidBankId.User:
					selector = 1;
					break;
				default:
					throw new ArgumentException();
			}
			try
			{
				NordicApi.NurScanner.SetLock(intPass(password), (int)target.Bank, target.Offset.Bits, target.Length.Bits, target.Data.ByteArray, selector, (NordicLock)lockType);
				return WriteResult.Success;
			}
			catch (Exception e)
			{
				Log.Write(e, Log.LogType.Error);
			}
			return WriteResult.None;
		}
		
		protected override void RfidStopWriting()
		{
		}

		private void onReadingEvent(NurEventInventory eventInventory)
		{
			if (!_isReading)
			{
				NordicApi.NurScanner.Storage.Clear();
				return;
			}
			// A stream that stopped by itself is restarted at once, so reading stays continuous
			// until RfidStopReading.
			if (eventInventory.Stopped)
			{
				NordicApi.NurScanner.StartInventoryStream();
				return;
			}
			if (eventInventory.TagsAdded > 0)
			{
				try
				{
					var storage = NordicApi.NurScanner.Storage;
					for (int i = 0; i < storage.Size(); i++)
					{
						var tag = storage.Get(i);
						string irData = string.Empty;
						irData = NurApi.ByteArrayToHexString(tag.GetIrData());
						// Checked within the loop so that no further tags reach ProcessReadTag
						// once a stop request arrives during a batch.
						if (!_isReading)
						{
							break;
						}
						ProcessReadTag((ushort)tag.PC, tag.EpcString, tag.Rssi, irData, tag.AntennaId);
					}
					// Clearing after each batch keeps the same tags from being passed on again by
					// the next event.
					storage.Clear();
				}
				catch (Exception e)
				{
					Log.Write(e, Log.LogType.Warning);
				}
			}
		}

		private static void setupScanner(Filter data)
		{
			setupScanner((int)data.Bank, data.Offset.Bytes / 2, data.Length.Words);
		}

		private static void setupScanner(WriteBankData data)
		{
			setupScanner((int)data.Bank, data.Offset.Bytes / 2, data.Length.Words);
		}

		private static void setupScanner(ReadData data)
		{
			setupScanner((int)data.Bank, data.Offset.Bytes / 2, data.Length.Words, (int)data.Session);
		}

		private static void setupScanner(int bank, int offset, int lengthInWords, int session = -1)
		{
			// Only ReadData supplies a session; writes and locks keep the inventory session
			// already set.
			if (session >= 0)
				NordicApi.NurScanner.SetupInventorySession = session;
			NordicApi.NurScanner.SetIRConfig(0, bank, offset, lengthInWords);
		}

		/// <summary>
		/// Parses the password as hexadecimal: "1234ABCD" gives 0x1234ABCD and "FFFFFFFF" gives -1.
		/// An empty string, or text that is not hex after logging, gives 0.
		/// </summary>
		private int intPass(RfidData password)
		{
			int pass = 0;
			try
			{
				if (!string.IsNullOrEmpty(password.String))
					pass = Convert.ToInt32(password.String, 16);
			}
			catch (FormatException e)
			{
				Log.Write(LR.Get("Incorrect password format. Integer needed.") + e, Log.LogType.Error);
			}
			return pass;
		}
	}
}
