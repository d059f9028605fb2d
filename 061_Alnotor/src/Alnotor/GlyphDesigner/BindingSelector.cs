/*
 * Fills the object selector's tree with the base entries plus one node per name in the "Templates"
 * setting, and preselects the node equal to the property's current value. If the setting is
 * missing or isn't a string array, only the base entries appear.
 */
using System;
using System.ComponentModel.Design;

namespace Alnotor.GlyphDesigner
{
    public class BindingSelector : ObjectSelectorEditor
    {
        public BindingSelector()
        {
        }

        protected override void FillTreeWithData(Selector selector, System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider)
        {
            base.FillTreeWithData(selector, context, provider);

            var templates = AppSettings.GetSetting("Templates") as string[];
            if (templates == null)
                return;

            string parent = null;
            // Reading with a null component can throw; any failure just leaves no node
            // preselected.
            try
            {
                parent = context.PropertyDescriptor.GetValue(null) as string;
            }
            catch
            {
            }

            SelectorNode current = null;
            foreach (var s in templates)
            {
                var node = selector.AddNode(s, s, null);
                // With duplicate names, the last matching node wins.
                if (parent == s)
                    current = node;
            }
            if (current != null)
                selector.SelectedNode = current;
        }
    }
}
