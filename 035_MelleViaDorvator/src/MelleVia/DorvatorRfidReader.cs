/*
 * Adapts Dorvator RFID devices to the generic RfidReader base class. A nested singleton decides
 * which reader URLs this adapter accepts, finds attached devices through WMI and builds the right
 * model-specific reader. Each reader hands hardware work to a DorvatorRfidInteropReader built on
 * the given IDorvatorApi, and tags pushed through its OnTagRead event become RfidTag objects for
 * the base class. Inventory runs through the base hardware hooks in order: prepare (applies the
 * Gen2 session), begin, collect (a snapshot of the scanned-tag cache) and stop. Connection state
 * combines the interop reader's own flag with a lost-connection flag that Reconnect maintains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelleVia.Dorvator.Devices;
using MelleVia.Dorvator.Interfaces;
using Alnotor.Core.Helpers;
using MelleVia.Dorvator.Classes;

namespace MelleVia
{
	internal class DorvatorRfidReader : RfidReader
	{
		#region DorvatorReadersSupport impl
		private class DorvatorReadersSupport : RfidReadersSupport
		{
			public static readonly DorvatorReadersSupport Instance = new DorvatorReadersSupport();
			
			private const string dorvatorR1DeviceRegistryId = "ACPI\\PNP0501";
			private const string dorvatorR3DeviceHardwareId = "ACPI\\VEN_PNP&DEV_0501";
			private const string dorvatorUR4DeviceRegistryId = "USB\\VID_1A86&PID_7523\\5&153678D8&0&6";		// Dorvator UR

			/// <summary>
			/// An empty manufacturer or protocol counts as a match. Otherwise the manufacturer must
			/// equal "dorvator" ignoring case, and the protocol must start with http, llrp or COM.
			/// For example, protocol "COM3" with no manufacturer passes, while "tcp" fails.
			/// </summary>
			public override bool IsUrlSupported(ReaderUrl url)
			{
				if (!String.IsNullOrEmpty(url.Manufacturer))
				{
					if (!String.Equals("dorvator", url.Manufacturer, StringComparison.InvariantCultureIgnoreCase))
						return false;
				}
				if (!String.IsNullOrEmpty(url.Protocol))
				{
					if (!url.Protocol.StartsWith("http", StringComparison.InvariantCultureIgnoreCase) &&
					    !url.Protocol.StartsWith("llrp", StringComparison.InvariantCultureIgnoreCase))
					{
						if (!url.Protocol.StartsWith("COM", StringComparison.InvariantCultureIgnoreCase))
							return false;
					}
				}

				return true;
			}

			
			/// <summary>
			/// Builds one URL per USB device, using its COM name as the protocol, and tests device
			/// IDs by substring. The first ID yields both an R3 and an R1 candidate on the same
			/// port, each kept only if it reports a connection, so one port can give two readers.
			/// Devices matching neither ID are skipped.
			/// </summary>
			public override RfidReaderCollection LookupLocalReaders(ReaderFoundEventHandler readerFound)
			{
				var result = new RfidReaderCollection();
				var reader = WMIDeviceLocator.GetUSBDevices();
				foreach(var r in reader)
				{
					var url = new ReaderUrl();
					url.Model = r.DeviceID;
					url.Manufacturer = "dorvator";
					url.Protocol = r.ComName;


					if (r.DeviceID.Contains(dorvatorR1DeviceRegistryId))
					{
						url.Model = "R3";
						AddReader(new DorvatorR3(url.ToString()), result, readerFound);
						url.Model = "R1";
						AddReader(new DorvatorR1(url.ToString()), result, readerFound);
					}
					else if (r.DeviceID.Contains(dorvatorUR4DeviceRegistryId))
					{
						url.Model = "UR4";
						AddReader(new DorvatorUR4(url.ToString()), result, readerFound);
					}

				}
				
				return result;
			}

			/// <summary>
			/// The model is trimmed and lowercased before matching, so " UR4 " selects UR4. Any
			/// unrecognised model falls back to UR4. URA8 receives the URL object, while the others
			/// receive its string form.
			/// </summary>
			public override RfidReader CreateReader(ReaderUrl url) //работа без lookup local
			{
				if (url == null)
					return null;
				var urlmodel = url.Model.Trim().ToLower();
				if (urlmodel.Equals("r1"))
					return new DorvatorR1(url.ToString());
				if (urlmodel.Equals("ur4"))
					return new DorvatorUR4(url.ToString());
				if (urlmodel.Equals("ura8"))
					return new DorvatorURA8(url);
				if(urlmodel.Equals("r3"))
					return new DorvatorR3(url.ToString());
				if(urlmodel.Equals("u300"))
					return new DorvatorU300(url.ToString());

				return new DorvatorUR4(url.ToString());
			}
			
			/// <summary>
			/// A candidate is dropped if its connection check fails or if it is not an RfidReader.
			/// Otherwise it is added to the result before the callback fires, so callers see
			/// readers in collection order.
			/// </summary>
			private void AddReader (IDorvatorDevice dorvator, RfidReaderCollection result, ReaderFoundEventHandler readerFound)
			{
				if (!CheckConnectionToReader(dorvator))
					return;
						
				var reader = dorvator as RfidReader;
				if (reader == null)
					return;						
						
				result.Add(reader);
				if (readerFound != null)
					readerFound(reader);
			}

			private bool CheckConnectionToReader(IDorvatorDevice dorvatorDevice)
			{
				return dorvatorDevice.CheckDeviceConnection;
			}
		}
		#endregion 

		#region Fields

		protected IDorvatorApi _interop = null;

		protected readonly DorvatorRfidInteropReader _reader;
		/// <summary>
		/// Set only by Reconnect, and it makes IsConnected false even while the interop reader
		/// still reports connected.
		/// </summary>
		protected bool _lostConnection = false;

		#endregion

		#region Constructor

		/// <summary>
		/// The handler is subscribed at construction, so tags pushed during any later read reach
		/// TagRecieved.
		/// </summary>
		internal DorvatorRfidReader(string url, IDorvatorApi interop)
			: base(url)
		{
			_interop = interop;
			_reader = new DorvatorRfidInteropReader(_interop);

			_reader.OnTagRead += TagRecieved;
		}

		#endregion

		/// <summary>
		/// Creates one antenna entry per interop antenna. All entries share the single power value
		/// returned by GetPower, and the enabled flag fills two arguments. Any failure surfaces as
		/// one generic exception.
		/// </summary>
		public override RfidReaderCapabilities GetCapabilities()
		{
			var result = new RfidReaderCapabilities();

			try
			{
				decimal _power = _reader.GetPower();

				foreach (AntennaController.Antenna antenna in _reader.Antenna)
				{
					result.Antennas.Add(new RfidAntennaInfo(antenna.Id, antenna.Enabled, antenna.Enabled, decimal.Zero, _power));
				}
			}
			catch
			{
				throw new Exception(@"An error was received when accessing the antenna");
			}

			return result;
		}

		#region IRfidReader impl

		public override string Id
		{
			// Returns an empty string rather than a stale id when not connected.
			get { return _reader.Connected ? _reader.Id : string.Empty; }
		}

		public override string Manufacturer
		{
			get { return "DORVATOR"; }
		}

		public override string Model
		{
			get { return string.Empty; }
		}



		public override bool AlwaysSupportSetConfiguration
		{
			get { return false; }
		}

		#endregion 

		#region Tag collectors

		/// <summary>
		/// Copies timing and seen count from the pushed tag and stamps it with the current async
		/// command. TID is decoded only when the lookup parameters ask for it, and the user bank is
		/// filled with an error marker instead of being read. The last tag is assigned first, so it
		/// is already set when OnReadComplete runs.
		/// </summary>
		private void TagRecieved(DorvatorRfidInteropReader o, TagReadEventArgs args)
		{
			var tag = args.Tag;

			var lookup = new RfidTag(this, tag.Antenna, tag.Rssi, tag.Epc, tag.Pc)
			{
				LastTimeSeen = tag.Data.LastSeen,
				FirstTimeSeen = tag.Data.FirstSeen,
				Command = _lookupTagsAsync_command,
				SeenCount = tag.Data.SeenCount,
			};

			if (InternalLookupParams.ReadTid)
				lookup.TID = RfidTag.TID_BANK.Decode(tag.Tid);

			if (InternalLookupParams.ReadUser)
				lookup.USER = RfidTag.USER_BANK.FromError("[User bank reading for invertarisation is not supported]");

			event_Tags_lastTag = lookup;
			OnReadComplete();
		}

		#endregion 

		public override bool IsConnected
		{
			get { return !_lostConnection && _reader.Connected; }
		}
		
		public override string DisplayName
		{
			get
			{
				// Model is always empty, so the result is "DORVATOR " with a trailing space.
				return Manufacturer + " " + Model;
			}
		}

		public override RfidTag.EPCUII_BANK ReadEPCUII(string tagId, int accessPassword)
		{
			// Each single-bank read passes the bank, tag id and password to ReadTag and decodes
			// the raw result with that bank's decoder.
			return RfidTag.EPCUII_BANK.Decode(_reader.ReadTag(Bank.Epc, tagId, accessPassword));
		}
		public override RfidTag.RESERVED_BANK ReadRESERVED(string tagId, int accessPassword)
		{
			return RfidTag.RESERVED_BANK.Decode(_reader.ReadTag(Bank.Reserved, tagId, accessPassword));
		}
		public override RfidTag.TID_BANK ReadTID(string tagId, int accessPassword)
		{
			return RfidTag.TID_BANK.Decode(_reader.ReadTag(Bank.Tid, tagId, accessPassword));
		}
		public override RfidTagCollection ReadTIDs(int readTime, int accessPassword)
		{
			// Runs an ordinary timed lookup using the due time and session held in
			// InternalLookupParams.
			return LookupTags(readTime, accessPassword, true, false, false, InternalLookupParams.DueTime, InternalLookupParams.Session);
		}
		public override RfidTag.USER_BANK ReadUSER(string tagId, int accessPassword)
		{
			return RfidTag.USER_BANK.Decode(_reader.ReadTag(Bank.User, tagId, accessPassword));
		}

		public override RfidTagCollection ReadUSERs(int readTime, int accessPassword)
		{
			throw new NotImplementedException("Only able to collect EPC + TID banks! User banks are not supported.");
		}
		public override decimal SetTransmitPower(int antennaId, int powerLevel)
		{
			return _reader.SetPower(antennaId, powerLevel);
		}

		protected override void DisconnectImpl()
		{
			_reader.TcpDisconnect();
		}

		#region Inventory

		protected override void HardwareStopInventory()
		{
			_reader.StopRead();
		}

		protected override void HardwarePrepareLookupInternal()
		{
			// The parameters are copied out, their session is changed, and the copy is assigned
			// back, so the assignment is what hands the new session to the reader before
			// PrepareRead.
			var _g2p = _reader.Gen2Params; 
			_g2p.Session = (byte)InternalLookupParams.Session;
			_reader.Gen2Params = _g2p;
			_reader.PrepareRead();
		}

		protected override void HardwareLookupTagsBegin(bool async, uint password)
		{
			_reader.StartRead();
		}

		protected override RfidTagCollection HardwareLookupCollectTags(int dueTime)
		{
			// Takes a snapshot of the cache. Unlike tags from TagRecieved, these carry no timing,
			// seen count or command.
			var result = new RfidTagCollection();
			result.AddRange(
				_reader.ScannedTagCache.Values
					.Select(tag => new RfidTag(this, tag.Antenna, tag.Rssi, tag.Epc, tag.Pc)));

			return result;
		}

		#endregion

		public override void EnableAntenna(int antennaId)
		{
			// The antenna id is used directly as the key into the Antenna indexer.
			_reader.Antenna[antennaId].Enabled = true;
		}

		public override void DisableAntenna(int antennaId)
		{
			_reader.Antenna[antennaId].Enabled = false;
		}

		#region Dorvator writing

		public override void WriteEPCUII(string tagId, ObjectIdentity epcuii, int accessPassword)
		{
			// The target is selected by tagId in the EPC bank, the new EPC goes into the EPC bank,
			// and the tag is never locked.
			_reader.WriteData(tagId, Bank.Epc, epcuii.BinaryString, Bank.Epc, accessPassword, false);
		}

		public override void WriteEPCUIIforTID(string tagId, RfidTag.TID_BANK tid, ObjectIdentity epcuii, int accessPassword, bool _lock)
		{
			// The target is selected by TID contents instead, and locking follows the caller's
			// flag.
			_reader.WriteData(tid.BinaryString, Bank.Tid, epcuii.BinaryString, Bank.Epc, accessPassword, _lock);
		}

		public override void WriteEpcUiiWithBank(string tagId, ObjectIdentity epcUii, RfidTag.USER_BANK userBank, int accessPassword)
		{
			// The user bank contents serve as the selector in the User bank, and tagId is not
			// passed.
			_reader.WriteData(userBank.BinaryString, Bank.User, epcUii.BinaryString, Bank.Epc, accessPassword, false);
		}	

		public override int Timeout { get; set; }

		public override void WriteLowLevel(Etc.TargetTagFilter filter, Etc.TagDataForWriting data, int timeout = 7000)
		{
			throw new NotImplementedException();
		}

		#endregion

		#region Inernal Reconnection

		protected override void ConnectWithPasswordImpl(string userName, string password)
		{
			// Connects to the address parsed from Url, then sets the buzzer to 0 through the
			// interop layer.
			_reader.TcpConnect(ParseUrl(Url));
			_interop.SetBuzzer(0);
		}

		public override bool Reconnect()
		{
			if (IsConnected)
				return true;

			// _lostConnection stores the inverse of TcpReconnect's result, and connected is its
			// opposite. If the reconnect returns false, _lostConnection becomes true and
			// IsConnected stays false until a later success. A successful reconnect then leaves
			// inventory.
			bool connected = (_lostConnection = !_reader.TcpReconnect(ParseUrl(Url))) == false;
			if (!connected)
				return false;
			
			LeaveInventory();
			return true;

		}

		/// <summary>
		/// Returns true at once when already connected. Otherwise it connects without credentials
		/// and reports any exception as false.
		/// </summary>
		protected virtual bool CheckConnectToReader()
		{
			if (IsConnected)
				return true;
			try
			{
				ConnectWithPasswordImpl(null, null);
				return true;
			}
			catch { return false; }
		}

		#endregion 
	}
}
