/*
 * Edits a FieldValueCollection in a modal dialog that works on a separate collection, so the
 * original changes only when the dialog returns OK. On OK the original is cleared and refilled in
 * place from the edited collection, and the owning action is reported as changed. Values that are
 * not a FieldValueCollection are returned untouched.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;


using Alnotor.Warehouse;
using Alnotor.Warehouse.Design;

using Special.Design;
using System.Drawing.Design;

namespace Alnotor.Warehouse.Design
{
	internal class FieldValueCollectionEditor : EditorBase
	{
		public FieldValueCollectionEditor()
		{
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			FieldValueCollection fieldValues = value as FieldValueCollection;
			if (fieldValues == null)
				return value;

			IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (edSvc != null)
			{
				// The working copy keeps the original's CheckDublicates setting and holds Clone()
				// results rather than the original items.
				FieldValueCollection source = new FieldValueCollection(fieldValues.CheckDublicates);

				foreach (FieldValue value2 in fieldValues)
				{
					FieldValue source1 = value2.Clone();

					source.Add(source1);
				}

				IActivity doc;
				EnvironmentHost host;
				GetDocTypeAndHost(edSvc, context, out doc, out host);

				FieldValueCollectionEditorForm dlg = new FieldValueCollectionEditorForm(doc, host);
				dlg.SetCollection(source);

				EditorPropertiesWrapper wrapper = context.Instance as EditorPropertiesWrapper;

				// If context.Instance is not a wrapper, the wrapper is looked up from the
				// provider. The action stays null when the wrapper's component is not an Action.
				if(wrapper == null)
					wrapper = ListEditor.GetWrapper(provider);

				Alnotor.Warehouse.Action action = null;

				if(wrapper != null)
					action = wrapper.Component as Alnotor.Warehouse.Action;

				if(edSvc.ShowDialog(dlg) == DialogResult.OK)
				{
                    ((Alnotor.Warehouse.CollectionBase)fieldValues).Clear();
					foreach( FieldValue fv in source)
					{
						fieldValues.Add(fv);
					}
					if(wrapper != null)
					{
						wrapper.EditorHost.NotifyChanged(action);
					}
				}
			}
			// The base result is returned on both OK and cancel. Any edit has already been applied
			// to the collection itself.
			return base.EditValue( context, provider, value );
		}
	}
}
