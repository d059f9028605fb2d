/*
 * Marks a class, method or property with one alias string, set only through the constructor.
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
