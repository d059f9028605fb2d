/*
 * Models one container whose fields are filled from its barcode according to a container type
 * registered in ContainerTypesBook. A container stores only the type's name, and DefinedFields,
 * ContainerType and OriginalBarcodeTemplate look the type up by that name on every access. Each
 * building constructor sets the type name first, then the barcode, whose setter parses an EAN-128
 * form. It then copies any explicitly supplied values and finally fills each still-missing defined
 * field from the parsed barcode or a template calculation. Create turns another barcode into a new
 * container by parsing it against this container's barcode, used as a template.
 */
using System;
using Alnotor.Parsing;
using System.Reflection;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Platform.Metadata;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse
{
	#region class Container

	/// <summary>
	/// Тара
	/// </summary>
	[EntityType(EntityTypeCode.Container)]
	public class Container : Expandable, IContainer
	{
        /// <summary>
        /// UID тары
        /// </summary>
        [Intellisense(false)]
        private string _uid = Guid.NewGuid().ToString();
        /// <summary>
        /// UID тары
        /// </summary>
        [Intellisense(false)]
        public string UID
        {
            get { return _uid; }
            set { _uid = value; }
        }

        /// <summary>
        /// Название типа тары
        /// </summary>
        [Intellisense(false)]
        public string ContainerTypeName { get; set; }

        /// <summary>
        /// Определение тары
        /// </summary>
        [XmlSerializable(XmlSerializationType.Xml)]
        public ContainerTypeFieldInfoCollection DefinedFields
        {
            get
            {
                return ContainerType.DefinedFields;
            }
        }

        /// <summary>
        /// Тип тары со всеми настройками
        /// </summary>
        [Intellisense(false)]
		public ContainerType ContainerType
		{
			get
			{
				// The lookup runs each time the property is read, so replacing or renaming a type
				// in ContainerTypesBook changes what an existing container reports.
				return ContainerTypesBook.ContainerTypes.FindByName(ContainerTypeName);
			}
		}

        /// <summary>
        /// Первоначальный штрихкод тары
        /// </summary>
        [XmlSerializable(XmlSerializationType.Xml)]
        public string OriginalBarcodeTemplate 
        {
            get 
            {
                // Returns the type's barcode, which can differ from this container's own Barcode;
                // Create(wrapper) compares against it to decide whether parsed values are needed.
                return ContainerType.Barcode;
            }
        }

        /// <summary>
        /// Контейнер для использования внутри Tally таски
        /// </summary>
        public Container(
            ContainerType containerType,
            string barcode
            )
		{
            // Only the name is kept, not the passed object, so the type must be findable in
            // ContainerTypesBook under this name for FillComputedValues and the other type lookups
            // to work.
            ContainerTypeName = containerType.Name;
			// The barcode is assigned before FillComputedValues because its setter produces the
			// parsed EAN-128 data that GetDefinedFieldValue reads.
			Barcode = barcode;
            FillComputedValues();
        }

        public Container(
            ContainerType containerType,
            string barcode,
            System.Collections.Specialized.NameValueCollection values
            )
        {
            ContainerTypeName = containerType.Name;
            Barcode = barcode;
            // Supplied values go in first; FillComputedValues fills only defined fields that are
            // still absent, so these values win over barcode-derived ones.
            FillValues(values);
            FillComputedValues();
        }

        public Container(Container container, string barcode)
        {
            // Only the type name is copied from the source container; its field values and UID are
            // not carried over, and the new container gets a fresh UID from the field initializer.
            ContainerTypeName = container.ContainerTypeName;
            Barcode = barcode;
            FillComputedValues();
        }

        public Container(
            Container container,
            string barcode,
            System.Collections.Specialized.NameValueCollection values
            )
        {
            ContainerTypeName = container.ContainerTypeName;
            Barcode = barcode;
            FillValues(values);
            FillComputedValues();
        }

        /// <summary>
        /// Пустой конструктор для сборки из xml
        /// </summary>
        [Intellisense(false)]
        public Container() { }

        /// <summary>
        /// Спарсенный по тегам Ean128, если это Ean128
        /// </summary>
        [Intellisense(false)]
		private Ean128 _ean128 { get; set; }

        /// <summary>
        /// Штрихкод тары (машиночитаемый код в соответствии с определением тары)
        /// </summary>
        [LocalizedName("Template")]
        [Primary]
        public string Barcode
        {
            get
            {
               return _barcode;
            }
            set
            {
                // Assigning the same value does nothing, so the parse below runs only on a real
                // change.
                if (_barcode != value)
                {
                    // Stale parsed data is cleared first, so a barcode that does not parse leaves
                    // _ean128 null rather than describing the previous value.
                    _ean128 = null;
                    _barcode = value;
                    try
                    {
                        // Only barcodes that contain a parenthesis, such as the form "(AI)value",
                        // are parsed as EAN-128; a plain digit string skips parsing. Any exception
                        // from Ean128.Parse is swallowed and leaves _ean128 null.
                        if (_barcode != null)
                            if (_barcode.Contains("("))
                            {
                                _ean128 = Ean128.Parse(_barcode);
                            }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Штрихкод тары (машиночитаемый код в соответствии с определением тары)
        /// </summary>
        [IntellisenseAttribute(false)]
        private string _barcode;

        public override FieldInfo GetAssociatedFieldInfo(string fieldName)
        {
            // Field definitions of the container type take precedence; the base lookup is used
            // only when the type does not define the name.
            FieldInfo fldinfo = ContainerType.DefinedFields.FindByFieldName(fieldName);
            if (fldinfo == null)
                fldinfo = base.GetAssociatedFieldInfo(fieldName);
            return fldinfo;
        }

        private void FillValues(System.Collections.Specialized.NameValueCollection values)
        {
            // A null collection is allowed and adds nothing. For a key added several times, the
            // NameValueCollection indexer returns the values joined with commas, and that joined
            // string is what InitField receives.
            if (values != null)
            {
                foreach (string key in values.Keys)
                    InitField(key, values[key]);
            }
        }

        private void FillComputedValues()
        {
            foreach (ContainerTypeFieldInfo fieldInfo in DefinedFields)
            {
                // Fields already present, for example values supplied to the constructor, are left
                // untouched, and a null computed value adds no field.
                if (Fields.FindByFieldName(fieldInfo.FieldName) == null)
                {
                    object value = GetDefinedFieldValue(fieldInfo);
                    if (value != null)
                        InitField(fieldInfo.FieldName, value);
                }
            }
        }

        [IntellisenseAttribute(false)]
        public override object GetField(string fieldName)
        {
            // The name EAN128, in any letter case, yields the parsed barcode object itself, which
            // is null when the barcode was not parsed.
            if (string.Equals(fieldName, "EAN128", StringComparison.OrdinalIgnoreCase))
                return _ean128;

            return _baseGetField(fieldName, false);
        }

        private object GetDefinedFieldValue(ContainerTypeFieldInfo fieldInfo)
        {
            // Fields not marked read-only are read from the parsed EAN-128 barcode by their
            // application identifier; read-only fields are computed by CalcTemplateField instead.
            if (false == fieldInfo.ReadOnly)
            {
                int ai = fieldInfo.EanAI;
                // An EanAI of -1 marks a field with no identifier; that case and a missing parse
                // both yield null, so FillComputedValues skips the field.
                if (ai == -1)
                    return null;
                if (_ean128 == null)
                    return null;
                // The getter matches the field's declared type, so a Decimal field calls
                // GetDecimalValue; types not listed here fall back to the untyped GetValue.
                switch (fieldInfo.FieldType)
                {
                    case FieldTypeCode.Object:
                        return _ean128.GetObjectValue(ai);
                    case FieldTypeCode.Int:
                        return _ean128.GetInt32Value(ai);
                    case FieldTypeCode.Long:
                        return _ean128.GetInt64Value(ai);
                    case FieldTypeCode.Double:
                        return _ean128.GetDoubleValue(ai);
                    case FieldTypeCode.Decimal:
                        return _ean128.GetDecimalValue(ai);
                    case FieldTypeCode.DateTime:
                        return _ean128.GetDateValue(ai);
                    case FieldTypeCode.String:
                        return _ean128.GetStringValue(ai);
                    default:
                        return _ean128.GetValue(ai);
                }
            }
            return CalcTemplateField(fieldInfo);
        }

        public Container Create(string barcode)
        {
            // An identical barcode needs no parsing, and the copy constructor rebuilds the
            // computed fields from it.
            if (barcode == Barcode)
                return new Container(this, barcode);

            // Otherwise this container's own Barcode serves as the template. A template that
            // cannot be processed, or a barcode that does not match it, yields null.
            TemplateDescription templateDescription = TemplateParser.ProcessTemplate(Barcode);
            if (templateDescription == null)
                return null;
            ParsingResult parsingResult = TemplateParser.Parse(barcode, templateDescription);
            if (parsingResult == null)
                return null;
            // The parsed values seed the new container, and computed fields fill only what the
            // parse left out.
            return new Container(this, barcode, parsingResult.Values);
        }

        public Container Create(TemplateSupportItemObjectWrapper wrapper)
        {
            // Only a wrapped Container is handled; any other wrapped object yields null.
            Container container = wrapper.WrappedObject as Container;
            if (container == null)
                return null;
            // When the wrapper's barcode equals the type's template barcode, no parse is needed
            // and a plain copy is made.
            if (wrapper.Barcode == container.OriginalBarcodeTemplate)
                return new Container(container, wrapper.Barcode);
            // Otherwise the wrapper must already carry the template description and parse result
            // stored by SetTemplatedResult during matching; without either, null is returned.
            if (wrapper.ParsedTemplatedDescription == null)
                return null;
            if (wrapper.ParsedTemplatedResult == null)
                return null;
            return new Container(container, wrapper.Barcode, wrapper.ParsedTemplatedResult.Values);
        }
	}

	#endregion //Container
}
