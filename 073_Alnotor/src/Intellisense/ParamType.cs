namespace Alnotor.Intellisense
{
	/// <summary>How a method's parameter is passed (shown as "", "ref ", "out "). Written from its callers.</summary>
	public enum ParamType
	{
		NotRef,
		Ref,
		Out
	}
}
