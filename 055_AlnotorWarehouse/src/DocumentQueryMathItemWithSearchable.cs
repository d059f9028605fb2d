/*
 * Math item subclass whose CreateItem returns the same subclass and whose contains and starts-with
 * checks both return null.
 */
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
    internal class DocumentQueryMathItemWithSearchable : DocumentQueryMathItem
    {
        public DocumentQueryMathItemWithSearchable(string view, bool withOp) : base(view, withOp) { }
        public DocumentQueryMathItemWithSearchable() : this("", false) { }
        /// <summary>
        /// Because the factory returns this subclass, any item built through it keeps the null
        /// overrides below.
        /// </summary>
        public override ServerMathItem CreateItem(string view, bool withOp)
        {
            return new DocumentQueryMathItemWithSearchable(view, withOp);
        }

        protected override object CheckContainsQuery(string name, object[] args)
        {
            return null;
        }

        protected override object CheckStartsWithQuery(string name, object[] args)
        {
            return null;
        }
    }
}
