/*
 * Attribute carrying one alias string, set only through its constructor, allowed on classes,
 * methods and properties.
 */
using System;

namespace Alnotor.Reflect
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property)]
    public class ReflectionAliasAttribute : Attribute
    {
        public ReflectionAliasAttribute(string alias)
        {
            Alias = alias;
        }

        public string Alias { get; private set; }
    }
}
