// Stand-in for the base library members that .NET for Android has and net48 lacks, which the Android parts call:
// string.Split with one string separator, string.Replace with a comparison, string.StartsWith and Contains with a character,
// string.Join with a character (the client's statistics senders), and a key-value pair's Deconstruct.
namespace System
{
    public static class StringSplitExtensions
    {
        public static string[] Split(this string value, string separator, StringSplitOptions options) => value.Split(new[] { separator }, options);

        public static bool StartsWith(this string value, char c) => value.Length > 0 && value[0] == c;

        public static string Replace(this string value, string oldValue, string newValue, StringComparison comparisonType)
        {
            var result = new Text.StringBuilder();
            int start = 0, i;
            while ((i = value.IndexOf(oldValue, start, comparisonType)) >= 0)
            {
                result.Append(value, start, i - start).Append(newValue);
                start = i + oldValue.Length;
            }
            return result.Append(value, start, value.Length - start).ToString();
        }

        public static bool Contains(this string value, char c) => value.IndexOf(c) >= 0;

        extension(string)
        {
            public static string Join(char separator, Collections.Generic.IEnumerable<string> values) => string.Join(separator.ToString(), values);
        }
    }

    public static class KeyValuePairExtensions
    {
        public static void Deconstruct<TKey, TValue>(this Collections.Generic.KeyValuePair<TKey, TValue> pair, out TKey key, out TValue value)
        {
            key = pair.Key;
            value = pair.Value;
        }
    }
}
