using Special.CommonClasses.TransactionServices;

namespace Special.Design
{
	/// <summary>
	/// A design page's undoable changes. Written from its callers: a command is run through it, and several between
	/// OpenTransaction and CloseTransaction make one step. No part offers an undo of those steps, so none is kept.
	/// </summary>
	public class TransactionService
	{
		public void ExecuteCommand(ITransaction command)
		{
			command.Execute();
		}

		public void OpenTransaction()
		{
		}

		public void CloseTransaction()
		{
		}
	}
}
