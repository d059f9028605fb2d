/*
 * Adjusts the property grid list for shape glyphs. After the base designer filters, it drops
 * colour and font entries. It then swaps the size, line-thickness and line-colour descriptors for
 * new ones with translated categories and captions, and finally hides width, height and hatch
 * style.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using Alnotor;
using Special.CommonClasses;
using Special.Design;
using Special.Gui;
using PropertyDescriptor = Special.Design.PropertyDescriptor;
using PropertyDescriptorCollection = Special.Design.PropertyDescriptorCollection;

namespace Alnotor.GlyphDesigner
{
	public class ShapeGlyphModelDesigner : GlyphModelDesigner
	{
		public ShapeGlyphModelDesigner(Glyph component, DesignPage designPage)
			: base(component, designPage)
		{
		}

        public override void FilterProperties(PropertyDescriptorCollection properties)
        {
            // The base filtering runs first, so every removal and replacement below acts on the
            // list the base designer leaves.
            base.FilterProperties(properties);

            var foreColor = properties.Find("ForeColor", true);
            if (foreColor != null)
                properties.Remove(foreColor);

            var backColor = properties.Find("BackColor", true);
            if (backColor != null)
                properties.Remove(backColor);

            var font = properties.Find("Font", true);
            if (font != null)
                properties.Remove(font);

            // Each replacement removes the old descriptor before adding the new one, and adds
            // nothing when the name is not found, so a shape without the property gains no entry.
            var sizeInMillimeter = properties.Find("SizeInMillimeter", true);
            if (sizeInMillimeter != null)
            {
                properties.Remove(sizeInMillimeter);

                var pd = new PropertyDescriptor(Component, "SizeInMillimeter",
                    new Attribute[] { new CategoryAttribute(MultiLang.TR.Translate("BLLsnQ-20", "Layout")) });
                properties.Add(pd);
            }

            // Because of the as cast, a found entry of another descriptor type becomes null here
            // and is neither removed nor replaced, unlike SizeInMillimeter above.
            var borderWidth = properties.Find("BorderWidth", true) as PropertyDescriptor;
            if (borderWidth != null)
            {
                properties.Remove(borderWidth);

                borderWidth = new PropertyDescriptor(Component, "BorderWidth", MultiLang.TR.Translate("BLLspg-21", "Line thickness"), new Attribute[] { new CategoryAttribute(MultiLang.TR.Translate("BLLspw-22", "Various")), new NotLocalizeAttribute() });
                properties.Add(borderWidth);
            }

            var borderColor = properties.Find("BorderColor", true) as PropertyDescriptor;
            if (borderColor != null)
            {
                properties.Remove(borderColor);

                borderColor = new PropertyDescriptor(Component, "BorderColor", MultiLang.TR.Translate("BLLsqQ-23", "Line color"), new Attribute[] { new CategoryAttribute(MultiLang.TR.Translate("BLLspw-22", "Various")), new NotLocalizeAttribute() });
                properties.Add(borderColor);
            }

            // These three go through the shared GlyphVisualDesigner helper rather than the
            // Find-and-Remove pattern used above.
            GlyphVisualDesigner.RemoveProperty(properties, "Width");
            GlyphVisualDesigner.RemoveProperty(properties, "Height");
            GlyphVisualDesigner.RemoveProperty(properties, "HatchStyle");
        }
    }
}
