namespace Alnotor.Intellisense
{
	/// <summary>Whether a property can be read, written or both (shown in the intellisense tooltip). Written from its callers.</summary>
	public enum PropertyAccess
	{
		All,
		CanRead,
		CanWrite
	}
}
