/*
 * Binds the generic Manager<T> to an EnvironmentHost: the constructor accepts only that host type
 * and the Host property returns it typed. Selection, the edit control and the save-item text all
 * go through that host's property grid and helpers.
 */
using DevExpress.XtraTreeList.Nodes;
using System;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class EnvManager<T> : Manager<T>
    {
        public EnvManager( T obj, EnvironmentHost host ) : base( obj, host ) {}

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
                // Any exception from wrapping or showing the object is caught here, so Select
                // never passes an error to its caller.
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
            return this.Host.GetSaveItemText<T>(this);
        }
    }
}
