using System;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Document math item used to build document queryies
    /// </summary>
    public class DocumentQueryMathItem : ServerMathItem
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="view"></param>
        /// <param name="withOp"></param>
        public DocumentQueryMathItem(string view, bool withOp) : base(view, withOp)
        {
        }

        /// <summary>
        /// constructor
        /// </summary>
        public DocumentQueryMathItem() : this("", false)
        {
        }

        /// <summary>
        /// query element that can be substitute as query clause
        /// </summary>
        public IQueryElement QueryElement { get; set; }

        /// <summary>
        /// copy instance
        /// </summary>
        /// <param name="view"></param>
        /// <param name="withOp"></param>
        /// <returns></returns>
        public override ServerMathItem CreateItem(string view, bool withOp)
        {
            return new DocumentQueryMathItem(view, withOp);
        }

        /// <summary>
        /// get document field
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public override object GetField(string fieldName)
        {
            var result = CreateItem(fieldName, false);
            return result;
        }

        /// <summary>
        /// invoke document function
        /// </summary>
        /// <param name="name"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public override object Invoke(string name, object[] args)
        {
            // Contains and StartsWith are checked first, matched ignoring case. Any other function
            // goes to the base implementation.
            object result = null;
            result = CheckContainsQuery(name, args);
            if (result != null)
                return result;

            result = CheckStartsWithQuery(name, args);
            if (result != null)
                return result;

            return base.Invoke(name, args);
        }

        /// <summary>
        /// creates query element for 'Contains'
        /// </summary>
        /// <param name="name"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        protected virtual object CheckContainsQuery(string name, object[] args)
        {
            if (name.ToLower() != "contains")
                return null;

            // Only the first argument is used, and calling it with no arguments throws.
            return new QueryItem(View, ComparisonType.Contains, args[0]);
        }

        /// <summary>
        /// creaties query element for 'StartsWitrh'
        /// </summary>
        /// <param name="name"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        protected virtual object CheckStartsWithQuery(string name, object[] args)
        {
            if (name.ToLower() != "startswith")
                return null;

            return new QueryItem(View, ComparisonType.StartsWith, args[0]);
        }
    }

    /// <summary>
    /// Document math that provides hybrid ops
    /// </summary>
    public class DocumentQueryMath : ServerHybridMath
    {
        /// <summary>
        /// constructor
        /// </summary>
        public DocumentQueryMath()
            : base()
        {
        }

        /// <summary>
        /// creates item from view
        /// </summary>
        /// <param name="view"></param>
        /// <param name="isop"></param>
        /// <returns></returns>
        protected override Alnotor.Warehouse.ServerMathItem CreateMathItem(string view, bool isop)
        {
            return base.CreateMathItem(view, isop);
        }

        /// <summary>
        /// checks whether operation is comparison
        /// </summary>
        /// <param name="op"></param>
        /// <returns></returns>
        private bool IsComparison(string op)
        {
            return op == "==" || op == "!=" || op == "<" || op == ">" || op == "<=" || op == ">=";
        }

        /// <summary>
        /// gets typed comparison from "op"
        /// </summary>
        /// <param name="op"></param>
        /// <returns></returns>
        private ComparisonType GetComparison(string op)
        {
            if (op == "==")
                return ComparisonType.Equals;
            else if (op == "!=")
                return ComparisonType.NotEquals;
            else if (op == "<")
                return ComparisonType.Less;
            else if (op == ">")
                return ComparisonType.More;
            else if (op == "<=")
                return ComparisonType.LessOrEquals;
            else if (op == ">=")
                return ComparisonType.MoreOrEquals;
            return ComparisonType.None;
        }

        /// <summary>
        /// gets typed group type from "op"
        /// </summary>
        /// <param name="op"></param>
        /// <returns></returns>
        private QueryItemGroupType GetGroupType(string op)
        {
            if (op == "&&")
                return QueryItemGroupType.And;
            else if (op == "||")
                return QueryItemGroupType.Or;
            return QueryItemGroupType.None;
        }

        /// <summary>
        /// checks whether object is group with specified type
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="groupType"></param>
        /// <returns></returns>
        private bool IsGroupWithType(object obj, QueryItemGroupType groupType)
        {
            return ((obj is DocumentQueryMathItem) && ((obj as DocumentQueryMathItem).QueryElement is QueryItemGroup) && (((obj as DocumentQueryMathItem).QueryElement as QueryItemGroup).GroupType == groupType));
        }

        /// <summary>
        /// add element to group
        /// </summary>
        /// <param name="group"></param>
        /// <param name="element"></param>
        private void AddElementToGroup(QueryItemGroup group, object element)
        {
            if (element is DocumentQueryMathItem)
            {
                var documentQueryMath = element as DocumentQueryMathItem;
                // A bare operand with no query element is treated as "view == true", so a boolean
                // field can stand alone in a logical expression.
                if (documentQueryMath.QueryElement == null)
                {
                    documentQueryMath.QueryElement = CreateQueryItem(documentQueryMath.ToString(),ComparisonType.Equals, true);
                }
                group.Elements.Add((element as DocumentQueryMathItem).QueryElement);
            }
            else if (element is QueryItem)
            {
                group.Elements.Add(element as QueryItem);
            }
            else
            {
                // Values that are neither math items nor query items are wrapped as a
                // SimpleValueItem.
                group.Elements.Add(new SimpleValueItem(element));
            }
        }

        /// <summary>
        /// creates query item 
        /// </summary>
        /// <param name="left"></param>
        /// <param name="cmpType"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        protected virtual QueryItem CreateQueryItem(string left,ComparisonType cmpType,object right)
        {
            return new QueryItem(left,cmpType,right);
        }

        /// <summary>
        /// create query item group
        /// </summary>
        /// <returns></returns>
        protected virtual QueryItemGroup CreateQueryItemGroup()
        {
            return new QueryItemGroup();
        }

        /// <summary>
        /// create document query math item
        /// </summary>
        /// <returns></returns>
        protected virtual DocumentQueryMathItem CreateDocumentQueryMathItem()
        {
            return new DocumentQueryMathItem("",true);
        }

        /// <summary>
        /// provides logic op for doc queryies
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <param name="op"></param>
        /// <returns></returns>
        protected override object HybridOp(object left, object right, string op)
        {
            IQueryElement queryElement = null;
            //left and right acts as operands in op
            if (IsComparison(op)) 
            {
                // The left operand is used through ToString, which for a field item gives the
                // field name.
                queryElement = CreateQueryItem(left.ToString(), GetComparison(op), right);
            }
            else
            {
                var curGroupType = GetGroupType(op);
                QueryItemGroup grp;
                // Chained operators of the same type are flattened into one group. For example, a
                // && b && c gives one And group with three elements rather than nested pairs.
                if (IsGroupWithType(left, curGroupType))
                {
                    grp = (((DocumentQueryMathItem)left).QueryElement as QueryItemGroup);
                    if (IsGroupWithType(right, curGroupType))
                    {
                        // Both sides are groups of the same type, so right's elements are moved
                        // into left's group and the right group itself is dropped.
                        grp.Elements.AddRange((((DocumentQueryMathItem)right).QueryElement as QueryItemGroup).Elements);
                    }
                    else
                    {
                        AddElementToGroup(grp, right);
                    }
                }
                else if (IsGroupWithType(right, curGroupType))
                {
                    // Only right is a group of this type. The left operand is appended after
                    // right's existing elements, so order differs from the source.
                    grp = (((DocumentQueryMathItem)right).QueryElement as QueryItemGroup);
                    if (IsGroupWithType(left, curGroupType))
                    {
                        grp.Elements.AddRange((((DocumentQueryMathItem)left).QueryElement as QueryItemGroup).Elements);
                    }
                    else
                    {
                        AddElementToGroup(grp, left);
                    }
                }
                else
                {
                    grp = CreateQueryItemGroup();
                    AddElementToGroup(grp, left);
                    // A new group gets its type here. When an existing group is extended, its type
                    // is left unchanged.
                    grp.GroupType = curGroupType;
                    AddElementToGroup(grp, right);
                }

                queryElement = grp;
            }
            // The result is always wrapped in a math item so the next operator can see and extend
            // its group.
            var newItem = CreateDocumentQueryMathItem();
            newItem.QueryElement = queryElement;
            return newItem;
        }

        /// <summary>
        /// logical and
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public override object LogicalAnd(object left, object right)
        {
            // A query item on either side switches from plain boolean evaluation to building a
            // query.
            if ((left is QueryItem) || (right is QueryItem))
                return HybridOp(left, right, "&&");
            return base.LogicalAnd(left, right);
        }

        /// <summary>
        /// logical or
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public override object LogicalOr(object left, object right)
        {
            if ((left is QueryItem) || (right is QueryItem))
                return HybridOp(left, right, "||");
            return base.LogicalOr(left, right);
        }

        /// <summary>
        /// equals
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public override object Equals(object left, object right)
        {
            // Comparing a query with true returns it unchanged. Comparing with false wraps it in a
            // Not group.
            if ((left is QueryItem) && (right is bool))
            {
                if ((bool)right)
                    return left;
                else
                {
                    var grp = CreateQueryItemGroup();
                    grp.GroupType = QueryItemGroupType.Not;
                    grp.Elements.Add(left as QueryItem);
                    return grp;
                }
            }
            return base.Equals(left, right);
        }
    }
}
