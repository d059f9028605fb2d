using System.ComponentModel;

namespace MultiLang
{
    /// <summary>
    /// This assembly's description attribute; the text goes through its own TR. Public, as its TR is: 153
    /// (ZalvaVik.Desktop), which holds neither, translates through both.
    /// </summary>
    public class ml_DescriptionAttribute : DescriptionAttribute
    {
        public ml_DescriptionAttribute(string StringID, string Text)
            : base(TR.Translate(StringID, Text))
        {
        }
    }
}
