/*
 * Fills in missing data on the lines of an aggregation document from a list of source documents.
 * The constructor indexes every position of those documents twice: once by PDF417 barcode and once
 * by box number. The static RestoreSmartData then calls Restore, which first rebuilds the
 * document's item list from the boxes. It then tries a barcode lookup for each item and falls back
 * to a box lookup. Items restored either way are marked checked.
 */
using Alnotor.ArmEgaisClasses.ArmEgaisService;
using Alnotor.Egais;
using EgaisAggregation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SmartsExchange
{
    public class RestoreDataGroup_TTN
    {
        /// <summary>
        /// LoadData reads egdocs from inside the constructor, so the list must be complete before
        /// construction.
        /// </summary>
        List<Documents_Alnotor> egdocs;
        AggregationDocument doc;
        WarehouseClient client;
        public RestoreDataGroup_TTN(List<Documents_Alnotor> egdocs, AggregationDocument doc, WarehouseClient client)
        {
            this.egdocs = egdocs;
            this.doc = doc;
            this.client = client;
            LoadData();
        }

        /// <summary>
        /// Built by LoadData. One DataGroupTTN object may appear under several barcode keys and in
        /// several box lists.
        /// </summary>
        Dictionary<string, DataGroupTTN> DataForPDF;
        Dictionary<string, List<DataGroupTTN>> DataForBox;


        /// <summary>
        /// Creates the box's list on first use, so a box shared by several positions keeps all of
        /// them in load order.
        /// </summary>
        private void AddToDataForBox(string BoxNumber, DataGroupTTN dataTTN)
        {
            List<DataGroupTTN> list;
            if (!DataForBox.TryGetValue(BoxNumber, out list)) {
                list = new List<DataGroupTTN>();
                DataForBox.Add(BoxNumber, list);
            }
            list.Add(dataTTN);
        }

        private void LoadData()
        {
            DataForPDF = new Dictionary<string, DataGroupTTN>();
            DataForBox = new Dictionary<string, List<DataGroupTTN>>();
            foreach (var item in egdocs) {
                var documentID = item.Document.Item.Identity;
                foreach (var position in item.Document.Item.Content) {

                    var productInfo = position.Product;
                    DateTime? date = position.FARegId.DateOfBottling;
                    var FarRegId = position.FARegId.Id;
                    var AlcCode = position.Product.AlcCode;
                    // A position without InformF2 has no form B and no boxes, so the MarkInfo
                    // loop below is skipped for it.
                    var FB = position.InformF2?.F2RegId;
                    var dataTTN = new DataGroupTTN(AlcCode, FarRegId, FB, documentID);
                    if (position.InformF2 != null)
                    foreach (var box in position.InformF2.MarkInfo) {
                        var list = box.amclist;
                        // The box is registered even when its amclist is empty, so the box lookup
                        // can still find a position that carries no barcodes.
                        AddToDataForBox(box.boxnumber, dataTTN);
                        if (list!=null && list.Count> 0) {
                            foreach (var pdf in list) {
                                // Dictionary.Add throws on a repeated key, so each PDF417 value
                                // must occur only once across all positions, or construction
                                // fails.
                                DataForPDF.Add(pdf.BarcodePDF417, dataTTN);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Holds position data plus the id of its source document. FormA and AlcCode, read in the
        /// restore methods, come from InfoPosition.
        /// </summary>
        class DataGroupTTN : InfoPosition
        {
            public string DocumentId;
            public DataGroupTTN(string AlcCode, string FARegId, string FB, string DocumentID)
                : base(AlcCode, FARegId, FB)
            {
                DocumentId = DocumentID;
            }
        }



        /// <summary>
        /// Looks a barcode up through the warehouse service instead of the local index. It copies
        /// the first returned record's alcohol code and form A onto the item. No records, or any
        /// exception (which is logged), gives false.
        /// </summary>
        private bool RestoreForPDFFromEgais(LineDoc item)
        {
            try {
                var pdf = item.BarcodePDF417;

                var queryRQ = new queryRestsRequest() { param = "pdf", value = pdf };
                var srvResp = ResultQuery.GetResQueryARM(client, "pdf", pdf);
                if (srvResp == null)
                    return false;
                ResultQuery curItem = null;
                if (srvResp is List<ResultQuery>)
                    curItem = (srvResp as List<ResultQuery>)[0];
                else if(srvResp is ResultQuery) {
                    curItem = srvResp as ResultQuery;
                }
                if (curItem == null)
                    return false;

                item.AlcCode = curItem.alcode;
                item.FARegId = curItem.forma;
                return true;
            }
            catch (Exception e) {
                Alnotor.Log.Write("RestoreForPDFFromEgais", e);
                return false;
            }
        }

        /// <summary>
        /// A barcode hit overwrites the item's form A, alcohol code and document id. An empty or
        /// unknown barcode leaves the item unchanged.
        /// </summary>
        private bool RestoreForPDF(LineDoc item)
        {
            var pdf = item.BarcodePDF417;
            if (string.IsNullOrEmpty(item.BarcodePDF417))
                return false;
            DataGroupTTN dataTTN;
            if (!DataForPDF.TryGetValue(pdf, out dataTTN))
                return false;
            item.FARegId = dataTTN.FormA;
            item.AlcCode = dataTTN.AlcCode;
            item.DocumentId = dataTTN.DocumentId;
            return true;
        }
        /// <summary>
        /// Null and empty count as equal, so CompareStr(null, "") is true, while "A" and "a"
        /// differ.
        /// </summary>
        private static bool CompareStr(string str1, string str2)
        {
            str1 = string.IsNullOrEmpty(str1) ? string.Empty : str1;
            str2 = string.IsNullOrEmpty(str2) ? string.Empty : str2;
            return str1 == str2;
        }

        /// <summary>
        /// The first entry in load order whose alcohol code matches exactly and whose form A
        /// matches under CompareStr wins. Only DocumentId is written.
        /// </summary>
        private bool RestoreForBoxInList(List<DataGroupTTN> list, LineDoc item)
        {
            foreach (var dataTTN in list)
                if (item.AlcCode == dataTTN.AlcCode && CompareStr(item.FARegId, dataTTN.FormA)) {
                    item.DocumentId = dataTTN.DocumentId;
                    return true;
                }
            return false;
        }

        private bool RestoreForBox(LineDoc item)
        {
            var box = item.BoxNumber;
            if (string.IsNullOrEmpty(box))
                return false;
            List<DataGroupTTN> list;
            if (!DataForBox.TryGetValue(box, out list)) {
                return false;
            }
            if (RestoreForBoxInList(list, item))
                return true;
            return false;
        }

        /// <summary>
        /// LoadFromBoxes must run first because it replaces doc.CurrentItems, and the loop walks
        /// that new list. The || skips the box lookup once the barcode lookup succeeds.
        /// </summary>
        private void Restore()
        {
            LoadFromBoxes();
            foreach (var item in doc.CurrentItems) {
                if (RestoreForPDF(item) || RestoreForBox(item))
                    item.IsChecked = true;
            }
        }

        /// <summary>
        /// Generated items come first. Old items without a barcode are all kept, and an old item
        /// with a barcode is kept only if that barcode is not yet present. Example: generated A,
        /// then old A, B, B and one without a barcode, gives A, B and the barcode-less item.
        /// </summary>
        private void LoadFromBoxes()
        {
            var restoreBoxes = new RestoreBoxesInfo();
            foreach (var egdoc in egdocs)
                restoreBoxes.LoadBoxInfo(egdoc, doc, true);
            var oldItems = doc.CurrentItems;
            var newItems = new List<LineDoc>();
            var pdfsInNewItems = new HashSet<string>();
            // newItems and pdfsInNewItems are passed in, so the loop below checks old items
            // against whatever this call adds.
            BoxTreeSmart.GenerateOkBoxes(egdocs, doc.CurrentBoxes, newItems, pdfsInNewItems, doc);
            foreach (var item in oldItems) {
                var pdf = item.BarcodePDF417;
                if (string.IsNullOrEmpty(pdf)) {
                    newItems.Add(item);
                }
                else if (!pdfsInNewItems.Contains(pdf)) {
                    pdfsInNewItems.Add(pdf);
                    newItems.Add(item);
                }
            }
            // Both properties get the same list instance, so a change made through one is seen
            // through the other.
            doc.CurrentItems = newItems;
            doc.DeclaredItems = newItems;

        }

        public static void RestoreSmartData(List<Documents_Alnotor> egdocs, AggregationDocument doc, WarehouseClient client)
        {
            var restorer = new RestoreDataGroup_TTN(egdocs, doc, client);
            restorer.Restore();
        }
    }
}
