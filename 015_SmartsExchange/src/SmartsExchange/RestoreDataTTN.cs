/*
 * Cross-checks aggregation items against an EGAIS waybill, or builds the waybill body from the
 * aggregation document when the waybill has none. The constructor picks the path. With a body,
 * LoadData indexes the waybill by stamp barcode and by box number. Without one, LoadDataToEmptyDoc
 * writes positions, stamps and box hierarchy from the declared items and boxes, and FillProducts
 * adds the products. RestoreSmartData then calls Restore, which on the first path drops duplicate
 * stamps and marks each matching item as checked. InfoPosition is the (alcohol code, form A, form
 * B) key these lookups share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Egais;
using EgaisAggregation;
using Alnotor.Warehouse;
using Alnotor.ArmEgaisClasses.ArmEgaisService;
using System.ServiceModel;

namespace SmartsExchange
{
    /// <summary>
    /// Identifies a waybill position by its alcohol code plus its form A and form B numbers. Null
    /// and empty form numbers are both stored as empty so they compare equal; AlcCode is kept
    /// exactly as given.
    /// </summary>
    public class InfoPosition
    {
        public string AlcCode;
        public string FormA;
        public string FormB;


        /// <summary>
        /// Tolerates a position that lacks Product, FARegId or InformF2; each missing part yields
        /// null or empty in the key.
        /// </summary>
        public InfoPosition(PositionType_Alnotor pos)
        {
            AlcCode = pos.Product?.AlcCode;
            FormA = pos.FARegId?.Id;
            FormB = pos.InformF2?.F2RegId;
            if (string.IsNullOrEmpty(FormA))
                FormA = string.Empty;
            if (string.IsNullOrEmpty(FormB))
                FormB = string.Empty;
        }

        public InfoPosition(string AlcCode, string FARegId, string F2RegId)
        {
            this.AlcCode = AlcCode;
            this.FormA = string.IsNullOrEmpty( FARegId) ? string.Empty : FARegId;
            this.FormB = string.IsNullOrEmpty(F2RegId) ? string.Empty : F2RegId;
        }

        /// <summary>
        /// Hashes the same three fields that Equals compares, so equal keys land in the same
        /// dictionary bucket.
        /// </summary>
        public override int GetHashCode()
        {
            var calc = new Alnotor.Common.HashCodeObjectsCalculator();
            calc.Add(AlcCode); calc.Add(FormA); calc.Add(FormB);
            return calc.GetHashCode();
        }

        public override bool Equals(object value)
        {
            var a = value as InfoPosition;
            return a != null && a.AlcCode == AlcCode && a.FormA == FormA && a.FormB == FormB;
        }
    }
    public class RestoreDataTTN
    {
        Documents_Alnotor egdoc;
        AggregationDocument aggrDoc;
        WarehouseClient client;
        Dictionary<string, InfoPosition> DataForPDF; //pdf =>  (alco,A,F) - А и F - это номера справок
        Dictionary<string, List<InfoPosition>> DataForBox; //boxNumber => select *, where boxnumber = ''
        Type innerType;

        /// <summary>
        /// Box lookup by number used by BuildFormBTree. It is built on the first lookup and reset
        /// to null when grouping ends.
        /// </summary>
        Dictionary<string, Box> boxesCache;
        /// <summary>
        /// Appends to the box's list, creating the list on first use. A box listed by several
        /// positions gets one entry per listing.
        /// </summary>
        void AddToDataForBox (string BoxNumber, InfoPosition dataTTN)
        {
            List<InfoPosition> list;
            if (!DataForBox.TryGetValue(BoxNumber, out list))
            {
                list = new List<InfoPosition>();
                DataForBox.Add(BoxNumber, list);
            }
            list.Add(dataTTN);
        }
        

        /// <summary>
        /// Maps each stamp barcode to the key of its position, and each box number to the keys of
        /// every position listing it, even a box listed with no stamps. DataForPDF.Add throws if
        /// the same barcode appears twice in the waybill.
        /// </summary>
        void LoadData()
        {
            DataForPDF = new Dictionary<string, InfoPosition>();
            DataForBox = new Dictionary<string, List<InfoPosition>>();
            foreach (var position in egdoc.Document.Item.Content)
            {
                var prodInfo = position.Product;
                var dob = position.FARegId.DateOfBottling;
                var formA = position.FARegId.Id;
                var alcCode = position.Product.AlcCode;
                var F2 = position.InformF2?.F2RegId;

                var data = new InfoPosition(alcCode, formA, F2);

                foreach (var formABox in position.InformF2?.MarkInfo ?? Enumerable.Empty<boxamcType_Alnotor>())
                {
                    var codes = formABox.amclist;
                    AddToDataForBox(formABox.boxnumber, data);
                    if (codes != null && codes.Count > 0)
                    {
                        foreach (var code in codes)
                        {
                            DataForPDF.Add(code.BarcodePDF417, data);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Set when the body was built from the aggregation document; in that case Restore has
        /// nothing to check.
        /// </summary>
        bool fromEmptydoc = false;
        /// <summary>
        /// Order matters here: LoadDataToEmptyDoc must create the body before FillProducts can read
        /// its positions.
        /// </summary>
        public RestoreDataTTN(Documents_Alnotor egdoc, AggregationDocument doc, WarehouseClient client, Dictionary<string, Product> productsByFormA, Type innerDocType)
        {
            this.egdoc = egdoc;
            this.aggrDoc = doc;
            this.client = client;
            this.innerType = innerDocType;
            if (egdoc.Document == null)
            {
                fromEmptydoc = true;
                LoadDataToEmptyDoc();
                FillProducts(productsByFormA);
            }
            else
                LoadData();
        }

        /// <summary>
        /// Every FARegId.Id in the body must be a key of productsByFormA, because the indexer is
        /// used directly. Each matching position gets a fresh product with the stored name, status
        /// Yes, and the alcohol code read from the product's fields.
        /// </summary>
        private void FillProducts(Dictionary<string, Product> productsByFormA)
        {
            if (egdoc.Document.Item == null)
                return;
            foreach (var position in egdoc.Document.Item.Content)
            {
                if (position.FARegId != null && position.FARegId.Id != null && productsByFormA[position.FARegId.Id] != null)
                    position.Product = new ProductInfo_v2_Alnotor
                    {
                        FullName = productsByFormA[position.FARegId.Id].Name,
                        Status = StatusProduct.Yes,
                        AlcCode = productsByFormA[position.FARegId.Id].Fields["АлкоКод"].ToString(),
                    };
            }
        }

        /// <summary>
        /// Creates one position per form B value, with identities 1, 2, 3 in grouping order, and
        /// inside it one MarkInfo entry per box holding that box's stamps. The first stamp supplies
        /// FARegId and the bottling date, and Quantity grows by one per stamp. Example: form B F1
        /// with box X (2 stamps) and box Y (1 stamp) gives one position with two MarkInfo entries
        /// and Quantity raised by 3.
        /// </summary>
        void LoadDataToEmptyDoc()
        {
            int identifier = 0;
            egdoc.Document = new DocBody_Alnotor();
            Dictionary<string, Dictionary<Box, List<LineDoc>>> itemsByFormB = BuildFormBTree(aggrDoc.DeclaredItems, aggrDoc.DeclaredBoxes);
            foreach (var FormB in itemsByFormB.Keys)
            {
                // The document item is created once, on the first pass; each certificate group adds
                // its own position.
                if (egdoc.Document.Item == null)
                    CreateEgaisDocumentItem();
                var position = new PositionType_Alnotor();
                egdoc.Document.Item.Content.Add(position);
                position.InformF2 = new InformF2TypeItemBC_Alnotor();
                position.InformF2.F2RegId = FormB;
                position.Identity = (++identifier).ToString();

                position.InformF2.MarkInfo = new List<boxamcType_Alnotor>();
                string palleteCode = string.Empty;
                // The pallet code is overwritten for each box, so the top ancestor of the last box
                // grouped under this form B decides which subtree WriteBoxesToPosition writes.
                foreach (var box in itemsByFormB[FormB].Keys)
                {
                    var BoxLine = new boxamcType_Alnotor()
                    {
                        boxnumber = box.Barcode,
                        Barcode = box.Barcode,
                        BoxStatus = box.StatusContent,
                    };

                    BoxLine.amclist = new List<amcType_Alnotor>();
                    position.InformF2.MarkInfo.Add(BoxLine);

                    palleteCode = GetGrandParent(box.ParentBoxNum, aggrDoc.DeclaredBoxes);

                    foreach (var lineDoc in itemsByFormB[FormB][box])
                    {
                        /*заполнение amclist*/
                        BoxLine.amclist.Add(new amcType_Alnotor()
                        {
                            BarcodePDF417 = lineDoc.BarcodePDF417,
                            BarcodeDataMatrix = lineDoc.BarcodeDataMatrix,
                            Status = lineDoc.Status,
                        });

                        /*заполнение FARegId*/
                        if (position.FARegId == null)
                            position.FARegId = new FARegIdClass() { Id = lineDoc.FARegId, DateOfBottling = lineDoc.DateOfBottling.GetValueOrDefault() };

                        /*заполнение Quantity*/
                        position.Quantity = position.Quantity + 1;
                    }
                }

                WriteBoxesToPosition(position, palleteCode, aggrDoc.DeclaredBoxes);

            }
            // With no declared items, the body still gets one empty position carrying the box
            // hierarchy. The empty pallet code selects every parentless box as a root.
            if (itemsByFormB.Count == 0)
            {
                CreateEgaisDocumentItem();
                var position = new PositionType_Alnotor();
                egdoc.Document.Item.Content.Add(position);
                WriteBoxesToPosition(position, string.Empty, aggrDoc.DeclaredBoxes);
            }
        }

        /// <summary>
        /// Follows parent links up to the topmost box. Example: with C under B under A,
        /// GetGrandParent("B") finds B with parent A, recurses on A, finds no parent there and
        /// returns "A". A number not in the list is returned unchanged.
        /// </summary>
        private string GetGrandParent(string parentBoxNum, List<Box> declaredBoxes)
        {
            foreach (var item in declaredBoxes)
            {
                if (item.BoxNum == parentBoxNum)
                    if (!string.IsNullOrEmpty(item.ParentBoxNum))
                        return GetGrandParent(item.ParentBoxNum, declaredBoxes);
            }
            return parentBoxNum;
        }

        /// <summary>
        /// A given innerType must derive from InnerDocument_Alnotor and have a parameterless
        /// constructor; without one, a v3 waybill is created. The header is created empty.
        /// </summary>
        private void CreateEgaisDocumentItem()
        {
            if (innerType != null)
                egdoc.Document.Item = (InnerDocument_Alnotor)Activator.CreateInstance(innerType);
            else
                egdoc.Document.Item = new WayBillType_v3_Alnotor();
            egdoc.Document.Item.Header = FillHeader(null);
            egdoc.Document.Item.Content = new List<PositionType_Alnotor>();
        }

        /// <summary>
        /// Writes the subtree under palleteCode into position.boxInfo, or every parentless box when
        /// palleteCode is empty. Boxes may be listed before their parents, so passes repeat until
        /// one adds nothing; lastadded maps each written number to its node. Example: list C(parent
        /// B), B(parent A), A with pallet A: pass 1 adds A, pass 2 adds B, pass 3 adds C, and pass
        /// 4 adds nothing and stops. Boxes outside that subtree are never written.
        /// </summary>
        private static void WriteBoxesToPosition(PositionType_Alnotor position, string palleteCode, List<Box> boxes)
        {
            Dictionary<string, boxtype_Alnotor> lastadded = new Dictionary<string, boxtype_Alnotor>();
            boxtype_Alnotor last = null;
            bool needMore = true;
            while (needMore)
            {
                needMore = false;
                foreach (var box in boxes)
                {
                    /*Добавляем короба первого уровня*/
                    if (!lastadded.ContainsKey(box.BoxNum)
                        && (box.BoxNum == palleteCode //Это тот короб, что шк паллеты
                        || (string.IsNullOrEmpty(palleteCode) && string.IsNullOrEmpty(box.ParentBoxNum))))     // или это короб первого уровня без паллеты
                    {
                        needMore = true;
                        if (position.boxInfo == null)
                            position.boxInfo = new List<boxtype_Alnotor>();
                        last = new boxtype_Alnotor();
                        position.boxInfo.Add(last);
                        last.boxnum = new boxnum_Alnotor() { Barcode = box.Barcode, boxnum = box.BoxNum, Status = box.StatusContent };
                        lastadded.Add(box.BoxNum, last);
                    }
                    /*Ищем родительский хранитель, и не добавлены еще в дерево коробяя к найденному родительскому*/
                    if (box.ParentBoxNum != null && lastadded.ContainsKey(box.ParentBoxNum)
                        && !lastadded.ContainsKey(box.BoxNum))
                    {
                        if (lastadded[box.ParentBoxNum].Items == null)
                            lastadded[box.ParentBoxNum].Items = new List<boxtype_Alnotor>();
                        var newBox = new boxtype_Alnotor()
                        {
                            boxnum = new boxnum_Alnotor() { Barcode = box.Barcode, boxnum = box.BoxNum, Status = box.StatusContent }
                        };
                        lastadded[box.ParentBoxNum].Items.Add(newBox);
                        lastadded[box.BoxNum] = newBox;
                        needMore = true;
                    }
                }
            }
        }

        Dictionary<Box, List<Box>> BuildBoxesTree(List<Box> declaredBoxes, out Dictionary<string, Box> roots)
        {
            Dictionary<Box, List<Box>> result = new Dictionary<Box, List<Box>>();
            roots = new Dictionary<string, Box>();
            foreach (var item in declaredBoxes)
            {
                if (string.IsNullOrEmpty(item.ParentBoxNum))
                {
                    result[item] = new List<Box>();
                    roots[item.BoxNum] = item;
                }
            }
            foreach (var item in declaredBoxes)
            {
                if (string.IsNullOrEmpty(item.ParentBoxNum))
                    continue;
                result[roots[item.ParentBoxNum]].Add(item);
            }
            return result;
        }
        
        /// <summary>
        /// With no document the header is left empty; otherwise it takes the document's date and
        /// id.
        /// </summary>
        private WayBillType_v3Header FillHeader(AggregationDocument doc)
        {
            if (doc != null)
                return new WayBillType_v3Header()
                {
                    DateD = doc.DateDoc,
                    NUMBER = doc.Id
                };
            else
                return new WayBillType_v3Header();
        }
        
        /// <summary>
        /// Groups items by form B and then by their Box. Boxes come from the cache keyed by BoxNum,
        /// so all lines of one box share one Box instance and group together. Every item's
        /// BoxNumber must appear in boxes. Clearing the cache afterwards makes the next call
        /// rebuild it from its own list.
        /// </summary>
        Dictionary<string, Dictionary<Box, List<LineDoc>>> BuildFormBTree(List<LineDoc> items, List<Box> boxes)
        {
            Dictionary<string, Dictionary<Box, List<LineDoc>>> result = new Dictionary<string, Dictionary<Box, List<LineDoc>>>();
            foreach (var item in items)
            {
                if (!result.ContainsKey(item.FB))
                    result[item.FB] = new Dictionary<Box, List<LineDoc>>();

                var box = getBoxFor(item, boxes);
                if (!result[item.FB].ContainsKey(box))
                    result[item.FB][box] = new List<LineDoc>();
                result[item.FB][box].Add(item);
            }
            boxesCache = null;
            return result;
        }

        private Box getBoxFor(LineDoc item, List<Box> boxes)
        {
            if (boxesCache == null)
                BuildBoxesCache(boxes);
            return boxesCache[item.BoxNumber];
        }

        /// <summary>
        /// If several boxes share a BoxNum, the last one wins.
        /// </summary>
        private void BuildBoxesCache(List<Box> boxes)
        {
            boxesCache = new Dictionary<string, Box>();
            foreach (var item in boxes)
                boxesCache[item.BoxNum] = item;
        }

        /// <summary>
        /// Asks the warehouse service for rests by stamp barcode and copies the alcohol code and
        /// form A from the first result. It returns false when there is no result or on any
        /// exception, which is logged.
        /// </summary>
        bool RestoreForPDFFromEgais(LineDoc item)
        {
            try
            {
                var vl = item.BarcodePDF417;
                queryRestsRequest request = new queryRestsRequest() { param = "pdf", value = vl };
                rest[] rests = client.queryRests(request);
                if (rests == null || rests.Length == 0)
                    return false;
                var rst = rests[0];
                if (rst == null)
                    return false;

                item.AlcCode = rst.alcode;
                item.FARegId = rst.formaId;
                return true;
            }
            catch (Exception e)
            {
                Alnotor.Log.Write("RestoreForPDFFromEgais", e);
                return false;
            }
        }

        /// <summary>
        /// Copies form A and the alcohol code from the waybill position that lists this barcode.
        /// Returns false when the barcode is empty or not in the waybill.
        /// </summary>
        bool RestoreForPDF(LineDoc item)
        {
            var v = item.BarcodePDF417;

            if (string.IsNullOrEmpty(item.BarcodePDF417))
                return false;

            InfoPosition data;
            if (!DataForPDF.TryGetValue(v, out data))
                return false;

            item.FARegId = data.FormA;
            item.AlcCode = data.AlcCode;
            return true;
        }
        /// <summary>
        /// Treats null and empty as equal, matching how InfoPosition stores missing form numbers.
        /// </summary>
        static bool CompareStr(string str1, string str2)
        {
            str1 = string.IsNullOrEmpty(str1) ? string.Empty : str1;
            str2 = string.IsNullOrEmpty(str2) ? string.Empty : str2;
            return str1 == str2;
        }

        /// <summary>
        /// Only confirms a match and leaves the item unchanged. Returns true when any position
        /// listing the box has the item's alcohol code and form A.
        /// </summary>
        bool RestoreForBoxInList(List<InfoPosition> list, LineDoc item)
        {
            foreach (InfoPosition element in list)
            {
                if (item.AlcCode == element.AlcCode && CompareStr(item.FARegId, element.FormA))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Fallback for items whose barcode is not in the waybill. Example: an item in box X with
        /// code C and form A1 passes if any position keyed (C, A1) lists box X.
        /// </summary>
        bool RestoreForBox(LineDoc item)
        {
            var v = item.BoxNumber;

            if (string.IsNullOrEmpty(v))
                return false;

            List<InfoPosition> list;
            if (!DataForBox.TryGetValue(v, out list))
                return false;

            if (RestoreForBoxInList(list, item))
                return true;

            return false;
        }

        /// <summary>
        /// Each position must have FARegId and Product. Two positions with the same key make Add
        /// throw.
        /// </summary>
        Dictionary<InfoPosition, PositionType_Alnotor> GetPosition()
        {
            var positions = new Dictionary<InfoPosition, PositionType_Alnotor>();
            foreach (var pos in egdoc.Document.Item.Content)
            {
                string FormA = pos.FARegId.Id;
                string AlcCode = pos.Product.AlcCode;
                string F2 = pos.InformF2?.F2RegId;
                InfoPosition data = new InfoPosition(AlcCode, FormA, F2);
                positions.Add(data, pos);
            }
            return positions;
        }
        /// <summary>
        /// Reuses the first product in the body that has this alcohol code; otherwise it returns a
        /// product holding only the code.
        /// </summary>
        ProductInfo_v2_Alnotor FindProduct(string AlcCode)
        {
            var product = egdoc.Document.Item.Content
                .Where(c => c.Product?.AlcCode == AlcCode)
                .Select(c => c.Product)
                .FirstOrDefault();
            if (product == null)
                product = new ProductInfo_v2_Alnotor { AlcCode = AlcCode };
            return product;
        }


        /// <summary>
        /// Builds a position for a key, with an empty MarkInfo list ready for boxes.
        /// </summary>
        PositionType_Alnotor CreatePosition(InfoPosition dataTTN)
        {
            PositionType_Alnotor o = new PositionType_Alnotor();
            o.Product = FindProduct(dataTTN.AlcCode);
            o.FARegId = new FARegIdClass { Id = dataTTN.FormA };
            o.InformF2 = new InformF2TypeItemBC_Alnotor { F2RegId = dataTTN.FormB, MarkInfo = new List<boxamcType_Alnotor>() };
            return o;
        }

        /// <summary>
        /// Groups new-status lines by their (alcohol code, form A, form B) key and, within a
        /// position, by box number, creating the box entry on first use. SingleOrDefault expects at
        /// most one entry per box number.
        /// </summary>
        void AddNewPdfs(List<LineDoc> lines)
        {
            var po = GetPosition();
            var newLines = lines.Where(l => l.Status == StatusProduct.New);
            foreach (var item in newLines)
            {
                InfoPosition dataTTN = new InfoPosition(item.AlcCode, item.FARegId, item.FB);
                var lineDocAmc = new amcType_Alnotor() { BarcodePDF417 = item.BarcodePDF417, BarcodeDataMatrix = item.BarcodeDataMatrix, Status = item.Status };
                var BoxNumder = item.BoxNumber;

                PositionType_Alnotor pos;
                if (!po.TryGetValue(dataTTN, out pos))
                    pos = CreatePosition(dataTTN);
                var box = pos.InformF2.MarkInfo.Where(b => b.boxnumber == BoxNumder).SingleOrDefault();
                if (box == null)
                {
                    box = new boxamcType_Alnotor { boxnumber = BoxNumder };
                    pos.InformF2.MarkInfo.Add(box);
                }
                if (box.amclist == null)
                    box.amclist = new List<amcType_Alnotor>();
                box.amclist.Add(lineDocAmc);
            }
        }

        /// <summary>
        /// Keeps one line per stamp barcode. Lines without a barcode are always kept, and a barcode
        /// already in currentBoxes, whether put there by GenerateOkBoxes or by an earlier line, is
        /// dropped. Example: two lines with barcode P that GenerateOkBoxes did not record: the
        /// first is kept, the second skipped. Current and declared items then share the same list.
        /// </summary>
        void LoadFromBoxes()
        {
            RestoreBoxesInfo info = new RestoreBoxesInfo();
            info.LoadBoxInfo(egdoc, aggrDoc);            
            var overlapping = aggrDoc.CurrentItems;
            List<LineDoc> correct = new List<LineDoc>();
            var currentBoxes = new HashSet<string>();
            BoxTreeSmart.GenerateOkBoxes(egdoc, aggrDoc.CurrentBoxes, correct, currentBoxes, aggrDoc);
            foreach (var lineDoc in overlapping)
            {                
                var lineKey = lineDoc.BarcodePDF417;
                if (string.IsNullOrEmpty(lineKey))
                {
                    correct.Add(lineDoc);
                    continue;
                }
                if (currentBoxes.Contains(lineKey))
                    continue;
                currentBoxes.Add(lineKey);                
                correct.Add(lineDoc);
            }
            aggrDoc.CurrentItems = correct;
            aggrDoc.DeclaredItems = correct;
        }

        private void Restore()
        {
            if (fromEmptydoc)
                return;

            // Deduplication runs first so each stamp is checked only once.
            LoadFromBoxes();

            foreach (LineDoc item in aggrDoc.CurrentItems)
            {
                // Because of short-circuit evaluation, RestoreForBox runs only when the barcode
                // lookup fails, so it sees the item's own alcohol code and form A rather than
                // values copied from the waybill.
                if(RestoreForPDF(item) || RestoreForBox(item))
                    item.IsChecked = true;
            }
        }

        /// <summary>
        /// Entry point. When egdoc has no body, it is filled in place from doc.
        /// </summary>
        public static void RestoreSmartData(Documents_Alnotor egdoc, AggregationDocument doc, WarehouseClient client, Dictionary<string, Product> productsByFormA, Type innerdocType)
        {
            RestoreDataTTN r = new RestoreDataTTN(egdoc, doc, client, productsByFormA, innerdocType);
            r.Restore();
        }
    }
}
