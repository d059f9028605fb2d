/*
 * Holds designer view options: whether glyph borders and the grid are used, both false by default,
 * plus additional print options, which stay null until assigned.
 */
using Alnotor.Reporting;

namespace Alnotor.GlyphDesigner
{
    public class Settings
    {
        public Settings()
        {
        }

        private bool showGlyphBorders;
        public bool ShowGlyphBorders 
        {
            get
            { 
                return showGlyphBorders;
            }
            set
            {
                showGlyphBorders = value;
            }

        }

        private bool useGrid;
        public bool UseGrid 
        {
            get
            { 
                return useGrid;
            }
            set
            {
                useGrid = value;
            }

    }
        public AdditionalPrintOptions Aops { get; set; }
    }
}
