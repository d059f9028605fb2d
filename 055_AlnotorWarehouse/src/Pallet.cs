using System;
using System.Text;
using Alnotor.DataCollection;
using System.Collections;
using System.Xml.Serialization;

using Alnotor.Barcoding;
using System.Runtime.Serialization;
using Alnotor.Common.API;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Pallet identified by its barcode; fields come from the base object, then from defined
    /// fields, including GS1-128 parts parsed from the barcode.
    /// </summary>
    [EntityType(EntityTypeCode.ListItem)]
	[EntityBind("Alnotor.Warehouse.Pallet")]
	[LocalizedName("Pallet", "")]
	[System.Runtime.InteropServices.Guid("48fc4a1d-5d8c-4472-bb94-aadc10c47373")]
    public class Pallet : Expandable
    {
		private Ean128 _ean128;

        public Pallet()
        {
        }

		/// <summary>
		/// Only the barcode is restored; it is set into the field directly and _ean128 is
		/// parsed here.
		/// </summary>
		private Pallet(SerializationInfo info, StreamingContext context)
		{
			Hashtable table = new Hashtable();
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				SerializationEntry item = enumerator.Current;
				table.Add(item.Name, item.Value);
			}
			if (table.Contains("barcode"))
			{
				this.barcode = Alnotor.DataCollection.Convertion.Convert(table["barcode"], typeof(string)) as string;
				if (this.barcode != null && this.barcode.IndexOf("(") >= 0)
				{
					try
					{
						this._ean128 = Ean128.Parse(this.barcode);
					}
					catch
					{
					}
				}
			}
		}
        private String barcode;

        /// <summary>
        /// \ru {0}Структура заранее определенных полей. Используется, 
        /// например, для Интерфейса Оператора. 
        /// \en {0}Predefined fields structure. Used in Driver API for example.
        /// </summary>
        public FieldInfoCollection DefinedFields
        {
            get;
            set;
        }

		public PackedProduct SelectedProduct
		{
			get
			{
				throw new NotSupportedException( "Не реализовано SelectedProduct для Pallet в серверном контексте" );
			}
		}

		/// <summary>
        /// \ru Пока что используется явным вызовом из выражений для поиска полей в объекте, так и напрямую
        /// \en Now it's used both from expressions calls, and directly to define fields
        /// </summary>
		public override Object GetField( String fieldName )
		{
			// "ean128" returns the parsed barcode object, which is null when the barcode is not a
			// bracketed code or could not be parsed.
			if (string.Equals(fieldName, "ean128", StringComparison.OrdinalIgnoreCase))
			{
				return this._ean128;
			}

			Object result = base.GetField(fieldName);
			if (result != null)
				return result;

			if (DefinedFields != null)
			{
				var fi = DefinedFields.FindByFieldName(fieldName);
				// Defined fields are looked up only when the base object has no value for the
				// name.
				if (fi != null)
					return this.GetDefinedFieldValue(fi);
			}

			return base.GetField(fieldName);
		}

        /// <summary>
        /// \ru Читает заранее определенное по имени поля значение для строки
        /// \en Gets predefined value of a defined field
        /// </summary>
		private Object GetDefinedFieldValue(FieldInfo fi)
        {
			if (string.IsNullOrEmpty(fi.ValueTemplate))
			{
				// A field with no template takes its value from the application identifier in the
				// parsed barcode; -1 means it has no identifier.
				if (fi.EanAI == -1)
					return null;

				if (this._ean128 == null)
					return null;

				return this._ean128.GetValue(fi.EanAI);
			}

            var asn = new ActionSession();
            asn.SetVariableValue("Item", this);

            object result;
			// String fields are filled from the template text; other types take the value the
			// template yields, then converted to the field's native type.
			if (fi.FieldTypeCode == TypeCode.String)
			{
				result = asn.ProcessTemplate(fi.ValueTemplate);
			}
			else
			{
				result = asn.FindTemplateValue(fi.ValueTemplate, true);
			}
			var nativeType = fi.FieldNativeType;
			if (nativeType != null)
				result = Alnotor.DataCollection.Convertion.Convert(result, nativeType);

			return result;
        }

        [LocalizedName("Barcode", "")]
		[Primary]
		public String Barcode
        {
			get
            {
                return barcode;
            }
			set
            {
				if (barcode != value)
                {
					// The parsed value is cleared first so a barcode that fails to parse leaves no
					// stale data.
					this._ean128 = null;
					barcode = value;
					// Only barcodes with parentheses, the bracketed application identifier form,
					// are parsed; a parse error leaves _ean128 null.
					if (barcode != null && Barcode.IndexOf("(") >= 0)
					{
						try
						{
							this._ean128 = Ean128.Parse(barcode);
						}
						catch
						{
						}
					}
					OnBarcodeChanged();
                }
            }
        }


        public override String ToString()
        {
			return barcode;
        }
        protected virtual void OnBarcodeChanged()
        {
        }

    }
}
