/*
 * Rebuilds the box hierarchy of an EGAIS waybill and the stamp lines packed in each box, so the
 * contents of any box, nested boxes included, can be flattened into one list. LoadBoxInfo reads
 * each position's MarkInfo entries into BoxContents and its boxInfo hierarchy into BoxTrees.
 * SetBoxContentinBoxTree then joins the two by box number. That join must run after every document
 * has been read, which is why the multi-document overload defers it. UnpackBox and GetListBox only
 * read what these loads built.
 */
using System.Collections.Generic;
using System.Linq;
using Alnotor.Egais;
using EgaisAggregation;
using System.Xml.Serialization;

namespace SmartsExchange
{
    public class RestoreBoxesInfo
    {
        /// <summary>
        /// Stamp lines keyed by box number. GetBoxContent fills it and creates an empty entry the
        /// first time a number is used.
        /// </summary>
        public Dictionary<string, BoxContent> BoxContents = new Dictionary<string, BoxContent>();
        public BoxContent GetBoxContent(string BoxNumber)
        {
            BoxContent box;
            if (BoxContents.TryGetValue(BoxNumber, out box))
                return box;
            else
            {
                box = new BoxContent(BoxNumber);
                BoxContents.Add(BoxNumber, box);
                return box;
            }
        }


        /// <summary>
        /// Hierarchy nodes keyed by box number, so a box named by several positions or documents
        /// maps to a single node.
        /// </summary>
        public Dictionary<string, BoxTree> BoxTrees = new Dictionary<string, BoxTree>();

        /// <summary>
        /// This is a get-or-create lookup. When the number is already present, the stored node is
        /// returned and ParentBoxNumber is ignored, so the first caller fixes a box's parent.
        /// </summary>
        public BoxTree GetBoxTree(string BoxNumber, string ParentBoxNumber = "")
        {
            BoxTree box;
            if (BoxTrees.TryGetValue(BoxNumber, out box))
                return box;
            else
            {
                box = new BoxTree(BoxNumber, ParentBoxNumber);
                BoxTrees.Add(BoxNumber, box);
                return box;
            }
        }
        /// <summary>
        /// Walks the nested list depth first and attaches each node to the node it was found under;
        /// top-level entries get an empty parent number. Example: pallet P holding B1 and B2 yields
        /// P with parent "", and B1 and B2 with parent P, both added to P.
        /// </summary>
        public void LoadBoxTree(List<boxtype_Alnotor> boxinfo, BoxTree parent)
        {
            string parentNumber = parent != null ?  parent.BoxNumber : null;
            if (parentNumber == null)
                parentNumber = string.Empty;
            foreach (var item in boxinfo)
            {
                var boxnum = item.boxnum;
                BoxTree box = GetBoxTree(boxnum.boxnum, parentNumber);
                if (parent != null)
                    parent.Add(box);
                if (item.Items != null && item.Items.Count > 0)
                    LoadBoxTree(item.Items, box);
            }
        }
        /// <summary>
        /// Joins contents to nodes by box number. A box that has stamps but no tree entry gets a
        /// new node with an empty parent, so it becomes a root.
        /// </summary>
        void SetBoxContentinBoxTree()
        {
            foreach (KeyValuePair<string,BoxContent> box in BoxContents)
            {
                var tree = GetBoxTree(box.Key);
                tree.Content = box.Value;
            }
        }
        public void LoadBoxInfo(Documents_Alnotor egdoc, AggregationDocument doc, bool isSingleDoc = true)
        {
            

            // Status of each barcode already present in the aggregation document; when a barcode
            // repeats, the last item's status wins. Barcodes not found here get StatusProduct.No
            // below.
            var overlappedDocBoxes = new Dictionary<string, StatusProduct>();
            foreach (var item in doc.CurrentItems)
                overlappedDocBoxes[item.BarcodePDF417] = item.Status;

            string DocumentId = egdoc.Document.Item.Identity;

            foreach (var pos in egdoc.Document.Item.Content)
            {
                var alccode = pos.Product;
                var dob = pos.FARegId.DateOfBottling;
                var formA = pos.FARegId.Id;
                var alcCode = pos.Product.AlcCode;

                var f2 = pos.InformF2?.F2RegId;
                // A position without InformF2 has no stamp lines to read, so it is skipped here.
                if (pos.InformF2 != null)
                foreach (var formABox in pos.InformF2.MarkInfo)
                {
                    var codes = formABox.amclist;
                    if (codes != null && codes.Count > 0)
                    {
                        // Each stamp becomes one LineDoc with quantity 1, carrying its position's
                        // product, certificate and bottling data.
                        var boxContent = GetBoxContent(formABox.boxnumber);
                        foreach (var code in codes)
                        {
                            var line = new LineDoc()
                            {
                                BarcodePDF417 = code.BarcodePDF417,
                                Status = overlappedDocBoxes.ContainsKey(code.BarcodePDF417) ? overlappedDocBoxes[code.BarcodePDF417] : StatusProduct.No,
                                DateOfBottling = dob,
                                BarcodeDataMatrix = code.BarcodeDataMatrix,
                                SerialNumber = ExchangeForSmarts.GetSnFromDatamatrix(code.BarcodeDataMatrix),
                                Party = pos.Party,
                                Producer = ProducerInfo.producerName(alccode.Producer),
                                Quantity = 1,
                                BoxNumber = formABox.boxnumber,
                                AlcCode = alccode.AlcCode,
                                FARegId = formA,
                                FB = f2,
                                DocumentId =  DocumentId,
                            };
                            boxContent.Add(line);
                        }
                    }
                }
                LoadBoxTree(pos.boxInfo, null);
            }
            // With several documents the join is left to the caller, so it runs once, after the
            // boxes of all documents exist.
            if (isSingleDoc)
            SetBoxContentinBoxTree();
        }

        public void LoadBoxInfo(List<Documents_Alnotor> egdocs, AggregationDocument doc)
        {
            foreach (var egdoc in egdocs)
                LoadBoxInfo(egdoc, doc, false);
            SetBoxContentinBoxTree();
        }

        void UnpackBox(BoxContent box, List<LineDoc> lines)
        {
            foreach (var item in box.Lines)
                lines.Add(item);
        }
        /// <summary>
        /// Emits the node's own lines first and then recurses into each child, so a pallet yields
        /// its direct lines followed by the lines of every nested box.
        /// </summary>
        void UnpackBox (BoxTree box, List<LineDoc>lines)
        {
            if (box.Content != null)
            {
                UnpackBox(box.Content, lines);
            }
            if (box.Childs == null)
                return;
            foreach (var item in box.Childs.Values)
                UnpackBox(item, lines);
        }
        public void UnpackBox(string BoxNumber, List<LineDoc> lines)
        {
            // An unknown number creates an empty root here, so nothing is added to lines, but the
            // new node stays in BoxTrees.
            var root = GetBoxTree(BoxNumber);
            UnpackBox(root, lines);
        }

        /// <summary>
        /// Flattens every node, roots and nested alike, into Box records that carry only the number
        /// and the parent number.
        /// </summary>
        public List<Box> GetListBox()
        {
            var result = new List<Box>();
            foreach (var tree in BoxTrees.Values)
            {
                var b = new Box()
                {
                    BoxNum = tree.BoxNumber,
                    ParentBoxNum = tree.ParentBoxNumber
                };
                result.Add(b);
            }
            return result;
        }

        /// <summary>
        /// Deserializes a waybill file, unpacks every root (a node with an empty parent) into one
        /// list, and builds a tree from the flattened box list.
        /// </summary>
        public static void AllTest()
        {
            Documents_Alnotor doc = XmlSerializazionExtension.XmlDeserializeFile<Documents_Alnotor>(@"D:\Загрузки\WayBill_v3-66799New.xml");

            RestoreBoxesInfo restore = new RestoreBoxesInfo();
            List<LineDoc> result = new List<LineDoc>();
            foreach (var tree in restore.BoxTrees.Values.Where(b=>string.IsNullOrEmpty(b.ParentBoxNumber)))
            {
                restore.UnpackBox(tree.BoxNumber, result);
            }
            var lst = restore.GetListBox();
            var bls= BoxTreeSmart.GenerateTree(lst);
        }
    }
}
