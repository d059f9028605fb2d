/*
 * Emulates a marking-code connector entirely in memory, with no calls to outside services.
 * RequestCIS (and GenerateRandomCISList) create code records in _cisList. CirculationIN marks
 * those records as introduced, the CleanTails methods cut the crypto tail off their full codes,
 * and GetCISList returns matching records and then removes them. RemainsInfoSend stores remains
 * documents in _remainsList for GetRemainsDocList to return. Most other operations only return a
 * fresh GUID or a fixed success value, and the lists live only as long as the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Collections;
using Alnotor.Connectivity.Marcyronia.DB;
using Alnotor.Marcyronia;
using Alnotor.Marcyronia.General;
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.General.GeneralModel.CISProduct;
using Alnotor.Marcyronia.General.GeneralModel.Documents;
using Alnotor.Marcyronia.SUZ.SUZV3;
using RemainInfoSend = Alnotor.Marcyronia.General.GeneralModel.Documents.DocumentRemainsInfo;
using Alnotor.Warehouse;
using DocumentType = Alnotor.Marcyronia.General.GeneralModel.DocumentType;

namespace Alnotor.Connectivity.Marcyronia
{
    /// <summary>
    /// Keeps its state in instance fields without locking, so each connector instance has its own
    /// set of codes, remains documents and report ids.
    /// </summary>
    public class MarcyroniaConnectorCoreTest : MarcyroniaConnectorCoreBase
    {
        #region Implemented Methods

        /// <summary>
        /// Has an empty body, so the check never throws whatever arguments it gets.
        /// </summary>
        public override void CheckConnectionISMP(InvokeArgs invokeArgs)
        {

        }

        /// <summary>
        /// Has an empty body, like the other connection check, so it never throws.
        /// </summary>
        public override void CheckConnectionSUZ(InvokeArgs invokeArgs)
        {

        }

        /// <summary>
        /// Each row holds a barcode, a product name and a third value. GenerateRandomCISList reads
        /// only the first two, through the rows that CreateDemoListData keeps.
        /// </summary>
        private static string[][] TEST_DATA = new string[][]
        {
            new string[] { "04650075190135", "Ботильоны Marco Tozzi", "310000020" },
            new string[] { "04650075190142", "Кроссовки Dino Albat", "310000003" },
            new string[] { "04650075190159", "Ботинки Dino Albat", "310000003" },
            new string[] { "04650075190166", "Женские кроссовки Kylie", "310000039" },
            new string[] { "04650075190173", "Женские кроссовки Kylie, розовые, 35", "310000039" },
            new string[] { "04650075190180", "Женские кроссовки Kylie, розовые, 36", "310000039" },
            new string[] { "04650075190197", "Женские кроссовки Kylie, розовые, 37", "310000039" },
            new string[] { "04650075190203", "Женские кроссовки Kylie, розовые, 38", "310000039" },
            new string[] { "04650075190210", "Женские кроссовки Kylie, розовые, 39", "310000039" },
            new string[] { "04650075190227", "Женские кроссовки Kylie, розовые, 40", "310000039" },
            new string[] { "04650075190234", "Женские кроссовки Kylie, белые", "310000039" }
        };

        /// <summary>
        /// Written over the first four characters of every generated crypto tail in CreateDemoCIS.
        /// </summary>
        const string DEMO_STRING = "demo";

        private List<CISInfo> _cisList = new List<CISInfo>();
        private List<RemainInfoSend> _remainsList = new List<RemainInfoSend>();
        /// <summary>
        /// Counter for remains GTINs, shared across RemainsInfoSend calls; it starts at 1 and is
        /// never reset.
        /// </summary>
        private int _remainsProdictCount = 1;

        public MarcyroniaConnectorCoreTest()
        {
        }

        /// <summary>
        /// Returns -1 when the list argument is absent, -2 when it is not a List&lt;string&gt;, 0
        /// for an empty list, and otherwise the number of matches trimmed.
        /// </summary>
        public override int CleanTails(InvokeArgs filter)
        {
            // Проверить, что присутствует поле LIST_TO_DELETE
            if (!filter.Contains(LIST_TO_DELETE)) 
                return -1;

            // Проверить, что массив не нулевой
            var cisList = filter.GetArg(LIST_TO_DELETE) as List<string>;
            // The "as" cast also yields null when the argument exists but has another type, so
            // that case returns -2 as well.
            if (cisList is null)
                return -2;

            // Если в массиве 0 элементов - ничего не делаем
            if (cisList.Count == 0)
                return 0;

            int procesedCISCount = 0;

            // Matching is by exact short CIS value. A code listed twice is trimmed twice and
            // counted twice.
            foreach (var cis in cisList)
            {
                foreach (var c in _cisList)
                {
                    if (c.CIS == cis)
                    {
                        // Drops the first CisConstLength (10) characters, so a 40-character full
                        // code becomes 30 characters. A code shorter than 10 characters makes
                        // Substring throw.
                        c.FullCIS = c.FullCIS.Substring(CisConstLength);
                        ++procesedCISCount;
                    }
                }
            }

            return procesedCISCount; // успешно обработано
        }

        /// <summary>
        /// тест на закрытие списка КМ для использования
        /// </summary>
        /// <param name="filter">фильтр (дата для выбора КМ)</param>
        /// <returns>статус (неуспешно/успешно но без вывода / успешно с выводом)</returns>
        public override int CleanTailsByDate(InvokeArgs filter)
        {
            // Проверить, что присутствует поле DATE_TO_DELETE
            if (!filter.Contains(DATE_TO_DELETE)) return -1;

            // Проверить, что дата задана
            var dateStr = (DateTime?)filter.GetArg(DATE_TO_DELETE);
            // A missing date returns -2 and DateTime.MinValue returns 0, both before any record is
            // touched.
            if (dateStr is null) return -2;

            // Если дата минимальная - ничего не делаем
            if (dateStr == DateTime.MinValue) return 0;

            int updatedCisCount = 0;

            foreach (var cis in _cisList)
            {
                // Includes records emitted on or before the date. Records with no EmissionDate
                // compare false and are skipped.
                if (cis.EmissionDate <= dateStr)
                {
                    // Cuts the same 10-character prefix as CleanTails, so calling either method
                    // again shortens the code again.
                    cis.FullCIS = cis.FullCIS.Substring(CisConstLength);
                    ++updatedCisCount;
                }
            }

            return updatedCisCount;
        }

        /// <summary>
        /// Длина префикса КМ
        /// </summary>
        private int CisConstLength { get; } = 10;

        /// <summary>
        /// Получить список информации по КМ по фильтру
        /// </summary>
        /// <param name="filter">
        ///     <para>Пользовательский фильтр</para>
        ///     <para>FIELD_CIS_EMITTED - эмитированные</para>
        ///     <para>FIELD_CIS_INTRODUCED - введеные в оборот</para>
        ///     <para>FIELD_CIS_RETIRED - выведенные из оборота</para>
        ///     <para>FIELD_DATE_FROM - от даты эмиссии</para>
        ///     <para>FIELD_EMISSION_TYPE - тип эмиссии</para>
        /// </param>
        /// <returns></returns>
        public override RowCollection GetCISList(InvokeArgs filter)
        {
            // Works on a copy, so the filtering below never changes _cisList until the final
            // removal loop.
            List<CISInfo> result = _cisList.ToList();
            List<CISInfo> emittedList = null;
            List<CISInfo> introducedList = null;
            List<CISInfo> retiredList = null;

            // Each status flag must be both present and true to select its status. With no flag
            // set, every record passes this stage.
            if (filter.Contains(FIELD_CIS_EMITTED) && filter.GetBool(FIELD_CIS_EMITTED))
            {
                emittedList = result.Where(x => x.Status == CISStatus.EMITTED).ToList();
            }
            if (filter.Contains(FIELD_CIS_INTRODUCED) && filter.GetBool(FIELD_CIS_INTRODUCED))
            {
                introducedList = result.Where(x => x.Status == CISStatus.INTRODUCED).ToList();
            }
            if (filter.Contains(FIELD_CIS_RETIRED) && filter.GetBool(FIELD_CIS_RETIRED))
            {
                retiredList = result.Where(x => x.Status == CISStatus.RETIRED).ToList();
            }

            // Joins the selected status groups in the order emitted, introduced, retired. For
            // example, with EMITTED and RETIRED set, the result is all emitted records followed by
            // all retired ones.
            if (emittedList != null || introducedList != null || retiredList != null)
            {
                List<CISInfo> temp = null;
                if (emittedList != null)
                {
                    temp = emittedList;
                }
                if (introducedList != null)
                {
                    if (temp is null)
                    {
                        temp = introducedList;
                    }
                    else
                    {
                        // temp is the freshly built emittedList, so appending to it cannot affect
                        // _cisList.
                        temp.AddRange(introducedList);
                    }
                }
                if (retiredList != null)
                {
                    if (temp is null)
                    {
                        temp = retiredList;
                    }
                    else
                    {
                        temp.AddRange(retiredList);
                    }
                }
                result = temp;
            }

            // The date bound is strict: a record emitted exactly at FIELD_DATE_FROM is excluded,
            // and so is a record with no date.
            if (filter.Contains(FIELD_DATE_FROM))
            {
                var datefrom = (DateTime)filter[FIELD_DATE_FROM];
                result = result.Where(x => x.EmissionDate.HasValue && x.EmissionDate.Value > datefrom)
                    .ToList();
            }
            if (filter.Contains(FIELD_EMISSION_TYPE))
            {
                // The argument is parsed from its string form, so an enum name or a number both
                // work. An unknown value makes Enum.Parse throw.
                var type = (EmissionType)Enum.Parse(typeof(EmissionType), filter[FIELD_EMISSION_TYPE].ToString());
                result = result.Where(x => x.EmissionType.HasValue && x.EmissionType.Value == type)
                    .ToList();
            }
            //тут тестюем угон
            foreach (var row in result)
            {
                row.Status = CISStatus.UNKNOWN;
                _cisList.Remove(row);
            }
            return Convertor.Instance.ConvertCollection(result);
        }

        /// <summary>
        /// Builds the order document through the base class and adds CodeQuantity new EMITTED
        /// records per product to _cisList. The returned GUID is not linked to those records.
        /// </summary>
        public override string RequestCIS(InvokeArgs req)
        {
            // Сформировать документ заказа КМ
            CISOrderConnectorDocument dbDoc = CreateRequestDocument(req);

            if (dbDoc.Products != null)
            {
                foreach (var product in dbDoc.Products)
                {
                    // Сгенерировать КМ по заказанному количеству
                    for (int i = 0; i < product.CodeQuantity; ++i)
                    {
                        // Создать новый продукт
                        CISInfo posInfo = new CISInfo();
                        posInfo.FullCIS = CreateDemoCIS(product.GTIN);
                        // The short CIS is derived from the full code, and it is the key that
                        // CleanTails and CirculationIN match on.
                        posInfo.CIS = ProductGroup.GetTruncatedCode(posInfo.FullCIS);
                        posInfo.CISType = CISType.PRINTED;
                        posInfo.EmissionDate = DateTime.Now;
                        // Maps the release method to the emission type by underlying value plus
                        // one. For example, a release method stored as 0 gives the emission type
                        // whose value is 1.
                        posInfo.EmissionType = (EmissionType)((int)dbDoc.ReleaseMethodType + 1);
                        posInfo.GTIN = product.GTIN;
                        posInfo.MarkingType = MarkingType.PRODUCT;
                        posInfo.OwnerInn = INN;
                        posInfo.ProductName = $"Продукт {product.GTIN}";
                        posInfo.Status = CISStatus.EMITTED;
                        posInfo.TNVedEaesGroup = "6401";
                        posInfo.TNVedEaes = $"{posInfo.TNVedEaesGroup}100000";

                        // Добавить новый продукт в список всех КМ
                        _cisList.Add(posInfo);

                    }
                }
            }

            return  Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Only records already in _cisList change to INTRODUCED. Document lines whose CIS is
        /// unknown are skipped silently.
        /// </summary>
        public override string CirculationIN(InvokeArgs doc)
        {
            var inDoc = CreateCirculationIn(doc);
            if (inDoc.Products != null)
            {
                foreach (var item in inDoc.Products)
                {
                    // FirstOrDefault updates only the first record with that CIS, even if codes
                    // happen to repeat.
                    var cisObj = _cisList.FirstOrDefault(x => x.CIS == item.CIS);
                    if (cisObj != null)
                    {
                        cisObj.Status = CISStatus.INTRODUCED;
                    }
                }
            }

            return Guid.NewGuid().ToString();

        }

        /// <summary>
        /// Uses the same path as CirculationIN, so imported codes are also marked INTRODUCED.
        /// </summary>
        public override string CirculationINImport(InvokeArgs doc)
        {
            return CirculationIN(doc);
        }

        public override string CirculationINImportFTS(InvokeArgs doc)
        {
            // The built document is not stored or used, so this call has no effect on the
            // in-memory lists.
            var inFTSDoc = CreateCirculationInImportFTS(doc);
            return Guid.NewGuid().ToString();
        }

        public override string Aggregation(InvokeArgs invokeArgs)
        {
            return Guid.NewGuid().ToString();
        }

        public override string Disaggregation(InvokeArgs invokeArgs)
        {
            return Guid.NewGuid().ToString();
        }

        public override string Reaggregation(InvokeArgs invokeArgs)
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Marks every remains document as checked successfully and stores it, so GetRemainsDocList
        /// returns it later.
        /// </summary>
        public override string RemainsInfoSend(InvokeArgs invokeArgs)
        {
            RemainInfoSend doc = CreateRemainsInfo(invokeArgs);

            // Cгенерировать случайные данные
            doc.Number = Guid.NewGuid().ToString();
            doc.DocumentType = DocumentType.OST_DESCRIPTION;
            doc.DocumentStatus = DocumentStatus.CHECKED_OK;

            if (doc.Products != null)
            {
                foreach (var p in doc.Products)
                {
                    // Post-increment: the first product in the instance gets index 1, the next
                    // gets 2, and so on across calls.
                    int prodIndex = _remainsProdictCount++;

                    string baseGtin = "02900000000000";
                    string postfix = prodIndex.ToString();
                    // Replaces the trailing digits of the 14-digit base with the index. For
                    // example, index 7 gives "02900000000007" and index 123 gives
                    // "02900000000123".
                    string resultGtin = baseGtin.Substring(0, baseGtin.Length - postfix.Length) + postfix;

                    p.Gtin = resultGtin;
                }
            }

            _remainsList.Add(doc);

            return doc.Number;
        }

        public override string RemainsCirculationIn(InvokeArgs invokeArgs)
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Returns every remains document sent so far in this instance, with no filtering.
        /// </summary>
        public override RowCollection GetRemainsDocList(InvokeArgs invokeArgs)
        {
            return Convertor.Instance.ConvertCollection(_remainsList);
        }

        /// <summary>
        /// Has an empty body, so signature checks always pass.
        /// </summary>
        public override void CheckSign(InvokeArgs invokeArgs)
        {
        }

        /// <summary>
        /// Сформировать демо КМ
        /// </summary>
        /// <param name="gtin">Код продукта</param>
        private string CreateDemoCIS(string gtin)
        {
            // Дополнить GTIN до 14 символов
            gtin = gtin.PadLeft(14, '0');

            // Сгенерировать серийный номер
            string serial = ProductGroup.GetEmulatedSerial();

            // Сгенерировать крипто-подпись из примера
            var bytes = System.Convert.FromBase64String(ProductGroup.GetSampleCryptoTail());
            // A GUID gives 16 bytes, so at most the first 16 bytes of the sample tail are replaced
            // and any later bytes keep the sample values.
            var uniqueData = Guid.NewGuid().ToByteArray();
            for (int i = 0; i < bytes.Length && i < uniqueData.Length; ++i)
            {
                bytes[i] = uniqueData[i];
            }

            var cryptoTailBase64 = System.Convert.ToBase64String(bytes);
            // The encoded tail must be at least four characters long, because its start is
            // replaced by DEMO_STRING while the total length stays the same.
            cryptoTailBase64 = DEMO_STRING + cryptoTailBase64.Substring(DEMO_STRING.Length);

            return ProductGroup.CombineDemoCis(gtin, serial, cryptoTailBase64);
        }

        /// <summary>
        /// Заполнить начальные данные
        /// </summary>
        void GenerateRandomCISList()
        {
            // Timestamps count backwards, so the first record is the newest and each later one is
            // one second older.
            DateTime currTime = DateTime.Now;

            // создать список для демо КМ
            List<List<string>> testData = CreateDemoListData();
            // сгенерировать по 100 КМ на каждый продукт
            for (int i = 0; i < 100 * testData.Count; ++i)
            {
                var gtin = testData[i % testData.Count][0];
                var posName = testData[i % testData.Count][1];

                // Создать новый продукт
                CISInfo posInfo = new CISInfo();
                posInfo.FullCIS = CreateDemoCIS(gtin);
                posInfo.CIS = ProductGroup.GetTruncatedCode(posInfo.FullCIS);
                posInfo.CISType = CISType.PRINTED;
                posInfo.EmissionDate = currTime;
                // The LOCAL choice uses the full TEST_DATA length (11), not the count of found
                // rows. With all 11 found, i = 0, 11, 22 and so on are LOCAL and the rest FOREIGN;
                // with fewer found, it is no longer the same product each time.
                if (i % TEST_DATA.Length == 0)
                    posInfo.EmissionType = EmissionType.LOCAL;
                else
                    posInfo.EmissionType = EmissionType.FOREIGN;
                posInfo.GTIN = gtin;
                posInfo.MarkingType = MarkingType.PRODUCT;
                posInfo.OwnerInn = INN;
                posInfo.ProductName = posName;
                posInfo.Status = CISStatus.EMITTED;             // во время эмиссии продукт становится эмитированным
                posInfo.TNVedEaesGroup = "6401";
                posInfo.TNVedEaes = $"{posInfo.TNVedEaesGroup}100000"; // 6401100000

                // Добавить новый продукт в список всех КМ
                _cisList.Add(posInfo);

                // Имитируем что за 1 секунду создается 1 КМ
                currTime = currTime.AddSeconds(-1);
            }
        }

        /// <summary>
        /// Проверить данные в демо КМ
        /// </summary>
        List<List<string>> CreateDemoListData()
        {
            // Keeps only the TEST_DATA rows whose barcode matches a product in the warehouse, so
            // GenerateRandomCISList makes codes only for known goods.
            List<List<string>> testDataFix = new List<List<string>>();

            // Попробовать получить продукты
            foreach (string[] info in TEST_DATA)
            {
                string barcode = info[0];
                string productName = info[1];

                try
                {
                    // Search order: product barcode, then the barcode without its first character
                    // (for example, "04650075190135" becomes "4650075190135"), then packing
                    // barcodes in the same two forms.
                    var collectionProdIn = Warehouse.ProductsManager.FindByBarcode(barcode);
                    if (collectionProdIn is null || collectionProdIn.Count <= 0)
                    {
                        collectionProdIn = Warehouse.ProductsManager.FindByBarcode(barcode.Substring(1));
                    }

                    PackedProductCollection collectionProdPacked = null;
                    if (collectionProdIn is null || collectionProdIn.Count <= 0)
                    {
                        // Packing lookups run only when both product lookups come up empty.
                        collectionProdPacked = Warehouse.ProductsManager.FindByPackingBarcode(barcode, false, true);
                        if (collectionProdPacked is null || collectionProdPacked.Count <= 0)
                        {
                            collectionProdPacked = Warehouse.ProductsManager.FindByPackingBarcode(barcode.Substring(1), false, true);
                        }
                    }

                    if ((collectionProdIn is null || collectionProdIn.Count <= 0)
                        && (collectionProdPacked is null || collectionProdPacked.Count <= 0))
                    {
                        // Ничего не нашли, переходим к следующему
                        Log.Write($"Штрихкод {barcode} не найден. Тестовый КМ не будет создан.", Log.LogType.Error);
                        // Unknown barcodes are logged and skipped, so the returned list can be
                        // shorter than TEST_DATA or even empty.
                        continue;
                    }
                    else
                    {
                        // По данным штрихкодам попробуем сгенерировать тестовые КМ, которые потом можно будет проверить.
                        Log.Write($"Штрихкод {barcode} будет добавлен для создания тестовых КМ.", Log.LogType.Error);
                    }

                    // Copies all three columns of the row, including the third value.
                    List<string> smth = new List<string>();                                 
                    foreach (string inf in info)
                    {
                        smth.Add(inf);
                    }
                    testDataFix.Add(smth);
                }
                catch (Exception ex)
                {
                    // A lookup exception also drops the row, and the loop continues with the next
                    // barcode.
                    Log.Write("Ошибка поиска продукта.", ex);
                }
            }
            return testDataFix;
        }

        /// <summary>
        /// сообщить позицию проверки документа
        /// </summary>
        /// <param name="invokeArgs">      
        ///     Обязательный аргумент для заполнения:
        ///     FIELD_DOCUMENT_NUMBER      номер документа
        ///</param>
        /// <returns>Статус документа имеет вид:
        ///     CHECKED_OK               проверен успешно
        ///     CHECKED_NOT_OK           проверен не успешно
        ///     CHECKING_NOT_STARTED     проверка не запущена
        ///     CHECK_ERROR              ошибка проверки
        /// </returns>
        public override Row GetDocumentStatusISMP(InvokeArgs invokeArgs)
        {
            // Always reports CHECKED_OK, whatever document number is passed.
            Row retRow = new Row();
            retRow.SetField("DocumentStatus", "CHECKED_OK");
            return retRow;
        }
        
        /// <summary>
        /// Ignores all its arguments and reports success with a new random connection id each time.
        /// </summary>
        public override RegistrationResponce intGetConnectionId(RegistrationRequest request, string regID, string authUrl, string thmb, string oms)
        {
            return new RegistrationResponce()
            {
                OmsConnection = Guid.NewGuid().ToString(),
                RejectionReason = string.Empty,
                Status = "SUCCESS"
            };
        }

        /// <summary>
        /// Регистрация отчёта о нанесении КМ
        /// </summary>
        /// <param name="list">Параметры вызова</param>
        /// <returns>id отчета о нанесении</returns>
        public override string ReportUtilisations(InvokeArgs list)
        {
            // The id is not recorded here; UtilisationReportState treats any id it has not seen
            // yet as newly sent.
            var id = Guid.NewGuid().ToString();
            return id;
        }

        /// <summary>
        /// Проверка состояния отчета
        /// </summary>
        /// <param name="ReportId">id отчета</param>
        /// <returns>Tuple
        ///     Item1 - статус: SENT - отправлен; PROCESSED - завершен
        ///     Item2 - сообщение об ошибке
        ///</returns>
        public override Tuple<string, string> UtilisationReportState(InvokeArgs ReportId)
        {
            // The first query for an id returns SENT and remembers it. Every later query for that
            // id returns PROCESSED, both with a null error message.
            var id = ReportId.GetString(REPORT_ID);

            // The set is created on first use, so no constructor setup is needed.
            if (usedReportIds == null)
            {
                usedReportIds = new HashSet<string>();
            }

            if (usedReportIds.Contains(id))
            {
                return new Tuple<string, string>("PROCESSED", null);
            }
            else
            {
                usedReportIds.Add(id);
                return new Tuple<string, string>("SENT", null);
            }
        }

        /// <summary>
        /// Ids seen by UtilisationReportState, kept for the life of the instance.
        /// </summary>
        HashSet<string> usedReportIds;

        public override string UtilisationReportReceipts(InvokeArgs invokeArgs)
        {
            // Builds one receipt whose content and signature are fixed placeholder strings, then
            // returns it serialized the same way as a real request body.
            var doc = new ReceiptsDto() { Receipts = new[] { new ReceiptDto() { Content = "Emulated", Signature = "Emulated" } } };

            var requestString = RESTInvokeHelper.Instance.SerializeToString(doc);

            return requestString;
        }

        #endregion
    }
}
