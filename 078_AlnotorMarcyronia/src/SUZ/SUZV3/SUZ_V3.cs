namespace Alnotor.Marcyronia.SUZ.SUZV3
{
    using System = global::System;

    /// <summary>
    /// Отчёт о подтвердждении агригации кодов маркировки табака
    /// </summary>
    public class AggregationReportDtoTobacco : Alnotor.Marcyronia.SUZ.SUZV3.Model.IAggregationReport
    {
        public AggregationReportDtoTobacco()
        {
            AggregationUnits = new System.Collections.ObjectModel.Collection<AggregationUnit>();
        }

        /// <summary>
        /// Описание иерархии между КИ/индивидуальными транспортными упаковками
        /// </summary>
        [Newtonsoft.Json.JsonProperty("aggregationUnits", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<AggregationUnit> AggregationUnits { get; set; }


        [Newtonsoft.Json.JsonProperty("participantId", Required = Newtonsoft.Json.Required.Always)]
        public string ParticipantId { get; set; }

        /// <summary>
        /// Регистрационный номер линии производства в ГИС МТ (КИЗ-ID)
        /// </summary>
        [Newtonsoft.Json.JsonProperty("productionLineId", Required = Newtonsoft.Json.Required.Always)]
        public string ProductionLineId { get; set; }

        /// <summary>
        /// Регистрационный номер производственного заказа в системе ГИС МТ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("productionOrderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ProductionOrderId { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AggregationUnit 
    {
        public AggregationUnit()
        {
            Sntins = new System.Collections.ObjectModel.Collection<string>();
        }
    
        [Newtonsoft.Json.JsonProperty("aggregatedItemsCount", Required = Newtonsoft.Json.Required.Always)]

        /// <summary>
        /// Фактическое количество включенных СГТИН, которые присоединены к агрегату 
        /// </summary>
        public int AggregatedItemsCount { get; set; }

        [Newtonsoft.Json.JsonProperty("aggregationType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public AggregationUnitAggregationType AggregationType { get; set; }

        [Newtonsoft.Json.JsonProperty("aggregationUnitCapacity", Required = Newtonsoft.Json.Required.Always)]

        /// <summary>
        /// Номинальная емкость агрегата
        /// </summary>
        public int AggregationUnitCapacity { get; set; }

        [Newtonsoft.Json.JsonProperty("sntins", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<string> Sntins { get; set; }

        [Newtonsoft.Json.JsonProperty("unitSerialNumber", Required = Newtonsoft.Json.Required.Always)]

        /// <summary>
        /// Используется для КИ - код ИС, для транспортных упаковок - значение первого КИЗ контейнера с перекрученным кодом маркировки, включённого в описываемый агрегат
        /// </summary>
        public string UnitSerialNumber { get; set; }

    }
    
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class BufferInfo
    {

        [Newtonsoft.Json.JsonProperty("availableCodes", Required = Newtonsoft.Json.Required.Always)]

        /// <summary>
        /// Количество КМ доступных для выпуска
        /// </summary>
        public int AvailableCodes { get; set; }

        [Newtonsoft.Json.JsonProperty("bufferStatus", Required = Newtonsoft.Json.Required.Default)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public BufferInfoBufferStatus BufferStatus { get; set; }

        [Newtonsoft.Json.JsonProperty("expiredDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]

        /// <summary>
        /// Дата окончания печати нового КИЗа по заказу 
        /// </summary>
        public System.Nullable<long> ExpiredDate { get; set; }

        [Newtonsoft.Json.JsonProperty("gtin", Required = Newtonsoft.Json.Required.Always)]

        /// <summary>
        /// Номер товарной позиции GTIN/Товарный код
        /// </summary>
        public string Gtin { get; set; }

        [Newtonsoft.Json.JsonProperty("leftInBuffer", Required = Newtonsoft.Json.Required.Always)]

        /// <summary>
        /// КИЗ остались в буфере 
        /// </summary>
        public int LeftInBuffer { get; set; }

        [Newtonsoft.Json.JsonProperty("omsId", Required = Newtonsoft.Json.Required.Always)]
        public string OmsId { get; set; }

        [Newtonsoft.Json.JsonProperty("orderId", Required = Newtonsoft.Json.Required.Always)]

        /// <summary>
        /// Регистрационный номер заказа на эмиссию
        /// </summary>
        public string OrderId { get; set; }

        [Newtonsoft.Json.JsonProperty("poolInfos", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<PoolInfo> PoolInfos { get; set; }

        [Newtonsoft.Json.JsonProperty("poolsExhausted", Required = Newtonsoft.Json.Required.Always)]

        /// <summary>
        /// Флаг, отражающий иссякание пулов по товарной группе
        /// </summary>
        public bool PoolsExhausted { get; set; }

        [Newtonsoft.Json.JsonProperty("rejectionReason", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]

        /// <summary>
        /// Причина отказа в получении кодов
        /// </summary>
        public string RejectionReason { get; set; }

        [Newtonsoft.Json.JsonProperty("totalCodes", Required = Newtonsoft.Json.Required.Always)]

        /// <summary>
        /// Количество КИЗ предзагруженных в буфер
        /// </summary>
        public int TotalCodes { get; set; }

        [Newtonsoft.Json.JsonProperty("totalPassed", Required = Newtonsoft.Json.Required.Always)]

        /// <summary>
        /// Количество использованных КИЗов на данный момент
        /// </summary>
        public int TotalPassed { get; set; }

        [Newtonsoft.Json.JsonProperty("unavailableCodes", Required = Newtonsoft.Json.Required.Always)]

        /// <summary>
        /// Количество КМ недоступных для выпуска
        /// </summary>
        public int UnavailableCodes { get; set; }

    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CodesDto 
    {
        [Newtonsoft.Json.JsonProperty("blockId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]

        /// <summary>
        /// Номер блока пулов
        /// </summary>
        public string BlockId { get; set; }

        [Newtonsoft.Json.JsonProperty("codes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]

        /// <summary>
        /// Массив кодов,в формате длинных КИЗов
        /// </summary>
        public System.Collections.Generic.ICollection<string> Codes { get; set; }

        [Newtonsoft.Json.JsonProperty("omsId", Required = Newtonsoft.Json.Required.Always)]
        public string OmsId { get; set; }

    }

    /// <summary>
    /// Используется для перевода кодов маркировки (или групп) в статус &quot;Выбыл&quot;
    /// </summary>
    public class DropoutReportDtoMilk : Alnotor.Marcyronia.SUZ.SUZV3.Model.IDropoutReport
    {
        public DropoutReportDtoMilk()
        {
            Sntins = new System.Collections.ObjectModel.Collection<string>();
        }
    
        [Newtonsoft.Json.JsonProperty("dropoutReason", Required = Newtonsoft.Json.Required.Always)]

        /// <summary>
        /// Причина отчёта о выбытии
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public DropoutReportDtoMilkDropoutReason DropoutReason { get; set; }

        [Newtonsoft.Json.JsonProperty("sntins", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<string> Sntins { get; set; }
    
    }

    /// <summary>
    /// Используется для перевода кодов маркировки (или групп) в статус &quot;Выбыл&quot;
    /// </summary>
    public class DropoutReportDtoTobacco : Alnotor.Marcyronia.SUZ.SUZV3.Model.IDropoutReport
    {
        public DropoutReportDtoTobacco()
        {
            Sntins = new System.Collections.ObjectModel.Collection<string>();
        }
    
        [Newtonsoft.Json.JsonProperty("address", Required = Newtonsoft.Json.Required.Always)]
        public string Address { get; set; }
    
        [Newtonsoft.Json.JsonProperty("dropoutReason", Required = Newtonsoft.Json.Required.Always)]

        /// <summary>
        /// Причина отчёта о выбытии
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public DropoutReportDtoTobaccoDropoutReason DropoutReason { get; set; }
    
        [Newtonsoft.Json.JsonProperty("participantId", Required = Newtonsoft.Json.Required.Always)]
        public string ParticipantId { get; set; }

        /// <summary>
        /// Зарегистрированный УИ/КЗ в ИС МП МТ, из которого отрезан блок пулов для выпуска партии кодов
        /// </summary>
        [Newtonsoft.Json.JsonProperty("productionLineId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ProductionLineId { get; set; }

        /// <summary>
        /// Регистрационный номер производственного заказа в системе ГИС МТ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("productionOrderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ProductionOrderId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("sntins", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<string> Sntins { get; set; }

        /// <summary>
        /// Дата документа
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sourceDocDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SourceDocDate { get; set; }

        /// <summary>
        /// Номер документа
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sourceDocNum", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SourceDocNum { get; set; }
    
        [Newtonsoft.Json.JsonProperty("withChild", Required = Newtonsoft.Json.Required.Always)]

        /// <summary>
        /// Признак перевода в состояние &quot;Выведен из оборота&quot; дочерних упаковок, включенных в передаваемую транспортную упаковку
        /// </summary>
        public bool WithChild { get; set; }
    
    }
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.24.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OMSIdentifier 
    {
        [Newtonsoft.Json.JsonProperty("omsId", Required = Newtonsoft.Json.Required.Always)]
        public string OmsId { get; set; }
    
    }

    /// <summary>
    /// Заказ (нанесение этикетки)
    /// </summary>
    public class OrderDtoLight : Alnotor.Marcyronia.SUZ.SUZV3.Model.IOrderRequest
    {
        public OrderDtoLight()
        {
            Products = new System.Collections.ObjectModel.Collection<OrderProductFashion>();
        }
    

        /// <summary>
        /// ФИО контактного лица
        /// </summary>
        [Newtonsoft.Json.JsonProperty("contactPerson", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ContactPerson { get; set; }
    
        [Newtonsoft.Json.JsonProperty("createMethodType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderDtoLightCreateMethodType CreateMethodType { get; set; }

        /// <summary>
        /// Регистрационный номер производственного заказ в системе ГИС МТ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("productionOrderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ProductionOrderId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("products", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<OrderProductFashion> Products { get; set; }
        System.Collections.Generic.ICollection<OrderProductBicycle> Alnotor.Marcyronia.SUZ.SUZV3.Model.IOrderRequest.Products { get; set; } // this group's own lines are in Products
    
        [Newtonsoft.Json.JsonProperty("releaseMethodType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderDtoLightReleaseMethodType ReleaseMethodType { get; set; }

        /// <summary>
        /// Идентификатор сервис-провайдера
        /// </summary>
        [Newtonsoft.Json.JsonProperty("serviceProviderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ServiceProviderId { get; set; }
    
    }
    
    
    /// <summary>
    /// Заказ (нанесение этикетки)
    /// </summary>
    public class OrderDtoMilk : Alnotor.Marcyronia.SUZ.SUZV3.Model.IOrderRequest
    {
        public OrderDtoMilk()
        {
            Products = new System.Collections.ObjectModel.Collection<OrderProductMilk>();
        }

        /// <summary>
        /// ФИО контактного лица
        /// </summary>
        [Newtonsoft.Json.JsonProperty("contactPerson", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ContactPerson { get; set; }
    
        [Newtonsoft.Json.JsonProperty("createMethodType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderDtoMilkCreateMethodType CreateMethodType { get; set; }

        /// <summary>
        /// Регистрационный номер производственного заказ в системе ГИС МТ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("productionOrderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ProductionOrderId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("products", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<OrderProductMilk> Products { get; set; }
        System.Collections.Generic.ICollection<OrderProductBicycle> Alnotor.Marcyronia.SUZ.SUZV3.Model.IOrderRequest.Products { get; set; } // this group's own lines are in Products
    
        [Newtonsoft.Json.JsonProperty("releaseMethodType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderDtoMilkReleaseMethodType ReleaseMethodType { get; set; }

        /// <summary>
        /// Идентификатор сервис-провайдера
        /// </summary>
        [Newtonsoft.Json.JsonProperty("serviceProviderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ServiceProviderId { get; set; }
    
    }
    
    
    /// <summary>
    /// Заказ (нанесение этикетки)
    /// </summary>
    public class OrderDtoPerfum : Alnotor.Marcyronia.SUZ.SUZV3.Model.IOrderRequest
    {
        public OrderDtoPerfum()
        {
            Products = new System.Collections.ObjectModel.Collection<OrderProductPerfum>();
        }

        /// <summary>
        /// ФИО контактного лица
        /// </summary>
        [Newtonsoft.Json.JsonProperty("contactPerson", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ContactPerson { get; set; }
    
        [Newtonsoft.Json.JsonProperty("createMethodType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderDtoPerfumCreateMethodType CreateMethodType { get; set; }

        /// <summary>
        /// Регистрационный номер производственного заказ в системе ГИС МТ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("productionOrderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ProductionOrderId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("products", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<OrderProductPerfum> Products { get; set; }
        System.Collections.Generic.ICollection<OrderProductBicycle> Alnotor.Marcyronia.SUZ.SUZV3.Model.IOrderRequest.Products { get; set; } // this group's own lines are in Products
    
        [Newtonsoft.Json.JsonProperty("releaseMethodType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderDtoPerfumReleaseMethodType ReleaseMethodType { get; set; }

        /// <summary>
        /// Идентификатор сервис-провайдера
        /// </summary>
        [Newtonsoft.Json.JsonProperty("serviceProviderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ServiceProviderId { get; set; }
    
    }
    
    /// <summary>
    /// Заказ (нанесение этикетки)
    /// </summary>
    public class OrderDtoPharma : Alnotor.Marcyronia.SUZ.SUZV3.Model.IOrderRequest
    {
        public OrderDtoPharma()
        {
            Products = new System.Collections.ObjectModel.Collection<OrderProductPharma>();
        }

        /// <summary>
        /// Признак безвозмездности потребительской упаковки. Применим для подгруппы фарма.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("freeCode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<bool> FreeCode { get; set; }
    
        [Newtonsoft.Json.JsonProperty("paymentType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Nullable<OrderDtoPharmaPaymentType> PaymentType { get; set; }
    
        [Newtonsoft.Json.JsonProperty("products", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<OrderProductPharma> Products { get; set; }
        System.Collections.Generic.ICollection<OrderProductBicycle> Alnotor.Marcyronia.SUZ.SUZV3.Model.IOrderRequest.Products { get; set; } // this group's own lines are in Products

        /// <summary>
        /// Идентификатор сервис-провайдера
        /// </summary>
        [Newtonsoft.Json.JsonProperty("serviceProviderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ServiceProviderId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("subjectId", Required = Newtonsoft.Json.Required.Always)]
        public string SubjectId { get; set; }

    
    }
    
    /// <summary>
    /// Заказ (нанесение этикетки)
    /// </summary>
    public class OrderDtoPhoto : Alnotor.Marcyronia.SUZ.SUZV3.Model.IOrderRequest
    {
        public OrderDtoPhoto()
        {
            Products = new System.Collections.ObjectModel.Collection<OrderProductPhoto>();
        }

        /// <summary>
        /// ФИО контактного лица
        /// </summary>
        [Newtonsoft.Json.JsonProperty("contactPerson", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ContactPerson { get; set; }
    
        [Newtonsoft.Json.JsonProperty("createMethodType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderDtoPhotoCreateMethodType CreateMethodType { get; set; }

        /// <summary>
        /// Регистрационный номер производственного заказ в системе ГИС МТ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("productionOrderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ProductionOrderId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("products", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<OrderProductPhoto> Products { get; set; }
        System.Collections.Generic.ICollection<OrderProductBicycle> Alnotor.Marcyronia.SUZ.SUZV3.Model.IOrderRequest.Products { get; set; } // this group's own lines are in Products
    
        [Newtonsoft.Json.JsonProperty("releaseMethodType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderDtoPhotoReleaseMethodType ReleaseMethodType { get; set; }

        /// <summary>
        /// Идентификатор сервис-провайдера
        /// </summary>
        [Newtonsoft.Json.JsonProperty("serviceProviderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ServiceProviderId { get; set; }
    
    }
    
    
    /// <summary>
    /// Заказ (нанесение этикетки)
    /// </summary>
    public class OrderDtoTires : Alnotor.Marcyronia.SUZ.SUZV3.Model.IOrderRequest
    {
        public OrderDtoTires()
        {
            Products = new System.Collections.ObjectModel.Collection<OrderProductTires>();
        }

        /// <summary>
        /// ФИО контактного лица
        /// </summary>
        [Newtonsoft.Json.JsonProperty("contactPerson", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ContactPerson { get; set; }
    
        [Newtonsoft.Json.JsonProperty("createMethodType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderDtoTiresCreateMethodType CreateMethodType { get; set; }

        /// <summary>
        /// Регистрационный номер производственного заказ в системе ГИС МТ
        /// </summary>
        [Newtonsoft.Json.JsonProperty("productionOrderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ProductionOrderId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("products", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<OrderProductTires> Products { get; set; }
        System.Collections.Generic.ICollection<OrderProductBicycle> Alnotor.Marcyronia.SUZ.SUZV3.Model.IOrderRequest.Products { get; set; } // this group's own lines are in Products
    
        [Newtonsoft.Json.JsonProperty("releaseMethodType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderDtoTiresReleaseMethodType ReleaseMethodType { get; set; }

        /// <summary>
        /// Идентификатор сервис-провайдера
        /// </summary>
        [Newtonsoft.Json.JsonProperty("serviceProviderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ServiceProviderId { get; set; }
    
    }
    
    /// <summary>
    /// Заказ (нанесение этикеток)
    /// </summary>
    public class OrderDtoTobacco : Alnotor.Marcyronia.SUZ.SUZV3.Model.IOrderRequest
    {
        public OrderDtoTobacco()
        {
            Products = new System.Collections.ObjectModel.Collection<OrderProductTobacco>();
        }

        /// <summary>
        /// Пожелание к дате старта печати нового КИЗа по заказу
        /// </summary>
        [Newtonsoft.Json.JsonProperty("expectedStartDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ExpectedStartDate { get; set; }
        
        /// <summary>
        /// Адрес места производства
        /// </summary>
        [Newtonsoft.Json.JsonProperty("factoryAddress", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FactoryAddress { get; set; }
    
        [Newtonsoft.Json.JsonProperty("factoryCountry", Required = Newtonsoft.Json.Required.Always)]
        public string FactoryCountry { get; set; }
    
        [Newtonsoft.Json.JsonProperty("factoryId", Required = Newtonsoft.Json.Required.Always)]
        public string FactoryId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("factoryName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FactoryName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("poNumber", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PoNumber { get; set; }

        /// <summary>
        /// Код ТСРПО
        /// </summary>
        [Newtonsoft.Json.JsonProperty("productCode", Required = Newtonsoft.Json.Required.Always)]
        public string ProductCode { get; set; }
    
        [Newtonsoft.Json.JsonProperty("productDescription", Required = Newtonsoft.Json.Required.Always)]
        public string ProductDescription { get; set; }
    
        [Newtonsoft.Json.JsonProperty("productionLineId", Required = Newtonsoft.Json.Required.Always)]
        public string ProductionLineId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("products", Required = Newtonsoft.Json.Required.Always)]
        public System.Collections.Generic.ICollection<OrderProductTobacco> Products { get; set; }
        System.Collections.Generic.ICollection<OrderProductBicycle> Alnotor.Marcyronia.SUZ.SUZV3.Model.IOrderRequest.Products { get; set; } // this group's own lines are in Products

        /// <summary>
        /// Идентификатор сервис-провайдера
        /// </summary>
        [Newtonsoft.Json.JsonProperty("serviceProviderId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ServiceProviderId { get; set; }
    
    }
    
    /// <summary>
    /// Краткая информация о коде маркировки
    /// </summary>
    public class OrderProductMilk 
    {

        /// <summary>
        /// Срок годности до 23:59:59 указанный даты.  Дата, до которой товар действительно будет на момент производства этикетки.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("expDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ExpDate { get; set; }

        /// <summary>
        /// Вычисляется локально по системе clock+72 часа 23.59.59 по Мск
        /// </summary>
        [Newtonsoft.Json.JsonProperty("expDate72", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ExpDate72 { get; set; }
    
        [Newtonsoft.Json.JsonProperty("gtin", Required = Newtonsoft.Json.Required.Always)]

        /// <summary>
        /// Номер товарной позиции GTIN/Товарный код.  Это поле принимает 2 различных формата данных – 14-разрядный GTIN (код товара по стандарту GlobalTradeItemNumber 14 *) либо 8-разрядный товарный код (ТК) (для продукции без GTIN).
        /// </summary>
        public string Gtin { get; set; }

        [Newtonsoft.Json.JsonProperty("quantity", Required = Newtonsoft.Json.Required.Always)]

        /// <summary>
        /// Количество кодов маркировки которые необходимо получить.  Для заказа нанесения этикетки значение не должно превышать 2500.
        /// </summary>
        public int Quantity { get; set; }

        [Newtonsoft.Json.JsonProperty("serialNumberType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderProductMilkSerialNumberType SerialNumberType { get; set; }

        [Newtonsoft.Json.JsonProperty("serialNumbers", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> SerialNumbers { get; set; }

        [Newtonsoft.Json.JsonProperty("stickerId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]

        /// <summary>
        /// Номер этикетки которую необходимо присоединить, только для заказов hand
        /// </summary>
        public string StickerId { get; set; }

        [Newtonsoft.Json.JsonProperty("templateId", Required = Newtonsoft.Json.Required.Always)]
        public int TemplateId { get; set; }
    }
    
    /// <summary>
    /// Краткая информация о коде маркировки
    /// </summary>
    public class OrderProductPerfum 
    {

        [Newtonsoft.Json.JsonProperty("cisType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public System.Nullable<OrderProductPerfumCisType> CisType { get; set; }

        [Newtonsoft.Json.JsonProperty("exporterTaxpayerId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ExporterTaxpayerId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("gtin", Required = Newtonsoft.Json.Required.Always)]
        public string Gtin { get; set; }
    
        [Newtonsoft.Json.JsonProperty("quantity", Required = Newtonsoft.Json.Required.Always)]
        public int Quantity { get; set; }

        [Newtonsoft.Json.JsonProperty("serialNumberType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderProductPerfumSerialNumberType SerialNumberType { get; set; }
    
        [Newtonsoft.Json.JsonProperty("serialNumbers", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> SerialNumbers { get; set; }

        [Newtonsoft.Json.JsonProperty("stickerId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StickerId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("templateId", Required = Newtonsoft.Json.Required.Always)]
        public int TemplateId { get; set; }
    
    }

    /// <summary>
    /// Краткая информация о коде маркировки
    /// </summary>
    public class OrderProductPharma 
    {

        /// <summary>
        /// Номер товарной позиции GTIN/Товарный код.  Это поле принимает 2 различных формата данных – 14-разрядный GTIN (код товара по стандарту GlobalTradeItemNumber 14 *) либо 8-разрядный товарный код (ТК) (для продукции без GTIN).
        /// </summary>
        [Newtonsoft.Json.JsonProperty("gtin", Required = Newtonsoft.Json.Required.Always)]
        public string Gtin { get; set; }

        /// <summary>
        /// Количество кодов маркировки которые необходимо получить.  Для заказа нанесения этикетки значение не должно превышать 2500.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("quantity", Required = Newtonsoft.Json.Required.Always)]
        public int Quantity { get; set; }

        [Newtonsoft.Json.JsonProperty("serialNumberType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderProductPharmaSerialNumberType SerialNumberType { get; set; }

        [Newtonsoft.Json.JsonProperty("serialNumbers", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> SerialNumbers { get; set; }

        [Newtonsoft.Json.JsonProperty("stickerId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]

        /// <summary>
        /// Номер этикетки которую необходимо присоединить, только для заказов hand
        /// </summary>
        public string StickerId { get; set; }

        [Newtonsoft.Json.JsonProperty("templateId", Required = Newtonsoft.Json.Required.Always)]
        public int TemplateId { get; set; }
    }

    /// <summary>
    /// Краткая информация о коде маркировки
    /// </summary>
    public class OrderProductPhoto 
    {

        [Newtonsoft.Json.JsonProperty("cisType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public System.Nullable<OrderProductPhotoCisType> CisType { get; set; }

        [Newtonsoft.Json.JsonProperty("exporterTaxpayerId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ExporterTaxpayerId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("gtin", Required = Newtonsoft.Json.Required.Always)]

        /// <summary>
        /// Номер товарной позиции GTIN/Товарный код.  Это поле принимает 2 различных формата данных – 14-разрядный GTIN (код товара по стандарту GlobalTradeItemNumber 14 *) либо 8-разрядный товарный код (ТК) (для продукции без GTIN).
        /// </summary>
        public string Gtin { get; set; }

        [Newtonsoft.Json.JsonProperty("quantity", Required = Newtonsoft.Json.Required.Always)]

        /// <summary>
        /// Количество кодов маркировки которые необходимо получить.  Для заказа нанесения этикетки значение не должно превышать 2500.
        /// </summary>
        public int Quantity { get; set; }

        [Newtonsoft.Json.JsonProperty("serialNumberType", Required = Newtonsoft.Json.Required.Always)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OrderProductPhotoSerialNumberType SerialNumberType { get; set; }

        [Newtonsoft.Json.JsonProperty("serialNumbers", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> SerialNumbers { get; set; }

        [Newtonsoft.Json.JsonProperty("stickerId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]

        /// <summary>
        /// Номер этикетки которую необходимо присоединить, только для заказов hand
        /// </summary>
        public string StickerId { get; set; }

        [Newtonsoft.Json.JsonProperty("templateId", Required = Newtonsoft.Json.Required.Always)]
        public int TemplateId { get; set; }
    }
}
