/*
 * Shows a frame-by-frame animation from a list of images inside a WinForms control, driven by a UI
 * timer, and falls back to a still image when stopped. Begin sets the running state and starts the
 * timer; each tick either moves to the next frame or, after Stop, shows two more frames before
 * showing SilentImage. Frames are drawn at once through CreateGraphics by Paint, which calls
 * OnPaintBackground and OnPaint, rather than waiting for a queued repaint. The state, current
 * frame and frame index are shared by the public methods, the tick handler and OnPaint;
 * SetAnimation, the tick handler and the painting methods take lock(this).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
    public class AnimationBox : Control
    {
        #region private variables 
        private AnimationState currentState = AnimationState.Stopped;
        private System.Windows.Forms.Timer animateTimer = new System.Windows.Forms.Timer();
        private Image silentImage = null;
        private System.Collections.Generic.List<Image> animation = null;
        private Image currentFrame = null;
        private int currentFrameIndex = 0;
        /// <summary>
        /// Counts ticks spent in WaitingStop; it goes back to 0 whenever the tick handler moves to
        /// Stopped.
        /// </summary>
        private int waitingStopCount = 0;
        private Color transparentColor = Color.Transparent;
        /// <summary>
        /// Non-zero while Paint is drawing, so a nested call to Paint made during drawing returns
        /// without drawing.
        /// </summary>
        private int paintInterlock = 0;
        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        public AnimationBox()
        {
            this.animateTimer.Tick += new EventHandler(animateTimer_Tick);
            // The default of 200 ms gives five frames per second until Interval is changed.
            this.animateTimer.Interval = 200;
        }

        /// <summary>
        /// The time in milliseconds in which each animation frame is shown.
        /// </summary>
        public int Interval
        {
            get { return animateTimer.Interval; }
            set { animateTimer.Interval = value; }
        }

        /// <summary>
        /// When true, OnPaintBackground does nothing, so each frame is drawn over what is already
        /// on the control instead of over a cleared background.
        /// </summary>
        public bool NoPaintBack { get; set; }

        public Color TransparentColor
        {
            get { return transparentColor; }
            set { transparentColor = value; }
        }

        public Image SilentImage
        {
            get { return silentImage; }
            set
            {
                this.silentImage = value;
                // While running, the new image is only stored; the tick handler picks it up when
                // the animation stops. Invalidate queues an ordinary repaint rather than drawing
                // at once.
                if (this.currentState == AnimationState.Stopped)
                {
                    this.currentFrame = this.silentImage;
                    this.Invalidate();
                }
            }
        }

        public PictureBoxSizeMode SizeMode { get; set; }

        /// <summary>
        /// Set the animation for display
        /// </summary>
        /// <param name="animation">List animation frames</param>
        public void SetAnimation(System.Collections.Generic.List<Image> animation)
        {
            // Taken under the same lock as the tick handler so the list cannot be swapped in the
            // middle of PaintNextFrame; the frame index is kept, and PaintNextFrame wraps it to 0
            // if the new list is shorter.
            lock (this)
            {
                this.animation = animation;
            }
        }

        public void Begin()
        {
            var oldState = this.currentState;
            this.currentState = AnimationState.Running;
            // Starting from Stopped runs one tick at once so the first frame appears without
            // waiting a full Interval; from WaitingStop this only switches the state back to
            // Running.
            if (oldState == AnimationState.Stopped)
            {
                animateTimer_Tick(this, EventArgs.Empty);
            }

            if (!this.animateTimer.Enabled)
            {
                this.animateTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Immediately stops the animation and reveals <see cref="AnimationBox.SilentImage"/>.
        /// </summary>
        public void StopImmediately()
        {
            if (this.currentState == AnimationState.Stopped)
            {
                return;
            }

            // The timer is disabled before the state changes so no later tick paints a frame over
            // the silent image; the frame index is kept, so a following Begin resumes from that
            // frame.
            this.animateTimer.Enabled = false;
            this.currentState = AnimationState.Stopped;

            this.PaintSilentFrame();
        }

        /// <summary>
        /// It will stop the animation after performing the additional frame.
        /// When the last frame is shown it will automatically stop.
        /// </summary>
        public void Stop()
        {
            if (this.currentState == AnimationState.Stopped)
            {
                return;
            }

            // The timer keeps running and the tick handler finishes the stop: ticks one and two
            // still show the next frames (the count goes 0 to 1, then 1 to 2), and on tick three
            // the count 2 is over 1, so the silent image is shown and the index reset to 0.
            this.currentState = AnimationState.WaitingStop;
        }

        /// <summary>
        /// Ticker animation
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">The event parameter</param>
        private void animateTimer_Tick(object sender, EventArgs e)
        {
            lock (this)
            {
                // If animation stop
                if (this.currentState == AnimationState.Stopped)
                {
                    // Reached for a tick that fires while already Stopped; it clears both counters
                    // and shows the silent image.
                    this.animateTimer.Enabled = false;
                    this.currentFrameIndex = 0;
                    this.waitingStopCount = 0;
                    this.currentFrame = this.SilentImage;

                    this.PaintSilentFrame();
                    return;
                }

                // If animation is waiting for stop
                if (this.currentState == AnimationState.WaitingStop)
                {
                    if (this.waitingStopCount > 1)
                    {
                        this.currentState = AnimationState.Stopped;
                        this.animateTimer.Enabled = false;
                        this.currentFrameIndex = 0;
                        this.waitingStopCount = 0;
                        this.currentFrame = this.SilentImage;

                        this.PaintSilentFrame();
                        return;
                    }
                    else
                    {
                        this.waitingStopCount++;
                    }
                }

                // Show next frame
                PaintNextFrame();
            }
        }

        private void PaintSilentFrame()
        {
            this.currentFrame = this.SilentImage;
            this.Paint();
        }

        private void PaintNextFrame()
        {
            // With no frames, currentFrame becomes null, so OnPaint draws nothing and only the
            // background is painted.
            if (this.animation == null || this.animation.Count == 0)
            {
                this.currentFrameIndex = 0;
                this.currentFrame = null;
                this.Paint();
                return;
            }

            // Wraps the index: with 3 frames the sequence is 0, 1, 2, then index 3 is past Count -
            // 1 and restarts at 0.
            if (this.currentFrameIndex > this.animation.Count - 1)
            {
                this.currentFrameIndex = 0;
            }

            this.currentFrame = this.animation[this.currentFrameIndex];
            this.currentFrameIndex++;
            this.Paint();
        }

        private void Paint()
        {
            // Skips drawing if a paint is already in progress on this control.
            if (this.paintInterlock > 0)
            {
                return;
            }

            // A disposed control has no window to draw on, so nothing is drawn.
            if (this.IsDisposed)
            {
                return;
            }

            Interlocked.Increment(ref this.paintInterlock);
            try
            {
                lock (this)
                {
                    // Draws onto the control right away instead of queueing a repaint, so each
                    // tick's frame appears at once; a later system repaint calls OnPaint again
                    // with the same currentFrame.
                    using (var g = this.CreateGraphics())
                    {
                        var e = new PaintEventArgs(g, this.ClientRectangle);
                        this.OnPaintBackground(e);
                        this.OnPaint(e);
                    }
                }
            }
            finally
            {
                // Decremented in finally so an exception while drawing does not leave painting
                // blocked.
                Interlocked.Decrement(ref this.paintInterlock);
            }
        }

        /// <summary>
        /// Paint background
        /// </summary>
        /// <param name="e">The event parameter</param> 
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (this.NoPaintBack)
            {
                return;
            }

            base.OnPaintBackground(e);
        }

        #region protected methods

        /// <summary>
        /// Drawing animation
        /// </summary>
        /// <param name="e">The event parameter</param> 
        protected override void OnPaint(PaintEventArgs e)
        {
            lock (this)
            {
                // Null when no silent image is set or the frame list is empty.
                if (this.currentFrame == null)
                {
                    return;
                }

                var wAttr = new ImageAttributes();
                // Treat the transparent color as a color key when one is set
                if (this.transparentColor != Color.Transparent && this.transparentColor != Color.Empty)
                {
                    // The same low and high value means only pixels of exactly that colour are
                    // left undrawn; Color.Transparent and Color.Empty both turn the key off.
                    wAttr.SetColorKey(this.transparentColor, this.transparentColor);

                    // SizeMode values other than these three draw nothing.
                    switch (this.SizeMode)
                    {
                        case PictureBoxSizeMode.Normal:
                            {
                                // Normal copies the top-left client-sized block of the frame at
                                // 1:1, so a frame larger than the client is cropped on the right
                                // and bottom.
                                e.Graphics.DrawImage(this.currentFrame, this.ClientRectangle,
                                    0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height, GraphicsUnit.Pixel, wAttr);
                                break;
                            }
                        case PictureBoxSizeMode.CenterImage:
                            {
                                // Offsets centre the frame: a 100-pixel-wide client and a 40-pixel
                                // frame give x = 30; a frame wider than the client gets a negative
                                // offset and is cropped equally on both sides.
                                e.Graphics.DrawImage(this.currentFrame, new Rectangle(
                                    this.ClientRectangle.X + (this.ClientRectangle.Width - this.currentFrame.Width) / 2,
                                    this.ClientRectangle.Y + (this.ClientRectangle.Height - this.currentFrame.Height) / 2,
                                    this.currentFrame.Width, this.currentFrame.Height),
                                    0, 0, this.currentFrame.Width, this.currentFrame.Height, GraphicsUnit.Pixel, wAttr);
                                break;
                            }
                        case PictureBoxSizeMode.StretchImage:
                            {
                                // Scales the whole frame to fill the client area, ignoring its
                                // aspect ratio.
                                e.Graphics.DrawImage(this.currentFrame, this.ClientRectangle,
                                    0, 0, this.currentFrame.Width, this.currentFrame.Height, GraphicsUnit.Pixel, wAttr);
                                break;
                            }
                    }
                }
                else
                {
                    // Draw an image 
                    switch (this.SizeMode)
                    {
                        // Same three drawings as above, with no colour key set on the attributes.
                        case PictureBoxSizeMode.Normal:
                            {
                                e.Graphics.DrawImage(this.currentFrame, this.ClientRectangle,
                                    0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height, GraphicsUnit.Pixel, wAttr);
                                break;
                            }
                        case PictureBoxSizeMode.CenterImage:
                            {
                                e.Graphics.DrawImage(this.currentFrame, new Rectangle(
                                    this.ClientRectangle.X + (this.ClientRectangle.Width - this.currentFrame.Width) / 2,
                                    this.ClientRectangle.Y + (this.ClientRectangle.Height - this.currentFrame.Height) / 2,
                                    this.currentFrame.Width, this.currentFrame.Height),
                                    0, 0, this.currentFrame.Width, this.currentFrame.Height, GraphicsUnit.Pixel, wAttr);
                                break;
                            }
                        case PictureBoxSizeMode.StretchImage:
                            {
                                e.Graphics.DrawImage(this.currentFrame, this.ClientRectangle,
                                    0, 0, this.currentFrame.Width, this.currentFrame.Height, GraphicsUnit.Pixel, wAttr);
                                break;
                            }
                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// WaitingStop means Stop was called and the tick handler is still showing its last frames.
        /// </summary>
        private enum AnimationState
        {
            Running,
            Stopped,
            WaitingStop,
        };

    }
}
