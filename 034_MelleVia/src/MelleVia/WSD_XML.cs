/*
 * Declares interop types for the Windows Web Services on Devices API. These are a node-type enum,
 * the discovery notification callback interface, P/Invoke entry points in wsdapi.dll that create a
 * discovery provider, and sequential structs matching the native XML-name, XML-type and
 * endpoint-reference layouts. Types without an access modifier are internal to the assembly.
 */
using System;
using System.Runtime.InteropServices;

namespace MelleVia
{
    #region WSD APIs P/I
    enum WSDXML_NODE_TYPE
    {
        ElementType = 0,
        TextType,
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
      Guid("73EE3CED-B6E6-4329-A546-3E8AD46563D2"), ComVisible(true)]
    interface IWSDiscoveryProviderNotify
    {
        /// <summary>
        /// PreserveSig makes each callback return its HRESULT as an int instead of having the
        /// runtime turn failures into exceptions.
        /// </summary>
        [PreserveSig]
        int Add(IWSDiscoveredService pService);
        [PreserveSig]
        int Remove(IWSDiscoveredService pService);
        /// <summary>
        /// pszTag is marshaled as a null-terminated UTF-16 string (LPWStr).
        /// </summary>
        [PreserveSig]
        int SearchFailed(int hr, [MarshalAs(UnmanagedType.LPWStr)] string pszTag);
        [PreserveSig]
        int SearchComplete([MarshalAs(UnmanagedType.LPWStr)] string pszTag);
    }

    internal static class WSDAPI
    {
        /// <summary>
        /// This overload takes the context by reference, and the native side receives the
        /// interface itself.
        /// </summary>
        public static int WSDCreateDiscoveryProvider([In] ref IWSDXMLContext pContext, out IWSDiscoveryProvider ppProvider)
        {
            return WSDCreateDiscoveryProviderWithContext(pContext, out ppProvider);
        }

        /// <summary>
        /// EntryPoint binds this differently named private method to the same native
        /// WSDCreateDiscoveryProvider export, so both managed signatures call one function.
        /// </summary>
        [DllImport("wsdapi.dll", EntryPoint = "WSDCreateDiscoveryProvider")]
        private static extern int WSDCreateDiscoveryProviderWithContext([In] IWSDXMLContext pContext, out IWSDiscoveryProvider ppProvider);
        /// <summary>
        /// Taking an IntPtr lets a caller pass IntPtr.Zero as the context pointer.
        /// </summary>
        [DllImport("wsdapi.dll")]
        public static extern int WSDCreateDiscoveryProvider([In] IntPtr pContext, out IWSDiscoveryProvider ppProvider);
    }
    
    /// <summary>
    /// Sequential layout keeps fields in declaration order, which must match the native struct, so
    /// reordering or inserting fields breaks the marshaled layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    struct WSDXML_NAME
    {
        public IntPtr Space;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string LocalName;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct WSDXML_TYPE
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Uri;
        public byte[] Table;
    };

    [StructLayout(LayoutKind.Sequential)]
    struct WSD_ENDPOINT_REFERENCE
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Address;

        /// <summary>
        /// Each embedded reference struct holds a single pointer, so after Address the native
        /// struct sees five pointer-sized fields in a row.
        /// </summary>
        public WSD_REFERENCE_PROPERTIES ReferenceProperties;

        public WSD_REFERENCE_PARAMETERS ReferenceParameters;

        public IntPtr PortType;

        public IntPtr ServiceName;

        public IntPtr Any;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct WSD_REFERENCE_PARAMETERS
    {
        public IntPtr Any;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct WSD_REFERENCE_PROPERTIES
    {
        public IntPtr Any;
    }

    #endregion
}
