/*
 * Declares lookups that resolve an alias to a type, method or property name.
 */
namespace Alnotor.Parsing
{
    public interface IReflectionProvider
    {
        string GetTypeName(string alias);
        string GetMethodName(System.Type type, string alias, object[] args);
        string GetPropertyName(System.Type type, string alias);
    }
}
