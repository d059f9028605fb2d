/*
 * Describes one record field: its name, alias, type name, value template, EAN-128 application
 * identifier, SQL index flags and directory. The XML constructor passes each attribute to
 * ReadValue, and WriteObjectData writes the same attribute names back, so the two must change
 * together. Uni is a lazily computed name cached in _uni and cleared when FieldName or Alias
 * changes. FieldInfoCollection holds these items and finds them case-insensitively by field name,
 * then alias, then Uni; it uses the same lookup to reject a new item whose name already matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using Alnotor.Barcoding;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using Alnotor.DataCollection.Xml;
using Alnotor.Reflect;

namespace Alnotor.Warehouse
{
    [EntityType(EntityTypeCode.Element), ComVisible(true), ProgId("Alnotor.Warehouse.FieldInfo")]
    [EntityBind("Alnotor.Warehouse.FieldInfo")]
    [Guid("88d89afd-8a91-46ce-80de-bb5f45135e88")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class FieldInfo : BusinessObject, IExtEditable, IXmlSelfSerializable
    {
        /// <summary>
        /// Written directly by ReadValue and the serialization constructor, which bypasses the
        /// FieldName setter, so neither clears _uni nor calls OnFieldNameChanged.
        /// </summary>
        private string fieldName;

        public FieldInfo()
        { }

        /// <summary>
        /// Maps one XML attribute name to its backing field; names match case-sensitively, except
        /// that both spellings of dirName are accepted, and unknown names are ignored. bool.Parse
        /// throws on text other than true/false, and the XML constructor catches that.
        /// </summary>
        protected virtual void ReadValue(string name, string value)
        {
            switch (name)
            {
                case "fieldName":
                    fieldName = value;
                    break;
                case "alias":
                    alias = value;
                    break;
                case "comment":
                    comment = value;
                    break;
                case "fieldType":
                    fieldType = value;
                    break;
                case "valueTemplate":
                    valueTemplate = value;
                    break;
                case "oneTimeTemplateExecution":
                    OneTimeTemplateExecution = bool.Parse(value);
                    break;
                // Three accepted forms: "10" stores 10 and clears the saved text; "-5" is clamped
                // to -1; "None" (any case) stores -1. An Ean128AI enum name stores
                // Ean128.ConvertFromEnum's number. The last two keep the original text in
                // eanAICompat so WriteObjectData writes it back unchanged. Any other text leaves
                // both fields as they were.
                case "eanAI":
                    int iai;
                    if (int.TryParse(value, out iai))
                    {
                        if (iai < -1)
                            iai = -1;

                        eanAI = iai;
                        // A null eanAICompat makes WriteObjectData write the number rather than
                        // saved text.
                        eanAICompat = null;
                    }
                    else if (String.Equals(value, "None", StringComparison.OrdinalIgnoreCase))
                    {
                        eanAI = -1;
                        eanAICompat = value;
                    }
                    else
                    {
                        Ean128AI ai;
                        if (Enum.TryParse<Ean128AI>(value, out ai))
                        {
                            eanAI = Ean128.ConvertFromEnum(ai);
                            eanAICompat = value;
                        }
                    }
                    break;
                case "isSQLKeyIndex":
                    _isSQLKeyIndex = bool.Parse(value);
                    break;
                case "isSQLIndex":
                    _isSQLIndex = bool.Parse(value);
                    break;
                case "isSQLSubstringIndex":
                    _isSQLSubstringIndex = bool.Parse(value);
                    break;
                case "dirName":
                case "DirName":
                    this.DirName = value;
                    break;
            }
        }

        /// <summary>
        /// Reads attributes until ReadAttribute reports none are left. Each one is applied
        /// separately and its exceptions are swallowed, so one malformed boolean keeps that
        /// property's default while the rest still load. Only then does it look at the child node:
        /// a DefaultValue child, matched case-insensitively, is skipped so the reader moves past
        /// it.
        /// </summary>
        public FieldInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            while (true)
            {
                string qname, value;
                if (!formater.ReadAttribute(out qname, out value))
                    break;
                try
                {
                    ReadValue(qname, value);
                }
                catch (Exception)
                { }
            }
            var child = "";
            if (formater.PeekNode(out child))
            {
                if (String.Compare(child, "DefaultValue", true) == 0)
                    formater.Skip(this, schema, child);
            }
        }
        #region Public properties

        /// <summary>
        /// The setter turns an empty string into null, so "" and null look the same to readers and
        /// to WriteObjectData.
        /// </summary>
        private string comment = null;
        /// <summary>
        /// Comment to field
        /// </summary>
        [ComVisible(false)]
        public string Comment
        {
            get
            {
                return comment;
            }
            set
            {
                if (String.IsNullOrEmpty(value))
                    comment = null;
                else
                    comment = value;
            }
        }

        [ComVisible(false), Browsable(false)]
        public string DirName
        {
            get;
            set;
        }

        /// <summary>
        /// Joins the directory and the field name with Path.Combine; for example, DirName "docs"
        /// and FieldName "Qty" give "docs\Qty" on Windows. With no DirName it is the bare
        /// FieldName.
        /// </summary>
        [ComVisible(false)]
        public string FullName()
        {
            if (String.IsNullOrEmpty(DirName))
                return FieldName;
            return Path.Combine(DirName, FieldName);
        }

        /// <summary>
        /// Only fieldName is restored from the serialized entries; every other property keeps its
        /// field initializer.
        /// </summary>
        private FieldInfo(SerializationInfo info, StreamingContext context)
        {
            Hashtable buffer = new Hashtable();
            SerializationInfoEnumerator e = info.GetEnumerator();
            while (e.MoveNext())
            {
                SerializationEntry se = e.Current;
                buffer.Add(se.Name, se.Value);
            }
            if (buffer.Contains("fieldName"))
                fieldName = Convertion.Convert(buffer["fieldName"], typeof(string)) as string;
        }

        /// <summary>
        /// Field logical name.
        /// </summary>
        [Primary, Design.PropertyAccessor("Alnotor.Warehouse.Design.NamePropertyAccessor, Alnotor.ZalvaVik.Design")]
        public string FieldName
        {
            get { return fieldName; }
            set
            {
                // Acts only on a real change. It drops the cached Uni before calling the hook, so
                // an override that reads Uni sees the new name.
                if (fieldName != value)
                {
                    fieldName = value;
                    _uni = null;
                    OnFieldNameChanged();
                }
            }
        }

        /// <summary>
        /// Extension point, called after the new name and cache reset are in place.
        /// </summary>
        protected virtual void OnFieldNameChanged()
        {
        }

        private string alias = "";
        [ReflectionAlias("Синоним")]
        public string Alias
        {
            get { return alias; }
            set
            {
                alias = value;
                // Also drops the Uni cache, so the next read recomputes it.
                _uni = null;
            }
        }


        /// <summary>
        /// Null means not yet computed; it is filled on the next read of Uni.
        /// </summary>
        string _uni = null;
        [ReflectionAlias("Уникальное имя")]
        public string Uni
        {
            get
            {
                // Computed from FieldName alone. If GetBestTranslit returns null, the call repeats
                // on every read.
                if (_uni == null)
                    _uni = Translit.GetBestTranslit(this.FieldName, null);
                return _uni;
            }
        }



        bool _readOnly = false;
        /// <summary>
        /// True - only read by produce, False - produce can write to this field.
        /// </summary>
        [ReflectionAlias("ТолькоДляЧтения"), XmlSerializable(XmlSerializationType.CData), Browsable(false)]
        public bool ReadOnly
        {
            get
            {
                // A template that runs on every write makes the field read-only whatever _readOnly
                // holds. For example, ValueTemplate "X" with OneTimeTemplateExecution false gives
                // true; with it true, or with an empty template, _readOnly decides.
                if (!String.IsNullOrEmpty(ValueTemplate) && !OneTimeTemplateExecution)
                    return true;
                return _readOnly;
            }
            internal set
            {
                _readOnly = value;
            }
        }


        /// <summary>
        /// Type code of field value.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.TypeCodeEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string FieldType
        {
            // Returns the stored name as given, such as "Int32" or "Picture". The setter does not
            // check it, so a bad name only surfaces in FieldNativeType or FieldTypeCode.
            get { return fieldType.ToString(); }
            set { fieldType = value; }
        }

        [Browsable(false)]
        public Type FieldNativeType
        {
            get
            {
                // Resolved through the string overload, so an unknown type name throws here
                // instead of returning null.
                return GetTypeFromTypeCode(fieldType);
            }
        }

        /// <summary>
        /// The default "String" makes a new field a text field.
        /// </summary>
        private string fieldType = "String";

        string valueTemplate = "";
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        [ReflectionAlias("ШаблонЗначения")]
        public string ValueTemplate
        {
            get { return valueTemplate; }
            set
            {
                // Null is ignored, so the template is never null; an empty string means no
                // template.
                if (value == null)
                    return;
                valueTemplate = value;
            }
        }

        /// <summary>
        /// Эксетит только разово при создании записи
        /// </summary>
        [Browsable(false)]
        public bool OneTimeTemplateExecution { get; set; }

        /// <summary>
        /// Has no storage of its own: it maps OneTimeTemplateExecution to and from a two-value
        /// enum, so either property can be edited.
        /// </summary>
        [ComVisible(false), XmlSerializable(XmlSerializationType.CData)]
        [TypeConverter("Alnotor.Warehouse.Design.EnumTypeConverter, Alnotor.ZalvaVik.Design")]
        public FieldTemplateExecutionMode TemplateExecutionMode
        {
            get
            {
                if (OneTimeTemplateExecution)
                    return FieldTemplateExecutionMode.True;
                else
                    return FieldTemplateExecutionMode.False;
            }
            set
            {
                OneTimeTemplateExecution = value == FieldTemplateExecutionMode.True;
            }
        }

        [ComVisible(false)]
        public enum FieldTemplateExecutionMode
        {
            False,
            True
        }

        /// <summary>
        /// -1 means no identifier. eanAICompat keeps the text read from XML ("None" or an enum
        /// name) for writing back, and is null whenever a plain number should be written instead.
        /// </summary>
        int eanAI = -1;
        string eanAICompat = null;
        public int EanAIint
        {
            get
            {
                return eanAI;
            }
            set
            {
                // The saved text is cleared only on a real change, so setting the same number
                // again keeps its original spelling.
                if (eanAI != value)
                    eanAICompat = null;
                eanAI = value;                
            }
        }

        /// <summary>
        /// Empty means String. "Picture" maps to SByte, the code GetTypeFromTypeCode turns back
        /// into Picture. Any other name is parsed case-insensitively, and Enum.Parse throws on
        /// unknown names.
        /// </summary>
        public TypeCode FieldTypeCode
        {
            get
            {
                if (String.IsNullOrEmpty(fieldType))
                    return TypeCode.String;
                if (String.Compare(fieldType, "Picture", true) == 0)
                    return TypeCode.SByte;
                return (TypeCode)Enum.Parse(typeof(TypeCode), fieldType, true);
            }
        }

        [Editor("Alnotor.Warehouse.Design.Ean128AIEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.Ean128AIConverter, Alnotor.ZalvaVik.Design")]
        public string EanAI
        {
            get
            {
                // -1 shows as the translated "None"; every other value is formatted from its
                // digits.
                if (eanAI == -1)
                    return MultiLang.TR.Translate("Amwl2Q-400", "None");
                else
                {
                    // Values 0, 1 and 2 are padded to two digits to form the lookup key, so 1
                    // becomes "01". Other values are not padded, so 3 stays "3".
                    string sai = eanAI.ToString();
                    if (sai == "0")
                    {
                        sai = "00";
                    }
                    else if (sai == "1")
                    {
                        sai = "01";
                    }
                    else if (sai == "2")
                    {
                        sai = "02";
                    }

                    AiTagInfo tag = Ean128.GetAiInfo(sai);
                    if (tag != null)
                    {
                        // Three-digit identifiers starting with 3 get a "y" suffix: 310 with a
                        // known tag shows as "AI310y - " followed by the description. An unknown
                        // identifier shows as just "AI" plus its digits.
                        if (sai.Length == 3 && sai.StartsWith("3"))
                        {
                            return "AI" + sai + "y" + " - " + LR.Get(tag.Description);
                        }
                        return "AI" + sai + " - " + LR.Get(tag.Description);
                    }
                    return "AI" + sai;
                }
            }
            set
            {
                // Only plain integers are accepted. Any other text, including the display string
                // the getter returns, is swallowed and leaves the value unchanged. Unlike
                // ReadValue, a number below -1 is stored as given.
                try
                {
                    int ai = int.Parse(value);
                    if (eanAI != ai)
                    {
                        eanAI = ai;
                        eanAICompat = null;
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// This flag and the two below are also set directly by ReadValue and written by
        /// WriteObjectData.
        /// </summary>
        bool _isSQLIndex = false;
        /// <summary>
        /// Make index in Sql by this field
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool IsSQLIndex
        {
            get { return _isSQLIndex; }
            set { _isSQLIndex = value; }
        }

        bool _isSQLKeyIndex = false;
        /// <summary>
        /// Make table KeyIndex in SqLite
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool IsSQLKeyIndex
        {
            get { return _isSQLKeyIndex; }
            set { _isSQLKeyIndex = value; }
        }

        bool _isSQLSubstringIndex=false;
        /// <summary>
        /// Make substring index in Sql by this field
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool IsSQLSubstringIndex
        {
            get { return _isSQLSubstringIndex; }
            set { _isSQLSubstringIndex = value; }
        }

        #endregion

        /// <summary>
        /// Shared by every instance and used only by GetTypeFromTypeName.
        /// </summary>
        [NonSerialized]
        private static TypeProvider typeProvider = new TypeProvider();
        /// <summary>
        /// SByte stands for Picture. Codes not listed, such as Empty, UInt16, UInt32 and UInt64,
        /// return null.
        /// </summary>
        public static Type GetTypeFromTypeCode(TypeCode tc)
        {
            switch (tc)
            {
                case TypeCode.Boolean: return typeof(System.Boolean);
                case TypeCode.Byte: return typeof(System.Byte);
                case TypeCode.Char: return typeof(System.Char);
                case TypeCode.DateTime: return typeof(System.DateTime);
                case TypeCode.DBNull: return typeof(System.DBNull);
                case TypeCode.Decimal: return typeof(System.Decimal);
                case TypeCode.Double: return typeof(System.Double);
                case TypeCode.Int16: return typeof(System.Int16);
                case TypeCode.Int32: return typeof(System.Int32);
                case TypeCode.Int64: return typeof(System.Int64);
                case TypeCode.Object: return typeof(System.Object);
                case TypeCode.SByte: return typeof(Picture);
                case TypeCode.Single: return typeof(System.Single);
                case TypeCode.String: return typeof(System.String);
                default: return null;
            }
        }

        /// <summary>
        /// Picture is checked first because it is not a TypeCode name. Enum.Parse also accepts
        /// numeric text, so "9" becomes TypeCode.Int32 and gives Int32; it throws on null or
        /// unknown names.
        /// </summary>
        public static Type GetTypeFromTypeCode(string tc)
        {
            if (String.Compare(tc, "Picture", true) == 0)
                return typeof(Picture);
            return GetTypeFromTypeCode((TypeCode)Enum.Parse(typeof(TypeCode), tc, true));
        }

        public static Type GetTypeFromTypeName(string typeName)
        {
            return typeProvider.GetType(typeName);
        }

        /// <summary>
        /// Uses the attribute names ReadValue reads, so the output can be loaded again. For eanAI,
        /// saved text wins; otherwise a number of 0 or more is written. -1 writes nothing, and
        /// reading back then leaves the default -1.
        /// </summary>
        public virtual void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            formater.WriteAttribute(schema, "alias", this.Alias, false);
            formater.WriteAttribute(schema, "comment", this.Comment, false);
            if (!String.IsNullOrEmpty(eanAICompat))
                formater.WriteAttribute(schema, "eanAI", eanAICompat);
            else if (eanAI >= 0)
                formater.WriteAttribute(schema, "eanAI", eanAI);
            formater.WriteAttribute(schema, "fieldName", this.FieldName, false);
            formater.WriteAttribute(schema, "fieldType", this.FieldType, false);
            formater.WriteAttribute(schema, "isSQLIndex", this.IsSQLIndex, false);
            formater.WriteAttribute(schema, "isSQLKeyIndex", this.IsSQLKeyIndex, false);
            formater.WriteAttribute(schema, "isSQLSubstringIndex", this.IsSQLSubstringIndex, false);
            formater.WriteAttribute(schema, "oneTimeTemplateExecution", this.OneTimeTemplateExecution, false);
            formater.WriteAttribute(schema, "valueTemplate", this.ValueTemplate, false);
            formater.WriteAttribute(schema, "dirName", this.DirName, false);
        }
    }

    /// <summary>
    /// Items are checked to be FieldInfo instances, and inserts are checked against existing names;
    /// replacing an item by index is refused.
    /// </summary>
    [ComVisible(true), ProgId("Alnotor.Warehouse.FieldInfoCollection")]
    [EntityType(EntityTypeCode.Collection | EntityTypeCode.Element)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class FieldInfoCollection : BusinessObjectCollection
    {
        public FieldInfoCollection()
        {

        }

        /// <summary>
        /// Every item is type-checked before any is added, so one bad item leaves the collection
        /// empty. AddRange on InnerList skips OnInsert, so duplicate names are not rejected here.
        /// </summary>
        public FieldInfoCollection(System.Collections.ICollection collection)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");
            foreach (object obj in collection)
                this.OnValidate(obj);
            this.InnerList.AddRange(collection);
        }

        /// <summary>
        /// The whole _items array becomes the list. CollectionBase has no setter for its storage,
        /// so its private "list" field is set by reflection; if GetField finds no such field,
        /// SetValue throws NullReferenceException.
        /// </summary>
        private FieldInfoCollection(SerializationInfo info, StreamingContext context)
        {
            Array array = info.GetValue("_items", typeof(object)) as Array;
            int size = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

            System.Reflection.FieldInfo f = typeof(CollectionBase).GetField("list", BindingFlags.NonPublic | BindingFlags.Instance);
            f.SetValue(this, new System.Collections.ArrayList(array));
        }

        [ComVisible(false)]
        public string DirName
        {
            get;
            set;
        }

        protected override void OnValidate(object element)
        {
            CheckCollectionItemType(element, typeof(FieldInfo));
            base.OnValidate(element);
        }

        /// <summary>
        /// Rejects the same instance first, then any name match. Because FindByFieldName also
        /// matches aliases and Uni, a new field named like an existing field's alias is rejected
        /// too.
        /// </summary>
        protected override void OnInsert(int index, object value)
        {
            if (this.List.Contains(value))
                throw new ArgumentException(this.GetType().ToString() + MultiLang.TR.Translate("AZA0rg-4", " cannot contain dublicates."));

            FieldInfo info = value as FieldInfo;

            if (FindByFieldName(info.FieldName) != null)
                throw new ArgumentException(MultiLang.TR.Translate("Amxp2Q-458", "FieldInfoCollection already contains element with FieldName = ") + info.FieldName.ToString() + ".");

            base.OnInsert(index, value);
        }

        /// <summary>
        /// Throwing here blocks replacement through the IList indexer, so items can only be added
        /// or removed.
        /// </summary>
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Going through List runs OnValidate and OnInsert, so a duplicate throws
        /// ArgumentException.
        /// </summary>
        public int Add(FieldInfo fieldInfo)
        {
            return this.List.Add(fieldInfo);
        }

        public int IndexOf(FieldInfo fieldInfo)
        {
            return this.List.IndexOf(fieldInfo);
        }

        public bool Contains(FieldInfo fieldInfo)
        {
            return this.List.Contains(fieldInfo);
        }

        public void Remove(FieldInfo fieldInfo)
        {
            this.List.Remove(fieldInfo);
        }

        public FieldInfo this[int index]
        {
            get
            {
                return this.List[index] as FieldInfo;
            }
        }

        /// <summary>
        /// Uses the same three-stage lookup as FindByFieldName, so an alias or Uni also finds the
        /// field.
        /// </summary>
        public FieldInfo this[string fieldName]
        {
            get
            {
                return FindByFieldName(fieldName);
            }
        }

        /// <summary>
        /// Three full passes in priority order, each case-insensitive ordinal. An exact name beats
        /// another field's alias: with field A aliased "B" and a field named B, looking up "B"
        /// returns field B. The Uni pass computes and caches Uni for every field it reaches.
        /// </summary>
        public FieldInfo FindByFieldName(string fieldName)
        {
            if (this.Count == 0)
                return null;
            // сперва по-точному
            foreach (FieldInfo fi in this)
                if (string.Equals(fi.FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
                    return fi;
            // потом – по синониму
            foreach (FieldInfo fi in this)
                if (string.Equals(fi.Alias, fieldName, StringComparison.OrdinalIgnoreCase))
                    return fi;
            // еще раз по уникальному имени
            foreach (FieldInfo fi in this)
                if (string.Equals(fi.Uni, fieldName, StringComparison.OrdinalIgnoreCase))
                    return fi;
            return null;
        }

        /// <summary>
        /// Matches only aliases, case-insensitively; the first match in list order wins.
        /// </summary>
        public FieldInfo FindByAlias(string alias)
        {
            if (this.Count == 0)
                return null;
            // сперва по-точному
            foreach (FieldInfo fi in this)
                if (string.Equals(fi.Alias, alias, StringComparison.OrdinalIgnoreCase))
                    return fi;
            return null;
        }

        /// <summary>
        /// Matches only Uni, computing it for each field it reaches.
        /// </summary>
        public FieldInfo FindByUni(string uni)
        {
            if (this.Count == 0)
                return null;
            // сперва по-точному
            foreach (FieldInfo fi in this)
                if (string.Equals(fi.Uni, uni, StringComparison.OrdinalIgnoreCase))
                    return fi;
            return null;
        }

        /// <summary>
        /// True also when the text matches only an alias or a Uni.
        /// </summary>
        public bool Contains(string fieldName)
        {
            return FindByFieldName(fieldName) != null;
        }
    }
}
