/*
 * Wraps one native pointer in a sequential-layout struct for passing across interop.
 */
namespace App.Interop {
    
    
    [global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential)]
    internal struct NativeHandle {
        
        public global::System.IntPtr Value;
    }
}
