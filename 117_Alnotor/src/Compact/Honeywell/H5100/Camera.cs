/*
 * Shows a live camera preview from the barcode imager in a form control and turns a key press into
 * a still photo. TurnOn builds a Preview on the scanner object owned by the current mobile
 * computer, puts the scanner into bitmap mode with its lights on, and starts a worker thread
 * running Preview.CommandLoop. The UI side and that thread share only Preview's _command field:
 * the Request methods write it, and the loop reads it after each sleep. A key-up of 5 requests a
 * capture; the loop then raises Photo, and previewObj_Photo wraps LastPhoto in a Picture and
 * passes it on through OnPhoto. TurnOff must stop, then exit, then dispose and join, in that
 * order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using Alnotor.CompactForms;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Honeywell.H5100
{
	public class Camera : PhotoImager, IDisposable
	{
		private Preview previewObj = null;
		private Thread previewThread = null;
		/// <summary>
		/// Guards TurnOn against repeats and makes TurnOff a no-op on the scanner while false.
		/// </summary>
		private bool turnedOn = false;

		public Camera()
		{ }

		public override void TurnOn(Control previewBox)
		{
			if (turnedOn)
				return;

			var scanner = HoneywellMobileComputer.Current.HScanner.CBScanner;

			previewObj = null;
			// Removing before adding keeps a single subscription when TurnOn runs again after an
			// earlier failed attempt, because an equal delegate is removed.
			FormControl.GlobalKeyUp -= new KeyEventHandler(FormControl_GlobalKeyUp);
			FormControl.GlobalKeyUp += new KeyEventHandler(FormControl_GlobalKeyUp);
			try
			{
				previewObj = new Preview(previewBox, scanner);
				previewObj.Photo += new EventHandler(previewObj_Photo);
				scanner.SetImageBitmap(true);
				scanner.SetScanLightsMode((int)SCANLIGHTSMODE.SCANLIGHTSMODE_ON);
				scanner.Enable(true);
				// The thread starts while the command is still Stopped, so it idles until
				// RequestStart below switches it to Start.
				previewThread = new Thread(previewObj.CommandLoop);
				previewThread.Start();

				previewObj.RequestStart();

				// Set only when every step above succeeded; if any step throws, the error is
				// logged and turnedOn stays false.
				turnedOn = true;
			}
			catch (Exception ex)
			{
				Log.Write("Не удалось активировать камеру на Honeywell 5100", ex);
			}
		}

		/// <summary>
		/// Runs when Preview raises Photo after a capture; a null LastPhoto is reported as a
		/// failure with no picture.
		/// </summary>
		private void previewObj_Photo(object sender, EventArgs e)
		{
			PhotoArgs args = new PhotoArgs();
			Bitmap bmp = previewObj.LastPhoto;
			if (bmp != null)
			{
				args.Success = true;
				// ToMemory keeps the bitmap in memory; otherwise it is written to Path as JPEG
				// first.
				if (ToMemory)
				{
					Picture pic = new Picture(bmp);
					args.Picture = pic;
				}
				else
				{
					try
					{
						bmp.Save(Path, System.Drawing.Imaging.ImageFormat.Jpeg);
						Picture pic = new Picture(Path, bmp);
						args.Picture = pic;
					}
					catch (Exception ex)
					{
						Log.Write("SymbolPhotoImager запись в файл "+Path, ex);
						// A failed save reports failure, and args.Picture stays unset.
						args.Success = false;
					}
				}
			}
			else
			{
				args.Success = false;
				args.Picture = null;
			}

			OnPhoto(args);
		}

		void FormControl_GlobalKeyUp(object sender, KeyEventArgs e)
		{
			// A capture request replaces whatever command the preview loop currently holds.
			if (e.KeyCode == System.Windows.Forms.Keys.D5 && turnedOn && previewObj != null)
				previewObj.RequestCapture();
		}

		public override void TurnOff()
		{
			// Unsubscribed before the turnedOn check, so the key handler is also removed after a
			// TurnOn that failed.
			FormControl.GlobalKeyUp -= new KeyEventHandler(FormControl_GlobalKeyUp);

			if (!turnedOn)
				return;

			var scanner = HoneywellMobileComputer.Current.HScanner.CBScanner;

			try
			{
				previewObj.RequestStop();
				// The pause gives the loop time to run PreviewStop before Exit replaces the
				// command; if Exit came first, the loop would quit without stopping the stream.
				System.Threading.Thread.Sleep(1000);
				previewObj.RequestExit();
				System.Threading.Thread.Sleep(100);

				previewObj.Dispose();
				// Blocks until CommandLoop sees Exit and returns.
				previewThread.Join();

				previewObj.Photo -= new EventHandler(previewObj_Photo);
				previewObj = null;
				previewThread = null;
			}
			catch (Exception ex)
			{
				Log.Write("Не удалось деактивировать камеру на Honeywell 5100", ex);
			}

			try
			{
				// Runs even if stopping the preview failed, and turnedOn is reset either way.
				scanner.Enable(false);
			}
			catch
			{ }
			turnedOn = false;
		}

		public override bool IsTurnedOn
		{
			get { return turnedOn; }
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
	}

	/// <summary>
	/// Runs the preview stream on its own thread, driven by a command value that other threads set
	/// and the loop polls.
	/// </summary>
	public class Preview
	{
		private Control ctrl = null;

		/// <summary>
		/// The region of every frame that DrawBitmap copies; CalcDestRect also uses its
		/// proportions.
		/// </summary>
		private Rectangle srcRect = new Rectangle(0, 0, 376, 240);
		/// <summary>
		/// Computed once in the constructor, so later changes to the control's size are not picked
		/// up.
		/// </summary>
		private Rectangle destRect = Rectangle.Empty;

		private BCD.net.CBScanner _BScanner;

		private int _previewInterval;
		private Graphics _formGraphics;

		//here code does threading stuff
		private PreviewCommand _command;

		private Bitmap lastBitmap = null;

		public Preview(Control ctrl, BCD.net.CBScanner BScanner)
		{
			this.ctrl = ctrl;
			CalcDestRect();
			
			// Created once here and then drawn on from the loop thread, until Dispose releases it.
			_formGraphics = ctrl.CreateGraphics();
			_BScanner = BScanner;
			// Starting as Stopped makes the loop idle until a request arrives.
			_command = PreviewCommand.Stopped;
			_previewInterval = 1;
		}

		public void Dispose()
		{
			_formGraphics.Dispose();
		}

		public int RequesetCommandState()
		{
			return (int)_command;
		}

		public void RequestStart()
		{
			_command = PreviewCommand.Start;
		}

		public void RequestStop()
		{
			_command = PreviewCommand.Stop;
		}

		public void RequestCapture()
		{
			_command = PreviewCommand.Capture;
		}

		public void RequestExit()
		{
			_command = PreviewCommand.Exit;
		}

		/// <summary>
		/// The interval is in milliseconds: the time the loop sleeps before each pass.
		/// </summary>
		public int GetPreviewInterval()
		{
			return _previewInterval;
		}

		public void SetPreviewInterval(int newPreviewInterval)
		{
			_previewInterval = newPreviewInterval;
		}

		//commands the stream state
		public enum PreviewCommand
		{
			Start = 0,	//Start the preview stream
			Continue = 1, //Continue in the preview stream
			Stop = 2,		//Stop the preview stream, cleanup
			Stopped = 3,	//In the stopped state
			Capture = 4,	//Request a capture
			Exit = 5		//Exit the thread
		}

		//the main command loop
		public void CommandLoop()
		{
			bool fExit = false;
			while (!fExit)
			{
				// With the default interval of 1, the loop checks the command about once per
				// millisecond.
				System.Threading.Thread.Sleep(_previewInterval);
				switch (_command)
				{
					case PreviewCommand.Start:
						PreviewStart();
						// Switching to Continue straight away makes stream init and start run once
						// per Start request.
						_command = PreviewCommand.Continue;
						break;
					case PreviewCommand.Continue:
						{
							PreviewContinue();
						}
						break;
					case PreviewCommand.Stop:
						PreviewStop();
						// Re-checked because another thread may have set a new command (such as
						// Exit from TurnOff) while PreviewStop ran; that request is then kept, not
						// overwritten.
						if (_command == PreviewCommand.Stop)
							_command = PreviewCommand.Stopped;
						break;
					case PreviewCommand.Capture:
						PreviewStop();
						// Set before the capture so it runs once; the preview then stays stopped
						// until a new Start request.
						_command = PreviewCommand.Stopped;
						PreviewCapture();
						break;
					case PreviewCommand.Stopped:
						break;
					case PreviewCommand.Exit:
						_command = PreviewCommand.Exit;
						// Ending the loop lets the thread finish, which is what TurnOff's Join
						// waits for.
						fExit = true;
						break;
				}
			}
		}

		private void PreviewStart()
		{
			_BScanner.ImageStreamInit();	//initialize the stream with the preview parameters
			_BScanner.ImageStreamStart();	//start the camera for preview
		}

		private void PreviewContinue()
		{
			if (_BScanner.ImageStreamRead())	//got an image!
			{
				Bitmap bitmap = _BScanner.GetImageBitmap(true);
				DrawBitmap(bitmap);	//draw the image
				// Preview frames are disposed after drawing, but the captured bitmap is kept in
				// lastBitmap for the Photo handler.
				bitmap.Dispose();
			}
		}

		private void PreviewStop()
		{
			_BScanner.ImageStreamStop();	//stop the stream
			// The still image taken here is what PreviewCapture later reads with
			// GetImageBitmap(false).
			_BScanner.CaptureImage();		//capture the image for final display
		}

		private void PreviewCapture()
		{
			//get the bitmap
			Bitmap bitmap = _BScanner.GetImageBitmap(false);
			DrawBitmap(bitmap);
			lastBitmap = bitmap;
			// Photo is raised through FormStack.BeginInvoke, not on the loop thread, and the
			// handler is checked for null when the delegate runs.
			FormStack.BeginInvoke(new System.Threading.ThreadStart(delegate()
					{
						if (Photo != null)
							Photo(this, EventArgs.Empty);
					}));
			
		}

		public Bitmap LastPhoto 
		{
			get { return lastBitmap; }
			set { lastBitmap = value; }
		}

		public event EventHandler Photo;

		/// <summary>
		/// Fits srcRect's proportions into the control and centres them; e.g. a 240x320 control
		/// gives 240/376≈0.64 &lt; 320/240≈1.33, so width 240, height 240*240/376=153, origin (0,
		/// 83).
		/// </summary>
		private void CalcDestRect()
		{
			float aspectY = ((float)ctrl.Width) / srcRect.Width;
			float aspectX = ((float)ctrl.Height) / srcRect.Height;
			int resultX, resultY;
			if (aspectY < aspectX)//ширина "узкая"
			{
				resultX = ctrl.Width;
				resultY = (int)((float)ctrl.Width * srcRect.Height / srcRect.Width);
			}
			else//высота "узкая"
			{
				resultY = ctrl.Height;
				resultX = (int)((float)ctrl.Height * srcRect.Width / srcRect.Height);

			}

			destRect = new Rectangle((ctrl.Width - resultX) / 2, (ctrl.Height - resultY) / 2, resultX, resultY);
		}

		//draws a scaled bitmap on the form
		private void DrawBitmap(Bitmap bitmap)
		{
			GraphicsUnit graphicsUnit = GraphicsUnit.Pixel;

			// Scales the fixed source region into destRect, leaving the control's margins
			// untouched.
			_formGraphics.DrawImage(bitmap, destRect, srcRect, graphicsUnit);
		}
	}
}
