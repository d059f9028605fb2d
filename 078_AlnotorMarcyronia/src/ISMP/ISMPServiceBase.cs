using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.ISMP.ISMPModel.Auth;
using Alnotor.Marcyronia.ISMP.ISMPModel.CISProduct;
using Alnotor.Marcyronia.ISMP.ISMPModel.Documents;
using Alnotor.Marcyronia.ISMP.ISMPModel.EmissionRegistrar;
using Alnotor.Marcyronia.ISMP.ISMPModel.GS1Product;
using Alnotor.Marcyronia.ISMP.ISMPModel.TNVED;
using Alnotor.Marcyronia.ISMP.Security;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using Alnotor.Marcyronia.ISMP.ISMPModel;


namespace Alnotor.Marcyronia.ISMP
{
    /// <summary>
    /// Client for the registry API. Every call except the two auth calls goes through InvokeStd,
    /// which first makes sure a bearer token is present and not close to expiry. Token state is
    /// kept in plain fields with no locking, so concurrent callers on one instance may each fetch a
    /// token.
    /// </summary>
    public class ISMPServiceBase
    {
        public ISMPServiceBase()
        { }

        /// <summary>
        /// A token is renewed once fewer than 60 seconds remain before its expiry. A token that
        /// expires at 12:00:00 is therefore replaced by the first call made after 11:59:00.
        /// </summary>
        private const int EXPIRED_ADVANCE_SECONDS = 60; //За сколько времени до истечения токена, его надо обновить
        private const string AUTH_HEADER_NAME = "Authorization";
        /// <summary>
        /// DEFAULT_PG is never read. DefaultPG is an auto-property, so it starts at the enum's zero
        /// value, not at this constant.
        /// </summary>
        private const ProductGroup DEFAULT_PG = ProductGroup.shoes;

        private string _baseUrl = "https://demo.lp.crpt.tech";
        private IISMPSecurity _security = new ISMPCryptoAPISecurity();
        private string _token;
        private JWTToken _jwtToken;
        private string _certificateThumb;

        /// <summary>
        /// Сервис подписи сообщений электронной подписью
        /// </summary>
        public IISMPSecurity SignService
        {
            get
            {
                return _security;
            }
            set
            {
                _security = value;
            }
            
            
        }

        /// <summary>
        /// Группа товаров по умолчанию
        /// </summary>
        public ProductGroup DefaultPG { get; set; }

        /// <summary>
        /// Метод для получения данных для аутентификации
        /// </summary>
        /// <returns>объект с данными и UUID,который надо будет подписать усиленной подписью для передачи на метод получения токена-методы</returns>
        public RandomDataResponse AuthRequestRandomData()
        {
            return AuthRequestRandomData(0);
        }

        /// <summary>
        /// Метод для получения данных для аутентификации
        /// </summary>
        /// <param name="timeout">Таймаут запроса в секундах. Если 0, берем из настроек по умолчанию, если такие нет, берет значение platformSettings.</param>
        /// <returns>объект с данными и UUID,который надо будет подписать усиленной подписью для передачи на метод получения токена-методы</returns>
        public RandomDataResponse AuthRequestRandomData(int timeout)
        {
            // Called without auth headers, since it is the first step of obtaining a token.
            return RESTInvokeHelper.Instance.Invoke<RandomDataResponse>(GetURI("/api/v3/auth/cert/key"), null, Consts.GET, null, timeout);
        }

        /// <summary>
        /// Метод для получения ключа авторизации
        /// </summary>
        /// <param name="tokenRequest">Запрос на ключ с указанием UUID объекта, на который получен запрос данных-метод, и подпись-data объекта, полученного предыдущим методом</param>
        /// <returns>Объект с установленными свойствами token и code. 
        /// token - строка с ключом для использования далее.
        /// code - 202 если верификация пройдена
        /// 400 – Invalid auth request:Ошибка верификации подписи. Неверный сертификат: отозван, не найден, не валидный.
        /// 401 – Invalid token request:$ErrorMessage Ошибка: неверный UUID
        /// 403 – Certificate doesn't exist Не зарегистрирован сертификат
        /// 403 – Expired certificate Срок действия сертификата истек
        /// 403 – Revoked certificate Сертификат отозван
        /// 404 – Provided UUID is not found or has expired UUID не найден
        /// 403 – Участник заблокирован по причине удаления пользователя с сертификатом из системы. Обратитесь в техническую поддержку для уточнения причин и решения проблемы</returns>
        public TokenResponse AuthGetToken(TokenRequest tokenRequest)
        {
            // Also sent without headers. A failing status is left to RESTInvokeHelper, and this
            // method adds no check of its own.
            return RESTInvokeHelper.Instance.Invoke<TokenResponse>(GetURI("/api/v3/auth/cert/"), null, Consts.POST, tokenRequest);
        }

        /// <summary>
        /// Метод для получения данных о товарах GS1 по значениям GTIN с помощью сервиса “Антикод”
        /// </summary>
        /// <param name="gtins">Массив GTIN для получения информации</param>
        /// <returns>Список о товарах GS1 по значениям GTIN</returns>
        public IList<GS1Product> GetGS1ProductInfo(string[] gtins)
        {
            // An empty or null input returns an empty list without a network call, so no token is
            // fetched.
            if (gtins == null || gtins.Length == 0)
                return new List<GS1Product>();

            GS1ProductGtinsRequest gs1Request = new GS1ProductGtinsRequest();
            gs1Request.Gtins = string.Join(",",gtins);
            // Join gives an empty string when every element is empty, for example two empty
            // strings give ",". That case is not caught here, because "," is not empty. A single
            // empty element does return early.
            if (string.IsNullOrEmpty(gs1Request.Gtins))
                return new List<GS1Product>();

            // GTINs travel as one comma-separated query value, because GET request objects are
            // turned into URL parameters by InvokeStd.
            var result = InvokeStd<GS1ProductResponse>("/api/v3/product/info", Consts.GET, gs1Request);

            if (!string.IsNullOrEmpty(result.ErrorCode))
                throw new MarcyroniaException(LR.Get("Ошибка получения списка товаров ") + result.ErrorCode);

            return result.Products;
        }

        /// <summary>
        /// Метод для получения данных о товарах GS1 с помощью сервиса “Антикод”
        /// </summary>
        /// <param name="offset">Смещение выгрузки</param>
        /// <param name="limit">Лимит выгрузки</param>
        /// <param name="pg">Группа товаров</param>
        /// <param name="gtin">GTIN товара</param>
        /// <returns>Список товарах GS1</returns>
        public IList<GS1Product> GetGS1ProductList(long offset, long limit, ProductGroup? pg = null, string gtin = null)
        {
            GS1ProductRequest gs1Request = new GS1ProductRequest();
            gs1Request.Offset = offset;
            gs1Request.Limit = limit;
            // A null pg falls back to DefaultPG, so the request always carries a product group.
            if (pg.HasValue)
                gs1Request.Pg = pg;
            else
                gs1Request.Pg = DefaultPG;
            gs1Request.Gtin = gtin;


            var result = InvokeStd<GS1ProductResponse>("/api/v3/product/search", Consts.GET, gs1Request);

            if (!string.IsNullOrEmpty(result.ErrorCode))
                throw new MarcyroniaException(LR.Get("Ошибка получения списка товаров ") + result.ErrorCode);

            return result.Products;
        }
        
        /// <summary>
        /// Метод для получения общего числа записей о товарах GS1 с помощью сервиса “Антикод”
        /// </summary>
        /// <returns>Количество товаров GS1</returns>
        public long GetGS1ProductListCount()
        {
            GS1ProductRequest gs1Request = new GS1ProductRequest();
            gs1Request.Offset = 0;
            // A limit of 1 keeps the response small. Only Total is used.
            gs1Request.Limit = 1;


            var result = InvokeStd<GS1ProductResponse>("/api/v3/product/search", Consts.GET, gs1Request);

            if (!string.IsNullOrEmpty(result.ErrorCode))
                throw new MarcyroniaException(LR.Get("Ошибка получения списка товаров ") + result.ErrorCode);

            return result.Total;
        }

        /// <summary>
        /// Метод для получения перечня регистраторов эмиссии.
        /// </summary>
        /// <returns>Список регистраторов эмиссии и уполномоченных ОГВ</returns>
        [Obsolete("V3")]
        public IList<EmissionRegistrar> GetRegistrarList()
        {
            return InvokeStd<EmissionRegistrarListResponse>("/api/v3/facade/registrar/", Consts.GET, null).EmissionRegistrars;
        }

        /// <summary>
        /// Метод для поиска ТН ВЭД
        /// </summary>
        /// <param name="prefixArray">Массив префиксов ТН ВЭД, наличие хотя бы одного элемента обязательно</param>
        /// <param name="offset">Смещение выгрузки, по умолчанию 0</param>
        /// <param name="limit">Лимит выгрузки, по умолчанию 10000</param>
        /// <returns>Список ТНВЭД</returns>
        public IList<TNVEDInfo> GetTNVedList(string prefixArray, long offset, long limit)
        {
            TNVEDRequest req = new TNVEDRequest();
            req.Prefix = prefixArray;
            req.Offset = offset;
            req.Limit = limit;
            return InvokeStd<TNVEDResponse>("/api/v3/facade/tnved/search", Consts.GET, req).Records;
        }

        /// <summary>
        /// Метод для поиска ТН ВЭД
        /// </summary>
        /// <param name="prefixArray">Массив префиксов ТН ВЭД, наличие хотя бы одного элемента обязательно</param>
        /// <returns>Количество записей удовлетворяющих условию</returns>
        public long GetTNVedListCount(string prefixArray)
        {
            TNVEDRequest req = new TNVEDRequest();
            req.Prefix = prefixArray;
            req.Offset = 0;
            req.Limit = 1;
            // Same trick as the GS1 count: one record is requested, and only Total is read.
            return InvokeStd<TNVEDResponse>("/api/v3/facade/tnved/search", Consts.GET, req).Total;
        }

        /// <summary>
        /// Метод для получения информации по документам, имеющимся в системе.
        /// </summary>
        /// <param name="docListRequest">Параметры поиска</param>
        /// <returns>Список документов</returns>
        public IList<DocumentRespond> GetDocumentList(DocumentListRequest docListRequest, ProductGroup? pg = null)
        {
            return InvokeStd<DocumentListRespond>(PrepareDocumentUrl("/api/v3/facade/doc/listV2", pg), Consts.GET, docListRequest).Results;
        }

        /// <summary>
        /// Метод для получения полной информации по документу с заданным идентификатором.
        /// </summary>
        /// <param name="documentId">Идентификатор документа</param>
        /// <returns>Документ</returns>
        public DocumentRespond GetDocument(string documentId)
        {
            string url = string.Format("/api/v3/facade/doc/{0}/body", documentId);
            // Only milk and water document bodies are requested with a pg query parameter. Other
            // groups use the bare URL.
            if (DefaultPG == ProductGroup.milk || DefaultPG == ProductGroup.water)
            {
                return InvokeStd<DocumentRespond>(PrepareDocumentUrl(url), Consts.GET, null);
            }
            else
            {
                return InvokeStd<DocumentRespond>(url, Consts.GET, null);
            }
        }

        /// <summary>
        /// Appends "?pg=" plus the enum name, for example "/api/v3/lk/receipt/send?pg=shoes". The
        /// input must not already contain a query string, or a second '?' would be produced.
        /// </summary>
        private string PrepareDocumentUrl(string url, ProductGroup? pg = null)
        {
            if (!pg.HasValue)
                pg = DefaultPG;

            return url + "?pg=" + pg;

        }

        /// <summary>
        /// Метод для отправки документа о вводе в оборот товаров при производстве в РФ
        /// </summary>
        /// <param name="doc">Документ для отправки</param>
        /// <returns>Идентификатор сохранённого в системе документа</returns>
        public string SendDocument(DocumentCirculationIn doc, ProductGroup?  pg = null)
        {
            // Product rows inherit ProducerInn, OwnerInn and ProductionDate from the description
            // only where they are empty. Values set per row are kept. The rows are changed in
            // place on the caller's object. The loop assumes Products is not null whenever a
            // description is present.
            if (doc.DocumentDescription != null)
            foreach (DocumentCirculationInProduct t in doc.Products)
            {
                if (string.IsNullOrEmpty(t.ProducerInn))
                    t.ProducerInn = doc.DocumentDescription.ProducerInn;
                if (string.IsNullOrEmpty(t.OwnerInn))
                    t.OwnerInn = doc.DocumentDescription.OwnerInn;
                if(!t.ProductionDate.HasValue)
                    t.ProductionDate = doc.DocumentDescription.ProductionDate;
            }

            // Description fields overwrite the top-level fields unconditionally. This must run
            // before CreateDocumentRequest, because that method serialises and signs the document
            // as it stands at that moment.
            if(doc.DocumentDescription != null)
            {
                doc.CustomsCode = doc.DocumentDescription.CustomsCode;
                doc.DecisionCode = doc.DocumentDescription.DecisionCode;
                doc.ProductionType = doc.DocumentDescription.ProductionType;
                doc.ProductionDate = doc.DocumentDescription.ProductionDate;
                doc.ProducerInn = doc.DocumentDescription.ProducerInn;
                doc.ParticipantInn = doc.DocumentDescription.ParticipantInn;
                doc.OwnerInn = doc.DocumentDescription.OwnerInn;
            }
            DocumentCreateRequest req = CreateDocumentRequest(doc, pg);
            // The generic create endpoint tells documents apart by Type, so it must be set after
            // the request is built. The import and specialised endpoints below leave it unset.
            req.Type = DocumentType.LP_INTRODUCE_GOODS;

            return InvokeStd<string>(PrepareDocumentUrl("/api/v3/lk/documents/create", pg), Consts.POST, req);
        }

        /// <summary>
        /// Метод для отправки документа о первоначальной эмиссии КиЗ
        /// </summary>
        /// <param name="doc">Документ для отправки</param>
        /// <returns>Идентификатор сохранённого в системе документа</returns>
        public string SendDocument(DocumentFTSCirculationIn doc, ProductGroup? pg = null)
        {
            DocumentCreateRequest req = CreateDocumentRequest(doc, pg);
            req.Type = DocumentType.LP_FTS_INTRODUCE;

            return InvokeStd<string>(PrepareDocumentUrl("/api/v3/lk/documents/create", pg), Consts.POST, req);
        }

        /// <summary>
        /// Метод для отправки входящего документа об оприходовании при вводе в оборот иностранной продукции
        /// </summary>
        /// <param name="doc">Документ для отправки</param>
        /// <returns>Идентификатор сохранённого в системе документа</returns>
        public string SendDocument(DocumentCirculationInImport doc, ProductGroup? pg = null)
        {
            // Same defaulting as the domestic market-entry document. It also has to finish before
            // signing.
            if (doc.DocumentDescription != null)
            foreach (DocumentCirculationInProduct t in doc.Products)
            {
                if (string.IsNullOrEmpty(t.ProducerInn))
                    t.ProducerInn = doc.DocumentDescription.ProducerInn;
                if (string.IsNullOrEmpty(t.OwnerInn))
                    t.OwnerInn = doc.DocumentDescription.OwnerInn;
                if (!t.ProductionDate.HasValue)
                    t.ProductionDate = doc.DocumentDescription.ProductionDate;
            }

            if (doc.DocumentDescription != null)
            {
                doc.CustomsCode = doc.DocumentDescription.CustomsCode;
                doc.DecisionCode = doc.DocumentDescription.DecisionCode;
                doc.ProductionType = doc.DocumentDescription.ProductionType;
                doc.ProductionDate = doc.DocumentDescription.ProductionDate;
                doc.ProducerInn = doc.DocumentDescription.ProducerInn;
                doc.ParticipantInn = doc.DocumentDescription.ParticipantInn;
                doc.OwnerInn = doc.DocumentDescription.OwnerInn;
            }
            DocumentCreateRequest req = CreateDocumentRequest(doc, pg);

            return InvokeStd<string>(PrepareDocumentUrl("/api/v3/lk/import/send", pg), Consts.POST, req);
        }

        /// <summary>
        /// Метод для отправки документа на ввод иностранной продукции в оборот от комиссионера комитенту
        /// </summary>
        /// <param name="doc">Документ для отправки</param>
        /// <returns>Идентификатор сохранённого в системе документа</returns>
        public string SendDocument(DocumentCommissioningContractCreate doc, ProductGroup? pg = null)
        {
            DocumentCreateRequest req = CreateDocumentRequest(doc, pg);
            return InvokeStd<string>(PrepareDocumentUrl("/api/v3/lk/documents/commissioning/contract/create", pg), Consts.POST, req);
        }

        /// <summary>
        /// Метод для отправки документа о продаже импортированной продукции физическому лицу комиссионером
        /// </summary>
        /// <param name="doc">Документ для отправки</param>
        /// <returns>Идентификатор сохранённого в системе документа</returns>
        public string SendDocument(DocumentCommissioningIndiCreate doc, ProductGroup? pg = null)
        {
            DocumentCreateRequest req = CreateDocumentRequest(doc, pg);
            return InvokeStd<string>(PrepareDocumentUrl("/api/v3/lk/documents/commissioning/indi/create", pg), Consts.POST, req);
        }

        /// <summary>
        /// Метод для отправки документа о выводе товаров из оборота во исполнение контрактов или агентских договоров
        /// </summary>
        /// <param name="doc">Документ для отправки</param>
        /// <returns>Идентификатор сохранённого в системе документа</returns>
        public string SendDocument(DocumentShipment doc, ProductGroup? pg = null)
        {
            DocumentCreateRequest req = CreateDocumentRequest(doc, pg);
            return InvokeStd<string>(PrepareDocumentUrl("/api/v3/lk/documents/shipment/create", pg), Consts.POST, req);
        }

        /// <summary>
        /// Метод для отправки документа об отмене вывода товаров из оборота во исполнение контрактов или агентских договоров
        /// </summary>
        /// <param name="doc">Документ для отправки</param>
        /// <returns>Идентификатор сохранённого в системе документа</returns>
        public string SendDocument(DocumentShipmentCancel doc, ProductGroup? pg = null)
        {
            DocumentCreateRequest req = CreateDocumentRequest(doc, pg);
            return InvokeStd<string>(PrepareDocumentUrl("/api/v3/lk/documents/shipment/cancel", pg), Consts.POST, req);
        }

        /// <summary>
        /// Метод для отправки документа о повторном вводе в оборот товаров, выведенных из оборота во исполнение контрактов и агентских договоров
        /// </summary>
        /// <param name="doc">Документ для отправки</param>
        /// <returns>Идентификатор сохранённого в системе документа</returns>
        public string SendDocument(Receipt doc, ProductGroup? pg = null)
        {
            DocumentCreateRequest req = CreateDocumentRequest(doc, pg);
            return InvokeStd<string>(PrepareDocumentUrl("/api/v3/lk/receipt/send", pg), Consts.POST, req);
        }


        /// <summary>
        /// Метод для отправки документообмена в части описания процесса вывода кодов маркировки из оборота из-за их порчи
        /// </summary>
        /// <param name="doc">Документ для отправки</param>
        /// <returns>Идентификатор сохранённого в системе документа</returns>
        public string SendDocument(DocumentKmCancellationCreate doc, ProductGroup? pg = null)
        {
            DocumentCreateRequest req = CreateDocumentRequest(doc, pg);
            return InvokeStd<string>(PrepareDocumentUrl("/api/v3/lk/documents/km/cancellation/create", pg), Consts.POST, req);
        }

        /// <summary>
        /// Метод для отправки документообмена в части оприходования комиссионером ранее выведенных из оборота кодов маркировки в связи с их порчей
        /// </summary>
        /// <param name="doc">Документ для отправки</param>
        /// <returns>Идентификатор сохранённого в системе документа</returns>
        public string SendDocument(DocumentKmCancellationAppliedCreate doc, ProductGroup? pg = null)
        {
            DocumentCreateRequest req = CreateDocumentRequest(doc, pg);
            return InvokeStd<string>(PrepareDocumentUrl("/api/v3/lk/documents/km/cancellation/applied/create", pg), Consts.POST, req);
        }

        /// <summary>
        /// Метод для отправки документа о нанесении кодов маркировки на остатки товаров (повторная маркировка)
        /// </summary>
        /// <param name="doc">Документ для отправки</param>
        /// <returns>Идентификатор сохранённого в системе документа</returns>
        public string SendDocument(RemarkingSend doc, ProductGroup? pg = null)
        {
            DocumentCreateRequest req = CreateDocumentRequest(doc, pg);
            return InvokeStd<string>(PrepareDocumentUrl("/api/v3/lk/remarking/send", pg), Consts.POST, req);
        }

        /// <summary>
        /// Метод для отправки документа об оприходовании остатков на основании результатов обязательной инвентаризации, проводимой в случае фактического отсутствия кодов маркировки
        /// </summary>
        /// <param name="doc">Документ для отправки</param>
        /// <returns>Идентификатор сохранённого в системе документа</returns>
        public string SendDocument(DocumentAccept doc, ProductGroup? pg = null)
        {
            DocumentCreateRequest req = CreateDocumentRequest(doc, pg);
            return InvokeStd<string>(PrepareDocumentUrl("/api/v3/lk/documents/acceptance/create", pg), Consts.POST, req);
        }

        /// <summary>
        /// Метод для отправки документа об агрегации
        /// </summary>
        /// <param name="doc">Документ для отправки</param>
        /// <returns>Идентификатор сохранённого в системе документа</returns>
        public string SendDocument(DocumentAggregation doc, ProductGroup? pg = null)
        {
            DocumentCreateRequest req = CreateDocumentRequest(doc, pg);
            req.Type = DocumentType.AGGREGATION_DOCUMENT;
            string result = InvokeStd<string>(PrepareDocumentUrl("/api/v3/lk/documents/create", pg), Consts.POST, req);
            // Logs the identifier the server returns, at debug level.
            Log.Write("Документ агрегации:" + result, Log.LogType.Debug);
            return result;
        }

        /// <summary>
        /// Метод для отправки документа о расформировании кодов упаковок.
        /// </summary>
        /// <param name="doc">Документ для отправки</param>
        /// <returns>Идентификатор сохранённого в системе документа</returns>
        public string SendDocument(DocumentDisaggregation doc, ProductGroup? pg = null)
        {
            DocumentCreateRequest req = CreateDocumentRequest(doc, pg);
            return InvokeStd<string>(PrepareDocumentUrl("/api/v3/lk/documents/disaggregation/create", pg), Consts.POST, req);
        }

        /// <summary>
        /// Метод для отправки документа о переагрегации кодов упаковок.
        /// </summary>
        /// <param name="doc">Документ для отправки</param>
        /// <returns>Идентификатор сохранённого в системе документа</returns>
        public string SendDocument(DocumentReaggregation doc, ProductGroup? pg = null)
        {
            DocumentCreateRequest req = CreateDocumentRequest(doc, pg);
            return InvokeStd<string>(PrepareDocumentUrl("/api/v3/lk/documents/reaggregation/create", pg), Consts.POST, req);
        }

        /// <summary>
        /// Метод для отправки документа о внесении информации об остатках и их подвиде
        /// </summary>
        /// <param name="doc">Документ для отправки</param>
        /// <returns>Идентификатор сохранённого в системе документа</returns>
        public string SendDocument(RemainInfoSend doc, ProductGroup? pg = null)
        {
            DocumentCreateRequest req = CreateDocumentRequest(doc, pg);
            req.Type = DocumentType.OST_DESCRIPTION;
            return InvokeStd<string>(PrepareDocumentUrl("/api/v3/lk/documents/create", pg), Consts.POST, req);
        }

        /// <summary>
        /// Метод для отправки документа об оприходовании остатков, нанесённых в организациях- участниках системы до 1 июля 2019
        /// </summary>
        /// <param name="doc">Документ для отправки</param>
        /// <returns>Идентификатор сохранённого в системе документа</returns>
        public string SendDocument(RemainSend doc, ProductGroup? pg = null)
        {
            DocumentCreateRequest req = CreateDocumentRequest(doc, pg);
            req.Type = DocumentType.LP_INTRODUCE_OST;
            return InvokeStd<string>(PrepareDocumentUrl("/api/v3/lk/documents/create", pg), Consts.POST, req);
        }

        /// <summary>
        /// Метод для сохранения черновика документа
        /// </summary>
        /// <param name="document">Json документа</param>
        /// <param name="docType">Тип документа</param>
        /// <param name="inn">ИНН участника</param>
        /// <param name="userId">ID пользователя системы в рамках NOST</param>
        /// <returns></returns>
        public DocumentDraftRequest SendDocumentDraft(object document, DocumentType docType, string inn, long userId)
        {
            DocumentDraftRequest req = new DocumentDraftRequest();
            // Both timestamps are stored in UTC and are identical on first save.
            req.DateSaved = DateTime.Now.ToUniversalTime();
            req.RegistrationDate = req.DateSaved;
            // The body is JSON serialised by the same helper as signed documents, encoded as
            // UTF-8, then Base64. It is not signed.
            req.DocumentBody = Convert.ToBase64String(Encoding.UTF8.GetBytes(RESTInvokeHelper.Instance.SerializeToString(document)));
            req.DocumentType = docType;
            req.OrganisationINN = inn;
            req.UserId = userId;

            return InvokeStd<DocumentDraftRequest>("/api/v3/lk/documents/draft", Consts.POST, req);
        }

        /// <summary>
        /// Метод для получения ранее сохранённого черновика
        /// </summary>
        /// <param name="documentId"></param>
        /// <returns></returns>
        public DocumentDraftRequest GetDocumentDraft(string documentId)
        {
            string url = string.Format("/api/v3/lk/documents/draft/{0}", documentId);
            return InvokeStd<DocumentDraftRequest>(url, Consts.GET, null);
        }

        /// <summary>
        /// Метод для обновления черновика
        /// </summary>
        /// <param name="documentId"></param>
        /// <param name="document"></param>
        /// <returns></returns>
        public DocumentDraftRequest UpdateDocumentDraft(string documentId, DocumentDraftRequest document)
        {
            string url = string.Format("/api/v3/lk/documents/draft/{0}", documentId);
            return InvokeStd<DocumentDraftRequest>(url, Consts.PUT, document);
        }

        /// <summary>
        /// Метод для удаления черновика документа
        /// </summary>
        /// <param name="documentId"></param>
        /// <returns></returns>
        public void DeleteDocumentDraft(string documentId)
        {
            string url = string.Format("/api/v3/lk/documents/draft/{0}", documentId);
            InvokeStd<string>(url, Consts.DELETE, null);
        }

        /// <summary>
        /// Метод для поиска КиЗ и товарных групп без сведений о нанесённом КиЗ
        /// </summary>
        /// <param name="req">Параметры поиска</param>
        /// <returns>список КиЗ</returns>
        public IList<CISRespond> GetCISList(CISListRequest req)
        {
            return InvokeStd<CISListRespond>("/api/v3/facade/identifytools/listV2", Consts.GET, req).Results;
        }

        /// <summary>
        /// Метод для получения информации по коду идентификации
        /// </summary>
        /// <param name="cis">КиЗ</param>
        /// <returns>КиЗ</returns>
        public CISRespond GetCIS(string cis)
        {
            // The code is escaped before it is inserted into the query string.
            return InvokeStd<CISRespond>(string.Format("/api/v3/facade/identifytools/info?cis={0}", Uri.EscapeDataString(cis)), Consts.GET, null);
        }

        /// <summary>
        /// Метод для поиска КиЗ и товарных групп с сведениями о нанесённом КиЗ
        /// </summary>
        /// <param name="req">Параметры поиска</param>
        /// <returns>список КиЗ</returns>
        public IList<CISMarkedRespond> GetCISMarkedList(CISMarkedListRequest req)
        {
            return InvokeStd<CISMarkedListRespond>("/api/v3/facade/marked_products/listV2", Consts.GET, req).Results;
        }

        /// <summary>
        /// Метод для получения информации по коду идентификации
        /// </summary>
        /// <param name="uit">Уникальный идентификационный товар</param>
        /// <returns>КиЗ</returns>
        public CISMarkedRespondFull GetCISMarked(string uit)
        {
            return InvokeStd<CISMarkedRespondFull>("/api/v3/facade/marked_products/" + Uri.EscapeDataString(uit), Consts.GET, null);
        }

        /// <summary>
        /// Адрес сервиса ИС МП.
        /// </summary>
        public string BaseUrl
        {
            get
            {
                return _baseUrl;
            }
            set
            {
                _baseUrl = value;
            }
        }

        /// <summary>
        /// Отпечаток сертификата для доступа к сервису.
        /// </summary>
        public string CertificateThumb
        {
            get
            {
                return _certificateThumb;
            }
            set
            {
                _certificateThumb = value;
            }
        }

        /// <summary>
        /// The signature and ProductDocument come from the same serialised string, so the signed
        /// bytes match the transmitted bytes. Any change to the document after this call would
        /// invalidate the signature.
        /// </summary>
        private DocumentCreateRequest CreateDocumentRequest(object document, ProductGroup? pg)
        {
            var result = new DocumentCreateRequest();
            var str = RESTInvokeHelper.Instance.SerializeToString(document);
            result.DocumentFormat = DocumentFormat.MANUAL;
            // The document signature is detached, so the server receives the content separately as
            // ProductDocument.
            result.Signature = _security.SignDocument(str, CertificateThumb);
            if (pg.HasValue)
                result.ProductGroup = pg.Value;
            else
                result.ProductGroup = DefaultPG;
            result.ProductDocument = Convert.ToBase64String(Encoding.UTF8.GetBytes(str));

            return result;
        }

        /// <summary>
        /// Trims slashes at the join, so "host/" with "/api" and "host" with "api" both give
        /// "host/api".
        /// </summary>
        private string GetURL(string path)
        {
            String url = BaseUrl;
            url = url.TrimEnd('/');
            path = path.TrimStart('/');
            return url + "/" + path;
        }

        private Uri GetURI(string path)
        {
            return new Uri(GetURL(path));
        }
        
        private void ValidateAuth()
        {
            // The cached token is reused only if both the raw token and its parsed form exist and
            // expiry is more than EXPIRED_ADVANCE_SECONDS away. DateTime.Now is local time, so
            // GetExpiredDate must return a value in the same kind of time for this comparison to
            // hold.
            if (!string.IsNullOrEmpty(_token) && _jwtToken != null && DateTime.Now.AddSeconds(EXPIRED_ADVANCE_SECONDS) < _jwtToken.GetExpiredDate())
                return;

            // Checked before any network call, so a missing thumbprint fails without contacting
            // the server.
            if (string.IsNullOrEmpty(CertificateThumb))
                throw new MarcyroniaException("Не задан отпечаток сертификата.");

            var randomData = AuthRequestRandomData();
            var req = new TokenRequest();
            req.UUID = randomData.UUID;
            // The random data is signed as an attached signature, so the server gets the content
            // inside the signature.
            req.Data = _security.SignAuthData(randomData.Data, CertificateThumb);
            var result = AuthGetToken(req);

            // Both fields are replaced together. If AuthGetToken throws, the old values stay in
            // place.
            _token = result.EncodedTokenBase64;
            _jwtToken = result.GetJwtToken();
        }

        private IList<KeyValuePair<string, string>> CreateStdHeaders()
        {
            // May make two extra HTTP calls to refresh the token before the actual request.
            ValidateAuth();
            return new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>(AUTH_HEADER_NAME, "Bearer " + _token) };
        }

        protected T InvokeStd<T>(string uri, string method, object reqObject)
        {
            return InvokeStd<T>(uri, method, reqObject, 0);
        }
        protected T InvokeStd<T>(string uri, string method, object reqObject, int timeout)
        {
            var header = CreateStdHeaders();

            var fullUri = GetURI(uri);

            // GET requests send no body. The request object becomes query parameters, and the
            // helper's output is expected to begin with '?'.
            if(method == Consts.GET && reqObject != null)
            {
                string uriTail = RESTInvokeHelper.Instance.CreateURIParamsFromObject(reqObject);
                // The check uses the query of the original uri. If the uri already has a query,
                // the tail's leading '?' is dropped and it is joined with '&'. An empty tail
                // leaves the uri unchanged.
                if (string.IsNullOrEmpty(fullUri.Query))
                    uri += uriTail;
                else if (!string.IsNullOrEmpty(uriTail))
                    uri = uri + "&" + uriTail.Substring(1);

                // Cleared so the helper does not also try to send a body with the GET.
                reqObject = null;
            }

            return RESTInvokeHelper.Instance.Invoke<T>(GetURI(uri), header, method, reqObject, timeout);
        }
    }
}
