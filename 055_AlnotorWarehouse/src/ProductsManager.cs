/*
 * Static entry point for product lookups. Initialize registers an IProductsManager, and each
 * lookup forwards to it after checking that it is set and, for string arguments, turning null into
 * an empty string. Calls made before Initialize throw. The class also owns two shared objects: the
 * lazily built UnknownProduct placeholder with id "*", which FindByIds answers itself without
 * reaching the manager, and the NewProducts collection.
 */
using Alnotor.Barcoding;
using System;
namespace Alnotor.Warehouse
{
    /// <summary>
    /// Менеджер получения информации по товарам
    /// </summary>
    public class ProductsManager
    {
        /// <summary>
        /// The single backing manager for the whole process; Initialize replaces it, and all later
        /// calls go to the new one.
        /// </summary>
        static IProductsManager currentmanager;
        /// <summary>
        /// Инициализация менеджера.
        /// </summary>
        /// <param name="manager"></param>
        public static void Initialize(IProductsManager manager)
        {
            currentmanager = manager;
        }

        public static Product FindByIds(string productId, string packingId, DeviceInfo deviceInfo, string docId)
        {
            // This check comes first, so even lookups of the placeholder fail before Initialize.
            if (currentmanager == null) throw new Exception("Менеджер получения номенклатуры не инициализирован.");
            if (productId == null) productId = "";
            if (packingId == null) packingId = "";

            // Requests for the placeholder are answered locally. A missing packing is created on
            // the spot, with the requested id as both id and name and one unit, and added to the
            // shared placeholder. So FindByIds("*", "box") adds a "box" packing once and later
            // calls reuse it; a null packing id becomes "" and is added the same way.
            if (productId == UnknownProduct.Id)
            {
                if (UnknownProduct.Packings.FindById(packingId) == null)
                {
                    Packing p = new Packing();
                    p.Id = packingId;
                    p.Name = packingId;
                    p.UnitsQuantity = 1;
                    p.Barcode = "";
                    UnknownProduct.Packings.Add(p);
                }
                return UnknownProduct;
            }
            return currentmanager.FindByIds(productId, packingId, deviceInfo, docId);
        }
        internal static Packing FindPackingById(string productId, string packingId, DeviceInfo deviceInfo)
        {
            if (currentmanager == null) throw new Exception("Менеджер получения номенклатуры не инициализирован.");
            if (productId == null) productId = "";
            if (packingId == null) packingId = "";

            // Unlike FindByIds, this gives the placeholder id no special handling; the request
            // goes straight to the manager.
            return currentmanager.FindPackingById(productId, packingId, deviceInfo);
        }

        public static void Register(Product product, DeviceInfo di)
        {
            if (currentmanager == null) throw new Exception("Менеджер получения номенклатуры не инициализирован.");
            currentmanager.Register(product, di);
        }

        /// <summary>
        /// One collection shared by all callers for the lifetime of the process.
        /// </summary>
        static readonly ProductCollection newProducts = new ProductCollection();

        /// <summary>
        /// Products users created outside a session (packings with "new_" ids are looked up here).
        /// </summary>
        public static ProductCollection NewProducts
        {
            get { return newProducts; }
        }

        static Product unknownProduct;
        public static Product UnknownProduct
        {
            get
            {
                // Built on first access and reused afterwards, so every caller gets the same
                // instance and packings added by FindByIds stay on it. It starts with one packing
                // of one unit, which is also its base packing.
                if (unknownProduct != null) return unknownProduct;
                unknownProduct = new Product();
                unknownProduct.Id = "*";
                unknownProduct.Marking = "";
                unknownProduct.Barcode = "";
                unknownProduct.Name = "неизвестный товар";
                Packing p = new Packing();
                p.Id = "шт";
                p.Name = "шт";
                p.UnitsQuantity = 1;
                p.Barcode = "";
                unknownProduct.Packings.Add(p);
                unknownProduct.BasePackingId = "шт";
                return unknownProduct;
            }
        }

        public static Product FindById(string productId)
        {
            if (currentmanager == null) throw new Exception("Менеджер получения номенклатуры не инициализирован.");
            if (productId == null) productId = "";

            return currentmanager.FindById(productId);
        }

        public static Product FindByIndex(int index)
        {
            if (currentmanager == null) throw new Exception("Менеджер получения номенклатуры не инициализирован.");
            // Negative indexes return null without asking the manager.
            if (index < 0) return null;
            return currentmanager.FindByIndex(index);
        }

        /// <summary>
        /// Поиск кода маркировки;
        /// </summary>
        /// <param name="code"></param>
        /// <param name="quick">если true, то не дожидается получения номенклатуры с сервера, а сразу возвращает null </param>
        /// <param name="onlyBase"></param>
        /// <returns></returns>
        public static PackedProductCollection FindByMarkingAndId(string code, bool quick = false, bool onlyBase=false)
        {
            if (currentmanager == null) throw new Exception("Менеджер получения номенклатуры не инициализирован.");
            if (code == null) code = "";

            return currentmanager.FindByMarkingAndId(code, quick, onlyBase);
        }

        public static PackedProductCollection FindByPackingBarcode(string barcode, bool quick = false, bool withCommonTemplates = true)
        {
            if (currentmanager == null) throw new Exception("Менеджер получения номенклатуры не инициализирован.");
            if (barcode == null) barcode = "";

            return currentmanager.FindByPackingBarcode(barcode, quick, withCommonTemplates);
        }

        public static PackedProductCollection FindByPackingBarcode(BarcodeData barcodeData, bool quick = false, bool withCommonTemplates = true)
        {
            if (currentmanager == null) throw new Exception("Менеджер получения номенклатуры не инициализирован.");

            // The BarcodeData overloads pass their argument through without substituting anything
            // for null.
            return currentmanager.FindByPackingBarcode(barcodeData, quick, withCommonTemplates);
        }


        public static int FindIndexByProductId(string productId)
        {
            if (currentmanager == null) throw new Exception("Менеджер получения номенклатуры не инициализирован.");
            if (productId == null) productId = "";

            // The result is whatever index the manager reports; no range check is done here.
            return currentmanager.FindIndexByProductId(productId);
        }

        public static ProductCollection FindByBarcode(string barcode)
        {
            if (currentmanager == null) throw new Exception("Менеджер получения номенклатуры не инициализирован.");
            if (barcode == null) barcode = "";

            return currentmanager.FindByBarcode(barcode);
        }

        public static ProductCollection FindByBarcode(BarcodeData barcodeData)
        {
            if (currentmanager == null) throw new Exception("Менеджер получения номенклатуры не инициализирован.");

            return currentmanager.FindByBarcode(barcodeData);
        }

        public static PackedProductCollection FindByQuery(string query)
        {
            if (currentmanager == null) throw new Exception("Менеджер получения номенклатуры не инициализирован.");
            if (query == null) query = "";

            return currentmanager.FindByQuery(query);
        }

        public static ProductCollection FindByName(string name)
        {
            if (currentmanager == null) throw new Exception("Менеджер получения номенклатуры не инициализирован.");
            if (name == null) name = "";

            return currentmanager.FindByName(name);
        }

        public static ProductCollection FindByMarking(string marking)
        {
            if (currentmanager == null) throw new Exception("Менеджер получения номенклатуры не инициализирован.");
            if (marking == null) marking = "";

            return currentmanager.FindByMarking(marking);
        }

    }
}
