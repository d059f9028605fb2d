/*
 * Runs the connection diagnostic screen through one shared instance. It picks a cloud-lite or
 * local view and controller adapter, runs a chain of diagnostic handlers on a background task, and
 * shows either the result or an aborted state. A static run flag stops a second start from opening
 * another screen until the view closes or the user finishes. UI work goes through
 * FormStack.InvokeIfNeeded, and each wait view gets its own cancellation token so the abort
 * buttons can stop the chain. Exceptions on the main path lead to a simple result form built only
 * from the external error message; if that also fails, the message appears in an error balloon.
 */
using Alnotor.CompactForms;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel;
using Alnotor.Warehouse.Compact.Forms.CDCloudLiteModel;
using Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDInterfaces;
using System.Collections.Generic;
using System;
using Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDCommonView;
using Alnotor.Infrastructure;
using Alnotor.Warehouse.Compact.Forms.Common.CDViews;
using GarteTor.Warehouse.Compact.Forms.CDLocalModel;
using Alnotor.Warehouse.Compact.CDCommon.CDCommonModel.CDDirectors;

namespace Alnotor.Warehouse.Compact
{
    public class CDController
    {
        #region Fields
        /// <summary>
        /// Set when a diagnostic starts. It is cleared on Done, Exit, view closing or a failed
        /// fallback; while it is true, further starts return false.
        /// </summary>
        public static bool DiagnosticProcessIsRun = false;

        private FormControl _view;
        private ICDControllerAdapter _controllerImpl;
        /// <summary>
        /// Session key for a startup error left for this screen; it is read once and then emptied.
        /// </summary>
        private const string SESSION_ERROR_MESSAGE_KEY = "startupError";
        private static string ABORTED_STATUS_TEXT = LR.Get("Aborted");
        private static string INTERNAL_ERROR_TEXT = LR.Get("An internal error occurred. More details in the log...");
        private static string CONNECTION_DIAGNOSTIC_TITLE_TEXT = LR.Get("Connection diagnostics");
        private static string IN_PROGRESS_SUB_TITLE_TEXT = LR.Get("In progress...");
        private CDResponse _currentDiagnosticResult = null;
        private CDContext _currentCDContext = null;
        /// <summary>
        /// Replaced whenever a wait view or result phase starts, so Cancel only reaches the latest
        /// source.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private CancellationToken _requestCT;
        private CancellationToken _setAbortDataCT;
        private CancellationToken _setDiagnosticDataCT;
        private CancellationToken _waitViewCT;
        /// <summary>
        /// True once a result is on screen; lets a resume after a pause redraw the finished state.
        /// </summary>
        private bool _resultIsShown = false;
        private bool _isActivityPaused = false;
        private IChainResponsibilityHandler<CDContext> _handlers;
        private CDRequest _cashRequest;
        private string _lastTickedId;
        private Context _context = FormStack.OwnerForm.ApplicationContext;
        private Task _initilizeViewTask = null;
        private string _extretnalMessage;
        private AppInstanceInfo _appInfo;
        private bool _isCloudLiteBase;
        private CDProblemAssistant _cdProblemAssistant;
        #endregion

        #region Props
        /// <summary>
        /// Lazy creates the single instance on the first use of Instance.
        /// </summary>
        private static readonly Lazy<CDController> _instance = new Lazy<CDController>(() => new CDController());
        public static CDController Instance => _instance.Value;
        #endregion

        #region Public_methods
        private CDController()
        {
        }

        public async Task<bool> StartDiagnosticForm(bool isCloudLiteBase, string appServerAddress,
            string appAddress = null, AppInstanceInfo app = null, MSConnectionString msString = null)
        {
            // The trace logging is wrapped so any failure in it, such as a trace shorter than 400
            // characters, is only logged and never stops the start.
            try
            {
                var stackTrace = new StackTrace();
                Log.Write("CDController.StartDiagnosticForm stack: " + stackTrace.ToString().Substring(400));
            }
            catch (System.Exception ex)
            {
                Log.Write(ex);
            }

            // A call made while a diagnostic is already running returns false and changes no
            // state.
            if (DiagnosticProcessIsRun)
            {
                return false;
            }

            MainApp.CurrentApp = app;

            DiagnosticProcessIsRun = true;

            _appInfo = app;
            _isCloudLiteBase = isCloudLiteBase;

            _cdProblemAssistant = new CDProblemAssistant();

            try
            {
                // Reads and clears the stored startup error, so a later start sees an empty
                // message unless something sets it again.
                string externalErrorMessage = GetExternalErrorMsg();
                _extretnalMessage = externalErrorMessage;

                var allUrls = GetAllURs(msString);

                FormStack.OwnerForm.Title = CONNECTION_DIAGNOSTIC_TITLE_TEXT;
                FormStack.OwnerForm.SubTitle = IN_PROGRESS_SUB_TITLE_TEXT;

                _handlers = CreateHandlersChain(isCloudLiteBase, externalErrorMessage);

                if (isCloudLiteBase)
                {
                    _view = await FormStack.ShowWithTask(typeof(CDCloudLiteView));
                    _cashRequest = new CDCloudLiteRequest(Connectivity.CloudLite.CloudLiteHelper.Instance);
                    _controllerImpl = new CDCloudLiteController((_view as ICDDiagnosticView<CDCloudLiteResponse>), app);
                }
                else
                {
                    _view = await FormStack.ShowWithTask(typeof(CDLocalDiagnosticView));
                    _cashRequest = new CDLocalRequest(app, appAddress, appServerAddress, null, null, allUrls, externalErrorMessage);
                    _controllerImpl = new CDLocalController((_view as ICDDiagnosticView<CDLocalResponse>),
                        new CDLocalRequest(app, appAddress, appServerAddress, null, null, allUrls, externalErrorMessage));
                }

                // Events are subscribed before the form initialization is awaited, and the
                // diagnostic starts only after that initialization has finished on the UI thread.
                _initilizeViewTask = Task.Run(() =>
                {
                    FormStack.InvokeIfNeeded(() =>
                    {
                        _controllerImpl.InitializeForm();
                    });
                });

                SubscribeToViewEvents();

                await _initilizeViewTask;

                StartDiagnosticProcess();

            }
            catch (Exception ex)
            {
                Log.Write(ex);
                ShowSimpleDiagnosticForm();
            }

            // Returns true whenever the start was accepted, even when it ended in the fallback
            // form.
            return true;
        }
        #endregion

        #region Private_methods
        /// <summary>
        /// The synchronous part runs before the first await. It creates a new token source, so the
        /// context built right after the call and the abort button share this wait view's token.
        /// </summary>
        private async void ShowWaitView()
        {
            // Removing before adding keeps a single subscription when the wait view is shown again
            // on retry or fallback.
            _controllerImpl.WaitViewMainButtonClicked -= OnWaitViewButtonClicked;
            _controllerImpl.WaitViewMainButtonClicked += OnWaitViewButtonClicked;
            _cancellationTokenSource = new CancellationTokenSource();
            _waitViewCT = _cancellationTokenSource.Token;
            FormStack.OwnerForm.SubTitle = IN_PROGRESS_SUB_TITLE_TEXT;
            await Task.Run(() =>
            {
                FormStack.InvokeIfNeeded(() =>
                {
                    _controllerImpl.ShowWaitView(_waitViewCT);
                }, false);
            });
        }

        private void OnWaitViewButtonClicked(object sender, EventArgs e)
        {
            _controllerImpl.WaitViewMainButtonClicked -= OnWaitViewButtonClicked;
            // Cancels the token held by the running chain, then shows the aborted state with the
            // last stored result, which may be null or from an earlier run.
            _cancellationTokenSource.Cancel();
            FormStack.InvokeIfNeeded(() =>
            {
                _controllerImpl.SetAbortedDiagnosticdData(CancellationToken.None, _currentDiagnosticResult);
            }, false);
        }

        private void SubscribeToViewEvents()
        {
            MainApp.OnResume -= OnActivityResume;
            MainApp.OnResume += OnActivityResume;

            MainApp.OnPause -= OnActivityPause;
            MainApp.OnPause += OnActivityPause;

            _view.Closing -= OnViewClosing;
            _view.Closing += OnViewClosing;
        }

        private void OnActivityPause(object sender, EventArgs e)
        {
            _isActivityPaused = true;
        }

        private void OnActivityResume(object sender, EventArgs e)
        {
            // The finished view is redrawn only when the activity actually paused after a result
            // appeared.
            if (_isActivityPaused && _resultIsShown)
            {
                _controllerImpl.SetViewAfterCompleteDiagnostic(CancellationToken.None);
            }
            _isActivityPaused = false;
        }

        private void UnsubscribeFromAllEvents()
        {
            MainApp.OnResume -= OnActivityResume;
            MainApp.OnPause -= OnActivityPause;
            _controllerImpl.ViewMainButtonClicked -= OnMainButtonClicked;
            _controllerImpl.WaitViewMainButtonClicked -= OnWaitViewButtonClicked;
            _view.Closing -= OnViewClosing;
        }

        private async void StartDiagnosticProcess()
        {
            try
            {
                ShowWaitView();

                // Built after ShowWaitView so the request carries that wait view's cancellation
                // token.
                _currentCDContext = CreateCDContext();

                _controllerImpl.ViewMainButtonClicked -= OnMainButtonClicked;
                _controllerImpl.ViewMainButtonClicked += OnMainButtonClicked;

                // The handler chain runs off the UI thread. The context it returns holds the
                // response and the request whose token is checked below.
                CDContext result = await Task.Run(() =>
                {
                    return _handlers.Handle(_currentCDContext);
                });

                _currentDiagnosticResult = result.Response;

                // After an abort the result view is skipped and _resultIsShown stays false; the
                // wait view is closed in both cases.
                if (!result.Request.CancellationToken.IsCancellationRequested)
                {
                    _cancellationTokenSource = new CancellationTokenSource();
                    _setDiagnosticDataCT = _cancellationTokenSource.Token;
                    await Task.Run(() =>
                    {
                        FormStack.InvokeIfNeeded(() =>
                        {
                            _controllerImpl.SetDiagnosticResultView(_waitViewCT, _currentDiagnosticResult);
                        }, false);
                    });

                    _resultIsShown = true;
                }

                FormStack.InvokeIfNeeded(() =>
                {
                    _controllerImpl.CloseWaitView();
                }, false);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                ShowSimpleDiagnosticForm();
            }
        }

        /// <summary>
        /// Disposes the current adapter, then uses it again: it re-initializes the form and shows
        /// an empty response for the current mode that carries only the external error message and
        /// the app info.
        /// </summary>
        private async void ShowSimpleDiagnosticForm()
        {
            try
            {
                await Task.Run(() =>
                {
                    FormStack.InvokeIfNeeded(() =>
                    {
                        _controllerImpl.Dispose();
                    }, false);
                });

                ShowWaitView();

                await Task.Run(() =>
                {
                    FormStack.InvokeIfNeeded(() =>
                    {
                        _controllerImpl.InitializeForm();
                    });
                });

                _controllerImpl.ViewMainButtonClicked -= OnMainButtonClicked;
                _controllerImpl.ViewMainButtonClicked += OnMainButtonClicked;

                CDResponse response = null;

                if (_isCloudLiteBase)
                {
                    response = new CDCloudLiteResponse();
                }
                else
                {
                    response = new CDLocalResponse();
                }

                response.ExternalErrorMessage = _extretnalMessage;
                response.App = _appInfo;
                _currentDiagnosticResult = response;

                await Task.Run(() =>
                {
                    FormStack.InvokeIfNeeded(() =>
                    {
                        _controllerImpl.SetDiagnosticResultView(CancellationToken.None, response);
                    }, false);
                });

                FormStack.InvokeIfNeeded(() =>
                {
                    _controllerImpl.CloseWaitView();
                }, false);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                // If the fallback fails too, the run flag is cleared so a diagnostic can be
                // started again, and the stored external message is shown in an error balloon.
                DiagnosticProcessIsRun = false;
                Baloon.ShowErrorAnyway(_extretnalMessage, 10000);
            }
        }

        private async void OnMainButtonClicked(ButtonClickState state)
        {
            try
            {
                switch (state)
                {
                    case ButtonClickState.Abort:
                        // Cancels whichever source is current, which is the wait view's source
                        // while the chain is still running.
                        _cancellationTokenSource.Cancel();
                        _controllerImpl.SetAbortedDiagnosticdData(CancellationToken.None, _currentDiagnosticResult);
                        _resultIsShown = false;
                        break;

                    case ButtonClickState.Retry:
                        // Retry reruns the whole process, which builds a new wait view, token and
                        // context.
                        _resultIsShown = false;
                        StartDiagnosticProcess();
                        break;

                    case ButtonClickState.Done:
                        FormStack.InvokeIfNeeded(() =>
                        {
                            _controllerImpl.CloseForm();
                        }, false);

                        UnsubscribeFromAllEvents();
                        // Done and Exit are handled the same way: close the form, drop every
                        // subscription and free the run flag.
                        CDController.DiagnosticProcessIsRun = false;
                        break;

                    case ButtonClickState.Exit:
                        FormStack.InvokeIfNeeded(() =>
                        {
                            _controllerImpl.CloseForm();
                        }, false);

                        UnsubscribeFromAllEvents();
                        CDController.DiagnosticProcessIsRun = false;
                        break;

                    case ButtonClickState.ReadInstruction:
                        OnReadInstructionButtonClicked();
                        break;

                    case ButtonClickState.ReadInstructionHyperLinkText:
                        // For a fatal error the assistant opens directly. Otherwise the adapter's
                        // last message box is shown first, and the assistant opens only when that
                        // call returns false.
                        if (_currentDiagnosticResult.IsFatalError)
                        {
                            OnReadInstructionButtonClicked();
                            break;
                        }
                        FormStack.InvokeIfNeeded(() =>
                        {
                            bool isShowJustBox = _controllerImpl.ShowLastMessageBox();

                            if (isShowJustBox)
                            {
                                return;
                            }

                            OnReadInstructionButtonClicked();
                        }, false);
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                // A failure in any branch drops all subscriptions; the fallback form then
                // subscribes only the main and wait buttons again, not pause, resume or closing.
                UnsubscribeFromAllEvents();
                ShowSimpleDiagnosticForm();
            }
        }

        private void OnReadInstructionButtonClicked()
        {
            // Passed as both callback arguments to the assistant, so either outcome redraws the
            // completed-diagnostic view.
            void SetViewAfterDiagnosticStatus()
            {
                FormStack.InvokeIfNeeded(() =>
                {
                    _controllerImpl.SetViewAfterCompleteDiagnostic(CancellationToken.None);
                }, false);
            }

            _cdProblemAssistant.Initialize(
                FormStack.Current.Context,
                _currentDiagnosticResult.SupportUrl,
                _currentDiagnosticResult.HasInternetAccess,
                _currentDiagnosticResult.IsFatalError,
                SetViewAfterDiagnosticStatus,
                SetViewAfterDiagnosticStatus);

            _cdProblemAssistant.Assist();
        }

        private void OnViewClosing(object sender, CancelEventArgs e)
        {
            // Closing the view by any route frees the run flag so a new diagnostic can start.
            DiagnosticProcessIsRun = false;
            _cdProblemAssistant = null;
        }

        /// <summary>
        /// Builds a support address with an optional problem segment and a query naming the product
        /// and send type; unknown is used when the app name maps to no product.
        /// </summary>
        private string GetSupportUrl(string appName, string sendType, string problemId = "")
        {
            var supportUrl = new StringBuilder();
            supportUrl.Append("https://www.product-support.example/support/");
            if (!string.IsNullOrEmpty(problemId))
            {
                supportUrl.Append(problemId + "/");
            }

            var productName = Warehouse.Compact.Infrastructure.AppsInfo.GetConcreteProductNameBy(appName);

            if (string.IsNullOrEmpty(productName))
            {
                productName = "unknown";
            }

            supportUrl.Append("?utm_source=" + productName);
            supportUrl.Append("&utm_campaign=support&utm_content=" + sendType);

            return supportUrl.ToString();
        }

        internal static string GetExternalErrorMsg()
        {
            // A missing or non-string entry gives an empty string, and the stored entry is cleared
            // in every case.
            var errMessage = FormStack.Session[SESSION_ERROR_MESSAGE_KEY] as string;
            if (errMessage == null)
            {
                errMessage = string.Empty;
            }
            FormStack.Session[SESSION_ERROR_MESSAGE_KEY] = string.Empty;
            return errMessage;
        }

        internal static IList<string> GetAllURs(MSConnectionString msString)
        {
            // A null connection string gives an empty list. The main host is added unchanged, and
            // each alternative host gets the port appended; for example, host h2 with port 80
            // becomes h2:80.
            var allUrls = new List<string>();
            if (msString != null)
            {
                allUrls.Add(msString.MainHost);
                if (msString.HaveAltHosts)
                {
                    foreach (var host in msString.AltHosts)
                    {
                        allUrls.Add(string.Format("{0}:{1}", host, msString.Port));
                    }
                }
            }
            return allUrls;
        }

        internal static IChainResponsibilityHandler<CDContext> CreateHandlersChain(bool isCloudLiteBase, string externalErrorMessage)
        {
            // The base type picks the director mode; the director is built and the chain it
            // produces is returned.
            var directorMode = isCloudLiteBase ? DirectorMode.CDCloudLite : DirectorMode.CDLocalControl;
            var directorData = new DirectorFactoryData(externalErrorMessage, directorMode);
            var diagnosticDirector = new CDDirectorSimpleFactory().Create(directorData);
            diagnosticDirector.Build();
            return diagnosticDirector.GetProduct();
        }

        private CDContext CreateCDContext()
        {
            // Takes the adapter's context and attaches the current wait view token so the chain
            // can be aborted.
            var context = _controllerImpl.GetContext();
            context.Request.CancellationToken = _waitViewCT;
            return context;
        }
        #endregion
    }
}
