using System.Drawing;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// The markup's colours as its callers use them: Alnotor's converter (#RRGGBB, #AARRGGBB or a colour name), called
    /// statically, and whether a tag's name is a colour.
    /// </summary>
    public class ColorConverter : Alnotor.ColorConverter
    {
        private static readonly Alnotor.ColorConverter converter = new Alnotor.ColorConverter();

        public static new Color ConvertFromString(string value)
        {
            return converter.ConvertFromString(value);
        }

        public static bool CanConvertFromString(string value)
        {
            try
            {
                Color c = ConvertFromString(value);
                return value.StartsWith("#") || c.IsKnownColor;
            }
            catch
            {
                return false;
            }
        }
    }
}
