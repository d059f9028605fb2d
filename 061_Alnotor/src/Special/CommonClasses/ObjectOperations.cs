namespace Special.CommonClasses
{
	/// <summary>
	/// Written from its callers (061's list editor, 073's enum names and list editors): the text shown for a value.
	/// </summary>
	public static class ObjectOperations
	{
		/// <summary>An empty string for null, else the value's own text.</summary>
		public static string ToString(object value)
		{
			return value == null ? string.Empty : value.ToString();
		}
	}
}
