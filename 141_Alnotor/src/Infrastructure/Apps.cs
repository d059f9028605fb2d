/*
 * Builds a fixed catalogue of licensable application editions once per process and answers lookups
 * against it. The static constructor calls CreateAppsList, which fills the private appsList
 * collection and the public static properties in one pass. That pass links tiers of each product
 * line through ParentId, Level and AddDerived calls on the App objects. Callers read a named
 * edition from a property, take the whole collection from GetDefaultAppsList, or resolve an
 * edition from an Id, a name, a marking string or a free-text description. The marking and
 * description lookups walk appsList in insertion order, so the order of Add calls decides which
 * entry wins when several match.
 */
namespace Alnotor.Infrastructure
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The class is static and never instantiated; all its state sits in static members that the
    /// static constructor sets up. The first read of any property or the first call of any method
    /// triggers the full catalogue build. Reading one of the const marking parts does not trigger
    /// it, because C# compiles constants into the calling code.
    /// </summary>
    public static class Apps
    {

        #region Constants

        /// <summary>
        /// Ритейл "Магазин 15"
        /// </summary>
        public const string MAIN_MARKING_PART_OF_RETAIL = "RTL15";

        /// <summary>
        /// ЕГАИС
        /// </summary>
        public const string MAIN_MARKING_PART_OF_EGAIS = "EGAIS";

        /// <summary>
        /// ЕГАИС 3.0
        /// </summary>
        public const string MAIN_MARKING_PART_OF_EGAIS3 = "EGAIS3";
        
        /// <summary>
        /// Складская обработка
        /// </summary>
        public const string MAIN_MARKING_PART_OF_WAREHOUSE = "WH15";

        /// <summary>
        /// Складская обработка RFID
        /// </summary>
        public const string MAIN_MARKING_PART_OF_WAREHOUSE_RFID = "WHR15";

        /// <summary>
        /// Web-Сервисы Склад
        /// </summary>
        public const string MAIN_MARKING_PART_OF_WAREHOUSE_WE = "WH15WE";

        /// <summary>
        /// Курьер
        /// </summary>
        public const string MAIN_MARKING_PART_OF_EXPRESS = "EXPR";

        /// <summary>
        /// Web-Сервисы Ритейл
        /// </summary>
        public const string MAIN_MARKING_PART_OF_RETAIL_WE = "RTL15WE";

        /// <summary>
        /// Проверка цен
        /// </summary>
        public const string MAIN_MARKING_PART_OF_PRICE_CHECKER = "PC15";

        /// <summary>
        /// МДЛП Security
        /// </summary>
        public const string MAIN_MARKING_PART_OF_MDLP_CLOUD = "MDLP";

        /// <summary>
        /// Кировка
        /// </summary>
        public const string MAIN_MARKING_PART_OF_CYRONIA = "KRV";

        /// <summary>
        /// Модуль обмена ТСД с платформой (МОТП и проч.)
        /// </summary>
        public const string MAIN_MARKING_PART_OF_MOTP = "MOTP";

        /// <summary>
        /// КИЗ
        /// </summary>
        public const string MAIN_MARKING_PART_OF_KIZ = "KIZ";

        #endregion

        #region Predefined Apps

        /// <summary>
        /// The one shared catalogue that every lookup here searches. It is assigned only in
        /// CreateAppsList and read afterwards. GetDefaultAppsList hands out this same object, so
        /// anything a caller adds to or removes from it is seen by FindById, FindByName,
        /// FindByMainMarkingPart and FindByDescription.
        /// </summary>
        private static AppCollection appsList;

        /// <summary>
        /// The runtime runs a static constructor at most once, before the first use of any static
        /// member, and blocks other threads until it finishes. If CreateAppsList throws, the error
        /// surfaces as TypeInitializationException, and every later use of Apps fails the same way
        /// for the rest of the process.
        /// </summary>
        static Apps()
        {
            // The properties get their values here and nowhere else, because their setters are
            // private and only CreateAppsList assigns them.
            CreateAppsList();
        }

        /// <summary>
        /// Builds every predefined edition in a fixed order. A typical block creates an App from an
        /// Id and a display name and sets Level, ParentId and MainMarkingPart. It then publishes
        /// the App through a property, links higher tiers to lower ones with AddDerived, and adds
        /// the entries to appsList. Objects referenced by a later block, such as RetailMini,
        /// WarehouseMini and the on-premise retail tiers, must be created before that block runs.
        /// The sequence of Add calls matters because the marking and description lookups scan
        /// appsList from first to last.
        /// </summary>
        private static void CreateAppsList()
        {
            // A new, empty collection. This method runs only from the static constructor, so
            // nothing from earlier state carries over.
            appsList = new AppCollection();
            
            //Инвентаризация
            App InventoryChecking = new App("25A63BEC-09B7-42F4-8B8F-4FEAFFAA24A6", "ZalvaVik: Инвентаризация товарная");
            // This edition and the property-management one below are created from an Id and a name
            // only. They get no Level, no ParentId and no MainMarkingPart, so they keep whatever
            // App's constructor leaves in those members.
            appsList.Add(InventoryChecking);
            Apps.InventoryChecking = InventoryChecking;

            //Учет имущества
            App InventoryCheckingCORP = new App("2784DFF5-5DF8-4ED9-A560-34FEBB7E5342", "Клеверенс: Учет имущества");
            // Here the property is assigned before the Add call, unlike the block above. Both
            // orders give the same result, because neither step reads the other.
            Apps.InventoryCheckingCORP = InventoryCheckingCORP;
            appsList.Add(InventoryCheckingCORP);

            //Розничная торговля
            App Retail = new App(
                "44005805-2DCA-45A7-9C34-0A07FDB3FE12",
                "Магазин 15, Мегамаркет")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            // Retail is the top tier of the on-premise retail line, with Level 100 and marking
            // part RTL15. The RetailFull property returns this same object. Retail is the first
            // entry with the RTL15 part, so FindByMainMarkingPart resolves every marking
            // containing RTL15 to this edition.
            Apps.Retail = Retail;
            // Retail must be in the list before the child editions below. Those children take its
            // Id as ParentId, and later cloud blocks read it back through RetailFull.
            appsList.Add(Retail);

            //Розничная торговля
            appsList.Add(new App("0FF01A48-70B1-4D9F-ADB6-68A7BBFC01BE",
                "ZalvaVik: Продуктовый магазин")
            {
                ParentId = Retail.Id,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            });

            //Магазин одежды
            var ClothingRetail = new App(
                "219700D6-82C8-470C-B9B8-E77B4894B8C2", "ZalvaVik: Магазин одежды")
            {
                ParentId = Retail.Id,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            // The grocery-shop entry just above and this clothing-shop entry hang under Retail
            // through ParentId but set no Level. Only the clothing one is published as a property.
            // The grocery one can be reached only through appsList, for example by Id or
            // description.
            Apps.ClothingRetail = ClothingRetail;
            appsList.Add(ClothingRetail);

            //Розничная торговля. Минимум
            App RetailMini = new App(
                "6D0E08AE-4A95-4D1F-974E-A39BD727D446",
                "Магазин 15, Минимум")
            {
                ParentId = Retail.Id,
                Level = 0,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            // The three tiers under Retail use Level 0, 1 and 2 for the minimum, basic and
            // advanced editions, all below the parent's 100. RetailMini is reused as the lowest
            // derived tier of the Кировка, МОТП, ЕГАИС and МОТП, grocery, grocery without ЕГАИС,
            // МДЛП and cloud retail lines. It therefore has to exist before any of those blocks
            // run.
            Apps.RetailMini = RetailMini;
            appsList.Add(RetailMini);

            //Розничная торговля. Базовый
            App RetailBase = new App(
                "F42C7B5F-405C-4076-AE07-9348F189EE71",
                "Магазин 15, Базовый")
            {
                ParentId = Retail.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            // Like RetailMini, RetailBase is published here so the cloud block further down can
            // link the cloud tiers to it.
            Apps.RetailBase = RetailBase;
            appsList.Add(RetailBase);

            //Розничная торговля. Расширенный
            App RetailAdv = new App(
                "BEB9F819-15DA-490A-B3C1-657313366191",
                "Магазин 15, Расширенный")
            {
                ParentId = Retail.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            // Unlike the later retail lines, the base retail tiers make no AddDerived calls among
            // themselves. Their relation to Retail is expressed only through ParentId and Level.
            Apps.RetailAdv = RetailAdv;
            appsList.Add(RetailAdv);

            //ЕГАИС
            App EGAIS = new App(
                "399BB50B-0C4E-4C2B-A9CD-1A87FE76ADDF",
                "ZalvaVik: ЕГАИС")
            {
                MainMarkingPart = MAIN_MARKING_PART_OF_EGAIS
            };
            // A standalone edition with no parent and no Level. Its marking part, EGAIS, occurs
            // inside EGAIS3, and this entry is added long before EGAIS3. FindByMainMarkingPart
            // therefore returns this edition even for a marking that contains EGAIS3.
            Apps.EGAIS = EGAIS;
            appsList.Add(EGAIS);

            //Машинные коды маркировки
            App KIZ = new App(
                "6075532C-1FEC-45AC-B59D-EE3A2717EC80",
                "ZalvaVik: КИЗ")
            {
                MainMarkingPart = MAIN_MARKING_PART_OF_KIZ
            };
            // Also standalone, and the only entry in the catalogue that carries the KIZ marking
            // part, so a marking containing KIZ and none of the parts added earlier resolves here.
            Apps.KIZ = KIZ;
            appsList.Add(KIZ);

            //Курьер
            App Express = new App(
                "8022B928-C509-4F7A-B119-2F77942FDF63",
                "ZalvaVik: Курьер")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_EXPRESS
            };

            // Top of the courier line, with Level 100 and marking part EXPR. It is added before
            // its three tiers, so FindByMainMarkingPart returns this edition, not one of its
            // tiers, for any marking containing EXPR.
            Apps.Express = Express;
            appsList.Add(Express);

            //Курьер. Минимум
            App ExpressMini = new App(
                "60A4E049-F6B4-4C8B-97DC-4394B44FE936",
                "ZalvaVik: Курьер, Минимум")
            {
                ParentId = Express.Id,
                Level = 0,
                MainMarkingPart = MAIN_MARKING_PART_OF_EXPRESS
            };
            // The courier tiers follow the 0, 1, 2 Level pattern under Express. No AddDerived
            // links are made between them, so their relation rests only on ParentId and Level.
            Apps.ExpressMini = ExpressMini;

            //Курьер. Базовый
            App ExpressBase = new App(
                "05088FA0-A20D-4BFA-9C61-8170EF846A8D",
                "ZalvaVik: Курьер, Базовый")
            {
                ParentId = Express.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_EXPRESS
            };
            Apps.ExpressBase = ExpressBase;

            //Курьер. Расширенный
            App ExpressAdv = new App(
                "A6BAC42F-001C-4DB3-B697-3928A3D05CEE",
                "ZalvaVik: Курьер, Расширенный")
            {
                ParentId = Express.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_EXPRESS
            };
            Apps.ExpressAdv = ExpressAdv;

            // The three courier tiers go into appsList only after all of them exist, in Mini,
            // Base, Adv order. That order matters only to lookups that scan the list and stop at
            // the first hit.
            appsList.Add(ExpressMini);
            appsList.Add(ExpressBase);
            appsList.Add(ExpressAdv);

            #region Кировка

            //Розничная торговля с кировкой и полный
            App RetailFullCyronia = new App("D843170E-A956-4CDA-B3EF-47E244482C86", "Магазин 15, Мегамаркет с Кировкой")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            // The retail variant lines that follow repeat one pattern. Each has a Level 100 top
            // tier with no ParentId, then an advanced tier at Level 2 and a basic tier at Level 1,
            // both with ParentId set to that top. Because the top tier is not parented to Retail,
            // each variant stands as a separate root in the hierarchy.
            Apps.RetailFullCyronia = RetailFullCyronia;

            //Розничная торговля с кировкой и расширенный
            App RetailAdvCyronia = new App("A0043528-C6CC-48F9-8BB3-8C5BEF2FCA79",
                "Магазин 15, Расширенный с Кировкой")
            {
                ParentId = RetailFullCyronia.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            Apps.RetailAdvCyronia = RetailAdvCyronia;

            //Розничная торговля с кировкой и базовый
            App RetailBaseCyronia = new App("77318905-FB62-4C3C-8DD6-374F0BEA1450",
                "Магазин 15, Базовый с Кировкой")
            {
                ParentId = RetailFullCyronia.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            Apps.RetailBaseCyronia = RetailBaseCyronia;

            // Each tier is linked to every tier below it: Full to Adv, Base and RetailMini; Adv to
            // Base and RetailMini; Base to RetailMini. The line has no minimum tier of its own, so
            // the base line's RetailMini fills that slot.
            RetailFullCyronia.AddDerived(RetailAdvCyronia.Id);
            RetailFullCyronia.AddDerived(RetailBaseCyronia.Id);
            RetailFullCyronia.AddDerived(RetailMini.Id);

            // The advanced tier skips the top and links only downward, to Base and the shared
            // minimum.
            RetailAdvCyronia.AddDerived(RetailBaseCyronia.Id);
            RetailAdvCyronia.AddDerived(RetailMini.Id);

            // The basic tier has a single link, to the shared minimum tier.
            RetailBaseCyronia.AddDerived(RetailMini.Id);

            // The links are made before the Add calls, and nothing in between reads appsList. All
            // three entries share RTL15 with Retail, which sits earlier in the list, so
            // FindByMainMarkingPart never returns them. FindByDescription can still pick them,
            // because it prefers the longest matching name.
            appsList.Add(RetailFullCyronia);
            appsList.Add(RetailAdvCyronia);
            appsList.Add(RetailBaseCyronia);

            #endregion Кировка

            #region МОТП

            //Розничная торговля с МОТП и полный
            App RetailFullMOTP = new App("2992E28B-B3C8-4056-91CA-F1D62B3F7BA5", "Магазин 15, Мегамаркет с МОТП")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            // Same shape as the Кировка line, with the МОТП suffix in the names. The marking part
            // is again the plain retail one, so only name, Id or property access leads to these
            // tiers.
            Apps.RetailFullMOTP = RetailFullMOTP;

            //Розничная торговля с МОТП и расширенный
            App RetailAdvMOTP = new App("54281FF1-A6FB-47BC-A8DF-C6EE289592A1",
                "Магазин 15, Расширенный с МОТП")
            {
                ParentId = RetailFullMOTP.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            Apps.RetailAdvMOTP = RetailAdvMOTP;

            //Розничная торговля с МОТП и базовый
            App RetailBaseMOTP = new App("8C71B6D0-E7F3-4E55-85E9-B672D25FFF93",
                "Магазин 15, Базовый с МОТП")
            {
                ParentId = RetailFullMOTP.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            Apps.RetailBaseMOTP = RetailBaseMOTP;

            // Same downward links as the Кировка line, with RetailMini again standing in as the
            // lowest tier.
            RetailFullMOTP.AddDerived(RetailAdvMOTP.Id);
            RetailFullMOTP.AddDerived(RetailBaseMOTP.Id);
            RetailFullMOTP.AddDerived(RetailMini.Id);

            RetailAdvMOTP.AddDerived(RetailBaseMOTP.Id);
            RetailAdvMOTP.AddDerived(RetailMini.Id);

            RetailBaseMOTP.AddDerived(RetailMini.Id);

            // The three МОТП entries are appended after the Кировка ones, so a description prefix
            // shared by both lines is settled in FindByDescription by name length, not position.
            appsList.Add(RetailFullMOTP);
            appsList.Add(RetailAdvMOTP);
            appsList.Add(RetailBaseMOTP);

            #endregion МОТП

            #region МОТП & ЕГАИС

            //Розничная торговля с МОТП и ЕГАИС и полный
            App RetailFullEGAISMOTP = new App("84599890-B97D-46F2-BE26-3FCA10168211", "Магазин 15, Мегамаркет с ЕГАИС и МОТП")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            // Combined ЕГАИС and МОТП retail line, built the same way. Its Level 100 top has no
            // parent, and its Adv and Base tiers point at that top through ParentId.
            Apps.RetailFullEGAISMOTP = RetailFullEGAISMOTP;

            //Розничная торговля с МОТП и ЕГАИС и расширенный
            App RetailAdvEGAISMOTP = new App("9879D274-E98D-4B1A-B05F-86F3D546D138",
                "Магазин 15, Расширенный с ЕГАИС и МОТП")
            {
                ParentId = RetailFullEGAISMOTP.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            Apps.RetailAdvEGAISMOTP = RetailAdvEGAISMOTP;

            //Розничная торговля с МОТП и ЕГАИС и базовый
            App RetailBaseEGAISMOTP = new App("1F274C52-AB81-4683-B32B-670377B06C49",
                "Магазин 15, Базовый с ЕГАИС и МОТП")
            {
                ParentId = RetailFullEGAISMOTP.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            Apps.RetailBaseEGAISMOTP = RetailBaseEGAISMOTP;

            // Full links to Adv, Base and RetailMini; Adv to Base and RetailMini; Base to
            // RetailMini. This is the same triangle of links used by every retail variant line.
            RetailFullEGAISMOTP.AddDerived(RetailAdvEGAISMOTP.Id);
            RetailFullEGAISMOTP.AddDerived(RetailBaseEGAISMOTP.Id);
            RetailFullEGAISMOTP.AddDerived(RetailMini.Id);

            RetailAdvEGAISMOTP.AddDerived(RetailBaseEGAISMOTP.Id);
            RetailAdvEGAISMOTP.AddDerived(RetailMini.Id);

            RetailBaseEGAISMOTP.AddDerived(RetailMini.Id);

            // Appended together after linking. As with the other variant lines, the marking lookup
            // stops at Retail before reaching these.
            appsList.Add(RetailFullEGAISMOTP);
            appsList.Add(RetailAdvEGAISMOTP);
            appsList.Add(RetailBaseEGAISMOTP);

            #endregion МОТП

            #region Продуктовый

            //Розничная торговля. Продуктовый магазин, Мегамаркет
            App RetailFullGrocery = new App("46A30E5E-67C3-44E9-9974-21AF99A952ED",
                "Магазин 15 Продуктовый, Мегамаркет")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            // Grocery retail line. Its top tier uses the same Level 100 and retail marking part as
            // the other variants and has no ParentId.
            Apps.RetailFullGrocery = RetailFullGrocery;

            //Розничная торговля. Продуктовый, Расширенный
            App RetailAdvGrocery = new App("68C8847C-96B5-482C-979A-5152FCBDC4E9",
                "Магазин 15 Продуктовый, Расширенный")
            {
                ParentId = RetailFullGrocery.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            Apps.RetailAdvGrocery = RetailAdvGrocery;

            //Розничная торговля. Продуктовый, Базовый
            App RetailBaseGrocery = new App("FD7A47C1-C067-497A-BD99-5447D0446B74",
                "Магазин 15 Продуктовый, Базовый")
            {
                ParentId = RetailFullGrocery.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            Apps.RetailBaseGrocery = RetailBaseGrocery;

            // Grocery tiers link downward in the same triangle, ending at RetailMini. The cloud
            // grocery block later links its own tiers to these three by Id, so they must be
            // created here first.
            RetailFullGrocery.AddDerived(RetailAdvGrocery.Id);
            RetailFullGrocery.AddDerived(RetailBaseGrocery.Id);
            RetailFullGrocery.AddDerived(RetailMini.Id);

            RetailAdvGrocery.AddDerived(RetailBaseGrocery.Id);
            RetailAdvGrocery.AddDerived(RetailMini.Id);

            RetailBaseGrocery.AddDerived(RetailMini.Id);


            // Added in Full, Adv, Base order, matching the other variant lines.
            appsList.Add(RetailFullGrocery);
            appsList.Add(RetailAdvGrocery);
            appsList.Add(RetailBaseGrocery);


            //Розничная торговля. Продуктовый магазин без ЕГАИС, Мегамаркет
            App RetailFullGroceryNoEGAIS = new App("4783EE23-6789-4DF0-A143-D63F93DFAD73",
                "Магазин 15 Продуктовый без ЕГАИС, Мегамаркет")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            // Grocery line without ЕГАИС, built like the grocery line. These tiers are not
            // referenced by any cloud block.
            Apps.RetailFullGroceryNoEGAIS = RetailFullGroceryNoEGAIS;

            //Розничная торговля. Продуктовый  без ЕГАИС, Расширенный
            App RetailAdvGroceryNoEGAIS = new App("F66F38A5-3826-46EE-82E5-5B63F93658A1",
                "Магазин 15 Продуктовый  без ЕГАИС, Расширенный")
            {
                ParentId = RetailFullGroceryNoEGAIS.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            Apps.RetailAdvGroceryNoEGAIS = RetailAdvGroceryNoEGAIS;

            //Розничная торговля. Продуктовый без ЕГАИС, Базовый
            App RetailBaseGroceryNoEGAIS = new App("7390E2F7-4EE1-4354-824A-F8A90BF18A22",
                "Магазин 15 Продуктовый без ЕГАИС, Базовый")
            {
                ParentId = RetailFullGroceryNoEGAIS.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            Apps.RetailBaseGroceryNoEGAIS = RetailBaseGroceryNoEGAIS;


            // Same downward links, again ending at the shared RetailMini.
            RetailFullGroceryNoEGAIS.AddDerived(RetailAdvGroceryNoEGAIS.Id);
            RetailFullGroceryNoEGAIS.AddDerived(RetailBaseGroceryNoEGAIS.Id);
            RetailFullGroceryNoEGAIS.AddDerived(RetailMini.Id);

            RetailAdvGroceryNoEGAIS.AddDerived(RetailBaseGroceryNoEGAIS.Id);
            RetailAdvGroceryNoEGAIS.AddDerived(RetailMini.Id);

            RetailBaseGroceryNoEGAIS.AddDerived(RetailMini.Id);

            appsList.Add(RetailFullGroceryNoEGAIS);
            appsList.Add(RetailAdvGroceryNoEGAIS);
            appsList.Add(RetailBaseGroceryNoEGAIS);

            #endregion Продуктовый


            //Розничная торговля с МДЛП и полный
            App RetailFullMDLP = new App("6737FE34-D882-44E3-9266-67BC0FC2F876", "Магазин 15, Мегамаркет с МДЛП")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            // МДЛП retail line, with the same Level 100 top, Level 2 and Level 1 tiers, and retail
            // marking part as the other variants.
            Apps.RetailFullMDLP = RetailFullMDLP;

            //Розничная торговля с МДЛП и расширенный
            App RetailAdvMDLP = new App("F56852C7-EF97-4EFE-BDE3-7F01132BC2FF",
                "Магазин 15, Расширенный с МДЛП")
            {
                ParentId = RetailFullMDLP.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            Apps.RetailAdvMDLP = RetailAdvMDLP;

            //Розничная торговля с МДЛП и базовый
            App RetailBaseMDLP = new App("5E91F650-A426-4A91-84DB-95F7AD21A74B",
                "Магазин 15, Базовый с МДЛП")
            {
                ParentId = RetailFullMDLP.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };
            Apps.RetailBaseMDLP = RetailBaseMDLP;

            // The same triangle of AddDerived links, with RetailMini as the lowest tier.
            RetailFullMDLP.AddDerived(RetailAdvMDLP.Id);
            RetailFullMDLP.AddDerived(RetailBaseMDLP.Id);
            RetailFullMDLP.AddDerived(RetailMini.Id);

            RetailAdvMDLP.AddDerived(RetailBaseMDLP.Id);
            RetailAdvMDLP.AddDerived(RetailMini.Id);

            RetailBaseMDLP.AddDerived(RetailMini.Id);


            // Appended after linking. This is the last of the on-premise retail variant lines
            // before the web-service and cloud editions.
            appsList.Add(RetailFullMDLP);
            appsList.Add(RetailAdvMDLP);
            appsList.Add(RetailBaseMDLP);


            //ПО для работы с WEB-Сервисами. Ритейл. Базовый
            App RetailWEBasic = new App(
                "D331B4C7-4CF0-4F90-8E72-CEC54F12DA04",
                "Retail 15, BASIC")
            {
                ParentId = Retail.Id,
                Level = 0,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL_WE
            };
            // The web-service retail tiers are parented directly to Retail and carry their own
            // marking part, RTL15WE. That string contains RTL15, and Retail precedes them in
            // appsList, so FindByMainMarkingPart stops at Retail and never returns these two.
            Apps.RetailWEBasic = RetailWEBasic;

            //ПО для работы с WEB-Сервисами. Ритейл. Стандартный
            App RetailWEStandard = new App("F8657A22-464F-4F30-917F-57D064A0F08C",
                "Retail 15, STANDARD")
            {
                ParentId = Retail.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL_WE
            };
            Apps.RetailWEStandard = RetailWEStandard;

            // Only Standard links down to Basic. There is no separate web-service top tier, so
            // Retail serves as their common parent.
            RetailWEStandard.AddDerived(RetailWEBasic.Id);

            // Basic is added ahead of Standard. In FindByDescription their names do not share a
            // prefix, so this order has no effect there.
            appsList.Add(RetailWEBasic);
            appsList.Add(RetailWEStandard);

            #region Cloud

            //Облачный Ритейл Полный
            App RetailCloudFull = new App(
                "A06E95A1-F655-48D1-A961-264FA84D46D6",
                "ОБЛАКО Магазин 15, Мегамаркет")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };

            //Облачный Ритейл Расширенный
            App RetailCloudAdv = new App("B18ABFE5-C42A-4ABA-9710-1E646411A19B",
                "ОБЛАКО Магазин 15, Расширенный")
            {
                ParentId = RetailCloudFull.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };

            //Облачный Ритейл Базовый
            App RetailCloudBase = new App("DB65DC99-6F00-43D7-80E8-CA439F662EA9",
                "ОБЛАКО Магазин 15, Базовый")
            {
                ParentId = RetailCloudFull.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };

            //Облачный Ритейл Минимум
            App RetailCloudMini = new App("F4DFE1D1-A87A-427F-9836-49B84559A539",
                "ОБЛАКО Магазин 15, Минимум")
            {
                ParentId = RetailCloudFull.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };

            // The cloud top tier first links to its own lower tiers. It then links to the
            // on-premise tiers, so each cloud tier is tied both to the cloud tiers below it and to
            // the local tier of the same rank and everything beneath that.
            RetailCloudFull.AddDerived(RetailCloudAdv.Id);
            RetailCloudFull.AddDerived(RetailCloudBase.Id);
            RetailCloudFull.AddDerived(RetailCloudMini.Id);

            // RetailFull is the alias property for Retail, which was assigned earlier in this
            // method, so its Id is already set when read here.
            RetailCloudFull.AddDerived(RetailFull.Id);
            RetailCloudFull.AddDerived(RetailAdv.Id);
            RetailCloudFull.AddDerived(RetailBase.Id);
            RetailCloudFull.AddDerived(RetailMini.Id);

            // The cloud advanced tier links to the cloud basic and minimum tiers, then to the
            // local advanced, basic and minimum tiers. It does not link to any top tier.
            RetailCloudAdv.AddDerived(RetailCloudBase.Id);
            RetailCloudAdv.AddDerived(RetailCloudMini.Id);

            RetailCloudAdv.AddDerived(RetailAdv.Id);
            RetailCloudAdv.AddDerived(RetailBase.Id);
            RetailCloudAdv.AddDerived(RetailMini.Id);

            // The cloud basic tier links to both minimum tiers. The cloud minimum links only to
            // the local RetailMini, so that is the lowest point of the cloud chain.
            RetailCloudBase.AddDerived(RetailMini.Id);
            RetailCloudBase.AddDerived(RetailCloudMini.Id);
            RetailCloudMini.AddDerived(RetailMini.Id);

            // Unlike most blocks, the cloud tiers are published to properties only after all links
            // are made. Nothing in between reads these properties, so the delay has no effect.
            Apps.RetailCloudFull = RetailCloudFull;
            Apps.RetailCloudAdv = RetailCloudAdv;
            Apps.RetailCloudBase = RetailCloudBase;
            Apps.RetailCloudMini = RetailCloudMini;

            // Top tier first, then Adv, Base and Mini. All four carry the retail marking part, so
            // marking lookups resolve to Retail instead.
            appsList.Add(RetailCloudFull);
            appsList.Add(RetailCloudAdv);
            appsList.Add(RetailCloudBase);
            appsList.Add(RetailCloudMini);


            //Облачный ВЕЩЕВОЙ Ритейл Полный
            App RetailCloudFullCyronia = new App(
                "B0BFEE6D-8ABA-4572-861B-BF53BDB68424",
                "ОБЛАКО Магазин 15 ВЕЩЕВОЙ, Мегамаркет")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };

            //Облачный ВЕЩЕВОЙ Ритейл Расширенный
            App RetailCloudAdvCyronia = new App(
                "ADDD2683-F23D-4B1E-85FA-0565A1672DB9",
                "ОБЛАКО Магазин 15 ВЕЩЕВОЙ, Расширенный")
            {
                ParentId = RetailCloudFullCyronia.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };

            //Облачный ВЕЩЕВОЙ Ритейл Базовый
            App RetailCloudBaseCyronia = new App("EBB67498-7D2C-46D8-82B1-A97551B9EA9D",
                "ОБЛАКО Магазин 15 ВЕЩЕВОЙ, Базовый")
            {
                ParentId = RetailCloudFullCyronia.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };

            // The cloud clothing line has no minimum tier of its own and reuses the generic
            // RetailCloudMini for that slot.
            RetailCloudFullCyronia.AddDerived(RetailCloudAdvCyronia.Id);
            RetailCloudFullCyronia.AddDerived(RetailCloudBaseCyronia.Id);
            RetailCloudFullCyronia.AddDerived(RetailCloudMini.Id);

            // RetailFullCyronia and the other on-premise Кировка tiers were built earlier in this
            // method, so their Ids are valid here.
            RetailCloudFullCyronia.AddDerived(RetailFullCyronia.Id);
            RetailCloudFullCyronia.AddDerived(RetailAdvCyronia.Id);
            RetailCloudFullCyronia.AddDerived(RetailBaseCyronia.Id);
            RetailCloudFullCyronia.AddDerived(RetailCloudMini.Id);

            // The advanced tier links to its cloud Base and the cloud minimum, then to the local
            // Кировка Adv and Base tiers and to RetailMini.
            RetailCloudAdvCyronia.AddDerived(RetailCloudBaseCyronia.Id);
            RetailCloudAdvCyronia.AddDerived(RetailCloudMini.Id);

            RetailCloudAdvCyronia.AddDerived(RetailAdvCyronia.Id);
            RetailCloudAdvCyronia.AddDerived(RetailBaseCyronia.Id);
            RetailCloudAdvCyronia.AddDerived(RetailMini.Id);

            // The basic tier links to both minimum tiers, cloud and local, and to nothing of the
            // Кировка line.
            RetailCloudBaseCyronia.AddDerived(RetailCloudMini.Id);
            RetailCloudBaseCyronia.AddDerived(RetailMini.Id);


            // Published only after linking, as in the generic cloud block above.
            Apps.RetailCloudFullCyronia = RetailCloudFullCyronia;
            Apps.RetailCloudAdvCyronia = RetailCloudAdvCyronia;
            Apps.RetailCloudBaseCyronia = RetailCloudBaseCyronia;

            // Appended after the generic cloud entries. A description starting with this line's
            // longer names therefore wins in FindByDescription by length, even though the generic
            // cloud entries come first.
            appsList.Add(RetailCloudFullCyronia);
            appsList.Add(RetailCloudAdvCyronia);
            appsList.Add(RetailCloudBaseCyronia);


            //Облачный ПРОДУКТОВЫЙ Ритейл Полный
            App RetailCloudFullGrocery = new App(
                "B8B40E6B-45B9-4616-A9AC-F3DFFABCA94A",
                "ОБЛАКО Магазин 15 ПРОДУКТОВЫЙ, Мегамаркет")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };

            //Облачный ПРОДУКТОВЫЙ Ритейл Расширенный
            App RetailCloudAdvGrocery = new App(
                "C9E5B89C-011B-45C8-BE84-D5883B4F8599",
                "ОБЛАКО Магазин 15 ПРОДУКТОВЫЙ, Расширенный")
            {
                ParentId = RetailCloudFullGrocery.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };

            //Облачный ПРОДУКТОВЫЙ Ритейл Базовый
            App RetailCloudBaseGrocery = new App("D3B86D3E-5DE6-45EE-BE7A-7A39A0E0E3A5",
                "ОБЛАКО Магазин 15 ПРОДУКТОВЫЙ, Базовый")
            {
                ParentId = RetailCloudFullGrocery.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            };

            // The cloud grocery line has the same shape as the cloud clothing line. It reuses
            // RetailCloudMini as its minimum tier and, below, links to the on-premise grocery
            // tiers.
            RetailCloudFullGrocery.AddDerived(RetailCloudAdvGrocery.Id);
            RetailCloudFullGrocery.AddDerived(RetailCloudBaseGrocery.Id);
            RetailCloudFullGrocery.AddDerived(RetailCloudMini.Id);

            // These Ids belong to the local grocery tiers created in the Продуктовый region
            // earlier in this method. The full cloud tier links to all three of them and to
            // RetailMini.
            RetailCloudFullGrocery.AddDerived(RetailFullGrocery.Id);
            RetailCloudFullGrocery.AddDerived(RetailAdvGrocery.Id);
            RetailCloudFullGrocery.AddDerived(RetailBaseGrocery.Id);
            RetailCloudFullGrocery.AddDerived(RetailMini.Id);

            RetailCloudAdvGrocery.AddDerived(RetailCloudBaseGrocery.Id);
            RetailCloudAdvGrocery.AddDerived(RetailCloudMini.Id);

            // The advanced cloud grocery tier links to the local grocery Adv and Base tiers and to
            // RetailMini, mirroring the clothing line.
            RetailCloudAdvGrocery.AddDerived(RetailAdvGrocery.Id);
            RetailCloudAdvGrocery.AddDerived(RetailBaseGrocery.Id);
            RetailCloudAdvGrocery.AddDerived(RetailMini.Id);

            // The basic tier links to the cloud and local minimum tiers only.
            RetailCloudBaseGrocery.AddDerived(RetailCloudMini.Id);
            RetailCloudBaseGrocery.AddDerived(RetailMini.Id);

            Apps.RetailCloudFullGrocery = RetailCloudFullGrocery;
            Apps.RetailCloudAdvGrocery = RetailCloudAdvGrocery;
            Apps.RetailCloudBaseGrocery = RetailCloudBaseGrocery;

            // These three entries close the cloud region. All cloud entries sit in appsList after
            // all on-premise retail entries.
            appsList.Add(RetailCloudFullGrocery);
            appsList.Add(RetailCloudAdvGrocery);
            appsList.Add(RetailCloudBaseGrocery);

            #endregion Cloud


            //ЕГАИС 3.0
            App EGAIS3 = new App(
                "363BD3B3-22B5-4CBA-AE07-ED18459BA0CD",
                "ZalvaVik: ЕГАИС 3, Полный")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_EGAIS3
            };
            // Top of the ЕГАИС 3 line, with Level 100 and marking part EGAIS3. EGAIS contains the
            // shorter part EGAIS and comes earlier in appsList, so FindByMainMarkingPart returns
            // EGAIS, not this edition, for markings with EGAIS3. The EGAIS3Full property returns
            // this object.
            Apps.EGAIS3 = EGAIS3;
            appsList.Add(EGAIS3);


            //ЕГАИС 3.0 Минимум
            App EGAIS3Mini = new App("220481EA-3EE0-487F-833D-49E2AA90540C",
                "ZalvaVik: ЕГАИС 3, Минимум")
            {
                ParentId = EGAIS3.Id,
                Level = 0,
                MainMarkingPart = MAIN_MARKING_PART_OF_EGAIS3
            };
            // The ЕГАИС 3 tiers use Level 0, 10 and 20 instead of the 0, 1, 2 seen in the retail
            // and warehouse lines. The steps between tier Levels therefore differ from line to
            // line.
            Apps.EGAIS3Mini = EGAIS3Mini;

            //ЕГАИС 3.0 Базовый
            App EGAIS3Base = new App("632A5A05-0F2B-4175-BB5E-8649189B776B",
                "ZalvaVik: ЕГАИС 3, Базовый")
            {
                ParentId = EGAIS3.Id,
                Level = 10,
                MainMarkingPart = MAIN_MARKING_PART_OF_EGAIS3
            };
            // Basic tier at Level 10. Like its siblings it has ParentId set but no AddDerived
            // links.
            Apps.EGAIS3Base = EGAIS3Base;

            //ЕГАИС 3.0 Расширенный
            App EGAIS3Adv = new App("A21361ED-6BCD-40CD-B402-E09F57DACA09",
                "ZalvaVik: ЕГАИС 3, Расширенный")
            {
                ParentId = EGAIS3.Id,
                Level = 20,
                MainMarkingPart = MAIN_MARKING_PART_OF_EGAIS3
            };
            Apps.EGAIS3Adv = EGAIS3Adv;

            // The tiers are added only after all three exist and after the top tier, which was
            // added right after its creation.
            appsList.Add(EGAIS3Mini);
            appsList.Add(EGAIS3Base);
            appsList.Add(EGAIS3Adv);

            // Two more Retail children without Level or a published property, the spare-parts and
            // building-materials shops. They can be reached only through appsList, for example by
            // Id or description.
            appsList.Add(new App("7C87D86F-D8DC-4DF1-8397-74C4EE3B3C1D",
                "ZalvaVik: Магазин запчастей")
            {
                ParentId = Retail.Id,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            });

            appsList.Add(new App("CB1BBD83-15A1-40C3-AB24-B22DC5C78258",
                "ZalvaVik: Магазин стройматериалов")
            {
                ParentId = Retail.Id,
                MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL
            });


            //Складская обработка
            App Warehouse = new App(
                "225366C9-7149-4F43-9D31-2B205CB808E8",
                "Склад 15, Полный")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };
            // Top of the on-premise warehouse line, with Level 100 and marking part WH15. The
            // WarehouseFull property returns this object. As the first WH15 entry, it is what
            // FindByMainMarkingPart returns for any marking with WH15 and no earlier part,
            // including markings with WH15WE.
            Apps.Warehouse = Warehouse;
            appsList.Add(Warehouse);

            //Складская обработка. Минимум
            App WarehouseMini = new App("37139714-7A38-46C3-B8AB-0015BC65B609",
                "Склад 15, Минимум")
            {
                ParentId = Warehouse.Id,
                Level = 0,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };
            // The warehouse tiers use Level 0, 1 and 2 under Warehouse, with no AddDerived links
            // among them.
            Apps.WarehouseMini = WarehouseMini;

            //Складская обработка. Базовый
            App WarehouseBase = new App("FD6465C0-C44A-455E-869D-02DFF3143373",
                "Склад 15, Базовый")
            {
                ParentId = Warehouse.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };
            Apps.WarehouseBase = WarehouseBase;

            //Складская обработка. Расширенный
            App WarehouseAdv = new App("9B3E6ADA-9AD3-4928-8F96-10455B03EC94",
                "Склад 15, Расширенный")
            {
                ParentId = Warehouse.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };
            Apps.WarehouseAdv = WarehouseAdv;

            // WarehouseMini is the shared minimum tier of every extra warehouse line in the Склад
            // region below, all of which call AddDerived with its Id. It must therefore be created
            // before them.
            appsList.Add(WarehouseMini);
            appsList.Add(WarehouseBase);
            appsList.Add(WarehouseAdv);

            //Складская обработка RFID
            App WarehouseRFIDFull = new App("76586F1A-4A92-4485-8AB4-18ECB811253E", "Склад 15 RFID, Полный")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE_RFID
            };
            // Top RFID tier with its own marking part, WHR15. That string does not contain WH15,
            // so marking lookups can reach this entry. It is added before its tiers, so it is the
            // one returned for a marking containing WHR15.
            Apps.WarehouseRFIDFull = WarehouseRFIDFull;

            appsList.Add(WarehouseRFIDFull);

            //Складская обработка RFID. Маркировка
            App WarehouseRFIDMini = new App("4A08E97F-0DE1-4E85-B26C-47B3B36D8655",
                "Склад 15 RFID, Маркировка")
            {
                ParentId = WarehouseRFIDFull.Id,
                Level = 0,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE_RFID
            };
            // The RFID tiers use Level 0, 1 and 2 under the RFID top. They get no AddDerived
            // links, like the base warehouse tiers.
            Apps.WarehouseRFIDMini = WarehouseRFIDMini;

            //Складская обработка RFID. Базовый
            App WarehouseRFIDBase = new App("39DEBDF3-6CBE-418E-84C1-7CF677D2B4E9",
                "Склад 15 RFID, Базовый")
            {
                ParentId = WarehouseRFIDFull.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE_RFID
            };
            Apps.WarehouseRFIDBase = WarehouseRFIDBase;

            //Складская обработка RFID. Расширенный
            App WarehouseRFIDAdv = new App("C473486D-EF13-4F6F-B622-714B871C4F24",
                "Склад 15 RFID, Расширенный")
            {
                ParentId = WarehouseRFIDFull.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE_RFID
            };
            Apps.WarehouseRFIDAdv = WarehouseRFIDAdv;

            // Appended after the top RFID tier, in Mini, Base, Adv order.
            appsList.Add(WarehouseRFIDMini);
            appsList.Add(WarehouseRFIDBase);
            appsList.Add(WarehouseRFIDAdv);


            //ПО для работы с WEB-Сервисами. Склад. OMNI
            App WarehouseWEOmni = new App(
                "AA93A061-9A15-45D7-A2C9-AA47F86D96CE",
                "Warehouse 15, OMNI")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE_WE
            };
            // Top web-service warehouse tier, with Level 100 and marking WH15WE. WH15WE contains
            // WH15, and Warehouse comes earlier in appsList, so FindByMainMarkingPart returns
            // Warehouse rather than any entry of this line.
            Apps.WarehouseWEOmni = WarehouseWEOmni;
            appsList.Add(WarehouseWEOmni);

            //ПО для работы с WEB-Сервисами. Склад. BASIC
            App WarehouseWEBasic = new App(
                "9E83F8E1-B6DC-449E-B93A-A206A9AF3E83",
                "Warehouse 15, BASIC")
            {
                ParentId = WarehouseWEOmni.Id,
                Level = 0,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE_WE
            };
            // The web-service warehouse tiers use Level 0, 1 and 2 under the OMNI top, again
            // without AddDerived links.
            Apps.WarehouseWEBasic = WarehouseWEBasic;

            //ПО для работы с WEB-Сервисами. Склад. STANDARD
            App WarehouseWEStandard = new App(
                "8D195F32-25A9-4427-AC04-25E76CE062DF",
                "Warehouse 15, STANDARD")
            {
                ParentId = WarehouseWEOmni.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE_WE
            };
            Apps.WarehouseWEStandard = WarehouseWEStandard;

            //ПО для работы с WEB-Сервисами. Склад. ADVANCED
            App WarehouseWEAdvanced = new App(
                "CE94381B-1002-4AA1-A475-0C0034FD9F0A",
                "Warehouse 15, ADVANCED")
            {
                ParentId = WarehouseWEOmni.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE_WE
            };
            Apps.WarehouseWEAdvanced = WarehouseWEAdvanced;


            // Unlike the web-service retail tiers, this line has a top tier of its own, added to
            // appsList when it was created.
            appsList.Add(WarehouseWEBasic);
            appsList.Add(WarehouseWEStandard);
            appsList.Add(WarehouseWEAdvanced);


            //Управленческий
            App CS3 = new App(
                "15DB9ABF-DD17-4049-B7A1-378C8C80C965",
                "Скан 3, УПРАВЛЕНЧЕСКИЙ")
            {
                Level = 30,
                MainMarkingPart = "CS3"
            };
            // A line with no published property. The top tier has Level 30 and its two children
            // Level 10 and 20, all with the literal marking part CS3 instead of a named constant.
            // The top is added first, so marking lookups on CS3 return it.
            appsList.Add(CS3);

            //Товарный
            App CS3_Trade = new App(
                "5916B32E-690D-4B4F-A9CC-5FCCFA8C7C87",
                "Скан 3, ТОВАРНЫЙ")
            {
                ParentId = CS3.Id,
                Level = 10,
                MainMarkingPart = "CS3"
            };

            //Бухгалтерский
            App CS3_WH = new App(
                "7AEE53CC-0BA2-4804-8207-2D1E8C5F309F",
                "Скан 3, БУХГАЛТЕРСКИЙ")
            {
                ParentId = CS3.Id,
                Level = 20,
                MainMarkingPart = "CS3"
            };

            // Both children are added after the top. They can be reached only through appsList,
            // since no property exposes them.
            appsList.Add(CS3_Trade);
            appsList.Add(CS3_WH);


            //Прайсчекер Полный
            App PriceChecker = new App("A3AAE75F-9961-4733-AC61-F09EAB9BE328", "Магазин 15 Прайсчекер, Полный")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_PRICE_CHECKER
            };
            // Top of the price-checker line, with Level 100 and marking part PC15. The
            // PriceCheckerFull property returns this same object.
            Apps.PriceChecker = PriceChecker;

            //Прайсчекер Минимум
            App PriceCheckerMini = new App("A940293D-629F-402F-99F4-657F61882095", "Магазин 15 Прайсчекер, Минимум")
            {
                ParentId = PriceChecker.Id,
                Level = 0,
                MainMarkingPart = MAIN_MARKING_PART_OF_PRICE_CHECKER
            };
            // The price-checker tiers use Level 0, 1 and 2 under the top, with no AddDerived
            // links.
            Apps.PriceCheckerMini = PriceCheckerMini;

            //Прайсчекер Базовый
            App PriceCheckerBase = new App("3DB0A373-5BE3-47F4-8180-D96A308E091B", "Магазин 15 Прайсчекер, Базовый")
            {
                ParentId = PriceChecker.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_PRICE_CHECKER
            };
            Apps.PriceCheckerBase = PriceCheckerBase;

            //Прайсчекер Расширенный
            App PriceCheckerAdv = new App("D37E7763-E82B-4B38-8C55-A244BB6CE914", "Магазин 15 Прайсчекер, Расширенный")
            {
                ParentId = PriceChecker.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_PRICE_CHECKER
            };
            Apps.PriceCheckerAdv = PriceCheckerAdv;

            // The top tier goes in first, then Mini, Base and Adv, so FindByMainMarkingPart
            // returns the top for any marking containing PC15.
            appsList.Add(PriceChecker);
            appsList.Add(PriceCheckerMini);
            appsList.Add(PriceCheckerBase);
            appsList.Add(PriceCheckerAdv);

            // The spare-parts and finished-goods warehouse entries are Warehouse children without
            // Level or a property. With WH15 as their marking part, the marking lookup stops at
            // Warehouse first, so only Id or description lookups reach them.
            appsList.Add(new App("616C0410-5F34-4D2A-AEAB-AB42576E98FD",
                "ZalvaVik: Склад запчастей")
            {
                ParentId = Warehouse.Id,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            });

            appsList.Add(new App("8C2E23E1-B413-44A6-9A25-AE2B951F107B", "ZalvaVik: Склад готовой продукции")
            {
                ParentId = Warehouse.Id,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            });

            //ZalvaVik
            App ZalvaVik = new App("2ADE66F2-4D69-4011-BCA0-DC4AD38A3F81",
                "ZalvaVik");
            // Created from Id and name only, like the inventory editions, so it keeps App's
            // defaults for Level, parent and marking part.
            Apps.ZalvaVik = ZalvaVik;
            appsList.Add(ZalvaVik);

            //МОТП
            App MOTPFull = new App(
                "E29BDC4E-7778-4C94-AF8C-6D78D6D2C9FE",
                "ZalvaVik: МОТП, Полный")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_MOTP
            };
            // Top of the МОТП line, with Level 100 and marking MOTP. It is added immediately,
            // ahead of its tiers, so a marking containing MOTP resolves here.
            Apps.MOTPFull = MOTPFull;
            appsList.Add(MOTPFull);

            //МОТП Минимум
            App MOTPMini = new App(
                "50120CA3-7A74-412A-B4DB-29D7D8C5F0A6",
                "ZalvaVik: МОТП, Минимум")
            {
                ParentId = MOTPFull.Id,
                Level = 0,
                MainMarkingPart = MAIN_MARKING_PART_OF_MOTP
            };
            // The МОТП tiers use Level 0, 1 and 2 under MOTPFull, without AddDerived links.
            Apps.MOTPMini = MOTPMini;

            //МОТП Базовый
            App MOTPBase = new App("485D5C52-3930-4259-A61D-AF345FF1E95F",
                "ZalvaVik: МОТП, Базовый")
            {
                ParentId = MOTPFull.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_MOTP
            };
            Apps.MOTPBase = MOTPBase;

            //МОТП Расширенный
            App MOTPAdv = new App("7881E8E9-CBD6-46F4-A731-E3914D119F2C", "ZalvaVik: МОТП, Расширенный")
            {
                ParentId = MOTPFull.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_MOTP
            };
            Apps.MOTPAdv = MOTPAdv;

            // The tiers are added together once all three exist.
            appsList.Add(MOTPMini);
            appsList.Add(MOTPBase);
            appsList.Add(MOTPAdv);


            //Старые товарные драйвера
            App RtWhOld = new App(
                "3BA19170-4CBB-4802-8B28-C84889BD3D6F",
                "Старые товарные драйвера")
            {
                Level = 1000,
                MainMarkingPart = "DRIVER1C"
            };
            // Top of the old driver line, with Level 1000, above the 100 used by the other top
            // tiers. Its tiers use Level 0, 1 and 2 and the literal marking part DRIVER1C.
            Apps.RtWhOld = RtWhOld;

            //Торговый (исп.для всех SCAN3)
            App Driver1C = new App(
                "49134246-DC95-4206-9E91-E9FBA1E925CB",
                "1С Драйвер ТСД")
            {
                ParentId = RtWhOld.Id,
                Level = 0,
                MainMarkingPart = "DRIVER1C"
            };
            // The tiers take ParentId from RtWhOld, which exists by now but is added to appsList
            // only further down.
            Apps.Driver1C = Driver1C;

            //Универсальный#2
            App Driver1CWiFi = new App(
                "77B4766E-2A56-4E46-8648-18D24D24D0FF",
                "1С Драйвер ТСД Wi-Fi")
            {
                ParentId = RtWhOld.Id,
                Level = 1,
                MainMarkingPart = "DRIVER1C"
            };
            Apps.Driver1CWiFi = Driver1CWiFi;

            //Профессиональный
            App Driver1CProf = new App(
                "8DB44BEC-C1BA-48F1-BFE7-970BFF1FDDCB",
                "1С Драйвер ТСД Wi-Fi ПРОФ")
            {
                ParentId = RtWhOld.Id,
                Level = 2,
                MainMarkingPart = "DRIVER1C"
            };
            // The local variable Driver1CProf is published under the property name
            // Driver1CWiFiProf.
            Apps.Driver1CWiFiProf = Driver1CProf;

            //Старый драйвер для ОС
            App InventoryCheckingOS = new App("A8443F95-0A05-4191-A90D-12091C18AA36",
                "1С Драйвер ТСД Инвентаризация ОС")
            {
                MainMarkingPart = "INVOS"
            };
            // A standalone entry with the literal marking part INVOS, used by no other edition. It
            // is added ahead of RtWhOld and the driver tiers.
            appsList.Add(InventoryCheckingOS);
            Apps.InventoryCheckingOS = InventoryCheckingOS;

            // RtWhOld goes in ahead of its tiers, so FindByMainMarkingPart returns it for any
            // marking containing DRIVER1C.
            appsList.Add(RtWhOld);
            appsList.Add(Driver1C);
            appsList.Add(Driver1CWiFi);
            appsList.Add(Driver1CProf);


            #region Кировка 

            //Кировка обуви Полный
            App ShoesMarkFullCycle = new App(
                "CC28CF0D-BA2E-4B07-9CB6-F09321AEB933",
                "Кировка, Полный цикл")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_CYRONIA
            };
            // Top of the footwear-marking line, with Level 100 and marking part KRV. Its tiers use
            // Levels 0, 10, 20 and 30, each parented to this top.
            Apps.ShoesMarkFullCycle = ShoesMarkFullCycle;

            //Кировка обуви - Клеим коды
            App ShoesMarkStickCodes = new App(
                "79B78D1B-92F5-403B-B4C7-4E80A8037347",
                "Кировка, Клеим коды")
            {
                ParentId = ShoesMarkFullCycle.Id,
                Level = 0,
                MainMarkingPart = MAIN_MARKING_PART_OF_CYRONIA
            };
            Apps.ShoesMarkStickCodes = ShoesMarkStickCodes;

            //Кировка обуви - Учёт с нуля
            App ShoesMarkFromScratch = new App(
                "CF5FCD51-D2A6-4756-96F5-AA0AA05D7E84",
                "Кировка, Учёт с нуля")
            {
                ParentId = ShoesMarkFullCycle.Id,
                Level = 10,
                MainMarkingPart = MAIN_MARKING_PART_OF_CYRONIA
            };
            // Level 10 tier. These tiers have no AddDerived links, so ParentId and Level are their
            // only relation.
            Apps.ShoesMarkFromScratch = ShoesMarkFromScratch;

            //Кировка обуви - Зарубежный склад
            App ShoesMarkForeignWH = new App(
                "59B4CD53-DFFC-4764-B12C-0C8F0945FF32",
                "Кировка, Зарубежный склад")
            {
                ParentId = ShoesMarkFullCycle.Id,
                Level = 20,
                MainMarkingPart = MAIN_MARKING_PART_OF_CYRONIA
            };
            Apps.ShoesMarkForeignWH = ShoesMarkForeignWH;

            //Кировка обуви - Клеим коды на остатки
            App ShoesMarkStickCodesOnRemains = new App(
                "320666FB-063C-4D89-929F-5DF8E79FDB65",
                "Кировка, Клеим коды на остатки")
            {
                ParentId = ShoesMarkFullCycle.Id,
                Level = 30,
                MainMarkingPart = MAIN_MARKING_PART_OF_CYRONIA
            };
            Apps.ShoesMarkStickCodesOnRemains = ShoesMarkStickCodesOnRemains;

            // The top tier is added first, so a marking containing KRV and no earlier part
            // resolves to it.
            appsList.Add(ShoesMarkFullCycle);
            appsList.Add(ShoesMarkStickCodes);
            appsList.Add(ShoesMarkFromScratch);
            appsList.Add(ShoesMarkForeignWH);

            #endregion Кировка 


            #region МДЛП

            // МДЛП Cloud
            App MdlpCloud = new App(
                "1DC2DC26-0BEE-4959-98A4-8D70D59C0189",
                "ZalvaVik: МДЛП для ТСД, облачный обмен")
            {
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_MDLP_CLOUD
            };
            // The МДЛП editions each have Level 1, no parent and the MDLP marking part.
            Apps.MdlpCloud = MdlpCloud;

            // МДЛП Local
            App MdlpLocal = new App(
                "17321DDE-868C-4665-96B0-FBE874C82912",
                "ZalvaVik: МДЛП для ТСД, локальный обмен")
            {
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_MDLP_CLOUD
            };
            // Published as MdlpLocal. In appsList the MDLP part is matched by MdlpCloud, which is
            // the entry this region adds.
            Apps.MdlpLocal = MdlpLocal;

            // МДЛП REVERSE INTEGRATION
            App TF_Secure =
                new App(
                "2ADE66F2-4D69-4011-BCA0-DC4AD38A3F81",
                "ZalvaVik: МДЛП Обратный Аксепт")
            {
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_MDLP_CLOUD
            };
            // The local variable TF_Secure is published under the property name MdlpReverceAccept.
            Apps.MdlpReverceAccept = TF_Secure;

            // МДЛП Cloud
            appsList.Add(MdlpCloud);

            #endregion

            #region Склад

            //Складской полный с кировкой
            App WarehouseFullCyronia = new App("212E5362-5969-40DC-9781-CB7B8AB811DB", "Склад 15, Полный с Кировкой")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской расширенный с кировкой
            App WarehouseAdvCyronia = new App(
                "15266969-9980-4AA4-A34C-08D241B67305",
                "Склад 15, Расширенный с Кировкой")
            {
                ParentId = WarehouseFullCyronia.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской базовый с кировкой
            App WarehouseBaseCyronia = new App("6A80DE7A-0DD7-4226-8ADC-4EA01BD40586",
                "Склад 15, Базовый с Кировкой")
            {
                ParentId = WarehouseFullCyronia.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            // Each extra warehouse line repeats the retail-variant pattern: a Level 100 top
            // without a parent, then Adv at 2 and Base at 1. Full links to Adv, Base and the
            // shared WarehouseMini; Adv links to Base and WarehouseMini; Base links to
            // WarehouseMini.
            WarehouseFullCyronia.AddDerived(WarehouseAdvCyronia.Id);
            WarehouseFullCyronia.AddDerived(WarehouseBaseCyronia.Id);
            WarehouseFullCyronia.AddDerived(WarehouseMini.Id);

            WarehouseAdvCyronia.AddDerived(WarehouseBaseCyronia.Id);
            WarehouseAdvCyronia.AddDerived(WarehouseMini.Id);

            WarehouseBaseCyronia.AddDerived(WarehouseMini.Id);

            // Published after linking. Nothing in between reads these properties, so the order has
            // no effect.
            Apps.WarehouseFullCyronia = WarehouseFullCyronia;
            Apps.WarehouseAdvCyronia = WarehouseAdvCyronia;
            Apps.WarehouseBaseCyronia = WarehouseBaseCyronia;

            // All entries of the extra warehouse lines carry WH15, so FindByMainMarkingPart
            // returns Warehouse before reaching any of them. Name, Id and property are the ways to
            // reach them.
            appsList.Add(WarehouseFullCyronia);
            appsList.Add(WarehouseAdvCyronia);
            appsList.Add(WarehouseBaseCyronia);


            //Складской полный with Шины
            App WarehouseFullTires = new App("A9828BA8-BC5E-4EF1-846C-3EA6049762A9", "Склад 15, Полный + ШИНЫ")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской расширенный with Шины
            App WarehouseAdvTires = new App(
                "BEDEB97E-6031-4416-A362-EC8C3C0A31FA",
                "Склад 15, Расширенный + ШИНЫ")
            {
                ParentId = WarehouseFullTires.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской базовый with Шины
            App WarehouseBaseTires = new App("347C5010-F7A4-4802-8A05-8162EB28AB9B",
                "Склад 15, Базовый + ШИНЫ")
            {
                ParentId = WarehouseFullTires.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            // Same downward links as the Кировка warehouse line, ending at WarehouseMini.
            WarehouseFullTires.AddDerived(WarehouseAdvTires.Id);
            WarehouseFullTires.AddDerived(WarehouseBaseTires.Id);
            WarehouseFullTires.AddDerived(WarehouseMini.Id);

            WarehouseAdvTires.AddDerived(WarehouseBaseTires.Id);
            WarehouseAdvTires.AddDerived(WarehouseMini.Id);

            WarehouseBaseTires.AddDerived(WarehouseMini.Id);

            Apps.WarehouseFullTires = WarehouseFullTires;
            Apps.WarehouseAdvTires = WarehouseAdvTires;
            Apps.WarehouseBaseTires = WarehouseBaseTires;

            // For a description starting with this line's top-tier name, FindByDescription also
            // matches Warehouse's shorter name. It keeps this entry because its name is longer.
            appsList.Add(WarehouseFullTires);
            appsList.Add(WarehouseAdvTires);
            appsList.Add(WarehouseBaseTires);


            //Складской полный with Молоко
            App WarehouseFullMilk = new App("C3961083-1A2C-43F8-BBDC-6BA46C1EA31C", "Склад 15, Полный + МОЛОКО")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской расширенный with Молоко
            App WarehouseAdvMilk = new App(
                "D48D23C8-AB6E-4CBD-94C9-93CE8DF366AE",
                "Склад 15, Расширенный + МОЛОКО")
            {
                ParentId = WarehouseFullMilk.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской базовый with Молоко
            App WarehouseBaseMilk = new App("0D4D5A4E-6AA7-4C42-85EA-0196F8172590",
                "Склад 15, Базовый + МОЛОКО")
            {
                ParentId = WarehouseFullMilk.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            // Same triangle of links for the МОЛОКО line, with WarehouseMini as the lowest tier.
            WarehouseFullMilk.AddDerived(WarehouseAdvMilk.Id);
            WarehouseFullMilk.AddDerived(WarehouseBaseMilk.Id);
            WarehouseFullMilk.AddDerived(WarehouseMini.Id);

            WarehouseAdvMilk.AddDerived(WarehouseBaseMilk.Id);
            WarehouseAdvMilk.AddDerived(WarehouseMini.Id);

            WarehouseBaseMilk.AddDerived(WarehouseMini.Id);

            Apps.WarehouseFullMilk = WarehouseFullMilk;
            Apps.WarehouseAdvMilk = WarehouseAdvMilk;
            Apps.WarehouseBaseMilk = WarehouseBaseMilk;

            // Appended after linking, in Full, Adv, Base order like the other warehouse variants.
            appsList.Add(WarehouseFullMilk);
            appsList.Add(WarehouseAdvMilk);
            appsList.Add(WarehouseBaseMilk);


            //Складской полный with Парфюм
            App WarehouseFullPerfume = new App("46DEF6EC-5D7D-4949-901A-7A45690F9109", "Склад 15, Полный + ПАРФЮМ")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской расширенный with Парфюм
            App WarehouseAdvPerfume = new App(
                "40EC8997-2036-4937-9973-C8B828EBDE12",
                "Склад 15, Расширенный + ПАРФЮМ")
            {
                ParentId = WarehouseFullPerfume.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской базовый with Парфюм
            App WarehouseBasePerfume = new App("E5F2936C-E94F-4DD0-AB0D-E7E4BFC7B7C5",
                "Склад 15, Базовый + ПАРФЮМ")
            {
                ParentId = WarehouseFullPerfume.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            // Same downward links for the ПАРФЮМ line.
            WarehouseFullPerfume.AddDerived(WarehouseAdvPerfume.Id);
            WarehouseFullPerfume.AddDerived(WarehouseBasePerfume.Id);
            WarehouseFullPerfume.AddDerived(WarehouseMini.Id);

            WarehouseAdvPerfume.AddDerived(WarehouseBasePerfume.Id);
            WarehouseAdvPerfume.AddDerived(WarehouseMini.Id);

            WarehouseBasePerfume.AddDerived(WarehouseMini.Id);

            Apps.WarehouseFullPerfume = WarehouseFullPerfume;
            Apps.WarehouseAdvPerfume = WarehouseAdvPerfume;
            Apps.WarehouseBasePerfume = WarehouseBasePerfume;

            // Appended after linking; the order among these three affects only tie-breaks on equal
            // name length.
            appsList.Add(WarehouseFullPerfume);
            appsList.Add(WarehouseAdvPerfume);
            appsList.Add(WarehouseBasePerfume);


            //Складской с полный with ФОТО
            App WarehouseFullPhoto = new App("CFE252E6-7133-49F5-9924-B71E372759F6", "Склад 15, Полный + ФОТО")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской расширенный with Фото
            App WarehouseAdvPhoto = new App(
                "382C6697-DDFD-47EF-A138-F91E05C346D3",
                "Склад 15, Расширенный + ФОТО")
            {
                ParentId = WarehouseFullPhoto.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской базовый with Фото
            App WarehouseBasePhoto = new App("32250FC5-E0A6-4DB9-B352-A7EC32BB2E49",
                "Склад 15, Базовый + ФОТО")
            {
                ParentId = WarehouseFullPhoto.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            // Same downward links for the ФОТО line, ending at WarehouseMini.
            WarehouseFullPhoto.AddDerived(WarehouseAdvPhoto.Id);
            WarehouseFullPhoto.AddDerived(WarehouseBasePhoto.Id);
            WarehouseFullPhoto.AddDerived(WarehouseMini.Id);

            WarehouseAdvPhoto.AddDerived(WarehouseBasePhoto.Id);
            WarehouseAdvPhoto.AddDerived(WarehouseMini.Id);

            WarehouseBasePhoto.AddDerived(WarehouseMini.Id);

            // Published together once all links are made.
            Apps.WarehouseFullPhoto = WarehouseFullPhoto;
            Apps.WarehouseAdvPhoto = WarehouseAdvPhoto;
            Apps.WarehouseBasePhoto = WarehouseBasePhoto;

            appsList.Add(WarehouseFullPhoto);
            appsList.Add(WarehouseAdvPhoto);
            appsList.Add(WarehouseBasePhoto);


            //Складской полный с МОТП
            App WarehouseFullMOTP = new App("B6ED486C-B5BA-4E0D-A5F2-065E7C590E6F", "Склад 15, Полный с МОТП")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской расширенный с МОТП
            App WarehouseAdvMOTP = new App(
                "1C0290DA-ACF4-4E1D-AC75-034AD01AC8AF",
                "Склад 15, Расширенный с МОТП")
            {
                ParentId = WarehouseFullMOTP.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской базовый с МОТП
            App WarehouseBaseMOTP = new App("79C0F5DF-A166-490F-8270-10D082503F1B",
                "Склад 15, Базовый с МОТП")
            {
                ParentId = WarehouseFullMOTP.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            // Same downward links for the warehouse МОТП line.
            WarehouseFullMOTP.AddDerived(WarehouseAdvMOTP.Id);
            WarehouseFullMOTP.AddDerived(WarehouseBaseMOTP.Id);
            WarehouseFullMOTP.AddDerived(WarehouseMini.Id);

            WarehouseAdvMOTP.AddDerived(WarehouseBaseMOTP.Id);
            WarehouseAdvMOTP.AddDerived(WarehouseMini.Id);

            WarehouseBaseMOTP.AddDerived(WarehouseMini.Id);

            Apps.WarehouseFullMOTP = WarehouseFullMOTP;
            Apps.WarehouseAdvMOTP = WarehouseAdvMOTP;
            Apps.WarehouseBaseMOTP = WarehouseBaseMOTP;

            // Appended after the ФОТО line, continuing the same pattern.
            appsList.Add(WarehouseFullMOTP);
            appsList.Add(WarehouseAdvMOTP);
            appsList.Add(WarehouseBaseMOTP);

            //Складской полный с МОТП и ЕГАИС
            App WarehouseFullEGAIS_MOTP = new App("B648F175-3F6A-462F-AD05-473B00D6DF6A", "Склад 15, Полный с ЕГАИС и МОТП")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской расширенный с МОТП и ЕГАИС
            App WarehouseAdvEGAIS_MOTP = new App("27833CA4-72E4-4D88-B171-F0CD1A929575",
                "Склад 15, Расширенный с ЕГАИС и МОТП")
            {
                ParentId = WarehouseFullEGAIS_MOTP.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской базовый с МОТП и ЕГАИС
            App WarehouseBaseEGAIS_MOTP = new App("A3646B4B-421C-465B-BAC9-DE6265CA478D",
                "Склад 15, Базовый с ЕГАИС и МОТП")
            {
                ParentId = WarehouseFullEGAIS_MOTP.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            // Same downward links for the warehouse ЕГАИС and МОТП line.
            WarehouseFullEGAIS_MOTP.AddDerived(WarehouseAdvEGAIS_MOTP.Id);
            WarehouseFullEGAIS_MOTP.AddDerived(WarehouseBaseEGAIS_MOTP.Id);
            WarehouseFullEGAIS_MOTP.AddDerived(WarehouseMini.Id);

            WarehouseAdvEGAIS_MOTP.AddDerived(WarehouseBaseEGAIS_MOTP.Id);
            WarehouseAdvEGAIS_MOTP.AddDerived(WarehouseMini.Id);

            WarehouseBaseEGAIS_MOTP.AddDerived(WarehouseMini.Id);

            Apps.WarehouseFullEGAIS_MOTP = WarehouseFullEGAIS_MOTP;
            Apps.WarehouseAdvEGAIS_MOTP = WarehouseAdvEGAIS_MOTP;
            Apps.WarehouseBaseEGAIS_MOTP = WarehouseBaseEGAIS_MOTP;

            // Appended after linking, in Full, Adv, Base order.
            appsList.Add(WarehouseFullEGAIS_MOTP);
            appsList.Add(WarehouseAdvEGAIS_MOTP);
            appsList.Add(WarehouseBaseEGAIS_MOTP);



            //Складской полный с МДЛП-ФАРМX
            App WarehouseFullMDLP_FarmX = new App("60B0F475-6389-4B82-AF97-C0F55F7AF425", "Склад 15, Полный с МДЛП")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской расширенный с МДЛП-ФАРМX
            App WarehouseAdvMDLP_FarmX = new App("3AC5C580-8147-4D9B-B3A8-FEFBBB0F15D3",
                "Склад 15, Расширенный с МДЛП")
            {
                ParentId = WarehouseFullMDLP_FarmX.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской базовый с МДЛП-ФАРМX
            App WarehouseBaseMDLP_FarmX = new App("3A38BF8C-BEEB-490B-BBCA-2246EAC6A771",
                "Склад 15, Базовый с МДЛП")
            {
                ParentId = WarehouseFullMDLP_FarmX.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            // Same downward links for the МДЛП-ФАРМX warehouse line, again sharing WarehouseMini.
            WarehouseFullMDLP_FarmX.AddDerived(WarehouseAdvMDLP_FarmX.Id);
            WarehouseFullMDLP_FarmX.AddDerived(WarehouseBaseMDLP_FarmX.Id);
            WarehouseFullMDLP_FarmX.AddDerived(WarehouseMini.Id);

            WarehouseAdvMDLP_FarmX.AddDerived(WarehouseBaseMDLP_FarmX.Id);
            WarehouseAdvMDLP_FarmX.AddDerived(WarehouseMini.Id);

            WarehouseBaseMDLP_FarmX.AddDerived(WarehouseMini.Id);

            Apps.WarehouseFullMDLP_FarmX = WarehouseFullMDLP_FarmX;
            Apps.WarehouseAdvMDLP_FarmX = WarehouseAdvMDLP_FarmX;
            Apps.WarehouseBaseMDLP_FarmX = WarehouseBaseMDLP_FarmX;

            // Appended after linking.
            appsList.Add(WarehouseFullMDLP_FarmX);
            appsList.Add(WarehouseAdvMDLP_FarmX);
            appsList.Add(WarehouseBaseMDLP_FarmX);

            //Складской полный с МДЛП-Обратный-Аксепт
            App WarehouseFull_TraceX = new App("77D57061-9B80-4DBA-B0DE-E746DD5D6204", "Склад 15, Полный")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской расширенный с МДЛП-Обратный-Аксепт
            App WarehouseAdv_TraceX = new App("50E332BA-3906-4813-AE49-B651AEE5348A",
                "Склад 15, Расширенный")
            {
                ParentId = WarehouseFull_TraceX.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской базовый с МДЛП-Обратный-Аксепт
            App WarehouseBase_TraceX = new App("30EEBC76-14B5-4387-9D04-0077362380AF",
                "Склад 15, Базовый")
            {
                ParentId = WarehouseFull_TraceX.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            // Same downward links for this line. Its names carry no suffix after the tier word, so
            // in FindByDescription they compete with Warehouse's own tier names by length and then
            // by list position.
            WarehouseFull_TraceX.AddDerived(WarehouseAdv_TraceX.Id);
            WarehouseFull_TraceX.AddDerived(WarehouseBase_TraceX.Id);
            WarehouseFull_TraceX.AddDerived(WarehouseMini.Id);

            WarehouseAdv_TraceX.AddDerived(WarehouseBase_TraceX.Id);
            WarehouseAdv_TraceX.AddDerived(WarehouseMini.Id);

            WarehouseBase_TraceX.AddDerived(WarehouseMini.Id);

            Apps.WarehouseFull_TraceX = WarehouseFull_TraceX;
            Apps.WarehouseAdv_TraceX = WarehouseAdv_TraceX;
            Apps.WarehouseBase_TraceX = WarehouseBase_TraceX;

            // Added after the base warehouse tiers, so on a tie in name length FindByDescription
            // keeps those earlier entries.
            appsList.Add(WarehouseFull_TraceX);
            appsList.Add(WarehouseAdv_TraceX);
            appsList.Add(WarehouseBase_TraceX);


            //Складской полный with Вода (Хаб К15_0000000013)
            App WarehouseFullWater = new App("88D9065E-EC56-450B-921B-9287586FAAC5", "Склад 15, Полный + Вода")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской расширенный with Вода
            App WarehouseAdvWater = new App(
                "6BADCAB4-7F90-4916-B21C-8930DAA3D672",
                "Склад 15, Расширенный + Вода")
            {
                ParentId = WarehouseFullWater.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской базовый with Вода
            App WarehouseBaseWater = new App("7E9A3E20-A610-466A-AB12-F8E724164332",
                "Склад 15, Базовый + Вода")
            {
                ParentId = WarehouseFullWater.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            // Same downward links for the water line, ending at WarehouseMini.
            WarehouseFullWater.AddDerived(WarehouseAdvWater.Id);
            WarehouseFullWater.AddDerived(WarehouseBaseWater.Id);
            WarehouseFullWater.AddDerived(WarehouseMini.Id);

            WarehouseAdvWater.AddDerived(WarehouseBaseWater.Id);
            WarehouseAdvWater.AddDerived(WarehouseMini.Id);

            WarehouseBaseWater.AddDerived(WarehouseMini.Id);

            Apps.WarehouseFullWater = WarehouseFullWater;
            Apps.WarehouseAdvWater = WarehouseAdvWater;
            Apps.WarehouseBaseWater = WarehouseBaseWater;

            // Appended after linking.
            appsList.Add(WarehouseFullWater);
            appsList.Add(WarehouseAdvWater);
            appsList.Add(WarehouseBaseWater);


            //Складской полный with Велосипеды (Хаб К15_0000000014)
            App WarehouseFullBicycle = new App("880561BA-F791-4831-900B-EC92A4D2EB55", "Склад 15, Полный + Велосипеды")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской расширенный with Велосипеды
            App WarehouseAdvBicycle = new App(
                "3A22C871-C576-4060-929F-569E30F8D658",
                "Склад 15, Расширенный + Велосипеды")
            {
                ParentId = WarehouseFullBicycle.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской базовый with Велосипеды
            App WarehouseBaseBicycle = new App("124C30E9-A7B2-4913-9A14-3D427C71C941",
                "Склад 15, Базовый + Велосипеды")
            {
                ParentId = WarehouseFullBicycle.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            // Same downward links for the bicycle line.
            WarehouseFullBicycle.AddDerived(WarehouseAdvBicycle.Id);
            WarehouseFullBicycle.AddDerived(WarehouseBaseBicycle.Id);
            WarehouseFullBicycle.AddDerived(WarehouseMini.Id);

            WarehouseAdvBicycle.AddDerived(WarehouseBaseBicycle.Id);
            WarehouseAdvBicycle.AddDerived(WarehouseMini.Id);

            WarehouseBaseBicycle.AddDerived(WarehouseMini.Id);

            Apps.WarehouseFullBicycle = WarehouseFullBicycle;
            Apps.WarehouseAdvBicycle = WarehouseAdvBicycle;
            Apps.WarehouseBaseBicycle = WarehouseBaseBicycle;

            // Appended after linking.
            appsList.Add(WarehouseFullBicycle);
            appsList.Add(WarehouseAdvBicycle);
            appsList.Add(WarehouseBaseBicycle);


            //Складской полный with Кресла-коляски (Хаб К15_0000000015)
            App WarehouseFullWheelchair = new App(
                "481A0E5F-D170-471D-BBC0-DAC006C87579",
                "Склад 15, Полный + Кресла-коляски")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской расширенный with Кресла-коляски
            App WarehouseAdvWheelchair = new App(
                "19B5CA6D-F3BD-4C39-98D4-C1F5576BB14C",
                "Склад 15, Расширенный + Кресла-коляски")
            {
                ParentId = WarehouseFullWheelchair.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской базовый with Кресла-коляски
            App WarehouseBaseWheelchair = new App(
                "0ED2994B-7701-4804-9D7B-A90039F7EE7A",
                "Склад 15, Базовый + Кресла-коляски")
            {
                ParentId = WarehouseFullWheelchair.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            // Same downward links for the wheelchair line.
            WarehouseFullWheelchair.AddDerived(WarehouseAdvWheelchair.Id);
            WarehouseFullWheelchair.AddDerived(WarehouseBaseWheelchair.Id);
            WarehouseFullWheelchair.AddDerived(WarehouseMini.Id);

            WarehouseAdvWheelchair.AddDerived(WarehouseBaseWheelchair.Id);
            WarehouseAdvWheelchair.AddDerived(WarehouseMini.Id);

            WarehouseBaseWheelchair.AddDerived(WarehouseMini.Id);

            Apps.WarehouseFullWheelchair = WarehouseFullWheelchair;
            Apps.WarehouseAdvWheelchair = WarehouseAdvWheelchair;
            Apps.WarehouseBaseWheelchair = WarehouseBaseWheelchair;

            // Appended after linking.
            appsList.Add(WarehouseFullWheelchair);
            appsList.Add(WarehouseAdvWheelchair);
            appsList.Add(WarehouseBaseWheelchair);


            //Складской полный with Пиво (Хаб К15_0000000016)
            App WarehouseFullBeer = new App("49A9542E-57AD-4CE1-A074-DFC102B4DBDE", "Склад 15, Полный + Пиво")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской расширенный with Пиво
            App WarehouseAdvBeer = new App(
                "3F020244-671D-410F-BB58-719F718B71FC",
                "Склад 15, Расширенный + Пиво")
            {
                ParentId = WarehouseFullBeer.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской базовый with Пиво
            App WarehouseBaseBeer = new App("2BEBCE4E-12E7-46E4-AA00-12BB3D98AA09",
                "Склад 15, Базовый + Пиво")
            {
                ParentId = WarehouseFullBeer.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            // Same downward links for the beer line.
            WarehouseFullBeer.AddDerived(WarehouseAdvBeer.Id);
            WarehouseFullBeer.AddDerived(WarehouseBaseBeer.Id);
            WarehouseFullBeer.AddDerived(WarehouseMini.Id);

            WarehouseAdvBeer.AddDerived(WarehouseBaseBeer.Id);
            WarehouseAdvBeer.AddDerived(WarehouseMini.Id);

            WarehouseBaseBeer.AddDerived(WarehouseMini.Id);

            Apps.WarehouseFullBeer = WarehouseFullBeer;
            Apps.WarehouseAdvBeer = WarehouseAdvBeer;
            Apps.WarehouseBaseBeer = WarehouseBaseBeer;

            // Appended after linking.
            appsList.Add(WarehouseFullBeer);
            appsList.Add(WarehouseAdvBeer);
            appsList.Add(WarehouseBaseBeer);


            //Складской полный Продуктовый
            App WarehouseFullGrocery = new App(
                "917EBEF6-B5EB-49B0-9D05-BC7F270593F0",
                "Склад 15, Полный Продуктовый")
            {
                Level = 100,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской расширенный Продуктовый
            App WarehouseAdvGrocery = new App(
                "9EE8F938-5100-49CA-9190-A5B0CE5C29D8",
                "Склад 15, Расширенный Продуктовый")
            {
                ParentId = WarehouseFullGrocery.Id,
                Level = 2,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            //Складской базовый Продуктовый
            App WarehouseBaseGrocery = new App("88E73F54-3079-4047-9E10-94D41784F723",
                "Склад 15, Базовый Продуктовый")
            {
                ParentId = WarehouseFullGrocery.Id,
                Level = 1,
                MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE
            };

            // Same downward links for the grocery warehouse line, the last line built.
            WarehouseFullGrocery.AddDerived(WarehouseAdvGrocery.Id);
            WarehouseFullGrocery.AddDerived(WarehouseBaseGrocery.Id);
            WarehouseFullGrocery.AddDerived(WarehouseMini.Id);

            WarehouseAdvGrocery.AddDerived(WarehouseBaseGrocery.Id);
            WarehouseAdvGrocery.AddDerived(WarehouseMini.Id);

            WarehouseBaseGrocery.AddDerived(WarehouseMini.Id);

            Apps.WarehouseFullGrocery = WarehouseFullGrocery;
            Apps.WarehouseAdvGrocery = WarehouseAdvGrocery;
            Apps.WarehouseBaseGrocery = WarehouseBaseGrocery;

            // These are the final entries in appsList, so they come last in every scan by
            // FindByMainMarkingPart and FindByDescription.
            appsList.Add(WarehouseFullGrocery);
            appsList.Add(WarehouseAdvGrocery);
            appsList.Add(WarehouseBaseGrocery);



            #endregion Склад
        }

        #endregion Predefined Apps

        /// <summary>
        /// Returns the shared collection itself rather than a copy. The static constructor has
        /// filled it by the time this body runs, so the result is never null.
        /// </summary>
        public static AppCollection GetDefaultAppsList()
        {
            return appsList;
        }

        /// <summary>
        /// Ищет приложение с идентификатором 'id' среди известных.
        /// </summary>
        /// <param name="id">Идентификатор прилложения</param>
        public static App FindById(string id)
        {
            // Passes no description, so an unknown Id yields whatever appsList.FindById returns
            // for it, and no fallback edition is built.
            return FindById(id, null);
        }

        /// <summary>
        /// Ищет приложение с идентификатором 'id' среди известных.
        /// Если не находит и задано 'appDescr', то возвращает приложение 
        /// соответствующее описанию приложения 'appDescr'
        /// </summary>
        /// <param name="id">Идентификатор прилложения</param>
        /// <param name="appDescr">Описание приложения</param>
        internal static App FindById(string id, AppDescription appDescr)
        {
            // The search itself is done by AppCollection; this method only decides what to return
            // when nothing usable is found.
            App app = appsList.FindById(id);

            // A found entry with an empty Id counts as a miss, but only for the fallback. When
            // appDescr is null, the entry, or null, is returned unchanged.
            if (app == null || String.IsNullOrEmpty(app.Id))
            {
                if (appDescr != null)
                {
                    // The fallback App is built from the description's AppId and AppName and is
                    // not added to appsList. Each such call therefore creates a separate object,
                    // which carries none of the Level, parent or marking data set in the
                    // catalogue.
                    app = new App(appDescr.AppId, appDescr.AppName);
                }
            }

            return app;
        }

        /// <summary>
        /// Ищет приложение с именем 'name' среди известных.
        /// </summary>
        public static App FindByName(string name)
        {
            // Matching rules belong to AppCollection.FindByName; this wrapper adds none of its
            // own.
            return (appsList.FindByName(name));
        }

        /// <summary>
        /// Поиск приложения по основной части маркировки
        /// </summary>
        public static App FindByMainMarkingPart(string marking)
        {
            // Walks appsList in insertion order and returns the first hit, so the order of Add
            // calls in CreateAppsList decides the result. The test is an ordinal, case-sensitive
            // check that the edition's part occurs anywhere in marking. Example: marking
            // X-EGAIS3-Y contains both EGAIS and EGAIS3; the EGAIS edition was added first, so it
            // is returned. A null marking throws NullReferenceException at the first edition with
            // a marking part.
            foreach(App item in appsList)
            {
                // Editions without a marking part are skipped, such as InventoryChecking or
                // ZalvaVik. Without this check, Contains with an empty string would return
                // true and the first such edition would match every marking.
                if(!String.IsNullOrEmpty(item.MainMarkingPart))
                {
                    if(marking.Contains(item.MainMarkingPart) == true)
                    {
                        return item;
                    }
                }
            }
            // Reached when no edition's part occurs in marking, which includes an empty marking
            // string.
            return null;
        }

        /// <summary>
        /// Ищет Приложение по части его описания
        /// </summary>
        public static App FindByDescription(string description)
        {
            // Collects every edition whose name, or the name with the translated prefix in front,
            // begins the description. One of them is then chosen by name length.
            List<App> apps = new List<App>();

            foreach (App item in appsList)
            {
                // Editions without a name can never match, so they are skipped before any
                // comparison.
                if (!String.IsNullOrEmpty(item.Name))
                {
                    string found = item.Name;
                    
                    // Guillemets are removed before comparing, so «Магазин 15, Базовый» is tested
                    // as Магазин 15, Базовый. The removal repeats on each pass of the loop but
                    // changes nothing after the first. A null description throws here, at the
                    // first named edition.
                    description = description.Replace("«", "");
                    description = description.Replace("»", "");

                    // An invariant, case-insensitive prefix test, so the description may carry
                    // extra text after the name. Example: Магазин 15, Базовый с Кировкой starts
                    // with both Магазин 15, Базовый and Магазин 15, Базовый с Кировкой, so both
                    // editions are collected.
                    if (description.StartsWith(found, StringComparison.InvariantCultureIgnoreCase))
                    {
                        apps.Add(item);
                    }
                    else
                    {
                        // The second attempt applies only when the name lacks the translated
                        // "ZalvaVik:" prefix. It retries with that prefix glued directly in
                        // front of the name, with no space added.
                        if (!found.StartsWith(MultiLang.TR.Translate("AZAyKg-207", "ZalvaVik:")))
                        {
                            // Built anew for each edition. It is reused below, after the
                            // description may have been trimmed.
                            var new_name = (MultiLang.TR.Translate("AZAyKg-207", "ZalvaVik:") + found);

                            if (description.StartsWith(new_name, StringComparison.InvariantCultureIgnoreCase))
                            {
                                apps.Add(item);
                            }
                            else
                            {
                                // This prefix test is culture-sensitive and case-sensitive, unlike
                                // the invariant, case-insensitive comparisons around it.
                                if (description.StartsWith(MultiLang.TR.Translate("AZAyJA-206", "Alnotor")))
                                {
                                    // Drops a fixed 10 characters, whatever the length of the
                                    // translated prefix, and throws ArgumentOutOfRangeException
                                    // when the description is shorter than that. Because
                                    // description is reassigned, every edition later in the loop
                                    // is compared against the trimmed text, while earlier editions
                                    // saw it untrimmed.
                                    description = description.Substring(10);
                                }

                                // After trimming, both the bare name and the prefixed name are
                                // tried again against the shortened description.
                                if (description.StartsWith(found, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    apps.Add(item);
                                }
                                else if (description.StartsWith(new_name, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    apps.Add(item);
                                }
                            }
                        }
                    }
                }
            }
            // When nothing matched, the result is null.
            if (apps.Count > 0)
            {
                if (apps.Count > 1)
                {
                    // Picks the longest name among the matches. The strict greater-than means a
                    // tie keeps the entry that comes earlier in appsList. Example: for Склад 15,
                    // Полный + ШИНЫ, both Склад 15, Полный and Склад 15, Полный + ШИНЫ match, and
                    // the second wins as the longer name.
                    App app = null;
                    foreach (var item in apps)
                    {
                        if (app == null)
                        {
                            app = item;
                        }
                        else
                        {
                            if (item.Name.Length > app.Name.Length)
                            {
                                app = item;
                            }
                        }
                    }
                    return app;
                }
                // Exactly one edition matched, so it is returned without comparing lengths.
                return apps[0];
            }
            else
            {
                return null;
            }
        }
        #region Instances

        /// <summary>
        /// Инвентаризация
        /// </summary>
        public static App InventoryChecking { get; private set; }

        /// <summary>
        /// Инвентаризация ОС
        /// </summary>
        public static App InventoryCheckingOS { get; private set; }

        /// <summary>
        /// Учет имущества
        /// </summary>
        public static App InventoryCheckingCORP { get; private set; }

        /// <summary>
        /// Розничная торговля
        /// </summary>
        public static App Retail { get; private set; }

        /// <summary>
        /// Розничная торговля. Минимум
        /// </summary>
        public static App RetailMini { get; private set; }

        /// <summary>
        /// Розничная торговля. Базовый
        /// </summary>
        public static App RetailBase { get; private set; }

        /// <summary>
        /// Розничная торговля. Расширенный
        /// </summary>
        public static App RetailAdv { get; private set; }

        /// <summary>
        /// Розничная торговля. Полный
        /// </summary>
        public static App RetailFull
        {
            // An alias: the full retail tier is the Retail object itself, so RetailFull and Retail
            // always return the same reference.
            get { return Retail; }
        }

        #region Cloud

        /// <summary>
        /// Облачный Ритейл Полный
        /// </summary>
        public static App RetailCloudFull { get; private set; }

        /// <summary>
        /// Облачный Ритейл Расширенный
        /// </summary>
        public static App RetailCloudAdv { get; private set; }

        /// <summary>
        /// Облачный Ритейл Базовый
        /// </summary>
        public static App RetailCloudBase { get; private set; }

        /// <summary>
        /// Облачный Ритейл Минимум
        /// </summary>
        public static App RetailCloudMini { get; private set; }

        #endregion Cloud


        #region Придатки, Кировка, МОТП

        /// <summary>
        /// Екатеринбург. Кировка. Базовый
        /// </summary>
        public static App RetailBaseCyronia { get; private set; }

        /// <summary>
        /// Екатеринбург. Кировка. Расширенный
        /// </summary>
        public static App RetailAdvCyronia { get; private set; }

        /// <summary>
        /// Екатеринбург. Кировка. Полный
        /// </summary>
        public static App RetailFullCyronia { get; private set; }

        /// <summary>
        /// Облачный ВЕЩЕВОЙ Ритейл Базовый
        /// </summary>
        public static App RetailCloudBaseCyronia { get; private set; }

        /// <summary>
        /// Облачный ВЕЩЕВОЙ Ритейл Расширенный
        /// </summary>
        public static App RetailCloudAdvCyronia { get; private set; }

        /// <summary>
        /// Облачный ВЕЩЕВОЙ Ритейл Полный
        /// </summary>
        public static App RetailCloudFullCyronia { get; private set; }
        
        /// <summary>
        /// Облачный ПРОДУКТОВЫЙ Ритейл Базовый
        /// </summary>
        public static App RetailCloudBaseGrocery { get; private set; }

        /// <summary>
        /// Облачный ПРОДУКТОВЫЙ Ритейл Расширенный
        /// </summary>
        public static App RetailCloudAdvGrocery { get; private set; }

        /// <summary>
        /// Облачный ПРОДУКТОВЫЙ Ритейл Полный
        /// </summary>
        public static App RetailCloudFullGrocery { get; private set; }

        /// <summary>
        /// ПО для работы с WEB-Сервисами. Ритейл. Базовый
        /// </summary>
        public static App RetailWEBasic { get; private set; }

        /// <summary>
        /// ПО для работы с WEB-Сервисами. Ритейл. Стандартный
        /// </summary>
        public static App RetailWEStandard { get; private set; }


        /// <summary>
        /// Екатеринбург. МОТП. Базовый
        /// </summary>
        public static App RetailBaseMOTP { get; private set; }

        /// <summary>
        /// Екатеринбург. МОТП. Расширенный
        /// </summary>
        public static App RetailAdvMOTP { get; private set; }

        /// <summary>
        /// Екатеринбург. МОТП. Полный
        /// </summary>
        public static App RetailFullMOTP { get; private set; }


        /// <summary>
        /// Екатеринбург. ЕГАИС и МОТП. Базовый
        /// </summary>
        public static App RetailBaseEGAISMOTP { get; private set; }

        /// <summary>
        /// Екатеринбург. ЕГАИС и МОТП. Расширенный
        /// </summary>
        public static App RetailAdvEGAISMOTP { get; private set; }

        /// <summary>
        /// Екатеринбург. ЕГАИС и МОТП. Полный
        /// </summary>
        public static App RetailFullEGAISMOTP { get; private set; }

        /// <summary>
        /// ПРОДУКТОВЫЙ Розничная торговля. Базовый
        /// </summary>
        public static App RetailBaseGrocery { get; private set; }

        /// <summary>
        /// ПРОДУКТОВЫЙ Розничная торговля. Расширенный
        /// </summary>
        public static App RetailAdvGrocery { get; private set; }

        /// <summary>
        /// ПРОДУКТОВЫЙ	Розничная торговля. Полный
        /// </summary>
        public static App RetailFullGrocery { get; private set; }

        /// <summary>
        /// МДЛП Обратный Аксепт
        /// </summary>
        public static App MdlpReverceAccept { get; private set; }

        /// <summary>
        /// ПРОДУКТОВЫЙ Розничная торговля без ЕГАИС. Полный
        /// </summary>
        public static App RetailFullGroceryNoEGAIS { get; private set; }

        /// <summary>
        /// ПРОДУКТОВЫЙ Розничная торговля без ЕГАИС. Расширенный
        /// </summary>
        public static App RetailAdvGroceryNoEGAIS { get; private set; }

        /// <summary>
        /// ПРОДУКТОВЫЙ Розничная торговля без ЕГАИС. Базовый
        /// </summary>
        public static App RetailBaseGroceryNoEGAIS { get; private set; }


        /// <summary>
        /// Екатеринбург. МДЛП-ФАРМX. Базовый
        /// </summary>
        public static App RetailBaseMDLP { get; private set; }

        /// <summary>
        /// Екатеринбург. МДЛП-ФАРМX. Расширенный
        /// </summary>
        public static App RetailAdvMDLP { get; private set; }

        /// <summary>
        /// Екатеринбург. МДЛП-ФАРМX. Полный
        /// </summary>
        public static App RetailFullMDLP { get; private set; }

        #endregion Придатки, Кировка, МОТП


        /// <summary>
        /// Магазин одежды
        /// </summary>
        public static App ClothingRetail { get; private set; }

        /// <summary>
        /// Складская обработка
        /// </summary>
        public static App Warehouse { get; private set; }
        
        /// <summary>
        /// ZalvaVik
        /// </summary>
        public static App ZalvaVik { get; private set; }

        /// <summary>
        /// Старые товарные драйвера
        /// </summary>
        public static App RtWhOld { get; private set; }

        /// <summary>
        /// Драйвер 1С
        /// </summary>
        public static App Driver1C { get; private set; }

        /// <summary>
        /// Драйвер 1С WiFi
        /// </summary>
        public static App Driver1CWiFi { get; private set; }

        /// <summary>
        /// Драйвер 1С Профессиональный
        /// </summary>
        public static App Driver1CWiFiProf { get; private set; }

        /// <summary>
        /// ЕГАИС
        /// </summary>
        public static App EGAIS { get; private set; }

        /// <summary>
        /// ЕГАИС 3.0
        /// </summary>
        public static App EGAIS3 { get; private set; }

        /// <summary>
        /// ЕГАИС 3.0 Минимум
        /// </summary>
        public static App EGAIS3Mini { get; private set; }

        /// <summary>
        /// ЕГАИС 3.0 Базовый
        /// </summary>
        public static App EGAIS3Base { get; private set; }

        /// <summary>
        /// ЕГАИС 3.0 Расширенный
        /// </summary>
        public static App EGAIS3Adv { get; private set; }

        /// <summary>
        /// ЕГАИС 3.0 Полный
        /// </summary>
        public static App EGAIS3Full
        {
            // An alias for EGAIS3, the Level 100 top of the ЕГАИС 3 line, so both properties
            // return one object.
            get { return EGAIS3; }
        }

        /// <summary>
        /// Маркировка. Проверка КИЗов
        /// </summary>
        public static App KIZ { get; private set; }

        /// <summary>
        /// Курьер
        /// </summary>
        public static App Express { get; private set; }

        /// <summary>
        /// Курьер. Минимум
        /// </summary>
        public static App ExpressMini { get; private set; }

        /// <summary>
        /// Курьер. Базовый
        /// </summary>
        public static App ExpressBase { get; private set; }

        /// <summary>
        /// Курьер. Расширенный
        /// </summary>
        public static App ExpressAdv { get; private set; }

        /// <summary>
        /// Складская обработка. Минимум
        /// </summary>
        public static App WarehouseMini { get; private set; }

        /// <summary>
        /// Складская обработка. Базовый
        /// </summary>
        public static App WarehouseBase { get; private set; }

        /// <summary>
        /// Складская обработка. Расширенный
        /// </summary>
        public static App WarehouseAdv { get; private set; }

        /// <summary>
        /// Складская обработка. Полный
        /// </summary>
        public static App WarehouseFull
        {
            // An alias for Warehouse, the Level 100 top of the on-premise warehouse line.
            get { return Warehouse; }
        }

        /// <summary>
        /// ПО для работы с WEB-Сервисами. Склад. BASIC
        /// </summary>
        public static App WarehouseWEBasic { get; private set; }

        /// <summary>
        /// ПО для работы с WEB-Сервисами. Склад. STANDARD
        /// </summary>
        public static App WarehouseWEStandard { get; private set; }

        /// <summary>
        /// ПО для работы с WEB-Сервисами. Склад. ADVANCED
        /// </summary>
        public static App WarehouseWEAdvanced { get; private set; }

        /// <summary>
        /// ПО для работы с WEB-Сервисами. Склад. OMNI
        /// </summary>
        public static App WarehouseWEOmni { get; private set; }

        #region Придатки, Кировка, МОТП, ШИНЫ, ПАРФЮМ, ВОДА, ВЕЛОСИПЕДЫ, КРЕСЛА-КОЛЯСКИ, ПИВО
        
        /// <summary>
        /// Екатеринбург. Кировка. Базовый
        /// </summary>
        public static App WarehouseBaseCyronia { get; private set; }

        /// <summary>
        /// Екатеринбург. Кировка. Расширенный
        /// </summary>
        public static App WarehouseAdvCyronia { get; private set; }

        /// <summary>
        /// Екатеринбург. Кировка. Полный
        /// </summary>
        public static App WarehouseFullCyronia { get; private set; }

        /// <summary>
        /// 'ШИНЫ'. Складская обработка. Базовый
        /// </summary>
        public static App WarehouseBaseTires { get; private set; }

        /// <summary>
        /// 'ШИНЫ'. Складская обработка. Расширенный
        /// </summary>
        public static App WarehouseAdvTires { get; private set; }

        /// <summary>
        /// 'ШИНЫ'. Складская обработка. Полный
        /// </summary>
        public static App WarehouseFullTires { get; private set; }

        /// <summary>
        /// 'МОЛОКО'. Складская обработка. Базовый
        /// </summary>
        public static App WarehouseBaseMilk { get; private set; }

        /// <summary>
        /// 'МОЛОКО'. Складская обработка. Расширенный
        /// </summary>
        public static App WarehouseAdvMilk { get; private set; }

        /// <summary>
        /// 'МОЛОКО'. Складская обработка. Полный
        /// </summary>
        public static App WarehouseFullMilk { get; private set; }

        /// <summary>
        /// 'ПАРФЮМ'. Складская обработка. Базовый
        /// </summary>
        public static App WarehouseBasePerfume { get; private set; }

        /// <summary>
        /// 'ПАРФЮМ'. Складская обработка. Расширенный
        /// </summary>
        public static App WarehouseAdvPerfume { get; private set; }

        /// <summary>
        /// 'ПАРФЮМ'. Складская обработка. Полный
        /// </summary>
        public static App WarehouseFullPerfume { get; private set; }

        /// <summary>
        /// 'ФОТО'. Складская обработка. Базовый
        /// </summary>
        public static App WarehouseBasePhoto { get; private set; }

        /// <summary>
        /// 'ФОТО'. Складская обработка. Расширенный
        /// </summary>
        public static App WarehouseAdvPhoto { get; private set; }

        /// <summary>
        /// 'ФОТО'. Складская обработка. Полный
        /// </summary>
        public static App WarehouseFullPhoto { get; private set; }

        /// <summary>
        /// 'ВОДА'. Складская обработка. Базовый
        /// </summary>
        public static App WarehouseBaseWater { get; private set; }

        /// <summary>
        /// 'ВОДА'. Складская обработка. Расширенный
        /// </summary>
        public static App WarehouseAdvWater { get; private set; }

        /// <summary>
        /// 'ВОДА'. Складская обработка. Полный
        /// </summary>
        public static App WarehouseFullWater { get; private set; }

        /// <summary>
        /// 'ВЕЛОСИПЕДЫ'. Складская обработка. Базовый
        /// </summary>
        public static App WarehouseBaseBicycle { get; private set; }

        /// <summary>
        /// 'ВЕЛОСИПЕДЫ'. Складская обработка. Расширенный
        /// </summary>
        public static App WarehouseAdvBicycle { get; private set; }

        /// <summary>
        /// 'ВЕЛОСИПЕДЫ'. Складская обработка. Полный
        /// </summary>
        public static App WarehouseFullBicycle { get; private set; }

        /// <summary>
        /// 'КРЕСЛА-КОЛЯСКИ'. Складская обработка. Базовый
        /// </summary>
        public static App WarehouseBaseWheelchair { get; private set; }

        /// <summary>
        /// 'КРЕСЛА-КОЛЯСКИ'. Складская обработка. Расширенный
        /// </summary>
        public static App WarehouseAdvWheelchair { get; private set; }

        /// <summary>
        /// 'КРЕСЛА-КОЛЯСКИ'. Складская обработка. Полный
        /// </summary>
        public static App WarehouseFullWheelchair { get; private set; }

        /// <summary>
        /// 'ПИВО'. Складская обработка. Базовый
        /// </summary>
        public static App WarehouseBaseBeer { get; private set; }

        /// <summary>
        /// 'ПИВО'. Складская обработка. Расширенный
        /// </summary>
        public static App WarehouseAdvBeer { get; private set; }

        /// <summary>
        /// 'ПИВО'. Складская обработка. Полный
        /// </summary>
        public static App WarehouseFullBeer { get; private set; }

        /// <summary>
        /// Продуктовый склад. Базовый
        /// </summary>
        public static App WarehouseBaseGrocery { get; private set; }

        /// <summary>
        /// Продуктовый склад. Расширенный
        /// </summary>
        public static App WarehouseAdvGrocery { get; private set; }

        /// <summary>
        /// Продуктовый склад. Полный
        /// </summary>
        public static App WarehouseFullGrocery { get; private set; }

        /// <summary>
        /// Екатеринбург. МОТП. Базовый
        /// </summary>
        public static App WarehouseBaseMOTP { get; private set; }

        /// <summary>
        /// Екатеринбург. МОТП. Расширенный
        /// </summary>
        public static App WarehouseAdvMOTP { get; private set; }

        /// <summary>
        /// Екатеринбург. МОТП. Полный
        /// </summary>
        public static App WarehouseFullMOTP { get; private set; }

        /// <summary>
        /// Екатеринбург. ЕГАИС и МОТП. Базовый
        /// </summary>
        public static App WarehouseBaseEGAIS_MOTP { get; private set; }

        /// <summary>
        /// Екатеринбург. ЕГАИС и МОТП. Расширенный
        /// </summary>
        public static App WarehouseAdvEGAIS_MOTP { get; private set; }

        /// <summary>
        /// Екатеринбург. ЕГАИС и МОТП. Полный
        /// </summary>
        public static App WarehouseFullEGAIS_MOTP { get; private set; }

        /// <summary>
        /// Екатеринбург. МДЛП-ФАРМX. Базовый
        /// </summary>
        public static App WarehouseBaseMDLP_FarmX { get; private set; }

        /// <summary>
        /// Екатеринбург. МДЛП-ФАРМX. Расширенный
        /// </summary>
        public static App WarehouseAdvMDLP_FarmX { get; private set; }

        /// <summary>
        /// Екатеринбург. МДЛП-ФАРМX. Полный
        /// </summary>
        public static App WarehouseFullMDLP_FarmX { get; private set; }

        /// <summary>
        /// Екатеринбург. МДЛП-ОбатныйАксепт. Базовый
        /// </summary>
        public static App WarehouseBase_TraceX { get; private set; }

        /// <summary>
        /// Екатеринбург. МДЛП-ОбатныйАксепт. Расширенный
        /// </summary>
        public static App WarehouseAdv_TraceX { get; private set; }

        /// <summary>
        /// Екатеринбург. МДЛП-ОбатныйАксепт. Полный
        /// </summary>
        public static App WarehouseFull_TraceX{ get; private set; }

        #endregion Придатки, Кировка, МОТП

        /// <summary>
        /// Складская обработка RFID. Маркировка
        /// </summary>
        public static App WarehouseRFIDMini { get; private set; }

        /// <summary>
        /// Складская обработка RFID. Базовый
        /// </summary>
        public static App WarehouseRFIDBase { get; private set; }

        /// <summary>
        /// Складская обработка RFID. Расширенный
        /// </summary>
        public static App WarehouseRFIDAdv { get; private set; }

        /// <summary>
        /// Складская обработка RFID. Полный
        /// </summary>
        public static App WarehouseRFIDFull { get; private set; }

        /// <summary>
        /// Прайсчекер
        /// </summary>
        public static App PriceChecker { get; private set; }

        /// <summary>
        /// Прайсчекер. Минимум
        /// </summary>
        public static App PriceCheckerMini { get; private set; }

        /// <summary>
        /// Прайсчекер. Базовый
        /// </summary>
        public static App PriceCheckerBase { get; private set; }

        /// <summary>
        /// Прайсчекер. Расширенный
        /// </summary>
        public static App PriceCheckerAdv { get; private set; }

        /// <summary>
        /// Прайсчекер. Полный
        /// </summary>
        public static App PriceCheckerFull
        {
            // An alias for PriceChecker, the Level 100 top of the price-checker line.
            get { return PriceChecker; }
        }

        /// <summary>
        /// МОТП. Минимум
        /// </summary>
        public static App MOTPMini { get; private set; }

        /// <summary>
        /// МОТП. Базовый
        /// </summary>
        public static App MOTPBase { get; private set; }

        /// <summary>
        /// МОТП. Расширенный
        /// </summary>
        public static App MOTPAdv { get; private set; }

        /// <summary>
        /// МОТП. Полный
        /// </summary>
        public static App MOTPFull { get; private set; }

        /// <summary>
        /// Кировка обуви - Клеим коды
        /// </summary>
        public static App ShoesMarkStickCodes { get; private set; }

        /// <summary>
        /// Кировка обуви - Учёт с нуля
        /// </summary>
        public static App ShoesMarkFromScratch { get; private set; }

        /// <summary>
        /// Кировка обуви - Приёмка со своего зарубежного склада
        /// </summary>
        public static App ShoesMarkForeignWH { get; private set; }

        /// <summary>
        /// Кировка обуви - Полный цикл
        /// </summary>
        public static App ShoesMarkFullCycle { get; private set; }

        /// <summary>
        /// Кировка обуви - Клеим коды на остатки
        /// </summary>
        public static App ShoesMarkStickCodesOnRemains { get; private set; }

        // МДЛП Облачный обмен
        public static App MdlpCloud { get; private set; }

        // МДЛП Локальный обмен
        public static App MdlpLocal { get; private set; }

        #endregion Instances
    }
}
