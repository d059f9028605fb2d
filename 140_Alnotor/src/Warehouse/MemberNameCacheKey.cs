/*
 * Dictionary key that pairs a Type with an alias string. Equality needs the same Type and an
 * ordinal, case-sensitive alias match, and the hash combines both, so aliases differing only by
 * case give distinct keys.
 */
using System;

namespace Alnotor.Warehouse
{
    internal readonly struct MemberNameCacheKey
    {
        private readonly Type _type;
        private readonly string _alias;

        public MemberNameCacheKey(Type type, string alias)
        {
            _type = type;
            _alias = alias;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is MemberNameCacheKey other))
                return false;

            return _type == other._type && string.Equals(_alias, other._alias, StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(_type, _alias);
        }
    }
}
