/*
 * Builds a fixed catalogue of App objects, each identified by an upper-case GUID string, and
 * exposes it through static lookups and one static property per named app. The static constructor
 * calls CreateAppsList once, on first use of the class. CreateAppsList fills appsList block by
 * block and assigns each named App through a private-setter property backed by a static field.
 * Within most families a root with Level 100 comes first, lower tiers point to it through
 * ParentId, and AddDerived calls link each higher tier to the ids of lower tiers, sometimes across
 * families. Later blocks read Id from apps built earlier, so the order of blocks matters.
 */
using System;

namespace Alnotor.Infrastructure
{
    /// <summary>
    /// Static and never instantiated: every member is reached through the class name, and the first
    /// such access triggers the static constructor, which builds the whole catalogue before any
    /// getter returns.
    /// </summary>
    public static class Apps
    {
        /// <summary>
        /// These constants are the values given to MainMarkingPart across the families; being
        /// const, they are copied into calling assemblies at compile time, so changing one requires
        /// rebuilding those callers too. The Scan 3 apps and the driver apps use inline literals
        /// instead.
        /// </summary>
        public const String MAIN_MARKING_PART_OF_RETAIL = "RTL15";
        /// <summary>
        /// Given only to the single standalone EGAIS app; the EGAIS3 family below carries its own
        /// separate value.
        /// </summary>
        public const String MAIN_MARKING_PART_OF_EGAIS = "EGAIS";
        public const String MAIN_MARKING_PART_OF_EGAIS3 = "EGAIS3";
        public const String MAIN_MARKING_PART_OF_WAREHOUSE = "WH15";
        public const String MAIN_MARKING_PART_OF_WAREHOUSE_RFID = "WHR15";
        /// <summary>
        /// Used by the four Warehouse WE apps, which sit in their own family rooted at
        /// WarehouseWEOmni rather than under Warehouse.
        /// </summary>
        public const String MAIN_MARKING_PART_OF_WAREHOUSE_WE = "WH15WE";
        public const String MAIN_MARKING_PART_OF_EXPRESS = "EXPR";
        /// <summary>
        /// Used by the two Retail WE tiers even though their ParentId is the ordinary Retail root,
        /// so MainMarkingPart and ParentId can point to different families.
        /// </summary>
        public const String MAIN_MARKING_PART_OF_RETAIL_WE = "RTL15WE";
        public const String MAIN_MARKING_PART_OF_PRICE_CHECKER = "PC15";
        public const String MAIN_MARKING_PART_OF_MDLP_CLOUD = "MDLP";
        /// <summary>
        /// Carried by the ShoesMark apps only; the retail and warehouse tiers bundled with the same
        /// feature keep the retail or warehouse value instead.
        /// </summary>
        public const String MAIN_MARKING_PART_OF_CYRONIA = "KRV";
        /// <summary>
        /// Carried by the MOTP family only; RetailFullMOTP, WarehouseFullMOTP and their tiers keep
        /// the retail or warehouse value, so filtering by this string finds the standalone MOTP
        /// tiers alone.
        /// </summary>
        public const String MAIN_MARKING_PART_OF_MOTP = "MOTP";
        public const String MAIN_MARKING_PART_OF_KIZ = "KIZ";
        /// <summary>
        /// Shared by every Factory app: both three-tier groups and the two standalone Level 1000
        /// editions.
        /// </summary>
        public const String MAIN_MARKING_PART_OF_FABRIC = "FC15";

        /// <summary>
        /// The catalogue shared by all the static lookups. It stays null until the static
        /// constructor runs CreateAppsList, which assigns it once and then appends to it; nothing
        /// else in the class reassigns it.
        /// </summary>
        static AppCollection appsList;

        #region fields

        /// <summary>
        /// Backing fields for the public properties below. Each stays null until CreateAppsList
        /// assigns it through its property, so a block that reads a property assigned only by a
        /// later block gets null and throws on .Id.
        /// </summary>
        static App inventoryChecking;
        static App inventoryCheckingOS;
        static App inventoryCheckingCORP;
        static App retail;
        static App retailMini;
        static App retailBase;
        static App retailAdv;
        static App retailCloudMini;
        static App retailCloudBase;
        static App retailCloudAdv;
        static App retailCloudFull;
        static App retailCloudBaseCyronia;
        static App retailCloudAdvCyronia;
        static App retailCloudFullCyronia;
        static App retailCloudBaseGrocery;
        static App retailCloudAdvGrocery;
        static App retailCloudFullGrocery;
        static App retailWEBasic;
        static App retailWEStandard;
        static App retailBaseCyronia;
        static App retailAdvCyronia;
        static App retailFullCyronia;
        static App retailBaseMOTP;
        static App retailAdvMOTP;
        static App retailFullMOTP;
        static App retailBaseEGAISMOTP;
        static App retailAdvEGAISMOTP;
        static App retailFullEGAISMOTP;
        static App retailBaseGrocery;
        static App retailAdvGrocery;
        static App retailFullGrocery;
        static App mdlpReverceAccept;
        static App retailFullGroceryNoEGAIS;
        static App retailAdvGroceryNoEGAIS;
        static App retailBaseGroceryNoEGAIS;
        static App retailBaseMDLP;
        static App retailAdvMDLP;
        static App retailFullMDLP;
        static App clothingRetail;
        static App warehouse;
        static App zalvaVik;
        static App rtWhOld;
        static App driver1C;
        static App driver1CWiFi;
        static App driver1CWiFiProf;
        static App egais;
        static App egais3;
        static App egais3Mini;
        static App egais3Base;
        static App egais3Adv;
        static App kiz;
        static App express;
        static App expressMini;
        static App expressBase;
        static App expressAdv;
        static App warehouseMini;
        static App warehouseBase;
        static App warehouseAdv;
        static App warehouseWEBasic;
        static App warehouseWEStandard;
        static App warehouseWEAdvanced;
        static App warehouseWEOmni;
        static App warehouseBaseCyronia;
        static App warehouseAdvCyronia;
        static App warehouseFullCyronia;
        static App warehouseBaseTires;
        static App warehouseAdvTires;
        static App warehouseFullTires;
        static App warehouseBaseMilk;
        static App warehouseAdvMilk;
        static App warehouseFullMilk;
        static App warehouseBasePerfume;
        static App warehouseAdvPerfume;
        static App warehouseFullPerfume;
        static App warehouseBasePhoto;
        static App warehouseAdvPhoto;
        static App warehouseFullPhoto;
        static App warehouseBaseWater;
        static App warehouseAdvWater;
        static App warehouseFullWater;
        static App warehouseBaseBicycle;
        static App warehouseAdvBicycle;
        static App warehouseFullBicycle;
        static App warehouseBaseWheelchair;
        static App warehouseAdvWheelchair;
        static App warehouseFullWheelchair;
        static App warehouseBaseBeer;
        static App warehouseAdvBeer;
        static App warehouseFullBeer;
        static App warehouseBaseGrocery;
        static App warehouseAdvGrocery;
        static App warehouseFullGrocery;
        static App warehouseBaseMOTP;
        static App warehouseAdvMOTP;
        static App warehouseFullMOTP;
        static App warehouseBaseEGAIS_MOTP;
        static App warehouseAdvEGAIS_MOTP;
        static App warehouseFullEGAIS_MOTP;
        static App warehouseBaseMDLP_FarmX;
        static App warehouseAdvMDLP_FarmX;
        static App warehouseFullMDLP_FarmX;
        static App warehouseBase_TraceX;
        static App warehouseAdv_TraceX;
        static App warehouseFull_TraceX;
        static App warehouseRFIDMini;
        static App warehouseRFIDBase;
        static App warehouseRFIDAdv;
        static App warehouseRFIDFull;
        static App warehouseCloudMini;
        static App warehouseCloudBase;
        static App warehouseCloudAdv;
        static App warehouseCloudFull;
        static App warehouseCloudBaseCyronia;
        static App warehouseCloudAdvCyronia;
        static App warehouseCloudFullCyronia;
        static App warehouseCloudBaseTires;
        static App warehouseCloudAdvTires;
        static App warehouseCloudFullTires;
        static App warehouseCloudBaseMDLP;
        static App warehouseCloudAdvMDLP;
        static App warehouseCloudFullMDLP;
        static App warehouseCloudBaseGrocery;
        static App warehouseCloudAdvGrocery;
        static App warehouseCloudFullGrocery;
        static App warehouseCloudFullTraceX;
        static App warehouseCloudFullPharmX;
        static App priceChecker;
        static App priceCheckerMini;
        static App priceCheckerBase;
        static App priceCheckerAdv;
        static App motpMini;
        static App motpBase;
        static App motpAdv;
        static App motpFull;
        static App shoesMarkStickCodes;
        static App shoesMarkFromScratch;
        static App shoesMarkForeignWH;
        static App shoesMarkFullCycle;
        static App shoesMarkStickCodesOnRemains;
        static App mdlpCloud;
        static App mdlpLocal;
        static App factoryBasicStart;
        static App factoryAdvStart;
        static App factoryFullStart;
        static App factoryBasicAutomation;
        static App factoryAdvAutomation;
        static App factoryFullAutomation;
        static App factoryEnterprise;
        static App factoryExcelsior;

        #endregion

        /// <summary>
        /// The runtime runs this once, before the first access to any static member. If
        /// CreateAppsList throws part-way, the type fails to initialise and every later access to
        /// Apps raises TypeInitializationException rather than returning a half-built catalogue.
        /// </summary>
        static Apps()
        {
            CreateAppsList();
        }

        /// <summary>
        /// Each brace-delimited block builds one family: construct the root, construct the tiers
        /// with ParentId set to the root's Id, link tiers with AddDerived, then add them to
        /// appsList. Blocks read Ids from earlier blocks, for example RetailMini, WarehouseMini and
        /// the cloud tiers, so moving a block above its source leaves a null property.
        /// </summary>
        private static void CreateAppsList()
        {
            // Created before any App so that the very first Add has a target; every Add call in
            // this method goes into this one instance.
            appsList = new AppCollection();

            // Built with only an id and a display name, with no Level, ParentId or MainMarkingPart
            // set, so these properties keep whatever the App constructor gives them.
            InventoryChecking = new App("25A63BEC-09B7-42F4-8B8F-4FEAFFAA24A6", "ZalvaVik: Инвентаризация товарная");
            appsList.Add(InventoryChecking);

            InventoryCheckingCORP = new App("2784DFF5-5DF8-4ED9-A560-34FEBB7E5342", "Вестлайн: Учет имущества");
            appsList.Add(InventoryCheckingCORP);

            //MSSaaS
            App a, b, c;
            {
                // The retail root is read by many later lines: as ParentId for the shop variants,
                // the Mini/Base/Adv tiers, the WE tiers and the two extra shop apps, and via the
                // RetailFull alias by the retail cloud block. It must stay first in this block.
                Retail = new App("44005805-2DCA-45A7-9C34-0A07FDB3FE12", "Магазин 15, Мегамаркет") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                appsList.Add(Retail);

                // Added inline without a property, so this app is reachable only through appsList,
                // for example by FindById with its id string.
                appsList.Add(new App("0FF01A48-70B1-4D9F-ADB6-68A7BBFC01BE", "ZalvaVik: Продуктовый магазин") { ParentId = Retail.Id, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL });

                // Object initialisers run after the constructor, so ParentId reads Retail.Id here,
                // which is already assigned two statements earlier.
                ClothingRetail = new App("219700D6-82C8-470C-B9B8-E77B4894B8C2", "ZalvaVik: Магазин одежды") { ParentId = Retail.Id, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                appsList.Add(ClothingRetail);

                // Levels here run Mini 0, Base 1, Adv 2 under the root at 100. RetailMini.Id is
                // reused by the Cyronia, MOTP, EGAIS & MOTP, both grocery, MDLP and all three
                // retail cloud blocks, which is why these tiers are built before them.
                RetailMini = new App("6D0E08AE-4A95-4D1F-974E-A39BD727D446", "Магазин 15, Минимум") { ParentId = Retail.Id, Level = 0, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                RetailBase = new App("F42C7B5F-405C-4076-AE07-9348F189EE71", "Магазин 15, Базовый") { ParentId = Retail.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                RetailAdv = new App("BEB9F819-15DA-490A-B3C1-657313366191", "Магазин 15, Расширенный") { ParentId = Retail.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };

                // The three tiers are appended only after all three exist; appsList receives them
                // in Mini, Base, Adv order after the root and the two child shops.
                appsList.Add(RetailMini);
                appsList.Add(RetailBase);
                appsList.Add(RetailAdv);

                // Standalone entry with no ParentId or Level; no AddDerived call in this method
                // names it.
                EGAIS = new App("399BB50B-0C4E-4C2B-A9CD-1A87FE76ADDF", "ZalvaVik: ЕГАИС") { MainMarkingPart = MAIN_MARKING_PART_OF_EGAIS };
                appsList.Add(EGAIS);

                KIZ = new App("6075532C-1FEC-45AC-B59D-EE3A2717EC80", "ZalvaVik: КИЗ") { MainMarkingPart = MAIN_MARKING_PART_OF_KIZ };
                appsList.Add(KIZ);

                // Same root-plus-three-tiers shape as Retail, with Levels 100, then 0, 1 and 2 for
                // the children, and no AddDerived links between them.
                Express = new App("8022B928-C509-4F7A-B119-2F77942FDF63", "ZalvaVik: Курьер") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_EXPRESS };
                appsList.Add(Express);

                // All three tiers read Express.Id, so Express must be assigned on the line above
                // before these initialisers run.
                ExpressMini = new App("60A4E049-F6B4-4C8B-97DC-4394B44FE936", "ZalvaVik: Курьер, Минимум") { ParentId = Express.Id, Level = 0, MainMarkingPart = MAIN_MARKING_PART_OF_EXPRESS };
                ExpressBase = new App("05088FA0-A20D-4BFA-9C61-8170EF846A8D", "ZalvaVik: Курьер, Базовый") { ParentId = Express.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_EXPRESS };
                ExpressAdv = new App("A6BAC42F-001C-4DB3-B697-3928A3D05CEE", "ZalvaVik: Курьер, Расширенный") { ParentId = Express.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_EXPRESS };

                appsList.Add(ExpressMini);
                appsList.Add(ExpressBase);
                appsList.Add(ExpressAdv);
            }

            //Cyronia
            {
                // The root has no ParentId; its Adv and Base tiers point to it, while the shared
                // RetailMini keeps ParentId pointing at the Retail root yet is still linked here
                // through AddDerived. Levels in this block are 100, 2 and 1, with RetailMini at 0.
                RetailFullCyronia = new App("D843170E-A956-4CDA-B3EF-47E244482C86", "Магазин 15, Мегамаркет с Кировкой") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                // The chained assignment stores the same new App both in the property and in the
                // short local; the local only shortens the AddDerived calls below and goes out of
                // scope with the block.
                App rak = RetailAdvCyronia = new App("A0043528-C6CC-48F9-8BB3-8C5BEF2FCA79", "Магазин 15, Расширенный с Кировкой") { ParentId = RetailFullCyronia.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                App rbk = RetailBaseCyronia = new App("77318905-FB62-4C3C-8DD6-374F0BEA1450", "Магазин 15, Базовый с Кировкой") { ParentId = RetailFullCyronia.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };

                // Linking is cumulative downward: the root receives three ids (Adv, Base, Mini),
                // Adv receives two (Base, Mini) and Base receives one (Mini), six calls in total.
                // The MOTP, EGAIS & MOTP and grocery blocks repeat exactly this shape.
                RetailFullCyronia.AddDerived(rak.Id);
                RetailFullCyronia.AddDerived(rbk.Id);
                RetailFullCyronia.AddDerived(RetailMini.Id);
                rak.AddDerived(rbk.Id);
                rak.AddDerived(RetailMini.Id);
                rbk.AddDerived(RetailMini.Id);

                // Appended root first, then Adv, then Base; the shared RetailMini is not appended
                // again because the retail block already added it.
                appsList.Add(RetailFullCyronia);
                appsList.Add(RetailAdvCyronia);
                appsList.Add(RetailBaseCyronia);
            }

            //MOTP
            {
                // Mirrors the Cyronia block with a different root and tiers. The locals ram and
                // rbm are scoped to these braces, which is why the MDLP block can declare the same
                // names again.
                RetailFullMOTP = new App("2992E28B-B3C8-4056-91CA-F1D62B3F7BA5", "Магазин 15, Мегамаркет с МОТП") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                App ram = RetailAdvMOTP = new App("54281FF1-A6FB-47BC-A8DF-C6EE289592A1", "Магазин 15, Расширенный с МОТП") { ParentId = RetailFullMOTP.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                App rbm = RetailBaseMOTP = new App("8C71B6D0-E7F3-4E55-85E9-B672D25FFF93", "Магазин 15, Базовый с МОТП") { ParentId = RetailFullMOTP.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };

                // Same six-call pattern: root to Adv, Base and RetailMini; Adv to Base and
                // RetailMini; Base to RetailMini.
                RetailFullMOTP.AddDerived(ram.Id);
                RetailFullMOTP.AddDerived(rbm.Id);
                RetailFullMOTP.AddDerived(RetailMini.Id);
                ram.AddDerived(rbm.Id);
                ram.AddDerived(RetailMini.Id);
                rbm.AddDerived(RetailMini.Id);

                appsList.Add(RetailFullMOTP);
                appsList.Add(RetailAdvMOTP);
                appsList.Add(RetailBaseMOTP);
            }

            //EGAIS & MOTP
            {
                // A third copy of the three-tier pattern, again reusing RetailMini as the lowest
                // tier instead of creating a Mini of its own.
                RetailFullEGAISMOTP = new App("84599890-B97D-46F2-BE26-3FCA10168211", "Магазин 15, Мегамаркет с ЕГАИС и МОТП") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                App raem = RetailAdvEGAISMOTP = new App("9879D274-E98D-4B1A-B05F-86F3D546D138", "Магазин 15, Расширенный с ЕГАИС и МОТП") { ParentId = RetailFullEGAISMOTP.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                App rbem = RetailBaseEGAISMOTP = new App("1F274C52-AB81-4683-B32B-670377B06C49", "Магазин 15, Базовый с ЕГАИС и МОТП") { ParentId = RetailFullEGAISMOTP.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };

                RetailFullEGAISMOTP.AddDerived(raem.Id);
                RetailFullEGAISMOTP.AddDerived(rbem.Id);
                RetailFullEGAISMOTP.AddDerived(RetailMini.Id);
                raem.AddDerived(rbem.Id);
                raem.AddDerived(RetailMini.Id);
                rbem.AddDerived(RetailMini.Id);

                appsList.Add(RetailFullEGAISMOTP);
                appsList.Add(RetailAdvEGAISMOTP);
                appsList.Add(RetailBaseEGAISMOTP);
            }

            //EGAIS & GROCERY
            {
                // Builds the grocery tiers. Their Adv and Base are later read by the MDLP block
                // and the retail grocery cloud block, so this block must precede both.
                RetailFullGrocery = new App("46A30E5E-67C3-44E9-9974-21AF99A952ED", "Магазин 15 Продуктовый, Мегамаркет") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                App raeg = RetailAdvGrocery = new App("68C8847C-96B5-482C-979A-5152FCBDC4E9", "Магазин 15 Продуктовый, Расширенный") { ParentId = RetailFullGrocery.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                App rbeg = RetailBaseGrocery = new App("FD7A47C1-C067-497A-BD99-5447D0446B74", "Магазин 15 Продуктовый, Базовый") { ParentId = RetailFullGrocery.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };

                RetailFullGrocery.AddDerived(raeg.Id);
                RetailFullGrocery.AddDerived(rbeg.Id);
                RetailFullGrocery.AddDerived(RetailMini.Id);
                raeg.AddDerived(rbeg.Id);
                raeg.AddDerived(RetailMini.Id);
                rbeg.AddDerived(RetailMini.Id);

                appsList.Add(RetailFullGrocery);
                appsList.Add(RetailAdvGrocery);
                appsList.Add(RetailBaseGrocery);
            }

            //Grocery
            {
                // Declares raeg and rbeg again; that compiles only because each brace pair is a
                // separate scope. Renaming a local in one block never affects another.
                RetailFullGroceryNoEGAIS = new App("4783EE23-6789-4DF0-A143-D63F93DFAD73", "Магазин 15 Продуктовый без ЕГАИС, Мегамаркет") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                App raeg = RetailAdvGroceryNoEGAIS = new App("F66F38A5-3826-46EE-82E5-5B63F93658A1", "Магазин 15 Продуктовый  без ЕГАИС, Расширенный") { ParentId = RetailFullGroceryNoEGAIS.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                App rbeg = RetailBaseGroceryNoEGAIS = new App("7390E2F7-4EE1-4354-824A-F8A90BF18A22", "Магазин 15 Продуктовый без ЕГАИС, Базовый") { ParentId = RetailFullGroceryNoEGAIS.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };

                RetailFullGroceryNoEGAIS.AddDerived(raeg.Id);
                RetailFullGroceryNoEGAIS.AddDerived(rbeg.Id);
                RetailFullGroceryNoEGAIS.AddDerived(RetailMini.Id);
                raeg.AddDerived(rbeg.Id);
                raeg.AddDerived(RetailMini.Id);
                rbeg.AddDerived(RetailMini.Id);

                appsList.Add(RetailFullGroceryNoEGAIS);
                appsList.Add(RetailAdvGroceryNoEGAIS);
                appsList.Add(RetailBaseGroceryNoEGAIS);
            }

            //MDLP
            {
                // MDLP retail tiers with Levels 100, 2 and 1. Only the root's links are set for
                // this family inside the block itself.
                RetailFullMDLP = new App("6737FE34-D882-44E3-9266-67BC0FC2F876", "Магазин 15, Мегамаркет с МДЛП") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                App ram = RetailAdvMDLP = new App("F56852C7-EF97-4EFE-BDE3-7F01132BC2FF", "Магазин 15, Расширенный с МДЛП") { ParentId = RetailFullMDLP.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                App rbm = RetailBaseMDLP = new App("5E91F650-A426-4A91-84DB-95F7AD21A74B", "Магазин 15, Базовый с МДЛП") { ParentId = RetailFullMDLP.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };

                // The root receives three ids: its own Adv and Base plus the shared RetailMini.
                RetailFullMDLP.AddDerived(ram.Id);
                RetailFullMDLP.AddDerived(rbm.Id);
                RetailFullMDLP.AddDerived(RetailMini.Id);

                // These calls reach back into the grocery tiers built two blocks earlier, passing
                // them the MDLP Base id and RetailMini, so the EGAIS & GROCERY block must run
                // before this one or these properties are null.
                RetailAdvGrocery.AddDerived(RetailBaseMDLP.Id);
                RetailAdvGrocery.AddDerived(RetailMini.Id);
                RetailBaseGrocery.AddDerived(RetailMini.Id);

                appsList.Add(RetailFullMDLP);
                appsList.Add(RetailAdvMDLP);
                appsList.Add(RetailBaseMDLP);
            }

            //MSSaaS WE
            {
                // WE tiers hang directly under the Retail root with Levels 0 and 1 and no WE root
                // of their own; Standard receives only Basic's id, and nothing links the Retail
                // root to them.
                App rwb = RetailWEBasic = new App("D331B4C7-4CF0-4F90-8E72-CEC54F12DA04", "Retail 15, BASIC") { ParentId = Retail.Id, Level = 0, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL_WE };
                RetailWEStandard = new App("F8657A22-464F-4F30-917F-57D064A0F08C", "Retail 15, STANDARD") { ParentId = Retail.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL_WE };
                RetailWEStandard.AddDerived(rwb.Id);
                appsList.Add(RetailWEBasic);
                appsList.Add(RetailWEStandard);
            }

            //MSSaaS Cloud
            {
                // Four cloud tiers under a cloud root at 100. Adv, Base and Mini take the cloud
                // root as ParentId, and Mini is given Level 1 here, the same value as Base.
                RetailCloudFull = new App("A06E95A1-F655-48D1-A961-264FA84D46D6", "ОБЛАКО Магазин 15, Мегамаркет") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                RetailCloudAdv = new App("B18ABFE5-C42A-4ABA-9710-1E646411A19B", "ОБЛАКО Магазин 15, Расширенный") { ParentId = RetailCloudFull.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                RetailCloudBase = new App("DB65DC99-6F00-43D7-80E8-CA439F662EA9", "ОБЛАКО Магазин 15, Базовый") { ParentId = RetailCloudFull.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                RetailCloudMini = new App("F4DFE1D1-A87A-427F-9836-49B84559A539", "ОБЛАКО Магазин 15, Минимум") { ParentId = RetailCloudFull.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };

                // The cloud root receives seven ids: its three cloud tiers followed by the four
                // on-premise retail tiers, including the root itself through the RetailFull alias.
                RetailCloudFull.AddDerived(RetailCloudAdv.Id);
                RetailCloudFull.AddDerived(RetailCloudBase.Id);
                RetailCloudFull.AddDerived(RetailCloudMini.Id);
                // RetailFull has no field of its own and returns Retail, so this passes the id of
                // the retail root built in the first block.
                RetailCloudFull.AddDerived(RetailFull.Id);
                RetailCloudFull.AddDerived(RetailAdv.Id);
                RetailCloudFull.AddDerived(RetailBase.Id);
                RetailCloudFull.AddDerived(RetailMini.Id);

                // Cloud Adv receives five ids: cloud Base and Mini, then on-premise Adv, Base and
                // Mini, matching the root's list minus everything at the Full level.
                RetailCloudAdv.AddDerived(RetailCloudBase.Id);
                RetailCloudAdv.AddDerived(RetailCloudMini.Id);
                RetailCloudAdv.AddDerived(RetailAdv.Id);
                RetailCloudAdv.AddDerived(RetailBase.Id);
                RetailCloudAdv.AddDerived(RetailMini.Id);

                // Cloud Base receives two ids, the on-premise and cloud Mini tiers; cloud Mini,
                // below, receives only the on-premise Mini.
                RetailCloudBase.AddDerived(RetailMini.Id);
                RetailCloudBase.AddDerived(RetailCloudMini.Id);

                RetailCloudMini.AddDerived(RetailMini.Id);

                appsList.Add(RetailCloudFull);
                appsList.Add(RetailCloudAdv);
                appsList.Add(RetailCloudBase);
                appsList.Add(RetailCloudMini);
            }

            //MSSaaS Cloud & Cyronia
            {
                // The cloud bundle also includes the standard Cyronia retail tiers, so those tiers
                // must already exist at this point.
                RetailCloudFullCyronia = new App("B0BFEE6D-8ABA-4572-861B-BF53BDB68424", "ОБЛАКО Магазин 15 ВЕЩЕВОЙ, Мегамаркет") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                // ParentId on both tiers reads the cloud Cyronia root assigned on the line above,
                // so the root must be constructed first.
                RetailCloudAdvCyronia = new App("ADDD2683-F23D-4B1E-85FA-0565A1672DB9", "ОБЛАКО Магазин 15 ВЕЩЕВОЙ, Расширенный") { ParentId = RetailCloudFullCyronia.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                RetailCloudBaseCyronia = new App("EBB67498-7D2C-46D8-82B1-A97551B9EA9D", "ОБЛАКО Магазин 15 ВЕЩЕВОЙ, Базовый") { ParentId = RetailCloudFullCyronia.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };

                RetailCloudFullCyronia.AddDerived(RetailCloudAdvCyronia.Id);
                RetailCloudFullCyronia.AddDerived(RetailCloudBaseCyronia.Id);
                RetailCloudFullCyronia.AddDerived(RetailCloudMini.Id);
                // These three ids come from the on-premise Cyronia block earlier in the method,
                // which built RetailFullCyronia, RetailAdvCyronia and RetailBaseCyronia.
                RetailCloudFullCyronia.AddDerived(RetailFullCyronia.Id);
                RetailCloudFullCyronia.AddDerived(RetailAdvCyronia.Id);
                RetailCloudFullCyronia.AddDerived(RetailBaseCyronia.Id);
                RetailCloudFullCyronia.AddDerived(RetailCloudMini.Id);

                // Cloud Adv here receives five ids across the cloud and on-premise Cyronia tiers,
                // including the shared cloud Mini and RetailMini.
                RetailCloudAdvCyronia.AddDerived(RetailCloudBaseCyronia.Id);
                RetailCloudAdvCyronia.AddDerived(RetailCloudMini.Id);
                RetailCloudAdvCyronia.AddDerived(RetailAdvCyronia.Id);
                RetailCloudAdvCyronia.AddDerived(RetailBaseCyronia.Id);
                RetailCloudAdvCyronia.AddDerived(RetailMini.Id);

                // Cloud Base receives only the two Mini tiers, the cloud one and the on-premise
                // one.
                RetailCloudBaseCyronia.AddDerived(RetailCloudMini.Id);
                RetailCloudBaseCyronia.AddDerived(RetailMini.Id);

                appsList.Add(RetailCloudFullCyronia);
                appsList.Add(RetailCloudAdvCyronia);
                appsList.Add(RetailCloudBaseCyronia);
            }

            //MSSaaS Cloud & Grocery
            {
                RetailCloudFullGrocery = new App("B8B40E6B-45B9-4616-A9AC-F3DFFABCA94A", "ОБЛАКО Магазин 15 ПРОДУКТОВЫЙ, Мегамаркет") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                // ParentId here reads RetailCloudFullCyronia.Id, so this block depends on the
                // preceding cloud Cyronia block having run as well as on the on-premise grocery
                // block.
                RetailCloudAdvGrocery = new App("C9E5B89C-011B-45C8-BE84-D5883B4F8599", "ОБЛАКО Магазин 15 ПРОДУКТОВЫЙ, Расширенный") { ParentId = RetailCloudFullCyronia.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };
                RetailCloudBaseGrocery = new App("D3B86D3E-5DE6-45EE-BE7A-7A39A0E0E3A5", "ОБЛАКО Магазин 15 ПРОДУКТОВЫЙ, Базовый") { ParentId = RetailCloudFullCyronia.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL };

                // Seven links as in the plain cloud block: the cloud grocery Adv and Base, the
                // shared cloud Mini, then the three on-premise grocery tiers and RetailMini.
                RetailCloudFullGrocery.AddDerived(RetailCloudAdvGrocery.Id);
                RetailCloudFullGrocery.AddDerived(RetailCloudBaseGrocery.Id);
                RetailCloudFullGrocery.AddDerived(RetailCloudMini.Id);
                // These read the grocery tiers from the EGAIS & GROCERY block, not the NoEGAIS
                // ones.
                RetailCloudFullGrocery.AddDerived(RetailFullGrocery.Id);
                RetailCloudFullGrocery.AddDerived(RetailAdvGrocery.Id);
                RetailCloudFullGrocery.AddDerived(RetailBaseGrocery.Id);
                RetailCloudFullGrocery.AddDerived(RetailMini.Id);

                RetailCloudAdvGrocery.AddDerived(RetailCloudBaseGrocery.Id);
                RetailCloudAdvGrocery.AddDerived(RetailCloudMini.Id);
                RetailCloudAdvGrocery.AddDerived(RetailAdvGrocery.Id);
                RetailCloudAdvGrocery.AddDerived(RetailBaseGrocery.Id);
                RetailCloudAdvGrocery.AddDerived(RetailMini.Id);

                RetailCloudBaseGrocery.AddDerived(RetailCloudMini.Id);
                RetailCloudBaseGrocery.AddDerived(RetailMini.Id);

                appsList.Add(RetailCloudFullGrocery);
                appsList.Add(RetailCloudAdvGrocery);
                appsList.Add(RetailCloudBaseGrocery);
            }

            //MSSAAS EGAIS 3
            {
                // The root is appended before its tiers exist; the tiers use Levels 0, 10 and 20
                // under the root's 100, and this family makes no AddDerived calls. EGAIS3Full
                // returns this same object.
                EGAIS3 = new App("363BD3B3-22B5-4CBA-AE07-ED18459BA0CD", "ZalvaVik: ЕГАИС 3, Полный") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_EGAIS3 };
                appsList.Add(EGAIS3);
                // Each tier reads EGAIS3.Id in its initialiser, which is set by the assignment at
                // the top of the block.
                EGAIS3Mini = new App("220481EA-3EE0-487F-833D-49E2AA90540C", "ZalvaVik: ЕГАИС 3, Минимум") { ParentId = EGAIS3.Id, Level = 0, MainMarkingPart = MAIN_MARKING_PART_OF_EGAIS3 };
                EGAIS3Base = new App("632A5A05-0F2B-4175-BB5E-8649189B776B", "ZalvaVik: ЕГАИС 3, Базовый") { ParentId = EGAIS3.Id, Level = 10, MainMarkingPart = MAIN_MARKING_PART_OF_EGAIS3 };
                EGAIS3Adv = new App("A21361ED-6BCD-40CD-B402-E09F57DACA09", "ZalvaVik: ЕГАИС 3, Расширенный") { ParentId = EGAIS3.Id, Level = 20, MainMarkingPart = MAIN_MARKING_PART_OF_EGAIS3 };
                appsList.Add(EGAIS3Mini);
                appsList.Add(EGAIS3Base);
                appsList.Add(EGAIS3Adv);
            }

            //MSSaaS For Shops
            {
                // Two more unnamed apps under the Retail root with no Level; like the one at the
                // start, they are reachable only through appsList.
                appsList.Add(new App("7C87D86F-D8DC-4DF1-8397-74C4EE3B3C1D", "ZalvaVik: Магазин запчастей") { ParentId = Retail.Id, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL });
                appsList.Add(new App("CB1BBD83-15A1-40C3-AB24-B22DC5C78258", "ZalvaVik: Магазин стройматериалов") { ParentId = Retail.Id, MainMarkingPart = MAIN_MARKING_PART_OF_RETAIL });
            }

            //MSSaaS For Warehouse
            {
                // The on-premise warehouse root with Level 100. WarehouseFull returns this object,
                // and WarehouseMini below is shared by every later on-premise warehouse block.
                Warehouse = new App("225366C9-7149-4F43-9D31-2B205CB808E8", "Склад 15, Полный") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                appsList.Add(Warehouse);

                // Levels 0, 1 and 2 under the root. WarehouseMini.Id is read by the Cyronia,
                // tires, milk, perfume, photo, MOTP, EGAIS & MOTP, FarmX, TraceX, water, bicycle,
                // wheelchair, beer and grocery warehouse blocks further down.
                WarehouseMini = new App("37139714-7A38-46C3-B8AB-0015BC65B609", "Склад 15, Минимум") { ParentId = Warehouse.Id, Level = 0, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                WarehouseBase = new App("FD6465C0-C44A-455E-869D-02DFF3143373", "Склад 15, Базовый") { ParentId = Warehouse.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                WarehouseAdv = new App("9B3E6ADA-9AD3-4928-8F96-10455B03EC94", "Склад 15, Расширенный") { ParentId = Warehouse.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };

                appsList.Add(WarehouseMini);
                appsList.Add(WarehouseBase);
                appsList.Add(WarehouseAdv);
            }

            //MSSaaS For Warehouse RFID
            {
                // The RFID root is appended before its three tiers are built; the tiers point to
                // it through ParentId and carry the RFID marking value, with no AddDerived links.
                WarehouseRFIDFull = new App("76586F1A-4A92-4485-8AB4-18ECB811253E", "Склад 15 RFID, Полный") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE_RFID };
                appsList.Add(WarehouseRFIDFull);

                WarehouseRFIDMini = new App("4A08E97F-0DE1-4E85-B26C-47B3B36D8655", "Склад 15 RFID, Маркировка") { ParentId = WarehouseRFIDFull.Id, Level = 0, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE_RFID };
                WarehouseRFIDBase = new App("39DEBDF3-6CBE-418E-84C1-7CF677D2B4E9", "Склад 15 RFID, Базовый") { ParentId = WarehouseRFIDFull.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE_RFID };
                WarehouseRFIDAdv = new App("C473486D-EF13-4F6F-B622-714B871C4F24", "Склад 15 RFID, Расширенный") { ParentId = WarehouseRFIDFull.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE_RFID };

                appsList.Add(WarehouseRFIDMini);
                appsList.Add(WarehouseRFIDBase);
                appsList.Add(WarehouseRFIDAdv);
            }

            //MSSaaS For Warehouse WE
            {
                // A separate root at 100 for the WE warehouse line, with children at Levels 0, 1
                // and 2 and no AddDerived links between them.
                WarehouseWEOmni = new App("AA93A061-9A15-45D7-A2C9-AA47F86D96CE", "Warehouse 15, OMNI") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE_WE };
                appsList.Add(WarehouseWEOmni);

                WarehouseWEBasic = new App("9E83F8E1-B6DC-449E-B93A-A206A9AF3E83", "Warehouse 15, BASIC") { ParentId = WarehouseWEOmni.Id, Level = 0, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE_WE };
                WarehouseWEStandard = new App("8D195F32-25A9-4427-AC04-25E76CE062DF", "Warehouse 15, STANDARD") { ParentId = WarehouseWEOmni.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE_WE };
                WarehouseWEAdvanced = new App("CE94381B-1002-4AA1-A475-0C0034FD9F0A", "Warehouse 15, ADVANCED") { ParentId = WarehouseWEOmni.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE_WE };

                appsList.Add(WarehouseWEBasic);
                appsList.Add(WarehouseWEStandard);
                appsList.Add(WarehouseWEAdvanced);
            }

            //MSSaaS For Warehouse Cloud
            {
                // The cloud root is independent, while its three tiers read RetailCloudFull.Id for
                // ParentId, so this block must follow the retail cloud block.
                WarehouseCloudFull = new App("6C1CF4E1-343D-4633-BE74-B89047B9AE8D", "Облачный Склад 15, Омни") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                WarehouseCloudAdv = new App("44622B0E-9E98-4958-86A1-FE3AA7166683", "Облачный Склад 15, Расширенный") { ParentId = RetailCloudFull.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                WarehouseCloudBase = new App("86F3BB69-D03A-4F57-B05A-B1D3D2583873", "Облачный Склад 15, Базовый") { ParentId = RetailCloudFull.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                WarehouseCloudMini = new App("9B756783-AD94-455D-99D5-18A41F68C99C", "Облачный Склад 15, Минимум") { ParentId = RetailCloudFull.Id, Level = 0, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };

                // Downward linking as in the other families: Full receives three ids, Adv two,
                // Base one. These four tiers are then reused by every later warehouse cloud block.
                WarehouseCloudFull.AddDerived(WarehouseCloudAdv.Id);
                WarehouseCloudFull.AddDerived(WarehouseCloudBase.Id);
                WarehouseCloudFull.AddDerived(WarehouseCloudMini.Id);

                WarehouseCloudAdv.AddDerived(WarehouseCloudBase.Id);
                WarehouseCloudAdv.AddDerived(WarehouseCloudMini.Id);

                WarehouseCloudBase.AddDerived(WarehouseCloudMini.Id);

                appsList.Add(WarehouseCloudFull);
                appsList.Add(WarehouseCloudAdv);
                appsList.Add(WarehouseCloudBase);
                appsList.Add(WarehouseCloudMini);
            }

            //MSSaaS For Warehouse Cloud & Cyronia
            {
                // Cloud Cyronia warehouse root and tiers with Levels 100, 2 and 1, built on top of
                // the four generic cloud warehouse tiers from the previous block.
                WarehouseCloudFullCyronia = new App("2A6D45C4-FF80-4AEC-B52C-7B95754DBB52", "Облачный Склад 15 Вещевой, Омни") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                WarehouseCloudAdvCyronia = new App("699B8AA5-C77E-4BCF-89AD-B1C60AD38E09", "Облачный Склад 15 Вещевой, Расширенный") { ParentId = WarehouseCloudFullCyronia.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                WarehouseCloudBaseCyronia = new App("7793C0AD-CE4D-454A-92BC-731D2CE80B98", "Облачный Склад 15 Вещевой, Базовый") { ParentId = WarehouseCloudFullCyronia.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };

                // The root receives six ids: its own Adv and Base, then all four generic cloud
                // tiers including WarehouseCloudFull.
                WarehouseCloudFullCyronia.AddDerived(WarehouseCloudAdvCyronia.Id);
                WarehouseCloudFullCyronia.AddDerived(WarehouseCloudBaseCyronia.Id);
                WarehouseCloudFullCyronia.AddDerived(WarehouseCloudFull.Id);
                WarehouseCloudFullCyronia.AddDerived(WarehouseCloudAdv.Id);
                WarehouseCloudFullCyronia.AddDerived(WarehouseCloudBase.Id);
                WarehouseCloudFullCyronia.AddDerived(WarehouseCloudMini.Id);

                // Adv receives four ids (its Base plus generic Adv, Base, Mini) and Base receives
                // two (generic Base and Mini), the same shape the tires, MDLP and grocery cloud
                // blocks copy.
                WarehouseCloudAdvCyronia.AddDerived(WarehouseCloudBaseCyronia.Id);
                WarehouseCloudAdvCyronia.AddDerived(WarehouseCloudAdv.Id);
                WarehouseCloudAdvCyronia.AddDerived(WarehouseCloudBase.Id);
                WarehouseCloudAdvCyronia.AddDerived(WarehouseCloudMini.Id);

                WarehouseCloudBaseCyronia.AddDerived(WarehouseCloudBase.Id);
                WarehouseCloudBaseCyronia.AddDerived(WarehouseCloudMini.Id);

                appsList.Add(WarehouseCloudFullCyronia);
                appsList.Add(WarehouseCloudAdvCyronia);
                appsList.Add(WarehouseCloudBaseCyronia);
            }

            //MSSaaS For Warehouse Cloud & Tires
            {
                // Same construction as the cloud Cyronia block, with the tires root as ParentId
                // for its Adv and Base tiers.
                WarehouseCloudFullTires = new App("480CCC41-F594-4958-8A53-4D2089F54514", "Облачный Склад 15, Омни + ШИНЫ") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                WarehouseCloudAdvTires = new App("57A67CAD-65D9-42D2-857D-B5334FC64B5A", "Облачный Склад 15, Расширенный + ШИНЫ") { ParentId = WarehouseCloudFullTires.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                WarehouseCloudBaseTires = new App("25F3FE09-5A7E-4948-BC50-50F286A6D957", "Облачный Склад 15, Базовый + ШИНЫ") { ParentId = WarehouseCloudFullTires.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };

                WarehouseCloudFullTires.AddDerived(WarehouseCloudAdvTires.Id);
                WarehouseCloudFullTires.AddDerived(WarehouseCloudBaseTires.Id);
                WarehouseCloudFullTires.AddDerived(WarehouseCloudFull.Id);
                WarehouseCloudFullTires.AddDerived(WarehouseCloudAdv.Id);
                WarehouseCloudFullTires.AddDerived(WarehouseCloudBase.Id);
                WarehouseCloudFullTires.AddDerived(WarehouseCloudMini.Id);

                WarehouseCloudAdvTires.AddDerived(WarehouseCloudBaseTires.Id);
                WarehouseCloudAdvTires.AddDerived(WarehouseCloudAdv.Id);
                WarehouseCloudAdvTires.AddDerived(WarehouseCloudBase.Id);
                WarehouseCloudAdvTires.AddDerived(WarehouseCloudMini.Id);

                WarehouseCloudBaseTires.AddDerived(WarehouseCloudBase.Id);
                WarehouseCloudBaseTires.AddDerived(WarehouseCloudMini.Id);

                appsList.Add(WarehouseCloudFullTires);
                appsList.Add(WarehouseCloudAdvTires);
                appsList.Add(WarehouseCloudBaseTires);
            }

            //MSSAAS MDLP
            {
                // Cloud MDLP root and tiers; the root links to its own tiers and all four generic
                // cloud tiers.
                WarehouseCloudFullMDLP = new App("317A64F1-A94B-4623-8479-F35FC35F8570", "Облачный Склад 15, Омни с МДЛП") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                WarehouseCloudAdvMDLP = new App("F392DB4D-8805-456F-9AE3-4F915EB00748", "Облачный Склад 15, Расширенный с МДЛП") { ParentId = WarehouseCloudFullMDLP.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                WarehouseCloudBaseMDLP = new App("89410AC7-A837-4331-BF15-B4B7A05E2539", "Облачный Склад 15, Базовый с МДЛП") { ParentId = WarehouseCloudFullMDLP.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };

                WarehouseCloudFullMDLP.AddDerived(WarehouseCloudAdvMDLP.Id);
                WarehouseCloudFullMDLP.AddDerived(WarehouseCloudBaseMDLP.Id);
                WarehouseCloudFullMDLP.AddDerived(WarehouseCloudFull.Id);
                WarehouseCloudFullMDLP.AddDerived(WarehouseCloudAdv.Id);
                WarehouseCloudFullMDLP.AddDerived(WarehouseCloudBase.Id);
                WarehouseCloudFullMDLP.AddDerived(WarehouseCloudMini.Id);

                // Adv receives its own Base and the generic cloud Adv, Base and Mini; the two
                // calls after the blank line pass generic Base and Mini to Adv again, and nothing
                // in this block calls AddDerived on the MDLP Base tier.
                WarehouseCloudAdvMDLP.AddDerived(WarehouseCloudBaseMDLP.Id);
                WarehouseCloudAdvMDLP.AddDerived(WarehouseCloudAdv.Id);
                WarehouseCloudAdvMDLP.AddDerived(WarehouseCloudBase.Id);
                WarehouseCloudAdvMDLP.AddDerived(WarehouseCloudMini.Id);

                WarehouseCloudAdvMDLP.AddDerived(WarehouseCloudBase.Id);
                WarehouseCloudAdvMDLP.AddDerived(WarehouseCloudMini.Id);

                appsList.Add(WarehouseCloudFullMDLP);
                appsList.Add(WarehouseCloudAdvMDLP);
                appsList.Add(WarehouseCloudBaseMDLP);
            }

            //MSSaaS For Warehouse Cloud & Grocery
            {
                // Cloud grocery warehouse family built like the cloud MDLP one, with links from
                // its Adv repeated the same way.
                WarehouseCloudFullGrocery = new App("328FD034-18D3-49BE-861D-2661215C2ABE", "Облачный Склад 15 ПРОДУКТОВЫЙ, Омни") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                WarehouseCloudAdvGrocery = new App("E032C958-14FA-4088-B1D6-6FFADDFFCFEB", "Облачный Склад 15 ПРОДУКТОВЫЙ, Расширенный") { ParentId = WarehouseCloudFullGrocery.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                WarehouseCloudBaseGrocery = new App("098053AC-0410-4422-95E8-CF5B45ECDA17", "Облачный Склад 15 ПРОДУКТОВЫЙ, Базовый") { ParentId = WarehouseCloudFullGrocery.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };

                WarehouseCloudFullGrocery.AddDerived(WarehouseCloudAdvGrocery.Id);
                WarehouseCloudFullGrocery.AddDerived(WarehouseCloudBaseGrocery.Id);
                WarehouseCloudFullGrocery.AddDerived(WarehouseCloudFull.Id);
                WarehouseCloudFullGrocery.AddDerived(WarehouseCloudAdv.Id);
                WarehouseCloudFullGrocery.AddDerived(WarehouseCloudBase.Id);
                WarehouseCloudFullGrocery.AddDerived(WarehouseCloudMini.Id);

                WarehouseCloudAdvGrocery.AddDerived(WarehouseCloudBaseGrocery.Id);
                WarehouseCloudAdvGrocery.AddDerived(WarehouseCloudAdv.Id);
                WarehouseCloudAdvGrocery.AddDerived(WarehouseCloudBase.Id);
                WarehouseCloudAdvGrocery.AddDerived(WarehouseCloudMini.Id);

                WarehouseCloudAdvGrocery.AddDerived(WarehouseCloudBase.Id);
                WarehouseCloudAdvGrocery.AddDerived(WarehouseCloudMini.Id);

                appsList.Add(WarehouseCloudFullGrocery);
                appsList.Add(WarehouseCloudAdvGrocery);
                appsList.Add(WarehouseCloudBaseGrocery);
            }

            //MSSaaS For Warehouse Cloud & TraceX
            {
                // A single root with no tiers of its own and no ParentId; it receives only the
                // generic cloud Adv, Base and Mini ids, not WarehouseCloudFull.
                WarehouseCloudFullTraceX = new App("8A1D2C44-63EA-4521-809C-8D4903B046B7", "Облачный Склад 15, Trace-X Омни") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };

                WarehouseCloudFullTraceX.AddDerived(WarehouseCloudAdv.Id);
                WarehouseCloudFullTraceX.AddDerived(WarehouseCloudBase.Id);
                WarehouseCloudFullTraceX.AddDerived(WarehouseCloudMini.Id);

                appsList.Add(WarehouseCloudFullTraceX);
            }

            //MSSaaS For Warehouse Cloud & PharmX
            {
                // Same shape as the block above: one root at Level 100 linked to the generic cloud
                // Adv, Base and Mini tiers.
                WarehouseCloudFullPharmX = new App("317A64F1-A94B-4623-8479-F35FC35F8570", "Облачный Склад 15, Pharm-X Омни") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };

                WarehouseCloudFullPharmX.AddDerived(WarehouseCloudAdv.Id);
                WarehouseCloudFullPharmX.AddDerived(WarehouseCloudBase.Id);
                WarehouseCloudFullPharmX.AddDerived(WarehouseCloudMini.Id);

                appsList.Add(WarehouseCloudFullPharmX);
            }

            //Alnotor.Scan3
            {
                // Uses a, b and c, which are declared at method scope above the first block and
                // used only here. Levels are 30, 10 and 20, both children point to a, and none
                // gets a property, so these three are reachable only through appsList.
                a = new App("15DB9ABF-DD17-4049-B7A1-378C8C80C965", "Скан 3, УПРАВЛЕНЧЕСКИЙ") { Level = 30, MainMarkingPart = "CS3" };
                b = new App("5916B32E-690D-4B4F-A9CC-5FCCFA8C7C87", "Скан 3, ТОВАРНЫЙ") { ParentId = a.Id, Level = 10, MainMarkingPart = "CS3" };
                c = new App("7AEE53CC-0BA2-4804-8207-2D1E8C5F309F", "Скан 3, БУХГАЛТЕРСКИЙ") { ParentId = a.Id, Level = 20, MainMarkingPart = "CS3" };
                appsList.Add(a);
                appsList.Add(b);
                appsList.Add(c);
            }

            {
                // Root and tiers are all constructed before any Add, then appended root first.
                // PriceCheckerFull returns this same root.
                PriceChecker = new App("A3AAE75F-9961-4733-AC61-F09EAB9BE328", "Магазин 15 Прайсчекер, Полный") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_PRICE_CHECKER };
                PriceCheckerMini = new App("A940293D-629F-402F-99F4-657F61882095", "Магазин 15 Прайсчекер, Минимум") { ParentId = PriceChecker.Id, Level = 0, MainMarkingPart = MAIN_MARKING_PART_OF_PRICE_CHECKER };
                PriceCheckerBase = new App("3DB0A373-5BE3-47F4-8180-D96A308E091B", "Магазин 15 Прайсчекер, Базовый") { ParentId = PriceChecker.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_PRICE_CHECKER };
                PriceCheckerAdv = new App("D37E7763-E82B-4B38-8C55-A244BB6CE914", "Магазин 15 Прайсчекер, Расширенный") { ParentId = PriceChecker.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_PRICE_CHECKER };
                appsList.Add(PriceChecker);
                appsList.Add(PriceCheckerMini);
                appsList.Add(PriceCheckerBase);
                appsList.Add(PriceCheckerAdv);
            }

            {
                // Two unnamed apps under the warehouse root with no Level, visible only through
                // appsList.
                appsList.Add(new App("616C0410-5F34-4D2A-AEAB-AB42576E98FD", "ZalvaVik: Склад запчастей") { ParentId = Warehouse.Id, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE });
                appsList.Add(new App("8C2E23E1-B413-44A6-9A25-AE2B951F107B", "ZalvaVik: Склад готовой продукции") { ParentId = Warehouse.Id, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE });
            }

            //Old RTWH
            {
                // Built with only an id and a name, like the inventory apps at the start.
                ZalvaVik = new App("2ADE66F2-4D69-4011-BCA0-DC4AD38A3F81", "ZalvaVik");
                appsList.Add(ZalvaVik);
            }

            //MOTP
            {
                // The root is appended before its tiers are constructed; the tiers read
                // MOTPFull.Id for ParentId.
                MOTPFull = new App("E29BDC4E-7778-4C94-AF8C-6D78D6D2C9FE", "ZalvaVik: МОТП, Полный") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_MOTP };
                appsList.Add(MOTPFull);

                // The assignment inside Add's argument yields the new App, so the property and the
                // list entry receive the same instance in one statement.
                appsList.Add(MOTPMini = new App("50120CA3-7A74-412A-B4DB-29D7D8C5F0A6", "ZalvaVik: МОТП, Минимум") { ParentId = MOTPFull.Id, Level = 0, MainMarkingPart = MAIN_MARKING_PART_OF_MOTP });
                appsList.Add(MOTPBase = new App("485D5C52-3930-4259-A61D-AF345FF1E95F", "ZalvaVik: МОТП, Базовый") { ParentId = MOTPFull.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_MOTP });
                appsList.Add(MOTPAdv = new App("7881E8E9-CBD6-46F4-A731-E3914D119F2C", "ZalvaVik: МОТП, Расширенный") { ParentId = MOTPFull.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_MOTP });
            }

            //DRIVERS
            {
                // The driver root uses Level 1000 with children at 0, 1 and 2. InventoryCheckingOS
                // shares the driver marking value but has no ParentId, and it is appended first in
                // this block.
                RtWhOld = new App("3BA19170-4CBB-4802-8B28-C84889BD3D6F", "Старые товарные драйвера") { Level = 1000, MainMarkingPart = "DRIVER" };

                Driver1C = new App("49134246-DC95-4206-9E91-E9FBA1E925CB", "1С Драйвер ТСД") { ParentId = RtWhOld.Id, Level = 0, MainMarkingPart = "DRIVER" };
                Driver1CWiFi = new App("77B4766E-2A56-4E46-8648-18D24D24D0FF", "1С Драйвер ТСД Wi-Fi") { ParentId = RtWhOld.Id, Level = 1, MainMarkingPart = "DRIVER" };
                Driver1CWiFiProf = new App("8DB44BEC-C1BA-48F1-BFE7-970BFF1FDDCB", "1С Драйвер ТСД Wi-Fi ПРОФ") { ParentId = RtWhOld.Id, Level = 2, MainMarkingPart = "DRIVER" };
                InventoryCheckingOS = new App("A8443F95-0A05-4191-A90D-12091C18AA36", "1С Драйвер ТСД Инвентаризация ОС") { MainMarkingPart = "DRIVER" };

                appsList.Add(InventoryCheckingOS);
                appsList.Add(RtWhOld);
                appsList.Add(Driver1C);
                appsList.Add(Driver1CWiFi);
                appsList.Add(Driver1CWiFiProf);
            }

            //CYRONIA
            {
                // Cyronia tiers use Level steps of 10 under the full-cycle edition at 100.
                ShoesMarkFullCycle = new App("CC28CF0D-BA2E-4B07-9CB6-F09321AEB933", "Кировка, Полный цикл") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_CYRONIA };
                // Stick Codes sits at Level 0, the bottom of the ladder described above; the
                // remaining ShoesMark tiers read ShoesMarkFullCycle.Id for ParentId, so the root
                // must stay first.
                ShoesMarkStickCodes = new App("79B78D1B-92F5-403B-B4C7-4E80A8037347", "Кировка, Клеим коды") { ParentId = ShoesMarkFullCycle.Id, Level = 0, MainMarkingPart = MAIN_MARKING_PART_OF_CYRONIA };
                ShoesMarkFromScratch = new App("CF5FCD51-D2A6-4756-96F5-AA0AA05D7E84", "Кировка, Учёт с нуля") { ParentId = ShoesMarkFullCycle.Id, Level = 10, MainMarkingPart = MAIN_MARKING_PART_OF_CYRONIA };
                ShoesMarkForeignWH = new App("59B4CD53-DFFC-4764-B12C-0C8F0945FF32", "Кировка, Зарубежный склад") { ParentId = ShoesMarkFullCycle.Id, Level = 20, MainMarkingPart = MAIN_MARKING_PART_OF_CYRONIA };
                ShoesMarkStickCodesOnRemains = new App("320666FB-063C-4D89-929F-5DF8E79FDB65", "Кировка, Клеим коды на остатки") { ParentId = ShoesMarkFullCycle.Id, Level = 30, MainMarkingPart = MAIN_MARKING_PART_OF_CYRONIA };

                // Appended root first, then the tiers in ascending Level order 0, 10, 20.
                appsList.Add(ShoesMarkFullCycle);
                appsList.Add(ShoesMarkStickCodes);
                appsList.Add(ShoesMarkFromScratch);
                appsList.Add(ShoesMarkForeignWH);
            }

            //MDLP
            {
                // All three MDLP apps get Level 1, no ParentId and the MDLP marking value, and no
                // AddDerived calls link them.
                MdlpCloud = new App("1DC2DC26-0BEE-4959-98A4-8D70D59C0189", "ZalvaVik: МДЛП для ТСД, облачный обмен") { Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_MDLP_CLOUD };
                MdlpLocal = new App("17321DDE-868C-4665-96B0-FBE874C82912", "ZalvaVik: МДЛП для ТСД, локальный обмен") { Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_MDLP_CLOUD };
                MdlpReverceAccept = new App("2ADE66F2-4D69-4011-BCA0-DC4AD38A3F81", "ZalvaVik: МДЛП Обратный Аксепт") { Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_MDLP_CLOUD };

                appsList.Add(MdlpCloud);
            }

            //MSSaaS WH CYRONIA
            {
                // From here the on-premise warehouse families repeat the retail six-call pattern,
                // with WarehouseMini standing in for RetailMini as the shared lowest tier.
                WarehouseFullCyronia = new App("212E5362-5969-40DC-9781-CB7B8AB811DB", "Склад 15, Полный с Кировкой") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App wak = WarehouseAdvCyronia = new App("15266969-9980-4AA4-A34C-08D241B67305", "Склад 15, Расширенный с Кировкой") { ParentId = WarehouseFullCyronia.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App wbk = WarehouseBaseCyronia = new App("6A80DE7A-0DD7-4226-8ADC-4EA01BD40586", "Склад 15, Базовый с Кировкой") { ParentId = WarehouseFullCyronia.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };

                // Worked example of the pattern: the root receives wak, wbk and WarehouseMini, wak
                // receives wbk and WarehouseMini, and wbk receives WarehouseMini.
                WarehouseFullCyronia.AddDerived(wak.Id);
                WarehouseFullCyronia.AddDerived(wbk.Id);
                WarehouseFullCyronia.AddDerived(WarehouseMini.Id);
                wak.AddDerived(wbk.Id);
                wak.AddDerived(WarehouseMini.Id);
                wbk.AddDerived(WarehouseMini.Id);

                appsList.Add(WarehouseFullCyronia);
                appsList.Add(WarehouseAdvCyronia);
                appsList.Add(WarehouseBaseCyronia);
            }

            //MSSaaS WH TIRES
            {
                // Locals wat and wbt follow the same block-scoped convention; WarehouseMini's
                // ParentId stays the warehouse root even though it is linked here.
                WarehouseFullTires = new App("A9828BA8-BC5E-4EF1-846C-3EA6049762A9", "Склад 15, Полный + ШИНЫ") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App wat = WarehouseAdvTires = new App("BEDEB97E-6031-4416-A362-EC8C3C0A31FA", "Склад 15, Расширенный + ШИНЫ") { ParentId = WarehouseFullTires.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App wbt = WarehouseBaseTires = new App("347C5010-F7A4-4802-8A05-8162EB28AB9B", "Склад 15, Базовый + ШИНЫ") { ParentId = WarehouseFullTires.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };

                WarehouseFullTires.AddDerived(wat.Id);
                WarehouseFullTires.AddDerived(wbt.Id);
                WarehouseFullTires.AddDerived(WarehouseMini.Id);
                wat.AddDerived(wbt.Id);
                wat.AddDerived(WarehouseMini.Id);
                wbt.AddDerived(WarehouseMini.Id);

                appsList.Add(WarehouseFullTires);
                appsList.Add(WarehouseAdvTires);
                appsList.Add(WarehouseBaseTires);
            }

            //MSSaaS WH MILK
            {
                // The locals waf and wbf are redeclared in the milk, perfume, photo, water,
                // bicycle, wheelchair, beer and grocery blocks, which compiles because each block
                // is its own scope.
                WarehouseFullMilk = new App("C3961083-1A2C-43F8-BBDC-6BA46C1EA31C", "Склад 15, Полный + МОЛОКО") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App waf = WarehouseAdvMilk = new App("D48D23C8-AB6E-4CBD-94C9-93CE8DF366AE", "Склад 15, Расширенный + МОЛОКО") { ParentId = WarehouseFullMilk.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App wbf = WarehouseBaseMilk = new App("0D4D5A4E-6AA7-4C42-85EA-0196F8172590", "Склад 15, Базовый + МОЛОКО") { ParentId = WarehouseFullMilk.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };

                WarehouseFullMilk.AddDerived(waf.Id);
                WarehouseFullMilk.AddDerived(wbf.Id);
                WarehouseFullMilk.AddDerived(WarehouseMini.Id);
                waf.AddDerived(wbf.Id);
                waf.AddDerived(WarehouseMini.Id);
                wbf.AddDerived(WarehouseMini.Id);

                appsList.Add(WarehouseFullMilk);
                appsList.Add(WarehouseAdvMilk);
                appsList.Add(WarehouseBaseMilk);
            }

            //MSSaaS WH PERFUME
            {
                WarehouseFullPerfume = new App("46DEF6EC-5D7D-4949-901A-7A45690F9109", "Склад 15, Полный + ПАРФЮМ") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App waf = WarehouseAdvPerfume = new App("40EC8997-2036-4937-9973-C8B828EBDE12", "Склад 15, Расширенный + ПАРФЮМ") { ParentId = WarehouseFullPerfume.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App wbf = WarehouseBasePerfume = new App("E5F2936C-E94F-4DD0-AB0D-E7E4BFC7B7C5", "Склад 15, Базовый + ПАРФЮМ") { ParentId = WarehouseFullPerfume.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };

                WarehouseFullPerfume.AddDerived(waf.Id);
                WarehouseFullPerfume.AddDerived(wbf.Id);
                WarehouseFullPerfume.AddDerived(WarehouseMini.Id);
                waf.AddDerived(wbf.Id);
                waf.AddDerived(WarehouseMini.Id);
                wbf.AddDerived(WarehouseMini.Id);

                appsList.Add(WarehouseFullPerfume);
                appsList.Add(WarehouseAdvPerfume);
                appsList.Add(WarehouseBasePerfume);
            }

            //MSSaaS WH PHOTO
            {
                WarehouseFullPhoto = new App("CFE252E6-7133-49F5-9924-B71E372759F6", "Склад 15, Полный + ФОТО") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App waf = WarehouseAdvPhoto = new App("382C6697-DDFD-47EF-A138-F91E05C346D3", "Склад 15, Расширенный + ФОТО") { ParentId = WarehouseFullPhoto.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App wbf = WarehouseBasePhoto = new App("32250FC5-E0A6-4DB9-B352-A7EC32BB2E49", "Склад 15, Базовый + ФОТО") { ParentId = WarehouseFullPhoto.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };

                WarehouseFullPhoto.AddDerived(waf.Id);
                WarehouseFullPhoto.AddDerived(wbf.Id);
                WarehouseFullPhoto.AddDerived(WarehouseMini.Id);
                waf.AddDerived(wbf.Id);
                waf.AddDerived(WarehouseMini.Id);
                wbf.AddDerived(WarehouseMini.Id);

                appsList.Add(WarehouseFullPhoto);
                appsList.Add(WarehouseAdvPhoto);
                appsList.Add(WarehouseBasePhoto);
            }

            //MSSaaS WH MOTP
            {
                // Warehouse MOTP tiers keep the warehouse marking value, not the MOTP one, like
                // the other bundled warehouse families.
                WarehouseFullMOTP = new App("B6ED486C-B5BA-4E0D-A5F2-065E7C590E6F", "Склад 15, Полный с МОТП") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App wam = WarehouseAdvMOTP = new App("1C0290DA-ACF4-4E1D-AC75-034AD01AC8AF", "Склад 15, Расширенный с МОТП") { ParentId = WarehouseFullMOTP.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App wbm = WarehouseBaseMOTP = new App("79C0F5DF-A166-490F-8270-10D082503F1B", "Склад 15, Базовый с МОТП") { ParentId = WarehouseFullMOTP.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };

                WarehouseFullMOTP.AddDerived(wam.Id);
                WarehouseFullMOTP.AddDerived(wbm.Id);
                WarehouseFullMOTP.AddDerived(WarehouseMini.Id);
                wam.AddDerived(wbm.Id);
                wam.AddDerived(WarehouseMini.Id);
                wbm.AddDerived(WarehouseMini.Id);

                appsList.Add(WarehouseFullMOTP);
                appsList.Add(WarehouseAdvMOTP);
                appsList.Add(WarehouseBaseMOTP);
            }

            //MSSaaS WH EGAIS & MOTP
            {
                // Same three-tier shape, with Levels 100, 2 and 1 and WarehouseMini as the shared
                // bottom tier.
                WarehouseFullEGAIS_MOTP = new App("B648F175-3F6A-462F-AD05-473B00D6DF6A", "Склад 15, Полный с ЕГАИС и МОТП") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App waem = WarehouseAdvEGAIS_MOTP = new App("27833CA4-72E4-4D88-B171-F0CD1A929575", "Склад 15, Расширенный с ЕГАИС и МОТП") { ParentId = WarehouseFullEGAIS_MOTP.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App wbem = WarehouseBaseEGAIS_MOTP = new App("A3646B4B-421C-465B-BAC9-DE6265CA478D", "Склад 15, Базовый с ЕГАИС и МОТП") { ParentId = WarehouseFullEGAIS_MOTP.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };

                WarehouseFullEGAIS_MOTP.AddDerived(waem.Id);
                WarehouseFullEGAIS_MOTP.AddDerived(wbem.Id);
                WarehouseFullEGAIS_MOTP.AddDerived(WarehouseMini.Id);
                waem.AddDerived(wbem.Id);
                waem.AddDerived(WarehouseMini.Id);
                wbem.AddDerived(WarehouseMini.Id);

                appsList.Add(WarehouseFullEGAIS_MOTP);
                appsList.Add(WarehouseAdvEGAIS_MOTP);
                appsList.Add(WarehouseBaseEGAIS_MOTP);
            }

            //MSSaaS WH FarmX MDLP
            {
                // The FarmX tiers are on-premise and link only to on-premise tiers, unlike the
                // cloud MDLP family built earlier.
                WarehouseFullMDLP_FarmX = new App("60B0F475-6389-4B82-AF97-C0F55F7AF425", "Склад 15, Полный с МДЛП") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App wamdlp = WarehouseAdvMDLP_FarmX = new App("3AC5C580-8147-4D9B-B3A8-FEFBBB0F15D3", "Склад 15, Расширенный с МДЛП") { ParentId = WarehouseFullMDLP_FarmX.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App wbmdlp = WarehouseBaseMDLP_FarmX = new App("3A38BF8C-BEEB-490B-BBCA-2246EAC6A771", "Склад 15, Базовый с МДЛП") { ParentId = WarehouseFullMDLP_FarmX.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };

                WarehouseFullMDLP_FarmX.AddDerived(wamdlp.Id);
                WarehouseFullMDLP_FarmX.AddDerived(wbmdlp.Id);
                WarehouseFullMDLP_FarmX.AddDerived(WarehouseMini.Id);
                wamdlp.AddDerived(wbmdlp.Id);
                wamdlp.AddDerived(WarehouseMini.Id);
                wbmdlp.AddDerived(WarehouseMini.Id);

                appsList.Add(WarehouseFullMDLP_FarmX);
                appsList.Add(WarehouseAdvMDLP_FarmX);
                appsList.Add(WarehouseBaseMDLP_FarmX);
            }

            //MSSaaS WH TraceX
            {
                // The display names match the generic warehouse tiers; only the id strings and
                // this family's own root distinguish them.
                WarehouseFull_TraceX = new App("77D57061-9B80-4DBA-B0DE-E746DD5D6204", "Склад 15, Полный") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App wam = WarehouseAdv_TraceX = new App("50E332BA-3906-4813-AE49-B651AEE5348A", "Склад 15, Расширенный") { ParentId = WarehouseFull_TraceX.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App wbm = WarehouseBase_TraceX = new App("30EEBC76-14B5-4387-9D04-0077362380AF", "Склад 15, Базовый") { ParentId = WarehouseFull_TraceX.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };

                WarehouseFull_TraceX.AddDerived(wam.Id);
                WarehouseFull_TraceX.AddDerived(wbm.Id);
                WarehouseFull_TraceX.AddDerived(WarehouseMini.Id);
                wam.AddDerived(wbm.Id);
                wam.AddDerived(WarehouseMini.Id);
                wbm.AddDerived(WarehouseMini.Id);

                appsList.Add(WarehouseFull_TraceX);
                appsList.Add(WarehouseAdv_TraceX);
                appsList.Add(WarehouseBase_TraceX);
            }

            //MSSaaS WH WATER
            {
                // Appended root, Adv, Base, matching the order in the other bundled warehouse
                // families.
                WarehouseFullWater = new App("88D9065E-EC56-450B-921B-9287586FAAC5", "Склад 15, Полный + Вода") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App waf = WarehouseAdvWater = new App("6BADCAB4-7F90-4916-B21C-8930DAA3D672", "Склад 15, Расширенный + Вода") { ParentId = WarehouseFullWater.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App wbf = WarehouseBaseWater = new App("7E9A3E20-A610-466A-AB12-F8E724164332", "Склад 15, Базовый + Вода") { ParentId = WarehouseFullWater.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };

                WarehouseFullWater.AddDerived(waf.Id);
                WarehouseFullWater.AddDerived(wbf.Id);
                WarehouseFullWater.AddDerived(WarehouseMini.Id);
                waf.AddDerived(wbf.Id);
                waf.AddDerived(WarehouseMini.Id);
                wbf.AddDerived(WarehouseMini.Id);

                appsList.Add(WarehouseFullWater);
                appsList.Add(WarehouseAdvWater);
                appsList.Add(WarehouseBaseWater);
            }

            //MSSaaS WH BICYCLE
            {
                // Another copy of the warehouse pattern; it depends only on WarehouseMini from the
                // earlier warehouse block.
                WarehouseFullBicycle = new App("880561BA-F791-4831-900B-EC92A4D2EB55", "Склад 15, Полный + Велосипеды") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App waf = WarehouseAdvBicycle = new App("3A22C871-C576-4060-929F-569E30F8D658", "Склад 15, Расширенный + Велосипеды") { ParentId = WarehouseFullBicycle.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App wbf = WarehouseBaseBicycle = new App("124C30E9-A7B2-4913-9A14-3D427C71C941", "Склад 15, Базовый + Велосипеды") { ParentId = WarehouseFullBicycle.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };

                WarehouseFullBicycle.AddDerived(waf.Id);
                WarehouseFullBicycle.AddDerived(wbf.Id);
                WarehouseFullBicycle.AddDerived(WarehouseMini.Id);
                waf.AddDerived(wbf.Id);
                waf.AddDerived(WarehouseMini.Id);
                wbf.AddDerived(WarehouseMini.Id);

                appsList.Add(WarehouseFullBicycle);
                appsList.Add(WarehouseAdvBicycle);
                appsList.Add(WarehouseBaseBicycle);
            }

            //MSSaaS WH WHEELCHAIR
            {
                // Same pattern again with Levels 100, 2 and 1 and six AddDerived calls.
                WarehouseFullWheelchair = new App("481A0E5F-D170-471D-BBC0-DAC006C87579", "Склад 15, Полный + Кресла-коляски") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App waf = WarehouseAdvWheelchair = new App("19B5CA6D-F3BD-4C39-98D4-C1F5576BB14C", "Склад 15, Расширенный + Кресла-коляски") { ParentId = WarehouseFullWheelchair.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App wbf = WarehouseBaseWheelchair = new App("0ED2994B-7701-4804-9D7B-A90039F7EE7A", "Склад 15, Базовый + Кресла-коляски") { ParentId = WarehouseFullWheelchair.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };

                WarehouseFullWheelchair.AddDerived(waf.Id);
                WarehouseFullWheelchair.AddDerived(wbf.Id);
                WarehouseFullWheelchair.AddDerived(WarehouseMini.Id);
                waf.AddDerived(wbf.Id);
                waf.AddDerived(WarehouseMini.Id);
                wbf.AddDerived(WarehouseMini.Id);

                appsList.Add(WarehouseFullWheelchair);
                appsList.Add(WarehouseAdvWheelchair);
                appsList.Add(WarehouseBaseWheelchair);
            }

            //MSSaaS WH BEER
            {
                // Same pattern; changing a Level here does not affect the shared WarehouseMini,
                // which keeps Level 0.
                WarehouseFullBeer = new App("49A9542E-57AD-4CE1-A074-DFC102B4DBDE", "Склад 15, Полный + Пиво") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App waf = WarehouseAdvBeer = new App("3F020244-671D-410F-BB58-719F718B71FC", "Склад 15, Расширенный + Пиво") { ParentId = WarehouseFullBeer.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App wbf = WarehouseBaseBeer = new App("2BEBCE4E-12E7-46E4-AA00-12BB3D98AA09", "Склад 15, Базовый + Пиво") { ParentId = WarehouseFullBeer.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };

                WarehouseFullBeer.AddDerived(waf.Id);
                WarehouseFullBeer.AddDerived(wbf.Id);
                WarehouseFullBeer.AddDerived(WarehouseMini.Id);
                waf.AddDerived(wbf.Id);
                waf.AddDerived(WarehouseMini.Id);
                wbf.AddDerived(WarehouseMini.Id);

                appsList.Add(WarehouseFullBeer);
                appsList.Add(WarehouseAdvBeer);
                appsList.Add(WarehouseBaseBeer);
            }

            //MSSaaS WH GROCERY
            {
                // The last on-premise warehouse family, built like the others and independent of
                // the cloud grocery warehouse block.
                WarehouseFullGrocery = new App("917EBEF6-B5EB-49B0-9D05-BC7F270593F0", "Склад 15, Полный Продуктовый") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App waf = WarehouseAdvGrocery = new App("9EE8F938-5100-49CA-9190-A5B0CE5C29D8", "Склад 15, Расширенный Продуктовый") { ParentId = WarehouseFullGrocery.Id, Level = 2, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };
                App wbf = WarehouseBaseGrocery = new App("88E73F54-3079-4047-9E10-94D41784F723", "Склад 15, Базовый Продуктовый") { ParentId = WarehouseFullGrocery.Id, Level = 1, MainMarkingPart = MAIN_MARKING_PART_OF_WAREHOUSE };

                WarehouseFullGrocery.AddDerived(waf.Id);
                WarehouseFullGrocery.AddDerived(wbf.Id);
                WarehouseFullGrocery.AddDerived(WarehouseMini.Id);
                waf.AddDerived(wbf.Id);
                waf.AddDerived(WarehouseMini.Id);
                wbf.AddDerived(WarehouseMini.Id);

                appsList.Add(WarehouseFullGrocery);
                appsList.Add(WarehouseAdvGrocery);
                appsList.Add(WarehouseBaseGrocery);
            }
            {
                // Factory Start uses Levels 1 and 2 under 100 with no Mini tier. Only the root
                // calls AddDerived, for Basic and Adv, and the tiers are appended before the root.
                FactoryFullStart = new App("D48AACF9-EED7-4C5E-A407-A1BA3D620178", "Factory 15, Full Start") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_FABRIC };
                FactoryBasicStart = new App("9F1237DF-2DE0-4EEA-B56E-32280C8D1257", "Factory 15, Basic Start") { Level = 1, ParentId = FactoryFullStart.Id, MainMarkingPart = MAIN_MARKING_PART_OF_FABRIC };
                FactoryAdvStart = new App("1D3B5FB2-3920-4663-BCA5-30B8A13EC29E", "Factory 15, Advanced Start") { Level = 2, ParentId = FactoryFullStart.Id, MainMarkingPart = MAIN_MARKING_PART_OF_FABRIC };

                FactoryFullStart.AddDerived(FactoryBasicStart.Id);
                FactoryFullStart.AddDerived(FactoryAdvStart.Id);
                appsList.Add(FactoryBasicStart);
                appsList.Add(FactoryAdvStart);
                appsList.Add(FactoryFullStart);
            }
            {
                // Same shape as Factory Start: two tiers appended before the root, with links only
                // from the root downward.
                FactoryFullAutomation = new App("62145C91-5C77-47A5-B223-A3F89E546D5B", "Factory 15, Full Automation") { Level = 100, MainMarkingPart = MAIN_MARKING_PART_OF_FABRIC };
                FactoryBasicAutomation = new App("1F4BE9D7-B637-43D9-ABF1-8B63F1D903ED", "Factory 15, Basic Automation") { Level = 1, ParentId = FactoryFullAutomation.Id, MainMarkingPart = MAIN_MARKING_PART_OF_FABRIC };
                FactoryAdvAutomation = new App("6DE14951-87F6-40A4-91F3-7C3EA997C3EB", "Factory 15, Advanced Automation") { Level = 2, ParentId = FactoryFullAutomation.Id, MainMarkingPart = MAIN_MARKING_PART_OF_FABRIC };

                FactoryFullAutomation.AddDerived(FactoryBasicAutomation.Id);
                FactoryFullAutomation.AddDerived(FactoryAdvAutomation.Id);
                appsList.Add(FactoryBasicAutomation);
                appsList.Add(FactoryAdvAutomation);
                appsList.Add(FactoryFullAutomation);
            }
            {
                // Standalone edition at Level 1000 with no ParentId and no links, the same Level
                // the driver root uses.
                FactoryExcelsior = new App("571796DE-CF82-46D6-9BCB-8FE9E1BA9A0E", "Factory 15, Excelsior") { Level = 1000, MainMarkingPart = MAIN_MARKING_PART_OF_FABRIC };
                appsList.Add(FactoryExcelsior);
            }
            {
                // Built like Excelsior: one entry at Level 1000 carrying the factory marking
                // value.
                FactoryEnterprise = new App("3526E6DA-270A-4FF3-93B0-3311201400D3", "Factory 15, Enterprise") { Level = 1000, MainMarkingPart = MAIN_MARKING_PART_OF_FABRIC };
                appsList.Add(FactoryEnterprise);
            }
        }

        /// <summary>
        /// Returns the appsList instance that the static constructor built; because the constructor
        /// finishes before this runs, the value is never the pre-initialisation null.
        /// </summary>
        public static AppCollection GetDefaultAppsList()
        {
            return appsList;
        }

        /// <summary>
        /// Delegates to appsList, whose entries carry the upper-case GUID strings passed to the App
        /// constructors above.
        /// </summary>
        public static App FindById(String id)
        {
            return appsList.FindById(id);
        }

        /// <summary>
        /// Delegates to appsList, where entries are looked up by the display names given in
        /// CreateAppsList, several of which are in Russian.
        /// </summary>
        public static App FindByName(String name)
        {
            return appsList.FindByName(name);
        }

        /// <summary>
        /// The private setters mean only Apps can assign these properties, and CreateAppsList is
        /// the only code that does; every getter reads the field assigned there.
        /// </summary>
        public static App InventoryChecking
        {
            get { return inventoryChecking; }
            private set { inventoryChecking = value; }
        }

        /// <summary>
        /// Assigned in the driver block, well after InventoryChecking and InventoryCheckingCORP,
        /// which are built at the very start of CreateAppsList.
        /// </summary>
        public static App InventoryCheckingOS
        {
            get { return inventoryCheckingOS; }
            private set { inventoryCheckingOS = value; }
        }

        public static App InventoryCheckingCORP
        {
            get { return inventoryCheckingCORP; }
            private set { inventoryCheckingCORP = value; }
        }

        /// <summary>
        /// Read by several later blocks through this getter during construction, so it must be
        /// assigned before the first of them runs.
        /// </summary>
        public static App Retail
        {
            get { return retail; }
            private set { retail = value; }
        }

        /// <summary>
        /// Its Id is linked by many retail families through AddDerived while its ParentId remains
        /// the Retail root.
        /// </summary>
        public static App RetailMini
        {
            get { return retailMini; }
            private set { retailMini = value; }
        }

        public static App RetailBase
        {
            get { return retailBase; }
            private set { retailBase = value; }
        }

        public static App RetailAdv
        {
            get { return retailAdv; }
            private set { retailAdv = value; }
        }

        /// <summary>
        /// Getter-only alias with no field: it returns the Retail root, so RetailFull.Id equals
        /// Retail.Id and the two are the same object.
        /// </summary>
        public static App RetailFull
        {
            get { return Retail; }
        }

        public static App RetailCloudMini
        {
            get { return retailCloudMini; }
            private set { retailCloudMini = value; }
        }

        public static App RetailCloudBase
        {
            get { return retailCloudBase; }
            private set { retailCloudBase = value; }
        }

        public static App RetailCloudAdv
        {
            get { return retailCloudAdv; }
            private set { retailCloudAdv = value; }
        }

        /// <summary>
        /// Besides being the cloud retail root, its Id is the ParentId of the cloud warehouse Adv,
        /// Base and Mini tiers.
        /// </summary>
        public static App RetailCloudFull
        {
            get { return retailCloudFull; }
            private set { retailCloudFull = value; }
        }

        public static App RetailCloudBaseCyronia
        {
            get { return retailCloudBaseCyronia; }
            private set { retailCloudBaseCyronia = value; }
        }

        public static App RetailCloudAdvCyronia
        {
            get { return retailCloudAdvCyronia; }
            private set { retailCloudAdvCyronia = value; }
        }

        /// <summary>
        /// Read by the grocery cloud block for ParentId, so it must already be assigned when that
        /// block runs.
        /// </summary>
        public static App RetailCloudFullCyronia
        {
            get { return retailCloudFullCyronia; }
            private set { retailCloudFullCyronia = value; }
        }

        public static App RetailCloudBaseGrocery
        {
            get { return retailCloudBaseGrocery; }
            private set { retailCloudBaseGrocery = value; }
        }

        public static App RetailCloudAdvGrocery
        {
            get { return retailCloudAdvGrocery; }
            private set { retailCloudAdvGrocery = value; }
        }

        public static App RetailCloudFullGrocery
        {
            get { return retailCloudFullGrocery; }
            private set { retailCloudFullGrocery = value; }
        }

        /// <summary>
        /// Together with RetailWEStandard, one of two retail apps whose ParentId is the Retail root
        /// but whose MainMarkingPart is the WE value.
        /// </summary>
        public static App RetailWEBasic
        {
            get { return retailWEBasic; }
            private set { retailWEBasic = value; }
        }

        public static App RetailWEStandard
        {
            get { return retailWEStandard; }
            private set { retailWEStandard = value; }
        }

        /// <summary>
        /// Assigned in the on-premise Cyronia block and read again by the cloud Cyronia block
        /// through AddDerived.
        /// </summary>
        public static App RetailBaseCyronia
        {
            get { return retailBaseCyronia; }
            private set { retailBaseCyronia = value; }
        }

        public static App RetailAdvCyronia
        {
            get { return retailAdvCyronia; }
            private set { retailAdvCyronia = value; }
        }

        public static App RetailFullCyronia
        {
            get { return retailFullCyronia; }
            private set { retailFullCyronia = value; }
        }

        public static App RetailBaseMOTP
        {
            get { return retailBaseMOTP; }
            private set { retailBaseMOTP = value; }
        }

        public static App RetailAdvMOTP
        {
            get { return retailAdvMOTP; }
            private set { retailAdvMOTP = value; }
        }

        public static App RetailFullMOTP
        {
            get { return retailFullMOTP; }
            private set { retailFullMOTP = value; }
        }

        public static App RetailBaseEGAISMOTP
        {
            get { return retailBaseEGAISMOTP; }
            private set { retailBaseEGAISMOTP = value; }
        }

        public static App RetailAdvEGAISMOTP
        {
            get { return retailAdvEGAISMOTP; }
            private set { retailAdvEGAISMOTP = value; }
        }

        public static App RetailFullEGAISMOTP
        {
            get { return retailFullEGAISMOTP; }
            private set { retailFullEGAISMOTP = value; }
        }

        public static App RetailBaseGrocery
        {
            get { return retailBaseGrocery; }
            private set { retailBaseGrocery = value; }
        }

        /// <summary>
        /// Receives links in two blocks: the grocery block and the MDLP block, which adds ids to it
        /// after it is built.
        /// </summary>
        public static App RetailAdvGrocery
        {
            get { return retailAdvGrocery; }
            private set { retailAdvGrocery = value; }
        }

        public static App RetailFullGrocery
        {
            get { return retailFullGrocery; }
            private set { retailFullGrocery = value; }
        }
        #region MDLP
        /// <summary>
        /// Set in the MDLP block of CreateAppsList next to MdlpCloud and MdlpLocal.
        /// </summary>
        public static App MdlpReverceAccept
        {
            get { return mdlpReverceAccept; }
            private set { mdlpReverceAccept = value; }
        }
        #endregion
        public static App RetailFullGroceryNoEGAIS
        {
            get { return retailFullGroceryNoEGAIS; }
            private set { retailFullGroceryNoEGAIS = value; }
        }

        public static App RetailAdvGroceryNoEGAIS
        {
            get { return retailAdvGroceryNoEGAIS; }
            private set { retailAdvGroceryNoEGAIS = value; }
        }

        public static App RetailBaseGroceryNoEGAIS
        {
            get { return retailBaseGroceryNoEGAIS; }
            private set { retailBaseGroceryNoEGAIS = value; }
        }

        public static App RetailBaseMDLP
        {
            get { return retailBaseMDLP; }
            private set { retailBaseMDLP = value; }
        }

        public static App RetailAdvMDLP
        {
            get { return retailAdvMDLP; }
            private set { retailAdvMDLP = value; }
        }

        public static App RetailFullMDLP
        {
            get { return retailFullMDLP; }
            private set { retailFullMDLP = value; }
        }

        /// <summary>
        /// One of the retail child apps with a property; it has ParentId Retail and no Level.
        /// </summary>
        public static App ClothingRetail
        {
            get { return clothingRetail; }
            private set { clothingRetail = value; }
        }

        /// <summary>
        /// The on-premise warehouse root; WarehouseFull returns it, and the two unnamed warehouse
        /// apps use its Id as ParentId.
        /// </summary>
        public static App Warehouse
        {
            get { return warehouse; }
            private set { warehouse = value; }
        }

        /// <summary>
        /// Built with only an id and a name, with no Level, ParentId or MainMarkingPart set.
        /// </summary>
        public static App ZalvaVik
        {
            get { return zalvaVik; }
            private set { zalvaVik = value; }
        }

        /// <summary>
        /// Root of the driver group at Level 1000; Driver1C, Driver1CWiFi and Driver1CWiFiProf use
        /// its Id as ParentId.
        /// </summary>
        public static App RtWhOld
        {
            get { return rtWhOld; }
            private set { rtWhOld = value; }
        }

        public static App Driver1C
        {
            get { return driver1C; }
            private set { driver1C = value; }
        }

        public static App Driver1CWiFi
        {
            get { return driver1CWiFi; }
            private set { driver1CWiFi = value; }
        }

        public static App Driver1CWiFiProf
        {
            get { return driver1CWiFiProf; }
            private set { driver1CWiFiProf = value; }
        }

        /// <summary>
        /// The single EGAIS app; it is unrelated to the EGAIS3 family by ParentId or AddDerived.
        /// </summary>
        public static App EGAIS
        {
            get { return egais; }
            private set { egais = value; }
        }

        public static App EGAIS3
        {
            get { return egais3; }
            private set { egais3 = value; }
        }

        public static App EGAIS3Mini
        {
            get { return egais3Mini; }
            private set { egais3Mini = value; }
        }

        public static App EGAIS3Base
        {
            get { return egais3Base; }
            private set { egais3Base = value; }
        }

        public static App EGAIS3Adv
        {
            get { return egais3Adv; }
            private set { egais3Adv = value; }
        }

        /// <summary>
        /// Getter-only alias returning EGAIS3, the Level 100 root of the EGAIS3 family.
        /// </summary>
        public static App EGAIS3Full
        {
            get { return EGAIS3; }
        }

        /// <summary>
        /// A standalone app carrying the KIZ marking value, with no parent or tiers.
        /// </summary>
        public static App KIZ
        {
            get { return kiz; }
            private set { kiz = value; }
        }

        /// <summary>
        /// Root at Level 100 for the three Express tiers, which use its Id as ParentId.
        /// </summary>
        public static App Express
        {
            get { return express; }
            private set { express = value; }
        }

        public static App ExpressMini
        {
            get { return expressMini; }
            private set { expressMini = value; }
        }

        public static App ExpressBase
        {
            get { return expressBase; }
            private set { expressBase = value; }
        }

        public static App ExpressAdv
        {
            get { return expressAdv; }
            private set { expressAdv = value; }
        }

        /// <summary>
        /// Shared bottom tier for the on-premise warehouse families; its Id is passed to AddDerived
        /// many times after the warehouse block.
        /// </summary>
        public static App WarehouseMini
        {
            get { return warehouseMini; }
            private set { warehouseMini = value; }
        }

        public static App WarehouseBase
        {
            get { return warehouseBase; }
            private set { warehouseBase = value; }
        }

        public static App WarehouseAdv
        {
            get { return warehouseAdv; }
            private set { warehouseAdv = value; }
        }

        /// <summary>
        /// Getter-only alias: returns the Warehouse root itself, so the Full tier and the root are
        /// one object.
        /// </summary>
        public static App WarehouseFull
        {
            get { return Warehouse; }
        }

        public static App WarehouseWEBasic
        {
            get { return warehouseWEBasic; }
            private set { warehouseWEBasic = value; }
        }

        public static App WarehouseWEStandard
        {
            get { return warehouseWEStandard; }
            private set { warehouseWEStandard = value; }
        }

        public static App WarehouseWEAdvanced
        {
            get { return warehouseWEAdvanced; }
            private set { warehouseWEAdvanced = value; }
        }

        /// <summary>
        /// Root of the WE warehouse line; the Basic, Standard and Advanced tiers use its Id as
        /// ParentId.
        /// </summary>
        public static App WarehouseWEOmni
        {
            get { return warehouseWEOmni; }
            private set { warehouseWEOmni = value; }
        }

        public static App WarehouseBaseCyronia
        {
            get { return warehouseBaseCyronia; }
            private set { warehouseBaseCyronia = value; }
        }

        public static App WarehouseAdvCyronia
        {
            get { return warehouseAdvCyronia; }
            private set { warehouseAdvCyronia = value; }
        }

        public static App WarehouseFullCyronia
        {
            get { return warehouseFullCyronia; }
            private set { warehouseFullCyronia = value; }
        }

        public static App WarehouseBaseTires
        {
            get { return warehouseBaseTires; }
            private set { warehouseBaseTires = value; }
        }

        public static App WarehouseAdvTires
        {
            get { return warehouseAdvTires; }
            private set { warehouseAdvTires = value; }
        }

        public static App WarehouseFullTires
        {
            get { return warehouseFullTires; }
            private set { warehouseFullTires = value; }
        }

        public static App WarehouseBaseMilk
        {
            get { return warehouseBaseMilk; }
            private set { warehouseBaseMilk = value; }
        }

        public static App WarehouseAdvMilk
        {
            get { return warehouseAdvMilk; }
            private set { warehouseAdvMilk = value; }
        }

        public static App WarehouseFullMilk
        {
            get { return warehouseFullMilk; }
            private set { warehouseFullMilk = value; }
        }

        public static App WarehouseBasePerfume
        {
            get { return warehouseBasePerfume; }
            private set { warehouseBasePerfume = value; }
        }

        public static App WarehouseAdvPerfume
        {
            get { return warehouseAdvPerfume; }
            private set { warehouseAdvPerfume = value; }
        }

        public static App WarehouseFullPerfume
        {
            get { return warehouseFullPerfume; }
            private set { warehouseFullPerfume = value; }
        }

        public static App WarehouseBasePhoto
        {
            get { return warehouseBasePhoto; }
            private set { warehouseBasePhoto = value; }
        }

        public static App WarehouseAdvPhoto
        {
            get { return warehouseAdvPhoto; }
            private set { warehouseAdvPhoto = value; }
        }

        public static App WarehouseFullPhoto
        {
            get { return warehouseFullPhoto; }
            private set { warehouseFullPhoto = value; }
        }

        public static App WarehouseBaseWater
        {
            get { return warehouseBaseWater; }
            private set { warehouseBaseWater = value; }
        }

        public static App WarehouseAdvWater
        {
            get { return warehouseAdvWater; }
            private set { warehouseAdvWater = value; }
        }

        public static App WarehouseFullWater
        {
            get { return warehouseFullWater; }
            private set { warehouseFullWater = value; }
        }

        public static App WarehouseBaseBicycle
        {
            get { return warehouseBaseBicycle; }
            private set { warehouseBaseBicycle = value; }
        }

        public static App WarehouseAdvBicycle
        {
            get { return warehouseAdvBicycle; }
            private set { warehouseAdvBicycle = value; }
        }

        public static App WarehouseFullBicycle
        {
            get { return warehouseFullBicycle; }
            private set { warehouseFullBicycle = value; }
        }

        public static App WarehouseBaseWheelchair
        {
            get { return warehouseBaseWheelchair; }
            private set { warehouseBaseWheelchair = value; }
        }

        public static App WarehouseAdvWheelchair
        {
            get { return warehouseAdvWheelchair; }
            private set { warehouseAdvWheelchair = value; }
        }

        public static App WarehouseFullWheelchair
        {
            get { return warehouseFullWheelchair; }
            private set { warehouseFullWheelchair = value; }
        }

        public static App WarehouseBaseBeer
        {
            get { return warehouseBaseBeer; }
            private set { warehouseBaseBeer = value; }
        }

        public static App WarehouseAdvBeer
        {
            get { return warehouseAdvBeer; }
            private set { warehouseAdvBeer = value; }
        }

        public static App WarehouseFullBeer
        {
            get { return warehouseFullBeer; }
            private set { warehouseFullBeer = value; }
        }

        public static App WarehouseBaseGrocery
        {
            get { return warehouseBaseGrocery; }
            private set { warehouseBaseGrocery = value; }
        }

        public static App WarehouseAdvGrocery
        {
            get { return warehouseAdvGrocery; }
            private set { warehouseAdvGrocery = value; }
        }

        public static App WarehouseFullGrocery
        {
            get { return warehouseFullGrocery; }
            private set { warehouseFullGrocery = value; }
        }

        public static App WarehouseBaseMOTP
        {
            get { return warehouseBaseMOTP; }
            private set { warehouseBaseMOTP = value; }
        }

        public static App WarehouseAdvMOTP
        {
            get { return warehouseAdvMOTP; }
            private set { warehouseAdvMOTP = value; }
        }

        public static App WarehouseFullMOTP
        {
            get { return warehouseFullMOTP; }
            private set { warehouseFullMOTP = value; }
        }

        public static App WarehouseBaseEGAIS_MOTP
        {
            get { return warehouseBaseEGAIS_MOTP; }
            private set { warehouseBaseEGAIS_MOTP = value; }
        }

        public static App WarehouseAdvEGAIS_MOTP
        {
            get { return warehouseAdvEGAIS_MOTP; }
            private set { warehouseAdvEGAIS_MOTP = value; }
        }

        public static App WarehouseFullEGAIS_MOTP
        {
            get { return warehouseFullEGAIS_MOTP; }
            private set { warehouseFullEGAIS_MOTP = value; }
        }

        public static App WarehouseBaseMDLP_FarmX
        {
            get { return warehouseBaseMDLP_FarmX; }
            private set { warehouseBaseMDLP_FarmX = value; }
        }

        public static App WarehouseAdvMDLP_FarmX
        {
            get { return warehouseAdvMDLP_FarmX; }
            private set { warehouseAdvMDLP_FarmX = value; }
        }

        public static App WarehouseFullMDLP_FarmX
        {
            get { return warehouseFullMDLP_FarmX; }
            private set { warehouseFullMDLP_FarmX = value; }
        }

        public static App WarehouseBase_TraceX
        {
            get { return warehouseBase_TraceX; }
            private set { warehouseBase_TraceX = value; }
        }

        public static App WarehouseAdv_TraceX
        {
            get { return warehouseAdv_TraceX; }
            private set { warehouseAdv_TraceX = value; }
        }

        public static App WarehouseFull_TraceX
        {
            get { return warehouseFull_TraceX; }
            private set { warehouseFull_TraceX = value; }
        }

        public static App WarehouseRFIDMini
        {
            get { return warehouseRFIDMini; }
            private set { warehouseRFIDMini = value; }
        }

        public static App WarehouseRFIDBase
        {
            get { return warehouseRFIDBase; }
            private set { warehouseRFIDBase = value; }
        }

        public static App WarehouseRFIDAdv
        {
            get { return warehouseRFIDAdv; }
            private set { warehouseRFIDAdv = value; }
        }

        public static App WarehouseRFIDFull
        {
            get { return warehouseRFIDFull; }
            private set { warehouseRFIDFull = value; }
        }

        public static App WarehouseCloudMini
        {
            get { return warehouseCloudMini; }
            private set { warehouseCloudMini = value; }
        }

        public static App WarehouseCloudBase
        {
            get { return warehouseCloudBase; }
            private set { warehouseCloudBase = value; }
        }

        public static App WarehouseCloudAdv
        {
            get { return warehouseCloudAdv; }
            private set { warehouseCloudAdv = value; }
        }

        /// <summary>
        /// Root of the cloud warehouse line; the Cyronia, tires, MDLP and grocery cloud roots pass
        /// its Id to AddDerived.
        /// </summary>
        public static App WarehouseCloudFull
        {
            get { return warehouseCloudFull; }
            private set { warehouseCloudFull = value; }
        }

        public static App WarehouseCloudBaseCyronia
        {
            get { return warehouseCloudBaseCyronia; }
            private set { warehouseCloudBaseCyronia = value; }
        }

        public static App WarehouseCloudAdvCyronia
        {
            get { return warehouseCloudAdvCyronia; }
            private set { warehouseCloudAdvCyronia = value; }
        }

        public static App WarehouseCloudFullCyronia
        {
            get { return warehouseCloudFullCyronia; }
            private set { warehouseCloudFullCyronia = value; }
        }

        public static App WarehouseCloudBaseTires
        {
            get { return warehouseCloudBaseTires; }
            private set { warehouseCloudBaseTires = value; }
        }

        public static App WarehouseCloudAdvTires
        {
            get { return warehouseCloudAdvTires; }
            private set { warehouseCloudAdvTires = value; }
        }

        public static App WarehouseCloudFullTires
        {
            get { return warehouseCloudFullTires; }
            private set { warehouseCloudFullTires = value; }
        }

        public static App WarehouseCloudBaseMDLP
        {
            get { return warehouseCloudBaseMDLP; }
            private set { warehouseCloudBaseMDLP = value; }
        }

        public static App WarehouseCloudAdvMDLP
        {
            get { return warehouseCloudAdvMDLP; }
            private set { warehouseCloudAdvMDLP = value; }
        }

        public static App WarehouseCloudFullMDLP
        {
            get { return warehouseCloudFullMDLP; }
            private set { warehouseCloudFullMDLP = value; }
        }

        public static App WarehouseCloudBaseGrocery
        {
            get { return warehouseCloudBaseGrocery; }
            private set { warehouseCloudBaseGrocery = value; }
        }

        public static App WarehouseCloudAdvGrocery
        {
            get { return warehouseCloudAdvGrocery; }
            private set { warehouseCloudAdvGrocery = value; }
        }

        public static App WarehouseCloudFullGrocery
        {
            get { return warehouseCloudFullGrocery; }
            private set { warehouseCloudFullGrocery = value; }
        }

        /// <summary>
        /// Root-only cloud app with no tiers of its own; it is linked to the generic cloud Adv,
        /// Base and Mini.
        /// </summary>
        public static App WarehouseCloudFullTraceX
        {
            get { return warehouseCloudFullTraceX; }
            private set { warehouseCloudFullTraceX = value; }
        }

        public static App WarehouseCloudFullPharmX
        {
            get { return warehouseCloudFullPharmX; }
            private set { warehouseCloudFullPharmX = value; }
        }

        public static App PriceChecker
        {
            get { return priceChecker; }
            private set { priceChecker = value; }
        }

        public static App PriceCheckerMini
        {
            get { return priceCheckerMini; }
            private set { priceCheckerMini = value; }
        }

        public static App PriceCheckerBase
        {
            get { return priceCheckerBase; }
            private set { priceCheckerBase = value; }
        }

        public static App PriceCheckerAdv
        {
            get { return priceCheckerAdv; }
            private set { priceCheckerAdv = value; }
        }

        /// <summary>
        /// Getter-only alias for the PriceChecker root at Level 100.
        /// </summary>
        public static App PriceCheckerFull
        {
            get { return PriceChecker; }
        }

        public static App MOTPMini
        {
            get { return motpMini; }
            private set { motpMini = value; }
        }

        public static App MOTPBase
        {
            get { return motpBase; }
            private set { motpBase = value; }
        }

        public static App MOTPAdv
        {
            get { return motpAdv; }
            private set { motpAdv = value; }
        }

        /// <summary>
        /// Root of the MOTP tiers, assigned before any tier reads its Id for ParentId.
        /// </summary>
        public static App MOTPFull
        {
            get { return motpFull; }
            private set { motpFull = value; }
        }

        public static App ShoesMarkStickCodes
        {
            get { return shoesMarkStickCodes; }
            private set { shoesMarkStickCodes = value; }
        }

        public static App ShoesMarkFromScratch
        {
            get { return shoesMarkFromScratch; }
            private set { shoesMarkFromScratch = value; }
        }

        public static App ShoesMarkForeignWH
        {
            get { return shoesMarkForeignWH; }
            private set { shoesMarkForeignWH = value; }
        }

        /// <summary>
        /// Root at Level 100 of the ShoesMark apps, which use its Id as ParentId and occupy Levels
        /// 0 to 30.
        /// </summary>
        public static App ShoesMarkFullCycle
        {
            get { return shoesMarkFullCycle; }
            private set { shoesMarkFullCycle = value; }
        }

        public static App ShoesMarkStickCodesOnRemains
        {
            get { return shoesMarkStickCodesOnRemains; }
            private set { shoesMarkStickCodesOnRemains = value; }
        }

        /// <summary>
        /// Same contract as the other properties, with the private setter written over several
        /// lines.
        /// </summary>
        public static App MdlpCloud
        {
            get { return mdlpCloud; }
            private set
            {
                mdlpCloud = value;
            }
        }

        /// <summary>
        /// Assigned in the MDLP block with Level 1 and the MDLP marking value, like MdlpCloud.
        /// </summary>
        public static App MdlpLocal
        {
            get { return mdlpLocal; }
            private set { mdlpLocal = value; }
        }

        public static App FactoryBasicStart
        {
            get { return factoryBasicStart; }
            private set { factoryBasicStart = value; }
        }

        public static App FactoryAdvStart
        {
            get { return factoryAdvStart; }
            private set { factoryAdvStart = value; }
        }

        /// <summary>
        /// Root of Factory Start; its AddDerived calls name FactoryBasicStart and FactoryAdvStart.
        /// </summary>
        public static App FactoryFullStart
        {
            get { return factoryFullStart; }
            private set { factoryFullStart = value; }
        }

        public static App FactoryBasicAutomation
        {
            get { return factoryBasicAutomation; }
            private set { factoryBasicAutomation = value; }
        }

        public static App FactoryAdvAutomation
        {
            get { return factoryAdvAutomation; }
            private set { factoryAdvAutomation = value; }
        }

        /// <summary>
        /// Root of Factory Automation, built and linked the same way as FactoryFullStart.
        /// </summary>
        public static App FactoryFullAutomation
        {
            get { return factoryFullAutomation; }
            private set { factoryFullAutomation = value; }
        }

        /// <summary>
        /// Standalone factory edition at Level 1000 with no parent and no links.
        /// </summary>
        public static App FactoryEnterprise
        {
            get { return factoryEnterprise; }
            private set { factoryEnterprise = value; }
        }

        public static App FactoryExcelsior
        {
            get { return factoryExcelsior; }
            private set { factoryExcelsior = value; }
        }

    }
}
