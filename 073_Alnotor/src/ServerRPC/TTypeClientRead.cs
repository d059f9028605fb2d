namespace ServerRPC
{
	/// <summary>
	/// The kind of member a client invoker calls over the debugger's TCP transport (BaseClient.TryInvokeMember's
	/// typeCall: 0, a function, the only kind called). Written from its callers (the designer's
	/// DebuggerServiceClientClientInvoker).
	/// </summary>
	public enum TTypeClientRead
	{
		tcrFunc = 0
	}
}
