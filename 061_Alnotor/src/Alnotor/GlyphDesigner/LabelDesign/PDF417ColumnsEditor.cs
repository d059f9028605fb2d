/*
 * Fills a drop-down selector for PDF417 column counts: the translated "auto" item carries 0,
 * followed by the items "1" to "50" carrying their own numbers.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace Alnotor.GlyphDesigner.LabelDesign
{
    public class PDF417ColumnsEditor : ObjectSelectorEditor
    {
        public PDF417ColumnsEditor() { }

        protected override void FillTreeWithData(ObjectSelectorEditor.Selector selector, ITypeDescriptorContext context, IServiceProvider provider)
        {
            base.FillTreeWithData(selector, context, provider);

            selector.AddNode(MultiLang.TR.Translate("BNgjLg-134", "auto"), 0, null);
            for (int i = 1; i < 51; i++)
                selector.AddNode(i.ToString(), i, null);
            // Turning Sorted off keeps the items in the order added, with auto first.
            selector.Sorted = false;
        }
    }
}
