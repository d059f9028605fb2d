/*
 * Holds the licensing state of one device: its id, type, ban flag, dates, application license data
 * and a name-keyed bag of extra fields. Extra fields are written as strings through SetField. They
 * are read back through GetBoolField and GetStringField, which convert the stored object and fall
 * back when a name is missing. The owning LicensingInfo is stored only by the single-argument
 * constructor.
 */
namespace Alnotor.Licensing
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    using Alnotor.DataCollection;

    /// <summary>
    /// Informations for the device licensing
    /// </summary>
    public class DeviceLicensingInfo
    {
        /// <summary>
        /// Set only by the LicensingInfo constructor. The other constructors leave ParentLicense
        /// null.
        /// </summary>
        private LicensingInfo parentLicense;

        /// <summary>
        /// Extra license fields keyed by name. Fields exposes this same dictionary, so changes made
        /// through it are seen by the getters.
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
        /// Cleaned and normalized device id
        /// </summary>
        public string CleanDeviceId
        {
            get
            {
                // Recomputed from DeviceId on every read rather than cached. HardwareDeviceId
                // returns the same result.
                return DeviceIdHelper.CleanAndNormalizeDeviceId(this.DeviceId);
            }
        }

        public string HardwareDeviceId
        {
            get
            {
                return DeviceIdHelper.CleanAndNormalizeDeviceId(this.DeviceId);
            }
        }

        public bool Banned { get; set; }

        public string ACode { get; set; }

        public DateTime EndDate { get; set; }

        public DateTime SupportUntilDate { get; set; }

        public LicenseAppData AppLicenseData { get; set; }

        /// <summary>
        /// Get parent LicensingInfo
        /// </summary>
        [ComVisible(false)]
        public LicensingInfo ParentLicense
        {
            get { return this.parentLicense; }
        }

        public bool GetBoolField(string fieldName, bool deflt)
        {
            object value = this.GetField(fieldName);
            // A missing name and a stored null both yield deflt. For example, GetBoolField("x",
            // true) for an unknown name returns true.
            if (value == null)
            {
                return deflt;
            }

            return Convertion.ToBoolean(value);
        }

        public string GetStringField(string fieldName)
        {
            return Convertion.ToString(this.GetField(fieldName));
        }
        
        internal object GetField(string fieldName)
        {
            // A missing name returns null instead of throwing, which callers cannot tell apart
            // from a stored null.
            if (!this.fields.ContainsKey(fieldName))
            {
                return null;
            }

            return this.fields[fieldName];
        }

        internal void SetField(string p, string p_2)
        {
            // Overwrites any existing value stored under the same name.
            this.fields[p] = p_2;
        }

        public bool GetBoolField(string fieldName)
        {
            return this.GetBoolField(fieldName, false);
        }

        internal Dictionary<string, object> Fields
        {
            get { return this.fields; }
        }

        public override string ToString()
        {
            // Shows the device type name from LicenseManager followed by the raw, not normalized,
            // DeviceId in quotes.
            return string.Format("{0}: '{1}'", LicenseManager.GetDevName(this.DeviceType, true), this.DeviceId);
        }
    }
}
