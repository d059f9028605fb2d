using System;
using Special.Gui;
using Special.Drawing;

namespace Alnotor.GlyphDesigner
{
    /// <summary>
    /// PageTransformPanel dispatches mouse and key messages using PageTransformDispatcher.
    /// </summary>
    public class PageTransformPanel : TransformationPanel
    {
        /// <summary>
        /// This brush is static, so it is shared by every panel and never disposed per instance.
        /// </summary>
        private static Brush brushSquare = new Brush(System.Drawing.ColorTranslator.FromHtml("#9DBF3B"));    // applies to all instances
        private static int sizeSquare = 8;

        private GlyphDesignerPage designPage;
        /// <summary>
        /// Default page size until PageWidth and PageHeight are set; both values are in page units,
        /// before the view transform.
        /// </summary>
        private Int32 pageWidth = 500;
        private Int32 pageHeight = 500;
        private Boolean drawFrame = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="PageTransformPanel"/> class.
        /// </summary>
        /// <param name="designPage">The DataReport for this panel.</param>
        public PageTransformPanel(GlyphDesignerPage designPage)
        {
            this.designPage = designPage;
        }

        /// <summary>
        /// Gets the DataReport.
        /// </summary>
        /// <value>The DataReport.</value>
        public GlyphDesignerPage DesignPage
        {
            get { return designPage; }
        }

        /// <summary>
        /// Creates the dispatching strategy.
        /// </summary>
        /// <returns>Transformation page dispatcher.</returns>
        protected override DispatchingStrategy CreateDispatchingStrategy()
        {
            return new PageTransformDispatcher(this);
        }

        /// <summary>
        /// Gets the dispatching strategy.
        /// </summary>
        /// <value>The dispatching strategy.</value>
        protected PageTransformDispatcher DispatchingStrategy
        {
            get { return base.DispatchingStrategy as PageTransformDispatcher; }
        }

        /// <summary>
        /// Gets or sets the page width.
        /// </summary>
        /// <value>The page width.</value>
        public Int32 PageWidth
        {
            get { return pageWidth; }
            set
            {
                // Setting the same value again causes no repaint.
                if (pageWidth != value)
                {
                    pageWidth = value;
                    OnPageSizeChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the page height.
        /// </summary>
        /// <value>The page height.</value>
        public Int32 PageHeight
        {
            get { return pageHeight; }
            set
            {
                if (pageHeight != value)
                {
                    pageHeight = value;
                    OnPageSizeChanged();
                }
            }
        }

        /// <summary>
        /// Called when page size changed.
        /// </summary>
        protected void OnPageSizeChanged()
        {
            this.Invalidate();
        }

        /// <summary>
        /// Gets or sets a value indicating whether to draw frame around the page.
        /// </summary>
        /// <value><c>true</c> if draw frame; otherwise, <c>false</c>.</value>
        public Boolean DrawFrame
        {
            get { return drawFrame; }
            // Changing this does not repaint; the new value takes effect on the next render.
            set { drawFrame = value; }
        }

        /// <summary>
        /// Draws one size handle of sizeSquare pixels, in screen coordinates and so not scaled by
        /// zoom. The outline follows drawFrame.
        /// </summary>
        private void DrawSquare(RenderingPaintEventArgs e, int x, int y)
        {
            Rectangle rect = new Rectangle(x, y, sizeSquare, sizeSquare);

            e.Surface.FillRectangle(brushSquare, rect);

            if (drawFrame)
            {
                e.Surface.DrawRectangle(new Pen(System.Drawing.Color.Black, 1), rect);
            }
        }

        /// <summary>
        /// Called when rendering.
        /// </summary>
        /// <param name="e">An instance of the <see cref="RenderingPaintEventArgs"/> class that contains
        /// the event data.</param>
        protected override void Render(RenderingPaintEventArgs e)
        {
            // Page, frame and grid are drawn while holding the shared render lock; the selection
            // handles are drawn after it is released.
            lock (LabelDesign.DevXGlyph.LockForRender)
            {
                base.Render(e);

                Rectangle rect = new Rectangle(0, 0, pageWidth, pageHeight);

                Rectangle rect2 = (Rectangle)DispatchingStrategy.ToVisibleRect((System.Drawing.Rectangle)rect);

                e.Surface.FillRectangle(new Brush(System.Drawing.Color.White), rect2);
                if (drawFrame)
                {
                    e.Surface.DrawRectangle(new Pen(System.Drawing.Color.Black, 1.4f), rect2);
                }

                if (GlyphDesignerApp.Settings.UseGrid && DesignPage.DesignTime)
                {
                    // One dot per grid cell, drawn from the page origin. A zero grid width or
                    // height would make these loops never end.
                    for (int y = 0; y < pageHeight; y += DesignPage.GridSize.Height)
                    {
                        for (int x = 0; x < pageWidth; x += DesignPage.GridSize.Width)
                        {
                            System.Drawing.Point pnt = DispatchingStrategy.ToVisiblePoint(new System.Drawing.Point(x, y));

                            // A zero-size fill, meant to leave a single-pixel dot at each grid
                            // point.
                            e.Surface.FillRectangle(new Brush(System.Drawing.Color.Black), pnt.X, pnt.Y, 0, 0);
                        }
                    }
                }
            }

            // Handles are shown only while the page itself is selected: four corners and four edge
            // midpoints.
            if (designPage.SelectionService.SelectedComponents.Contains(designPage))
            {
                var midWidth = pageWidth / 2;
                var midHeight = pageHeight / 2;
                System.Drawing.Point pnt = DispatchingStrategy.ToVisiblePoint(new System.Drawing.Point(0, 0));
                DrawSquare(e, pnt.X, pnt.Y);
                // ClientRectangle.Y is used as the top edge here; it equals 0 only when the client
                // rectangle starts at the origin.
                pnt = DispatchingStrategy.ToVisiblePoint(new System.Drawing.Point(midWidth, ClientRectangle.Y));
                // Each square is shifted so it sits inside the page edge. Example: a midpoint
                // handle is moved left by 4, half of 8.
                DrawSquare(e, pnt.X - sizeSquare / 2, pnt.Y);
                pnt = DispatchingStrategy.ToVisiblePoint(new System.Drawing.Point(pageWidth, ClientRectangle.Y));
                DrawSquare(e, pnt.X - sizeSquare, pnt.Y);
                pnt = DispatchingStrategy.ToVisiblePoint(new System.Drawing.Point(0, midHeight));
                DrawSquare(e, pnt.X, pnt.Y - sizeSquare / 2);
                pnt = DispatchingStrategy.ToVisiblePoint(new System.Drawing.Point(pageWidth, midHeight));
                DrawSquare(e, pnt.X - sizeSquare, pnt.Y - sizeSquare / 2);
                pnt = DispatchingStrategy.ToVisiblePoint(new System.Drawing.Point(0, pageHeight));
                DrawSquare(e, pnt.X, pnt.Y - sizeSquare);
                pnt = DispatchingStrategy.ToVisiblePoint(new System.Drawing.Point(midWidth, pageHeight));
                DrawSquare(e, pnt.X - sizeSquare / 2, pnt.Y - sizeSquare);
                pnt = DispatchingStrategy.ToVisiblePoint(new System.Drawing.Point(pageWidth, pageHeight));
                DrawSquare(e, pnt.X - sizeSquare, pnt.Y - sizeSquare);
            }
        }
    }
}
