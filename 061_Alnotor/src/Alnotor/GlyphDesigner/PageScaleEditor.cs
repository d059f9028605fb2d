using System;
using System.ComponentModel;

namespace Alnotor.GlyphDesigner
{
    /// <summary>
    /// The page's scale in the property grid: a list of the fits (whole page, by width, by height) and of usual
    /// percentages, in the text that GlyphPageModelDesigner.PageScale reads. Written from its callers.
    /// </summary>
    public class PageScaleEditor : ListTypeEditor
    {
        private static readonly int[] percents = { 25, 50, 75, 100, 150, 200, 400 };

        protected override void FillListBox(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            lb.Items.Add(GlyphPageModelDesigner.fitPage);
            lb.Items.Add(GlyphPageModelDesigner.fitWidth);
            lb.Items.Add(GlyphPageModelDesigner.fitHeight);
            foreach (int percent in percents)
                lb.Items.Add(percent + "%");
            lb.SelectedItem = value;

            base.FillListBox(context, provider, value);
        }
    }
}
