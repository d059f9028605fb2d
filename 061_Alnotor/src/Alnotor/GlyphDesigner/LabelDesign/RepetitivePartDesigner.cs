/*
 * Exposes a label section glyph's settings in the designer's property grid. RepetitivePartDesigner
 * builds the list of property descriptors for the section. The IsRepetitivePart entry sends edits
 * through IsRepetitivePartPropertySetter, which sets the flag and then asks the page's grid sync
 * to recalculate. The data source and row variable entries are listed only while the section is
 * repetitive, so that refresh lets the grid rebuild its entries from FilterProperties after the
 * flag changes.
 */
using System;
using System.ComponentModel;
using Special;
using Special.Design;
using Special.Gui;
using PropertyDescriptor = Special.Design.PropertyDescriptor;
using PropertyDescriptorCollection = Special.Design.PropertyDescriptorCollection;

namespace Alnotor.GlyphDesigner.LabelDesign
{
    /// <summary>
    /// Used as the setter of the IsRepetitivePart descriptor in place of a plain value assignment,
    /// so that the property grid is refreshed after each change.
    /// </summary>
    public class IsRepetitivePartPropertySetter : IPropertySetter
    {
        /// <summary>
        /// Page whose grid sync is refreshed; it may be null, in which case the flag is still set
        /// but nothing is refreshed.
        /// </summary>
        private readonly GlyphDesignerPage designPage;

        public IsRepetitivePartPropertySetter(GlyphDesignerPage designPage)
        {
            this.designPage = designPage;
        }

        public void SetProperty(object component, string propertyName, object newValue)
        {
            // The component must be a RepetitivePartGlyph and newValue a boolean; any other type
            // fails on the cast or on the member access.
            RepetitivePartGlyph repetitivePartGlyph = component as RepetitivePartGlyph;
            bool newIsRepetitivePart = (bool) newValue;
            repetitivePartGlyph.IsRepetitivePart = newIsRepetitivePart;
            // The recalculation has to come after the assignment, because FilterProperties reads
            // IsOnePart to decide whether SourcePath and VariableName are listed.
            designPage?.PropertyGridSync?.RecalckObject();
        }
    }

    public class RepetitivePartDesigner : DevXGlyphModelDesigner
    {
        public RepetitivePartDesigner(Glyph barCodeGlyph, DesignPage designPage) : base(barCodeGlyph, designPage)
        {
        }

        /// <summary>
        /// Every binding made through this designer passes the fixed member name SourcePath,
        /// together with the component and binding names.
        /// </summary>
        protected override DataBinding CreateDataBinding(string bindingName, string componentName)
        {
            return new DataBinding(componentName, "SourcePath", bindingName);
        }

        /// <summary>
        /// Adds Name, then IsRepetitivePart, then SourcePath and VariableName for repetitive
        /// sections only, and finally SizeInMillimeter; the grid lists nothing else for the
        /// component.
        /// </summary>
        public override void FilterProperties(PropertyDescriptorCollection properties)
        {           
            var nameProperty = PropertyDescriptor.GetPropertyDescriptor(this, "Name");
            properties.Add(nameProperty);

            // The designed component is expected to be a RepetitivePartGlyph, because rpGlyph is
            // dereferenced below without a null check.
            RepetitivePartGlyph rpGlyph = Component as RepetitivePartGlyph;
            string description = MultiLang.TR.Translate("BU7eZg-135", "Multiple section\r\nAllow you to design receipt items. It " +
                                                            "requires to set a data source. When printing," +
                                                            " your item design will be used for all receipt items " +
                                                            "from the data source.");
            // The custom setter, rather than a default assignment, is what makes toggling this
            // flag refresh the grid.
            var isRepetitivePartProperty = new PropertyDescriptor(rpGlyph, nameof(rpGlyph.IsRepetitivePart)
                , new Attribute[] {
                    new CategoryAttribute(MultiLang.TR.Translate("BLLxTg-56", "Behaviour")),
                    new DescriptionAttribute(description)
                }, new IsRepetitivePartPropertySetter(DesignPage), null);
            properties.Add(isRepetitivePartProperty);

            // A fixed section (IsOnePart true) has no data source, so its source path and row
            // variable are not offered.
            if (!rpGlyph.IsOnePart)
            {
                description = MultiLang.TR.Translate("BU7h_w-136", "Data source\r\nAllow you to set " +
                                                         "a raw collection for printing receipt items.");
                // The Data and Encoding category names are passed as written, while Behaviour and
                // Layout go through Translate.
                var sourcePathPropertyDescriptor = new PropertyDescriptor(rpGlyph, nameof(rpGlyph.SourcePath)
                    , new Attribute[] {
                        new CategoryAttribute("Data"),
                        new DescriptionAttribute(description)
                    });
                properties.Add(sourcePathPropertyDescriptor);

                description = MultiLang.TR.Translate("BU7iIw-137", "Raw variable\r\nIt is used for access to raw " +
                                                         "of the data source and for providing raw value" +
                                                         " to the graphic component.");
                var variableNamePropertyDescriptor = new PropertyDescriptor(rpGlyph, nameof(rpGlyph.VariableName)
                    , new Attribute[] {
                        new CategoryAttribute("Encoding"),
                        new DescriptionAttribute(description)
                    });
                properties.Add(variableNamePropertyDescriptor);
            }

            // The size is edited in millimetres through the glyph's converting property rather
            // than through the raw Size.
            var sizeInMillimeterPropertyDescriptor = new PropertyDescriptor(Component,
                "SizeInMillimeter", new Attribute[] { new CategoryAttribute(MultiLang.TR.Translate("BLLsnQ-20", "Layout")) });
            properties.Add(sizeInMillimeterPropertyDescriptor);
        }
    }
}
