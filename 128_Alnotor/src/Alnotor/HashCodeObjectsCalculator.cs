/*
 * Builds a combined hash from a sequence of values by folding each one into one of two 32-bit
 * accumulators. The parity of count picks the accumulator, so values at even positions go to hash1
 * and values at odd positions go to hash2. Each fold computes h*33 + (h >> 27) and XORs in the
 * value. Two calculators are equal when both accumulators and count match.
 */
using System;

namespace Alnotor
{
    public class HashCodeObjectsCalculator
    {
        protected const int MAGIC_NUMBER_1 = 5381;
        protected const int MAGIC_NUMBER_2 = 314159;

        protected Int32 hash1;
        protected Int32 hash2;
        protected Int32 count;


        public HashCodeObjectsCalculator()
        {
            // Both accumulators start from the same seed, so any difference between them comes
            // from the values folded in.
            hash1 = 352654597; // the seed
            hash2 = hash1;
            count = 0;
        }

        public void Add(Object Obj)
        {
            int hash;
            // A null folds 0 and then MAGIC_NUMBER_2 into the same accumulator, because the inner
            // call leaves count unchanged; count still rises by one.
            if (Obj == null)
            {
                hash = MAGIC_NUMBER_2;
                Add(0, false);
            }
            else
                hash = Obj.GetHashCode();

            // Order matters: Add(a) then Add(b) puts a into hash1 and b into hash2, and the
            // reverse order swaps them.
            if ((count & 1) == 0)
                hash1 = ((hash1 << 5) + hash1 + (hash1 >> (27))) ^ (int)hash;
            else
                hash2 = ((hash2 << 5) + hash2 + (hash2 >> (27))) ^ (int)hash;
            count++;
        }

        /// <summary>
        /// With false, count stays put, so the next fold still targets the same accumulator.
        /// </summary>
        protected void Add(Int32 hashCode, bool apduteCount)
        {
            if ((count & 1) == 0)
                hash1 = ((hash1 << 5) + hash1 + (hash1 >> (27))) ^ (int)hashCode;
            else
                hash2 = ((hash2 << 5) + hash2 + (hash2 >> (27))) ^ (int)hashCode;

            if (apduteCount)
                count++;
        }

        /// <summary>
        /// Gives the same state as Add(null).
        /// </summary>
        public void AddNull()
        {
            int hash = MAGIC_NUMBER_2;
            Add(0, false);

            if ((count & 1) == 0)
                hash1 = ((hash1 << 5) + hash1 + (hash1 >> (27))) ^ (int)hash;
            else
                hash2 = ((hash2 << 5) + hash2 + (hash2 >> (27))) ^ (int)hash;
            count++;
        }

        public void Add(Int32 hashCode)
        {
            if ((count & 1) == 0)
                hash1 = ((hash1 << 5) + hash1 + (hash1 >> (27))) ^ (int)hashCode;
            else
                hash2 = ((hash2 << 5) + hash2 + (hash2 >> (27))) ^ (int)hashCode;
            count++;
        }


        public void AddList(Object[] list)
        {
            // A null array changes nothing, while null elements are folded the same way as in
            // Add(Object).
            if (list == null)
                return;
            int hash = 0;
            foreach (Object l in list)
            {
                if (l == null)
                {
                    hash = MAGIC_NUMBER_2;
                    Add(0, false);
                }
                else
                    hash = l.GetHashCode();

                if ((count & 1) == 0)
                    hash1 = ((hash1 << 5) + hash1 + (hash1 >> (27))) ^ (int)hash;
                else
                    hash2 = ((hash2 << 5) + hash2 + (hash2 >> (27))) ^ (int)hash;
                count++;
            }
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a calculator becomes null here and compares unequal.
            return Equals(obj as HashCodeObjectsCalculator);
        }

        public bool Equals(HashCodeObjectsCalculator obj)
        {
            if (obj == (HashCodeObjectsCalculator)null)
                return false;
            return hash1 == obj.hash1 && hash2 == obj.hash2 && count == obj.count;
        }

        public override int GetHashCode()
        {
            return hash1 + hash2 * 1566083941;
        }

        public static bool operator ==(HashCodeObjectsCalculator a, HashCodeObjectsCalculator b)
        {
            if (Object.ReferenceEquals(a, b))
                return true;
            if (((object)a == null) || ((object)b == null))
                return false;
            return a.Equals(b);
        }
        public static bool operator !=(HashCodeObjectsCalculator a, HashCodeObjectsCalculator b)
        {
            return !(a == b);
        }
        public static bool operator ==(HashCodeObjectsCalculator a, Object b)
        {
            // Returns false whenever a is null, even when b is also null.
            if (a == (HashCodeObjectsCalculator)null)
                return false;
            return a.Equals(b);
        }
        public static bool operator !=(HashCodeObjectsCalculator a, Object b)
        {
            return !(a == b);
        }

        public Int64 GetHashCodeInt64()
        {
            // Casting through UInt32 keeps hash1 from sign-extending: hash2 = 1 and hash1 = -1
            // give 0x1FFFFFFFF.
            Int64 result = (UInt32)hash2;
            result <<= 32;
            result += (UInt32)hash1;
            return result;
        }

        public Int32 Count
        {
            get { return count; }
        }
    }
}
