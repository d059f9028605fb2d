/*
 * Gives the licensing exception for a missing device ID a read-only terminal ID, a static method
 * that passes on a runtime initialization call, and two static availability checks with fixed
 * answers.
 */
namespace Alnotor.Licensing
{
	[global::System.Runtime.InteropServices.ComVisible(false)]
	public partial class MissingDeviceIdException : LicensingException
	{
		/// <summary>
		/// Read-only view of the terminalId field, which this part of the class never assigns.
		/// </summary>
		public string TerminalId
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return this.terminalId;
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InitializeRuntime()
		{
			// Passes the call straight on and touches no state of this class.
			global::hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.hXeIOnYzAVr2f();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool IsAvailable()
		{
			// Always true without any check, the opposite of IsUnavailable.
			return true;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool IsUnavailable()
		{
			return false;
		}
	}
}
