/*
 * Adds a string Contains overload that takes a StringComparison and checks its arguments first.
 */
using System;

namespace Alnotor.Warehouse.Design
{
    public static class StringExtensions
    {

        public static bool Contains(this String str, String substring,
                                     StringComparison comp)
        {
            if (substring == null)
                throw new ArgumentNullException("substring",
                                             "substring cannot be null.");
            else if (!Enum.IsDefined(typeof(StringComparison), comp))
                throw new ArgumentException("comp is not a member of StringComparison",
                                         "comp");

            // The test is IndexOf under the given comparison, so an empty substring is always
            // found.
            return str.IndexOf(substring, comp) >= 0;
        }

    }
}
