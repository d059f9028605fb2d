using System;
using System.Drawing;
using Special.Gui;

namespace Alnotor.GlyphDesigner
{
    /// <summary>
    /// The label designer's frame around a selected element (GlyphSelectionDesigner's): the framework's selection box
    /// of an element (component) on the design page's selection layer, which the designer moves with the other selected elements, and whose
    /// rotation grip turns the element (each change told as the step since the last). Written from its callers.
    /// </summary>
    public class SelectionBox : Special.Gui.SelectionBox
    {
        private readonly RotationGrip rotationGrip = new RotationGrip();
        private readonly BoundsChangingInfo boundsChangingInfo = new BoundsChangingInfo(false);
        private bool enableRotating = true;
        private float lastAngle;
        protected readonly Glyph component;

        public new event SelectionBoxMovingHangler Moving;
        public event EventHandler RotationStarted;
        public event EventHandler RotationAngleChanged;
        public event EventHandler RotationEnds;

        public SelectionBox(Glyph component, TransformationHostPanel pad, GlyphDesignerPage designPage)
        {
            this.component = component;
            DesignPage = designPage;
            base.Moving += (sender, delta) =>
            {
                if (Moving != null)
                    Moving(this, delta);
            };

            rotationGrip.RotatingGlyph = this;
            rotationGrip.Parent = this;
            rotationGrip.RotationStarted += (sender, e) =>
            {
                lastAngle = rotationGrip.RotationAngle;
                if (RotationStarted != null)
                    RotationStarted(this, e);
            };
            rotationGrip.RotationAngleChanged += (sender, e) =>
            {
                RotationAngle = rotationGrip.RotationAngle - lastAngle;
                lastAngle = rotationGrip.RotationAngle;
                if (RotationAngleChanged != null)
                    RotationAngleChanged(this, e);
            };
            rotationGrip.RotationEnds += (sender, e) =>
            {
                if (RotationEnds != null)
                    RotationEnds(this, e);
            };
        }

        public GlyphDesignerPage DesignPage { get; private set; }

        /// <summary>
        /// Whether the box's rotation grip shows.
        /// </summary>
        public bool EnableRotating
        {
            get { return enableRotating; }
            set
            {
                enableRotating = value;
                rotationGrip.Visible = value;
            }
        }

        /// <summary>
        /// The bounds the box had when its move began (a follower's move adds the leader's offset to them).
        /// </summary>
        public BoundsChangingInfo BoundsChangingInfo
        {
            get { return boundsChangingInfo; }
        }

        public void BeginMoving()
        {
            boundsChangingInfo.Enabled = true;
            boundsChangingInfo.RememberedBounds = Bounds;
            BlackFrameStyle = true;
        }

        public void EndMoving()
        {
            boundsChangingInfo.Enabled = false;
            BlackFrameStyle = false;
        }

        protected override void OnBoundsChanged(bool locationChanged, bool sizeChanged, BoundsChangedEventArgs e)
        {
            base.OnBoundsChanged(locationChanged, sizeChanged, e);
            rotationGrip.RotationCenter = new Special.Drawing.Point(Width / 2, Height / 2);
        }
    }
}
