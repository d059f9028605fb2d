using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Alnotor.Barcoding;
using Alnotor.Collections;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse{
	/// <summary>
	/// Wraps a file-based prefix tree of product keys, the product file it points into, and an
	/// optional word lookup file. Trie reads that can restructure the tree are serialized through
	/// _lockObject; the caches are read and written outside that lock.
	/// </summary>
	public class TrieProductsWrapper : Compact.IProductsAccessor, IDisposable {

		string bookPath;
		string lookupPath;

		FileBasedLookup productsLookup;


		/// <summary>
		/// Кол-во позиций в базе товаров
		/// </summary>
		int count;

		/// <summary>
		/// На сколько результатов максимально рассчитано комбинирование(merge) индексов
		/// </summary>
		private const int MAX_COUNT_FOR_COMBINE_OFFSETS = 10;



		/// <summary>
		/// Cache sizes are passed straight to Cache; offsetToProduct and idToProduct both hold up
		/// to 1000 entries, the trie-result cache 100.
		/// </summary>
		Cache<int, Product> offsetToProduct = new Cache<int, Product>(1000,100);
		Cache<string, object> trieKeyToResultCache = new Cache<string, object>(100,20);
		/// <summary>
		/// Holds null for ids known to be absent, so ContainsKey alone does not mean the product
		/// exists.
		/// </summary>
		Cache<string, Product> idToProduct = new Cache<string, Product>(1000,100);


		/// <summary>
		/// Очистка всех кэшей
		/// </summary>
		public void ClearCache() {
			offsetToProduct.Clear();
			idToProduct.Clear();

			// Cleared last so no stale trie results survive the product caches being emptied.
			trieKeyToResultCache.Clear();
		}

		object _lockObject = new object();


		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="triePath"></param>
		/// <param name="bookPath"></param>
		/// <param name="lookupPath"></param>
		public TrieProductsWrapper(string triePath, string bookPath, string lookupPath=null) {
			// Opened before lookupPath is resolved because the product count below is read from
			// this trie.
			Trie = new FileBasedTrie2(triePath, false);
			this.bookPath = bookPath;

			//Для удобства
			if (string.IsNullOrEmpty(lookupPath)) {
				// With no lookup path given, it defaults to the trie's directory and base name
				// plus ".trie.1", e.g. "d:\db\goods.trie" gives "d:\db\goods.trie.1".
				lookupPath = Path.Combine(
						Path.GetDirectoryName(triePath),
						Path.GetFileNameWithoutExtension(triePath) + ".trie.1"
					);
			}
			this.lookupPath = lookupPath;

			// A missing count key leaves Count at zero instead of failing the constructor.
			object objectCount = Trie["\\prodCnt"];
			if (objectCount == null) {
				this.count = 0;
			} else {
				this.count = (int)objectCount;
			}
		}

		/// <summary>
		/// Префиксное дерево с товарами
		/// </summary>
		public FileBasedTrie2 Trie { get; private set; }

		/// <summary>
		/// Кол-во элементов в товарной базе
		/// </summary>
		public int Count {
			get { return count; }
		}

		// Members of the products accessor that 140's copy of this class has (115's exchangers hand this wrapper on as one).
		public string Version
		{
			get
			{
				object version = this["\\pbookversion"];
				if (version == null) throw new Exception(LR.Get("Couldn't load the item reference version."));

				return version.ToString();
			}
		}

		public string SubVersion
		{
			get
			{
				object version = this["\\updversion"];
				if (version == null) return string.Empty;

				return version.ToString();
			}
		}

		public IList SearchInLookup(string query, bool onlyInNames)
		{
			return new Compact.ProductsFromOffsetList(this, SearchOffsetsInLookup(query, false));
		}

		/// <summary>
		/// Доступен ли поиск по вхождениям в наименовании товара
		/// </summary>
		/// <returns></returns>
		public bool IsLookupSearchAvailable() {
			// An empty lookup file counts as unavailable, so name search is skipped rather than
			// opening a zero-length index.
			return File.Exists(this.lookupPath) && new FileInfo(this.lookupPath).Length > 0;
		}

		/// <summary>
		/// Смещения в файле базы товаров по ключу
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public object this[string key] {
			get {
				return SearchInTrie(key);
			}
		}

		private object SearchInTrie(string key){
			// Null results are cached as well, so repeated misses do not hit the trie again.
			if (this.trieKeyToResultCache.ContainsKey(key)) {
				return this.trieKeyToResultCache[key];
			}

			object result;
			lock (_lockObject) {
				result = this.Trie[key];
			}
			// AddSafe runs outside the lock; two threads missing the same key may both query the
			// trie and store the same result.
			this.trieKeyToResultCache.AddSafe(key, result);

			return result;
		}

		/// <summary>
		/// Passed to the barcode finders so that one failing key is logged and treated as not
		/// found, letting the remaining checks run.
		/// </summary>
		object SearchInTrieSafe(string value) {
			try {
				return SearchInTrie(value);
			} catch (Exception exception) {
				Log.Write(exception);
			}
			return null;
		}



		/// <summary>
		/// Получить хэш товара по его ID
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public long GetProductHashById(string id){
			string queryKey = @"\hash" + id;
			object hash = SearchInTrie(queryKey);
			if (hash == null) {
				// Zero stands for "no hash stored" and cannot be told apart from a stored zero
				// hash.
				return 0;
			}

			return (long)hash;
		}

		/// <summary>
		/// Смещение товара файле базы товаров по ID
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public int FindProductIndexById(string id){
			string queryKey = @"\id" + id;
			object fo;

			lock (_lockObject) {
				fo = Trie[queryKey];
			}
			if (fo == null) {
				return -1;
			}
			// Returns only found (0) or not found (-1); the stored offset itself is not returned.
			return 0;
		}

		/// <summary>
		/// Товар из файла базы товаров по смещению
		/// </summary>
		/// <param name="offset"></param>
		/// <returns></returns>
		public Product LoadProductByOffset(int offset) {
			try {
				if (!offsetToProduct.ContainsKey(offset)) {
					var product = WarehouseModel.Serializer.DeserializeFilePartially(bookPath, offset) as Product;

					if (product != null) {
						product.SourceTrie = this;
						product.Offset = offset;
						AddToOffsetCache(offset, product);
						// Also fills the id cache, so a later FindById for this product skips the
						// trie.
						idToProduct[product.Id] = product;
					}
					return product;
				} else {
					return offsetToProduct[offset];
				}
			} catch (DirectoryNotFoundException) {
				// Both missing-folder and missing-file cases surface as
				// DirectoryNotFoundException, carrying the path in the message.
				throw new DirectoryNotFoundException(LR.Get("Папка не найдена: ") + Path.GetDirectoryName(bookPath));
			} catch (FileNotFoundException) {
				throw new DirectoryNotFoundException(LR.Get("Файл не найден: ") + bookPath);
			} catch (Exception exception) {
				Log.Write(String.Format(LR.Get("Ошибка частичной десериализации по пути {0}, смещение {1}"),
					bookPath, offset), exception);
				throw;
			}
		}

		/// <summary>
		/// Товар с упаковкой по двойному смещению из триекс дерева (от индекса(ключа) упаковки)
		/// </summary>
		/// <param name="dof">Двойное смещение, где Second - индекс(ключ) упаковки в массиве упаковок товара</param>
		/// <returns></returns>
		public PackedProduct LoadByOffset(DualOffset dof) {
			// Second is normally an index into product.Packings; when it is out of range and
			// larger than First it is treated as a file offset of a separately stored packing.
			var product = LoadProductByOffset(dof.First);

			if(product.Packings.Count <= dof.Second) {
				//Попробуем загрузить порознь
				if(dof.Second > dof.First) {
					try {
						var packing = LoadByOffset(dof.Second) as Packing;
						if (packing != null) {
							var existedpacking = product.Packings.FindById(packing.Id);
							if (existedpacking != null) {
								return new PackedProduct(product, existedpacking);
							}
						}
						throw new Exception(string.Format(
							LR.Get("Для товара '{0}'({1}) в трае указана упаковка с оффсетом {2}, которая не была загружена/найдена корректно"), 
																					product.Name, product.Id, dof.Second));
					} catch (Exception) { 
						// A failed separate load is only logged; execution then falls to the
						// indexer below, which fails on the same out-of-range index.
						Log.Write(string.Format(LR.Get("Ошибка загрузки упаковки для товара '{0}'({1}) по оффсету в трае [{2}]"), 
																					product.Name, product.Id, dof.Second));
					}
				} else {
					throw new Exception(string.Format(
						LR.Get("Для товара '{0}'({1}) в трае указана упаковка с индексом {2}, которая у него отсутствует"), 
																					product.Name, product.Id, dof.Second));
				}
			}

			// Reached with a valid index, or after a failed separate load, where this indexer
			// throws.
			return new PackedProduct(product, product.Packings[dof.Second]);
		}

		/// <summary>
		/// Объект из трае-файла по оффсету
		/// </summary>
		/// <param name="offset"></param>
		/// <returns></returns>
		public object LoadByOffset(int offset) {
			// Not cached, unlike LoadProductByOffset, so each call reads the file again.
			var result=WarehouseModel.Serializer.DeserializeFilePartially(bookPath, offset);
			if (result is Product) (result as Product).SourceTrie = this;
			return result;
		}

		/// <summary>
		/// Сохранить загруженный из трали товар
		/// </summary>
		/// <param name="offset"></param>
		/// <param name="product"></param>
		void AddToOffsetCache(int offset, Product product){
			offsetToProduct[offset] = product;
		}


		/// <summary>
		/// Проверка нахождения товара с данным ID
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public bool ContainsWithId(string id){
			if (this.idToProduct.ContainsKey(id)) {
				// A cached null means "known absent" and gives false without touching the trie.
				return this.idToProduct[id] != null;
			}

			object modifiedResult;
			lock (_lockObject) {
				modifiedResult = this.Trie[@"\id" + id];
			}
			if (modifiedResult == null) {
				// Only misses are cached here; a hit is not cached until the product is loaded by
				// offset.
				this.idToProduct[id] = null;
				return false;
			}
			return true;
		}


		/// <summary>
		/// Поиск товара по ID
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public Product FindById(string id)
		{
			if (this.idToProduct.ContainsKey(id)) {
				return this.idToProduct[id];
			}

			object modifiedResult;
			lock (_lockObject) {
				modifiedResult = Trie[@"\id" + id];
			}
			if (modifiedResult == null) {
				this.idToProduct[id] = null;
				return null;
			}
			// The "\id" value is the product's offset in the product file.
			int key = Convert.ToInt32(modifiedResult);

			return LoadProductByOffset(key);
		}

		/// <summary>
		/// Товар по индексу (порядку в файле)
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public Product FindByIndex(int index)
		{
			object modifiedResult;
			lock (_lockObject) {
				// "\ind" keys map the product's position number to its file offset; no
				// negative-result caching here.
				modifiedResult = Trie[@"\ind" + index];
			}

			if (modifiedResult == null) return null;

			int key = Convert.ToInt32(modifiedResult);

			return LoadProductByOffset(key);
		}

		/// <summary>
		/// Полнотекстовый поиск товаров по запросу.
		/// Через этот метод осуществляется быстрый поиск по вхождению названия товара, вхождению ярлыка и ШК упаковки (с учетом штрих-кодов множителей)
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public PackedProductCollection FindProductsByQuery(string query) {

			var results = new PackedProductCollection();

			IList offsets = SearchOffsetsInLookup(query, false);
			if (offsets == null || offsets.Count <= 0) {
				return results;
			}

			List<string> alreadyAdded = new List<string>();

			// The offsets list may contain DualOffset entries; SearchOffsetsInLookup can return
			// such entries from the marking and barcode trie search.
			foreach (object offset in offsets) {
				Product product = offset is DualOffset
					? LoadByOffset((DualOffset)offset).Product
					: LoadProductByOffset((int)offset);

				if (product == null) {
					continue;
				}

				// Several offsets, such as a product and its packings, can resolve to the same
				// product; only the first is kept.
				if (alreadyAdded.Contains(product.Id)) {
					continue;
				}

				results.Add(product.Pack());
				alreadyAdded.Add(product.Id);
			}

			return results;
		}

		/// <summary>
		/// Поиск товаров по ШК основной упаковки.
		/// </summary>
		/// <param name="barcode"></param>
		/// <returns></returns>
		public ProductCollection FindProductsByBarcode(string barcode, bool quick) {
			barcode = @"\pb" + barcode;
			object result = SearchInTrie(barcode);

			if (result == null) {
				return new ProductCollection();
			}

			ProductCollection products = new ProductCollection();

			if (result is int) {
				Product product = LoadProductByOffset((int)result);
				products.Add(product);
			} else if (result is IList) {
				IList list_pr = result as IList;
				foreach (object listItem in list_pr) {
					if (listItem is int) {
						Product product = LoadProductByOffset((int)listItem);
						products.Add(product);
						// quick stops after the first int entry; non-int entries before it are
						// skipped without being counted.
						if (quick) {
							break;
						}
					}
				}
			}

			return products;
		}

		/// <summary>
		/// Поиск товаров по ШК упаковки (с учетом данных из множителей) 
		/// </summary>
		/// <param name="barcodeData"></param>
		/// <param name="quick"></param>
		/// <returns></returns>
		public PackedProductCollection FindByProductBarcode(BarcodeData barcodeData, bool quick){
			var finder = new BarcodeDataTrieFinder(barcodeData);
			//В #2 методе я использую try-catch, чтобы при каком-то кидке, Find... таки выполнился, иначе он может не выполниться
			var checkResult = finder.CheckProductBarcodeInTrie(this.SearchInTrieSafe);
			if (checkResult == null) {
				return new PackedProductCollection();
			}

			PackedProductCollection results = new PackedProductCollection();

			if (checkResult is int) {
				Product product = LoadProductByOffset((int)checkResult);
				results.Add(new PackedProduct(product, null));
			} else if (checkResult is IList) {
				IList list_pr = checkResult as IList;
				foreach (object listItem in list_pr) {
					if (listItem is int) {
						Product product = LoadProductByOffset((int)listItem);
						results.Add(new PackedProduct(product, null));
						if (quick) {
							break;
						}
					}
				}
			}

			return results;
		}

		/// <summary>
		/// Поиск товаров по маркировке товара
		/// </summary>
		/// <param name="code">Строка сканирования</param>
		/// <returns></returns>
		public ProductCollection FindProductsByMarking(string code) {
			ProductCollection products = new ProductCollection();

			// Marking keys are stored upper-case, so the query is upper-cased for the trie, while
			// the comparison below ignores case.
			object result = SearchInTrie(@"\mrk" + code.ToUpper());
			if (result != null) {
				if (result is int) {
					Product product = LoadProductByOffset((int)result);
					// Keeps the product only if its own marking matches; an int hit can also come
					// from a packing marking, which this method does not return.
					if (String.Compare(product.Marking, code, true) == 0) {
						products.Add(product);
					}
				} else if (result is DualOffset) {
					//нремен-но strong cast
					var packedProduct = LoadByOffset((DualOffset)result);
					products.Add(packedProduct.Product);
				} else if (result is IList) {
					IList list_pr = result as IList;
					foreach (object listItem in list_pr) {
						if (listItem is int) {
							Product product = LoadProductByOffset((int)listItem);
							if (String.Compare(product.Marking, code, true) == 0) {
								products.Add(product);
							}

						} else if (listItem is DualOffset) {
							//нремен-но strong cast
							var packedProduct = LoadByOffset((DualOffset)listItem);
							products.Add(packedProduct.Product);
						}
					}

				}
			}

			return products;
		}

		

		/// <summary>
		/// Поиск товаров по ШК основной упаковки.
		/// </summary>
		/// <param name="barcode"></param>
		/// <returns></returns>
		public PackedProductCollection FindByProductBarcode(string barcode, bool quick) {
			barcode = @"\pb" + barcode;
			object result = SearchInTrie(barcode);

			if (result == null) {
				return new PackedProductCollection();
			}

			PackedProductCollection products = new PackedProductCollection();

			if (result is int) {
				Product product = LoadProductByOffset((int)result);
				products.Add(new PackedProduct(product, null));
			} else if (result is IList) {
				IList list_pr = result as IList;
				foreach (object listItem in list_pr) {
					if (listItem is int) {
						Product product = LoadProductByOffset((int)listItem);
						products.Add(new PackedProduct(product, null));
						if (quick) {
							break;
						}
					}
				}
			}

			return products;
		}

		/// <summary>
		/// Поиск по маркировке и ID
		/// </summary>
		/// <param name="code"></param>
		/// <param name="quick"></param>
		/// <param name="onlyBase"></param>
		/// <returns></returns>
		public PackedProductCollection FindByMarkingAndId(string code, bool quick, bool onlyBase) {
			var products = new PackedProductCollection();

			object result = SearchInTrie(@"\mrk" + code.ToUpper());
			if (result != null) {
				if (result is int) {
					Product product = LoadProductByOffset((int)result);
					if (String.Compare(product.Marking, code, true) == 0) {
						// quick and onlyBase both pin the base packing; otherwise packing is null,
						// leaving the choice to the caller.
						if (quick|| onlyBase) {
							products.Add(new PackedProduct(product, product.BasePacking));
						} else {
							products.Add(new PackedProduct(product, null));
						}
					}

					// Packings are checked even when the product marking matched, so the same
					// product may be added twice.
					foreach (Packing packinging in product.Packings) {
						if (String.Compare(packinging.Marking, code, true) == 0) {
							products.Add(new PackedProduct(product, packinging));
							if (quick)
								break;
						}
					}
				} else if (result is DualOffset) {
					//нремен-но strong cast
					var packedProduct=LoadByOffset((DualOffset)result);
					products.Add(packedProduct);
				} else if (result is IList) {
					IList list_pr = result as IList;
					foreach (object listItem in list_pr) {
						if (listItem is int) {
							Product product = LoadProductByOffset((int)listItem);
							if (String.Compare(product.Marking, code, true) == 0) {
								if (quick|| onlyBase) {
									products.Add(new PackedProduct(product, product.BasePacking));
								} else {
									products.Add(new PackedProduct(product, null));
								}

							}
							foreach (Packing packing in product.Packings) {
								if (String.Compare(packing.Marking, code, true) == 0) {
									products.Add(new PackedProduct(product, packing));
									if (quick) {
										break;
									}
								}
							}
							// In quick mode, returns after the first list item that produced any
							// result.
							if (quick && products.Count > 0) {
								return products;
							}
						} else if (listItem is DualOffset) {
							//нремен-но strong cast
							var packedProduct = LoadByOffset((DualOffset)listItem);
							products.Add(packedProduct);

							if (quick) {
								break;
							}
						}


					}

				}
			}
			if (quick && products.Count > 0) {
				return products;
			}

			//см также Trie.cs AddStore метод addProduct() - если хотите искать быстро, то нужно добавить в дерево значения
			Product findById_product= FindById(code);
			if (findById_product != null) {
				if (onlyBase|| quick) {
					products.Add(new PackedProduct(findById_product, findById_product.BasePacking));
				} else {
					products.Add(new PackedProduct(findById_product, null));
				}
			}

			return products;
		}


		/// <summary>
		/// Поиск товаров по ШК упаковок.
		/// </summary>
		/// <param name="barcode"></param>
		/// <returns></returns>
		public PackedProductCollection FindByPackingBarcode(string barcode, bool quick) {
			PackedProductCollection packedProducts = null;

			// Packing barcodes are keyed by the bare barcode with no prefix.
			object result = SearchInTrie(barcode);

			//поиск по штрихкоду упаковки
			if (result != null) {
				packedProducts = new PackedProductCollection();

				if (result is int) {
					Product product = LoadProductByOffset((int)result);
					
					var packings = product.Packings.FindByBarcode(barcode);		
					if (packings.Count>0) {
						foreach (var packing in packings) {
							PackedProduct packedProduct = new PackedProduct(product, packing);
							packedProducts.Add(packedProduct);

							if (quick) {
								// quick returns the first matching packing of the first product.
								return packedProducts;
							}
						}
					}

				} else if (result is DualOffset) {
					//нремен-но strong cast
					var packedProduct=LoadByOffset((DualOffset)result);
					packedProducts.Add(packedProduct);
					if (quick) {
						return packedProducts;
					}

				} else if (result is IList) {
					ProductCollection list = new ProductCollection();

					IList list_pr = result as IList;
					foreach (object listItem in list_pr) {
						if (listItem is int) {
							Product product = LoadProductByOffset((int)listItem);

							// In quick mode, products whose packings do not carry the barcode are
							// skipped, and the first product that matches ends the search.
							if (quick) {
								var packings = product.Packings.FindByBarcode(barcode);
								if (packings.Count<=0) {
									continue;
								}

								PackedProduct packedProduct = new PackedProduct(product, packings[0]);
								packedProducts.Add(packedProduct);

								return packedProducts;
							}

							list.Add(product);
						} else if (listItem is DualOffset) {
							packedProducts.Add(LoadByOffset((DualOffset)listItem));
						}
					}

					// Non-quick int entries are matched in one pass over all collected products.
					PackedProductCollection final = list.FindByPackingBarcode(barcode);
					foreach (PackedProduct item in final) {
						packedProducts.Add(item);
					}
				}
			}
			if (packedProducts == null) {
				packedProducts = new PackedProductCollection();
			}

			//поиск по штрихкэшу
			//NOTE: это чтение, которое внутри может менять структуру дерева (добавлять сплит-узлы)
			//защищаем это место мьютексом
			DictionaryEntry[] allPrefixesFor;
			lock (_lockObject) {
				// Finds stored template keys that prefix "\bcl"+barcode, using '{' in the stored
				// keys as the template boundary, so weight or count barcodes can match templates.
				allPrefixesFor = Trie.FindAllPrefixesFor(@"\bcl" + barcode, '{');
			}
			foreach (DictionaryEntry prefixItem in allPrefixesFor) {
				var templateKey = ((string)prefixItem.Key).Replace(@"\bcl", "");
				var templateDescription = TemplateParser.ProcessTemplate(templateKey);
				if (templateDescription != null) {
					// Если вычисленный шаблон для префикса в триекс, подходит под традиционный ШК, то это значит,
					// что искомый ШК подходит под этот ШК, надо культурно провести поиск по полному ШК.
					var parsingResult = TemplateParser.Parse(barcode, templateDescription);
					// A null parse result means the barcode does not satisfy the template, so this
					// prefix is ignored.
					if (parsingResult != null) {
						result = prefixItem.Value;
						//NOTE: повторяющийся код ищем по строке code.FIND.PRODUCT.BARCODE
						if (result is int) {
							Product product = LoadProductByOffset((int)result);
							if (product != null) {
								ProductCollection list = new ProductCollection();
								list.Add(product);
								PackedProductCollection final = list.FindByPackingBarcode(barcode);

								if (quick) {
									if (final.Count > 0) {
										return final;
									}
								}

								foreach (PackedProduct item in final) {
									packedProducts.Add(item);
								}
							}
						} else if (result is DualOffset) {
							//нремен-но strong cast
							PackedProduct packedProduct=LoadByOffset((DualOffset)result);
							packedProducts.Add(packedProduct);

							if (quick) {
								return packedProducts;
							}


						} else if (result is IList) {
							IList list_pr = result as IList;
							foreach (object listItem in list_pr) {
								//NOTE: повторяющийся код ищем по строке code.FIND.PRODUCT.BARCODE
								if (listItem is int) {
									Product product = LoadProductByOffset((int)listItem);
									if (product != null) {
										ProductCollection list = new ProductCollection();
										list.Add(product);
										PackedProductCollection final = list.FindByPackingBarcode(barcode);

										if (quick) {
											if (final.Count > 0) {
												return final;
											}
										}


										foreach (PackedProduct item in final) {
											packedProducts.Add(item);
										}
									}
								} else if (listItem is DualOffset) {
									//нремен-но strong cast
									var packedItem = LoadByOffset((DualOffset)listItem);
									packedProducts.Add(packedItem);

									if (quick) {
										return packedProducts;
									}
								}
							}
						}
					}
				}
			}
			return packedProducts;
		}

		/// <summary>
		/// Поиск товаров по ШК упаковок (с учетом данных из множителей)
		/// </summary>
		/// <param name="barcodeData"></param>
		/// <param name="quick"></param>
		/// <returns></returns>
		public PackedProductCollection FindByPackingBarcode(BarcodeData barcodeData, bool quick){
			PackedProductCollection packedProducts=null;

			var finder = new BarcodeDataTrieFinder(barcodeData);
			//В #2 методе я использую try-catch, чтобы при каком-то кидке, Find... таки выполнился, иначе он может не выполниться
			BarcodeDataTrieFinder.CheckResult checkResult = finder.CheckPackingBarcodeInTrie(this.SearchInTrieSafe);

			//поиск по штрихкоду упаковки
			if (checkResult.Result != null) {
				packedProducts = new PackedProductCollection();

				if (checkResult.Result is int) {
					Product product = LoadProductByOffset((int)checkResult.Result);

					// The finder's IsGtin flag is passed here; the quick list path below passes
					// false instead.
					var packings = product.Packings.FindPackingsByBarcode(barcodeData, checkResult.IsGtin);		
					if (packings.Count>0) {
						foreach (var packing in packings) {
							PackedProduct packedProduct = new PackedProduct(product, packing);
							packedProducts.Add(packedProduct);

							if (quick) {
								return packedProducts;
							}
						}
					}

				} else if (checkResult.Result is DualOffset) {
					//нремен-но strong cast
					var packedProduct=LoadByOffset((DualOffset)checkResult.Result);
					packedProducts.Add(packedProduct);
					if (quick) {
						return packedProducts;
					}

				} else if (checkResult.Result is IList) {
					ProductCollection list = new ProductCollection();

					var resultEnumerable = checkResult.Result as IList;
					foreach (object listItem in resultEnumerable) {
						if (listItem is int) {
							Product product = LoadProductByOffset((int)listItem);

							if (quick) {
								var packings = product.Packings.FindPackingsByBarcode(barcodeData, false);
								if (packings.Count<=0) {
									continue;
								}

								PackedProduct packedProduct = new PackedProduct(product, packings[0]);
								packedProducts.Add(packedProduct);

								return packedProducts;
							}

							list.Add(product);
						} else if (listItem is DualOffset) {
							packedProducts.Add(LoadByOffset((DualOffset)listItem));
						}
					}

					PackedProductCollection final = list.FindProductsByPackingBarcode(barcodeData);
					foreach (PackedProduct item in final) {
						packedProducts.Add(item);
					}
				}
			}
			if (packedProducts == null) {
				packedProducts = new PackedProductCollection();
			}

			//поиск по штрихкэшу
			finder = new BarcodeDataTrieFinder(barcodeData);
			// The finder hands each candidate barcode to this delegate; Result holds the template
			// hits for a candidate as a DictionaryEntry array.
			checkResult = finder.CheckPackingBarcodeInTrie(
				x=> {
					lock (_lockObject) {
						return Trie.FindAllPrefixesFor(@"\bcl" + x, '{');
					}
				});
			var tries = checkResult.Result as DictionaryEntry[];
			if (tries != null) {
				foreach (DictionaryEntry prefixItem in tries) {
					var templateKey = ((string)prefixItem.Key).Replace(@"\bcl", "");
					var templateDescription = TemplateParser.ProcessTemplate(templateKey);
					if (templateDescription != null) {
						// Если вычисленный шаблон для префикса в триекс, подходит под традиционный ШК, то это значит,
						// что искомый ШК подходит под этот ШК, надо культурно провести поиск по полному ШК.
						var parsingResult = TemplateParser.Parse(barcodeData.BarcodeCleared, templateDescription);
						if (parsingResult != null) {
							checkResult.Result = prefixItem.Value;
							//NOTE: повторяющийся код ищем по строке code.FIND.PRODUCT.BARCODE
							if (checkResult.Result is int) {
								Product product = LoadProductByOffset((int)checkResult.Result);
								if (product != null) {
									ProductCollection list = new ProductCollection();
									list.Add(product);
									PackedProductCollection final = list.FindProductsByPackingBarcode(barcodeData);

									if (quick) {
										if (final.Count > 0) {
											return final;
										}
									}

									foreach (PackedProduct item in final) {
										packedProducts.Add(item);
									}
								}
							} else if (checkResult.Result is DualOffset) {
								//нремен-но strong cast
								PackedProduct packedProduct=LoadByOffset((DualOffset)checkResult.Result);
								// Values parsed from the template, such as weight, are applied to
								// the packed product; the int branches do not do this.
								packedProduct.Fill(parsingResult);
								packedProducts.Add(packedProduct);

								if (quick) {
									return packedProducts;
								}
							} else if (checkResult.Result is IList) {
								var resultEnumerable = checkResult.Result as IList;
								foreach (object listItem in resultEnumerable) {
									//NOTE: повторяющийся код ищем по строке code.FIND.PRODUCT.BARCODE
									if (listItem is int) {
										Product product = LoadProductByOffset((int)listItem);
										if (product != null) {
											ProductCollection list = new ProductCollection();
											list.Add(product);
											PackedProductCollection final = list.FindProductsByPackingBarcode(barcodeData);

											if (quick) {
												if (final.Count > 0) {
													return final;
												}
											}


											foreach (PackedProduct item in final) {
												packedProducts.Add(item);
											}
										}
									} else if (listItem is DualOffset) {
										//нремен-но strong cast
										var packedItem = LoadByOffset((DualOffset)listItem);
										packedItem.Fill(parsingResult);
										packedProducts.Add(packedItem);

										if (quick) {
											return packedProducts;
										}
									}
								}
							}
						}
					}
				}
			}

			return packedProducts;
		}

		/// <summary>
		/// Поиск товаров по полному (частичному) вхождению в имя товара
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public ProductCollection FindByName(string name) {

			var results = new ProductCollection();

			// Unlike SearchOffsetsInLookup, there is no minimum length and the trie is not
			// searched, so only name words match.
			IList offsets = SearchOffsetsInLookupOnly(name);
			if ( offsets == null || offsets.Count <= 0) {
				return results;
			}

			List<string> alreadyAdded = new List<string>();

			// Casting each element to int relies on the name lookup returning only int offsets.
			foreach (int offset in offsets) {
				Product product = LoadProductByOffset(offset);

				if (product == null) {
					continue;
				}

				if (alreadyAdded.Contains(product.Id))
					continue;

				results.Add(product);
				alreadyAdded.Add(product.Id);
			}

			return results;
		}

		/// <summary>
		/// Поиск индексов (смещений) товаров по запросу через быстрый поиск (только в индексе фильтрованной строки имени и ШК)
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		public IList SearchOffsetsInLookupOnly(string query){

			if (string.IsNullOrEmpty(query) ) {
				return null;
			}

			// Trimmed after the null check; a query of only spaces reaches Lookup as an empty
			// string.
			query = query.Trim();
			if (!IsLookupSearchAvailable()){
				return null;
			}

			// The lookup file is opened lazily on first use and kept open; creation is not locked.
			if (productsLookup == null) {
				productsLookup=new FileBasedLookup(this.lookupPath);
			}

			// At most 1000 offsets. A result of another list type becomes null through the as
			// cast.
			List<int> offsets = productsLookup.Lookup(query, 1000) as List<int>;
			// The transliterated retry is made only when the first lookup found nothing and the
			// query has no Cyrillic letters, e.g. Latin typing of a Russian name.
			if ((offsets == null || offsets.Count == 0) && !Translit.ContainsRU(query)) {
				string transliteratedQuery = Translit.ToRU(query);
				if (transliteratedQuery != query) {
					offsets = productsLookup.Lookup(transliteratedQuery, 1000) as List<int>;
				}
			}

			if (offsets == null) {
				return null;
			}

			return offsets;
		}

		/// <summary>
		/// Поиск индексов (смещений) товаров по запросу (используется поиск по ШК упаковок, по ЧА маркировкам и кэширование запросов на каждую смену терминала)
		/// </summary>
		/// <param name="query"></param>
		/// <param name="onlyInNames">Искать только в названиях</param>
		/// <returns></returns>
		public IList SearchOffsetsInLookup(string query, bool onlyInNames) {
			if (string.IsNullOrEmpty(query) ) {
				return null;
			}

			query = query.Trim();

			// Queries under three characters are rejected, to keep prefix scans from returning
			// huge sets.
			if (query.Length < 3) {
				return null;
			}

			//Результаты поиска по префиксному дереву (фильтрованному триекс дереву)
			IList trieOffsets = null;
			if(!onlyInNames) {
				trieOffsets = SearchByPartMarkingAndBarcodeInTrie(query);
			}

			if (!IsLookupSearchAvailable()){
				// If the lookup file is missing, trie results alone are returned, and they may be
				// null.
				return trieOffsets;
			}

			if (productsLookup == null) {
				productsLookup=new FileBasedLookup(this.lookupPath);
			}

			List<int> lookupOffsets = productsLookup.Lookup(query, 1000) as List<int>;
			if ((lookupOffsets == null || lookupOffsets.Count == 0) && !Translit.ContainsRU(query)) {
				string transliteratedQuery = Translit.ToRU(query);
				if (transliteratedQuery != query) {
					lookupOffsets = productsLookup.Lookup(transliteratedQuery, 1000) as List<int>;
				}
			}

			if (lookupOffsets == null || lookupOffsets.Count == 0){
				return trieOffsets;
			}

			if (trieOffsets == null || trieOffsets.Count == 0 ) {
				return lookupOffsets;
			}

			// Exact de-duplication is quadratic, so it runs only when both lists have under 10
			// items; larger sets are merged into a HybridCollection.
			if (trieOffsets.Count < MAX_COUNT_FOR_COMBINE_OFFSETS && lookupOffsets.Count < MAX_COUNT_FOR_COMBINE_OFFSETS) {
				return CombineOffsetsList(trieOffsets, lookupOffsets);
			}

			HybridCollection final = new HybridCollection();
			final.AddCollection(trieOffsets);
			final.AddCollection(lookupOffsets);

			return final;
		}

		/// <summary>
		/// Объединение массивов смещений в файле с товарами
		/// </summary>
		/// <param name="one"></param>
		/// <param name="two"></param>
		/// <returns></returns>
		IList CombineOffsetsList(IList one, IList two) {
			// Keeps the order of the first list and appends items from the second that are new;
			// int and DualOffset entries are de-duplicated separately, and other types are always
			// added.
			List<object> returnValue = new List<object>();
			List<int> offsets = new List<int>();
			List<DualOffset> dualOffsets = new List<DualOffset>();
			foreach (object o in one) {
				returnValue.Add(o);
				if (o is int) {
					offsets.Add((int)o);
				} else if (o is DualOffset) {
					dualOffsets.Add((DualOffset)o);
				}
			}
			foreach (object o in two) {
				if (o is int) {
					if (offsets.Contains((int)o)) {
						continue;
					}
				} else if (o is DualOffset) {
					if (dualOffsets.Contains((DualOffset)o)) {
						continue;
					}
				}
				returnValue.Add(o);
			}
			return returnValue;
		}

		/// <summary>
		/// Поиск по маркировке и ШК (возможно секретных, внутренних) в префиксном дереве
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		IList SearchByPartMarkingAndBarcodeInTrie(string query) {
			if (this.Trie == null || string.IsNullOrEmpty(query)) {
				return null;
			}

			//Поиск по полному и частичному вхождению ШК и маркировок
			IList offsets = new List<object>();
			IList innerOffsets;

			//Поиск по \mrk , где данные регистр-независимы
			innerOffsets = intSearchByPart(@"\mrk", query.ToUpper(), true);
			if (innerOffsets != null && innerOffsets.Count > 0) {
				offsets = innerOffsets;
			}

			//Поиск по \pb , где данные регистр-зависимы
			innerOffsets = intSearchByPart(@"\pb", query, false);
			if (innerOffsets != null && innerOffsets.Count > 0) {
				if (offsets.Count < MAX_COUNT_FOR_COMBINE_OFFSETS &&
					innerOffsets.Count < MAX_COUNT_FOR_COMBINE_OFFSETS) {

					offsets = CombineOffsetsList(offsets, innerOffsets);
				} else {
					HybridCollection hc = new HybridCollection();
					hc.AddCollection(offsets);
					hc.AddCollection(innerOffsets);

					offsets = hc;
				}
			}

			//Поиск по id (\* не существует), где данные регистр-зависимы
			innerOffsets = intSearchByPart("", query, false);
			if (innerOffsets != null && innerOffsets.Count > 0) {
				if (offsets.Count < MAX_COUNT_FOR_COMBINE_OFFSETS &&
					innerOffsets.Count < MAX_COUNT_FOR_COMBINE_OFFSETS){

					offsets = CombineOffsetsList(offsets, innerOffsets);
				} else {
					HybridCollection hc = new HybridCollection();
					hc.AddCollection(offsets);
					hc.AddCollection(innerOffsets);
					offsets = hc;
				}
			}

			return offsets;
		}

		/// <summary>
		/// Поиск тех или иных элементов в фильтрованном префиксном дереве товаров
		/// </summary>
		/// <param name="prfx"></param>
		/// <param name="query"></param>
		/// <param name="needUp"></param>
		/// <returns></returns>
		IList intSearchByPart(string prfx, string query, bool needUp) {
			// Each trie scan stops at 300 keys; list values under one key can add more.
			const int maxElements = 300;
			string queryKey = prfx+(needUp ? query.ToUpper() : query);

			DictionaryEntry[] tries;
			//NOTE: это чтение, которое внутри может менять структуру дерева (добавлять сплит-узлы)
			//защищаем это место мьютексом
			lock (_lockObject) {
				tries = Trie.FindAllStartsWith(queryKey, maxElements);
			}

			if (tries == null || tries.Length == 0) {
				// Transliteration is tried once, only when the exact-case scan found nothing.
				if (!Translit.ContainsRU(query)) {
					string s = Translit.ToRU(query);
					if (s != query) {
						queryKey = prfx+(needUp ? s.ToUpper() : s);
						lock (_lockObject) {
							tries = Trie.FindAllStartsWith(queryKey, maxElements);
						}
					}
				}
			}
			if (tries == null) {
				return null;
			}

			var returnValue = new List<object>(tries.Length);

			foreach (DictionaryEntry entry in tries) {
				if (entry.Value == null) {
					continue;
				}

				// A key can map to a list of offsets; lists are flattened so callers get a flat
				// set of int/DualOffset items.
				if (entry.Value is IEnumerable) {
					foreach (object resultObj in entry.Value as IEnumerable) {
						returnValue.Add(resultObj);
					}
				} else {
					returnValue.Add(entry.Value);
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Освобождение ресурсов
		/// </summary>
		public void Dispose(){
			// Disposed under the lock so no search runs against a closed trie; later searches fail
			// on the null Trie.
			lock (_lockObject) {
				if (Trie != null) {
					Trie.Dispose();
				}
				Trie = null;
			}

			// idToProduct is left intact here, unlike ClearCache.
			offsetToProduct.Clear();
			trieKeyToResultCache.Clear();
		}
	}
}
