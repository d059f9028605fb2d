namespace System.Runtime.InteropServices {
    using System.Text;
    using Microsoft.Win32.SafeHandles;

    /// <summary>
    /// Owns an HGlobal buffer and frees it with FreeHGlobal when disposed or finalized.
    /// </summary>
    class HGlobalSafeHandle : SafeHandle {
        [DllImport("kernel32", SetLastError = true)]
        static extern uint LocalSize(IntPtr hMem);

        /// <summary>
        /// Take ownership (without copy) of previously allocated via HGlobalAlloc or HGlobalRealloc buffer.
        /// Releases buffer with HGlobalFree.
        /// </summary>
        public HGlobalSafeHandle(IntPtr ptr)
            : base(ptr, true) {
        }

        /// <summary>
        /// Creates null pointer (IsInvalid is true).
        /// </summary>
        public HGlobalSafeHandle()
            : base(IntPtr.Zero, true) {
        }

        /// <summary>
        /// Allocate an unmanaged buffer with HGlobalAlloc.
        /// </summary>
        public HGlobalSafeHandle(int size)
            : base(Marshal.AllocHGlobal(size), true) {
        }

        /// <summary>
        /// Allocate buffer with HGlobalAlloc and copy byte[] contents.
        /// </summary>
        public HGlobalSafeHandle(byte[] buffer)
            : this(buffer.Length) {
            // The buffer is exactly buffer.Length bytes, so the whole array fits.
            Marshal.Copy(buffer, 0, handle, buffer.Length);
        }

        /// <summary>
        /// Implicitly takes ownership of the pointer; it will be freed when the new wrapper is
        /// released.
        /// </summary>
        public static implicit operator HGlobalSafeHandle(IntPtr ptr) {
            return new HGlobalSafeHandle(ptr);
        }

        /// <summary>
        /// Returns the raw pointer without transferring ownership; the wrapper still frees it.
        /// </summary>
        public static implicit operator IntPtr(HGlobalSafeHandle h) {
            return h.handle;
        }

        /// <summary>
        /// Gets or sets the length of the buffer.
        /// </summary>
        public uint Length {
            get {
                // LocalSize reports the allocated size, which can exceed the size requested.
                return LocalSize(handle);
            }
            set {
                // ReAllocHGlobal can move the block, so the handle is replaced with the new
                // pointer.
                SetHandle(Marshal.ReAllocHGlobal(handle, new IntPtr(value)));
            }
        }

        /// <summary>
        /// Copy while buffer into managed array.
        /// </summary>
        public static implicit operator byte[](HGlobalSafeHandle h) {
            uint len = h.Length;
            byte[] retVal = new byte[len];
            // Copies Length bytes, so any slack from the allocation ends up in the array too.
            Marshal.Copy(h.handle, retVal, 0, (int)len);
            return retVal;
        }

        /// <summary>
        /// Free buffer by turning it over to the responsible API (HGlobalFree).
        /// </summary>
        override protected bool ReleaseHandle() {
            Marshal.FreeHGlobal(handle);
            return true;
        }

        /// <summary>
        /// Returns true if handle is null.
        /// </summary>
        public override bool IsInvalid {
            get {
                return handle == IntPtr.Zero;
            }
        }

        /// <summary>
        /// Copy unicode buffer into string.
        /// </summary>
        public override string ToString() {
            string retVal;
            try {
                // Bytes are read as UTF-16; any failure yields an empty string.
                retVal = Encoding.Unicode.GetString((byte[])this);
            } catch {
                retVal = string.Empty;
            }
            return retVal;
        }
    }
}
