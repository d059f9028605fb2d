using System;
using MelleVia.ISO;
using MelleVia.GS1;
using System.Runtime.InteropServices;
using System.Globalization;
using MelleVia.Server;
using System.Collections.Generic;

namespace MelleVia
{

    [Guid("6AED902C-FDC7-4105-8396-B34D9A9356F2")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("MelleVia.Api")]
    public partial class Api : MarshalByRefObject, IApi, IDisposable
    {
        public Api()
        {
            Log.Write("Версия: " + Api.Static_Version);
        }

        ~Api()
        {
            try
            {
                // The readers are shared by every Api, so a collected Api disconnects them only
                // when the process or domain is shutting down.
                if (Environment.HasShutdownStarted)
                    this.Dispose();
            }
            catch (Exception ex)
            {
                Log.Write("~Api", ex);
            }
        }

        [Guid("2557086E-1C74-4d8d-BCBE-7305F010051B")]
        [ClassInterface(ClassInterfaceType.None)]
        [ComVisible(true)]
        public class LibrariesApi_Accessor : MarshalByRefObject, ILibrariesApi_Accessor
        {
            [Guid("E560E595-6BF9-4998-9244-4E7A094A3065")]
            [ClassInterface(ClassInterfaceType.None)]
            [ComVisible(true)]
            public class TypesOfUsage_Accessor : MarshalByRefObject, ITypesOfUsage_Accessor
            {
                #region TypesOfUsage_AcquisitionItem

                public TypeOfUsage AcquisitionItem_Unspecified
                {
                    get { return TypeOfUsage.AcquisitionItem_Unspecified; }
                }


                public TypeOfUsage AcquisitionItem_AutomatedProcess
                {
                    get { return TypeOfUsage.AcquisitionItem_AutomatedProcess; }
                }

                public TypeOfUsage AcquisitionItem_ManualProcess
                {
                    get { return TypeOfUsage.AcquisitionItem_ManualProcess; }
                }

                public TypeOfUsage acquisitionItem_FutureUse
                {
                    get { return TypeOfUsage.AcquisitionItem_FutureUse; }
                }
                #endregion

                #region TypesOfUsage_ItemforCirculation
                public TypeOfUsage ItemForCirculation_Unspecified
                {
                    get { return TypeOfUsage.ItemForCirculation_Unspecified; }
                }

                public TypeOfUsage ItemForCirculation_ForAutomaticSorting
                {
                    get { return TypeOfUsage.ItemForCirculation_ForAutomaticSorting; }
                }
                public TypeOfUsage ItemForCirculation_NotForAutomaticSorting
                {
                    get { return TypeOfUsage.ItemForCirculation_NotForAutomaticSorting; }
                }
                public TypeOfUsage ItemForCirculation_FutureUse
                {
                    get { return TypeOfUsage.ItemForCirculation_FutureUse; }
                }
                #endregion

                #region TypesOfUsage_ItemNotForCirculation
                public TypeOfUsage ItemNotForCirculation_Unspecified
                {
                    get { return TypeOfUsage.ItemNotForCirculation_Unspecified; }
                }
                public TypeOfUsage ItemNotForCirculation_FutureUse
                {
                    get { return TypeOfUsage.ItemNotForCirculation_FutureUse; }
                }
                #endregion

                #region TypesOfUsage_ForLocalUse
                public TypeOfUsage ForLocalUse_Unspecified
                {
                    get { return TypeOfUsage.ForLocalUse_Unspecified; }
                }
                public TypeOfUsage ForLocalUse_FutureUse
                {
                    get { return TypeOfUsage.ForLocalUse_FutureUse; }
                }
                #endregion

                #region TypesOfUsage_ForLocalUse2
                public TypeOfUsage ForLocalUse2_Unspecified
                {
                    get { return TypeOfUsage.ForLocalUse2_Unspecified; }
                }
                public TypeOfUsage ForLocalUse2_FutureUse
                {
                    get { return TypeOfUsage.ForLocalUse2_FutureUse; }
                }
                #endregion

                #region TypesOfUsage_ForFutureUse
                public TypeOfUsage ForFutureUse_Unspecified
                {
                    get { return TypeOfUsage.ForFutureUse_Unspecified; }
                }
                public TypeOfUsage ForFutureUse_FutureUse
                {
                    get { return TypeOfUsage.ForFutureUse_FutureUse; }
                }
                #endregion

                #region TypesOfUsage_NoInformation
                public TypeOfUsage NoInformation
                {
                    get { return TypeOfUsage.NoInformation; }
                }
                #endregion

                #region TypesOfUsage_DiscardedItem
                public TypeOfUsage DiscardedItem_Unspecified
                {
                    get { return TypeOfUsage.DiscardedItem_Unspecified; }
                }
                public TypeOfUsage DiscardedItem_ForSale
                {
                    get { return TypeOfUsage.DiscardedItem_ForSale; }
                }
                public TypeOfUsage DiscardedItem_Sold
                {
                    get { return TypeOfUsage.DiscardedItem_Sold; }
                }
                public TypeOfUsage DiscardedItem_ForDisposal
                {
                    get { return TypeOfUsage.DiscardedItem_ForDisposal; }
                }
                public TypeOfUsage DiscardedItem_FutureUse
                {
                    get { return TypeOfUsage.DiscardedItem_FutureUse; }
                }
                #endregion

                #region TypesOfUsage_PatronCard
                public TypeOfUsage PatronCard_Unspecified
                {
                    get { return TypeOfUsage.PatronCard_Unspecified; }
                }
                public TypeOfUsage PatronCard_Adult
                {
                    get { return TypeOfUsage.PatronCard_Adult; }
                }
                public TypeOfUsage PatronCard_Young
                {
                    get { return TypeOfUsage.PatronCard_Young; }
                }
                public TypeOfUsage PatronCard_Child
                {
                    get { return TypeOfUsage.PatronCard_Child; }
                }
                public TypeOfUsage PatronCard_FutureUse
                {
                    get { return TypeOfUsage.PatronCard_FutureUse; }
                }
                #endregion

                #region TypesOfUsage_LibraryEquipment
                public TypeOfUsage LibraryEquipment_Unspecified
                {
                    get { return TypeOfUsage.LibraryEquipment_Unspecified; }
                }
                public TypeOfUsage LibraryEquipment_PersonalComputer
                {
                    get { return TypeOfUsage.LibraryEquipment_PersonalComputer; }
                }
                public TypeOfUsage LibraryEquipment_VideoProjector
                {
                    get { return TypeOfUsage.LibraryEquipment_VideoProjector; }
                }
                public TypeOfUsage LibraryEquipment_OverheadProjector
                {
                    get { return TypeOfUsage.LibraryEquipment_OverheadProjector; }
                }
                public TypeOfUsage LibraryEquipment_Whiteboard
                {
                    get { return TypeOfUsage.LibraryEquipment_Whiteboard; }
                }
                public TypeOfUsage LibraryEquipment_FutureUse
                {
                    get { return TypeOfUsage.LibraryEquipment_FutureUse; }
                }
                #endregion
            }
            TypesOfUsage_Accessor typesOfUsage = new TypesOfUsage_Accessor();
            public TypesOfUsage_Accessor TypesOfUsage { get { return typesOfUsage; } }
        }

        public MelleVia.ISO.Uii UIIfromISIL(string isil, string itemIdentifier)
        {
            return new LibraryUii(itemIdentifier, isil);
        }

        public MelleVia.ISO.Uii UIIfromISIL(string isil, string itemIdentifier, MelleVia.ISO.Afi afi)
        {
            return new LibraryUii(itemIdentifier, isil, afi);
        }



        public MelleVia.ISO.LibraryItem CreateLibraryItem()
        {
            return new MelleVia.ISO.LibraryItem();
        }

        LibrariesApi_Accessor libraries = new LibrariesApi_Accessor();
        public LibrariesApi_Accessor Libraries { get { return libraries; } }


        /**
         * версия библиотеки
         */
        public static string Static_Version
        {
            get
            {
                return "1.2.34";
            }
        }

        public string Version { get { return Static_Version; } }


        /// <summary>
        /// Текущая культура
        /// </summary>
        public CultureInfo Culture
        {
            get { return SR.Culture; }
            set { SR.Culture = value; }
        }
        
        private static string GetFileVersion(System.Reflection.Assembly assembly, bool fromReflection = 
#if COMPACT_FRAMEWORK
            false
#else
            false
#endif
            )
        {
            if (fromReflection)
                return GetFileVersionAttFromReflection(assembly);
            return GetCustomAttributeValue<System.Reflection.AssemblyFileVersionAttribute>(assembly, "Version");
        }

        private static string GetFileVersionAttFromReflection(System.Reflection.Assembly assembly)
        {
            if (assembly == null) return string.Empty;

            foreach (System.Reflection.CustomAttributeData attr in System.Reflection.CustomAttributeData.GetCustomAttributes(assembly))
            {
                if (attr.Constructor.DeclaringType.Name != "AssemblyFileVersionAttribute")
                    continue;

                if (attr.ConstructorArguments.Count >= 1)
                {
                    System.Reflection.CustomAttributeTypedArgument argument = attr.ConstructorArguments[0];
                    return argument.Value.ToString();
                }
            }
            return "";
        }

        
        private static string GetCustomAttributeValue<T>(System.Reflection.Assembly assembly, string propertyName) where T : Attribute
        {
            if (assembly == null || string.IsNullOrEmpty(propertyName)) return string.Empty;

            object[] attributes = assembly.GetCustomAttributes(typeof(T), false);
            if (attributes.Length == 0) return string.Empty;

            T attribute = attributes[0] as T;
            if (attribute == null) return string.Empty;

            System.Reflection.PropertyInfo propInfo = attribute.GetType().GetProperty(propertyName);
            if (propInfo == null) return string.Empty;

            return propInfo.GetValue(attribute, null).ToString();
        }

        /// <summary>
        /// Промежуточная глобальная переменная для хранения префикса
        /// </summary>
         public int EanCompanyPrefix { get { return (int)GS1.Epc.Sgtin.CompanyPrefix; } set { GS1.Epc.Sgtin.CompanyPrefix = (uint)value; } }

        public bool DetailedLog { get { return Static_DetailedLog; } set { Static_DetailedLog = value; } }

        public VirtualModeProperties VirtualMode
        {
            get { return RfidReader.VirtualMode; }
        }

        public LookupTagParams LookupTagParams
        {
            get
            {
                return RfidReader.LookupTagGlobalParams;
            }
        }

        public void DisconnectAllReaders()
        {
            RfidReader.DisconnectAllReaders();
        }


        /// <summary>
        /// Для отладки внутренних ошибок
        /// </summary>
        public static Exception Static_Exception { get; set; }

        public string Exception()
        {
            if (Static_Exception != null)
                return Static_Exception.Message + System.Environment.NewLine + System.Environment.NewLine + Static_Exception.StackTrace;
            else
                return "";
        }

        public RfidReaderCollection LookupReaders()
        {
            return RfidReader.LookupReaders();
        }

        public static void LookupReadersBegin()
        {
            RfidReader.LookupReadersBegin();
        }

        public bool? IsReaderLicensed(string readerId)
        {
            return RfidReader.IsLicensed(readerId);
        }


        public RfidReader GetReader(string url)
        {
            return RfidReader.GetReader(url);
        }

        public RfidReader ConnectToReader(string url)
        {
            return RfidReader.ConnectToReader(url, null, null);
        }

        public RfidReader ConnectToReaderWithPassword(string url, string userName, string password)
        {
            return RfidReader.ConnectToReader(url, userName, password);
        }

        /// <summary>
        /// Поиск метки по её ИД
        /// </summary>
        /// <param name="fetchQuery">Запрос вида rid://1.1.1.1:44344/12345, где 1.1.1.1:44344 - ид ридера, 12345 - ид команды, ничего - любое значение. Первые два могут отсуствовать</param>
        /// <returns></returns>
        public RfidTag FetchTag(string fetchQuery)
        {
            if (string.IsNullOrEmpty(fetchQuery)) return null;
            FetchQuery fq = FetchQuery.Parse(fetchQuery);
            if(string.IsNullOrEmpty(fq.TagId)) return null;
            foreach (RfidReader r in RfidReader.readers)
            {
                if (fq.ReaderUrl == null || r.AddressEquals(fq.ReaderUrl))
                {
                    RfidTag tag = r.FetchTag(fq.TagId);
                    if (tag != null)
                        if (fq.CommandId == null || (tag.Command != null && tag.Command.Id.Equals(fq.CommandId)))
                            return tag;
                }
            }
            return null;
        }

        /// <summary>
        /// Поиск всех меток, видимых всеми подключёнными ридерами
        /// </summary>
        /// <returns></returns>
        public RfidTag[] FetchTags()
        {
            return FetchTags(null);
        }

        /// <summary>
        /// Поиск меток, видимых всеми подключёнными ридерами, указанными в fetchQuery
        /// </summary>
        /// <param name="fetchQuery">Запрос вида rid://1.1.1.1:44344/12345?tid=FACE, где 1.1.1.1:44344 - ид ридера, 12345 - ид команды, FACE - ид метки, все части могут отсутствовать</param>
        /// <returns></returns>
        public RfidTag[] FetchTags(string fetchQuery)
        {
            FetchQuery fq = string.IsNullOrEmpty(fetchQuery) ? null : FetchQuery.Parse(fetchQuery);
            List<RfidTag> resultList = new List<RfidTag>();
            foreach (RfidReader r in RfidReader.readers)
            {
                if (fq == null || fq.ReaderUrl == null || r.AddressEquals(fq.ReaderUrl))
                {
                    if (fq == null || string.IsNullOrEmpty(fq.TagId))
                    {
                        resultList.AddRange(r.FetchTags(fq == null ? null : fq.CommandId) ?? new RfidTag[0]);
                    }
                    else
                    {
                        foreach (RfidTag tag in r.FetchTags(fq.CommandId))
                            if (tag.TagId.Equals(fq.TagId))
                                resultList.Add(tag);
                    }
                }
            }
            return resultList.ToArray();
        }

        /// <summary>
        /// Создание UII объекта по SGTIN идентификатору (электронная версия EAN/UPC)
        /// </summary>
        /// <param name="company">Код компании в стандарте GS1 (до 12 цифр)</param>
        /// <param name="item">Код товара (5 цифр)</param>
        /// <param name="serial">Серийный номер (в float представлении 8 цифр, по сути число от 1 до 100000000)</param>
        /// <param name="filterValue">Тип назначения (0-9, 3 для складских паллет, 1 для товаров в ТТ, 2 в автомобилях и тп)</param>
        public GS1.Epc EPCfromSGTIN(string company, int item, string serial, byte filterValue)
        {
            return GS1.Epc.FromSGTIN(filterValue, ulong.Parse(company), (uint)item, serial);
        }
        /// <summary>
        /// Создание UII объекта по SGTIN идентификатору (электронная версия EAN/UPC)
        /// </summary>
        /// <param name="company">Код компании в стандарте GS1 (до 12 цифр)</param>
        /// <param name="item">Код товара (5 цифр)</param>
        /// <param name="serial">Серийный номер (в float представлении 8 цифр, по сути число от 1 до 100000000)</param>
        public GS1.Epc EPCfromSGTIN(ulong company, uint item, string serial)
        {
            return GS1.Epc.FromSGTIN((byte)MelleVia.GS1.EpcFilterValue.SGTIN_PointOfSaleTradeItem, company, item, serial);
        }
        /// <summary>
        /// Создание UII объекта по SGTIN идентификатору (электронная версия EAN/UPC)
        /// </summary>
        /// <param name="company">Код компании в стандарте GS1 (до 12 цифр)</param>
        /// <param name="item">Код товара (5 цифр)</param>
        public GS1.Epc EPCfromSGTIN(ulong company, uint item)
        {
            return GS1.Epc.FromSGTIN((byte)MelleVia.GS1.EpcFilterValue.SGTIN_PointOfSaleTradeItem, company, item, null);
        }
        /// <summary>
        /// Создание UII объекта по SGTIN идентификатору (электронная версия EAN/UPC)
        /// </summary>
        /// <param name="filterValue">Тип назначения (0-9, 3 для складских паллет, 1 для товаров в ТТ, 2 в автомобилях и тп)</param>
        /// <param name="ean13">Код ean13 (штрихкод из 13 цифр)</param>
        /// <param name="serial">Серийный номер (в float представлении 11 цифр, по сути число от 1 до 100000000000)</param>
        [Obsolete]
        public GS1.Epc EPCfromEAN13(byte filterValue, string ean13, string serial)
        {
            return GS1.Epc.FromSGTIN(filterValue, ean13, serial);
        }
        /// <summary>
        /// Создание UII объекта по SGTIN идентификатору (электронная версия EAN/UPC)
        /// </summary>
        /// <param name="barcode">Штрихкод EAN-13, UPC-A/E, DUN-14, 13 и 14 цифр</param>
        /// <param name="serial">Серийный номер (число от 1 до 100000000000)</param>
        /// <param name="filterValue">Тип назначения (0-9, 3 для складских паллет, 1 для товаров в ТТ, 2 в автомобилях и тп)</param>
        public GS1.Epc EPCfromBarcode(string barcode, string serial, byte filterValue)
        {
            return GS1.Epc.FromBarcode(filterValue, barcode, serial);
        }
        /// <summary>
        /// Создание UII объекта по SGTIN идентификатору (электронная версия EAN/UPC)
        /// </summary>
        /// <param name="barcode">Штрихкод EAN-13, UPC-A/E, DUN-14, 13 и 14 цифр</param>
        /// <param name="serial">Серийный номер (число от 1 до 100000000000)</param>
        public GS1.Epc EPCfromBarcode(string barcode, string serial)
        {
            return GS1.Epc.FromBarcode((byte)MelleVia.GS1.EpcFilterValue.SGTIN_PointOfSaleTradeItem, barcode, serial);
        }
        /// <summary>
        /// Создание UII объекта по SGTIN идентификатору (электронная версия EAN/UPC)
        /// </summary>
        /// <param name="barcode">Штрихкод EAN-13, UPC-A/E, DUN-14, 13 и 14 цифр</param>
        public GS1.Epc EPCfromBarcode(string barcode)
        {
            return GS1.Epc.FromBarcode((byte)MelleVia.GS1.EpcFilterValue.SGTIN_PointOfSaleTradeItem, barcode, null);
        }

        /// <summary>
        /// Создание UII объекта по GDTI идентификатору (электронная версия EAN/UPC)
        /// </summary>
        /// <param name="company">Код компании в стандарте GS1 (до 12 цифр)</param>
        /// <param name="documentType">Код документа в стандарте GS1 (5 цифр)</param>
        /// <param name="documentSerial">Серийный номер документа</param>
        /// <param name="filterValue">Тип назначения (0-9, 7 для любых документов)</param>
        public GS1.Epc EPCfromGDTI(string company, int documentType, string documentSerial, byte filterValue)
        {
            return GS1.Epc.FromGDTI(filterValue, ulong.Parse(company), (uint)documentType, documentSerial);
        }
        /// <summary>
        /// Создание UII объекта по GDTI идентификатору (электронная версия EAN/UPC)
        /// </summary>
        /// <param name="company">Код компании в стандарте GS1 (до 12 цифр)</param>
        /// <param name="documentType">Код документа в стандарте GS1 (5 цифр)</param>
        /// <param name="documentSerial">Серийный номер документа</param>
        public GS1.Epc EPCfromGDTI(ulong company, uint documentType, string documentSerial)
        {
            return GS1.Epc.FromGDTI((byte)MelleVia.GS1.EpcFilterValue.GDTI_AllOthers, company, documentType, documentSerial);
        }

        /// <summary>
        /// Создание UII объекта по SSCC идентификатору (ГС-паллеты)
        /// </summary>
        /// <param name="company">Код компании в стандарте GS1 (до 12 цифр)</param>
        /// <param name="extension">Номер паллеты</param>
        /// <param name="filterValue">Тип назначения (0-9, 3 для складских паллет)</param>
        public GS1.Epc EPCfromSSCC(string company, string extension, byte filterValue)
        {
            return GS1.Epc.FromSSCC(filterValue, ulong.Parse(company), ulong.Parse(extension));
        }

        /// <summary>
        /// Создание UII объекта по SSCC идентификатору (ГС-паллеты)
        /// </summary>
        /// <param name="company">Код компании в стандарте GS1 (до 12 цифр)</param>
        /// <param name="extension">Номер паллеты</param>
        public GS1.Epc EPCfromSSCC(ulong company, ulong extension)
        {
            return GS1.Epc.FromSSCC((byte)MelleVia.GS1.EpcFilterValue.SSCC_UnitLoad, company, extension);
        }

        /// <summary>
        /// Создание UII объекта по GRAI идентификатору (соответствует ABC-2.1.B Activity Based Costing - Aggregate of Factory Activities per Product)
        /// </summary>
        /// <param name="company">Код компании в стандарте GS1 (до 12 цифр)</param>
        /// <param name="assetType">Тип объекта (code of a class of object, such as a returnable container)</param>
        /// <param name="serial">Serial of the object, or 0</param>
        public GS1.Epc EPCfromGRAI(string company, int assetType, string serial)
        {
            return GS1.Epc.FromGRAI(0, ulong.Parse(company), (ulong)assetType, serial);
        }

        /// <summary>
        /// Создание UII объекта по GIAI идентификатору
        /// </summary>
        /// <param name="company">Код компании в стандарте GS1 (до 12 цифр)</param>
        /// <param name="assetReference">Код/номер объекта в текстовом виде</param>
        public GS1.Epc EPCfromGIAI(string company, string assetReference)
        {
            return GS1.Epc.FromGIAI(0, ulong.Parse(company), ulong.Parse(assetReference));
        }

        /// <summary>
        /// Кодирует UII стандарта ANSI MH10.8.2 по кодам DI и значениям идентификаторов
        /// </summary>
        /// <param name="di">Строка кода ДИ</param>
        /// <param name="value">Значения для кода</param>
        /// <returns></returns>
        public ISO.Uii UIIfromDI(string di, string value)
        {
            var uii = new MelleVia.ANSI.AnsiUii();
            uii[di] = value;
            return uii;
        }
        /// <summary>
        /// Кодирует UII стандарта EAN-UCC AI по кодам AI и значениям идентификаторов
        /// </summary>
        /// <param name="aiString">AI (2 или более цифр)</param>
        /// <param name="value"></param>
        public ISO.Uii EANUCCFromAI(string aiString, string value)
        {
            var uii = new MelleVia.ISO.EANUCC();
            uii.SetAIValue(aiString, value);
            return uii;
        }

        public RfidTag CreateTag(string tagId)
        {
            return new RfidTag(tagId);
        }

        public RfidTag CreateTag(ObjectIdentity oi)
        {
            return new RfidTag(null, 0, 0, oi.BinaryString, oi);
        }

        public RfidTag CreateTagByObjectIdentity(ObjectIdentity oi)
        {
            return new RfidTag(null, 0, 0, oi.BinaryString, oi);
        }

        public RfidTagCollection CreateTagCollection()
        {
            return new RfidTagCollection();
        }

        public RfidReaderCollection CreateRfidReaderCollection()
        {
            return new RfidReaderCollection();
        }

        public ISO.LibraryItem CreateLibraryItem(RfidTag.USER_BANK bank)
        {
            return ISO.LibraryItem.FromUSER_BANK(bank);
        }

        public ISO.LibraryItem CreateLibraryItemByUserBank(RfidTag.USER_BANK bank)
        {
            return ISO.LibraryItem.FromUSER_BANK(bank);
        }


        public RfidTag.RESERVED_BANK DecodeReserved(string hex)
        {
            return RfidTag.RESERVED_BANK.Decode(hex);
        }

        public RfidTag.TID_BANK DecodeTID(string hex)
        {
            return RfidTag.TID_BANK.Decode(hex);
        }

        public RfidTag.USER_BANK DecodeUSER(string hex)
        {
            return RfidTag.USER_BANK.Decode(hex);
        }


        EpcFilterValues_Accessor epcFilterValues = new EpcFilterValues_Accessor();
        public EpcFilterValues_Accessor EpcFilterValues { get { return epcFilterValues; } }

        AfiValues_Accessor afiValues = new AfiValues_Accessor();
        public AfiValues_Accessor AFI { get { return afiValues; } }

        public string RemoteReaderServerAddress { get { return RfidRemoteReader.ServerAddress; } set { RfidRemoteReader.ServerAddress = value; } }

        public virtual RfidChipModel GetRfidChipModel(string chipModelName)
        {
            return RfidChipModels.Get(chipModelName);
        }

        public void Dispose()
        {
            this.DisconnectAllReaders();
        }

        public string RfidServerAddress
        {
            get
            {
                return RfidRemoteReader.ServerAddress;
            }
            set
            {
                RfidRemoteReader.ServerAddress = value;
            }
        }

        public RfidTag CreateTagFromPCTagId(string pctagid)
        {
            return RfidTag.CreateTagByPcPlusTagIdHex(pctagid);
        }

        public RfidObjectInfoCollection CreateRfidObjectInfoCollection()
        {
            return new RfidObjectInfoCollection();
        }

        public RfidObjectInfo CreateRfidObjectInfo()
        {
            return new RfidObjectInfo();
        }

        /// <summary>
        /// Декодирует строку в ANSI UII, либо выбрасывает Exception
        /// </summary>
        public MelleVia.ANSI.AnsiUii DecodeAnsiUII(string pctagid)
        {
            if (string.IsNullOrEmpty(pctagid))
                return null;
            var tag = new RfidTag(null, 1, 0, pctagid, pctagid.Substring(0, 4));

            var ansiUii = tag.Identity as MelleVia.ANSI.AnsiUii;
            if (ansiUii == null)
            {
                string message = "PC+TagId: '" + pctagid + "'. Object identity is not ANSII UII.";
                if (tag.Identity != null && !string.IsNullOrEmpty(tag.Identity.ErrorString))
                    message += "Error: " + tag.Identity.ErrorString;
                throw new Exception(message);
            }
            
            return ansiUii;
        }

        public string GetId11sFromPCTagId(string pctagid)
        {
            var ansiUii = DecodeAnsiUII(pctagid);
            if (ansiUii == null)
                return null;
            return ansiUii.AssetId;
        }


        public RfidObjectEventCollection RfidServerGetObjectEvents(string rfidReaderId, string eventCodes, DateTime from, DateTime to)
        {
            var remote = RfidServiceApi.CreateRemoteApi();
            remote.Timeout = 60 * 1000;
            return (RfidObjectEventCollection)RfidServerObjectSerializer.DeserializeObject(remote.GetObjectEvents(rfidReaderId, eventCodes, from, to));
        }

        public void RfidServerRegisterObjects(RfidObjectInfoCollection infos, string transactionId)
        {
            var remote = RfidServiceApi.CreateRemoteApi();
            remote.Timeout = 60 * 1000;
            remote.RegisterKnownObjectsWithInfo(RfidServerObjectSerializer.SerializeObject(infos), transactionId);
        }
    }

}
