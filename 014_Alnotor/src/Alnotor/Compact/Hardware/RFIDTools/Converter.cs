/*
 * Maps each value of an enum K to a fixed tuple of up to five values, which are read back through
 * implicit conversions of a Converter instance. Subclasses register tuples with AddConversion,
 * which stores them as an object array in a static dictionary keyed by the enum value. An instance
 * conversion then reads that array at position 0 to 4, depending on the arity. The dictionary
 * belongs to the closed Converter<K, V> type, so every deeper class with the same K and first
 * value type shares one table.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Alnotor.Compact.Hardware.RFIDTools
{
    [DebuggerDisplay("{" + nameof(Debug) + ",nq}")]
    public abstract class Converter<K> where K : Enum
    {
        public static implicit operator K(Converter<K> @this) => @this.Id;

        protected K Id { get; }

        protected Converter(K id)
        {
            Id = id;
        }

        string Debug()
        {
            return Id.ToString();
        }
    }
    [DebuggerDisplay("{" + nameof(Debug) + ",nq}")]
    public abstract class Converter<K, V> : Converter<K> where K : Enum
    {
        /// <summary>
        /// A static field of a generic class exists once per closed type, so Converter&lt;K,
        /// string&gt; and Converter&lt;K, int&gt; keep separate tables.
        /// </summary>
        protected internal static readonly Dictionary<K, object[]> ConversionDatabase = new Dictionary<K, object[]>();
        /// <summary>
        /// Throws KeyNotFoundException if Id was never registered, and the cast throws
        /// InvalidCastException if the stored item is not a V.
        /// </summary>
        public static implicit operator V(Converter<K, V> @this) => (V)ConversionDatabase[@this.Id][0];

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a second registration of the same key.
        /// </summary>
        protected internal static void InnerInsert(K k, params object[] values) => ConversionDatabase.Add(k, values);
        protected Converter(K id) : base(id) { }
        protected static void AddConversion(K key, V v) => InnerInsert(key, v);
    }
    [DebuggerDisplay("{" + nameof(Debug) + ",nq}")]
    public abstract class Converter<K, V1, V2> : Converter<K, V1> where K : Enum
    {
        /// <summary>
        /// Reads the second stored item, so an entry registered through the one-value AddConversion
        /// throws IndexOutOfRangeException here.
        /// </summary>
        public static implicit operator V2(Converter<K, V1, V2> @this) => (V2)ConversionDatabase[@this.Id][1];

        protected Converter(K id) : base(id) { }
        protected static void AddConversion(K key, V1 v1, V2 v2) => InnerInsert(key, v1, v2);
    }
    [DebuggerDisplay("{" + nameof(Debug) + ",nq}")]
    public abstract class Converter<K, V1, V2, V3> : Converter<K, V1, V2> where K : Enum
    {
        public static implicit operator V3(Converter<K, V1, V2, V3> @this) => (V3)ConversionDatabase[@this.Id][2];

        protected Converter(K id) : base(id) { }
        protected static void AddConversion(K key, V1 v1, V2 v2, V3 v3) => InnerInsert(key, v1, v2, v3);
    }
    [DebuggerDisplay("{" + nameof(Debug) + ",nq}")]
    public abstract class Converter<K, V1, V2, V3, V4> : Converter<K, V1, V2, V3> where K : Enum
    {
        public static implicit operator V4(Converter<K, V1, V2, V3, V4> @this) => (V4)ConversionDatabase[@this.Id][3];

        protected Converter(K id) : base(id) { }
        protected static void AddConversion(K key, V1 v1, V2 v2, V3 v3, V4 v4) => InnerInsert(key, v1, v2, v3, v4);
    }
    [DebuggerDisplay("{" + nameof(Debug) + ",nq}")]
    public abstract class Converter<K, V1, V2, V3, V4, V5> : Converter<K, V1, V2, V3, V4> where K : Enum
    {
        public static implicit operator V5(Converter<K, V1, V2, V3, V4, V5> @this) => (V5)ConversionDatabase[@this.Id][4];

        protected Converter(K id) : base(id) { }
        protected static void AddConversion(K key, V1 v1, V2 v2, V3 v3, V4 v4, V5 v5) => InnerInsert(key, v1, v2, v3, v4, v5);
    }
}
