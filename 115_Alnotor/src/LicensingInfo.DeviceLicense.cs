/*
 * Holds one device entry of a licence: its id, type, ban flag, dates and application data, plus a
 * set of extra string attributes that are read through typed getters. LicensingInfo.ParseDevices
 * builds these from the licence XML. It copies the licence dates and application data in, and
 * stores each non-empty attribute except banned through SetField. The cleaned id forms the lookup
 * key.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Alnotor;
using Alnotor.DataCollection;
using MultiLang;
using Alnotor.Infrastructure;

namespace Alnotor
{
    namespace Licensing
    {
        public class DeviceLicensingInfo
        {
            /// <summary>
            /// Set only by the constructor that takes a LicensingInfo, so it stays null for the
            /// other two.
            /// </summary>
            private LicensingInfo parentLicense = null;
            /// <summary>
            /// Extra attributes keyed by name with the default case-sensitive comparer, so a lookup
            /// must match the attribute name's case as written in the XML.
            /// </summary>
            private Dictionary<string, object> fields = new Dictionary<string, object>();

            public DeviceLicensingInfo()
            {

            }

            public DeviceLicensingInfo(LicensingInfo li)
            {
                this.parentLicense = li;
            }

            public DeviceLicensingInfo(string deviceId, bool banned, LicenseManager.DeviceType devType)
            {
                this.DeviceId = deviceId;
                this.Banned = banned;
                this.DeviceType = devType;
            }


            public LicenseManager.DeviceType DeviceType { get; set; }


            public string DeviceId { get; set; }

            /// <summary>
            /// Recomputed on every read. This normalized form, not the raw DeviceId, is what
            /// LicensingInfo puts in its device keys.
            /// </summary>
            public string CleanDeviceId
            {
                get
                {
                    return DeviceIdHelper.CleanAndNormalizeDeviceId(DeviceId);
                }
            }

            /// <summary>
            /// Computes the same normalization as CleanDeviceId.
            /// </summary>
            public string HardwareDeviceId
            {
                get
                {
                    return DeviceIdHelper.CleanAndNormalizeDeviceId(DeviceId);
                }
            }


            public bool Banned { get; set; }

            public string ACode { get; set; }

            public DateTime EndDate { get; set; }

            public DateTime SupportUntilDate { get; set; }


            public LicenseAppData AppLicenseData { get; set; }


            [ComVisible(false)]
            public LicensingInfo ParentLicense
            {
                get
                {
                    return parentLicense;
                }
            }


            /// <summary>
            /// Returns deflt only when the field is absent or stored as null. Any present value
            /// goes through Convertion.ToBoolean.
            /// </summary>
            public bool GetBoolField(string fieldName, bool deflt)
            {
                object val = GetField(fieldName);
                if (val == null)
                    return deflt;
                return Convertion.ToBoolean(val);
            }

            public string GetStringField(string fieldName)
            {
                object val = GetField(fieldName);
                return Convertion.ToString(val);
            }

            internal object GetField(string fieldName)
            {
                if (!fields.ContainsKey(fieldName))
                    return null;
                return fields[fieldName];
            }

            internal void SetField(string p, string p_2)
            {
                fields[p] = p_2;
            }


            public bool GetBoolField(string fieldName)
            {
                return GetBoolField(fieldName, false);
            }

            /// <summary>
            /// Hands out the live dictionary, so changes made through it change this device's
            /// fields.
            /// </summary>
            internal Dictionary<string, object> Fields
            {
                get
                {
                    return fields;
                }
            }

            public override string ToString()
            {
                // Shows the raw DeviceId, not the cleaned form.
                return String.Format("{0}: '{1}'", LicenseManager.GetDevName(this.DeviceType, true), this.DeviceId);
            }
        }
    }
}
