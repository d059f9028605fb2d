/*
 * Runs an RFID tag-reading screen. It turns the reader on, takes tag reads from reader events,
 * keeps each accepted tag in a tag collection bound to a session variable, and refreshes a list
 * box, an info label and either a progress control or a reading border. Mode selects one of three
 * flows. StartProcUpdStop queues reads and drains them one at a time on a background task gated by
 * a ManualResetEvent. StartProcStopUpd processes tags in the read handler until one triggers the
 * OnTagScanned action. StartStopProcUpd buffers reads and handles them one per call once reading
 * stops. BeginImpl runs on entry (repeatedly false) and on resume (repeatedly true); BeforeLeave
 * either pauses buffer draining or tears down the reader and controls.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using Alnotor.CompactForms;
using Alnotor.Common;
using Alnotor.Exceptions;
using Alnotor.Warehouse.Infrastructure;
using MelleVia;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Alnotor.HtmlRenderer.Compact.Android.Adapters;
using Alnotor.HtmlRenderer.Compact.Android;

namespace Alnotor.Warehouse.Compact
{
    public class RfidReadActionImpl : RfidActionBaseImpl, IRfidReadActionImplementation
    {
        /// <summary>
        /// Parsed read command, built lazily by InitCommand from the RfidCommand text. It is set
        /// back to null on startup and dispose, so the next InitCommand parses it again.
        /// </summary>
        private RfidReadCommand command;
        /// <summary>
        /// Set while the reader is Reading and the action is Working. On resume, BeginImpl uses it
        /// to choose between refreshing the screen (flag clear) and continuing the mode-specific
        /// processing of buffered tags (flag set).
        /// </summary>
        private bool actionInReadingStateBeforeLeave = false;
        /// <summary>
        /// Once the reader reports this many read tags (or the progress bar this many processed
        /// tags), Rfid_StateChanged and ProcessBufferTagForStartStopProcMode require a passing
        /// license check.
        /// </summary>
        private const int DEMO_MAX_TAGS_COUNT = 3;

        /// <summary>
        /// при повторном считывании тэга не генерируется исключение
        /// </summary>
        private bool useRepetitiveTagReads;
        private bool startImmediately;

        private IList currentItems;
        /// <summary>
        /// Tags counted in the current reading cycle; Rfid_StateChanged resets it to zero when the
        /// reader enters Reading. With the default cap of 100, the 100th counted tag makes the read
        /// paths call StopReading.
        /// </summary>
        private int currentCycleReadedTagsCount;
        /// <summary>
        /// Non-null while the background drain loop started by ProcessBufferTags is running. It is
        /// set and cleared under processingTaskSyncObj, so at most one drain task exists at a time.
        /// </summary>
        private Task processingTask;
        /// <summary>
        /// Set by Fill after it posts a list update; the drain loop then sleeps
        /// PROCESSING_PAUSE_DELAY (50 ms) once before taking the next tag, giving the UI thread
        /// time to render.
        /// </summary>
        private bool needPauseProcessingForUiUpdate;
        private const int PROCESSING_PAUSE_DELAY = 50;
        /// <summary>
        /// Tags processed since the last Fill. ProcessTag checks for a value above zero to force
        /// one refresh once the buffer empties when an OnTagScanned action is set.
        /// </summary>
        private int ignoredFillTagsCount;
        /// <summary>
        /// Makes sure BeforeUpdateDirection runs only once per StartStopProcUpd processing round;
        /// HideProgressBar clears it again.
        /// </summary>
        private bool beforeUpdateProcessed;

        private CompactForms.Label infoLabel;
        private View shapeView;
        private ListBox listBox;
        private RfidProgressControl rfidProgressBar;
        private RfidReadingControl rfidReading;
        /// <summary>
        /// Binding of currentItems to the list box columns. When it is null, Fill builds a new one
        /// instead of rebinding; fresh entry, leave and visual dispose all set it to null.
        /// </summary>
        private MulticolumnCachedCollection viewCollection;

        /// <summary>
        /// Gate for the drain loop: each iteration waits on it and then resets it, so the next tag
        /// waits for a Set. The loop sets it itself when no action followed; otherwise BeginImpl's
        /// finally, or BeforeLeave, sets it. A temporary BeforeLeave resets it to hold the loop.
        /// </summary>
        private ManualResetEvent syncBufferProcessingEvent = new ManualResetEvent(false);

        public RfidReadActionImpl()
            : base()
        {
            // Default cap on tags per reading cycle; it also becomes the progress control's
            // MaxValue in SetControls.
            MaxTagsPerReading = 100;
        }

         /// <summary>
        /// флаг показывающий, как работать ридеру
        /// </summary>
        public bool CircleMode
        {
            // True for every mode except StartProcUpdStop. In circle mode ProcessTag never calls
            // Fill directly, and OnRepetitiveRead skips moving the list selection.
            get { return this.Mode != RfidReadMode.StartProcUpdStop; }
        }            

        /// <summary>
        /// режим нажатия кнопок для запуска чтения
        /// </summary>
        public RfidTriggerMode TriggerMode { get; set; }

        /// <summary>
        /// Режим выполнения работы командного скрипта
        /// </summary>
        public RfidReadMode Mode { get; set; }

        /// <summary>
        /// максимальное количество тэгов, которые можно считать за одно сканирование.
        /// по умолчанию 100
        /// </summary>
        public int MaxTagsPerReading { get; set; }

        public string ScannedTagsCount
        {
            // Counts the accepted tags in scannedTags, not the tags still waiting in the buffer.
            get { return scannedTags.Count.ToString(); }
        }

        public bool RequestLicenseError { get; set; }

        #region свойства для заполнения переменных значениями

        /// <summary>
        /// Holds the name of the session template variable, in braces, under which ProcessTag and
        /// the StartStopProcUpd path store the most recently accepted tag.
        /// </summary>
        private string scannedTag = "{ScannedTag}";

        /// <summary>
        /// переменная для записи данных о последнем считанном тэге
        /// </summary>
        public string ScannedTag
        {
            get { return scannedTag; }
            set { scannedTag = value; }
        }

        private RfidTagCollection scannedTags = new RfidTagCollection();
        /// <summary>
        /// Tags read but not yet processed. OnStartupInitialize replaces this instance and
        /// DisposeInternalResources sets it to null, so the drain loop checks it for null before
        /// every dequeue.
        /// </summary>
        private ConcurrentQueue<RfidTag> scannedTagsBuffer = new ConcurrentQueue<RfidTag>();

        /// <summary>
        /// Returns whatever queue instance the field holds at call time, which changes on startup
        /// and dispose.
        /// </summary>
        public ConcurrentQueue<RfidTag> ReadBuffer { get { return scannedTagsBuffer; } }

        /// <summary>
        /// переменная для записи информации с тегами
        /// </summary>
        public string ScannedTags
        {
            get { return scannedTagsVariableName; }
            set { scannedTagsVariableName = value; }
        }

        private string scannedTagsVariableName = "{ScannedTags}";

        /// <summary>
        /// An empty name means no follow-up action: tags are only collected, and ProcessTag returns
        /// false for every tag.
        /// </summary>
        private string onTagScanned = string.Empty;

        /// <summary>
        /// В это свойство можно задать ссылку на имя действия, которое
        /// будет срабатывать при успешном считывании тэга. Это свертка для OnFinished()
        /// </summary>
        public string OnTagScanned
        {
            get { return onTagScanned; }
            set { onTagScanned = value; }
        }

        /// <summary>
        /// удалять старые меки при новом считывании/инициализаци
        /// </summary>
        public bool CleanTagsBeforeNewReading { get; set; }

        /// <summary>
        /// при повторном считывании тэга не генерируется исключение
        /// </summary>
        public bool UseRepetitiveTagReads
        {
            get { return this.useRepetitiveTagReads; }
            set { this.useRepetitiveTagReads = value; }
        }

        public bool StartImmediately
        {
            get { return this.startImmediately; }
            set { this.startImmediately = value; }
        }

        private string listBoxItems = "{ScannedTags}";

        /// <summary>
        /// имя переменной для списковых данных
        /// </summary>
        public string ListBoxItems
        {
            get { return listBoxItems; }
            set { listBoxItems = value; }
        }

        /// <summary>
        /// Looks up the ListBoxItems variable in the session. If it is missing or not an IList, an
        /// empty RfidTagCollection is stored under that name and returned, so callers always get a
        /// non-null list. With ListBoxItems and ScannedTags both left at "{ScannedTags}", the
        /// lookup finds the collection FindScanTags stored; OnRepetitiveRead detects this by
        /// reference comparison.
        /// </summary>
        public IList GetListBoxItems()
        {
            var collection = Session.FindTemplateValue(listBoxItems, true);
            var list = collection as IList;
            if (list == null)
            {
                list = new RfidTagCollection();
                AssignChange nonImportant;
                Session.SetTemplateValue(listBoxItems, list, out nonImportant);
            }

            return list;
        }

        private ItemsColumnCollection columns = new ItemsColumnCollection();

        /// <summary>
        /// When this collection is empty, GetLocalColumns uses a single full-width "{Item}" column.
        /// </summary>
        public ItemsColumnCollection Columns
        {
            get { return this.columns; }
            set { this.columns = value; }
        }

        /// <summary>
        /// переменная, куда программные вернут выбранный элемент из списка
        /// </summary>
        public string SelectedItem
        {
            get { return this.selectedItem; }
            set { this.selectedItem = value; }
        }

        /// <summary>
        /// By default it names the same variable as ScannedTag, so Fill selects the last scanned
        /// tag. SetListBoxSelected moves the selection only when the two names match after their
        /// braces are trimmed.
        /// </summary>
        private string selectedItem = "{ScannedTag}";

        private bool playSuccessSounds = true;

        /// <summary>
        /// Флаг проигрывания звука под уыдачу действия
        /// </summary>
        public bool PlaySuccessSounds
        {
            get { return this.playSuccessSounds; }
            set { this.playSuccessSounds = value; }
        }

        private bool playFailSounds = true;

        /// <summary>
        /// Флаг проигрывания звука под уыдачу действия
        /// </summary>
        public bool PlayFailSounds
        {
            get { return this.playFailSounds; }
            set { this.playFailSounds = value; }
        }

        /// <summary>
        /// True only outside StartProcUpdStop while tags are still queued; in StartProcUpdStop the
        /// buffer is drained by the background task instead.
        /// </summary>
        public override bool RunAsync
        {
            get
            {
                if (this.Mode != RfidReadMode.StartProcUpdStop && scannedTagsBuffer.Count > 0)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Name of an action that ProcessBufferTagForStartStopProcMode runs once when the
        /// StartStopProcUpd buffer becomes empty. It runs before the list refresh and before the
        /// reader is turned back on.
        /// </summary>
        public string BeforeUpdateDirection { get; set; }
        
        #endregion

        #region реализация ReaderConfigurationAutoCreatedProducer

        /// <summary>
        /// Replaces both tag containers so nothing from an earlier run remains, and clears the
        /// parsed command so it is re-read, before loading settings.
        /// </summary>
        protected override void OnStartupInitialize()
        {
            base.OnStartupInitialize();

            scannedTags = new RfidTagCollection();
            scannedTagsBuffer = new ConcurrentQueue<RfidTag>();

            command = null;

            firstLocate = true;
            actionInReadingStateBeforeLeave = false;

            this.LoadSettings();
        }

        /// <summary>
        /// Binds scannedTags to the collection stored under ScannedTags, so accepted tags stay in
        /// the session across re-entries. If the value is missing or not an RfidTagCollection, a
        /// new empty collection is stored and used.
        /// </summary>
        private void FindScanTags()
        {
            var value = Session.FindTemplateValue(this.ScannedTags, true);
            RfidTagCollection list = value as RfidTagCollection;
            if (list != null)
            {
                this.scannedTags = list;
            }
            else
            {
                this.scannedTags = new RfidTagCollection();
                AssignChange nonImportant;
                Session.SetTemplateValue(this.ScannedTags, this.scannedTags, out nonImportant);
            }
        }

        #endregion

        protected override bool NeedScrollView
        {
            get { return false; }
        }

        /// <summary>
        /// Passes mode, trigger mode and the repeat flag to the reader. When repeats are not
        /// allowed, the reader also receives the accepted tags as a filter, so callers must bind
        /// scannedTags first (FindScanTags).
        /// </summary>
        private void SetAdditionalRfidOptions()
        {
            var repeatedRead = useRepetitiveTagReads ;
            this.RfidReader.SetAdditionalOptions(this.Mode, this.TriggerMode, repeatedRead);
            if (!repeatedRead)
                this.RfidReader.SetTagsForFilter(scannedTags);
        }


        /// <summary>
        /// Fresh entry (repeatedly false) clears the buffer, builds controls, binds tags, starts
        /// the reader and fills the list. Resume (repeatedly true) restarts work and the timer,
        /// then either refreshes the screen or continues the mode's tag processing, depending on
        /// actionInReadingStateBeforeLeave.
        /// </summary>
        protected override void BeginImpl(bool repeatedly)
        {
            try
            {
                // Publishes the pending tag count under a session name without raising change
                // events; BeforeLeave removes it when leaving permanently.
                Session.SetWithoutEvent("__RfidBufferCount__", scannedTagsBuffer.Count);

                ChangesTrackingManager.TurnCacheModeOn();
                if (repeatedly)
                {
                    StartWorking();
                    RestartTimer();

                    // Rebinding tags and re-sending the filter happens only when the reader is not
                    // Reading, so an active read keeps its current filter.
                    if (this.scannedTags == null || this.RfidReader.State != RfidReaderState.Reading)
                    {
                        FindScanTags();
                        SetAdditionalRfidOptions();
                    }


                    if (!this.actionInReadingStateBeforeLeave) // now on rescan state
                    {
                        // Records whether the reader is still reading now. Fill runs only when the
                        // buffer is empty, because queued tags will refresh the list as they are
                        // processed.
                        this.actionInReadingStateBeforeLeave = this.RfidReader != null && this.RfidReader.State == RfidReaderState.Reading;

                        LocateControls();

                        if (scannedTagsBuffer.Count == 0)
                        {
                            Fill();
                        }
                    }
                    else
                    {
                        switch (this.Mode)
                        {
                            default:
                                break;
                            case RfidReadMode.StartStopProcUpd:
                                // StartStopProcUpd: after an OnTagScanned action returns, handle
                                // the next buffered tag; with the buffer empty this runs
                                // BeforeUpdateDirection or finishes the round.
                                this.ProcessBufferTagForStartStopProcMode(repeatedly);

                                break;
                            case RfidReadMode.StartProcStopUpd:
                                // StartProcStopUpd: while still reading, or when the cap was hit
                                // with tags left, dequeue until ProcessTag accepts one and reports
                                // an OnTagScanned action. It then starts that action and stops.
                                // Tags ProcessTag rejects are dropped; with no action set, the
                                // whole buffer is consumed.
                                if (this.RfidReader.State == RfidReaderState.Reading ||
                                    (currentCycleReadedTagsCount >= MaxTagsPerReading && scannedTagsBuffer.Count > 0))
                                {
                                    var tagFillProcessed = false;
                                    while (scannedTagsBuffer.Count > 0 && Working)
                                    {
                                            RfidTag tag;
                                            if (scannedTagsBuffer.TryDequeue(out tag) && this.ProcessTag(tag))
                                            {
                                                OnTemporaryFinishedWithoutLockUI(this.onTagScanned);
                                                tagFillProcessed = true;
                                                break;
                                            }                                        
                                    }
                                }
                                else
                                {
                                    // Reading has stopped and the cap was not reached with tags
                                    // pending, so only the reader's filter is refreshed with the
                                    // accepted tags.
                                    if (!useRepetitiveTagReads)
                                        this.RfidReader.SetTagsForFilter(scannedTags);
                                }

                                break;
                            case RfidReadMode.StartProcUpdStop:
                                // In StartProcUpdStop the buffer is resumed in the finally block;
                                // here the flag is only cleared once reading has stopped.
                                if (this.RfidReader.State != RfidReaderState.Reading)
                                {
                                    this.actionInReadingStateBeforeLeave = false;
                                }

                                break;
                        }
                    }
                    
                    this.listBox.InvalidateHeaders();
                }
                else
                {
                    // Order matters: the buffer is cleared and progress hidden before the controls
                    // are built, and FindScanTags runs before InitReader because
                    // SetAdditionalRfidOptions sends scannedTags as the filter. Fill comes last,
                    // once the list box exists.
                    HideProgressBar();
                    this.scannedTagsBuffer.Clear();
                    this.actionInReadingStateBeforeLeave = false;

                    SetControls();

                    LocateControls();

                    this.viewCollection = null;

                    this.FindScanTags();

                    this.InitReader();

                    Fill();
                }
            }
            finally
            {
                // Runs even if the body throws. In StartProcUpdStop it restarts the drain task
                // when tags are still queued, and the Set releases a drain loop that was waiting
                // while another action ran.
                if (this.Mode == RfidReadMode.StartProcUpdStop)
                {
                    if (this.scannedTagsBuffer != null && scannedTagsBuffer.Count > 0)
                    {
                        ProcessBufferTags();
                    }
                }

                syncBufferProcessingEvent.Set();
            }
        }

        /// <summary>
        /// Hands the parsed command to the reader only when the reader reports it is turned on.
        /// </summary>
        private void StartReadTags()
        {
            if (this.RfidReader.IsTurnedOn)
            {
                this.RfidReader.ReadTags(this.command);
            }
        }

        /// <summary>
        /// Parses the command once, falling back to defaultRfidCommand when RfidCommand is empty.
        /// The cast throws if the parsed command is not an RfidReadCommand. DataBind runs on every
        /// call so bound values are refreshed each time the reader is set up.
        /// </summary>
        private void InitCommand()
        {
            if (this.command == null)
            {
                if (this.RfidCommand.IsNullOrEmpty())
                {
                    this.RfidCommand = defaultRfidCommand;
                }

                this.command = (RfidReadCommand)MelleVia.RfidCommand.Parse(this.RfidCommand);
            }

            this.command.DataBind();
        }

        /// <summary>
        /// When the reader is off, setup runs as a long action behind a wait message and also calls
        /// Initialize. When it is already on, the same steps run synchronously without Initialize.
        /// Both paths end with StartWorking and RestartTimer.
        /// </summary>
        protected override void InitReader()
        {
            if (!this.RfidReader.IsTurnedOn)
            {
                RunLongAction(() =>
                    {
                        bool initFailed = false;

                        try
                        {
                            CompactForms.WaitMessage.Show(LR.Get("...Initializing RFID reader..."), waitobj);

                            this.InitCommand();
                            this.RfidReader.Initialize();
                            this.RfidReader.Enabled = true;

                            this.SetAdditionalRfidOptions();
                            this.RfidReader.TurnOn();
                            this.SetReaderPower();

                            this.RfidReader.OnEnterRfidAction();

                            // Handlers are removed before they are added, so entering this action
                            // again does not subscribe them twice.
                            this.RemoveEventHandlers();
                            this.AddEventHandlers();

                            this.StartReadTags();

                            this.SetRfidDefaultIcon();

                            // Polls IsTurnedOn every 500 ms and gives up after 15000 ms, that is
                            // after 30 waits, marking initialisation as failed.
                            int count = 0;
                            while (!this.RfidReader.IsTurnedOn)
                            {
                                if (count >= 15000)
                                {
                                    initFailed = true;
                                    break;
                                }

                                Thread.Sleep(500);
                                count += 500;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception during setup is logged and treated as a failed
                            // initialisation rather than thrown out of the long action.
                            Log.Write("RFID init failed!", ex);
                            initFailed = true;
                        }
                        finally
                        {
                            Alnotor.CompactForms.WaitMessage.Hide(waitobj);
                            // StartReadTags is called again here because the earlier call may have
                            // been skipped if the reader was not yet turned on when it ran.
                            if (!initFailed && this.command != null)
                            {
                                this.StartReadTags();
                                if (StartImmediately)
                                    this.RfidReader.StartReading();
                            }
                        }

                        if (initFailed)
                        {
                            Warehouse.Baloon.ShowErrorAnyway(LR.Get("Error enabling RFID tag reading! For details, view errors.log"));
                        }

                        // Work and the auto-close timer are started even after a failed
                        // initialisation; the user has already seen the error balloon.
                        StartWorking();
                        RestartTimer();
                    }, false, 5000, false);
            }
            else
            {
                this.InitCommand();
                this.RfidReader.Enabled = true;

                this.SetAdditionalRfidOptions();
                this.RfidReader.TurnOn();
                this.SetReaderPower();

                this.RfidReader.OnEnterRfidAction();

                this.RemoveEventHandlers();
                this.AddEventHandlers();

                this.StartReadTags();

                if (StartImmediately)
                    this.RfidReader.StartReading();

                StartWorking();
                RestartTimer();
                this.SetRfidDefaultIcon();
            }
        }

        /// <summary>
        /// If PowerValue is a braced template name such as "{Power}", the reader's TxPower is
        /// stored in that session variable and failures are only logged. Otherwise PowerValue
        /// itself is replaced by the text of the current TxPower.
        /// </summary>
        private void SavePowerToSession()
        {
            if (!this.PowerValue.IsNullOrEmpty()
                && this.PowerValue.StartsWith("{") && this.PowerValue.EndsWith("}"))
            {
                // сохраняем варианты в templatedValue
                try
                {
                    AssignChange nonImportant;
                    this.Session.SetTemplateValue(this.PowerValue, this.RfidReader.TxPower, out nonImportant);
                }
                catch (Exception ex)
                {
                    Log.Write("SavePowerToSession failed", ex);
                }
            }
            else
            {
                this.PowerValue = this.RfidReader.TxPower.ToString();
            }
        }

        /// <summary>
        /// The selection is always saved. A temporary leave only resets the gate so the drain loop
        /// pauses until resume. A permanent leave stops reading, clears the buffer, releases the
        /// loop, removes the controls on the UI thread and turns the reader off.
        /// </summary>
        public override void BeforeLeave(bool temporarily)
        {
            SetSelectedItem();

            if (!temporarily)
            {
                Session.Remove("__RfidBufferCount__");

                HidePower();
                if (this.RfidReader != null
                    && this.RfidReader.State == RfidReaderState.Reading)
                {
                    this.RfidReader.StopReading();
                }

                this.viewCollection = null;
                this.actionInReadingStateBeforeLeave = false;

                Alnotor.Formatter.IsDemoAnyway = false;

                if (this.scannedTagsBuffer != null)
                {
                    this.scannedTagsBuffer.Clear();
                }

                // The buffer was just cleared, so a released drain loop finds it empty, clears
                // processingTask and exits.
                syncBufferProcessingEvent.Set();

                FormStack.Invoke((ThreadStart)delegate
                {
                    this.RemoveControls();
                }, false);


                // The reader is notified of the leave before it is turned off, mirroring
                // OnEnterRfidAction during setup.
                RfidReader.OnLeaveRfidAction();
                RfidReader.TurnOff();

                ChangesTrackingManager.TurnCacheModeOff();

            }
            else
            {
                syncBufferProcessingEvent.Reset();
            }
        }

        /// <summary>
        /// After this the buffer is null, which the drain loop and ProcessBufferTags check for
        /// before touching it.
        /// </summary>
        protected override void DisposeInternalResources()
        {
            base.DisposeInternalResources();
            this.scannedTags = null;
            scannedTagsBuffer = null;
            this.command = null;
        }

        /// <summary>
        /// обработка тэга
        /// </summary>
        /// <param name="tag">тэг из ридера</param>
        /// <param name="withoutFill">true - без вызова функций Fill()</param>
        private bool ProcessTag(RfidTag tag, bool withoutFill = false)
        {
            var index = scannedTags.IndexOf(tag);

            // The timestamp is set before the duplicate check, so OnRepetitiveRead copies this
            // time into the stored tag.
            tag.LastTimeSeen = DateTime.Now;

            if (index != -1)
            {
                OnRepetitiveRead(tag, scannedTags[index], true);
                if (!this.useRepetitiveTagReads)
                    return false;
                else
                    tag = scannedTags[index];
            }
            else
            {
                scannedTags.Add(tag);
            }

            // Counts the tag toward the cycle cap and redraws the progress control immediately.
            currentCycleReadedTagsCount++;
            this.SetProgressBarValue(currentCycleReadedTagsCount, true);

            AssignChange nonImportant;
            // Stored under ScannedTag before any refresh, so Fill's selection and any following
            // action see this tag.
            Session.SetTemplateValue(this.ScannedTag, tag, out nonImportant);

            bool refreshed = false;
            // For example, after a Fill at time 0, tags arriving at 0.5, 1.0, 1.5 and 2.0 s are
            // all within 2000 ms and skip Fill, leaving ignoredFillTagsCount at 4. A tag at 2.5 s
            // triggers Fill and resets the count.
            if (!withoutFill && !IsFillInCooldown && !this.CircleMode)
            {
                refreshed = true;
                Fill();
                ignoredFillTagsCount = 0;
            }
            else
            {
                ignoredFillTagsCount++;
                this.InfoLabelInvalidate();
            }

            if (!this.onTagScanned.IsNullOrEmpty())
            {
                // When an action follows, one extra refresh is forced once the buffer is empty and
                // some earlier tags skipped their Fill, so the list is current before the action
                // runs.
                if (!withoutFill && !refreshed && !this.CircleMode && scannedTagsBuffer.Count == 0 && ignoredFillTagsCount > 0)
                {
                    // у нас есть событие OnTagScanned, оно профилактическое, мы направили события с тэга - надо
                    // обновить интерфейс
                    refreshed = true;
                    Fill();
                    ignoredFillTagsCount = 0;
                }
                else
                {
                    ignoredFillTagsCount++;
                    this.InfoLabelInvalidate();
                }

                return true;
            }

            // Without an action, the list is refreshed only after the last queued tag, unless an
            // earlier step already refreshed it.
            if (scannedTagsBuffer.Count == 0
                && !withoutFill && !refreshed && !this.CircleMode)
            {
                refreshed = true;
                Fill();
                ignoredFillTagsCount = 0;
            }
            else
            {
                ignoredFillTagsCount++;
                this.InfoLabelInvalidate();
            }
            return false;
        }

        /// <summary>
        /// Queues the tag unless the queue already contains it (a linear scan), and plays the
        /// success sound only for tags actually queued.
        /// </summary>
        private void OnSuccessfulBackgroundRead(RfidTag tag)
        {
            if (!scannedTagsBuffer.Contains(tag))
            {
                scannedTagsBuffer.Enqueue(tag);

                if (this.playSuccessSounds)
                {
                    AudioPlayer.PlayRfid();
                }
            }
        }

        /// <summary>
        /// Copies the seen count, signal strength and time of the new read onto the stored tag. The
        /// list selection moves only outside circle mode and only when the list shows the
        /// scannedTags collection itself.
        /// </summary>
        private void OnRepetitiveRead(RfidTag newTag, RfidTag oldTag, bool refreshInterface)
        {
            oldTag.SeenCount = newTag.SeenCount;
            oldTag.PeakRSSI = newTag.PeakRSSI;
            oldTag.LastTimeSeen = newTag.LastTimeSeen;
            if (!CircleMode && refreshInterface)
            {
                if (scannedTags == currentItems)
                {
                    var selectedOldTag = currentItems.IndexOf(oldTag);
                    SetListBoxSelected(selectedOldTag);
                }
            }
        }

        protected override void OnPowerControlHidden(object sender, EventArgs e)
        {
            base.OnPowerControlHidden(sender, e);

            this.SavePowerToSession();
        }

        protected override void Rfid_SuccessfulRead(object sender, RfidSuccessEventArgs e)
        {
            // Serialises read events, so batches from the reader are handled one at a time.
            lock (rfidSuccessLock)
            {
                RfidTag processedSuccesfully = null;

                // any tag from buffer must update timer (new behaviour)
                if (AutoCloseTime > 0)
                {
                    // With auto-close enabled, the timer restarts only when the batch contains at
                    // least one tag not yet accepted.
                    if (e.Tags.Any(t => !scannedTags.Contains(t)))
                        RestartTimer();
                }

                switch (this.Mode)
                {
                    // Every tag is queued first, then the drain task is started if it is not
                    // already running.
                    case RfidReadMode.StartProcUpdStop:
                        {
                            foreach (RfidTag tag in e.Tags)
                            {
                                OnSuccessfulBackgroundRead(tag);
                            }

                            this.ProcessBufferTags();

                            break;
                        }
                    case RfidReadMode.StartProcStopUpd:
                        {
                            // If the action is not working, every tag goes to the buffer.
                            // Otherwise tags are processed without Fill until one triggers the
                            // action; later tags are buffered for BeginImpl to pick up on resume.
                            // After each tag that does not trigger the action, the Working state
                            // is checked again.
                            bool firstTagProcessed = !this.Working;

                            foreach (RfidTag tag in e.Tags)
                            {
                                if (firstTagProcessed)
                                {
                                    OnSuccessfulBackgroundRead(tag);
                                    continue;
                                }

                                if (this.ProcessTag(tag, true))
                                {
                                    processedSuccesfully = tag;
                                    firstTagProcessed = true;
                                    continue;
                                }

                                firstTagProcessed = !this.Working;
                            }

                            // Stops the reader once the cycle count reaches MaxTagsPerReading.
                            if (currentCycleReadedTagsCount >= MaxTagsPerReading && this.RfidReader != null)
                            {
                                this.RfidReader.StopReading();
                            }
                        }
                        break;
                    case RfidReadMode.StartStopProcUpd:
                        {
                            this.ProcessTagsForStartStopProcMode(e.Tags);
                        }
                        break;
                }

                // The action is started only after the loop, so the remaining tags of the batch
                // are already buffered.
                if (processedSuccesfully != null)
                {
                    OnTemporaryFinishedWithoutLockUI(this.onTagScanned);
                }
            }
        }

        private object processingTaskSyncObj = new object();

        /// <summary>
        /// Starts the drain task unless the buffer is empty or a task already exists. Each
        /// iteration waits on the gate, resets it, optionally pauses 50 ms, and dequeues one tag
        /// under the lock. It exits and clears processingTask when nothing is left. A tag that
        /// starts an action leaves the gate reset until the resume path sets it; any other tag sets
        /// the gate at once.
        /// </summary>
        private void ProcessBufferTags()
        {
            lock (processingTaskSyncObj)
            {
                if (scannedTagsBuffer == null || scannedTagsBuffer.Count == 0 || processingTask != null) return;
                syncBufferProcessingEvent.Set();
                processingTask = Task.Run(() =>
                {
                    try
                    {
                        while (true)
                        {
                            try
                            {
                                syncBufferProcessingEvent.WaitOne();

                                syncBufferProcessingEvent.Reset();

                                if (needPauseProcessingForUiUpdate)
                                {
                                    Thread.Sleep(PROCESSING_PAUSE_DELAY);
                                    needPauseProcessingForUiUpdate = false;
                                }

                                RfidTag tag = null;
                                lock (processingTaskSyncObj)
                                {
                                    // Checking for empty and clearing processingTask under the
                                    // same lock as the starter means a starter either sees a live
                                    // task that will still dequeue the new tags, or sees null and
                                    // starts a new one.
                                    if (this.scannedTagsBuffer == null || scannedTagsBuffer.Count == 0 || !scannedTagsBuffer.TryDequeue(out tag))
                                    {
                                        processingTask = null;
                                        return;
                                    }
                                }

                                if (this.ProcessTag(tag))
                                {
                                    OnTemporaryFinishedWithoutLockUI(this.onTagScanned);
                                }
                                else
                                {
                                    syncBufferProcessingEvent.Set();
                                }
                            }
                            catch (Exception ex)
                            {
                                // An exception is logged and the gate is set, so one failing tag
                                // does not stop the loop.
                                Log.Write(ex);
                                syncBufferProcessingEvent.Set();
                            }
                        }
                    }
                    finally
                    {
                        // The info label is redrawn when the loop exits, so pending counts shown
                        // in it are updated.
                        InfoLabelInvalidate();
                    }
                });
            }
        }

        private object playobj = new object();
        /// <summary>
        /// Plays the sound for every read tag, including duplicates, with a lock so sounds do not
        /// overlap. A tag is queued if not already queued, or always when repeats are allowed; only
        /// queued tags count toward the cap. Duplicates of accepted tags are filtered later, when
        /// the buffer is processed.
        /// </summary>
        private void ProcessTagsForStartStopProcMode(RfidTag[] rfidTags)
        {
            foreach (RfidTag tag in rfidTags)
            {
                if (this.playSuccessSounds)
                {
                    lock (playobj)
                    {
                        AudioPlayer.PlayRfid();
                    }
                }

                if (!scannedTagsBuffer.Contains(tag) || this.useRepetitiveTagReads)
                {
                    scannedTagsBuffer.Enqueue(tag);

                    currentCycleReadedTagsCount++;
                    this.SetProgressBarValue(currentCycleReadedTagsCount, true);
                    if (currentCycleReadedTagsCount >= MaxTagsPerReading && this.RfidReader != null)
                    {
                        this.RfidReader.StopReading();
                    }
                }
            }
        }

        protected override void Rfid_FailedRead(object sender, RfidFailEventArgs e)
        {
            // A failure event without an error object is ignored; otherwise the error is logged
            // and its message shown.
            if (e.Error != null)
            {
                Log.Write("Rfid_FailedRead", e.Error);

                Warehouse.Baloon.ShowError(e.Error.Message);
            }
        }
        
        /// <summary>
        /// Redraws the bottom panel on the UI thread, only while it is visible.
        /// </summary>
        private void UpdateFooterInt()
        {
            if (FormStack.OwnerForm.BottomPanel.Visibility == ViewStates.Visible)
            {
                FormStack.InvokeIfNeeded((ThreadStart)delegate
                {
                    FormStack.OwnerForm.BottomPanel.Invalidate();
                }, false);
            }
        }


        protected override void Rfid_StateChanged(object sender, EventArgs e)
        {
            // State changes before the controls exist are ignored, since the branches below use
            // the list box and progress controls.
            if (this.RfidReader == null)
            {
                return;
            }

            if (this.listBox == null)
            {
                return;
            }


            RestartTimer();

            this.HidePower();

            // For example, with the reader turned on, not in StartStopProcUpd, no demo mode and a
            // read count of 3 or more, the license is checked. A failure sets RequestLicenseError,
            // drops the queued tags and turns the reader off.
            if (this.RfidReader != null
                && this.RfidReader.State == RfidReaderState.TurnedOn
                && this.Mode != RfidReadMode.StartStopProcUpd
                && !this.DocumentType.IsDemoByLicense // demo not from license
                && !MainApp.CurrentApp.IsDemo
                && this.RfidReader.ReadedTags >= DEMO_MAX_TAGS_COUNT
                && !this.RfidReader.CheckRfidLicense(Session.DocumentType))
            {
                RequestLicenseError = true;
                this.scannedTagsBuffer.Clear();
                this.RfidReader.TurnOff();
                return;
            }

            InfoLabelInvalidate();

            // Entering Reading starts a new cycle: the count goes back to zero and, if configured,
            // the accepted tags are cleared.
            if (this.RfidReader.State == RfidReaderState.Reading)
            {
                if (this.Working)
                {
                    // Marks that the action was left mid-reading, so BeginImpl continues
                    // processing on resume instead of refreshing.
                    this.actionInReadingStateBeforeLeave = true;
                }

                currentCycleReadedTagsCount = 0;
                if (CleanTagsBeforeNewReading && scannedTags != null)
                    scannedTags.Clear();
            }

            switch (this.Mode)
            {
                default:
                    break;
                case RfidReadMode.StartProcUpdStop:
                    // StartProcUpdStop shows the accent border while reading and hides it
                    // otherwise; the footer is redrawn so its state matches.
                    this.LocateControls();
                    this.UpdateFooterInt();
                    if (this.RfidReader.State == RfidReaderState.Reading)
                    {
                        this.ShowReading();
                    }
                    else if (this.RfidReader.State != RfidReaderState.Reading)
                    {
                        this.HideReading();
                    }

                    break;
                case RfidReadMode.StartProcStopUpd:
                    {
                        if (this.RfidReader.State == RfidReaderState.Reading)
                        {
                            this.SetProgressBarReading(currentCycleReadedTagsCount);
                        }
                        else
                        {
                            // When reading stops with tags still queued and the cap reached, the
                            // reader is disabled and the tags are left for BeginImpl. With an
                            // empty buffer, progress is hidden and the list refreshed. Queued tags
                            // below the cap get no handling here.
                            if (this.scannedTagsBuffer.Count > 0)
                            {
                                if (currentCycleReadedTagsCount >= MaxTagsPerReading)
                                {
                                    this.RfidReader.Enabled = false;
                                    return;
                                }
                            }
                            else
                            {
                                HideProgressBar();
                                this.LocateControls();
                                Fill();
                            }
                        }
                    } 
                    break;
                case RfidReadMode.StartStopProcUpd:
                    {
                        if (this.RfidReader.State == RfidReaderState.Reading)
                        {
                            SetProgressBarReading(currentCycleReadedTagsCount);
                        }
                        else
                        {
                            // On stop, the progress control switches to processing and, after a
                            // one-second sleep on the calling thread, the first buffered tag is
                            // handled if the action is still working.
                            SetProgressBarProcessing();
                            System.Threading.Thread.Sleep(1000);
                            if (this.Working)
                                this.ProcessBufferTagForStartStopProcMode();
                        }                        
                    }
                    break;
            }            
        }

        /// <summary>
        /// обработка тэга для режима StartStopProcUpd
        /// </summary>
        /// <param name="repeatedly"></param>
        private bool ProcessBufferTagForStartStopProcMode(bool repeatedly = false)
        {
            if (scannedTagsBuffer.Count == 0)
            {
                if (!beforeUpdateProcessed && !string.IsNullOrEmpty(BeforeUpdateDirection))
                {
                    beforeUpdateProcessed = true;
                    OnFinished(BeforeUpdateDirection, repeatedly);
                    return true;
                }
                else 
                {
                    if (this.RfidReader != null
                        && this.RfidReader.State == RfidReaderState.TurnedOn
                        && !this.DocumentType.IsDemoByLicense // demo not from license
                        && !MainApp.CurrentApp.IsDemo
                        && this.rfidProgressBar.ProcessingValue >= DEMO_MAX_TAGS_COUNT
                        && !this.RfidReader.CheckRfidLicense(Session.DocumentType))
                    {
                        RequestLicenseError = true;
                        this.scannedTagsBuffer.Clear();
                        this.RfidReader.TurnOff();
                        return false;
                    }

                    this.actionInReadingStateBeforeLeave = false;
                    HideProgressBar();
                    this.LocateControls();
                    Fill();

                    RfidReader.TurnOn();
                }

                return false;
            }

            // The antenna is turned off only on the first call of a round; resumed and recursive
            // calls pass repeatedly as true.
            if (!repeatedly)
            {
                this.RfidReader.TurnOff(); // stop antenna
            }

            RfidTag tagForNoRepeat;
            scannedTagsBuffer.TryDequeue(out tagForNoRepeat);

            // ProcessingValue counts handled tags and is the number compared with
            // DEMO_MAX_TAGS_COUNT in the license check above.
            rfidProgressBar.ProcessingValue = rfidProgressBar.ProcessingValue + 1;

            var index = scannedTags.IndexOf(tagForNoRepeat);
            if (index != -1)
            {
                var tag = scannedTags[index];
                tag.PeakRSSI = tagForNoRepeat.PeakRSSI;
                tag.LastTimeSeen = tagForNoRepeat.LastTimeSeen;
                // A duplicate that is not allowed is skipped by recursing to the next buffered
                // tag; with an empty buffer the recursion reaches the end-of-round branch.
                if (!UseRepetitiveTagReads)
                {
                    this.ProcessBufferTagForStartStopProcMode(true);
                    return true;
                }
                tagForNoRepeat = scannedTags[index];
            }
            else
            {
                scannedTags.Add(tagForNoRepeat);
            }

            // With an action set, the tag is stored and the action started. Without one,
            // ScannedTag is set only for the last tag in the buffer.
            if (!string.IsNullOrEmpty(this.onTagScanned))
            {
                AssignChange nonImportant;
                Session.SetTemplateValue(this.ScannedTag, tagForNoRepeat, out nonImportant);
                OnTemporaryFinishedWithoutLockUI(this.onTagScanned);
            }
            else if (scannedTagsBuffer.Count == 0)
            {
                AssignChange nonImportant;
                Session.SetTemplateValue(this.ScannedTag, tagForNoRepeat, out nonImportant);
            }
            return true;
        }

        /// <summary>
        /// The power-down keys (the configured key, DPad left, 4) and power-up keys (the configured
        /// key, DPad right, 6) adjust power by 1000 and consume the key. Back or Escape while
        /// reading stops reading and is consumed; otherwise it is passed on.
        /// </summary>
        public override void ProcessKey(View.KeyEventArgs e)
        {
            if (this.RfidReader == null)
            {
                return;
            }

            //Hot keys
            if (e.KeyCode == downPowerKey
                || e.KeyCode == Keycode.DpadLeft
                || e.KeyCode == Keycode.Num4)
            {
                this.DownPower(1000);
                e.Handled = true;
                return;
            }
            if (e.KeyCode == upPowerKey
                || e.KeyCode == Keycode.DpadRight
                || e.KeyCode == Keycode.Num6)
            {
                this.UpPower(1000);
                e.Handled = true;
                return;
            }

            if (!e.Handled
                && (e.KeyCode == Keycode.Back || e.KeyCode == Keycode.Escape || e.KeyCode == FormOptions.EscapeKey))
            {
                if (this.RfidReader != null && this.RfidReader.State == RfidReaderState.Reading)
                {
                    e.Handled = true;
                    this.RfidReader.StopReading();
                }                                
            }
        }

        public override void ProcessDirection(string direction)
        {
            // An empty direction is ignored.
            if (!string.IsNullOrEmpty(direction))
            {
                OnFinished(direction, false);
            }
        }

        protected void OnTemporaryFinishedWithoutLockUI(string nextActionName)
        {
            // Marks the finish as temporary, so this action is left only for the duration of the
            // next one, and asks for no UI lock.
            var ea = new ActionEventArgs(nextActionName);
            ea.TemporaryFinish = true;
            ea.WithoutLockUI = true; // это для подсветки ТСД, чтобы его неожиданно не блокировало диалоговыми окнами
            OnFinished(ea);
        }

        /// <summary>
        /// Refuses a normal finish while tags are still queued, showing how many remain. Temporary
        /// finishes without a UI lock pass through, which is how the processing paths themselves
        /// start the next action.
        /// </summary>
        protected override void OnFinished(ActionEventArgs ea)
        {
            if (!ea.WithoutLockUI && scannedTagsBuffer != null && scannedTagsBuffer.Count > 0)
            {
                CompactForms.Baloon.ShowBaloon(string.Format(LR.Get("There are {0} more labels in processing. Wait for the completion."), scannedTagsBuffer.Count));
                return;
            }

            base.OnFinished(ea);
        }

        private static void LoadBmp()
        {
        }  

        #region StateControl

        /// <summary>
        /// Tapping the RFID state picture opens the power control.
        /// </summary>
        private void StateControl_Click(object sender, EventArgs e)
        {
            this.ShowPower();
        }

        private void RemoveStatePic()
        {
            FormStack.OwnerForm.RfidClick -= StateControl_Click;
            FormStack.OwnerForm.HideRfidPicture();
        }

        #endregion

        #region visual stuff
        /// <summary>
        /// Clears the control references so the next SetControls builds them again; the references
        /// here are only set to null, nothing is disposed.
        /// </summary>
        protected override void OnStartupInitializeVisual()
        {
            base.OnStartupInitializeVisual();

            this.infoLabel = null;
            this.listBox = null;

            this.firstLocate = true;
        }

        /// <summary>
        /// Disposes the progress and reading controls, since this class created them.
        /// </summary>
        protected override void DisposeInternalVisualResources()
        {
            base.DisposeInternalVisualResources();
            this.infoLabel = null;
            this.listBox = null;
            this.viewCollection = null;

            if (this.rfidProgressBar != null)
            {
                this.rfidProgressBar.Dispose();
                this.rfidProgressBar = null;
            }

            if (this.rfidReading != null)
            {
                this.rfidReading.Dispose();
                this.rfidReading = null;
            }
        }

        /// <summary>
        /// Builds the controls once (guarded by infoLabel being null): the label at the top, the
        /// list box below it, and a border overlay hidden until reading. It adds a progress control
        /// in every mode except StartProcUpdStop, which gets a reading control. Every call then
        /// shows the controls and rewires handlers, removing each before adding it so none is
        /// registered twice.
        /// </summary>
        protected void SetControls()
        {
            // When the footer text is only whitespace, its bottom margin is set to zero.
            if (Session.WorkspaceForm.FooterTextLabel.TextBlock.IsWhitespace)
            {
                ((ViewGroup.MarginLayoutParams)Session.WorkspaceForm.FooterTextLabel.LayoutParameters).BottomMargin = 0;
            }

            if (this.infoLabel == null)
            {
                var spacing = (int)FormStyle.CurrentStyle.MainHorizSpacing;
                var bigVerticalSpacing = (int)FormStyle.CurrentStyle.ElementsBigVerticalSpacing;
                var normalVerticalSpacing = (int)FormStyle.CurrentStyle.ElementsNormalVerticalSpacing;

                this.infoLabel = new CompactForms.Label(Alnotor.Common.Context);
                this.infoLabel.Id = Common.GetNextId();
                this.infoLabel.Font = FormStyle.CurrentStyle.BiggerFont;

                // The list box is created with the same columns Fill later uses, so headers and
                // bound rows agree.
                this.listBox = new ListBox(Alnotor.Common.Context, GetLocalColumns());
                this.listBox.Id = Common.GetNextId();
                // список сбрасываем
                this.listBox.SelectedIndex = -1;
                this.listBox.SelectedItem = null;
                this.listBox.Enabled = true;

                this.listBox.MarkSelectedItems = true;

                this.listBox.Focusable = true;
                this.listBox.EmptyLabelText = string.Empty;

                if (Mode != RfidReadMode.StartProcUpdStop)
                {
                    this.rfidProgressBar = new RfidProgressControl(null);
                    this.rfidProgressBar.MaxValue = this.MaxTagsPerReading;
                }
                else this.rfidReading = new RfidReadingControl(null);

                this.infoLabel.SetPadding(spacing, 0, spacing, normalVerticalSpacing);

                RelativeLayout.LayoutParams infoParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                infoParams.AddRule(LayoutRules.AlignParentTop);
                infoParams.SetMargins(0, bigVerticalSpacing, 0, 0);
                this.AddControl(this.infoLabel, infoParams);

                infoParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                infoParams.AddRule(LayoutRules.Below, this.infoLabel.Id);

                FormStyle.CurrentStyle.SetDefaultListBoxOffsets(this.listBox, infoParams);
                this.AddControl(this.listBox, infoParams);

                shapeView = new View(Alnotor.Common.Context);
                var lparams = new Android.Widget.LinearLayout.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.MatchParent);
                shapeView.Visibility = ViewStates.Gone;

                // The border drawable is created once per instance: a 5 dp stroke in the theme
                // accent colour with a transparent fill. Later control rebuilds reuse it.
                if (shape == null)
                {
                    shape = new GradientDrawable();
                    shape.SetShape(ShapeType.Rectangle);
                    int widthInPx = (int)Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip,
                            5, DisplayMetricsHelper.Instance.DisplayMetrics);
                    shape.SetStroke(widthInPx, new Color(GetThemeAccentColor(Alnotor.Common.Context)));
                    shape.SetColor(Color.Transparent.ToArgb());

                }
                shapeView.SetBackgroundColor(Color.Transparent);
                shapeView.Background = shape;

                AddControl(shapeView, lparams);
            }
            this.infoLabel.Visible = true;
            this.listBox.Visible = true;

            this.InfoLabelInvalidate();

            this.listBox.KeyPress -= listBox_KeyDown;
            this.listBox.ItemClick -= listBox_ItemClick;
            this.Flow.GotFocus -= this.Flow_GotFocus;
            this.Flow.GotFocus += this.Flow_GotFocus;
            this.listBox.KeyPress += this.listBox_KeyDown;
            this.listBox.ItemClick += this.listBox_ItemClick;
        }

        /// <summary>
        /// A click finishes the action with the current item, except while the reader is reading.
        /// </summary>
        private void listBox_ItemClick(object sender, ListItem item)
        {
            if (this.RfidReader != null && this.RfidReader.State == RfidReaderState.Reading)
            {
                return;
            }

            this.OnFinished();
        }

        /// <summary>
        /// Requires SetControls to have run first, because infoLabel and listBox are dereferenced
        /// without a null check.
        /// </summary>
        protected void LocateControls()
        {
            if (!this.infoLabel.Visible)
            {
                this.infoLabel.Visible = true;
            }

            if (!this.listBox.Visible)
            {
                this.listBox.Visible = true;
            }

            this.firstLocate = false;
        }

        /// <summary>
        /// Detaches the state picture and handlers before removing the views, then hides progress
        /// and lets the base class finish. Views are removed only when Flow exists.
        /// </summary>
        protected override void RemoveControls()
        {
            this.RemoveStatePic();

            if (this.Flow != null)
            {
                this.Flow.GotFocus -= Flow_GotFocus;
            }
            RemoveEventHandlers();
            if (infoLabel != null || listBox != null)
            {
                if (infoLabel != null)
                {
                    this.infoLabel.Visible = false;
                    if (this.Flow != null)
                    {
                        this.Flow.RemoveView(this.infoLabel);
                    }
                }
                if (listBox != null)
                {
                    this.listBox.Visible = false;
                    this.listBox.KeyPress -= this.listBox_KeyDown;
                    this.listBox.ItemClick -= this.listBox_ItemClick;
                    if (this.Flow != null)
                    {
                        this.Flow.RemoveView(this.listBox);
                    }
                }
                this.infoLabel = null;
                this.listBox = null;
            }

            HideProgressBar();

            base.RemoveControls();
        }

        protected const int FILL_REFRESH_TIMEOUT = 2000;
        protected DateTime lastFillCall = DateTime.MinValue;
        private GradientDrawable shape;

        /// <summary>
        /// For example, a Fill 1999 ms ago still counts as cooling down (&lt;= 2000), while one
        /// 2001 ms ago does not. The initial MinValue means the first Fill is never blocked.
        /// </summary>
        protected bool IsFillInCooldown
        {
            get
            {
                return (DateTime.Now - lastFillCall).TotalMilliseconds <= FILL_REFRESH_TIMEOUT;
            }
        }

        /// <summary>
        /// Runs Fill through FormStack.Invoke.
        /// </summary>
        private void SyncFill()
        {
            FormStack.Invoke((ThreadStart)this.Fill, false);
        }

        /// <summary>
        /// The timestamp is taken first, so the cooldown counts from the start of the call even if
        /// the call fails. The view collection is rebuilt only when it is null and rebound
        /// otherwise. The selection is the SelectedItem value if it is in the list, else the list
        /// box's current selection, else 0. The list update runs through InvokeIfNeeded; only
        /// NullReferenceException is caught and logged.
        /// </summary>
        private void Fill()
        {
            lastFillCall = DateTime.Now;
            Console.WriteLine(string.Format("Fill called {0}", lastFillCall));

            try
            {
                // fill the list box
                currentItems = GetListBoxItems();
                if (this.viewCollection == null)
                {
                    var columns = GetLocalColumns();

                    viewCollection = new MulticolumnCachedCollection(listBox, Session, currentItems, columns);
                }
                else
                {
                    this.viewCollection.RefreshBinding(Session, currentItems);
                }
                // Published under "Items" so session expressions can reach the displayed rows.
                Session["Items"] = viewCollection; // for expressions

                int selIndex = -1;
                if (!this.selectedItem.IsNullOrEmpty())
                {
                    object value = Session.FindTemplateValue(this.selectedItem, true);
                    if (value != null)
                    {
                        selIndex = currentItems.IndexOf(value);
                    }
                }

                if (selIndex == -1)
                {
                    selIndex = this.listBox.SelectedIndex >= 0 ? this.listBox.SelectedIndex : 0;
                }

                FormStack.InvokeIfNeeded(() =>
                {
                    this.listBox.SetItemsCollection(viewCollection, selIndex) ;

                    // Set once the list is updated, so the drain loop pauses briefly before
                    // processing the next tag.
                    needPauseProcessingForUiUpdate = true;

                    InfoLabelInvalidate();

                    this.ActionForm.ProcessInfoStrings(Session);
                });
            }
            catch (NullReferenceException ex)
            {
                Log.Write("ItemsViewAction 5", ex);
            }
        }

        /// <summary>
        /// Appends one list item per element; each append also selects the last item.
        /// </summary>
        private void FillListBox()
        {
            currentItems = this.GetListBoxItems();
            foreach (var item in currentItems)
            {
                this.CreateListItem(item);
            }
        }

        /// <summary>
        /// Matches list items to data by position. For example, data [A, B, C] and items [A, X]
        /// gives: A refreshed in place, X replaced by B at index 1, C appended and selected. If the
        /// session list object changed, all items are cleared first.
        /// </summary>
        private void RefillListBox()
        {
            var list = this.GetListBoxItems();
            if (list != currentItems)
            {
                this.listBox.Items.Clear();
            }

            currentItems = list;

            int i = -1;
            foreach (object item in list)
            {
                i++;
                if (this.listBox.Items.Count <= i)
                {
                    this.CreateListItem(item);
                    continue;
                }
                if (item == this.listBox.Items[i].Tag)
                {
                    this.RecreateListItem(this.listBox.Items[i], i);
                    continue;
                }
                this.listBox.Items.RemoveAt(i);
                this.CreateListItem(item, i);
            }
        }

        private void CreateListItem(object item)
        {
            CreateListItem(item, -1);
        }

        /// <summary>
        /// An index of -1 appends and selects the new last item; any other index inserts at that
        /// position without changing the selection.
        /// </summary>
        private void CreateListItem(object item, int atIndex)
        {
            if (this.listBox == null)
            {
                return;
            }
            MulticolumnListItem listItem = this.CreateListItem_Private(item);

            if (atIndex > -1)
            {
                this.listBox.Items.Insert(atIndex, listItem);
            }
            else
            {
                this.listBox.Items.Add(listItem);
                this.listBox.SelectedIndex = this.listBox.Items.Count - 1;
            }


        }

        private void RecreateListItem(ListItem listItem, int atIndex)
        {
            if (this.listBox == null)
            {
                return;
            }

            (listItem as MulticolumnListItem).RefreshBinding(Session, true);
        }

        /// <summary>
        /// The source object is kept in Tag, which RefillListBox compares by reference and
        /// SetSelectedItem writes back to the session.
        /// </summary>
        private MulticolumnListItem CreateListItem_Private(object item)
        {
            var ret = new MulticolumnListItem(GetLocalColumns(), item);
            ret.Tag = item;
            ret.RefreshBinding(this.Session);

            return ret;
        }


        /// <summary>
        /// The configured columns are used when there are any; otherwise a single left-aligned
        /// column at 100% width shows "{Item}".
        /// </summary>
        private ItemsColumnCollection GetLocalColumns()
        {
            ItemsColumnCollection cols = null;
            if (this.columns.Count > 0)
            {
                cols = this.columns;
            }
            else
            {
                cols = new ItemsColumnCollection();

                var item = new ItemsColumn();
                item.Align = ContentAlignment.Left;
                item.Format = "{Item}";
                item.Width = new Length(100.0, LengthUnits.Percent);

                cols.Add(item);
            }

            return cols;
        }


        private void SetProgressBarValue(int value, bool drawImmediately)
        {
            if (this.rfidProgressBar != null)
            {
                this.rfidProgressBar.SetValue(value, drawImmediately);
            }
        }


        /// <summary>
        /// A negative index means the tag is not in the list. The selection moves only when
        /// ScannedTag and SelectedItem name the same variable after trimming braces, for example
        /// "{ScannedTag}" and "ScannedTag". The views are redrawn through FormStack.Invoke.
        /// </summary>
        private void SetListBoxSelected(int itemIndex)
        {
            if (itemIndex < 0) return; // Tag is not in List

            if (this.listBox != null && this.viewCollection != null)
            {
                IList indices = GetListBoxItems();

                viewCollection.RefreshBinding(Session, indices);

                if (ScannedTag.Trim(new char[] { '{', '}' }) == SelectedItem.Trim(new char[] { '{', '}' }))
                {
                    if (listBox.SelectedIndex != itemIndex)
                    {
                        this.listBox.SelectedIndex = itemIndex;
                    }
                }
                FormStack.Invoke((ThreadStart)delegate
                {
                    this.listBox.InvalidateViews();
                }, false);
            }
        }

        /// <summary>
        /// Writes the selected item's Tag, or null when nothing is selected, to the SelectedItem
        /// variable; any exception, including one from a removed list box, is discarded.
        /// </summary>
        private void SetSelectedItem()
        {
            if (string.IsNullOrEmpty(this.SelectedItem))
                return;

            try
            {
                AssignChange nonImportant;
                if (this.listBox.SelectedItem == null)
                {
                    this.Session.SetTemplateValue(this.SelectedItem, null, out nonImportant);
                }
                else
                {
                    this.Session.SetTemplateValue(this.SelectedItem, this.listBox.SelectedItem.Tag, out nonImportant);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Enter finishes the action with the current item, except while the reader is reading.
        /// </summary>
        private void listBox_KeyDown(object sender, View.KeyEventArgs args)
        {
            if (this.RfidReader != null && this.RfidReader.State == RfidReaderState.Reading)
            {
                return;
            }

            if (args.KeyCode == Android.Views.Keycode.Enter)
            {
                args.Handled = true;
                this.OnFinished();
            }
        }

        private void Flow_GotFocus(object sender, EventArgs e)
        {
        }

        private void MessageBox(String text, String caption)
        {
            CompactForms.MessageBox.Show(text, caption);
        }

        /// <summary>
        /// перерисовывает текст описания окна
        /// </summary>
        private void InfoLabelInvalidate()
        {
            if (this.infoLabel != null)
            {
                FormStack.InvokeIfNeeded(() =>
                {
                    try
                    {
                        if (this.infoLabel != null)
                        {
                            this.infoLabel.SetOrUpdateTemplatedText(WelcomeText);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Write(ex, Log.LogType.Critical);
                    }
                });
            }
        }

        /// <summary>
        /// On API 21 and later the platform colorAccent attribute is used; earlier versions look up
        /// the AppCompat attribute by name. The resolved TypedValue's Data is returned as the
        /// colour value.
        /// </summary>
        private static int GetThemeAccentColor(Android.Content.Context context)
        {
            int colorAttr;
            if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
            {
                colorAttr = global::Android.Resource.Attribute.ColorAccent;
            }
            else
            {
                //Get colorAccent defined for AppCompat
                colorAttr = context.Resources.GetIdentifier("colorAccent", "attr", context.PackageName);
            }
            Android.Util.TypedValue outValue = new Android.Util.TypedValue();
            context.Theme.ResolveAttribute(colorAttr, outValue, true);
            return outValue.Data;
        }


        #endregion

        #region processing mode images stuff
        /// <summary>
        /// Also clears beforeUpdateProcessed, so the next StartStopProcUpd round can run
        /// BeforeUpdateDirection again.
        /// </summary>
        private void HideProgressBar()
        {
            this.beforeUpdateProcessed = false;
            this.SetProgressBarHide();
        }

        /// <summary>
        /// Requires shapeView from SetControls; it is only called in StartProcUpdStop, where the
        /// border view is the reading indicator.
        /// </summary>
        private void ShowReading()
        {
            System.Console.WriteLine("ShowReading...");
            this.shapeView.Visibility = ViewStates.Visible;
        }

        private void HideReading()
        {
            this.shapeView.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Reached only in StartProcStopUpd and StartStopProcUpd, the modes in which SetControls
        /// creates rfidProgressBar.
        /// </summary>
        private void SetProgressBarReading(int value)
        {
            this.rfidProgressBar.ReloadDialog();
            this.rfidProgressBar.ProcessingMode = false;
            this.rfidProgressBar.SetValue(value);
            this.rfidProgressBar.StateString = LR.Get("READING");
            this.rfidProgressBar.Show();
        }

        /// <summary>
        /// Resets both counters and switches to processing mode.
        /// ProcessBufferTagForStartStopProcMode then adds one to ProcessingValue per handled tag.
        /// </summary>
        private void SetProgressBarProcessing()
        {
            this.rfidProgressBar.Value = 0;
            this.rfidProgressBar.ProcessingValue = 0;
            this.rfidProgressBar.ProcessingMode = true;
            this.rfidProgressBar.StateString = LR.Get("PROCESSING");
        }

        /// <summary>
        /// Returns 0 when no progress control exists, as in StartProcUpdStop.
        /// </summary>
        private int GetProgressBarProcessingValue()
        {
            if (this.rfidProgressBar != null)
            {
                return this.rfidProgressBar.ProcessingValue;
            }

            return 0;
        }

        /// <summary>
        /// Safe to call in any mode, because the progress control is checked for null first.
        /// </summary>
        private void SetProgressBarHide()
        {
            if (this.rfidProgressBar != null)
            {
                this.rfidProgressBar.Hide();
                this.rfidProgressBar.ProcessingMode = false;
                this.rfidProgressBar.ProcessingValue = 0;
            }
        }

        private void RedrawReadingBorder()
        {
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Within this class the simple names Func&lt;T&gt; and Action refer to these nested
        /// delegates, not to the System types.
        /// </summary>
        private delegate T Func<T>();
        private delegate void Action();

        #endregion

        private bool firstLocate = true;
        /// <summary>
        /// Key object that pairs WaitMessage.Show with WaitMessage.Hide during reader
        /// initialisation.
        /// </summary>
        private object waitobj = new object();
        /// <summary>
        /// Lock that serialises Rfid_SuccessfulRead, so overlapping read events cannot interleave
        /// their buffer and collection updates.
        /// </summary>
        private object rfidSuccessLock = new object();
        public static bool FirstStartup = true;
    }
}
