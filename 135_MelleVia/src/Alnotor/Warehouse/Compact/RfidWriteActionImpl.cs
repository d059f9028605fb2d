/*
 * Runs an interactive RFID tag-writing step. Begin builds or reuses a label, a power bar and an
 * animation box, then on a background thread parses the command text, binds it to session values,
 * turns the reader on, applies the configured transmit power and starts writing. The reader's
 * StateChanged, SuccessfulWrite and FailedWrite events drive the screen. The animation plays while
 * the reader is in the Writing state, and a saved or error image is held for 600 ms once the write
 * ends. The step then ends through OnFinished, or through OnWriteFailed when that is set and the
 * write fails. Configured keys step transmit power by 10 within 0–100. BeforeLeave writes the
 * power back to a template target, removes the controls and turns the reader off.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using MelleVia;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Alnotor.DataCollection;
using Alnotor.Warehouse;
using ProgressBar = System.Windows.Forms.ProgressBar;

namespace Alnotor.Warehouse.Compact
{
    public class RfidWriteActionImpl : VisualAction, IRfidWriteActionImplementation
    {
        private Alnotor.CompactForms.Label infoLabel;
        private ProgressBar powerBar;
        private AnimationBox writeAniBox;
        StringCollection readedTags = new StringCollection();
        private string welcomeText = "";
        /// <summary>
        /// Command text that Begin parses into an RfidWriteCommand. If the parsed command is of
        /// another kind, the cast there throws and the action ends through FinishWithError.
        /// </summary>
        private string rfidCommand = "WRITE epc(32,8) = (hex)\"30\"";
        /// <summary>
        /// Either a literal number or a template reference in braces. SetReaderPower reads it into
        /// the reader, and BeforeLeave writes the reader's power back only in the braced form.
        /// </summary>
        private string powerValue = "";
        private bool playSuccessSound = true;
        private bool playErrorSound = true;
        /// <summary>
        /// These hold Keys.None until LoadSettings converts a configured key name.
        /// </summary>
        Keys upPowerKey, downPowerKey;
        /// <summary>
        /// Guards writeAniBox between DisposeInternalResources and the UI-thread callback that
        /// HideAniBox queues from a timer thread.
        /// </summary>
        object _lockInternalResources = new object();

        public RfidWriteActionImpl()
        {
        }

        /// <summary>
        /// Reads key names from the "rfid" configuration section. A missing, empty or unconvertible
        /// name leaves that key as it was, because conversion errors are swallowed.
        /// </summary>
        private void LoadSettings()
        {
            string lowPower = MainApp.Configuration["rfid"]["lowPower"];
            if (lowPower != null && lowPower != "")
            {
                try
                {
                    // For example, a setting of "F1" converts to Keys.F1.
                    downPowerKey = (Keys)new EnumConverter(typeof(Keys)).ConvertFromString(lowPower);
                }
                catch { }
            }
            string upPower = MainApp.Configuration["rfid"]["upPower"];
            if (upPower != null && upPower != "")
            {
                try
                {
                    upPowerKey = (Keys)new EnumConverter(typeof(Keys)).ConvertFromString(upPower);
                }
                catch { }
            }
        }

        /// <summary>
        /// Controls are built and positioned on the calling thread before the reader work moves off
        /// it. Any exception while parsing, binding, turning on or starting the write is logged and
        /// ends the action through FinishWithError, called from the worker thread.
        /// </summary>
        public override void Begin()
        {
            SetControls();
            LocateControls();
            new System.Threading.Thread(() =>
            {
                try
                {
                    var cmd = (RfidWriteCommand)MelleVia.RfidCommand.Parse(rfidCommand);
                    // Fills the write and where parameters from the active session's template
                    // values before the reader receives the command.
                    cmd.DataBind();
                    RfidReader.TurnOn(Session.WorkspaceForm);
                    // Runs after TurnOn and before WriteTags, so the configured power is set
                    // before the write starts.
                    SetReaderPower();
                    RfidReader.WriteTags(cmd, StartImmediately);
                }
                catch (Exception e)
                {
                    Log.Write("RFID start writing: " + e.Message);
                    FinishWithError(e);
                }
            })
            { IsBackground = true }.Start();
        }

        /// <summary>
        /// One-shot timer that hides the result image 600 ms after a write completes. HideAniBox
        /// disposes it and clears the field.
        /// </summary>
        System.Threading.Timer showResTimer;
        /// <summary>
        /// These bitmaps are shared by all instances. LoadBmp loads them once from resources
        /// embedded in the assembly that holds RfidWriteProgressBar.
        /// </summary>
        static Bitmap saving1;
        static Bitmap saving2;
        static Bitmap saved;
        static Bitmap saved_err;

        /// <summary>
        /// Nulling the control references makes the next SetControls call build new controls. The
        /// power keys are read again from configuration here.
        /// </summary>
        protected override void OnStartupInitialize()
        {
            base.OnStartupInitialize();
            RfidReader.InitReader();
            infoLabel = null;
            powerBar = null;
            LoadSettings();
        }

        public MelleVia.RfidReader RfidReader
        {
            // Null when the current device's RFID object is not a MelleVia.RfidReader.
            // RemoveEventHandlers, SetReaderPower and ProcessKey check for that case.
            get { return CommonDevice.Current.Rfid as MelleVia.RfidReader; }
        }

        public string WelcomeText
        {
            get { return welcomeText; }
            set { welcomeText = value; }
        }

        public string RfidCommand
        {
            get { return rfidCommand; }
            set { rfidCommand = value; }
        }
        public string PowerValue
        {
            get { return powerValue; }
            set { powerValue = value; }
        }

        public bool PlaySuccessSound
        {
            get
            {
                return playSuccessSound;
            }
            set
            {
                playSuccessSound = value;
            }
        }

        public bool PlayErrorSound
        {
            get
            {
                return playErrorSound;
            }
            set
            {
                playErrorSound = value;
            }
        }

        /// <summary>
        /// Name passed to OnFinished after a failed write. When it is null or empty, the action
        /// finishes through the plain OnFinished call.
        /// </summary>
        public virtual string OnWriteFailed { get; set; }

        /// <summary>
        /// Passed straight to WriteTags in Begin.
        /// </summary>
        public bool StartImmediately { get; set; }

        public override bool Interactive
        {
            get { return true; }
        }

        /// <summary>
        /// Only saving1 is tested, so all four images are loaded together on the first call.
        /// </summary>
        private static void LoadBmp()
        {
            if (saving1 == null)
            {
                saving1 = new Bitmap(typeof(Alnotor.CompactForms.RfidWriteProgressBar).Assembly.GetManifestResourceStream("MelleVia.Images.Saving-1.png"));
                saving2 = new Bitmap(typeof(Alnotor.CompactForms.RfidWriteProgressBar).Assembly.GetManifestResourceStream("MelleVia.Images.Saving-2.png"));
                saved = new Bitmap(typeof(Alnotor.CompactForms.RfidWriteProgressBar).Assembly.GetManifestResourceStream("MelleVia.Images.Saved.png"));
                saved_err = new Bitmap(typeof(Alnotor.CompactForms.RfidWriteProgressBar).Assembly.GetManifestResourceStream("MelleVia.Images.Save-Error.png"));
            }
        }

        private delegate void TagErrorDelegate(string errorMessage);

        private void TagError(string errorMessage)
        {
            Baloon.ShowError(errorMessage, Session);
        }

        private void TagSuccess()
        {
            if (playSuccessSound)
            {
                AudioPlayer.PlayCell();
            }
            OnFinished();
        }

        /// <summary>
        /// When powerValue is a braced template reference, the reader's current power is stored
        /// back into it, including any change made with the power keys. A failure there is ignored,
        /// so the controls are still removed and the reader is still turned off.
        /// </summary>
        public override void BeforeLeave()
        {
            if (!string.IsNullOrEmpty(powerValue) && powerValue.StartsWith("{") && powerValue.EndsWith("}"))
                try
                {
                    AssignChange change;
                    Session.SetTemplateValue(powerValue, RfidReader.TxPower, out change);
                }
                catch
                { }
            RemoveControls();
            RfidReader.TurnOff();
            base.BeforeLeave();
        }

        /// <summary>
        /// Locks against HideAniBox's UI-thread callback, so that callback sees either the live
        /// animation box or null.
        /// </summary>
        protected override void DisposeInternalResources()
        {
            lock (_lockInternalResources)
            {
                infoLabel = null;
                if (writeAniBox != null)
                {
                    writeAniBox.Stop();
                    writeAniBox.Parent = null;
                    writeAniBox = null;
                }
            }
        }

        /// <summary>
        /// Controls are created only while infoLabel is null, which is the case on the first Begin
        /// after OnStartupInitialize; later calls only rewire the handlers. Removing the handlers
        /// before adding them keeps each one subscribed once across repeated Begin calls.
        /// </summary>
        protected void SetControls()
        {
            Session.WorkspaceForm.SuspendLayout();

            if (infoLabel == null)
            {
                infoLabel = new Alnotor.CompactForms.Label();
                infoLabel.ForeColor = System.Drawing.Color.Black;
                infoLabel.Font = new Font("Microsoft Sans Serif", 16F, FontStyle.Bold);
                powerBar = new ProgressBar();
                powerBar.Maximum = 100;
                powerBar.Visible = false;
                powerBar.ForeColor = System.Drawing.Color.DarkGreen;

                // The animation box alternates the two saving frames every 200 ms and sits on the
                // workspace form itself, not in Flow, so it can cover the whole form.
                this.writeAniBox = new AnimationBox();
                LoadBmp();
                this.writeAniBox.Visible = false;
                this.writeAniBox.Interval = 200;
                List<Image> AniBoximages = new List<Image>();
                AniBoximages.Add(saving1);
                AniBoximages.Add(saving2);
                this.writeAniBox.SetAnimation(AniBoximages);
                this.writeAniBox.NoPaintBack = true;
                this.writeAniBox.TransparentColor = Color.FromArgb(0xff00dc);

                Flow.Controls.Add(infoLabel);
                Flow.Controls.Add(powerBar);
                Session.WorkspaceForm.Controls.Add(writeAniBox);
            }
            RemoveEventHandlers();
            AddEventHandlers();
            Session.WorkspaceForm.ResumeLayout();
        }

        /// <summary>
        /// Called on Begin and on every reader state change. It sizes the label to the flow width
        /// minus margins, centres a 46-pixel-high power bar vertically, and places the animation
        /// box as a square centred on the form.
        /// </summary>
        protected void LocateControls()
        {
            Session.WorkspaceForm.SuspendLayout();

            int w = Flow.Size.Width - 4;

            // A welcome text that resolves to empty or whitespace hides the label, and Flow_Paint
            // then draws no border.
            infoLabel.Text = (string)Session.ProcessTemplate(welcomeText);
            if (infoLabel.Text.Trim() == "")
            {
                infoLabel.Visible = false;
            }
            else
            {
                infoLabel.Visible = true;
            }
            infoLabel.Location = new Point(6, 2);
            infoLabel.Size = new Size(w - 8, infoLabel.Height);
            powerBar.Size = new Size(Flow.Width - 24, 46);
            powerBar.Location = new Point(12, Flow.Size.Height / 2 - 23);
            if (this.writeAniBox != null)
            {
                int size = 0;
                // The square is 90% of the form's shorter side; for example, a 240×320 form gives
                // 216. A frame wider than that is stretched down to fit. Otherwise the box takes
                // the frame's own width and shows it at normal size.
                if (Session.WorkspaceForm.Width < Session.WorkspaceForm.Height)
                {
                    size = (int)((Session.WorkspaceForm.Width) * 0.9);
                }
                else
                {
                    size = (int)((Session.WorkspaceForm.Height) * 0.9);
                }
                LoadBmp();
                if (saving1.Width > size)
                {
                    this.writeAniBox.SizeMode = PictureBoxSizeMode.StretchImage;
                }
                else
                {
                    size = saving1.Width;
                    this.writeAniBox.SizeMode = PictureBoxSizeMode.Normal;
                }

                this.writeAniBox.Size = new Size(size, size);

                this.writeAniBox.Location = new Point((Session.WorkspaceForm.Width - size) / 2, (Session.WorkspaceForm.Height - size) / 2);

            }
            Session.WorkspaceForm.ResumeLayout();
        }

        /// <summary>
        /// While the reader is writing, draws the error border around the area below the visible
        /// label.
        /// </summary>
        void Flow_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (infoLabel != null && !infoLabel.IsDisposed && infoLabel.Visible)
            {
                if (RfidReader.State == MelleVia.RfidReaderState.Writing)
                {
                    FormControl.ErrorBorder.Render(e.Graphics, new System.Drawing.Rectangle(3, infoLabel.RealBottom + 3, Flow.Width - 6, (Flow.Height - infoLabel.RealBottom - 6)));
                }
            }
        }

        /// <summary>
        /// Hides the controls rather than disposing them, so a later SetControls can reuse them
        /// while infoLabel is still set.
        /// </summary>
        protected void RemoveControls()
        {
            RemoveEventHandlers();
            if (infoLabel != null)
            {
                var formControl = infoLabel.ParentForm;
                if (formControl != null)
                {
                    formControl.SuspendLayout();
                }
                infoLabel.Visible = false;
                if (formControl != null)
                {
                    formControl.ResumeLayout();
                }
            }
            if (powerBar != null)
            {
                powerBar.Visible = false;
            }
            if (writeAniBox != null && writeAniBox.SilentImage == null)
            {
                writeAniBox.Visible = false;
                writeAniBox.SilentImage = null;
            }
        }

        /// <summary>
        /// Paired with RemoveEventHandlers; SetControls calls that method first so that handlers do
        /// not stack up.
        /// </summary>
        private void AddEventHandlers()
        {
            Flow.Paint += Flow_Paint;
            RfidReader.StateChanged += Rfid_StateChanged;
            RfidReader.SuccessfulWrite += Rfid_SuccessfulWrite;
            RfidReader.FailedWrite += Rfid_FailedWrite;
        }

        private void RemoveEventHandlers()
        {
            if (Flow != null)
            {
                Flow.Paint -= Flow_Paint;
            }
            if (RfidReader != null)
            {
                RfidReader.StateChanged -= Rfid_StateChanged;
                RfidReader.SuccessfulWrite -= Rfid_SuccessfulWrite;
                RfidReader.FailedWrite -= Rfid_FailedWrite;
            }
        }

        /// <summary>
        /// Ignored once the label is gone. Entering Writing starts the animation only if the box is
        /// hidden, so repeated state events do not restart it. Leaving Writing stops and hides the
        /// box unless a result image is being held, then refreshes the footer.
        /// </summary>
        private void Rfid_StateChanged(object sender, EventArgs e)
        {
            if (infoLabel == null || infoLabel.IsDisposed)
            {
                return;
            }
            LocateControls();
            if (RfidReader != null && RfidReader.State == MelleVia.RfidReaderState.Writing)
            {
                if (!writeAniBox.Visible)
                {
                    writeAniBox.SilentImage = null;
                    writeAniBox.Visible = true;
                    writeAniBox.BringToFront();
                    writeAniBox.Begin();
                }
            }
            else
            {
                if (writeAniBox.SilentImage == null)
                {
                    writeAniBox.Stop();
                    writeAniBox.Visible = false;
                }
                Session.WorkspaceForm.ProcessFooter(Session);
            }
        }

        private void Rfid_SuccessfulWrite(object sender, RfidSuccessEventArgs e)
        {
            if (writeAniBox != null)
            {
                // The result image is set before StopImmediately, so the box freezes on it. Its
                // non-null SilentImage also stops Rfid_StateChanged from hiding the box before the
                // timer does.
                writeAniBox.SilentImage = saved;
                writeAniBox.StopImmediately();
                // A period of -1 makes the timer fire once, 600 ms later.
                showResTimer = new System.Threading.Timer(new TimerCallback(HideAniBox), null, 600, -1);
            }
            if (playSuccessSound)
            {
                AudioPlayer.PlayCell();
            }
            OnFinished();
        }

        private void Rfid_FailedWrite(object sender, RfidFailEventArgs e)
        {
            if (writeAniBox != null)
            {
                // Same hold-and-hide sequence as a successful write, but with the error image.
                writeAniBox.SilentImage = saved_err;
                writeAniBox.StopImmediately();
                showResTimer = new System.Threading.Timer(new TimerCallback(HideAniBox), null, 600, -1);
            }
            FinishWithError(e.Error);
        }

        /// <summary>
        /// Runs on a timer thread, so the change to the control is marshalled through Flow.Invoke.
        /// The box is checked again under the lock, because DisposeInternalResources may have
        /// cleared it in the meantime.
        /// </summary>
        private void HideAniBox(object s)
        {
            if (showResTimer != null)
            {
                showResTimer.Dispose();
                showResTimer = null;
            }
            if (writeAniBox != null)
            {
                Flow.Invoke(new ThreadStart(() =>
                {
                    lock (_lockInternalResources)
                    {
                        if (writeAniBox != null)
                        {
                            writeAniBox.Visible = false;
                            writeAniBox.SilentImage = null;
                        }
                    }
                }));
            }
        }

        /// <summary>
        /// With an exception, its message is shown and no sound plays. Without one, the error sound
        /// plays if it is enabled. The action then finishes, going to OnWriteFailed when that is
        /// set.
        /// </summary>
        private void FinishWithError(Exception e)
        {
            if (e != null)
            {
                Baloon.ShowError(e.Message);
            }
            else if (playErrorSound)
            {
                AudioPlayer.PlayError();
            }

            if (!string.IsNullOrEmpty(OnWriteFailed))
            {
                OnFinished(OnWriteFailed);
            }
            else
            {
                OnFinished();
            }
        }

        /// <summary>
        /// A value not in braces is parsed as an unsigned number and capped at 100; for example,
        /// "150" becomes 100. If the parse fails, the value falls through and is looked up as a
        /// template, and that result is clamped to 0–100. Any failure leaves the reader's power
        /// unchanged.
        /// </summary>
        private void SetReaderPower()
        {
            if (string.IsNullOrEmpty(powerValue))
                return;
            if (RfidReader == null)
                return;
            if (!powerValue.StartsWith("{") || !powerValue.EndsWith("}"))
            {
                try
                {
                    uint power = uint.Parse(powerValue);
                    if (power > 100)
                        power = 100;
                    RfidReader.TxPower = power;
                    return;
                }
                catch { }
            }
            try
            {
                object linkValue;
                linkValue = Session.FindTemplateValue(powerValue);
                if (linkValue != null)
                {
                    int power = Convertion.ToInt32(linkValue);
                    if (power > 100)
                        power = 100;
                    else if (power < 0)
                        power = 0;
                    RfidReader.TxPower = (uint)power;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Ignores keys that are already handled. The down key lowers power by 10 and floors it at
        /// 0 (7 becomes 0). The up key raises it by 10 and caps it at 100 (95 becomes 100). Both
        /// keys then show the bar.
        /// </summary>
        public override void ProcessKey(KeyEventArgs e)
        {
            if (RfidReader == null)
                return;
            if (e.Handled)
                return;
            if (e.KeyCode == downPowerKey)
            {
                uint power = RfidReader.TxPower;
                if (power >= 10)
                {
                    RfidReader.TxPower = power - 10;
                }
                else if (power != 0)
                {
                    RfidReader.TxPower = 0;
                }
                ShowPower();
            }
            else if (e.KeyCode == upPowerKey)
            {
                uint power = RfidReader.TxPower;
                if (power <= 90)
                {
                    RfidReader.TxPower = power + 10;
                }
                else if (power != 100)
                {
                    RfidReader.TxPower = 100;
                }
                ShowPower();
            }
        }

        /// <summary>
        /// Time of the latest power key press, which the waiting threads started by ShowPower
        /// compare against.
        /// </summary>
        private DateTime lastClickPower = DateTime.MinValue;

        /// <summary>
        /// Each press starts a thread that sleeps in 1001 ms steps until a full second has passed
        /// since the latest press. It then hides the bar on the UI thread through FormStack.Invoke,
        /// so a single press hides the bar about one second later.
        /// </summary>
        private void ShowPower()
        {
            if (powerBar == null)
                return;
            powerBar.Value = (int)RfidReader.TxPower;
            if (!powerBar.Visible)
                powerBar.Visible = true;
            powerBar.BringToFront();

            lastClickPower = DateTime.Now;
            var th = new System.Threading.Thread(() =>
                {
                    TimeSpan span;
                    do
                    {
                        System.Threading.Thread.Sleep(1001);
                        span = DateTime.Now - lastClickPower;
                    } while (span.TotalMilliseconds <= 1000);
                    FormStack.Invoke(new ThreadStart(HidePower));
                });
            th.Start();
        }

        private void HidePower()
        {
            if (powerBar == null)
                return;
            if (powerBar.Visible)
                powerBar.Visible = false;
        }
    }
}
