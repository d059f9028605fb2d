/*
 * Base for RFID-driven visual actions that report no need for the barcode scanner or scan button,
 * restart the timer when they begin, and on auto-close finish toward AutoCloseDirection or else
 * NextDirection. Subclasses supply reader setup and a state-change handler, while AddEventHandlers
 * and RemoveEventHandlers attach and detach the read handlers on the current device's reader.
 * Transmit power comes from PowerValue, can be stepped by 10 through DownPower and UpPower, and is
 * written to the reader only when the RfidPowerControl hides. SetRfidValue redraws the icon of
 * menu item 1003 with the power number, or with an off icon at zero.
 */
using System;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.DataCollection;
using MelleVia;
using Android.Views;
using Alnotor.PluginInterop;
using Android.Graphics;
using Android.Runtime;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Util;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Base class for implementing RFID actions.
    /// </summary>
    public abstract class RfidActionBaseImpl : VisualAction, IRfidActionImplementation
    {
        /// <summary>
        /// Initial value of rfidCommand, so RfidCommand holds this command until it is assigned.
        /// </summary>
        protected const string defaultRfidCommand = "READ tagid";
        #region methods to override in subclasses

        protected abstract void InitReader();

        protected abstract void Rfid_StateChanged(object sender, EventArgs e);
        #endregion

        public override bool Working
        {
            get
            {
                return WorkingOnly;
            }
        }

        protected override void OnAutoClose()
        {
            if (Working)
            {
                _actionStartTime = DateTime.MaxValue;

                // The finish runs through FormStack.InvokeIfNeeded, and a non-empty
                // AutoCloseDirection takes precedence over NextDirection.
                FormStack.InvokeIfNeeded(() =>
                {
                    if (!string.IsNullOrEmpty(this.AutoCloseDirection))
                    {
                        ProcessActionAndFinish(this.AutoCloseDirection);
                        return;
                    }

                    ProcessActionAndFinish(NextDirection);
                }, false);
            }
        }

        /// <summary>
        /// Processes the action and finish.
        /// </summary>
        /// <param name="nextAction">The next action.</param>
        private void ProcessActionAndFinish(string nextAction)
        {
            // The target action is looked up by name, and forceProceed is true exactly when that
            // target is not interactive.
            var nextAct = ActionsApplication.Current.FindActionByName(nextAction);
            var forceProceed = !nextAct.Interactive;
            OnFinished(nextAction, forceProceed);
        }

        protected override void BeginImpl(bool repeatedly)
        {
            RestartTimer();
        }

        /// <summary>
        /// The action asks for neither the barcode scanner nor its scan button.
        /// </summary>
        public override bool NeedScanner
        {
            get
            {
                return false;
            }
        }

        protected override bool NeedScanButton
        {
            get
            {
                return false;
            }
        }

        public override bool Interactive
        {
            get { return true; }
        }

        string welcomeText = string.Empty;

        public string WelcomeText
        {
            get { return welcomeText; }
            set { welcomeText = value; }
        }

        string rfidCommand = Alnotor.Warehouse.Compact.RfidActionBaseImpl.defaultRfidCommand;

        public string RfidCommand
        {
            get { return rfidCommand; }
            set { rfidCommand = value; }
        }


        string powerValue = string.Empty;

        public string PowerValue
        {
            get { return powerValue; }
            set { powerValue = value; }
        }


        /// <summary>
        /// Hook for subclasses to free their visual resources, and the only thing
        /// DisposeInternalResources does in this class.
        /// </summary>
        protected virtual void DisposeInternalVisualResources()
        {
        }

        protected override void DisposeInternalResources()
        {
            DisposeInternalVisualResources();
        }

        protected virtual void OnStartupInitializeVisual()
        {
        }

        /// <summary>
        /// Base startup runs first, so subclass visual setup always sees an initialized action.
        /// </summary>
        protected override void OnStartupInitialize()
        {
            base.OnStartupInitialize();
            OnStartupInitializeVisual();
        }

        /// <summary>
        /// The Hidden handler is detached before disposing, and the field is cleared so the next
        /// ShowPower builds a fresh control through CreatePowerControls.
        /// </summary>
        protected virtual void RemoveControls()
        {
            if (powerControl != null)
            {
                powerControl.Hidden -= OnPowerControlHidden;
                powerControl.Dispose();
                powerControl = null;
            }
        }

        protected virtual void Rfid_SuccessfulRead(object sender, RfidSuccessEventArgs e)
        {

        }

        protected virtual void Rfid_FailedRead(object sender, RfidFailEventArgs e)
        {

        }

        /// <summary>
        /// With no reader an error box is shown and nothing is subscribed; the handlers are added
        /// with +=, so each call should be paired with RemoveEventHandlers or every event reaches a
        /// handler once per call.
        /// </summary>
        protected virtual void AddEventHandlers()
        {
            if (this.RfidReader == null)
            {
                MessageBox.Show(LR.Get("RFID reader unavailable!"), LR.Get("Error"));
                return;
            }
            RfidReader.SuccessfulRead += Rfid_SuccessfulRead;
            RfidReader.FailedRead += Rfid_FailedRead;
            RfidReader.StateChanged += Rfid_StateChanged;
        }

        protected virtual void RemoveEventHandlers()
        {
            if (RfidReader != null)
            {
                RfidReader.SuccessfulRead -= Rfid_SuccessfulRead;
                RfidReader.FailedRead -= Rfid_FailedRead;
                RfidReader.StateChanged -= Rfid_StateChanged;
            }
        }

        /// <summary>
        /// PowerValue without braces is parsed as an unsigned number and capped at 100, for example
        /// "150" gives 100 and "0" stays 0. Text that fails to parse, such as "-5", falls through
        /// to the template lookup, as does braced text like "{x}", whose session value is clamped
        /// to 1..100, so 0 gives 1 and 250 gives 100. Any exception leaves the reader power
        /// unchanged.
        /// </summary>
        protected virtual void SetReaderPower()
        {
            if (string.IsNullOrEmpty(PowerValue))
                return;

            if (RfidReader == null)
                return;

            if (!PowerValue.StartsWith("{") || !PowerValue.EndsWith("}"))
            {
                try
                {
                    uint value = uint.Parse(PowerValue);
                    if (value > 100)
                        value = 100;
                    RfidReader.TxPower = value;
                    return;
                }
                catch
                {
                    // pass
                }
            }

            try
            {
                var value = this.Session.FindTemplateValue(PowerValue);
                if (value != null)
                {
                    var val = Convertion.ToInt32(value);
                    val = Math.Max(1, Math.Min(val, 100));
                    RfidReader.TxPower = (uint)val;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A reader that is turned on shows its current TxPower in the icon, and otherwise level 0
        /// selects the off icon.
        /// </summary>
        public virtual void SetRfidDefaultIcon()
        {
            if (RfidReader != null && RfidReader.IsTurnedOn)
                SetRfidValue(RfidReader.TxPower);
            else
                SetRfidValue(0);
        }
        /// <summary>
        /// Read from CommonDevice.Current on every access, and null when there is no current
        /// device.
        /// </summary>
        public RfidReader RfidReader
        {
            get
            {
                var dev = CommonDevice.Current;
                return dev == null ? null : dev.Rfid;
            }
        }

        /// <summary>
        /// Defaults for the power keys, which LoadSettings can replace.
        /// </summary>
        protected Keycode upPowerKey = Keycode.VolumeUp;

        protected Keycode downPowerKey = Keycode.VolumeDown;

        /// <summary>
        /// The lowPower and upPower entries of the "rfid" configuration section name Keycode
        /// members, and an empty or unconvertible name keeps the default key.
        /// </summary>
        protected virtual void LoadSettings()
        {
            string keyName = MainApp.Configuration["rfid"]["lowPower"];
            if (!string.IsNullOrEmpty(keyName))
            {
                try
                {
                    this.downPowerKey = (Keycode)(new EnumConverter(typeof(Keycode))).ConvertFromString(keyName);
                }
                catch
                {
                }
            }

            keyName = MainApp.Configuration["rfid"]["upPower"];
            if (!string.IsNullOrEmpty(keyName))
            {
                try
                {
                    this.upPowerKey = (Keycode)(new EnumConverter(typeof(Keycode))).ConvertFromString(keyName);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Set by ShowPower and cleared by HidePower, so HidePower only calls Hide once per
        /// showing.
        /// </summary>
        protected bool isPowerVisible;

        protected RfidPowerControl powerControl;

        public virtual void ShowPower()
        {
            if (RfidReader != null)
                ShowPower((int)RfidReader.TxPower);
        }

        /// <summary>
        /// Shows the given level with a hide delay of 5000.
        /// </summary>
        public virtual void ShowPower(int powerValue)
        {
            ShowPower(powerValue, 5000);
        }

        public virtual void ShowPower(int powerValue, int hideDelay)
        {
            // The control is created lazily and reused across calls until RemoveControls disposes
            // it.
            CreatePowerControls();
            
            if (powerControl != null)
            {
                powerControl.Show(hideDelay, upPowerKey, downPowerKey, Common.Context, SetRfidValue);
                powerControl.Level = powerValue;
                isPowerVisible = true;
            }
        }

        protected virtual void CreatePowerControls()
        {
            if (powerControl != null)
                return;

            powerControl = new RfidPowerControl();
            powerControl.Hidden += new EventHandler(OnPowerControlHidden);
        }

        /// <summary>
        /// Whatever level the control holds when it hides becomes the reader's TxPower, so steps
        /// made through DownPower and UpPower reach the reader only at this point.
        /// </summary>
        protected virtual void OnPowerControlHidden(object sender, EventArgs e)
        {
            if (RfidReader != null)
            {
                var level = powerControl.Level;
                RfidReader.TxPower = (uint)level;
            }
        }

        protected virtual void DownPowerButton_Click(object sender, EventArgs e)
        {
            DownPower(3000);
        }

        protected virtual void UpPowerButton_Click(object sender, EventArgs e)
        {
            UpPower(3000);
        }

        protected virtual void HidePower()
        {
            if (isPowerVisible)
            {
                isPowerVisible = false;
                if (powerControl != null)
                    powerControl.Hide();
            }
        }

        /// <summary>
        /// Does nothing for RfidSearchActionImpl. The level drops by 10 with a floor of 1, for
        /// example 35 gives 25, 10 gives 1, and 0 gives 1, and it is only displayed here; the
        /// reader changes when the control hides.
        /// </summary>
        protected virtual void DownPower(int delay)
        {
            if (this is  RfidSearchActionImpl)
                return;
            if (RfidReader == null)
                return;
            uint level = RfidReader.TxPower;
            if (level > 10)
            {
                level -= 10;
            }
            else if (level != 1)
            {
                level = 1;
            }
            ShowPower((int)level, delay);
        }

        /// <summary>
        /// Does nothing for RfidSearchActionImpl. The level rises by 10 with a ceiling of 100, for
        /// example 85 gives 95, 90 gives 100, and 95 gives 100.
        /// </summary>
        protected virtual void UpPower(int delay)
        {
            if (this is RfidSearchActionImpl)
                return;
            if (RfidReader == null)
                return;
            uint level = RfidReader.TxPower;
            if (level <= 90)
            {
                level += 10;
            }
            else if (level != 100)
            {
                level = 100;
            }
            ShowPower((int)level, delay);
        }

        protected virtual void SetRfidValue(uint level)
        {
            // The icon update goes through FormStack.Invoke and is skipped when the owner form,
            // its menu, or item 1003 is missing.
            FormStack.Invoke(() =>
            {
                var iRFID = FormStack.OwnerForm?.Menu?.FindItem(1003);
                if(iRFID==null)
                    return;
                // Level 0 is the off state, and any level from 1 upward gets the icon with the
                // number drawn on it.
                if (level < 1) 
                    iRFID.SetIcon(Resource.Drawable.outline_sensors_off_24);
                else
                   iRFID.SetIcon(DrawRFIDPower(level));
                
            }, false);
        }

        private Drawable DrawRFIDPower(uint power)
        {
            // When the drawable is a BitmapDrawable its bitmap is used directly; otherwise it is
            // rasterized into a new ARGB bitmap at its intrinsic size.
            Drawable iconDrawable = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.outline_sensors_24, FormStack.ApplicationContext.Theme);
            Bitmap iconBitmap;
            if (iconDrawable is BitmapDrawable)
                iconBitmap = (iconDrawable as BitmapDrawable).Bitmap;
            else
            {
                iconBitmap = Bitmap.CreateBitmap(iconDrawable.IntrinsicWidth, iconDrawable.IntrinsicHeight, Bitmap.Config.Argb8888);
                var canvas = new Canvas(iconBitmap);
                iconDrawable.SetBounds(0, 0, canvas.Width, canvas.Height);
                iconDrawable.Draw(canvas);
            }

            var textPaint = new Paint();
            textPaint.SetStyle(Paint.Style.Fill);
            textPaint.Color = Color.White;
            // A size of 7 dip is converted to pixels with the display metrics, so the text keeps
            // the same physical size across screen densities.
            textPaint.TextSize = TypedValue.ApplyDimension(ComplexUnitType.Dip, 7, FormStack.ApplicationContext.Resources.DisplayMetrics);
            textPaint.TextAlign = Paint.Align.Center;
            textPaint.AntiAlias = true;

            var canvasForPower = new Canvas(iconBitmap);
            // Centre alignment at half the width and a baseline at the full height put the number
            // along the bottom edge, for example centred at x 24 on a 48-pixel-wide icon.
            canvasForPower.DrawText(power.ToString(), iconBitmap.Width / 2, iconBitmap.Height, textPaint);
     
            return new BitmapDrawable(FormStack.ApplicationContext.Resources, iconBitmap);
        }
    }
}
