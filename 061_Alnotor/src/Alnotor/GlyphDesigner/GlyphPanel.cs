/*
 * Shows a zoomable, pannable design page inside a light-gray area by keeping a scale and offset in
 * the transform panel's Matrix. The wheel zooms in fixed 1.1 steps, and a middle-button drag pans
 * through a hidden pan glyph. Both paths end in the PageScale and PageOrigin setters, which change
 * the matrix, raise ViewChanged and repaint. The pageScale field must always equal the scale
 * already in the matrix, because each setter scales or divides by the ratio to it. The internal
 * Handle* methods pass mouse input from outside to this panel and to the selection panel.
 */
using System;

namespace Alnotor.GlyphDesigner
{
    public class GlyphPanel : Special.Gui.Glyph
    {
        PageTransformPanel transformPanel;
        TransformationHostPanel selectionPanel;
        Special.Gui.Glyph gripPanel;
        GlyphDesignerPage designPage;
        PanGlyph panGlyph;
        /// <summary>
        /// Mirrors the scale already applied to transformPanel.Matrix, so that PageScale can apply
        /// only the ratio between the old and new values.
        /// </summary>
        float pageScale = 1.0f;
        /// <summary>
        /// Fixed limits for the page origin in view pixels: Left and Top are -1000, and Right and
        /// Bottom are 1000, since Right is X plus Width.
        /// </summary>
        System.Drawing.Rectangle scrollableBounds = new System.Drawing.Rectangle(-1000, -1000, 2000, 2000);
        Special.Gui.SelectionFrame selectionFrame;

        public GlyphPanel(GlyphDesignerPage designPage)
        {
            this.designPage = designPage;
            InitializePanels();
        }

        public Special.Gui.Glyph GripPanel
        {
            get { return gripPanel; }
        }

        public GlyphDesignerPage DesignPage
        {
            get { return designPage; }
        }

        /// <summary>
        /// Builds the layers. The selection panel, the grip panel and its hidden pan glyph are
        /// children of this panel, and the transform panel is held in PrivateChildren. The
        /// selection panel is brought to the front last so it sits above the grip panel.
        /// </summary>
        private void InitializePanels()
        {           
            BackColor = System.Drawing.Color.LightGray;

            transformPanel = new PageTransformPanel(designPage);
            selectionPanel = new TransformationHostPanel();
            gripPanel = new Special.Gui.Glyph();
            panGlyph = new PanGlyph();

            selectionPanel.Dock = Special.Gui.DockingStyle.Fill;
            selectionPanel.MouseTransparent = true;
            selectionPanel.KeyTransparent = true;
            selectionPanel.Parent = this;

            gripPanel.Dock = Special.Gui.DockingStyle.Fill;
            gripPanel.MouseTransparent = true;
            gripPanel.KeyTransparent = true;
            gripPanel.Parent = this;

            transformPanel.Dock = Special.Gui.DockingStyle.Fill;
            transformPanel.MouseTransparent = true;
            transformPanel.KeyTransparent = true;

            PrivateChildren.Add(transformPanel);

            panGlyph.Visible = false;
            panGlyph.Dock = Special.Gui.DockingStyle.Fill;
            panGlyph.MouseUp += new System.Windows.Forms.MouseEventHandler(panGlyph_MouseUp);
            panGlyph.Pan += new PanEventHandler(panGlyph_Pan);
            panGlyph.Parent = gripPanel;

            selectionFrame = new Special.Gui.SelectionFrame();
            selectionFrame.Fillet = 0;
            selectionFrame.MouseTransparent = true;
            selectionFrame.Parent = selectionPanel;

            selectionPanel.BringToFront();
        }

        public Special.Gui.SelectionFrame SelectionFrame
        {
            get { return selectionFrame; }
        }

        public PageTransformPanel TransformationPanel
        {
            get { return transformPanel; }
        }

        public TransformationHostPanel SelectionPanel
        {
            get { return selectionPanel; }
        }

        /// <summary>
        /// Scale page zoom factor (default is 100%).
        /// </summary>
        public float PageScale
        {
            get { return pageScale; }
            set
            {
                // Zero, negative and unchanged values are ignored, so the division below never
                // divides by zero.
                if (pageScale != value && value > 0)
                {
                    // NB: Apply relevant scale
                    transformPanel.Matrix.Scale(value / pageScale, value / pageScale);
                    pageScale = value;
                    OnViewChanged();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets point that represents top-left corner of DataReport
        /// (transformed to current view).
        /// </summary>
        public System.Drawing.Point PageOrigin
        {
            get
            {
                // NB: Get point at matrix origin i.e. {0,0}
                System.Drawing.Point[] points = { new System.Drawing.Point(0, 0) };
                // The view position of the page is where page point (0,0) lands after the
                // transform.
                transformPanel.Matrix.TransformPoints(points);
                return points[0];
            }
            set
            {
                // NB: need to restrict point to have less blank render rect
                value = GetPointInScrollableRect(value);
                System.Drawing.Point[] points = { new System.Drawing.Point(0, 0) };
                transformPanel.Matrix.TransformPoints(points);
                // The pixel offset is divided by pageScale because Matrix.Translate prepends by
                // default, so it acts before the scale. For example, at scale 2, moving the origin
                // from (100,50) to (140,50) translates by 20 page units.
                transformPanel.Matrix.Translate((value.X - points[0].X) / pageScale, (value.Y - points[0].Y) / pageScale);
                OnViewChanged();
                Invalidate();
            }
        }

        /// <summary>
        /// Clamps each axis on its own, with inclusive edges. For example, (1500,-1200) becomes
        /// (1000,-1000).
        /// </summary>
        private System.Drawing.Point GetPointInScrollableRect(System.Drawing.Point value)
        {
            var bounds = ScrollableBounds;

            if (value.X < bounds.Left)
            {
                value.X = bounds.Left;
            }
            else if (value.X > bounds.Right)
            {
                value.X = bounds.Right;
            }

            if (value.Y < bounds.Top)
            {
                value.Y = bounds.Top;
            }
            else if (value.Y > bounds.Bottom)
            {
                value.Y = bounds.Bottom;
            }

            return value;
        }

        /// <summary>
        /// Gets rectangle where PageOrigin can be
        /// </summary>
        /// <value>The scrollable bounds.</value>
        public System.Drawing.Rectangle ScrollableBounds
        {
            get { return scrollableBounds; }
        }

        protected override void OnGlyphAdded(Special.Gui.GlyphEventArgs e)
        {
            base.OnGlyphAdded(e);

            // A TransformationHostPanel added to this panel is also passed to the grip panel's
            // children.
            if (e.Glyph is TransformationHostPanel)
            {
                gripPanel.Children.Add(e.Glyph);
            }
        }

        protected override void Render(Special.Gui.RenderingPaintEventArgs e)
        {
            base.Render(e);

            // Paints the whole client area in BackColor after the base rendering.
            var pageBrush = new Special.Drawing.Brush(BackColor);

            e.Surface.FillRectangle(pageBrush, ClientRectangle);
        }

        public event EventHandler ViewChanged;

        protected void OnViewChanged()
        {
            if (ViewChanged != null)
            {
                ViewChanged(this, EventArgs.Empty);
            }
        }

        private void WheelZoom(int delta)
        {
            // Any delta that is not negative, including zero, zooms in. A negative delta uses
            // 1/1.1 to zoom out.
            float scale = 1.1f;

            if (delta < 0)
            {
                scale = 1.0f / scale;
            }

            // Calculate Zoom point coords
            float zoomPointX = (1.0f - scale) * (Bounds.Width / 2f);
            float zoomPointY = (1.0f - scale) * (Bounds.Height / 2f);

            System.Drawing.Drawing2D.Matrix oldMatrix = transformPanel.Matrix.Clone();

            transformPanel.Matrix.Scale(scale, scale);
            pageScale *= scale;

            // The page size comes from the printing page and is measured against the new
            // pageScale.
            int width = designPage.PrintingPage.PageSize.Width;
            int height = designPage.PrintingPage.PageSize.Height;

            // Centering happens when the scaled page is narrower or shorter than the control.
            if (width * pageScale < Width || height * pageScale < Height)
            {
                // NB: keep page centered while zooming out if DataReport is too small 
                // to fit client rect even when embrace
                CenterPage();
            }
            else
            {
                transformPanel.Matrix.Translate(zoomPointX, zoomPointY);
                var pg = PageOrigin;

                // NB: Keep DataReport around this.Bounds
                var gr = GetPointInScrollableRect(pg);
                // The zoom pushed the origin past ScrollableBounds. The PageScale setter divides
                // the matrix back to the previous scale, and the origin is then set to the clamped
                // point.
                if (gr != pg)
                {
                    // NB: This is the point where we should breake zoom i.e return matrix
                    //     back to old state, cos expected margin of DataReport is surpassed.
                    PageScale /= scale;
                    PageOrigin = gr;
                }
            }

            // ViewChanged can fire more than once per wheel step, because the PageScale and
            // PageOrigin setters also raise it.
            OnViewChanged();
            Invalidate();
        }

        private void CenterPage()
        {
            var width = designPage.PrintingPage.PageSize.Width;
            var height = designPage.PrintingPage.PageSize.Height;

            // The leftover space is split equally on each side. For example, an 800-wide control
            // with a 500-wide page at scale 1 gives X = 150. The value is cast to int before
            // halving.
            System.Drawing.Point po = new System.Drawing.Point((int)(Width - width * PageScale) / 2, (int)(Height - height * PageScale) / 2);

            PageOrigin = po;
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            // A middle-button press shows the pan glyph at the press point. The pan glyph then
            // raises Pan while dragging and MouseUp when released.
            if (e.Button == System.Windows.Forms.MouseButtons.Middle)
            {
                panGlyph.PickPoint = new Special.Drawing.Point(e.X, e.Y);
                panGlyph.Visible = true;
            }
        }

        protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
        {
            WheelZoom(e.Delta);
        }

        internal void HandleMouseWheel(System.Windows.Forms.MouseEventArgs e)
        {
            OnMouseWheel(e);
        }

        internal void HandleMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            OnMouseMove(e);
            selectionPanel.HandleMouseMove(e);
        }

        internal void HandleMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            // A right click only opens the designer's context menu. Only the middle button goes on
            // to panning and the selection panel, and other buttons are ignored here.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                designPage.ShowContextMenuInternal(new System.Drawing.Point(e.X, e.Y));
                return;
            }

            if (e.Button == System.Windows.Forms.MouseButtons.Middle)
            {
                OnMouseDown(e);
                selectionPanel.HandleMouseDown(e);
            }
        }

        internal void HandleMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            OnMouseUp(e);
            selectionPanel.HandleMouseUp(e);
        }

        void panGlyph_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            panGlyph.Visible = false;
        }

        void panGlyph_Pan(object sender, PanEventArgs e)
        {
            // Drag deltas are rounded to whole pixels, and the result goes through the clamping
            // PageOrigin setter.
            int dx = (int)System.Math.Round(e.Dx);
            int dy = (int)System.Math.Round(e.Dy);
            var oldScroll = this.PageOrigin;

            var pt = new System.Drawing.Point(oldScroll.X + dx, oldScroll.Y + dy);

            this.PageOrigin = pt;
        }

        /// <summary>
        /// Empty override: a change in size or location runs no base handling and does not recenter
        /// the page.
        /// </summary>
        protected override void OnBoundsChanged(bool locationChanged, bool sizeChanged, Special.Gui.BoundsChangedEventArgs e)
        {
        }
    }
}
