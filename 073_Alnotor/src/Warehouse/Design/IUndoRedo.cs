using System;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// One entry of the designer's undo history (UndoRedo's stacks). Written from its callers.
	/// </summary>
	public interface IUndoRedo
	{
		UndoRedo Owner { get; set; }
		DateTime CreateDate { get; }
		void Undo();
		void Redo();
	}
}
