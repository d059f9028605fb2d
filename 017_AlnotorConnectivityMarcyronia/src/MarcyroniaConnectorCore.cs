/*
 * Exchanges marking codes and documents with remote services for one product group at a time.
 * Connection properties pass straight through to one shared ISMPGeneralService. Each public
 * override either builds a document from InvokeArgs and sends it, or reads and writes code records
 * in the Storage chosen by the current ProductGroup. Emission runs through SUZEmissionService,
 * guarded by an emergency buffer id that is cleared only after the emitted codes are saved
 * locally. GetCISList chains the steps: it emits and stores new codes, reads local storage by the
 * filter, then appends any just-emitted codes not already listed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Alnotor.Warehouse;
using Alnotor.Collections;

using Alnotor.Connectivity.Marcyronia.DB;

using Alnotor.Marcyronia;
using Alnotor.Marcyronia.ISMP;
using Alnotor.Marcyronia.ISMP.ISMPModel;
using Alnotor.Marcyronia.General.GeneralModel.CISRequest;
using Alnotor.Marcyronia.General.GeneralModel.CISProduct;
using Alnotor.Marcyronia.General;
using Alnotor.Marcyronia.General.GeneralModel.Documents;
using Alnotor.Marcyronia.General.GeneralModel;
using CISStatus = Alnotor.Marcyronia.General.GeneralModel.CISStatus;
using DocumentType = Alnotor.Marcyronia.General.GeneralModel.DocumentType;

namespace Alnotor.Connectivity.Marcyronia
{
    public class MarcyroniaConnectorCore : MarcyroniaConnectorCoreBase
    {
        /// <summary>
        /// Shared service behind every property and most calls. Settings written through the
        /// properties or by intGetConnectionId stay on it for all later calls.
        /// </summary>
        private ISMPGeneralService _service;
        /// <summary>
        /// Built with a reference to this connector, so the emission service can call back into it.
        /// InternalEmit passes _service to it on each emission.
        /// </summary>
        private SUZEmissionService _suzEmissionService;

        public MarcyroniaConnectorCore()
        {
            _service = new ISMPGeneralService();
            _suzEmissionService = new SUZEmissionService(this);
        }

        /// <summary>
        /// The setter writes the same thumbprint to both the ISMP and SUZ certificate slots. The
        /// getter reads only the ISMP one, so a SUZ thumbprint set elsewhere on _service is not
        /// shown here.
        /// </summary>
        public override string ISMPCertificateThumb
        {
            get
            {
                return _service.ISMPCertificateThumb;
            }
            set
            {
                _service.ISMPCertificateThumb = value;
                _service.SUZCertificateThumb = value;
            }
        }

        public override string UriSignService
        {
            get
            {
                return _service.UriSignService;
            }
            set
            {
                // Goes through SetUriSignService rather than a plain property assignment.
                // CheckSUZConnectionWithParams reads the value back through the getter and hands
                // it to a temporary service.
                _service.SetUriSignService(value);
            }
        }
        public override string ISMPConnectionUrl
        {
            get
            {
                return _service.ISMPConnectionUrl;
            }
            set
            {
                _service.ISMPConnectionUrl = value;
            }
        }

        public override string SUZClientToken
        {
            get
            {
                return _service.SUZClientToken;
            }
            set
            {
                _service.SUZClientToken = value;
            }
        }
        public override string SUZOmsId
        {
            get
            {
                return _service.SUZOmsId;
            }
            set
            {
                _service.SUZOmsId = value;
            }
        }

        public override string SUZConnectionURL
        {
            get
            {
                return _service.SUZConnectionURL;
            }
            set
            {
                _service.SUZConnectionURL = value;
            }
        }

        public override string SUZAuthConnectionURL
        {
            get
            {
                return _service.SUZAuthConnectionURL;
            }
            set
            {
                _service.SUZAuthConnectionURL = value;
            }
        }

        public override string SUZConnectionId
        {
            get
            {
                return _service.SUZConnectionId;
            }
            set
            {
                _service.SUZConnectionId = value;
            }
        }

        public override ProductGroup ProductGroup
        {
            get
            {
                return _service.ProductGroup;
            }
            set
            {
                _service.ProductGroup = value;
            }
        }

        //Вывод в оборот.
        public override InvokeResult ReleaseLine(InvokeArgs args)
        {
            // A missing "Cis" argument is logged and reported as failure without touching storage.
            if (!args.Contains("Cis"))
            {
                Log.Write("no CisRecord parameter in input");
                return new InvokeResult(false);
            }

            // The record's new state is the name of CISStatus's default value. The call returns
            // how many records changed, so success means at least one record matched the code.
            var toComplete = Storage.GetByProductGroup(ProductGroup).SetRecordState(args.GetArg("Cis"),
                    default(CISStatus).ToString());

            return new InvokeResult(toComplete > 0);
        }

        //Вывод в оборот.
        public override InvokeResult ReleaseLines(InvokeArgs args)
        {
            // Adds nothing to the base behaviour; it only forwards the call.
            return base.ReleaseLines(args);
        }

        //очистка хвостов с учётом переданной даты
        public override int CleanTailsByDate(InvokeArgs filter)
        {
            // Return codes: -1 when the date argument is absent, -2 when it is null, 0 when it is
            // DateTime.MinValue or nothing was truncated, otherwise the number of records removed.
            if (!filter.Contains(DATE_TO_DELETE))
            {
                Log.Write("no Date parameter in input");
                return -1;
            }

            DateTime? dateParam = (DateTime)filter.GetArg(DATE_TO_DELETE);
            if (dateParam == null)
            {
                Log.Write(" Date parameter in input is null");
                return -2;
            }

            // DateTime.MinValue counts as "no date" and returns 0, so an unset date can never wipe
            // the whole history.
            if (dateParam == DateTime.MinValue)
            {
                Log.Write(" Date parameter in input is empty");
                return 0;
            }

            int result = 0;
            Log.Write($"about to tails for values before or equal {dateParam}", Log.LogType.Log);

            // A storage failure is logged, not thrown, and the method then reports 0 removed
            // records.
            try
            {
                Storage store = Storage.GetByProductGroup(ProductGroup);
                result += store.TruncateTail(dateParam.Value);
            }
            catch (Exception exp)
            {
                Log.Write($"error truncating tail for {dateParam}");
                Log.Write(exp);
            }

            Log.Write($"{result} items truncated", Log.LogType.Log);
            return result;
        }

        //очистка хвостов по списку кодов
        public override int CleanTails(InvokeArgs filter)
        {
            // Uses the same return codes as CleanTailsByDate: -1 when the list is absent, -2 when
            // the argument is missing or not a RowCollection, 0 when the list is empty, otherwise
            // the total removed.
            if (!filter.Contains(LIST_TO_DELETE))
            {
                Log.Write("no List parameter in input");
                return -1;
            }

            RowCollection toDeleteList = filter.GetArg(LIST_TO_DELETE) as RowCollection;
            if (toDeleteList == null)
            {
                Log.Write(" List parameter in input is null");
                return -2;
            }

            if (toDeleteList.Count == 0)
            {
                Log.Write(" List parameter in input is empty");
                return 0;
            }

            int result = 0;
            Log.Write($"about to delete {toDeleteList.Count} items", Log.LogType.Log);
            // Each code is truncated in its own try, so one failing code is logged and the rest
            // still run. Example: three codes removing 2, 0 and 1 records give a return of 3.
            for (int index = 0; index < toDeleteList.Count; index++)
            {
                string cisCode = (toDeleteList[index].GetField(FIELD_CIS)).ToString();
                try
                {
                    Log.Write(" deleting tail for >" + cisCode + "< ", Log.LogType.Log);
                    Storage store = Storage.GetByProductGroup(ProductGroup);
                    result += store.TruncateTail(cisCode);
                }
                catch (Exception exp)
                {
                    Log.Write("error truncating tail for " + cisCode);
                    Log.Write(exp);
                }
            }
            Log.Write($"{result} items truncated", Log.LogType.Log);
            return result;
        }

        //Эмитировать и получить список кодов марок для вывода в оборот
        public override RowCollection GetCISList(InvokeArgs filter)
        {
            // The order matters. InternalEmit has already saved the new codes to storage before
            // the local read, so they may appear twice. AddJustEmittedToCISListResult drops those
            // duplicates by CIS value.
            IList<CISInfo> justEmitted = InternalEmit(filter);
            List<CISInfo> result = GetCISListFromLocalStorage(filter);
            AddJustEmittedToCISListResult(result, justEmitted);

            return Convertor.Instance.ConvertCollection(result);
        }

        //Запросить коды марок на эмиссию
        public override string RequestCIS(InvokeArgs req)
        {
            // The request document is sent first. Device id and order date are stamped only
            // afterwards, so they are recorded locally and not passed to Service.RequestCIS.
            var documentForSave = CreateRequestDocument(req);

            Service.RequestCIS(documentForSave);
            DeviceInfo deviceInfo = null;
            // With no server session, or a session without device info, OrderDeviceId keeps
            // whatever CreateRequestDocument set.
            ServerSession ss = ServerSession.Get();
            if (ss != null)
            {
                deviceInfo = ss.DeviceInfo;
            }
            if (deviceInfo != null)
                documentForSave.OrderDeviceId = deviceInfo.DeviceId;
            documentForSave.OrderDate = DateTime.Now;

            Storage store = Storage.GetByProductGroup(ProductGroup);
            // The local copy is saved only after RequestCIS returns. An exception from the send
            // leaves storage unchanged.
            store.UpdateCISRequest(documentForSave);

            return documentForSave.OrderId;
        }

        //Создать документ ввод в оборот
        public override string CirculationIN(InvokeArgs doc)
        {
            // Each circulation variant builds its document through a base helper, sends it, and
            // returns the service's reply string unchanged.
            DocumentCirculationIn document = CreateCirculationIn(doc);
            return Service.SendDocument(document);
        }

        //Создать документ ввод в оборот в результате импорта
        public override string CirculationINImport(InvokeArgs doc)
        {
            var documentForSave = CreateCirculationInImport(doc);
            return Service.SendDocument(documentForSave);
        }

        //Создать документ ввод в оборот в результате импорта ФТС
        public override string CirculationINImportFTS(InvokeArgs doc)
        {
            var documentForSave = CreateCirculationInImportFTS(doc);
            return Service.SendDocument(documentForSave);
        }

        public override void CheckConnectionISMP(InvokeArgs invokeArgs)
        {
            // A "URL" argument switches to a one-off check with the caller's settings. Without it,
            // the configured shared service is checked.
            if (invokeArgs.Contains("URL"))
            {
                CheckISMPConnectionWithParams(invokeArgs);
            }
            else
            {
                _service.CheckConnection();
            }
        }

        public override void CheckConnectionSUZ(InvokeArgs invokeArgs)
        {
            if (invokeArgs.Contains("URL"))
            {
                CheckSUZConnectionWithParams(invokeArgs);
            }
            else
            {
                // Without explicit parameters, the SUZ check uses a fixed timeout value of 3000.
                _service.CheckSUZConnection(3000);
            }
        }

        public override string Aggregation(InvokeArgs invokeArgs)
        {
            // The aggregation and remains operations follow one pattern: build the document from
            // the arguments with a base helper, send it through _service, and return the reply.
            DocumentAggregation document = CreateAggregation(invokeArgs);
            return _service.SendDocument(document);
        }

        public override string Disaggregation(InvokeArgs invokeArgs)
        {
            DocumentDisaggregation document = CreateDisaggregation(invokeArgs);
            return _service.SendDocument(document);
        }

        public override string Reaggregation(InvokeArgs invokeArgs)
        {
            DocumentReaggregation document = CreateReaggregation(invokeArgs);
            return _service.SendDocument(document);
        }

        public override string RemainsInfoSend(InvokeArgs invokeArgs)
        {
            var document = CreateRemainsInfo(invokeArgs);
            return _service.SendDocument(document);
        }

        public override string RemainsCirculationIn(InvokeArgs invokeArgs)
        {
            var document = CreateRemainsCirculationIn(invokeArgs);
            return _service.SendDocument(document);
        }

        public override RowCollection GetRemainsDocList(InvokeArgs invokeArgs)
        {
            // Asks for the 50 most recently changed remains-description documents, newest status
            // change first.
            var request = new DocumentListRequest()
            {
                DocumentType = DocumentType.OST_DESCRIPTION,
                Limit = 50,
                Order = SortOrder.DESC,
                OrderColumn = OrderColumnName.statusChangeDate
            };

            var responses = _service.GetDocumentList(request);
            Log.Write("GetRemainsDocList result^Count" + (responses?.Count ?? 0).ToString(), Log.LogType.Log);

            var documents = new List<DocumentBase>();
            // A null list returns an empty RowCollection. The log line above already counts it as
            // 0.
            if (responses == null)
                return new RowCollection();
            foreach (var response in responses)
            {
                Log.Write("GetRemainsDocList result^DocumentStatus" + response.DocumentStatus.ToString(), Log.LogType.Log);
                // Any document not yet ACCEPTED or PROCESSING_ERROR is fetched again in full by
                // number, since its list entry may be out of date. If that fetch returns null, the
                // list entry is kept.
                if (response.DocumentStatus != DocumentStatus.ACCEPTED && response.DocumentStatus != DocumentStatus.PROCESSING_ERROR)
                {
                    var freshDoc = _service.GetDocument(response.Number);
                    if (freshDoc != null)
                        documents.Add(freshDoc);
                    else
                        documents.Add(response);

                    continue;
                }
                    
                // A settled remains document is also fetched again when any product lacks a GTIN
                // or has an UNKNOWN gender or release method. These are fields the list entry may
                // not have filled.
                if (response is DocumentRemainsInfo remainDoc)
                {
                    if (remainDoc.Products != null)
                    {
                        if (remainDoc.Products.Any(
                            x => string.IsNullOrEmpty(x.Gtin) ||
                            x.ProductGender == RamainGender.UNKNOWN ||
                            x.ReleaseMethod == ReleaseMethod.UNKNOWN))
                        {
                            var freshDoc = _service.GetDocument(response.Number);
                            if (freshDoc != null)
                                documents.Add(freshDoc);
                            else
                                documents.Add(response);

                            continue;
                        }
                    }
                }

                // Documents that are neither unsettled nor incomplete are used exactly as the list
                // returned them.
                documents.Add(response);
            }

            return Convertor.Instance.ConvertCollection(documents);
        }

        public override void CheckSign(InvokeArgs invokeArgs)
        {
            // Reads the certificate thumbprint from the arguments, so the check does not depend on
            // the configured thumbprints.
            string certThmp = invokeArgs.GetString(FIELD_CERT_THUMB);
            _service.CheckSign(certThmp);
        }

        public override Row GetDocumentStatusISMP(InvokeArgs invokeArgs)
        {
            string docId = GetDocId(invokeArgs);
            // The document is looked up by its id and converted as a whole. Its status is read
            // from the converted row.
            var result = _service.GetDocument(docId);
            return Convertor.Instance.Convert(result, null);
        }

        #region ISMP helpers
        protected string GetDocId(InvokeArgs invokeArgs)
        {
            // A DocId that is missing or not a string becomes null through "as", and is rejected
            // together with an empty one. The error is logged, then thrown.
            string docId = invokeArgs["DocId"] as string;
            if (string.IsNullOrEmpty(docId))
            {
                Log.Write("Невозможно определить статус документа, идентификатор которого null или пустая строка.", Log.LogType.Error);
                throw new MarcyroniaException("Невозможно определить статус документа, идентификатор которого null или пустая строка.");
            }

            return docId;
        }
        #endregion

        #region ISMP helpers
        private void CheckISMPConnectionWithParams(InvokeArgs invokeArgs)
        {
            try
            {
                // A temporary ISMPService built only from the arguments, so the shared service's
                // URL and certificate are not changed by a test.
                ISMPService service = new ISMPService()
                {
                    BaseUrl = invokeArgs.GetString("URL"),
                    CertificateThumb = invokeArgs.GetString(FIELD_CERT_THUMB),
                };

                service.AuthRequestRandomData(invokeArgs.GetInt("Timeout"));
            }
            catch (Exception exc)
            {
                // Any failure is rethrown as a plain Exception. Its message is the localized
                // prefix followed by the original message.
                throw new Exception(LR.Get("Ошибка подключения к ИС МП.") + exc.Message);
            }
        }
        #endregion

        private void CheckSUZConnectionWithParams(InvokeArgs invokeArgs)
        {
            try
            {
                // A temporary service built from the arguments, so testing other SUZ settings does
                // not overwrite the shared ones.
                ISMPGeneralService service = new ISMPGeneralService()
                {
                    SUZConnectionURL = invokeArgs.GetString("URL"),
                    SUZClientToken = invokeArgs.GetString("Token"),
                    SUZOmsId = invokeArgs.GetString("OmsId"),
                    SUZCertificateThumb = invokeArgs.GetString(FIELD_CERT_THUMB),
                    SUZConnectionId = invokeArgs.GetString("ConnId"),
                    SUZAuthConnectionURL = invokeArgs.GetString("SUZAuthURL")
                };
                
                // An empty connection id or auth URL is replaced with fixed fallback values before
                // the check runs.
                if (string.IsNullOrEmpty(service.SUZConnectionId))
                {
                    service.SUZConnectionId = "YOUR-SUZ-CONNECTION-ID";
                }
                if (string.IsNullOrEmpty(service.SUZAuthConnectionURL))
                {
                    service.SUZAuthConnectionURL = "https://demo.lp.crpt.tech";
                }
                
                // The signing service is not among the arguments, so the one already configured on
                // this connector is copied in.
                service.SetUriSignService(UriSignService);

                service.CheckSUZConnection(invokeArgs.GetInt("Timeout"));
            }
            catch (Exception exc)
            {
                throw new Exception(LR.Get("Ошибка подключения к СУЗ.") + exc.Message);
            }
        }

        /// <summary>
        /// The same object as _service, typed as IGeneralService. Calls through either reach the
        /// same settings.
        /// </summary>
        private IGeneralService Service
        {
            get
            {
                return _service;
            }
        }

        private IList<CISInfo> ConvertCISInfoFromSuzInfoList(IList<SUZPoolStatus> suzList)
        {
            List<CISInfo> result = new List<CISInfo>();

            // A null pool list gives an empty list. Each pool's codes are appended in order, so
            // every emitted code in every pool becomes one CISInfo.
            if (suzList == null)
                return result;

            foreach (var item in suzList)
            {
                result.AddRange(ConvertSuzToCIS(item));
            }

            return result;
        }

        private IList<CISInfo> ConvertSuzToCIS(SUZPoolStatus ps)
        {
            List<CISInfo> result = new List<CISInfo>();

            if (ps == null)
                return result;

            // The order request is read from storage once per pool, not once per code. With an
            // empty OrderId, or no stored request, EmissionType is left at its default.
            if (ps.EmittedCodes != null)
            {
                CISOrderConnectorDocument orderDoc = null;
                if (!string.IsNullOrEmpty(ps.OrderId))
                {
                    Storage store = Storage.GetByProductGroup(ProductGroup);
                    orderDoc = store.GetCISRequest(ps.OrderId);
                }

                foreach (var item in ps.EmittedCodes)
                {
                    CISInfo ci = new CISInfo();
                    ci.OrderId = ps.OrderId;
                    ci.OrderLineId = ps.OrderLineId;
                    ci.FullCIS = item;
                    ci.GTIN = ps.GTIN;
                    ci.Status = CISStatus.EMITTED;
                    // FullCIS keeps the code as received, while CIS holds its truncated,
                    // normalized form. CIS is the key AddJustEmittedToCISListResult uses to
                    // compare codes.
                    ci.CIS = Utils.GetTruncteNormalizeCIS(item);
                    // The emission date is the local conversion time in UTC, not a time reported
                    // by the service.
                    ci.EmissionDate = DateTime.UtcNow;
                    ci.TNVedEaesGroup = ps.TNVED;
                    if (orderDoc != null)
                    {
                        // The release method maps to an emission type shifted by one. A release
                        // method whose integer value is 2 gives the EmissionType with value 3.
                        ci.EmissionType = (EmissionType)((int)orderDoc.ReleaseMethodType + 1);
                    }
                    result.Add(ci);
                }
            }
            return result;
        }

        private IList<CISInfo> InternalEmit(InvokeArgs filter)
        {
            try
            {
                // -1 marks an absent count or day limit. Both arguments must hold boxed ints,
                // because the casts unbox them directly.
                int quantity = -1;
                int dayBefore = -1;
                if (filter.Contains(FIELD_ORDER_DOC_COUNT))
                {
                    quantity = (int)filter[FIELD_ORDER_DOC_COUNT];
                }
                if (filter.Contains(FIELD_ORDER_DOC_DAY_BEFORE))
                {
                    dayBefore = (int)filter[FIELD_ORDER_DOC_DAY_BEFORE];
                }

                IList<CISInfo> resultList = null;

                // The buffer id is created before emission, so codes received but not yet stored
                // can be recovered under it if a later step fails.
                string bufferID = EmergencyState.NewId(PathConfiguration.DocumentsPath);
                try
                {
                    IList<SUZPoolStatus> listSuz = _suzEmissionService.EmitCISProcess(_service, dayBefore, quantity, bufferID);
                    // Codes recovered from earlier interrupted runs for this product group are
                    // merged into the new results, so they get saved along with them.
                    SUZPoolStatus searchLostedItems = EmergencyState.LoadRecoveredItems(PathConfiguration.DocumentsPath, ProductGroup.ToString());
                    _suzEmissionService.CombineLists(listSuz, searchLostedItems);
                    resultList = ConvertCISInfoFromSuzInfoList(listSuz);
                }
                catch (EmergencyStateException emEx)
                {
                    // An emergency failure during emission registers the buffer id with
                    // EmergencyState and returns no codes. The buffer is not cleaned.
                    EmergencyState.Enter(emEx, bufferID);
                    return new List<CISInfo>();
                }
                catch (Exception exp)
                {
                    Log.Write("Ошибка при эмитированни кодов марок.", exp, Log.LogType.Error);
                    return new List<CISInfo>();
                }

                try
                {
                    Storage store = Storage.GetByProductGroup(ProductGroup);
                    // The buffer is cleaned only after UpdateCIS and the backup succeed. A backup
                    // runs only when at least one code was stored.
                    store.UpdateCIS(resultList);
                    if (resultList != null && resultList.Count > 0)
                        store.Backup();
                    EmergencyState.CleanBuffer(bufferID);
                    return resultList;
                }
                catch (EmergencyStateException emEx)
                {
                    EmergencyState.Enter(emEx, bufferID);
                    return new List<CISInfo>();
                }
            }
            catch (Exception exp)
            {
                Log.Write("Ошибка при эмитированни и сохранении кодов марок.", exp, Log.LogType.Error);
                return new List<CISInfo>();
            }
        }

        private void UpdateLocalStorageByISMPDateOnly(InvokeArgs filter)
        {
            try
            {
                // Does nothing without a start date. Otherwise it pulls the remote code list from
                // that date, converted to UTC, and writes it into local storage. Errors are logged
                // and swallowed.
                if (filter == null || !filter.Contains(FIELD_DATE_FROM))
                    return;

                CISListRequest request = new CISListRequest();
                DateTime dateTimeForRequest = ((DateTime)filter[FIELD_DATE_FROM]).ToUniversalTime();
                request.DateFrom = dateTimeForRequest;

                IList<CISInfo> codes = Service.GetCISList(request);
                Storage store = Storage.GetByProductGroup(ProductGroup);
                store.UpdateCIS(codes);
            }
            catch (Exception exp)
            {
                Log.Write("Ошибка обновления локального хранилища данными ГИС МТ.", exp, Log.LogType.Error);
            }
        }

        //Получить список кодов марок из локального хранилища последнее время
        private List<CISInfo> GetCISListFromLocalStorage(InvokeArgs filter)
        {
            try
            {
                List<CISInfo> result = new List<CISInfo>();

                // A null filter returns an empty list, and GetCISList then returns only the
                // just-emitted codes.
                if (filter == null)
                    return result;

                //пришел фильтр, добавляем выборку from-to
                CISListRequest request = new CISListRequest();
                if (filter.Contains(FIELD_DATE_FROM))
                {
                    request.DateFrom = ((DateTime)filter[FIELD_DATE_FROM]).ToUniversalTime();
                }
                if (filter.Contains(FIELD_EMISSION_TYPE))
                {
                    // The emission type argument is parsed from its string form, so it may arrive
                    // as an enum value or as its name. An unknown name throws, and the outer catch
                    // turns that into an empty result.
                    EmissionType emissionTypeFilter = (EmissionType)Enum.Parse(typeof(EmissionType), filter[FIELD_EMISSION_TYPE].ToString());
                    request.EmissionType = emissionTypeFilter;
                }

                // Each status flag that is present and true adds that status's stored codes,
                // filtered by the same date and emission type. Codes from several flags are
                // concatenated.
                if (filter.Contains(FIELD_CIS_EMITTED) && filter.GetBool(FIELD_CIS_EMITTED))
                {
                    IList<CISInfo> codes = Storage.GetByProductGroup(ProductGroup).GetCISList(
                        CISStatus.EMITTED.ToString(),
                        request.DateFrom,
                        request.EmissionType);
                    if (codes != null)
                    {
                        result.AddRange(codes);
                    }                        
                }
                if (filter.Contains(FIELD_CIS_INTRODUCED) && filter.GetBool(FIELD_CIS_INTRODUCED))
                {
                    IList<CISInfo> codes = Storage.GetByProductGroup(ProductGroup).GetCISList(
                        CISStatus.INTRODUCED.ToString(),
                        request.DateFrom,
                        request.EmissionType);
                    if (codes != null)
                    {
                        result.AddRange(codes);
                    }
                }
                if (filter.Contains(FIELD_CIS_RETIRED) && filter.GetBool(FIELD_CIS_RETIRED))
                {
                    IList<CISInfo> codes = Storage.GetByProductGroup(ProductGroup).GetCISList(
                        CISStatus.RETIRED.ToString(),
                        request.DateFrom,
                        request.EmissionType);
                    if (codes != null)
                    {
                        result.AddRange(codes);
                    }

                }

                // Fallback when the flags found nothing. If the start date is within the last
                // year, emitted codes are returned. Example: with no flags set and a start date
                // one month ago, every EMITTED code since then is returned.
                if (result.Count == 0 &&  request.DateFrom > DateTime.Now.AddYears(-1))
                {
                    IList<CISInfo> codes = Storage.GetByProductGroup(ProductGroup).GetCISList(
                        CISStatus.EMITTED.ToString(),
                        request.DateFrom,
                        request.EmissionType);
                    if (codes != null)
                    {
                        Log.Write($"Возвращаю {codes.Count} записей", Log.LogType.Log);
                        result.AddRange(codes);
                    }                        
                    else
                        Log.Write($"Не найдено записей", Log.LogType.Log);
                }

                return result;
            }
            catch (Exception exp)
            {
                // Any storage or argument error is logged and reported as an empty list, not
                // thrown.
                Log.Write("Ошибка получения данных из локального хранилища.", exp, Log.LogType.Error);
                return new List<CISInfo>();
            }
        }

        private void AddJustEmittedToCISListResult(List<CISInfo> result, IList<CISInfo> justEmitted)
        {
            if (justEmitted != null && justEmitted.Count > 0)
            {
                foreach (var cis in justEmitted)
                {
                    // Codes without a CIS value are skipped. Because result grows inside the loop,
                    // duplicates within justEmitted itself are also added only once.
                    if (string.IsNullOrEmpty(cis.CIS))
                        continue;

                    if (!result.Any(x => x.CIS == cis.CIS))
                        result.Add(cis);
                }
            }
        }

        public override string ReportUtilisations(InvokeArgs list)
        {
            // The utilization report is built from the arguments through ProductGroup's
            // CreateUtilizationReport, and the service's reply string is returned.
            return _service.ReportUtilization(ProductGroup.CreateUtilizationReport(list));
        }

        public override Tuple<string, string> UtilisationReportState(InvokeArgs ReportId)
        {
            // Only the REPORT_ID argument is read. The pair comes back from the service unchanged.
            return _service.GetReportStateOrTicket(ReportId.GetString(REPORT_ID));
        }

        public override RegistrationResponce intGetConnectionId(RegistrationRequest request,string regID, string authUrl, string certThmb, string suzomsID)
        {
            // These assignments stay on the shared service after the call, so later SUZ and ISMP
            // calls use this auth URL, OMS id and thumbprint.
            _service.SUZAuthConnectionURL = authUrl;
            _service.SUZOmsId = suzomsID;
            _service.ISMPCertificateThumb = certThmb;
            _service.SUZCertificateThumb = certThmb;

            return _service.GetConnectionId(request, regID);
        }
    }
}
