namespace Alnotor
{
    using System;
    using System.Collections;

    /// <summary>
    /// Provides methods for performing operations on objects.
    /// </summary>
    public sealed class ObjectOp
    {
        /// <summary>
        /// Private constructor so this static helper class is never instantiated.
        /// </summary>
        private ObjectOp() 
        {
        }

        /// <summary>
        /// Asserts the value wiil not be <c>null</c>.
        /// </summary>
        /// <param name="value">
        /// Value.
        /// </param>
        /// <param name="parameterName">
        /// Value's parameter name.
        /// </param>
        public static void AssertNull(object value, string parameterName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(parameterName);
            }
        }

        /// <summary>
        /// Determines whether the specified objects are equal.
        /// </summary>
        /// <param name="obj1">
        /// The first object to compare.
        /// </param>
        /// <param name="obj2">
        /// The second object to compare.
        /// </param>
        /// <returns>
        /// <c>true</c> if both objects are equal; otherwise, <c>false</c>.
        /// </returns>
        public static bool Equals(object obj1, object obj2)
        {
            // Two nulls count as equal, and ICollection operands compare item by item, recursing
            // into nested collections.
            if (obj1 == null && obj2 == null)
            {
                // we just assume nulls are same type because there is no other way
                return true;
            }
            else if (obj1 is ICollection && obj2 is ICollection)
            {
                IEnumerator enum1 = (obj1 as ICollection).GetEnumerator();
                IEnumerator enum2 = (obj2 as ICollection).GetEnumerator();
                while (true)
                {
                    // Both enumerators advance every pass, so lengths are compared without calling
                    // Count.
                    bool hasNext1 = enum1.MoveNext();
                    bool hasNext2 = enum2.MoveNext();
                    // Equal items are not enough: an int array and an ArrayList holding the same
                    // values still compare unequal here.
                    if (hasNext1 == false && hasNext2 == false)
                    {
                        // we have the end, and no difference are forund, so the collections are equal
                        return obj1.GetType() == obj2.GetType();
                    }
                    else if (hasNext1 ^ hasNext2 == true)
                    {
                        // one collection is bigger than another
                        return false;
                    }

                    // ok, go to next item and continue
                    if (Equals(enum1.Current, enum2.Current) == false)
                    {
                        return false;
                    }
                }
            }
            else if (obj1 != null)
            {
                return obj1.Equals(obj2);
            }
            else
            {
                // Reached only when obj1 is null and obj2 is not; this calls obj2's own Equals
                // with null.
                return obj2.Equals(obj1);
            }
        }
    }
}
