/*
 * Drives a Symbol imager as a still camera. TurnOn lazily creates the imager after disabling the
 * internal scanner, applies aiming, lamp, JPEG quality and resolution, fits a viewfinder inside
 * the preview control, starts acquisition, and hooks the hardware trigger and global key events.
 * Releasing the trigger grabs one frame, turns the camera off and raises OnPhoto with either
 * in-memory bytes or a file written at Path. Illumination cycles through three states by key or
 * icon click, and the chosen state is saved back to the camera configuration section. TurnOff
 * removes the UI and event hooks; Dispose also releases the trigger, imager and controls.
 */
using System;
using System.Collections.Generic;
using Symbol.Imaging;
using System.Windows.Forms;
using System.Drawing;
using Symbol.ResourceCoordination;
using Alnotor.CompactForms;
using Alnotor.DataCollection;
using System.IO;

namespace Alnotor.Warehouse.Compact
{
	public class SymbolPhotoImager : PhotoImager
	{
		Keys illuminationKey;
		byte illuminationState = 0; //0-no flash; 1-flash on focus (and trigger), 2-always on
		bool firstTurnOn = true;

		/// <summary>
		/// Shared icons are loaded once from embedded resources. Both SetAdditionPics and
		/// SwitchIllumination pick one of them by illuminationState.
		/// </summary>
		static Image illum0Image;
		static Image illum1Image;
		static Image illum2Image;

		List<Trigger> triggers = new List<Trigger>();
		PictureBox illuminatePic;
		Alnotor.CompactForms.Button illumButton;

		Imager imager;
		Symbol.ResourceCoordination.Trigger trigger;
		Trigger.TriggerEventHandler triggerHandler;
		Control viewFinderBox;

		static SymbolPhotoImager()
		{
			illum0Image = new Bitmap(typeof(SymbolPhotoImager).Assembly.GetManifestResourceStream("Alnotor.Compact.Core.Symbol.Images.lighting-none-icon.png"));
			illum1Image = new Bitmap(typeof(SymbolPhotoImager).Assembly.GetManifestResourceStream("Alnotor.Compact.Core.Symbol.Images.lighting-focus-icon.png"));
			illum2Image = new Bitmap(typeof(SymbolPhotoImager).Assembly.GetManifestResourceStream("Alnotor.Compact.Core.Symbol.Images.lighting-always-icon.png"));
		}


		private void LoadSettings()
		{
			// Configuration is read only on the first TurnOn, and parse failures keep the defaults
			// (Keys.None, state 0). After that, SwitchIllumination writes the state back itself.
			if (firstTurnOn)
			{
				firstTurnOn = false;

				string keyStr = MainApp.Configuration["camera"]["illuminationKey"];
				if (keyStr != null && keyStr != "")
				{
					try { illuminationKey = (Keys)(new EnumConverter(typeof(Keys))).ConvertFromString(keyStr); }
					catch { }
				}

				string stateStr = MainApp.Configuration["camera"]["illuminationState"];
				if (stateStr != null && stateStr != "")
				{
					try { illuminationState = byte.Parse(stateStr); }
					catch { }
				}
			}
		}

		private void Init()
		{
			// The imager is reused across TurnOn and TurnOff cycles and is released only in
			// Dispose.
			if (imager != null)
				return;

			if (CommonDevice.Current.Scanner != null)
				(CommonDevice.Current.Scanner as SymbolMobileComputer.InternalScanner).Disable();

			// A null result means no imaging device was chosen or available, and this surfaces to
			// the caller of TurnOn as an exception.
			Symbol.Generic.Device descriptor = Symbol.StandardForms.SelectDevice.Select(Symbol.Imaging.Device.Title, Symbol.Imaging.Device.AvailableDevices);

			if (descriptor == null)
				throw new Exception(LR.Get("PhotoImager initialization error: no device found"));

			imager = new Imager(descriptor);
			imager.ImageFormat.FileFormat = FileFormats.Jpg;

		}

		public override void TurnOn(Control previewBox)
		{
			if (imager == null)
				Init();

			LoadSettings();

			if (CommonDevice.Current.Scanner != null)
				(CommonDevice.Current.Scanner as SymbolMobileComputer.InternalScanner).Disable();

			imager.AcqParams.AutoExposure = true;

			if (Aiming)
				imager.AcqParams.AimingMode = AimingModes.AlwaysOn;
			else
				imager.AcqParams.AimingMode = AimingModes.AlwaysOff;

			if (illuminationState == 2)
				imager.AcqParams.LampOn = true;
			else
				imager.AcqParams.LampOn = false;

			imager.ImageFormat.JPEGQuality = Quality;

			// The enum name is built from the requested size; for example, Width 640 and Height
			// 480 give "R_640x480". A name with no match is logged, and the device resolution is
			// left unchanged.
			if (Width != 0 && Height != 0)
			{
				try
				{
					imager.DevParams.Resolution = (Resolutions)Enum.Parse(typeof(Resolutions), "R_" + Width + "x" + Height, true);
				}
				catch
				{
					Log.Write(LR.Get("PhotoImager initialization: resolution is not supported") + "R_" + Width + "x" + Height);
				}
			}

			if (previewBox != null)
			{
				if (viewFinderBox == null) viewFinderBox = new Control();

				// This fits the native frame into the preview while keeping its aspect ratio. For
				// example, a native 1280x1024 frame in a 240x320 box gives aspectX 5.33 and
				// aspectY 3.2; X is larger, so the viewfinder becomes 240 wide and 1024/5.33 = 192
				// high.
				float aspectX = (float)imager.DevParams.XNativeResolution / (float)previewBox.Width;
				float aspectY = (float)imager.DevParams.YNativeResolution / (float)previewBox.Height;

				if (aspectX > aspectY)
				{
					viewFinderBox.Size = new Size(previewBox.Width, (int)(imager.DevParams.YNativeResolution / aspectX));
				}
				else
				{
					viewFinderBox.Size = new Size((int)(imager.DevParams.XNativeResolution / aspectY), previewBox.Height);
				}

				// The viewfinder is centred horizontally and top-aligned, which leaves space below
				// it for the illumination icon.
				viewFinderBox.Location = new Point((previewBox.Width - viewFinderBox.Width) / 2, 0);

				previewBox.Controls.Add(viewFinderBox);
				viewFinderBox.BringToFront();

				imager.Viewfinder.Start(viewFinderBox);
			}

			imager.StartAcquisition();

			// The trigger covers all trigger IDs and is created once. The handler delegate is
			// stored so that the same instance can be removed in TurnOff.
			if (trigger == null)
			{
				trigger = new Symbol.ResourceCoordination.Trigger(new TriggerDevice(TriggerID.ALL_TRIGGERS, new System.Collections.ArrayList()));
				triggerHandler = trigger_Stage2Notify;
			}

			// Removing before adding keeps repeated TurnOn calls from subscribing twice.
			trigger.Stage2Notify -= triggerHandler;
			trigger.Stage2Notify += triggerHandler;

			FormControl.GlobalKeyDown -= FormControl_GlobalKeyDown;
			FormControl.GlobalKeyDown += FormControl_GlobalKeyDown;

			SetAdditionPics();
		}

		void illumButton_Disposed(object sender, EventArgs e)
		{
			illumButton = null;
		}
		void illumButton_Click(object sender, EventArgs e)
		{
			SwitchIllumination();
		}

		void FormControl_GlobalKeyDown(object sender, KeyEventArgs e)
		{
			if (!IsTurnedOn)
				return;

			// Keys.None means no key is configured, so the shortcut stays inactive.
			if (e.KeyCode == illuminationKey && illuminationKey != Keys.None)
			{
				SwitchIllumination();
			}
		}

		void trigger_Stage2Notify(object sender, TriggerEventArgs e)
		{
			// In state 1, the first trigger stage lights the lamp ahead of the shot. It returns
			// here because capture happens only on release.
			if (e.NewState == TriggerState.ON_BT1 && illuminationState == 1) //flash specially supported
			{
				imager.AcqParams.LampOn = true;
				return;
			}

			if (e.NewState == 0)//released
			{
				MemoryStream iStream = null;
				try
				{
					try
					{
						iStream = imager.GetImage();
					}
					catch (Exception ex)
					{
						Log.Write(LR.Get("SymbolPhotoImager photographing, couldn't get output data stream"), ex);
					}
				}
				finally 
				{
					// Because TurnOff runs in the finally block, the camera stops even when
					// GetImage fails. Every release therefore ends the session, and TurnOn must be
					// called again before the next photo.
					TurnOff();
				}

				PhotoArgs e2 = new PhotoArgs();

				if (iStream != null)
				{
					e2.Success = true;
					if (ToMemory)
					{
						byte[] bytes = iStream.GetBuffer();
						Picture p = new Picture(bytes);
						e2.Picture = p;
					}

					else
					{
						try
						{
							// A Path without a directory part yields an empty name and no
							// directory is created; missing directories are created.
							string directoryName = System.IO.Path.GetDirectoryName(Path);
							if (!String.IsNullOrEmpty(directoryName) && !Directory.Exists(directoryName))
								Directory.CreateDirectory(directoryName);

							using (FileStream fs = new FileStream(Path, System.IO.FileMode.Create))
							{
								// GetBuffer can be longer than the data, so only Length bytes are
								// written.
								fs.Write(iStream.GetBuffer(), 0, (int)iStream.Length);
							}

							Picture p = new Picture(Path);
							e2.Picture = p;
						}
						catch (Exception ex)
						{
							Log.Write(LR.Get("Write the received photo to a file") + " " + Path, ex);
							e2.Success = false;
						}
					}
				}
				else
				{
					e2.Success = false;
				}

				// OnPhoto is raised on every release, after the camera has been turned off, with
				// Success set according to the outcome.
				OnPhoto(e2);
			}
		}

		/// <summary>
		/// turn off the camera
		/// </summary>
		public override void TurnOff()
		{
			if (illumButton != null)
			{
				illumButton.Click -= illumButton_Click;
				if (illumButton.Parent != null)
					illumButton.Parent.Controls.Remove(illumButton);
			}

			// This must run before acquisition stops, because RemoveAdditionPics returns early
			// once IsTurnedOn becomes false.
			RemoveAdditionPics();

			FormControl.GlobalKeyDown -= FormControl_GlobalKeyDown;

			try
			{
				// A StopAcquisition failure is logged rather than thrown, so the trigger handler
				// is still unhooked afterwards.
				if (imager != null && imager.IsStarted)
				{
					if (imager.Viewfinder.IsStarted)
					{
						imager.Viewfinder.Stop();
					}

					try
					{
						imager.StopAcquisition();
					}
					catch (Exception ex)
					{
						Log.Write(LR.Get("SymbolPhotoImager disabled"), ex);
					}

					if (trigger != null)
					{
						trigger.Stage2Notify -= triggerHandler;
					}
				}
			}
			finally
			{
				// The viewfinder is detached in the finally block, even if stopping throws; the
				// control itself is kept for the next TurnOn.
				if (viewFinderBox != null && viewFinderBox.Parent != null)
				{
					viewFinderBox.Parent.Controls.Remove(viewFinderBox);
				}
			}
		}

		void SetAdditionPics()
		{
			if (viewFinderBox == null) return;

			Control parent = viewFinderBox.Parent;
			if (parent == null) return;

			// The icon is shown only if at least 40 px remain below the viewfinder, enough for the
			// 32 px icon and its 4 px offset.
			if (parent.Height - viewFinderBox.Height < 40) return;

			if (illuminatePic == null)
			{
				illuminatePic = new PictureBox();
				illuminatePic.Size = new Size(32, 32);
				illuminatePic.SizeMode = PictureBoxSizeMode.Normal;
			}

			if (illuminationState == 0)
				illuminatePic.Image = illum0Image;
			else if (illuminationState == 1)
				illuminatePic.Image = illum1Image;
			else
				illuminatePic.Image = illum2Image;

			// A click handler is added on each TurnOn; RemoveAdditionPics detaches it during
			// TurnOff so handlers do not accumulate.
			illuminatePic.Click += illuminatePic_Click;

			illuminatePic.Location = new Point(viewFinderBox.Right - illuminatePic.Width - 16, viewFinderBox.Bottom + 4);
			parent.Controls.Add(illuminatePic);
		}

		void RemoveAdditionPics()
		{
			if (!IsTurnedOn || illuminatePic == null)
				return;

			illuminatePic.Click -= illuminatePic_Click;
			illuminatePic.Parent = null;
		}

		void illuminatePic_Click(object sender, EventArgs e)
		{
			SwitchIllumination();
		}

		void SwitchIllumination()
		{
			if (!IsTurnedOn)
				return;

			// The state cycles 0 → 1 → 2 → 0.
			if (illuminationState == 2)
				illuminationState = 0;
			else
				illuminationState++;

			// The lamp is updated immediately, the state is saved, and the icon is changed;
			// DoEvents repaints the icon before returning.
			SetLampState();
			MainApp.Configuration["camera"]["illuminationState"] = illuminationState.ToString();

			if (illuminatePic != null)
			{
				if (illuminationState == 0)
					illuminatePic.Image = illum0Image;
				else if (illuminationState == 1)
					illuminatePic.Image = illum1Image;
				else
					illuminatePic.Image = illum2Image;

				System.Windows.Forms.Application.DoEvents();
			}
		}

		void SetLampState()
		{
			if (!IsTurnedOn)
				return;

			if (illuminationState == 2)
			{
				imager.AcqParams.LampOn = true;
			}
			else if (illuminationState == 1 && trigger != null && trigger.State != Symbol.ResourceCoordination.TriggerState.OFF)
			{
				imager.AcqParams.LampOn = true;
			}
			else
			{
				imager.AcqParams.LampOn = false;
			}
		}

		public void Dispose()
		{
			// TurnOff runs first, while the imager and trigger still exist, because it needs both
			// to stop acquisition and unhook events.
			if (IsTurnedOn)
				TurnOff();

			if (trigger != null)
			{
				trigger.Dispose();
				trigger = null;
			}

			if (imager != null)
			{
				imager.Dispose();
				imager = null;
			}

			if (illuminatePic != null)
			{
				illuminatePic.Dispose();
				illuminatePic = null;
			}

			if (illumButton != null)
			{
				illumButton = null;
			}

			if (viewFinderBox != null)
			{
				viewFinderBox.Dispose();
				viewFinderBox = null;
			}
		}

		public override bool IsTurnedOn
		{
			get
			{
				// The state comes from the imager itself rather than a separate flag, so it turns
				// false as soon as acquisition stops.
				if (imager == null || !imager.IsStarted) return false;

				return true;
			}
		}
	}
}
