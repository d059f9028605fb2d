/*
 * Selection designer for line glyphs, built on a LineSelectionGlyph instead of a rectangular box.
 * It takes part in the same group drag as GlyphSelectionDesigner: a drag of its own selector is
 * forwarded to every other selected IMoveable designer, and when another designer starts a drag it
 * follows through BeginMoving, Moving and EndMoving. While moving, a blue line along the glyph's
 * endpoints is painted on the grip panel at the selector's current position, and at the end a
 * MoveCommand is run with the new location. CreateSelectionGlyph must run first because
 * lineSelector is assigned only there.
 */
using System.Drawing;
using Special.Gui;
using Special.Design;

namespace Alnotor.GlyphDesigner
{
    public class LineSelectionDesigner : SelectionDesignerBase, IMoveable
    {
        private LineGlyph lineGlyph;
        private LineSelectionGlyph lineSelector;
        /// <summary>
        /// Selector location saved by BeginMoving; Moving adds each cumulative delta to it.
        /// </summary>
        private Special.Drawing.Point pos;

        public LineSelectionDesigner(object component, LineGlyph componentGlyph, Special.Gui.Glyph visual,
            DesignPage designPage)
            : base(component, visual, designPage)
        {
            this.lineGlyph = componentGlyph;

            DesignPage.ComponentRemoved += new ComponentServiceEventHandler(DesignPage_ComponentRemoved);

            this.InitializeVisuals();
        }

        public LineGlyph LineGlyph { get { return this.lineGlyph; } }

        protected override void OnComponentSelected(SelectionService selectionService)
        {
            base.OnComponentSelected(selectionService);
            lineSelector.FrameVisible = true;
        }

        protected override void OnComponentSelectionDropped(SelectionService selectionService)
        {
            base.OnComponentSelectionDropped(selectionService);
            lineSelector.FrameVisible = false;
        }

        public override Special.Gui.Glyph CreateSelectionGlyph()
        {
            this.lineSelector = new LineSelectionGlyph(this.LineGlyph, (Visual as TransformationHostPanel), this.DesignPage);

            // Changes to the visual's bounds and to the panel view resynchronize the selector
            // through AssignSelectionBoxBounds.
            this.LineGlyph.SizeChanged += new System.EventHandler(Component_SizeChanged);
            this.Visual.BoundsChanged += new Special.Gui.BoundsChangedEventHandler(Visual_BoundsChanged);
            this.DesignPage.DesignPanel.GlyphPanel.ViewChanged += new System.EventHandler(GlyphPanel_ViewChanged);

            this.lineSelector.MovingStarted += new System.EventHandler(lineSelector_MovingStarted);
            this.lineSelector.Moving += new Alnotor.GlyphDesigner.SelectionBoxMovingHangler(lineSelector_Moving);
            this.lineSelector.MovingEnds += new System.EventHandler(lineSelector_MovingEnds);

            return this.lineSelector;
        }

        #region Resizing and Moving events
        private void Component_SizeChanged(object sender, System.EventArgs e)
        {
        }

        private void GlyphPanel_ViewChanged(object sender, System.EventArgs e)
        {
            AssignSelectionBoxBounds();
        }

        private void Visual_BoundsChanged(object sender, Special.Gui.BoundsChangedEventArgs e)
        {
            AssignSelectionBoxBounds();
        }

        private void AssignSelectionBoxBounds()
        {
            // The selector's whole Bounds, not an inner area, mirrors the visual, converted to
            // visible coordinates.
            Rectangle visibleBounds = DesignPage.DesignPanel.GlyphPanel.TransformationPanel.ToVisibleRect(this.Visual.Bounds);
            lineSelector.Bounds = visibleBounds;
        }

        private void AssignVisualBounds()
        {
            Rectangle innerRect = DesignPage.DesignPanel.GlyphPanel.TransformationPanel.FromVisibleRect(lineSelector.Bounds);
            this.Visual.Bounds = innerRect;
        }
        #endregion
        #region Moving
        private void lineSelector_MovingStarted(object sender, System.EventArgs e)
        {
            // Only drags of this selector are relayed, and only to selected designers that are
            // IMoveable and are not this one.
            if (sender == this.lineSelector)
            {
                foreach (object component in this.DesignPage.SelectionService.SelectedComponents)
                {
                    GlyphVisualDesigner designer = (DesignPage.ComponentService.Visuals[component] as GlyphVisualDesigner);

                    if (designer != null && designer.SelectionDesigner != this && designer.SelectionDesigner is IMoveable)
                        (designer.SelectionDesigner as IMoveable).BeginMoving();
                }
            }

            this.DesignPage.DesignPanel.GlyphPanel.GripPanel.Paint += new RenderingPaintEventHandler(GripPanel_Paint);
        }

        private void lineSelector_Moving(object sender, Size currentDelta)
        {
            if (sender == this.lineSelector)
            {
                foreach (object component in this.DesignPage.SelectionService.SelectedComponents)
                {
                    GlyphVisualDesigner designer = (DesignPage.ComponentService.Visuals[component] as GlyphVisualDesigner);

                    if (designer != null && designer.SelectionDesigner != this && designer.SelectionDesigner is IMoveable)
                        (designer.SelectionDesigner as IMoveable).Moving(currentDelta);
                }
            }

            // Repaints the grip panel so the blue lines follow the drag.
            this.DesignPage.DesignPanel.GlyphPanel.GripPanel.Invalidate();
        }

        private void lineSelector_MovingEnds(object sender, System.EventArgs e)
        {
            if (sender == this.lineSelector)
            {
                // Every MoveCommand from this group drag, including this designer's own one from
                // EndMoving, runs inside this one transaction.
                DesignPage.TransactionService.OpenTransaction();

                foreach (object component in this.DesignPage.SelectionService.SelectedComponents)
                {
                    GlyphVisualDesigner designer = (DesignPage.ComponentService.Visuals[component] as GlyphVisualDesigner);

                    if (designer != null && designer.SelectionDesigner != this && designer.SelectionDesigner is IMoveable)
                        (designer.SelectionDesigner as IMoveable).EndMoving();
                }
            }

            DesignPage.DesignPanel.GlyphPanel.GripPanel.Paint -= new RenderingPaintEventHandler(GripPanel_Paint);
            this.EndMoving();

            DesignPage.TransactionService.CloseTransaction();
        }

        private void GripPanel_Paint(object sender, RenderingPaintEventArgs e)
        {
            // The endpoints are offset by the selector location taken into shape-panel
            // coordinates, then converted back to selection-panel coordinates for drawing. With
            // the selector at (50, 20) in shape-panel terms, endpoints (0, 0) and (30, 10) become
            // (50, 20) and (80, 30) before the final conversion.
            Point pt1, pt2;
            lineGlyph.GetPoints(out pt1, out pt2);
            Point loc = DesignPage.PointSelectionPanelToShapePanel(this.SelectionGlyph.Location);
            pt1.Offset(loc.X, loc.Y);
            pt2.Offset(loc.X, loc.Y);
            pt1 = DesignPage.PointShapePanelToSelectionPanel(pt1);
            pt2 = DesignPage.PointShapePanelToSelectionPanel(pt2);
            e.Surface.DrawLine(new Special.Drawing.Pen(System.Drawing.Color.Blue, 1.2f), pt1, pt2);
        }

        private void DesignPage_ComponentRemoved(ComponentService service, object sender, ComponentServiceEventArgs e)
        {
            // Detaches the selector only when the removed component is this designer's own.
            if (this.Component == e.DesignBlock.Component)
                lineSelector.Parent = null;
        }

        public void BeginMoving()
        {
            // Remembers where the selector stood so Moving can add the cumulative drag offset to a
            // fixed start.
            pos = lineSelector.Location;
            DesignPage.DesignPanel.GlyphPanel.GripPanel.Paint += new RenderingPaintEventHandler(GripPanel_Paint);
        }

        public void Moving(Size currentDelta)
        {
            // The delta is the total offset since the drag started: pos (200, 80) with delta (-10,
            // 25) puts the selector at (190, 105).
            var newLocation = pos;
            lineSelector.Location = new Special.Drawing.Point(newLocation.X + currentDelta.Width,
                newLocation.Y + currentDelta.Height);
        }

        public void EndMoving()
        {
            lineSelector.EndMoving();
            DesignPage.DesignPanel.GlyphPanel.GripPanel.Paint -= new RenderingPaintEventHandler(GripPanel_Paint);
            // The selector's bounds are in visible coordinates; converted back, they give the
            // panel location passed to MoveCommand, which runs inside the group transaction when
            // called from a drag end.
            Rectangle innerRect = DesignPage.DesignPanel.GlyphPanel.TransformationPanel.FromVisibleRect(lineSelector.Bounds);
            MoveCommand command = new MoveCommand(this.DesignPage, Visual, innerRect.Location);
            this.DesignPage.TransactionService.ExecuteCommand(command);
        }
        #endregion
    }
}
