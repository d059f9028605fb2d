/*
 * Drives an RFID tag search screen. The reader's tag events push readings into a bounded cache,
 * and a 10 ms repeating task drains it oldest first into ProcessRssi. ProcessRssi turns signal
 * strength into a 0..100 value averaged over the last ten readings and shows it on a pulsing view
 * with a matching ping sound. BeginImpl builds the controls and starts the reader on first entry,
 * or only re-applies settings on a repeated entry; BeforeLeave undoes this unless the leave is
 * temporary. A 2500 ms signal-loss timer and a 1000 ms cleaner reset the display to zero when
 * readings stop, and the nested view, ripple and sound player classes own all drawing, animation
 * and audio.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android;
using Android.Animation;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Media;
using Android.OS;
using Android.Views;
using Android.Views.Accessibility;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Alnotor.CompactForms;
using Alnotor.CompactForms.Compare;
using Alnotor.Enumerations;
using Alnotor.Masters;
using MelleVia;
using Alnotor.Warehouse.Common;
using Alnotor.Warehouse.Compact.Utils;
using Java.Interop;
using Java.Lang;
using Java.Util;
using DialogResult = Alnotor.CompactForms.DialogResult;
using Exception = System.Exception;
using Math = System.Math;
using MessageBoxButtons = Alnotor.CompactForms.MessageBoxButtons;
using MessageBoxIcon = Alnotor.CompactForms.MessageBoxIcon;
using MessageBoxDefaultButton = Alnotor.CompactForms.MessageBoxDefaultButton;
using ThreadState = System.Threading.ThreadState;
using ThreadPriority = System.Threading.ThreadPriority;
using Thread = System.Threading.Thread;
using Timer = System.Threading.Timer;

namespace Alnotor.Warehouse.Compact
{
    public class RfidSearchActionImpl : RfidActionBaseImpl, IRfidSearchActionImplementation
    {
        /// <summary>
        /// Parsed once from RfidCommand by InitCommand and then reused, re-bound on each
        /// InitCommand call and passed to the reader's SearchTags.
        /// </summary>
        private RfidReadCommand command;
        /// <summary>
        /// Created on the first change into the active reading state and afterwards only re-timed;
        /// it ticks every SIGNAL_LOSS_TIMEOUT ms to zero the display when no tag has been seen for
        /// that long.
        /// </summary>
        private Timer signalCheckTimer;
        private const int SIGNAL_LOSS_TIMEOUT = 2500;

        /// <summary>
        /// Absolute RSSI range used by ProcessRssi: readings are clamped to 50..80, where 50 maps
        /// to the strongest display value and 80 to zero.
        /// </summary>
        private const int MaxRssiValue = 80;
        private const int MinRssiValue = 50;
        /// <summary>
        /// Used both as the averaging window size in ProcessRssi and as the tag processor's
        /// interval in ms.
        /// </summary>
        private const int AverageTagCount = 10;
        /// <summary>
        /// Caps the tag cache and also serves as the upper clamp of the 0..100 pulsar value in
        /// UpdatePulsar.
        /// </summary>
        private const int MaxTagQueue = 100;

        /// <summary>
        /// Sliding window of the last AverageTagCount mapped RSSI values (each 0..30); created in
        /// BeginImpl on first entry and only touched under linkedListLock via ModifyLastRssiValues,
        /// because the tag processor and the cleaner both change it.
        /// </summary>
        private LinkedList<int> _lastRssiValues;
        private const int MinMaxRssiDiff = MaxRssiValue - MinRssiValue;
        /// <summary>
        /// Works as a one-shot reset: ProcessRssi restarts it on every reading, so it fires only
        /// after a 1000 ms gap, clears the window, zeroes the view and stops itself.
        /// </summary>
        private RepeatingAsyncFunction lastRssiValuesCleanerFunction;
        private RepeatingAsyncFunction tagProcessorFunction;
        /// <summary>
        /// Placeholder written to the ScannedTag template instead of null.
        /// </summary>
        private RfidTag _emptyTag = new RfidTag("");
        private RfidSearchInfo searchInfo = new RfidSearchInfo();
        private Label infoLabel;
        private LinearLayout linearLayout;
        /// <summary>
        /// Key shared by WaitMessage.Show and WaitMessage.Hide so that the same wait message is
        /// closed.
        /// </summary>
        private object waitobj = new object();

        public RfidSearchActionImpl()
        {
            searchInfo.UpdatedEvent += SearchInfo_UpdatedEvent;
        }

        /// <summary>
        /// Writes the tag into the session template named by ScannedTag; a null tag is replaced by
        /// _emptyTag so the template always holds a tag object.
        /// </summary>
        private void SetScannedTagValue(RfidTag tag)
        {
            if (tag == null)
            {
                Session.SetTemplateValue(ScannedTag, this._emptyTag, out var _);
                return;
            }

            Session.SetTemplateValue(ScannedTag, tag, out _);
        }

        /// <summary>
        /// Runs when searchInfo reports an update: the info label is refreshed in every reader
        /// state, but the pulsar is driven only while the reader is actively reading; errors are
        /// logged and not rethrown.
        /// </summary>
        private void SearchInfo_UpdatedEvent()
        {
            try
            {
                InfoLabelInvalidate();

                if (RfidReader.State != RfidReaderState.TurnedOnTagActive)
                    return;

                // diff = 30 - ScannedValue, then clamped to 0..30. The value is then ceil(100 *
                // diff / 30); for example diff 15 gives 50.
                var diff = MaxRssiValue - searchInfo.ScannedValue - MinRssiValue;
                diff = System.Math.Max(0, System.Math.Min(diff, MinMaxRssiDiff));
                // At diff 0 the divisor is 30 / 0.0, which is infinity, so the result is 0 rather
                // than an exception; diff 30 gives 100.
                var rssiValue = (int)Java.Lang.Math.Ceil(100 / (MinMaxRssiDiff / (double)(diff)));
                UpdatePulsar(rssiValue);
            }
            catch (Exception ex)
            {
                Log.Write("_searchInfo_UpdatedEvent error", ex);
            }
        }

        public override bool Interactive
        {
            get { return true; }
        }

        public override bool RunAsync
        {
            get { return false; }
        }

        /// <summary>
        /// True only while the application's current global action is an RfidSearchAction whose
        /// Implementation is this very instance.
        /// </summary>
        public bool Working
        {
            get
            {
                if ((ActionsApplication.GlobalCurrentAction as RfidSearchAction)?.Implementation != this)
                    return false;

                return true;
            }
        }

        public string BeforeUpdateDirection { get; set; }

        public string ScannedTag { get; set; }

        /// <summary>
        /// Proxies to searchInfo; reads false if searchInfo is null, and a set is then ignored.
        /// </summary>
        public bool PlayReadTagSignal
        {
            get { return searchInfo != null && searchInfo.PlayReadTagSignal; }
            set
            {
                if (searchInfo != null) searchInfo.PlayReadTagSignal = value;
            }
        }

        public RfidTriggerMode TriggerMode { get; set; }

        /// <summary>
        /// Applies the StartProcUpdStop read mode with the configured TriggerMode; BeginImpl
        /// re-applies it on a repeated entry unless the reader is already actively reading.
        /// </summary>
        private void SetAdditionalRfidOptions()
        {
            const RfidReadMode readMode = RfidReadMode.StartProcUpdStop;
            RfidReader.SetAdditionalOptions(readMode, TriggerMode, true);
        }

        /// <summary>
        /// Parses RfidCommand only on the first call, falling back to defaultRfidCommand when it is
        /// null or empty, so later changes to RfidCommand are not re-parsed; DataBind runs on every
        /// call.
        /// </summary>
        private void InitCommand()
        {
            if (command == null)
            {
                if (string.IsNullOrEmpty(RfidCommand))
                    RfidCommand = defaultRfidCommand;

                command = (RfidReadCommand)MelleVia.RfidCommand.Parse(RfidCommand);
            }

            command.DataBind();
        }

        /// <summary>
        /// Does nothing when the reader is off, so callers turn it on first.
        /// </summary>
        private void StartReadTags()
        {
            if (RfidReader.IsTurnedOn)
            {
                RfidReader.SearchTags(command);
            }
        }

        /// <summary>
        /// Both paths run the same sequence of reader setup calls. When the reader is off, the
        /// sequence runs inside RunLongAction behind a wait message, adds Initialize and then polls
        /// IsTurnedOn; when it is already on, it runs directly without initialization or polling.
        /// </summary>
        protected override void InitReader()
        {
            if (!RfidReader.IsTurnedOn)
            {
                RunLongAction(() =>
                {
                    bool failed = false;
                    try
                    {
                        WaitMessage.Show(LR.Get("...Initializing RFID reader..."), this.waitobj);
                        InitCommand();
                        RfidReader.Initialize();
                        RfidReader.Enabled = true;
                        SetAdditionalRfidOptions();
                        RfidReader.TurnOn();
                        SetReaderPower();
                        RfidReader.OnEnterRfidAction();
                        // Removing before adding keeps a repeated setup from adding a second
                        // subscription of each handler.
                        RemoveEventHandlers();
                        AddEventHandlers();
                        StartReadTags();

                        // Polls every 500 ms for up to 15000 ms, that is at most 30 waits, and
                        // marks the start as failed if the reader is still off.
                        int timeout = 0;
                        while (!RfidReader.IsTurnedOn)
                        {
                            if (timeout >= 15000)
                            {
                                failed = true;
                                break;
                            }

                            Thread.Sleep(500);
                            timeout += 500;
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Write("RFID init failed!", e);
                        failed = true;
                    }
                    finally
                    {
                        WaitMessage.Hide(waitobj);
                    }

                    // A failure only shows an error; working state, timer restart and full
                    // transmit power are still applied below.
                    if (failed)
                        Baloon.ShowErrorAnyway(LR.Get("Error enabling RFID tag reading! For details, view errors.log"));

                    StartWorking();
                    RestartTimer();
                    // Set after SetReaderPower, so it is the last power value written on this
                    // path.
                    RfidReader.TxPower = 100;
                }, false, 5000, false);
            }
            else
            {
                InitCommand();
                RfidReader.Enabled = true;
                SetAdditionalRfidOptions();
                RfidReader.TurnOn();
                SetReaderPower();
                RfidReader.OnEnterRfidAction();
                RemoveEventHandlers();
                AddEventHandlers();
                StartReadTags();
                RfidReader.TxPower = 100;
            }
        }

        /// <summary>
        /// Without a reader an error box is shown and nothing is subscribed.
        /// </summary>
        protected override void AddEventHandlers()
        {
            if (RfidReader == null)
            {
                MessageBox.Show(LR.Get("RFID reader unavailable!"), LR.Get("Error"));
                return;
            }

            RfidReader.TagFound += RfidReaderOnTagFound;
            RfidReader.SuccessfulRead += RfidReaderOnSuccessfulRead;
        }

        protected override void RemoveEventHandlers()
        {
            if (RfidReader != null)
            {
                RfidReader.TagFound -= RfidReaderOnTagFound;
                RfidReader.SuccessfulRead -= RfidReaderOnSuccessfulRead;
            }
        }

        /// <summary>
        /// Converts a successful-read result into the same RfidTagSimple form, taking PeakRSSI and
        /// the EPC bank's binary string, and routes it through RfidReaderOnTagFound so both events
        /// feed one cache.
        /// </summary>
        private void RfidReaderOnSuccessfulRead(object sender, RfidSuccessEventArgs e)
        {
            var args = new RfidTagFoundEventArgs(
                e.Command, 
                e.Tags.Select(tag => 
                    new RfidTagSimple
                    {
                        PeakRSSI = tag.PeakRSSI, 
                        TagId = tag.EPCUIIBANK.BinaryString
                    }).ToArray());
            RfidReaderOnTagFound(sender, args);
        }

        /// <summary>
        /// Hand-off buffer between reader events and the tag processor; holds at most MaxTagQueue
        /// tags and drops the oldest when full.
        /// </summary>
        private readonly CacheList<RfidTagSimple> _tagCache = new CacheList<RfidTagSimple>(MaxTagQueue);
        /// <summary>
        /// Guards _lastRssiValues, which ProcessRssi and the cleaner both change.
        /// </summary>
        private readonly object linkedListLock = new object();

        /// <summary>
        /// Only enqueues tags; RSSI handling happens later, when the tag processor drains the
        /// cache. Null or empty tag arrays are ignored and exceptions are logged.
        /// </summary>
        private void RfidReaderOnTagFound(object sender, RfidTagFoundEventArgs e)
        {
            try
            {
                if (e.Tags == null || e.Tags.Length == 0)
                {
                    return;
                }

                foreach (var tag in e.Tags)
                {
                    _tagCache.AddFirstSafe(tag);
                }
            }
            catch (Exception exception)
            {
                Log.Write("RfidReaderOnTagFound error", exception);
            }
        }

        protected override bool NeedScrollView
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Turns change-tracking cache mode on for the whole stay; BeforeLeave turns it off on a
        /// final leave. A repeated entry keeps the existing controls and reader setup and only
        /// resumes work, timer and power. A first entry builds controls, a fresh RSSI window, the
        /// reader and the pulsar in that order, because InitPulsar's tasks call UpdatePulsar on the
        /// Pulsar created by SetControls and ProcessRssi needs the window.
        /// </summary>
        protected override void BeginImpl(bool repeatedly)
        {
            ChangesTrackingManager.TurnCacheModeOn();

            if (repeatedly)
            {
                StartWorking();
                RestartTimer();
                SetReaderPower();
                if (RfidReader.State != RfidReaderState.TurnedOnTagActive)
                {
                    SetAdditionalRfidOptions();
                }
            }
            else
            {
                SetControls();
                LocateControls();
                _lastRssiValues = new LinkedList<int>();
                InitReader();
                InitPulsar();
            }

            RestartTimer();
        }


        /// <summary>
        /// A temporary leave only hides the power display and keeps reading running. A final leave
        /// stops active reading, removes controls on the UI thread, tears down the pulsar, turns
        /// the reader off and ends cache mode.
        /// </summary>
        public override void BeforeLeave(bool temporarily)
        {
            HidePower();

            if (!temporarily)
            {
                if (RfidReader != null && RfidReader.State == RfidReaderState.TurnedOnTagActive)
                {
                    RfidReader.StopReading();
                }

                FormStack.Invoke(() =>
                {
                    RemoveControls();
                });

                // RemoveControls also calls RemovePulsar; whichever call runs second finds Pulsar
                // null and returns.
                RemovePulsar();
                RfidReader.OnLeaveRfidAction();
                RfidReader.TurnOff();
                ChangesTrackingManager.TurnCacheModeOff();
            }

            base.BeforeLeave();
        }

        /// <summary>
        /// Timer callback on a thread-pool thread. When reading is active and LastTagOccuredDate is
        /// at least 2500 ms old, it clears ScannedTag, refreshes the label and zeroes the pulsar on
        /// the UI thread. With a 2500 ms tick, a loss is detected between 2500 and 5000 ms after
        /// the last tag.
        /// </summary>
        private void OnCheckSignalTimer(object state)
        {
            if (RfidReader == null) 
                return;

            if (RfidReader.State != RfidReaderState.TurnedOnTagActive)
                return;

            if ((DateTime.Now - searchInfo.LastTagOccuredDate).TotalMilliseconds >= SIGNAL_LOSS_TIMEOUT)
            {
                SetScannedTagValue(null);
                InfoLabelInvalidate();
                FormStack.InvokeIfNeeded(() =>
                {
                    UpdatePulsar(0);
                });
            }
        }

        /// <summary>
        /// Entering the active reading state resets searchInfo, the display and ScannedTag and arms
        /// the signal-loss timer; any other state disarms the timer and clears ScannedTag.
        /// </summary>
        protected override void Rfid_StateChanged(object sender, EventArgs e)
        {
            if (RfidReader == null) return;

            if (RfidReader.State == RfidReaderState.TurnedOnTagActive)
            {
                searchInfo.Restart();
                UpdatePulsar(0);
                SetScannedTagValue(null);

                if (signalCheckTimer == null)
                {
                    TimerCallback cb = new TimerCallback(OnCheckSignalTimer);
                    signalCheckTimer = new Timer(cb, null, SIGNAL_LOSS_TIMEOUT, SIGNAL_LOSS_TIMEOUT);
                }
                else
                {
                    signalCheckTimer.Change(SIGNAL_LOSS_TIMEOUT, SIGNAL_LOSS_TIMEOUT);
                }
            }
            else
            {
                if (signalCheckTimer != null)
                {
                    // Due 0 with period -1 fires the callback once right away, where the inactive
                    // state makes it return, and then stops further ticks.
                    signalCheckTimer.Change(0, -1);
                    searchInfo.Restart();
                }

                SetScannedTagValue(null);
            }

            HidePower();
            InfoLabelInvalidate();
        }

        /// <summary>
        /// Keys are checked only after the base handler leaves the event unhandled: the power-down
        /// key, D-pad left or 4 lower the power, and the power-up key, D-pad right or 6 raise it,
        /// each marking the event handled.
        /// </summary>
        public override void ProcessKey(View.KeyEventArgs e)
        {
            base.ProcessKey(e);
            if (e.Handled) return;

            if (RfidReader == null) return;

            if (
                e.KeyCode == downPowerKey
                || e.KeyCode == Keycode.DpadLeft
                || e.KeyCode == Keycode.Num4
            )
            {
                DownPower(1000);
                e.Handled = true;
                return;
            }

            if (
                e.KeyCode == upPowerKey
                || e.KeyCode == Keycode.DpadRight
                || e.KeyCode == Keycode.Num6
            )
            {
                UpPower(1000);
                e.Handled = true;
            }
        }

        #region Pulsar

        private PulsarRfidView Pulsar { get; set; }

        /// <summary>
        /// Every access to _lastRssiValues goes through here, so the list is only changed under
        /// linkedListLock.
        /// </summary>
        private void ModifyLastRssiValues(Action<LinkedList<int>> modAction)
        {
            lock (linkedListLock)
            {
                modAction.Invoke(_lastRssiValues);
            }
        }

        /// <summary>
        /// Creates the cleaner without starting it, since ProcessRssi starts it. Then starts the
        /// tag processor, which every 10 ms drains the cache from its back, oldest tag first, and
        /// feeds each RSSI to ProcessRssi.
        /// </summary>
        private void InitPulsar()
        {
            lastRssiValuesCleanerFunction = new RepeatingAsyncFunction(() =>
            {
                ModifyLastRssiValues((linkedList) => { linkedList.Clear(); });
                UpdatePulsar(0);
                // Stopping itself after one run makes the cleaner a one-shot timeout.
                lastRssiValuesCleanerFunction.Stop();
            }, 1000);

            tagProcessorFunction = new RepeatingAsyncFunction(() =>
            {
                if (_tagCache.IsEmpty)
                    return;
                while (!_tagCache.IsEmpty)
                {
                    var tag = _tagCache.RemoveLastSafe();
                    ProcessRssi(tag.PeakRSSI);
                }
            }, AverageTagCount);
            tagProcessorFunction.Start(false);
        }

        /// <summary>
        /// Returns early if the pulsar is already gone, so a second call does nothing; otherwise
        /// stops both repeating tasks, drops queued tags and removes the view.
        /// </summary>
        private void RemovePulsar()
        {
            if (Pulsar == null)
            {
                return;
            }

            lastRssiValuesCleanerFunction.Stop();
            tagProcessorFunction.Stop();
            _tagCache.Clear();
            Pulsar.Remove();
            Pulsar = null;
        }

        /// <summary>
        /// Maps one reading to the pulsar. The absolute RSSI is clamped to 50..80 and inverted to
        /// 0..30, so a smaller magnitude means a stronger value; it is then averaged over the last
        /// ten readings and scaled to a percent. For example, -65 becomes 65, then 30 - 15 = 15,
        /// and as the only sample gives about ceil(100 × 15 / 30) = 50.
        /// </summary>
        public void ProcessRssi(int rssi)
        {
            if (rssi < 0)
            {
                rssi = -rssi;
            }

            Android.Util.Log.Debug("ProcessRssi", $"RSSI value: {rssi}");
            rssi = System.Math.Max(MinRssiValue, System.Math.Min(rssi, MaxRssiValue));
            var rssiValue = MinMaxRssiDiff - (rssi - MinRssiValue);
            var avgRssi = 0;
            ModifyLastRssiValues((linkedList) =>
            {
                linkedList.AddLast(rssiValue);
                // Keeps the window at AverageTagCount entries by dropping the oldest.
                if (linkedList.Count > AverageTagCount)
                {
                    linkedList.RemoveFirst();
                }

                avgRssi = (int)System.Math.Round(linkedList.Average());
            });

            var value = (int)Java.Lang.Math.Ceil((1 / (double)MinMaxRssiDiff) * 100 * avgRssi);
            // Restarting the cleaner on every reading pushes its 1000 ms timeout forward, so it
            // fires only after readings pause.
            lastRssiValuesCleanerFunction.Stop();
            lastRssiValuesCleanerFunction.Start(false);
            UpdatePulsar(value);
        }

        /// <summary>
        /// Clamps to 0..100 before handing the value to the view.
        /// </summary>
        private void UpdatePulsar(int value)
        {
            value = System.Math.Max(0, System.Math.Min(value, MaxTagQueue));
            Pulsar.SetValue(value);
        }

        #endregion

        #region Resources

        /// <summary>
        /// Builds the layout only once, while infoLabel is null: the pulsar fills a RelativeLayout
        /// centered in its parent, which sits in a vertical LinearLayout with weight 0.5. The pause
        /// and resume handlers are subscribed on each call and unsubscribed in RemoveControls.
        /// </summary>
        private void SetControls()
        {
            SetScannedTagValue(null);
            if (infoLabel == null)
            {
                infoLabel = new Label(Alnotor.Common.Context) { Id = Alnotor.Common.GetNextId(), ForeColor = Color.Black, Font = FormStyle.CurrentStyle.BiggerFont };
                linearLayout = new LinearLayout(Alnotor.Common.Context) { Id = Alnotor.Common.GetNextId(), Orientation = Orientation.Vertical };

                var wrapper = new RelativeLayout(Alnotor.Common.Context) { Id = Alnotor.Common.GetNextId() };
                var pulsarParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.MatchParent);
                pulsarParams.AddRule(LayoutRules.CenterInParent);
                var tagParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, .5f);
                Pulsar = new PulsarRfidView(Alnotor.Common.Context);
                wrapper.AddView(Pulsar, pulsarParams);
                linearLayout.AddView(wrapper, tagParams);
                var parameters = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.MatchParent);
                AddControl(linearLayout, parameters);
            }

            infoLabel.Visible = true;
            FormStack.OwnerForm.OnActivityPauseEvent += OwnerFormOnOnActivityPauseEvent;
            FormStack.OwnerForm.OnActivityResumeEvent += OwnerFormOnOnActivityResumeEvent;
        }

        private void OwnerFormOnOnActivityResumeEvent(object sender, EventArgs e)
        {
            Pulsar.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Hiding on pause goes through the view's Visibility override, which stops animation and
        /// sound; showing it on resume restarts them.
        /// </summary>
        private void OwnerFormOnOnActivityPauseEvent(object sender, EventArgs e)
        {
            Pulsar.Visibility = ViewStates.Invisible;
        }

        /// <summary>
        /// Unsubscribes reader events first. The rest runs only when controls exist, and nulling
        /// infoLabel makes the next SetControls rebuild everything.
        /// </summary>
        protected override void RemoveControls()
        {
            RemoveEventHandlers();
            if (infoLabel != null)
            {
                if (infoLabel != null)
                    infoLabel.Visible = false;

                infoLabel = null;

                RemovePulsar();

                searchInfo.LastRssiValues.Clear();
                FormStack.OwnerForm.OnActivityPauseEvent -= OwnerFormOnOnActivityPauseEvent;
                FormStack.OwnerForm.OnActivityResumeEvent -= OwnerFormOnOnActivityResumeEvent;

                if (linearLayout != null)
                {
                    linearLayout.Visibility = ViewStates.Gone;

                    if (Flow != null)
                        Flow.RemoveView(linearLayout);
                }
            }
            base.RemoveControls();
        }

        /// <summary>
        /// Re-renders WelcomeText into the label on the UI thread; does nothing before SetControls
        /// or after RemoveControls.
        /// </summary>
        private void InfoLabelInvalidate()
        {
            if (infoLabel != null)
                FormStack.InvokeIfNeeded(() =>
                {
                    infoLabel.SetOrUpdateTemplatedText(WelcomeText);
                });
        }
        #endregion Resources

        /// <summary>
        /// Image view that draws a tag bitmap, whose size follows the signal value, and expanding,
        /// fading circles. pulseAnimator loops 0..1 every 2700 ms and moves every ripple;
        /// pulseCreatorAnimator only supplies a repeat event every 1300 ms, each adding a new
        /// ripple; a separate tag animator eases the bitmap size between values.
        /// </summary>
        private class PulsarRfidView : ImageView
        {
            private readonly ValueAnimator pulseAnimator;
            private readonly ValueAnimator pulseCreatorAnimator;

            private bool _animationRequested;
            private Bitmap image;
            private Bitmap scaledImage;
            private DateTime requestTime = DateTime.MinValue;
            private PulsarUpdater updater;

            private const int PulseSpeed = 2700;
            private const int PulseMaxDelay = 1300;
            private const int MaxSoundInterval = 1000;

            private const float ImageMaxSize = 0.8f;
            private const float ImageMinSize = 0.2f;

            private readonly LinkedList<Ripple> ripples = new LinkedList<Ripple>();

            /// <summary>
            /// Last value passed to SetValue; a repeat of the same nonzero value is skipped, and
            /// StartAnimation plays sound only when this value is nonzero.
            /// </summary>
            private int oldValue = 0;

            private bool shouldDrawTag = true;
            private readonly object animatorLock = new object();
            private ValueAnimator tagAnimator = null;

            public PulsarRfidView(Context context) : base(context)
            {
                // FrameDelay is a static ValueAnimator setting, so 15 ms applies to every animator
                // in the process.
                ValueAnimator.FrameDelay = 15;
                pulseAnimator = ValueAnimator.OfFloat(0f, 1f);
                // Animates 0 to 0, so it moves nothing; only its repeat callbacks are used.
                pulseCreatorAnimator = ValueAnimator.OfFloat(0f, 0f);

                if (pulseAnimator == null || pulseCreatorAnimator == null)
                    throw new Exception();

                pulseAnimator.SetDuration(PulseSpeed);
                pulseAnimator.RepeatMode = ValueAnimatorRepeatMode.Restart;
                pulseAnimator.RepeatCount = ValueAnimator.Infinite;
                pulseAnimator.SetInterpolator(new LinearInterpolator());

                pulseCreatorAnimator.SetDuration(PulseMaxDelay);
                pulseCreatorAnimator.RepeatMode = ValueAnimatorRepeatMode.Restart;
                pulseCreatorAnimator.RepeatCount = ValueAnimator.Infinite;
                pulseCreatorAnimator.SetInterpolator(new LinearInterpolator());

                updater = new PulsarUpdater
                {
                    AnimationUpdate = (animation) =>
                    {
                        ValueAnimator value = (ValueAnimator)animation;
                        if (!_animationRequested)
                        {
                            if ((DateTime.Now - requestTime).TotalMilliseconds >= MaxSoundInterval)
                                StopAnimation();
                        }

                        if (ripples.Count == 0)
                            return;

                        foreach (var ripple in ripples)
                        {
                            ripple.SetProgress((float)value.AnimatedValue);
                        }

                        Invalidate();
                    },
                    AnimationRepeat = (_) =>
                    {
                        // The new ripple records the pulse animator's current fraction as its
                        // offset, so it starts at radius zero.
                        ripples.AddLast(new Ripple(pulseAnimator.AnimatedFraction));
                    }
                };
                pulseAnimator.AddUpdateListener(updater);
                pulseCreatorAnimator.AddListener(updater);

                if (this.Visibility == ViewStates.Invisible)
                    this.Visibility = ViewStates.Visible;

                // The tag bitmap stays hidden until a nonzero value scales it in.
                shouldDrawTag = false;
                StartAnimation();
            }

            /// <summary>
            /// Scale fraction the tag was last animated to; the starting point of the next
            /// AnimateTag.
            /// </summary>
            private float oldFraction = 0f;

            /// <summary>
            /// The bitmap is decoded on the first draw, when the view size is known, and scaled to
            /// 80% of the shorter side; until then SetValue ignores nonzero values. Ripples are
            /// drawn as circles whose radius is progress × half the shorter side and whose alpha
            /// falls from 255 to 0 as they reach full size; expired ripples are removed while
            /// iterating a copy of the list.
            /// </summary>
            protected override void OnDraw(Canvas canvas)
            {
                if (image == null)
                {
                    image = BitmapFactory.DecodeResource(Resources, Resource.Drawable.pulse2);
                    if (image == null)
                        throw new Exception();

                    int _height;
                    int _width;
                    if (this.Width > this.Height)
                    {
                        _width = _height = this.Height;
                    }
                    else
                    {
                        _width = _height = this.Width;
                    }

                    scaledImage = Bitmap.CreateScaledBitmap(image, (int)(_width * ImageMaxSize), (int)(_height * ImageMaxSize), false);

                }

                if (shouldDrawTag)
                    canvas.DrawBitmap(scaledImage, (this.Width - scaledImage.Width) / 2, (this.Height - scaledImage.Height) / 2, null);

                var maxRadius = (this.Height > this.Width ? this.Width : this.Height) / 2;

                foreach (var ripple in new LinkedList<Ripple>(ripples))
                {
                    if (ripple.IsExpired())
                    {
                        ripples.Remove(ripple);
                        continue;
                    }


                    var radius = ripple.GetProgress();
                    // With progress 0.5 the radius is half of maxRadius and alpha is ceil(255 ×
                    // 0.5) = 128.
                    canvas.DrawCircle(this.Width / 2, this.Height / 2, maxRadius * radius, new Paint()
                    {
                        Color = new Color((43 * 256 + 96) * 256 + 255),
                        Alpha = (int)System.Math.Ceiling(255 * (1 - radius))
                    });
                }
            }

            /// <summary>
            /// Returns at once if the pulse is already running; otherwise starts both animators on
            /// the UI thread, stamps requestTime, and resumes sound only for a nonzero last value.
            /// </summary>
            private void StartAnimation()
            {
                if (pulseAnimator.IsRunning)
                    return;

                FormStack.InvokeIfNeeded(() =>
                {
                    requestTime = DateTime.Now;
                    _animationRequested = true;
                    pulseAnimator.Start();
                    pulseCreatorAnimator.Start();
                    if (oldValue != 0)
                        RfidSoundPlayer.Start();
                });
            }

            /// <summary>
            /// Returns at once if the pulse is not running; otherwise, on the UI thread, stops the
            /// sound and cancels the pulse animator, the creator animator and any running tag
            /// animation.
            /// </summary>
            private void StopAnimation()
            {
                if (!pulseAnimator.IsRunning)
                    return;

                FormStack.InvokeIfNeeded(() =>
                {
                    _animationRequested = false;
                    RfidSoundPlayer.Stop();
                    pulseAnimator.Cancel();
                    pulseCreatorAnimator.Cancel();
                    if (tagAnimator != null && tagAnimator.IsRunning)
                        tagAnimator.Cancel();
                }, true);
            }

            /// <summary>
            /// Zero shrinks the tag to nothing and stops the sound. A new nonzero value, once the
            /// bitmap exists, starts the sound with a gap that shrinks as the value grows and
            /// animates the tag to 20%..80% of the size. For value 75 the gap is about 1000 × 0.25
            /// = 250 ms and the size is 0.6 × 0.75 + 0.2 = 0.65.
            /// </summary>
            internal void SetValue(int value)
            {
                if (value == 0)
                {
                    oldValue = value;
                    AnimateTag(value);
                    RfidSoundPlayer.Stop();
                    return;
                }

                if (image != null && value != oldValue)
                {
                    oldValue = value;
                    RfidSoundPlayer.Start();

                    RfidSoundPlayer.Delay = (int)(MaxSoundInterval * (1 - value * .01f));
                    const float _modifier = ImageMaxSize - ImageMinSize;
                    var _percent = _modifier * (value * .01f) + ImageMinSize;
                    AnimateTag(_percent);
                }
            }

            /// <summary>
            /// Hiding (Invisible or Gone) stops animation and sound, and making the view visible
            /// starts them, before the base visibility is set.
            /// </summary>
            public sealed override ViewStates Visibility
            {
                get { return base.Visibility; }
                set
                {
                    switch (value)
                    {
                        case ViewStates.Invisible:
                        case ViewStates.Gone:
                            StopAnimation();
                            break;
                        case ViewStates.Visible:
                            StartAnimation();
                            break;
                    }

                    base.Visibility = value;
                }
            }

            /// <summary>
            /// Cancels any running tag animation and animates from the last fraction to toValue
            /// over offset × 1000 ms, so 0.2 to 0.65 takes about 450 ms. Jumps under 0.05 are not
            /// animated: the fraction is still recorded, but the bitmap keeps its current size and
            /// the view is only redrawn.
            /// </summary>
            private void AnimateTag(float toValue)
            {
                bool shouldAnimate = true;
                var fromValue = oldFraction;
                var offset = Math.Abs(toValue - oldFraction);

                //don't animate short mismatches
                if (offset < .05f)
                {
                    shouldAnimate = false;
                }

                oldFraction = toValue;

                tagAnimator?.Cancel();

                //animate tag from [0% to 100%] / 100
                tagAnimator = ValueAnimator.OfFloat(fromValue, toValue);
                tagAnimator.SetDuration((long)(offset * 1000));
                tagAnimator.AddUpdateListener(new PulsarUpdater
                {
                    AnimationUpdate = (animator) =>
                    {
                        var value = (float)((ValueAnimator)animator).AnimatedValue;
                        // A value of exactly 0 hides the tag instead of scaling it; other values
                        // scale the bitmap to that fraction of the shorter side, at least 1×1
                        // pixels.
                        if (value == 0)
                        {
                            shouldDrawTag = false;
                        }
                        else
                        {
                            int _height;
                            int _width;
                            if (this.Width > this.Height)
                            {
                                _width = _height = this.Height;
                            }
                            else
                            {
                                _width = _height = this.Width;
                            }

                            var width = (int)(_width * value) < 1 ? 1 : (int)(_width * value);
                            var height = (int)(_height * value) < 1 ? 1 : (int)(_height * value);

                            shouldDrawTag = true;
                            scaledImage = Bitmap.CreateScaledBitmap(image, width, height, false);
                        }


                        Invalidate();
                    },
                    AnimationEnd = (animator) =>
                    {
                        // On end, the animator held in tagAnimator loses its listeners, is
                        // cancelled and disposed, and the field is cleared.
                        tagAnimator.RemoveAllListeners();
                        tagAnimator.Cancel();
                        tagAnimator.Dispose();
                        tagAnimator = null;
                    }
                });

                if (shouldAnimate)
                    tagAnimator.Start();
                else
                {
                    tagAnimator.RemoveAllListeners();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Phase of one expanding circle. modifier is the pulse fraction at creation; progress
        /// follows the pulse animator and adds 1 when its value wraps, so GetProgress grows
        /// steadily from 0 and the ripple expires after one full pulse cycle. For modifier 0.4,
        /// animator values 0.9 then 0.1 give progress 0.9 then 1.1, so GetProgress goes 0.5 then
        /// 0.7.
        /// </summary>
        private class Ripple
        {
            private float progress;

            private readonly float modifier;

            internal Ripple(float mod)
            {
                this.modifier = mod;
            }

            internal float GetProgress()
            {
                return this.progress - this.modifier;
            }

            internal bool IsVisible()
            {
                return this.GetProgress() > 0;
            }

            internal void SetProgress(float value)
            {
                // A value below the stored progress means the animator restarted its 0..1 loop, so
                // 1 is added to keep progress increasing.
                if (value < this.progress)
                {
                    this.progress = value + 1;
                }
                else
                {
                    this.progress = value;
                }
            }

            internal bool IsExpired()
            {
                return this.GetProgress() > 1;
            }
        }

        /// <summary>
        /// Adapter that forwards Android animator callbacks to optional delegates; cancel callbacks
        /// are ignored and unset delegates are skipped.
        /// </summary>
        private class PulsarUpdater : Java.Lang.Object, ValueAnimator.IAnimatorUpdateListener, Animator.IAnimatorListener
        {
            internal delegate void AnimationListener(Animator animation);

            internal AnimationListener AnimationRepeat;
            internal AnimationListener AnimationStart;
            internal AnimationListener AnimationUpdate;
            internal AnimationListener AnimationEnd;
            public void OnAnimationCancel(Animator animation)
            {
            }
            public void OnAnimationEnd(Animator animation)
            {
                AnimationEnd?.Invoke(animation);
            }
            public void OnAnimationRepeat(Animator animation)
            {
                AnimationRepeat?.Invoke(animation);
            }
            public void OnAnimationStart(Animator animation)
            {
                AnimationStart?.Invoke(animation);
            }
            public void OnAnimationUpdate(ValueAnimator animation)
            {
                AnimationUpdate?.Invoke(animation);
            }
        }

        /// <summary>
        /// Plays the ping sound in a loop on a thread-pool thread, with Delay ms between plays,
        /// until Stop cancels it. StartWaiter lets only one loop play at a time: a new loop waits
        /// until the previous one has finished and set it again.
        /// </summary>
        private static class RfidSoundPlayer
        {
            private static CancellationTokenSource _tokenSource;
            private static readonly ManualResetEventSlim StartWaiter = new ManualResetEventSlim(true);
            private static readonly MediaPlayer Player = MediaPlayer.Create(FormStack.ApplicationContext, Resource.Raw.RfidPing);

            internal static int Delay;

            internal static void Start()
            {
                // A live, uncancelled token means a loop is already running or queued, so nothing
                // new is started.
                if (_tokenSource?.IsCancellationRequested == false)
                    return;
                _tokenSource = new CancellationTokenSource();

                ThreadPool.QueueUserWorkItem(_ =>
                {
                    var token = _tokenSource.Token;
                    try
                    {
                        StartWaiter.Wait(token);
                    }
                    catch (OperationCanceledException)
                    {
                        return;
                    }

                    // Returns if cancellation arrived just as the wait ended.
                    if (token.IsCancellationRequested)
                        return;
                    StartWaiter.Reset();

                    var waiter = new ManualResetEventSlim(false);

                    if (Player == null)
                    {
                        throw new Exception("RfidSoundPlayer: couldn't create player!");
                    }

                    // Signals the loop when a play finishes; after cancellation it also pauses and
                    // rewinds the player.
                    void PlayerOnCompletion(object s, EventArgs e)
                    {
                        if (token.IsCancellationRequested)
                        {
                            Player.Pause();
                            Player.SeekTo(0);
                        }

                        waiter.Set();
                    }

                    Player.Completion += PlayerOnCompletion;

                    while (!token.IsCancellationRequested)
                    {
                        waiter.Reset();
                        Player.Start();
                        waiter.Wait();

                        if (Delay != 0)
                        {
                            // WaitOne returns true when the token is cancelled during the delay,
                            // which ends the loop; otherwise the player is rewound for the next
                            // play. With Delay 0 the next play follows at once.
                            var timedOut = token.WaitHandle.WaitOne(Delay);
                            if (timedOut)
                                break;
                            Player.SeekTo(0);
                        }
                    }

                    // Unhooks the handler and reopens StartWaiter so that a queued loop can begin.
                    Player.Completion -= PlayerOnCompletion;
                    StartWaiter.Set();
                });
            }

            /// <summary>
            /// Cancels the running loop; the current play still completes before the loop exits.
            /// </summary>
            internal static void Stop()
            {
                if (_tokenSource == null || _tokenSource.IsCancellationRequested)
                    return;
                _tokenSource.Cancel();
            }
        }
    }
}
