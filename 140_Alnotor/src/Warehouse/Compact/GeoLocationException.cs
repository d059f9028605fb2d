/*
 * Plain Exception subclass with no members of its own. Its three constructors forward to the
 * matching Exception constructors, so callers can catch it by type alone.
 */
using System;
using Android.Runtime;
using Android.Content;
using Android.OS;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
    public class GeoLocationException : Exception
    {
        public GeoLocationException() : base()
        {
                
        }

        public GeoLocationException(string message) : base(message)
        {

        }

        public GeoLocationException(string message, Exception innerException) : base(message, innerException)
        {

        }
    }
}
