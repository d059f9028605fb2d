using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Alnotor.Eaf
{
    /// <summary>
    /// A unit of work bound to a UI element: the domain objects edited under it, their undo/redo
    /// history, and their validation, commit and rollback together.
    /// </summary>
    /// <remarks>
    /// No field of the class itself, nor the constructor the server scope calls, has a
    /// PresentationFramework type (the owner is kept as an object, the active scopes in a holder
    /// class), so its logic also loads where WPF is absent.
    /// </remarks>
    public class DataScope
    {
        static class ActiveScopesHolder
        {
            internal static readonly DataScopeCollection activeScopes = new DataScopeCollection();
        }

        static int undoRedoTrackingSupressed;

        internal readonly DomainObjectCollection objects = new DomainObjectCollection();
        readonly object scopeOwner;
        readonly UndoRedoStack undoRedoStack;
        DataScopeState state = DataScopeState.Opened;

        public DataScope(FrameworkElement scopeOwner)
            : this(scopeOwner, new UndoRedoStack())
        {
        }

        internal DataScope(object scopeOwner, UndoRedoStack undoRedoStack)
        {
            this.scopeOwner = scopeOwner;
            this.undoRedoStack = undoRedoStack;
            if (scopeOwner != null)
                Activate();
        }

        void Activate()
        {
            if (!ActiveScopes.Contains(ScopeOwner))
                ActiveScopes.Add(this);
        }

        /// <summary>The scopes of the UI elements, by element.</summary>
        public static DataScopeCollection ActiveScopes { get { return ActiveScopesHolder.activeScopes; } }

        /// <summary>The active scopes of an element and of the elements under it.</summary>
        public static DataScopeCollection GetChildScopes(FrameworkElement parent)
        {
            DataScopeCollection result = new DataScopeCollection();
            foreach (DataScope scope in ActiveScopes)
                for (FrameworkElement e = scope.ScopeOwner; e != null; e = (e.Parent ?? e.TemplatedParent) as FrameworkElement)
                    if (e == parent)
                    {
                        result.Add(scope);
                        break;
                    }
            return result;
        }

        /// <summary>True while undo steps are not recorded (see SupressUndoRedoTracking).</summary>
        public static bool UndoRedoTrackingSupressed { get { return undoRedoTrackingSupressed > 0; } }

        class TrackingSupression : IDisposable
        {
            public void Dispose() { undoRedoTrackingSupressed--; }
        }

        public static IDisposable SupressUndoRedoTracking()
        {
            undoRedoTrackingSupressed++;
            return new TrackingSupression();
        }

        public FrameworkElement ScopeOwner { get { return (FrameworkElement)scopeOwner; } }

        /// <summary>The scope's undo/redo history (none for the server scope).</summary>
        public UndoRedoStack UndoRedoStack { get { return undoRedoStack; } }

        public DataScopeState State { get { return state; } }

        public IEnumerable<DomainObject> Objects { get { return objects; } }

        public void AddObject(DomainObject domainObj)
        {
            if (domainObj == null) throw new ArgumentNullException("domainObj");
            if (objects.Contains(domainObj)) return;
            objects.Add(domainObj);
            if (!domainObj.dataScopes.Contains(this))
                domainObj.dataScopes.Add(this);
        }

        public void RemoveObject(DomainObject domainObj)
        {
            if (domainObj == null) throw new ArgumentNullException("domainObj");
            OnRemoveObject(domainObj);
        }

        protected virtual void OnRemoveObject(DomainObject domainObj)
        {
            objects.Remove(domainObj);
            domainObj.dataScopes.Remove(this);
        }

        internal IEnumerable<TDomainObject> GetLiveObjects<TDomainObject>() where TDomainObject : DomainObject
        {
            return objects[typeof(TDomainObject)].Values.Cast<TDomainObject>()
                .Where(o => !o.DeleteMark && !o.IsDeleted && !o.IsForbidden).ToList();
        }

        public bool HaveUncommittedChanges
        {
            get { return objects.Any(o => o.HaveUncommittedChanges()); }
        }

        /// <summary>Changes not yet stored: uncommitted changes of its objects.</summary>
        public bool HaveUnsavedChanges
        {
            get { return HaveUncommittedChanges; }
        }

        /// <summary>The validation of every changed object of the scope, nested in one result.</summary>
        public ValidationResult Validate()
        {
            ValidationResult result = new ValidationResult(this);
            foreach (DomainObject obj in objects.ToList())
                if (obj.HaveUncommittedChanges())
                    result.NestedResults.Add(obj.Validate());
            return result;
        }

        /// <summary>
        /// Validates the changed objects and, when all are valid, commits them; returns the
        /// validation result either way.
        /// </summary>
        public ValidationResult TryCommit()
        {
            ValidationResult result = Validate();
            if (!result.IsValid)
            {
                ServerData.RaiseValidationFails(result);
                return result;
            }
            state = DataScopeState.Committing;
            try
            {
                foreach (DomainObject obj in objects.ToList())
                    obj.Commit();
            }
            finally
            {
                state = DataScopeState.Opened;
            }
            ServerData.RaiseValidationCompleted();
            return result;
        }

        /// <summary>
        /// Commits the scope; throws ValidationException when an object is not valid.
        /// </summary>
        public void Commit()
        {
            ValidationResult result = TryCommit();
            if (!result.IsValid)
                throw new ValidationException(result);
        }

        public void Rollback()
        {
            state = DataScopeState.Rollbacking;
            try
            {
                foreach (DomainObject obj in objects.ToList())
                    obj.Rollback();
            }
            finally
            {
                state = DataScopeState.Opened;
            }
        }
    }
}
