/*
 * Declares an empty internal sealed marker attribute with no data and no behavior.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.CompilerServices;

#pragma warning disable 436
namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : Attribute
    {
        public EmbeddedAttribute()
        {
        }
    }
}
