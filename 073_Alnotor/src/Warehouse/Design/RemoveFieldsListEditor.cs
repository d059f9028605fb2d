/*
 * Edits a string list as multi-line text in a StringEditorForm loaded with the
 * remove-session-fields templates. Items are joined with CRLF for editing. On OK the list is
 * cleared and refilled with the trimmed, non-empty lines. GetWrapper walks Parent properties by
 * reflection to find the EditorPropertiesWrapper when the context instance is not one. The wrapper
 * is used to notify the host of the change. The list instance passed in is the one returned and
 * changed.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Design
{
  /// <summary>
  /// Исключения из полей сессионного ДТ
  /// </summary>
  class RemoveFieldsListEditor : EditorBase
  {
    public RemoveFieldsListEditor()
    {
    }

    public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.Modal;
    }

    /// <summary>
    /// Follows Parent links until some parent's Value is an EditorPropertiesWrapper, and returns
    /// null if a Parent is null first. Every object on the chain must expose a Parent property, and
    /// each parent a Value property.
    /// </summary>
    internal static EditorPropertiesWrapper GetWrapper(IServiceProvider provider)
    {
      EditorPropertiesWrapper wrapper = null;
      object val = provider;
      while (wrapper == null)
      {
        var next = val.GetType().GetProperty("Parent", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetValue(val, null);
        if (next == null)
          break;
        val = next;
        wrapper = next.GetType().GetProperty("Value", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).GetValue(next, null) as EditorPropertiesWrapper;
      }

      return wrapper;
    }

    public override object EditValue(System.ComponentModel.ITypeDescriptorContext context,
      IServiceProvider provider, Object value)
    {
      // Null values and values that are not an IList are returned unchanged, without a dialog.
      if (value == null || !(value is IList))
        return value;
      IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(
        typeof(IWindowsFormsEditorService));
      if (edSvc != null)
      {
        System.Collections.IList retVal = value as System.Collections.IList;
        string editTexts = "";
        // Each element is cast to string, so a non-string item throws here. For example, ["a","b"]
        // becomes "a\r\nb".
        foreach (string v in value as System.Collections.IList)
        {
          if (editTexts != "")
            editTexts += "\r\n";
          editTexts += v;
        }
        IActivity doctype;
        EnvironmentHost host;
        GetDocTypeAndHost(edSvc, context, out doctype, out host);
        StringEditorForm editor = new StringEditorForm(true, doctype,
          "Alnotor.Warehouse.Com.Design.Editors.RemoveSessionFieldsTemplates.xml", host);
        editor.RemoveFigures = true;
        editor.ListEditing = true;
        editor.HeaderLabelText = MultiLang.TR.Translate("BLI6zA-2063", "Entering elements one per line:");
        
        editor.EditText = editTexts;
        EditorPropertiesWrapper wrapper = context.Instance as EditorPropertiesWrapper;
        Alnotor.Warehouse.Action act = null;
        if (wrapper == null)
        {
          wrapper = GetWrapper(provider);
        }
        if (wrapper != null)
			act = wrapper.Component as Alnotor.Warehouse.Action;

        if (edSvc.ShowDialog(editor) == DialogResult.OK)
        {
          if (wrapper != null)
            wrapper.EditorHost.NotifyChanged(act);
          // CR characters are dropped and the text is split on LF. For example, "a\r\n  b
          // \r\n\r\n" yields "a", "  b ", "", "", which the loop below reduces to "a" and "b".
          string[] newVals = editor.EditText.Replace("\r", "").Split(new char[] { '\n' });
          // The list passed in is cleared and refilled in place, so the caller sees the new items
          // in the same object.
          retVal.Clear();
          
          foreach (string s in newVals)
          {
            if (string.IsNullOrEmpty(s))
              continue;
            string sVal = s.Trim();
            if (sVal != "")
              retVal.Add(sVal);
          }
          return retVal;
        }
      }

      // Reached when the dialog is cancelled or no editor service is available; the list is left
      // as it was.
      return base.EditValue(context, provider, value);
    }
  }
}
