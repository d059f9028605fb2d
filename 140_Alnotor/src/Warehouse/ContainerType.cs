/*
 * Describes a kind of container: its name, a template barcode with an optional EAN-128 parse, and
 * the field definitions that Container instances use. Setting Barcode reparses it and invokes the
 * OnBarcodeChanged hook. The type also acts as a factory: Create matches a given barcode against
 * the type's own barcode, used as a template, and builds a Container from the parsed values.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Platform.Metadata;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse
{
	#region class ContainerType

	/// <summary>
	/// Описание контейнера
	/// </summary>
	[Guid("48fc4a1d-5d8c-4472-bb94-aadc10c47373")]
	[EntityType(EntityTypeCode.Container)]
	[EntityBind("ContainerType")]
	[LocalizedName("ContainerType")]
    [IntellisenseAttribute(true)]
    public class ContainerType : IContainer
    {
        /// <summary>
        /// Пустой конструктор типа тары
        /// </summary>
        [Intellisense(false)]
        public ContainerType() { }

        #region Serializable

        /// <summary>
        /// Десериализация типа тары
        /// </summary>
        private ContainerType(SerializationInfo info, StreamingContext context)
        {
            // Only "barcode" is restored here. Going through the Barcode setter also parses
            // Ean128 after deserialization.
            Hashtable entries = new Hashtable();
            // Entries are copied into a table keyed by name, so the barcode can be picked out
            // whatever order the entries come in.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;
                entries.Add(entry.Name, entry.Value);
            }
            if (entries.Contains("barcode"))
                Barcode = Convertion.Convert(entries["barcode"], typeof(String)) as String;
        }

        #endregion

        /// <summary>
        /// EAN 128 карта
        /// </summary>
        public Ean128 Ean128
        { get; set; }

        /// <summary>
        /// Описание определяемых полей тары
        /// </summary>
        [Intellisense(false)]
        public ContainerTypeFieldInfoCollection DefinedFields
        {
            get
            {
                // The collection is created lazily, so the getter never returns null, even after
                // null has been assigned through the setter.
                if (_definedFields == null)
                    _definedFields = new ContainerTypeFieldInfoCollection();
                return _definedFields;
            }
            set
            {
                _definedFields = value;
            }
        }
        private ContainerTypeFieldInfoCollection _definedFields = null;

        private string _barcode;

        /// <summary>
        /// Штрихкод тары
        /// </summary>
        [LocalizedName("Barcode")]
        [Primary]
        public string Barcode
        {
            get
            {
               return _barcode;
            }
            set
            {
                // Only a changed value reparses and raises OnBarcodeChanged; reassigning the same
                // barcode does nothing.
                if (_barcode != value)
                {
                    // The previous parse is dropped first, so a barcode without a parenthesis, or
                    // one whose parse throws, leaves Ean128 null.
                    this.Ean128 = null;
                    _barcode = value;
                    try
                    {
                        if (_barcode != null)
                            if (Barcode.IndexOf("(") >= 0)
                            {
                                this.Ean128 = Ean128.Parse(_barcode);
                            }
                    }
                    catch { }

                    // Runs after Ean128 reflects the new barcode, even when the value is null or
                    // failed to parse. It also runs from the deserialization constructor, before
                    // any derived constructor body.
                    OnBarcodeChanged();
                }
            }
        }

        /// <summary>
        /// Название типа тары
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// продукт, который выбран в штрихкоде (изначально в БД он был задан) для ManufacturingSystems
        /// </summary>
        public PackedProduct SelectedProduct
        {
            get
            {
                // Only the compact EAN-128 form carries a selected product; any other parse, or
                // none, gives null.
                if (this.Ean128 != null && this.Ean128 is Ean128Compact)
                    return (this.Ean128 as Ean128Compact).SelectedProduct;
                else
                    return null;
            }
        }

 #region base realisation

        protected virtual void OnBarcodeChanged() { }


        public Container Create(string barcode)
        {
            // The type's own Barcode is the template, so an equal barcode builds a container
            // without parsing.
            if (barcode == Barcode)
                return new Container(this, barcode);


            // Null from template processing or from parsing means the barcode does not fit this
            // type.
            TemplateDescription templateDescription = TemplateParser.ProcessTemplate(Barcode);
            if (templateDescription == null)
                return null;
            ParsingResult parsingResult = TemplateParser.Parse(barcode, templateDescription);
            if (parsingResult == null)
                return null;
            return new Container(this, barcode, parsingResult.Values);
        }

        public Container Create(TemplateSupportItemObjectWrapper wrapper)
        {
            // The wrapped object is expected to be a ContainerBarcodeWrapper around a type, as
            // WrapContainers builds them; the barcode of that type decides whether parsed values
            // are needed.
            ContainerType container = (wrapper.WrappedObject as ContainerBarcodeWrapper).Container;
            if (container == null)
                return null;
            if (wrapper.Barcode == container.Barcode)
                return new Container(container, wrapper.Barcode);
            // Parsed data must have been stored on the wrapper during matching; otherwise null is
            // returned.
            if (wrapper.ParsedTemplatedDescription == null)
                return null;
            if (wrapper.ParsedTemplatedResult == null)
                return null;
            return new Container(container, wrapper.Barcode, wrapper.ParsedTemplatedResult.Values);
        }

        [Intellisense(false)]
        public override string ToString()
        {
            // Returns the raw template barcode, which is null until one is assigned.
            return _barcode;
        }

#endregion

    }

	#endregion //class ContainerType
}
