/*
 * Answers application-identifier lookups by asking a static list of AiInfoProvider objects. The
 * static constructor fills that list with a single SqliteProvider before any member runs.
 * Description lists come from the first provider that returns a non-empty dictionary, or an empty
 * one if none does. IsKnownAi is true when any provider returns non-null info for the prefix.
 */
using System.Collections.Generic;

namespace Alnotor.Barcoding
{
    public class AiDataCenter
    {
        static List<AiInfoProvider> providers;
        static AiDataCenter()
        {
            providers = new List<AiInfoProvider>();
            providers.Add(new SqliteProvider());
        }

        internal static Dictionary<string, string> GetAiListDescriptions()
        {
            foreach (var provider in providers)
            {
                var result = provider.GetAiListDescriptions();
                if (result.Count > 0)
                    return result;
            }

            return new Dictionary<string, string>();
        }

        internal static bool IsKnownAi(string aipreffix)
        {
            foreach (var provider in providers)
            {
                if (provider.GetAiInfo(aipreffix) != null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first provider's answer as it is, null included, without trying later
        /// providers; the final null is reached only when the list is empty.
        /// </summary>
        internal static AiTagInfo GetAiInfo(string aipreffix)
        {
            foreach (var provider in providers)
            {
                return provider.GetAiInfo(aipreffix);
            }
            return null;
        }
    }
}
