/*
 * Accumulates a hash over a sequence of values in two running halves, chosen by how many values
 * were already added: even positions feed hash1 and odd ones hash2. Each step multiplies a half by
 * 33, adds the half shifted right by 27 and XORs in the value's hash. Null values get extra mixing
 * that leaves the count unchanged. The halves combine into a 32-bit hash or pack into a 64-bit
 * one.
 */
using System;

namespace Alnotor.Common
{
    /// <summary>
    /// Класс для расчета хэш-кода объекта на основании hashCode аргументов. 
    /// </summary>
    public class HashCodeObjectsCalculator
    {
        #region Fields

        /// <summary>
        /// Первая составляющая hashCode.
        /// </summary>
        protected int hash1;
        /// <summary>
        /// Вторая составляющая hashCode.
        /// </summary>
        protected int hash2;
        /// <summary>
        /// Количество использованных значений.
        /// </summary>
        protected int count;

        #endregion

        #region Public Members

        public HashCodeObjectsCalculator()
        {
            hash1 = 352654597;
            hash2 = hash1;

            count = 0;
        }

        /// <summary>
        /// Добавить в hashCode объект.
        /// </summary>
        /// <param name="Obj">Объект.</param>
        public void Add(object Obj)
        {
            int hashCode;

            // Null mixes 0 into the current half without advancing count, then mixes 314159 into
            // that same half, so it takes a different path than an object whose hash is 314159.
            if (Obj == null)
            {
                hashCode = 314159;
                Add(0, false);
            }
            else
                hashCode = Obj.GetHashCode();

            #region Блок HashCode

            // Even count selects hash1 and odd selects hash2, so three calls in a row feed hash1,
            // hash2, hash1.
            if ((count & 1) == 0)
            {
                // Mixing step, e.g. hash1 = 1 and hashCode = 2: (1 << 5) + 1 + (1 >> 27) = 33,
                // then 33 ^ 2 = 35.
                hash1 = ((hash1 << 5) + hash1 + (hash1 >> 27)) ^ hashCode;
            }
            else
            {
                hash2 = ((hash2 << 5) + hash2 + (hash2 >> 27)) ^ hashCode;
            }

            #endregion

            count++;
        }

        /// <summary>
        /// Добавить в hashCode значение.
        /// </summary>
        protected void Add(int hashCode, bool apduteCount = true)
        {
            #region Блок HashCode

            if ((count & 1) == 0)
            {
                hash1 = ((hash1 << 5) + hash1 + (hash1 >> 27)) ^ hashCode;
            }
            else
            {
                hash2 = ((hash2 << 5) + hash2 + (hash2 >> 27)) ^ hashCode;
            }

            #endregion

            // Passing false mixes the value into the current half but leaves count alone, so the
            // next value lands in the same half; the null branches depend on this.
            if (apduteCount)
                count++;
        }

        /// <summary>
        /// Добавить в hashCode объект null.
        /// </summary>
        public void AddNull()
        {
            int hashCode = 314159;
            Add(0, false);

            #region Блок HashCode

            if ((count & 1) == 0)
            {
                hash1 = ((hash1 << 5) + hash1 + (hash1 >> 27)) ^ hashCode;
            }
            else
            {
                hash2 = ((hash2 << 5) + hash2 + (hash2 >> 27)) ^ hashCode;
            }

            #endregion

            count++;
        }

        /// <summary>
        /// Добавить в hashCode значение.
        /// </summary>
        /// <param name="hashCode">HashCode.</param>
        public void Add(int hashCode)
        {
            #region Блок HashCode

            if ((count & 1) == 0)
            {
                hash1 = ((hash1 << 5) + hash1 + (hash1 >> 27)) ^ hashCode;
            }
            else
            {
                hash2 = ((hash2 << 5) + hash2 + (hash2 >> 27)) ^ hashCode;
            }

            #endregion

            count++;

        }

        /// <summary>
        /// Добавить в hashCode список объектов.
        /// </summary>
        public void AddList(object[] list)
        {
            // A null array changes nothing, so it leaves the same state as an empty array.
            if (list == null)
                return;

            int hashCode = 0;

            foreach (var Obj in list)
            {
                if (Obj == null)
                {
                    // Null elements here mix 5381 instead of 314159, so a null inside a list does
                    // not match Add(null) or AddNull.
                    hashCode = 5381;
                    Add(0, false);
                }
                else
                    hashCode = Obj.GetHashCode();

                #region Блок HashCode

                if ((count & 1) == 0)
                {
                    hash1 = ((hash1 << 5) + hash1 + (hash1 >> 27)) ^ hashCode;
                }
                else
                {
                    hash2 = ((hash2 << 5) + hash2 + (hash2 >> 27)) ^ hashCode;
                }

                #endregion

                count++;
            }
        }
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is HashCodeObjectsCalculator))
                return false;

            // Object.Equals compares references, so two distinct calculators with identical state
            // are unequal here, unlike with the typed overload and the == operator.
            return base.Equals(obj);
        }

        public bool Equals(HashCodeObjectsCalculator obj)
        {
            return this.hash1 == obj.hash1 && this.hash2 == obj.hash2 && this.count == obj.count;
        }

        public override int GetHashCode()
        {
            return hash1 + (hash2 * 1566083941);
        }

        public static bool operator ==(HashCodeObjectsCalculator a, HashCodeObjectsCalculator b)
        {
            if (ReferenceEquals(a, b))
                return true;

            if ((object)a == null || (object)b == null)
                return false;

            // Both operands are typed, so this binds to Equals(HashCodeObjectsCalculator) and
            // compares hash1, hash2 and count.
            return a.Equals(b);
        }

        public static bool operator !=(HashCodeObjectsCalculator a, HashCodeObjectsCalculator b)
        {
            return !(a == b);
        }

        #endregion

        public long GetHashCodeInt64()
        {
            // hash2 fills the upper 32 bits and hash1 the lower; the uint cast keeps a negative
            // hash1 such as -1 from sign-extending, so it adds 0xFFFFFFFF rather than setting all
            // 64 bits.
            long a = ((uint)hash2);
            a <<= 32;
            a += ((uint)hash1);
            return a;
        }

        #region Public properties

        /// <summary>
        /// Возвращает количество значений, добавленных в расчет hashCode.
        /// </summary>
        public int Count { get { return count; } }

        #endregion
    }
}
