namespace Special.CommonClasses.TransactionServices
{
	/// <summary>
	/// An undoable change of the design page: it runs, and gives the change that undoes it. Written from its
	/// callers (the label designer's commands).
	/// </summary>
	public interface ITransaction
	{
		void Execute();

		ITransaction GetAntipode();
	}
}
