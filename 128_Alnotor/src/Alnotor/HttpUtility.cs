/*
 * Parses a query string such as "?a=1&b=x+y" into a NameValueCollection of decoded keys and
 * values.
 */
using System;
using System.Collections.Specialized;

namespace Alnotor
{
    public static class HttpUtility
    {
        public static NameValueCollection ParseQueryString(string query)
        {
            if (String.IsNullOrEmpty(query))
            {
                throw new ArgumentException("Query is null or empty");
            }
            NameValueCollection res = new NameValueCollection();
            string[] values;
            foreach (var item in query.TrimStart('?').Split('&'))
            {
                    // Empty segments, such as those from "a=1&&b=2" or a trailing '&', are
                    // skipped.
                    if (item.Length == 0)
                    {
                        continue;
                    }
                    // The segment is split at the first '=' only, so "a=b=c" gives key "a" and
                    // value "b=c", and "flag" with no '=' gets an empty value.
                    values = item.Split(new[] { '=' }, 2);
                    if (values.Length != 2)
                    {
                        values = new[] { values[0], String.Empty };
                    }
                    res[Decode(values[0])] = Decode(values[1]); 	//replace on exist key or add new key
            }
            return res;
        }

        private static string Decode(string s)
        {
            // '+' becomes a space before unescaping, so "a+b%2B" decodes to "a b+".
            return Uri.UnescapeDataString(s.Replace('+', ' '));
        }
    }
}
