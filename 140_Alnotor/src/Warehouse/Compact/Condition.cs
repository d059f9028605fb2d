namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The client's condition (in no part; written from its callers ValueCondition, ClassificatorCondition and
	/// TerminalDocumentCondition): checked against the action session, true when it holds. 115's Condition is the
	/// designer's (no Execute).
	/// </summary>
	public abstract class Condition
	{
		public abstract bool Execute(ActionSession session);

		/// <summary> The check is turned round (as the designer's Condition has it; ClassificatorCondition reads it). </summary>
		public bool Not { get; set; }
	}
}
