/*
 * Represents a pallet identified by its barcode, which is parsed as EAN128 data when a set of
 * defined fields is attached. Setting Barcode parses the text into a cached Ean128 object.
 * GetField answers from stored fields first. It then falls back to the defined fields: editable
 * ones are read from the parsed barcode by application identifier, and read-only ones are computed
 * through template calculation. DefinedFields must be assigned before Barcode, as
 * PalletCollection.FindByBarcodeTemplate does, because parsing happens only inside the Barcode
 * setter.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Alnotor.Barcoding;
using Alnotor.DataCollection;
using MultiLang;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// A pallet
    /// </summary>
	[EntityType(EntityTypeCode.Record), EntityBind("Alnotor.Warehouse.Pallet")]
    [Guid("48fc4a1d-5d8c-4472-bb94-aadc10c47373")]
    [ComVisible(true)]
    [ProgId("Alnotor.Warehouse.Pallet")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
	public class Pallet : Expandable
	{
        /// <summary>
        /// Parsed form of barcode. It is null when no defined fields were attached at assignment
        /// time, when parsing produced nothing, or after the serialization constructor.
        /// </summary>
        private Ean128 _ean128;
        private string barcode;
        /// <summary>
        /// Created together with the pallet and exposed only through a get-only property, so it is
        /// never null and callers edit it in place.
        /// </summary>
        private StringCollection classificatorIds = new StringCollection();
        
        /// <summary>
        /// Creates an empty pallet.
        /// </summary>
        public Pallet() { }
        /// <summary>
        /// Returns the field value, including the parsed EAN128 data and the configured pallet fields.
        /// </summary>
        [Intellisense(false)]
        public override object GetField(string fieldName)
        {
            // Matched case-insensitively, so "ean128" also returns the parsed object, which may be
            // null.
            if (String.Equals(fieldName, "EAN128", StringComparison.OrdinalIgnoreCase))
            {
                return _ean128;
            }
            else
            {
                // Stored field values win, and the defined-field lookup below runs only when the
                // base returns null.
                object o = base.GetField(fieldName);
                if (o != null)
                {
                    return o;
                }
                else
                {
                    if (DefinedFields != null)
                    {
                        FieldInfo fi = DefinedFields.FindByFieldName(fieldName);
                        if (fi != null)
                        {
                            return GetDefinedFieldValue(fi);
                        }
                    }
                    return base.GetField(fieldName);
                }
            }
        }

        private object GetDefinedFieldValue(FieldInfo fi)
        {
            if (!fi.ReadOnly)
            {
                // An identifier of -1 marks a field with no EAN128 source, so the field yields
                // null instead of a barcode lookup.
                if (fi.EanAIint == -1) return null;
                if (_ean128 == null) return null;
                return _ean128.GetValue(fi.EanAIint);
            }
            else
                return CalcTemplateField(fi);
        }

        private Pallet(SerializationInfo info, StreamingContext context)
        {
            // Copying the entries into a Hashtable lets the code test whether "barcode" is present
            // instead of calling GetValue, which throws for a missing name.
            Hashtable hash = new Hashtable();
            SerializationInfoEnumerator en = info.GetEnumerator();
            while (en.MoveNext())
            {
                SerializationEntry es = en.Current;
                hash.Add(es.Name, es.Value);
            }
            
            // Assigned to the field directly, bypassing the setter, so no EAN128 parsing happens
            // and DefinedFields stays null.
            if (hash.Contains("barcode"))
                barcode = Convertion.Convert(hash["barcode"], typeof(System.String)) as System.String;
        }
        /// <summary>
        /// Returns the configured pallets fields configured by user (GS1, templates, script, etc).
        /// </summary>
        public FieldInfoCollection DefinedFields { get; set; }

		/// <summary>
		/// EAN128 barcode of pallet with AI's
		/// </summary>
        [Primary]
        public string Barcode
        { 
            get { return barcode; } 
			set
			{
                if (barcode != value)
                {
                    // Clearing first keeps a stale parse from surviving a new barcode that fails
                    // to parse.
                    _ean128 = null;
                    barcode = value;
                    if (barcode != null && DefinedFields != null)
                    {
                        try
                        {
                            _ean128 = Ean128.Parse(barcode);
                            // When strict parsing fails, the text is reformatted. If that yields
                            // anything, the reformatted string replaces the stored barcode, so the
                            // getter can return a value different from the one assigned.
                            if (_ean128 == null)
                            {
                                String value_fa = Ean128.FormatAnyway(barcode);
                                if (!String.IsNullOrEmpty(value_fa))
                                {
                                    barcode = value_fa;
                                    _ean128 = Ean128.Parse(barcode);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Parse errors are logged and swallowed; the new barcode stays
                            // assigned and _ean128 may remain null.
                            Log.Write(LR.Get("There was a parsing error in Ean128."), e, Log.LogType.Info);
                        }
                    }
                    // Raised for every real change, including when parsing was skipped or failed.
                    OnBarcodeChanged();
                }
			}
		}

        /// <summary>
        /// Notifies when Barcode is changed.
        /// </summary>
        protected virtual void OnBarcodeChanged() { }
        
        /// <summary>
        /// Id of classificator of pallets.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.ClassifiersSelector, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.CollectionTypeConverter, Alnotor.ZalvaVik.Design")]
        [Browsable(false)]
        public StringCollection ClassificatorIds
        {
            get { return classificatorIds; }
        }

        /// <summary>
        /// Gets a string representation of Pallet.
        /// </summary>
        /// <returns>Returns Pallet </returns>
        public override string ToString()
        {
            // The barcode fills the {0} slot of the translated format string.
            return String.Format(TR.Translate("AmyPFg-474", " {0}Pallet "), barcode);
        }
    }
}
