using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Alnotor.Licensing
{
	#region MissingDeviceIdException
    /// <seealso cref="LicensingException" />
	/// <summary>Licensing subsystem cannot determine an underlying terminal identifier</summary>
	[ComVisible(false)]
	public partial class MissingDeviceIdException : LicensingException
	{
		#region Construction
		/// <summary>
		/// Create an exception
		/// </summary>
		public MissingDeviceIdException()
		{
			
		}
		#endregion

		#region Properties
		/// <summary>Current terminal id</summary>
		public string TerminalId
		{
			// NoInlining keeps this getter a separate call the JIT never inlines, so it stays
			// visible to stack traces and profilers.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return terminalId; }
		}
		#endregion
	}
	#endregion
}
