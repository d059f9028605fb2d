/*
 * Declares the Windows WSDAPI discovery COM interfaces for managed use: a discovery provider that
 * searches by id, address or type and reports through an attached notify sink, a
 * discovered-service object that describes each endpoint it finds, and an XML context that holds
 * namespaces and names. These are ComImport IUnknown interfaces, so each method binds to a vtable
 * slot by its declaration position, and reordering or inserting members misroutes calls.
 * PreserveSig keeps the raw HRESULT as the int return value instead of turning failures into
 * exceptions, so callers must check it.
 */
using MelleVia;
using System;
using System.Runtime.InteropServices;

namespace MelleVia
{
    [ComImport, Guid("75D8F3EE-3E5A-43B4-A15A-BCF6887460C0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    internal interface IWSDXMLContext
    {
        [PreserveSig]
        int AddNamespace([In, MarshalAs(UnmanagedType.LPWStr)] string pszUri, [In, MarshalAs(UnmanagedType.LPWStr)] string pszSuggestedPrefix, out WSDXML_NAMESPACE ppNamespace);
        [PreserveSig]
        int AddNameToNamespace([In, MarshalAs(UnmanagedType.LPWStr)] string pszUri, [In, MarshalAs(UnmanagedType.LPWStr)] string pszName, out WSDXML_NAME ppName);
        /// <summary>
        /// SizeParamIndex = 1 tells the marshaler to take the array length from the count
        /// parameter; for example, a three-element array goes with wNamespacesCount = 3, and
        /// SetTypes works the same way with dwTypesCount.
        /// </summary>
        [PreserveSig]
        int SetNamespaces([In, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStruct, SizeParamIndex = 1)] WSDXML_NAMESPACE[] pNamespaces, [In] ushort wNamespacesCount, [In] byte bLayerNumber);
        
        [PreserveSig]
        int SetTypes([In, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStruct, SizeParamIndex = 1)] WSDXML_TYPE[] pTypes, [In] uint dwTypesCount, [In] byte bLayerNumber);
    }

    [ComImport, Guid("4BAD8A3B-B374-4420-9632-AAC945B374AA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    internal interface IWSDiscoveredService
    {
        /// <summary>
        /// These getters return raw native pointers rather than marshaled objects, so the caller
        /// must read the structures they point to.
        /// </summary>
        [PreserveSig]
        int GetEndpointReference(out IntPtr ppEndpointReference);
        
        [PreserveSig]
        int GetTypes(out IntPtr ppTypesList);
        
        [PreserveSig]
        int GetScopes(out IntPtr ppScopesList);
        
        [PreserveSig]
        int GetXAddrs(out IntPtr ppXAddrsList);
        
        [PreserveSig]
        int GetMetadataVersion(out UInt64 pullMetadataVersion);
        
        [PreserveSig]
        int GetExtendedDiscoXML(out WSDXML_ELEMENT ppHeaderAny, out WSDXML_ELEMENT ppBodyAny);
        
        [PreserveSig]
        int GetProbeResolveTag([MarshalAs(UnmanagedType.LPWStr), Out] string ppszTag);
        
        [PreserveSig]
        int GetRemoteTransportAddress(out IntPtr ppszRemoteTransportAddress);

        [PreserveSig]
        int GetLocalTransportAddress(out IntPtr ppszLocalTransportAddress);
        
        /// <summary>
        /// An out Guid marshals as a pointer to a GUID.
        /// </summary>
        [PreserveSig]
        int GetLocalInterfaceGUID(out Guid pGuid);

        [PreserveSig]
        int GetInstanceId(out ulong pullInstanceId);
    }
    [ComImport, Guid("8FFC8E55-F0EB-480F-88B7-B435DD281D45"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    internal interface IWSDiscoveryProvider
    {
        [PreserveSig]
        int SetAddressFamily([In] uint dwAddressFamily);

        [PreserveSig]
        int Attach(IWSDiscoveryProviderNotify pSink);

        [PreserveSig]
        int Detach();

        [PreserveSig]
        int SearchById([MarshalAs(UnmanagedType.LPWStr)] string pszId, [MarshalAs(UnmanagedType.LPWStr)] string pszTag);

        [PreserveSig]
        int SearchByAddress([In, MarshalAs(UnmanagedType.LPWStr)] string pszAddress, [In, MarshalAs(UnmanagedType.LPWStr)] string pszTag);

        [PreserveSig]
        int SearchByType([In] IntPtr pTypesList, [In] IntPtr pScopesList, [MarshalAs(UnmanagedType.LPWStr)] string pszMatchBy, [MarshalAs(UnmanagedType.LPWStr)] string pszTag);
        
        [PreserveSig]
        int GetXMLContext(out IWSDXMLContext ppContext);

        /// <summary>
        /// Next has no PreserveSig, so a failing HRESULT is thrown as an exception. The length of
        /// rgelt comes from celt through SizeParamIndex = 0, and pceltFetched reports how many
        /// entries were filled.
        /// </summary>
        int Next([In] uint celt, [Out, MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPWStr, SizeParamIndex = 0)] string[] rgelt, out uint pceltFetched);
    }
}
