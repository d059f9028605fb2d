namespace Alnotor.Intellisense
{
	/// <summary>What a part of a dotted name is, for the intellisense list's picture. Written from its callers.</summary>
	public enum FullNamePart
	{
		NameSpase,
		Type,
		Method,
		Property
	}
}
