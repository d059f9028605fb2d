/*
 * An empty class with only a default constructor, holding no state or behaviour.
 */
namespace Alnotor.GlyphDesigner
{
    public class UnitsManager
    {
        public UnitsManager()
        {
        }
    }
}
