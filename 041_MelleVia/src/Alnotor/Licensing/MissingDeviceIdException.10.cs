/*
 * Adds a read-only TerminalId property that returns the exception's stored terminal identifier.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Alnotor.Licensing
{
	[ComVisible(false)]
	public partial class MissingDeviceIdException : LicensingException
	{
		public string TerminalId
		{
			// NoInlining keeps this getter a separate call instead of being inlined at callers.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return terminalId; }
		}
	}
}
