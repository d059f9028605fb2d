using System;
using System.Runtime.InteropServices;

namespace Alnotor
{
    /// <summary>
    /// Base of the WSD structure wrappers: Structure is the unmanaged block a subclass allocates
    /// with Marshal.AllocHGlobal; Dispose frees it once.
    /// </summary>
    public class WSD_BASE : IDisposable
    {
        public IntPtr Structure { get; protected set; }

        public virtual void Dispose()
        {
            if (Structure != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(Structure);
                Structure = IntPtr.Zero;
            }
        }
    }
}
