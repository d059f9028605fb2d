// Written from its callers (073's StringLocalConverter and StringEditor; 115's cash-register actions put it on string
// properties); in no part.
using System;

namespace Alnotor.Common
{
    /// <summary>
    /// Names the enum whose member names a string property offers in the designer's property grid.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class StringEditorListItemProviderAttribute : Attribute
    {
        private readonly Type enumType;

        public StringEditorListItemProviderAttribute(Type enumType)
        {
            this.enumType = enumType;
        }

        public Type GetEnumType()
        {
            return enumType;
        }
    }
}
