/*
 * Edits a CollectionBase property in a modal dialog. The wrapper holding the edited action comes
 * from the context instance, or from walking the provider chain through ListEditor.GetWrapper.
 * After OK, the action's view is refreshed and the action is marked as changed. The same
 * collection instance is returned on every path, so any edits are made to that object in place.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Collections;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
  /// <summary>
  /// Редактор для коллекций, например, общие настройки печати
  /// </summary>
  internal class CollectionDefaultEditor : EditorBase
  {
    public CollectionDefaultEditor() { }

    public override object EditValue(System.ComponentModel.ITypeDescriptorContext context,
      IServiceProvider provider, Object value)
    {
      CollectionBase editingValue = value as CollectionBase;
      // Values that are not a CollectionBase pass through untouched.
      if (editingValue == null)
        return value;
      IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(
        typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));

      if (edSvc != null)
      {
        EditorPropertiesWrapper wrapper = context.Instance as EditorPropertiesWrapper;
        if (wrapper == null)
          wrapper = ListEditor.GetWrapper(provider);
        // Without a wrapper there is no host to build the form from, so no dialog is shown.
        if (wrapper == null)
          return value;
        CollectionDefaultEditorForm editor = new CollectionDefaultEditorForm(editingValue, wrapper.EditorHost.EnvironmentHost);
        if (edSvc.ShowDialog(editor) == DialogResult.OK)
        {
          IActivity doctype;
          EnvironmentHost host;
          GetDocTypeAndHost(edSvc, context, out doctype, out host);

          Alnotor.Warehouse.Action act = wrapper.Component as Alnotor.Warehouse.Action;
          wrapper.EditorHost.UpdateView(act);
          wrapper.EditorHost.NotifyChanged(act);
        }
      }
      // The original instance is returned even after OK, because the form edits it directly.
      return value;
    }
  }
}
