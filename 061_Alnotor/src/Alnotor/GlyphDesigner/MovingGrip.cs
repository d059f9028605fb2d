/*
 * Provides a draggable square grip whose drag handling lives in a separate inspector, plus a small
 * round glyph drawn at its own center. MovingGrip creates its inspector in the constructor, and
 * the inspector subscribes to the grip's mouse events. A left press records the screen mouse
 * position, and later moves turn the screen-position change into a Location change. Dispose
 * unsubscribes those handlers.
 */
using System;
using System.Windows.Forms;
using Special.Gui;

namespace Alnotor.GlyphDesigner
{
    public class MovingGrip : Glyph
    {
        protected MovingGripInspector inspector;
        System.Drawing.Color backColor = System.Drawing.Color.YellowGreen;
        System.Drawing.Color borderColor = System.Drawing.Color.Black;

        public MovingGrip()
        {
            // CreateInspector is virtual and called from the constructor, so an override runs
            // before the derived class's constructor body.
            inspector = CreateInspector();
        }

        protected virtual MovingGripInspector CreateInspector()
        {
            return new MovingGripInspector(this);
        }

        protected override void Render(RenderingPaintEventArgs e)
        {
            // The fill stops one pixel short of the border rectangle.
            e.Surface.FillRectangle(new Special.Drawing.Brush(backColor), new Special.Drawing.Rectangle(0, 0, Width - 1, Height - 1));
            e.Surface.DrawRectangle(new Special.Drawing.Pen(borderColor, 1.4f), new Special.Drawing.Rectangle(0, 0, Width, Height));
        }
    }

    public class MovingGripInspector : IDisposable
    {
        protected MovingGrip movingGrip;
        private System.Drawing.Point pickPoint;
        private bool moving;
        /// <summary>
        /// Flipped on every MouseMove, so while moving only alternate move events apply a delta;
        /// pickPoint isn't updated on skipped events, so their motion is carried into the next
        /// applied delta.
        /// </summary>
        private bool listenToMouse;

        public MovingGripInspector(MovingGrip movingGrip)
        {
            if (movingGrip == null)
            {
                throw new ArgumentNullException("movingGrip");
            }

            this.movingGrip = movingGrip;
            this.movingGrip.MouseDown += new MouseEventHandler(movingGrip_MouseDown);
            this.movingGrip.MouseMove += new MouseEventHandler(movingGrip_MouseMove);
            this.movingGrip.MouseUp += new MouseEventHandler(movingGrip_MouseUp);
        }


        /// <summary>
        /// Raises OnMovingEnds even when no move was in progress; StartMoving changes neither
        /// pickPoint nor listenToMouse.
        /// </summary>
        public void StopMoving()
        {
            moving = false;
            OnMovingEnds();
        }
        public void StartMoving()
        {
            moving = true;
        }

        private void movingGrip_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Screen coordinates are used so the delta isn't affected by the grip moving under
                // the cursor.
                pickPoint = System.Windows.Forms.Control.MousePosition;
                moving = true;
                listenToMouse = true;
                OnMovingStarted();
            }
        }

        protected virtual void OnMovingStarted()
        {
        }

        private void movingGrip_MouseMove(object sender, MouseEventArgs e)
        {
            if (moving && listenToMouse)
            {
                // The delta runs from the last applied position, and pickPoint is then advanced,
                // so each applied step moves the grip only by new motion.
                int dx = System.Windows.Forms.Control.MousePosition.X - pickPoint.X;
                int dy = System.Windows.Forms.Control.MousePosition.Y - pickPoint.Y;
                pickPoint = System.Windows.Forms.Control.MousePosition;
                ChangeLocation(dx, dy);
            }
            listenToMouse = !listenToMouse;
        }

        private void movingGrip_MouseUp(object sender, MouseEventArgs e)
        {
            // Requiring moving stops a stray release from raising OnMovingEnds twice after
            // StopMoving.
            if (e.Button == MouseButtons.Left && moving)
            {
                moving = false;
                OnMovingEnds();
            }
        }

        protected virtual void OnMovingEnds()
        {
        }

        protected virtual void ChangeLocation(int dx, int dy)
        {
            // Overridable so subclasses can redirect or constrain the movement instead of moving
            // the grip itself.
            movingGrip.Location = new Special.Drawing.Point(movingGrip.Location.X + dx, movingGrip.Location.Y + dy);
        }

        #region IDisposable Members

        /// <summary>
        /// Detaches the three handlers added in the constructor; the grip itself is not disposed.
        /// </summary>
        public void Dispose()
        {
            movingGrip.MouseDown -= new MouseEventHandler(movingGrip_MouseDown);
            movingGrip.MouseMove -= new MouseEventHandler(movingGrip_MouseMove);
            movingGrip.MouseUp -= new MouseEventHandler(movingGrip_MouseUp);
        }

        #endregion
    }


    public class RotationCenter : Glyph
    {
        public RotationCenter()
        {
        }

        protected override void Render(RenderingPaintEventArgs e)
        {
            Special.Drawing.Pen pen = new Special.Drawing.Pen(System.Drawing.Color.Black, 0);
            Special.Drawing.Brush brush = new Special.Drawing.Brush(System.Drawing.Color.Yellow);
            // CenterPoint minus Location expresses the center in the glyph's local drawing
            // coordinates.
            e.Surface.FillEllipse(brush, CenterPoint - Location, Width / 2 - 1, Height / 2 - 1);
            e.Surface.DrawEllipse(pen, CenterPoint - Location, 1, 1);
        }

        public override bool ContainsPoint(System.Drawing.Point point)
        {
            return base.ContainsPoint(point);
        }
    }

}
