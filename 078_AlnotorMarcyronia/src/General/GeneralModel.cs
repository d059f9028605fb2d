using System;
using System.Collections.Generic;
using Alnotor.Marcyronia.Json;
using Newtonsoft.Json;
using Alnotor.Marcyronia.ISMP.ISMPModel;
using Alnotor.Marcyronia.General.GeneralModel.GS1Product;
using Alnotor.Marcyronia.General.GeneralModel.Documents;
using Alnotor.Marcyronia.General.GeneralModel.CISProduct;
using Alnotor.Marcyronia.General.GeneralModel.TNVED;
using Alnotor.Marcyronia.General.GeneralModel.EmissionRegistrar;
using Alnotor.Marcyronia.General.GeneralModel.CISRequest;

namespace Alnotor.Marcyronia.General
{
    /// <summary>
    /// Main service contract. Every SendDocument overload returns a string and is chosen by the
    /// static type of its argument.
    /// </summary>
    public interface IGeneralService
    {
        /// <summary>
        /// Connection settings are plain read/write properties; calls use whatever values are set
        /// at the moment of the call.
        /// </summary>
        string ISMPCertificateThumb { get; set; }
        string ISMPConnectionUrl { get; set; }

        string SUZClientToken { get; set; }
        string SUZOmsId { get; set; }
        string SUZConnectionURL { get; set; }

        ProductGroup ProductGroup { get; set; }

        #region -------------------- 1.9.1.Управление заказами на коды маркировки ---------------------------------
        void RequestCIS(CISOrderDocument document);
        /// <summary>
        /// Returns pool statuses for the given orders; the input list is not stated to be changed.
        /// </summary>
        IList<SUZPoolStatus> UpdateCISOrderStatus(IList<CISOrderDocument> docs);
        IList<CISOrderDocument> DownloadCISOrdersInfo();
        #endregion -------------------- 1.9.1.Управление заказами на коды маркировки

        #region -------------------- 1.5.3 Получение информации о продукции ленивая загрузка-----------------------

        /// <summary>
        /// Lazy loading: fetch pages with offset and limit, and use the matching Count method to
        /// learn the total.
        /// </summary>
        IList<GS1Product> GetGS1ProductList(long offset, long limit);
        long GetGS1ProductListCount();
        #endregion -------------------- 1.5.3 Получение информации о продукции ленивая загрузка

        #region -------------------- 1.11.1 Получение информации о эмисьонных регистраторах--------
        IList<EmissionRegistrar> GetRegistrarList();
        #endregion ------------------ 1.11.1 Получение информации о эмисьонных регистраторах--------

        #region -------------------- 1.6.3 Получение данных о товарной группе по префиксу ленивая загрузка----------
        /// <summary>
        /// prefixArray is one string, and the same value must be given to GetTNVedListCount so the
        /// page and the total match.
        /// </summary>
        IList<TNVEDInfo> GetTNVedList(string prefixArray, long offset, long limit);
        long GetTNVedListCount(string prefixArray);
        #endregion ------------------ 1.6.3 Получение данных о товарной группе по префиксу ленивая загрузка

        #region -------------------- 1.3.1 Получение информации о кодах эмиссии после выполнения заказа--------------
        /// <summary>
        /// Two overloads: one chooses orders by age in days with a maximum document count; the
        /// other takes an explicit order list.
        /// </summary>
        IList<SUZPoolStatus> GetCISEmissionInfoList(int days, int maxDocCount);
        IList<SUZPoolStatus> GetCISEmissionInfoList(IList<CISOrderDocument> documents);
        #endregion -------------------- 1.3.1 Получение информации о кодах эмиссии после выполнения заказа

        #region 1.5 Получение информации о документах
        IList<DocumentBase> GetDocumentList(DocumentListRequest docListRequest);
        DocumentBase GetDocument(string documentId);
        #endregion 1.5 Получение информации о документах

        #region 1.4.1 Ввод в оборот продукции РФ
        string SendDocument(DocumentCirculationIn doc);
        string SendDocument(DocumentFTSCirculationIn doc);
        string SendDocument(DocumentCirculationInImport doc);
        #endregion 1.4.1 Ввод в оборот продукции РФ

        #region 1.4.2. Отгрузка товаров
        string SendDocument(DocumentShipment doc);
        #endregion // 1.4.2. Отгрузка товаров

        #region 1.4.3. Оприходование товаров
        string SendDocument(DocumentAccept doc);
        #endregion // 1.4.3. Оприходование товаров

        #region 1.4.4. Документ агрегации

        string SendDocument(DocumentAggregation doc);
        #endregion // 1.4.4. Документ агрегации

        #region 1.4.5. Документ расформирования

        string SendDocument(DocumentDisaggregation doc);
        #endregion // 1.4.5. Документ расформирования

        #region 1.4.6. Документ переагрегации

        string SendDocument(DocumentReaggregation doc);
        #endregion

        #region 1.4.7 Отзыв черновика документа агрегации
        /// <summary>
        /// Returns the request object for the draft instead of a document id.
        /// </summary>
        DocumentDraftRequest SendDocumentDraft(DocumentBase document);
        #endregion // 1.4.7 Отзыв черновика документа агрегации

        #region 1.8.1 Информация о кодах маркировки

        IList<CISInfo> GetCISList(CISListRequest req);
        #endregion 1.8.1 Информация о кодах маркировки

        #region -------------------- 1.3.2 Запрос CIS пула эмиссии ------------------
        void CheckSUZConnection(int timeout);
        /// <summary>
        /// Turns pool statuses into code strings; emergencyStateId is passed through with the
        /// request.
        /// </summary>
        IList<string> EmitCIS(IList<SUZPoolStatus> pool, string emergencyStateId);
        #endregion // 1.3.2 Запрос CIS пула эмиссии

        void CheckSign(string certificateThumb);
    }
}

namespace Alnotor.Marcyronia.General.GeneralModel
{
    #region 1.5 Получение информации о документах
    /// <summary>
    /// These enums in General.GeneralModel share names with ones in ISMP.ISMPModel. Which one is
    /// meant depends on the using directives of the file that refers to it.
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<AggregationType>))]
    public enum AggregationType
    {
        UNKNOWN,
        AGGREGATION
    };

    /// <summary>
    /// No converter attribute, so with default settings it is written as its number; keep the
    /// member order.
    /// </summary>
    public enum BufferStatus
    {
        /// <summary>
        /// Ожидает открытия
        /// </summary>
        PENDING,
        /// <summary>
        /// В работе
        /// </summary>
        ACTIVE,
        /// <summary>
        /// Исчерпан
        /// </summary>
        EXHAUSTED,
        /// <summary>
        /// Отказано
        /// </summary>
        REJECTED,
        /// <summary>
        /// Закрыт
        /// </summary>
        CLOSED
    }

    /// <summary>
    /// UNKNOWN is first, so it is 0 and is what an unset field holds. This list has no WRITTEN_OFF,
    /// so from RETIRED on its numbers differ from ISMPModel.CISStatus (RETIRED is 4 here and 5
    /// there). Casting between the two by number gives the wrong status.
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<CISStatus>))]
    public enum CISStatus
    {
        UNKNOWN,
        /// <summary>
        /// Эмитирован
        /// </summary>
        EMITTED,
        /// <summary>
        /// Нанесен
        /// </summary>
        APPLIED,
        /// <summary>
        /// Введен в оборот
        /// </summary>
        INTRODUCED,
        /// <summary>
        /// Выведен из оборота
        /// </summary>
        RETIRED,
        /// <summary>
        /// Расформирование
        /// </summary>
        DISAGGREGATION
    };

    /// <summary>
    /// The *ABLE and *ED pairs are separate values with the same meaning; keep both so that either
    /// text can be read.
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<CISType>))]
    public enum CISType
    {
        UNKNOWN,
        /// <summary>
        /// КИЗ нанесен кодер
        /// </summary>
        PRINTABLE,
        /// <summary>
        /// КИЗ нанесен этикеткой
        /// </summary>
        GLUEABLE,
        /// <summary>
        /// КИЗ нанесен на голограмму клеймо
        /// </summary>
        MOUNTABLE,
        /// <summary>
        /// КИЗ Нанесен кодер
        /// </summary>
        PRINTED,
        /// <summary>
        /// КИЗ Нанесен этикеткой
        /// </summary>
        GLUED,
        /// <summary>
        /// КИЗ нанесен на голограмму клеймо
        /// </summary>
        MOUNTED
    };

    [JsonConverter(typeof(StringEnumSafeConvertor<CisAggregationStateType>))]
    public enum CisAggregationStateType
    {
        UNKNOWN,
        PACKED,
        NOT_PACKED,
        ANY
    };

    /// <summary>
    /// The last member's name stands as written; a lookup by name must use exactly these
    /// characters.
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<CisPackageType>))]
    public enum CisPackageType
    {
        UNKNOWN,
        /// <summary>
        /// Единица
        /// </summary>
        UNIT,
        /// <summary>
        /// Упаковка первого уровня
        /// </summary>
        LEVEL1,
        /// <summary>
        /// Упаковка второго уровня (транспортная паллета)
        /// </summary>
        LEVEL2,
        /// <summary>
        /// Упаковка третьего уровня (транспортный контейнер)
        /// </summary>
        LEVEL3,
        /// <summary>
        /// Упаковка четвёртого уровня (например, автомобильная грузовая платформа)
        /// </summary>
        LEVEL4,
        /// <summary>
        /// Упаковка пятого уровня
        /// </summary>
        LEVEL5,
        /// <summary>
        /// Набор
        /// </summary>
        BUNDLE,
        /// <summary>
        /// Агрегат
        /// </summary>
        АТК
    }

    [JsonConverter(typeof(StringEnumSafeConvertor<ConsumerAge>))]
    public enum ConsumerAge
    {
        /// <summary>
        /// неизвестен
        /// </summary>
        UNKNOWN,
        /// <summary>
        /// детские
        /// </summary>
        BABY,
        /// <summary>
        /// взрослые
        /// </summary>
        ADULT,
        /// <summary>
        /// возраст не определен
        /// </summary>
        NO_AGE
    };
    #endregion // 1.5 Получение информации о документах

    #region 1.4.1 Ввод в оборот продукции РФ
    /// <summary>
    /// The values are the customs decision codes themselves (10 to 14, 20), not positions; never
    /// renumber them. There is no member for 0, so an unset field holds an undefined code.
    /// </summary>
    public enum CustomsDecisionCode
    {
        /// <summary>
        /// Разрешить выпуск товаров в соответствии с пунктом 5 статьи 190 ТК (ФТС 10)
        /// </summary>
        Allow10 = 10,
        /// <summary>
        /// Разрешить выпуск товаров в соответствии с подпунктом 2 пункта 2 статьи 192
        /// с уплатой таможенных платежей в течение 15 календарных дней (ФТС 11)
        /// </summary>
        AllowButPay11 = 11,
        /// <summary>
        /// Разрешить выпуск товаров в соответствии с подпунктом 1 пункта 2 статьи 192
        /// при обеспечении исполнения обязанности по уплате таможенных платежей и уплатой таможенных платежей
        /// в течение 15 календарных дней или в срок, не превышающий срока выпуска товаров,
        /// предоставленного в соответствии с корректировкой таможенной декларации, но не позднее 90 календарных дней, следующих за днем принятия таможенной декларации - добавляется 12
        /// </summary>
        AllowTK121ES12 = 12,
        /// <summary>
        /// Разрешить выпуск товаров в соответствии с подпунктом 1 пункта 2 статьи 192
        /// при обеспечении исполнения обязанности по уплате таможенных платежей и уплатой таможенных платежей
        /// в течение 90 календарных дней, следующих за днем принятия таможенной декларации  - добавляется 13
        /// </summary>
        AllowTK122ES13 = 13,
        /// <summary>
        /// Разрешить выпуск товаров в соответствии с подпунктом 2 пункта 3 статьи 192 (срок уплаты платежей - 30 дней) - добавляется 14
        /// </summary>
        AllowTK123ES14 = 14,
        /// <summary>
        /// Выпуск товаров с условием в соответствии с пунктом 5 статьи 190 настоящего Кодекса
        /// и с перечнем товаров, подлежащих ввозу на таможенную территорию согласно корректировке сведений
        /// о товарах, подлежащих ввозу на таможенную территорию Евразийского экономического союза,
        /// в таможенную декларацию, на которую распространяется действие пункта 3 статьи 194 ТК; (ФТС 20)
        /// (существует только для ТД на территорию ЕАЭС)
        /// </summary>
        AllowCondition20 = 20
    }
    #endregion // 1.4.1 Ввод в оборот продукции РФ

    #region 1.4.2. Отгрузка товаров
    [JsonConverter(typeof(StringEnumSafeConvertor<DeliveryType>))]
    public enum DeliveryType
    {
        UNKNOWN,
        /// <summary>
        /// на физическом носителе
        /// </summary>
        PHYSICAL_DEVICE,
        /// <summary>
        /// в электронном виде
        /// </summary>
        ELECTRONIC_DEVICE
    };
    #endregion // 1.4.2. Отгрузка товаров

    #region 1.4.5. Документ расформирования
    /// <summary>
    /// Kept in line with the _CSV and _XML suffixes of DocumentType.
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<DocumentFormat>))]
    public enum DocumentFormat
    {
        UNKNOWN,
        MANUAL,
        CSV,
        XML
    }
    #endregion

    [JsonConverter(typeof(StringEnumSafeConvertor<DocumentRequestType>))]
    public enum DocumentRequestType
    {
        UNKNOWN,
        SHIPMENT,
        ACCEPTANCE
    }

    /// <summary>
    /// UNKNOWN sits apart from UNDEFINED: UNKNOWN is the zero default, UNDEFINED is a named status.
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<DocumentStatus>))]
    public enum DocumentStatus
    {
        UNKNOWN,
        /// <summary>
        /// В обработке
        /// </summary>
        IN_PROGRESS,
        /// <summary>
        /// обработан без ошибок
        /// </summary>
        CHECKED_OK,
        /// <summary>
        /// обработан с ошибками
        /// </summary>
        CHECKED_NOT_OK,
        /// <summary>
        /// внутренняя ошибка ИСМП
        /// </summary>
        PROCESSING_ERROR,
        /// <summary>
        /// статус выполнения действия не определен
        /// </summary>
        UNDEFINED,
        /// <summary>
        /// Ожидает подтверждение приемкой получателя
        /// </summary>
        WAIT_ACCEPTANCE,
        /// <summary>
        /// Ожидает регистрации участника
        /// </summary>
        WAIT_PARTICIPANT_REGISTRATION,
        /// <summary>
        /// Отменен
        /// </summary>
        CANCELLED,
        /// <summary>
        /// Принят
        /// </summary>
        ACCEPTED
    }

    /// <summary>
    /// A long positional list. Members marked obsolete sit in the middle and still take numbers, so
    /// removing them would shift every later value. Add new members only at the end.
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<DocumentType>))]
    public enum DocumentType
    {
        UNKNOWN,
        /// <summary>
        /// Документ агрегации (JSON)
        /// </summary>
        AGGREGATION_DOCUMENT,
        /// <summary>
        /// Документ агрегации (CSV)
        /// </summary>
        AGGREGATION_DOCUMENT_CSV,
        /// <summary>
        /// Документ агрегации (XML)
        /// </summary>
        AGGREGATION_DOCUMENT_XML,
        /// <summary>
        /// Документ расформирования (JSON)
        /// </summary>
        DISAGGREGATION_DOCUMENT,
        /// <summary>
        /// Документ расформирования (CSV)
        /// </summary>
        DISAGGREGATION_DOCUMENT_CSV,
        /// <summary>
        /// Документ расформирования (XML)
        /// </summary>
        DISAGGREGATION_DOCUMENT_XML,
        /// <summary>
        /// Документ переагрегации (JSON)
        /// </summary>
        REAGGREGATION_DOCUMENT,
        /// <summary>
        /// Документ переагрегации (CSV)
        /// </summary>
        REAGGREGATION_DOCUMENT_CSV,
        /// <summary>
        /// Документ переагрегации (XML)
        /// </summary>
        REAGGREGATION_DOCUMENT_XML,
        /// <summary>
        /// Ввод товаров в оборот (JSON)
        /// </summary>
        LP_INTRODUCE_GOODS,
        /// <summary>
        /// Отгрузка товаров (JSON)
        /// </summary>
        LP_SHIP_GOODS,
        /// <summary>
        /// Отгрузка товаров (CSV)
        /// </summary>
        LP_SHIP_GOODS_CSV,
        /// <summary>
        /// Отгрузка товаров (XML)
        /// </summary>
        LP_SHIP_GOODS_XML,
        /// <summary>
        /// Ввод товаров в оборот (CSV)
        /// </summary>
        LP_INTRODUCE_GOODS_CSV,
        /// <summary>
        /// Ввод товаров в оборот (XML)
        /// </summary>
        LP_INTRODUCE_GOODS_XML,
        /// <summary>
        /// Оприходование товаров (JSON)
        /// </summary>
        LP_ACCEPT_GOODS,
        /// <summary>
        /// Оприходование товаров (XML)
        /// </summary>
        LP_ACCEPT_GOODS_XML,
        /// <summary>
        /// Производственная заявка (JSON)
        /// </summary>
        LK_REMARK,
        /// <summary>
        /// Производственная заявка (CSV)
        /// </summary>
        LK_REMARK_CSV,
        /// <summary>
        /// Производственная заявка (XML)
        /// </summary>
        LK_REMARK_XML,
        /// <summary>
        /// Отчет о нанесении (JSON)
        /// </summary>
        LK_RECEIPT,
        /// <summary>
        /// Отчет о нанесении (XML)
        /// </summary>
        LK_RECEIPT_XML,
        /// <summary>
        /// Отчет о нанесении (CSV)
        /// </summary>
        LK_RECEIPT_CSV,
        /// <summary>
        /// Ввод в оборот товаров, импортированных из ЕАЭС (JSON)
        /// </summary>
        LP_GOODS_IMPORT,
        /// <summary>
        /// Ввод в оборот товаров, импортированных из ЕАЭС (CSV)
        /// </summary>
        LP_GOODS_IMPORT_CSV,
        /// <summary>
        /// Ввод в оборот товаров, импортированных из ЕАЭС (XML)
        /// </summary>
        LP_GOODS_IMPORT_XML,
        /// <summary>
        /// Отмена статуса Отгружен (JSON)
        /// </summary>
        LP_CANCEL_SHIPMENT,
        /// <summary>
        /// Отмена статуса Отгружен (CSV)
        /// </summary>
        LP_CANCEL_SHIPMENT_CSV,
        /// <summary>
        /// Отмена статуса Отгружен (XML)
        /// </summary>
        LP_CANCEL_SHIPMENT_XML,
        /// <summary>
        /// Запрос на отмену КМ(JSON)
        /// </summary>
        LK_KM_CANCELLATION,
        /// <summary>
        /// Запрос на отмену КМ (CSV)
        /// </summary>
        LK_KM_CANCELLATION_CSV,
        /// <summary>
        /// Запрос на отмену КМ (XML)
        /// </summary>
        LK_KM_CANCELLATION_XML,
        /// <summary>
        /// Запрос на подтверждение выглазения КМ(JSON)
        /// </summary>
        LK_APPLIED_KM_CANCELLATION,
        /// <summary>
        /// Запрос на подтверждение выглазения КМ (CSV)
        /// </summary>
        LK_APPLIED_KM_CANCELLATION_CSV,
        /// <summary>
        /// Запрос на подтверждение выглазения КМ (XML)
        /// </summary>
        LK_APPLIED_KM_CANCELLATION_XML,
        /// <summary>
        /// Ввод в эксплуатацию КМ Контрактное производство (JSON)
        /// </summary>
        LK_CONTRACT_COMMISSIONING,
        /// <summary>
        /// Ввод в эксплуатацию КМ Контрактное производство (CSV)
        /// </summary>
        LK_CONTRACT_COMMISSIONING_CSV,
        /// <summary>
        /// Ввод в эксплуатацию КМ Контрактное производство (XML)
        /// </summary>
        LK_CONTRACT_COMMISSIONING_XML,
        /// <summary>
        /// Ввод в эксплуатацию КМ Собственное производство (JSON)
        /// </summary>
        LK_INDI_COMMISSIONING,
        /// <summary>
        /// Ввод в эксплуатацию КМ Собственное производство (CSV)
        /// </summary>
        LK_INDI_COMMISSIONING_CSV,
        /// <summary>
        /// Ввод в эксплуатацию КМ Собственное производство (XML)
        /// </summary>
        LK_INDI_COMMISSIONING_XML,
        /// <summary>
        /// Ответ, подтверждающий прием товаров (поступление)(JSON)
        /// </summary>
        LP_SHIP_RECEIPT,
        /// <summary>
        /// Ответ, подтверждающий прием товаров (поступление) (CSV)
        /// </summary>
        LP_SHIP_RECEIPT_CSV,
        /// <summary>
        /// Ответ, подтверждающий прием товаров (поступление) (XML)
        /// </summary>
        LP_SHIP_RECEIPT_XML,
        /// <summary>
        /// Документ вывода из оборота (ОСТ) (JSON)
        /// </summary>
        OST_DESCRIPTION,
        /// <summary>
        /// Документ вывода из оборота (ОСТ) (CSV)
        /// </summary>
        OST_DESCRIPTION_CSV,
        /// <summary>
        /// Документ вывода из оборота (ОСТ) (XML)
        /// </summary>
        OST_DESCRIPTION_XML,
        /// <summary>
        /// Документ по предварительной декларации (JSON)
        /// </summary>
        CROSSBORDER,
        /// <summary>
        /// Документ по предварительной декларации (CSV)
        /// </summary>
        CROSSBORDER_CSV,
        /// <summary>
        /// Документ по предварительной декларации (XML)
        /// </summary>
        CROSSBORDER_XML,
        /// <summary>
        /// Ввод РФ товаров, которым присвоены коды маркировки, в оборот посредством перемещения через границу
        /// из стран ЕАЭС сразу после выпуска ДТ (JSON)
        /// </summary>
        LP_INTRODUCE_OST,
        /// <summary>
        /// Ввод РФ товаров, которым присвоены коды маркировки, в оборот посредством перемещения через границу
        /// из стран ЕАЭС сразу после выпуска ДТ (CSV)
        /// </summary>
        LP_INTRODUCE_OST_CSV,
        /// <summary>
        /// Ввод РФ товаров, которым присвоены коды маркировки, в оборот посредством перемещения через границу
        /// из стран ЕАЭС сразу после выпуска ДТ (XML)
        /// </summary>
        LP_INTRODUCE_OST_XML,
        /// <summary>
        /// Возврат товаров (JSON)
        /// </summary>
        LP_RETURN,
        /// <summary>
        /// Возврат товаров (CSV)
        /// </summary>
        LP_RETURN_CSV,
        /// <summary>
        /// Возврат товаров (XML)
        /// </summary>
        LP_RETURN_XML,
        /// <summary>
        /// Отгрузка товаров по предварительной декларации (JSON)
        /// </summary>
        LP_SHIP_GOODS_CROSSBORDER,
        /// <summary>
        /// Отгрузка товаров по предварительной декларации (CSV)
        /// </summary>
        LP_SHIP_GOODS_CROSSBORDER_CSV,
        /// <summary>
        /// Отгрузка товаров по предварительной декларации (XML)
        /// </summary>
        LP_SHIP_GOODS_CROSSBORDER_XML,
        /// <summary>
        /// Отмена статуса Отгружен(Предварительной декларации) (JSON)
        /// </summary>
        LP_CANCEL_SHIPMENT_CROSSBORDER,
        /// <summary>
        /// Оприходование товаров (CSV)
        /// </summary>
        [Obsolete]
        LP_ACCEPT_GOODS_CSV,
        /// <summary>
        /// Документ для сопровождения закрытия задолженности по предварительной декларации (JSON)
        /// </summary>
        [Obsolete]
        SUBORDER,
        /// <summary>
        /// Ввод РФ товаров, которым присвоены коды маркировки, в оборот посредством перемещения через границу ЕАЭС (JSON)
        /// </summary>
        LP_INTRODUCE_GOODS_CROSSBORDER_CSD_JSON,
        /// <summary>
        /// Ввод РФ товаров, которым присвоены коды маркировки, в оборот посредством перемещения через границу ЕАЭС (XML)
        /// </summary>
        LP_INTRODUCE_GOODS_CROSSBORDER_CSD_XML,
        /// <summary>
        /// Ввод РФ товаров, которым присвоены коды маркировки, в оборот посредством перемещения через границу ЕАЭС (CSV)
        /// </summary>
        LP_INTRODUCE_GOODS_CROSSBORDER_CSD_CSV,
        /// <summary>
        /// Документ ввода скоропортящейся продукции в оборот (JSON)
        /// </summary>
        LP_FTS_INTRODUCE_JSON,
        /// <summary>
        /// Документ ввода скоропортящейся продукции в оборот (документ содержит base64 файла в виде строки)
        /// </summary>
        LP_FTS_INTRODUCE,
        /// <summary>
        /// Документ ввода скоропортящейся продукции в оборот (XML)
        /// </summary>
        LP_FTS_INTRODUCE_XML,
        /// <summary>
        /// Документ ввода скоропортящейся продукции в оборот (CSV)
        /// </summary>
        LP_FTS_INTRODUCE_CSV,
        /// <summary>
        /// Документ о внесении/удалении/замене единиц в/из/на АТК (JSON)
        /// </summary>
        ATK_AGGREGATION,
        /// <summary>
        /// Документ о внесении/удалении/замене единиц в/из/на АТК (CSV)
        /// </summary>
        ATK_AGGREGATION_CSV,
        /// <summary>
        /// Документ о внесении/удалении/замене единиц в/из/на АТК (XML)
        /// </summary>
        ATK_AGGREGATION_XML,
        /// <summary>
        /// Документ о трансформации вложенности АТК (JSON)
        /// </summary>
        ATK_TRANSFORMATION,
        /// <summary>
        /// Документ о трансформации вложенности АТК (CSV)
        /// </summary>
        ATK_TRANSFORMATION_CSV,
        /// <summary>
        /// Документ о расформировании агрегатов и удалении единиц из них (JSON)
        /// </summary>
        ATK_DISAGGREGATION,
        /// <summary>
        /// Документ о расформировании агрегатов и удалении единиц из них (CSV)
        /// </summary>
        ATK_DISAGGREGATION_CSV,
        /// <summary>
        /// Документ о расформировании агрегатов и удалении единиц из них (XML)
        /// </summary>
        ATK_DISAGGREGATION_XML,
        /// <summary>
        /// Кассовый чек (Приход)
        /// </summary>
        RECEIPT,
        /// <summary>
        /// Кассовый чек (Возврат прихода)
        /// </summary>
        RECEIPT_RETURN,
        /// <summary>
        /// Универсальный документ перемещения товаров в рамках ЕАЭС.
        /// </summary>
        UNIVERSAL_TRANSFER_DOCUMENT,
        /// <summary>
        /// Универсальный документ перемещения товаров в рамках ЕАЭС.(Исправленный)
        /// </summary>
        UNIVERSAL_TRANSFER_DOCUMENT_FIX,
        /// <summary>
        /// Универсальный корректировочный документ.
        /// </summary>
        UNIVERSAL_CORRECTION_DOCUMENT,
        /// <summary>
        /// Универсальный корректировочный документ.(Исправленный)
        /// </summary>
        UNIVERSAL_CORRECTION_DOCUMENT_FIX,
        /// <summary>
        /// Универсальный документ аннулирования товаров в рамках ЕАЭС.
        /// </summary>
        UNIVERSAL_CANCEL_DOCUMEN
    };

    #region 1.1 Коды маркировки, сведения о которых доступны в ИС МП
    /// <summary>
    /// UNKNOWN is 0; the real emission kinds start at 1.
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<EmissionType>))]
    public enum EmissionType
    {
        UNKNOWN,
        /// <summary>
        /// Кодов эмиссии, сгенерированных в ИС.
        /// </summary>
        LOCAL,
        /// <summary>
        /// Кодов эмиссии, сгенерированных на сторонней системе эмиссии.
        /// </summary>
        FOREIGN,
        /// <summary>
        /// КИЗ, созданные таможней
        /// </summary>
        REMAINS,
        /// <summary>
        /// КИЗ, созданные таможней для трансграничного сценария
        /// </summary>
        CROSSBORDER
    };
    #endregion // 1.1 Коды маркировки, сведения о которых доступны в ИС МП

    /// <summary>
    /// Each member stands for two release codes (for example 26 or 27); the enum's own numbers are
    /// positions, not those codes.
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<MarkingType>))]
    public enum MarkingType
    {
        UNKNOWN,
        /// <summary>
        /// Продукция с кодом выпуска – 30(или 31) и идентификацией через код маркировки групповой упаковки,
        /// при этом групповая упаковка не вскрывается
        /// </summary>
        PRODUCT_PACKAGE,
        /// <summary>
        /// Продукция без групповой упаковки с кодом выпуска – 26(или 27)
        /// </summary>
        PRODUCT,
        /// <summary>
        /// Ярлык нанесения маркировки с кодом выпуска – 36(или 37)
        /// </summary>
        PRODUCT_LABEL,
        /// <summary>
        /// КИЗ на групповой упаковке с кодом выпуска – 40(или 41)
        /// </summary>
        ON_PACKAGE,
        /// <summary>
        /// КИЗ на продукции (без групповой упаковки) с кодом выпуска – 42(или 43)
        /// </summary>
        ON_PRODUCT,
        /// <summary>
        /// КИЗ на ярлыке нанесения маркировки с кодом выпуска – 44(или 45)
        /// </summary>
        ON_PRODUCT_LABEL
    }

    /// <summary>
    /// Lower-case member names are kept as written, since they match the column names given in the
    /// comments.
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<OrderColumnName>))]
    public enum OrderColumnName
    {
        UNKNOWN,
        /// <summary>
        /// Порядок создания
        /// </summary>
        emd,
        /// <summary>
        /// Дата создания
        /// </summary>
        docDate,
        /// <summary>
        /// Дата приема
        /// </summary>
        receivedAt,
        /// <summary>
        /// Дата изменения статуса (the marking connector's (017) remains list)
        /// </summary>
        statusChangeDate
    }

    /// <summary>
    /// The converter attribute here names SerialNumberGenType, not this enum.
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<SerialNumberGenType>))]
    public enum OrderProductCisType
    {
        UNIT, BUNDLE, SET, GROUP
    };

    /// <summary>
    /// No converter and no UNKNOWN member, so 0 (PRODUCTION) is both the default and a real value.
    /// </summary>
    public enum OrderReleaseMethodType
    {
        PRODUCTION, IMPORT, REMAINS
    }

    /// <summary>
    /// No UNKNOWN member either; an unset status reads as CREATED.
    /// </summary>
    public enum OrderStatus
    {
        CREATED, PENDING, DECLINED, APPROVED, READY, CLOSED,
        /// <summary>The marking connector's (017) local state of an order whose codes were all taken</summary>
        EXPORTED
    }

    [JsonConverter(typeof(StringEnumSafeConvertor<PacksType>))]
    public enum PacksType
    {
        UNKNOWN,
        ALL,
        UNIT,
        PACK
    };

    /// <summary>
    /// Paging direction; UNKNOWN (0) means no direction was set.
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<PageDirection>))]
    public enum PageDirection
    {
        UNKNOWN,
        NEXT,
        PREV
    }

    [JsonConverter(typeof(StringEnumSafeConvertor<ProductionType>))]
    public enum ProductionType
    {
        UNKNOWN,
        /// <summary>
        /// На одной из производственных площадок, данные о которых занесены
        /// в Федеральную государственную информационную систему учета объема производства и (или) оборота медицинских изделий,
        /// оборот которых подлежит прослеживаемости,  – с указанием производственного кода в поле productionCode;
        /// </summary>
        SELF_MADE,
        /// <summary>
        /// На одной из производственных площадок, данные о которых занесены в Федеральную государственную информационную систему
        /// учета объема производства и (или) оборота медицинских изделий, оборот которых подлежит прослеживаемости,  –
        /// без указания производственного кода в поле productionCode;
        /// </summary>
        CEM,
        /// <summary>
        /// На собственной производственной площадке, которая зарегистрирована посредством функционала вывоза ОБТ
        /// </summary>
        OWN_PRODUCTION,
        /// <summary>
        /// На производственной площадке действующего контрактного производственного соглашения
        /// </summary>
        CONTRACT_PRODUCTION
    }

    /// <summary>
    /// The member name stands as written; the converter is bound to this exact type.
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<RamainGender>))]
    public enum RamainGender
    {
        UNKNOWN,
        /// <summary>
        /// для мужчин
        /// </summary>
        MALE,
        /// <summary>
        /// для женщин
        /// </summary>
        FEMALE,
        /// <summary>
        /// детская
        /// </summary>
        BABY,
        /// <summary>
        /// унисекс
        /// </summary>
        UNISEX
    }

    [JsonConverter(typeof(StringEnumSafeConvertor<ReaggregationType>))]
    public enum ReaggregationType
    {
        UNKNOWN,
        REMOVING,
        ADDING
    };

    /// <summary>
    /// The numbers in the comments are business codes. Here PRODUCED_IN_RF is 1 only because
    /// UNKNOWN takes 0; keep UNKNOWN first.
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<ReleaseMethod>))]
    public enum ReleaseMethod
    {
        UNKNOWN,
        // 1 Произведен на территории РФ
        PRODUCED_IN_RF,
        // 2 Ввезен на территорию РФ из третьих стран
        IMPORTED_INTO_RF,
        // 3 Ввезен на территорию РФ из стран ЕАЭС (обращение при условии присутствия признака трансграничности)
        CROSSBORDER
    }

    /// <summary>
    /// UNKNOWN first, so the default stays apart from both real generation modes.
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<SerialNumberGenType>))]
    public enum SerialNumberGenType
    {
        UNKNOWN,
        OPERATOR,
        SELF_MADE
    }

    #region 1.4.2. Отгрузка товаров
    [JsonConverter(typeof(StringEnumSafeConvertor<ShipmentType>))]
    public enum ShipmentType
    {
        UNKNOWN,
        /// <summary>
        /// товары для передачи по договору купли-продажи без перехода права собственности
        /// </summary>
        SALE,
        /// <summary>
        /// товары для передачи по договору консигнации
        /// </summary>
        SELLING,
        /// <summary>
        /// товары для передачи по договору комиссии
        /// </summary>
        COMMISSION,
        /// <summary>
        /// товары для передачи по агентскому договору
        /// </summary>
        AGENT,
        /// <summary>
        /// товары для передачи по контрактному производству
        /// </summary>
        CONTRACT
    }
    #endregion // 1.4.2. Отгрузка товаров

    [JsonConverter(typeof(StringEnumSafeConvertor<SortOrder>))]
    public enum SortOrder
    {
        UNKNOWN,
        ASC,
        DESC
    }

    /// <summary>
    /// StatusEx and StatusExt have the same members in the same order, so their numbers match; a
    /// change to one must be made in both.
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<StatusEx>))]
    public enum StatusEx
    {
        UNKNOWN,
        WAIT_SHIPMENT,
        WAIT_TRANSFER_TO_OWNER,
        WAIT_REMARK
    }

    [JsonConverter(typeof(StringEnumSafeConvertor<StatusExt>))]
    public enum StatusExt
    {
        UNKNOWN,
        WAIT_SHIPMENT,
        WAIT_TRANSFER_TO_OWNER,
        WAIT_REMARK
    }

    /// <summary>
    /// Several members share their names with WithdrawReason members but have different numbers;
    /// match them by name, not by casting.
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<StatusExtType>))]
    public enum StatusExtType
    {
        UNKNOWN,
        /// <summary>
        /// КМ с признаком трансграничности, поступившие в статусе «Эмитирован», для последующего вывода из оборота
        /// на экспорт, в отношении которого запрос на подтверждения вывода из оборота был успешно обработан в ИС МП
        /// – отправлен в Таможенную систему, но электронное уведомление по нему не получено
        /// </summary>
        CANCELLATION_APPLIED,
        /// <summary>
        /// КМ для переупаковки (принадлежащие Импортеру), поступившие в статусе «Эмитирован», в отношении которого
        /// запрос на вывод из оборота был успешно обработан в ИС МП
        /// - контрактное производство
        /// </summary>
        REMARK_RETIRED,
        /// <summary>
        /// КМ, инициированный расформированием агрегата, находящегося на ожидании обработки Запроса на отмену.
        /// В запросе ожидается обработка ИС МП запроса на вывод из оборота «Отмена эмиссии.
        /// </summary>
        RETIRED_CANCELLATION,
        /// <summary>
        /// КМ для списания и уничтожения (выводится из оборота в ИС МП), принадлежащие ФГУП (Goznak) на качестве Эмитента,
        /// поступившие в статусе «Эмитирован»
        /// </summary>
        DONATION,
        /// <summary>
        /// КМ, выводимый из оборота на основании технического запроса ИС от системы Гринфада для последующей передачи
        /// в федеральные и муниципальные государственные учреждения
        /// </summary>
        STATE_ENTERPRISE,
        /// <summary>
        /// КМ, выводимый из оборота на основании технического запроса ИС от системы Гринфада для последующей передачи
        /// в физчастсектор на нерозничную продажу без перевода в новый статус/документ
        /// </summary>
        NO_RETAIL_USE,
        /// <summary>
        /// КМ (с признаком трансграничности или без признака трансграничности), который получен с обращением Отмена эмиссии неиспользованных КМ;
        /// выводится из оборота с признаком трансграничности
        /// </summary>
        BEYOND_EEC_EXPORT,
        /// <summary>
        /// КМ, выводимый из оборота на основании технического запроса ИС от системы Гринфада для последующей передачи
        /// в физчастсектор на дистанционную торговлю без перевода в новый статус/документ
        /// </summary>
        REMOTE_SALE,
        /// <summary>
        /// КМ с признаком трансграничности, поступившие в статусе «Эмитирован», для последующего вывода из оборота
        /// на экспорт, в отношении которого запрос на подтверждения вывода из оборота был успешно обработан в ИС МП
        /// – отправлен в Таможенную систему, но электронное уведомление по нему не получено
        /// </summary>
        EEC_EXPORT,
        /// <summary>
        /// КМ в статусе «Отгружен», статус которого изменяется документом «Отгрузка»
        /// с признаком «Возврат» в рамках переработки товара давальческим методом
        /// </summary>
        RETURN,
        /// <summary>
        /// КМ, выводимый из оборота на основании запроса, полученного от ИС Производителей, участие которых не подтверждено,
        /// а единицы эмиссии были отпечатаны с задержкой в работе ИС Производителя и выгружены в ИС МП СУЗ после
        /// отключения участия Производителя в системе?
        /// </summary>
        DAMAGE_LOSS,
        /// <summary>
        /// КМ, выводимый из оборота на основании технического запроса ИС от системы Гринфада для последующей утилизации
        /// </summary>
        DESTRUCTION,
        /// <summary>
        /// КМ, выводимый из оборота на основании технического запроса ИС от системы Гринфада
        /// для заключения уполномоченной организацией
        /// </summary>
        CONFISCATION,
        /// <summary>
        /// КМ, выводимый из оборота на основании технического запроса ИС от системы Гринфада
        /// для последующей ликвидации магазина (процедура ликвидации)
        /// </summary>
        LIQUIDATION
    };

    /// <summary>
    /// Whether child codes are returned; UNKNOWN (0) means the field was not set.
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<TreeType>))]
    public enum TreeType
    {
        UNKNOWN,
        NO_TREE,
        ALL_TREE
    }

    /// <summary>
    /// Starts at 1 so that the numbers equal the business codes in the comments. Because of that,
    /// default(TurnoverType) is 0, which is not a member.
    /// </summary>
    public enum TurnoverType
    {
        // 1 оборот по купле/продаже
        SaleBuy = 1,
        // 2 комиссия
        Commission,
        // 3 агент
        Agent,
        // 4 контракт
        Contract
    };

    /// <summary>
    /// EEC_EXPORT is 2 here; read it by name, not by number, when comparing with StatusExtType.
    /// </summary>
    [JsonConverter(typeof(StringEnumSafeConvertor<WithdrawReason>))]
    public enum WithdrawReason
    {
        UNKNOWN,
        /// <summary>
        /// РЕАЛИЗАЦИЯ В РОЗНИЧНОЙ ТОРГОВЛЕ
        /// </summary>
        RETAIL,
        /// <summary>
        /// ВЫВОЗ ПРОДУКЦИИ НА ТЕРРИТОРИЮ ЕАЭС
        /// </summary>
        EEC_EXPORT,
        /// <summary>
        /// ВЫВОЗ ПРОДУКЦИИ ЗА ПРЕДЕЛЫ ЕАЭС
        /// </summary>
        BEYOND_EEC_EXPORT,
        /// <summary>
        /// ВОЗВРАТ
        /// </summary>
        RETURN,
        /// <summary>
        /// ПОРЧА, БОЙ, ПОТЕРЯ
        /// </summary>
        DAMAGE_LOSS,
        /// <summary>
        /// УНИЧТОЖЕНИЕ
        /// </summary>
        DESTRUCTION,
        /// <summary>
        /// КОНФИСКАЦИЯ
        /// </summary>
        CONFISCATION,
        /// <summary>
        /// ЛИКВИДАЦИЯ МАГАЗИНА
        /// </summary>
        LIQUIDATION,
        /// <summary>
        /// ПЕРЕДАЧА В БЛАГОТВОРИТЕЛЬНЫЕ ОРГАНИЗАЦИИ
        /// </summary>
        DONATION,
        /// <summary>
        /// ПЕРЕДАЧА В ГОСУДАРСТВЕННЫЕ УЧРЕЖДЕНИЯ
        /// </summary>
        STATE_ENTERPRISE,
        /// <summary>
        /// ПЕРЕДАЧА В ФИЗИЧЕСКИЙ СЕКТОР ОРГАНИЗАЦИЯМ, НЕ ОСУЩЕСТВЛЯЮЩИМ РОЗНИЧНУЮ ТОРГОВЛЮ
        /// </summary>
        NO_RETAIL_USE,
        /// <summary>
        /// ИСПОЛЬЗОВАНИЕ ПО СОБСТВЕННЫМ НУЖДАМ
        /// </summary>
        ENTERPRISE_USE
    };

}
