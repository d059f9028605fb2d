using Alnotor.Parsing.Debug;
using Alnotor.Diagnostics;
using Alnotor.Parsing;

namespace Alnotor.Warehouse.Compact {
    /// <summary>
    /// Wrapper for EvaluateExpression
    /// </summary>
    internal class WrapperForEvaluteExpression {
    }
}
