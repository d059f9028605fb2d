namespace Alnotor.Licensing
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    using Alnotor.DataCollection;

    /// <summary>
    /// Device or server licensing info
    /// </summary>
    public class DeviceLicensingInfo
    {
        /// <summary>
        /// Extra named values keyed by name. Keys are case-sensitive and a null key throws from the
        /// dictionary.
        /// </summary>
        private Dictionary<string, object> fields = new Dictionary<string, object>();

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceLicensingInfo"/> class.
        /// </summary>
        public DeviceLicensingInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceLicensingInfo" /> class.
        /// </summary>
        /// <param name="deviceId">The device id.</param>
        /// <param name="banned">if set to <c>true</c> [banned].</param>
        /// <param name="devType">Type of the dev.</param>
        public DeviceLicensingInfo(string deviceId, bool banned, LicenseManager.DeviceType devType)
        {
            this.DeviceId = deviceId;
            this.Banned = banned;
            // EndDate and SupportUntilDate are not set by either constructor and stay at
            // DateTime.MinValue until assigned.
            this.DeviceType = devType;
        }

        /// <summary>
        /// Gets or sets the type of the device.
        /// </summary>
        /// <value>The type of the device.</value>
        public LicenseManager.DeviceType DeviceType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the device id.
        /// </summary>
        /// <value>The device id.</value>
        public string DeviceId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DeviceLicensingInfo" /> is banned.
        /// </summary>
        /// <value><c>true</c> if banned; otherwise, <c>false</c>.</value>
        public bool Banned
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        /// <value>The end date.</value>
        public DateTime EndDate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the support until date.
        /// </summary>
        /// <value>The support until date.</value>
        public DateTime SupportUntilDate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the application license data.
        /// </summary>
        /// <value>The application license data.</value>
        public LicenseAppData AppLicenseData
        {
            // Null until assigned; neither constructor sets it.
            get;
            set;
        }

        /// <summary>
        /// Gets the boolean valued field.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="deflt">The deflt value.</param>
        /// <returns>The field value.</returns>
        public bool GetBoolField(string fieldName, bool deflt)
        {
            var fval = this.GetField(fieldName);
            if (fval == null)
            {
                // A missing field and a field set to null both give the caller's default.
                return deflt;
            }
            
            // Only non-null stored values reach the conversion; a stored string that the
            // conversion cannot read as a boolean is not caught here.
            return Convertion.ToBoolean(fval);
        }

        internal object GetField(string fieldName)
        {
            // Returns null rather than throwing for an unknown name, which GetBoolField treats as
            // "use the default".
            if (!this.fields.ContainsKey(fieldName))
            {
                return null;
            }
            
            var fval = this.fields[fieldName];
            return fval;
        }

        /// <summary>
        /// Sets the field.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <param name="value">The field value.</param>
        internal void SetField(string fieldName, string value)
        {
            // Setting an existing name overwrites it; values are always stored as strings, even
            // though reads return object.
            this.fields[fieldName] = value;
        }

        /// <summary>
        /// Gets the boolean valued field.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        /// <returns>The field value.</returns>
        public bool GetBoolField(string fieldName)
        {
            // An absent field reads as false.
            return this.GetBoolField(fieldName, false);
        }
    }
}
