/*
 * Converts alcohol-accounting documents in both directions between the EGAIS-side types
 * (Documents_Alnotor, GroupDocument_Alnotor and their positions, box trees and marks) and
 * warehouse Documents, with AggregationDocument as the middle form holding declared and current
 * LineDoc lines and Box lists. On import, LoadADFromEgais or AddToADFromEgais read positions
 * through LoadContentFromEgais, which finds or creates a Product in ProductsBook for each
 * position, and WriteADToDocument then writes item rows and a "Коробки" table. On export,
 * FillDocumentsFromSmarts and FillTTNFromSmart read a finished Document back through
 * LoadADFromSmarts and rewrite statuses, current content, box trees and marks of the EGAIS
 * document in place, in a fixed order of steps. A caller-supplied CurrentPDFs set collects the
 * scanned PDF417 codes while loading and later decides which marks are kept.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using Alnotor.ArmEgaisClasses.ArmEgaisService;
using Alnotor.Connectivity.ArmEgais;
using Alnotor.Egais;
using Alnotor.Warehouse;
using EgaisAggregation;
using Log = Alnotor.Log;
using _Environment = Alnotor.Warehouse.Environment;

namespace SmartsExchange
{
    /// <summary>
    /// Holds no instance state; the only static field is the read-only-in-practice map of document
    /// type names used by StringToDocType.
    /// </summary>
    public static class ExchangeForSmarts
    {
        /// <summary>
        /// Maps the three known document type names to DocumentTypes; the default Dictionary
        /// comparer makes the match exact and case-sensitive.
        /// </summary>
        static Dictionary<string, DocumentTypes> types = new Dictionary<string, DocumentTypes>
            {
                { "ПоступлениеЕГАИС3" , DocumentTypes.Arrival },
                { "ОтгрузкаЕГАИС3", DocumentTypes.Picking },
                { "АгрегацияЕГАИС3", DocumentTypes.Aggregation },
            };

        /// <summary>
        /// Any name missing from the map, including one that differs only in letter case, yields
        /// DocumentTypes.General.
        /// </summary>
        public static DocumentTypes StringToDocType(string docTypeName)
        {
            return types.ContainsKey(docTypeName) ? types[docTypeName] : DocumentTypes.General;
        } 

        /// <summary>
        /// Maps the status text stored in warehouse documents to StatusProduct; the switch compares
        /// exactly, so null, empty or any other spelling all give unknownStatus.
        /// </summary>
        static StatusProduct GetStatusFromSmart(string status)
        {
            if (string.IsNullOrEmpty(status))
                return StatusProduct.unknownStatus;

            switch (status)
            {
                case "ок":
                    return StatusProduct.ok;
                case "ненаместе":
                    return StatusProduct.notOnPlace;
                case "новая":
                    return StatusProduct.wait; 
                default:
                    return StatusProduct.unknownStatus;
            }
        }

        /// <summary>
        /// Same three strings as GetStatusFromSmart but mapped to StatusContentBox, so loadBoxes
        /// and LoadSmartBoxex can fill a box's item status and content status from one state
        /// string.
        /// </summary>
        static StatusContentBox GetStatusContentBoxFromSmart(string status)
        {
            if (string.IsNullOrEmpty(status))
                return StatusContentBox.unknownStatus;

            switch (status)
            {
                case "ок":
                    return StatusContentBox.ok;
                case "ненаместе":
                    return StatusContentBox.notOnPlace;
                case "новая":
                    return StatusContentBox.wait; 
                default:
                    return StatusContentBox.unknownStatus;
            }
        }

        /// <summary>
        /// Inverse of GetStatusFromSmart: "ок" read in gives ok and writes back as "ок", while
        /// unknownStatus or any other value is written as an empty string, which GetStatusFromSmart
        /// then reads as unknownStatus again.
        /// </summary>
        static string StatusToSmart(StatusProduct status)
        {
            switch (status)
            {
                case StatusProduct.unknownStatus:
                    return "";
                case StatusProduct.ok:
                    return "ок";
                case StatusProduct.notOnPlace:
                    return "ненаместе";
                case StatusProduct.wait:
                    return "новая";
                default:
                    return "";
            }
        }

        /// <summary>
        /// The product's Barcode may list several codes separated by '|'; each part is compared to
        /// the wanted code ignoring case. Example: Barcode "4601|4602" with barcode "4602" gives
        /// true; a null or empty Barcode gives false at once.
        /// </summary>
        public static bool FindByBarcode(Product element, string barcode)
        {
            if (string.IsNullOrEmpty(element.Barcode))
                return false;
            string[] lines = element.Barcode.Split('|');
            foreach (string p in lines)
            {
                if (string.Compare(p, barcode, true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// With FieldName "Barcode" the multi-code check decides; otherwise the named product
        /// field, cast to string, is compared exactly, and when that differs any packing whose
        /// Barcode equals the code also counts as a match.
        /// </summary>
        private static bool isCorrectProduct(PackedProduct pp, string FieldName, string barcode)
        {
            Product element = pp.Product;
            if (FieldName == "Barcode")
                return FindByBarcode(element, barcode);
            if ((string)element.GetField(FieldName) == barcode)
                return true;
            else
                foreach (Packing pack in element.Packings)
                {
                    if (pack.Barcode == barcode)
                        return true;
                }
            return false;
        }
        /// <summary>
        /// Tries "шт_1", "шт_2", … and returns the first id not in the set, so it always ends
        /// because the set is finite. Example: {"шт", "шт_1"} gives "шт_2".
        /// </summary>
        static string getNewPackedId(HashSet<string> hs)
        {
            int i = 1;
            while (true)
            {
                string newId = $"шт_{i.ToString(System.Globalization.CultureInfo.InvariantCulture)}";
                if (!hs.Contains(newId))
                    return newId;
                ++i;
            }
        }
        /// <summary>
        /// Gives an existing product a packing whose barcode is the position's AlcCode, so
        /// getPackingIdForAlcocode can later resolve it; if such a packing already exists nothing
        /// changes.
        /// </summary>
        static void AddPackedWithAlcoCode(PositionType_Alnotor position, Product prod)
        {
            var pi = position.Product;
            var AlcCode = pi.AlcCode;
            var existingPackIds = new HashSet<string>();
            // Collects every packing id on the way; the early return means the set is complete
            // whenever the code reaches the point where a new packing is built.
            foreach (Packing pack in prod.Packings)
            {
                if (pack.Barcode == AlcCode)
                    return;
                existingPackIds.Add(pack.Id);
            }
            var packing = GetNewPacking(position, prod, false);
            // GetNewPacking sets the ID to шт_1, and this line replaces it with a free one. The
            // new packing is then added to prod.Packings.
            packing.Id = getNewPackedId(existingPackIds);
            prod.Packings.Add(packing);
        }

        /// <summary>
        /// Looks up the packing whose Barcode equals the alcohol code and returns its Id; a null
        /// product or no matching packing returns "шт".
        /// </summary>
        public static string getPackingIdForAlcocode(Product prod, string AlcCode)
        {
            if (prod != null)
            {
                foreach (Packing pack in prod.Packings)
                {
                    if (pack.Barcode == AlcCode)
                        return pack.Id;
                }
            }
            // Производителя пока нет. Он будет только что созданный, с упаковкой "шт"
            return "шт";
        }

        /// <summary>
        /// Looks the identity up among packing barcodes in ProductsBook and returns the Product of
        /// the first entry found, or null when nothing matches.
        /// </summary>
        public static Product GetProductsByIdentity(string identity)
        {
            try
            {
                var productCache = ProductsBook.Products.
                    FindByPackingBarcode(identity);

                if (productCache.Count > 0)
                {
                    foreach (var item in productCache)
                    {
                        return item.Product;
                    }
                    return productCache[0].Product;
                }

                return null;
            }
            catch (Exception)
            {
                throw;
            }
            finally { }
        }


        /// <summary>
        /// Null or empty Barcode returns null without a lookup; otherwise the result comes from the
        /// packing-barcode search in GetProductsByIdentity.
        /// </summary>
        public static Product GetSmartProduct(string FieldName, string Barcode, bool ignoreBaseBarcode)
        {
            if (string.IsNullOrEmpty(Barcode))
                return null;
            return GetProductsByIdentity(Barcode);
        }

        /// <summary>
        /// Builds a one-unit packing named "шт": the base packing carries the EAN and id "шт", the
        /// other carries the AlcCode and id "шт_1". Price, volume and the producer's name, INN and
        /// KPP are copied into packing fields, and "Выгружать" is set to true.
        /// </summary>
        static Packing GetNewPacking(PositionType_Alnotor position, Product result, bool isBase)
        {
            var pi = position.Product;
            Packing packing = new Packing()
            {
                Barcode = isBase ? pi.ProductEAN : pi.AlcCode,
                Name = "шт",
                Id = isBase ? "шт" : "шт_1",
                UnitsQuantity = 1
            };
            packing.SetField("Выгружать", true);
            packing.SetField("Цена", position.Price);
            packing.SetField("АлкоОбъем", pi.AlcVolume);
            packing.SetField("АлкоПроизводитель", ProducerInfo.producerName(pi.Producer));
            packing.SetField("АлкоПроизвИНН", ProducerInfo.producerINN(pi.Producer));
            packing.SetField("АлкоПроизвКПП", ProducerInfo.producerKPP(pi.Producer));
            return packing;
        }
        /// <summary>
        /// Chooses the base packing: a packing with id "шт" wins at once; otherwise the packing
        /// whose Barcode equals AlcCode is used, with later packings overwriting earlier ones that
        /// share a barcode. If neither exists, BasePackingId keeps its previous value.
        /// </summary>
        static void setBasePackingId(Product prod, string AlcCode)
        {
            var packingId = new Dictionary<string, string>();
            foreach (Packing c in prod.Packings)
            {
                if (c.Id == "шт")
                {
                    prod.BasePackingId = "шт";
                    return;
                }
                // Only packings seen before any "шт" packing reach this map, which is enough
                // because finding "шт" ends the method.
                packingId[c.Barcode] = c.Id;
            }
            string bpid = "";
            if (packingId.TryGetValue(AlcCode, out bpid))
                prod.BasePackingId = bpid;
        }

        /// <summary>
        /// Resolves a position to a Product in three steps: by EAN among packing barcodes, then by
        /// AlcCode among packing barcodes, and finally by creating and registering a new product.
        /// It returns null when the EAN finds nothing and AlcCode or FullName is missing.
        /// </summary>
        public static Product FindOrCreateProduct(PositionType_Alnotor position)
        {
            var pi = position.Product;
            Product result = null;
            if (!string.IsNullOrEmpty(pi.ProductEAN))
            {
                result = GetSmartProduct("Barcode", pi.ProductEAN, false);
                if (result != null)
                {
                    // A product found by EAN gets an AlcCode packing added, so later lines of this
                    // position can find their packing id.
                    AddPackedWithAlcoCode(position, result);
                    return result;
                }
            }
            if (string.IsNullOrEmpty(pi.AlcCode) || string.IsNullOrEmpty(pi.FullName))
            {
                return null;
            }

            // A product found by its AlcCode packing is returned unchanged, since it already has
            // the packing that getPackingIdForAlcocode needs.
            result = GetSmartProduct("АлкоКод", pi.AlcCode, true);
            if (result != null)
                return result;
            // The new product gets a fresh GUID id, and "шт" as a provisional base packing that
            // setBasePackingId corrects below when no EAN packing is created.
            result = new Product()
            {
                Barcode = pi.ProductEAN,
                Name = pi.FullName,
                Marking = pi.ProductVCode,
                BasePackingId = "шт",
                Id = System.Guid.NewGuid().ToString()
            };
            // Stores the alcohol attributes and producer data in custom fields; CreateEgaisProduct
            // later reads the three producer fields back to rebuild producer info.
            result.SetField("Алко", true);
            result.SetField("АлкоМарк", true);
            result.SetField("АлкоОбъем", pi.AlcVolume);
            result.SetField("АлкоПроизводитель", ProducerInfo.producerName(pi.Producer));
            result.SetField("АлкоПроизвИНН", ProducerInfo.producerINN(pi.Producer));
            result.SetField("АлкоПроизвКПП", ProducerInfo.producerKPP(pi.Producer));
            result.SetField("ЭтоГруппа", false);
            result.SetField("ПоХарактеристикам", 0);
            result.SetField("ПоСН", 0);
            result.SetField("Весовой", false);
            var packing = result.Packings;
            // The EAN packing ("шт") is added only when an EAN exists, but the AlcCode packing
            // ("шт_1") is always added. Example: with no EAN the product ends with one packing
            // "шт_1", and setBasePackingId makes that the base.
            if (!string.IsNullOrEmpty(result.Barcode))
                packing.Add(GetNewPacking(position, result, true));
            packing.Add(GetNewPacking(position, result, false));
            setBasePackingId(result, pi.AlcCode);
            // Registers the new product in ProductsBook, so the next position with the same
            // AlcCode finds it in step two instead of creating a second product.
            ProductsBook.SetProduct(result);
            return result;
        }

        /// <summary>
        /// True when any PDF417 value occurs in more than one line; GroupBy also groups null keys,
        /// so two lines without a PDF417 count as a duplicate.
        /// </summary>
        private static bool ExistDublicate(List<LineDoc> lines)
        {
            var br = lines.GroupBy(line => line.BarcodePDF417).Select(gr=>new {gr, count = gr.Count()}).Where(b=>b.count>1).Select(b=>new {gr=b.gr, items=b.gr.ToList() });
            return br.Count()>0;
        }

        /// <summary>
        /// Same duplicate test as ExistDublicate, but over warehouse items and their "АлкоПДФ"
        /// field.
        /// </summary>
        private static bool ExistDublicate2(DocumentItemCollection lines)
        {
            var br = lines.Cast<DocumentItem>().GroupBy(line => (string)line.GetField("АлкоПДФ")).Select(gr => new { gr, count = gr.Count() }).Where(b => b.count > 1).Select(b => new { gr = b.gr, items = b.gr.ToList() });
            var list = br.ToList();
            return list.Count>0;
        }

        /// <summary>
        /// Turns each warehouse item into a LineDoc appended to lines. isDeclaredItem chooses the
        /// declared or the current quantity, and typeConfig supplies the state, parent box, form A
        /// and form B, which are read from different fields per document type.
        /// </summary>
        private static void LoadDocumentItems(DocumentItemCollection items, List<LineDoc> lines, bool isDeclaredItem, DocTypeConfig typeConfig, bool useDocumentId = false)
        {
            foreach (DocumentItem line in items)
            {
                LineDoc doc =
                   new LineDoc
                   {
                       PackId = line.PackingId,
                       CellId = line.FirstCellId,
                       AlcoName = (string)line.GetField("АлкоНаим"),
                       BarcodePDF417 = (string)line.GetField("АлкоПДФ"),                    
                       Status = GetStatusFromSmart(typeConfig.GetItemState(line)),
                       ProductId = line.ProductId,
                       SerialNumber = (string)line.GetField("ИдСерии"),
                       AlcCode = line.GetStringField("АлкоКод"),
                       BoxNumber = typeConfig.GetParentField(line),
                       Quantity = isDeclaredItem ? line.DeclaredQuantity : line.CurrentQuantity,
                       FARegId = typeConfig.GetFormA(line),
                       FB = typeConfig.GetFormB(line)
                   };
                // The bottling date comes from the item field when present; otherwise the PDF417
                // is looked up in PDFCache and its date text parsed with the current culture.
                var bottlingDate = line.GetField("ДатаРозлива");
                if (bottlingDate != null)
                    doc.DateOfBottling = (DateTime)bottlingDate;
                else
                {
                    // Any failure in the fallback, such as a missing cache entry or unparsable
                    // text, is swallowed, leaving DateOfBottling unset instead of stopping the
                    // whole load.
                    try
                    {
                        doc.DateOfBottling = DateTime.Parse(PDFCache.Instance.Lookup(doc.BarcodePDF417).BottlingDate);
                    }
                    catch
                    {
                    }
                }
                // A missing document id becomes an empty string, because GroupItemsByDocId builds
                // a dictionary, and ToDictionary throws on a null key.
                if (useDocumentId)
                    doc.DocumentId = line.GetStringField("ДокументИд") ?? string.Empty;
                lines.Add(doc);
            }
        }

        /// <summary>
        /// Reads one Box per row of the box table chosen by typeConfig; Barcode and BoxNum both
        /// come from the configured id field, and a missing parent becomes an empty string.
        /// </summary>
        private static List<Box> loadBoxes(Document d,  bool isDeclared, DocTypeConfig typeConfig, bool useDocumentId = false)
        {
            List<Box> boxes = new List<Box>();
            DocumentTable table = typeConfig.getBoxesTable(d);
            foreach (Row str in table.Rows)
            {
                var parentBoxNum = str.GetStringField(typeConfig.BoxParentField);
                if (string.IsNullOrEmpty(parentBoxNum))
                    parentBoxNum = string.Empty;
                Box box = new Box
                {
                    Barcode = str.GetStringField(typeConfig.BoxIdField),
                    BoxNum = str.GetStringField(typeConfig.BoxIdField),
                    ParentBoxNum = parentBoxNum,
                    StatusContent = GetStatusContentBoxFromSmart(typeConfig.GetBoxState(str)),
                    Status = GetStatusFromSmart(typeConfig.GetBoxState(str))
                };
                // When a row has both "Количество" and "Содержит", the later "Содержит" assignment
                // wins; each value must be a boxed int for the cast to succeed.
                if (str.Fields["Количество"] != null)
                    box.ContentCount = (int)str.GetField("Количество");
                if (str.Fields["Содержит"] != null)
                    box.ContentCount = (int)str.GetField("Содержит");
                if (str.Fields["Ген"] != null)
                    box.IsGen = (bool)str.GetField("Ген");
                if (useDocumentId)
                    box.DocumentId = getDocumentIdForBox(d, str, typeConfig);
                boxes.Add(box);
            }
            return boxes;
        }

        /// <summary>
        /// A box takes its own "ДокументИд" when set; otherwise the document id of the first
        /// declared item whose "РодительПлан" equals the row's "Ид"; otherwise an empty string,
        /// which keeps the box groupable by GroupBoxesByDocId.
        /// </summary>
        private static string getDocumentIdForBox(Document d, Row str, DocTypeConfig typeConfig)
        {
            var docId = str.GetStringField("ДокументИд");
            if (!string.IsNullOrEmpty(docId))
                return docId;
            var items=d.DeclaredItems.FindByField("РодительПлан", str.Fields["Ид"]);
            if (items != null && items.Count > 0)
                return items[0].Fields["ДокументИд"].ToString();
            return "";
        }

        /// <summary>
        /// Reads a field by name through reflection, ignoring case and including non-public and
        /// inherited fields; InvokeMember throws MissingFieldException when no such field exists.
        /// </summary>
        static object GetFieldValue(Object source, string FieldName)
        {
            System.Type type = source.GetType();
            return type.InvokeMember(FieldName,
                BindingFlags.IgnoreCase | BindingFlags.Instance |
                BindingFlags.Public | BindingFlags.NonPublic |
                BindingFlags.FlattenHierarchy | BindingFlags.GetField, null, source, null);
        }

        /// <summary>
        /// Adds every non-empty PDF417 to the set; repeated codes collapse into one entry.
        /// </summary>
        private static void LoadCurrentPDFs(List<LineDoc> lines, HashSet<string> CurrentPDFs)
        {
            foreach (LineDoc lineDoc in lines)
            {
                if (!string.IsNullOrEmpty(lineDoc.BarcodePDF417))
                    CurrentPDFs.Add(lineDoc.BarcodePDF417);
            }
        }

        /// <summary>
        /// Builds an AggregationDocument from a finished warehouse document. Only current items are
        /// read, and declared and current boxes are read from the same table into two separate
        /// lists with equal values. Fact boxes come from "КоробкиФакт", and every scanned PDF417 is
        /// added to CurrentPDFs.
        /// </summary>
        public static AggregationDocument LoadADFromSmarts(Document doc, HashSet<String> CurrentPDFs,  bool useDocumentId = false)
        {
            DocTypeConfig typeConfig = LoadTypeconfig(doc.DocumentTypeName);
            var BoxListDeclare = new List<Box>();
            var DeclaredItemList = new List<LineDoc>();
            var declaredNotAgg = new AggregationDocument();
            declaredNotAgg.Id = doc.Id;
            declaredNotAgg.DateDoc = doc.CreateDate;
            declaredNotAgg.CurrentItems = new List<LineDoc>();
            LoadDocumentItems(doc.CurrentItems, declaredNotAgg.CurrentItems, false, typeConfig, useDocumentId);
            // DeclaredItems and CurrentItems become the same list instance, so any change made
            // through one is seen through the other.
            declaredNotAgg.DeclaredItems = declaredNotAgg.CurrentItems;
            declaredNotAgg.DeclaredBoxes = loadBoxes(doc, true, typeConfig, useDocumentId);
            declaredNotAgg.CurrentBoxes = loadBoxes(doc,  false, typeConfig, useDocumentId);
            declaredNotAgg.BoxesFact = loadBoxesFact(doc, typeConfig);
            LoadCurrentPDFs(declaredNotAgg.CurrentItems, CurrentPDFs);
            return declaredNotAgg;
        }

        /// <summary>
        /// Reads the "КоробкиФакт" table keyed by box id; no table gives an empty map, rows without
        /// a box id are skipped, and a repeated id keeps the last row.
        /// </summary>
        private static Dictionary<string, Box> loadBoxesFact(Document doc, DocTypeConfig typeConfig)
        {
            DocumentTable t = doc.Tables.FindByName("КоробкиФакт");
            if (t == null)
                return new Dictionary<string, Box>();
            Dictionary<string, Box> d = new Dictionary<string, Box>();
            foreach (Row r in t.Rows)
            {
                string boxId = r["Коробка"]?.ToString();
                if (string.IsNullOrEmpty(boxId))
                    continue;
                Box b = new Box() { Barcode = boxId, BoxNum = boxId };
                // The count is taken only when the value is an int, so a missing or differently
                // typed value leaves ContentCount at its default.
                if (r.Fields.Contains("Количество") && r["Количество"] is int)
                    b.ContentCount = (int)r["Количество"];
                if (r.Fields.Contains("Палета"))
                    b.ParentBoxNum = r["Палета"].ToString();
                d[boxId] = b;
            }
            return d;
        }

        static DocTypeConfig LoadTypeconfig(string documentTypeName)
        {
            return DocTypeConfig.GetFor(documentTypeName);
        }

        /// <summary>
        /// Splits lines by DocumentId, keeping their original order within each group; every line
        /// needs a non-null DocumentId because ToDictionary rejects null keys.
        /// </summary>
        public static Dictionary<string, List<LineDoc>> GroupItemsByDocId(List<LineDoc> Items)
        {
            return Items.GroupBy(o=> o.DocumentId).ToDictionary(g=>g.Key, g=> g.ToList() );
        }

        /// <summary>
        /// Same split for boxes; loadBoxes with useDocumentId set fills each box's DocumentId with
        /// a string, never null.
        /// </summary>
        public static Dictionary<string, List<Box>> GroupBoxesByDocId(List<Box> boxes)
        {
            return boxes.GroupBy(o=> o.DocumentId).ToDictionary(g=> g.Key, g=> g.ToList());
        }

        /// <summary>
        /// Splits one finished group document into an AggregationDocument per EGAIS document id.
        /// The whole document is loaded with document ids, RestoreDataGroup_TTN.RestoreSmartData is
        /// run over it, and the declared and current items and boxes are then grouped by document
        /// id.
        /// </summary>
        public static Dictionary<string, AggregationDocument> LoadDocumentsFromSmarts(Document doc,  List<Documents_Alnotor> egDocs, Alnotor.ArmEgaisClasses.ArmEgaisService.WarehouseClient client, HashSet<String> CurrentPDFs)
        {
            // useDocumentId is true so that every line and box carries the id used for the
            // grouping below.
            var ad = LoadADFromSmarts(doc, CurrentPDFs,  true);
            RestoreDataGroup_TTN.RestoreSmartData(egDocs, ad, client);
            var declaredItems = GroupItemsByDocId(ad.DeclaredItems);
            var currentItems = GroupItemsByDocId(ad.CurrentItems);
            var declaredBoxes = GroupBoxesByDocId(ad.DeclaredBoxes);
            var currentBoxes = GroupBoxesByDocId(ad.CurrentBoxes);
            var x = declaredItems.Keys;
            var docDict = new Dictionary<string, AggregationDocument>();
            // Only ids present among the declared lines produce an entry; the other three
            // collections are matched by the same id through GetValueOrNull.
            foreach (string docId in declaredItems.Keys)
            {
                var currAd = new AggregationDocument { Id = docId,
                    DeclaredItems= declaredItems.GetValueOrNull(docId),
                    CurrentItems= currentItems.GetValueOrNull(docId),
                    DeclaredBoxes=declaredBoxes.GetValueOrNull(docId),
                    CurrentBoxes = currentBoxes.GetValueOrNull(docId)
                };
                docDict.Add(docId, currAd);
            }
            return docDict;
        }

        /// <summary>
        /// Adds count to the running total for the box. Example: ("B1", 3) then ("B1", 2) leaves 5
        /// under "B1"; a null box number is ignored.
        /// </summary>
        static void AddToCountInbox(Dictionary<string, int> CountInbox, string boxnum, int count)
        {
            if (boxnum == null)
                return;
            int val = 0;
            if (CountInbox.TryGetValue(boxnum, out val))
                CountInbox[boxnum] = val + count; 
            else
                CountInbox[boxnum] = count; 
        }

        /// <summary>
        /// Derives a serial number from a DataMatrix text. Empty gives ""; more than 40 characters
        /// or no '-' gives the text unchanged; more than 18 characters drops the last 18 and then
        /// keeps what follows the first '-'. Example: "AB-1234" followed by 18 more characters
        /// gives "1234", while "ABC-12345" gives "12345".
        /// </summary>
        public static string GetSnFromDatamatrix(string dm)
        {
            if (string.IsNullOrEmpty(dm))
                return string.Empty;
            if (dm.Length > 40)
                return dm;
            int i = dm.IndexOf('-');
            if (i < 0)
                return dm;
            if (dm.Length > 18)
            {
                var s = dm.Substring(0, dm.Length - 18);
                return s.Substring(i + 1);
            }
            return dm.Substring(i + 1);
        }

        /// <summary>
        /// For each box in the position's MarkInfo that has a non-empty mark list, adds the number
        /// of its marks to CountInbox under the box number.
        /// </summary>
        public static void LoadContent(PositionType_Alnotor Content, AggregationDocument ad, List<LineDoc> Lines,
            Dictionary<string, int> CountInbox)
        {
            var product = Content.Product;
            var dateOfBottling = Content.FARegId.DateOfBottling;
            foreach (boxamcType_Alnotor boxAmcInfo in Content.InformF2.MarkInfo)
            {
                var amclist = boxAmcInfo.amclist;
                if (amclist != null && amclist.Count > 0)
                    AddToCountInbox(CountInbox, boxAmcInfo.boxnumber, amclist.Count);
                foreach (amcType_Alnotor amcType in amclist)
                {
                    LineDoc lineDoc = new LineDoc
                    {
                        BarcodePDF417 = amcType.BarcodePDF417,
                        BarcodeDataMatrix = amcType.BarcodeDataMatrix,
                        DateOfBottling = dateOfBottling,
                        PackId = boxAmcInfo.boxnumber,
                        Producer = ProducerInfo.producerName(product.Producer),
                        Party = Content.Party,
                        Status = amcType.Status,
                        SerialNumber = GetSnFromDatamatrix(amcType.BarcodeDataMatrix)
                    };
                }
            }
        }

        /// <summary>
        /// Flattens a box tree into res depth-first, parent before children, with each Box linked
        /// to its parent Box. Barcode falls back to the box number, and ContentCount comes from
        /// CountInbox when the number is there. Example: pallet P holding B1 and B2 gives [P,
        /// B1(parent P), B2(parent P)].
        /// </summary>
        private static void LoadListBox(List<Box> res, List<boxtype_Alnotor> boxinfo, Box parent, Product product, 
            Dictionary<string, int> CountInbox)
        {
            foreach (boxtype_Alnotor b in boxinfo)
            {
                var br = b.boxnum;
                Box box = new Box {
                    Barcode = br.Barcode ?? br.boxnum, Parent = parent,
                    BoxNum = br.boxnum,
                    StatusContent = br.Status
                };
                int count = 0;
                if (CountInbox.TryGetValue(br.boxnum, out count))
                    box.ContentCount = count;
                res.Add(box);
                if (b.Items != null && b.Items.Count > 0)
                    LoadListBox(res, b.Items, box, product, CountInbox);
            }
        }

        /// <summary>
        /// Turns EGAIS positions into LineDoc lines and appends their boxes to the given list. A
        /// position without marks yields one line carrying the position's quantity, while a
        /// position with marks yields one line per mark with quantity 1 and its box number. Null or
        /// empty content returns an empty list and leaves boxes untouched.
        /// </summary>
        public static List<LineDoc> LoadContentFromEgais(List<PositionType_Alnotor> Content, List<Box> boxes, bool isOneDocum = true)
        {
            List<LineDoc> lineDocs = new List<LineDoc>();
            if (Content == null || Content.Count == 0)
                return lineDocs;
            {
                foreach (PositionType_Alnotor cc in Content)
                {                  
                    string FARegId = cc.FARegId?.Id;
                    string F2RegId = cc.InformF2?.F2RegId;
                    // Counts are collected per position, so a box that holds marks of two
                    // positions appears twice in boxes, each time with that position's count,
                    // until GroupBoxes sums them.
                    var CountInbox = new Dictionary<string, int>();
                    var boxInfo = cc.boxInfo;
                    var product = cc.Product;
                    // This may create and register a Product as a side effect; a null result makes
                    // the line fall back to the position's FullName and to the "шт" packing id.
                    Product FoundProd = FindOrCreateProduct(cc);
                    DateTime? dateOfBottling = cc.FARegId?.DateOfBottling;
                    List<boxamcType_Alnotor> boxAmc = cc.InformF2?.MarkInfo;
                    if (boxAmc == null || boxAmc.Count == 0)
                    {
                        LineDoc lineDoc = new LineDoc
                        {
                            AlcoName = FoundProd == null ? cc.Product.FullName : FoundProd.Name,
                            DateOfBottling = dateOfBottling,
                            AlcoProduct = FoundProd,
                            Party = cc.Party,
                            Producer = ProducerInfo.producerName(product.Producer),
                            Quantity = !cc.Quantity.HasValue ? 0.0M: cc.Quantity.Value,
                            PackId = getPackingIdForAlcocode(FoundProd, product.AlcCode),
                            AlcCode = product.AlcCode,
                            FARegId = FARegId,
                            FB = F2RegId
                        };
                        lineDocs.Add(lineDoc);
                    }
                    else
                    {
                        foreach (boxamcType_Alnotor boxAmcInfo in boxAmc)
                        {
                            var amclist = boxAmcInfo.amclist;
                            if (amclist != null && amclist.Count > 0)
                                AddToCountInbox(CountInbox, boxAmcInfo.boxnumber, amclist.Count);
                            // A box entry with a null amclist gives no lines.
                            if (amclist == null)
                                continue;
                            foreach (amcType_Alnotor amcType in boxAmcInfo.amclist)
                            {
                                LineDoc lineDoc = new LineDoc
                                {
                                    PackId = getPackingIdForAlcocode(FoundProd, product.AlcCode),
                                    BarcodePDF417 = amcType.BarcodePDF417,
                                    Status = amcType.Status,
                                    DateOfBottling = dateOfBottling,
                                    BarcodeDataMatrix = amcType.BarcodeDataMatrix,
                                    SerialNumber = GetSnFromDatamatrix(amcType.BarcodeDataMatrix),
                                    AlcoProduct = FoundProd,
                                    Party = cc.Party,
                                    Producer = ProducerInfo.producerName(product.Producer),
                                    Quantity = 1,
                                    BoxNumber = boxAmcInfo.boxnumber,
                                    AlcCode = product.AlcCode,
                                    FARegId = FARegId,
                                    FB = F2RegId
                                };

                                lineDocs.Add(lineDoc);
                            }
                        }
                        // The box tree is flattened only for positions that have marks, so
                        // positions without MarkInfo contribute no boxes.
                        LoadListBox(boxes, cc.boxInfo, null, FoundProd, CountInbox);
                    }
                }
            }
            // With isOneDocum the boxes are merged at once; AddToADFromEgais passes false, and
            // CreateDocumentFromEgaisDocuments merges after all documents are added.
            if (isOneDocum)
                GroupBoxes(boxes);
            return lineDocs;
        }

        /// <summary>
        /// Merges boxes with equal BoxNum into the first object of each group, whose ContentCount
        /// becomes the group's sum, keeping first-occurrence order. Example: [B1(3), B2(1), B1(2)]
        /// becomes [B1(5), B2(1)]. Lists with fewer than two boxes are left unchanged.
        /// </summary>
        static void GroupBoxes(List<Box> boxes)
        {
            if (boxes == null || boxes.Count < 2)
                return;
            var items =
                boxes.GroupBy(lines => lines.BoxNum).
                Select(gr => new {gr, item = gr.FirstOrDefault()}).
                Select(b=> new {item=b.item, ContentCount= b.gr.Sum(l=>l.ContentCount)});
            var grBox = items.ToList();
            // The list is cleared and refilled in place, so callers holding the same list
            // reference see the merged result.
            boxes.Clear();
            foreach (var b in grBox)
            {
                var item = b.item;
                item.ContentCount = b.ContentCount;
                boxes.Add(item);
            }
        }

        /// <summary>
        /// Builds an AggregationDocument from one EGAIS document: declared lines and boxes from
        /// Content, current ones from CurrentContent, and header settings copied as they are.
        /// DocumentType is set only for waybill and picking items and otherwise keeps its default.
        /// </summary>
        public static AggregationDocument LoadADFromEgais(Documents_Alnotor doc)
        {
            InnerDocument_Alnotor id = doc.Document.Item;
            List<Box> BoxListDeclare = new List<Box>();
            List<LineDoc> DeclaredItemList = LoadContentFromEgais(id.Content, BoxListDeclare);

            List<Box> BoxListCurrent = new List<Box>();
            List<LineDoc> CurrentItemList = LoadContentFromEgais(id.CurrentContent, BoxListCurrent);


            var declaredNotAgg = new AggregationDocument
            {
                Id = id.Identity,
                DateDoc = id.Header.DateD,
                DeclaredItems = DeclaredItemList,
                DeclaredBoxes = BoxListDeclare,
                CurrentItems=CurrentItemList,
                CurrentBoxes=BoxListCurrent,
                BottlesInBox = id.Header.BottlesInBox,
                BoxedInPallet = id.Header.BoxedInPallet,
                PalletesMode = id.Header.PalletesMode,
                AlcoDM = id.Header.AlcoDM,
                RangeCheckingMode = id.Header.RangeCheckingMode,
                WorkingMode = id.Header.WorkingMode
            };
            if (doc.Document.Item is WayBillType_v3_Alnotor)
                declaredNotAgg.DocumentType = DocumentTypes.Arrival;
            if (doc.Document.Item is Picking_v3_Alnotor)
                declaredNotAgg.DocumentType = DocumentTypes.Picking;
            return declaredNotAgg;
        }

        /// <summary>
        /// Stamps each line with the document id, changing the line itself, and appends it to the
        /// aggregate list.
        /// </summary>
        private static void AddToAdItems(List<LineDoc> adItems, List<LineDoc> Items, string DocumentId)
        {
            foreach (var item in Items)
            {
                item.DocumentId = DocumentId;
                adItems.Add(item);
            }
        }

        /// <summary>
        /// Same stamping for boxes, so GroupBoxesByDocId can later split them by source document.
        /// </summary>
        private static void AddToAdBoxex(List<Box> adBoxes, List<Box> Boxes, string DocumentId)
        {
            foreach (var item in Boxes)
            {
                item.DocumentId = DocumentId;
                adBoxes.Add(item);
            }
        }

        /// <summary>
        /// Appends one EGAIS document to a group aggregate; header settings are overwritten on each
        /// call, so the last document added decides them, and box merging is left to the caller.
        /// </summary>
        public static void AddToADFromEgais(AggregationDocument ad, Documents_Alnotor doc)
        {
            InnerDocument_Alnotor id = doc.Document.Item;
            var documentId = id.Identity;
            ad.BottlesInBox = id.Header.BottlesInBox;
            ad.BoxedInPallet = id.Header.BoxedInPallet;
            ad.PalletesMode = id.Header.PalletesMode;
            ad.AlcoDM = id.Header.AlcoDM;
            ad.RangeCheckingMode = id.Header.RangeCheckingMode;
            ad.WorkingMode = id.Header.WorkingMode;
            var BoxListDeclare = new List<Box>();
            List<LineDoc> DeclaredItemList = LoadContentFromEgais(id.Content, BoxListDeclare, false);
            var bxCurrent = new List<Box>();
            var currentItemList = LoadContentFromEgais(id.CurrentContent, bxCurrent, false);

            AddToAdItems(ad.DeclaredItems, DeclaredItemList, documentId);
            AddToAdItems(ad.CurrentItems, currentItemList, documentId);
            AddToAdBoxex(ad.DeclaredBoxes, BoxListDeclare, documentId);
            AddToAdBoxex(ad.CurrentBoxes, bxCurrent, documentId);
        }
        /// <summary>
        /// Sets each box's ParentBoxNum to its Parent's ParentBoxNum, using an empty string when
        /// there is no parent or no value.
        /// </summary>
        private static void setParentBoxNumber(List<Box> boxes)
        {
            foreach (Box b in boxes)
            {
                var boxNum = b.Parent?.ParentBoxNum;
                if (string.IsNullOrEmpty(boxNum))
                    boxNum = string.Empty;
                b.ParentBoxNum = boxNum;
            }
        }

        /// <summary>
        /// Writes an aggregate into a warehouse document: header settings, one DocumentItem per
        /// declared line and a "Коробки" table built from the declared boxes. The field names come
        /// from DocTypeConfig for ad.DocumentType, and current lines and current boxes are not
        /// written.
        /// </summary>
        private static void WriteADToDocument(Document doc, AggregationDocument ad)
        {
            DocTypeConfig typeConfig = DocTypeConfig.GetFor(ad.DocumentType);
            DocumentItemCollection declaredItems = doc.DeclaredItems;
            setDocumentField(doc, typeConfig.BottlesInTheBoxField, ad.BottlesInBox);
            setDocumentField(doc, typeConfig.BoxesInThepaletteField, ad.BoxedInPallet);
            // The text flags become booleans that are true only for "true" in any letter case, and
            // false when the value is null.
            setDocumentField(doc, typeConfig.AlcoDMField, (object)ad.AlcoDM != null && ad.AlcoDM.ToLower() == "true");
            setDocumentField(doc, typeConfig.RangeCheckingModeField, (object)ad.RangeCheckingMode != null && ad.RangeCheckingMode.ToLower() == "true");
            setDocumentField(doc, typeConfig.WorkinModeField, ad.WorkingMode);
            foreach (LineDoc doc1 in ad.DeclaredItems)
            {
                Alnotor.Warehouse.Product product = doc1.AlcoProduct;
                DocumentItem documentItem = new DocumentItem() { DeclaredQuantity = doc1.Quantity, PackingId = doc1.PackId, SSCC = doc1.SerialNumber };
                if (product != null)
                {
                    documentItem.ProductName = product.Name;
                    documentItem.ProductBarcode = product.Barcode;
                    documentItem.ProductId = product.Id;
                    documentItem.ProductMarking = product.Marking;
                }

                documentItem.SetField("АлкоКод", doc1.AlcCode);
                documentItem.SetField("АлкоПДФ", doc1.BarcodePDF417);
                // When a line has both a serial number and a party, the party is written last and
                // so replaces the serial number in "СкладСерия".
                if (!string.IsNullOrEmpty(doc1.SerialNumber))
                    documentItem.SetField("СкладСерия", doc1.SerialNumber);
                if (!string.IsNullOrEmpty(doc1.Party))
                    documentItem.SetField("СкладСерия", doc1.Party);
                // The name comes from the item's Product when it has one, and otherwise from the
                // line's own AlcoName.
                if (documentItem.Product != null)
                    documentItem.SetField("АлкоНаим", documentItem.Product.Name);
                else if (!string.IsNullOrEmpty(doc1.AlcoName))
                    documentItem.SetField("АлкоНаим", doc1.AlcoName);
                if (doc1.DateOfBottling.HasValue)
                    documentItem.SetField("ДатаРозлива", doc1.DateOfBottling.Value);
                documentItem.SetField("РодительПлан", doc1.BoxNumber);
                // Status text follows StatusToSmart, so unknown statuses are written as empty
                // strings.
                documentItem.SetField("ПоПлану", StatusToSmart(doc1.Status));
                if (!string.IsNullOrEmpty(doc1.DocumentId))
                    documentItem.SetField("ДокументИд", doc1.DocumentId);
                if (!string.IsNullOrEmpty(doc1.FARegId))
                    documentItem.SetField("КодФормыА", doc1.FARegId);

                declaredItems.Add(documentItem);
            }
            DocumentTable documentTable = new DocumentTable() { Name = "Коробки" };
            // Rows are sorted by box number with the default string comparer, which depends on the
            // current culture.
            var orderByKey = ad.DeclaredBoxes.OrderBy(b => b.BoxNum);
            foreach (Box b in orderByKey)
            {
                Row row1 = new Row();
                row1.SetField("Ид", b.BoxNum);
                row1.SetField("Статус", StatusToSmart(b.Status));
                row1.SetField("РодительПлан", b.Parent?.BoxNum);
                row1.SetField("СерийныйНомерКоробки", typeConfig.BoxSerialNumber(b.Barcode));
                row1.SetField("Содержит", b.ContentCount);

                // A box with no parent number is flagged as a pallet; other rows leave "ЭтоПалета"
                // unset rather than writing false.
                if (string.IsNullOrEmpty(b.Parent?.BoxNum))
                    row1.SetField("ЭтоПалета", true);
                if (!string.IsNullOrEmpty(b.DocumentId))
                    row1.SetField("ДокументИд", b.DocumentId);
                documentTable.Rows.Add(row1);
            }
            doc.Tables.Add(documentTable);
        }

        /// <summary>
        /// A null field name, meaning the document type has no such field, makes the value be
        /// dropped without an error.
        /// </summary>
        private static void setDocumentField(Document doc, string name, object value)
        {
            if (name != null)
                doc.SetField(name, value);
        }

     
        // Создает документ из документов егаис
        public static Document CreateDocumentFromEgais(Documents_Alnotor egDoc, string identity, DocumentType documentType)
        {
            // The aggregate from LoadADFromEgais is written into a new document of the given type,
            // or of the default constructor's type when documentType is null.
            AggregationDocument ad = LoadADFromEgais(egDoc); // Новый документ егаис
            InnerDocument_Alnotor id = egDoc.Document.Item;

            WayBillType_v3Header header = id.Header;
            Document result;
            if (documentType != null)
                result = new Document(documentType);
            else
                result = new Document();
            // The name joins the header number, the date as dd.MM.yy and the shipper's short name.
            result.Name = $"Поступление {header.NUMBER} от {header.Date:dd.MM.yy}  из {ProducerInfo.producerShortName(header.Shipper.Item)}";
            result.CreateDate =ad.DateDoc;
            result.Id = identity;
            // Assigns the first configured warehouse, so at least one warehouse must exist in the
            // environment.
            result.WarehouseId = _Environment.Instance.Warehouses[0].Id;
            WriteADToDocument(result, ad);
            
            return result;
        }

        /// <summary>
        /// Builds a display name for a group. The first picking document met ends the loop with a
        /// picking title: its quantity and product description when it has one position, or its
        /// position count otherwise. Other documents add "NUMBER от dd.MM.yy," each, and the
        /// trailing comma is cut off before the "Групповой" prefix and the first document's shipper
        /// name. No documents give "".
        /// </summary>
        public static string GetDocNumbers(GroupDocument_Alnotor doc)
        {
            var selected_egDocs = doc.Document.Documents;
            StringBuilder docNumbers = new StringBuilder();
            foreach (var egDoc in selected_egDocs)
            {
                InnerDocument_Alnotor id = egDoc.Document.Item;
                if (id is Picking_v3_Alnotor)
                {
                    if (egDoc.Document.Item.Content.Count == 1)
                        return $"Отгрузка {egDoc.Document.Item.Content[0].Quantity} {egDoc.Document.Item.Content[0].Product.Description} от {egDoc.Document.Item.Header.Date:dd.MM.yy}";
                    return $"Отгрузка {egDoc.Document.Item.Content.Count} наименований от {egDoc.Document.Item.Header.Date:dd.MM.yy}";

                }
                WayBillType_v3Header header = id.Header;
                docNumbers.Append($"{header.NUMBER} от {header.Date:dd.MM.yy},");

            }
            if (docNumbers.Length > 0)
            {
                var hdr = doc.Document.Documents[0].Document.Item.Header;
                var shipperItem = hdr.Shipper?.Item;
                // A null shipper interpolates as empty text, so the name then ends with the
                // document list and a trailing space.
                return $"Групповой {docNumbers.ToString(0, docNumbers.Length - 1)} {(shipperItem == null ? null : ProducerInfo.producerShortName(shipperItem))}";
            }
            return "";
        }

        // Создает групповой документ из документов егаис
        public static Document CreateDocumentFromEgaisDocuments(GroupDocument_Alnotor gd, string identity)
        {
            // A group holding one document is handled as a single document with no explicit
            // document type.
            List<Documents_Alnotor> selected_egDocs = gd.Document.Documents;
            if (selected_egDocs.Count == 1)
                return CreateDocumentFromEgais(selected_egDocs[0], identity, null);

            var id = gd.Document.Identity;
            DateTime now = DateTime.Now;
            string Id = id;

            // The group document uses the current time, the GetDocNumbers name and the given
            // identity, while the aggregate keeps the group's own identity.
            Document result = new Document
            {
                Name = GetDocNumbers(gd),
                CreateDate = now,
                Id = identity,
                WarehouseId = _Environment.Instance.Warehouses[0].Id
            };

            AggregationDocument ad = new AggregationDocument
            {
                Id = id,
                DateDoc = now,
                DeclaredItems = new List<LineDoc>(),
                DeclaredBoxes = new List<Box>(),
                CurrentItems = new List<LineDoc>(),
                CurrentBoxes = new List<Box>()
            };
            // Each document adds its lines and boxes stamped with its identity; boxes are merged
            // only once all documents are in, so counts for a box shared by several documents are
            // summed.
            foreach (var egDoc in selected_egDocs)
            {
                AddToADFromEgais(ad, egDoc);
            }
            GroupBoxes(ad.DeclaredBoxes);
            GroupBoxes(ad.CurrentBoxes);

            WriteADToDocument(result, ad);
            return result;
        }

        /// <summary>
        /// Reads declared items back into lines using the field names WriteADToDocument writes,
        /// except that the box number comes from "ШКРодителя" and the serial number from SSCC.
        /// </summary>
        static List<LineDoc> LoadDocItems(DocumentItemCollection items)
        {
            var Lines = new List<LineDoc>();
            foreach (DocumentItem line in items)
            {
                LineDoc doc = new LineDoc
                {
                    Quantity = line.DeclaredQuantity,
                    PackId = line.PackingId,
                    SerialNumber = line.SSCC,
                    AlcCode = (string)line.GetField("АлкоКод"),
                    BarcodePDF417 = (string)line.GetField("АлкоПДФ"),
                    BoxNumber = (string)line.GetField("ШКРодителя"),
                    ProductId = line.ProductId,
                    Status = GetStatusFromSmart(line.GetStringField("ПоПлану")),
                    FARegId = line.GetStringField("КодФормыА")
                };
                Lines.Add(doc);
            }
            return Lines;
        }

        /// <summary>
        /// Reads box rows by "Ид"; isDeclared chooses the planned or the actual parent field.
        /// </summary>
        static List<Box> LoadSmartBoxex(DocumentTable table, bool isDeclared, DocTypeConfig typeConfig)
        {
            var BoxList = new List<Box>();
            foreach (Row str in table.Rows)
            {
                Box box = new Box
                {
                    BoxNum = str.GetStringField("Ид"),
                    Status = GetStatusFromSmart(typeConfig.GetBoxState(str)),
                    StatusContent = GetStatusContentBoxFromSmart(typeConfig.GetBoxState(str)),
                    ParentBoxNum = isDeclared? str.GetStringField("ШКРодителяПлан"): str.GetStringField("ШКРодителяФакт")
                };
                BoxList.Add(box);
            }
            return BoxList;
        }

        /// <summary>
        /// Loads only the declared lines and the declared boxes of the stored document with this
        /// id; the other collections of the returned aggregate stay as the AggregationDocument
        /// constructor leaves them.
        /// </summary>
        public static AggregationDocument LoadAdFromSmartTTN(string DocID, DocTypeConfig typeConfig)
        {
            List<Box> BoxListDeclare     = new List<Box>();
            List<LineDoc> DeclaredItemList = new List<LineDoc>();
            List<Box> BoxListCurrent     = new List<Box>();
            List<LineDoc> CurrentItemList  = new List<LineDoc>();
            AggregationDocument adTmp = new AggregationDocument();
            Document doc = DocumentStorage.Documents.FindById(DocID);
            adTmp.DeclaredItems = LoadDocItems(doc.DeclaredItems);
            adTmp.DeclaredBoxes = LoadSmartBoxex(doc.Tables.FindByName("Коробки"), true, typeConfig);
            return adTmp;
        }

        /// <summary>
        /// Indexes lines by PDF417, skipping empty codes; each non-empty code must be unique, since
        /// a repeat makes Dictionary.Add throw.
        /// </summary>
        static Dictionary<string, LineDoc> GetDictLineDoc(List<LineDoc> lines)
        {
            Dictionary<string, LineDoc> dictLineDoc = new Dictionary<string, LineDoc>();
            foreach(LineDoc line in lines)
            {
                string barcode = line.BarcodePDF417;
                if (string.IsNullOrEmpty(barcode))
                    continue;
                dictLineDoc.Add(barcode, line);
            }
            return dictLineDoc;
        }

        /// <summary>
        /// Copies results from the warehouse lines back into the declared EGAIS content. Positions
        /// without InformF2 are skipped. For a position without marks, MarkInfo becomes null and
        /// the product takes the status of the first declared line with the same AlcCode. For a
        /// position with marks, each mark matched by PDF417 takes that line's status and
        /// DataMatrix, and unmatched marks stay as they were.
        /// </summary>
        static void FillDeclaredItemsEgais(Documents_Alnotor egdoc, AggregationDocument ad)
        {
            Dictionary<string, LineDoc> dictLines = GetDictLineDoc(ad.DeclaredItems);
            var positions = egdoc.Document.Item.Content;
            foreach (var item in positions)
            {
                if (item.InformF2 == null)
                    continue;
                if (item.InformF2.MarkInfo == null || item.InformF2.MarkInfo.Count==0)
                {
                    item.InformF2.MarkInfo = null;

                    var line = ad.DeclaredItems.Where(d => d.AlcCode == item.Product.AlcCode).FirstOrDefault();
                    if (line != null)
                        item.Product.Status = line.Status;
                    continue;
                }

                foreach (var boxInfo in item.InformF2.MarkInfo)
                {
                    if (boxInfo == null || boxInfo.amclist == null)
                        continue;
                    foreach (var amcinfo in boxInfo.amclist)
                    {
                        LineDoc line;
                        var barcodePDF417 = amcinfo.BarcodePDF417;
                        if (dictLines.TryGetValue(barcodePDF417, out line))
                        {
                            amcinfo.Status = line.Status;    
                            amcinfo.BarcodeDataMatrix = line.BarcodeDataMatrix;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keys positions by InfoPosition; two positions giving equal keys make Dictionary.Add
        /// throw.
        /// </summary>
        private static Dictionary<InfoPosition, PositionType_Alnotor> GetDictPosition(List<PositionType_Alnotor> lines)
        {
            Dictionary<InfoPosition, PositionType_Alnotor> dictLines = new Dictionary<InfoPosition, PositionType_Alnotor>();
            foreach (PositionType_Alnotor line in lines)
            {
                dictLines.Add(new InfoPosition(line), line);
            }
            return dictLines;
        }
        /// <summary>
        /// Copies public fields by name from source to target, skipping the names given; values are
        /// assigned as they are, so reference-type fields end up shared. The target type must
        /// declare a public field for each copied name.
        /// </summary>
        private static void CopyProperties(object source, object target, params string[] notUse)
        {
            var fields = source.GetType().GetFields();
            var toType = target.GetType();
            
            foreach (var fromField in fields)
            {
                if (notUse.Contains(fromField.Name))
                    continue;
                var toField = toType.GetField(fromField.Name);
                var val = fromField.GetValue(source);
                toField.SetValue(target, val);
            }
        }

        /// <summary>
        /// Makes a shallow copy of a position: Product, FARegId and boxInfo stay shared with the
        /// original, while InformF2 is a new object copied without its MarkInfo and given an empty
        /// MarkInfo.
        /// </summary>
        private static PositionType_Alnotor ClonePosition(PositionType_Alnotor position)
        {
            var pos = new PositionType_Alnotor();
            CopyProperties(position, pos, "InformF2");
            var inf = new InformF2TypeItemBC_Alnotor();
            CopyProperties(position.InformF2, inf, "MarkInfo");
            pos.InformF2 = inf;
            pos.InformF2.MarkInfo = new List<boxamcType_Alnotor>();
            return pos;
        }

        /// <summary>
        /// Rebuilds EGAIS product info from a warehouse product, with status wait and a producer
        /// built from the producer fields FindOrCreateProduct stores; an unknown ProductId gives
        /// null.
        /// </summary>
        private static ProductInfo_v2_Alnotor CreateEgaisProduct(string ProductId, string AlcCode)
        {
            var prod = ProductsBook.Products.FindById( ProductId);
            if (prod == null)
                return null;
            var product = new ProductInfo_v2_Alnotor
            {
                AlcCode = AlcCode,
                FullName = prod.Name,
                Status = StatusProduct.wait
            };
            product.Producer = new OrgInfo_v2();
            product.Producer.Item = new ULType() {
                FullName = prod.GetStringField("АлкоПроизводитель"),
                INN = prod.GetStringField("АлкоПроизвИНН"),
                KPP = prod.GetStringField("АлкоПроизвКПП")
            };
            return product;  
        }

        /// <summary>
        /// Replaces InformF2 with a new object whose F2RegId is unset and whose MarkInfo is empty,
        /// and sets FARegId from the key's form A or clears it.
        /// </summary>
        private static void SetInform2(PositionType_Alnotor pos, InfoPosition infoPosition)
        {
            var InformF2 = new InformF2TypeItemBC_Alnotor();
            pos.InformF2 = InformF2;
            pos.InformF2.MarkInfo = new List<boxamcType_Alnotor>();
            if (!string.IsNullOrEmpty(infoPosition.FormA))
                pos.FARegId = new FARegIdClass() {Id = infoPosition.FormA};
            else
                pos.FARegId = null;
        }

        /// <summary>
        /// Falls back to matching on AlcCode alone: the first position in the map with the same
        /// AlcCode is cloned and given the key's form A and an empty InformF2. Without such a
        /// position a new one is built from the line's product, or from the bare AlcCode when there
        /// is no line.
        /// </summary>
        private static PositionType_Alnotor FindPositionForAlcoCode(Dictionary<InfoPosition, PositionType_Alnotor> DictPosition, InfoPosition infoPosition, LineDoc ld)
        {
            
            string AlcCode = infoPosition.AlcCode;
            foreach (KeyValuePair<InfoPosition, PositionType_Alnotor> pair in DictPosition)
            {
                if (pair.Key.AlcCode == AlcCode)
                {
                    var pos = ClonePosition(pair.Value);
                    SetInform2(pos, infoPosition);
                    return pos;
                }
            }
            var position = new PositionType_Alnotor();
            var dbProd = ld;
            if (dbProd != null)
                position.Product = CreateEgaisProduct(dbProd.ProductId, infoPosition.AlcCode);
            else
                position.Product = new ProductInfo_v2_Alnotor { AlcCode = infoPosition.AlcCode };
            SetInform2(position, infoPosition);
            return position;
        }

        /// <summary>
        /// An exact key match is cloned; otherwise the AlcCode fallback decides.
        /// </summary>
        private static PositionType_Alnotor FindPosition(Dictionary<InfoPosition, PositionType_Alnotor> DictPosition, InfoPosition infoPosition, LineDoc ld)
        {
            PositionType_Alnotor position;
            if (DictPosition.TryGetValue(infoPosition, out PositionType_Alnotor p))
                position = ClonePosition(p);
            else
            {
                position = FindPositionForAlcoCode(DictPosition, infoPosition, ld);
            }
            return position;
        }

        /// <summary>
        /// Rebuilds CurrentContent from the current lines. Lines are grouped by AlcCode, form A and
        /// form B, with quantities summed and then split by box. Example: three lines of one key,
        /// two in B1 and one in B2, give one position with quantity 3 and MarkInfo [B1: 2 marks,
        /// B2: 1 mark]. Null CurrentItems leaves CurrentContent untouched.
        /// </summary>
        static void FillCurrentItemsEgais(Documents_Alnotor egdoc, AggregationDocument ad)
        {
            if (ad.CurrentItems == null)
                return;
            var x = ad.CurrentItems.GroupBy(lines=>new InfoPosition(lines.AlcCode, lines.FARegId, lines.FB)).Select(gr=>new {
                gr.Key, Quantity=gr.Sum(g=>g.Quantity),
                loadBoxes=gr.GroupBy(boxes=>boxes.BoxNumber).Select(grBoxes=> new {BoxNumber = grBoxes.Key, products=grBoxes})});
            List<PositionType_Alnotor> Content = new List<PositionType_Alnotor>();
            // CurrentContent is replaced with a new list before it is filled, so earlier current
            // positions are discarded.
            egdoc.Document.Item.CurrentContent = Content;
            Dictionary<InfoPosition, PositionType_Alnotor> DictPosition = GetDictPosition(egdoc.Document.Item.Content);
            foreach (var pair in x)
            {
                PositionType_Alnotor position;
                PositionType_Alnotor oldPosition;
                List<boxamcType_Alnotor> MarkInfo;
                // oldPosition stays null when no declared position has the exact key, and the
                // mark-less check below depends on that.
                if (DictPosition.TryGetValue(pair.Key, out oldPosition))
                    position = ClonePosition(oldPosition);
                else
                {
                    var ld = pair.loadBoxes.FirstOrDefault()?.products.FirstOrDefault();
                    position = FindPosition(DictPosition, pair.Key, ld);
                }

                position.Quantity = pair.Quantity;
                Content.Add(position);
                // When the matching declared position had no marks, its MarkInfo becomes null and
                // only a status is carried over. The clone shares its Product with the declared
                // position, so setting the status changes both.
                if (oldPosition != null && (oldPosition.InformF2.MarkInfo == null || oldPosition.InformF2.MarkInfo.Count ==0))
                {
                    oldPosition.InformF2.MarkInfo = null;
                    var p = pair.loadBoxes.FirstOrDefault()?.products.FirstOrDefault();

                    if (p != null)
                    {
                        position.Product.Status = p.Status;
                    }
                    continue;
                }

                // The clone's MarkInfo is a fresh empty list, so declared marks are never mixed
                // into the current ones.
                MarkInfo = position.InformF2.MarkInfo;

                foreach (var productGroup in pair.loadBoxes)
                {
                    // Lines without a box number count toward the quantity but produce no mark.
                    if (string.IsNullOrEmpty(productGroup.BoxNumber))
                        continue;
                    boxamcType_Alnotor boxInfo = new boxamcType_Alnotor();
                    boxInfo.boxnumber = productGroup.BoxNumber;
                    boxInfo.amclist = new List<amcType_Alnotor>();
                    foreach (var produict in productGroup.products)
                    {
                        amcType_Alnotor amcType = new amcType_Alnotor
                        {
                            BarcodePDF417 = produict.BarcodePDF417,
                            BarcodeDataMatrix = produict.BarcodeDataMatrix,
                            Status = produict.Status
                };
                        boxInfo.amclist.Add(amcType);
                    }
                    MarkInfo.Add(boxInfo);
                }
                // A position without boxed marks gets null MarkInfo instead of an empty list.
                if (MarkInfo.Count == 0)
                    position.InformF2.MarkInfo = null;
            }
        }

        /// <summary>
        /// Attaches each key's current box tree to the CurrentContent position with that key,
        /// replacing any tree it had. A key without a position gets a minimal new position that is
        /// appended. CurrentContent must already exist, which FillCurrentItemsEgais ensures when it
        /// runs first.
        /// </summary>
        static void FillCurrentBoxesEgais(Documents_Alnotor egdoc, Dictionary<InfoPosition, ProductBoxes> currentBoxes)
        {
            List<PositionType_Alnotor> Content = egdoc.Document.Item.CurrentContent;
            Dictionary<InfoPosition, PositionType_Alnotor> DictPosition = GetDictPosition(egdoc.Document.Item.CurrentContent);
            foreach (var pair in currentBoxes)
            {
                var infoPosition = pair.Key;
                var boxes = pair.Value.boxes;
                PositionType_Alnotor position;
                if (!DictPosition.TryGetValue(infoPosition, out position))
                {
                    position = new PositionType_Alnotor();
                    position.Product = new ProductInfo_v2_Alnotor() { AlcCode = infoPosition.AlcCode };
                    position.InformF2 =new InformF2TypeItemBC_Alnotor();
                    position.InformF2.MarkInfo = new List<boxamcType_Alnotor>();
                    if (infoPosition.FormA != null)
                        position.FARegId = new FARegIdClass() { Id = infoPosition.FormA };
                    Content.Add(position);
                }
                position.boxInfo = boxes;
            }
        }

        /// <summary>
        /// Replaces the node's boxnum object with the warehouse one of the same number; numbers not
        /// in the map are left unchanged.
        /// </summary>
        static void setBoxNum(boxtype_Alnotor box, Dictionary<string, boxtype_Alnotor> boxForNum)
        {
            string num = box.boxnum.boxnum;
            boxtype_Alnotor db;
            if (boxForNum.TryGetValue(num, out db))
            {
                box.boxnum = db.boxnum;
            }
        }
        /// <summary>
        /// Applies setBoxNum to the node and then, recursively, to every nested box.
        /// </summary>
        static void setDeclaredBoxNum(boxtype_Alnotor box, Dictionary<string, boxtype_Alnotor> boxForNum)
        {
            setBoxNum(box, boxForNum);
            if (box.Items == null)
                return;
            foreach (var item in box.Items)
                setDeclaredBoxNum(item, boxForNum);
        }

        /// <summary>
        /// For declared positions that already carry a box tree, swaps each node's boxnum for the
        /// warehouse version with the same number. Positions without a tree or without matching
        /// ProductBoxes are skipped, and no boxes are added.
        /// </summary>
        static void FillDeclaredBoxesEgais(Documents_Alnotor egdoc, Dictionary<InfoPosition, ProductBoxes> declaredBoxes)
        {
            List<PositionType_Alnotor> Content = egdoc.Document.Item.Content;
            foreach (PositionType_Alnotor position in Content)
            {
                if (position.boxInfo==null || position.boxInfo.Count<1)
                    continue;
                ProductBoxes productBoxes;
                var key = new InfoPosition(position);

                if (!declaredBoxes.TryGetValue(key, out productBoxes))
                    continue;
                Dictionary<string, boxtype_Alnotor> boxForNum = productBoxes.boxForNumber;
                foreach (boxtype_Alnotor boxInfo in position.boxInfo)
                {
                    if (boxInfo is null)
                        continue;
                    setDeclaredBoxNum(boxInfo, boxForNum);
                }
            }
        }

        /// <summary>
        /// Removes marks whose PDF417 was not scanned; walking backwards keeps RemoveAt from
        /// shifting entries not yet visited. Example: [p1, p2, p3] with set {p2} leaves [p2]. Boxes
        /// left empty stay in MarkInfo.
        /// </summary>
        static void DeleteNotScanPdf(PositionType_Alnotor content, HashSet<string> CurrentPDFs)
        {
            List<boxamcType_Alnotor> boxInfo = content.InformF2.MarkInfo;
            if (boxInfo == null || boxInfo.Count == 0)
                return;
            foreach (boxamcType_Alnotor boxAmcInfo in boxInfo)
            {
                var amclist = boxAmcInfo.amclist;
                for (int i = amclist.Count - 1; i >=0 ; i--)
                {
                    var lineInfo = amclist[i];
                    if (!CurrentPDFs.Contains(lineInfo.BarcodePDF417))
                        amclist.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Prunes unscanned marks from every current position of one document.
        /// </summary>
        static void DeleteNotScanPdf(Documents_Alnotor egdoc, HashSet<string> CurrentPDFs)
        {
            List<PositionType_Alnotor> Content = egdoc.Document.Item.CurrentContent;
            foreach (PositionType_Alnotor content in Content)
                DeleteNotScanPdf(content, CurrentPDFs);
        }

        /// <summary>
        /// Applies the pruning to each document in the list with the same set of scanned codes.
        /// </summary>
        static void DeleteNotScanPdf(List<Documents_Alnotor> egdocs, HashSet<string> CurrentPDFs)
        {
            foreach (var egdoc in egdocs)
                DeleteNotScanPdf(egdoc, CurrentPDFs);
        }


        /// <summary>
        /// Writes a finished warehouse document back into an EGAIS document. With doc null it loads
        /// the aggregate itself, with a fresh scanned-code set, and restores missing data through
        /// RestoreDataTTN. With doc given, the caller supplies the pre-split aggregate and the
        /// shared set. The order matters: current content must exist before boxes are attached,
        /// pruning follows both, and ExpandScannedBoxes must run before FillPickingStructure turns
        /// current lines into marks.
        /// </summary>
        public static void FillTTNFromSmart(Documents_Alnotor egdoc, WarehouseClient client,
            Document finishedDoc, Type innerType, HashSet<String> CurrentPDFs=null, AggregationDocument doc=null)
        {
            if (doc == null)
            { 
                // Any set passed in is replaced here, so in this mode only codes from finishedDoc
                // count as scanned.
                CurrentPDFs = new HashSet<string>();
                doc = LoadADFromSmarts(finishedDoc, CurrentPDFs, false);
                var pdfToFormA = BuildProcutsByFormA(finishedDoc);
                RestoreDataTTN.RestoreSmartData(egdoc, doc, client, pdfToFormA, innerType);// восстановление данных из ТТН егаис по данным с документа смарт
            }
           
            // For non-picking documents the existing positions are updated, while picking
            // documents are rebuilt later from the current lines.
            if (!(egdoc.Document.Item is Picking_v3_Alnotor))
            {
                FillDeclaredItemsEgais(egdoc, doc); // свойство Content-Позиция
                FillCurrentItemsEgais(egdoc, doc);  // свойство CurrentContent-Позиция

                // Привязка коробок к позициям
                Dictionary<InfoPosition, ProductBoxes> declaredBoxes = GrupSmartData.GetBoxesByAlcoCode(doc.DeclaredItems, doc.DeclaredBoxes);
                Dictionary<InfoPosition, ProductBoxes> currentBoxes = GrupSmartData.GetBoxesByAlcoCode(doc.CurrentItems, doc.CurrentBoxes);
                FillDeclaredBoxesEgais(egdoc, declaredBoxes);
                FillCurrentBoxesEgais(egdoc, currentBoxes);

                //вычеркнуть не отсканированные позиции
                DeleteNotScanPdf(egdoc, CurrentPDFs);
            }
            // Runs for both document kinds, before picking content is rebuilt.
            CheckContentQuantity(egdoc);
            ExpandScannedBoxes(egdoc, doc, client);
            FillPickingStructure(egdoc, doc);
            syncLineBoxesWithTreeBoxes(egdoc,doc);

           
        }

        /// <summary>
        /// Positions without a quantity get the total number of marks over all their boxes.
        /// Example: boxes with 6 and 4 marks give 10.
        /// </summary>
        static void CheckContentQuantity(Documents_Alnotor egdoc)
        {
            foreach (PositionType_Alnotor p in egdoc.Document.Item.Content)
            {
                if (p.Quantity != null)
                    continue;
                int cnt = p.InformF2.MarkInfo.Sum(mark => mark.amclist.Count);
                p.Quantity = cnt;
            }
        }

        /// <summary>
        /// For picking documents only, asks the client once per current box for the rests recorded
        /// under that box number and appends one current line with status ok for each returned
        /// record, so the line gains every bottle listed for the box.
        /// </summary>
        private static void ExpandScannedBoxes(Documents_Alnotor egdoc, AggregationDocument doc, WarehouseClient client)
        {
            if (!(egdoc.Document.Item is Picking_v3_Alnotor))
                return;
            // Догружаем ШК всех коробок
            foreach (Box box in doc.CurrentBoxes)
            {
                var rests = client.queryRests(new queryRestsRequest()
                {
                    param = "boxnumber",
                    value = box.BoxNum
                });
                foreach (rest r in rests)
                {
                    LineDoc ld = new LineDoc()
                    {
                        AlcCode = r.alcode,
                        AlcoName = r.alcname,
                        BarcodePDF417 = r.barcode,
                        BoxNumber = box.BoxNum,
                        FARegId = r.formaId,
                        FB = r.formbId,
                        Status = StatusProduct.ok
                    };
                    doc.CurrentItems.Add(ld);
                }
            }
        }

        /// <summary>
        /// For picking documents, Content is rebuilt from the current lines and CurrentContent is
        /// then emptied.
        /// </summary>
        private static void FillPickingStructure(Documents_Alnotor egdoc, AggregationDocument doc)
        {
            if (egdoc.Document.Item is Picking_v3_Alnotor)
            {
                CreateUpperLevelPositions(egdoc, doc);
                egdoc.Document.Item.CurrentContent = new List<PositionType_Alnotor>();
            }
        }

        /// <summary>
        /// Replaces Content with one new position per distinct line Key, visiting lines sorted by
        /// box number so marks of a box arrive together. Each position keeps its own map from box
        /// number to MarkInfo entry.
        /// </summary>
        static void CreateUpperLevelPositions(Documents_Alnotor egdoc, AggregationDocument doc)
        {
            var boxesInFB = new Dictionary<string, Dictionary<string, boxamcType_Alnotor>>();
            var positions = new Dictionary<string, PositionType_Alnotor>();
            foreach (LineDoc line in doc.CurrentItems.OrderBy(linedoc => linedoc.BoxNumber))
            {
                if (!positions.ContainsKey(line.Key))
                {
                    CreatePositionForLine(positions, line);
                    // Each position keeps its own box map, so a box whose lines span two
                    // positions gets a separate entry in each of them.
                    boxesInFB[line.Key] = new Dictionary<string, boxamcType_Alnotor>();
                }
                positions[line.Key].AddMark(line, boxesInFB[line.Key], doc.BoxesFact);
            }
            egdoc.Document.Item.Content.Clear();
            egdoc.Document.Item.Content.AddRange(positions.Values);
        }

        /// <summary>
        /// Adds one line as a mark to a position. The first line of a box creates its MarkInfo
        /// entry; when the box is among the fact boxes, a box-tree node with status ok is also
        /// added. Otherwise the entry's barcode and number are cleared, but it stays in boxesInFB,
        /// so later lines of that box still join it. Quantity counts the marks, starting from 0
        /// when unset.
        /// </summary>
        public static void AddMark(this PositionType_Alnotor position, LineDoc line, Dictionary<string, boxamcType_Alnotor> boxesInFB, Dictionary<string, Box> BoxesFact)
        {
            boxamcType_Alnotor box;
            if (boxesInFB.ContainsKey(line.BoxNumber))
                box = boxesInFB[line.BoxNumber];
            else
            {
                box = new boxamcType_Alnotor
                {
                    Barcode = line.BoxNumber,
                    boxnumber = line.BoxNumber,
                    amclist = new List<amcType_Alnotor>(),
                    BoxStatus = StatusContentBox.ok
                };
                boxesInFB[line.BoxNumber] = box;
                position.InformF2.MarkInfo.Add(box);
                var boxtype =  new boxtype_Alnotor();
                
                if (BoxesFact.ContainsKey(line.BoxNumber))
                {
                    boxtype.boxnum = new boxnum_Alnotor
                    {
                        Barcode = line.BoxNumber,
                        boxnum = line.BoxNumber,
                        Status = StatusContentBox.ok
                    };
                    if (position.boxInfo == null)
                        position.boxInfo = new List<boxtype_Alnotor>();
                    position.boxInfo.Add(boxtype);
                }
                else
                {
                    // A box missing from the fact table appears in MarkInfo as an entry without a
                    // number, which syncLineBoxesWithTreeBoxes then leaves alone.
                    box.Barcode = null;
                    box.boxnumber = null;
                    box.BoxStatus = StatusContentBox.ok;
                }
            }
            if (position.InformF2.MarkInfo == null)
                position.InformF2.MarkInfo = new List<boxamcType_Alnotor>();
            box.amclist.Add(new amcType_Alnotor
            {
                BarcodePDF417 = line.BarcodePDF417,
                BarcodeDataMatrix = line.BarcodeDataMatrix,
                Status = line.Status
            });
            if (!position.Quantity.HasValue)
                position.Quantity = 0;
            position.Quantity++;
        }

        /// <summary>
        /// Creates a position from a line and registers it under the line's Key: form A with the
        /// bottling date (default DateTime when missing), form B as F2RegId, an empty MarkInfo and
        /// a product built from AlcCode and AlcoName.
        /// </summary>
        private static void CreatePositionForLine(Dictionary<string, PositionType_Alnotor> positions, LineDoc line)
        {
            PositionType_Alnotor p;
            positions[line.Key] = p = new PositionType_Alnotor();
            p.FARegId = new FARegIdClass() { Id = line.FARegId, DateOfBottling = line.DateOfBottling.GetValueOrDefault() };
            p.InformF2 = new InformF2TypeItemBC_Alnotor() { F2RegId = line.FB };
            p.InformF2.MarkInfo = new List<boxamcType_Alnotor>();
            p.Product = new ProductInfo_v2_Alnotor { AlcCode = line.AlcCode, FullName = line.AlcoName };
        }

        /// <summary>
        /// Picks the current lines that fit the position. "any" matches any party, packing, AlcCode
        /// or name, and an empty AlcCode or name also matches any; a position without Product
        /// matches nothing. Each distinct box of the matched lines becomes one box-tree node, and
        /// the lines are then split by form B.
        /// </summary>
        static void CreatePositionList(PositionType_Alnotor position, List<LineDoc> currentItems)
        {
            var items = new List<LineDoc>();
            var boxesHash = new HashSet<string>();
            foreach (LineDoc line in currentItems)
            {
                if ((position.Party == "any" || position.Party == line.Party) &&
                    (position.Pack_ID == "any" || position.Pack_ID == line.PackId) &&
                    ((position.Product != null && position.Product.AlcCode == "any") ||
                     (position.Product != null && position.Product.AlcCode == string.Empty) ||
                     (position.Product != null && position.Product.AlcCode == line.AlcCode)) &&
                    ((position.Product != null && position.Product.FullName == "any")||
                     (position.Product != null && position.Product.FullName == string.Empty)||
                    (position.Product != null && position.Product.FullName == line.AlcoName)) &&
                    ((position.Product != null && position.Product.AlcCode == "any") ||
                     (position.Product != null && position.Product.AlcCode == string.Empty) ||
                     (position.Product != null && position.Product.AlcCode == line.AlcCode)))
                {
                    items.Add(line);
                    if (position.boxInfo == null)
                        position.boxInfo = new List<boxtype_Alnotor>();
                    if (!boxesHash.Contains(line.BoxNumber))
                    {
                        position.boxInfo.Add(new boxtype_Alnotor() { boxnum = new boxnum_Alnotor { Barcode = line.BoxNumber, boxnum = line.BoxNumber, Status = StatusContentBox.ok } });
                        boxesHash.Add(line.BoxNumber);
                    }
                }
            }
            var dictFormB = new Dictionary<string, List<LineDoc>>();
            foreach (LineDoc line in items)
            {
                if (!dictFormB.ContainsKey(line.FB))
                    dictFormB[line.FB] = new List<LineDoc>();
                dictFormB[line.FB].Add(line);
            }
            // An unset F2RegId takes the first form B and a "FIRSTSHIPMENT" one is kept; any other
            // value throws. Example: matched lines with form B values F1 and F2 on an unset
            // position set F2RegId to F1 and then throw on F2.
            foreach (string key in dictFormB.Keys)
            {
                if (position.InformF2 == null)
                    position.InformF2 = new InformF2TypeItemBC_Alnotor();
                if (position.InformF2.F2RegId == null || position.InformF2.F2RegId == "FIRSTSHIPMENT")
                {
                    if (position.InformF2.F2RegId == null)
                        position.InformF2.F2RegId = key;
                    if (position.InformF2.MarkInfo == null)
                        position.InformF2.MarkInfo = new List<boxamcType_Alnotor>();
                    string boxNum = "";
                    boxamcType_Alnotor b = null;
                    // Lines are sorted by box number, and a new MarkInfo entry starts each time
                    // the number changes, so each box gets one entry per form B group.
                    foreach (LineDoc ld in dictFormB[key].OrderBy(ld => ld.BoxNumber))
                    {
                        if (boxNum != ld.BoxNumber)
                        {
                            b = new boxamcType_Alnotor { Barcode = ld.BoxNumber, boxnumber = ld.BoxNumber, amclist = new List<amcType_Alnotor>(), BoxStatus = StatusContentBox.ok };
                            boxNum = ld.BoxNumber;
                            position.InformF2.MarkInfo.Add(b);

                        }
                        b.amclist.Add(new amcType_Alnotor { BarcodePDF417 = ld.BarcodePDF417, Status = ld.Status });
                    }
                }
                else
                {
                    throw new Exception("Аааа!!! размножение продуктов с разными Ф2 не поддерживается");
                }
            }
        }

        /// <summary>
        /// Copies each box-tree node's status onto the MarkInfo entry with the same box number,
        /// position by position; entries without a number or without a matching node keep their
        /// status.
        /// </summary>
        static void syncLineBoxesWithTreeBoxes(Documents_Alnotor egdoc, AggregationDocument doc)
        {
            foreach (PositionType_Alnotor position in egdoc.Document.Item.Content)
            {
                var flatBoxesList = new Dictionary<string, boxtype_Alnotor>();
                BoxTreeToFlatList(position.boxInfo, flatBoxesList);
                // A position without MarkInfo is skipped, and later positions are still synced.
                if (position.InformF2 == null || position.InformF2.MarkInfo == null)
                    continue;
                foreach (var boxinfo in position.InformF2.MarkInfo)
                {
                    if (boxinfo.boxnumber != null)
                    {
                        if (flatBoxesList.ContainsKey(boxinfo.boxnumber))
                        {
                            boxinfo.BoxStatus = flatBoxesList[boxinfo.boxnumber].boxnum.Status;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks the tree depth-first into the given map keyed by box number, so a later node with
        /// a repeated number replaces an earlier one. A null list returns a new empty map and
        /// leaves the given map untouched.
        /// </summary>
        private static Dictionary<string, boxtype_Alnotor> BoxTreeToFlatList(List<boxtype_Alnotor> boxInfo,
                Dictionary<string, boxtype_Alnotor> boxes)
        {
            if (boxInfo == null)
                return new Dictionary<string, boxtype_Alnotor>();
            foreach (boxtype_Alnotor box in boxInfo)
            {
                if (box.boxnum!= null && box.boxnum.boxnum != null)
                    boxes[box.boxnum.boxnum] = box;
                if (box.Items != null)
                    BoxTreeToFlatList(box.Items, boxes);
            }
            return boxes;
        }

        /// <summary>
        /// Maps form A ids to products, using each declared item's "АлкоПДФ" value as the PDFCache
        /// key. With a cache entry, the item's own Product, or a new Product when the item has
        /// none, gets name, AlcCode, bottling date, DataMatrix and serial from the cache. Items
        /// without an entry are left out, and a repeated form A keeps the last product.
        /// </summary>
        private static Dictionary<string, Product> BuildProcutsByFormA(Document finishedDoc)
        {
            Dictionary<string, Product> d = new Dictionary<string, Product>();
            foreach (DocumentItem di in finishedDoc.DeclaredItems)
            {
                string FormA_Id = di.GetField("АлкоПДФ").ToString();
                var info = PDFCache.Instance.Lookup(FormA_Id);
                Product prod;
                if (di.Product != null)
                    prod = di.Product;
                else
                    prod = new Product();
                if (info != null)
                {
                    prod.Name = info.AlcoName;
                    prod.Fields["АлкоКод"] = info.AlcoCode;
                    prod.Fields["ДатаРозлива"] = info.BottlingDate;
                    prod.Fields["ДатаМатрикс"] = info.DataMatrix;
                    prod.Fields["Серия"] = info.SerialNumber;
                }

                if (info != null)
                    d[info.FormA] = prod;
            }
            return d;
        }

        /// <summary>
        /// A single document goes through FillTTNFromSmart in self-loading mode. For a group, the
        /// finished document is split per EGAIS document id, all documents share one set of scanned
        /// codes from the whole group, and documents whose id has no aggregate are logged and
        /// skipped.
        /// </summary>
        public static void FillDocumentsFromSmarts(GroupDocument_Alnotor gd, WarehouseClient client, Document finishedDoc)
        {
            List<Documents_Alnotor> selected_egDocs = gd.Document.Documents;
            if (selected_egDocs.Count == 1)
            {
                FillTTNFromSmart(selected_egDocs[0], client, finishedDoc, null);
                return;
            }
            HashSet<string> CurrentPDFs = new HashSet<string>();
            var docDict = LoadDocumentsFromSmarts(finishedDoc, selected_egDocs, client, CurrentPDFs);
            foreach (var egDoc in selected_egDocs)
            {
                string id = egDoc.Document.Item.Identity;
                var ad = docDict.GetValueOrNull(id);
                if (ad!=null)
                    FillTTNFromSmart(egDoc, client, null, null, CurrentPDFs, ad);
                else
                    Log.Write("FillDocumentsFromSmarts не найден документ " + id);
            }
        }

    }
}
