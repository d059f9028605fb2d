/*
 * Groups several undo/redo commands, with the element, descriptor and tag they were recorded for,
 * into one command that runs them together, builds a matching grouped undo, and hands itself back
 * to its stack when disposed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Linq;

namespace Alnotor.Eaf {
    public class UndoRedoCommandScope : UndoRedoCommand, IDisposable {
        internal FrameworkElement element;
        internal UndoRedoStack stack;
        object commandDescriptor;
        object tag;
        internal Stack<UndoRedoCommand> commands = new Stack<UndoRedoCommand>();

        internal UndoRedoCommandScope(UndoRedoStack stack, FrameworkElement element, object commandDescriptor, object tag) {
            this.element = element;
            this.stack = stack;
            this.commandDescriptor = commandDescriptor;
            this.tag = tag;
        }

        public FrameworkElement Element { get { return element; } }

        public override DomainObject DomainObject { get { return null; } }

        public object CommandDescriptor { get { return commandDescriptor; } }

        public object Tag { get { return tag; } }

        protected override void OnExecute() {
            // Stack.ToList lists the newest command first, so reversing runs them in the order
            // they were pushed: A, B, C.
            var commands = this.commands.ToList();
            commands.Reverse();
            foreach (var item in commands)
                item.Execute();
        }

        public override UndoRedoCommand GetUndoCommand() {
            var undoCmd = new UndoRedoCommandScope(stack, element, commandDescriptor, tag);
            var commands = this.commands.ToList();
            // For pushed A, B, C this pushes undo(C), undo(B), undo(A), so the undo scope, which
            // runs its oldest-pushed entry first, runs undo(C) first.
            foreach (var item in commands)
                undoCmd.commands.Push(item.GetUndoCommand());
            return undoCmd;
        }

        void IDisposable.Dispose() {
            this.stack.CloseCommandScope(this);
        }

    }
}
