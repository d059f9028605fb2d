/*
 * Drives a DirectShow camera as a CameraDevice. The constructor reads the shoot key, flash key and
 * flash state from the "pidioncamera" configuration section, selects media type 0 and initializes
 * the device, throwing if that fails. TurnOn hooks KeyUp on the owner form, starts the preview in
 * the given control and adds a flash toggle picture to the current ActionForm; TurnOff undoes
 * these steps. While the camera is on, key presses trigger MakePhoto, SwitchFlash or a backspace
 * cancel. The _fTurnedOn flag gates the key handler and makes repeated TurnOn or TurnOff calls do
 * nothing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using DirectShowNETCF.Camera;
using Alnotor.Warehouse.Compact;
using Alnotor.CompactForms;
using Alnotor.DataCollection;

namespace Alnotor.Compact.Pidion.Camera
{
    public class Camera : Alnotor.Warehouse.Compact.CameraDevice, IDisposable
    {
        #region - members -
        private System.Drawing.Image flashonImage;
        private System.Drawing.Image flashoffImage;
        private PictureBox _picFlash;
        private bool _fFlash = false, _fTurnedOn = false;
        /// <summary>
        /// Both keys stay at their default, Keys.None, when the setting is missing or cannot be
        /// parsed.
        /// </summary>
        private Keys keyFlash, keyShoot;
        public override bool IsTurnedOn { get { return _fTurnedOn; } }
        public override Alnotor.Warehouse.Picture MakePhoto()
        {
            // The same temp path is used for every shot, so the previous image is deleted before
            // the new capture is written.
            if (File.Exists(strTempImage))
                File.Delete(strTempImage);

            // A flash failure is only logged, and the capture still goes ahead.
            if (_fFlash && !_camera.flashOn())
                Log.Write("Camera.MakePhoto.FlashOn error");

            // On failure null is returned before OnPhoto, so subscribers hear only about
            // successful captures.
            if (!_camera.stillImage(strTempImage))
            {
                Log.Write("Camera.MakePhoto.StillImage error");
                return null;
            }

            var pic = new Alnotor.Warehouse.Picture(strTempImage);

            var pict = new Alnotor.Warehouse.Compact.PhotoArgs();
            pict.Picture = pic;
            pict.Success = true;
            OnPhoto(pict);

            return pic;


        }
        private string strTempImage = "\\temp.bmp";
        private string strMemoryImage = "\\memory.jpg";
        private DirectShowNETCF.Camera.Camera _camera = new DirectShowNETCF.Camera.Camera();
        #endregion

        #region + ctor +
        /// <summary>
        /// Creates camera object
        /// </summary>
        public Camera()
        {
            // flash images
            flashoffImage = new System.Drawing.Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("Alnotor.Compact.Core.Camera.Pidion.Images.flashoff.png"));
            flashonImage = new System.Drawing.Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("Alnotor.Compact.Core.Camera.Pidion.Images.flashon.png"));
            LoadSettings();

            var supportedLists = _camera.getMediaTypes();
            Log.Write("Supported resolutions: ");
            foreach (var v in supportedLists)
            {
                Log.Write("\t" + v);
            }

            _camera.CapType = DirectShowNETCF.Camera.CaptureType.FlashPhoto;
            // Index 0 picks the first entry of the list logged above.
            _camera.setMediaType(0);

            // A failed init throws, so no Camera object is created.
            if (!_camera.init())
            {
                Log.Write("Camera.Init error");
                throw new Exception("Camera.Init error");
            }
        }

        void LoadSettings()
        {
            // Key names are converted by EnumConverter, so "F1" becomes Keys.F1; a name it rejects
            // is swallowed and leaves the field unchanged.
            var kshoot = MainApp.Configuration["pidioncamera"]["shootKey"];
            if (!String.IsNullOrEmpty(kshoot))
            {
                try
                {
                    keyShoot = (Keys)(new EnumConverter(typeof(Keys)).ConvertFromString(kshoot));
                }
                catch
                {
                }
            }
            else
            {
                keyShoot = Keys.None;
            }

            var kflash = MainApp.Configuration["pidioncamera"]["flashKey"];
            if (!String.IsNullOrEmpty(kflash))
            {
                try
                {
                    keyFlash = (Keys)(new EnumConverter(typeof(Keys)).ConvertFromString(kflash));
                }
                catch
                {
                }
            }

            // A numeric value is tried first: "1" turns the flash on and "0" leaves it off. Text
            // that is not a byte, such as "true" or "300", falls through to bool.Parse, and a
            // failure there keeps the flash off.
            var flash = MainApp.Configuration["pidioncamera"]["flashState"];
            if (!String.IsNullOrEmpty(flash))
            {
                try
                {
                    if (Byte.Parse(flash) > 0) _fFlash = true;
                }
                catch
                {
                    try
                    {
                        _fFlash = bool.Parse(flash);
                    }
                    catch
                    {
                    }
                }
            }
        }
        #endregion

        #region - members -

        /// <summary>
        /// Toggles the flash only for this session; unlike SwitchFlash, it does not write
        /// flashState back to the configuration.
        /// </summary>
        private void _picFlash_Click(object sender, EventArgs e)
        {
            _fFlash = !_fFlash;
            if (_fFlash)
                _picFlash.Image = flashonImage;
            else
                _picFlash.Image = flashoffImage;
        }
        #endregion

        #region + CameraDevice interface +


        /// <summary>
        /// Start camera
        /// </summary>
        /// <param name="previewBox">Display area</param>
        public override void TurnOn(System.Windows.Forms.Control previewBox)
        {
            if (_fTurnedOn)
                return;
            if (Alnotor.CompactForms.FormStack.OwnerForm != null)
            {
                // Removing the handler before adding it keeps a single subscription on the owner
                // form.
                Alnotor.CompactForms.FormStack.OwnerForm.KeyUp -= new System.Windows.Forms.KeyEventHandler(MainForm_KeyUp);
                Alnotor.CompactForms.FormStack.OwnerForm.KeyUp += new System.Windows.Forms.KeyEventHandler(MainForm_KeyUp);
            }

            // The preview renders into the control's window handle. If this throws, _fTurnedOn
            // stays false.
            if (!_camera.run(previewBox.Handle))
            {
                Log.Write("Camera.TurnOn.Run error");
                throw new Exception("Camera.TurnOn.Run error");
            }

            // The flash picture box is created once and reused by later TurnOn calls.
            if (_picFlash == null)
            {
                _picFlash = new PictureBox();
                _picFlash.Size = new System.Drawing.Size(32, 32);
                _picFlash.SizeMode = PictureBoxSizeMode.StretchImage;
            }

            if (_fFlash)
                _picFlash.Image = flashonImage;
            else
                _picFlash.Image = flashoffImage;

            // This subscription is matched by the unsubscribe in TurnOff, so on/off cycles do not
            // pile up handlers.
            _picFlash.Click += new EventHandler(_picFlash_Click);
            // The flash toggle is shown only when the current form is an ActionForm.
            var AF = FormStack.Current as Alnotor.Warehouse.Compact.ActionForm;
            if (AF != null)
                AF.AddControlPic(_picFlash);

            _fTurnedOn = true;

        }

        /// <summary>
        /// Stop camera
        /// </summary>
        public override void TurnOff()
        {
            if (!_fTurnedOn)
                return;
            if (Alnotor.CompactForms.FormStack.OwnerForm != null)
            {
                Alnotor.CompactForms.FormStack.OwnerForm.KeyUp -= new System.Windows.Forms.KeyEventHandler(MainForm_KeyUp);
            }

            _camera.stop();
            if (_picFlash != null)
            {
                _picFlash.Click -= new EventHandler(_picFlash_Click);
                var AF = FormStack.Current as Alnotor.Warehouse.Compact.ActionForm;
                if (AF != null)
                {
                    AF.RemoveControlPic(_picFlash);
                }
                else
                {
                    // If the current form is not an ActionForm, the box is detached by clearing
                    // its parent.
                    _picFlash.Parent = null;
                }
            }
            _fTurnedOn = false;
        }

        void SwitchFlash()
        {
            // This requires the camera to be on, which ensures _picFlash has been created.
            if (!_fTurnedOn) return;
            _fFlash = !_fFlash;
            if (_fFlash)
            {
                // Stores "1" or "0", which the byte branch of LoadSettings reads back on the next
                // start.
                MainApp.Configuration["pidioncamera"]["flashState"] = "1";
                _picFlash.Image = flashonImage;
            }
            else
            {
                MainApp.Configuration["pidioncamera"]["flashState"] = "0";
                _picFlash.Image = flashoffImage;
            }
            // Pumps pending messages so the new flash icon repaints immediately.
            Application.DoEvents();
        }

        void MainForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (!_fTurnedOn) return;
            // The shoot key is checked before the flash key, so a key configured for both takes a
            // photo.
            if (e.KeyCode == keyShoot)
            {
                MakePhoto();
                return;
            }
            if (e.KeyCode == keyFlash)
            {
                SwitchFlash();
                return;
            }

            if (e.KeyValue == 8)// бекспейс
            {
                // The camera is released before OnCancel notifies listeners.
                Dispose();
                OnCancel();
                return;
            }
        }

        public void Dispose()
        {
            // Turning off first unhooks the key handler and stops the preview before the device is
            // released.
            if (_fTurnedOn)
                TurnOff();
            _camera.release();
        }

        #endregion

    }
}
