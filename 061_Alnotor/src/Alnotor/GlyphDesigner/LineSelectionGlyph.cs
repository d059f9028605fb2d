/*
 * Provides an on-screen editor for a single line glyph: two 8×8 sizing grips sit on the line's
 * endpoints, and dragging the glyph body moves the whole selection. While a grip is dragged, its
 * deltas are added to the p0/p1 fields, and a gray preview line is painted on the grip panel. When
 * the drag ends, ChangeBounds converts those points back to shape-panel coordinates and rewrites
 * the line's direction, location and size. Dragging the body sets Bounds from a remembered pick
 * point and raises the Moving events. The grips are repositioned whenever the glyph panel view or
 * the transform panel bounds change.
 */
using System;
using System.Drawing.Drawing2D;
using Special.Gui;
using Special.Drawing;
using Special.CommonClasses;
using System.Windows.Forms;

namespace Alnotor.GlyphDesigner
{
    public class LineSelectionGlyph : Glyph
    {
        private LineGlyph lineGlyph;
        private GlyphDesignerPage designPage;
        private SelectionBoxState state;

        protected ShapeSizingGrip p0Grip;
        protected ShapeSizingGrip p1Grip;
        /// <summary>
        /// Endpoints in selection-panel coordinates while a grip is dragged; ChangeBounds
        /// overwrites them with shape-panel coordinates.
        /// </summary>
        private Point p0;
        private Point p1;

        public event EventHandler MovingStarted;
        public event SelectionBoxMovingHangler Moving;
        public event EventHandler MovingEnds;
        public event EventHandler ResizingStarted;
        public event EventHandler Resizing;
        public event EventHandler ResizingEnds;

        private TransformationHostPanel transformPanel;
        private bool frameVisible = true;
        /// <summary>
        /// Enabled is true between BeginMoving and EndMoving; PickPoint and RememberedBounds are
        /// the screen mouse position and Bounds taken at BeginMoving.
        /// </summary>
        private BoundsChangingInfo boundsChangingInfo = new BoundsChangingInfo(false);

        private bool allowMove = true;

        public LineSelectionGlyph(LineGlyph lineGlyph, TransformationHostPanel pad, GlyphDesignerPage designPage)
        {
            this.lineGlyph = lineGlyph;
            transformPanel = pad;
            this.designPage = designPage;
            InitializeComponent();

            // OnParentChanged removes and re-adds these two handlers, so they stay attached only
            // while the glyph has a parent.
            this.designPage.DesignPanel.GlyphPanel.ViewChanged += new EventHandler(GlyphPanel_ViewChanged);
            transformPanel.BoundsChanged += new Special.Gui.BoundsChangedEventHandler(transformPanel_BoundsChanged);
        }

        public GlyphDesignerPage DesignPage
        {
            get { return designPage; }
        }

        public SelectionBoxState State
        {
            get { return state; }
        }

        private void InitializeComponent()
        {
            // 
            // p0Grip
            // 
            this.p0Grip = new ShapeSizingGrip();
            this.p0Grip.Cursor = Cursors.SizeAll;
            this.p0Grip.GripPosition = System.Drawing.ContentAlignment.TopLeft;
            this.p0Grip.Location = new Point(0, 0);
            this.p0Grip.Size = new System.Drawing.Size(8, 8);
            this.p0Grip.MouseDown += new System.Windows.Forms.MouseEventHandler(this.sizingGrip_MouseDown);
            this.p0Grip.MovingStarted += new System.EventHandler(this.ShapeSizingInspector_MovingStarted);
            this.p0Grip.LocationChanging += new LocationChangingEventHandler(this.ShapeSizingInspector_LocationChanging);
            this.p0Grip.MovingEnds += new System.EventHandler(this.ShapeSizingInspector_MovingEnds);

            // 
            // p1Grip
            // 
            this.p1Grip = new ShapeSizingGrip();
            this.p1Grip.Cursor = Cursors.SizeAll;
            this.p1Grip.GripPosition = System.Drawing.ContentAlignment.TopLeft;
            this.p1Grip.Location = new Point(0, 0);
            this.p1Grip.Size = new System.Drawing.Size(8, 8);
            this.p1Grip.MouseDown += new System.Windows.Forms.MouseEventHandler(this.sizingGrip_MouseDown);
            this.p1Grip.MovingStarted += new System.EventHandler(this.ShapeSizingInspector_MovingStarted);
            this.p1Grip.LocationChanging += new LocationChangingEventHandler(this.ShapeSizingInspector_LocationChanging);
            this.p1Grip.MovingEnds += new System.EventHandler(this.ShapeSizingInspector_MovingEnds);

            designPage.DesignPanel.GlyphPanel.GripPanel.Children.Add(p0Grip);
            designPage.DesignPanel.GlyphPanel.GripPanel.Children.Add(p1Grip);

            this.Cursor = Cursors.SizeAll;
            FrameVisible = false;
        }

        private void sizingGrip_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                FrameVisible = true;
            }
        }

        protected override void OnParentChanged(Special.Gui.Glyph oldParent)
        {
            base.OnParentChanged(oldParent);

            // Unsubscribing before any re-subscribe keeps at most one handler of each kind when
            // the parent changes repeatedly; removing a delegate built from the same method and
            // target detaches the earlier one.
            this.designPage.DesignPanel.GlyphPanel.ViewChanged -= new EventHandler(GlyphPanel_ViewChanged);
            transformPanel.BoundsChanged -= new Special.Gui.BoundsChangedEventHandler(transformPanel_BoundsChanged);

            if (Parent == null)
            {
                // Clearing the grips' parent takes them out of the grip panel, where
                // InitializeComponent placed them.
                p0Grip.Parent = null;
                p1Grip.Parent = null;
            }
            else
            {
                this.designPage.DesignPanel.GlyphPanel.ViewChanged += new EventHandler(GlyphPanel_ViewChanged);
                transformPanel.BoundsChanged += new Special.Gui.BoundsChangedEventHandler(transformPanel_BoundsChanged);
            }
        }

        /// <summary>
        /// Maps the line's two endpoints to grip-panel pixels in three steps: through the line's
        /// own transformation group, then through the glyph panel matrix, then shifted by the
        /// transform panel's Left and Top multiplied by PageScale and truncated to int.
        /// </summary>
        protected System.Drawing.Point[] GetVisibleCorners()
        {
            TransformationGroup tg = transformPanel.TransformGroups[lineGlyph];

            System.Drawing.Point tempP0;
            System.Drawing.Point tempP1;

            lineGlyph.GetPoints(out tempP0, out tempP1);
            tempP0 = tg.PointToVisible(tempP0);
            tempP1 = tg.PointToVisible(tempP1);
            System.Drawing.Point[] points = new System.Drawing.Point[] { tempP0, tempP1 };
            designPage.DesignPanel.GlyphPanel.TransformationPanel.Matrix.TransformPoints(points);
            points = Geom.ShiftPoints(points, (int)(transformPanel.Left * designPage.PageScale), (int)(transformPanel.Top * designPage.PageScale));
            return points;
        }

        protected virtual void CalcGripsLocations()
        {
            System.Drawing.Point[] points = GetVisibleCorners();
            p0Grip.CenterPoint = points[0];
            p1Grip.CenterPoint = points[1];
        }

        public bool FrameVisible
        {
            get { return frameVisible; }
            // OnFrameVisibleChanged runs only on an actual change, so repeated assignments don't
            // repaint.
            set
            {
                if (frameVisible != value)
                {
                    frameVisible = value;
                    OnFrameVisibleChanged();
                }
            }
        }

        protected virtual void OnFrameVisibleChanged()
        {
            p0Grip.Visible = frameVisible;
            p1Grip.Visible = frameVisible;
            this.Invalidate();
        }

        /// <summary>
        /// Turns the dragged endpoints into the line's new placement. Example: after conversion
        /// p0=(10,30) and p1=(50,10) give BottomLeftToTopRight, Location (10,10) and Size 40×20.
        /// </summary>
        protected virtual void ChangeBounds()
        {
            System.Drawing.Point[] points = new System.Drawing.Point[] { p0, p1 };
            // Adds the page origin, scaled and rounded, before converting to the shape panel.
            points = Geom.ShiftPoints(points, (int)Math.Round(designPage.PageOrigin.X * designPage.PageScale, 0), (int)Math.Round(designPage.PageOrigin.Y * designPage.PageScale, 0));
            p0 = designPage.PointSelectionPanelToShapePanel(points[0]);
            p1 = designPage.PointSelectionPanelToShapePanel(points[1]);

            int xMin = Math.Min(p0.X, p1.X);
            int yMin = Math.Min(p0.Y, p1.Y);
            int xMax = Math.Max(p0.X, p1.X);
            int yMax = Math.Max(p0.Y, p1.Y);

            int width = xMax - xMin;
            int height = yMax - yMin;

            // A bounding side is never thinner than 4, so p0=(5,0) and p1=(5,20) give Size 4×20
            // with direction Vertical.
            if (width < 4) { width = 4; }
            if (height < 4) { height = 4; }

            if (p0.X < p1.X && p0.Y < p1.Y)
            {
                lineGlyph.Direction = LineDirection.TopLeftToBottomRight;
            }
            else if (p0.X < p1.X && p0.Y > p1.Y)
            {
                lineGlyph.Direction = LineDirection.BottomLeftToTopRight;
            }
            else if (p0.X > p1.X && p0.Y < p1.Y)
            {
                lineGlyph.Direction = LineDirection.TopRightToBottomLeft;
            }
            else if (p0.X > p1.X && p0.Y > p1.Y)
            {
                lineGlyph.Direction = LineDirection.BottomRightToTopLeft;
            }
            else if (p0.Y == p1.Y)
            {
                lineGlyph.Direction = LineDirection.Horizontal;
            }
            else
            {
                lineGlyph.Direction = LineDirection.Vertical;
            }

            transformPanel.Location = new Point(xMin, yMin);
            lineGlyph.Size = new System.Drawing.Size(width, height);
        }

        /// <summary>
        /// Starts a grip drag. The current visible endpoints are copied into p0/p1 as the base for
        /// the accumulated deltas, and the preview painter is attached; MovingEnds detaches it.
        /// </summary>
        protected virtual void ShapeSizingInspector_MovingStarted(object sender, EventArgs e)
        {
            if (ResizingStarted != null) ResizingStarted(this, e);
            System.Drawing.Point[] points = GetVisibleCorners();
            p0 = points[0];
            p1 = points[1];
            designPage.DesignPanel.GlyphPanel.GripPanel.Paint += new RenderingPaintEventHandler(GripPanel_Paint);
        }

        protected virtual void ShapeSizingInspector_LocationChanging(object sender, LocationChangingEventArgs e)
        {
            // Only the endpoint of the grip that raised the event moves, and the invalidate
            // repaints the preview line.
            if (sender == p0Grip)
            {
                p0.X += e.Dx;
                p0.Y += e.Dy;
            }
            else if (sender == p1Grip)
            {
                p1.X += e.Dx;
                p1.Y += e.Dy;
            }

            designPage.DesignPanel.GlyphPanel.GripPanel.Invalidate();
        }

        protected virtual void ShapeSizingInspector_MovingEnds(object sender, EventArgs e)
        {
            if (ResizingEnds != null) ResizingEnds(this, e);
            // The preview painter is removed before ChangeBounds, which replaces p0/p1 with
            // shape-panel coordinates that the painter must not draw.
            designPage.DesignPanel.GlyphPanel.GripPanel.Paint -= new RenderingPaintEventHandler(GripPanel_Paint);
            ChangeBounds();
        }

        protected virtual void GripPanel_Paint(object sender, RenderingPaintEventArgs e)
        {
            e.Surface.DrawLine(new Special.Drawing.Pen(System.Drawing.Color.Gray, 1.0f), p0, p1);
        }


        /// <summary>
        /// Hit-testing is passed to the line itself after the point is converted from selection-box
        /// space to shape space.
        /// </summary>
        public override bool ContainsPoint(System.Drawing.Point point)
        {
            Point p = PointFromSelectionBoxToShape(new Point(point.X, point.Y));
            return lineGlyph.ContainsParentPoint(new System.Drawing.Point(p.X, p.Y));
        }

        protected Point PointFromSelectionBoxToShape(Point point)
        {
            // Converts the point and the box origin separately and subtracts them, giving an
            // offset from the box origin in shape-panel units.
            return (Point)designPage.PointSelectionPanelToShapePanel(point + Location) - (Point)designPage.PointSelectionPanelToShapePanel(Location);
        }

        /// <summary>
        /// Every mouse event is forwarded to the glyph panel, with its coordinates offset by
        /// Location into the panel's space; a left press also arms moving.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button == MouseButtons.Left)
            {
                BeginMoving();
            }
            Point p = new Point(Location.X + e.X, Location.Y + e.Y);
            DesignPage.DesignPanel.GlyphPanel.HandleMouseDown(new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // The Enabled check means a release with no prior BeginMoving doesn't run EndMoving.
            if (e.Button == MouseButtons.Left && boundsChangingInfo.Enabled)
            {
                EndMoving();
            }
            Point p = new Point(Location.X + e.X, Location.Y + e.Y);
            DesignPage.DesignPanel.GlyphPanel.HandleMouseUp(new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Bounds are always rebuilt from the remembered bounds plus the total offset from the
            // pick point, not by adding per-event steps. Example: pick (100,100), mouse (105,98),
            // remembered location (20,40) gives a new location of (25,38).
            if (boundsChangingInfo.Enabled)
            {
                System.Drawing.Size delta = new System.Drawing.Size(Input.MousePosition.X - boundsChangingInfo.PickPoint.X, Input.MousePosition.Y - boundsChangingInfo.PickPoint.Y);
                if (delta.Width != 0 || delta.Height != 0)
                {
                    if (state != SelectionBoxState.Moving)
                    {
                        // The first nonzero offset switches the state to Moving, so a press and
                        // release without motion never raises MovingStarted.
                        OnBeginMoving();
                    }
                    Bounds = new Special.Drawing.Rectangle(boundsChangingInfo.RememberedBounds.Location + delta, boundsChangingInfo.RememberedBounds.Size);
                    if (state == SelectionBoxState.Moving)
                    {
                        if (Moving != null) Moving(this, delta);
                    }
                }
            }
            Point p = new Point(Location.X + e.X, Location.Y + e.Y);
            DesignPage.DesignPanel.GlyphPanel.HandleMouseMove(new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta));
            base.OnMouseMove(e);
        }

        public BoundsChangingInfo BoundsChangingInfo
        {
            get { return boundsChangingInfo; }
        }

        /// <summary>
        /// Arms a move without entering the Moving state. Grips are hidden and repositioned, and
        /// the pick point and bounds are recorded for OnMouseMove.
        /// </summary>
        public void BeginMoving()
        {
            if (!allowMove) return;
            FrameVisible = false;
            CalcGripsLocations();
            boundsChangingInfo.Enabled = true;
            boundsChangingInfo.PickPoint = Input.MousePosition;
            boundsChangingInfo.RememberedBounds = Bounds;
            foreach (Glyph child in Children)
            {
                if (child is SizingGrip)
                {
                    (child as SizingGrip).Visible = false;
                }
            }
        }

        protected virtual void OnBeginMoving()
        {
            state = SelectionBoxState.Moving;
            if (MovingStarted != null) MovingStarted(this, EventArgs.Empty);
        }

        public void EndMoving()
        {
            // Shows the grips again; MovingEnds fires only if the state reached Moving, and then
            // the grips are placed for the new position.
            FrameVisible = true;
            boundsChangingInfo.Enabled = false;
            foreach (Glyph child in Children)
            {
                if (child is SizingGrip)
                {
                    (child as SizingGrip).Visible = true;
                }
            }
            OnEndMoving();
        }

        protected virtual void OnEndMoving()
        {
            if (state == SelectionBoxState.Moving)
            {
                state = SelectionBoxState.Normal;
                if (MovingEnds != null) MovingEnds(this, EventArgs.Empty);
                CalcGripsLocations();
            }
        }

        /// <summary>
        /// View and bounds changes both alter GetVisibleCorners' result, so the grips are
        /// re-centred on the line's endpoints.
        /// </summary>
        private void GlyphPanel_ViewChanged(object sender, EventArgs e)
        {
            CalcGripsLocations();
        }

        private void transformPanel_BoundsChanged(object sender, BoundsChangedEventArgs e)
        {
            this.CalcGripsLocations();
        }
    }
}
