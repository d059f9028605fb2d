/*
 * Supplies base manager types that tie a designed object to a DesignHost and its tree view.
 * Manager<T> holds the object and host, keeps a local changed flag that OnChanged sets and OnSaved
 * clears, and asks the host to refresh its node after either one. Its IsChanged also asks the host
 * for the manager of each element when the object is a list. Its Save climbs the parent tree nodes
 * and hands the save to the nearest ancestor that the EnvironmentHost treats as a root saving
 * object. MultitargetObjectManager wraps an object array so that one view update refreshes every
 * target.
 */
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Manages several objects at once; the array is stored as the single base Object and read back
    /// through Objects.
    /// </summary>
    public class MultitargetObjectManager: ObjectManager
    {
        public MultitargetObjectManager(Object[] objects, DesignHost host) : base(objects, host) { }

        public Object[] Objects
        {
            get
            {
                return this.Object as Object[];
            }
        }

        public override string GetDisplayText()
        {
            // The combined manager supplies no display text of its own.
            return null;
        }

        public override void UpdateView()
        {
            // Refreshes each target's own view through the host, not a view for the array as a
            // whole.
            foreach (var o in Objects)
            {
                this.Host.UpdateView(o);
            }
        }
    }

    /// <summary>
    /// Base for IManager&lt;T&gt; and ICommand whose virtual members default to doing nothing,
    /// allowing the action, or returning empty or null, so subclasses override only what they need.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class Manager<T> : IManager<T>, ICommand
    {
        /// <summary>
        /// Set by OnChanged and cleared by OnSaved; protected so subclasses can mark or clear
        /// changes directly.
        /// </summary>
        protected bool _fIsChanged = false;
        private T _object;
        private DesignHost _host;

        public abstract string GetDisplayText();

        public Manager( T obj, DesignHost host )
        {
            _object = obj;
            _host = host;
        }

        public virtual string Comment
        {
            get
            {
                // Objects without IExtEditable have no comment: reading returns an empty string
                // and writing is ignored.
                Alnotor.Warehouse.IExtEditable ee = this.Object as Alnotor.Warehouse.IExtEditable;
                if (ee == null)
                    return String.Empty;
                else
                    return ee.Comment;
            }
            set
            {
                Alnotor.Warehouse.IExtEditable ee = this.Object as Alnotor.Warehouse.IExtEditable;
                if (ee == null)
                    return;
                else
                    ee.Comment = value;
            }
        }

        /// <summary>
        /// Non-null only when the managed object is an IList; IsChanged walks it to reach child
        /// objects.
        /// </summary>
        public IList ContentObject
        {
            get
            {
                return this.Object as IList;
            }
        }

        public virtual bool IsChanged
        {
            get
            {
                // Changed if this manager's own flag is set or, for a list object, if any
                // element's manager reports a change. Because each element's IsChanged can check
                // its own list, the check recurses down nested lists. A non-list or empty list
                // counts only the flag.
                if ( _fIsChanged )
                    return true;
                if ( ContentObject == null )
                    return false;
                foreach ( object o in ContentObject )
                {
                    // Each element's manager comes from the host, so the check depends on the host
                    // having a manager for every element.
                    IManager<T> manager = _host.GetManager<T>( o );
                    if ( manager.IsChanged )
                        return true;
                }
                return false;
            }
        }

        public virtual bool NameEditable
        {
            get
            {
                return false;
            }
        }

        public T Object
        {
            get
            {
                return _object;
            }
        }

        public virtual TreeListNode ObjectNode
        {
            get
            {
                return _host.GetView( this );
            }
        }

        public DesignHost Host
        {
            get
            {
                return _host;
            }
        }

        public virtual Type[] SupportedChildTypes
        {
            get
            {
                return new Type[ 0 ];
            }
        }

        public virtual IManager<T>[] CreateChildManagers()
        {
            return new IManager<T>[ 0 ];
        }

        public virtual IDesigner GetDesigner()
        {
            return null;
        }

        public virtual string GetIconName()
        {
            return null;
        }

        public virtual string GetName()
        {
            return String.Empty;
        }

        public event EventHandler Changed;

        public virtual void OnChanged()
        {
            // Listeners are notified only after the flag is set and the view is refreshed, so they
            // see IsChanged as true.
            _fIsChanged = true;
            this.UpdateView();
            if (Changed != null)
            {
                Changed( this, EventArgs.Empty );
            }
        }

        public virtual void OnChildManagerAdded( IManager<T> manager )
        {
        }

        public virtual bool OnChildManagerAdding( IManager<T> manager )
        {
            return true;
        }

        public virtual void OnChildManagerRemoved( IManager<T> manager )
        {
        }

        public virtual bool OnChildManagerRemoving( IManager<T> manager )
        {
            return true;
        }

        public virtual void OnPasted()
        {
        }

        public virtual void OnSaved()
        {
            // Clears only this manager's flag; list elements keep their own flags, so IsChanged
            // can still be true after a save.
            _fIsChanged = false;
            this.UpdateView();
        }

        public virtual void PropertyChanged( string propertyName, object newValue, object oldValue )
        {
        }

        /// <summary>
        /// Delegates to the nearest ancestor whose object the EnvironmentHost reports as a root
        /// saving object and returns that manager's result. This manager's own object is never
        /// tested, and false comes back when the top of the tree is reached without finding a root.
        /// Example: for node C under B under A, with only A a root, the loop skips C, finds that B
        /// is not a root, then returns A.Save(upload).
        /// </summary>
        public virtual bool Save(bool upload)
        {
            TreeListNode ParentNode;
            TreeListNode node = this.ObjectNode;
            IManager<T> current = this;
            while (true)
            {
                // The host field is typed DesignHost, so it is cast to EnvironmentHost for the
                // root check.
                if (current != this && (this._host as EnvironmentHost).IsRootSavingObj(current.Object as object))
                    return current.Save(upload);

                // Moves up one tree level per pass; a null parent means the top has been reached.
                ParentNode = ObjectManager.GetParentNode(node);

                if (ParentNode == null)
                    break;

                var parentManger = _host.GetManager<T>(ParentNode);
                current = parentManger;

                node = ParentNode;
            }
            return false;
        }

        public virtual bool SetName( string name, string oldName )
        {
            return true;
        }

        public virtual void UpdateView()
        {
            // The host redraws the tree node that belongs to this manager.
            _host.UpdateView( this );
        }

        public virtual bool Validate( string propertyName, object newValue, object oldValue )
        {
            return true;
        }

        protected virtual string GetSaveItemText()
        {
            return null;
        }

        protected virtual string GetAddText()
        {
            return null;
        }

        #region ICommand Members

        /// <summary>
        /// No commands are added by default, and ExecuteCommand below returns false for any
        /// command.
        /// </summary>
        public virtual void CollectCommands(CommandCollection commands)
        {
        }

        public virtual bool ExecuteCommand(Command command)
        {
            return false;
        }

        #endregion
    }
}
