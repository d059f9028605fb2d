/*
 * Holds the fixed string keys under which invoke arguments, result fields and connection settings
 * are named, so callers share one spelling instead of repeating literals. Each member is a
 * compile-time const, so its value is copied into the code that uses it. Changing a value renames
 * the key for every use and breaks any caller or stored data that still uses the old spelling.
 * Several constants carry the same string, so either name reaches the same key.
 */
namespace Alnotor.Connectivity.Marcyronia
{
    internal class InvokeArgsNames
    {
        public const string USAGE_TYPE = "UsageType";
        public const string SNTIN = "Sntin";
        public const string USED_MARKS = "UsedMarks";
        /// <summary>
        /// CIS and FIELD_CIS both hold "CIS", so they address one key.
        /// </summary>
        public const string CIS = "CIS";
        public const string CISES = "CISES";
        /// <summary>
        /// GTIN and FIELD_GTIN both hold "GTIN".
        /// </summary>
        public const string GTIN = "GTIN";
        public const string GTINs = "GTINs";
        public const string EXPDATE = "ExpDate";
        public const string EXPDATE72 = "ExpDate72";
        public const string CAPACITY = "Capacity";
        /// <summary>
        /// CIS_TYPE ("CisType") and FIELD_CIS_TYPE ("CISType") differ only in letter case. They are
        /// separate keys wherever names are compared case-sensitively.
        /// </summary>
        public const string CIS_TYPE = "CisType";
        public const string USED_IN_PRODUCTION = "UsedInProduction";
        public const string PackageSize = "PackageSize";
        public const string Data = "Data";
        public const string FIELD_ORDER_DOC_DAY_BEFORE = "OrderDocDayBefore";
        public const string FIELD_ORDER_DOC_COUNT = "OrderDocCount";
        public const string REPORT_ID = "ReportId";
        public const string DOCUMENT_ID = "DocId";
        /// <summary>
        /// CERT_THUMB and FIELD_CERT_THUMB share the value "CertThumb".
        /// </summary>
        public const string CERT_THUMB = "CertThumb";
        /// <summary>
        /// This value and the next are Cyrillic text, so the source file's encoding must keep them
        /// exact or the key will no longer match.
        /// </summary>
        public const string CISMSFULL = "Марка";
        public const string CISMSSHORT = "МаркаИСМП";
        public const string SERVER = "SERVER";
        public const string SGTIN = "SGTIN";
        public const string CurrentStatus = "CurrentStatus";
        public const string NextStatus = "NextStatus";
        public const string Cleared = "Cleared";
        public const string ByCompliance = "ByCompliance";
        public const string Document = "Document";
        public const string IsRederected = "IsRederected";
        public const string ORDER_ITEMS = "OrderItems";
        public const string EmisionType = "EmisionType";
        public const string Orders = "Orders";
        public const string SubAccount = "SubAccount";
        public const string IncludeSetsItems = "IncludeSetsItems";
        public const string SETS = "SETS";
        public const string CurrentStatusSETS = "CurrentStatusSETS";
        public const string NextStatusSETS = "NextStatusSETS";
        public const string ErrorStatusSETS = "ErrorStatusSETS";
        public const string CountToWrite = "CountToWrite";

        /// <summary>
        /// Cyrillic value, so the same encoding care applies as above.
        /// </summary>
        public const string ParentId = "ИдРодителя";
        /// <summary>
        /// ProductGroup and FIELD_PRODUCT_GROUP both hold "ProductGroup"; Products and
        /// FIELD_PRODUCTS both hold "Products".
        /// </summary>
        public const string ProductGroup = "ProductGroup";
        public const string Products = "Products";
        public const string FeedId = "FeedId";
        public const string SupplierKey = "SupplierKey";
        public const string Ids = "Ids";
        public const string Id = "Id";
        public const string Deep = "Deep";
        /// <summary>
        /// LIST_TO_DELETE and DATE_TO_DELETE use the generic keys "List" and "Date", not names
        /// built from their constant names.
        /// </summary>
        public const string LIST_TO_DELETE = "List";
        public const string DATE_TO_DELETE = "Date";
        public const string FIELD_CIS_EMITTED = "Emitted";
        public const string FIELD_CIS_INTRODUCED = "Introduced";
        public const string FIELD_CIS_RETIRED = "Retired";
        public const string FIELD_DATE_FROM = "DateFrom";
        public const string FIELD_LABEL_TEMPLATE = "LabelTemplate";
        public const string FIELD_CONTACT_PERSON = "ContactPerson";
        public const string FIELD_CONTRACT_DATE = "ContractDate";
        public const string FIELD_CONTRACT_NUMBER = "ContractNumber";
        public const string FIELD_DELIVERY_ADDRESS = "DeliveryAddress";

        public const string FIELD_REGISTRAR_ID = "RegistrarId";
        public const string FIELD_PRODUCTS = "Products";
        public const string FIELD_SERIAL_NUMBERS = "SerialNumbers";
        public const string FIELD_AGGREGATION_UNITS = "AggregationUnits";
        public const string FIELD_GTIN = "GTIN";
        public const string FIELD_TNVED = "TNVED";
        public const string FIELD_EMISSION_TYPE = "EmissionType";
        public const string FIELD_COUNT = "Count";
        public const string FIELD_CIS_TYPE = "CISType";
        public const string FIELD_MARKING_TYPE = "MarkingType";
        public const string FIELD_REAGGREGATION_TYPE = "ReaggregationType";
        public const string FIELD_UITU = "Uitu";
        public const string FIELD_OWNER_INN = "OwnerInn";
        public const string FIELD_PRODUCER_INN = "ProducerInn";
        public const string FIELD_PARTICIPANT_INN = "ParticipantInn";
        public const string FIELD_PRODUCTION_TYPE = "ProductionType";
        public const string FIELD_PRODUCTION_DATE = "ProductionDate";

        public const string FIELD_DECLARATION_DATE = "DeclarationDate";
        public const string FIELD_DECLARATION_NUMBER = "DeclarationNumber";
        public const string FIELD_CUSTOMS_CODE = "CustomsCode";
        public const string FIELD_DECISION_CODE = "DecisionCode";
        public const string FIELD_CURRENCY = "Currency";
        public const string FIELD_VSD_NUMBER = "VsdNumber";
        public const string FIELD_CIS = "CIS";
        public const string FIELD_CERTIFICATE_DOCUMENT = "CertificateDocument";
        public const string FIELD_CERTIFICATE_DOCUMENT_NUMBER = "CertificateDocumentNumber";
        public const string FIELD_CERTIFICATE_DOCUMENT_DATE = "CertificateDocumentDate";
        public const string FIELD_TAXVAT = "TaxVat";
        public const string FIELD_GOODS_PRICE = "GoodsPrice";
        public const string FIELD_CUSTOM_VALUE_GOODS = "CustomValueGoods";
        public const string FIELD_CERT_THUMB = "CertThumb";
        /// <summary>
        /// The constant name is spelled AVAILIBLE, but the key it holds is "RemainsAvailable";
        /// callers must use that value.
        /// </summary>
        public const string FIELD_REMAINS_AVAILIBLE = "RemainsAvailable";
        public const string FIELD_REMAINS_IMPORT = "RemainsImport";
        public const string FIELD_PRODUCT_GROUP = "ProductGroup";

        public const string DOCUMENT_NUMBER = "DocumentNumber";
        public const string DOCUMENT_DATE = "DocumentDate";
        public const string DOCUMENT_SOURCE = "DocumentSource";
        /// <summary>
        /// PRODACTION_DATE and FIELD_PRODUCTION_DATE share the value "ProductionDate".
        /// </summary>
        public const string PRODACTION_DATE = "ProductionDate";
        public const string ProductionLineId = "ProductionLineId";

        /// <summary>
        /// The CONNECT_ group names connection settings and is kept apart from the per-call
        /// argument keys above.
        /// </summary>
        public const string CONNECT_INN = "INN";
        public const string CONNECT_ISMP_CERT_THUMB = "ISMPCertificateThumb";
        public const string CONNECT_URI_SIGN_SERVICE = "UriSignService";
        public const string CONNECT_ISMP_CONNECTION_URL = "ISMPConnectionUrl";

        public const string CONNECT_SUZ_CONNECTION_URL = "SUZConnectionUrl";
        public const string CONNECT_SUZ_AUTH_CONNECTION_URL = "SUZAuthConnectionUrl";
        public const string CONNECT_SUZ_OMS_ID = "SUZOmsId";
        public const string CONNECT_SUZ_CONNECTION_ID = "SUZConnectionId";
        public const string CONNECT_SUZ_CLIENT_TOKEN = "SUZClientToken";
        public const string CONNECT_TOKEN_TYPE = "TokenType";

        public const string CONNECT_CDN_SERVICE_URL = "CdnServiceUrl";
        public const string CONNECT_CDN_KEY_API = "CdnKeyAPI";
        public const string CONNECT_CDN_PROXY = "CdnProxy";
    }
}
