// Stand-in for Java.Util, Java.IO, Java.Nio and Java.Math of Mono.Android (Xamarin/.NET for Android): the bound
// Java classes that the bindings take and return. No Java VM runs here: they hold no Java value.
using System;
using Android.Runtime;

namespace Java.Util
{
    public sealed class UUID : Java.Lang.Object
    {
    }

    public class Date : Java.Lang.Object
    {
    }

    public class EventObject : Java.Lang.Object
    {
        protected EventObject(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public interface IEventListener : IJavaObject
    {
    }

    public class LinkedHashMap : Java.Lang.Object
    {
    }

    // the lists of symbology ids a reflected Honeywell decoder class returns (148's ConfigDoc, SymConfigActivityOperator)
    public class ArrayList : Java.Lang.Object
    {
        public ArrayList() { }
        // a copy of the collection's items (154's list filter hands its items on in one)
        public ArrayList(System.Collections.ICollection c) { foreach (var item in c) items.Add(item); }
        readonly System.Collections.Generic.List<object> items = new System.Collections.Generic.List<object>();
    }
}

namespace Java.Nio
{
    public abstract class ByteBuffer : Java.Lang.Object
    {
        // a codec's buffers (140's MediaEncoder): no codec is created here, so no buffer
        public abstract ByteBuffer Put(byte[] src);
        public abstract int Remaining();
        public abstract ByteBuffer Get(byte[] dst);
    }
}

namespace Java.Nio.Channels
{
    public interface IByteChannel : IJavaObject
    {
    }
}

namespace Java.Math
{
    public class BigDecimal : Java.Lang.Number
    {
        public BigDecimal(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class BigInteger : Java.Lang.Number
    {
        public BigInteger(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
