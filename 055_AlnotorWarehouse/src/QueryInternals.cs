/*
 * Two comparers for ordering query elements before evaluation. The first puts elements whose
 * selection info is precalculated as Total ahead of the rest, with smaller selections first among
 * them. The second uses an ISearchable to put QueryItemWithInfo elements on indexed fields first.
 * Next come QueryItemWithInfo elements on other fields, and every other element comes last.
 */
namespace Alnotor.Warehouse
{
    using System.Collections.Generic;

    /// <summary>
    /// Class used to sort the <see cref="QueryCalculated"/>
    /// in the way that active filters are at the top
    /// </summary>
    internal class QueryItemComparisionByCalculated : Comparer<IQueryElement>
    {
        #region IRelationComparer Members

        public QueryItemComparisionByCalculated()
        {
        }

        public override int Compare(IQueryElement x, IQueryElement y)
        {
            // The "as" casts give null for elements that do not implement ISelectionInfoHolder.
            // Such an element then compares equal to anything.
            ISelectionInfoHolder left = x as ISelectionInfoHolder;
            ISelectionInfoHolder right = y as ISelectionInfoHolder;
            if (left == null || right == null)
                return 0;

            // When both are Total, the result is the difference of the selection counts. For
            // counts 3 and 5 it is -2, so the smaller selection sorts first. Non-Total pairs
            // compare equal.
            if (left.SelectionInfo.Precalculated == PrecalculatedType.Total && right.SelectionInfo.Precalculated == PrecalculatedType.Total)
                return left.SelectionInfo.Selection.Count - right.SelectionInfo.Selection.Count;
            else if (left.SelectionInfo.Precalculated == PrecalculatedType.Total)
                return -1;
            else if (right.SelectionInfo.Precalculated == PrecalculatedType.Total)
                return 1;
            else
                return 0;
        }

        #endregion
    }

    /// <summary>
    /// Class used to sort the <see cref="Query"/>
    /// in the way that indexed fields are at the top
    /// </summary>
    internal class QueryItemComparisionByIndexed : Comparer<IQueryElement>
    {
        /// <summary>
        /// This decides which fields count as indexed. It must be non-null, or Compare throws when
        /// both elements are QueryItemWithInfo.
        /// </summary>
        ISearchable _searchable;

        public QueryItemComparisionByIndexed(ISearchable searchable)
        {
            _searchable = searchable;
        }

        #region IRelationComparer Members

        public override int Compare(IQueryElement x, IQueryElement y)
        {
            if (x is QueryItemWithInfo && y is QueryItemWithInfo)
            {
                QueryItemWithInfo left = x as QueryItemWithInfo;
                QueryItemWithInfo right = y as QueryItemWithInfo;

                // Two indexed fields compare equal. A pair where neither field is indexed skips
                // every branch and reaches the final return 0.
                if (_searchable.IsIndexedField(left.LeftValue) && _searchable.IsIndexedField(right.LeftValue))
                    return 0;
                else if (_searchable.IsIndexedField(left.LeftValue))
                    return -1;
                else if (_searchable.IsIndexedField(right.LeftValue))
                    return 1;
            }
            else if (x is QueryItemWithInfo)
            {
                // A QueryItemWithInfo sorts before any other element kind, whether or not its
                // field is indexed.
                return -1;
            }
            else if (y is QueryItemWithInfo)
            {
                return 1;
            }

            // This is reached when neither element is a QueryItemWithInfo, or when both are and
            // neither field is indexed.
            return 0;
        }

        #endregion
    }
}
