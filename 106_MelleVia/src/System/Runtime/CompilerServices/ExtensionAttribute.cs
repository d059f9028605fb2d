/*
 * Declares the attribute the C# compiler needs to mark extension methods.
 */
namespace System.Runtime.CompilerServices
{
    
    using System;
    
    
    internal class ExtensionAttribute : Attribute
    {
    }
}
