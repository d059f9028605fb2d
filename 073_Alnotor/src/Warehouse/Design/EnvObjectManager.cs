/*
 * Gives the non-generic ObjectManager the same EnvironmentHost-bound behaviour as EnvManager<T>: a
 * typed Host property, selection that shows the host's wrapper for the managed object in the
 * property grid, that grid as the edit control, and save-item text from the host.
 */
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class EnvObjectManager : ObjectManager
    {
        public EnvObjectManager( object obj, EnvironmentHost host ) : base( obj, host ) {}

        public EnvironmentHost Host
        {
            get
            {
                return base.Host as EnvironmentHost;
            }
        }

        public virtual void Select( TreeListNode node )
        {
            try
            {
                // Exceptions from wrapping or assigning are swallowed, so selection failures stay
                // silent.
                Host.PropertyGrid.SelectedObject = Host.GetComponentWrapper( this.Object );
            }
            catch {}
        }

        public virtual Control EditControl
        {
            get
            {
                return this.Host.PropertyGrid;
            }
        }

        protected override string GetSaveItemText()
        {
            // The cast makes the call pick the host's overload that takes an IObjectManager.
            return this.Host.GetSaveItemText((IObjectManager)this);
        }
    }
}
