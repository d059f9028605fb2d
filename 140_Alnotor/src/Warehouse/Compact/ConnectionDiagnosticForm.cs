/*
 * Runs a connection check on a background thread and shows its progress as a list with a single
 * control button. StartDiagnosticForm stores the server addresses and check mode in static fields
 * and pushes the form, and every OnPreShow starts a new check with those values.
 * ConnectionDiagnostics reports each step back through LogStatus, which moves the list update onto
 * the main looper and waits for the row index. The Status property is read by the worker, the
 * button handler, the abort waiter and the back key, and every assignment re-renders the button
 * through FormStack.Invoke.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact.Exchanging.Diagnostics;
using Alnotor.Warehouse.Compact.Forms;
using ListBoxCore = Alnotor.CompactForms.ListBox;
using Button = Alnotor.CompactForms.Button;
using System;
using System.Threading;
using Alnotor.Connectivity.CloudLite;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Acts as the status logger passed to ConnectionDiagnostics, so the check writes its rows
    /// straight into this form's list.
    /// </summary>
    public class ConnectionDiagnosticForm : FormControl, ConnectionDiagnostics.IStatusLogger
    {
        /// <summary>
        /// The addresses and mode are static, so they apply to whichever instance FormStack creates
        /// and to every later Repeat. IsOnlyMainPortCheck tests the DataServiceAddres argument, not
        /// the fallback: ("srv", null) takes the URL from GetServerUrl and still sets the flag to
        /// true.
        /// </summary>
        public static void StartDiagnosticForm(bool isCloudLiteBase, string MSServerAddres, string DataServiceAddres = null)
        {
            ConnectionDiagnosticForm.MSServerAddres = MSServerAddres;
            ConnectionDiagnosticForm.DataServiceAddres = DataServiceAddres ?? MainApp.DataStorageService.GetServerUrl();
            ConnectionDiagnosticForm.IsOnlyMainPortCheck = !string.IsNullOrEmpty(MSServerAddres) && string.IsNullOrEmpty(DataServiceAddres);
            ConnectionDiagnosticForm.isCloudLiteBase = isCloudLiteBase;
            FormStack.Show(typeof(ConnectionDiagnosticForm));
        }

        private ProgressInformatorListControl _list;
        private Button _repeatButton;
        private Label _label;
        /// <summary>
        /// Starts as Stoped, so the button reads Repeat until a check begins.
        /// </summary>
        private ProgressStatus _status = ProgressStatus.Stoped;

		public override bool NeedScanButton
		{
			get { return false; }
		}

		public ConnectionDiagnosticForm(Context context)
            : base(context)
        {

        }

        public void ClearRecords()
        {
            if (this._list is not null)
            {
                _list.ClearRecords();
            }
        }

        /// <summary>
        /// Goes through FormStack.Invoke because the diagnostic worker calls this from a pool
        /// thread.
        /// </summary>
        public void AddRecord(string text, ExchangeMessageState state, int index = -1)
        {
            FormStack.Invoke(() => _list.AddRecord(text, state, index), false);
        }

        /// <summary>
        /// Unlike AddRecord, this runs the list call on the main looper and waits for its result.
        /// </summary>
        public int AddRecordTemplateTableFormat(string messageFormatString, string stateFormatString, ExchangeMessageState state, object tag, int index)
        {
            // On the main thread the list is called directly, because posting and then calling
            // done.Wait here would block the looper that has to run the posted action.
            if (Android.OS.Looper.MyLooper() == Android.OS.Looper.MainLooper)
            {
                return _list.AddRecordTableStyle(messageFormatString, stateFormatString, state, tag, index);
            }
            // result and error are captured by the posted lambda, so the list's return value or
            // exception reaches the waiting caller.
            int result = -1;
            Exception error = null;
            var done = new ManualResetEventSlim(false);
            new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(() =>
            {
                try { result = _list.AddRecordTableStyle(messageFormatString, stateFormatString, state, tag, index); }
                catch (Exception ex) { error = ex; }
                finally { done.Set(); }
            });
            // Blocks the worker until the main looper has run the action. The finally block makes
            // sure Set runs even when the list call throws.
            done.Wait();
            if (error != null)
            {
                throw error;
            }
            return result;
        }

        public override void UpdateOnShow()
        {
            base.UpdateOnShow();
            if (this._list is not null)
            {
                // Each time the form is shown, the list gets a new empty item collection, so rows
                // from an earlier run are not shown again.
                _list.SetItemsCollection(new ListBoxCore.ListItemCollection(_list, ""), -1);
            }
        }

        protected override void Initialize()
        {
            base.Initialize();
            int hMargin = (int)FormStyle.CurrentStyle.MainHorizSpacing;
            int vMarginBottom = (int)FormStyle.CurrentStyle.MainVerticalSpacing;
            int vMarginTop = (int)FormStyle.CurrentStyle.ElementsNormalVerticalSpacing;

            // -1 and -2 are the Android MATCH_PARENT and WRAP_CONTENT sizes.
            this.LayoutParameters = new ViewGroup.LayoutParams(-1, -1);

            var linearLayout = new LinearLayout(Context);
            linearLayout.Orientation = Orientation.Vertical;
            AddView(linearLayout, new ViewGroup.LayoutParams(-1, -1));

            _label = new Label(Context);
            _label.Id = Common.GetNextId();
            _label.TextAlign = Common.ContentAlignment.MiddleCenter;
            _label.Visibility = ViewStates.Visible;
            var _labelParams = new LinearLayout.LayoutParams(-1, -2, 0);
            _labelParams.SetMargins(hMargin, vMarginTop, hMargin, vMarginBottom);
            linearLayout.AddView(_label, _labelParams);

            _list = new ProgressInformatorListControl(Context);
            _list.Id = Common.GetNextId();
            // A weight of 1 gives the list all the height left between the label and the button,
            // which have a weight of 0.
            linearLayout.AddView(_list, new LinearLayout.LayoutParams(-1, -2, 1f));

            _repeatButton = new Button(Context);
            _repeatButton.Id = Common.GetNextId();
            _repeatButton.Click += _repeatButton_Click;
            _repeatButton.Visibility = ViewStates.Visible;
            var btnParams = new LinearLayout.LayoutParams(-1, -2, 0);
            btnParams.SetMargins(hMargin, vMarginTop, hMargin, vMarginBottom);
            linearLayout.AddView(_repeatButton, btnParams);
            // Setting Status also renders the button's initial text.
            Status = ProgressStatus.Stoped;

            // Cancelling the wait message cancels cts, which ends the WaitProcessStoped loop
            // early.
            base.WaitMessageCancelled += ConnectionDiagnosticForm_WaitMessageCancelled;
        }

        protected override String GetTitle()
        {
            return LR.Get("Connection diagnostics");
        }

        private void _repeatButton_Click(object sender, EventArgs e)
        {
            switch (Status)
            {
                case ProgressStatus.InProgress:
                    Status = ProgressStatus.Stopping;
                    // A new token source is made for each abort, so cancelling one wait does not
                    // affect a later one.
                    this.cts = new System.Threading.CancellationTokenSource();
                    ShowWaitMessage(LR.Get("Waiting for connection diagnostics to complete... "), this, true);
                    // The queued work waits until the diagnostic thread sets Status to Stoped
                    // itself, or the wait message is cancelled, and then hides the wait message.
                    ThreadPool.QueueUserWorkItem((object obj) => WaitProcessStoped(obj), this.cts.Token);
                    break;

                case ProgressStatus.Stoped:
                    StartDiagnostic();
                    break;

                // Clicks are ignored while stopping; UpdateRepeatButton also disables the button
                // in this state.
                case ProgressStatus.Stopping:
                    break;
            }
        }

        private void WaitProcessStoped(object obj)
        {
            var token = (CancellationToken)obj;
            // Polls every 100 ms until the worker's finally block sets Stoped or the wait message
            // is cancelled. The wait message is hidden in either case.
            while (Status == ProgressStatus.Stopping && !token.IsCancellationRequested)
            {
                Thread.Sleep(100);
            }
            FormStack.Invoke(() =>
            {
                HideWaitMessage(this);
            }, false);
        }

        private void ConnectionDiagnosticForm_WaitMessageCancelled(object sender, EventArgs e)
        {
            this.cts?.Cancel();
        }

        /// <summary>
        /// Stays null until the first Abort, which is why the cancel handler uses ?.
        /// </summary>
        System.Threading.CancellationTokenSource cts;
        static string DataServiceAddres;
        static string MSServerAddres;
        static bool IsOnlyMainPortCheck;
        static bool isCloudLiteBase;

        private void StartDiagnostic()
        {
            // The lock covers only queuing the work item; the check itself runs later on a pool
            // thread.
            lock (this)
            {
                ThreadPool.QueueUserWorkItem((object obj) =>
                {
                    try
                    {
                        FormStack.Invoke(() => ClearRecords(), false);
                        // Set from the worker thread; the Status setter moves the button update
                        // onto the UI.
                        Status = ProgressStatus.InProgress;
                        ConnectionDiagnosticsStatus connectionStatus;

                        // Plain bases check MSServerAddres and DataServiceAddres. CloudLite bases
                        // ignore the addresses and check through CloudLiteHelper.
                        if (!isCloudLiteBase)
                        {
                            connectionStatus = ConnectionDiagnostics.Instance.CheckConnection(this, MSServerAddres, DataServiceAddres, IsOnlyMainPortCheck);
                        }
                        else
                        {
                            connectionStatus = ConnectionDiagnostics.Instance.CheckCloudLiteConnection(this, CloudLiteHelper.Instance);
                        }

                        // The summary built from the final status is added as the last row, after
                        // the step rows logged during the check.
                        var resultMesg = ConnectionDiagnostics.Instance.GetDiagResultMesg(connectionStatus, out var resultState, MSServerAddres, DataServiceAddres, isCloudLiteBase);
                        AddRecord(resultMesg, resultState);
                    }
                    catch (Exception ex)
                    {
                        // A failure in the check becomes an error row instead of leaving the form
                        // without a result.
                        AddRecord(ex.Message, ExchangeMessageState.Error);
                    }
                    finally
                    {
                        // Runs after both success and failure, so Status always returns to Stoped.
                        // This is also what releases WaitProcessStoped.
                        Status = ProgressStatus.Stoped;
                    }
                });
            }
        }

        private void UpdateRepeatButton()
        {
            // The button stays enabled in both InProgress and Stoped, so it can abort or repeat.
            _repeatButton.Enabled = Status != ProgressStatus.Stopping;
            switch (Status)
            {
                case ProgressStatus.InProgress:
                    _repeatButton.Text = LR.Get("Abort");
                    _repeatButton.Visibility = ViewStates.Visible;
                    break;

                case ProgressStatus.Stoped:
                    _repeatButton.Text = LR.Get("Repeat");
                    _repeatButton.Visibility = ViewStates.Visible;
                    break;

                case ProgressStatus.Stopping:
                    _repeatButton.Text = LR.Get("Stop...");
                    _repeatButton.Visibility = ViewStates.Visible;
                    break;
            }

            // Rebuilds the templated content so the new text is drawn.
            _repeatButton.UpdateTemplatedBlock();
            _repeatButton.Invalidate();
        }

        protected override void OnPreShow()
        {
            base.OnPreShow();
            if (this._list is not null)
            {
                _list.ShowSkiped = false;
            }

            if (this._label is not null)
            {
                // A startup error left in the session is shown once and then replaced with an
                // empty string, so later shows hide the label.
                if (!string.IsNullOrEmpty((string)FormStack.Session["startupError"] ?? string.Empty))
                {
                    _label.Text = (string)FormStack.Session["startupError"];
                    _label.Visibility = ViewStates.Visible;
                    FormStack.Session["startupError"] = string.Empty;
                }
                else
                {
                    _label.Visibility = ViewStates.Gone;
                }
            }

            // Every pre-show starts a fresh check with the static addresses.
            StartDiagnostic();
        }

        public override bool DispatchKeyEvent(KeyEvent e)
        {
            // Back or escape closes the form only in InProgress or Stoped. While Stopping, the key
            // goes to the base handler instead.
            if (e.KeyCode == Keycode.Back || e.KeyCode == Keycode.Escape || e.KeyCode == FormOptions.EscapeKey)
            {
                switch (Status)
                {
                    case ProgressStatus.InProgress:
                    case ProgressStatus.Stoped:
                        Close();
                        return true;
                }
            }
            return base.DispatchKeyEvent(e);
        }

        public enum ProgressStatus
        {
            InProgress,
            Stoped,
            Stopping
        }

        /// <summary>
        /// Passes a null tag and returns the index from the list, so the caller can pass it back in
        /// a later call.
        /// </summary>
        public int LogStatus(string message, string status, ExchangeMessageState state, int index)
        {
            return AddRecordTemplateTableFormat(message, status, state, null, index);
        }

        /// <summary>
        /// Does nothing unless the form on top of FormStack is a ConnectionDiagnosticForm.
        /// </summary>
        public static void ClearLastLogs()
        {
            if (FormStack.Current is not ConnectionDiagnosticForm connectionDiagForm)
            {
                return;
            }
            connectionDiagForm.ClearRecords();
        }

        public ProgressStatus Status
        {
            get { return _status; }
            // The field is written on the calling thread, while the button update goes through
            // FormStack.Invoke.
            set
            {
                _status = value;
                FormStack.Invoke(() => UpdateRepeatButton(), false);
            }
        }

		/// <summary>
		/// True only while Status is Stopping.
		/// </summary>
		public bool IsCheckConnectionStatusStoped => Status == ProgressStatus.Stopping;
	}
}
