/*
 * Represents a field reference inside a query formula. Reading a field yields a new item named
 * after it, and calling Contains or StartsWith yields a QueryItem with this item's View as the
 * field and the first argument as the value.
 */
using Alnotor.Warehouse.Compact;
using System;
using System.Linq;

namespace Alnotor.Warehouse
{
    public class DocumentQueryMathItem : ServerMathItem
    {

        public DocumentQueryMathItem(string view, bool withOp) : base(view, withOp)
        {
        }

        public DocumentQueryMathItem() : this("", false)
        {
        }

        public IQueryElement QueryElement { get; set; }

        public override ServerMathItem CreateItem(string view, bool withOp)
        {
            return new DocumentQueryMathItem(view, withOp);
        }

        public override object GetField(string fieldName)
        {
            return CreateItem(fieldName, false);
        }

        /// <summary>
        /// Each check returns null when the name does not match, so control falls through to the
        /// next check and finally to base.Invoke.
        /// </summary>
        public override object Invoke(string name, object[] args)
        {
            object result = null;
            result = CheckContainsQuery(name, args);
            if (result != null)
            {
                return result;
            }

            result = CheckStartsWithQuery(name, args);
            if (result != null)
            {
                return result;
            }

            return base.Invoke(name, args);
        }

        protected virtual object CheckContainsQuery(string name, object[] args)
        {
            if (name.ToLower() != "contains")
            {
                return null;
            }
            // Name matching ignores case, and args must hold at least one element or args[0]
            // throws.
            return new QueryItem(View, ComparisonType.Contains, args[0]);
        }

        protected virtual object CheckStartsWithQuery(string name, object[] args)
        {
            if (name.ToLower() != "startswith")
            {
                return null;
            }
            return new QueryItem(View, ComparisonType.StartsWith, args[0]);
        }
    }
}
