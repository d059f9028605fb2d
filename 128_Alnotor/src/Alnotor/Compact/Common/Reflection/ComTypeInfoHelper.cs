/*
 * Asks a COM object directly for its ITypeInfo interface. It returns null instead of throwing when
 * the object is null, yields no IUnknown, or refuses the interface.
 */
using System;
using System.Runtime.InteropServices;
using ComTypes = System.Runtime.InteropServices.ComTypes;

namespace Alnotor.Compact.Common.Reflection
{
    internal static class ComTypeInfoHelper
    {
        /// <summary>
        /// Kept as a mutable static field because QueryInterface takes the IID by ref.
        /// </summary>
        private static Guid IID_ITypeInfo = new Guid("00020401-0000-0000-C000-000000000046");

	    public static ComTypes.ITypeInfo GetITypeInfoFromComObject(object target)
	    {
		    if (target == null) {
			    return null;
		    }

		    var pUnknown = IntPtr.Zero;
		    var pTypeInfo = IntPtr.Zero;

		    try {
			    pUnknown = Marshal.GetIUnknownForObject(target);
			    if (pUnknown == IntPtr.Zero) {
				    return null;
			    }

			    var hr = Marshal.QueryInterface(pUnknown, ref IID_ITypeInfo, out pTypeInfo);
			    if (hr != 0 || pTypeInfo == IntPtr.Zero) {
				    return null;
			    }

			    if (Marshal.GetObjectForIUnknown(pTypeInfo) is ComTypes.ITypeInfo typeInfo) {
				    return typeInfo;
			    }

			    return null;
		    }
		    finally {
			    // The wrapper returned by GetObjectForIUnknown holds its own reference, so both
			    // raw pointers are released here on every path.
			    if (pTypeInfo != IntPtr.Zero) {
				    Marshal.Release(pTypeInfo);
			    }

			    if (pUnknown != IntPtr.Zero) {
				    Marshal.Release(pUnknown);
			    }
		    }
	    }
    }
}
