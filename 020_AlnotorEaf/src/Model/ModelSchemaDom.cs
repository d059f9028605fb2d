using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;

namespace Alnotor.Eaf.Model
{
	public abstract class DomainTypeInfo
    {
        /// <summary>
        /// Maps a property name to a list of other property names.
        /// </summary>
        internal Dictionary<string, List<string>> propertyInfluenceLookup = new Dictionary<string, List<string>>();

        private PropertyDescriptorCollection propertyDescriptors;
        private string _TypeName;
        private string _TableName;
        private bool _TableIsHuge;
        private Guid _Guid;
        private Version _Version;
        private DomainPropertyInfoCollection properties = new DomainPropertyInfoCollection();
        private DomainPropertyInfoCollection extensionProperties = new DomainPropertyInfoCollection();

        /// <summary>
        /// DomainTypeInfo constructor
        /// </summary>
        public DomainTypeInfo()
        {
        }

        /// <summary>
        /// Gets/Sets type name
        /// </summary>
        public string TypeName
        {
            get { return _TypeName; }
            set { _TypeName = value; }
        }

        /// <summary>
        /// Gets/Sets table name
        /// </summary>
        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }

		/// <summary>
		/// Gets/Sets a value indicating whether the table is huge
		/// </summary>
		public bool TableIsHuge
		{
			get { return _TableIsHuge; }
			set { _TableIsHuge = value; }
		}

		/// <summary>
		/// Gets/Sets type identifier
		/// </summary>
		public Guid Guid
		{
			get { return _Guid; }
			set { _Guid = value; }
		}

		/// <summary>
		/// Gets/Sets type version
		/// </summary>
		public Version Version
		{
			get { return _Version; }
			set { _Version = value; }
		}


        /// <summary>
        /// Gets Domain Type Properties Collection
        /// </summary>
        public DomainPropertyInfoCollection Properties
        {
            get { return this.properties; }
        }

        /// <summary>
        /// Gets Domain Type Extension Properties Collection
        /// </summary>
        public DomainPropertyInfoCollection ExtensionProperties
        {
            get { return this.extensionProperties; }
        }

        /// <summary>
        /// Rebuilds Domain Type Property Descriptors
        /// </summary>
        internal void RefreshPropertyDescriptors()
        {
            // Resolves the runtime type from the type name; when it cannot be resolved the method
            // returns without building anything, so an earlier descriptor collection, or null,
            // stays in place.
            Type baseType = ServerData.GetType(this.TypeName);
            
            if (baseType==null)
            {
                return;
            }
            // Starts from a fresh empty collection each time, so descriptors added by an earlier
            // refresh do not carry over.
            propertyDescriptors = new PropertyDescriptorCollection(new PropertyDescriptor[0]);
            foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(baseType))
                propertyDescriptors.Add(descriptor);

            // Schema properties are added only when the runtime type has no descriptor of the same
            // name, so a real CLR property always wins over the schema entry.
            foreach (DomainPropertyInfo propInfo in this.Properties)
            {
                if (propertyDescriptors[propInfo.PropertyName] == null)
                    propertyDescriptors.Add(new DomainPropertyDescriptor(baseType, propInfo.PropertyName, propInfo.PropertyType));
            }
            // Extension properties are added after the regular ones, so when both lists hold the
            // same name the regular property's descriptor is the one kept.
            foreach (DomainPropertyInfo propInfo in this.ExtensionProperties)
            {
                if (propertyDescriptors[propInfo.PropertyName] == null)
                    propertyDescriptors.Add(new DomainPropertyDescriptor(baseType, propInfo.PropertyName, propInfo.PropertyType));
            }
        }

        /// <summary>
        /// Gets Domain Type Property Descriptors
        /// </summary>
        public PropertyDescriptorCollection GetPropertyDescriptors()
        {
            // Builds the descriptors lazily on first use. If the type name cannot be resolved,
            // this returns null and every later call tries the refresh again.
            if (this.propertyDescriptors == null)
                this.RefreshPropertyDescriptors();
            return this.propertyDescriptors;
        }

        /// <summary>
        /// Each concrete domain type builds its own key from the current row of the reader.
        /// </summary>
        internal abstract object GenerateKey(DbDataReader reader);
    }


    /// <summary>
    /// Domain Property Schema Info
    /// </summary>
    public class DomainPropertyInfo
    {
        private string underlyingPropertyName = null;
        private System.Type underlyingPropertyType = null;
        private DomainPropertyConstraints constraints;
        private string _ColumnName;
        private string _ColumnDbType;
        private bool _IsPrimaryKey;
        private string _PropertyName;
        private System.Type _PropertyType;
        private IPropertyValueConverter underlyingConverter;


        /// <summary>
        /// DomainPropertyInfo constructor
        /// </summary>
        public DomainPropertyInfo()
            : base()
        {
            // Constraints are created once with a back reference to this property and cannot be
            // replaced from outside.
            this.constraints = new DomainPropertyConstraints(this);
        }

        /// <summary>
        /// Gets/Sets Column name
        /// </summary>
        public string ColumnName
        {
            get { return _ColumnName; }
            set { _ColumnName = value; }
        }

        /// <summary>
        /// Gets/Sets DB type name
        /// </summary>
        public string ColumnDbType
        {
            get { return _ColumnDbType; }
            set { _ColumnDbType = value; }
        }
        public bool Nullable
        {
            get
            {
                // Concatenating with an empty string makes null and empty behave the same, so a
                // column with no declared DB type counts as nullable.
                if (ColumnDbType + "" == "")
                    return true;
                // Nullability comes only from the DB type text. For example, "int NOT NULL" gives
                // false and "varchar(50)" gives true. The match is case-sensitive.
                return !ColumnDbType.Contains("NOT NULL");
            }
            set
            {
                // Nullability is read-only and derived from ColumnDbType, so assigning it always
                // throws.
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// Gets/Sets a value indicating whether this column is primary key column
        /// </summary>
        public bool IsPrimaryKey
        {
            get { return _IsPrimaryKey; }
            set { _IsPrimaryKey = value; }
        }

        /// <summary>
        /// Gets/sets Domain Property Name
        /// </summary>
        public string PropertyName
        {
            get { return this._PropertyName; }
            set { this._PropertyName = value; }
        }

        /// <summary>
        /// Gets/sets Domain Property Type
        /// </summary>
        public Type PropertyType
        {
            get { return this._PropertyType; }
            set { this._PropertyType = value; }
        }

        /// <summary>
        /// Gets/Sets underlying Property Name
        /// </summary>
        public string UnderlyingPropertyName
        {
            get
            {
                // Falls back to the domain property name when no underlying name has been set, so
                // by default both names are the same.
                return this.underlyingPropertyName != null ?
                    this.underlyingPropertyName : this.PropertyName;
            }
            set { this.underlyingPropertyName = value; }
        }

        /// <summary>
        /// Gets/Sets underlying property type
        /// </summary>
        public Type UnderlyingPropertyType
        {
            get
            {
                // Falls back to the domain property type when no underlying type has been set.
                return this.underlyingPropertyType != null ?
                    this.underlyingPropertyType : this.PropertyType;
            }
            set { this.underlyingPropertyType = value; }
        }

        /// <summary>
        /// Gets/Sets underlying type converter if needed (computed by default)
        /// </summary>
        public IPropertyValueConverter UnderlyingConverter
        {
            get { return this.underlyingConverter; }
            set { this.underlyingConverter = value; }
        }

        /// <summary>
        /// Converts the property value to underlying one
        /// </summary>
        /// <param name="value">Domain property value</param>
        /// <returns>Underlying property value</returns>
        public object ConvertToRawValue(object value)
        {
            // Checks the backing field rather than UnderlyingPropertyType, because the getter
            // never returns null once PropertyType is set. An unset or identical underlying type
            // means no conversion, and the value passes through unchanged.
            if (this.underlyingPropertyType == null)
                return value;
            if (this.underlyingPropertyType == this.PropertyType)
                return value;

            // The converter is chosen on first use and stored, so later calls and
            // ConvertFromRawValue reuse the same instance. A converter assigned earlier is never
            // replaced.
            if (this.UnderlyingConverter == null)
                this.UnderlyingConverter = PropertyConverters.SelectConverter(this.PropertyType, this.UnderlyingPropertyType);
            return this.UnderlyingConverter.ConvertToRawValue(this, value);
        }

        /// <summary>
        /// Converts the underlying property value to domain one
        /// </summary>
        /// <param name="source">Underlying value</param>
        /// <returns>Domain value</returns>
        public object ConvertFromRawValue(object source)
        {
            // Mirrors ConvertToRawValue: with no distinct underlying type, the source is returned
            // unchanged.
            if (this.underlyingPropertyType == null)
                return source;
            if (this.underlyingPropertyType == this.PropertyType)
                return source;

            // Shares the converter cached by ConvertToRawValue, so both directions use the same
            // converter for the same pair of types.
            if (this.UnderlyingConverter == null)
                this.UnderlyingConverter = PropertyConverters.SelectConverter(this.PropertyType, this.UnderlyingPropertyType);
            return this.UnderlyingConverter.ConvertFromRawValue(this, source);
        }

        /// <summary>
        /// Gets Constraints
        /// </summary>
        public DomainPropertyConstraints Constraints
        {
            get { return this.constraints; }
        }
    }


}
