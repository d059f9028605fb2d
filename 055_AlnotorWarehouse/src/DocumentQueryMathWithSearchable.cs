/*
 * Plugs subclasses into DocumentQueryMath's factory methods: math items with null contains and
 * starts-with checks, plus query items and groups that carry a SelectionInfo slot.
 */
namespace Alnotor.Warehouse
{
    internal class DocumentQueryMathWithSearchable : DocumentQueryMath
    {
        protected override DocumentQueryMathItem CreateDocumentQueryMathItem()
        {
            return new DocumentQueryMathItemWithSearchable("", true);
        }

        protected override QueryItem CreateQueryItem(string left, ComparisonType cmpType, object right)
        {
            return new QueryItemWithInfo(left, cmpType, right);
        }
        protected override QueryItemGroup CreateQueryItemGroup()
        {
            return new QueryItemGroupWithInfo();
        }
    }
}
