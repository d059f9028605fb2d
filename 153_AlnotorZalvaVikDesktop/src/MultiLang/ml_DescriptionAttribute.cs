using System.ComponentModel;

namespace MultiLang
{
    /// <summary>
    /// This assembly's description attribute (SettingsItemType); each assembly holds its own, and 153's was missing.
    /// The text goes through TR.
    /// </summary>
    internal class ml_DescriptionAttribute : DescriptionAttribute
    {
        public ml_DescriptionAttribute(string StringID, string Text)
            : base(TR.Translate(StringID, Text))
        {
        }
    }
}
