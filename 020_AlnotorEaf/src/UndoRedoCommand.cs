/*
 * Undo and redo steps for domain objects: Execute runs a command's action, and GetUndoCommand
 * yields the command that reverses it.
 */
namespace Alnotor.Eaf
{
    public abstract class UndoRedoCommand
    {
        public abstract DomainObject DomainObject { get; }
        protected abstract void OnExecute();
        public abstract UndoRedoCommand GetUndoCommand();

        protected UndoRedoCommand()
        { }

        internal void Execute()
        {
            OnExecute();
        }
    }

    class UndoRedoDeleteObjectCommand : UndoRedoCommand
    {
        DomainObject domainObj;
        DomainObject_Memento memento;
        bool undo; // если через Commit, то false, если через rollback, то true

        /// <summary>
        /// The memento captures the object's state at the moment the command is created.
        /// </summary>
        public UndoRedoDeleteObjectCommand(DomainObject obj)
        {
            domainObj = obj;
            undo = false;
            memento = obj.GetMemento();
        }

        // Свойства
        public override DomainObject DomainObject
        {
            get { return domainObj; }
        }
        // Методы
        protected override void OnExecute()
        {
            // The forward command restores the object from the snapshot, while the undo command
            // rolls it back instead.
            if (undo)
                domainObj.Rollback();
            else
                domainObj.Resurrect(memento);
        }

        public override UndoRedoCommand GetUndoCommand()
        {
            // The initializer overwrites the memento the constructor just took, so both commands
            // share the original snapshot.
            return new UndoRedoDeleteObjectCommand(domainObj) { undo = true, memento = this.memento };
        }
    }
}
