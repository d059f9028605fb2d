/*
 * Abstract ObjectManager base for objects hosted by a DocumentTypesHost; on change it removes the
 * object's activity from StringTemplatesLoader and notifies a connected debugger before the base
 * handling runs.
 */
#region Using directives

using System;
using Alnotor.Warehouse;

#endregion

namespace Alnotor.Warehouse.Design
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public abstract class DcmtObjectManager : ObjectManager
	{
		public DcmtObjectManager(object obj, DocumentTypesHost host) : base(obj, host)
		{
		}

		public DocumentTypesHost Host {
			get {
				return base.Host as DocumentTypesHost;
			}
		}

		public virtual DevExpress.XtraTreeList.Nodes.TreeListNode Paste(object obj)
		{
			return null;
		}

		public IActivity Activity {
			get {
				return Object as IActivity;
			}
		}

		/// <summary>
		/// The order matters: cleanup and debugger notification both happen before base.OnChanged.
		/// When Object is not an IActivity, RemoveActivity receives null.
		/// </summary>
		public override bool OnChanged()
		{
            StringTemplatesLoader.RemoveActivity(Activity);
            
            if (Debugger.Instance.Connected)
				Debugger.Instance.OnDocumentObjectChanged(this);
			
			return base.OnChanged();
		}
        protected override string GetSaveItemText()
        {
            return Host.EnvironmentHost.GetSaveItemText(this);
        }

        
    }
}
