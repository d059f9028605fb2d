/*
 * Declares COM interfaces by fixed IID for interop: an internal IGlobalInterfaceTable, plus
 * IInitDone, IErrorLog and IStatusLine in the _1C namespace. All of them derive from IUnknown, so
 * each method's position in the declaration sets its vtable slot, and reordering methods would
 * break the callers that use those slots.
 */
using System;
using System.Runtime.InteropServices;

namespace System.Runtime.InteropServices
{
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("00000146-0000-0000-C000-000000000046")]
	internal interface IGlobalInterfaceTable
	{
		/// <summary>
		/// The registration call returns an integer cookie; the revoke and lookup methods both take
		/// that cookie.
		/// </summary>
		int RegisterInterfaceInGlobal(
			[MarshalAs(UnmanagedType.IUnknown)]
			object pUnk,
			[In] ref Guid riid);

		void RevokeInterfaceFromGlobal(int dwCookie);

		[return: MarshalAs(UnmanagedType.IUnknown)]
		object GetInterfaceFromGlobal(
			int dwCookie,
			[In] ref Guid riid);
	}
}

namespace _1C
{
   /// <summary>
   /// AlnotorInterop implements this interface; the host calls Init, GetInfo and Done through these
   /// slots in the order declared.
   /// </summary>
   [ComVisible(true),
   Guid("AB634001-F13D-11d0-A459-004095E1DAEA"),
   InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   public interface IInitDone
   {
      void Init([MarshalAs(UnmanagedType.IDispatch)] object pConnection);
      void Done();
      void GetInfo([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)]ref object[] pInfo);
   }
   
   [ComVisible(true),
   GuidAttribute("3127CA40-446E-11CE-8135-00AA004BB851"),
   InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
   public interface IErrorLog
   {
      void AddError(string pszPropName, ref ExcepInfo pExepInfo);
   }
   
   
   [ComVisible(true),
   Guid("ab634005-f13d-11d0-a459-004095e1daea"),
   InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   public interface IStatusLine
   {
      void SetStatusLine(string bstrStatusLine);
      void ResetStatusLine();
   }
}
