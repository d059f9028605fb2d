/*
 * Declares an empty internal type with only a parameterless constructor and no state.
 */
namespace Alnotor.Warehouse.Compact {
    using System.Windows.Forms;

    internal class WrapperForEvaluteExpression {
        public WrapperForEvaluteExpression() {
        }
    }
}
