/*
 * Pulls out the constant that a where expression compares a named field against. The text is
 * compiled and then evaluated with query-building math, so it yields a query tree instead of a
 * value. The tree is then searched for a comparison that uses the requested operator.
 */
using Alnotor.Parsing;
using Alnotor.Warehouse;
using Alnotor.Platform.Data;
using System;

namespace Alnotor.Platform.Core
{
    public class DocumentQueryWhereAnalyzer
    {
        public string FindFieldBinaryOpConstValue(ILocalScope localScope, string itemFieldName, string whereExpression, string fieldName, string op)
        {
            if (string.IsNullOrEmpty(whereExpression))
            {
                return string.Empty;
            }
            var expression = CompiledExpression.Compile(whereExpression);
            var scope = new TableLocalScope(itemFieldName, new DocumentQueryMathItem(), localScope);
            // When evaluation gives back anything other than a DocumentQueryMathItem, for example
            // a plain value, there is no query to search, and the result is empty.
            var queryMathItem = expression.Evaluate(scope, CompiledExpression.DefaultGlobalScope, new DocumentQueryMath()) as DocumentQueryMathItem;
            if (queryMathItem == null)
            {
                return string.Empty;
            }
            var queryElement = queryMathItem.QueryElement;
            if (queryElement is QueryItemGroup)
            {
                queryElement = (queryElement as QueryItemGroup).Reduce();
            }
            var result = string.Empty;
            queryElement.Visit(element =>
            {
                var queryItem = element as QueryItem;
                // The operator must match exactly, but the field name is compared without regard
                // to case. If nothing matches, the empty string set above is returned.
                if (queryItem != null
                    && queryItem.ComparisonTypeStr == op
                    && String.Compare(queryItem.LeftValue, fieldName, true) == 0)
                {
                    result = DataCollection.Convertion.ToString(queryItem.RightValue);
                    return true;
                }
                return false;
            });
            return result;
        }
    }
}
