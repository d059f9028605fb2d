/*
 * Gives product lookups over a FileBasedTrie2 whose keys carry prefixes such as "\\id", "\\ind",
 * "\\pb", "\\mrk" and "\\bcl", and whose values are int offsets, DualOffset pairs or lists of
 * them. Each offset points into the book file, and LoadProductByOffset deserializes a product from
 * there. Three caches sit in front of the file: raw trie results by key, products by offset, and
 * products by id, which also remembers ids found to be absent. Barcode, marking and id searches
 * turn trie values into PackedProductCollection results, with a second pass over template keys for
 * packing barcodes. Substring search merges trie prefix results with a FileBasedLookup file when
 * one exists; Dispose closes the trie and empties two of the caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Alnotor;
using Alnotor.Barcoding;
using MultiLang;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Обертка для словаря из токенайзера (м.б. будущего , если тот станет ленивым)
	/// </summary>
	public class TrieProductsWrapper : IProductsAccessor, IDisposable
	{
		/// <summary>
		/// Book file that every offset refers to; both LoadProductByOffset and LoadByOffset(int)
		/// deserialize from it.
		/// </summary>
		private string bookPath = "";
		/// <summary>
		/// Lookup file that FileBasedLookup reads; it is used only while IsLookupSearchAvailable
		/// finds it present and non-empty.
		/// </summary>
		private string lookupPath = "";	
		/// <summary>
		/// Products by book offset, filled only through AddToOffsetCache from LoadProductByOffset.
		/// </summary>
		private Cache<int, Product> offsetToProduct = new Cache<int, Product>(100, 20);
		
		/// <summary>
		/// Memoizes SearchInTrie and receives whatever the trie returned for a key, null included.
		/// </summary>
		private Cache<String, object> trieKeyToResultCache = new Cache<string, object>(20,5);

		/// <summary>
		/// Set once in the constructor from the "\\prodCnt" trie entry and never refreshed.
		/// </summary>
		private int count = 0;
		/// <summary>
		/// Products by id; a null entry records that the trie had no "\\id" key for that id, so
		/// ContainsWithId and FindById can answer without querying the trie again.
		/// </summary>
		private Cache<string, Product> idToProduct = new Cache<string,Product>(20,5);

		/// <summary>
		/// Created lazily on the first SearchOffsetsInLookup call that finds the lookup file
		/// available.
		/// </summary>
		private Alnotor.FileBasedLookup productsLookup;

        /// <summary>
        /// Empties all three caches but keeps the open trie and any lookup instance.
        /// </summary>
        public void ClearCache()
        {
            offsetToProduct.Clear();
            idToProduct.Clear();
            trieKeyToResultCache.Clear();
        }

		public TrieProductsWrapper(string triePath, string bookPath, string lookupPath)
		{
			Trie = new FileBasedTrie2(triePath, false);
            this.bookPath = bookPath;
			this.lookupPath = lookupPath;

			// This reads the trie directly, not through the key cache; a stored count that is not
			// a boxed int makes the cast throw.
			object val = Trie["\\prodCnt"];

			if (val == null)
				count = 0;
			else
				count = (int)val;
		}

	    public FileBasedTrie2 Trie { get; private set; }

		public int Count
		{
			get { return count; }
		}

		public string Version
		{
			get
			{
				// Goes through the cached indexer; a missing version is an error here, while
				// SubVersion below treats it as an empty string.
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
		/// <summary>
		/// Доступен ли самый шустрый способ поиска товаров
		/// </summary>
		/// <returns></returns>
		public bool IsLookupSearchAvailable()
		{
			// Both conditions are needed: an empty lookup file counts as unavailable.
			return File.Exists(lookupPath) && new FileInfo(lookupPath).Length > 0;
		}

		#region IProductsStore Members

		/// <summary>
		/// Поиск по ключу в словаре
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public object this[string key]
		{
			get { return SearchInTrie(key); }
		}

		/// <summary>
		/// ContainsKey is checked instead of testing the value for null, so a cached null result is
		/// returned without another trie query.
		/// </summary>
		object SearchInTrie(string key)
		{
			if (trieKeyToResultCache.ContainsKey(key))
				return trieKeyToResultCache[key];

			object res = Trie[key];

			trieKeyToResultCache.AddSafe(key, res);
			return res;
		}

		/// <summary>
		/// Возвращает один товар по его смещению в книге
		/// </summary>
		/// <param name="offset"></param>
		/// <returns></returns>
		public Product LoadProductByOffset(int offset)
		{
			// On a cache miss the product is deserialized from the book at the offset. A result
			// that is not a Product comes back as null and is cached nowhere. A loaded product
			// gets this wrapper and its offset attached, and it is stored under both its offset
			// and its Id, so a later FindById for it hits the cache.
			try
			{
                if (!offsetToProduct.ContainsKey(offset))
                {
                    var product = DataExchanging.Serializer.DeserializeFilePartially(bookPath, offset) as Product;

                    if (product != null)
                    {
                        product.SourceTrie = this;
                        product.Offset = offset;
                        AddToOffsetCache(offset, product);
                        idToProduct[product.Id] = product;
                    }

                    return product;
                }
                else
                {
                    return offsetToProduct[offset];
                }
			}
			catch (DirectoryNotFoundException ex)
			{
				// Only the folder of the book path is reported.
				throw new DirectoryNotFoundException(string.Format(TR.Translate("AZA5TA-59", "Folder not found: '{0}'"), Path.GetDirectoryName(bookPath)));
			}
			catch (FileNotFoundException ex)
			{
				// A missing file is also rethrown as DirectoryNotFoundException, so callers
				// catching that type see both cases.
				throw new DirectoryNotFoundException(string.Format(TR.Translate("AZA5TQ-60", "File not found: '{0}'"), bookPath));
			}
			catch (Exception ex)
			{
				// Other failures are logged with the path and offset, then rethrown with their
				// original stack.
				Log.Write(string.Format(TR.Translate("AZA5Tg-61", "Partial deserialization error on path '{0}', offset '{1}'"), bookPath, offset), ex);
				throw;
			}
		}

		/// <summary>
		/// First is the product offset. When all packings are loaded, Second is first tried as a
		/// packing index; with three packings, Second = 1 gives Packings[1]. If the index is out of
		/// range and Second &gt; First, Second is read as a book offset of a Packing, matched by
		/// Id, and any failure falls back to BasePacking. Otherwise an exception is thrown. For
		/// products without all packings loaded, Second is passed on unchecked.
		/// </summary>
		public PackedProduct LoadByOffset(DualOffset dof)
		{
			Product product = LoadProductByOffset(dof.First);

			if (product.AllPackingsLoaded)
			{
				if (product.Packings.Count > dof.Second)
					return new PackedProduct(product, product.Packings[dof.Second]);

				// Offset определяет более новую запись, ее уже можно прочесть из файла
				if (dof.Second > dof.First)
				{
					try
					{
						// This call resolves to the int overload, which returns Product or Packing
						// as object and does not use the offset cache.
						Packing pp = LoadByOffset(dof.Second) as Packing;
						if (pp != null)
						{
							Packing pp2 = product.Packings.FindById(pp.Id);
							if (pp2 != null)
								return new PackedProduct(product, pp2);
						}

						// Пришедший из файла объект не найден, входит в "разброс" ошибочных случаев
						throw new Exception(string.Format(
						                    	TR.Translate("AZA5UQ-62",
						                    	             "For the product '{0}' ({1}), the Trie contains a package with the {2} offset, which was not loaded/found correctly"),
						                    	product.Name, product.Id, dof.Second));
					}
					catch (Exception)
					{
						// The mismatch exception thrown just above is caught here too, so every
						// failure on this path ends in the base packing with only a log entry.
						Log.Write(
							string.Format(
								TR.Translate("AZA5Uw-63",
								             "Error loading packaging for product '{0}' ({1}) by offset in Trae [{2}]"),
								product.Name, product.Id, dof.Second));
						// Перехватываем ошибку, выбрасывать не будем
						return new PackedProduct(product, product.BasePacking);
					}
				}


				// Ошибка, индекс вышел за допустимый диапазон
				//! Индекс дефолтной упаковки должен быть равен 0
				throw new Exception(string.Format(
		                    				TR.Translate("AZA5VQ-64",
		                    				             "For the product '{0}' ({1}), the Trie contains a package with the index {2}, which it does not have"),
		                    				product.Name, product.Id, dof.Second));
			}
			return new PackedProduct(product, dof.Second); // Для ленивых не проверяем валидность индекса, отдаем только со смещением
		}

        /// <summary>
        /// Returns Product or Packing from file
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        public object LoadByOffset(int offset)
        {
            // Bypasses the offset cache, so each call deserializes again; only a Product gets
            // SourceTrie set, and a Packing is returned as read.
            object res = DataExchanging.Serializer.DeserializeFilePartially(bookPath, offset);
            if (res is Product) (res as Product).SourceTrie = this;
            return res;
        }

        /// <summary>
        /// Attempts to add new value to offset-product cache
        /// </summary>
        /// <param name="offset"></param>
        /// <param name="product"></param>
        private void AddToOffsetCache(int offset, Product product)
        {
            // The indexer setter adds a new key or replaces an existing one, so repeated loads of
            // an offset need no prior removal.
            offsetToProduct[offset] = product; // этой строчкой мы делаем либо add, либо replace - оптимайз ок
        }

		/// <summary>
		/// Возвращает признак наличия продукта с данным ID
		/// </summary>
		/// <returns></returns>
		public bool ContainsWithId(string id)
		{
			// A cached product or a cached null answers at once. A trie hit does not load or cache
			// the product, so later calls for an id that exists but was never loaded query the
			// trie again.
			if (idToProduct.ContainsKey(id)) return idToProduct[id] != null;

			// Immediately return, if product doesn't exist
			if (Trie["\\id" + id] == null)
			{
				idToProduct[id] = null;
				return false;
			}
			return true;
		}
		/// <summary>
		/// Ищет продукт по ID
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public Product FindById(string id)
		{
			// The trie value is converted with Convert.ToInt32 into a book offset. Absent ids are
			// cached as null, and a found product is cached under its Id by LoadProductByOffset.
			if (idToProduct.ContainsKey(id)) return idToProduct[id];

			object val = Trie["\\id" + id];
			if (val == null)
			{
				idToProduct[id] = null;
				return null;
			}

			int offset = Convert.ToInt32(val);
			return LoadProductByOffset(offset);
		}

		/// <summary>
		/// Ищет продукт по его индексу
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public Product FindByIndex(int index)
		{
			// Index keys are neither cached nor negatively remembered; each call reads "\\ind"
			// plus the index from the trie.
			object val = Trie["\\ind" + index.ToString()];
			if (val == null) return null;
			
			int offset = Convert.ToInt32(val);
			return LoadProductByOffset(offset);
		}

		/// <summary>
		/// Ищет товар по штрихкоду
		/// </summary>
		/// <param name="barcode"></param>
		/// <returns></returns>
		public PackedProductCollection FindByProductBarcode(string barcode, bool quick)
		{
			// The "\\pb" prefix selects the product barcode section. Trie errors are logged and
			// treated as no match.
			barcode = "\\pb" + barcode;

			object val = null;
			try
			{
				val = SearchInTrie(barcode);
			}
			catch (Exception ex)
			{
				Log.Write(ex);
			}

			// Never returns null; a missing key or a value that is neither int nor IList gives an
			// empty collection.
			if (val == null) return new PackedProductCollection();

			PackedProductCollection res = new PackedProductCollection();
			if (val is int)
			{
				Product pr = LoadProductByOffset((int)val);
				res.Add(PackedProduct.CreatePackedProductForResult(pr));
			}
			else if (val is IList)
			{
				// List entries that are not int are skipped, and quick keeps only the first
				// product found.
				foreach (object o in (IList)val)
				{
					if (o is int)
					{
						Product p = LoadProductByOffset((int)o);
						res.Add(PackedProduct.CreatePackedProductForResult(p));
						if (quick) break;
					}
				}
			}

			return res;
		}

		/// <summary>
		/// Same as SearchInTrie but logs exceptions and returns null, so it can serve as the
		/// callback passed to BarcodeDataTrieFinder.
		/// </summary>
		object SearchInTrieSafe(string value)
		{
			try
			{
				return SearchInTrie(value);
			}
			catch (Exception ex)
			{
				Log.Write(ex);
			}
			return null;
		}

		/// <summary>
		/// Turns a single offset or a list of offsets into packed products the same way as the
		/// string barcode overload; quick stops after the first int entry.
		/// </summary>
		PackedProductCollection GetValuesFromTrieSearchResult(object result, bool quick)
		{
			PackedProductCollection res = new PackedProductCollection();
			if (result is int)
			{
				var prod = LoadProductByOffset((int)result);
				res.Add(PackedProduct.CreatePackedProductForResult(prod));
			}
			else if (result is IList)
			{
				foreach (object o in (IList)(result))
				{
					if (o is int)
					{
						Product product = LoadProductByOffset((int)o);
						res.Add(PackedProduct.CreatePackedProductForResult(product));
						if (quick) break;
					}
				}
			}

			return res;
		}

		public PackedProductCollection FindByProductBarcode(BarcodeData barcodeData, bool quick)
		{
			BarcodeDataTrieFinder finder = new BarcodeDataTrieFinder(barcodeData);
			// Which trie keys are tried for the scanned barcode is decided by
			// BarcodeDataTrieFinder, which runs each one through SearchInTrieSafe.
			object val = finder.CheckProductBarcodeInTrie(SearchInTrieSafe);

			if (val == null) return new PackedProductCollection();

			return GetValuesFromTrieSearchResult(val, quick);
		}

		/// <summary>
		/// Ищет по присланному коду в разделе меток, и в разделе ID
		/// </summary>
		/// <param name="code"></param>
		/// <param name="quick"></param>
		/// <param name="onlyBase"></param>
		/// <returns></returns>
		public PackedProductCollection FindByMarkingAndId(string code, bool quick, bool onlyBase)
		{
			PackedProductCollection res = new PackedProductCollection();

			// Markings are looked up upper-cased, and the later comparisons ignore case.
			object val = SearchInTrie("\\mrk" + code.ToUpper());
			if (val != null)
			{
				if (val is int)
				{
					Product product = this.LoadProductByOffset((int)val);
					// With all packings loaded, the product's own marking and each packing's
					// marking are compared with code, and a product can contribute both a base
					// entry and packing entries. Without all packings loaded, the product is added
					// without any marking check.
					if (product.AllPackingsLoaded)
					{
						if (string.Compare(product.Marking, code, true) == 0)
						{
							// дефолтная упаковка совпала, добавляем ее
							if (quick || onlyBase)
							{
								res.Add(new PackedProduct(product, product.BasePacking));
							}
							else
							{
								res.Add(PackedProduct.CreatePackedProductForResult(product));
							}
						}
						foreach (Packing packing in product.Packings)
						{
							if (string.Compare(packing.Marking, code, true) == 0)
							{
								res.Add(new PackedProduct(product, packing));
								// quick stops only the packing loop; the base entry added above
								// stays.
								if (quick) break;
							}
						}
					}
					else // не грузится карманная упаковка
					{
						if (quick || onlyBase)
						{
							res.Add(new PackedProduct(product, product.BasePacking));
						}
						else
						{
							res.Add(PackedProduct.CreatePackedProductForResult(product));
						}
					}
				}
				else if (val is DualOffset) // Через лениваясь
				{
					PackedProduct pp = LoadByOffset((DualOffset)val);
					res.Add(pp);
				}
				else if (val is IList)
				{
					foreach (object o in (IList)val)
					{
						if (o is int)
						{
							Product product = LoadProductByOffset((int)o);
							if (product.AllPackingsLoaded)
							{
								if (string.Compare(product.Marking, code, true) == 0)
								{
									// дефолтная упаковка совпала, добавляем ее
									if (quick || onlyBase)
									{
										res.Add(new PackedProduct(product, product.BasePacking));
									}
									else
									{
										res.Add(PackedProduct.CreatePackedProductForResult(product));
									}
								}
								foreach (Packing packing in product.Packings)
								{
									if (string.Compare(packing.Marking, code, true) == 0)
									{
										res.Add(new PackedProduct(product, packing));
										if (quick) break;
									}
								}
							}
							else // не грузится карманная упаковка
							{
								if (quick || onlyBase)
								{
									res.Add(new PackedProduct(product, product.BasePacking));
								}
								else
								{
									res.Add(PackedProduct.CreatePackedProductForResult(product));
								}
							}
							// In a list, quick returns as soon as any entry has produced a result.
							if (quick && res.Count > 0) return res;
						}
						else if (o is DualOffset) // Через лениваясь
						{
							PackedProduct pp = LoadByOffset((DualOffset)o);
							res.Add(pp);
							if (quick) break;
						}
					}
				}
			}
			// Without quick, the id search below runs even after marking matches, so one product
			// can appear twice.
			if (quick && res.Count > 0) return res;
			// не нашли по метке, а может ID есть?
			Product productq = this.FindById(code);
			if (productq != null)
			{
				// The non-base branch adds the product with a null packing.
				if (onlyBase || quick) // QUICK возвращает только базовую упаковку
				{
					// дефолтная упаковка совпала, добавляем ее
					res.Add(new PackedProduct(productq, productq.BasePacking));
				}
				else
				{
					res.Add(new PackedProduct(productq, null));
				}
			}
			return res; // не нашли
		}

		/// <summary>
		/// Ищет упаковку по ее карманному штрихкоду
		/// </summary>
		/// <param name="barcode"></param>
		/// <returns></returns>
		public PackedProductCollection FindByPackingBarcode(string barcode, bool quick)
		{
			// The raw barcode is the key, with no prefix. res stays null until the trie has a
			// value, and the template pass below runs whether or not that happens.
			PackedProductCollection res = null;

			object val = SearchInTrie(barcode);
			if (val != null)
			{
				res = new PackedProductCollection();
				if (val is int)
				{
					Product product = this.LoadProductByOffset((int)val);
					if (product.AllPackingsLoaded)
					{
						// Packings are filtered by barcode; without quick every matching packing
						// is added.
						PackingCollection pc = product.Packings.FindByBarcode(barcode);
						if (pc.Count > 0)
						{
							foreach (Packing packing in pc)
							{
								PackedProduct pp = new PackedProduct(product, packing);
								res.Add(pp);
								// Break after first if quick search
								if (quick) return res;
							}
						}
					}
				}
				else if (val is DualOffset)
				{
					// Lazy!
					PackedProduct pp = LoadByOffset((DualOffset)val);
					res.Add(pp);
					if (quick) return res;
				}
                else if (val is IList)
                {
					// In quick mode the first product with a matching packing is returned.
					// Otherwise products are gathered and resolved in one FindByPackingBarcode
					// call after the loop. DualOffset entries are added unchecked and do not stop
					// a quick search.
					ProductCollection pclist = new ProductCollection();
                    foreach (object o in (IList)val)
                    {
                        if (o is int)
                        {
							Product product = LoadProductByOffset((int)o);
							// Если не загружена, то продукта в списке не будет и искать не повезет

							if (product.AllPackingsLoaded)
							{
								if (quick) // Нужны все совпадения, но уже поиском по upack
								{
									PackingCollection packs = product.Packings.FindByBarcode(barcode);
									if (packs.Count > 0)
									{
										PackedProduct pp = new PackedProduct(product, packs[0]);
										res.Add(pp);
										return res;
									}
								}
								else // Набираем коллекцию, и сделаем одну выгрузку
								{
									pclist.Add(product);
								}
							}
                        }
                        else if (o is DualOffset)
                        {
							res.Add(LoadByOffset((DualOffset)o));
                        }
                    }

					foreach (PackedProduct pp in pclist.FindByPackingBarcode(barcode))
					{
						res.Add(pp);
					}
                }
			}
			// From here res is never null, so the template pass only appends.
			if (res == null) res = new PackedProductCollection();
			// тут дополнительно запросы по шаблонам
			foreach (DictionaryEntry de in Trie.FindAllPrefixesFor("\\bcl" + barcode, '{'))
			{
				// Each key from Trie.FindAllPrefixesFor for "\\bcl" plus the barcode, stripped of
				// "\\bcl", is parsed as a template; its value counts only if the barcode parses
				// against it.
				TemplateDescription td = TemplateParser.ProcessTemplate(((string)de.Key).Replace("\\bcl", "")); // работа с шаблонами
				if (td != null)
				{
					ParsingResult pr = TemplateParser.Parse(barcode, td);
					if (pr != null)
					{
						val = de.Value;
						if (val is int)
						{
							Product p = LoadProductByOffset((int)val);
							if (p != null)
							{
								// In quick mode pc is returned on its own, without entries
								// gathered earlier in res.
								PackedProductCollection pc = new ProductCollection {p}.FindByPackingBarcode(barcode);
								if (quick && pc.Count > 0) return pc;
								foreach (PackedProduct pp in pc)
									res.Add(pp);
							}
						}
						else if (val is DualOffset) // Загружаем лениво
						{
							PackedProduct pp = LoadByOffset((DualOffset)val);
							// Lazy entries are filled from the ParsingResult, while int entries
							// are matched by barcode through ProductCollection.
							pp.Fill(pr);
							res.Add(pp);
							if (quick) return res;
						}
						else if (val is IList)
						{
							foreach (object o in (IList)val)
							{
								if (o is int)
								{
									Product p = this.LoadProductByOffset((int)o);
									if (p != null)
									{
										PackedProductCollection pc = new ProductCollection {p}.FindByPackingBarcode(barcode);
										if (quick && pc.Count > 0) return pc;
										foreach (PackedProduct pp in pc)
											res.Add(pp);
									}
								}
								else if (o is DualOffset) // Загружаем лениво
								{
									PackedProduct pp = LoadByOffset((DualOffset)o);
									pp.Fill(pr);
									res.Add(pp);
									if (quick) return res;
								}
							}
						}
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Same flow as the string overload, with key choice delegated to BarcodeDataTrieFinder.
		/// The IsGtin flag from the check is passed to FindPackingsByBarcode in the single-offset
		/// case, and the list branch passes false.
		/// </summary>
		public PackedProductCollection FindByPackingBarcode(BarcodeData barcodeData, bool quick)
		{
			BarcodeDataTrieFinder finder = new BarcodeDataTrieFinder(barcodeData);

			PackedProductCollection res = null;
			var checkResult = finder.CheckPackingBarcodeInTrie(SearchInTrieSafe);

			if (checkResult.Result != null)
			{
				res = new PackedProductCollection();
				if (checkResult.Result is int)
				{
					Product product = this.LoadProductByOffset((int)checkResult.Result);
					if (product.AllPackingsLoaded)
					{
						PackingCollection pc = product.Packings.FindPackingsByBarcode(barcodeData, checkResult.IsGtin);
						if (pc.Count > 0)
						{
							foreach (Packing packing in pc)
							{
								PackedProduct pp = new PackedProduct(product, packing);
								res.Add(pp);
								// Break after first if quick search
								if (quick) return res;
							}
						}
					}
				}
				else if (checkResult.Result is DualOffset)
				{
					// Lazy!
					PackedProduct pp = LoadByOffset((DualOffset)checkResult.Result);
					res.Add(pp);
					if (quick) return res;
				}
				else if (checkResult.Result is IList)
				{
					ProductCollection pclist = new ProductCollection();
					foreach (object o in (IList)checkResult.Result)
					{
						if (o is int)
						{
							Product product = LoadProductByOffset((int)o);
							// Если не загружена, то продукта в списке не будет и искать не повезет

							if (product.AllPackingsLoaded)
							{
								if (quick) // Нужны все совпадения, но уже поиском по upack
								{
									PackingCollection packs = product.Packings.FindPackingsByBarcode(barcodeData, false);
									if (packs.Count > 0)
									{
										PackedProduct pp = new PackedProduct(product, packs[0]);
										res.Add(pp);
										return res;
									}
								}
								else // Набираем коллекцию, и сделаем одну выгрузку
								{
									pclist.Add(product);
								}
							}
						}
						else if (o is DualOffset)
						{
							res.Add(LoadByOffset((DualOffset)o));
						}
					}

					foreach (PackedProduct pp in BarcodeDataExtensions.FindProductsByPackingBarcode(pclist, barcodeData))
					{
						res.Add(pp);
					}
				}
			}
			if (res == null) res = new PackedProductCollection();
			// тут дополнительно запросы по шаблонам

			var finder2 = new BarcodeDataTrieFinder(barcodeData);
			// The callback returns the prefix entries, which is why Result is then cast to
			// DictionaryEntry[].
			checkResult = finder2.CheckPackingBarcodeInTrie((x) => Trie.FindAllPrefixesFor(
			    "\\bcl" + x, '{'));
			// The array is read once by foreach, so reusing checkResult.Result for each entry's
			// value does not change the iteration.
			foreach (DictionaryEntry de in (DictionaryEntry[]) checkResult.Result)
			{
				TemplateDescription td = TemplateParser.ProcessTemplate(((string)de.Key).Replace("\\bcl", "")); // работа с шаблонами
				if (td != null)
				{
					// Templates are matched against BarcodeCleared rather than the raw scan.
					ParsingResult pr = TemplateParser.Parse(barcodeData.BarcodeCleared, td);
					if (pr != null)
					{
						checkResult.Result = de.Value;
						if (checkResult.Result is int)
						{
							Product p = LoadProductByOffset((int)checkResult.Result);
							if (p != null)
							{
								PackedProductCollection pc = new ProductCollection { p }.FindProductsByPackingBarcode(barcodeData);
								if (quick && pc.Count > 0) return pc;
								foreach (PackedProduct pp in pc)
									res.Add(pp);
							}
						}
						else if (checkResult.Result is DualOffset) // Загружаем лениво
						{
							PackedProduct pp = LoadByOffset((DualOffset)checkResult.Result);
							pp.Fill(pr);
							res.Add(pp);
							if (quick) return res;
						}
						else if (checkResult.Result is IList)
						{
							foreach (object o in (IList)checkResult.Result)
							{
								if (o is int)
								{
									Product p = LoadProductByOffset((int)o);
									if (p != null)
									{
										PackedProductCollection pc = new ProductCollection { p }.FindProductsByPackingBarcode(barcodeData);
										if (quick && pc.Count > 0) return pc;
										foreach (PackedProduct pp in pc)
											res.Add(pp);
									}
								}
								else if (o is DualOffset) // Загружаем лениво
								{
									PackedProduct pp = LoadByOffset((DualOffset)o);
									pp.Fill(pr);
									res.Add(pp);
									if (quick) return res;
								}
							}
						}
					}
				}
			}


			return res;
		}


		public IList SearchInLookup(string query, bool onlyInNames)
		{
			// Offsets are fetched with onlyInNames set to false, so marking, barcode and name
			// prefix search run too, and the list is wrapped as products.
			return new ProductsFromOffsetList(this, SearchOffsetsInLookup(query, false));
		}

		public IList SearchOffsetsInLookup(string query, bool onlyInNames)
		{     
			// Null is returned for an empty query or one shorter than three characters after
			// trimming.
			if (string.IsNullOrEmpty(query)) return null;

			query = query.Trim();
			if (query.Length < 3) return null; // trigrams

			IList res1prefixed = null;
			//Общекомандный поиск НЕ через лукап
			if (!onlyInNames)
			{
				// Trie prefix results come first, so they lead in the merged list.
				res1prefixed = SearchByPartMarkingAndBarcodeInTrie(query);
			}

			//   Нет лукапа, нет проблем
			if (!IsLookupSearchAvailable()) return res1prefixed;

			if (productsLookup == null)
				productsLookup = new Alnotor.FileBasedLookup(lookupPath);

			// A result that is not List<int> becomes null and counts as no match.
			var res1 = productsLookup.Lookup(query, 1000) as List<int>;
			if (res1 == null || res1.Count == 0)
			{
				// A retry is made only when the query has no Russian letters and transliteration
				// changes it.
				if (!Translit.ContainsRU(query))
				{
					string queryRU = Translit.ToRU(query);
					if (queryRU != query)
						res1 = productsLookup.Lookup(queryRU, 1000) as List<int>;
				}
			}
			if (res1 == null || res1.Count == 0) return res1prefixed;
			if (res1prefixed == null || res1prefixed.Count == 0) return res1;

			//объединение оффсетов

			if (res1prefixed.Count < MAX_COUNT_FOR_COMBINE_OFFSETS && res1.Count < MAX_COUNT_FOR_COMBINE_OFFSETS)
			{
				var combinedResult = CombineOffsetsList(res1prefixed, res1);
				return combinedResult;
			}
			//большое объединение
			var hybridCollection = new HybridCollection();
			hybridCollection.AddCollection(res1prefixed);
			hybridCollection.AddCollection(res1);
			return hybridCollection;
		}

		/// <summary>
		/// Функция не объединяет список матчащихся оффсетов по алгоритму O(n*log(n)+k*log(k)) или O(n+k) с худшим случаем O(n*k)
		/// а с алгоритмом O(n*k), а в данный момент комбинируется список только малых объемов, поэтому не важно
		/// </summary>
		/// <param name="one"></param>
		/// <param name="two"></param>
		/// <returns></returns>
		IList CombineOffsetsList(IList one, IList two)
		{
			// Keeps every item of one in order, then appends items of two that are not already in
			// one as int or DualOffset. For one = [10, 20] and two = [20, 30] the result is [10,
			// 20, 30]. Items of other types are always appended, and duplicates within two are
			// kept.
			var result = new List<object>();
			var listOne = new List<int>();
			var listOneDual = new List<DualOffset>();
			foreach (var item in one)
			{
				result.Add(item);
				if (item is int)
				{
					listOne.Add((int)item);
				}
				else if (item is DualOffset)
				{
					listOneDual.Add((DualOffset)item);
				}
			}
			foreach (var item in two)
			{
				if (item is int)
				{
					if (listOne.Contains((int)item))
						continue;
				}
				else if (item is DualOffset)
				{
					if (listOneDual.Contains((DualOffset)item))
						continue;
				}
				result.Add(item);
			}
			return result;
		}

		/// <summary>
		///  Не регистрозависимый поиск по подстроке
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		IList SearchByPartMarkingAndBarcodeInTrie(string query)
		{
			// Runs three prefix searches in turn: markings upper-cased, product barcodes, then
			// unprefixed keys. Each non-empty result is merged into the running list the same way
			// as in SearchOffsetsInLookup.
			if (Trie == null || string.IsNullOrEmpty(query)) return null;
			IList res = new List<object>();
			
			IList intRes = intSearchByPart("\\mrk", query.ToUpper(), true);
			// If no marking matches, res stays the empty list created above.
			if (intRes != null && intRes.Count > 0) //всегда, вообще все метки, ибо они Upper => result in one case
			{
				res = intRes;
			}

			intRes = intSearchByPart("\\pb", query, false);
			if (intRes != null && intRes.Count > 0)
			{
				if (res.Count < MAX_COUNT_FOR_COMBINE_OFFSETS && intRes.Count < MAX_COUNT_FOR_COMBINE_OFFSETS)
				{
					res = CombineOffsetsList(res, intRes);
				}
				else
				{
					var hybridCollection = new HybridCollection();
					hybridCollection.AddCollection(res);
					hybridCollection.AddCollection(intRes);
					res = hybridCollection;
				}
			}

			intRes = intSearchByPart("", query, false);//NAME 50/50
			if (intRes != null && intRes.Count > 0)
			{
				if (res.Count < MAX_COUNT_FOR_COMBINE_OFFSETS  && intRes.Count < MAX_COUNT_FOR_COMBINE_OFFSETS)
				{
					res = CombineOffsetsList(res, intRes);
				}
				else
				{
					var hybridCollection = new HybridCollection();
					hybridCollection.AddCollection(res);
					hybridCollection.AddCollection(intRes);
					res = hybridCollection;
				}
			}

			return res;
		}
		/// <summary>
		/// The merge compares every pair, so it is used only when both sides hold fewer items than
		/// this.
		/// </summary>
		const int MAX_COUNT_FOR_COMBINE_OFFSETS = 10;
		/// <summary>
		/// Поиск по префиксу.
		/// </summary>
		/// <param name="query"></param>
		/// <param name="prfx"></param>
		/// <returns></returns>
		IList intSearchByPart(string prfx, string query, bool needUp)
		{
			// At most 300 trie entries are taken per prefix.
			int limit = 300;

			string requestStr = prfx + (needUp ? query.ToUpper() : query);
			var trieResult = Trie.FindAllStartsWith(requestStr, limit);
			// A transliterated retry is made only when the first search finds nothing.
			if (trieResult == null || trieResult.Length == 0)
			{
				if (!Translit.ContainsRU(query))
				{
					string queryRU = Translit.ToRU(query);
					if (queryRU != query)
					{
						requestStr = prfx +  (needUp ? queryRU.ToUpper() : queryRU);
						trieResult = Trie.FindAllStartsWith( requestStr, limit);
					}
				}
			}

			// Null only when the trie returns null; an empty match gives an empty list.
			if (trieResult == null) return null;

			var res = new List<object>(trieResult.Length);
			foreach (DictionaryEntry de in trieResult)
			{
				if (de.Value == null) continue;

				// Values that are collections are flattened into single offsets, and null values
				// are skipped.
				if (de.Value is IEnumerable)
					foreach (object obb in (IEnumerable)(de.Value))
						res.Add(obb);
				else
					res.Add(de.Value);
			}
			return res;
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// After this Trie is null and the offset and key caches are empty.
		/// </summary>
		public void Dispose()
		{
			if (this.Trie != null)
				Trie.Dispose();
			Trie = null;
			offsetToProduct.Clear();
			trieKeyToResultCache.Clear();
		}

		#endregion
	}
}
