using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
    public class Camera : PhotoImager,
                          IDisposable
    {
        private HoneywellScanner _scanner;

        public Camera(HoneywellScanner scanner)
        {
            _scanner = scanner;
        }

        private Preview previewObj = null;
        private System.Threading.Thread previewThread = null;

        public override void TurnOn(Control previewBox)
        {
            if (turnedOn)
                return;

            previewObj = null;

            // Removing the handler before adding it keeps a single subscription, even if TurnOn
            // runs again after a failed attempt.
            FormControl.GlobalKeyUp -= this.FormControl_GlobalKeyUp;
            FormControl.GlobalKeyUp += this.FormControl_GlobalKeyUp;
            try
            {
                previewObj = new Preview(previewBox, _scanner.CBScanner);
                previewObj.Photo += new EventHandler(previewObj_Photo);

                _scanner.CBScanner.SetImageBitmap(true);
                _scanner.CBScanner.SetScanLightsMode(3);
                _scanner.CBScanner.Enable(true);

                previewThread = new System.Threading.Thread(previewObj.CommandLoop);
                previewThread.Start();
                // The loop starts in Stopped, so nothing streams until this Start is seen on the
                // loop thread's next poll.
                previewObj.RequestStart();
                // turnedOn is set only after every step succeeds. If any step throws, the camera
                // stays off and TurnOn can be retried.
                turnedOn = true;
            }
            catch(Exception ex)
            {
                Log.Write(LR.Get("Failed to activate the camera on a Honeywell 5100"), ex);
            }
        }

        void previewObj_Photo(object sender, EventArgs e)
        {
            PhotoArgs arg = new PhotoArgs();
            Bitmap bitmap = previewObj.LastPhoto;
            // A null LastPhoto reports failure with no picture.
            if (bitmap != null)
            {
                arg.Success = true;
                if (ToMemory)
                {
                    // In memory mode the bitmap is wrapped as is, and no file is written.
                    Picture pic = new Picture(bitmap);
                    arg.Picture = pic;
                }
                else
                {
                    try
                    {
                        // The JPEG is written to Path first. If saving throws, Success is reset to
                        // false and no Picture is attached.
                        bitmap.Save(Path, System.Drawing.Imaging.ImageFormat.Jpeg);
                        Picture pic = new Picture(Path, bitmap);
                        arg.Picture = pic;
                    }
                    catch (Exception ex)
                    {
                        Log.Write(LR.Get("Write the received photo to a file") + " " + Path, ex);
                        arg.Success = false;
                    }
                }
            }
            else
            {
                arg.Success = false;
                arg.Picture = null;
            }
            OnPhoto(arg);
        }

        // event handler to take a photo when the user presses the button
        private void FormControl_GlobalKeyUp(object sender, KeyEventArgs e)
        {
            // Only the 5 key, released while the camera is on, triggers a capture.
            if (e.KeyCode == Keys.D5 && turnedOn)
            {
                if (previewObj != null)
                {
                    previewObj.RequestCapture();
                }
            }
        }

        public override void TurnOff()
        {
            // The key handler is removed even when the camera is off, so a stray subscription
            // never survives TurnOff.
            FormControl.GlobalKeyUp -= this.FormControl_GlobalKeyUp;

            if (!turnedOn)
            {
                return;
            }
            try
            {
                // The sleep gives the loop thread time to poll and act on Stop before Exit
                // replaces the command. Without it, Stop could be overwritten and the stream left
                // running.
                previewObj.RequestStop();
                System.Threading.Thread.Sleep(1000);
                previewObj.RequestExit();
                System.Threading.Thread.Sleep(100);
                // The graphics object is disposed before Join, after the loop has been given time
                // to leave. Dispose only releases the drawing surface.
                previewObj.Dispose();
                previewThread.Join();
                previewObj.Photo -= previewObj_Photo;
                previewObj = null;
                previewThread = null;
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Failed to deactivate the camera on the Honeywell 5100"), ex);
            }
            // The scanner is disabled and turnedOn is cleared even if the shutdown above threw, so
            // a later TurnOn starts from scratch.
            try
            {
                _scanner.CBScanner.Enable(false);
            }
            catch { }
            turnedOn = false;
        }

        public override bool IsTurnedOn
        {
            get
            {
                return turnedOn;
            }
        }

        protected override void OnPhoto(PhotoArgs e)
        {
            base.OnPhoto(e);
        }

        #region IDisposable Members

        public void Dispose()
        {
            TurnOff();
        }

        #endregion

        bool turnedOn = false;
    }

    public class Preview
    {
        public enum PreviewCommand
        {
            Start = 0,
            Continue = 1,
            Stop = 2,
            Stopped = 3,
            Capture = 4,
            Exit = 5
        }


        // Preview member variables
        private BCD.net.CBScanner _BScanner;       // barcode scanner object

        private int _previewInterval;              // interval between preview polling xtions

        /// <summary>
        /// This holds a single command slot with no queue. The last Request call before the next
        /// poll wins, so an earlier request can be overwritten unseen.
        /// </summary>
        private PreviewCommand _command;            // current preview loop command

        private Graphics _formGraphics = null;      // current form graphics object

        /// <summary>
        /// Only this 376x240 region of each frame is drawn. CalcDestRect scales it to fit the
        /// control while keeping its aspect ratio.
        /// </summary>
        private Rectangle srcRect = new Rectangle(0, 0, 376, 240);
        private Rectangle destRect = Rectangle.Empty;
        private Control ctrl;

        private Bitmap lastBitmap;

        public Preview(Control ctrl, BCD.net.CBScanner BScanner)
        {
            this.ctrl = ctrl;
            CalcDestRect();

            // Scanner initialize
            _formGraphics = ctrl.CreateGraphics();
            _BScanner = BScanner;
            _command = PreviewCommand.Stopped;
            _previewInterval = 1;
        }

        /// <summary>
        /// This only releases the graphics object. The scanner and the last bitmap are not disposed
        /// here.
        /// </summary>
        public void Dispose()
        {
            _formGraphics.Dispose();
        }
        /// <summary>
        /// Returns current preview command value
        /// </summary>
        public int RequesetCommandState()
        {
            return (int)_command;
        }

        /// <summary>
        /// Request the preview loop to start a preview
        /// </summary>
        public void RequestStart()
        {
            _command = PreviewCommand.Start;
        }

        /// <summary>
        /// Request preview loop to stop a preview
        /// </summary>
        public void RequestStop()
        {
            _command = PreviewCommand.Stop;
        }

        /// <summary>
        /// Request the preview loop to capture and image
        /// </summary>
        public void RequestCapture()
        {
            _command = PreviewCommand.Capture;
        }

        /// <summary>
        /// Request the preview loop to exit the command loop
        /// </summary>
        public void RequestExit()
        {
            _command = PreviewCommand.Exit;
        }
 
        /// <summary>
        /// Returns current preview thread polling interval;
        /// </summary>
        public int GetPreviewInterval()
        {
            return _previewInterval;
        }
 
       /// <summary>
        /// Sets current preview thread polling interval;
        /// </summary>
        public void SetPreviewInterval(int newPreviewInterval)
        {
            _previewInterval = newPreviewInterval;
        }
 
        /// <summary>
        /// Preview main thread. This is the global preview thread function that polls the current _command member variable to determine what to doo and then executes the comand.
        /// </summary>
        public void CommandLoop()
        {
	        bool bExit = false;

	        while (!bExit)
	        {
		        // Give the system a time slice between each command poll
		        System.Threading.Thread.Sleep(_previewInterval);

		        // Parse the current preview command
		        switch (_command)
		        {
			        case PreviewCommand.Start:
				        PreviewStart();
				        // The initial preview command is 'start' but we always want to make the next command 'continue'
				        _command = PreviewCommand.Continue;
				        break;

			        case PreviewCommand.Continue:
				        PreviewContinue();
				        break;

			        case PreviewCommand.Stop:
				        PreviewStop();
				        if (_command == PreviewCommand.Stop)
					        _command = PreviewCommand.Stopped;
				        break;

			        case PreviewCommand.Capture:
				        // The scanner stream is stopped before the still is read, so the capture
				        // cannot pick up a live preview frame.
				        PreviewStop();
				        // When the preview is stopped the command changes to stopped; however, we need to stay in this command group to snap an image.
				        _command = PreviewCommand.Stopped;
				        // The command is already set to Stopped, so the loop idles after one
				        // capture and does not take the photo again. A new RequestStart is needed
				        // to resume the preview.
				        PreviewCapture();
				        break;

			        case PreviewCommand.Exit:
				        // Setting bExit to true ends the command loop; however, we need to leave the _command state inact so the loop knows why we exit and doesn't attempt to restart on the end of a continue.
				        _command = PreviewCommand.Exit;
				        bExit = true;
				        break;

			        default:
				        break;
		        }
	        }
        }

        /// <summary>
        /// Start the preview loop going
        /// </summary>
        private void PreviewStart()
        {
	        _BScanner.ImageStreamInit();
	        _BScanner.ImageStreamStart();
        }

        /// <summary>
        /// Issues a continue command to the preview object
        /// </summary>
        private void PreviewContinue()
        {
            if (_BScanner.ImageStreamRead())
            {
                Bitmap bm = _BScanner.GetImageBitmap(true);
                DrawBitmap(bm);
                // Each preview frame is disposed after drawing, so only one frame is alive per
                // poll.
                bm.Dispose();
            }
        }

        private void PreviewStop()
        {
            _BScanner.ImageStreamStop();
            _BScanner.CaptureImage();
        }

        private void PreviewCapture()
        {
            Bitmap bm = _BScanner.GetImageBitmap(false);
            DrawBitmap(bm);
            // This bitmap is kept for LastPhoto and is not disposed here, unlike the preview
            // frames.
            lastBitmap = bm;

            // Notify that the photo finished
            FormStack.BeginInvoke(new System.Threading.ThreadStart(delegate
            {
                // Photo is posted through FormStack.BeginInvoke instead of being raised directly
                // on the loop thread.
                if (Photo != null)
                    Photo(this, EventArgs.Empty);
            }));
        }

        /// <summary>
        /// Takes bitmap and push it to the display device
        /// </summary>
        private void DrawBitmap(Bitmap bitmap)
        {
            GraphicsUnit units = GraphicsUnit.Pixel;
            _formGraphics.DrawImage(bitmap, destRect, srcRect, units);
        }

        public Bitmap LastPhoto
        {
            get
            {
                return lastBitmap;
            }
            set
            {
                lastBitmap = value;
            }
        }

        public event EventHandler Photo;

        #region Gets the scale computed dest rectangle
        private void CalcDestRect()
        {
            // The smaller scale factor decides which side fills the control. For a 240x240
            // control, wScale = 240/376 ≈ 0.64 and hScale = 1.0, so the width fills, hDest =
            // 240*240/376 = 153, and the image is centred at (0, 43, 240, 153).
            float wScale = (float)ctrl.Width / (float)srcRect.Width;
            float hScale = (float)ctrl.Height / (float)srcRect.Height;
            int wDest, hDest;
            if (wScale < hScale)
            {
                wDest = ctrl.Width;
                hDest = (int)((float)ctrl.Width * (float)srcRect.Height / srcRect.Width);
            }
            else
            {
                hDest = ctrl.Height;
                wDest = (int)((float)ctrl.Height * (float)srcRect.Width / srcRect.Height);
            }
            // Any leftover space is split evenly on both sides, so the picture is centred in the
            // control.
            destRect = new Rectangle((ctrl.Width - wDest) / 2, (ctrl.Height - hDest) / 2, wDest, hDest);
        }
        #endregion
    }
}
