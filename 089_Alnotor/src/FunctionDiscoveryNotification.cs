/*
 * Collects devices reported by a Function Discovery query into a caller-supplied list and signals
 * when the search finishes. The query calls OnUpdate for each found instance, which opens the
 * instance's property store, reads a fixed set of keys through PROPVARIANT.Data and appends a
 * WS_Discovery_Device. OnEvent sets EventComplete once the search-complete event arrives, so a
 * caller can wait on it and then read the list it passed to the constructor. Errors reported
 * through OnError are accepted and dropped.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace Alnotor
{
    public class FunctionDiscoveryNotification : IFunctionDiscoveryNotification
    {
        const uint STGM_READ = 0x00000000, STGM_WRITE = 0x00000001, STGM_READWRITE = 0x00000002;

        //FD_EVENTID
        const uint PID_FIRST_USABLE = 2;
        const uint FD_EVENTID_SEARCHCOMPLETE = 1000;
        const Int32 E_FAIL = unchecked((int)0x80004005);

        /// <summary>
        /// Shared with the caller and not copied: each OnUpdate appends to it, and duplicates are
        /// not filtered here.
        /// </summary>
        List<WS_Discovery_Device> _listRemoteServers;
        /// <summary>
        /// Auto-reset, so one waiting thread is released per Set and the event returns to
        /// unsignalled.
        /// </summary>
        public AutoResetEvent EventComplete = new AutoResetEvent(false);

        public FunctionDiscoveryNotification(List<WS_Discovery_Device> listRemoteServers)
        {
            _listRemoteServers = listRemoteServers;
        }

        public int OnUpdate(QueryUpdateAction enumQueryUpdateAction, ulong fdqcQueryContext, IFunctionInstance pIFunctionInstance)
        {
            string szInstanceID;
            pIFunctionInstance.GetID(out szInstanceID);

            string szCategory, szSubCategory;
            pIFunctionInstance.GetCategory(out szCategory, out szSubCategory);
            string szProviderInstanceID;
            pIFunctionInstance.GetProviderInstanceID(out szProviderInstanceID);

            Guid IFunctionInstanceGuid = new Guid("{cee8ccc9-4f6b-4469-a235-5a22869eef03}");
            Guid IWiaFunctionDevicePrivateGuid = new Guid("{0bd7e521-4da6-42d5-81ba-1981b6b94075}");


            Object ppvObject = null;
            pIFunctionInstance.QueryService(IFunctionInstanceGuid.ToByteArray(), IWiaFunctionDevicePrivateGuid.ToByteArray(), out ppvObject);

            IPropertyStore pIPropertyStore = null;

            // Mode 0 equals STGM_READ above, so the store is opened for reading.
            pIFunctionInstance.OpenPropertyStore(0, out pIPropertyStore);

            WS_Discovery_Device wsDevice = new WS_Discovery_Device();

            PROPVARIANT vaValue;
            pIPropertyStore.GetValue(ref PKEY_PNPX_GlobalIdentity, out vaValue);
            // A missing value gives null through Data, and the cast keeps it as null; a value that
            // Data turns into another type, such as a list, makes the cast throw.
            wsDevice.Address = (string)vaValue.Data;

            pIPropertyStore.GetValue(ref PKEY_DeviceDisplay_Manufacturer, out vaValue);
            wsDevice.Manufacturer = (string)vaValue.Data;

            pIPropertyStore.GetValue(ref PKEY_PNPX_ManufacturerUrl, out vaValue);
            wsDevice.ManufacturerUrl = (string)vaValue.Data;

            pIPropertyStore.GetValue(ref PKEY_DeviceDisplay_ModelName, out vaValue);
            wsDevice.ModelName = (string)vaValue.Data;

            pIPropertyStore.GetValue(ref PKEY_DeviceDisplay_ModelNumber, out vaValue);
            wsDevice.ModelNumber = (string)vaValue.Data;

            pIPropertyStore.GetValue(ref PKEY_PNPX_PresentationUrl, out vaValue);
            wsDevice.PresentationUrl = (string)vaValue.Data;

            pIPropertyStore.GetValue(ref PKEY_DeviceDisplay_FriendlyName, out vaValue);
            wsDevice.FriendlyName = (string)vaValue.Data;

            pIPropertyStore.GetValue(ref PKEY_PNPX_FirmwareVersion, out vaValue);
            wsDevice.FirmwareVersion = (string)vaValue.Data;

            pIPropertyStore.GetValue(ref PKEY_PNPX_SerialNumber, out vaValue);
            wsDevice.SerialNumber = (string)vaValue.Data;

            pIPropertyStore.GetValue(ref PKEY_PNPX_XAddrs, out vaValue);
            // Assigning the result replaces the list created in WS_Discovery_Device, so a vector
            // that cannot be read leaves XAddrs null rather than empty.
            wsDevice.XAddrs = (List<string>)vaValue.Data;

            pIPropertyStore.GetValue(ref PKEY_PNPX_Types, out vaValue);
            wsDevice.Types = (List<string>)vaValue.Data;

            // The device is added only after every read above has finished; an exception thrown by
            // any earlier step leaves the list unchanged.
            _listRemoteServers.Add(wsDevice);

            return 0;
        }

        /// <summary>
        /// Reports success for every error, discarding hr and the provider name.
        /// </summary>
        public int OnError(int hr, ulong fdqcQueryContext, string pszProvider)
        {
            return 0;
        }

        public int OnEvent(uint dwEventID, ulong fdqcQueryContext, string pszProvider)
        {
            // Only the search-complete event signals the caller; every other event id is answered
            // with E_FAIL.
            if (dwEventID == FD_EVENTID_SEARCHCOMPLETE)
            {
                EventComplete.Set();
                return 0;
            }
            return E_FAIL;
        }

        //PKEY_PNPX_GlobalIdentity: {656a3bb3-ecc0-43fd-8477-4ae0404a96cd}[4096] 
        //PKEY_DeviceDisplay_Manufacturer: {656a3bb3-ecc0-43fd-8477-4ae0404a96cd}[8192]
        static PROPERTYKEY PKEY_PNPX_GlobalIdentity = new PROPERTYKEY(new Guid("{656a3bb3-ecc0-43fd-8477-4ae0404a96cd}"), 2 + 4094); //4096
        /// <summary>
        /// Every key shares the same property-set GUID and writes its id as 2 (the value of
        /// PID_FIRST_USABLE) plus an offset: 2 + 8190 = 8192 here, and 2 + 4094 = 4096 for the
        /// global identity above.
        /// </summary>
        static PROPERTYKEY PKEY_DeviceDisplay_Manufacturer = new PROPERTYKEY(new Guid("{656a3bb3-ecc0-43fd-8477-4ae0404a96cd}"), 2 + 8190); //8192
        static PROPERTYKEY PKEY_PNPX_ManufacturerUrl = new PROPERTYKEY(new Guid("{656a3bb3-ecc0-43fd-8477-4ae0404a96cd}"), 2 + 8191); //8193
        static PROPERTYKEY PKEY_DeviceDisplay_ModelName = new PROPERTYKEY(new Guid("{656a3bb3-ecc0-43fd-8477-4ae0404a96cd}"), 2 + 8192); //8194
        static PROPERTYKEY PKEY_DeviceDisplay_ModelNumber = new PROPERTYKEY(new Guid("{656a3bb3-ecc0-43fd-8477-4ae0404a96cd}"), 2 + 8193); //8195
        static PROPERTYKEY PKEY_PNPX_ModelUrl = new PROPERTYKEY(new Guid("{656a3bb3-ecc0-43fd-8477-4ae0404a96cd}"), 2 + 8194); //8196
        static PROPERTYKEY PKEY_PNPX_PresentationUrl = new PROPERTYKEY(new Guid("{656a3bb3-ecc0-43fd-8477-4ae0404a96cd}"), 2 + 8196); //8198
        static PROPERTYKEY PKEY_PNPX_DeviceCategory = new PROPERTYKEY(new Guid("{656a3bb3-ecc0-43fd-8477-4ae0404a96cd}"), 2 + 12290); //12292
        static PROPERTYKEY PKEY_DeviceDisplay_FriendlyName = new PROPERTYKEY(new Guid("{656a3bb3-ecc0-43fd-8477-4ae0404a96cd}"), 2 + 12286); //12288
        static PROPERTYKEY PKEY_PNPX_FirmwareVersion = new PROPERTYKEY(new Guid("{656a3bb3-ecc0-43fd-8477-4ae0404a96cd}"), 2 + 12287); //12289
        static PROPERTYKEY PKEY_PNPX_SerialNumber = new PROPERTYKEY(new Guid("{656a3bb3-ecc0-43fd-8477-4ae0404a96cd}"), 2 + 12288); //12290
        static PROPERTYKEY PKEY_PNPX_Types = new PROPERTYKEY(new Guid("{656a3bb3-ecc0-43fd-8477-4ae0404a96cd}"), 2 + 4095); //4097
        static PROPERTYKEY PKEY_PNPX_XAddrs = new PROPERTYKEY(new Guid("{656a3bb3-ecc0-43fd-8477-4ae0404a96cd}"), 2 + 4097); //4099
    }
}
