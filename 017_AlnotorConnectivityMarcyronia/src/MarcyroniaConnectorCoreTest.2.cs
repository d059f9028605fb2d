/*
 * Simulates the marking-code connector in memory. RequestCIS generates demo codes into a shared
 * list, CirculationIN marks matching codes as introduced, and GetCISList hands out filtered codes,
 * marking them used and removing them from the list. CleanTails and CleanTailsByDate shorten
 * stored full codes by cutting a fixed prefix. Remains documents get generated GTINs from a
 * running counter and are kept in a second list, which GetRemainsDocList returns. Connection
 * checks, signature checks and aggregation calls do no work, and document requests answer with a
 * fresh GUID, a fixed CHECKED_OK status or a SUCCESS registration.
 */
using Alnotor.Connectivity.Marcyronia.DB;
using Alnotor.Marcyronia;
using Alnotor.Marcyronia.General;
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.General.GeneralModel.CISProduct;
using Alnotor.Marcyronia.General.GeneralModel.CISRequest;
using Alnotor.Marcyronia.General.GeneralModel.Documents;
using Alnotor.Marcyronia.ISMP.ISMPModel;
using Alnotor.Warehouse;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Alnotor.Connectivity.Marcyronia
{
    [SuppressMessage("ReSharper", "CommentTypo")]
    public class MarcyroniaConnectorCoreTest : MarcyroniaConnectorCoreBase
    {
        /// <summary>
        /// Written over the first four characters of both the serial and the base64 tail in
        /// CreateDemoCIS, so those parts of every generated code start with it.
        /// </summary>
        private const string DEMO_STRING = "demo";

        /// <summary>
        /// No connection is made, so this check cannot fail.
        /// </summary>
        public override void CheckConnectionISMP(InvokeArgs invokeArgs)
        {
            return;
        }

        public override void CheckConnectionSUZ(InvokeArgs invokeArgs)
        {
            return;
        }

        #region Тестовая реализация - формирование СУЗ

        /// <summary>
        /// In-memory store shared by the methods below: RequestCIS adds codes, CirculationIN and
        /// both CleanTails methods change them in place, and GetCISList removes what it returns.
        /// </summary>
        private List<CISInfo> _cisList = new List<CISInfo>();
        /// <summary>
        /// Remains documents added by RemainsInfoSend and returned whole by GetRemainsDocList;
        /// nothing here removes them.
        /// </summary>
        private List<RemainInfoSend> _remainsList = new List<RemainInfoSend>();
        /// <summary>
        /// Next number used for a generated remains GTIN; it starts at 1 and grows by one per
        /// product across all calls.
        /// </summary>
        private int _remainsProdictCount = 1;

        public MarcyroniaConnectorCoreTest()
        {
        }

        /// <summary>
        /// Returns -1 when the list argument is absent, -2 when it is not a List&lt;string&gt;, 0
        /// for an empty list, and otherwise the number of stored codes shortened.
        /// </summary>
        public override int CleanTails(InvokeArgs filter)
        {
            if (!filter.Contains(LIST_TO_DELETE))
                return -1;

            var deleteList = filter.GetArg(LIST_TO_DELETE) as List<string>;

            if (deleteList == null)
                return -2;

            if (deleteList.Count == 0)
                return 0;


            var retVal = 0;

            // Each stored code whose short CIS matches loses its first CisConstLength characters;
            // a value repeated in the list matches again, so it is cut and counted again, and
            // values with no stored code add nothing.
            foreach (var cis in deleteList)
            {
                foreach (var i in _cisList)
                {
                    if (i.CIS == cis)
                    {
                        i.FullCIS = i.FullCIS.Substring(CisConstLength);
                        retVal++;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Uses the same return codes as CleanTails, and DateTime.MinValue gives 0; every stored
        /// code emitted at or before the date is shortened and counted.
        /// </summary>
        public override int CleanTailsByDate(InvokeArgs filter)
        {
            if (!filter.Contains(DATE_TO_DELETE))
                return -1;

            var deleteBefore = (DateTime?)filter.GetArg(DATE_TO_DELETE);

            if (deleteBefore == null)
                return -2;
            if (deleteBefore == DateTime.MinValue)
                return 0;

            var retVal = 0;

            foreach (var i in _cisList)
            {
                // This is a lifted comparison: a code with no EmissionDate compares false and is
                // left untouched.
                if (i.EmissionDate <= deleteBefore)
                {
                    i.FullCIS = i.FullCIS.Substring(CisConstLength);
                    retVal++;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Number of leading characters that both CleanTails methods cut from FullCIS.
        /// </summary>
        private int CisConstLength
        {
            get
            {
                return 10;
            }
        }

        /// <summary>
        /// Builds the result from a copy and then removes it from the store, so a returned code is
        /// not returned again by a later call.
        /// </summary>
        public override RowCollection GetCISList(InvokeArgs filter)
        {
            var retVal = _cisList.ToList();

            List<CISInfo> cisEmitted = null;

            // A status flag counts only when its key is present and true; if no flag is set, codes
            // of every status pass this stage.
            if (filter.Contains(FIELD_CIS_EMITTED) && filter.GetBool(FIELD_CIS_EMITTED))
            {
                cisEmitted = retVal.Where(x => x.Status == CISStatus.CIS_EMITTED).ToList();
            }

            List<CISInfo> cisIntroduced = null;

            if (filter.Contains(FIELD_CIS_INTRODUCED) && filter.GetBool(FIELD_CIS_INTRODUCED))
            {
                cisIntroduced = retVal.Where(x => x.Status == CISStatus.CIS_INTRODUCED).ToList();
            }

            List<CISInfo> cisRetired = null;

            if (filter.Contains(FIELD_CIS_RETIRED) && filter.GetBool(FIELD_CIS_RETIRED))
            {
                cisRetired = retVal.Where(x => x.Status == CISStatus.CIS_RETIRED).ToList();
            }

            // Selected statuses are joined in the order emitted, introduced, retired. For example,
            // with 3 emitted and 2 introduced codes and the emitted and retired flags set, the
            // result is the 3 emitted codes, because the retired list is empty but still selected.
            if (cisEmitted != null || cisIntroduced != null || cisRetired != null)
            {
                List<CISInfo> checkedCis = null;

                if (cisEmitted != null)
                {
                    checkedCis = cisEmitted;
                }
                if (cisIntroduced != null)
                {
                    if (checkedCis == null)
                        checkedCis = cisIntroduced;
                    else
                        checkedCis.AddRange(cisIntroduced);
                }
                if (cisRetired != null)
                {
                    if (checkedCis == null)
                        checkedCis = cisRetired;
                    else
                        checkedCis.AddRange(cisRetired);
                }

                retVal = checkedCis;
            }
            
            // Keeps only codes emitted strictly after the date; when this filter is given, codes
            // without an emission date are dropped.
            if (filter.Contains(FIELD_DATE_FROM))
            {
                var datefrom = (DateTime)filter[FIELD_DATE_FROM];
                retVal = retVal.Where(x => x.EmissionDate.HasValue && x.EmissionDate.Value > datefrom).ToList();
            }

            if (filter.Contains(FIELD_EMISSION_TYPE))
            {
                // The argument is parsed from its string form, so an enum name or a number both
                // work; codes without an emission type are dropped.
                var type = (EmissionType)Enum.Parse(typeof(EmissionType), filter[FIELD_EMISSION_TYPE].ToString());
                retVal = retVal.Where(x => x.EmissionType.HasValue && x.EmissionType.Value == type).ToList();
            }

            // Returned codes are marked CIS_USED and taken out of the store before conversion.
            foreach (var item in retVal)
            {
                item.Status = CISStatus.CIS_USED;
                _cisList.Remove(item);
            }

            return Convertor.Instance.ConvertCollection(retVal);
        }

        /// <summary>
        /// Adds CodeQuantity demo codes with status CIS_EMITTED for each product of the request
        /// document and returns a new GUID as the request identifier; a null product list leaves
        /// the store unchanged.
        /// </summary>
        public override string RequestCIS(InvokeArgs req)
        {
            var doc = CreateRequestDocument(req);

            if (doc.Products != null)
            {
                foreach (var p in doc.Products)
                {
                    for (var i = 0; i < p.CodeQuantity; i++)
                    {
                        var ci = new CISInfo();
                        ci.FullCIS = CreateDemoCIS(p.GTIN);
                        ci.CIS = Utils.GetTruncteNormalizeCIS(ci.FullCIS);
                        ci.CISType = CISType.Identified;
                        ci.EmissionDate = DateTime.Now;
                        // The cast binds before the addition, so the emission type is the release
                        // method's numeric value plus one.
                        ci.EmissionType = (EmissionType)(int)doc.ReleaseMethodType + 1;
                        ci.GTIN = p.GTIN;
                        ci.MarkingType = MarkingType.MTLS;
                        ci.OwnerInn = INN;
                        ci.ProductName = "Продукт " + p.GTIN;
                        ci.Status = CISStatus.CIS_EMITTED;
                        ci.TNVedEaesGroup = "6401";
                        ci.TNVedEaes = ci.TNVedEaesGroup + "100000";

                        _cisList.Add(ci);
                    }
                }
            }

            return Guid.NewGuid().ToString();
        }


        /// <summary>
        /// Codes in the document are matched by short CIS against the store and switched to
        /// CIS_INTRODUCED; unknown codes are skipped, and a new GUID is returned either way.
        /// </summary>
        public override string CirculationIN(InvokeArgs doc)
        {
            var retVal = CreateCirculationIn(doc);

            if (retVal.Products != null)
            {
                foreach (var p in retVal.Products)
                {
                    var q = _cisList.FirstOrDefault(x => x.CIS == p.CIS);
                    if (q != null)
                        q.Status = CISStatus.CIS_INTRODUCED;
                }
            }

            return Guid.NewGuid().ToString();
        }

        public override string CirculationINImport(InvokeArgs doc)
        {
            return CirculationIN(doc);
        }

        /// <summary>
        /// Builds the import document from the arguments and returns a new GUID; the code store is
        /// not changed.
        /// </summary>
        public override string CirculationINImportFTS(InvokeArgs doc)
        {
            var ok = CreateCirculationInImportFTS(doc);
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
        /// Sets the number, type and completed status on the built document, replaces each
        /// product's GTIN, stores the document and returns its number.
        /// </summary>
        public override string RemainsInfoSend(InvokeArgs invokeArgs)
        {
            var doc = CreateRemainsInfo(invokeArgs);
            doc.Number = Guid.NewGuid().ToString();
            doc.DocumentType = DocumentType.RemainActionInfo;
            doc.DocumentStatus = DocumentStatus.ProcessingIsCompleted;
            
            if (doc.Products != null)
            {
                foreach (var p in doc.Products)
                {
                    // The counter replaces the tail of the 14-character template: 1 gives
                    // 02900000000001 and 12 gives 02900000000012.
                    var tmp = _remainsProdictCount++;
                    var v = "02900000000000";
                    var s = tmp + "";
                    v = v.Substring(0, v.Length - s.Length) + s;
                    p.Gtin = v;
                }
            }

            _remainsList.Add(doc);
            return doc.Number;
        }

        public override string RemainsCirculationIn(InvokeArgs invokeArgs)
        {
            return Guid.NewGuid().ToString();
        }

        public override RowCollection GetRemainsDocList(InvokeArgs invokeArgs)
        {
            return Convertor.Instance.ConvertCollection(_remainsList);
        }

        public override void CheckSign(InvokeArgs invokeArgs)
        {
            return;
        }

        /// <summary>
        /// Builds a full code from 01 plus the GTIN padded to 14 digits, 21 plus a 13-character
        /// serial, and then two fields split by the group separator, the last being 92 plus a
        /// base64 tail.
        /// </summary>
        private string CreateDemoCIS(string gtin)
        {
            gtin = gtin.PadLeft(14, '0');
            // Takes 13 lowercase hex digits of a new GUID and puts the demo marker over the first
            // four, leaving 9 random digits, as in demo1a2b3c4d5.
            var serial = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 13).ToLower();
            serial = DEMO_STRING + serial.Substring(DEMO_STRING.Length);

            // The product group's sample tail sets the byte length; its leading bytes, up to 16,
            // are overwritten with GUID bytes so that each tail differs.
            var crypto = Convert.FromBase64String(ProductGroup.GetSampleCryptoTail());
            var guid = Guid.NewGuid();
            var gb = guid.ToByteArray();
            for (int i = 0; i < crypto.Length && i < gb.Length; i++)
            {
                crypto[i] = gb[i];
            }

            var crypto64 = Convert.ToBase64String(crypto);
            crypto64 = DEMO_STRING + crypto64.Substring(DEMO_STRING.Length);

            // GetTruncteNormalizeCIS keeps the first 31 visible characters, which here are exactly
            // 01, the GTIN, 21 and the serial (2+14+2+13).
            var cis = "01" + gtin + "21" + serial + "\u001D" + "91ffd0" + "\u001D" + "92" + crypto64;
            return cis;
        }

        /// <summary>
        /// Fills the store with 100 codes per product row found by CreateDemoListData, cycling
        /// through the rows and moving each emission time back one second.
        /// </summary>
        private void GenerateRandomCISList()
        {
            var dt = DateTime.Now;

            var productData = CreateDemoListData();

            for (int i = 0; i < 100 * productData.Count; i++)
            {
                var gtin = productData[i % productData.Count][0];
                var name = productData[i % productData.Count][1];

                var ci = new CISInfo();
                ci.FullCIS = CreateDemoCIS(gtin);
                ci.CIS = Utils.GetTruncteNormalizeCIS(ci.FullCIS);
                
                ci.CISType = CISType.Identified;
                ci.EmissionDate = dt;
                // Every index that is a multiple of the TEST_DATA row count (0, 11, 22 and so on)
                // gets StateCertified, and all others get OwnMade.
                if (i % TEST_DATA.Length == 0)
                    ci.EmissionType = EmissionType.StateCertified;
                else
                    ci.EmissionType = EmissionType.OwnMade;
                ci.GTIN = gtin;
                
                ci.MarkingType = MarkingType.MTLS;
                ci.OwnerInn = INN;
                ci.ProductName = name;
                ci.Status = CISStatus.CIS_EMITTED;
                ci.TNVedEaesGroup = "6401";
                ci.TNVedEaes = ci.TNVedEaesGroup + "100000";

                _cisList.Add(ci);

                dt = dt.AddSeconds(-1d);
            }
        }

        /// <summary>
        /// Keeps only TEST_DATA rows whose barcode is found in the catalog, trying product barcodes
        /// before packing barcodes, and each first as given and then without its first character.
        /// </summary>
        private List<List<string>> CreateDemoListData()
        {
            var retVal = new List<List<string>>();

            foreach (var s in TEST_DATA)
            {
                var gtin = s[0];

                // A lookup error is logged and only that row is skipped.
                try
                {
                    var productCollection = ProductsManager.FindByBarcode(gtin);
                    if (productCollection == null || productCollection.Count <= 0)
                    {
                        productCollection = ProductsManager.FindByBarcode(gtin.Substring(1));
                    }

                    PackedProductCollection ppC = null;
                    if (productCollection == null || productCollection.Count <= 0)
                    {
                        ppC = ProductsManager.FindByPackingBarcode(gtin, false, true);
                        if (ppC == null || ppC.Count <= 0)
                        {
                            ppC = ProductsManager.FindByPackingBarcode(gtin.Substring(1), false, true);
                        }
                    }

                    if ((productCollection == null || productCollection.Count <= 0) && (ppC == null || ppC.Count <= 0))
                    {
                        Log.Write($"Штрихкод {gtin} не найден. Тестовый КМ не будет создан.", Log.LogType.Information);
                        continue;
                    }
                    else
                    {
                        Log.Write($"Штрихкод {gtin} будет добавлен для создания тестовых КМ.", Log.LogType.Information);
                    }

                    // All columns of the row are copied, although GenerateRandomCISList reads only
                    // the GTIN and the name.
                    var d = new List<string>();
                    foreach (var v in s)
                    {
                        d.Add(v);
                    }

                    retVal.Add(d);
                }
                catch (Exception exc)
                {
                    Log.Write("Ошибка поиска продукта.", exc);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Reports every document as processed without error by returning a fixed CHECKED_OK
        /// status.
        /// </summary>
        public override Row GetDocumentStatusISMP(InvokeArgs invokeArgs)
        {
            var retVal = new Row();
            retVal["DocumentStatus"] = "CHECKED_OK";

            return retVal; 
        }

        #endregion

        /// <summary>
        /// Registration succeeds with a random connection id and no rejection reason, whatever the
        /// arguments.
        /// </summary>
        public override RegistrationResponce intGetConnectionId(RegistrationRequest request, string regID, string authUrl, string thmb, string oms)
        {
            var retVal = new RegistrationResponce();
            retVal.OmsConnection = Guid.NewGuid().ToString();
            retVal.RejectionReason = string.Empty;
            retVal.Status = "SUCCESS";

            return retVal;
        }

        /// <summary>
        /// Demo products as rows of GTIN, name and a third value; their order sets the cycling in
        /// GenerateRandomCISList.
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
    }
}
