using System;
using System.Runtime.InteropServices;

namespace Alnotor.Reflect
{
    /// <summary>
    /// Layout of a COM VARIANT, used by ReflectionHelper to step through DISPPARAMS.rgvarg and to
    /// write changed by-reference arguments back to the caller.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct Variant
    {
        private const ushort VT_BYREF = 0x4000;
        private const ushort VT_VARIANT = 12;

        public ushort vt;
        public ushort wReserved1;
        public ushort wReserved2;
        public ushort wReserved3;
        public IntPtr data1;
        public IntPtr data2;

        public static IntPtr GetVariant(IntPtr pVariant)
        {
            return pVariant;
        }

        /// <summary>
        /// A VT_BYREF|VT_VARIANT argument gets the value in the variant it points to; any other
        /// variant is replaced by the value.
        /// </summary>
        public static void SetValue(IntPtr pVariant, object value)
        {
            Variant v = (Variant)Marshal.PtrToStructure(pVariant, typeof(Variant));
            if (v.vt == (VT_BYREF | VT_VARIANT))
                Marshal.GetNativeVariantForObject(value, v.data1);
            else
                Marshal.GetNativeVariantForObject(value, pVariant);
        }
    }
}
