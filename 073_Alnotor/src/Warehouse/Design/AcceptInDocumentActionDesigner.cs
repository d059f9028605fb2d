/*
 * Adjusts the property list shown for an AcceptInDocumentAction: after the base filtering it flags
 * the DeclaredExpression descriptor and, once a declared expression is set, hides the
 * field-comparison properties.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Alnotor.Warehouse.Design
{
	[ComVisible(false)]
	class AcceptInDocumentActionDesigner : ActionDesignerBase
	{
		AcceptInDocumentAction action;

		public AcceptInDocumentActionDesigner(AcceptInDocumentAction action, EnvironmentHost host)
			: base(action, host)
		{
			this.action = action;
		}

		public override void FilterProperties(PropertyDescriptorCollectionEx properties)
		{
			base.FilterProperties(properties);

			var descDeclaredExpression = properties["DeclaredExpression"];
			// The flag is set before the emptiness check, so it applies whether or not
			// DeclaredExpression has a value.
			if (descDeclaredExpression != null && descDeclaredExpression is EnvPropertyDescriptor)
			{
				(descDeclaredExpression as EnvPropertyDescriptor).NeedUpdateSelectionAfterChange = true;
			}
			// With a null or empty expression, both ComparingFieldNames and IgnoreFieldsInDocument
			// stay visible.
			if (string.IsNullOrEmpty(action.DeclaredExpression))
				return;
			var desc = properties["ComparingFieldNames"];
			if (desc != null)
				properties.Remove(desc);
			desc = properties["IgnoreFieldsInDocument"];
			if (desc != null)
				properties.Remove(desc);
		}
	}
}
