/*
 * Plain data holders for a query selection: a precalculation kind defaulting to None, the selected
 * list and its first element, and, in the result subclass, a group type defaulting to None.
 */
using System.Collections;
namespace Alnotor.Warehouse
{
    public class DocumentQuerySelectionInfo
    {
        public DocumentQuerySelectionInfo()
        {
            Precalculated = PrecalculatedType.None;
        }
        public PrecalculatedType Precalculated { get; set; }
        public IList Selection { get; set; }
        public object SelectionFirst { get; set; }
    }

    public class DocumentQuerySelectionResult : DocumentQuerySelectionInfo
    {
        public DocumentQuerySelectionResult() {
            SelectionType = QueryItemGroupType.None;
        }
        public QueryItemGroupType SelectionType { get; set; }
    }
}
