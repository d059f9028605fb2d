/*
 * ProductsUpdate holds one change set for the product base: added or modified products, ids of
 * products to delete, and the server version string. Both classes implement ISerializable by hand.
 * GetObjectData writes named entries, and a private constructor reads them back under the same
 * names. ProductsUpdateCollection stores its items as an array plus a count, and on load writes
 * them into CollectionBase's hidden list through reflection.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Alnotor.Collections;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse {

	/// <summary>
	/// Определитель изменений в базе товаров
	/// </summary>
	[EntityType(EntityTypeCode.ApplicationSpecific), EntityBind("Alnotor.Warehouse.ProductsUpdate"), LocalizedName("ProductsUpdate", "")]
	[Guid("44159788-bb00-422e-8777-aa0ec52c4495"), ProgId("Alnotor.Warehouse.ProductsUpdate"), ClassInterface(ClassInterfaceType.AutoDual)]
	public class ProductsUpdate: ISerializable {
		private ProductCollection modifiedProducts = new ProductCollection();
		private StringCollection removedProductIds = new StringCollection();

		private string version = "";

		public ProductsUpdate(){
		}

		private ProductsUpdate(SerializationInfo info, StreamingContext context){
			// Every entry is copied into a Hashtable first, so each name can be tested with
			// Contains before it is read; GetValue would throw for an absent name.
			Hashtable values = new Hashtable();
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext()) {
				SerializationEntry entry = enumerator.Current;
				values.Add(entry.Name, entry.Value);
			}


			// Deserialized products are copied into a new collection one by one rather than
			// keeping the stored collection object.
			modifiedProducts = new ProductCollection();

			if (values.Contains("modifiedProducts")) {
				// Removed ids and version are restored below when present.
				foreach (Product product in values["modifiedProducts"] as System.Collections.IEnumerable) {
					modifiedProducts.Add(product);
				}
			}

			// An absent or differently typed entry leaves the empty collection from the field
			// initializer in place.
			if (values.Contains("removedProductIds") && values["removedProductIds"] is StringCollection) {
				removedProductIds = (StringCollection)values["removedProductIds"];
			}

			// Otherwise version stays the empty string it was initialized to.
			if (values.Contains("version") && values["version"] is string) {
				version = (string)values["version"];
			}

		}

		/// <summary>
		/// Массив измененных и добавленных товаров
		/// </summary>
		[LocalizedName("ModifiedProducts", "")]
		[DefaultValue("code: new Alnotor.Warehouse.ProductCollection()")]
		public ProductCollection ModifiedProducts {
			get { return modifiedProducts; }
		}


		/// <summary>
		/// Writes modifiedProducts, RemovedProductIds and Version into this serialized form.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context){
			// These three names must match the keys the deserializing constructor looks up.
			info.AddValue("modifiedProducts", modifiedProducts);
			info.AddValue("removedProductIds", removedProductIds);
			info.AddValue("version", version);
		}

		/// <summary>
		/// какие товары удалить
		/// </summary>
		public StringCollection RemovedProductIds{
			get { return removedProductIds; }
		}

		/// <summary>
		/// произведено на Сервере (номер версии-истории Сервера)
		/// </summary>
		public string Version {
			get { return version; }
			set { version = value; }
		}
	}

	/// <summary>
	/// коллекция Товаров в Обновлении базы товаров
	/// </summary>
	[EntityType(EntityTypeCode.ApplicationSpecificCollection), LocalizedName("ProductsUpdate[]", ""),
	ProgId("Alnotor.Warehouse.ProductsUpdateCollection"), ClassInterface(ClassInterfaceType.AutoDual)]
	public class ProductsUpdateCollection: ThreadSafeCollection<ProductsUpdate>, ISerializable {
		public ProductsUpdateCollection():base(){
		}

		private ProductsUpdateCollection(SerializationInfo info, StreamingContext context){
			Array items = info.GetValue("_items", typeof(Object)) as Array;
			// _count is written as an int but read here as a string and converted back to int.
			int count = (int)Alnotor.DataCollection.Convertion.Convert(info.GetValue("_count", typeof(String)), typeof(int));
			// Setting CollectionBase's non-public list field directly fills the collection without
			// calling Add for each item.
			System.Reflection.FieldInfo listField = typeof(System.Collections.CollectionBase).GetField("list", BindingFlags.Instance | BindingFlags.NonPublic);
			listField.SetValue(this, new System.Collections.ArrayList(items));
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context){
			info.AddValue("_items", this.ToArray());
			info.AddValue("_count", this.Count);
		}
	}
}
