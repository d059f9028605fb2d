/*
 * Invokes a method by name with positional arguments and returns its result as object.
 */
namespace Alnotor.Parsing
{
    public interface IMethodCaller
    {
        object Invoke(string name, object[] args);
    }
}
