using System;
using System.Runtime.InteropServices;

namespace MelleVia
{
	/// <summary>
	/// Settings for RFID reader device
	/// </summary>
	[ComVisible( true ), Guid( "1A36DB1B-DD3B-414d-9304-9D531CA3BE6C" )]
	public class RfidReaderInfo
	{
		/// <summary>
		/// Display name of device, which needs for User Interface
		/// </summary>
		public String DysplayName { get; set; }

		/// <summary>
		/// Device vendor url schema address
		/// </summary>
		public String Url { get; set; }

		/// <summary>
		/// Reader model
		/// </summary>
		public RfidReaderModel Model { get; set; }
	}
}
