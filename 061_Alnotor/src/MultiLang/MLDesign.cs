/*
 * Three attributes for property grids whose constructors pass the resource text found for StringID
 * to the standard display-name, description and category attributes, so the shown text is looked
 * up when each attribute instance is built.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace MultiLang
{
    #region Attributes
    internal class ml_DisplayNameAttribute : DisplayNameAttribute
    {
        public ml_DisplayNameAttribute(string StringID, string Text) : base(TR.Translate(StringID, Text))
        {
        }
    }

    internal class ml_DescriptionAttribute : DescriptionAttribute
    {
        public ml_DescriptionAttribute(string StringID, string Text) : base(TR.Translate(StringID, Text))
        {
        }
    }

    internal class ml_CategoryAttribute : CategoryAttribute
    {
        public ml_CategoryAttribute(string StringID, string Text) : base(TR.Translate(StringID, Text))
        {
        }
    }
    #endregion
}
