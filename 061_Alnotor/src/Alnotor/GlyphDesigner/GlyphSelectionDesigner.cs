/*
 * Connects one selected glyph to a SelectionBox on the design page and turns drags and rotations
 * of that box into commands run through the page's transaction service. When its own box is
 * dragged, it forwards the start, each delta and the end to the IMoveable selection designer of
 * every other selected component, so the whole selection moves together and all resulting
 * MoveCommands fall into one transaction. The box follows the glyph by converting the visual's
 * bounds into visible coordinates whenever the bounds or the panel view change.
 * CreateSelectionGlyph must run before any selection or move call, because it is the only place
 * selectionBox is assigned.
 */
using System.Drawing;
using Special.Gui;
using Special.Design;

namespace Alnotor.GlyphDesigner
{
    /// <summary>
    /// Represents selection designer for glyph
    /// </summary>
    public class GlyphSelectionDesigner : SelectionDesignerBase, IMoveable
    {
        private Glyph selectedGlyph;
        private SelectionBox selectionBox;
        private Size startSize;
        /// <summary>
        /// Sum of the RotationAngle increments received since the current rotation began;
        /// selectionBox_RotationEnds passes it to RotateCommand.
        /// </summary>
        private float angle;

        public GlyphSelectionDesigner(object component, Special.Gui.Glyph componentGlyph, Special.Gui.Glyph visual,
            DesignPage designPage) : base(component, visual, designPage)
        {
            this.selectedGlyph = componentGlyph;

            // Subscribed so the box can be detached from its parent once this designer's component
            // is removed from the page.
            DesignPage.ComponentRemoved += new ComponentServiceEventHandler(DesignPage_ComponentRemoved);

            this.InitializeVisuals();
        }

        /// <summary>
        /// Hides the base property with a cast, so this designer works only on a GlyphDesignerPage;
        /// any other page type throws InvalidCastException on access.
        /// </summary>
        public new GlyphDesignerPage DesignPage { get { return (GlyphDesignerPage)base.DesignPage; } }

        public Glyph SelectedGlyph { get { return this.selectedGlyph; } }

        public override Special.Gui.Glyph CreateSelectionGlyph()
        {
            // The box starts hidden; OnComponentSelected shows its frame and
            // OnComponentSelectionDropped hides it again.
            this.selectionBox = CreateSelectionBox();
            this.selectionBox.FrameVisible = false;

            this.selectionBox.MovingStarted += new System.EventHandler(selectionBox_MovingStarted);
            this.selectionBox.Moving += new Alnotor.GlyphDesigner.SelectionBoxMovingHangler(selectionBox_Moving);
            this.selectionBox.MovingEnds += new System.EventHandler(selectionBox_MovingEnds);

            this.selectionBox.ResizingStarted += new System.EventHandler(selectionBox_ResizingStarted);
            this.selectionBox.Resizing += new System.EventHandler(selectionBox_Resizing);
            this.selectionBox.ResizingEnds += new System.EventHandler(selectionBox_ResizingEnds);

            this.selectionBox.RotationStarted += new System.EventHandler(selectionBox_RotationStarted);
            this.selectionBox.RotationAngleChanged += new System.EventHandler(selectionBox_RotationAngleChanged);
            this.selectionBox.RotationEnds += new System.EventHandler(selectionBox_RotationEnds);

            // These subscriptions keep the box aligned with the glyph: changes to the visual's
            // bounds and to the panel view both call AssignSelectionBoxBounds.
            this.SelectedGlyph.SizeChanged += new System.EventHandler(Component_SizeChanged);
            this.Visual.BoundsChanged += new Special.Gui.BoundsChangedEventHandler(Visual_BoundsChanged);
            this.DesignPage.DesignPanel.GlyphPanel.ViewChanged += new System.EventHandler(GlyphPanel_ViewChanged);

            return this.selectionBox;
        }

        /// <summary>
        /// Subclasses override this to supply a different box, as FrameSelectionDesigner does.
        /// </summary>
        protected virtual SelectionBox CreateSelectionBox()
        {
            return new SelectionBox(this.SelectedGlyph, (Visual as TransformationHostPanel), this.DesignPage);
        }

        protected override void OnComponentSelected(SelectionService selectionService)
        {
            base.OnComponentSelected(selectionService);
            this.selectionBox.FrameVisible = true;
        }

        protected override void OnComponentSelectionDropped(SelectionService selectionService)
        {
            base.OnComponentSelectionDropped(selectionService);
            this.selectionBox.FrameVisible = false;
        }

        /// <summary>
        /// Called when another designer's box starts a group drag; it starts moving this box and
        /// adds the blue outline painted on the grip panel.
        /// </summary>
        public virtual void BeginMoving()
        {
            selectionBox.BeginMoving();
            DesignPage.DesignPanel.GlyphPanel.GripPanel.Paint += new RenderingPaintEventHandler(GripPanel_Paint);
        }

        /// <summary>
        /// Places the box at the position remembered when moving began plus the total drag offset,
        /// so deltas are cumulative rather than incremental: remembered (100, 40) with delta (15,
        /// -5) gives (115, 35).
        /// </summary>
        public virtual void Moving(Size currentDelta)
        {
            var newLocation = (Special.Drawing.Point)selectionBox.BoundsChangingInfo.RememberedBounds.Location;
            this.SelectionGlyph.Location = new Special.Drawing.Point(
                newLocation.X + currentDelta.Width,
                newLocation.Y + currentDelta.Height);
        }

        public virtual void EndMoving()
        {
            selectionBox.EndMoving();
            DesignPage.DesignPanel.GlyphPanel.GripPanel.Paint -= new RenderingPaintEventHandler(GripPanel_Paint);

            // InnerArea is held in visible coordinates; converting it back gives the glyph's
            // location in panel coordinates for the MoveCommand.
            Rectangle innerRect = DesignPage.DesignPanel.GlyphPanel.TransformationPanel.FromVisibleRect(selectionBox.InnerArea);

            MoveCommand command = new MoveCommand(this.DesignPage, this.Visual, innerRect.Location);
            this.DesignPage.TransactionService.ExecuteCommand(command);
            this.DesignPage.RefreshProperties();
        }

        #region SelectionBox event handlers
        #region Moving events handling
        private void selectionBox_MovingStarted(object sender, System.EventArgs e)
        {
            // Only a drag of this designer's own box is forwarded; the sender check stops
            // designers from relaying each other's calls again.
            if (sender == this.selectionBox)
            {
                foreach (object component in this.DesignPage.SelectionService.SelectedComponents)
                {
                    GlyphVisualDesigner designer = (DesignPage.ComponentService.Visuals[component] as GlyphVisualDesigner);

                    // Skips components with no glyph visual designer, this designer itself, and
                    // designers that cannot be moved.
                    if (designer != null && designer.SelectionDesigner != this && designer.SelectionDesigner is IMoveable)
                        (designer.SelectionDesigner as IMoveable).BeginMoving();
                }
            }

            this.DesignPage.DesignPanel.GlyphPanel.GripPanel.Paint += new RenderingPaintEventHandler(GripPanel_Paint);
        }

        private void selectionBox_Moving(object sender, Size currentDelta)
        {
            if (sender == this.selectionBox)
            {
                foreach (object component in this.DesignPage.SelectionService.SelectedComponents)
                {
                    GlyphVisualDesigner designer = (DesignPage.ComponentService.Visuals[component] as GlyphVisualDesigner);

                    if (designer != null && designer.SelectionDesigner != this && designer.SelectionDesigner is IMoveable)
                        (designer.SelectionDesigner as IMoveable).Moving(currentDelta);
                }
            }

            // Repaints the grip panel so the blue outlines follow the drag.
            this.DesignPage.DesignPanel.GlyphPanel.GripPanel.Invalidate();
        }

        private void selectionBox_MovingEnds(object sender, System.EventArgs e)
        {
            if (sender == this.selectionBox)
            {
                // The MoveCommands of the other selected designers, and then this designer's own
                // one run by EndMoving, all execute inside this single transaction.
                DesignPage.TransactionService.OpenTransaction();

                foreach (object component in this.DesignPage.SelectionService.SelectedComponents)
                {
                    GlyphVisualDesigner designer = (DesignPage.ComponentService.Visuals[component] as GlyphVisualDesigner);

                    if (designer != null && designer.SelectionDesigner != this && designer.SelectionDesigner is IMoveable)
                        (designer.SelectionDesigner as IMoveable).EndMoving();
                }
            }

            DesignPage.DesignPanel.GlyphPanel.GripPanel.Paint -= new RenderingPaintEventHandler(GripPanel_Paint);
            // Finishes this box's own move after the others, while the transaction is still open.
            this.EndMoving();

            DesignPage.TransactionService.CloseTransaction();
        }

        private void AssignVisualBounds()
        {
            Rectangle innerRect = DesignPage.DesignPanel.GlyphPanel.TransformationPanel.FromVisibleRect(selectionBox.InnerArea);
            this.Visual.Bounds = innerRect;
        }

        private void AssignSelectionBoxBounds()
        {
            // Converts the visual's bounds from panel coordinates to visible ones, so the box
            // matches the glyph under the current view transform.
            Rectangle visibleBounds = DesignPage.DesignPanel.GlyphPanel.TransformationPanel.ToVisibleRect(this.Visual.Bounds);
            selectionBox.InnerArea = visibleBounds;
        }
        #endregion

        #region Resizing events handling
        private void selectionBox_ResizingStarted(object sender, System.EventArgs e)
        {
            startSize = selectionBox.Size;
        }

        private void selectionBox_Resizing(object sender, System.EventArgs e)
        {
        }

        private void selectionBox_ResizingEnds(object sender, System.EventArgs e)
        {
            // After a resize the page's properties are refreshed so the new size is shown.
            DesignPage.RefreshProperties();
        }

        private void Component_SizeChanged(object sender, System.EventArgs e)
        {
        }
        #endregion

        private void GlyphPanel_ViewChanged(object sender, System.EventArgs e)
        {
            AssignSelectionBoxBounds();
        }

        private void Visual_BoundsChanged(object sender, Special.Gui.BoundsChangedEventArgs e)
        {
            AssignSelectionBoxBounds();
        }

        #region RotateChange commands related
        private void selectionBox_RotationEnds(object sender, System.EventArgs e)
        {
            DesignBlock block = DesignPage.GetDesignBlockByVisual(Visual);
            GlyphVisualDesigner designer = block.VisualDesigner as GlyphVisualDesigner;
            // RotationAngleChanged has already applied each increment to the designer as live
            // feedback; subtracting the total restores the angle from before the drag, and the
            // total is then passed to RotateCommand through the transaction service. With
            // increments 5 and 3, angle is 8, the designer is set back by 8 and the command
            // receives 8.
            designer.RotationAngle -= angle;
            RotateCommand cmd = new RotateCommand(DesignPage, designer, angle);
            DesignPage.TransactionService.ExecuteCommand(cmd);
        }

        private void selectionBox_RotationAngleChanged(object sender, System.EventArgs e)
        {
            DesignBlock block = DesignPage.GetDesignBlockByVisual(Visual);
            GlyphVisualDesigner designer = block.VisualDesigner as GlyphVisualDesigner;
            // Each notification applies the box's current increment at once and also adds it to
            // the running total.
            designer.RotationAngle += (float)selectionBox.RotationAngle;
            DesignPage.RefreshProperties();
            angle += (float)selectionBox.RotationAngle;
        }

        private void selectionBox_RotationStarted(object sender, System.EventArgs e)
        {
            // Starts the running total at zero so an earlier rotation is not counted again.
            angle = 0;
        }
        #endregion
        #endregion

        /// <summary>
        /// Draws selected glyph rectangle on top
        /// </summary>
        private void GripPanel_Paint(object sender, RenderingPaintEventArgs e)
        {
            // Drawn in visible coordinates, the same space in which InnerArea is kept.
            e.Surface.DrawRectangle(new Special.Drawing.Pen(System.Drawing.Color.Blue, 1.2f), this.selectionBox.InnerArea);
        }

        #region Other event handlers
        private void DesignPage_ComponentRemoved(ComponentService service, object sender, ComponentServiceEventArgs e)
        {
            // Reacts only to removal of this designer's own component, detaching the box from its
            // parent.
            if (this.Component == e.DesignBlock.Component)
                selectionBox.Parent = null;
        }
        #endregion
    }
}
