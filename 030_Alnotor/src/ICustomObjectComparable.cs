namespace Alnotor
{
	/// <summary>
	/// A query value that compares itself with a field's value (the client's barcode-template fields,
	/// TemplateSupportItemField): 0 on a match. Written from its implementers.
	/// </summary>
	public interface ICustomObjectComparable
	{
		int CustomCompareTo(object obj);
	}
}
