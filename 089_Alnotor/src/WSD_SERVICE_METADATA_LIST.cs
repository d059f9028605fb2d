/*
 * Builds a chain of unmanaged two-pointer nodes for service metadata. Slot 0 links to another list
 * node or is zero at the end, and slot 1 points at one WSD_SERVICE_METADATA block. A three-entry
 * list takes the one-argument constructor for the first service, then two two-argument calls, each
 * wrapping the previous list. Dispose follows the links, so disposing the outermost node disposes
 * every node and service in the chain.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor
{
    public class WSD_SERVICE_METADATA_LIST: WSD_BASE
    {
        WSD_SERVICE_METADATA_LIST _wsdServiceMetadataList;
        WSD_SERVICE_METADATA _wsdServiceMetadata;
        static int _nSize = IntPtr.Size * 2;
        public WSD_SERVICE_METADATA_LIST(WSD_SERVICE_METADATA_LIST wsdServiceMetadataList, WSD_SERVICE_METADATA wsdServiceMetadata)
        {
            _wsdServiceMetadataList = wsdServiceMetadataList;
            _wsdServiceMetadata = wsdServiceMetadata;
            Structure = Marshal.AllocHGlobal(WSD_SERVICE_METADATA_LIST._nSize);
            // A null wsdServiceMetadataList throws NullReferenceException here.
            Marshal.WriteIntPtr(Structure, 0 * IntPtr.Size, wsdServiceMetadataList.Structure);
            Marshal.WriteIntPtr(Structure, 1 * IntPtr.Size, wsdServiceMetadata.Structure);
        }

        public WSD_SERVICE_METADATA_LIST(WSD_SERVICE_METADATA wsdServiceMetadata)
        {
            _wsdServiceMetadata = wsdServiceMetadata;
            Structure = Marshal.AllocHGlobal(WSD_SERVICE_METADATA_LIST._nSize);
            Marshal.WriteIntPtr(Structure, 0 * IntPtr.Size, IntPtr.Zero);
            Marshal.WriteIntPtr(Structure, 1 * IntPtr.Size, wsdServiceMetadata.Structure);
        }

        ~WSD_SERVICE_METADATA_LIST()
        {
            Dispose();
        }
        public override void Dispose()
        {
            base.Dispose();
            if (_wsdServiceMetadataList != null)
            {
                _wsdServiceMetadataList.Dispose();
                _wsdServiceMetadataList = null;
            }
            if (_wsdServiceMetadata != null)
            {
                _wsdServiceMetadata.Dispose();
                _wsdServiceMetadata = null;
            }
        }
    }
}
