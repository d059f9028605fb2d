/*
 * Base for undo/redo commands: stamps creation time, holds the owning history, and leaves Undo and
 * Redo doing nothing.
 */
using System;

namespace Alnotor.Warehouse.Design
{
	public class UndoRedoBase : IUndoRedo
	{
		public UndoRedo Owner
        {
            get;
            set;
        }

		public DateTime CreateDate
        {
            get;
            set;
        }

		protected UndoRedoBase()
		{
			this.CreateDate = DateTime.Now;
		}

		public virtual void Redo()
		{
		}

		public virtual void Undo()
		{
		}
	}
}
