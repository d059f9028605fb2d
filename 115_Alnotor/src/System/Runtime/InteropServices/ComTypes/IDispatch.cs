using System.Runtime.InteropServices;

namespace System.Runtime.InteropServices.ComTypes
{
	/// <summary>
	/// OLE Automation's IDispatch, in the form the model's COM collections implement it
	/// (BusinessObjectCollection): .NET declares no public IDispatch.
	/// </summary>
	[ComImport]
	[Guid("00020400-0000-0000-C000-000000000046")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDispatch
	{
		void GetTypeInfoCount(out uint pctinfo);

		void GetTypeInfo(uint iTInfo, int lcid, out ITypeInfo info);

		void GetIDsOfNames(ref Guid iid, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr, SizeParamIndex = 2)] string[] names,
			int cNames, int lcid, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] int[] rgDispId);

		void Invoke(int dispId, ref Guid riid, int lcid, INVOKEKIND wFlags, ref DISPPARAMS pDispParams,
			[Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] object[] result, IntPtr pExcepInfo, IntPtr puArgErr);
	}
}
