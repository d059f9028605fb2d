/*
 * Carries licence terms: a company name, an end date, a maximum number of devices and a HaspCode
 * string. The first three go through change-checking setters with overridable hooks and are
 * written and read back by ISerializable. HaspCode is a plain property that is never serialized.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using Alnotor.Collections;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Лицензия
    /// </summary>
    [
    EntityType(EntityTypeCode.Entity),
    EntityBind("Alnotor.Warehouse.LicenseInfo"),
    Summary("", ""),
    LocalizedName("LicenseInfo", "ru-RU"),
    LocalizedName("LicenseInfo", ""),
    Guid("f0457b1e-e10e-460d-80c8-c91e579c1285"),
    ProgId("Alnotor.Warehouse.LicenseInfo"),
    ClassInterface(ClassInterfaceType.AutoDual)
    ]
    public class LicenseInfo : ISerializable
    {
        #region Fields
        private String companyName;
        /// <summary>
        /// Holds default(DateTime) until it is set or deserialized.
        /// </summary>
        private DateTime endDate;
        private Int32 maxUsers;
        /// <summary>
        /// Unlike the other fields it has an initializer. Field initializers run in every
        /// constructor, including the serialization one, so after deserialization it holds that
        /// initial value again.
        /// </summary>
        private String haspCode = "";
        #endregion

        /// <summary>
        /// Конструктор
        /// </summary>
        public LicenseInfo()
        {
        }

        private LicenseInfo(SerializationInfo info, StreamingContext context)
        {
            // Absent entries leave their fields untouched, so a stream without endDate yields
            // default(DateTime) and one without maxUsers yields 0.
            Hashtable fields = new Hashtable();
            SerializationInfoEnumerator e = info.GetEnumerator();
            while (e.MoveNext())
            {
                SerializationEntry entry = e.Current;
                fields.Add(entry.Name, entry.Value);
            }

            if (fields.Contains("companyName"))
            {
                companyName = Convertion.Convert(fields["companyName"], typeof(String)) as String;
            }

            if (fields.Contains("endDate"))
            {
                // The cast unboxes the converted value, so a null result throws
                // NullReferenceException and a result of another type throws InvalidCastException.
                endDate = (DateTime)Convertion.Convert(fields["endDate"], typeof(DateTime));
            }

            if (fields.Contains("maxUsers"))
            {
                // Unboxes the same way as endDate. The value is not range-checked, so zero or
                // negative counts are accepted.
                maxUsers = (Int32)Convertion.Convert(fields["maxUsers"], typeof(Int32));
            }
        }
        /// <summary>
        /// CompanyName
        /// </summary>
        [
        LocalizedName("CompanyName", "ru-RU"),
        LocalizedName("CompanyName", ""),
        Summary("Название комании.", "")
        ]
        public String CompanyName
        {
            get { return this.companyName; }
            set
            {
                if (this.companyName != value)
                {
                    this.companyName = value;
                    this.OnCompanyNameChanged();
                }
            }
        }
        /// <summary>
        /// OnCompanyNameChanged
        /// </summary>
        protected virtual void OnCompanyNameChanged()
        {
        }

        /// <summary>
        /// EndDate
        /// </summary>
        [
        LocalizedName("EndDate", "ru-RU"),
        LocalizedName("EndDate", ""),
        Summary("Конечная дата действия лицензии.", "")
        ]
        public DateTime EndDate
        {
            get { return this.endDate; }
            set
            {
                // DateTime inequality compares ticks only and ignores Kind. Assigning the same
                // instant with a different Kind neither stores the new Kind nor calls the hook.
                if (this.endDate != value)
                {
                    this.endDate = value;
                    this.OnEndDateChanged();
                }
            }
        }
        /// <summary>
        /// OnEndDateChanged
        /// </summary>
        protected virtual void OnEndDateChanged()
        {
        }

        /// <summary>
        /// MaxUsers
        /// </summary>
        [
        LocalizedName("MaxUsers", "ru-RU"),
        LocalizedName("MaxUsers", ""),
        Summary("Максимальное число устройств, допускаемое лицензией.", "")
        ]
        public Int32 MaxUsers
        {
            get { return this.maxUsers; }
            set
            {
                // No bounds check is made: any Int32, negatives included, is stored and reported
                // to the hook.
                if (this.maxUsers != value)
                {
                    this.maxUsers = value;
                    this.OnMaxUsersChanged();
                }
            }
        }
        /// <summary>
        /// OnMaxUsersChanged
        /// </summary>
        protected virtual void OnMaxUsersChanged()
        {
        }

        /// <summary>
        /// HASP-код
        /// </summary>
        public String HaspCode
        { 
            get
            {
                return haspCode;
            }
            set
            {
                // Assigned without an equality test or a hook, unlike the other properties.
                haspCode = value;
            }
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // companyName is written only when it is non-null, but endDate and maxUsers are always
            // written. A round trip therefore restores those two exactly, even at their defaults.
            if (companyName != null)
            {
                info.AddValue("companyName", companyName);
            }
            info.AddValue("endDate", endDate);
            info.AddValue("maxUsers", maxUsers);
        }
    }
}
