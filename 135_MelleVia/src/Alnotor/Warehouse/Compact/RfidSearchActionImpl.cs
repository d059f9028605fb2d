/*
 * Drives a handheld RFID tag search screen: it turns the reader on, passes each successful read to
 * an RfidSearchInfo, and shows the result as a templated welcome label plus a colored proximity
 * gauge. RfidSearchInfo tracks the tag with the strongest signal seen so far and takes the
 * midpoint of its absolute RSSI over one-second windows. It raises UpdatedEvent, which stores the
 * tag in the ScannedTag template and redraws the label and gauge. A timer started when the reader
 * reports Connected clears the tag after 2.5 seconds without reads. Transmit power can be stepped
 * by keys, buttons or the state picture through a temporary power bar, and a template-bound power
 * value is written back when the action is left for good.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using Alnotor.CompactForms;
using Alnotor.Common;
using Alnotor.DataCollection;
using MelleVia;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Implements RFID search action with popup primary screen
    /// </summary>
    public class RfidSearchActionImpl : VisualAction, IRfidSearchActionImplementation
    {
        #region --- Fields ---

        private Alnotor.CompactForms.Label infoLabel;
        private System.Windows.Forms.ProgressBar powerBar;

        private Alnotor.CompactForms.Button upPowerButton;
        private Alnotor.CompactForms.Button downPowerButton;

        /// <summary>
        /// Parsed from rfidCommand on the first Begin and reused afterward; setting it to null
        /// forces a fresh parse on the next start.
        /// </summary>
        private RfidReadCommand command;
        /// <summary>
        /// White strip, 10 pixels taller than the power bar above and below, shown behind the bar
        /// and its buttons.
        /// </summary>
        private Alnotor.CompactForms.Control cover;
        /// <summary>
        /// Gauge fill colors from pure red at index 0 to pure green at the last index;
        /// _setProgressValue picks one per 10% step, so low percentages draw red and high ones
        /// green.
        /// </summary>
        private static readonly Color[] GUAGE_COLOR =
        new Color[]
            {
                Color.FromArgb(255, 0, 0),
                Color.FromArgb(240, 15, 0),
                Color.FromArgb(220, 30, 0),
                Color.FromArgb(190, 60, 0),
                Color.FromArgb(90, 160, 0),
                Color.FromArgb(15, 240, 0),
                Color.FromArgb(30, 220, 0),
                Color.FromArgb(60, 190, 0),
                Color.FromArgb(0, 255, 0),
            };

        /// <summary>
        /// Templated text shown in infoLabel; it is re-rendered on every search update, so any
        /// template values it references are refreshed each time.
        /// </summary>
        private string welcomeText = "";
        /// <summary>
        /// Template name under which the current tag, or _emptyTag when there is none, is stored
        /// through Session.SetTemplateValue.
        /// </summary>
        private string scannedTag = "{ScannedTag}";
        /// <summary>
        /// Command text parsed into an RfidReadCommand; Begin falls back to defaultRfidCommand when
        /// this is null or empty.
        /// </summary>
        private string rfidCommand = "READ tagid";
        /// <summary>
        /// Either a plain number used as transmit power, or a template name in braces that is read
        /// on start and receives the final power on a permanent leave.
        /// </summary>
        private string powerValue = "";
        /// <summary>
        /// Stored in the ScannedTag template in place of null, so the template always holds a tag
        /// object.
        /// </summary>
        private MelleVia.RfidTag _emptyTag = new MelleVia.RfidTag("");

        /// <summary>
        /// Proximity gauge; null until SetControls creates it, which is why each user checks for
        /// null first.
        /// </summary>
        private RfidProgressBar _searchProgress;
        /// <summary>
        /// Periodic signal-loss check created on the first Connected state; RemoveControls disposes
        /// it and resets the field so the next connection creates a new one.
        /// </summary>
        private System.Threading.Timer _signalCheckTimer;

        /// <summary>
        /// Milliseconds without a read after which the tag is cleared; it is also the timer's due
        /// time and period, so a loss is noticed between 2.5 and 5 seconds after the last read.
        /// </summary>
        private const int SIGNAL_LOSS_TIMEOUT = 2500;

        /// <summary>
        /// Read from the rfid configuration section by LoadSettings; a missing or unconvertible
        /// setting leaves the key at its previous value, Keys.None at first.
        /// </summary>
        private Keys upPowerKey;
        private Keys downPowerKey;

        /// <summary>
        /// Created once per instance and subscribed in the constructor, so its state carries across
        /// Begin calls until Restart clears it.
        /// </summary>
        private RfidSearchInfo _searchInfo = new RfidSearchInfo();
        private const string defaultRfidCommand = "READ tagid";

        public static Boolean FirstStartup = true;

        #endregion

        #region --- Constructors ---
        /// <summary>
        /// Subscribed once here rather than in Begin, so repeated starts never stack handlers on
        /// the search info.
        /// </summary>
        public RfidSearchActionImpl()
        {
            _searchInfo.UpdatedEvent += new RfidSearchInfo.UpdatedEventHandler(_searchInfo_UpdatedEvent);
        }


        #endregion

        #region --- Properties ---
        /// <summary>
        /// Passed to the reader by SetAdditionalRfidOptions on every start and on repeated starts
        /// while the reader is not connected.
        /// </summary>
        public RfidTriggerMode TriggerMode { get; set; }

        public bool Working
        {
            get
            {
                // True only while the globally current action is an RfidSearchAction backed by
                // this very instance and that action reports it is working.
                RfidSearchAction action = ActionsApplication.GlobalCurrentAction as RfidSearchAction;
                return (action != null && action.Implementation == this && action.Working);
            }
        }

        /// <summary>
        /// Определяет, нужно ли играть при обнаружении метки
        /// </summary>
        public bool PlayReadTagSignal
        {
            get
            {
                // Forwards to the search info, which decides per read whether to beep; with no
                // search info it reads as false and writes are dropped.
                return _searchInfo != null && _searchInfo.PlayReadTagSignal;
            }
            set
            {
                if (_searchInfo != null)
                {
                    _searchInfo.PlayReadTagSignal = value;
                }
            }
        }
        #endregion

        #region --- Methods ---

        private void LoadSettings()
        {
            // Both key settings are optional; an empty value, or one EnumConverter cannot convert,
            // is ignored.
            string downPowerKeyStr = MainApp.Configuration["rfid"]["lowPower"];
            if (downPowerKeyStr != null && downPowerKeyStr != "")
            {
                try
                {
                    downPowerKey = (Keys)new EnumConverter(typeof(Keys)).ConvertFromString(downPowerKeyStr);
                }
                catch { }
            }

            // The same local variable is reused for the up-power setting.
            downPowerKeyStr = MainApp.Configuration["rfid"]["upPower"];
            if (downPowerKeyStr != null && downPowerKeyStr != "")
            {
                try
                {
                    upPowerKey = (Keys)new EnumConverter(typeof(Keys)).ConvertFromString(downPowerKeyStr);
                }
                catch { }
            }
        }

        private void SetStatePic()
        {
            // The state picture is attached only when the current form is an ActionForm and the
            // reader exposes a state control.
            ActionForm form = FormStack.Current as ActionForm;
            if (form != null)
            {
                if (RfidReader != null && RfidReader.StateControl != null)
                {
                    form.AddControlPic(RfidReader.StateControl);
                    // Clicking the state picture shows the power bar for three seconds.
                    RfidReader.StateControl.Click += new EventHandler(StateControl_Click);
                }
            }
        }

        void StateControl_Click(object sender, EventArgs e)
        {
            ShowPower(3000);
        }

        private void RemoveStatePic()
        {
            ActionForm form = FormStack.Current as ActionForm;
            if (form != null)
            {
                if (RfidReader != null && RfidReader.StateControl != null)
                {
                    form.RemoveControlPic(RfidReader.StateControl);
                    // A new delegate over the same target and method compares equal to the one
                    // added, so this removes the handler SetStatePic attached.
                    RfidReader.StateControl.Click -= new EventHandler(StateControl_Click);
                }
            }
        }

        public RfidReader RfidReader
        {
            get
            {
                // Looked up on every access, so each call sees whatever RFID device
                // CommonDevice.Current holds at that moment, possibly null.
                return CommonDevice.Current.Rfid as RfidReader;
            }
        }

        public string WelcomeText
        {
            get { return welcomeText; }
            set { welcomeText = value; }
        }

        public string ScannedTag
        {
            get { return scannedTag; }
            set { scannedTag = value; }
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

        public override bool Interactive
        {
            get { return true; }
        }

        public override bool RunAsync
        {
            get { return false; }
        }

        public string BeforeUpdateDirection { get; set; }

        #endregion

        #region --- Overridden ---

        protected override void OnStartupInitialize()
        {
            base.OnStartupInitialize();
            RfidReader.InitReader(); 
            // Dropping the cached controls and command forces SetControls, CreatePowerControls and
            // Begin to rebuild them on the next start.
            infoLabel = null;
            _searchProgress = null;
            powerBar = null;
            command = null;

            LoadSettings();
        }

        /// <summary>
        /// Performs initial action start
        /// </summary>
        public override void Begin()
        {
            // Cache mode stays on until BeforeLeave(false) turns it off. Reader start-up runs on a
            // background thread and the caller continues building controls, so reader events can
            // arrive before SetControls has created infoLabel and the gauge.
            ChangesTrackingManager.TurnCacheModeOn();
            new Thread(() =>
            {
                try
                {
                    if (command == null)
                    {
                        if (string.IsNullOrEmpty(rfidCommand))
                            rfidCommand = defaultRfidCommand;

                        command = (RfidReadCommand)MelleVia.RfidCommand.Parse(rfidCommand);
                    }

                    // DataBind runs on every start, including when the command was parsed on an
                    // earlier one.
                    command.DataBind();
                    // Removing before adding keeps exactly one subscription of each handler even
                    // when Begin runs again without a leave in between.
                    RemoveEventHandlers();
                    AddEventHandlers();


                    RfidReader.Enabled = true;
                    
                    SetAdditionalRfidOptions();

                    RfidReader.TurnOn(Session.WorkspaceForm);

                    // Reading is requested only when TurnOn actually left the reader on.
                    if (RfidReader.IsTurnedOn)
                        RfidReader.ReadTags(command);

                }
                catch (Exception ex)
                {
                    // Any failure in parsing, binding or turning the reader on lands here; the
                    // exception is logged through FormStack and the user gets an error balloon.
                    FormStack.BeginInvoke(
                        (ThreadStart)(() =>
                            {
                                Log.Write("RFID off!", ex);
                            }));
                    Baloon.ShowErrorAnyway(LR.Get("Error enabling RFID tag reading! For details, view errors.log"));
                }
            }) { IsBackground = true }.Start();


        }

        private void SetAdditionalRfidOptions()
        {
            RfidReader.SetAdditionalOptions(RfidReadMode.Normal,
                                TriggerMode,
                                true);
        }


        public override void Begin(bool repeatedly)
        {
            ChangesTrackingManager.TurnCacheModeOn();
            // A repeated start only reapplies reader options, and only while the reader is not
            // connected; controls and the reader thread are left as they are.
            if (repeatedly)
            {
                if (RfidReader.State != MelleVia.RfidReaderState.Connected)
                {
                    SetAdditionalRfidOptions();
                }
                return;
            }
            // LocateControls reads infoLabel and the gauge, so SetControls must create them first;
            // Begin only starts the reader thread and returns at once.
            HideProgressBar();
            Begin();
            SetControls();
            LocateControls();
            SetReaderPower();            
            SetStatePic();
        }

        private void SetReaderPower()
        {
            // No configured power value leaves the reader's transmit power unchanged.
            if (string.IsNullOrEmpty(powerValue))
                return;

            if (RfidReader == null)
                return;

            // A value in braces skips number parsing and goes straight to the template lookup
            // below; a plain value that fails to parse also falls through to that lookup.
            if (powerValue.StartsWith("{") && powerValue.EndsWith("}"))
            {
            }
            else
            {
                try
                {
                    // Numbers above 100 are capped, so "150" sets power 100; uint.Parse rejects
                    // negative text, which then falls through to the template lookup.
                    uint val = uint.Parse(powerValue);
                    if (val > 100)
                        val = 100;

                    RfidReader.TxPower = val;

                    return;
                }
                catch { }
            }

            try
            {
                // A template that yields null leaves power unchanged; other values are clamped, so
                // -20 becomes 0 and 130 becomes 100, and any lookup or conversion error is
                // swallowed.
                object newTxObj = Session.FindTemplateValue(powerValue);
                if (newTxObj != null)
                {

                    int newValue = Convertion.ToInt32(newTxObj);
                    if (newValue > 100)
                        newValue = 100;
                    else if (newValue < 0)
                        newValue = 0;
                    RfidReader.TxPower = (uint)newValue;

                }
            }
            catch { }
        }

        /// <summary>
        /// Performs correct action exit
        /// </summary>
        public override void BeforeLeave(bool temporarily)
        {
            if (isPowerVisible)
            {
                FormStack.Invoke(new ThreadStart(() =>
                {
                    HidePower();
                }));
            }

            // A temporary leave only hides the power bar; controls, reader, timer and cache mode
            // are kept for the return.
            if (!temporarily)
            {
                Formatter.IsDemoAnyway = false;
                Formatter.DemoAnywayText = "";
                Formatter.DemoLinesMinLength = 0;

                // Only a brace-form power value is written back, so the power adjusted during the
                // search is stored in that template and read again by SetReaderPower on the next
                // start.
                if (!string.IsNullOrEmpty(powerValue) && powerValue.StartsWith("{") && powerValue.EndsWith("}"))
                {
                    try
                    {
                        AssignChange c;
                        Session.SetTemplateValue(powerValue, RfidReader.TxPower, out c);
                    }
                    catch
                    {
                    }
                }

                // RemoveControls stops the signal timer, detaches reader handlers and turns the
                // reader off, all on the form thread.
                FormStack.Invoke(new ThreadStart(() =>
                {
                    RemoveControls();
                }));
                ChangesTrackingManager.TurnCacheModeOff();
            }

            base.BeforeLeave();
        }

        /// <summary>
        /// Performs correct action exit
        /// </summary>
        public override void BeforeLeave()
        {
            // A plain leave is treated as a permanent one.
            BeforeLeave(false);
        }

        protected override void DisposeInternalResources()
        {
            // Only references are dropped; the next start recreates the controls and reparses the
            // command.
            _searchProgress = null;
            infoLabel = null;
            command = null;
            powerBar = null;
            upPowerButton = null;
            downPowerButton = null;
            cover = null;
        }
        #endregion

        #region --- Private ---

        private void _setProgressValue(int value)
        {
            // With 9 colors the step is 100 / 10 = 10, giving index value / 10 - 1 clamped to
            // 0..8: 55 maps to index 4, anything below 20 to index 0, and 90 or more to the last
            // entry.
            int step = 100 / (GUAGE_COLOR.Length + 1);
            int colIndex = value / step - 1;
            if (colIndex < 0)
                colIndex = 0;
            else if (colIndex >= GUAGE_COLOR.Length)
                colIndex = GUAGE_COLOR.Length - 1;

            // Each call makes the gauge visible, raises it above the other controls and repaints
            // it immediately, so a value of 0 shows a red, empty gauge rather than hiding it.
            if (_searchProgress != null)
            {
                _searchProgress.MaxValue = 100;
                _searchProgress.GuageFillColor = GUAGE_COLOR[colIndex];
                _searchProgress.Value = value;
                _searchProgress.Visible = true;
                _searchProgress.BringToFront();
                _searchProgress.Invalidate();
                _searchProgress.Update();
            }
        }

        private void _updateInfoLabel()
        {
            // Re-applies the templated welcome text so the template values it refers to are read
            // again, then repaints at once.
            infoLabel.SetOrUpdateTemplatedText(WelcomeText);
            infoLabel.Invalidate();
            infoLabel.Update();
        }

        private void _onCheckSignalTimer(object state)
        {
            // The timer fires on a thread-pool thread, so the check and all control updates run
            // through FormStack.Invoke.
            FormStack.Invoke((ThreadStart)(() =>
            {
                if (RfidReader == null)
                    return;

                if (RfidReader.State != MelleVia.RfidReaderState.Connected)
                    return;

                // LastTagOccuredDate starts at DateTime.MinValue, so if no tag has been read yet
                // the first tick already exceeds the timeout and clears the display.
                double diff = (DateTime.Now - _searchInfo.LastTagOccuredDate).TotalMilliseconds;

                // A last read 2.6 seconds ago clears the tag, resets the scanned template and
                // drops the gauge to 0; one 2.4 seconds ago leaves everything until the next tick.
                if (diff >= SIGNAL_LOSS_TIMEOUT)
                {
                    _searchInfo.CurrentTag = null;
                    _setScannedTagValue(null);

                    if (infoLabel != null)
                    {
                        _updateInfoLabel();
                    }

                    _setProgressValue(0);
                }
            }));
        }

        private void _setScannedTagValue(RfidTag tag)
        {
            AssignChange change;
            if (tag == null)
                Session.SetTemplateValue(ScannedTag, _emptyTag, out change);
            else
                Session.SetTemplateValue(ScannedTag, tag, out change);
        }

        private void _searchInfo_UpdatedEvent()
        {
            // Raised from RfidSearchInfo.ProcessTag on whichever thread delivers reads; exceptions
            // are logged and not passed back into ProcessTag.
            try
            {
                _setScannedTagValue(_searchInfo.CurrentTag);// assing value to template - should be BEFORE update message
                if (infoLabel != null)
                {
                    _updateInfoLabel();
                }

                if (_searchProgress != null)
                {
                    // CurrentDistancePercent is read before ProcessTag resets the averaging
                    // window, so it reflects the window just closed.
                    _setProgressValue(_searchInfo.CurrentDistancePercent);
                }

            }
            catch (Exception ex)
            {
                Log.Write("_searchInfo_UpdatedEvent error", ex);
            }
        }



        private void _processCurrentTag(RfidTag tag)
        {
            // The search info alone decides whether this tag replaces the tracked one.
            _searchInfo.ProcessTag(tag);
        }

        /// <summary>
        /// Sets all the required controls
        /// </summary>
        protected void SetControls()
        {
            // The scanned-tag template is cleared before the label is built, so the first
            // rendering of the welcome text sees the empty tag.
            _setScannedTagValue(null);

            Session.WorkspaceForm.SuspendLayout();

            // Controls are built once and reused on later starts; they are rebuilt only after the
            // label reference is dropped by OnStartupInitialize or DisposeInternalResources, or
            // the label is disposed.
            if (infoLabel == null || infoLabel.IsDisposed)
            {
                infoLabel = new Alnotor.CompactForms.Label();
                infoLabel.ForeColor = Color.Black;
                infoLabel.Font = FormStyle.CurrentStyle.BiggerFont;



                _searchProgress = new RfidProgressBar();
                _searchProgress.ForeColor = Color.Blue;
                Flow.Controls.Add(infoLabel);
                Flow.Controls.Add(_searchProgress);
                Flow.Controls.Add(powerBar);

            }
            infoLabel.Visible = true;
            // The gauge stays hidden until an update or state change makes it visible through
            // _setProgressValue.
            _searchProgress.Visible = false;

            // Removing before adding keeps a single Paint subscription across repeated starts.
            Flow.Paint -= Flow_Paint;
            Flow.Paint += Flow_Paint;

        }

        /// <summary>
        /// Locates all the required controls
        /// </summary>
        protected void LocateControls()
        {
            Session.WorkspaceForm.SuspendLayout();

            infoLabel.SetOrUpdateTemplatedText(welcomeText);

            // The label spans the flow width minus a 2-pixel margin on each side.
            int flowContrWidth = Flow.Size.Width - 4;

            infoLabel.Location = new Point(2, 2);
            infoLabel.Width = flowContrWidth;


            // The top third of the flow is kept for the power bar area; the gauge is a square
            // whose side is the client height minus 25 and that third, capped at the label width.
            // A 240 by 300 flow gives a 175-pixel square at (32, 110).
            int reservedPowerGuiHeight = Flow.Height / 3;

            int progrGUIWidth = Flow.ClientRectangle.Height - 25 - reservedPowerGuiHeight;

            if (progrGUIWidth > flowContrWidth)
            {
                progrGUIWidth = flowContrWidth;
            }


            _searchProgress.Height = progrGUIWidth;
            _searchProgress.Width = progrGUIWidth;

            _searchProgress.Location = new Point(
                                    infoLabel.Left + (flowContrWidth - progrGUIWidth) / 2,
                                    reservedPowerGuiHeight + 10
                                );

            Session.WorkspaceForm.ResumeLayout();
        }
        void Flow_Paint(object sender, PaintEventArgs e)
        {
        }


        /// <summary>
        /// Hides the given label; a null label is ignored.
        /// </summary>
        private void RemoveChildAlnotorControl(Alnotor.CompactForms.Label ctrl)
        {
            if (ctrl == null)
                return;

            var frmCtrl = ctrl.ParentForm;

            if (frmCtrl != null)
                frmCtrl.SuspendLayout();

            if (ctrl != null)
                ctrl.Visible = false;
        }

        /// <summary>
        /// Cleans up the exit
        /// </summary>
        protected void RemoveControls()
        {
            if (_signalCheckTimer != null)
            {
                // Change(0, -1) ends the periodic ticks before Dispose, and the field is reset so
                // the next Connected state creates a new timer.
                _signalCheckTimer.Change(0, -1);
                _signalCheckTimer.Dispose();
                _signalCheckTimer = null;
            }

            RemoveStatePic();

            if (Flow != null)
            {
                Flow.Enabled = true;
                Flow.Paint -= Flow_Paint;
            }


            // Handlers are detached before TurnOff, so state events raised while the reader shuts
            // down no longer reach this action.
            RemoveEventHandlers();
            if (RfidReader != null)
                RfidReader.TurnOff();

            RemoveChildAlnotorControl(infoLabel);

            // The buttons are created together with powerBar, so a non-null powerBar means they
            // exist too.
            if (powerBar != null)
            {
                powerBar.Visible = false;
                upPowerButton.Visible = false;
                downPowerButton.Visible = false;
            }

            HideProgressBar();
        }
        /// <summary>
        /// Adds event handlers
        /// </summary>
        private void AddEventHandlers()
        {
            // Without a reader the user gets a warning box and no handlers are attached.
            if (RfidReader == null)
            {
                Alnotor.CompactForms.MessageBox.Show(
                    "RFID-ридер недоступен!",
                    LR.Get("Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1);
                return;
            }


            RfidReader.SuccessfulRead += Rfid_SuccessfulRead;
            RfidReader.StateChanged += Rfid_StateChanged;
        }

        /// <summary>
        /// Removes event handlers
        /// </summary>
        private void RemoveEventHandlers()
        {
            if (RfidReader != null)
            {
                RfidReader.SuccessfulRead -= Rfid_SuccessfulRead;
                RfidReader.StateChanged -= Rfid_StateChanged;
            }
        }

        private void Rfid_SuccessfulRead(object sender, RfidSuccessEventArgs e)
        {
            try
            {
                if (e.Tags == null || e.Tags.Length == 0)
                    return;

                // Only the last tag of a batch is processed; earlier tags in the same event are
                // ignored.
                RfidTag tag = e.Tags[e.Tags.Length - 1];
                _processCurrentTag(tag);
            }
            catch (Exception ex)
            {
                Log.Write("Rfid_SuccessfulRead error", ex);
            }
        }

        private void Rfid_StateChanged(object sender, EventArgs e)
        {
            if (RfidReader == null)
                return;

            // On Connected the search starts over: tracked tag and RSSI window cleared, gauge at
            // 0, and the signal-loss timer started or rearmed at 2.5 seconds.
            if (RfidReader.State == MelleVia.RfidReaderState.Connected)
            {
                _searchInfo.Restart();
                _setProgressValue(0);
                _setScannedTagValue(null);

                if (_signalCheckTimer == null)
                {
                    TimerCallback timerDelegate = new TimerCallback(_onCheckSignalTimer);
                    _signalCheckTimer = new System.Threading.Timer(timerDelegate, null, SIGNAL_LOSS_TIMEOUT, SIGNAL_LOSS_TIMEOUT);
                }
                else
                {
                    _signalCheckTimer.Change(SIGNAL_LOSS_TIMEOUT, SIGNAL_LOSS_TIMEOUT);
                }
            }
            else
            {

                // Any other state stops the periodic check; the zero due time lets one immediate
                // callback run, which returns because the reader is not connected. The gauge is
                // hidden and the tag cleared.
                if (_signalCheckTimer != null)
                {
                    _signalCheckTimer.Change(0, -1);
                    _searchInfo.Restart();
                }

                if (_searchProgress != null)
                {
                    _searchProgress.Visible = false;
                }
                _setScannedTagValue(null);
            }

            // Any state change closes the power bar.
            HidePower();
            // A state change before SetControls runs leaves infoLabel unset, so the update is skipped.
            if (infoLabel != null)
                _updateInfoLabel();
        }

        private void HideProgressBar()
        {
            // When called off the owner form's thread, it re-invokes itself there so all control
            // changes run on that thread.
            if (FormStack.OwnerForm.InvokeRequired)
            {
                FormStack.Invoke((ThreadStart)(() =>
                {
                    HideProgressBar();
                }));
            }
            else
            {
                if (_searchProgress != null)
                {
                    _searchProgress.Visible = false;
                    _searchProgress.ProcessingMode = false;
                    _searchProgress.ProcessingValue = 0;
                }
                // Besides resetting the gauge, it re-enables the reader and the flow panel.
                if (RfidReader != null)
                    RfidReader.Enabled = true;

                Flow.Enabled = true;
            }
        }

        #endregion

        #region Key processing

        public override void ProcessKey(KeyEventArgs e)
        {
            // While the reader is connected every key is swallowed; only Escape or the configured
            // escape key has an effect, stopping the reading.
            if (RfidReader != null && RfidReader.State == MelleVia.RfidReaderState.Connected)
            {
                e.Handled = true;

                if (RfidReader != null)
                {
                    if (e.KeyCode == Keys.Escape || e.KeyCode == FormOptions.EscapeKey)
                    {
                        RfidReader.StopReading();
                    }
                }
            }
            else
            {

                // Outside reading, base handling goes first; power keys are checked only for keys
                // it left unhandled.
                base.ProcessKey(e);

                if (e.Handled)
                    return;

                if (RfidReader == null)
                    return;
              
                // The configured keys always step power; Left, Right, D4 and D6 do so only while
                // the power bar is shown, and the bar then stays up for a second after the last
                // press.
                if (e.KeyCode == downPowerKey || (isPowerVisible && (e.KeyCode == Keys.Left || e.KeyCode == Keys.D4)))
                {
                    DownPower(1000);
                    e.Handled = true;
                }
                else if (e.KeyCode == upPowerKey || (isPowerVisible && (e.KeyCode == Keys.Right || e.KeyCode == Keys.D6)))
                {
                    UpPower(1000);
                    e.Handled = true;
                }

            }
        }

        /// <summary>
        /// Обработка направления.
        /// Метод может быть вызван из Ts, из сторонних расширений и т.д.
        /// </summary>
        /// <param name="direction">код направления</param>
        public override void ProcessDirection(string direction)
        {
            // Directions are ignored while reading; an empty direction is ignored too, otherwise
            // the action finishes with it.
            if (RfidReader != null && RfidReader.State == MelleVia.RfidReaderState.Connected)
                return;

            if (!string.IsNullOrEmpty(direction))
            {
                OnFinished(direction);
            }
        }

        #endregion

        #region Power


        private void DownPower(int delay)
        {
            // TxPower is unsigned, so the check avoids wrapping below zero: 25 becomes 15, 5
            // becomes 0, and 0 stays 0.
            uint tx = RfidReader.TxPower;
            if (tx >= 10)
                RfidReader.TxPower = tx - 10;
            else if (tx != 0)
                RfidReader.TxPower = 0;


            ShowPower(delay);
        }

        private void UpPower(int delay)
        {
            // Power steps up by 10 and saturates at 100: 85 becomes 95, 95 becomes 100, 100 stays.
            uint tx = RfidReader.TxPower;
            if (tx <= 90)
                RfidReader.TxPower = tx + 10;
            else if (tx != 100)
                RfidReader.TxPower = 100;

            ShowPower(delay);
        }

        private void ShowPower()
        {
            ShowPower(1000);
        }

        /// <summary>
        /// Set while the power bar is shown; it enables the arrow and digit keys in ProcessKey and
        /// makes BeforeLeave hide the bar.
        /// </summary>
        private bool isPowerVisible;

        /// <summary>
        /// At most one hide-watcher thread runs at a time; later ShowPower calls only refresh
        /// lastClickPower.
        /// </summary>
        private Thread showPowerThread;

        /// <summary>
        /// Time of the last power interaction; the watcher hides the bar once this is older than
        /// its delay.
        /// </summary>
        DateTime lastClickPower = DateTime.MinValue;

        private void ShowPower(int hideDelay)
        {
            CreatePowerControls();

            // The bar value is refreshed on every call, while the controls are only made visible
            // and raised when hidden.
            powerBar.Value = (int)RfidReader.TxPower;

            if (!powerBar.Visible)
            {
                cover.Visible = true;
                powerBar.Visible = true;
                downPowerButton.Visible = true;
                upPowerButton.Visible = true;

                cover.BringToFront();
                powerBar.BringToFront();
                downPowerButton.BringToFront();
                upPowerButton.BringToFront();

            }

            isPowerVisible = true;

            lastClickPower = DateTime.Now;
            // The watcher keeps the delay of the call that started it. With 1000 ms: shown at 0
            // and pressed again at 800, the thread wakes at 1001, sees 201 ms since the press and
            // sleeps again, then at 2002 sees 1202 ms and hides the bar.
            if (showPowerThread == null)
            {

                showPowerThread = new Thread(() =>
                {
                    do
                    {
                        Thread.Sleep(hideDelay + 1);
                    }
                    while ((DateTime.Now - lastClickPower).TotalMilliseconds < hideDelay);

                    FormStack.Invoke(new ThreadStart(HidePower));

                    // Clearing the field lets the next ShowPower start a new watcher.
                    showPowerThread = null;
                });
                showPowerThread.Start();
            }
        }

        private void CreatePowerControls()
        {
            // All four power controls are created together, so the check on powerBar covers the
            // whole set.
            if (powerBar != null)
                return;

            cover = new Alnotor.CompactForms.Control();
            cover.BackColor = Color.White;
            cover.Visible = false;

            powerBar = new System.Windows.Forms.ProgressBar();
            powerBar.Maximum = 100;
            powerBar.Visible = false;
            powerBar.ForeColor = Color.DarkGreen;

            upPowerButton = new Alnotor.CompactForms.Button();
            upPowerButton.ButtonFace = RfidStateControl.rfUpButton;
            upPowerButton.ButtonFaceDisabled = RfidStateControl.rfUpButton;
            upPowerButton.ButtonFacePushed = RfidStateControl.rfpushUpButton;
            upPowerButton.ButtonFaceHovered = RfidStateControl.rfUpButton;

            upPowerButton.Visible = false;
            upPowerButton.Click += new EventHandler(upPowerButton_Click);


            downPowerButton = new Alnotor.CompactForms.Button();
            downPowerButton.ButtonFace = RfidStateControl.rfDownButton;
            downPowerButton.ButtonFaceDisabled = RfidStateControl.rfDownButton;
            downPowerButton.ButtonFacePushed = RfidStateControl.rfpushDownButton;
            downPowerButton.ButtonFaceHovered = RfidStateControl.rfDownButton;


            downPowerButton.Visible = false;
            downPowerButton.Click += new EventHandler(downPowerButton_Click);



            // For a 240 by 300 flow: buttons 52 square, bar width 240 - 20 - 104 = 116, down
            // button at (8, 124), bar at (62, 124), up button at (180, 124), and the cover a 240
            // by 72 strip at (0, 114).
            upPowerButton.Size = new Size(52, 52);
            downPowerButton.Size = upPowerButton.Size;

            powerBar.Size = new Size(Flow.Width - 20 - upPowerButton.Width * 2, upPowerButton.Height);

            downPowerButton.Location = new Point(8, (Flow.Size.Height - downPowerButton.Height) / 2);
            powerBar.Location = new Point(downPowerButton.Right + 2, downPowerButton.Top);
            upPowerButton.Location = new Point(powerBar.Right + 2, powerBar.Top);


            cover.Size = new Size(Flow.Width, powerBar.Height + 20);

            cover.Location = new Point(0, powerBar.Top - 10);

            Flow.Controls.Add(cover);
            Flow.Controls.Add(powerBar);
            Flow.Controls.Add(upPowerButton);
            Flow.Controls.Add(downPowerButton);
        }

        void downPowerButton_Click(object sender, EventArgs e)
        {
            // Button presses keep the bar up for three seconds, keys for one.
            DownPower(3000);
        }

        void upPowerButton_Click(object sender, EventArgs e)
        {
            UpPower(3000);
        }

        private void HidePower()
        {
            // The flag is cleared even when the controls were never created.
            isPowerVisible = false;

            if (powerBar == null)
                return;

            if (powerBar.Visible)
            {
                powerBar.Visible = false;
                downPowerButton.Visible = false;
                upPowerButton.Visible = false;
                cover.Visible = false;
            }
        }

        #endregion

    }


    /// <summary>
    /// Содержит параметры поменска RFID-метки
    /// </summary>
    internal class RfidSearchInfo
    {

        #region --- consts ---
        /// <summary>
        /// Minimum gap in milliseconds between read beeps, so a burst of reads gives at most one
        /// beep per 200 ms.
        /// </summary>
        const Int32 TAG_SOUND_TICK_TIMEOUT = 200;

        /// <summary>
        /// Length in milliseconds of the RSSI window for the tracked tag; UpdatedEvent fires for
        /// reads of the same tag at most once per window.
        /// </summary>
        const Int32 AVRAGE_RSSI_PERIOD = 1000;

        /// <summary>
        /// Чувствительность индикатора дистанции.
        /// На каждый 1% индикатора дистанции приходится
        /// _distanceValueSensivity условных значений дистанции
        /// </summary>
        Double _distanceValueSensivity;
        /// <summary>
        /// Значения дистанции, соответствующее минимально допустимому RSSI
        /// </summary>
        Double _minDistanceValue;
        /// <summary>
        /// Значения дистанции, соответствующее максимально допустимому RSSI
        /// </summary>
        Double _maxDistanceValue;

        /// <summary>
        /// Set on every processed read; the signal-loss timer compares it with the current time.
        /// </summary>
        DateTime _lastTagOccuredDate;

        #endregion

        #region --- fields ---

        /// <summary>
        /// Минимальное значение по модулю - максимальная дистанция, на которой будет начинать отсчет прогресса
        /// </summary>
        Int32 _maxDistanceRSSI = 80;

        /// <summary>
        /// Максимальное значение по модулю - минимальная расстояние, на котором будет заканчиваться отсчет прогресса
        /// </summary>
        Int32 _minDistanceRSSI = 48;

        /// <summary>
        /// 	Factor of the area of signal covered by power level. Tweak this number to calibrate rssi 
        ///to power level based on area of coverage. f = 3 means a free space area of coverage 
        ///rssi = 10*f*log10(r) + C where r is the distance and C is the constant normalization that contains reader's power, 
        ///antenna gains, receiver sensitivity values etc (OR)
        ///So now r = 10^(rssi/(10*f))
        ///An area of circle is C*PI*r^2 in 2d space but in 3d, its _areaFactor*PI*r^2, which is same as _areaFactor/3 in the following code when performing
        /// r = 10^(rssi/(10*f)) translation
        ///For example, if rssi is 3db for a f = 3 factor, that intensity covers 4PI units
        ///Ideally, all our measurements are with respect to Theoretical=Vacuum=Free Space and factor = 3 
        ///so all measured units/powers are free space equivalent units you can transform anything in real space using RSSI->Power level mapping
        /// </summary>
        Double _areaFactor = 3.5;

        /// <summary>
        /// Информация о найденной метке
        /// </summary>
        RfidTag _currentTag;

        /// <summary>
        /// Период усреднения отчетов
        /// </summary>        
        int _periodMinRSSI;
        /// <summary>
        /// Largest absolute RSSI in the current window; _periodMinRSSI holds the smallest.
        /// </summary>
        int _periodMaxRSSI;
        /// <summary>
        /// Start time of the current averaging window.
        /// </summary>
        DateTime _prevTicks;
        /// <summary>
        /// True once a read in the current window widened its range; only then does closing the
        /// window raise UpdatedEvent.
        /// </summary>
        bool _periodUpdated;

        /// <summary>
        /// Определяет, нужно ли играть при обнаружении метки
        /// </summary>
        bool _playReadTagSignal = true;

        /// <summary>
        /// Time of last played sound on tag read
        /// </summary>
        DateTime _prevTickSound;

        /// <summary>
        /// Флаг первого прохода ProcceseTag
        /// после restart
        /// 
        /// нужен для того во первых чтобы 
        /// beep сразу после опроса(first read)
        /// </summary>
        bool _firstProcessTag = true;

        #endregion

        
        #region --- events ---
        /// <summary>
        /// Raised synchronously on the thread that calls ProcessTag.
        /// </summary>
        public delegate void UpdatedEventHandler();

        public event UpdatedEventHandler UpdatedEvent;
        #endregion


        #region --- constructors ---
        public RfidSearchInfo()
        {
            // Field initializers have already set _areaFactor and the RSSI limits. With
            // _areaFactor 3.5 the distance values are 10^(48/35) ≈ 23.5 and 10^(80/35) ≈ 193.1, so
            // each gauge percent covers about 1.7 distance units.
            _minDistanceValue = GetTagDistanceValue(_minDistanceRSSI);
            _maxDistanceValue = GetTagDistanceValue(_maxDistanceRSSI);

            _distanceValueSensivity = (_maxDistanceValue - _minDistanceValue) / 100;
        }

        #endregion


        #region properties
        public DateTime LastTagOccuredDate
        {
            get
            {
                return _lastTagOccuredDate;
            }
        }


        /// <summary>
        /// Guards assignments to _currentTag; reads of it do not take the lock.
        /// </summary>
        object _lockCurrentTag = new object();

        public RfidTag CurrentTag
        {
            get
            {
                return _currentTag;
            }
            set
            {
                lock (_lockCurrentTag)
                {
                    _currentTag = value;
                }
            }
        }

        public int CurrentRSSI
        {
            get
            {
                // Midpoint of the window's range with integer division: 60 and 69 give 64.
                return (PeriodMinRSSI + PeriodMaxRSSI) / 2;
            }
        }

        int PeriodMinRSSI
        {
            get
            {
                return _periodMinRSSI;
            }
            set
            {
                _periodMinRSSI = value;
            }
        }

        int PeriodMaxRSSI
        {
            get
            {
                return _periodMaxRSSI;
            }
            set
            {
                _periodMaxRSSI = value;
            }
        }
        
        /// <summary>
        /// Определяет, нужно ли играть при обнаружении метки
        /// </summary>
        public bool PlayReadTagSignal
        {
            get
            {
                return _playReadTagSignal;
            }
            set
            {
                _playReadTagSignal = value;
            }
        }
        #endregion


        #region --- Methods ---


        /// <summary>
        /// Обработает поступившую в режиме опроса информацию о метке
        /// </summary>
        /// <param name="tag"></param>
        public void ProcessTag(MelleVia.RfidTag tag)
        {
            _lastTagOccuredDate = DateTime.Now;
            // The sign is dropped, so a smaller value means a stronger signal: -55 and -65 become
            // 55 and 65.
            int rssi = Math.Abs(tag.PeakRSSI);


            if (PlayReadTagSignal)
            {
                // The first read after Restart always beeps; later ones only when 200 ms have
                // passed since the last beep.
                if (_firstProcessTag || (DateTime.Now - _prevTickSound).TotalMilliseconds >= TAG_SOUND_TICK_TIMEOUT)
                {
                    AudioPlayer.PlayRfid();
                    _prevTickSound = DateTime.Now;
                    _firstProcessTag = false;
                }
            }


            // 1) если блока инфы о метке не было, то создадим, запомним сразу значение дистанции
            // 2) то же случится если блок инфы о метке был, но для какой нибудь другой метки в процессе обхода. 
            // Мы будем следить за самым ближним метками. Если обойдем последнюю, дойдем до ее противоположного края зоны
            // и уйдем на следующую, блок сменится с информацией по последней
            if (CurrentTag == null || CurrentTag.TagId != tag.TagId)
            {
                // A different tag takes over only when none is tracked or its reading is stronger
                // than the tracked window's minimum: with a minimum of 60, a read of 55 switches
                // and 65 is ignored. The new tag starts a fresh window on that reading and raises
                // UpdatedEvent at once.
                if (CurrentTag == null || PeriodMinRSSI > rssi)
                {
                    CurrentTag = tag;
                    PeriodMinRSSI = rssi;
                    PeriodMaxRSSI = rssi;
                    _prevTicks = DateTime.Now;
                    _periodUpdated = false;

                    if (UpdatedEvent != null)
                        UpdatedEvent();
                }

            }
            else /* обновлемся до уже существующей метки */
            {
                // если AVRAGE_RSSI_PERIOD истекло, то проверим условие имеющее место быть 
                // когда предыдущее значение дистанции полностью опочило (например режим постстоянной бипов а кол-во прочитанных меток = 0)
                if (((DateTime.Now - _prevTicks)).TotalMilliseconds >= AVRAGE_RSSI_PERIOD)
                {
                    // неперед сбросом окна усреднения, был получен лучший за предыдущий период отчет
                    if (_periodUpdated)
                    {
                        // The first read of the tracked tag 1000 ms or more after the window
                        // started closes it: UpdatedEvent fires only if the range changed, and
                        // before the reset, so listeners see the closed window's midpoint; the
                        // closing read alone opens the next window.
                        if (UpdatedEvent != null)
                            UpdatedEvent();
                    }

                    // сброс окна усреднения
                    PeriodMinRSSI = rssi;
                    PeriodMaxRSSI = rssi;
                    _prevTicks = DateTime.Now;
                    _periodUpdated = false;
                    return;
                }

                // если получено значение полученное ближе предыдущих
                if (PeriodMaxRSSI < rssi)
                {
                    // A larger absolute value than any in the window raises the top of the range.
                    PeriodMaxRSSI = rssi;
                    _periodUpdated = true;
                }

                // если получено значение полученное дальше предыдущих
                if (PeriodMinRSSI > rssi)
                {
                    // A smaller absolute value lowers the bottom; either change marks the window
                    // for an event when it closes.
                    PeriodMinRSSI = rssi;
                    _periodUpdated = true;
                }

            }
        }

        public void Restart()
        {
            // A null tag and zeroed range make the next read of any tag become the tracked tag.
            CurrentTag = null;
            PeriodMaxRSSI = 0;
            PeriodMinRSSI = 0;
            _prevTicks = DateTime.Now;
            _periodUpdated = false;

            // Makes the first read after a restart beep regardless of the last beep time.
            _firstProcessTag = true;
        }

        #endregion


        #region --- Calculated Props ---
        /// <summary>
        /// An RSSI of 64 gives 10^(64/35) ≈ 67.4; the sign of the input is ignored.
        /// </summary>
        private Double GetTagDistanceValue(Int32 rssi)
        {
            // дистанция зависит от мощности (rssi) степенным образом
            return Math.Pow(10, (Math.Abs(rssi) / (10 * _areaFactor)));
        }

        public int CurrentDistancePercent
        {

            get
            {
                // For a midpoint of 64: distance value 67.4, about 26% of the way from 23.5 to
                // 193.1, so the gauge shows 74.
                return GetTagDistancePercent(GetTagDistanceValue(CurrentRSSI));
            }

        }

        /// <summary>
        /// Возвращает в виде процентов индикатор расстояния до тега по заданному RSSI
        /// </summary>
        /// <param name="distanceValue"></param>
        /// <returns></returns>
        private int GetTagDistancePercent(Double distanceValue)
        {
            // The 50 default survives only if the calculation throws, for example when
            // Convert.ToInt32 gets a value it cannot convert.
            int distancePercent = 50;
            try
            {
                // Readings stronger than the 48 limit clamp to 0 here and show 100%.
                Double from = distanceValue - _minDistanceValue;
                if (from < 0)
                    from = 0;
                distancePercent = 100 - Convert.ToInt32(from / (_maxDistanceValue - _minDistanceValue) * 100);
            }
            catch
            {
            }

            // Results stay within 1..100: a reading at or beyond 80 gives 0 or less and shows 1,
            // so a tracked tag never empties the gauge.
            if (distancePercent <= 0)
                distancePercent = 1;
            else if (distancePercent > 100)
                distancePercent = 100;

            return distancePercent;
        }

        #endregion


    }
}
