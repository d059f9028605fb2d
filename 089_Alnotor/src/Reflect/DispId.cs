/*
 * Declares managed views of two COM interfaces and the bit flags they take. IDispatchEx looks up,
 * calls, enumerates and deletes members by name or dispatch id, and IProvideClassInfo returns an
 * object's class type information. The enums are marked Flags, so their values combine with
 * bitwise OR and pass as the uint or ushort the native methods expect.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor.Reflect
{
	[Flags]
	public enum DispatchNameFlags : uint
	{
		CaseSensitive = 0x00000001,
		Ensure = 0x00000002,
		Implicit = 0x00000004,
		CaseInsensitive = 0x00000008,
		Internal = 0x00000010,
		NoDynamicProperties = 0x00000020,
	}

	[Flags]
	public enum DispatchPropFlags : uint
	{
		CanGet = 0x00000001,
		CannotGet = 0x00000002,
		CanPut = 0x00000004,
		CannotPut = 0x00000008,
		CanPutRef = 0x00000010,
		CannotPutRef = 0x00000020,
		NoSideEffects = 0x00000040,
		DynamicType = 0x00000080,
		CanCall = 0x00000100,
		CannotCall = 0x00000200,
		CanConstruct = 0x00000400,
		CannotConstruct = 0x00000800,
		CanSourceEvents = 0x00001000,
		CannotSourceEvents = 0x00002000,
		/// <summary>
		/// CanAll is the OR of every Can flag: 0x1|0x4|0x10|0x100|0x400|0x1000 = 0x1515. CannotAll
		/// likewise ORs the Cannot flags to 0x2a2a.
		/// </summary>
		CanAll = 0x00001515,
		CannotAll = 0x00002a2a,
		/// <summary>
		/// ExtraAll joins NoSideEffects and DynamicType (0x40|0x80 = 0xc0), and All =
		/// 0x1515|0x2a2a|0xc0 = 0x3fff, which covers every flag above.
		/// </summary>
		ExtraAll = 0x000000c0,
		All = 0x00003fff,
	}

	[Flags]
	public enum DispatchEnumFlags : uint
	{
		Default = 0x00000001,
		All = 0x00000002,
	}
	[Flags]
	public enum DispatchFlags : ushort
	{
		Method = 1,
		PropertyGet = 2,
		PropertyPut = 4,
		PropertyPutRef = 8,
		/// <summary>
		/// Construct sits at 0x4000, away from the low method and property bits, so it can be ORed
		/// with them.
		/// </summary>
		Construct = 0x4000,
	}

	[ComImport, ComVisible(true), Guid("A6EF9860-C720-11D0-9337-00A0C90DCAA9")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IDispatchEx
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

		[PreserveSig]
		void GetDispID([MarshalAs(UnmanagedType.BStr)] string bstrName, [MarshalAs(UnmanagedType.U4)] UInt32 grfdex, [Out] out Int32 pid);

		void InvokeEx(
			[In] Int32 dispid, 
			[In] Int32 lcid, 
			[In] DispatchFlags flags, 
			[In] ref System.Runtime.InteropServices.ComTypes.DISPPARAMS args, 
			[Out, MarshalAs(UnmanagedType.LPArray)] object[] pVarResult, 
			[In,Out] ref System.Runtime.InteropServices.ComTypes.EXCEPINFO excepInfo, 
			[In,Out] ref IntPtr svpCaller
			);

		void DeleteMemberByName([In, MarshalAs(UnmanagedType.BStr)]string name, [In] DispatchNameFlags flags);

		void DeleteMemberByDispID([In]Int32 dispid);

		void GetMemberProperties([In]Int32 dispid, [In]DispatchPropFlags fetchFlags, out DispatchPropFlags flags);

		void GetMemberName([In]Int32 dispid, [Out, MarshalAs(UnmanagedType.BStr)] out String name);

		/// <summary>
		/// PreserveSig hands back the raw HRESULT, so a caller walking the members must check it to
		/// detect failure or the end of the list.
		/// </summary>
		[PreserveSig]
		int GetNextDispID([In] DispatchEnumFlags flags, [In]Int32 dispidCurrent, out Int32 dispidNext);

		void GetNameSpaceParent([Out, MarshalAs(UnmanagedType.IUnknown)] out object parent);
	}

	[ComImport, Guid("B196B283-BAB4-101A-B69C-00AA00341D07"), System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IProvideClassInfo
	{
		/// <summary>
		/// Returns the HRESULT rather than throwing, so a caller must check it before using
		/// typeInfo.
		/// </summary>
		[PreserveSig()]
		int GetClassInfo([MarshalAs(UnmanagedType.Interface)]out System.Runtime.InteropServices.ComTypes.ITypeInfo typeInfo);
	}
}
