using System;
using System.Collections.Generic;

namespace Alnotor.DataCollection {
    /// <summary>
    /// Compares strings by value and every other object by reference.
    /// </summary>
    public class OnlyReferenceEqualityComparer<T> : IEqualityComparer<T> {
        /// <summary>
        /// Gets a value indicating whether the specified objects are equal. TValue - by reference, string - by value
        /// </summary>
        /// <param name="x">The first object of type <typeparamref name="T"/> to compare.</param>
        /// <param name="y">The second object of type <typeparamref name="T"/> to compare.</param>
        /// <returns>true if the specified objects are equal; otherwise, false.</returns>
        public bool Equals(T x, T y) {
            if (x is string) {
                // The string rule depends on x; a null x falls through to reference comparison.
                return x.Equals(y);
            }

            return object.ReferenceEquals(x, y);
        }

        /// <summary>
        /// Returns a hash code for the specified object.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> for which a hash code is to be returned.</param>
        /// <returns>A hash code for the specified object.</returns>
        public int GetHashCode(T obj) {
            // The hash is the type's own GetHashCode, so it agrees with Equals for strings and for
            // types that do not override it; a null obj throws.
            return obj.GetHashCode();
        }
    }
}
