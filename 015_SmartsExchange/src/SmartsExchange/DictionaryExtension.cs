using System.Collections.Generic;

namespace SmartsExchange
{
    public static class DictionaryExtension
    {
        /// <summary>
        /// The value under the key, or null when the key is absent.
        /// </summary>
        public static TValue GetValueOrNull<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key) where TValue : class
        {
            TValue value;
            return dict.TryGetValue(key, out value) ? value : null;
        }
    }
}
