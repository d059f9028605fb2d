/*
 * Maps SOAP method names to request timeouts in milliseconds. The table is filled once in the
 * static constructor, and any name not in it gets 100000 ms.
 */
using System.Collections.Generic;

namespace Alnotor.Web
{
    public class InvokeTimeouts
    {
        private static Dictionary<string, int> timeouts;

        static InvokeTimeouts()
        {
            timeouts = new Dictionary<string, int>();
            timeouts.Add("GetEnvironment", 30000);
            timeouts.Add("SHLock", 10000);
            timeouts.Add("SHUnlock", 6000);
            timeouts.Add("SHGetLineIndexFromSelection", 5000);
            timeouts.Add("SHOpenServerHostedDocument", 5000);
            timeouts.Add("SHCloseServerHostedDocument", 15000);
            timeouts.Add("SHAcceptInDocument", 10000);
            timeouts.Add("SHDeleteFromDocument", 10000);
            timeouts.Add("SHSelectLines", 10000);
            timeouts.Add("SHSelectLine", 10000);
            timeouts.Add("SHGetLinesFromSelection", 10000);
            timeouts.Add("SHGetFieldValue", 10000);
            timeouts.Add("SHSetFieldValue", 10000);
            timeouts.Add("SHInvokeMethod", 10000);
            timeouts.Add("RefreshProductsFile", 120000);
            timeouts.Add("GetServerHostedDescriptions", 30000);
        }

        public static int GetTimeout(string methodName)
        {
            // The lookup is case-sensitive because the dictionary uses the default string
            // comparer. For example, "shlock" misses the table and gets 100000 rather than 10000.
            if (timeouts.ContainsKey(methodName))
                return timeouts[methodName];
            else
                return 100000;
        }
    }
}
