/*
 * Exposes three Afi enum values as read-only properties of a COM-visible object, so COM clients
 * can read them through IAfiValues_Accessor instead of through the .NET enum.
 */
using System;
using System.Runtime.InteropServices;
using MelleVia.ISO;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace MelleVia
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("9CCE4B00-9294-41a7-82F8-62C0528467B1")]
    public class AfiValues_Accessor : MarshalByRefObject, IAfiValues_Accessor
    {
        public Afi InStock { get { return Afi.InStock; } }
        public Afi Baggage { get { return Afi.Baggage; } }
        public Afi LibraryItem { get { return Afi.LibraryItem; } }
    }
}
