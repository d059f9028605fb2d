using Microsoft.Win32.SafeHandles;

namespace Alnotor.Connectivity.OneC.Http1CClient
{
    /// <summary>
    /// The logon token LogonUser gives (AlnotorHttpExtension's Windows sign-in), closed with CloseHandle.
    /// </summary>
    public sealed class SafeTokenHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        private SafeTokenHandle() : base(true)
        {
        }

        protected override bool ReleaseHandle()
        {
            return AlnotorHttpExtension.CloseHandle(handle);
        }
    }
}
