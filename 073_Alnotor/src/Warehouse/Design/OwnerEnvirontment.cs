/*
 * Holds the context for editing an algorithm. OwnerEnvironment records the control, action main
 * manager, node and the control's host at construction. AlgorithmFormData adds a form and the
 * tooltip controller of the manager host's TreeList.
 */
using DevExpress.XtraTreeList.Nodes;
using System.Windows.Forms;
using DevExpress.Utils;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse.Design
{
	internal class OwnerEnvironment
	{
		internal ActionMainManager actionMainManager;
		internal EnvironmentControl environmentControl;
		internal TreeListNode node;
		internal EnvironmentHost envHost;
		public OwnerEnvironment(EnvironmentControl target, ActionMainManager actionMainManager, TreeListNode node)
		{
			this.actionMainManager = actionMainManager;
			this.environmentControl = target;
			this.node = node;
			this.envHost = target.EnvironmentHost;
		}
	}

	internal class AlgorithmFormData
	{
		internal Form Form;
		internal ActionMainManager ActionMainManager;
		internal OwnerEnvironment OwnerEnvironment;
		internal ToolTipController ToolTipController;
		public AlgorithmFormData(Form form, ActionMainManager actionMainManager, OwnerEnvironment ownerEnvironment)
		{
			this.Form = form;
			this.ActionMainManager = actionMainManager;
			this.OwnerEnvironment = ownerEnvironment;
			// The cast requires TreeList to be an EditorContainer; otherwise it throws
			// InvalidCastException.
			this.ToolTipController = ((DevExpress.XtraEditors.Container.EditorContainer)actionMainManager.Host.TreeList).ToolTipController;
		}
	}
}
