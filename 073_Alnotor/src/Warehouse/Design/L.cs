namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The designer's short lookup of an interface text (L.M("General")): LR's phrase, the text itself while no
	/// language table is loaded. Written from its callers.
	/// </summary>
	internal static class L
	{
		public static string M(string text)
		{
			return LR.Get(text);
		}
	}
}
