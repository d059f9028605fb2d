/*
 * Describes one packing of a product, with name, weight, volume, base-unit count, marking, id,
 * barcodes and extra expandable fields, and converts quantities between packings through
 * unitsQuantity. Barcodes are kept in a lazily created string list that Barcode exposes joined by
 * '|' and that GTINBarcode and EAN13Barcode scan. GetField falls back to the Product attached
 * through InternalSetProduct. The XML constructor reads what WriteObjectData writes: plain values
 * as attributes, typed extra fields as "TypeName_FieldName" attributes, and complex fields and
 * long barcode lists as child nodes, so a change on one side needs the matching change on the
 * other.
 */
using System;
using System.Linq;
using System.Text;
using Alnotor.Barcoding;
using Alnotor.Common.API;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Parsing;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// \ru {0}Упаковка товара, описывает характеристики видов товара, например штука, пачка, вес-брутто и вес-нетто
    /// \en {0}Product packing entity.
    /// </summary>
    [EntityType(EntityTypeCode.ListItem)]
	[EntityBind("Alnotor.Warehouse.Packing")]
	[Summary("Тип упаковки товара", "")]
	[Guid("15f7fdff-545f-4a77-8b6e-e98243da28b9")]
	[System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.Packing")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class Packing : Expandable, IXmlSelfSerializable
    {
        private String name;
        private double selfWeight;
        private double selfVolume;
        /// <summary>
        /// Starts at 1, so a new packing counts as one base unit until set; the XML constructor
        /// relies on this default when the attribute is missing.
        /// </summary>
        private decimal unitsQuantity = 1.0M;
        /// <summary>
        /// Created on first use by the Barcodes getter; members that read this field directly check
        /// it for null first.
        /// </summary>
        private StringCollection barcodes;
        /// <summary>
        /// Штрихкод хранится здесь и не синхронизируется с полем Barcodes. Это нужно только для кодирования атрибутом, напрямую не используется.
        /// </summary>
        internal String BarcodeForSerializing;

        public Packing() : base()
        {
        }

        /// <summary>
        /// \ru {0}Наименование упаковки.
        /// \en {0}The name of the packing.
        /// </summary>
        [LocalizedName("Имя", "ru-RU")]
        [LocalizedName("Name", "")]
		[Summary("Наименование упаковки.", "")]
		public String Name
        {
            get
            {
                return name;
            }
            // As in the other property setters, the change hook runs only when the value really
            // differs.
            set
            {
                if (name != value)
                {
                    name = value;
                    OnNameChanged();
                }
            }
        }
        protected virtual void OnNameChanged()
        {
        }

        /// <summary>
        /// \ru {0}Собственный вес упаковки.
        /// \en {0}Weight of the packing.
        /// </summary>
        [LocalizedName("СобственныйВес", "ru-RU")]
        [LocalizedName("SelfWeight", "")]
		[Summary("Собственный вес упаковки.", "")]
		public double SelfWeight
        {
            get
            {
                return selfWeight;
            }
            set
            {
                if (selfWeight != value)
                {
                    selfWeight = value;
                    OnSelfWeightChanged();
                }
            }
        }
        protected virtual void OnSelfWeightChanged()
        {
        }

        /// <summary>
        /// \ru {0}Собственный объем упаковки.
        /// \en {0}Volume of the packing.
        /// </summary>
        [LocalizedName("СобственныйОбъем", "ru-RU")]
        [LocalizedName("SelfVolume", "")]
		[Summary("Собственный объем упаковки.", "")]
		public double SelfVolume
        {
            get
            {
                return selfVolume;
            }
            set
            {
                if (selfVolume != value)
                {
                    selfVolume = value;
                    OnSelfVolumeChanged();
                }
            }
        }
        protected virtual void OnSelfVolumeChanged()
        {
        }

        /// <summary>
        /// \ru {0}Количество единиц товара в упаковке. Единица измерения товара задается в <see cref="Product.UnitId"/>.
        /// \en {0}Units quantity in packing.
        /// </summary>
        [LocalizedName("КоличествоБазовыхЕдиниц", "ru-RU")]
        [LocalizedName("UnitsQuantity", "")]
		[Summary("Количество единиц товара в упаковке. Единица измерения товара задается в <see cref=\"Alnotor.Warehouse.Product.UnitId\">Product.UnitId</see>.", "")]
		public Decimal UnitsQuantity
        {
            get
            {
                return unitsQuantity;
            }
            set
            {
                if (unitsQuantity != value)
                {
                    unitsQuantity = value;
                    OnUnitsQuantityChanged();
                }
            }
        }
        protected virtual void OnUnitsQuantityChanged()
        {
        }

        [LocalizedName("Barcode", "ru-RU")]
        [LocalizedName("Barcode", "")]
        public String Barcode
        {
            get
            {
                // With no barcodes this gives an empty string, never null.
                if (barcodes == null || barcodes.Count == 0)
					return "";

				return String.Join("|", Barcodes.ToArray());
            }
            set
            {
                // The setter replaces the whole list: "A| B ||C" clears the old list and stores
                // "A", "B" and "C", because each part is trimmed and empty parts are dropped.
                if (barcodes != null)
					Barcodes.Clear();

				String[] bcds = value.Split('|');
				foreach (var bcd in bcds)
				{
					var trimmedBcd = bcd.Trim();
					if (!string.IsNullOrEmpty(trimmedBcd))
					{
						Barcodes.Add(trimmedBcd);
					}
				}
            }

        }

        /// <summary>
        /// \ru Дополнительные штрихкоды что используются как есть без анализа внутренней структуры
        /// \en Additional barcodes allowed use with no internal structure analysis
        /// </summary>
        public StringCollection Barcodes
        {
            // Creates the list on first read, so callers never get null.
            get
            {
                if (barcodes == null)
                    barcodes = new StringCollection();

                return barcodes;
            }

        }

		[ApiNonSerializableAttribute]
		public string GTINBarcode
		{
			get 
			{
				if (barcodes == null || barcodes.Count == 0)
					return "";
				
				foreach (var bcd in barcodes)
				{
					// Only 8, 13 and 14 character barcodes are parsed. The first one whose
					// GTINBase is non-empty and does not start with "02" wins; if none matches,
					// the result is empty.
					if (bcd.Length == 14 || bcd.Length == 13 || bcd.Length == 8)
					{
						var pList = new BarcodeData(bcd);
						var gtin = pList.GTINBase;
						if (!string.IsNullOrEmpty(gtin) && !gtin.StartsWith("02"))
						{
							return gtin;
						}
					}
				}
				return "";
			}
		}

		[ApiNonSerializableAttribute]
		public string EAN13Barcode
		{
			get
			{
				if (barcodes == null || barcodes.Count == 0)
					return "";

				foreach (var bcd in barcodes)
				{
					// Returns the EAN-13 form of the first barcode that EANUPC accepts, in list
					// order.
					if (EANUPC.IsEAN13orUPC(bcd))
					{
						return EANUPC.GetEAN13(bcd);
					}
				}
				return "";
			}
		}

		public bool AllBarcodesInAttribute
		{
			get
			{
				// True with three or fewer barcodes. This matches WriteObjectData, which fits up
				// to three barcodes in the single barcode attribute.
				if (barcodes != null && barcodes.Count > 3)
					return false;
				return true;
			}
		}

        protected virtual void OnBarcodeChanged()
        {
        }

        /// <summary>
        /// \ru {0}Уникальный идентификатор типа упаковки.
        /// \en {0}Unique identificator of packing.
        /// </summary>
        [LocalizedName("Id", "ru-RU")]
        [LocalizedName("Id", "")]
		[Summary("Уникальный идентификатор типа упаковки.", "")]
		[Primary]
        public string Id
        {
            get
            {
                return id;
            }
            // Id is marked Primary and, unlike EqualsWithoutId, is compared by Equals and included
            // in GetCheckSum.
            set
            {
                if (id != value)
                {
                    id = value;
                    OnIdChanged();
                }
            }
        }
        string id;
        protected virtual void OnIdChanged()
        {
        }

        [LocalizedName("Marking", "")]
        [Summary("Артикул товара.", "")]
		public string Marking
        {
            get
            {
				// A null marking reads as an empty string.
				if (marking == null)
					return "";
                return marking;
            }
            set
            {
                if (marking != value)
                {
                    // The stored value is trimmed, so setting " A1 " keeps "A1".
                    marking = value.Trim();
                    OnMarkingChanged();
                }
            }
        }
        string marking;
        protected virtual void OnMarkingChanged()
        {
        }

		Product product;
        [XmlSerializableAttribute(XmlSerializationType.Node)]
        [ApiNonSerializableAttribute]
		public Product Product
        {
            get
            {
                return product;
            }
        }

		/// <summary>
		/// A null argument is ignored, so this call can set or replace the product but never clear
		/// it.
		/// </summary>
		internal void InternalSetProduct(Product product)
		{
			if (null != product)
				this.product = product;
		}

		public override string ToString()
		{
			return name;
		}

		public bool EqualsWithoutId(Packing pack)
		{
			// Compares the raw marking and name fields, the joined Barcode string, which depends
			// on barcode order, volume, weight and unit count, then the expandable fields through
			// EqualFields.
			if(this.marking != pack.marking)
				return false;
            if(this.name != pack.name)
				return false;
			if(this.Barcode != pack.Barcode)
				return false;
			if (this.selfVolume != pack.selfVolume)
				return false;
			if (this.selfWeight != pack.selfWeight)
				return false;
			if(this.unitsQuantity != pack.unitsQuantity)
				return false;

			return base.EqualFields(pack);
		}

		public override bool Equals(object obj)
		{
			var pack = obj as Packing;
			if (pack == null)
				return false;
			// Equals adds the id check to EqualsWithoutId, so two packings with the same content
			// but different ids are not equal.
			if (this.id != pack.id)
				return false;
            if(this.unitsQuantity != pack.unitsQuantity)
				return false;
            return EqualsWithoutId(pack);
		}

		public override int GetHashCode()
		{
			// The hash covers id, unit count, name, marking, fields and barcodes, but not weight
			// or volume. Objects that differ only in those can share a hash, which is allowed.
			return GetCheckSum().GetHashCode();
		}

		[ComVisible(false)]
		public Alnotor.HashCodeObjectsCalculator GetCheckSum()
		{
			var res = new HashCodeObjectsCalculator();
			try
			{
				res.Add(this.Id);
				res.Add(this.UnitsQuantity);
				res.Add(this.Name);
				res.Add(this.Marking);

				res.AddFields(this.Fields);
				res.AddStrings(this.Barcodes, true);
				
				return res;
			}
			catch (Exception ex)
			{
				// If hashing fails, the error is logged and the partly filled calculator is
				// returned instead of an exception.
				Log.Write("Ошибка вычисления хэша Product", ex);
			}
			return res;
		}

		/// <summary>
		/// Packings whose id starts with "new_" count as created by the user.
		/// </summary>
		public bool CreatedByUser => this.id.StartsWith("new_");

		public decimal ConvertTo(decimal value, Packing packing = null)
		{
			if (packing == null)
			{
				// With no target, the result is in base units: 3 boxes of unitsQuantity 12 give
				// 36.
				return value * this.unitsQuantity;
			}
			// When the target is this same packing, the value is returned unchanged.
			if (packing == this)
			{
				return value;
			}
			
			// The value goes through base units: 3 boxes of 12 into packs of 4 give 3*12/4 = 9. A
			// target unitsQuantity of 0 makes the decimal division throw.
			var res = (value * this.unitsQuantity) / packing.unitsQuantity;
			return res;
		}

		public decimal ConvertFrom(decimal value, Packing packing = null)
		{
			if (packing == null)
			{
				// With no source packing, the value is taken as base units: 36 units into boxes of
				// 12 give 3.
				return value / this.unitsQuantity;
			}
			if (packing == this)
			{
				return value;
			}
			// The reverse of ConvertTo: 9 packs of 4 into boxes of 12 give 9*4/12 = 3.
			var res = (value * packing.unitsQuantity) / this.unitsQuantity;
			
			return res;
		}

		public override FieldInfo GetAssociatedFieldInfo( String fieldName )
		{
			// Field metadata comes from the product schema first, so packing fields are described
			// like product fields; the base lookup is used only when the schema has no such name.
			var fi = Environment.Instance.ProductSchema.Fields.FindByFieldName(fieldName);
			if (fi != null)
				return fi;
			return base.GetAssociatedFieldInfo(fieldName);
		}

		public override object GetField(string fieldName)
		{
			System.Type fieldType;
			bool isDefinedField;
			FieldInfo fi;

			// A found value is converted to the field's type when that type is known.
			var result = _baseGetField(fieldName, true, false, out fieldType, out isDefinedField, out fi);
			if (result != null)
			{
				if (fieldType != null)
					result = DataCollection.Convertion.Convert(result, fieldType);

				// An empty string counts as not set, so the lookup falls through to the product
				// just as it does for null.
				if (result is string)
				{
					if (!String.IsNullOrEmpty(result as string))
						return result;
				}
				else
				{
					return result;
				}
			}
			if (product == null)
			{
				// With no product, the result is null, or null converted to the field's type when
				// that type is known.
				if ( fieldType != null )
					return DataCollection.Convertion.Convert(null, fieldType);
				return null;
			}

			// Any field this packing leaves unset is read from its product.
			return product.GetField(fieldName);
		}

		public Packing( XmlSerializationSchema schema, XmlSerializationFormatter formater )
		{
			String name = "";
			String value = "";
			String bcd = "";
			while (formater.ReadAttribute(out name, out value))
			{
				// A name without '_' is a known property or a plain string field. A name with '_'
				// carries a type prefix written by WriteObjectData.
				var pos = name.IndexOf('_');
				if (pos < 0)
				{
					if ( name == "barcode" ) 
						bcd = value; //Интересно, каким образом "barcode" может появиться в сериализованном объекте?
					else if (name == "id")
						this.id = value;
					else if (name == "marking")
						this.marking = value;
					else if (name == "name")
						this.name = value;
					else if (name == "unitsQuantity")
						this.unitsQuantity = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
					else if (name == "selfVolume")
						this.selfVolume = Convert.ToDouble(value, CultureInfo.InvariantCulture);
					else if (name == "selfWeight")
						this.selfWeight = Convert.ToDouble(value, CultureInfo.InvariantCulture);
					
					//неизвестный атрибут
					else
					{
						// Unknown attributes without a prefix are kept as string field values.
						var fv = new FieldValue() { FieldName = name, Value = value };
						this.fields.Add(fv);
					}

					continue;
				}
				var typeName = name.Substring(0, pos);
				var fieldName = "";

				// For example, "Decimal_Price" gives type name "Decimal" and field "Price". If the
				// type is not known, the whole name is kept as the field name and the value stays
				// a string.
				var typ = formater.TypeProvider.GetType(typeName);
				if (typ == null)
				{
					typ = typeof(System.String);
					fieldName = name;
				}
				else
				{
					fieldName = name.Substring(pos + 1);
				}
				//Преобразует значение в правильный тип
				var objVal = DataCollection.Convertion.Convert(value, typ);
				// If conversion gives null, the raw string is stored.
				if (objVal == null)
					objVal = value;

				var fv_1 = new FieldValue() { FieldName = fieldName, Value = objVal };
				this.fields.Add(fv_1);
			}
			// This mirrors WriteObjectData, which leaves out name when it equals id.
			if (string.IsNullOrEmpty(this.name))
				this.name = this.id;

			//Кодирование вложенных полей
			var peekName = "";
			while (formater.PeekNode(out peekName))
			{
				if (String.Compare(peekName, "Fields", true) == 0)
				{
					FieldValueCollection fvc = null;
					//Ошибки чтения несуществующих элементов пропускаются
					try
					{
						fvc = formater.ReadNode(this, schema, "Fields", false) as FieldValueCollection;
					}
					catch
					{ break; }
					if (null != fvc)
					{
						foreach (var fv in fvc)
							this.fields.Add(fv);
					}
				}
				else if (String.Compare(peekName, "Barcodes", true) == 0)
				{
					// A Barcodes node replaces the list as a whole.
					this.barcodes = formater.ReadNode(this, schema, "Barcodes", false) as StringCollection;
				}
				else
					formater.Skip();
			}

			// The attribute barcode is used only when no node supplied barcodes. It goes through
			// the Barcode setter, so a value joined by '|' is split again.
			if (barcodes == null || barcodes.Count == 0)
			{
				if (!String.IsNullOrEmpty(bcd))
					this.Barcode = bcd;
			}
		}

		public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			if (this.barcodes != null)
			{
				bool set = false;
				// A preferred barcode is written only if, after trimming, it is still in the list;
				// otherwise the usual rule below applies.
				if (null != BarcodeForSerializing)
				{
					BarcodeForSerializing = BarcodeForSerializing.Trim();
					if (barcodes.Contains(BarcodeForSerializing))
					{
						set = true;
						formater.WriteAttribute(schema, "barcode", BarcodeForSerializing);
					}
				}
				if (!set)
				if (barcodes.Count <= 3)
				{
					formater.WriteAttribute(schema, "barcode", Barcode);
				}
				else
				{
					// With more than three barcodes, the attribute holds only the first three
					// joined by '|', and the full list goes in the Barcodes node at the end.
					formater.WriteAttribute(schema, "barcode", String.Format("{0}|{1}|{2}", barcodes[0], barcodes[1], barcodes[2]));
				}
			}

			formater.WriteAttribute(schema, "id", this.id);
			formater.WriteAttribute(schema, "marking", this.marking);
			if (this.name != this.id)
				formater.WriteAttribute(schema, "name", this.name);

			formater.WriteAttribute(schema, "selfVolume", this.selfVolume);
			formater.WriteAttribute(schema, "selfWeight", this.selfWeight);
			// unitsQuantity is left out when it is 1 or 0, so the reader keeps its default of 1.
			if (this.unitsQuantity != 1.0M && this.unitsQuantity != 0.0M)
				formater.WriteAttribute(schema, "unitsQuantity", this.unitsQuantity);

			var fvc = new FieldValueCollection();

			foreach (var fv in this.fields)
			{
				// Fields with null values are not written at all.
				if (fv.Value == null)
					continue;

				var tpe = fv.Value.GetType();
				//Хитрый формат разметки и сериализации - очень большая экономия места и размера! 
				if (tpe.IsPrimitive || tpe == typeof(DateTime) || tpe == typeof(decimal))
				{
					// For example, a decimal field "Price" is written as "Decimal_Price", which
					// the constructor splits back into type and name.
					var atrName = tpe.Name + "_" + fv.FieldName;
					formater.WriteAttribute(schema, atrName, fv.Value);
				}
				else if (tpe == typeof(String))
				{
					formater.WriteAttribute(schema, fv.FieldName, fv.Value);
				}
				else
				{
					// Values that are not primitive, DateTime, decimal or string go into the
					// Fields child node.
					fvc.Add(fv);
				}
			}

			if (fvc.Count > 0)
				formater.WriteNode(schema, "Fields", fvc);

			// The full Barcodes node is written only when no preferred barcode is set and there
			// are more than three barcodes.
			if (this.BarcodeForSerializing == null && barcodes != null && barcodes.Count > 3)
				formater.WriteNode(schema, "Barcodes", barcodes);
		}
	}
}
