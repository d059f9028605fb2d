/*
 * Builds a combined hash from a sequence of values by mixing each into one of two 32-bit
 * accumulators, alternating between them on each counted value. Callers feed values through the
 * Add overloads in order, then read the result through GetHashCode or GetHashCodeInt64. Equality
 * compares both accumulators and the count, so two calculators fed the same values in the same
 * order compare equal.
 */
namespace Alnotor.Common
{
    using System;

    /// <summary>
    /// Same method as the one in Sytem.Web.Util .
    /// </summary>
    public class HashCodeObjetsCalculator
    {
        /// <summary>
        /// Both accumulators start at the same seed, so the result depends on the order of the
        /// added values, not just on which values were added.
        /// </summary>
        public HashCodeObjetsCalculator()
        {
            this.hash1 = 352654597;
            this.hash2 = this.hash1;
            this.count = 0;
        }

        public void Add(Object Obj)
        {
            int hashobj;

            // A null value first mixes 0 into the current accumulator without advancing the count,
            // then mixes 314159 into that same accumulator.
            if (Obj == null)
            {
                hashobj = (int)314159;
                this.Add(0, false);
            }
            else
            {
                hashobj = Obj.GetHashCode();
            }

            // Even counts go to hash1 and odd counts to hash2, so after Add(a), Add(b), Add(c), a
            // and c are in hash1, b is in hash2, and Count is 3.
            if ((this.count & 1) == 0)
            {
                this.hash1 = ((this.hash1 << 5) + this.hash1 + (this.hash1 >> 27)) ^ hashobj;
            }
            else
            {
                this.hash2 = ((this.hash2 << 5) + this.hash2 + (this.hash2 >> 27)) ^ hashobj;
            }

            this.count++;
        }

        /// <summary>
        /// With apduteCount false, the value is mixed in but the count stays put, so the next mix
        /// lands in the same accumulator.
        /// </summary>
        protected void Add(int hashCode, bool apduteCount = true)
        {
            if ((this.count & 1) == 0)
            {
                this.hash1 = ((this.hash1 << 5) + this.hash1 + (this.hash1 >> 27)) ^ hashCode;
            }
            else
            {
                this.hash2 = ((this.hash2 << 5) + this.hash2 + (this.hash2 >> 27)) ^ hashCode;
            }

            if (apduteCount)
            {
                this.count++;
            }
        }

        public void Add(int hashCode)
        {
            if ((this.count & 1) == 0)
            {
                this.hash1 = ((this.hash1 << 5) + this.hash1 + (this.hash1 >> 27)) ^ hashCode;
            }
            else
            {
                this.hash2 = ((this.hash2 << 5) + this.hash2 + (this.hash2 >> 27)) ^ hashCode;
            }

            this.count++;
        }

        /// <summary>
        /// Mixes each entry as its own value, advancing the count once per entry. A null entry
        /// mixes 0 and then 0x1505, not 314159. A null array throws when foreach starts.
        /// </summary>
        public void Add(Object[] list)
        {
            int hashobj = 0;

            foreach (Object entry in list)
            {
                if (entry == null)
                {
                    hashobj = (int)0x1505;

                    Add(0, false);
                }
                else
                {
                    hashobj = entry.GetHashCode();
                }

                if ((this.count & 1) == 0)
                {
                    this.hash1 = ((this.hash1 << 5) + this.hash1 + (this.hash1 >> 27)) ^ hashobj;
                }
                else
                {
                    this.hash2 = ((this.hash2 << 5) + this.hash2 + (this.hash2 >> 27)) ^ hashobj;
                }

                this.count++;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is HashCodeObjetsCalculator))
                return false;

            return this.Equals((HashCodeObjetsCalculator)obj);
        }

        public bool Equals(HashCodeObjetsCalculator obj)
        {
            return (this.hash1 == obj.hash1 && this.hash2 == obj.hash2 && this.count == obj.count);
        }

        /// <summary>
        /// Multiplying hash2 by the constant keeps swapped accumulators from giving the same
        /// result.
        /// </summary>
        public override int GetHashCode()
        {
            return this.hash1 + this.hash2 * 1566083941;
        }

        public static bool operator ==(HashCodeObjetsCalculator a, HashCodeObjetsCalculator b)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            return a.Equals(b);
        }

        public static bool operator !=(HashCodeObjetsCalculator a, HashCodeObjetsCalculator b)
        {
            return !(a == b);
        }

        public long GetHashCodeInt64()
        {
            // The uint cast stops hash1's sign bit from spreading into the upper half, so hash1 =
            // -1 fills only the low 32 bits.
            return ((long)this.hash2 << 32) + (uint)this.hash1;
        }

        protected int hash1, hash2;
        protected int count;

        /// <summary>
        /// Counts the values added, excluding the extra mix made for a null.
        /// </summary>
        public int Count { get { return count; } }
    }
}
