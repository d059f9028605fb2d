/*
 * Keeps a list of products in step with a Hashtable from product Id to product, and answers
 * lookups and searches over the products and their packings. OnInsert checks each new product and
 * records its Id. OnRemoveComplete, OnClearComplete and RecalcIdHash keep the map current, and
 * FindById, Replace, Join and FindIndexById read it. Join takes the writer lock and turns off
 * insert checks for its own Add. The Find methods scan every item and return a new
 * ProductCollection or PackedProductCollection. Binary serialization writes the items and count,
 * and deserialization puts the items back and then rebuilds the Id map.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.Globalization;

using Alnotor.DataCollection;
using Alnotor.Collections;
using Alnotor.DataCollection.Xml;
using Alnotor.Security;
using Alnotor.Exceptions;
using Alnotor.Barcoding;
using System.Windows.Forms;
using System.Linq;

namespace Alnotor.Warehouse
{
	#region BookEntityType
	
	[ProgId("Alnotor.Warehouse.ProductCollection")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[EntityType(EntityTypeCode.PackingRuleCollection)]
	public class ProductCollection : ThreadSafeCollection<Product>, ISerializable
	{
        /// <summary>
        /// Returns a new collection of the products for which CheckContainsWordProduct is true, in
        /// list order. An empty source gives an empty result without scanning.
        /// </summary>
        public ProductCollection FindProductsAnyPropContainsWord(string word)
        {
            if (Count == 0)
                return new ProductCollection();

            var products = new ProductCollection();
            foreach (var stock in this)
            {
                if (CheckContainsWordProduct(stock, word))
                    products.Add(stock);
            }
            return products;
        }

        /// <summary>
        /// Tries the product's Id, Name, Barcode, BasePackingId and Marking first, then its extra
        /// fields, then its packings. The first hit returns true, so later and costlier tests are
        /// skipped.
        /// </summary>
        private bool CheckContainsWordProduct(Product element, string word)
        {
            if (element.Id.ContainsCurrentCultureIgnoreCase(word))
                return true;
            if (element.Name.ContainsCurrentCultureIgnoreCase(word))
                return true;
            if (element.Barcode.ContainsCurrentCultureIgnoreCase(word))
                return true;
            if (element.BasePackingId.ContainsCurrentCultureIgnoreCase(word))
                return true;
            if (element.Marking.ContainsCurrentCultureIgnoreCase(word))
                return true;
            if (element.FieldsContainsWord(word))
                return true;
            if (PackingsContContainsWord(element, word))
                return true;
            return false;
        }

        /// <summary>
        /// A product whose Packings is null counts as no match. Otherwise each packing's Id, Name,
        /// Barcode, Marking and fields are tested, and the first hit ends the scan.
        /// </summary>
        private bool PackingsContContainsWord(Product product, string word)
        {
            if (product.Packings == null)
                return false;

            foreach (var packing in product.Packings)
            {
                if (packing.Id.ContainsCurrentCultureIgnoreCase(word))
                    return true;
                if (packing.Name.ContainsCurrentCultureIgnoreCase(word))
                    return true;
                if (packing.Barcode.ContainsCurrentCultureIgnoreCase(word))
                    return true;
                if (packing.Marking.ContainsCurrentCultureIgnoreCase(word))
                    return true;
                if (packing.FieldsContainsWord(word))
                    return true;
            }
            return false;
        }

        #region Fields

        /// <summary>
        /// Maps each product Id to its product and is read by FindById. Keys are plain strings in a
        /// Hashtable, so lookup is exact and case-sensitive: "A1" and "a1" are different products.
        /// </summary>
        private Hashtable idToProduct = new Hashtable();

		/// <summary>
		/// When false, OnInsert skips the empty-Id and duplicate-Id checks and only records the Id.
		/// Join sets it to false for its own insert and back to true afterwards.
		/// </summary>
		private bool validateInsertion = true;

		#endregion

		#region Constructors

		/// <summary>
		/// Создает новую коллекцию продуктов Product
		/// </summary>
		public ProductCollection()
			: base()
		{
		}

		/// <summary>
		/// Специальный конструктор для сериализации
		/// </summary>
		private ProductCollection(SerializationInfo info, StreamingContext context)
			: base()
		{
			// Restore data field with correct type
			Array dataSourceArray = info.GetValue("_items", typeof(object)) as Array;
			int dataSourceArrayCount = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

			// Fill collection
			System.Reflection.FieldInfo dataSourceFieldInfo = typeof(System.Collections.CollectionBase).GetField("list",
				System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			// The items are written straight into CollectionBase's private "list" field by
			// reflection, so no insert hooks run and the Id map stays empty until the next line
			// rebuilds it.
			dataSourceFieldInfo.SetValue(this, new ArrayList(dataSourceArray));
			RecalcIdHash();
		}

		/// <summary>
		/// Stores the items as an array under "_items" and the count under "_count". The private
		/// constructor reads the same two names back, so the names must match on both sides.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_items", this.ToArray());
			info.AddValue("_count", this.Count);
		}

		#endregion

		#region Public methods
		
		/// <summary>
		/// Выполняет валидацию на вставку
		/// </summary>
		[XmlSerializable(XmlSerializationType.Never)]
		public bool ValidateInsertion
		{
			get { return validateInsertion; }
			set { validateInsertion = value; }
		}
		
		#endregion

		#region Overriden methods

		/// <summary>
		/// Валидация объекта перед вставкой
		/// </summary>
		/// <param name="index"></param>
		/// <param name="obj"></param>
		protected override void OnInsert(int index, Product obj)
		{
			// The checks run only while ValidateInsertion is true and ProductsBook.Updating is
			// false. In every other case base.OnInsert is not called either, and the product is
			// only recorded in the Id map.
			if (validateInsertion && !ProductsBook.Updating)
			{
				base.OnInsert(index, obj);
				
				if (string.IsNullOrEmpty(obj.Id))
				{
					throw new ArgumentException("Product Id cannot be null or empty.");
				}
			
				// This runs before the map is written, so a second product with Id "A" is rejected
				// while the first stays indexed. With the checks off, the later product takes the
				// map entry instead.
				if (idToProduct.ContainsKey(obj.Id))
				{
					throw new ArgumentException("ProductCollection already contains element with Id = '" + obj.Id + "'.");
				}
			}

			// The Hashtable indexer adds or overwrites, so a repeated Id never throws here.
			idToProduct[obj.Id] = obj;
		}
		
		/// <summary>
		/// Обработка события обновления/удаления элемента
		/// </summary>
		/// <param name="index"></param>
		/// <param name="value"></param>
		protected override void OnRemoveComplete(int index, Product value)
		{
			// Drops the map entry keyed by the removed product's Id, so FindById no longer returns
			// it.
			idToProduct.Remove(value.Id);
		}
		
		/// <summary>
		/// Обработка события, после которого происходит очистка
		/// </summary>
		protected override void OnClearComplete()
		{
			idToProduct.Clear();
		}

		#endregion

		/// <summary>
		/// Заменить продукт (удалить по Id и добавить новый продукт)
		/// </summary>
		/// <param name="p">Новый продукт</param>
		public void Replace(Product p)
		{
			// Finds the current holder of p.Id through the map and removes it, which also clears
			// its map entry. p is then appended at the end rather than put in the old position.
			// The Add still goes through OnInsert's checks, so an empty Id can throw.
			Product p1 = this.FindById(p.Id);
			if (p1 != null)
				this.Remove(p1);
			this.Add(p);
		}

        /// <summary>
        /// Присоединить продукт к коллекции. Если существующий продукт продукт имеет упаковки с таким же id, как и у присоединяемого,
        /// то упаковки "склеиваются". В противном случае присоединяемый продукт добавляется в конец коллекции.
        /// </summary>
        /// <param name="p">Продукт, присоединяемый к коллекции</param>
        public void Join(Product p)
        {
            // Records whether the writer lock was really taken, so finally releases only a lock
            // this call holds. If acquiring fails, validation is still set back to true.
            bool locked = false;
            try
            {
                this.Locker.AcquireWriterLock(Lock.Timeout);
                // Turns off OnInsert's checks for the Add below. Finally sets it back to true
                // whatever its value was before the call.
                validateInsertion = false;
                locked = true;

                Product p1 = this.FindById(p.Id);
                if (p1 != null)
                {
                    // Merges into the existing product: its packings whose Id is absent from p are
                    // kept, then all of p's packings are appended. Example: existing A, B and
                    // incoming B', C give A, B', C, with B' taking B's place.
                    PackingCollection newPackings = new PackingCollection();
                    foreach (Packing pack in p1.Packings)
                    {
                        if (p.Packings.FindById(pack.Id) == null)
                        {
                            newPackings.Add(pack);
                        }
                    }

                    foreach (Packing pack in p.Packings)
                    {
                        newPackings.Add(pack);
                    }

                    // The existing product instance stays in the collection and only its packings
                    // change; p itself is not stored.
                    p1.SetPackings(newPackings);
                }
                else
                {
                    // For a new Id, p is appended while the checks are off, so OnInsert only
                    // records it in the Id map.
                    this.Add(p);
                }
            }
            finally
            {
                validateInsertion = true;
                if (locked)
                    this.Locker.ReleaseWriterLock();
            }
            
        }

		/// <summary>
		/// Находит индекс продукта по его Id
		/// </summary>
		/// <param name="id">Id продукта</param>
		/// <returns></returns>
		public virtual int FindIndexById(string id)
		{
			// Resolves the product through the Id map, then IndexOf searches the list for that
			// instance. Returns -1 when no product has the Id.
			Product element = this.FindById(id);
			
			if (element != null)
			{
				return IndexOf(element);
			}
			
			return -1;
		}

		/// <summary>
		/// Gets a specific Naked mapobject in this collection with the specified Id.
		/// </summary>
		/// <param name="id">The Id of the object that will be retrieved from the collection.</param>
		/// <returns>Returns the object having the specified id if any is found in this collection, nothing otherwise.</returns>
		public virtual Product FindById(string id)
		{
			// An empty collection or a null or empty id gives null without touching the map. A
			// missing key also gives null, because the Hashtable indexer returns null and the cast
			// keeps it.
			if (this.Count == 0)
			{
				return null;
			}

			if (id == null || id == string.Empty)
			{
				return null;
			}

			return idToProduct[id] as Product;
		}


		/// <summary>
		/// Пересчитать хэш-карту Id - Product
		/// </summary>
		public void RecalcIdHash()
		{
			// Rebuilds the map from the list in order, so with repeated Ids the last product wins.
			// This is needed whenever the list is filled without insert hooks, as the
			// serialization constructor does.
			idToProduct.Clear();
			foreach (Product p in this)
			{
				idToProduct[p.Id] = p;
			}
		}

		/// <summary>
		/// Ищет продукты по запросу
		/// </summary>
		/// <param name="query">запрос - ищется часть строки</param>
		/// <returns></returns>
		public virtual PackedProductCollection FindByQuery(string query)
		{
			PackedProductCollection packedProductCollection = new PackedProductCollection();
			
			foreach (Product product in this)
			{
				if (IsContainsQuery(product, query))
					packedProductCollection.Add(GetPackedProduct(product, false));
			}
			
			// A second pass runs only when the first finds nothing and Translit.ContainsRU is
			// false for the query. The query is converted with Translit.ToRU and the whole scan
			// repeats with that text.
			if (packedProductCollection.Count == 0 && !Translit.ContainsRU(query))
			{
				string strQueryRussian = Translit.ToRU(query);
				
				foreach (Product product in this)
				{
					if (IsContainsQuery(product, strQueryRussian))
						packedProductCollection.Add(GetPackedProduct(product, false));
				}
			}
			
			return packedProductCollection;
		}
		
        /// <summary>
        /// Возвращает флаг - входит ли поисковый запрос в поля продукта
        /// </summary>
        /// <param name="product">Продукт</param>
        /// <param name="strQuery">Поисковый запрос - регистроНЕзависимый</param>
        /// <returns></returns>
        private static bool IsContainsQuery(Product product, string strQuery)
		{
			// Lower-casing both sides with the invariant culture makes the substring test
			// case-insensitive. Name, Marking and each packing's Marking are tried in turn, and
			// null values are skipped. An empty query matches any product with a non-null Name.
			strQuery = strQuery.ToLowerInvariant();
			if (product.Name != null && product.Name.ToLowerInvariant().Contains(strQuery))
			{
				return true;
			}
			
			if (product.Marking != null && product.Marking.ToLowerInvariant().Contains(strQuery))
			{
				return true;
			}

            PackingCollection packings = product.Packings;
			if (packings != null)
			{
				foreach (Packing packing in product.Packings)
				{
					if (packing.Marking != null && packing.Marking.ToLowerInvariant().Contains(strQuery))
					{
						return true;
					}
				}
			}
			return false;
		}
		
		protected static PackedProduct GetPackedProduct(Product product, bool onlyBasePackings)
		{
			// With onlyBasePackings set, or when the product has exactly one packing, the result
			// is tied to BasePacking. Otherwise its packing is left null: a product with 3
			// packings and onlyBasePackings false gets a null packing. Reads Packings.Count, so
			// Packings must not be null.
			if (onlyBasePackings || product.Packings.Count == 1)
                return new PackedProduct(product, product.BasePacking);
            else
                return new PackedProduct(product, null);
		}
		
		/// <summary>
		/// Ищет продукты по имени
		/// </summary>
		/// <param name="name">Имя продукта</param>
		/// <returns></returns>
		public virtual ProductCollection FindByName(string name)
		{
			ProductCollection productCollection = new ProductCollection();
			
			if (this.Count == 0)
			{
				return productCollection;
			}
			
			foreach (Product product in this)
			{
				// String == is an exact ordinal comparison, and a null name matches products whose
				// Name is null.
				if (product.Name == name)
				{
					productCollection.Add(product);
				}
			}
			return productCollection;
		}

		[Obsolete]
        public ProductCollection FindByUnitId(string unitId)
        {
            ProductCollection productCollection = new ProductCollection();

            if (Count == 0)
            {
                return productCollection;
            }

            foreach (Product product in this)
            {
                if (product.UnitId == unitId)
                {
                    productCollection.Add(product);
                }
            }
            return productCollection;
        }

		[Obsolete]
		public ProductCollection FindByUnitConvertionRate(double unitConvertionRate)
        {
            ProductCollection productCollection = new ProductCollection();

            if (Count == 0)
            {
                return productCollection;
            }

            foreach (Product product in this)
            {
                if (product.UnitConvertionRate == unitConvertionRate)
                {
                    productCollection.Add(product);
                }
            }
            return productCollection;
        }
        
		/// <summary>
		/// Ищет продукты по ШК
		/// </summary>
		/// <param name="barcode">Код - полное совпадение</param>
		/// <returns></returns>
		public virtual ProductCollection FindByBarcode(string barcode)
		{
			ProductCollection productCollection = new ProductCollection();
			
			if (this.Count == 0)
			{
				return productCollection;
			}
			
			foreach (Product product in this)
			{
				// Store barcodes can contain several barcodes divided by '|' character.
				// Try to find barcode in store product's barcodes set.
				if (!string.IsNullOrEmpty(product.Barcode))
				{
					// A Barcode of "111|222" splits into "111" and "222", so a search for "222"
					// matches on the second part. The comparison ignores case, and break stops at
					// the first match so each product is added at most once.
					string[] productBarcodes = product.Barcode.Split('|');
                    foreach (string bkode in productBarcodes)
                    {
                        if (string.Compare(bkode, barcode, true) == 0)
                        {
                            productCollection.Add(product);
                            break;
                        }
                    }
				}
			}
			return productCollection;
		}
        
        private static bool TryFindBarcodeInStrings(string[] barcodes, string findingBarcode)
        {
            // Returns true when any element equals findingBarcode ignoring case; an empty array
            // gives false.
            for (int i = 0; i < barcodes.Length; i++)
            {
                const bool ignoreCase = true;
                if (string.Compare(barcodes[i], findingBarcode, ignoreCase) == 0)
                    return true;
            }
            return false;
        }

		/// <summary>
		/// Ищет продукт по ШК 
		/// </summary>
		/// <param name="barcode">ШК - полное совпадение</param>
		/// <param name="quick">быстрый поиск - не используется</param>
		/// <returns>коллекция упакованных продуктов</returns>
		public virtual PackedProductCollection FindByProductBarcode(string barcode, bool quick)
		{
			var packedCollection = new PackedProductCollection();
			
			if (this.Count == 0)
			{
				return packedCollection;
			}
			
			foreach (Product product in this)
			{
				// Store barcodes can contain several barcodes divided by '|' character.
				// Try to find barcode in store product's barcodes set.
				if (!string.IsNullOrEmpty(product.Barcode))
				{
					// Uses the same split-and-compare as FindByBarcode, but each matching product
					// is wrapped by GetPackedProduct with onlyBasePackings false.
					string[] productBarcodes = product.Barcode.Split('|');
                    foreach (string bkode in productBarcodes)
                    {
                        if (string.Compare(bkode, barcode, true) == 0)
                        {
                            packedCollection.Add(GetPackedProduct(product, false));
                            break;
                        }
                    }
				}
            }
			
			return packedCollection;
		}
		/// <summary>
		/// Ищет продукт по ШК 
		/// </summary>
		/// <param name="barcodeData">Предварительно распарсеные шк</param>
		/// <param name="quick">быстрый поиск - не используется</param>
		/// <returns>коллекция упакованных продуктов</returns>
		public virtual PackedProductCollection FindByProductBarcode(BarcodeData barcodeData, bool quick)
		{
			PackedProductCollection packedCollection = new PackedProductCollection();

			if (this.Count == 0)
			{
				return packedCollection;
			}

			// Matching is handed to BarcodeDataExtensions. A null or empty result gives an empty
			// collection, and each found product is wrapped the same way as in the string
			// overload.
			ProductCollection productCollection = BarcodeDataExtensions.FindProductsByProductBarcode(this, barcodeData);
            if (productCollection != null && productCollection.Count > 0)
            {
                foreach (Product product in productCollection)
                {
                    packedCollection.Add(GetPackedProduct(product, false));
                }
            }

			return packedCollection;
		}
		
		/// <summary>
		/// Ищет продукты по Id базовой упаковки
		/// </summary>
		/// <param name="basePackingId">Id базовой упаковки</param>
		/// <returns></returns>
		public ProductCollection FindByBasePackingId(string basePackingId)
		{
			ProductCollection productCollection = new ProductCollection();
			
			if (this.Count == 0)
			{
				return productCollection;
			}
			
			foreach (Product product in this)
			{
				// BasePackingId is compared with ==, so the match is exact and case-sensitive.
				if (product.BasePackingId == basePackingId)
				{
					productCollection.Add(product);
				}
			}
			return productCollection;
		}
		
        /// <summary>
        /// Ищет продукты по артикулу
        /// </summary>
        /// <param name="marking"></param>
        /// <returns></returns>
        public virtual ProductCollection FindByMarking(string marking)
        {
            ProductCollection productCollection = new ProductCollection();

            if (this.Count == 0)
            {
                return productCollection;
            }

            foreach (Product product in this)
            {
                if (product.Marking == marking)
                {
					productCollection.Add(product);
                }
            }
            return productCollection;
        }

		/// <summary>
		/// Ищет продукты по политике учета
		/// </summary>
		/// <param name="quantityPolicy">Политика учета - см. QuantityPolicy</param>
		/// <returns></returns>
		public ProductCollection FindByQuantityPolicy(QuantityPolicy quantityPolicy)
		{
			ProductCollection productCollection = new ProductCollection();
			
			if (this.Count == 0)
			{
				return productCollection;
			}
			
			foreach (Product product in this)
			{
				if (product.QuantityPolicy == quantityPolicy)
				{
					productCollection.Add(product);
				}
			}
			return productCollection;
		}

		/// <summary>
		/// Ищет продукты по номеру версии
		/// </summary>
		/// <param name="versionNumber"></param>
		/// <returns></returns>
		public ProductCollection FindByVersionNumber(int versionNumber)
		{
			ProductCollection productCollection = new ProductCollection();
			
			if (this.Count == 0)
			{
				return productCollection;
			}
			
			foreach (Product product in this)
			{
				if (product.VersionNumber == versionNumber)
				{
					productCollection.Add(product);
				}
			}
			return productCollection;
		}
        
        
		
		/// <summary>
		/// Ищет продукт по ШК упаковки
		/// </summary>
		/// <param name="barcode">ШК упаковки - полное совпадение</param>
		/// <returns>коллекция упакованных продуктов</returns>
		public virtual PackedProductCollection FindByPackingBarcode(string barcode)
		{
			// Passes quick as false to the string overload that does the work.
			return FindByPackingBarcode(barcode, false);
		}
		
		/// <summary>
		///  Ищет продукт по ШК упаковки
		/// </summary>
		/// <param name="barcodeData">Предварительно распарсеные шк</param>
		/// <returns>коллекция упакованных продуктов</returns>
		public virtual PackedProductCollection FindByPackingBarcode(BarcodeData barcodeData)
		{
			return FindByPackingBarcode(barcodeData, false);
		}
		
		/// <summary>
		/// Ищет продукт по ШК упаковки
		/// </summary>
		/// <param name="barcode">ШК упаковки - полное совпадение</param>
		/// <param name="quick">быстрый поиск - не используется</param>
		/// <returns>коллекция упакованных продуктов</returns>
		public virtual PackedProductCollection FindByPackingBarcode(string barcode, bool quick)
		{
			var packedCollection = new PackedProductCollection();
			
			// Tests every packing of every product and skips products whose Packings is null. An
			// exception inside one packing is logged by the catch below, and the scan goes on to
			// the next packing.
			foreach (Product product in this)
			{
				if (product.Packings == null)
					continue;
				foreach (Packing packing in product.Packings)
				{
					try
					{
						if (packing.Barcodes.Count > 0)
						{
							// Declared per packing, so a parse result from an earlier packing
							// never carries over.
							ParsingResult result = null;
							foreach (string packingBarcodePattern in packing.Barcodes)
							{
								// Cheap pre-filter before template parsing. Text before the first
								// '{' must start the barcode, and text after the last '}' must end
								// it. Example: pattern "02{X}99" skips barcode "0312399", which
								// does not start with "02". A pattern with no braces, or one that
								// starts with '{', skips the matching check.
								int startPrefix = packingBarcodePattern.IndexOf('{');
								if (startPrefix > 0 && !barcode.StartsWith(packingBarcodePattern.Substring(0, startPrefix)))
									continue;
								int endPrefix = packingBarcodePattern.LastIndexOf('}');
								if (endPrefix > 0 && endPrefix < packingBarcodePattern.Length - 1 && !barcode.EndsWith(packingBarcodePattern.Substring(endPrefix + 1)))
									continue;
								TemplateDescription templateDescription = TemplateParser.ProcessTemplate(packingBarcodePattern);
								// A null description means the pattern holds no template and is
								// compared to the barcode as plain text, ignoring case. Each plain
								// pattern that matches adds its own PackedProduct, and the loop
								// keeps going.
								if (templateDescription == null)
								{
									// простая упаковка
									if (String.Compare(barcode, packingBarcodePattern, true /*игнорим регистр*/) == 0)
									{
										var newPacked = new PackedProduct();
										newPacked.Product = product;
										newPacked.Packing = packing;
										packedCollection.Add(newPacked);
									}
								}
								else
								{
									// The first template that parses ends the pattern loop, and
									// its result becomes a single PackedProduct below.
									result = TemplateParser.Parse(barcode, templateDescription);
									if (result != null)
									{
										break;
									}
								}
							}
							if (result != null)
							{
								var newPacked = new PackedProduct();
								newPacked.Product = product;
								newPacked.Packing = packing;
								foreach (string templateTag in result.Values.Keys)
								{
									// SKU and SSCC both set SSCC. If both carry values, whichever
									// key is enumerated later wins.
									if (templateTag == "SKU" || templateTag == "SSCC")
									{
										string sscc = result.Values[templateTag];
										if (sscc != null && sscc != "")
											newPacked.SSCC = sscc;
									}
									else if (templateTag == "Date" || templateTag == "RegisteredDate")
									{
										string dateStr = result.Values[templateTag];
										if (dateStr != null && dateStr != "")
										{
											string pattern = result.PatternInfos[templateTag];
											// Parses the text with the format that PatternInfos
											// holds for the same tag, in the invariant culture. A
											// mismatch throws, so the outer catch logs it and this
											// packing adds nothing.
											newPacked.RegistrationDate = DateTime.ParseExact(dateStr, pattern, CultureInfo.InvariantCulture);
										}
									}
									else if (templateTag == "ExpDate" || templateTag == "ExpiredDate")
									{
										string dateStr = result.Values[templateTag];
										if (dateStr != null && dateStr != "")
										{
											string pattern = result.PatternInfos[templateTag];
											newPacked.ExpiredDate = DateTime.ParseExact(dateStr, pattern, CultureInfo.InvariantCulture);
										}
									}
									else if (templateTag == "Quantity")
									{
										string quantityStr = result.Values["Quantity"];
										if (quantityStr != null && quantityStr != "")
											newPacked.Quantity = AdvancedOps.ConvertToDecimal(quantityStr, result.PatternInfos["Quantity"]);
									}
									else
									{
										// Every other tag becomes a named field whose type is
										// inferred from its pattern info. A pattern containing '.'
										// is tried as a double. A pattern that parses as an
										// integer, such as "6", keeps the raw string. Anything
										// else is tried as a date format, falling back to the raw
										// string. Failed attempts are swallowed, so the field is
										// always added.
										FieldValue field = new FieldValue();
										field.FieldName = templateTag;
										string templateValue = result.Values[templateTag];
										string valueType = result.PatternInfos[templateTag];
                                        bool foundDouble = false;
                                        if (valueType.IndexOf('.') >= 0)
                                        {
                                            try
                                            {
                                                double valueDouble = AdvancedOps.ConvertToDouble(templateValue, valueType); 
                                                field.Value = valueDouble;
                                                foundDouble = true;
                                            }
                                            catch
                                            {
                                            }
                                        }
                                        if (!foundDouble)
                                        {
                                            try
                                            {
                                                // Only tests whether the pattern is numeric; the
                                                // converted number is discarded.
                                                Convert.ToInt32(valueType);
                                                field.Value = templateValue;
                                            }
                                            catch
                                            {
                                                try
                                                {

                                                    field.Value = DateTime.ParseExact(templateValue, valueType, CultureInfo.InvariantCulture);
                                                }
                                                catch
                                                {
                                                    field.Value = templateValue;
                                                }
                                            }
                                        }
										// A null value, from a tag with no captured text, is
										// stored as "" instead.
										if (field.Value == null)
                                            field.Value = "";
                                        newPacked.Fields.Add(field);
									}
								}
								packedCollection.Add(newPacked);
							}
						}
					}
					catch (Exception ex)
					{
						Log.Write("Product.FindByPackingBarcode", ex);
					}
				}
			}
			
			return packedCollection;			
		}
		
		/// <summary>
		/// Ищет продукт по ШК упаковки
		/// </summary>
		/// <param name="barcodeData">Предварительно распарсеные шк</param>
		/// <param name="quick">быстрый поиск - не используется</param>
		/// <returns>коллекция упакованных продуктов</returns>
		public virtual PackedProductCollection FindByPackingBarcode(BarcodeData barcodeData, bool quick)
		{
			return BarcodeDataExtensions.FindProductsByPackingBarcode(this, barcodeData);
		}

		/// <summary>
		/// Find by marking
		/// </summary>
		/// <param name="code">marking</param>
		/// <param name="quick">quick search (true)</param>
		/// <param name="onlyBase">только базовые упаковки</param>
		/// <returns>packed product collection</returns>
		public virtual PackedProductCollection FindByMarkingAndId(string code, bool quick, bool onlyBase)
        {
            PackedProductCollection packedCollection = new PackedProductCollection();

			foreach (Product product in this)
            {
                // && binds tighter than ||, so a product matches when its Marking equals code
                // ignoring case or its Id equals code exactly. A matching product is packed
                // through PackedProduct.PackProduct with onlyBase. Otherwise each packing whose
                // Marking matches is added on its own, so one product can appear more than once.
                if (product.Marking != null && string.Compare(product.Marking, code, true) == 0
                    || product.Id == code)
                {
					PackedProduct.PackProduct(product, packedCollection, false, onlyBase);
                }
                else
                {
                    foreach (Packing packing in product.Packings)
                    {
                        if (packing.Marking != null && string.Compare(packing.Marking, code, true) == 0)
                        {
                            PackedProduct packedProduct = new PackedProduct();
                            packedProduct.Product = product;
                            packedProduct.Packing = packing;
                            packedCollection.Add(packedProduct); 
                        }
                    }
                }
            }
			
			return packedCollection;
        }

		/// <summary>
		///  Find by marking
		/// </summary>
		/// <param name="code">marking</param>
		/// <param name="onlyBase">только базовые упаковки</param>
		/// <returns>packed product collection</returns>
		public virtual PackedProductCollection FindByMarkingAndId(string code, bool onlyBase)
        {
            // Passes quick as false to the three-argument overload.
            return FindByMarkingAndId(code, false, onlyBase);
        }

        /// <summary>
        /// Finds the first "{"+tag and the next '}' after the tag name. Example: "A{Date:yyMMdd}B"
        /// with tag "Date" gives start 1, end 13 and infoPart "yyMMdd", skipping one separator
        /// character after the tag. "A{Date}B" gives infoPart "". With no "{tag", or no closing
        /// brace, start and end are -1 and infoPart is "".
        /// </summary>
        public void GetPatternInterval(string baseStr, string tag, out int start, out int end, out string infoPart)
        {
            start = baseStr.IndexOf("{" + tag);
            if (start < 0)
            {
                end = -1;
                infoPart = "";
                return;
            }
            end = start + tag.Length + 1;
            while (end < baseStr.Length && baseStr[end] != '}')
                ++end;
            if (end == baseStr.Length)
            {
                end = -1;
                start = -1;
                infoPart = "";
                return;
            }
            int infoStart = start + tag.Length + 2;
            if (end > infoStart)
                infoPart = baseStr.Substring(infoStart, end - infoStart);
            else
                infoPart = "";
        }
		/// <summary>
		/// Returns 0 when no product has the id. Otherwise the product's checksum is reduced to a
		/// 64-bit value by GetHashCodeInt64.
		/// </summary>
		public virtual long GetProductHashById(string id)
		{
			var p = FindById(id);
			if (p == null)
				return 0;
			
			return p.GetCheckSum().GetHashCodeInt64();
		}
	}

	#endregion
}
