/*
 * Packing describes one packaging type of a product: its name, own weight and volume, how many
 * base units it holds, an id, a marking and a list of barcodes. Field lookups use the packing's
 * own stored value first. A value that is missing, empty or default falls through to the linked
 * Product once InternalSetProduct has bound one. ConvertTo and ConvertFrom rescale quantities
 * between packings by the ratio of their UnitsQuantity. The XML constructor reads known attributes
 * into the properties and all others into the extra field list, and WriteObjectData writes them
 * back in the same shape so a write followed by a read restores them.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

using System.Collections;

using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;

using Alnotor.DataCollection.Xml;

using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;
using System.Collections.Specialized;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Тип упаковки товара
	/// </summary>
	[Intellisense (true)]
	[EntityType (EntityTypeCode.Element)]
	[Summary ("Тип упаковки товара", "")]
	[EntityBind ("Alnotor.Warehouse.Packing")]
	[Guid ("15f7fdff-545f-4a77-8b6e-e98243da28b9")]
	public class Packing : Expandable, IXmlSelfSerializable
	{
		public Packing ()
		{
		}

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[Intellisense (false)]
		public override object GetField (string fieldName)
		{
			System.Type outTargetType;
			bool outConvert;
			FieldInfo outFinf;
			// The out target type, when not null, is used below to convert the raw stored value
			// before it is checked or returned.
			object objValue = _baseGetField (fieldName, true, false, out outTargetType, out outConvert, out outFinf);

			if (objValue != null) {
				// A value that converts to null, an empty string, false, zero or DateTime.MinValue
				// comes back as null here, so the lookup falls through to the product instead of
				// returning it.
				objValue = GetNonDefaultOrNullFieldValue (objValue, outTargetType);
				if (objValue != null) {
					return objValue;
				}
			}

			// At this point objValue is null, because either nothing was stored or the stored
			// value was cleared as a default above; with no product bound, the result is that
			// null, converted to the target type when one is known.
			if (product == null) {
				if (outTargetType != null) {
					return Convertion.Convert (objValue, outTargetType);
				}
				return objValue;
			}

			// With a product bound, the product's own lookup answers for every field that this
			// packing leaves unset or at a default.
			return product.GetField (fieldName);
		}

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		private object GetNonDefaultOrNullFieldValue (object objValue, System.Type outTargetType)
		{
			// Converting first means the default checks apply to the target type: a stored value
			// that converts to an int 0 is treated as unset.
			if (outTargetType != null) {
				objValue = Convertion.Convert (objValue, outTargetType);
			}

			if (objValue == null) {
				return null;
			}

			// A non-empty string is returned at once; an empty string counts as not set.
			if (objValue is string) {
				if (!String.IsNullOrEmpty (objValue as string))
					return objValue;
				return null;
			}

			// Only the listed type codes are checked for a default; any other type, such as Byte,
			// SByte or Char, is returned unchanged even when it is zero.
			switch (System.Type.GetTypeCode (objValue.GetType ())) {
				case TypeCode.Boolean:
					if (!((bool) objValue))
						return null;
					break;
				case TypeCode.Decimal:
					if (((decimal) objValue) == 0)
						return null;
					break;
				case TypeCode.Double:
					if (((double) objValue) == 0)
						return null;
					break;
				case TypeCode.Single:
					if (((float) objValue) == 0) {
						return null;
					}
					break;
				case TypeCode.Int16:
					if (((short) objValue) == 0) {
						return null;
					}
					break;
				case TypeCode.Int32:
					if (((int) objValue) == 0) {
						return null;
					}
					break;
				case TypeCode.Int64:
					if (((long) objValue) == 0) {
						return null;
					}
					break;
				case TypeCode.UInt16:
					if (((UInt16) objValue) == 0) {
						return null;
					}
					break;
				case TypeCode.UInt32:
					if (((UInt32) objValue) == 0) {
						return null;
					}
					break;
				case TypeCode.UInt64:
					if (((UInt64) objValue) == 0) {
						return null;
					}
					break;
				case TypeCode.DateTime:
					if (((DateTime) objValue) == DateTime.MinValue) {
						return null;
					}
					break;
			}
			return objValue;
		}

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[Intellisense (false)]
		public override bool Contains (string fieldName)
		{
			// Keeps the same fallback as GetField: a field counts as present when the base knows
			// it or the bound product does.
			if (base.Contains (fieldName) || product != null && product.Contains (fieldName)) {
				return true;
			}
			return false;
		}


		private string name;

		/// <summary>
		/// Наименование упаковки.
		/// </summary>
		[LocalizedName ("Имя", "ru-RU")]
		[LocalizedName ("Name", "")]
		[Summary ("Наименование упаковки.", "")]
		public string Name {
			get {
				return name;
			}
			set {
				// The change hook runs only when the value really differs, so setting the same
				// value again is silent; the other property setters follow the same rule.
				if (name != value) {
					name = value;
					OnNameChanged ();
				}
			}
		}

		protected virtual void OnNameChanged ()
		{
		}


		private double selfWeight;

		/// <summary>
		/// Собственный вес упаковки.
		/// </summary>
		[LocalizedName ("СобственныйВес", "ru-RU")]
		[LocalizedName ("SelfWeight", "")]
		[Summary ("Собственный вес упаковки.", "")]
		public double SelfWeight {
			get {
				return selfWeight;
			}
			set {
				if (selfWeight != value) {
					selfWeight = value;
					OnSelfWeightChanged ();
				}
			}
		}

		protected virtual void OnSelfWeightChanged ()
		{
		}


		private double selfVolume;

		/// <summary>
		/// Собственный объем упаковки.
		/// </summary>
		[LocalizedName ("СобственныйОбъем", "ru-RU")]
		[LocalizedName ("SelfVolume", "")]
		[Summary ("Собственный объем упаковки.", "")]
		public double SelfVolume {
			get {
				return selfVolume;
			}
			set {
				if (selfVolume != value) {
					selfVolume = value;
					OnSelfVolumeChanged ();
				}
			}
		}

		protected virtual void OnSelfVolumeChanged ()
		{
		}


		/// <summary>
		/// Defaults to 1, so a new packing equals one base unit in ConvertTo and ConvertFrom until
		/// a quantity is set or read from XML.
		/// </summary>
		private decimal unitsQuantity = 1;

		/// <summary>
		/// Количество единиц товара в упаковке. Единица измерения товара задается в <see cref="Warehouse.Product.UnitId">Product.UnitId</see>.
		/// </summary>
		[LocalizedName ("КоличествоБазовыхЕдиниц", "ru-RU")]
		[LocalizedName ("UnitsQuantity", "")]
		[Summary ("Количество единиц товара в упаковке. Единица измерения товара задается в <see cref=\"Alnotor.Warehouse.Product.UnitId\">Product.UnitId</see>.", "")]
		public decimal UnitsQuantity {
			get {
				return unitsQuantity;
			}
			set {
				if (unitsQuantity != value) {
					unitsQuantity = value;
					OnUnitsQuantityChanged ();
				}
			}
		}

		protected virtual void OnUnitsQuantityChanged ()
		{
		}

		/// <summary>
		/// Exposes the barcode list as one string joined by "|": for example, setting " 123| |456 "
		/// stores "123" and "456", and reading then gives "123|456".
		/// </summary>
		public string Barcode {
			get {
				if (barcodes == null || barcodes.Count == 0)
					return "";
				return string.Join ("|", Barcodes.ToArray ());
			}
			set {
				// A null or empty value drops the whole list rather than storing an empty entry.
				if (string.IsNullOrEmpty (value)) {
					barcodes = null;
				} else {
					// The old entries are cleared first so the new string replaces the list
					// instead of appending to it; when the list is null, the Barcodes getter
					// creates it.
					if (barcodes != null)
						Barcodes.Clear ();
					string[] baristring = value.Split ('|');
					foreach (string item in baristring) {
						string idbString = item.Trim ();
						if (idbString.Length > 0)
							Barcodes.Add (idbString);
					}
				}
			}
		}

		/// <summary>
		/// The main barcode is the first entry, that is, the first "|" part of the string that was
		/// last assigned to Barcode.
		/// </summary>
		public string MainBarcode {
			get {
				if (barcodes == null || barcodes.Count == 0)
					return "";

				return barcodes [0];
			}
		}

		public string EAN13Barcode {
			get {
				if (barcodes == null || barcodes.Count == 0)
					return "";

				// Returns the first barcode, in list order, that EANUPC accepts as EAN-13 or UPC,
				// in the form produced by GetEAN13; it returns "" when none qualifies.
				foreach (string barcode in barcodes) {
					if (EANUPC.IsEAN13orUPC (barcode))
						return EANUPC.GetEAN13 (barcode);
				}
				return "";
			}
		}

		public string GTINBarcode {
			get {
				if (barcodes == null || barcodes.Count == 0)
					return "";

				foreach (string barcode in barcodes) {
					// Only 8, 13 and 14 character codes are tried, and a GTIN base is used only
					// when it is non-empty and does not start with "02".
					if (barcode.Length == 14 || barcode.Length == 13 || barcode.Length == 8) {
						BarcodeData bData = new BarcodeData(barcode);
						string gtin = bData.GTINBase;
						if (!string.IsNullOrEmpty(gtin) && !gtin.StartsWith("02"))
							return gtin;
					}
				}
				return "";
			}
		}

		private StringCollection barcodes;

		/// <summary>
		/// Creates the list on first read, so this property never returns null; the other barcode
		/// getters test the field directly and so allocate nothing when the list is absent.
		/// </summary>
		public StringCollection Barcodes {
			get {
				if (barcodes == null)
					barcodes = new StringCollection ();
				return barcodes;
			}
		}

		protected virtual void OnBarcodeChanged ()
		{
		}


		private string id;

		/// <summary>
		/// Уникальный идентификатор типа упаковки.
		/// </summary>
		[LocalizedName ("Id", "ru-RU")]
		[LocalizedName ("Id", "")]
		[Summary ("Уникальный идентификатор типа упаковки.", "")]
		[Primary]
		public string Id {
			get {
				return id;
			}
			set {
				if (id != value) {
					id = value;
					OnIdChanged ();
				}
			}
		}

		protected virtual void OnIdChanged ()
		{
		}


		private string marking;

		/// <summary>
		/// Артикул товара.
		/// </summary>
		[LocalizedName ("Marking", "")]
		[Summary ("Артикул товара.", "")]
		public string Marking {
			get {
				return marking;
			}
			set {
				if (marking != value) {
					// The stored value is trimmed after the change test, so assigning " A " stores
					// "A".
					marking = value.Trim ();
					OnMarkingChanged ();
				}
			}
		}

		protected virtual void OnMarkingChanged ()
		{
		}

		public override string ToString ()
		{
			// Returns the name, which the XML constructor sets to the id whenever no name
			// attribute was read.
			return name;
		}

		/// <summary>
		/// Compares the id, marking, name, joined barcode string, volume, weight and quantity; the
		/// extra fields and the bound product take no part, and barcode order matters because the
		/// joined strings are compared.
		/// </summary>
		public override bool Equals (object obj)
		{
			Packing p = obj as Packing;
			if (p == null)
				return false;

			if (id != p.id)
				return false;
			if (marking != p.marking)
				return false;
			if (name != p.name)
				return false;
			if (Barcode != p.Barcode)
				return false;
			if (selfVolume != p.selfVolume)
				return false;
			if (selfWeight != p.selfWeight)
				return false;
			if (unitsQuantity != p.unitsQuantity)
				return false;

			return true;
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		/// <summary>
		/// Определяет, добавлена ли упаковка пользователем на терминале.
		/// </summary>
		public bool CreatedByUser {
			get {
				// A packing counts as created on the terminal when its id starts with "new_".
				return id.StartsWith ("new_");
			}
		}

		private Product product;

		/// <summary>
		/// Товар, к которому привязана упаковка.
		/// </summary>
		[XmlSerializable (XmlSerializationType.Reference)]
		public Product Product {
			get {
				return product;
			}
		}

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		internal void InternalSetProduct (Product product)
		{
			// A null argument is ignored, so this method can bind or replace the product but
			// cannot clear it.
			if (product != null) {
				this.product = product;
			}
		}

		/// <summary>
		/// Converts a count of this packing into a count of the target packing; null means base
		/// units. For example, with this packing at 12 units and the target at 6, 2 becomes 2*12/6
		/// = 4; with null, 2 becomes 24.
		/// </summary>
		public decimal ConvertTo (decimal value, Packing packing)
		{
			if (packing == null) {
				return value * unitsQuantity;
			} else if (packing == this) {
				return value;
			} else {
				return value * unitsQuantity / packing.unitsQuantity;
			}
		}

		/// <summary>
		/// Inverse of ConvertTo: it turns a count of the given packing (null meaning base units)
		/// into a count of this one. For example, 4 of a 6-unit packing into a 12-unit packing
		/// gives 4*6/12 = 2, and 24 base units give 24/12 = 2. Decimal division by a zero quantity
		/// throws DivideByZeroException.
		/// </summary>
		public decimal ConvertFrom (decimal value, Packing packing)
		{
			if (packing == null) {
				return value / unitsQuantity;
			} else if (packing == this) {
				return value;
			} else {
				return value * packing.unitsQuantity / unitsQuantity;
			}
		}

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[Intellisense (false)]
		public override FieldInfo GetAssociatedFieldInfo (string fieldName)
		{
			// Field definitions from the product schema take precedence over those the base class
			// would return.
			FieldInfo fInfo = Environment.ProductSchema.Fields.FindByFieldName (fieldName);
			if (fInfo != null)
				return fInfo;
			return base.GetAssociatedFieldInfo (fieldName);
		}

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[Intellisense (false)]
		public override FieldGroup GetAssociatedFieldGroup (string groupName)
		{
			// Groups are looked up in the product schema fields first, in the same order as
			// GetAssociatedFieldInfo.
			FieldGroup fGroup = GetFieldGroup (groupName, Environment.ProductSchema.Fields);
			if (fGroup != null)
				return fGroup;
			return base.GetAssociatedFieldGroup (groupName);
		}

		#region serialization
		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[Intellisense (false)]
		public Packing (Alnotor.DataCollection.Xml.XmlSerializationSchema schema, Alnotor.DataCollection.Xml.XmlSerializationFormatter formater)
		{
			string attrName = "";
			string attrValue = "";

			while (formater.ReadAttribute (out attrName, out attrValue)) {
				// An underscore marks a typed extra field written by WriteObjectData, for example
				// "Int32_Count"; the split happens at the first underscore, so "Int32_box_count"
				// yields the field "box_count".
				int pos = attrName.IndexOf ('_');
				if (pos < 0) {
					switch (attrName) {
						case "barcode":
							// Assigned through the Barcode property so the "|" splitting and
							// trimming apply.
							if (!String.IsNullOrEmpty (attrValue))
								Barcode = attrValue;
							break;
						case "id":
							// These cases assign the backing fields directly, so the change hooks
							// are not called while reading.
							id = attrValue;
							break;
						case "marking":
							marking = attrValue;
							break;
						case "name":
							name = attrValue;
							break;
						case "unitsQuantity":
							unitsQuantity = Convertion.ToDecimal (attrValue);
							break;
						case "selfVolume":
							selfVolume = Convertion.ToDouble (attrValue);
							break;
						case "selfWeight":
							selfWeight = Convertion.ToDouble (attrValue);
							break;
						default:
							FieldValue fValue = new FieldValue ();
							fValue.FieldName = attrName;
							fValue.Value = attrValue;
							fields.Add (fValue);
							break;
					}
				} else {
					string constName = attrName.Substring (0, pos);
					string fieldName = "";

					// If the type provider does not recognise the prefix, the whole attribute name
					// is kept as the field name and the value is stored as a string, so
					// "pack_size" stays "pack_size".
					System.Type valueType = formater.TypeProvider.GetType (constName);
					if (valueType == null) {
						fieldName = attrName;
						valueType = typeof(string);
					} else {
						fieldName = attrName.Substring (pos + 1);
					}

					object value = Convertion.Convert (attrValue, valueType);
					// If the conversion yields null, the raw attribute text is kept so that the
					// value is not lost.
					if (value == null) {
						value = attrValue;
					}

					FieldValue field = new FieldValue ();
					field.FieldName = fieldName;
					field.Value = value;
					fields.Add (field);
				}
			}

			// Pairs with WriteObjectData, which omits the name when it equals the id, so that case
			// restores the same name.
			if (String.IsNullOrEmpty (name)) {
				name = id;
			}

			string nodeName = "";
			while (formater.PeekNode (out nodeName)) {
				if (String.Compare (nodeName, "Fields", true) == 0) {
					FieldValueCollection additionalFields = null;
					try {
						// Any read error is swallowed, so a bad Fields node adds no fields and
						// does not stop the rest of the read.
						additionalFields = formater.ReadNode (this, schema, "Fields", false) as FieldValueCollection;
					} catch {
					}

					if (additionalFields != null) {
						foreach (FieldValue item in additionalFields) {
							fields.Add (item);
						}
					}
				} else if (String.Compare (nodeName, "Barcodes", true) == 0) {
					//old format, now use only attr barcode
					formater.Skip ();
				}
			}
		}

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[Intellisense (false)]
		public void WriteObjectData (Alnotor.DataCollection.Xml.XmlSerializationSchema schema, Alnotor.DataCollection.Xml.XmlSerializationFormatter formater)
		{
			// Writes the scalar properties under the attribute names the XML constructor
			// recognises.
			formater.WriteAttribute (schema, "barcode", this.Barcode, false);
			formater.WriteAttribute (schema, "id", id, false);
			formater.WriteAttribute (schema, "marking", marking, false);
			// Omitted when equal to the id because the constructor rebuilds the name from the id.
			if (name != id)
				formater.WriteAttribute (schema, "name", name, false);
			formater.WriteAttribute (schema, "selfVolume", selfVolume, false);
			formater.WriteAttribute (schema, "selfWeight", selfWeight, false);
			// Omitted when 1 or 0, and on reading the default 1 then applies, so a stored 0 is
			// read back as 1.
			if (unitsQuantity != 1 && unitsQuantity != 0)
				formater.WriteAttribute (schema, "unitsQuantity", unitsQuantity, false);

			FieldValueCollection complexFields = new FieldValueCollection ();
			// Null values are skipped; primitives, DateTime and decimal are written with a
			// type-name prefix, for example an int 5 in "Count" becomes "Int32_Count"="5". Plain
			// strings keep their own name, and any other type goes into a nested Fields node.
			foreach (FieldValue field in fields) {
				if (field.Value != null) {
					System.Type tVal = field.Value.GetType ();
					if (tVal.IsPrimitive || tVal == typeof(DateTime) || tVal == typeof(decimal)) {
						string attrName = tVal.Name + "_" + field.FieldName;
						formater.WriteAttribute (schema, attrName, field.Value, false);
					} else if (tVal == typeof(string)) {
						formater.WriteAttribute (schema, field.FieldName, field.Value);
					} else {
						complexFields.Add (field);
					}
				}
			}
			if (complexFields.Count > 0) {
				formater.WriteNode (schema, "Fields", complexFields, false);
			}
		}
		#endregion
	}

}
