/*
 * Drop-down editor for a printer's model that offers the folder names of the host's label
 * templates as choices and returns what the list editor picked.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;

namespace Alnotor.Warehouse.Design
{
    internal class PrinterModelEditor : UIListEditor
    {
        public PrinterModelEditor() { }

        protected override ICollection GetListValues(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            EnvPropertiesWrapper propWrapper = ((EnvPropertiesWrapper)context.Instance);
            var host = propWrapper.EnvHost;
            // Label templates are linked on the host before its Labels collection is read.
            host.LinkLabelTemplates();
            // Only LabelTemplate items with a non-empty DirName count; duplicates are dropped and
            // names sorted, so folders B, A, B give A, B.
            var templates = host.Labels.OfType<LabelTemplate>().Where(l => !string.IsNullOrEmpty(l.DirName)).Select(l => l.DirName).Distinct().Select(l => l).OrderBy(l => l).ToArray();
            return templates;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var oldModel = (string)value;
            // If the base editor returns a non-string, result becomes null.
            var result = base.EditValue(context, provider, value) as string;
            if (!string.Equals(oldModel, result))
            {
                var printer = (Printer)((EnvPropertiesWrapper)context.Instance).Component;
            }
            return result;
        }
    }
}
