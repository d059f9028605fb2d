using System;
using System.Runtime.InteropServices;

namespace MelleVia
{
    // The two Web Services on Devices XML structures that IWSDXMLContext passes (WSDAPI.cs) and WSD_XML.cs lacks, in
    // the layout of the native wsdxmldom.h; pointers stay raw, as WSDXML_NAME keeps Space.
    [StructLayout(LayoutKind.Sequential)]
    struct WSDXML_NAMESPACE
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Uri;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string PreferredPrefix;
        public IntPtr Names;
        public ushort NamesCount;
        public ushort Encoding;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct WSDXML_ELEMENT
    {
        public WSDXML_NODE_TYPE NodeType;
        public IntPtr Parent;
        public IntPtr Next;
        public IntPtr Name;
        public IntPtr FirstAttribute;
        public IntPtr FirstChild;
        public IntPtr PrefixMappings;
    }
}
