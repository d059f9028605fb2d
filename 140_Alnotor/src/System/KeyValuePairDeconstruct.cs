namespace System.Collections.Generic
{
	/// <summary>
	/// KeyValuePair's Deconstruct, which the symbology managers' foreach (var (key, value) in ...) uses: the newer
	/// frameworks have it, .NET Framework 4.8 does not (written for them).
	/// </summary>
	internal static class KeyValuePairDeconstruct
	{
		public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> pair, out TKey key, out TValue value)
		{
			key = pair.Key;
			value = pair.Value;
		}
	}
}
