/*
 * Defines a warehouse device entity keyed by barcode and exposed to COM, with name, description
 * and id properties. Each setter stores a new value and calls an overridable change hook only when
 * the value differs from the current one. Name also keeps an upper-cased copy, and Id falls back
 * to the barcode when it has not been set. A private serialization constructor rebuilds the fields
 * from whichever named entries are present.
 */
using System;
using System.Collections;
using System.Text;

using Alnotor.DataCollection;

using WhereilsService;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    [EntityType(EntityTypeCode.Device)]
    [EntityBind("Alnotor.Warehouse.Cell")]
    [ComVisible(true)]
    [Guid("26779760-344d-45c8-b148-2127d3763fa2")]
    [ProgId("Alnotor.Warehouse.Cell")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Cell : Expandable
	{
        string barcode;
		[Primary]
		public string Barcode
		{
			get { return barcode; }
			set { 
				if (barcode != value) {
					this.barcode = value;
					OnBarcodeChanged();
				}
			}
		}
		protected virtual void OnBarcodeChanged()
		{
		}

		private string name = "";
		public string Name
		{
			get { return name; }
			set {
				if (name != value) {
					name = value;
                    // The upper-cased copy is refreshed on every name change so the two stay in
                    // step; a null name gives a null copy.
                    nameUC = value == null ? null : value.ToUpper();
					OnNameChanged();
				}
			}
		}
        private string nameUC = "";
		protected virtual void OnNameChanged()
		{
		}

		string description;
		public string Description
		{
			get { return description; }
			set { 
				if (description != value) {
					this.description = value;
					OnDescriptionChanged();
				}
			}
		}
		protected virtual void OnDescriptionChanged()
		{

		}
		private string id = "";
		 [Browsable(false)]
		 public string Id
		{

			// Returns id if it is non-empty, otherwise barcode if that is non-empty, otherwise
			// null; for example, id "" with barcode "A1" yields "A1".
			get { if (!String.IsNullOrEmpty(id))
					 return id;
			     if (!String.IsNullOrEmpty(barcode))
					 return barcode;
				  return null;} 
			set { 
				if (id != value) {
					this.id = value;
					onIdChanged();
				}
			}
		}
		private void onIdChanged()
		{
		}

        public Cell()
        {
        }

        private Cell(SerializationInfo info, StreamingContext context)
        {
            // Entries are copied into a table so each field can be looked up by name. A key that
            // is absent leaves its field at the initializer value, so name stays "". A value that
            // converts to something other than a string becomes null through "as string".
            Hashtable table = new Hashtable();
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                SerializationEntry current = enumerator.Current;
                table.Add(current.Name, current.Value);
            }
            if (table.Contains("barcode"))
                barcode = Convertion.Convert(table["barcode"], typeof(string)) as string;
            if (table.Contains("name"))
                name = Convertion.Convert(table["name"], typeof(string)) as string;
            if (table.Contains("nameUC"))
                nameUC = Convertion.Convert(table["nameUC"], typeof(string)) as string;
            if (table.Contains("description"))
                description = Convertion.Convert(table["description"], typeof(string)) as string;
            if (table.Contains("id"))
                id = Convertion.Convert(table["id"], typeof(string)) as string;
        }

    }
}
