/*
 * Holds the shared metadata of one field: name, alias, comment, directory name and type code. It
 * reads this from XML attributes and writes it back as XML attributes. The XML constructor pulls
 * attributes one at a time into the virtual ReadValue, so subclasses add keys by overriding it and
 * calling the base first. WriteObjectData writes the same keys in a form ReadValue can read again.
 * The static helpers convert between FieldTypeCode values and CLR types. Uni is computed lazily
 * from FieldName and cached, and changes to FieldName or Alias clear that cache.
 */
#region Using Directives

using System;
using System.Runtime.InteropServices;

using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

#endregion

namespace Alnotor.Platform.Metadata
{
    public abstract class FieldInfoBase : IFieldInfo, IXmlSelfSerializable
    {
        /// <summary>
        /// Keys are matched in lower case, so "fieldName" and "FIELDNAME" both work. Unknown keys
        /// are ignored. The fieldname case writes the backing field directly, so OnFieldNameChanged
        /// is not raised while reading. An unparsable fieldtype throws from Convertion.Convert.
        /// </summary>
        protected virtual void ReadValue(string name, string value)
        {
            switch(name.ToLower())
            {
                case "fieldname":
                    fieldName = value;
                    break;
                case "alias":
                    _alias = value;
                    break;
                case "comment":
                    comment = value;
                    break;
                case "fieldtype":
                    fieldType = (FieldTypeCode)Alnotor.DataCollection.Convertion.Convert(value, typeof(FieldTypeCode));
                    break;
                case "dirname":
                    DirName = value;
                    break;
            }
        }

        public FieldInfoBase()
        {
        }

        /// <summary>
        /// Reads every attribute the formatter yields. A key that throws in ReadValue is dropped
        /// and reading goes on with the next one. Because ReadValue is virtual, subclass overrides
        /// run here, before the subclass constructor bodies.
        /// </summary>
        public FieldInfoBase(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            string pName, pValue;
            while (formater.ReadAttribute(out pName, out pValue))
            {
                try
                {
                    ReadValue(pName, pValue);
                } catch(Exception)
                {
                }
            }
            // If the next child node is DefaultValue, it is skipped so its content is not read
            // into this object.
            string nodeName = "";
            if (formater.PeekNode(out nodeName))
            {
                if (String.Compare(nodeName, "DefaultValue", true) == 0)
                {
                    formater.Skip(this, schema, nodeName);
                }
            }
        }

        public FieldInfoBase(string name, FieldTypeCode fieldType) : this()
        {
            this.fieldName = name;
            this.fieldType = fieldType;
        }

        /// <summary>
        /// The standard flag can only be set through this constructor, because the IsStandard
        /// setter discards its value.
        /// </summary>
        public FieldInfoBase(string name, FieldTypeCode fieldType, bool standard)
            : this(name, fieldType)
        {
            _standardField = standard;
        }

        /// <summary>Gets or sets field's directory name; for example, Receive (in eMotion).</summary>
        [ComVisible(false)]
        public string DirName { get; set; }

        /// <summary>
        /// Returns FieldName alone when DirName is null or empty. Otherwise it joins the two with
        /// Path.Combine; for example, DirName "Receive" and FieldName "Qty" give "Receive" plus the
        /// platform separator plus "Qty".
        /// </summary>
        [ComVisible(false)]
        public string FullName()
        {
            if(string.IsNullOrEmpty(DirName))
                return FieldName;
            return System.IO.Path.Combine(DirName, FieldName);
        }

        /// <summary>
        /// Compares the name without regard to case against the cached Uni, then Alias, then
        /// FieldName, and returns true on the first match. A null name matches only an identifier
        /// that is itself null.
        /// </summary>
        public bool IsMatchAnyIdentifier(string name)
        {
            return string.Equals(Uni, name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Alias, name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(FieldName, name, StringComparison.OrdinalIgnoreCase);
        }

        string fieldName;
        [LocalizedName("FieldName")]
        [Summary("The unique name of the additional field.")]
        [PrimaryAttribute]
        public string FieldName
        {
            get
            {
                return fieldName;
            }
            // Only a real change clears the cached Uni and calls the OnFieldNameChanged hook.
            // Assigning the same value does neither.
            set
            {
                if (fieldName != value)
                {
                    fieldName = value;
                    _uni = null;
                    OnFieldNameChanged();
                }
            }
        }

        /// <summary>
        /// An empty hook that subclasses can override to react when FieldName is set to a new value
        /// through the property.
        /// </summary>
        protected virtual void OnFieldNameChanged()
        {
        }

        bool _standardField = false;
        [XmlSerializable(XmlSerializationType.Attribute)]
        public bool IsStandard
        {
            get
            {
                return _standardField;
            }
            // Writes are discarded, so IsStandard stays at what the three-argument constructor
            // set, or false otherwise.
            set { /* не делаем ничего. */ }
        }

        string _alias = "";
        public string Alias
        {
            get { return _alias; }
            // Clears the cached Uni on every assignment, even when the value is unchanged.
            set
            {
                _alias = value;
                _uni = null;
            }
        }

        string _uni = null;
        public string Uni
        {
            // Computes Uni from FieldName with System.Translit.GetBestTranslit on first read and
            // caches it until FieldName or Alias changes.
            get
            {
                if (_uni == null)
                    _uni = System.Translit.GetBestTranslit(FieldName, null);
                return _uni;
            }
            // Writes are discarded; Uni is always derived from FieldName.
            set { }
        }

        string comment;
        [ComVisible(false)]
        public string Comment
        {
            get
            {
                return comment;
            }
            // Empty strings are stored as null, so Comment is never "".
            set
            {
                if (String.IsNullOrEmpty(value))
                    comment = null;
                else
                    comment = value;
            }
        }

        FieldTypeCode fieldType = FieldTypeCode.String;
        public FieldTypeCode FieldType
        {
            get
            {
                return fieldType;
            }
            set
            {
                fieldType = value;
            }
        }
                
        public Type FieldNativeType
        {
            get
            {
                return GetTypeFromTypeCode(fieldType);
            }
        }

        /// <summary>
        /// Maps each named code to its CLR type. Any other code, Object included, maps to
        /// typeof(Object).
        /// </summary>
        public static Type GetTypeFromTypeCode(FieldTypeCode tc)
        {
            switch(tc)
            {
                case FieldTypeCode.Boolean:                    
                    return typeof(Boolean);
                case FieldTypeCode.DateTime:                    
                    return typeof(DateTime);
                case FieldTypeCode.Decimal:                    
                    return typeof(Decimal);
                case FieldTypeCode.Double:                    
                    return typeof(Double);
                case FieldTypeCode.Int:                    
                    return typeof(Int32);
                case FieldTypeCode.Long:                    
                    return typeof(Int64);
                case FieldTypeCode.Picture:
                    return typeof(Alnotor.Warehouse.Picture);
                case FieldTypeCode.String:                    
                    return typeof(String);
                default:
                    return typeof(Object);
            }
        }

        /// <summary>
        /// Roughly the inverse of GetTypeFromTypeCode. A null type maps to String, and
        /// DateTimeOffset folds into DateTime. A DateTimeOffset therefore comes back as DateTime,
        /// not DateTimeOffset, when converted back.
        /// </summary>
        public static FieldTypeCode GetTypeCodeFromType(Type tc)
        {
            if(tc == null || tc == typeof(String))
                return FieldTypeCode.String;
            if (tc == typeof(Boolean))
                return FieldTypeCode.Boolean;
            if(tc == typeof(DateTime) || tc == typeof(DateTimeOffset))
                return FieldTypeCode.DateTime;
            if (tc == typeof(Decimal))
                return FieldTypeCode.Decimal;
            if(tc == typeof(Double))
                return FieldTypeCode.Double;
            if(tc == typeof(Int32))
                return FieldTypeCode.Int;
            if(tc == typeof(Int64))
                return FieldTypeCode.Long;
            if (tc == typeof(Picture))
                return FieldTypeCode.Picture;
            return FieldTypeCode.Object;
        }
        
        /// <summary>
        /// A null or empty name gives typeof(string). Otherwise the name is parsed without regard
        /// to case; Enum.Parse throws if it is not a FieldTypeCode name or number.
        /// </summary>
        public static Type GetTypeFromTypeCode(string tc)
        {
            if(string.IsNullOrEmpty(tc))
                return typeof(string);
            return GetTypeFromTypeCode((FieldTypeCode)System.Enum.Parse(typeof(FieldTypeCode), tc, true));
        }
        
        bool _readOnly = false;
        [XmlSerializable(XmlSerializationType.Attribute)]
        public virtual bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            // The internal setter means only this assembly can mark a field read-only.
            internal set
            {
                _readOnly = value;
            }
        }

        /// <summary>
        /// True only for Int, Long, Double and Decimal; DateTime and Boolean count as non-numeric.
        /// </summary>
        public static bool IsTypeCodeNumber(FieldTypeCode tc)
        {
            switch(tc)
            {
                case FieldTypeCode.Int:
                case FieldTypeCode.Long:
                case FieldTypeCode.Double:
                case FieldTypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Writes the five base keys under the names ReadValue accepts. Subclasses call this first
        /// and then append their own attributes.
        /// </summary>
        protected virtual void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            formater.WriteAttribute(schema, "alias", Alias, false);
            formater.WriteAttribute(schema, "comment", Comment, false);
            formater.WriteAttribute(schema, "fieldName", FieldName, false);
            formater.WriteAttribute(schema, "fieldType", FieldType.ToString(), false);
            formater.WriteAttribute(schema, "dirName", DirName, false);
        }

        /// <summary>
        /// Forwards the interface call to the virtual method, so a subclass override is what gets
        /// serialized.
        /// </summary>
        void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            WriteObjectData(schema, formater);
        }
    }
}
