/*
 * Builds and drives an Android diagnostic screen that shows the result of a connection check as
 * rows of non-clickable checkboxes with a value on the right: device network, device IP, server
 * address and port, app status and app ID. InitializeView builds a main layout and a wait layout.
 * ShowWaitView swaps in the wait layout while a check runs. SetDiagnosticResultView then fills the
 * rows from a CDLocalResponse in three steps (Statuses, InternalStatuses, then the overall
 * outcome), checking the cancellation token between steps, and SetAbortedDiagnosticdData shows the
 * aborted state instead. The shared field currentState records what the main button currently
 * means, and OnMainButtonClicked turns it into a MainButtonClicked event; DisposeForm unhooks
 * handlers, disposes the view trees and nulls the view fields, so InitializeView must run again
 * before the view is reused.
 */
using System;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.View;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel;
using Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDCommonView;
using Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDInterfaces;
using Math = System.Math;
using Log = Alnotor.Log;
using LR = Alnotor.LR;

namespace GarteTor.Warehouse.Compact.Forms.CDLocalModel
{
    /// <summary>
    /// Form that owns every widget of the diagnostic screen and rewrites their text, colors and
    /// checked state as results arrive. The widget fields stay null until GetMainView has run, so
    /// callers must call InitializeView before any of the Set methods, which use the fields without
    /// null checks.
    /// </summary>
    internal class CDLocalDiagnosticView : CDCommonForm, ICDDiagnosticView<CDLocalResponse>
    {
        /// <summary>
        /// Resolved once, when the type is first used, through LR.Get. A language change made after
        /// that point does not update these two texts.
        /// </summary>
        private static readonly string ONLINE_TEXT = Alnotor.LR.Get("Online");
        private static readonly string ERROR_TEXT = Alnotor.LR.Get("Error");

        /// <summary>
        /// Root of the result screen built by GetMainView. It is added and removed as a child of
        /// this form, and it must have no parent before AddView is called on it, because Android
        /// throws when a view is attached twice.
        /// </summary>
        protected LinearLayout mainView;
        
        /// <summary>
        /// Text inside the white card at the top. It shows the overall verdict: the expected-error
        /// instruction, the all-ok text, the external error message or the aborted text.
        /// </summary>
        protected TextView instructionTextView;

        /// <summary>
        /// Each text view below shows the value for one row of the parameter list; in most cases
        /// its checkbox of the same topic is ticked or highlighted alongside it.
        /// </summary>
        protected TextView clientVersionTextView;
        protected TextView networkStateTextView;
        protected TextView deviceIpStateTextView;
        protected TextView serverNetworkAddressTextView;
        protected TextView serverNetworkPortTextView;
        protected TextView appServerVersionTextView;
        protected TextView appStatusTextView;
        protected TextView appIdTextView;

        /// <summary>
        /// Visible rounded button. Its background is a GradientDrawable created in GetMainButton,
        /// and SetColorMainButton relies on that type to recolor it.
        /// </summary>
        protected Button mainButton;
        /// <summary>
        /// White panel behind the button area. The result methods set it transparent or white
        /// depending on the outcome.
        /// </summary>
        protected LinearLayout mainBackground;
        /// <summary>
        /// Transparent button laid over the lower part of the button container. It is the only
        /// control wired to OnMainButtonClicked, so taps on the visible button area reach the
        /// handler through it.
        /// </summary>
        protected Button mainInvisibleButton;    
        /// <summary>
        /// Outer container of the button area, created once per build and reused by GetMainView
        /// while mainButton is still set.
        /// </summary>
        protected FrameLayout mainBtnContainer;

        /// <summary>
        /// Link-styled text above the main button. It is hidden and disabled by default and is
        /// shown and wired to OnReadInstructionHyperLinkTextButtonClick only by
        /// SetViewAfterCompleteDiagnostic.
        /// </summary>
        protected TextView readInstructionHyperLinkTextView;

        /// <summary>
        /// Row checkboxes. They are created with Clickable set to false, so their checked state
        /// changes only in code; checked means that row passed.
        /// </summary>
        protected CheckBox networkCheckBox;
        protected CheckBox deviceIpCheckBox;
        protected CheckBox serverNetworkAddressCheckBox;
        protected CheckBox serverNetworkPortCheckBox;
        protected CheckBox appStatusCheckBox;
        protected CheckBox appIdCheckBox;
        
        private TextView _logArchiveIdTextView;
        /// <summary>
        /// State-list drawable taken from the status checkbox while the layout is built;
        /// DisposeForm clears it together with the other view references.
        /// </summary>
        private Drawable _btnDefaultDraw;

        /// <summary>
        /// Placeholder shown in value rows before data arrives, and used by SetCDCommonData when a
        /// status text is missing or empty.
        /// </summary>
        private const string EMPTY_TEXT = "-";
        /// <summary>
        /// Last response passed to a Set method. OnMainButtonClicked reads it in the Retry state;
        /// null there means a retry is reported as Done.
        /// </summary>
        private CDLocalResponse _currentCDData;

        /// <summary>
        /// Raised with the action the caller should take after the main button, the hyperlink or
        /// Back/Escape is pressed.
        /// </summary>
        public event Action<ButtonClickState> MainButtonClicked;
        /// <summary>
        /// Raised when the abort button of the wait layout is clicked; the sender and arguments of
        /// that click are passed on unchanged.
        /// </summary>
        public event EventHandler WaitViewMainButtonClicked;
        
        public CDLocalDiagnosticView(Context context) : base(context)
        {
        }

        /// <summary>
        /// Back, Escape and the key set in FormOptions.EscapeKey are consumed on both press and
        /// release, so neither reaches the base handler. Only the release sets the Exit state and
        /// raises the click path, so one key press produces exactly one Exit event.
        /// </summary>
        public override bool DispatchKeyEvent(KeyEvent e)
        {
            if (e.KeyCode == Keycode.Back || e.KeyCode == Keycode.Escape || e.KeyCode == FormOptions.EscapeKey)
            {
                if (e.Action == KeyEventActions.Up)
                {
                    currentState = ButtonClickState.Exit;
                    OnMainButtonClicked(this, null);
                }
                return true;
            }
            return base.DispatchKeyEvent(e);
        }

        /// <summary>
        /// The order is needed: child views are detached from the form first, then DisposeForm
        /// unhooks handlers and disposes the view trees, and Close is called only after that. The
        /// method always returns true.
        /// </summary>
        public bool CloseForm()
        {
            RemoveAllViews();
            DisposeForm();
            Close();
            return true;
        }

        /// <summary>
        /// Every step is guarded by a null check, so calling this more than once is harmless. This
        /// matters because both CloseForm and Dispose call it. Any exception is logged at debug
        /// level and swallowed, and the method still returns true.
        /// </summary>
        public bool DisposeForm()
        {
            try
            {
                // Handlers are removed before the views are disposed, so the form no longer holds
                // event subscriptions on controls that are being torn down.
                if (mainInvisibleButton != null)
                {
                    mainInvisibleButton.Click -= OnMainButtonClicked;
                }
                if (readInstructionHyperLinkTextView != null)
                {
                    readInstructionHyperLinkTextView.Click -= OnReadInstructionHyperLinkTextButtonClick;
                }
                if (waitViewButton != null)
                {
                    waitViewButton.Click -= OnClickAbortButton;
                }
                // Each root view is detached from the form before it is disposed. mainBtnContainer
                // is normally a child of mainView, and removing it from this form when it has
                // another parent does nothing.
                if (mainView != null)
                {
                    RemoveView(mainView); 
                    DisposeViewRecursively(mainView);
                }
                if (waitView != null)
                {
                    RemoveView(waitView); 
                    DisposeViewRecursively(waitView);
                }
                if (mainBtnContainer != null)
                {
                    RemoveView(mainBtnContainer);
                    DisposeViewRecursively(mainBtnContainer);
                }
                //View elements
                waitView = null;
                // Clearing the widget references makes GetMainView create a new button container
                // on the next InitializeView, because it rebuilds only while mainButton is null.
                mainView = null;
                mainBtnContainer = null;
                mainBackground = null;
                mainButton = null;
                mainInvisibleButton = null;
                readInstructionHyperLinkTextView = null;
                instructionTextView = null;
                clientVersionTextView = null;
                networkStateTextView = null;
                deviceIpStateTextView = null;
                serverNetworkAddressTextView = null;
                serverNetworkPortTextView = null;
                appServerVersionTextView = null;
                appStatusTextView = null;
                appIdTextView = null;
                networkCheckBox = null;
                deviceIpCheckBox = null;
                serverNetworkAddressCheckBox = null;
                serverNetworkPortCheckBox = null;
                appStatusCheckBox = null;
                appIdCheckBox = null;
                _logArchiveIdTextView = null;
                _btnDefaultDraw = null;
                _currentCDData = null;
            }
            catch (Exception exc)
            {
                // Failures during teardown are only logged, so a partly disposed form can remain.
                // Later calls still pass the null checks above.
                Log.Write("Error in CDLocalDiagnosticView.DisposeForm: " + exc.Message, Log.LogType.Debug);
            }


            return true;
        }
        

        /// <summary>
        /// Builds both layouts but attaches neither of them. Reset runs first so that, on a repeat
        /// call, the old widgets are returned to defaults before the fields are replaced by the new
        /// ones. The wait layout's abort button is wired to OnClickAbortButton.
        /// </summary>
        public bool InitializeView()
        {
            ResetAllDataFromView();
            mainView = GetMainView();
            waitView = GetWaitView(OnClickAbortButton);
            return true;
        }

        /// <summary>
        ///     Вью подготовленный к ожиданию проведения диагностики
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public bool ShowWaitView(CancellationToken token)
        {
            // Clears everything attached to the form, then shows only the wait layout. The state
            // is set to Retry so that a press of the main button while waiting is read as a retry.
            // The token is not checked here.
            RemoveAllViews();
            currentState = ButtonClickState.Retry;
            if (mainView != null)
            {
                RemoveView(mainView);
            }
            //Назначаем новую вью
            AddView(waitView);
            Invalidate();
            return true;
        }

        /// <summary>
        ///     Установка знаений в основные вью (обработка токена и установки значений в поля)
        /// </summary>
        /// <param name="token"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool SetDiagnosticResultView(CancellationToken token, CDLocalResponse data)
        {
            // Local helper: it throws OperationCanceledException if the token is cancelled,
            // otherwise it runs the step with the captured token and data. The throw ends the
            // remaining steps and lands in the catch below.
            bool BreakIfCanceled(Action<CancellationToken, CDLocalResponse> action)
            {
                token.ThrowIfCancellationRequested();
                action?.Invoke(token, data);
                return true;
            }
            try
            {
                // Stored first, so the main button's Retry logic sees this response even if
                // cancellation cuts the filling short.
                _currentCDData = data;
                // Host, port, client version and app ID are written before any cancellation check.
                // A cancelled run therefore still keeps the host and port values that
                // SetAbortedDiagnosticdData writes again.
                SetRequiredViewData(data);
                // Order matters: common statuses, then local statuses, then the final verdict.
                // SetInstructionViews may overwrite checkboxes and texts set by the first two
                // steps (the all-ok branch ticks every row). If a step itself sees cancellation,
                // it shows the aborted state and returns; the next BreakIfCanceled then throws.
                BreakIfCanceled(SetCDCommonData);
                BreakIfCanceled(SetCDLocalData);
                BreakIfCanceled(SetInstructionViews);
                if (readInstructionHyperLinkTextView != null)
                {
                    readInstructionHyperLinkTextView.Enabled = false;
                    readInstructionHyperLinkTextView.Visibility = ViewStates.Gone;
                }
                // mainView is attached here without removing it first, so it must be detached when
                // this is called, as ShowWaitView leaves it.
                mainView.Invalidate();
                AddView(mainView);
                
            }
            catch (OperationCanceledException ex)
            {
                SetAbortedDiagnosticdData(CancellationToken.None, data);
                return false;
            }
            return true;
        }

        /// <summary>
        ///     Установка значений, при прерывании диагностики
        /// </summary>
        /// <param name="token"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool SetAbortedDiagnosticdData(CancellationToken token, CDLocalResponse data)
        {
            if (readInstructionHyperLinkTextView != null)
            {
                readInstructionHyperLinkTextView.Enabled = false;
                readInstructionHyperLinkTextView.Visibility = ViewStates.Gone;
            }
            
            // Reset runs before the values below are written, so highlights and ticks from a
            // partly applied result do not survive into the aborted screen.
            ResetAllDataFromView();
            FormStack.OwnerForm.SubTitle = ABORTED_TEXT;
            //Set main View
            RemoveView(mainView);
            AddView(mainView);
            // Kept for OnMainButtonClicked. If data is null, a later retry press is reported as
            // Done instead of Retry.
            _currentCDData = data;
            instructionTextView.Text = DIAGNOSTIC_ABORTED_TEXT;
            instructionTextView.SetTextColor(Color.ParseColor(BLACK_COLOR_HEX_STRING));
            
            if (data != null)
            {
                serverNetworkAddressTextView.Text = data.AppServerHost;
                serverNetworkPortTextView.Text = data.AppServerPort;
            }
            else
            {
                serverNetworkAddressTextView.Text = ABORTED_TEXT;
                serverNetworkPortTextView.Text = ABORTED_TEXT;
            }

            appServerVersionTextView.Text = ABORTED_TEXT;
            clientVersionTextView.Text = MainApp.ProgramVersion;
            networkStateTextView.Text = ABORTED_TEXT;
            deviceIpStateTextView.Text = ABORTED_TEXT;
            deviceIpStateTextView.Text = ABORTED_TEXT;
            appStatusTextView.Text = ABORTED_TEXT;
            appIdTextView.Text = ABORTED_TEXT;

            //SetMainButtonText
            mainButton.Text = TRY_AGAIN_TEXT;
            mainButton.SetTextColor(Color.White);
            SetColorMainButton(ORANGE_COLOR_HEX_STRING);
            
            //Установка состояния мейн-конопки
            currentState = ButtonClickState.Retry;
            return true;
        }

        /// <summary>
        ///     Установка вью после заввершения диагностики
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public bool SetViewAfterCompleteDiagnostic(CancellationToken token)
        {
            mainButton.Text = FIXED_TRY_AGAIN_TEXT;
            SetColorMainButton(ORANGE_COLOR_HEX_STRING);
            mainBackground.SetBackgroundColor(Color.White);
            readInstructionHyperLinkTextView.Visibility = ViewStates.Visible;
            mainButton.SetTextColor(Color.White);
            currentState = ButtonClickState.Retry;
            mainButton.Invalidate();
            readInstructionHyperLinkTextView.Enabled = true;
            readInstructionHyperLinkTextView.Visibility = ViewStates.Visible;
            // The handler is removed and then added, so repeated calls leave exactly one
            // subscription, and the hyperlink raises ReadInstructionHyperLinkText only once per
            // tap.
            readInstructionHyperLinkTextView.Click -= OnReadInstructionHyperLinkTextButtonClick;
            readInstructionHyperLinkTextView.Click += OnReadInstructionHyperLinkTextButtonClick;
            readInstructionHyperLinkTextView.Invalidate();
            mainView.Invalidate();
            return true;
        }

        /// <summary>
        /// DisposeForm runs before the base disposal, so handlers and child views are released
        /// while this form is still usable.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            DisposeForm();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Recolors the button's rounded background in place, which keeps its corner radius. If the
        /// background is not a GradientDrawable, the cast yields null and nothing changes.
        /// Color.ParseColor throws for a string that is not a valid color, such as one without the
        /// leading hash.
        /// </summary>
        private void SetColorMainButton(string clrHex)
        {
            var front = mainButton.Background as GradientDrawable;
            front?.SetColor(Color.ParseColor(clrHex));
        }

        /// <summary>
        ///     Работа на вью после проведения диагностики
        /// </summary>
        /// <param name="token"></param>
        /// <param name="data"></param>
        private void SetInstructionViews(CancellationToken token, CDLocalResponse data)
        {
            if (token.IsCancellationRequested)
            {
                SetAbortedDiagnosticdData(CancellationToken.None, data);
                return;
            }
            //Если у нас ожидаемая ошибка
            if (data.IsExpectedError)
            {
                CDViewHelper.HighlightTextViewText(instructionTextView, data.InstructionMessage);
                instructionTextView.SetTextColor(Color.ParseColor(data.InstructionHexColor));
                mainBackground.SetBackgroundColor(Color.Transparent);
                readInstructionHyperLinkTextView.Visibility = ViewStates.Gone;
                SetColorMainButton(data.ButtonHexColor);
                mainButton.SetAllCaps(false);
                mainButton.Text = data.ButtonText;
                mainButton.Invalidate();
                currentState = ButtonClickState.ReadInstruction;
                FormStack.OwnerForm.SubTitle = data.ErrorCode;
            }
            //Если все ок
            else if (string.IsNullOrEmpty(data.ExternalErrorMessage))
            {
                // Success: every row checkbox is ticked, whatever the earlier status steps showed.
                // The status row shows the Online text and the ID row shows the response's AppId.
                // The button turns green with the done text.
                CDViewHelper.HighlightTextViewText(instructionTextView, EVERYTHING_IS_OK_TEXT);
                instructionTextView.SetTextColor(CDViewHelper.DefaultWorkTextViewColor);
                networkCheckBox.Checked = true;
                deviceIpCheckBox.Checked = true;
                serverNetworkAddressCheckBox.Checked = true;
                serverNetworkPortCheckBox.Checked = true;
                appStatusCheckBox.Checked = true;
                appIdCheckBox.Checked = true;
                appStatusTextView.Text = ONLINE_TEXT;
                appIdTextView.Text = data.AppId;
                CDViewHelper.SetTextColorToView(appIdCheckBox, "#555454");
                CDViewHelper.SetTextColorToView(appIdTextView, "#555454");
                CDViewHelper.SetTextColorToView(appStatusCheckBox, "#555454");
                SetColorMainButton("#04634D");
                mainBackground.SetBackgroundColor(Color.Transparent);
                readInstructionHyperLinkTextView.Visibility = ViewStates.Gone;
                mainButton.SetTextColor(Color.White);
                mainButton.SetAllCaps(false);
                mainButton.Text = DONE_TEXT;
                mainButton.Invalidate();
                currentState = ButtonClickState.Done;
                FormStack.OwnerForm.SubTitle = CONNECTION_OK_TEXT;
            }
            //Иначе обрабатываем как фатальную ошибку
            else
            { 
                // Fatal error: the external message is shown in red and the app ID row is
                // highlighted. The subtitle uses ErrorCode, or the fatal code from the base form
                // when ErrorCode is empty.
                CDViewHelper.HighlightTextViewText(instructionTextView, data.ExternalErrorMessage);
                instructionTextView.SetTextColor(Color.ParseColor(RED_COLOR));
                CDViewHelper.HighlightCheckBoxText(appIdCheckBox);
                CDViewHelper.HighlightTextViewText(appIdTextView, data.AppId);
                FormStack.OwnerForm.SubTitle = string.IsNullOrEmpty(data.ErrorCode) ? FATAL_ERROR_CODE : data.ErrorCode;
                mainButton.Text = CONTACT_SUPPORT_TEXT;
                SetColorMainButton(ORANGE_COLOR_HEX_STRING);
                mainBackground.SetBackgroundColor(Color.Transparent);
                readInstructionHyperLinkTextView.Visibility = ViewStates.Gone;
                mainButton.SetTextColor(Color.White);
                currentState = ButtonClickState.ReadInstruction;
                // After the highlight the ID text is data.AppId. For example, AppId null or empty
                // gives an empty text view, so ERROR_TEXT is shown instead of a blank value.
                if ((string.IsNullOrEmpty(appIdTextView.Text) || string.IsNullOrEmpty(data.AppId)))
                {
                    appIdTextView.Text = ERROR_TEXT;
                }
                CDViewHelper.SetTextColorToView(appIdCheckBox, "#555454");
                CDViewHelper.SetTextColorToView(appIdTextView, "#555454");
                CDViewHelper.HighlightTextView(appIdTextView);
                CDViewHelper.ApplyFocusResource(appIdCheckBox);
            }
        }

        /// <summary>
        ///     Установка тукущих данных клиента
        /// </summary>
        /// <param name="token"></param>
        /// <param name="data"></param>
        private void SetCDCommonData(CancellationToken token, CDLocalResponse data)
        {


            foreach (var status in data.Statuses)
            {
                // Cancellation is checked once per status. When it is seen, the aborted state is
                // shown and the remaining statuses are skipped.
                if (token.IsCancellationRequested)
                {
                    SetAbortedDiagnosticdData(CancellationToken.None, data);
                    return;
                }
                Log.Write($"CD status = '{status.Key}'", Log.LogType.Debug);
                var texts = status.Value.Texts;
                // Missing texts turn into the placeholder. For example, Texts ["1.2", "3.4"] gives
                // errorText "1.2" and subErrorText "3.4"; Texts ["1.2"] gives subErrorText "-";
                // Texts null or ["", "x"] gives errorText "-".
                var firstWord = texts?.FirstOrDefault();
                var errorText = string.IsNullOrEmpty(firstWord) ? EMPTY_TEXT : firstWord;
                var secondText = texts != null && texts.Length >= 2 ? texts[1] : null;
                var subErrorText = string.IsNullOrEmpty(secondText) ? EMPTY_TEXT : secondText;
                switch (status.Key)
                {
                    case CDCommonStatus.NotConnectedToNetwork:
                        // Besides highlighting the network row, this clears the _haveNetwork flag.
                        // It also puts the first text into the server version view, not the
                        // network view.
                        _haveNetwork = false;
                        appServerVersionTextView.Text = errorText;
                        CDViewHelper.SetTextColorToView(networkStateTextView, "#555454");
                        CDViewHelper.HighlightTextViewText(networkStateTextView, subErrorText);
                        CDViewHelper.HighlightCheckBoxText(networkCheckBox);
                        CDViewHelper.SetTextColorToView(networkCheckBox, "#555454");
                        CDViewHelper.ApplyFocusResource(networkCheckBox);
                        break;

                    case CDCommonStatus.ConnectToNetworkOk:
                        CDViewHelper.SetTextColorToView(networkCheckBox, "#555454");
                        networkCheckBox.Checked = true;
                        CDViewHelper.SetTextColorToView(networkStateTextView, "#555454");
                        networkStateTextView.Text = errorText;
                        break;

                    case CDCommonStatus.GetDeviceIpAddressFailed:
                        CDViewHelper.SetTextColorToView(deviceIpStateTextView, "#555454");
                        CDViewHelper.HighlightTextViewText(deviceIpStateTextView, errorText);
                        CDViewHelper.SetTextColorToView(deviceIpCheckBox, "#555454");
                        CDViewHelper.HighlightCheckBoxText(deviceIpCheckBox);
                        CDViewHelper.ApplyFocusResource(deviceIpCheckBox);
                        break;

                    case CDCommonStatus.GetDeviceIpAddressOk:
                        CDViewHelper.SetTextColorToView(deviceIpStateTextView, "#555454");
                        deviceIpStateTextView.Text = errorText;
                        CDViewHelper.SetTextColorToView(deviceIpCheckBox, "#555454");
                        deviceIpCheckBox.Checked = true;
                        break;

                    case CDCommonStatus.VersionCompatibleOk:
                        // With two texts the first is the server version and the second the client
                        // version. With fewer texts both views show the same errorText, for
                        // example "-" when Texts is null.
                        if (texts != null && texts.Length >= 2)
                        {
                            appServerVersionTextView.Text = texts[0];
                            clientVersionTextView.Text = texts[1];
                        }
                        else
                        {
                            appServerVersionTextView.Text = errorText;
                            clientVersionTextView.Text = errorText;
                        }
                        break;

                    case CDCommonStatus.VersionCompatibleLicenseProblem:
                        CDViewHelper.SetTextColorToView(appServerVersionTextView, "#555454");
                        // Unlike the update cases below, HighlightTextView is used here and the
                        // text is left as it is; a message box from the status's parameters
                        // follows.
                        CDViewHelper.HighlightTextView(appServerVersionTextView);
                        CDViewHelper.SetTextColorToView(clientVersionTextView, "#555454");
                        CDViewHelper.HighlightTextView(clientVersionTextView);
                        ShowMessage(status.Value.MessageBoxParameters);
                        break;

                    case CDCommonStatus.VersionCompatibleUpdateClientToServer:
                        CDViewHelper.SetTextColorToView(appServerVersionTextView, "#555454");
                        // Each version view is re-highlighted with its current text, so the values
                        // written by an earlier status stay but are marked.
                        CDViewHelper.HighlightTextViewText(appServerVersionTextView, appServerVersionTextView.Text);
                        CDViewHelper.SetTextColorToView(clientVersionTextView, "#555454");
                        CDViewHelper.HighlightTextViewText(clientVersionTextView, clientVersionTextView.Text);
                        ShowMessage(status.Value.MessageBoxParameters);
                        break;

                    case CDCommonStatus.VersionCompatibleRemoveForInstallClient:
                        ShowMessage(status.Value.MessageBoxParameters);
                        break;

                    case CDCommonStatus.VersionCompatibleNotOk:
                    case CDCommonStatus.VersionCompatibleLowServerVersion:
                        CDViewHelper.SetTextColorToView(appServerVersionTextView, "#555454");
                        CDViewHelper.HighlightTextViewText(appServerVersionTextView, appServerVersionTextView.Text);
                        CDViewHelper.SetTextColorToView(clientVersionTextView, "#555454");
                        CDViewHelper.HighlightTextViewText(clientVersionTextView, clientVersionTextView.Text);
                        ShowMessage(status.Value.MessageBoxParameters);
                        break;

                    case CDCommonStatus.VersionCompatibleCannotUpdateOffline:
                        ShowMessage(status.Value.MessageBoxParameters);
                        break;

                    case CDCommonStatus.AppIdOk:
                        // Here the first text goes to the server version view and the second to
                        // the app ID view, and the ID row is ticked.
                        appServerVersionTextView.Text = errorText;
                        CDViewHelper.SetTextColorToView(appIdTextView, "#555454");
                        appIdTextView.Text = subErrorText;
                        CDViewHelper.SetTextColorToView(appIdCheckBox, "#555454");
                        appIdCheckBox.Checked = true;
                        break;

                    case CDCommonStatus.AppIdNotOk:
                        appServerVersionTextView.Text = errorText;
                        CDViewHelper.SetTextColorToView(appIdCheckBox, "#555454");
                        CDViewHelper.HighlightCheckBoxText(appIdCheckBox);
                        CDViewHelper.SetTextColorToView(appIdTextView, "#555454");
                        CDViewHelper.HighlightTextViewText(appIdTextView, subErrorText);
                        CDViewHelper.HighlightTextView(appIdTextView);
                        CDViewHelper.ApplyFocusResource(appIdCheckBox);
                        break;

                    case CDCommonStatus.ConfigurationForLater:
                        ShowMessage(status.Value.MessageBoxParameters);
                        break;

                    case CDCommonStatus.InstallAnotherApplication:
                        appServerVersionTextView.Text = errorText;
                        ShowMessage(status.Value.MessageBoxParameters);
                        break;
                    case CDCommonStatus.RunAnotherApplication:
                        // Runs the delegate carried by the status. It runs on the calling thread
                        // in the middle of filling the view, and any exception it throws is not
                        // caught here unless it is a cancellation.
                        status.Value.MethodToExecute();
                        break;
                    default:
                        // Unknown keys only log a warning, so new status values leave the view
                        // unchanged instead of failing.
                        Log.Write($"Unknown CD status '{status.Key}'", Log.LogType.Warning);
                        break;
                }
            }
        }

        /// <summary>
        ///     Установка данных полученных из локального аппликатора
        /// </summary>
        /// <param name="token"></param>
        /// <param name="data"></param>
        private void SetCDLocalData(CancellationToken token, CDLocalResponse data)
        {
            foreach (var status in data.InternalStatuses)
            {
                if (token.IsCancellationRequested)
                {
                    SetAbortedDiagnosticdData(CancellationToken.None, data);
                    return;
                }
                switch (status.Key)
                {
                    case CDLocalStatus.HostNotInAnySubnet:
                        // The value must contain SEPARATOR and split into exactly two parts: the
                        // device IP text and the host details. For example, "A" + SEPARATOR + "B"
                        // is handled, while a value with no separator or with three parts is
                        // ignored.
                        if (status.Value.Contains(SEPARATOR))
                        { 
                            var splitedData = status.Value.Split(SEPARATOR);
                            if (splitedData.Length == 2)
                            {
                                CDViewHelper.SetTextColorToView(deviceIpStateTextView, "#555454");
                                CDViewHelper.HighlightTextViewText(deviceIpStateTextView, splitedData[0]);
                                CDViewHelper.HighlightCheckBoxText(deviceIpCheckBox);

                                // The address checkbox is ticked and also highlighted, which marks
                                // the row as reached but not matching the subnet of the device.
                                serverNetworkAddressCheckBox.Checked = true;
                                CDViewHelper.SetTextColorToView(serverNetworkAddressCheckBox, "#555454");
                                CDViewHelper.HighlightCheckBoxText(serverNetworkAddressCheckBox);

                                CDViewHelper.SetTextColorToView(serverNetworkAddressTextView, "#555454");
                                CDViewHelper.HighlightTextView(serverNetworkAddressTextView);
                                var splitedHostStatus = new System.Text.StringBuilder();
                                // The host part is split into lines. For example, "a" +
                                // PARAMS_SEPARATOR + "b" gives "a\nb\n", each item followed by a
                                // newline. A host part without the separator goes through
                                // AppendLine, so it also ends with one newline.
                                if (splitedData[1].Contains(PARAMS_SEPARATOR))
                                {
                                    var splitedHostStatusArray = splitedData[1].Split(PARAMS_SEPARATOR);
                                    bool splitNeeded = splitedHostStatusArray.Length > 1;
                                    foreach (var data1 in splitedHostStatusArray)
                                    {
                                        if (splitNeeded)
                                        {
                                            splitedHostStatus.Append(data1 + Environment.NewLine);
                                        }
                                        else
                                        {
                                            splitedHostStatus.Append(data1);
                                        }
                                    }
                                }
                                else
                                {
                                    splitedHostStatus.AppendLine(splitedData[1]);
                                }
                                CDViewHelper.SetTextColorToView(serverNetworkAddressTextView, "#555454");
                                CDViewHelper.HighlightTextViewText(serverNetworkAddressTextView, splitedHostStatus.ToString());
                                
                                // Focus goes to the device IP row, not the server address row,
                                // although both rows are highlighted.
                                CDViewHelper.ApplyFocusResource(deviceIpCheckBox);
                            }
                        }
                        break;
                    case CDLocalStatus.AppServerAddressNotOk:
                        var bindingErrors = new System.Text.StringBuilder();
                        // Binding errors are joined one per line in the same way. For example,
                        // "e1" + PARAMS_SEPARATOR + "e2" gives "e1\ne2\n". A value without the
                        // separator is shown as it is, with no trailing newline.
                        if (status.Value.Contains(PARAMS_SEPARATOR))
                        {
                            var splitedData = status.Value.Split(PARAMS_SEPARATOR);
                            //Проверяем у массива ошибок
                            if (splitedData.Length > 0)
                            {
                                var splitNeeded = splitedData.Length > 1;
                                foreach (var bindingError in splitedData)
                                {
                                    if (splitNeeded)
                                    {
                                        bindingErrors.Append(bindingError + Environment.NewLine);
                                    }
                                    else
                                    {
                                        bindingErrors.Append(bindingError);
                                    }
                                }
                            }
                        }
                        else
                        {
                            bindingErrors.Append(status.Value);
                        }
                        CDViewHelper.SetTextColorToView(serverNetworkAddressTextView, "#555454");
                        CDViewHelper.HighlightTextViewText(serverNetworkAddressTextView, bindingErrors.ToString());
                        
                        CDViewHelper.SetTextColorToView(serverNetworkAddressCheckBox, "#555454");
                        CDViewHelper.HighlightCheckBoxText(serverNetworkAddressCheckBox);
                        CDViewHelper.ApplyFocusResource(serverNetworkAddressCheckBox);
                        break;

                    case CDLocalStatus.AppServerAddressOk:
                        Uri uriValue = new Uri("tcp://" + status.Value);
                        CDViewHelper.SetTextColorToView(serverNetworkAddressTextView, "#555454");
                        serverNetworkAddressTextView.Text = uriValue.Host;
                        CDViewHelper.SetTextColorToView(serverNetworkAddressCheckBox, "#555454");
                        serverNetworkAddressCheckBox.Checked = true;
                        break;

                    case CDLocalStatus.AppServerPortAvailable:
                        CDViewHelper.SetTextColorToView(serverNetworkPortCheckBox, "#555454");
                        serverNetworkPortCheckBox.Checked = true;
                        CDViewHelper.SetTextColorToView(serverNetworkPortTextView, "#555454");
                        serverNetworkPortTextView.Text = status.Value;
                        break;
                    case CDLocalStatus.AppServerPortNotAvailable:
                        CDViewHelper.SetTextColorToView(serverNetworkPortCheckBox, "#555454");
                        CDViewHelper.HighlightCheckBoxText(serverNetworkPortCheckBox);
                        CDViewHelper.SetTextColorToView(serverNetworkPortTextView, "#555454");
                        CDViewHelper.HighlightTextViewText(serverNetworkPortTextView, status.Value);
                        CDViewHelper.ApplyFocusResource(serverNetworkPortCheckBox);
                        break;

                    case CDLocalStatus.AppNotOk:
                        // Same two-part rule as HostNotInAnySubnet: the first part becomes the
                        // server version text and the second the highlighted app status. Values
                        // without exactly one separator are ignored.
                        if (status.Value.Contains(SEPARATOR))
                        {
                            var splitedData = status.Value.Split(SEPARATOR);
                            if (splitedData.Length == 2)
                            {
                                appServerVersionTextView.Text = splitedData[0];
                                CDViewHelper.SetTextColorToView(appStatusTextView, "#555454");
                                CDViewHelper.HighlightTextViewText(appStatusTextView, splitedData[1]);
                                CDViewHelper.SetTextColorToView(appStatusCheckBox, "#555454");
                                CDViewHelper.HighlightCheckBoxText(appStatusCheckBox);
                                CDViewHelper.ApplyFocusResource(appStatusCheckBox);
                            }
                        }
                        break;

                    // AppOk and AppStatusOk are handled the same way: the value is shown as the
                    // status and the status row is ticked.
                    case CDLocalStatus.AppOk:
                        CDViewHelper.SetTextColorToView(appStatusTextView, "#555454");
                        appStatusTextView.Text = status.Value;
                        CDViewHelper.SetTextColorToView(appStatusCheckBox, "#555454");
                        appStatusCheckBox.Checked = true;
                        break;

                    case CDLocalStatus.AppStatusOk:
                        CDViewHelper.SetTextColorToView(appStatusTextView, "#555454");
                        appStatusTextView.Text = status.Value;
                        CDViewHelper.SetTextColorToView(appStatusCheckBox, "#555454");
                        appStatusCheckBox.Checked = true;
                        break;
                    case CDLocalStatus.AppUnauthorize:
                        CDViewHelper.SetTextColorToView(appStatusTextView, "#555454");
                        CDViewHelper.HighlightTextViewText(appStatusTextView, status.Value);
                        CDViewHelper.SetTextColorToView(appStatusCheckBox, "#555454");
                        CDViewHelper.HighlightCheckBoxText(appStatusCheckBox);
                        CDViewHelper.ApplyFocusResource(appStatusCheckBox);
                        break;
                    case CDLocalStatus.AppGuidInvalid:
                        break;
                    case CDLocalStatus.AppGuidOk:
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        ///     Запись данных хоста и др. значений, которые используются в методе в перменные
        /// </summary>
        /// <param name="data"></param>
        private void SetRequiredViewData(CDLocalResponse data)
        {
            serverNetworkAddressTextView.Text = data.AppServerHost;
            serverNetworkPortTextView.Text = data.AppServerPort;
            clientVersionTextView.Text = MainApp.ProgramVersion;
            //Prevent from wiping data on adb lifehack
            if (string.IsNullOrEmpty(appIdTextView.Text) || !string.IsNullOrEmpty(data.AppId)) {
                appIdTextView.Text = data.AppId;
            }
        }
        
        /// <summary>
        ///     Событие кнопки, непосредственно MainButton
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMainButtonClicked(object sender, EventArgs e)
        {
            switch (currentState)
            {
                case ButtonClickState.Retry:
                    //Проверяем на то, если CD данные пустые или были критические данные, то нам необходимо выходить
                    if (_currentCDData == null || _currentCDData.NeedExitFromDiagnostic)
                    {
                        MainButtonClicked?.Invoke(ButtonClickState.Done);
                    }
                    else
                    {
                        MainButtonClicked?.Invoke(ButtonClickState.Retry);
                    }
                    break;
                case ButtonClickState.Return:
                    //Если только вернулись из чтения, то наш сабстейт сменяется ниже и состояние кнопки - Retry
                    MainButtonClicked?.Invoke(ButtonClickState.Retry);
                    break;
                case ButtonClickState.Done:
                    MainButtonClicked?.Invoke(ButtonClickState.Done);
                    break;
                case ButtonClickState.Exit:
                    MainButtonClicked?.Invoke(ButtonClickState.Exit);
                    break;
                case ButtonClickState.ReadInstruction:
                    MainButtonClicked?.Invoke(ButtonClickState.ReadInstruction);
                    break;
                case ButtonClickState.ReadInstructionHyperLinkText:
                    MainButtonClicked?.Invoke(ButtonClickState.ReadInstructionHyperLinkText);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        ///     Событие кнопки, когда все гет сломалось
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnClickAbortButton(object sender, EventArgs e)
        {
            WaitViewMainButtonClicked?.Invoke(sender, e);
        }

        /// <summary>
        ///     Просто нажата кнопка
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnReadInstructionHyperLinkTextButtonClick(object sender, EventArgs e)
        {
            MainButtonClicked?.Invoke(ButtonClickState.ReadInstructionHyperLinkText);
        }

        #region SettingsViewsLayout
        /// <summary>
        /// Builds the result screen top to bottom: a scroll area with the verdict card and the
        /// parameter rows, followed by the button container. Shared sizes in CDViewHelper are
        /// computed on the first build only. The button container is created only while mainButton
        /// is null, so a second call without DisposeForm reuses the old container and its wiring.
        /// </summary>
        private LinearLayout GetMainView()
        {
            if (!CDViewHelper.ViewMarginsInitialized)
            {
                CDViewHelper.InitializeViewSizes();
            }
            LinearLayout mainView = GetMainLinearLayout();
            var mainViewParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            FrameLayout frameBody = GetFrameElement();
            LinearLayout paramCheckerBody = GetParamCheckerElement();
            ScrollView bodyView = GetScrollView();
            LinearLayout scrollLayout = GetScrollViewLayout();
            // A ScrollView accepts only one direct child, so the card and the parameter block are
            // wrapped in one vertical layout first.
            scrollLayout.AddView(frameBody);
            scrollLayout.AddView(paramCheckerBody);
            bodyView.AddView(scrollLayout);

            //Создаем главную кнопку
            if (mainButton == null)
            {
                mainBtnContainer = GetMainButton();
                // Removing before adding keeps a single subscription on the transparent button
                // even if this code runs again on the same instance.
                mainInvisibleButton.Click -= OnMainButtonClicked;
                mainInvisibleButton.Click += OnMainButtonClicked;

            }
            // Width 0.5 of the screen width, for example 540 px on a 1080 px wide screen.
            RelativeLayout.LayoutParams mainButtonParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, (int)(Resources.DisplayMetrics.WidthPixels * 0.5f));
            mainButtonParams.AddRule(LayoutRules.AlignParentBottom);
            mainView.AddView(bodyView);
            (mainBtnContainer.Parent as ViewGroup)?.RemoveView(mainBtnContainer);
            mainView.AddView(mainBtnContainer);

            return mainView;
        }

        /// <summary>
        /// Builds the gray parameter panel from three sections added in this order: this device,
        /// the app server and the app. The local builders assign the row widgets to the form's
        /// fields as they create them, so the Set methods can find them afterwards.
        /// </summary>
        private LinearLayout GetParamCheckerElement()
        {
            // Captured by the local functions. It is assigned only after GetDeviceLinearLayout
            // returns, and GetAlnotorAppServerLinearLayout reads it, so the call order below must
            // not change.
            LinearLayout deviceLinearLayout;

            LinearLayout GetParamCheckerLayout()
            {
                LinearLayout mainLinearLayout = new LinearLayout(Context);
                // The same side padding is used on left and right, and the same top margin value
                // is used above and below.
                mainLinearLayout.SetPadding(CDViewHelper.LeftRightPadLinearParam, CDViewHelper.TopMarLinearParam, CDViewHelper.LeftRightPadLinearParam, CDViewHelper.TopMarLinearParam);
                LinearLayout.LayoutParams mainLinearLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                mainLinearLayout.LayoutParameters = mainLinearLayoutParams;
                mainLinearLayout.Orientation = Orientation.Vertical;
                mainLinearLayout.SetBackgroundColor(Color.ParseColor("#F3F3F3"));
                return mainLinearLayout;
            }

            // Device section: a header with the "This device" label and the client version on the
            // right, then the network row and the device IP row. Each row pairs a checkbox with a
            // value text that fills the rest of the width and is aligned to the end.
            LinearLayout GetDeviceLinearLayout()
            {
                LinearLayout mainLinearLayout = new LinearLayout(Context);
                LinearLayout.LayoutParams mainLinearLayoutParams =
                    new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                mainLinearLayout.LayoutParameters = mainLinearLayoutParams;
                mainLinearLayout.Orientation = Orientation.Vertical;

                LinearLayout headerView = new LinearLayout(Context);
                mainLinearLayoutParams =
                    new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                mainLinearLayout.LayoutParameters = mainLinearLayoutParams;
                headerView.Orientation = Orientation.Horizontal;

                //Блок для хидеора (This device, client version)
                TextView deviceInfoTextView = new TextView(Context);
                mainLinearLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                deviceInfoTextView.LayoutParameters = mainLinearLayoutParams;
                deviceInfoTextView.Text = Alnotor.LR.Get("This device");
                deviceInfoTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                deviceInfoTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                headerView.AddView(deviceInfoTextView);

                clientVersionTextView = new TextView(Context);
                mainLinearLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                clientVersionTextView.LayoutParameters = mainLinearLayoutParams;
                clientVersionTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                clientVersionTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                clientVersionTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
                headerView.AddView(clientVersionTextView);

                mainLinearLayout.AddView(headerView);

                //Работа с блоком для сети
                LinearLayout networkParamLayout = new LinearLayout(Context);
                mainLinearLayoutParams =
                    new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                mainLinearLayoutParams.SetMargins(0, CDViewHelper.PadBetweenHeaderAndParams, 0, 0);
                networkParamLayout.LayoutParameters = mainLinearLayoutParams;
                networkParamLayout.Orientation = Orientation.Horizontal;

                var networkParamView = new CheckBox(Context);
                networkParamView.Clickable = false;
                mainLinearLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
                networkParamView.LayoutParameters = mainLinearLayoutParams;
                networkParamView.Text = Alnotor.LR.Get("Network (Wi-Fi, mobile)");
                networkParamView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                // The checkbox image is a state list: the negated attribute matches the unchecked
                // state and the plain one the checked state, so setting Checked in code switches
                // the picture.
                var uncheckedNetworkDrawable = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.uncheked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
                var checkedNetworkDrawable = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.checked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
                var networkStateList = new StateListDrawable();
                networkStateList.AddState(new[] { -Android.Resource.Attribute.StateChecked }, uncheckedNetworkDrawable);
                networkStateList.AddState(new[] { Android.Resource.Attribute.StateChecked }, checkedNetworkDrawable);
                networkParamView.SetButtonDrawable(networkStateList);
                networkParamView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                networkParamView.SetPadding(CDViewHelper.PadBetweenCheckBoxAndText, 0, 0, 0);
                networkParamLayout.AddView(networkParamView);
                networkCheckBox = networkParamView;
                networkStateTextView = new TextView(Context);
                mainLinearLayoutParams =
                    new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                networkStateTextView.LayoutParameters = mainLinearLayoutParams;
                networkStateTextView.Text = EMPTY_TEXT;
                networkStateTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                networkStateTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
                networkStateTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                networkParamLayout.AddView(networkStateTextView);
                mainLinearLayout.AddView(networkParamLayout);

                //Блок с Device IP адресом
                LinearLayout deviceIpLayout = new LinearLayout(Context);
                mainLinearLayoutParams =
                    new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                mainLinearLayoutParams.SetMargins(0, CDViewHelper.PadBetweenParams, 0, 0);
                deviceIpLayout.LayoutParameters = mainLinearLayoutParams;
                deviceIpLayout.Orientation = Orientation.Horizontal;

                var deviceIpCheckBoxView = new CheckBox(Context);
                deviceIpCheckBoxView.Clickable = false;
                deviceIpCheckBoxView.SetPadding(CDViewHelper.PadBetweenCheckBoxAndText, 0, 0, 0);
                mainLinearLayoutParams =
                    new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
                deviceIpCheckBoxView.LayoutParameters = mainLinearLayoutParams;
                deviceIpCheckBoxView.Text = Alnotor.LR.Get("Device IP address");
                deviceIpCheckBoxView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                deviceIpCheckBoxView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                uncheckedNetworkDrawable = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.uncheked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
                checkedNetworkDrawable = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.checked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
                networkStateList = new StateListDrawable();
                networkStateList.AddState(new[] { -Android.Resource.Attribute.StateChecked }, uncheckedNetworkDrawable);
                networkStateList.AddState(new[] { Android.Resource.Attribute.StateChecked }, checkedNetworkDrawable);
                deviceIpCheckBoxView.SetButtonDrawable(networkStateList);
                deviceIpCheckBox = deviceIpCheckBoxView;
                deviceIpLayout.AddView(deviceIpCheckBoxView);

                // The IP value starts in the gray color from the base form, while the other value
                // texts use the default text color.
                TextView deviceIpTextView = new TextView(Context);
                mainLinearLayoutParams =
                    new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                deviceIpTextView.LayoutParameters = mainLinearLayoutParams;
                deviceIpTextView.Text = EMPTY_TEXT;
                deviceIpTextView.SetTextColor(Color.ParseColor(GRAY_COLOR_HEX_STRING));
                deviceIpTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
                deviceIpTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                deviceIpLayout.AddView(deviceIpTextView);
                deviceIpStateTextView = deviceIpTextView;
                mainLinearLayout.AddView(deviceIpLayout);

                return mainLinearLayout;
            }

            // App server section: a header with the server version on the right, then the address
            // row and the port row. The address row has WeightSum 100, which splits the width 40
            // for the checkbox and 60 for the address text.
            LinearLayout GetAlnotorAppServerLinearLayout()
            {
                LinearLayout alnotorAppServerLinearLayout = new LinearLayout(Context);
                LinearLayout.LayoutParams linearLayoutParams =
                    new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                linearLayoutParams.SetMargins(0, CDViewHelper.PadBeetwenParamBlock, 0, 0);
                alnotorAppServerLinearLayout.LayoutParameters = linearLayoutParams;
                alnotorAppServerLinearLayout.Orientation = Orientation.Vertical;

                LinearLayout beloningHeaderLinearLayout = new LinearLayout(Context);
                linearLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                deviceLinearLayout.LayoutParameters = linearLayoutParams;
                beloningHeaderLinearLayout.Orientation = Orientation.Horizontal;

                TextView beloningHeaderTextView = new TextView(Context);
                linearLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                beloningHeaderTextView.LayoutParameters = linearLayoutParams;
                beloningHeaderTextView.Text = Alnotor.LR.Get("Alnotor App Server");
                beloningHeaderTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                beloningHeaderTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                beloningHeaderLinearLayout.AddView(beloningHeaderTextView);

                TextView appServerVersionView = new TextView(Context);
                linearLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                appServerVersionView.LayoutParameters = linearLayoutParams;
                appServerVersionView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                appServerVersionView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                appServerVersionView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
                appServerVersionTextView = appServerVersionView;
                beloningHeaderLinearLayout.AddView(appServerVersionView);
                alnotorAppServerLinearLayout.AddView(beloningHeaderLinearLayout);

                LinearLayout serverIpLayout = new LinearLayout(Context);
                linearLayoutParams =
                    new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                linearLayoutParams.SetMargins(0, CDViewHelper.PadBetweenHeaderAndParams, 0, 0);
                serverIpLayout.LayoutParameters = linearLayoutParams;
                serverIpLayout.Orientation = Orientation.Horizontal;
                serverIpLayout.WeightSum = 100;

                var serverAddressCheckBox = new CheckBox(Context);
                serverAddressCheckBox.Clickable = false;
                serverAddressCheckBox.SetPadding(CDViewHelper.PadBetweenCheckBoxAndText, 0, 0, 0);
                linearLayoutParams =
                    new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)
                    {
                        Weight = 40
                    };
                serverAddressCheckBox.LayoutParameters = linearLayoutParams;
                serverAddressCheckBox.Text = Alnotor.LR.Get("Server network address");
                serverAddressCheckBox.SetTextColor(CDViewHelper.DefaultTextViewColor);
                serverAddressCheckBox.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                // Unlike the device section, these drawables are loaded without a theme argument.
                var uncheckedNetworkDrawable = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.uncheked_diagnosticform_checkbox);
                var checkedNetworkDrawable = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.checked_diagnosticform_checkbox);
                var networkStateList = new StateListDrawable();
                networkStateList.AddState(new[] { -Android.Resource.Attribute.StateChecked }, uncheckedNetworkDrawable);
                networkStateList.AddState(new[] { Android.Resource.Attribute.StateChecked }, checkedNetworkDrawable);
                serverAddressCheckBox.SetButtonDrawable(networkStateList);
                serverNetworkAddressCheckBox = serverAddressCheckBox;
                serverIpLayout.AddView(serverAddressCheckBox);
                serverNetworkAddressTextView = new TextView(Context);
                linearLayoutParams =
                    new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)
                    {
                        Weight = 60
                    };

                serverNetworkAddressTextView.LayoutParameters = linearLayoutParams;
                serverNetworkAddressTextView.Text = EMPTY_TEXT;
                serverNetworkAddressTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                serverNetworkAddressTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
                serverNetworkAddressTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                serverIpLayout.AddView(serverNetworkAddressTextView);

                LinearLayout serverPortLayout = new LinearLayout(Context);
                linearLayoutParams =
                    new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                linearLayoutParams.SetMargins(0, CDViewHelper.PadBetweenParams, 0, 0);
                serverPortLayout.LayoutParameters = linearLayoutParams;
                serverPortLayout.Orientation = Orientation.Horizontal;

                var serverPortCheckBoxView = new CheckBox(Context);
                serverPortCheckBoxView.Clickable = false;
                linearLayoutParams =
                    new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
                serverPortCheckBoxView.LayoutParameters = linearLayoutParams;
                serverPortCheckBoxView.Text = Alnotor.LR.Get("Server network port");
                serverPortCheckBoxView.SetPadding(CDViewHelper.PadBetweenCheckBoxAndText, 0, 0, 0);
                serverPortCheckBoxView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                serverPortCheckBoxView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                uncheckedNetworkDrawable = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.uncheked_diagnosticform_checkbox);
                checkedNetworkDrawable = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.checked_diagnosticform_checkbox);
                networkStateList = new StateListDrawable();
                networkStateList.AddState(new[] { -Android.Resource.Attribute.StateChecked }, uncheckedNetworkDrawable);
                networkStateList.AddState(new[] { Android.Resource.Attribute.StateChecked }, checkedNetworkDrawable);
                serverPortCheckBoxView.SetButtonDrawable(networkStateList);
                serverPortLayout.AddView(serverPortCheckBoxView);
                serverNetworkPortCheckBox = serverPortCheckBoxView;
                serverNetworkPortTextView = new TextView(Context);
                linearLayoutParams =
                    new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                serverNetworkPortTextView.LayoutParameters = linearLayoutParams;
                serverNetworkPortTextView.Text = EMPTY_TEXT;
                serverNetworkPortTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                serverNetworkPortTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
                serverNetworkPortTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                serverPortLayout.AddView(serverNetworkPortTextView);
                alnotorAppServerLinearLayout.AddView(serverIpLayout);
                alnotorAppServerLinearLayout.AddView(serverPortLayout);

                return alnotorAppServerLinearLayout;
            }

            // App section: a header, a status row and an app ID row. The ID row has WeightSum 100
            // and gives 50 to the checkbox and 50 to the ID text, so a long ID takes at most half
            // the width.
            LinearLayout GetAlnotorAppLinearLayout()
            {
                LinearLayout alnotorAppLinearLayout = new LinearLayout(Context);
                LinearLayout.LayoutParams linearLayoutParams =
                    new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                alnotorAppLinearLayout.LayoutParameters = linearLayoutParams;
                alnotorAppLinearLayout.Orientation = Orientation.Vertical;
                alnotorAppLinearLayout.SetPadding(0, CDViewHelper.PadBeetwenParamBlock, 0, 0);
                TextView alnotorAppHeaderTextView = new TextView(Context);
                linearLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                alnotorAppHeaderTextView.LayoutParameters = linearLayoutParams;
                alnotorAppHeaderTextView.Text = Alnotor.LR.Get("Alnotor App");
                alnotorAppHeaderTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                alnotorAppHeaderTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                alnotorAppLinearLayout.AddView(alnotorAppHeaderTextView);

                LinearLayout statusCheckerLinearLayout = new LinearLayout(Context);
                linearLayoutParams =
                    new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                statusCheckerLinearLayout.SetPadding(0, CDViewHelper.PadBetweenHeaderAndParams, 0, 0);
                statusCheckerLinearLayout.LayoutParameters = linearLayoutParams;
                statusCheckerLinearLayout.Orientation = Orientation.Horizontal;

                CheckBox statusCheckBox = new CheckBox(Context);
                //Убираем возможность нажатия на кнопочку
                statusCheckBox.Clickable = false;
                linearLayoutParams =
                    new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
                statusCheckBox.LayoutParameters = linearLayoutParams;
                statusCheckBox.Text = Alnotor.LR.Get($"Status{string.Empty}");
                statusCheckBox.SetTextColor(CDViewHelper.DefaultTextViewColor);
                statusCheckBox.SetPadding(CDViewHelper.PadBetweenCheckBoxAndText, 0, 0, 0);
                statusCheckBox.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                var uncheckedNetworkDrawable = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.uncheked_diagnosticform_checkbox);
                var checkedNetworkDrawable = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.checked_diagnosticform_checkbox);
                StateListDrawable networkStateList = new StateListDrawable();
                networkStateList.AddState(new[] { -Android.Resource.Attribute.StateChecked }, uncheckedNetworkDrawable);
                networkStateList.AddState(new[] { Android.Resource.Attribute.StateChecked }, checkedNetworkDrawable);
                statusCheckBox.SetButtonDrawable(networkStateList);
                // Taken after SetButtonDrawable, so it holds the state-list drawable built just
                // above.
                _btnDefaultDraw = statusCheckBox.ButtonDrawable;
                statusCheckerLinearLayout.AddView(statusCheckBox);
                appStatusCheckBox = statusCheckBox;

                TextView statusTextView = new TextView(Context);
                linearLayoutParams =
                    new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                statusTextView.LayoutParameters = linearLayoutParams;
                statusTextView.Text = EMPTY_TEXT;
                statusTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                statusTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
                statusTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                statusCheckerLinearLayout.AddView(statusTextView);
                appStatusTextView = statusTextView;
                alnotorAppLinearLayout.AddView(statusCheckerLinearLayout);

                LinearLayout appGuidCheckerLinearLayout = new LinearLayout(Context);
                linearLayoutParams =
                    new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                appGuidCheckerLinearLayout.LayoutParameters = linearLayoutParams;
                appGuidCheckerLinearLayout.Orientation = Orientation.Horizontal;
                appGuidCheckerLinearLayout.SetPadding(0, CDViewHelper.PadBetweenParams, 0, 0);
                appGuidCheckerLinearLayout.WeightSum = 100;
                var appGuidCheckBoxView = new CheckBox(Context);
                appGuidCheckBoxView.Clickable = false;
                linearLayoutParams = new LinearLayout.LayoutParams(
                    ViewGroup.LayoutParams.MatchParent,
                    ViewGroup.LayoutParams.MatchParent, 50);
                appGuidCheckBoxView.LayoutParameters = linearLayoutParams;
                appGuidCheckBoxView.Text = Alnotor.LR.Get("App ID");
                appGuidCheckBoxView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                appGuidCheckBoxView.SetPadding(CDViewHelper.PadBetweenCheckBoxAndText, 0, 0, 0);
                appGuidCheckBoxView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                uncheckedNetworkDrawable = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.uncheked_diagnosticform_checkbox);
                checkedNetworkDrawable = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.checked_diagnosticform_checkbox);
                networkStateList = new StateListDrawable();
                networkStateList.AddState(new[] { -Android.Resource.Attribute.StateChecked }, uncheckedNetworkDrawable);
                networkStateList.AddState(new[] { Android.Resource.Attribute.StateChecked }, checkedNetworkDrawable);
                appGuidCheckBoxView.SetButtonDrawable(networkStateList);
                appGuidCheckerLinearLayout.AddView(appGuidCheckBoxView);
                appIdCheckBox = appGuidCheckBoxView;

                var guidTextView = new TextView(Context);
                linearLayoutParams =
                    new LinearLayout.LayoutParams(
                        ViewGroup.LayoutParams.MatchParent,
                        ViewGroup.LayoutParams.MatchParent, 50);
                guidTextView.LayoutParameters = linearLayoutParams;
                guidTextView.Text = EMPTY_TEXT;
                guidTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                guidTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
                guidTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                appGuidCheckerLinearLayout.AddView(guidTextView);
                appIdTextView = guidTextView;
                alnotorAppLinearLayout.AddView(appGuidCheckerLinearLayout);
                return alnotorAppLinearLayout;
            }

            // deviceLinearLayout must be assigned before the app server builder runs, because that
            // builder sets layout parameters on it through the captured variable.
            LinearLayout paramCheckerLayout = GetParamCheckerLayout();
            deviceLinearLayout = GetDeviceLinearLayout();
            LinearLayout alnotorAppServerLinearLayout = GetAlnotorAppServerLinearLayout();
            LinearLayout alnotorAppLinearLayout = GetAlnotorAppLinearLayout();
            paramCheckerLayout.AddView(deviceLinearLayout);
            paramCheckerLayout.AddView(alnotorAppServerLinearLayout);
            paramCheckerLayout.AddView(alnotorAppLinearLayout);
            //Creates block with parameters diagnostic
            return paramCheckerLayout;
        }

        /// <summary>
        ///     Layouts for parameters results blocks
        /// </summary>
        /// <returns></returns>
        private FrameLayout GetFrameElement()
        {
            FrameLayout GetFrameLayout()
            {
                FrameLayout mainFrameLayout = new FrameLayout(Context);
                var mainFrameLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                mainFrameLayout.LayoutParameters = mainFrameLayoutParams;
                mainFrameLayout.SetBackgroundColor(Color.White);
                // Elevation of 4 dp converted to pixels and truncated. For example, density 2.75
                // gives 11 px, which makes the card cast a shadow over the gray background.
                var density = (int)(4 * FormStack.ApplicationContext.Resources.DisplayMetrics.Density);
                ViewCompat.SetElevation(mainFrameLayout, density);
                //Создаем лейбл с информацией о состоянии авторизайии
                instructionTextView = GetFrameTextView();
                mainFrameLayout.AddView(instructionTextView);
                return mainFrameLayout;
            }

            TextView GetFrameTextView()
            {
                var textView = new TextView(Context);
                var textViewParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                textView.LayoutParameters = textViewParams;
                // Bottom padding is a third of the top padding, truncated by integer division. For
                // example, 31 at the top gives 10 at the bottom.
                textView.SetPadding(CDViewHelper.LeftTextActionPadding, CDViewHelper.TopBotTextActionPadding,
                    CDViewHelper.RightPadTextActionPadding, CDViewHelper.TopBotTextActionPadding / 3);
                textView.Gravity = GravityFlags.Left | GravityFlags.CenterHorizontal;
                textView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                textView.Text = string.Empty;
                textView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                return textView;
            }

            return GetFrameLayout();
        }

        /// <summary>
        ///     Layout для главного container-а
        /// </summary>
        /// <returns></returns>
        private LinearLayout GetMainLinearLayout()
        {
            // Vertical root that stacks the scroll area above the button container; the background
            // is the same gray as the parameter panel.
            LinearLayout mainView = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical
            };
            mainView.SetBackgroundColor(Color.ParseColor("#F3F3F3"));
            var mainLinearLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            mainView.LayoutParameters = mainLinearLayoutParams;

            return mainView;
        }

        /// <summary>
        ///     Layout для ScrollView-а
        /// </summary>
        /// <returns></returns>
        private LinearLayout GetScrollViewLayout()
        {
            LinearLayout linearLayout = new LinearLayout(Context);
            LinearLayout.LayoutParams paramScrollLayout = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            linearLayout.LayoutParameters = paramScrollLayout;
            linearLayout.Orientation = Orientation.Vertical;
            return linearLayout;
        }

        /// <summary>
        ///     Layout для scroll контейнера
        /// </summary>
        /// <returns></returns>
        private ScrollView GetScrollView()
        {
            ScrollView scrollView = new ScrollView(Context);
            LinearLayout.LayoutParams linearLayoutScroll =
                new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            // The weight lets the scroll area take the vertical space left over after the button
            // container.
            linearLayoutScroll.Weight = CDViewHelper.ScrollViewWeight;
            scrollView.LayoutParameters = linearLayoutScroll;
            scrollView.SetBackgroundColor(Color.ParseColor("#F3F3F3"));
            return scrollView;
        }

        /// <summary>
        /// Builds the button area: a white panel with the hyperlink text and the rounded visible
        /// button, and a transparent button added afterwards on top of the panel. A FrameLayout
        /// draws later children above earlier ones and gives them touches first, so the transparent
        /// button catches taps over the lower 13% of the screen height, for example 249 px on a
        /// 1920 px tall screen. Sets the mainInvisibleButton, mainButton,
        /// readInstructionHyperLinkTextView and mainBackground fields.
        /// </summary>
        private FrameLayout GetMainButton()
        {
            FrameLayout buttonLayout = new FrameLayout(Context);
            LinearLayout.LayoutParams buttonLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            buttonLayout.LayoutParameters = buttonLayoutParams;

            LinearLayout ll = new LinearLayout(Context);
            var layoutInvisBtnParams = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)
            {
                LayoutDirection = LR.IsUIRTL ? LayoutDirection.Rtl : LayoutDirection.Ltr
            };
            ll.LayoutParameters = layoutInvisBtnParams;
            ll.Orientation = Orientation.Vertical;
            ll.SetBackgroundColor(Color.White);

            // Top padding is 2% of the screen height, for example 38 px on a 1920 px tall screen.
            var paddingTopValue = (int)(Resources.DisplayMetrics.HeightPixels * 0.02f);
            ll.SetPadding(0, paddingTopValue, 0, 0);

            LinearLayout secondLl = new LinearLayout(Context);
            LinearLayout.LayoutParams secondLlParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            secondLl.LayoutParameters = secondLlParams;
            secondLl.Orientation = Orientation.Vertical;
            secondLl.SetGravity(GravityFlags.Center);

            TextView readInstructionTextView = new TextView(Context) { Gravity = GravityFlags.CenterHorizontal };
            // Font size is the screen width divided by 25, capped at 15 sp. For example, 300 px
            // gives 12, and 1080 px gives 43.2, which is capped to 15.
            var readTextFontSize = (float)Math.Min(15, Resources.DisplayMetrics.WidthPixels / 25f);
            readInstructionTextView.SetTextSize(ComplexUnitType.Sp, readTextFontSize);
            LinearLayout.LayoutParams readTextParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
            {
                Width = (int)(Resources.DisplayMetrics.WidthPixels * 0.85f),
                Gravity = GravityFlags.CenterHorizontal
            };
            readTextParams.SetMargins(0, 0, 0, (int)(Resources.DisplayMetrics.HeightPixels * 0.02f));
            // The full instruction text must start with READ_INSTRUCTION. That prefix is shown
            // bold, underlined and green, and the rest bold and black. Substring throws if the
            // full text is shorter than the prefix.
            var instructionLink = Html.FromHtml("<b><u><font color='#04634d'>" + READ_INSTRUCTION + "</font></u><font color='#000000'>" +
                                                READ_INSTRUCTION_FIX_AND_TRY_AGAIN_TEXT.Substring(READ_INSTRUCTION.Length) + "</font></b>", FromHtmlOptions.ModeLegacy);
            readInstructionTextView.SetText(instructionLink, TextView.BufferType.Spannable);
            readInstructionTextView.Visibility = ViewStates.Gone;

            RelativeLayout btnLayout = new RelativeLayout(Context);
            LinearLayout.LayoutParams btnLayoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent,
                (int)(Resources.DisplayMetrics.HeightPixels * 0.1f));
            btnLayout.LayoutParameters = btnLayoutParams;

            Button button = new Button(Context) { Text = string.Empty, TextSize = CDViewHelper.ButtonTextSize };
            button.SetTextColor(Color.White);

            GradientDrawable backDrawable = new GradientDrawable();
            backDrawable.SetShape(ShapeType.Rectangle);
            backDrawable.SetColor(Color.ParseColor("#04634D"));
            // The 15 dp radius is converted to pixels for the drawable, for example 45 px at
            // density 3.
            var rounded15 = TypedValue.ApplyDimension(ComplexUnitType.Dip, 15, Resources.DisplayMetrics);
            backDrawable.SetCornerRadius(rounded15);
            button.Background = backDrawable;
            button.SetAllCaps(false);

            // The visible button is 85% of the screen width and 10% of its height. For example, on
            // a 1080x1920 screen it is 918 by 192 px, centered in its row.
            RelativeLayout.LayoutParams buttonParams = new RelativeLayout.LayoutParams((int)(Resources.DisplayMetrics.WidthPixels * 0.85f),
                (int)(Resources.DisplayMetrics.HeightPixels * 0.1f));
            buttonParams.AddRule(LayoutRules.CenterInParent);
            btnLayout.AddView(button, buttonParams);

            secondLl.AddView(readInstructionTextView, readTextParams);
            secondLl.AddView(btnLayout);

            View space = new View(Context);
            LinearLayout.LayoutParams spaceParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, (int)(Resources.DisplayMetrics.HeightPixels * 0.03f));

            ll.AddView(secondLl);
            ll.AddView(space, spaceParams);

            Button buttonInvis = new Button(Context) { Text = string.Empty };
            buttonInvis.SetBackgroundColor(Color.Transparent);

            FrameLayout.LayoutParams layoutButtonParams = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, (int)(Resources.DisplayMetrics.HeightPixels * 0.13f));
            layoutButtonParams.Gravity = GravityFlags.Bottom | GravityFlags.CenterHorizontal;
            buttonLayout.AddView(ll);
            buttonLayout.AddView(buttonInvis, layoutButtonParams);
            if (LR.IsUIRTL)
            {
                button.LayoutDirection = LayoutDirection.Rtl;
                button.TextDirection = TextDirection.Rtl;
            }


            mainInvisibleButton = buttonInvis;
            mainButton = button;
            readInstructionHyperLinkTextView = readInstructionTextView;
            mainBackground = ll;
            return buttonLayout;
        }
        #endregion
        
        #region UtilFunctions
        /// <summary>
        ///     Сброс вью элементов к состанию по умолчанию
        /// </summary>
        private void ResetAllDataFromView()
        {
            ResetControlToDefault(instructionTextView);
            ResetControlToDefault(networkStateTextView);
            ResetControlToDefault(networkCheckBox);
            ResetControlToDefault(deviceIpStateTextView);
            ResetControlToDefault(deviceIpCheckBox);
            ResetControlToDefault(serverNetworkAddressTextView);
            ResetControlToDefault(serverNetworkAddressCheckBox);
            ResetControlToDefault(serverNetworkPortTextView);
            ResetControlToDefault(serverNetworkPortCheckBox);
            ResetControlToDefault(appStatusTextView);
            ResetControlToDefault(appStatusCheckBox);
            ResetControlToDefault(appIdTextView);
            ResetControlToDefault(appIdCheckBox);
        }

        /// <summary>
        /// Detaches only the wait layout and leaves mainView as it is; always returns true.
        /// </summary>
        public bool CloseWaitView()
        {
            RemoveView(waitView);
            Invalidate();
            return true;
        }
        #endregion
        
    }
}
