namespace Alnotor.Parsing
{
	/// <summary>
	/// A wrapper whose script method calls go to another object, chosen by the method's name (the client's
	/// TemplateSupportItemObjectWrapper: its own LocatedIn, the wrapped object's other methods). Written from its
	/// implementer.
	/// </summary>
	public interface IMethodCallerObjectWrapper
	{
		object GetRealObjectToInvoke(string methodName);
	}
}
