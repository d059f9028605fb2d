/*
 * Turns formula expressions into query element trees instead of computing values. Comparison
 * operators yield a QueryItem from the left side's text, the comparison kind and the right value.
 * && and || collect their operands into a QueryItemGroup, and a chain of the same operator keeps
 * growing one group rather than nesting. Each HybridOp result is wrapped in a fresh
 * DocumentQueryMathItem, so the next operator receives it as an operand. Virtual factories let a
 * subclass substitute richer item and group types.
 */
using Alnotor.Warehouse.Compact;
using System;
using System.Collections.Generic;

namespace Alnotor.Warehouse
{
    public class DocumentQueryMath : ServerHybridMath
    {
        public DocumentQueryMath()
        {
        }

        protected override ServerMathItem CreateMathItem(string view, bool isop)
        {
            return base.CreateMathItem(view, isop);
        }

        #region Concrete Utility Methods From Interface Methods

        /// <summary>
        /// Only these six spellings count as comparisons; anything else, including &amp;&amp; and
        /// ||, goes to the grouping branch of HybridOp.
        /// </summary>
        private bool IsComparison(string op)
        {
            return op == "==" || op == "!=" || op == "<" || op == ">"
                || op == "<=" || op == ">=";
        }
        private ComparisonType GetComparison(string op)
        {
            if (op == "==")
            {
                return ComparisonType.Equals;
            }
            if (op == "!=")
            {
                return ComparisonType.NotEquals;
            }
            if (op == "<")
            {
                return ComparisonType.Less;
            }
            if (op == ">")
            {
                return ComparisonType.More;
            }
            if (op == "<=")
            {
                return ComparisonType.LessOrEquals;
            }
            if (op == ">=")
            {
                return ComparisonType.MoreOrEquals;
            }

            return ComparisonType.None;

        }
        /// <summary>
        /// Any operator other than &amp;&amp; or || gives QueryItemGroupType.None, and HybridOp
        /// still builds a group, just of type None.
        /// </summary>
        private QueryItemGroupType GetGroupType(string op)
        {
            if (op == "&&")
            {
                return QueryItemGroupType.And;
            }
            if (op == "||")
            {
                return QueryItemGroupType.Or;
            }

            return QueryItemGroupType.None;

        }
        /// <summary>
        /// True only when obj wraps a group of exactly groupType, so an Or group is never merged
        /// into an And chain or the other way round.
        /// </summary>
        private bool IsGroupWithType(object obj, QueryItemGroupType groupType)
        {
            return obj is DocumentQueryMathItem && ((DocumentQueryMathItem)obj).QueryElement is QueryItemGroup
                && (((DocumentQueryMathItem)obj).QueryElement as QueryItemGroup).GroupType == groupType;
        }
        private void AddElementToGroup(QueryItemGroup group, object element)
        {
            if (element is DocumentQueryMathItem)
            {
                DocumentQueryMathItem item = element as DocumentQueryMathItem;
                // A wrapper with no query element is a bare field used on its own as an operand.
                // It becomes the test field == true, and the new item is stored back on the
                // wrapper.
                if (item.QueryElement == null)
                {
                    item.QueryElement = CreateQueryItem(item.ToString(), ComparisonType.Equals, true);
                }
                group.Elements.Add((element as DocumentQueryMathItem).QueryElement);
            }
            else if (element is QueryItem)
            {
                group.Elements.Add(element as QueryItem);
            }
            else
            {
                // Values that are neither wrappers nor query items are wrapped in a
                // SimpleValueItem before being added.
                group.Elements.Add(new SimpleValueItem(element));
            }
        }

        /// <summary>
        /// These factory hooks are used by HybridOp and Equals, and DocumentQueryMathWithSearchable
        /// overrides all three.
        /// </summary>
        protected virtual QueryItem CreateQueryItem(string left, ComparisonType cmpType, object right)
        {
            return new QueryItem(left, cmpType, right);
        }

        protected virtual QueryItemGroup CreateQueryItemGroup()
        {
            return new QueryItemGroup();
        }

        protected virtual DocumentQueryMathItem CreateDocumentQueryMathItem()
        {
            return new DocumentQueryMathItem("", true);
        }

        #endregion

        #region IHybridMath Members

        protected override object HybridOp(object left, object right, string op)
        {
            IQueryElement resultQuery = null;

            if (IsComparison(op))
            {
                // Example: price > 5 gives QueryItem(left.ToString(), More, 5).
                resultQuery = CreateQueryItem(left.ToString(), GetComparison(op), right);
            }
            else
            {
                QueryItemGroupType groupType = GetGroupType(op);
                QueryItemGroup group;
                // Flattening: if the left operand already wraps an And group [a, b], then (a && b)
                // && c appends c to that same group object, changing it in place.
                if (IsGroupWithType(left, groupType))
                {
                    group = ((DocumentQueryMathItem)left).QueryElement as QueryItemGroup;

                    if (IsGroupWithType(right, groupType))
                    {
                        // When both sides are matching groups, the right group's elements are
                        // copied in, so (a && b) && (c && d) gives [a, b, c, d].
                        group.Elements.AddRange((((DocumentQueryMathItem)right).QueryElement as QueryItemGroup).Elements);
                    }
                    else
                    {
                        AddElementToGroup(group, right);
                    }
                }
                else if (IsGroupWithType(right, groupType))
                {
                    group = ((DocumentQueryMathItem)right).QueryElement as QueryItemGroup;
                    if (IsGroupWithType(left, groupType))
                    {
                        group.Elements.AddRange((((DocumentQueryMathItem)left).QueryElement as QueryItemGroup).Elements);
                    }
                    else
                    {
                        // Left is added after right's existing elements, so a && (b && c) gives
                        // the order [b, c, a].
                        AddElementToGroup(group, left);
                    }
                }
                else
                {
                    // With no matching group on either side, a new two-element group is started,
                    // so a || b gives an Or group [a, b].
                    group = CreateQueryItemGroup();
                    AddElementToGroup(group, left);
                    group.GroupType = groupType;
                    AddElementToGroup(group, right);
                }
                resultQuery = group;
            }

            // The result is always wrapped, so IsGroupWithType can recognise a group produced by
            // an earlier operator in the chain.
            DocumentQueryMathItem item = CreateDocumentQueryMathItem();
            item.QueryElement = resultQuery;
            return item;
        }

        public override object LogicalAnd(object left, object right)
        {
            // Если хотя бы 1 - запрос, предполагаем, что другой объект тоже может быть им.
            if (left is QueryItem || right is QueryItem)
                return HybridOp(left, right, "&&");

            return base.LogicalAnd(left, right);
        }

        public override object LogicalOr(object left, object right)
        {
            // Same dispatch rule as LogicalAnd: only a QueryItem on either side switches to query
            // building.
            if (left is QueryItem || right is QueryItem)
                return HybridOp(left, right, "||");

            return base.LogicalOr(left, right);
        }

        public override object Equals(object left, object right)
        {
            // Comparing a query with a boolean: == true keeps the query unchanged, while == false
            // wraps it in a one-element Not group, so (x == 1) == false becomes Not[x == 1].
            if (left is QueryItem && right is bool)
            {
                if ((bool)right)
                {
                    return left;
                }

                QueryItemGroup result = CreateQueryItemGroup();
                result.GroupType = QueryItemGroupType.Not;
                result.Elements.Add(left as QueryItem);
                return result;
            }

            return base.Equals(left, right);
        }

        #endregion IHybridMath Members
    }
}
