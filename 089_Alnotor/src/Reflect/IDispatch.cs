using System;
using System.Runtime.InteropServices;

namespace Alnotor.Reflect
{
	/// <summary>
	/// The COM IDispatch interface that the dispatch wrappers (ReflectBase, BusinessObjectCollection) answer beside
	/// IDispatchEx: the same four methods in the same vtable order as IDispatchEx's first four.
	/// </summary>
	[ComImport, ComVisible(true), Guid("00020400-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDispatch
	{
		void GetTypeInfoCount(out uint pctinfo);
		void GetTypeInfo(uint iTInfo, int lcid, [MarshalAs(UnmanagedType.Interface)] out System.Runtime.InteropServices.ComTypes.ITypeInfo info);

		void GetIDsOfNames(
			[In] ref Guid iid,
			[In, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr, SizeParamIndex = 2)] string[] names,
			[In, MarshalAs(UnmanagedType.U4)] int cNames,
			[In, MarshalAs(UnmanagedType.U4)] int lcid,
			[Out, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4, SizeParamIndex = 2)] int[] rgDispId);

		void Invoke(
			[In] int dispId,
			[In] ref Guid riid,
			[In] int lcid,
			[In] System.Runtime.InteropServices.ComTypes.INVOKEKIND wFlags,
			[In] ref System.Runtime.InteropServices.ComTypes.DISPPARAMS pDispParams,
			[Out, MarshalAs(UnmanagedType.LPArray)] object[] result,
			[In, Out] IntPtr pExcepInfo,
			[In, Out] IntPtr puArgErr);
	}
}
