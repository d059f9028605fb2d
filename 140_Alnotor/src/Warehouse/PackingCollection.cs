// The class PackingCollection, moved here from Packing.cs: the model (Alnotor.Warehouse.Com) compiles it with
// 055's Packing (Packing.cs keeps 140's copy of Packing).
using System;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Collections;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Коллекция <see cref="Warehouse.Packing"/>, доступная на устройстве.
	/// </summary>
	[Intellisense (true)]
	[EntityType (EntityTypeCode.Collection)]
	public class PackingCollection : CollectionBase, ISerializable
	{
		public PackingCollection ()
		{
		}

		public PackingCollection (System.Collections.ICollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException ("collection");

			// Every element is validated before any is added, so a bad element leaves the
			// collection empty.
			foreach (object o in collection) {
				OnValidate (o);
			}
			InnerList.AddRange (collection);
		}

		private Product product = null;

		/// <summary>
		/// The packings a packed product writes with its product (PackedProduct fills it while serializing).
		/// </summary>
		internal PackingCollection serializingPackings;

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[XmlSerializable (XmlSerializationType.Reference)]
		[Intellisense (false)]
		public Product Product {
			get {
				return product;
			}
			protected set {
				product = value;
			}
		}

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		internal void InternalSetProduct (Product product)
		{
			this.product = product;
			// проставим всем упаковкам ссылку на продукт
			foreach (Packing p in this) {
				p.InternalSetProduct (product);
			}
		}

		#region serialization
		/// <summary>
		/// The count entry is read but not used; the item list is written straight into
		/// CollectionBase's private "list" field through reflection, which ties this to that
		/// field's name.
		/// </summary>
		private PackingCollection (SerializationInfo info, StreamingContext context)
		{
			Array arr = info.GetValue ("_items", typeof(object)) as Array;
			int cnt = (int) Convertion.Convert (info.GetValue ("_count", typeof(string)), typeof(int));

			System.Reflection.FieldInfo fi = typeof(CollectionBase).GetField ("list", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			fi.SetValue (this, new ArrayList (arr));
		}

		void ISerializable.GetObjectData (SerializationInfo info, StreamingContext context)
		{
			info.AddValue ("_items", InnerList.ToArray ());
			info.AddValue ("_count", InnerList.Count);
		}
		#endregion

		protected override void OnValidate (object element)
		{
			if ((element == null) || (!typeof(Packing).IsAssignableFrom (element.GetType ())))
				throw new ArgumentException (this.GetType ().ToString () + " cannot contain '" +
					(element == null ? "<null>" : element.ToString ()) + "'. It can only contain objects of " + typeof(Packing).FullName + " type");

			base.OnValidate (element);
		}

		protected override void OnInsert (int index, object value)
		{
			base.OnInsert (index, value);

			// Packings added after the product is set are bound to it as well.
			if (product != null) {
				Packing p = value as Packing;
				if (p != null)
					p.InternalSetProduct (product);
			}
		}

		protected override void OnSet (int index, object oldValue, object newValue)
		{
			// Replacing by index is refused; remove and add instead.
			throw new NotSupportedException ();
		}

		public int Add (Packing packing)
		{
			return List.Add (packing);
		}

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[Intellisense (false)]
		public int IndexOf (Packing packing)
		{
			return List.IndexOf (packing);
		}

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[Intellisense (false)]
		public virtual bool Contains (Packing packing)
		{
			return List.Contains (packing);
		}

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[Intellisense (false)]
		public virtual bool Contains (string packingId)
		{
			return (FindById (packingId, true, true) != null);
		}

		/// <summary>
		/// For internal use of data collection terminal software only.
		/// </summary>
		[Intellisense (false)]
		public void Remove (Packing packing)
		{
			List.Remove (packing);
		}

		public virtual Packing this[int index] {
			get {
				return List [index] as Packing;
			}
		}

		/// <summary>
		/// Возвращает список значений, соответствующих указанным условиям поиска.
		/// </summary>
		/// <param name="name">Наименование упаковки.</param>
		public PackingCollection FindByName (string name)
		{
			if (Count == 0)
				return new PackingCollection ();

			PackingCollection result = new PackingCollection ();
			foreach (Packing p in this) {
				if (p.Name == name)
					result.Add (p);
			}
			return result;
		}

		/// <summary>
		/// Возвращает список значений, соответствующих указанным условиям поиска.
		/// </summary>
		/// <param name="selfWeight">Собственный вес упаковки.</param>
		public PackingCollection FindBySelfWeight (double selfWeight)
		{
			if (Count == 0)
				return new PackingCollection ();

			PackingCollection result = new PackingCollection ();
			foreach (Packing p in this) {
				if (p.SelfWeight == selfWeight)
					result.Add (p);
			}
			return result;
		}

		/// <summary>
		/// Возвращает список значений, соответствующих указанным условиям поиска.
		/// </summary>
		/// <param name="selfVolume">Собственный объем упаковки.</param>
		public PackingCollection FindBySelfVolume (double selfVolume)
		{
			if (Count == 0)
				return new PackingCollection ();

			PackingCollection result = new PackingCollection ();
			foreach (Packing p in this) {
				if (p.SelfVolume == selfVolume)
					result.Add (p);
			}
			return result;
		}

		/// <summary>
		/// Возвращает список значений, соответствующих указанным условиям поиска.
		/// </summary>
		/// <param name="unitsQuantity">Количество единиц товара в упаковке. Единица измерения товара определяется в <see cref="Alnotor.Warehouse.Product.UnitId"/>.</param>
		public PackingCollection FindByUnitsQuantity (decimal unitsQuantity)
		{
			if (Count == 0)
				return new PackingCollection ();

			PackingCollection result = new PackingCollection ();
			foreach (Packing p in this) {
				if (p.UnitsQuantity == unitsQuantity)
					result.Add (p);
			}
			return result;
		}

		/// <summary>
		/// Возвращает список упаковок, соответсвующих указанным условиям поиска.
		/// </summary>
		/// <param name="barcode">Штрихкод упаковки.</param>
		public PackingCollection FindByBarcode (string barcode)
		{
			if (Count == 0)
				return new PackingCollection ();

			PackingCollection result = new PackingCollection ();
			foreach (Packing p in this) {
				foreach (object o in p.Barcodes) {
					// Stored codes are trimmed before comparing, but the argument is compared as
					// given.
					if (((string) o).Trim () == barcode) {
						result.Add (p);
						break;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Возвращает упаковки по разобранному штрих-коду.
		/// </summary>
		public PackingCollection FindByBarcode (BarcodeData barcodeData)
		{
			if (Count == 0)
				return new PackingCollection ();

			return this.FindPackingsByBarcode (barcodeData, false);
		}

		/// <summary>
		/// Возвращает значение, соответсвующее заданному идентификатору (Id).
		/// </summary>
		/// <returns>Полученное значение либо, если не найдено n, null.</returns>
		public Packing FindById (string id)
		{
			return FindById (id, false, true);
		}

		/// <summary>
		/// Only "new_" ids are looked up among products the user created; the active session is
		/// searched before the global list, because the session copy may have changed.
		/// </summary>
		protected Packing FindNewById (string packingId)
		{
			if (product != null) {
				if (packingId.StartsWith ("new_")) {
					Packing found;
					// сначала надо искать в новых товарах сессии, так как вновь созданный товар, мог измениться во время сессии.
					// потом искать в глобальном списке новых товаров, если не нашли по ID продукта.
					Product newProduct = null;
					if (ActionSession.ActiveSession != null) {
						newProduct = ActionSession.ActiveSession.NewProducts.FindById (product.Id);
						if (newProduct != null) {
							found = newProduct.Packings.FindById (packingId, true, false);
							if (found != null)
								return found;
						}
					}
					newProduct = ProductsManager.NewProducts.FindById (product.Id);
					if (newProduct != null && newProduct != null) {
						found = newProduct.Packings.FindById (packingId, true, false);
						if (found != null)
							return found;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Ищет значение, соответствующие указанным параметрам. Если заданный
		/// параметр onlyLocal имеет значение true, то <see cref="FindById(System.String,System.Boolean,System.Boolean)"> 
		/// FindById(string id, bool onlyLocal, bool inNewProductsToo)</see> ищет объект локально. 
		/// </summary>
		/// <param name="id">Идентификатор упаковки.</param>
		/// <param name="onlyLocal">Признак поиска значения только локально. Если задано
		/// значение true, значение ищется только локально.</param>
		/// <param name="inNewProductsToo">Признак поиска значения в списке созданных
		/// пользователем. Если задано значение true, значение ищется в списке
		/// созданных пользователем.</param>
		/// <returns>Полученное значение либо, если не найдено n, null.</returns>
		public virtual Packing FindById (string id, bool onlyLocal, bool inNewProductsToo = true)
		{
			if (inNewProductsToo) {
				Packing newPacking = FindNewById (id);
				if (newPacking != null) {
					return newPacking;
				}
			}

			if (Count == 0)
				return null;

			// локальный поиск
			foreach (Packing p in this) {
				if (p.Id == id)
					return p;
			}

			// поиск в общем классификаторе
			if (!onlyLocal && this.Product != null) {
				Packing result = ProductsManager.FindPackingById (this.Product.Id, id, null);
				if (result != null && !this.Product.Packings.Contains (id)) {
					this.Product.Packings.Add (result);
				}
				return result;
			}
			return null;
		}

		/// <summary>
		/// Возвращает список значений, соответствующих указанным условиям поиска.
		/// </summary>
		/// <param name="marking">Артикул товара.</param>
		public PackingCollection FindByMarking (string marking)
		{
			if (Count == 0)
				return new PackingCollection ();

			PackingCollection result = new PackingCollection ();
			foreach (Packing p in this) {
				if (p.Marking == marking)
					result.Add (p);
			}
			return result;
		}

		// Typed, so that callers walking the packings with foreach var get Packing items.
		public virtual new System.Collections.Generic.IEnumerator<Packing> GetEnumerator ()
		{
			foreach (Packing packing in InnerList)
				yield return packing;
		}
	}
}
