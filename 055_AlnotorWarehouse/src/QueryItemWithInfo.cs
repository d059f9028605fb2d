/*
 * Adds a settable DocumentQuerySelectionInfo to QueryItem and QueryItemGroup through
 * ISelectionInfoHolder. It starts null, and the three-argument constructor forwards its values to
 * the base.
 */
namespace Alnotor.Warehouse
{
    internal class QueryItemWithInfo : QueryItem, ISelectionInfoHolder
    {
        public QueryItemWithInfo() { }
        public QueryItemWithInfo(string left, ComparisonType comparision, object right) :
            base(left, comparision, right)
        { }
        public DocumentQuerySelectionInfo SelectionInfo { get; set; }
    }

    internal class QueryItemGroupWithInfo : QueryItemGroup, ISelectionInfoHolder
    {
        public QueryItemGroupWithInfo() { }
        public DocumentQuerySelectionInfo SelectionInfo { get; set; }
    }
}
