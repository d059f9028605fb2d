/*
 * Extends query building with types that carry selection data, plus comparers for ordering query
 * elements. DocumentQueryMathWithSearchable swaps the factory methods so that the items and groups
 * it builds can hold a DocumentQuerySelectionInfo. Its wrappers no longer turn Contains or
 * StartsWith into QueryItems. The two comparers order elements either by that attached selection
 * data or by whether an ISearchable indexes the compared field.
 */
using System.Collections.Generic;
using Alnotor.Warehouse.Compact;
using System.Collections;

namespace Alnotor.Warehouse
{
    internal class DocumentQueryMathItemWithSearchable : DocumentQueryMathItem
    {

        public DocumentQueryMathItemWithSearchable(string view, bool withOp) : base(view, withOp)
        {
        }

        public DocumentQueryMathItemWithSearchable() : this("", false)
        {
        }

        public override ServerMathItem CreateItem(string view, bool withOp)
        {
            return new DocumentQueryMathItemWithSearchable(view, withOp);
        }

        /// <summary>
        /// Returning null from both checks sends Contains and StartsWith calls straight to
        /// base.Invoke instead of building QueryItems.
        /// </summary>
        protected override object CheckContainsQuery(string name, object[] args)
        {
            return null;
        }

        protected override object CheckStartsWithQuery(string name, object[] args)
        {
            return null;
        }
    }

    public class DocumentQuerySelectionInfo
    {
        public DocumentQuerySelectionInfo()
        {
            // Starts as None, and Selection and SelectionFirst stay null until set.
            Precalculated = PrecalculatedType.None;
        }

        public PrecalculatedType Precalculated { get; set; }

        public IList Selection { get; set; }

        public object SelectionFirst { get; set; }
    }

    public class DocumentQuerySelectionResult : DocumentQuerySelectionInfo
    {
        public DocumentQuerySelectionResult()
        {
            SelectionType = QueryItemGroupType.None;
        }

        public QueryItemGroupType SelectionType { get; set; }
    }

    internal class QueryItemWithInfo : QueryItem, ISelectionInfoHolder
    {
        public QueryItemWithInfo()
        {
        }

        public QueryItemWithInfo(string left, ComparisonType comparision, object right) : base(left, comparision, right)
        {
        }

        /// <summary>
        /// QueryItemComparisionByCalculated reads this without a null check, so it must be set
        /// before that comparer runs.
        /// </summary>
        public DocumentQuerySelectionInfo SelectionInfo
        {
            get;
            set;
        }
    }

    internal class QueryItemGroupWithInfo : QueryItemGroup, ISelectionInfoHolder
    {
        public QueryItemGroupWithInfo()
        {
        }

        public DocumentQuerySelectionInfo SelectionInfo { get; set; }
    }

    internal class DocumentQueryMathWithSearchable : DocumentQueryMath
    {
        public DocumentQueryMathWithSearchable()
        {

        }

        /// <summary>
        /// Because the wrapper built here is the searchable variant, Contains and StartsWith are
        /// not intercepted on HybridOp results.
        /// </summary>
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

    internal class QueryItemComparisionByCalculated : Comparer<IQueryElement>
    {
        public QueryItemComparisionByCalculated() { }
        /// <summary>
        /// Elements precalculated as Total sort ahead of the rest. Two Total elements sort by
        /// ascending selection size: counts 3 and 10 give 3 - 10 = -7, so the 3-row one goes first.
        /// Elements without selection info compare equal to everything.
        /// </summary>
        public override int Compare(IQueryElement x, IQueryElement y)
        {

            ISelectionInfoHolder xInfoHolder = x as ISelectionInfoHolder;
            ISelectionInfoHolder yInfoHolder = y as ISelectionInfoHolder;
            if (xInfoHolder == null || yInfoHolder == null)
            {
                return 0;
            }

            if (xInfoHolder.SelectionInfo.Precalculated == PrecalculatedType.Total
                && yInfoHolder.SelectionInfo.Precalculated == PrecalculatedType.Total)
            {
                return xInfoHolder.SelectionInfo.Selection.Count - yInfoHolder.SelectionInfo.Selection.Count;
            }
            else if (xInfoHolder.SelectionInfo.Precalculated == PrecalculatedType.Total)
            {
                return -1;
            }
            else if (yInfoHolder.SelectionInfo.Precalculated == PrecalculatedType.Total)
            {
                return 1;
            }

            return 0;
        }
    }

    internal class QueryItemComparisionByIndexed : Comparer<IQueryElement>
    {
        /// <summary>
        /// Supplies IsIndexedField, which is queried with each item's LeftValue.
        /// </summary>
        ISearchable _searchable;

        public QueryItemComparisionByIndexed(ISearchable searchable)
        {
            _searchable = searchable;
        }

        /// <summary>
        /// Single query items on indexed fields sort first, then other single query items, then
        /// everything else, such as groups. If x is on an indexed field and y is not, the result is
        /// -1 and x goes first; two indexed fields give 0.
        /// </summary>
        public override int Compare(IQueryElement x, IQueryElement y)
        {
            if (x is QueryItemWithInfo && y is QueryItemWithInfo)
            {
                QueryItemWithInfo queryItemWithInfoX = x as QueryItemWithInfo;
                QueryItemWithInfo queryItemWithInfoY = y as QueryItemWithInfo;
                if (_searchable.IsIndexedField(queryItemWithInfoX.LeftValue) 
                    && _searchable.IsIndexedField(queryItemWithInfoY.LeftValue))
                {
                    //Режим индекса по обоим значениям, ничего не влияет
                    return 0;
                }
                else if (_searchable.IsIndexedField(queryItemWithInfoX.LeftValue))
                {
                    return -1;
                }
                else if (_searchable.IsIndexedField(queryItemWithInfoY.LeftValue))
                {
                    return 1;
                }
            }
            else
            {
                if (x is QueryItemWithInfo)
                {
                    return -1;
                }
                else if (y is QueryItemWithInfo)
                {
                    return 1;
                }
            }

            return 0;
        }
    }
}
