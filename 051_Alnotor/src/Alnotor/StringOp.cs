/*
 * Joins the items of a collection into one string, with the separator placed between items.
 */
namespace Alnotor
{
    using System;
    using System.Collections;
    using System.Text;

    public partial class StringOp
    {
        public static string Join(ICollection collection, string separator)
        {
            StringBuilder builder = new StringBuilder();

            int i = 0;
            foreach (object obj in collection)
            {
                builder.Append(obj);
                // Comparing the counter with Count leaves the separator off the last item: a, b, c
                // joined with "," give "a,b,c".
                if (++i < collection.Count)
                    builder.Append(separator);
            }
            return builder.ToString();
        }
    }
}
