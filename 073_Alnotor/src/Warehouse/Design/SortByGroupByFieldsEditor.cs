/*
 * A modal design-time editor for a list of field names (sort or group-by fields). EditValue joins
 * the list into one entry per line and shows it in a StringEditorForm through the Windows Forms
 * editor service. When the user clicks OK, it splits the text on commas and line breaks, trims
 * each entry, drops empty ones, and refills the same list in place. It takes the
 * EditorPropertiesWrapper from context.Instance, or else from GetWrapper, so that the wrapper's
 * EditorHost can be told the component changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Reflection;

namespace Alnotor.Warehouse.Design
{
    internal class SortByGroupByFieldsEditor : EditorBase
    {
        public SortByGroupByFieldsEditor() : base()
        {

        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Climbs the chain of objects reached through each one's "Parent" property, found by
        /// reflection including non-public members. At each parent it reads "Value" and returns the
        /// first EditorPropertiesWrapper it finds, or null once a Parent is null.
        /// </summary>
        internal static EditorPropertiesWrapper GetWrapper(IServiceProvider provider)
        {
            EditorPropertiesWrapper w = null;
            object item = provider;
            while (w == null)
            {
                PropertyInfo pParent = item.GetType().GetProperty("Parent", BindingFlags.Instance
                                                                        | BindingFlags.Public
                                                                        | BindingFlags.NonPublic);
                object oParent = pParent.GetValue(item, null);
                if (oParent == null)
                    break;

                item = oParent;
                PropertyInfo pValue = oParent.GetType().GetProperty("Value", BindingFlags.Instance
                                                                            | BindingFlags.Public
                                                                            | BindingFlags.NonPublic);
                w = pValue.GetValue(oParent, null) as EditorPropertiesWrapper;
                if (w != null)
                    break;
            }
            return w;
        }

        /// <summary>
        /// Returns the value untouched unless it is a non-null IList. Without an editor service, or
        /// when the dialog is not confirmed, it defers to the base editor.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if ((value == null) || !(value is IList))
                return value;

            IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)
                provider.GetService(typeof(IWindowsFormsEditorService));

            // We show our dialog only if we have the IWindowsFormsEditorService for it        

            if (edSvc != null)
            {
                IList list = value as IList;
                string text = "";
                // Each element is cast to string and joined with CRLF, so ["A","B"] becomes
                // "A\r\nB".
                foreach (string s in list)
                {
                    if (text != "")
                        text += "\r\n";
                    text += s;
                }
                IActivity doc; EnvironmentHost host;
                GetDocTypeAndHost(edSvc, context, out doc, out host);
                StringEditorForm f = new StringEditorForm(true, doc
                    , "Alnotor.Warehouse.Com.Design.Intellisense.QueryStringTemplates.xml", host);
                f.RemoveFigures = true;
                f.ListEditing = true;
                f.HeaderLabelText = MultiLang.TR.Translate("BLI6ww-2062", "Fields, one per line:");
                f.EditText = text;

                EditorPropertiesWrapper wpr = context.Instance as EditorPropertiesWrapper;
                Alnotor.Warehouse.Action obj = null;
                if (wpr == null)
                    wpr = GetWrapper(provider);
                if (wpr != null)
                    obj = wpr.Component as Alnotor.Warehouse.Action;
                if (edSvc.ShowDialog(f) == DialogResult.OK)
                {
                    // For example, "A, B\r\n\r\nC" becomes "A\n B\n\nC" and splits into "A", " B",
                    // "" and "C"; trimming and skipping empties leaves A, B, C.
                    string[] items = f.EditText.Replace(',', '\n').Replace("\r", "").Split('\n');
                    // The caller's list instance is cleared and refilled rather than replaced, and
                    // that same instance is returned.
                    list.Clear();
                    foreach (var item in items)
                    {
                        if (String.IsNullOrEmpty(item)) continue;
                        var alg = item.Trim();
                        if (alg == "") continue;
                        list.Add(alg);
                    }

                    // obj is null when the wrapper's component is not an Action.
                    if (wpr != null)
                        wpr.EditorHost.NotifyChanged(obj);
                    return list;
                }
            }


            return base.EditValue(context, provider, value);
        }


    }
}
