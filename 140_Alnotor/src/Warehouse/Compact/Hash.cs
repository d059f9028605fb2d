using System;

namespace Alnotor.Warehouse.Compact {
    /// <summary>
    /// Hash helper
    /// </summary>
    public static class Hash {
        /// <summary>
        /// Get GetHash object
        /// </summary>
        /// <param name="objObject"></param>
        /// <returns></returns>
        public static uint Get(object objObject) {
            // Null hashes to 0, the same value as an empty string in Get(string).
            if (objObject == null)
                return 0;

            // A negative hash code is reinterpreted as a large unsigned value, not rejected.
            return (uint)objObject.GetHashCode();
        }
        /// <summary>
        /// Get GetHash intPtr
        /// </summary>
        /// <param name="p"></param>
        /// <param name="nSize"></param>
        /// <returns></returns>
        public static uint Get(IntPtr p, int nSize) {
            // Reads nSize bytes starting at p, so p must point to at least that many readable
            // bytes.
            return FNV1a.Get(p, nSize);
        }
        /// <summary>
        /// Get GetHash string
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static uint Get(string str) {
            // A null or empty string gives 0. Other strings use the runtime string hash, so this
            // value can differ from FNV1a.Get(string).
            if (String.IsNullOrEmpty(str))
                return 0;

            return (uint)str.GetHashCode();
        }
        /// <summary>
        /// Get GetHash buffer
        /// </summary>
        /// <param name="bBuffer"></param>
        /// <returns></returns>
        public static uint Get(byte[] bBuffer) {
            return FNV1a.Get(bBuffer);
        }
    }
}
