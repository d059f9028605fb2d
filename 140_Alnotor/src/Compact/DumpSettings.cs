/*
 * Holds four public mutable dump settings (an item limit, a depth limit and two switches), and the
 * parameterless constructor sets them to 50, 5, false and false.
 */
namespace Alnotor.Compact
{
    public class DumpSettings
    {
        public int MaxItems;
        public int MaxDepth;
        public bool DisplayPrivate;
        public bool UseFullClassNames;

        public DumpSettings()
            : this(50, 5, false, false)
        {
        }

        public DumpSettings(int maxItems, int maxDepth, bool displayPrivate, bool useFullClassNames)
        {
            MaxItems = maxItems;
            DisplayPrivate = displayPrivate;
            MaxDepth = maxDepth;
            UseFullClassNames = useFullClassNames;
        }
    }
}
