using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Reflection;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Коллекция товаров (экземпляр класса <see cref="Product">Product</see>)
	/// </summary>
	[Intellisense(true)]
	[EntityType(EntityTypeCode.ExtendedObject)]
	public class ProductCollection : CollectionBase, ISerializable
	{
		/// <summary>
		/// Создает экземпляр объекта
		/// </summary>
		public ProductCollection()
		{
		}

		/// <summary>
		/// Создает экземпляр объекта
		/// </summary>
		/// <param name="collection">Источник для инициализации</param>
		public ProductCollection(ICollection collection)
		{
			if (collection == null)
				throw new ArgumentNullException("collection");
			// Every element is validated before any is added, so a bad element leaves the
			// collection empty.
			foreach (object _o in collection)
				OnValidate(_o);
			this.InnerList.AddRange(collection);
		}

		ProductCollection(SerializationInfo info, StreamingContext context)
		{
			// The count is read but the item array alone decides the contents.
			Array _items = info.GetValue("_items", typeof(object)) as Array;
			int _count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));
			// The inner list of CollectionBase is private, so it is set by reflection; this
			// depends on the field name "list".
			typeof(System.Collections.CollectionBase)
				.GetField("list",BindingFlags.Instance | BindingFlags.NonPublic)
				.SetValue(this, new ArrayList(_items));
		}

		void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_items", InnerList.ToArray());
			info.AddValue("_count", InnerList.Count);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		bool validateInsertion = true;
		/// <summary>
		/// Включает или выключает проверку вставляемых объектов на принадлежность типу <see cref="Product">Product</see>
		/// </summary>
		[Intellisense(false)]
		[Alnotor.DataCollection.Xml.XmlSerializable(XmlSerializationType.NotSerializable)]
		public bool ValidateInsertion
		{
			get { return validateInsertion; }
			set { validateInsertion = value; }
		}

		/// <summary>
		/// Обрабатывает событие выбрасываемое при проверке объекта перед вставкой
		/// </summary>
		/// <param name="element">Проверяемый объект</param>
		protected override void OnValidate(object element)
		{
			if (validateInsertion)
			{
				// Subclasses of Product are accepted; with validation off any object, including
				// null, may be inserted.
				if (element == null || !typeof(Product).IsAssignableFrom(element.GetType()))
				{
					throw new ArgumentException(GetType().ToString() + " cannot contain '" + (element == null ? "<null>" : element.ToString()) + "'. It can only contain objects of " + typeof(Product).FullName + " type");
				}
			}
			base.OnValidate(element);
		}

		/// <summary>
		/// Обрабатывает событие выбрасываемое перед установкой значения в коллекцию
		/// </summary>
		/// <param name="index">Индекс</param>
		/// <param name="oldValue">Старое значение</param>
		/// <param name="newValue">Новое значение</param>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			// Replacing an element by index always throws; items must be removed and added
			// instead.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Добавляет <see cref="Product">Product</see> для управления
		/// </summary>
		/// <param name="product">Product</param>
		/// <returns>Индекс, под которым был вставлен элемент</returns>
		public int Add(Product product)
		{
			return List.Add(product);
		}

		/// <summary>
		/// Возвращает индекс в коллекции
		/// </summary>
		/// <param name="product">Продукт</param>
		/// <returns>Индекс, под которым был найден объект</returns>
		public int IndexOf(Product product)
		{
			return List.IndexOf(product);
		}

		/// <summary>
		/// Проверяет наличие объекта в коллекции
		/// </summary>
		/// <param name="product">Продукт</param>
		/// <returns>Возвращает true - если объект присутствует в коллекции, иначе false</returns>
		public bool Contains(Product product)
		{
			return List.Contains(product);
		}

		/// <summary>
		/// Удаляет объект из коллекции
		/// </summary>
		/// <param name="product">Продукт</param>
		public void Remove(Product product)
		{
			List.Remove(product);
		}

		/// <summary>
		/// Возвращает <see cref="Product">Product</see> по указанному индексу
		/// </summary>
		public virtual Product this[int index]
		{
			// Returns null rather than throwing when validation was off and a non-Product was
			// stored.
			get { return List[index] as Product; }
		}

		/// <summary>
		/// Находит элемент коллекции по Id
		/// </summary>
		/// <param name="id">Идентификатор</param>
		/// <returns>Если он найден возвращает соответсвующий Product, если нет то возвращает null</returns>
		public Product FindById(string id)
		{
			if (this.Count == 0)
				return null;
			// Linear scan returning the first match; duplicate Ids are not detected.
			foreach (Product _p in this)
				if (_p.Id == id)
					return _p;
			return null;
		}

		/// <summary>
		/// Получить объекты по наименованию
		/// </summary>
		/// <param name="name">Имя товара</param>
		/// <returns>Коллекция товаров, с указанным именем</returns>
		public ProductCollection FindByName(string name)
		{
			if (this.Count == 0)
				return new ProductCollection();
			ProductCollection _pc = new ProductCollection();
			foreach (Product _p in this)
				if (_p.Name == name)
					_pc.Add(_p);
			return _pc;
		}

		/// <param name="unitId">Идентификатор единицы измерения</param>
		/// <returns>Коллекция товаров <see cref="ProductCollection">ProductCollection</see></returns>
		public ProductCollection FindByUnitId(string unitId)
		{
			if (this.Count == 0)
				return new ProductCollection();
			ProductCollection _pc = new ProductCollection();
			foreach (Product _p in this)
				if (_p.UnitId == unitId)
					_pc.Add(_p);
			return _pc;
		}

		/// <summary>
		/// Возвращает записи, в которых коэффициент преобразования единиц измерения равен указанному.
		/// </summary>
		/// <param name="unitConvertionRate">Коэффициент преобразования единиц измерения из весовой в объемную</param>
		/// <returns>Возвращает коллекцию <see cref="ProductCollection">Products</see> или пустую коллекцию, если ничего не найдено</returns>
		[Intellisense(false)]
		public ProductCollection FindByUnitConvertionRate(double unitConvertionRate)
		{
			if (this.Count == 0)
				return new ProductCollection();
			ProductCollection _pc = new ProductCollection();
			foreach (Product _p in this)
				if (_p.UnitConvertionRate == unitConvertionRate)
					_pc.Add(_p);
			return _pc;
		}

		/// <summary>
		/// Ищет штрихкод товара по <see cref="Alnotor.Barcoding.BarcodeData">barcodeData</see>
		/// </summary>
		/// <param name="barcodeData">BarcodeData</param>
		public ProductCollection FindByBarcode(BarcodeData barcodeData)
		{
			return BarcodeDataExtensions.FindProductsByProductBarcode(this, barcodeData);
		}


		/// <summary>
		/// Ищет штрихкод товара по <see cref="Alnotor.Barcoding.BarcodeData">barcode</see>
		/// </summary>
		/// <param name="barcode">строка с штрихкодом</param>
		public ProductCollection FindByBarcode(string barcode)
		{
			BarcodeData barcodeData = new BarcodeData(barcode);
			return BarcodeDataExtensions.FindProductsByProductBarcode(this, barcodeData);
		}


		/// <summary>
		/// Выполняет поиск в текущей коллекции продуктов по соответствующему признаку.
		/// </summary>
		/// <param name="basePackingId">Идентификатор базовой упаковки</param>
		/// <returns>Возвращает коллекцию <see cref="ProductCollection">Products</see>, выбранную по заданному критерию, или пустую коллекцию, если количество выбранных элементов равно нулю</returns>
		public ProductCollection FindByBasePackingId(string basePackingId)
		{
			if (this.Count == 0)
				return new ProductCollection();
			ProductCollection _pc = new ProductCollection();
			foreach (Product _p in this)
				if (_p.BasePackingId == basePackingId)
					_pc.Add(_p);
			return _pc;
		}

		/// <summary>
		/// Ищет артикул товара
		/// </summary>
		/// <param name="marking">Артикул товара</param>
		/// <returns>Коллекция товаров, имеющий данное артикул</returns>
		public ProductCollection FindByMarking(string marking)
		{
			if (this.Count == 0)
				return new ProductCollection();
			ProductCollection _pc = new ProductCollection();
			foreach (Product _p in this)
				if (_p.Marking == marking)
					_pc.Add(_p);
			return _pc;
		}

		/// <summary>
		/// Ищет SKU товара
		/// </summary>
		/// <param name="sku">SKU товара</param>
		/// <returns>Коллекция товаров, имеющий данный SKU</returns>
		public ProductCollection FindBySKU(string sku)
		{
			if (this.Count == 0)
				return new ProductCollection();
			ProductCollection _pc = new ProductCollection();
			foreach (Product _p in this)
				if (_p.SKU == sku)
					_pc.Add(_p);
			return _pc;
		}


		/// <summary>
		/// Ищет политику управения количеством в коллекции товаров
		/// </summary>
		/// <param name="quantityPolicy">Политика управения количеством</param>
		/// <returns>Коллекция товаров, с указанной политикой управления количеством</returns>
		[Intellisense(false)]
		public ProductCollection FindByQuantityPolicy(QuantityPolicy quantityPolicy)
		{
			if (this.Count == 0)
				return new ProductCollection();
			ProductCollection _pc = new ProductCollection();
			foreach (Product _p in this)
				if ((object)_p.QuantityPolicy == (object)quantityPolicy)
					_pc.Add(_p);
			return _pc;
		}

		[Intellisense(false)]
		public ProductCollection FindByVersionNumber(int versionNumber)
		{
			if (this.Count == 0)
				return new ProductCollection();
			ProductCollection _pc = new ProductCollection();
			foreach (Product _p in this)
				if (_p.VersionNumber == versionNumber)
					_pc.Add(_p);
			return _pc;
		}

		/// <summary>
		/// Выбирает все упакованные товары у которых штрихкод упаковки совпадает с данным
		/// </summary>
		/// <param name="barcodeData">BarcodeData штрихкода упаковки</param>
		public PackedProductCollection FindByPackingBarcode(BarcodeData barcodeData)
		{
			return BarcodeDataExtensions.FindProductsByPackingBarcode(this, barcodeData);
		}


		/// <summary>
		/// Выбирает все упакованные товары у которых штрихкод упаковки совпадает с данным
		/// </summary>
		/// <param name="barcode">Штрихкод упаковки</param>
		public PackedProductCollection FindByPackingBarcode(string barcode)
		{
			return BarcodeDataExtensions.FindProductsByPackingBarcode(this, new BarcodeData(barcode));
		}
	}
}
