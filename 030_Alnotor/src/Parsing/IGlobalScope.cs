/*
 * Global lookup contract: resolve a type by name and invoke a named function.
 */
namespace Alnotor.Parsing
{
    using System;

    public interface IGlobalScope
    {
        Type TryGetType(string name);
        object InvokeFunction(string name, object[] args);
    }
}
