/*
 * Builds one pipe-joined string of the running app's HTTP connection addresses.
 * GenerateConnectionString gets all connection strings from the app's base info and keeps only
 * non-empty ones that start with "http" and don't end with "swagger". It joins the rest with "|".
 * A missing base info response or no matches gives an empty string.
 */
using Alnotor.Infrastructure.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.ZalvaVik.Desktop.Products.Cloud.Connection
{
    public class InternetExchangeConnectionStringGenerator
    {
        public static string GenerateConnectionString()
        {
           return CombineConnectionsString(FilterConnectionsString(GetConnectionStrings()));
        }

        private static IEnumerable<string> GetConnectionStrings()
        {
            var baseInfoResponse = BaseInfoHelper.GetBaseInfo(App.Instance);
            return baseInfoResponse?.AllConnectionStrings ?? new string[0];
        }

        private static IEnumerable<string> FilterConnectionsString(IEnumerable<string> strings)
        {
            return strings?.Where(s => !string.IsNullOrEmpty(s) && s.StartsWith("http") && !s.EndsWith("swagger")) ?? new string[0];
        }

        private static string CombineConnectionsString(IEnumerable<string> strings)
        {
            return strings == null ? string.Empty : string.Join("|", strings);
        }
    }
}
