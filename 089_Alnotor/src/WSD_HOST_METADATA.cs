/*
 * Wraps two unmanaged pointer slots: slot 0 for a host service's metadata and slot 1 for a list of
 * hosted services' metadata. Each constructor fills the slots it is given and writes zero to the
 * other. The object keeps the managed wrappers so their unmanaged blocks stay referenced. Dispose
 * cascades into whichever children were supplied, so they are disposed together with this object.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor
{
    public class WSD_HOST_METADATA: WSD_BASE
    {
        WSD_SERVICE_METADATA _metadataServiceHost;
        WSD_SERVICE_METADATA_LIST _metadataServiceListHosted;
        static int _nSize = IntPtr.Size * 2;
        public WSD_HOST_METADATA(WSD_SERVICE_METADATA metadataServiceHost)
        {
            _metadataServiceHost = metadataServiceHost;
            Structure = Marshal.AllocHGlobal(WSD_HOST_METADATA._nSize);
            // A null argument throws NullReferenceException at this read.
            Marshal.WriteIntPtr(Structure, 0 * IntPtr.Size, metadataServiceHost.Structure);
            Marshal.WriteIntPtr(Structure, 1 * IntPtr.Size, IntPtr.Zero);
        }
        public WSD_HOST_METADATA(WSD_SERVICE_METADATA_LIST metadataServiceListHosted)
        {
            _metadataServiceListHosted = metadataServiceListHosted;
            Structure = Marshal.AllocHGlobal(WSD_HOST_METADATA._nSize);
            Marshal.WriteIntPtr(Structure, 0 * IntPtr.Size, IntPtr.Zero);
            Marshal.WriteIntPtr(Structure, 1 * IntPtr.Size, metadataServiceListHosted.Structure);
        }
        public WSD_HOST_METADATA(WSD_SERVICE_METADATA metadataServiceHost, WSD_SERVICE_METADATA_LIST metadataServiceListHosted)
        {
            _metadataServiceHost = metadataServiceHost;
            _metadataServiceListHosted = metadataServiceListHosted;
            Structure = Marshal.AllocHGlobal(WSD_HOST_METADATA._nSize);
            Marshal.WriteIntPtr(Structure, 0 * IntPtr.Size, metadataServiceHost.Structure);
            Marshal.WriteIntPtr(Structure, 1 * IntPtr.Size, metadataServiceListHosted.Structure);
        }
        ~WSD_HOST_METADATA()
        {
            Dispose();
        }
        public override void Dispose()
        {
            // base.Dispose runs first. The null checks below let a second call, such as the one
            // from the finalizer, skip children that are already released.
            base.Dispose();
            if (_metadataServiceHost != null)
            {
                _metadataServiceHost.Dispose();
                _metadataServiceHost = null;
            }
            if (_metadataServiceListHosted != null)
            {
                _metadataServiceListHosted.Dispose();
                _metadataServiceListHosted = null;
            }
        }
    }
}
