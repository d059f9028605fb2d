using System.Collections.Generic;
using Alnotor.Egais;
using EgaisAggregation;

namespace SmartsExchange
{
    /// <summary>
    /// The boxes that hold the marks of one position, as an EGAIS box tree (top-level boxes in
    /// boxes, nested ones in Items) and by box number.
    /// </summary>
    public class ProductBoxes
    {
        public List<boxtype_Alnotor> boxes = new List<boxtype_Alnotor>();
        public Dictionary<string, boxtype_Alnotor> boxForNumber = new Dictionary<string, boxtype_Alnotor>();

        /// <summary>
        /// Adds the box and, above it, its parents from the aggregation's box list. A box the list
        /// does not know is added at the top with status ok.
        /// </summary>
        public boxtype_Alnotor AddBox(string boxNumber, Dictionary<string, Box> boxesByNumber)
        {
            boxtype_Alnotor node;
            if (boxForNumber.TryGetValue(boxNumber, out node))
                return node;
            Box box;
            boxesByNumber.TryGetValue(boxNumber, out box);
            node = new boxtype_Alnotor
            {
                boxnum = new boxnum_Alnotor
                {
                    Barcode = box?.Barcode ?? boxNumber,
                    boxnum = boxNumber,
                    Status = box != null ? box.StatusContent : StatusContentBox.ok
                }
            };
            boxForNumber[boxNumber] = node;
            string parentNumber = box?.Parent?.BoxNum ?? box?.ParentBoxNum;
            if (string.IsNullOrEmpty(parentNumber) || parentNumber == boxNumber)
                boxes.Add(node);
            else
            {
                var parent = AddBox(parentNumber, boxesByNumber);
                if (parent.Items == null)
                    parent.Items = new List<boxtype_Alnotor>();
                parent.Items.Add(node);
            }
            return node;
        }
    }

    public static class GrupSmartData
    {
        /// <summary>
        /// Groups the boxes by the positions (alcohol code, Form A, Form B) whose lines lie in them.
        /// Lines without a box number are left out.
        /// </summary>
        public static Dictionary<InfoPosition, ProductBoxes> GetBoxesByAlcoCode(List<LineDoc> items, List<Box> boxes)
        {
            var boxesByNumber = new Dictionary<string, Box>();
            if (boxes != null)
                foreach (var box in boxes)
                    if (!string.IsNullOrEmpty(box.BoxNum) && !boxesByNumber.ContainsKey(box.BoxNum))
                        boxesByNumber[box.BoxNum] = box;
            var result = new Dictionary<InfoPosition, ProductBoxes>();
            if (items == null)
                return result;
            foreach (var item in items)
            {
                if (string.IsNullOrEmpty(item.BoxNumber))
                    continue;
                var key = new InfoPosition(item.AlcCode, item.FARegId, item.FB);
                ProductBoxes productBoxes;
                if (!result.TryGetValue(key, out productBoxes))
                    result[key] = productBoxes = new ProductBoxes();
                productBoxes.AddBox(item.BoxNumber, boxesByNumber);
            }
            return result;
        }
    }
}
