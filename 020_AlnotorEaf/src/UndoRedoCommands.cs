/*
 * Records executed commands on an undo stack and replays them. Undo pops the newest command, moves
 * it to the redo stack and runs its inverse; Redo pops it back and executes it again. While any
 * scope from OpenCommandScope is open, new commands and nested scopes go into the innermost open
 * scope's own stack instead of the undo stack, so only the outermost scope becomes an undo entry.
 * Scopes must be closed in the reverse order of opening.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Alnotor.Eaf
{
    public class UndoRedoStack
    {
        /// <summary>
        /// Set only while Undo or Redo is running a command. While it is set, TrackCommand ignores
        /// the commands that this run triggers, and a nested Undo or Redo call throws.
        /// </summary>
        private bool isInUndoRedoState;

        private Stack<UndoRedoCommand> undoStack = new Stack<UndoRedoCommand>();
        private Stack<UndoRedoCommand> redoStack = new Stack<UndoRedoCommand>();
        private Stack<UndoRedoCommandScope> openedScopes = new Stack<UndoRedoCommandScope>();

        public UndoRedoStack()
        {
            
        }

        public UndoRedoCommandScope OpenCommandScope(FrameworkElement element, object commandDescriptor, object tag)
        {
            var command = new UndoRedoCommandScope(this, element, commandDescriptor, tag);

            // With no scope open, the new scope becomes a top-level undo entry; otherwise it nests
            // inside the innermost open scope.
            if (openedScopes.Count == 0)
                undoStack.Push(command);
            else
                openedScopes.Peek().commands.Push(command);

            // Pushed after being stored, so later TrackCommand and OpenCommandScope calls land
            // inside this scope until CloseCommandScope pops it.
            openedScopes.Push(command);

            return command;
        }

        public void CloseCommandScope(UndoRedoCommandScope scope)
        {
            // Only the innermost open scope may be closed. Closing an outer scope first, or
            // calling this with no scope open, throws.
            if (openedScopes.Count == 0 || openedScopes.Peek() != scope)
                throw new InvalidOperationException();

            openedScopes.Pop();
        }

        /// <summary>
        /// Запоминает команду для дальнейшей отмены, если отслеживание не отключено.
        /// </summary>
        /// <param name="command">Команда, которую необходимо обработать</param>
        public void TrackCommand(UndoRedoCommand command)
        {
            // Commands are also dropped while the tracking-suppressed flag on DataScope is set, so
            // they never reach any stack.
            if (isInUndoRedoState || DataScope.UndoRedoTrackingSupressed)
                return;

            if (openedScopes.Count == 0)
                undoStack.Push(command);
            else
                openedScopes.Peek().commands.Push(command);
        }

        public void Execute(UndoRedoCommand command)
        {
            command.Execute();

            // The command runs before it is tracked, so a command whose Execute throws is never
            // recorded.
            TrackCommand(command);
        }

        public int UndoCommandsCount { get { return undoStack.Count; } }
        public int RedoCommandsCount { get { return redoStack.Count; } }

        /// <summary>
        /// Отменяет последнее выполненное действие
        /// </summary>
        public UndoRedoCommand Undo()
        {
            lock (this)
            {
                if (isInUndoRedoState)
                    throw new InvalidOperationException();

                // An empty undo stack yields null rather than an exception; Redo behaves the same
                // way.
                if (undoStack.Count == 0)
                    return null;

                isInUndoRedoState = true;

                UndoRedoCommand command = undoStack.Pop();

                // Pushed to the redo stack before the inverse runs, so if it throws the command is
                // still redoable; the flag is cleared either way.
                redoStack.Push(command);
                try
                {
                    command.GetUndoCommand().Execute();
                }
                finally
                {
                    isInUndoRedoState = false;
                }

                return command;
            }
        }

        /// <summary>
        /// Повторяет самое последнее отменённое действие
        /// </summary>
        public UndoRedoCommand Redo()
        {
            lock (this)
            {
                if (isInUndoRedoState)
                    throw new InvalidOperationException();

                if (redoStack.Count == 0)
                    return null;

                isInUndoRedoState = true;

                UndoRedoCommand command = redoStack.Pop();
                // This mirrors Undo: the command goes back on the undo stack before it runs. If
                // Execute throws, the command stays undoable and the flag is still cleared.
                undoStack.Push(command);
                try
                {
                    command.Execute();
                }
                finally
                {
                    isInUndoRedoState = false;
                }
                return command;
            }
        }
    }

    /// <summary>
    /// Pairs a command scope with a DataScope so event handlers receive both together.
    /// </summary>
    public class UndoRedoCommandEventArgs : EventArgs
    {
        UndoRedoCommandScope command;
        DataScope dataScope;

        public UndoRedoCommandEventArgs(UndoRedoCommandScope command, DataScope dataScope)
        {
            this.command = command;
            this.dataScope = dataScope;
        }

        public UndoRedoCommandScope Command { get { return command; } }
        public DataScope DataScope { get { return dataScope; } }
    }
}
