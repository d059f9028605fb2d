/*
 * Declares a COM interface, called through IUnknown, for registering XML namespaces, names and
 * types. The WSDAPI functions in WSDAPI.cs accept it as their context argument.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor
{
	[ComImport, Guid("75D8F3EE-3E5A-43B4-A15A-BCF6887460C0"),
	   InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
	   ComVisible(true)]
	public interface IWSDXMLContext
	{
		/// <summary>
		/// PreserveSig keeps each method's HRESULT as the int return value instead of turning
		/// failures into exceptions, so callers must test it themselves.
		/// </summary>
		[PreserveSig()]
		int AddNamespace(
					[In, MarshalAs(UnmanagedType.LPWStr)] string pszUri,
					[In, MarshalAs(UnmanagedType.LPWStr)] string pszSuggestedPrefix,
					out WSDXML_NAMESPACE ppNamespace);

		[PreserveSig()]
		int AddNameToNamespace(
					[In, MarshalAs(UnmanagedType.LPWStr)] string pszUri,
					[In, MarshalAs(UnmanagedType.LPWStr)] string pszName,
					out WSDXML_NAME ppName);

		[PreserveSig()]
		int SetNamespaces(
					[In, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStruct, SizeParamIndex = 1)] WSDXML_NAMESPACE[] pNamespaces,
					[In] UInt16 wNamespacesCount,
					[In] byte bLayerNumber);

		[PreserveSig()]
		int SetTypes(
					[In, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStruct, SizeParamIndex = 1)] WSDXML_TYPE[] pTypes,
					[In] UInt32 dwTypesCount,
					[In] byte bLayerNumber);
	}
}
