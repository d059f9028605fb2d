/*
 * Undo and redo commands for a property change and for an object creation. Each GetUndoCommand
 * returns the inverse command: the property command swaps old and new values, and the create
 * command switches between restoring the object from a memento and rolling it back.
 */
using System.Data.Linq.Mapping;

namespace Alnotor.Eaf
{
    internal class UndoRedoPropertyChangedCommand : UndoRedoCommand
    {
        DomainObject obj;
        string propertyName;
        object oldValue, newValue;

        public UndoRedoPropertyChangedCommand(DomainObject obj, string propertyName, object oldValue, object newValue)
        {
            this.obj = obj;
            this.propertyName = propertyName;
            this.oldValue = oldValue;
            this.newValue = newValue;
        }

        public override DomainObject DomainObject { get { return obj; } }

        protected override void OnExecute()
        {
            obj.SetRawValue(propertyName, newValue);
        }

        public override UndoRedoCommand GetUndoCommand()
        {
            return new UndoRedoPropertyChangedCommand(obj, propertyName, newValue, oldValue);
        }
    }

    internal class UndoRedoCreateObjectCommand : UndoRedoCommand
    {
        DomainObject domainObj;
        DomainObject_Memento memento;
        bool undo;

        public UndoRedoCreateObjectCommand(DomainObject obj)
        {
            domainObj = obj;
            // The memento is captured when the command is built, so redoing restores the state
            // from that moment.
            memento = obj.GetMemento();
            undo = false;
        }

        public override DomainObject DomainObject { get { return domainObj; } }

        protected override void OnExecute()
        {
            if (undo)
                domainObj.Rollback();
            else
                domainObj.Resurrect(memento);
        }

        public override UndoRedoCommand GetUndoCommand()
        {
            // The constructor captures a fresh memento, which the initializer then replaces with
            // this command's one, so undo and redo share the same saved state.
            return new UndoRedoCreateObjectCommand(domainObj) { undo = true, memento = memento };
        }
    }
}
