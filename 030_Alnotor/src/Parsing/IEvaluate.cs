/*
 * A runnable compiled element, evaluated against scopes and math, tied to its source item.
 */
namespace Alnotor.Parsing
{
    public interface IEvaluate
    {
        object Evaluate(ILocalScope localScope, IGlobalScope globalScope, IMath math);
        CodeItem CodeItem { get; }
    }
}
