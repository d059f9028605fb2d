using System.Collections.Generic;
using Alnotor.Egais;
using EgaisAggregation;

namespace SmartsExchange
{
    /// <summary>
    /// Boxes scanned whole: their declared marks, from the waybill's box contents, become scanned
    /// lines.
    /// </summary>
    public static class BoxTreeSmart
    {
        public static void GenerateOkBoxes(Documents_Alnotor egdoc, List<Box> currentBoxes, List<LineDoc> lines, HashSet<string> pdfs, AggregationDocument doc)
        {
            var info = new RestoreBoxesInfo();
            info.LoadBoxInfo(egdoc, doc);
            GenerateOkBoxes(info, currentBoxes, lines, pdfs);
        }

        public static void GenerateOkBoxes(List<Documents_Alnotor> egdocs, List<Box> currentBoxes, List<LineDoc> lines, HashSet<string> pdfs, AggregationDocument doc)
        {
            var info = new RestoreBoxesInfo();
            info.LoadBoxInfo(egdocs, doc);
            GenerateOkBoxes(info, currentBoxes, lines, pdfs);
        }

        /// <summary>
        /// Each box with status ok is unpacked with its nested boxes; every mark not yet in pdfs is
        /// added with status ok and recorded in pdfs.
        /// </summary>
        static void GenerateOkBoxes(RestoreBoxesInfo info, List<Box> currentBoxes, List<LineDoc> lines, HashSet<string> pdfs)
        {
            if (currentBoxes == null)
                return;
            foreach (var box in currentBoxes)
            {
                if (box.Status != StatusProduct.ok || string.IsNullOrEmpty(box.BoxNum))
                    continue;
                var boxLines = new List<LineDoc>();
                info.UnpackBox(box.BoxNum, boxLines);
                foreach (var line in boxLines)
                {
                    if (string.IsNullOrEmpty(line.BarcodePDF417) || !pdfs.Add(line.BarcodePDF417))
                        continue;
                    line.Status = StatusProduct.ok;
                    lines.Add(line);
                }
            }
        }

        /// <summary>
        /// Links each box to its parent by ParentBoxNum and returns the top-level boxes.
        /// </summary>
        public static List<Box> GenerateTree(List<Box> boxes)
        {
            var byNumber = new Dictionary<string, Box>();
            foreach (var box in boxes)
                if (!string.IsNullOrEmpty(box.BoxNum))
                    byNumber[box.BoxNum] = box;
            var roots = new List<Box>();
            foreach (var box in boxes)
            {
                Box parent;
                if (!string.IsNullOrEmpty(box.ParentBoxNum) && byNumber.TryGetValue(box.ParentBoxNum, out parent))
                    box.Parent = parent;
                else
                    roots.Add(box);
            }
            return roots;
        }
    }
}
