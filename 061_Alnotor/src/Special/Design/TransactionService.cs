namespace Special.Design
{
	/// <summary>
	/// A design page's undo service. Written from its callers: the page creates it; the members that the glyph
	/// designers call (ExecuteCommand, OpenTransaction, CloseTransaction) come with them.
	/// </summary>
	public class TransactionService
	{
	}
}
