/*
 * Description attribute whose text comes from TR.Translate using the given id and fallback.
 */
using System.ComponentModel;


namespace MultiLang
{
    class ml_DescriptionAttribute : DescriptionAttribute
    {
        public ml_DescriptionAttribute(string StringID, string Text)
            : base(TR.Translate(StringID, Text))
        {
        }
    }
}
