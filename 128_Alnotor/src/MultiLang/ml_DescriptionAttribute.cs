using System.ComponentModel;

namespace MultiLang
{
    /// <summary>
    /// This assembly's description attribute; the text goes through its own TR.
    /// </summary>
    internal class ml_DescriptionAttribute : DescriptionAttribute
    {
        public ml_DescriptionAttribute(string StringID, string Text)
            : base(TR.Translate(StringID, Text))
        {
        }
    }
}
