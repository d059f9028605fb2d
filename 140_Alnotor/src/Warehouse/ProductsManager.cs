using Alnotor;
using Alnotor.Barcoding;
using Alnotor.Diagnostics;
using Alnotor.Exceptions;
using Alnotor.Warehouse.Compact;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Compact = Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
	/// <summary> Класс-оболочка для взаимодействия с модулем учета товаров </summary>
	public class ProductsManager
	{
		/// <summary>
		/// Process-wide reader/writer lock over the catalogue. Lookups take it as readers and
		/// LockForUpdate takes it as the writer, so one catalogue update excludes every lookup,
		/// while lookups may run concurrently with each other.
		/// </summary>
		static Alnotor.ReadWriteObjectLock _rwLock = new Alnotor.ReadWriteObjectLock();

		/// <summary>
		/// Gate that lets new readers through. It starts signalled, so lookups pass freely until
		/// LockForUpdate resets it. Resetting it first stops fresh readers from queueing ahead of a
		/// waiting writer, so an update is not starved by a steady stream of scans.
		/// </summary>
		private static ManualResetEvent _lockInvokeEnter = new ManualResetEvent(true);
		/// <summary>
		/// Parameterless delegate, so any lookup can be wrapped by Invoke. Void operations return a
		/// dummy 0 to fit it.
		/// </summary>
		private delegate T ExecuteFunction<T>();

		/// <summary>
		/// Runs f under the catalogue lock only while a document exchange is in progress. Outside
		/// an exchange, f runs with no locking at all, so an update and a lookup are only kept
		/// apart during an exchange. Any exception from f propagates to the caller, and the read
		/// lock is still released.
		/// </summary>
		private static T Invoke<T>(ExecuteFunction<T> f)
		{
			// The flag is read once on entry. If an exchange starts after this check, the running
			// call keeps going unlocked to completion.
			if (Compact.MainApp.InDocumentExchange == false)
				return f();
			else
			{
				// Blocks while an update holds the gate. This must come before AcquireRead:
				// reversing the two would let a reader hold the read lock while waiting on the
				// gate, which only UnlockForUpdate opens after the writer finishes, and the writer
				// cannot get in while that reader holds the lock, so both would deadlock.
				_lockInvokeEnter.WaitOne();
				// Acquired outside the try, so the finally block only releases a lock that was
				// actually taken.
				_rwLock.AcquireRead();

				try
				{
					return f();
				}
				finally
				{
					// Released in finally, so a throwing lookup does not leave the read lock held
					// and block the next update forever.
					_rwLock.ReleaseRead();
				}
			}
		}


		/// <summary>
		/// Begins an exclusive catalogue update. It must be paired with UnlockForUpdate on the same
		/// thread, in a finally block. Otherwise the gate stays reset and every lookup during an
		/// exchange blocks indefinitely.
		/// </summary>
		[Intellisense(false)]
		public static void LockForUpdate()
		{
			// Closes the gate before waiting for the writer lock. New lookups queue at the gate,
			// and only readers already past it have to drain.
			_lockInvokeEnter.Reset();

			// Waits until the readers already inside have released.
			_rwLock.AcquireWriteEx(false);
		}

		/// <summary>
		/// Ends the update started by LockForUpdate.
		/// </summary>
		[Intellisense(false)]
		public static void UnlockForUpdate()
		{
			// The write lock is released before the gate opens. Readers waiting at the gate are
			// then able to acquire the read lock immediately instead of blocking on a writer that
			// is still inside.
			_rwLock.ReleaseWrite();

			// Reopens the gate. Every lookup blocked in Invoke resumes at this point.
			_lockInvokeEnter.Set();
		}

		#region Основные методы поиска

		#region Глобальный поиск

		/// <summary> Глобально поиск товара по штрих-коду в справочнике товаров, с включением дополнительной проверки на предмет штрих-кодов упаковок</summary>
		/// <param name="barcode"> Штрих-код для поиска </param>
		/// <param name="ignoreBaseBarcodes"> Признак того, что надо игнорировать основной штрих-код товара </param>
		/// <param name="ignoreQuantityPolicy"> Признак того, что надо игнорировать ограничения на дробность/целочисленность для этого товара </param>
		/// <param name="withBarcodeCache"> Признак того, что надо использовать для поиска кэш штрих-кодов </param>		
		/// <returns> Если штрих-код найден и однозначно определяет упаковку - вернет упаковку, иначе - товар и одну из его упаковок или null </returns>
		public static PackedProduct FindOneEverywhere(string barcode, bool ignoreBaseBarcodes, bool ignoreQuantityPolicy, bool withBarcodeCache)
		{
			// Each call gets a fresh BarcodeSearchContext, so no search state is shared between
			// separate scans.
			return Invoke(() =>
				{
					return ProductsManagerInt.FindOneEverywhere(barcode, ignoreBaseBarcodes, ignoreQuantityPolicy, withBarcodeCache, new BarcodeSearchContext());
				});
		}

		/// <summary> Глобально поиск товара по штрих-коду в справочнике товаров, с включением дополнительной проверки на предмет штрих-кодов упаковок</summary>
		/// <param name="barcode"> Штрих-код для поиска </param>
		/// <param name="ignoreBaseBarcodes"> Признак того, что надо игнорировать основной штрих-код товара </param>
		/// <param name="ignoreQuantityPolicy"> Признак того, что надо игнорировать ограничения на дробность/целочисленность для этого товара </param>
		/// <param name="quickSelectProduct"> Признак того, что надо автоматически выбирать один продукт, адекватный для сканируемого штрих-кода </param>		
		/// <returns> Коллекция упакованных товаров </returns>
		public static PackedProductCollection FindEverywhere(string barcode, bool ignoreBaseBarcodes, bool quickSelectProduct, bool ignoreQuantityPolicy)
		{
			return Invoke(() =>
				{
					// This overload always searches with the barcode cache (the true argument).
					// Use the BarcodeData overload that takes withBarcodeCache to turn the cache
					// off.
					return ProductsManagerInt.FindEverywhere(barcode, ignoreBaseBarcodes, quickSelectProduct, ignoreQuantityPolicy, true, new BarcodeSearchContext());
				});
		}

		/// <summary> Глобально поиск товара по штрих-коду в справочнике товаров, с включением дополнительной проверки на предмет штрих-кодов упаковок</summary>
		/// <param name="barcodeData"> Распарсенные данные штрихкода для поиска </param>
		/// <param name="ignoreBaseBarcodes"> Признак того, что надо игнорировать основной штрих-код товара </param>
		/// <param name="quickSelectProduct"> Признак того, что надо автоматически выбирать один продукт, адекватный для сканируемого штрих-кода </param>
		/// <param name="ignoreQuantityPolicy"> Признак того, что надо игнорировать ограничения на дробность/целочисленность для этого товара </param>
		/// <returns> Коллекция упакованных товаров </returns>
		public static PackedProductCollection FindEverywhere(BarcodeData barcodeData, bool ignoreBaseBarcodes, bool quickSelectProduct, bool ignoreQuantityPolicy)
		{
			return Invoke(() =>
			{
				return ProductsManagerInt.FindEverywhere(barcodeData, ignoreBaseBarcodes, quickSelectProduct, ignoreQuantityPolicy, true, new BarcodeSearchContext());
			});
		}

		/// <summary> Глобально поиск товара по штрих-коду в справочнике товаров, с включением дополнительной проверки на предмет штрих-кодов упаковок</summary>
		/// <param name="barcodeData"> Распарсенные данные штрихкода для поиска </param>
		/// <param name="ignoreBaseBarcodes"> Признак того, что надо игнорировать основной штрих-код товара </param>
		/// <param name="quickSelectProduct"> Признак того, что надо автоматически выбирать один продукт, адекватный для сканируемого штрих-кода </param>
		/// <param name="ignoreQuantityPolicy"> Признак того, что надо игнорировать ограничения на дробность/целочисленность для этого товара </param>
		/// <param name="withBarcodeCache"> Признак того, что надо использовать для поиска кэш штрих-кодов </param>
		/// <returns> Коллекция упакованных товаров </returns>
		public static PackedProductCollection FindEverywhere(BarcodeData barcodeData, bool ignoreBaseBarcodes, bool quickSelectProduct, bool ignoreQuantityPolicy, bool withBarcodeCache)
		{
			return Invoke(() =>
			{
				return ProductsManagerInt.FindEverywhere(barcodeData, ignoreBaseBarcodes, quickSelectProduct, ignoreQuantityPolicy, withBarcodeCache, new BarcodeSearchContext());
			});
		}

		/// <summary> Глобально поиск товара по штрих-коду в справочнике товаров, с включением дополнительной проверки на предмет штрих-кодов упаковок</summary>
		/// <param name="barcode"> Штрих-код для поиска </param>
		/// <param name="ignoreBaseBarcodes"> Признак того, что надо игнорировать основной штрих-код товара </param>
		/// <param name="quickSelectProduct"> Признак того, что надо автоматически выбирать один продукт, адекватный для сканируемого штрих-кода </param>
		/// <param name="ignoreQuantityPolicy"> Признак того, что надо игнорировать ограничения на дробность/целочисленность для этого товара </param>
		/// <param name="searchContext">Контекст поиска</param>
		/// <returns> Коллекция упакованных товаров </returns>
		[Intellisense(false)]
		public static PackedProductCollection FindEverywhereInt(string barcode, bool ignoreBaseBarcodes, bool quickSelectProduct, bool ignoreQuantityPolicy, BarcodeSearchContext searchContext)
		{
			return Invoke(() =>
			{
				// The caller-supplied searchContext is passed through unchanged. This lets one
				// context be shared across several chained searches, unlike the public overloads,
				// which each create a new context.
				return ProductsManagerInt.FindEverywhere(barcode, ignoreBaseBarcodes, quickSelectProduct, ignoreQuantityPolicy, true, searchContext);
			});
		}

		#endregion

		[Intellisense(false)]
		public static void Deinitialize()
		{
			// Not wrapped in Invoke, so it runs without the catalogue lock even during an
			// exchange.
			ProductsManagerInt.Deinitialize();
		}

		[Intellisense(false)]
		public static string GetFullVersion()
		{
			// Not wrapped in Invoke: the version string is read without waiting for a running
			// update.
			return ProductsManagerInt.GetFullVersion();
		}

		[Intellisense(false)]
		public static DateTime GetLastChangedDate()
		{
			return Invoke(() =>
			{
				return ProductsManagerInt.GetLastChangedDate();
			});
		}

		[Intellisense(false)]
		public static void AddToCache(Product product)
		{
			Invoke(() =>
			{
				ProductsManagerInt.AddToCache(product);
				// Dummy result to fit ExecuteFunction. The value is discarded.
				return 0;
			});
		}

		[Intellisense(false)]
		public static void AddToCache(PackedProduct packedProduct)
		{
			Invoke(() =>
			{
				ProductsManagerInt.AddToCache(packedProduct);
				return 0;
			});
		}

		/// <summary> Глобально ищет товар на сервере </summary>
		/// <param name="code"> Код товара (артикул, основной или дополнительный штриход) </param>
		/// <param name="ignoreBaseBarcodes"> Игнорировать основной штрихкод товара </param>
		/// <param name="ignoreQuantityPolicy"> Игнорировать дробность количества товара </param>
		/// <param name="quickSearch"> Возвращать только первый найденный товар </param>
		/// <param name="inclClassificators"> Включить идентификаторы заключительных структурных единиц </param>
		/// <param name="exclClassificators"> Исключить идентификаторы заключительных структурных единиц </param>
		/// <returns> Коллекция упакованных товаров по заданному штрихкоду </returns>
		public static PackedProductCollection FindOnServerByIdentity(string code, bool ignoreBaseBarcodes, bool ignoreQuantityPolicy, bool quickSearch, StringCollection inclClassificators, StringCollection exclClassificators)
		{
			// A null modeStr means a request with no special semantics.
			return FindOnServerByIdentity(code, ignoreBaseBarcodes, ignoreQuantityPolicy, quickSearch, inclClassificators, exclClassificators, null);

		}

		/// <summary> Глобально ищет товар на сервере </summary>
		/// <param name="code"> Код товара (артикул, основной или дополнительный штриход) </param>
		/// <param name="ignoreBaseBarcodes"> Игнорировать основной штрихкод товара </param>
		/// <param name="ignoreQuantityPolicy"> Игнорировать дробность количества товара </param>
		/// <param name="quickSearch"> Возвращать только первый найденный товар </param>
		/// <param name="inclClassificators"> Включить идентификаторы заключительных структурных единиц </param>
		/// <param name="exclClassificators"> Исключить идентификаторы заключительных структурных единиц </param>
		/// <param name="modeStr"> Строка, описывающая возможную специальную семантику запроса (пока только ADDR) </param>
		/// <returns> Коллекция упакованных товаров по заданному штрихкоду </returns>
		public static PackedProductCollection FindOnServerByIdentity(string code, bool ignoreBaseBarcodes, bool ignoreQuantityPolicy, bool quickSearch, StringCollection inclClassificators, StringCollection exclClassificators, string modeStr)
		{
			return Invoke(() =>
				{
					return ProductsManagerInt.FindOnServerByIdentity(code, ignoreBaseBarcodes, ignoreQuantityPolicy, quickSearch, inclClassificators, exclClassificators, modeStr);
				});
		}

		/// <summary> Глобально ищет товар на сервере </summary>
		/// <param name="barcodeData"> Код товара (артикул, основной или дополнительный штриход) </param>
		/// <param name="ignoreBaseBarcodes"> Игнорировать основной штрихкод товара </param>
		/// <param name="ignoreQuantityPolicy"> Игнорировать дробность количества товара </param>
		/// <param name="quickSearch"> Возвращать только первый найденный товар </param>
		/// <param name="inclClassificators"> Включить идентификаторы заключительных структурных единиц </param>
		/// <param name="exclClassificators"> Исключить идентификаторы заключительных структурных единиц </param>
		/// <returns> Коллекция упакованных товаров по заданному штрихкоду </returns>
		public static PackedProductCollection FindOnServerByIdentity(BarcodeData barcodeData, bool ignoreBaseBarcodes, bool ignoreQuantityPolicy, bool quickSearch, StringCollection inclClassificators, StringCollection exclClassificators)
		{
			return FindOnServerByIdentity(barcodeData, ignoreBaseBarcodes, ignoreQuantityPolicy, quickSearch, inclClassificators, exclClassificators, null);
		}

		/// <summary> Глобально ищет товар на сервере </summary>
		/// <param name="barcodeData"> Код товара (артикул, основной или дополнительный штриход) </param>
		/// <param name="ignoreBaseBarcodes"> Игнорировать основной штрихкод товара </param>
		/// <param name="ignoreQuantityPolicy"> Игнорировать дробность количества товара </param>
		/// <param name="quickSearch"> Возвращать только первый найденный товар </param>
		/// <param name="inclClassificators"> Включить идентификаторы заключительных структурных единиц </param>
		/// <param name="exclClassificators"> Исключить идентификаторы заключительных структурных единиц </param>
		/// <param name="modeStr"> Строка, описывающая возможную специальную семантику запроса (пока только ADDR) </param>
		/// <returns> Коллекция упакованных товаров по заданному штрихкоду </returns>
		public static PackedProductCollection FindOnServerByIdentity(BarcodeData barcodeData, bool ignoreBaseBarcodes, bool ignoreQuantityPolicy, bool quickSearch, StringCollection inclClassificators, StringCollection exclClassificators, string modeStr)
		{
			return Invoke(() =>
			{
				return ProductsManagerInt.FindOnServerByIdentity(barcodeData, ignoreBaseBarcodes, ignoreQuantityPolicy, quickSearch, inclClassificators, exclClassificators, modeStr);
			});
		}

		/// <summary> Ищет по штриходу основной упаковки </summary>
		/// <param name="barcode"> Искомый штрих-код </param>
		/// <param name="quick"> Признак того, что надо при первом же вхождени перестать дальше искать </param>
		/// <returns> Коллекция упакованных товаров, нашедшихся по указанному штриходу </returns>
		public static PackedProductCollection FindByProductBarcode(string barcode, bool quick)
		{
			return Invoke(() =>
				{
					return ProductsManagerInt.FindByProductBarcode(barcode, quick);
				});
		}

		/// <summary> Ищет по штриходу основной упаковки </summary>
		/// <param name="barcodeData"> Распарсенные данные штрихкода для поиска </param>
		/// <param name="quick"> Признак того, что надо при первом же вхождени перестать дальше искать </param>
		/// <returns> Коллекция упакованных товаров, нашедшихся по указанному штриходу </returns>
		public static PackedProductCollection FindByProductBarcode(BarcodeData barcodeData, bool quick)
		{
			return Invoke(() =>
				{
					return ProductsManagerInt.FindByProductBarcode(barcodeData, quick);
				});
		}

		/// <summary> Ищет продукт по идентификатору товара </summary>
		/// <param name="id">Идентификатор товара</param>
		/// <returns>Экземпляр продукта или null, если товар не найден</returns>
		public static Product FindById(string id)
		{
			return Invoke(() =>
			{
				return ProductsManagerInt.FindById(id);
			});
		}

		/// <summary> Ищет продукт по идентификатору товара и идентификатору упаковки, при необходимости предварительно выполняется поиск продукта на сервере,
		/// если он его еще не содержит. </summary>
		/// <param name="productId">Идентификатор товара</param>
		/// <param name="packingId">Идентификатор упаковки</param>
		/// <returns>Соответствующий документу экземпляр продукта или null, если продукт не найден</returns>
		public static Product FindByIds(string productId, string packingId)
		{
			// Server search is enabled by default. Call the three-argument overload to look only
			// locally.
			return FindByIds(productId, packingId, true);
		}

		/// <summary> Ищет продукт по идентификатору товара и идентификатору упаковки, при необходимости предварительно выполняется поиск продукта на сервере,
		/// если он его еще не содержит. </summary>
		/// <param name="productId">Идентификатор товара</param>
		/// <param name="packingId">Идентификатор упаковки</param>
		/// <param name="searchOnServer">Признак того, что выполнять ли поиск на сервере</param>
		/// <returns>Соответствующий документу экземпляр продукта или null, если продукт не найден</returns>
		public static Product FindByIds(string productId, string packingId, bool searchOnServer)
		{
			return Invoke(() =>
			{
				return ProductsManagerInt.FindByIds(productId, packingId, searchOnServer);
			});
		}

		[Intellisense(false)]
		public static void SetDocumentItemsForCaching(IList docItems)
		{
			Invoke(() =>
			{
				ProductsManagerInt.SetDocumentItemsForCaching(docItems);
				return 0;
			});
		}

		[Intellisense(false)]
		public static void ResetDocumentItemsForCaching()
		{
			Invoke(() =>
			{
				ProductsManagerInt.ResetDocumentItemsForCaching();
				return 0;
			});
		}

		[Intellisense(false)]
		public static void CacheProductsByIds(IList docItems)
		{
			Invoke(() =>
			{
				// The false second argument is fixed here, and callers of this wrapper cannot
				// change it.
				ProductsManagerInt.CacheProductsByIds(docItems, false);
				return 0;
			});
		}

		[Intellisense(false)]
		public static void CacheProductsByFirstDocumentItem(DocumentItem firstItem)
		{
			Invoke(() =>
			{
				ProductsManagerInt.CacheProductsByFirstDocumentItem(firstItem);
				return 0;
			});
		}

		/// <summary> Ищет упаковку товара по идентификатору товара и идентификатору упаковки </summary>
		/// <param name="productId">Идентификатор товара</param>
		/// <param name="packingId">Идентификатор упаковки</param>
		/// <returns>Соответствующий экземпляр упаковки или null, если упаковка не найдена</returns>
		public static Packing FindPackingById(string productId, string packingId)
		{
			return Invoke(() =>
			{
				return ProductsManagerInt.FindPackingById(productId, packingId);
			});
		}

		/// <summary> The model's form of the call (PackingCollection, shared with it): there deviceInfo names the device
		/// that asks the server; on the device the packing is looked up for this device. </summary>
		public static Packing FindPackingById(string productId, string packingId, DeviceInfo deviceInfo)
		{
			return FindPackingById(productId, packingId);
		}

		/// <summary> Ищет продукт по индексу </summary>
		/// <param name="index"> Индекс искомого продукта </param>
		/// <returns> Один из находящихся в коллекции продуктов </returns>
		public static Product FindByIndex(int index)
		{
			return Invoke(() =>
				{
					return ProductsManagerInt.FindByIndex(index);
				});
		}

		[Intellisense(false)]
		public static Product GetActualProductObject(Product p)
		{
			return Invoke(() =>
				{
					return ProductsManagerInt.GetActualProductObject(p);
				});
		}

		/// <summary> Глобально ищет штрих-код упаковки </summary>
		/// <param name="barcode">Искомый штрих-код</param>		
		/// <returns> Если штрих-код найден и однозначно определяет упаковку - вернет упаковку, иначе - товар и одну из его упаковок или null </returns>
		public static PackedProductCollection FindByPackingBarcode(string barcode)
		{
			return Invoke(() =>
				{
					// Fresh context per call, as in the other public barcode searches.
					return ProductsManagerInt.FindByPackingBarcode(barcode, new BarcodeSearchContext());
				});
		}

		/// <summary> Глобально ищет штрих-код упаковки </summary>
		/// <param name="barcodeData"> Распарсенные данные искомого штрихкода </param>		
		/// <returns> Если штрих-код найден и однозначно определяет упаковку - вернет упаковку, иначе - товар и одну из его упаковок или null </returns>
		public static PackedProductCollection FindByPackingBarcode(BarcodeData barcodeData)
		{
			return Invoke(() =>
				{
					return ProductsManagerInt.FindByPackingBarcode(barcodeData, new BarcodeSearchContext());
				});
		}

		/// <summary> Глобально ищет штрих-код упаковки, в том числе по общим шаблонам </summary>
		/// <param name="barcode">Искомый штрих-код</param>
		/// <param name="quick"> Признак того, что надо при первом же вхождени перестать дальше искать </param>
		/// <param name="withCommonTemplates"> Признак того, что надо учитывать общие шаблоны из справочника ШК </param>
		/// <returns> Коллекция упакованных товаров </returns>
		public static PackedProductCollection FindByPackingBarcode(string barcode, bool quick, bool withCommonTemplates)
		{
			return Invoke(() =>
				{
					return ProductsManagerInt.FindByPackingBarcode(barcode, quick, withCommonTemplates, new BarcodeSearchContext());
				});
		}

		/// <summary> Глобально ищет штрих-код упаковки, в том числе по общим шаблонам </summary>
		/// <param name="barcodeData"> Распарсенные данные искомого штрихкода </param>
		/// <param name="quick"> Признак того, что надо при первом же вхождени перестать дальше искать </param>
		/// <param name="withCommonTemplates"> Признак того, что надо учитывать общие шаблоны из справочника ШК </param>
		/// <returns> Коллекция упакованных товаров </returns>
		public static PackedProductCollection FindByPackingBarcode(BarcodeData barcodeData, bool quick, bool withCommonTemplates)
		{
			return Invoke(() =>
				{
					return ProductsManagerInt.FindByPackingBarcode(barcodeData, quick, withCommonTemplates, new BarcodeSearchContext());
				});
		}

		/// <summary> Глобально ищет штрих-код упаковки, в том числе по общим шаблонам </summary>
		/// <param name="barcode">Искомый штрих-код</param>
		/// <param name="quick"> Признак того, что надо при первом же вхождени перестать дальше искать </param>
		/// <param name="withCommonTemplates"> Признак того, что надо учитывать общие шаблоны из справочника ШК </param>
		/// <param name="searchContext">Контекст поиска</param>
		/// <returns> Коллекция упакованных товаров </returns>
		[Intellisense(false)]
		public static PackedProductCollection FindByPackingBarcodeInt(string barcode, bool quick, bool withCommonTemplates, BarcodeSearchContext searchContext)
		{
			return Invoke(() =>
			{
				return ProductsManagerInt.FindByPackingBarcode(barcode, quick, withCommonTemplates, searchContext);
			});
		}

		/// <summary> Глобально ищет штрих-код упаковки, в том числе по общим шаблонам </summary>
		/// <param name="barcodeData"> Распарсенные данные искомого штрихкода </param>
		/// <param name="quick"> Признак того, что надо при первом же вхождени перестать дальше искать </param>
		/// <param name="withCommonTemplates"> Признак того, что надо учитывать общие шаблоны из справочника ШК </param>
		/// <param name="searchContext">Контекст поиска</param>
		/// <returns> Коллекция упакованных товаров </returns>
		[Intellisense(false)]
		public static PackedProductCollection FindByPackingBarcodeInt(BarcodeData barcodeData, bool quick, bool withCommonTemplates, BarcodeSearchContext searchContext)
		{
			return Invoke(() =>
			{
				return ProductsManagerInt.FindByPackingBarcode(barcodeData, quick, withCommonTemplates, searchContext);
			});
		}

		/// <summary> Проверяет, доступен ли функционал глобального поиска </summary>
		/// <param name="serverSearch"> Нужно ли учитывать возможность подключения к серверу </param>
		/// <param name="onlyByNames">Признак того, что отрабатывать только случаи поиска по префиксу, раскладке рус/англ сообщений и поиску по содержанию</param>
		/// <returns> true - если поиск можно выполнять </returns>
		public static bool IsSearchAvailable(bool serverSearch, bool onlyByNames)
		{
			return Invoke(() =>
				{
			// Runs under the read lock during an exchange, so the availability check also waits
			// for a running update.
			return ProductsManagerInt.IsSearchAvailable(serverSearch, onlyByNames);
				});
		}

		/// <summary> Ищет список товаров для заданного запроса </summary>
		/// <param name="query">Текст запроса</param>
		/// <returns>Список найденных совпадений</returns>
		[Intellisense(false)]
		public static IList SearchLookupOffsets(string query)
		{
			return Invoke(() =>
			{
				// The public name says "Offsets", but the call goes to SearchLookup.
				return ProductsManagerInt.SearchLookup(query);
			});
		}

		/// <summary> Обновление информации об упаковках и товарах из онлайна </summary>
		[Intellisense(false)]
		public static void Update()
		{
			// Not wrapped in Invoke. It neither waits on the gate nor takes the read lock, so any
			// exclusion from lookups has to be arranged by whoever runs it.
			ProductsManagerInt.Update();
		}

		[Intellisense(false)]
		public static bool IsInitialized
		{
			get
			{
				return Invoke(() =>
				{
					return ProductsManagerInt.IsInitialized;
				});
			}
		}

		[Intellisense(false)]
		public static void PackProduct(Product product, PackedProductCollection packedProducts, bool ignoreQuantityPolicy, bool onlyBasePack)
		{
			Invoke(() =>
			{
				ProductsManagerInt.PackProduct(product, packedProducts, ignoreQuantityPolicy, onlyBasePack);
				return 0;
			});
		}

		[Intellisense(false)]
		public static void PackProduct(Product product, PackedProductCollection packedProducts, bool ignoreQuantityPolicy, bool onlyBasePack, bool noRepeats)
		{
			Invoke(() =>
			{
				ProductsManagerInt.PackProduct(product, packedProducts, ignoreQuantityPolicy, onlyBasePack, noRepeats);
				return 0;
			});
		}

		/// <summary> Ищет товары по штриходу </summary>
		/// <param name="code">Искомый штрих-код</param>
		/// <returns> Если штрих-код найден и однозначно определяет упаковку - вернет упаковку, иначе - товар и одну из его упаковок или null </returns>
		public static PackedProductCollection FindByMarkingAndId(string code)
		{
			// By default the search is neither quick nor restricted to base barcodes.
			return FindByMarkingAndId(code, false, false);
		}

		/// <summary> Ищет товары по штриходу </summary>
		/// <param name="code">Искомый штрих-код</param>
		/// <param name="onlyBase">Признак того, что учитывать ли только основные ШК</param>
		/// <returns> Если штрих-код найден и однозначно определяет упаковку - вернет упаковку, иначе - товар и одну из его упаковок или null </returns>
		public static PackedProductCollection FindByMarkingAndId(string code, bool onlyBase)
		{
			// Quick search stays off, so every match is collected.
			return FindByMarkingAndId(code, false, onlyBase);
		}

		/// <summary> Ищет товары по штриходу </summary>
		/// <param name="code">Искомый штрих-код</param>
		/// <param name="quick">Признак того, надо при первом же вхождени перестать дальше искать</param>
		/// <param name="onlyBase">Признак того, что учитывать ли только основные ШК</param>
		/// <returns> Если штрих-код найден и однозначно определяет упаковку - вернет упаковку, иначе - товар и одну из его упаковок или null </returns>
		public static PackedProductCollection FindByMarkingAndId(string code, bool quick, bool onlyBase)
		{
			return Invoke(() =>
				{
					return ProductsManagerInt.FindByMarkingAndId(code, quick, onlyBase);
				});
		}

		#endregion

		/// <summary> Обновляет информацию о новых товарах, если они разрешены в документе </summary>
		[Intellisense(false)]
		public static void UpdateNewProducts()
		{
			Invoke(() =>
			{
				ProductsManagerInt.UpdateNewProducts();
				return 0;
			});
		}

		/// <summary> Сохраняет введенные новые товары </summary>
		[Intellisense(false)]
		public static void PersistNewProducts()
		{
			Invoke(() =>
			{
				ProductsManagerInt.PersistNewProducts();
				return 0;
			});
		}

		/// <summary> Сбрасывает кэши и очищает список новых упаковок </summary>
		[Intellisense(false)]
		public static void ClearCache()
		{
			Invoke(() =>
			{
				ProductsManagerInt.ClearCache();
				return 0;
			});
		}

		/// <summary> Конверитрует настраиваемые поля в типы, в соответствии с записями в элементах настроек, по типу документа </summary>
		/// <param name="product">Объект продукта</param>
		/// <param name="docType">Тип документа</param>
		[Intellisense(false)]
		public static void ConvertFields(PackedProduct product, DocumentType docType)
		{
			Invoke(() =>
			{
				ProductsManagerInt.ConvertFields(product, docType);
				return 0;
			});
		}

		#region Тупо фильтры для эскизируемости

		/// <summary> Фильтрует по идентификатору </summary>
		/// <param name="identity">Идентификатор фильтра</param>
		/// <returns>Отфильтрованный список смещений товара</returns>
		[Intellisense(false)]
		public static Compact.PackedProductsOffsetList FilterByIdentity(string identity)
		{
			return Invoke(() =>
				{
					return ProductsManagerInt.FilterByIdentity(identity);
				});
		}

		/// <summary> Фильтрует по соответствию идентификаторов для загрузки </summary>
		/// <param name="identity">Идентификатор фильтра</param>
		/// <param name="first">Первый фильтр</param>
		/// <param name="second">Второй фильтр</param>
		/// <param name="third">Третий фильтр</param>
		/// <returns>Отфильтрованный список смещений товара</returns>
		[Intellisense(false)]
		public static Compact.PackedProductsOffsetList FilterByIdentity(string identity, Compact.IProductsAccessor first, Compact.IProductsAccessor second, Compact.IProductsAccessor third)
		{
			return Invoke(() =>
			{
				return ProductsManagerInt.FilterByIdentity(identity, first, second, third);
			});
		}

		#endregion // Тупо фильтры для эскизируемости

		#region Вещи для обновления из Арка

		/// <summary> Обновляет справочник из файлов, созданных Арком </summary>
		[Intellisense(false)]
		public static void UpdateFromArc()
		{
			// A missing file throws by default. Pass false to get a false result instead.
			UpdateFromArc(true);
		}

		/// <summary> Обновляет справочник из файлов, созданных Арком </summary>
		/// <param name="throwIfNotExist">Признак того, надо ли кидать исключение, если нет файла</param>
		/// <returns>Признак того, что обновление произошло</returns>
		[Intellisense(false)]
		public static bool UpdateFromArc(bool throwIfNotExist)
		{
			// Runs under the read lock like any lookup. It therefore does not exclude other
			// lookups during an exchange; only LockForUpdate gives exclusive access.
			return Invoke(() =>
				{
					return ProductsManagerInt.UpdateFromArc(throwIfNotExist);
				});
		}

		#endregion // Вещи для обновления из Арка

		#region Свойства

		/// <summary> Заглушка неизвестного продукта </summary>
		public static Product UnknownProduct
		{
			// Read without Invoke, so it never waits on an update.
			get { return ProductsManagerInt.UnknownProduct; }
		}

		/// <summary> Версия справочника </summary>
		[Intellisense(false)]
		public static string Version
		{
			get
			{
				return Invoke(() =>
				{
					return ProductsManagerInt.Version;
				});
			}
		}

		/// <summary> Коллекция новых товаров, введённых пользователем </summary>
		public static ProductCollection NewProducts
		{
			get
			{
				return Invoke(() =>
				{
					// The collection reference is returned after the read lock is released, so
					// anything the caller does with it afterwards happens outside the lock.
					return ProductsManagerInt.NewProducts;
				});
			}
		}

		/// <summary> Количество новых упакованных товаров, введённых пользователем </summary>
		public static int NewPackedProductsCount
		{
			get
			{
				return Invoke(() =>
				{
					return ProductsManagerInt.NewPackedProductsCount;
				});
			}
		}

		/// <summary> Возвращает количество товаров-упаковок в справочнике </summary>
		public static int Count
		{
			get
			{
				return Invoke(() =>
				{
					return ProductsManagerInt.Count;
				});
			}
		}

		/// <summary> Признак того, что будем использовать расширенный кэш по действияию с товарами </summary>
		[Intellisense(false)]
		public static bool UseProductsCacheByDocumentItem
		{
			get
			{
				// Bound directly to the application setting. It is evaluated on every read and
				// takes no lock.
				return MainApp.ServerSideInventory;
			}
		}

		#endregion // Свойства

		#region Не нашли более красивого способа внедрения в старый код и избежания private свойств в кандидатах

		/// <summary> Обновляет структуру поиска </summary>
		[Intellisense(false)]
		public static void UpdateTrie()
		{
			Invoke(() =>
			{
				ProductsManagerInt.UpdateTrie();
				return 0;
			});
		}

		#endregion // Не нашли более красивого способа внедрения в старый код и избежания private свойств в кандидатах

		#region @ProductFilesUpdater: Пока является внутренними для ProductFilesUpdater

		[Intellisense(false)]
		public static void RemoveUpdate()
		{
			// No Invoke wrapper. It takes no lock, so the caller has to coordinate it with any
			// running lookups and updates.
			ProductsManagerInt.RemoveUpdate();
		}

		[Intellisense(false)]
		public static bool NeedToLoadFullBook(string serverVersion)
		{
			// Compares against the given server version without taking the catalogue lock.
			return ProductsManagerInt.NeedToLoadFullBook(serverVersion);
		}
		#endregion

		#region Блок для DocumentProducts

		[Intellisense(false)]
		public static bool IsDocumentProductExists()
		{
			return Invoke(() =>
			{
				return ProductsManagerInt.IsDocumentProductExists();
			});
		}

		[Intellisense(false)]
		public static void ClearDocumentProducts()
		{
			Invoke(() =>
			{
				ProductsManagerInt.ClearDocumentProducts();
				return 0;
			});
		}

		[Intellisense(false)]
		public static void UpdateDocumentTrie(Document doc)
		{
			Invoke(() =>
			{
				ProductsManagerInt.UpdateDocumentTrie(doc);
				return 0;
			});
		}

		[Intellisense(false)]
		public static PackedProductCollection FindByProductBarcodeInDocumentProducts(string barcode, bool quick)
		{
			return Invoke(() =>
			{
				return ProductsManagerInt.FindByProductBarcodeInDocumentProducts(barcode, quick);
			});
		}

		[Intellisense(false)]
		public static PackedProductCollection FindByPackingBarcodeInDocumentProducts(string barcode, bool quick)
		{
			return Invoke(() =>
			{
				return ProductsManagerInt.FindByPackingBarcodeInDocumentProducts(barcode, quick);
			});
		}

		[Intellisense(false)]
		public static PackedProductCollection FindByMarkingAndIdInDocumentProducts(string code, bool quick, bool onlyBase)
		{
			return Invoke(() =>
			{
				return ProductsManagerInt.FindByMarkingAndIdInDocumentProducts(code, quick, onlyBase);
			});
		}

		[Intellisense(false)]
		public static PackedProductCollection FindByProductBarcodeInDocumentProducts(BarcodeData barcodeData, bool quick)
		{
			return Invoke(() =>
			{
				return ProductsManagerInt.FindByProductBarcodeInDocumentProducts(barcodeData, quick);
			});
		}

		[Intellisense(false)]
		public static PackedProductCollection FindByPackingBarcodeInDocumentProducts(BarcodeData barcodeData, bool quick)
		{
			return Invoke(() =>
			{
				return ProductsManagerInt.FindByPackingBarcodeInDocumentProducts(barcodeData, quick);
			});
		}

		[Intellisense(false)]
		public static PackedProductCollection FindEverywhereInDocumentProducts(string barcode, bool ignoreBaseBarcodes, bool quickSelectProduct, bool ignoreQuantityPolicy)
		{
			return Invoke(() =>
			{
				return ProductsManagerInt.FindEverywhereInDocumentProducts(barcode, ignoreBaseBarcodes, quickSelectProduct, ignoreQuantityPolicy);
			});
		}

		[Intellisense(false)]
		public static PackedProductCollection FindEverywhereInDocumentProducts(BarcodeData barcodeData, bool ignoreBaseBarcodes, bool quickSelectProduct, bool ignoreQuantityPolicy)
		{
			return Invoke(() =>
			{
				return ProductsManagerInt.FindEverywhereInDocumentProducts(barcodeData, ignoreBaseBarcodes, quickSelectProduct, ignoreQuantityPolicy);
			});
		}

		[Intellisense(false)]
		public static string GetDocumentProductsFileName(string docId)
		{
			// Only builds a file name from docId, so no lock is taken.
			return ProductsManagerInt.GetDocumentProductsFileName(docId);
		}

		#endregion // Блок для DocumentProducts

	}
}
