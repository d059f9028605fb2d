using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MelleVia
{
	/// <summary>
	/// List of RFID reader settings
	/// </summary>
	[ComVisible( true ), Guid( "D579A7E4-7330-4B84-A901-9733FCD43A91" )]
	public class RfidReaderInfoCollection : System.Collections.Generic.List<RfidReaderInfo>, IRfidReaderInfoCollection
	{
	}
}
