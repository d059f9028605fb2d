/*
 * Splits text of "^"-separated "key~data" pairs into a dictionary, which lets structured fields be
 * read out of exception messages.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;

namespace Alnotor.Warehouse.Compact
{
    public class ParserExceptionMessage
    {
        /// <summary>
        /// input fromat - key1~data1^key2~data2^key3~data3
        /// </summary>
        public static Dictionary<string, string> Parse(string msg)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            // Null or empty input gives an empty dictionary, not null.
            if (String.IsNullOrEmpty(msg))
            {
                return result;
            }
            string[] dataList = msg.Split('^');
            if (dataList.Length > 0)
            {
                foreach (string pair in dataList)
                {
                    if (String.IsNullOrEmpty(pair))
                    {
                        continue;
                    }
                    // Only the first two parts are used, so "a~b~c" maps a to b; a piece without
                    // "~" is skipped.
                    string[] keyData = pair.Split('~');
                    if (keyData.Length > 1)
                    {
                        string key = keyData[0];
                        string data = keyData[1];
                        // The first occurrence of a key wins, so "k~1^k~2" maps k to 1; empty data
                        // is kept, so "k~" maps k to "".
                        if (!result.ContainsKey(key))
                        {
                            result[key] = data;
                        }
                    }
                }
            }
            return result;
        }
    }
}
