/*
 * Two-part value key for hashed collections. Two keys are equal only when both parts match under
 * their default equality comparers.
 */
using System;
using System.Collections.Generic;

namespace MelleVia.Dorvator.Classes
{
    public struct CompositeKey<T1, T2> : IEquatable<CompositeKey<T1, T2>>
    {
        private static readonly EqualityComparer<T1> t1Comparer = EqualityComparer<T1>.Default;
        private static readonly EqualityComparer<T2> t2Comparer = EqualityComparer<T2>.Default;

        private readonly T1 _key1;
        private readonly T2 _key2;

        public CompositeKey(T1 key1, T2 key2)
        {
            _key1 = key1;
            _key2 = key2;
        }

        public override bool Equals(object obj) =>
            obj is CompositeKey<T1, T2> key && Equals(key);

        public bool Equals(CompositeKey<T1, T2> other)
        {
            return t1Comparer.Equals(_key1, other._key1) &&
                   t2Comparer.Equals(_key2, other._key2);
        }

        /// <summary>
        /// Only the first part feeds the hash, so keys sharing _key1 fall into one bucket and
        /// Equals tells them apart. Equal keys still always hash alike.
        /// </summary>
        public override int GetHashCode() => _key1.GetHashCode();
    }
}
