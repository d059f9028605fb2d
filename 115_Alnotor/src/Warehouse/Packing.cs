using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse;
using MultiLang;
namespace Alnotor.Warehouse
{
    /// <summary>
    /// A packing.
    /// </summary>
	[EntityType(EntityTypeCode.Record), EntityBind("Alnotor.Warehouse.Packing")]
    [Guid("15f7fdff-545f-4a77-8b6e-e98243da28b9")]
    [ComVisible(true)]
    [ProgId("Alnotor.Warehouse.Packing")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
	public class Packing : Expandable, IXmlSelfSerializable
	{
        /// <summary>
        /// Field values map to the "Name", "SelfWeight", "SelfVolume", "UnitsQuantity", "Id" and
        /// "Marking" properties and to the legacy XML attributes of the same lower-case names.
        /// </summary>
        private string name;
		private double selfWeight;		
		private double selfVolume;
		private string id;
        private string marking;
		/// <summary>
		/// One unit per packing unless the data says otherwise. The writer omits the attribute when
		/// it is 1 or 0, so a missing attribute reads back as 1.
		/// </summary>
		private double unitsQuantity = 1;
        private Product product;
        /// <summary>
        /// Stays null until barcodes are read or the Barcodes getter is first used. Null and an
        /// empty collection both mean "no barcodes".
        /// </summary>
        private StringCollection barcodes = null;

        /// <summary>
        /// The default constructor for packing creation.
        /// </summary>
        public Packing() { }
        
        /// <summary>
        /// The environment that fieldCache was filled for. The static cache is shared by every
        /// Packing.
        /// </summary>
        static Environment cacheForEnv = null;
        private static Dictionary<string, FieldInfo> fieldCache = new Dictionary<string, FieldInfo>();
        /// <summary>
        /// Reload fields in dynamics
        /// </summary>
        /// <param name="fieldName">The field name</param>
        /// <returns></returns>
        public override FieldInfo GetAssociatedFieldInfo(string fieldName)
        {
            // Reference comparison: the cache is valid only for the same Environment instance. A
            // new instance empties it, even if it is equal in content.
            if ( (object)cacheForEnv == (object)Environment.Current )
            {
                FieldInfo rrr;
                if (fieldCache.TryGetValue(fieldName, out rrr))
                    return rrr;

            }
            else
            {
                cacheForEnv = Environment.Current;
                fieldCache.Clear();                
            }
            if (Environment.Current != null)
            {
                FieldInfo rr = Environment.Current.ProductSchema.Fields.FindByFieldName(fieldName);
                if (rr != null)
                {
                    // Fields from the product schema take priority over the base lookup and are
                    // cached under the requested name.
                    fieldCache[fieldName] = rr;
                    return rr;
                }
            }

            // The base result is cached even when it is null, so a missing field is not looked up
            // again until the environment changes.
            FieldInfo result = base.GetAssociatedFieldInfo(fieldName);
            fieldCache[fieldName] = result;
            return result;
        }
        /// <summary>
        /// The constructor for serialization
        /// </summary>
        /// <param name="schema">The data schema</param>
        /// <param name="formater">The serialization formatter</param>
        public Packing(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {            
            string key = "";
            string val = "";
            string barcode = "";
            while (formater.ReadAttribute(out key, out val))
            {
                // Keys without an underscore are plain attributes. Keys with one are
                // "TypeName_FieldName", as written by WriteObjectData for primitive, DateTime and
                // decimal values.
                int pos = key.IndexOf('_');
                if (pos < 0)
                {
                    //try to read legacy now
                    if (key == "barcode")
                        barcode = val;
                    else if (key == "id")
                        id = val;
                    else if (key == "marking")
                        marking = val;
                    else if (key == "name")
                        name = val;
                    else if (key == "unitsQuantity")
                        unitsQuantity = Convert.ToDouble(val, System.Globalization.CultureInfo.InvariantCulture);
                    else if (key == "selfVolume")
                        selfVolume = Convert.ToDouble(val, System.Globalization.CultureInfo.InvariantCulture);
                    else if (key == "selfWeight")
                        selfWeight = Convert.ToDouble(val, System.Globalization.CultureInfo.InvariantCulture);
                    else
                    {
                        // Any other attribute without a type prefix becomes a string field value.
                        FieldValue fv = new FieldValue();
                        fv.FieldName = key;
                        fv.Value = val;
                        fields.Add(fv);
                    }
                    continue;
                }
                string typename = key.Substring(0, pos);
                string fieldname = "";
                // When the prefix is not a known type, the underscore belongs to the field name.
                // The whole key is kept as the name, with the string type.
                Type type = formater.TypeProvider.GetType(typename);
                if (type == null)
                {
                    type = typeof(string);
                    fieldname = key;
                }
                else
                    fieldname = key.Substring(pos + 1);
                object value = Convertion.Convert(val, type);
                // If the conversion gives null, the raw text is kept instead of losing the value.
                if (value == null)
                    value = val;
                FieldValue fv2 = new FieldValue();
                fv2.FieldName = fieldname;
                fv2.Value = value;
                fields.Add(fv2);
            }
            //here we should deal with old rows
            if (String.IsNullOrEmpty(name))
                name = id;
            string nodeName = "";
            while (formater.PeekNode(out nodeName))
            {
                if (String.Compare(nodeName, "Fields", true) == 0)
                {
                    FieldValueCollection fc = null;
                    try
                    {
                        // A Fields node that cannot be read is skipped, so the rest of the packing
                        // still loads.
                        fc = formater.ReadNode(this, schema, "Fields", false) as FieldValueCollection;
                    }
                    catch (Exception)
                    {
                        break;
                    }
                    if (fc != null)
                    {
                        foreach (FieldValue fv in fc)
                            fields.Add(fv);
                    }
                }
                else if (String.Compare(nodeName, "Barcodes", true) == 0)
                {
                    // The Barcodes node holds the full list when there are more than three
                    // barcodes. It replaces whatever the attribute gave.
                    barcodes = formater.ReadNode(this, schema, "Barcodes", false) as StringCollection;
                }
                else
                    formater.Skip();
            }
            // The "barcode" attribute is applied only when no Barcodes node was read. With more
            // than three barcodes the attribute holds just the first three, so it must not
            // override the full list.
            if ((barcodes == null || barcodes.Count == 0) && !String.IsNullOrEmpty(barcode))
                 Barcode = barcode;            
        }

        #region SERIALIZATION
        void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            if (barcodes != null)
            {
                // Up to three barcodes go into one "|"-joined attribute. With more, the attribute
                // keeps the first three for older readers and the full list is written as a node
                // below. Example: five codes give "a|b|c" plus a Barcodes node of five.
                if (barcodes.Count <= 3)
                    formater.WriteAttribute(schema, "barcode", Barcode);
                else
                    formater.WriteAttribute(schema, "barcode", String.Format("{0}|{1}|{2}", barcodes[0], barcodes[1], barcodes[2]));
            }
            formater.WriteAttribute(schema, "id", id);            
            formater.WriteAttribute(schema, "marking", marking);            
            // The name is left out when it equals the id. The reader restores it from the id.
            if ( name != id )
                formater.WriteAttribute(schema,"name",name);
            formater.WriteAttribute(schema, "selfVolume", selfVolume);            
            formater.WriteAttribute(schema, "selfWeight", selfWeight);
            // A value of 1 (the default) or 0 is not written, so both read back as 1.
            if (UnitsQuantity != 1 && UnitsQuantity != 0)
                formater.WriteAttribute(schema, "unitsQuantity", unitsQuantity);
            FieldValueCollection nodes = new FieldValueCollection();
            foreach (FieldValue fv in fields)
            {
                // Null field values are not written, and after a reload the field is absent rather
                // than null.
                if (fv.Value == null)
                {
                }
                else
                {
                    Type t = fv.Value.GetType();
                    // Primitive, DateTime and decimal values get a type prefix so the reader can
                    // convert them back. Strings are written unprefixed and read back as strings.
                    if (t.IsPrimitive || t == typeof(DateTime) || t == typeof(decimal))
                    {
                        string key = t.Name + "_" + fv.FieldName;
                        formater.WriteAttribute(schema, key, fv.Value);
                    }
                    else if ( t == typeof(string))
                    {
                        formater.WriteAttribute(schema, fv.FieldName, fv.Value);
                    }
                    else
                        nodes.Add(fv);
                }
            }
            if (nodes.Count > 0)
                formater.WriteNode(schema, "Fields", nodes);
            if (barcodes != null && barcodes.Count > 3)
                formater.WriteNode(schema, "Barcodes", barcodes);
        }
        #endregion //SERIALIZATION

        /// <summary>
        /// The packing name. "Name" attribute.
        /// </summary>
        public string Name
		{
			get{return name;}
            set { if (name != value) { name = value; OnNameChanged(); } }
		}

        /// <summary>
        /// Notifies when Name is changed.
        /// </summary>
        protected virtual void OnNameChanged() { }

		/// <summary>
		/// Packing weight. "SelfWeight" attribute.
		/// </summary>
		public double SelfWeight
		{
			get{return selfWeight;}
            set { if (selfWeight != value) { selfWeight = value; OnSelfWeightChanged(); } }
		}

        /// <summary>
        /// Notifies when SelfWeight is changed.
        /// </summary>
        protected virtual void OnSelfWeightChanged() { }

		/// <summary>
		/// Packing volume. "SelfVolume" attribute.
		/// </summary>
		public double SelfVolume
		{
			get{return selfVolume;}
            set { if (selfVolume != value) { selfVolume = value; OnSelfVolumeChanged(); } }
		}

        /// <summary>
        /// Notifies when SelfVolume is changed.
        /// </summary>
        protected virtual void OnSelfVolumeChanged() { }

		/// <summary>
		/// Packing UnitsQuantity. "UnitsQuantity" attribute.
		/// </summary>
		public double UnitsQuantity
		{
			get{return unitsQuantity;}
            set { if (unitsQuantity != value) { unitsQuantity = value; OnUnitsQuantityChanged(); } }
		}

        /// <summary>
        /// Notifies when UnitsQuantity is changed.
        /// </summary>
        protected virtual void OnUnitsQuantityChanged() { }

        /// <summary>
        /// Packing barcode set as a separator-delimited string. "Barcode" attribute.
        /// </summary>
        public string Barcode
        {
            get 
            {
                if (barcodes == null || barcodes.Count == 0)
                    return "";
                // Barcodes joined by "|" in stored order. An empty or missing list gives "", never
                // null.
                return String.Join("|", Barcodes.ToArray());
            }
            set
            {
                // Setting replaces the whole list. Entries are trimmed and empty ones dropped, so
                // "a| |b|" stores two barcodes. A null value throws at Split.
                if (barcodes != null)
                    Barcodes.Clear();
                string[] codes = value.Split('|');
                foreach (string s in codes)
                {
                    string trimmed = s.Trim();
                    if (String.IsNullOrEmpty(trimmed))
                        continue;
                    // This setter does not call OnBarcodeChanged.
                    Barcodes.Add(trimmed);
                }
            }
        }

        /// <summary>
        /// Packing barcode collection.
        /// </summary>
        [ComVisible(false)]        
        public StringCollection Barcodes
        {
            get 
            {
                if (barcodes == null)
                    barcodes = new StringCollection();
                return barcodes;
            }
        }

        /// <summary>
        /// Can be false if there are too much barcodes in frame.
        /// </summary>
        [ComVisible(false)]
        public bool AllBarcodesInAttribute
        {
            get
            {
                // True when everything fits in the "barcode" attribute, which holds up to three
                // codes.
                if (barcodes == null || barcodes.Count <=3)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Notifies when Barcode is changed.
        /// </summary>
        protected virtual void OnBarcodeChanged() { }

		/// <summary>
		/// Packing ID. "Id" attribute.
		/// </summary>
        [Primary]
		public string Id
		{
			get{return id;}
			set 
            { 
                if (id != value) 
                { 
                    id = value; 
                    OnIdChanged(); 
                } 
            }
		}

        /// <summary>
        /// Notifies when Id is changed.
        /// </summary>
        protected virtual void OnIdChanged() { }

		/// <summary>
		/// Id of marking. Marking - used by customer. "Marking" attribute.
		/// </summary>
		public string Marking
		{
            // Reads as "" when unset, so FindByMarking("") matches packings that have no marking.
            get { return marking == null ? "" : marking; }
            set { if (marking != value) { marking = value; OnMarkingChanged(); } }
        }

        /// <summary>
        /// Notifies when Marking is changed.
        /// </summary>
        protected virtual void OnMarkingChanged() { }

        /// <summary>
        /// Shows packing which was created by device manually.
        /// </summary>
        public bool CreatedByUser { get { return id.StartsWith("new_"); } }
		
		/// <summary>
		/// Product that contains this packing. Is set by container.
		/// </summary>
        [XmlSerializable(XmlSerializationType.Reference)]
        public Product Product
		{
			get{return product;}			
		}
		#region PACKINGS CONVERSION
		/// <summary>
		/// Converts any units quantity value from the one packing to the other. Usses this Packing for quantity to convert from, argument for packing to convert to.
		/// </summary>
		/// <param name="value">Packing quantity to convert</param>
		/// <param name="packing">New packing</param>
		/// <returns></returns>
        public double ConvertTo(double value, Packing packing)
		{
			// Without a target packing, the result is the count in base units. Example: 3 packings
			// of 12 units give 36.
			if (packing == null) // custom value
			{
				// The arithmetic is done in decimal to avoid binary rounding (for example 0.1 *
				// 3). A double that is out of decimal range throws OverflowException.
				decimal t = (decimal)value*(decimal)unitsQuantity;
				return (double)t;
			}
			if( packing == this ) // for simplicity
				return value;
			// Example: 2 boxes of 12 units, converted to a packing of 6, give 2 * 12 / 6 = 4. A
			// target with unitsQuantity 0 throws DivideByZeroException.
			decimal result = (decimal)value*(decimal)unitsQuantity/(decimal)packing.unitsQuantity;
			return (double)result;
		}

		/// <summary>
		/// Converts any units quantity value from other packing to the one. Uses the argument packing for quantity to convert from, this Packing for new packing.
		/// </summary>
		/// <param name="value">Packing quantity to convert</param>
		/// <param name="packing">New packing</param>
		/// <returns></returns>
        public double ConvertFrom(double value,Packing packing)
		{
			// Without a source packing, the value is taken as base units. Example: 36 units with
			// unitsQuantity 12 give 3.
			if(packing == null) // custom value
			{
				decimal t = (decimal)value/(decimal)unitsQuantity;
				return (double) t;
			}
			if( packing == this )
				return value;
			// Example: 4 packings of 6 units, converted into this packing of 12, give 4 * 6 / 12 =
			// 2.
			decimal result = (decimal)value*(decimal)packing.unitsQuantity/(decimal)unitsQuantity;
			return (double)result;
		}
		#endregion //PACKINGS CONVERTION
	}
}
