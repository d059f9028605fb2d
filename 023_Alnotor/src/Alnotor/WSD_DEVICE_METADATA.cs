using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Alnotor
{
    /// <summary>
    /// Base of the device-host metadata wrappers that Cassini.Server.CreateWSDDeviceHost builds: a block of
    /// pointer slots, each a child structure, a string copied to unmanaged memory, or zero. The children are held
    /// so they live as long as the block, and are disposed with it.
    /// </summary>
    public class WSD_SLOTS : WSD_BASE
    {
        readonly List<WSD_BASE> _children = new List<WSD_BASE>();
        readonly List<IntPtr> _strings = new List<IntPtr>();

        protected WSD_SLOTS(params object[] slots)
        {
            Structure = Marshal.AllocHGlobal(IntPtr.Size * slots.Length);
            for (int i = 0; i < slots.Length; i++)
            {
                IntPtr value = IntPtr.Zero;
                WSD_BASE child = slots[i] as WSD_BASE;
                if (child != null)
                {
                    _children.Add(child);
                    value = child.Structure;
                }
                else if (slots[i] != null)
                {
                    value = Marshal.StringToHGlobalUni(slots[i].ToString());
                    _strings.Add(value);
                }
                Marshal.WriteIntPtr(Structure, i * IntPtr.Size, value);
            }
        }
        ~WSD_SLOTS()
        {
            Dispose();
        }
        public override void Dispose()
        {
            base.Dispose();
            foreach (IntPtr s in _strings)
                Marshal.FreeHGlobal(s);
            _strings.Clear();
            foreach (WSD_BASE child in _children)
                child.Dispose();
            _children.Clear();
        }
    }

    /// <summary>WSD_LOCALIZED_STRING: language, text.</summary>
    public class WSD_LOCALIZED_STRING : WSD_SLOTS
    {
        public WSD_LOCALIZED_STRING(string lang, string text) : base(lang, text) { }
    }

    /// <summary>WSD_LOCALIZED_STRING_LIST of one element: next (none), element.</summary>
    public class WSD_LOCALIZED_STRING_LIST : WSD_SLOTS
    {
        public WSD_LOCALIZED_STRING_LIST(WSD_LOCALIZED_STRING element) : base(null, element) { }
    }

    /// <summary>
    /// WSD_THIS_MODEL_METADATA: manufacturer, manufacturer URL, model name, model number, model URL,
    /// presentation URL (none), extensions (none).
    /// </summary>
    public class WSD_THIS_MODEL_METADATA : WSD_SLOTS
    {
        public WSD_THIS_MODEL_METADATA(WSD_LOCALIZED_STRING_LIST manufacturer, string manufacturerUrl,
            WSD_LOCALIZED_STRING_LIST modelName, string modelNumber, Uri modelUrl)
            : base(manufacturer, manufacturerUrl, modelName, modelNumber, modelUrl, null, null) { }
    }

    /// <summary>WSD_THIS_DEVICE_METADATA: friendly name, firmware version, serial number, extensions (none).</summary>
    public class WSD_THIS_DEVICE_METADATA : WSD_SLOTS
    {
        public WSD_THIS_DEVICE_METADATA(WSD_LOCALIZED_STRING_LIST friendlyName) : base(friendlyName, null, null, null) { }
    }

    /// <summary>
    /// The WSDAPI device host (wsdhost.h), as far as SetMetadata, in its vtable order; Cassini.Server calls
    /// SetMetadata, Start and Terminate.
    /// </summary>
    [ComImport, Guid("917FE891-3D13-4138-9809-934C8ABEB12C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWSDDeviceHost
    {
        [PreserveSig]
        int Init([MarshalAs(UnmanagedType.LPWStr)] string pszLocalId, IntPtr pContext, IntPtr ppHostAddresses, uint dwHostAddressCount);
        [PreserveSig]
        int Start(ulong ullInstanceId, IntPtr pScopeList, IntPtr pNotificationSink);
        [PreserveSig]
        int Stop();
        [PreserveSig]
        int Terminate();
        [PreserveSig]
        int RegisterPortType(IntPtr pPortType);
        [PreserveSig]
        int SetMetadata(IntPtr pThisModelMetadata, IntPtr pThisDeviceMetadata, IntPtr pHostMetadata, IntPtr pCustomMetadata);
    }

    /// <summary>The WSDAPI discovery provider that WSDAPI.WSDCreateDiscoveryProvider returns; nothing here calls it.</summary>
    [ComImport, Guid("8FFC8E55-F0EB-480F-88B7-B435DD281D45"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWSDiscoveryProvider
    {
    }
}
