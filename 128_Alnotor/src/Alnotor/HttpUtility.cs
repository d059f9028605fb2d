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
                    values = item.Split('=');
                    if (values.Length != 2)
                    {
                        throw new ArgumentException("Invalid query");
                    }
                    res[values[0]] = values[1]; 	//replace on exist key or add new key
            }
            return res;
        }
    }
}
