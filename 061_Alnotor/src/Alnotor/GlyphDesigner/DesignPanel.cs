/*
 * Builds the designer's drawing area as a glyph that holds a GlyphPanel for the page, docked to
 * fill, plus a ruler bar and horizontal and vertical rulers. The constructor stores the page and
 * runs InitializeGlyphs, which creates these children. LocateElements lays out a 15-unit ruler
 * strip along the top and left edges and gives the glyph panel the remaining area.
 */
using System.Drawing;
using Alnotor.GlyphDesigner;
using Special.Gui;

namespace Alnotor.GlyphDesigner
{
    public class DesignPanel : Special.Gui.Glyph
    {
        public DesignPanel(GlyphDesignerPage designPage)
        {
            this.designPage = designPage;

            InitializeGlyphs();
        }


        public GlyphDesignerPage DesignPage
        {
            get { return designPage; }
        }

        public GlyphPanel GlyphPanel
        {
            get { return glyphPanel; }
        }

        public Special.Gui.Ruler HorizontalRuler
        {
            get { return horizontalRuler; }
        }

        public Special.Gui.Ruler VerticalRuler
        {
            get { return verticalRuler; }
        }

        public Special.Gui.RulerBar RulerBar
        {
            get { return rulerBar; }
        }

        #region Fields

        private GlyphDesignerPage designPage;
        private GlyphPanel glyphPanel;
        private Special.Gui.Ruler horizontalRuler;
        private Special.Gui.Ruler verticalRuler;
        private Special.Gui.RulerBar rulerBar;

        #endregion

        #region private methods

        /// <summary>
        /// Initializes glyphs.
        /// </summary>
        private void InitializeGlyphs()
        {
            glyphPanel = new GlyphPanel(designPage);

            horizontalRuler = new Special.Gui.Ruler();
            verticalRuler = new Special.Gui.Ruler();
            rulerBar = new Special.Gui.RulerBar();

            glyphPanel.Parent = this;

            MouseTransparent = true;
            KeyTransparent = true;

            glyphPanel.Dock = DockingStyle.Fill;
        }

        /// <summary>
        /// Places glyphs into rendering panel.
        /// </summary>
        private void LocateElements()
        {
            // Thickness of both rulers, and the side of the square corner bar where they meet.
            var rulerSize = 15;

            // Example with Width 200 and Height 100: the bar takes (0,0,15,15), the horizontal
            // ruler (15,0,185,15), the vertical ruler (0,15,15,85) and the glyph panel
            // (15,15,185,85).
            rulerBar.Bounds = (Special.Drawing.Rectangle)new Rectangle(0,0,rulerSize, rulerSize);

            horizontalRuler.Bounds = (Special.Drawing.Rectangle)new Rectangle(rulerSize,0, Width- rulerSize, rulerSize);
            verticalRuler.Bounds = (Special.Drawing.Rectangle)new Rectangle(0,rulerSize,rulerSize,Height- rulerSize);

            rulerBar.BringToFront();
            horizontalRuler.BringToFront();
            verticalRuler.BringToFront();

            // The System.Drawing rectangle is explicitly converted to the Special.Drawing type
            // that Bounds uses.
            glyphPanel.Bounds = (Special.Drawing.Rectangle)new Rectangle(rulerSize,rulerSize,Width-rulerSize , Height - rulerSize);
        }

        #endregion
    }
}
