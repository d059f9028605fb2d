using System.Collections.Generic;
using MelleVia;

namespace MelleVia.Server
{
	//----- structures -----

	/// <summary> RFID reader mode structure </summary>
	public abstract class RfidServerReaderMode
	{
		/// <summary>Initialize base class and set mode id</summary>
		/// <param name="modeId">RFID reader mode ID</param>
		public RfidServerReaderMode( RfidServerReaderModeId modeId )
		{
			this.ModeId = modeId;
		}

		/// <summary>RFID reader mode ID</summary>
		public RfidServerReaderModeId ModeId { get; set; }

		/// <summary>Return mode name</summary>
		/// <param name="modeId">Mode ID</param>
		/// <returns>Mode name</returns>
		public static string GetModeIdName( RfidServerReaderModeId modeId )
		{
			string result = null;
			switch( modeId )
			{
				case RfidServerReaderModeId.Disabled: { result = "Disabled"; break; }
				case RfidServerReaderModeId.AntiTheft: { result = "AntiTheft"; break; }
				case RfidServerReaderModeId.Reading: { result = "Reading"; break; }
				// Any value outside the three named modes, such as a cast integer, falls here.
				default: result = "Unknow"; break;
			}
			return result;
		}

		/// <summary>Return mode name</summary>
		/// <returns>Mode name</returns>
		public override string ToString()
		{
			string result = GetModeIdName( this.ModeId );
			return result;
		}

		/// <summary>
		/// Fingerprint used to detect setting changes. The base form is just the numeric mode ID,
		/// so two instances of the same mode match.
		/// </summary>
		public virtual int GetHash()
		{
			int result = (int)this.ModeId;
			return result;
		}

	}

	/// <summary> Scanning RFID reader mode </summary>
	public class RfidServerReaderModeReading : RfidServerReaderMode
	{
		/// <summary>Initialize instance</summary>
		public RfidServerReaderModeReading()
			: base( RfidServerReaderModeId.Reading )
		{
		}

		public int LookupPassword { get; set; }
		public bool LookupReadTid { get; set; }
		public bool LookupReadUser { get; set; }
		public bool LookupReadReserved { get; set; }
		public int LookupDueTime { get; set; }
		public int AntennaPower { get; set; }

		/// <summary>
		/// Combines the mode ID with the lookup options by XOR, so a change to any of these
		/// produces a different value in most cases. AntennaPower is not part of the result.
		/// </summary>
		public override int GetHash()
		{
			int result = 0;
			result = base.GetHash();
			// XOR is order-independent and two true bools cancel each other, so LookupReadUser and
			// LookupReadReserved both set give the same value as both cleared.
			result = result ^ this.LookupPassword.GetHashCode();
			result = result ^ this.LookupReadTid.GetHashCode();
			result = result ^ this.LookupDueTime.GetHashCode();
			result = result ^ this.LookupReadUser.GetHashCode();
			result = result ^ this.LookupReadReserved.GetHashCode();
			return result;
		}
	}

	/// <summary> Disabled RFID reader mode </summary>
	public class RfidServerReaderModeDisabled : RfidServerReaderMode
	{
		/// <summary>Initialize instance</summary>
		public RfidServerReaderModeDisabled()
			: base( RfidServerReaderModeId.Disabled )
		{
		}
	}

	/// <summary>List of hardware readers connected to the server</summary>
	public class RfidServerHardwareReaderInfoList : List<RfidServerHardwareReaderInfo>
	{
		/// <summary>Initialize instance</summary>
		public RfidServerHardwareReaderInfoList()
		{
			// Runs on an empty new list, so the list always starts with no items.
			this.Clear();
		}
	}

}
