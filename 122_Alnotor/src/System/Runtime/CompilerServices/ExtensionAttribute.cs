/*
 * Declares the attribute the compiler needs for extension methods such as those in String_Ext.
 */
namespace System.Runtime.CompilerServices
{
    public class ExtensionAttribute : Attribute
    {
        public ExtensionAttribute()
        {
        }
    }
}
