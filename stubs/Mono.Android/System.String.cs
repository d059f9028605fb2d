// Stand-in for the base library members that .NET for Android has and net48 lacks, which the Android parts call:
// string.Split with one string separator.
namespace System
{
    public static class StringSplitExtensions
    {
        public static string[] Split(this string value, string separator, StringSplitOptions options) => value.Split(new[] { separator }, options);
    }
}
