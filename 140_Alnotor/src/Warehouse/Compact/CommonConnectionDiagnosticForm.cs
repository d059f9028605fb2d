/*
 * Shows a connection diagnostic screen whose content comes from a provider object that StartForm
 * stores in a static field. When the form is shown, the provider is initialized off the UI thread,
 * a wait view is put up, and the diagnostic result view is built in the background and then
 * swapped in on the UI thread. One cancellation token source, replaced by ResetCancelToken, lets
 * abort and retry requests from the provider's ButtonClicked event discard a result that is still
 * being built. The provider can also change the title and subtitle, and after the activity resumes
 * a finished result view is requested again.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Alnotor.CompactForms;
using System;
using System.Threading;
using System.Threading.Tasks;
using Alnotor.Warehouse.Compact.Forms.Common;

namespace Alnotor.Warehouse.Compact
{
    public class CommonConnectionDiagnosticForm : FormControl
    {
        /// <summary>
        /// Static, so every instance of the form shares the provider set by the last StartForm
        /// call. OnPreShow uses it without a null check, so StartForm must run first. Otherwise the
        /// failing Initialize call is caught and logged, and no wait or result view is ever
        /// started.
        /// </summary>
        private static IConnectionDiagnosticFormProvider _diagnosticFormProviderTest;
        #region Private Fields

        private bool _resultIsShown;
        /// <summary>
        /// Serializes the background block in OnPreShow so that event resubscription and the start
        /// of a result build do not interleave if the form is shown again quickly. It covers
        /// StartDiagnosticResultProcessAsync only up to its first await.
        /// </summary>
        private readonly object _locker = new object();
        /// <summary>
        /// Copy of _tokenSource.Token. It is replaced together with the source in ResetCancelToken
        /// and read by OnActivityResume.
        /// </summary>
        private CancellationToken _token;
        private CancellationTokenSource _tokenSource;
        private string _subtitleValue;
        /// <summary>
        /// The static text field is initialized before any instance exists, so this already holds
        /// the localized title even though it is declared further down.
        /// </summary>
        private string _titleValue = CONNECTION_DIAGNOSTIC_TITLE_TEXT;
        private bool _isActivityPaused;

        #endregion

        #region Public Methods

        /// <inheritdoc />
        public CommonConnectionDiagnosticForm(Context context) : base(context)
        { }

        #endregion

        #region Public Properties
        /// <summary>
        /// Stores the provider before showing the form, because OnPreShow reads the static field as
        /// soon as the form is shown.
        /// </summary>
        public static void StartForm(IConnectionDiagnosticFormProvider form)
        {
            _diagnosticFormProviderTest = form;
            FormStack.Show(typeof(CommonConnectionDiagnosticForm));
        }

        protected override void Initialize()
        {
            base.Initialize();
            // OnPreShow's background block unsubscribes these handlers once and then subscribes
            // them once more, so the handlers stay attached exactly once rather than twice.
            MainApp.OnPause += OnActivityPause;
            MainApp.OnResume += OnActivityResume;
        }

        public override bool NeedScanButton => false;

        private string _titleProp
        {
            get => _titleValue;
            // Any thread may set this. The refresh is posted to the owner form's UI thread, and
            // only when that form is an Activity; otherwise the value is stored but no refresh is
            // posted.
            set
            {
                _titleValue = value;
                (FormStack.OwnerForm as Android.App.Activity)?.RunOnUiThread(() =>
                {
                    FormStack.OwnerForm.ActionBarManager.SubTitleAdd = string.Empty;
                    UpdateTitle();
                });
            }
        }

        private string _subTitleProp
        {
            get => _subtitleValue;
            set
            {
                _subtitleValue = value;
                (FormStack.OwnerForm as Android.App.Activity)?.RunOnUiThread(() =>
                {
                    FormStack.OwnerForm.ActionBarManager.SubTitleAdd = string.Empty;
                    UpdateTitle();
                });
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Detaches from the provider and the application events and drops the token source so that
        /// later events cannot reach a disposed form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            UnSubscribeEvents();
            _tokenSource?.Dispose();
            _tokenSource = null;
        }

        protected override async void OnPreShow()
        {
            try
            {
                base.OnPreShow();

                if (ChildCount > 0)
                    RemoveAllViews();

                // Resets the state left by an earlier showing of the same instance before new
                // content is requested.
                _resultIsShown = false;
                _subTitleProp = string.Empty;
                _titleProp = CONNECTION_DIAGNOSTIC_TITLE_TEXT;

                // Initialization runs off the UI thread and is awaited, so the provider is ready
                // before any view is requested from it.
                await Task.Run(() =>
                {
                    _tokenSource = new CancellationTokenSource();
                    _token = _tokenSource.Token;
                    _diagnosticFormProviderTest.Initialize(Context);
                });

                // Not awaited: the wait view and the result view are built in parallel. The wait
                // view is only added if it is produced before the result replaces the content.
                StartWaitViewProcessAsync();
                
                Task.Run(() =>
                {
                    try
                    {
                        lock (_locker)
                        {
                            UnSubscribeEvents();
                            SubscribeEvents();
                            StartDiagnosticResultProcessAsync();
                        }
                    }
                    catch (Exception internalException)
                    {
                        Log.Write(internalException, Log.LogType.Error);
                        // Runs on a pool thread, so the exception cannot reach the outer catch; it
                        // is reported here instead.
                        Baloon.ShowErrorAnyway(INTERNAL_ERROR_TEXT, 5000);
                    }
                });
            }
            catch (Exception e)
            {
                Log.Write(e, Log.LogType.Error);
            }
        }

        protected override string GetTitle()
        {
            return _titleProp;
        }

        protected override string GetSubTitle()
        {
            return _subTitleProp;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            UnSubscribeEvents();
            base.OnClosing(e);
        }

        public override bool DispatchKeyEvent(KeyEvent e)
        {
            // Back, Escape and the configured escape key all close the form and consume the event,
            // so the base class never sees them.
            if (e.KeyCode == Keycode.Back || e.KeyCode == Keycode.Escape || e.KeyCode == FormOptions.EscapeKey)
            {
                Close();
                return true;
            }
            return base.DispatchKeyEvent(e);
        }

        #endregion

        #region Private methods

        private void OnActivityPause(object sender, EventArgs e)
        {
            _isActivityPaused = true;
        }

        private void OnActivityResume(object sender, EventArgs e)
        {
            // A result view is rebuilt only when the form was paused while a result was displayed.
            // The paused flag is cleared on every resume.
            if (_isActivityPaused && _resultIsShown)
            {
                // Runs on whichever thread raises OnResume, and only the view insertion is moved
                // to the UI thread.
                var view = _diagnosticFormProviderTest.GetViewAfterCompleteDiagnostic(_token);

                if (view != null && !_token.IsCancellationRequested)
                {
                    (FormStack.OwnerForm as Android.App.Activity)?.RunOnUiThread(() =>
                    {
                        if (ChildCount > 0)
                            RemoveAllViews();

                        AddView(view);
                    });
                }
            }
            _isActivityPaused = false;
        }

        private void SubscribeEvents()
        {
            if (_diagnosticFormProviderTest != null)
            {
                _diagnosticFormProviderTest.ButtonClicked += OnButtonClicked;
                _diagnosticFormProviderTest.TitleFormChanged += OnTitleFormChanged;
            }
            MainApp.OnPause += OnActivityPause;
            MainApp.OnResume += OnActivityResume;
        }

        private void UnSubscribeEvents()
        {
            if (_diagnosticFormProviderTest != null)
            {
                _diagnosticFormProviderTest.ButtonClicked -= OnButtonClicked;
                _diagnosticFormProviderTest.TitleFormChanged -= OnTitleFormChanged;
            }
            MainApp.OnPause -= OnActivityPause;
            MainApp.OnResume -= OnActivityResume;
        }

        /// <summary>
        /// Cancelling the old source marks any result build that captured its token as stale, so
        /// that build never replaces the content.
        /// </summary>
        private void ResetCancelToken()
        {
            _tokenSource?.Cancel();
            _tokenSource?.Dispose();
            _tokenSource = new CancellationTokenSource();
            _token = _tokenSource.Token;
        }

        private async void StartWaitViewProcessAsync()
        {
            try
            {
                LinearLayout view = null;
                // Uses CancellationToken.None, so an abort or retry does not stop the wait view
                // from being built.
                await Task.Run(() => view = _diagnosticFormProviderTest.GetWaitContentView(CancellationToken.None));

                if (view != null)
                {
                    (FormStack.OwnerForm as Android.App.Activity)?.RunOnUiThread(() =>
                    {
                        if (ChildCount > 0)
                            RemoveAllViews();

                        AddView(view);
                        _subTitleProp = IN_PROGRESS_SUB_TITLE_TEXT;
                    });
                }
            }
            catch (Exception internalException)
            {
                Log.Write(internalException, Log.LogType.Error);
                Baloon.ShowErrorAnyway(INTERNAL_ERROR_TEXT, 5000);
                Close();
            }
        }

        private async void StartAbortedDiagnosticViewProcessAsync()
        {
            try
            {
                // Resetting first cancels any result build that is still pending, so it cannot
                // overwrite the aborted view later.
                ResetCancelToken();
                LinearLayout view = null;
                await Task.Run(() => view = _diagnosticFormProviderTest.GetAbortedDiagnosticView(CancellationToken.None));

                if (view != null)
                {
                    (FormStack.OwnerForm as Android.App.Activity)?.RunOnUiThread(() =>
                    {
                        if (ChildCount > 0)
                            RemoveAllViews();

                        AddView(view);
                        _subTitleProp = ABORTED_STATUS_TEXT;
                    });
                }
            }
            catch (Exception internalException)
            {
                Log.Write(internalException, Log.LogType.Error);
                Baloon.ShowErrorAnyway(INTERNAL_ERROR_TEXT, 5000);
                Close();
            }
        }

        private async void StartDiagnosticResultProcessAsync()
        {
            try
            {
                ResetCancelToken();
                // The token is captured locally so that a later ResetCancelToken, from abort or
                // retry, cancels this particular build. Reading _token afterwards would give the
                // new, uncancelled token.
                var token = _token;
                LinearLayout view = null;
                await Task.Run(() => view = _diagnosticFormProviderTest.GetDiagnosticResultView(token));

                if (view != null && !token.IsCancellationRequested)
                {
                    (FormStack.OwnerForm as Android.App.Activity)?.RunOnUiThread(() =>
                    {
                        // Checked again on the UI thread because a reset can happen between
                        // posting this callback and running it.
                        if (token.IsCancellationRequested)
                            return;

                        if (ChildCount > 0)
                            RemoveAllViews();

                        AddView(view);
                        // Setting this allows OnActivityResume to request the completed view
                        // again.
                        _resultIsShown = true;
                    });
                }
            }
            catch (Exception internalException)
            {
                Log.Write(internalException, Log.LogType.Error);
                Baloon.ShowErrorAnyway(INTERNAL_ERROR_TEXT, 5000);
                Close();
            }
        }

        private void OnButtonClicked(ButtonClickState state)
        {
            try
            {
                switch (state)
                {
                    case ButtonClickState.Abort:
                        // The async method resets the token synchronously before its first await,
                        // so the pending result is cancelled before this flag is cleared.
                        StartAbortedDiagnosticViewProcessAsync();
                        _resultIsShown = false;
                        break;
                    case ButtonClickState.Retry:
                        _resultIsShown = false;
                        // StartDiagnosticResultProcessAsync resets the token again itself. Either
                        // reset cancels a result build that is still running.
                        ResetCancelToken();
                        StartWaitViewProcessAsync();
                        StartDiagnosticResultProcessAsync();
                        break;
                    case ButtonClickState.Done:
                        Close();
                        break;
                }
            }
            catch (Exception internalException)
            {
                Log.Write(internalException, Log.LogType.Error);
                Baloon.ShowErrorAnyway(INTERNAL_ERROR_TEXT, 5000);
                Close();
            }
        }

        private void OnTitleFormChanged(string value, TitleForm titleForm)
        {
            switch (titleForm)
            {
                case TitleForm.SubTitle:
                    _subTitleProp = value;
                    break;
                case TitleForm.Title:
                    _titleProp = value;
                    break;
            }
        }

        #endregion

        #region texts

        /// <summary>
        /// Localized once when the class is first used; later language changes are not picked up by
        /// these fields.
        /// </summary>
        private static readonly string ABORTED_STATUS_TEXT = LR.Get("Aborted");
        private static readonly string INTERNAL_ERROR_TEXT = LR.Get("An internal error occurred. More details in the log...");
        private static readonly string CONNECTION_DIAGNOSTIC_TITLE_TEXT = LR.Get("Connection diagnostics");
        private static readonly string IN_PROGRESS_SUB_TITLE_TEXT = LR.Get("In progress...");

        #endregion
    }
}
