/*
 * Provides a modal property-grid editor for dictionary values. EditValue opens
 * DictionaryEditorForm loaded with the current dictionary. When the edited component is a
 * print-label action, the form also gets the label template's variable or binding names as
 * suggested keys. getKeyValues sends only print-label actions on to getTemplateKeys, which finds
 * the named template through whichever wrapper hosts the property. On OK, the filled dictionary is
 * written back through the property descriptor, and the editor host is notified.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Alnotor.Warehouse;
using Alnotor.GlyphDesigner;

namespace Alnotor.Warehouse.Design
{
    internal class DictionaryEditor : UITypeEditor
    {
        public DictionaryEditor()
        {
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Subclasses can override this to let the form accept free text; this class passes false.
        /// </summary>
        protected virtual bool AllowTextEdit { get { return false; } }

        private string[] getTemplateKeys(ITypeDescriptorContext context, PrintLabelAction action)
        {
            LabelTemplateCollection templates = null;
            // Templates come from the editor host or the environment host, depending on the
            // wrapper type; any other instance leaves templates null, so no keys are suggested.
            if (context.Instance is EditorPropertiesWrapper)
            {
                EditorPropertiesWrapper epw = context.Instance as EditorPropertiesWrapper;
                templates = epw.EditorHost.GetLabelTemplates();
            }
            else if (context.Instance is EnvPropertiesWrapper)
            {
                EnvPropertiesWrapper eprw = context.Instance as EnvPropertiesWrapper;
                templates = eprw.EnvHost.LinkLabelTemplates();
            }
            if (templates == null)
                return null;
            // Takes the first template whose name matches the action's label name and whose type
            // is not Undefined; if none matches, the result is null.
            var templateText = templates.Cast<LabelTemplate>().Where(l => l.Name == action.LabelName && l.TemplateCode.GetTypeLabel() != LabelTypes.Undefined)
                .Select(l => l.TemplateCode).FirstOrDefault();
            if (string.IsNullOrEmpty(templateText))
                return null;
            // SharpDoc templates are parsed as flow-document reports to list their variables;
            // every other recognised type falls through to the glyph designer's binding names.
            if (templateText.GetTypeLabel() == LabelTypes.SharpDoc)
            {
                var sharpTemplate = FlowDocumentReportTemplate.LoadFromString(templateText);
                var varsSharps = sharpTemplate.GetVariablesNames();
                return varsSharps.ToArray();
            }
            return GlyphDesignerPage.GetBindingNames(templateText);

        }

        private string[] getKeyValues(ITypeDescriptorContext context, Action action)
        {
            if (action is Alnotor.Warehouse.PrintLabelAction)
                return getTemplateKeys(context, (Alnotor.Warehouse.PrintLabelAction)action);
            return null;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Null values and values that are not an IDictionary are returned unchanged, without a
            // dialog.
            if (value == null)
            {
                return value;
            }
            if (!(value is IDictionary))
                return value;

            // action stays null unless the instance is an EditorPropertiesWrapper; getKeyValues
            // then returns null, and the form gets no suggested keys.
            EditorPropertiesWrapper epw = context.Instance as EditorPropertiesWrapper;
            Action action = null;

            if (epw != null)
            {
                action = epw.Component as Action;
            }

            IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (edSvc != null)
            {
                IActivity doc; EnvironmentHost env;
                EditorBase.GetDocTypeAndHost(edSvc, context, out doc, out env);

                DictionaryEditorForm editor = new DictionaryEditorForm(doc, env);
                editor.AllowTextEdit = this.AllowTextEdit;
                editor.SetDictionary(value as IDictionary);
                var templateKeys = getKeyValues(context, action);
                if (templateKeys != null)
                    editor.SetKeyValues(templateKeys);
                if (edSvc.ShowDialog(editor) == DialogResult.OK)
                {
                    IDictionary collection = editor.FillDictionary();
                    // The new dictionary is applied by setting the property here rather than by
                    // returning it, because the base call below returns the original value.
                    context.PropertyDescriptor.SetValue(context.Instance, collection);
                    if (epw != null)
                    {
                        epw.EditorHost.NotifyChanged(action);
                    }
                }
            }
            return base.EditValue(context, provider, value);
        }
    }
}
