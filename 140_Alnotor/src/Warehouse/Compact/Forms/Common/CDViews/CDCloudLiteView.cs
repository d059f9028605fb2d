/*
 * Builds and drives an Android screen, created entirely in code, that shows the result of a
 * connection diagnostic. It shows a wait view while the check runs, then a scrolling report: a
 * summary text plus check rows for network, device IP, exchange server, access rights and App ID,
 * with one action button at the bottom. InitializeView has to run before the other methods,
 * because building the tree is what fills every control field they use. SetDiagnosticResultView
 * fills the rows in a fixed order (generic statuses, Cloud Lite statuses, then the summary and
 * button), so later steps overwrite rows that earlier ones wrote. The button's meaning is kept in
 * currentState, which each step sets and OnMainButtonClicked turns into a MainButtonClicked event;
 * the Back key and the instruction link raise the same event. DisposeForm, reached from CloseForm
 * and Dispose, unhooks handlers, detaches and disposes the view trees, and clears the fields.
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
using Alnotor.Warehouse.Compact.Forms.CDCloudLiteModel;
using Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel;
using Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDCommonView;
using Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDInterfaces;
using Alnotor.Warehouse.Compact.Forms.ConnectionDiagnostic.CDCommon.CDCommonModel;
using Alnotor.Warehouse.CustomForms;
using Alnotor.Warehouse.Shared;

namespace Alnotor.Warehouse.Compact.Forms.Common.CDViews
{
    /// <summary>
    /// Implements the diagnostic view contract for CDCloudLiteResponse on top of CDCommonForm. The
    /// protected fields below are references into the tree that GetMainView builds. They are
    /// reassigned on every build and set to null by DisposeForm, so any method that reads them
    /// needs a build to have happened first.
    /// </summary>
    internal class CDCloudLiteView : CDCommonForm, ICDDiagnosticView<CDCloudLiteResponse>
    {
        /// <summary>
        /// Вью элемент с основной частью страницы
        /// </summary>
        protected LinearLayout mainView;

        /// <summary>
        /// Текстовое поле сообщающее об ошибке или что всё ОК
        /// </summary>
        protected TextView instructionTextView;

        /// <summary>
        /// Текстовое поле с версией клиента
        /// </summary>
        protected TextView clientVersionTextView;

        /// <summary>
        /// Текстовое поле с версией сервера приложения
        /// </summary>
        protected TextView appServerVersionTextView;

        /// <summary>
        /// Поле с надписью текущего состояния соединения с RSC по сети
        /// </summary>
        protected TextView networkStateTextView;

        /// <summary>
        /// Поле с надписью о IP устройства в сети
        /// </summary>
        protected TextView deviceIpStateTextView;

        /// <summary>
        /// Поле с надписью о состоянии связи с CloudLite или Internet Exchange Server
        /// </summary>
        protected TextView internetExchangeServerTextView;

        /// <summary>
        /// Id полсе с App ID
        /// </summary>
        protected TextView appIdTextView;

        /// <summary>
        /// Текст с гиперссылкой ведущей на справку
        /// </summary>
        protected TextView readInstructionHyperLinkTextView;

        /// <summary>
        /// Кнопка продолжения работы и повторного запуска
        /// </summary>
        protected Button mainButton;

        /// <summary>
        /// Область с основной информацией и кнопкой действия
        /// </summary>
        protected LinearLayout mainBackground;

        /// <summary>
        /// Невидимая кнопка поверх области главной кнопки
        /// </summary>
        protected Button mainInvisibleButton;

        /// <summary>
        /// Контейнер содержащий кнопки
        /// </summary>
        protected FrameLayout mainBtnContainer;

        /// <summary>
        /// Id поля с надписью 'Cloud Lite'
        /// </summary>
        protected TextView cloudLiteTextView;

        /// <summary>
        /// Id поля с надписью 'App access rights'
        /// </summary>
        protected TextView appAccessRightsTextView;

        /// <summary>
        /// Id чекбокса для индикации статуса подключения к сети Wi-Fi, mobile или другой
        /// </summary>
        protected CheckBox networkCheckBox;

        /// <summary>
        /// Id чекбокса для индикации получения устройством IP в сети
        /// </summary>
        protected CheckBox deviceIpCheckBox;

        /// <summary>
        /// Id чекбокса для индикации обмена сервером
        /// </summary>
        protected CheckBox internetExchangeServerCheckBox;

        /// <summary>
        /// Id чекбокса для индикации предоставления прав приложению (разрешения)
        /// </summary>
        protected CheckBox appAccessRightsCheckBox;

        /// <summary>
        ///  Id чекбокса для индикации файлов приложения
        /// </summary>
        protected CheckBox appIdCheckBox;

        /// <summary>
        /// Событие клика на кнопку ожидания
        /// </summary>
        public event EventHandler WaitViewMainButtonClicked;

        /// <summary>
        /// The response shown most recently. OnMainButtonClicked reads its NeedExitFromDiagnostic
        /// flag to decide whether a Retry press becomes Done. SetInstructionViews may set that flag
        /// on this same object, because it receives the same reference. The field is null before
        /// the first result and after DisposeForm, and null also turns a Retry press into Done.
        /// </summary>
        private CDCloudLiteResponse _currentCDData;

        public CDCloudLiteView(Context context) : base(context)
        {
        }

        /// <summary>
        /// Событие клика на главную кнопку (шестерня/перезапуск и т.д)
        /// </summary>
        public event Action<ButtonClickState> MainButtonClicked;

        /// <summary>
        /// Overrides the base form's NeedScanButton with a constant false for this screen.
        /// </summary>
        public override bool NeedScanButton => false;

        /// <summary>
        /// Инициализировать view тестов
        /// </summary>
        /// <returns>Признак успешной инициализации view</returns>
        bool ICDDiagnosticView<CDCloudLiteResponse>.InitializeView()
        {
            // Runs before GetMainView. At this point the fields still point at the controls of any
            // earlier build, so those controls are reset before GetMainView points the fields at
            // fresh ones.
            ResetAllDataFromView();
            // Building the tree assigns every control field as a side effect, including
            // instructionTextView, the check boxes, the version labels and, on the first build,
            // mainButton and the link. All later methods rely on these assignments.
            mainView = GetMainView();
            // OnClickAbortButton is passed as the abort handler for the wait view, and DisposeForm
            // later unsubscribes it from waitViewButton. The method always returns true; any
            // failure here surfaces as an exception instead.
            waitView = GetWaitView(OnClickAbortButton);
            return true;
        }

        /// <summary>
        /// Уничтожить ресурсы сформированной формы
        /// </summary>
        /// <returns></returns>
        public bool DisposeForm()
        {
            // Each release step is guarded by a null check, so controls that were never built are
            // skipped. Any exception is logged, and the method still returns true whatever
            // happened.
            try
            {
                // Handlers are removed before the views are disposed, so the controls being
                // released keep no delegates that point back at this form's methods.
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

                // The view is detached from this form first and then passed to
                // DisposeViewRecursively; waitView and the button container below follow the same
                // two steps.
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

                // The button container is released on its own as well. GetMainView only builds a
                // new container while mainButton is null, and setting mainButton to null below
                // makes the next build create a fresh one.
                if (mainBtnContainer != null)
                {
                    RemoveView(mainBtnContainer);
                    DisposeViewRecursively(mainBtnContainer);
                }

                // The reset runs while the fields still reference the live controls. Only after
                // that are all references cleared, so the next InitializeView starts from nothing.
                ResetAllDataFromView();
                mainView = null;
                waitView = null;
                mainBtnContainer = null;
                mainBackground = null;
                instructionTextView = null;
                clientVersionTextView = null;
                appServerVersionTextView = null;
                networkStateTextView = null;
                deviceIpStateTextView = null;
                internetExchangeServerTextView = null;
                appIdTextView = null;
                mainButton = null;
                mainInvisibleButton = null;
                readInstructionHyperLinkTextView = null;
                cloudLiteTextView = null;
                appAccessRightsTextView = null;
                networkCheckBox = null;
                deviceIpCheckBox = null;
                internetExchangeServerCheckBox = null;
                appAccessRightsCheckBox = null;
                appIdCheckBox = null;
                // Without a stored response, a later Retry press resolves to Done in
                // OnMainButtonClicked.
                _currentCDData = null;
            }
            catch (Exception e)
            {
                Log.Write(e);
            }

            return true;
        }

        /// <summary>
        /// Fills the result view from one diagnostic response and attaches it. It returns true when
        /// the fill completes and false when cancellation interrupts it. In the false case, the
        /// controls show the aborted texts instead.
        /// </summary>
        public bool SetDiagnosticResultView(CancellationToken token, CDCloudLiteResponse data)
        {
            // Local helper. It throws OperationCanceledException when the token is already
            // canceled; otherwise it runs one fill step with the captured token and data. That
            // throw is what moves control to the catch below.
            bool BreakIfCanceled(Action<CancellationToken, CDCloudLiteResponse> action)
            {
                token.ThrowIfCancellationRequested();
                action?.Invoke(token, data);
                return true;
            }

            try
            {
                // Stored before any fill step, so OnMainButtonClicked sees this response even when
                // the fill is canceled partway through.
                _currentCDData = data;

                // The order matters. SetCommonData writes shared rows first, such as the network
                // text and the App ID. SetCloudLiteData may then overwrite them.
                // SetInstructionViews decides the summary and may check every box. Each step also
                // checks the token inside its loop and fills the aborted texts instead of
                // throwing.
                BreakIfCanceled(SetCommonData);
                BreakIfCanceled(SetCloudLiteData);
                BreakIfCanceled(SetInstructionViews);
                // Runs after the fill steps, so the client version from MainApp.ProgramVersion
                // replaces any version text that VersionCompatibleOk wrote. The App ID rule is
                // applied again here as well.
                SetRequiredDataToView(data);

                // The instruction link stays hidden and disabled in the freshly filled view; only
                // SetViewAfterCompleteDiagnostic shows and wires it.
                if (readInstructionHyperLinkTextView != null)
                {
                    readInstructionHyperLinkTextView.Enabled = false;
                    readInstructionHyperLinkTextView.Visibility = ViewStates.Gone;
                }

                mainView.Invalidate();
                // mainView is attached only on this successful path. On cancellation, the catch
                // writes the aborted texts into the existing controls and returns false without
                // adding mainView.
                AddView(mainView);
            }
            catch (OperationCanceledException)
            {
                // A new non-canceled token, equivalent to CancellationToken.None, is passed
                // because the original token is the one that was just canceled.
                var noCanceledToken = new CancellationToken(false);
                SetAbortedDiagnosticdData(noCanceledToken, data);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Установить для всех элемнтов представления значение данных при прерывании сперации
        /// </summary>
        /// <param name="token">Токен отмены</param>
        /// <param name="data">Данные диагностики</param>
        public bool SetAbortedDiagnosticdData(CancellationToken token, CDCloudLiteResponse data)
        {
            // Overwrites the text of every status row, the summary and the button. Check marks,
            // colors and highlights left by a partial fill stay as they were. The method always
            // returns true.
            if (readInstructionHyperLinkTextView != null)
            {
                readInstructionHyperLinkTextView.Enabled = false;
                readInstructionHyperLinkTextView.Visibility = ViewStates.Gone;
            }

            instructionTextView.Text = DIAGNOSTIC_ABORTED_TEXT;
            instructionTextView.SetTextColor(Color.ParseColor(BLACK_COLOR_HEX_STRING));
            networkStateTextView.Text = ABORTED_TEXT;
            deviceIpStateTextView.Text = ABORTED_TEXT;
            internetExchangeServerTextView.Text = ABORTED_TEXT;
            appAccessRightsTextView.Text = ABORTED_TEXT;
            appIdTextView.Text = ABORTED_TEXT;
            // The button becomes a retry button: the TRY_AGAIN_TEXT label in mixed case and white,
            // on the orange fill applied through SetColorMainButton.
            mainButton.Text = TRY_AGAIN_TEXT;
            mainButton.SetAllCaps(false);
            mainButton.SetTextColor(Color.White);
            SetColorMainButton(ORANGE_COLOR_HEX_STRING);
            // With Retry, a later press raises Done if the stored response is missing or flagged
            // for exit; otherwise it raises Retry.
            currentState = ButtonClickState.Retry;
            FormStack.OwnerForm.SubTitle = ABORTED_TEXT;
            return true;
        }

        /// <summary>
        /// Отключить представление для формы
        /// </summary>
        /// <returns>Признак успешного отключения</returns>
        public bool CloseForm()
        {
            // Detaches all children first, then releases the trees and fields through DisposeForm,
            // and finally calls the base Close. The method always returns true.
            RemoveAllViews();
            DisposeForm();
            Close();
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            // DisposeForm runs whatever the disposing flag is, so a form closed through CloseForm
            // passes through it a second time. On that second pass its null checks skip the views
            // that were already released.
            DisposeForm();
            base.Dispose(disposing);
        }

        public bool ShowWaitView(CancellationToken token)
        {
            // Every child is removed, including any result view, so the wait view ends up as the
            // only content.
            RemoveAllViews();
            currentState = ButtonClickState.Retry;

            if (mainView != null)
            {
                RemoveView(mainView);
            }

            // waitView must already exist, which means InitializeView has to have run. Otherwise
            // the AddView call receives a null view.
            AddView(waitView);
            Invalidate();
            return true;
        }

        public bool CloseWaitView()
        {
            // Removes only the wait view; SetDiagnosticResultView attaches the result view on its
            // own.
            RemoveView(waitView);
            return true;
        }

        public bool SetViewAfterCompleteDiagnostic(CancellationToken token)
        {
            // Turns a finished result into a retry screen: orange button with
            // FIXED_TRY_AGAIN_TEXT, a white button area (the branches of SetInstructionViews make
            // it transparent), and the instruction link made visible and clickable. It requires
            // the controls built by InitializeView.
            mainButton.Text = FIXED_TRY_AGAIN_TEXT;
            SetColorMainButton(ORANGE_COLOR_HEX_STRING);
            mainBackground.SetBackgroundColor(Color.White);
            readInstructionHyperLinkTextView.Visibility = ViewStates.Visible;
            mainButton.SetTextColor(Color.White);
            // With Retry, a press becomes Done if the last response has NeedExitFromDiagnostic
            // set, for example after the external-error branch of SetInstructionViews; otherwise
            // it becomes Retry.
            currentState = ButtonClickState.Retry;
            mainButton.Invalidate();
            readInstructionHyperLinkTextView.Enabled = true;
            readInstructionHyperLinkTextView.Visibility = ViewStates.Visible;
            // Removing the handler before adding it keeps exactly one subscription, even when this
            // method runs after every diagnostic pass. DisposeForm removes it again.
            readInstructionHyperLinkTextView.Click -= OnReadInstructionHyperLinkTextButtonClick;
            readInstructionHyperLinkTextView.Click += OnReadInstructionHyperLinkTextButtonClick;
            readInstructionHyperLinkTextView.Invalidate();
            mainView.Invalidate();
            return true;
        }

        private void SetRequiredDataToView(CDCloudLiteResponse data)
        {
            try
            {
                clientVersionTextView.Text = MainApp.ProgramVersion;
                // The label is replaced when it is empty or when the response carries a non-empty
                // AppId. For example, label "-" with AppId "A1" becomes "A1", while label "-" with
                // an empty AppId stays "-".
                if (string.IsNullOrEmpty(appIdTextView.Text) || !string.IsNullOrEmpty(data.AppId))
                {
                    appIdTextView.Text = data.AppId;
                }
            }
            catch (Exception e)
            {
                // Any exception here is logged at debug level and swallowed, so
                // SetDiagnosticResultView still goes on to attach mainView.
                Log.Write(e, Log.LogType.Debug);
            }
        }

        public override bool DispatchKeyEvent(KeyEvent e)
        {
            // Back, Escape and the configured FormOptions.EscapeKey all leave the screen through
            // the same path as the main button.
            if (e.KeyCode == Keycode.Back
                    || e.KeyCode == Keycode.Escape
                    || e.KeyCode == FormOptions.EscapeKey)
            {
                // Only the key-up acts, so one press raises one event. The key-down is still
                // consumed by returning true, which keeps it away from the base form's handling.
                if (e.Action == KeyEventActions.Up)
                {
                    // Forcing Exit replaces whatever state the result set, so OnMainButtonClicked
                    // raises Exit even when the button currently means Retry or Done.
                    currentState = ButtonClickState.Exit;
                    OnMainButtonClicked(this, null);
                }
                return true;
            }
            
            return base.DispatchKeyEvent(e);
        }
        
        private void SetColorMainButton(string clrHex)
        {
            // Recolors the GradientDrawable that GetMainButton installed, which keeps its rounded
            // corners. If the background is any other drawable, the call changes nothing.
            // Color.ParseColor throws on a string it cannot parse; this matters for colors that
            // come from the response, such as ButtonHexColor.
            if (!(mainButton.Background is GradientDrawable shape))
            {
                return;
            }

            shape.SetColor(Color.ParseColor(clrHex));
        }

        private void OnMainButtonClicked(object sender, EventArgs e)
        {
            // Translates the internal state into the state reported to listeners. A state without
            // a case here raises nothing.
            switch (currentState)
            {
                case ButtonClickState.Retry:
                    {
                        // Retry becomes Done when there is no response or the response asks to
                        // leave the diagnostic. As a result, a response that SetInstructionViews
                        // marked as fatal ends the diagnostic instead of starting another run.
                        if (_currentCDData == null || _currentCDData.NeedExitFromDiagnostic)
                        {
                            MainButtonClicked?.Invoke(ButtonClickState.Done);
                        }
                        else
                        {
                            MainButtonClicked?.Invoke(ButtonClickState.Retry);
                        }

                        break;
                    }
                // Return is reported to listeners as Retry.
                case ButtonClickState.Return:
                    {
                        MainButtonClicked?.Invoke(ButtonClickState.Retry);
                        break;
                    }

                case ButtonClickState.Done:
                    {
                        MainButtonClicked?.Invoke(ButtonClickState.Done);
                        break;
                    }

                case ButtonClickState.Exit:
                    {
                        MainButtonClicked?.Invoke(ButtonClickState.Exit);
                        break;
                    }
                case ButtonClickState.ReadInstruction:
                    {
                        MainButtonClicked?.Invoke(ButtonClickState.ReadInstruction);
                        break;
                    }

                case ButtonClickState.ReadInstructionHyperLinkText:
                    {
                        MainButtonClicked?.Invoke(ButtonClickState.ReadInstructionHyperLinkText);
                        break;
                    }
            }
        }

        /// <summary>
        /// Установить поля из информации об ошибках
        /// </summary>
        /// <param name="token">Токен отмены</param>
        /// <param name="data">Данные диагностики</param>
        private void SetInstructionViews(CancellationToken token, CDCloudLiteResponse data)
        {
            // This check catches cancellation that arrives after BreakIfCanceled has already
            // checked the token. It fills the aborted texts instead of throwing, so the summary
            // below is skipped.
            if (token.IsCancellationRequested)
            {
                SetAbortedDiagnosticdData(CancellationToken.None, data); // Mustn't throw exception
                return;
            }

            // Cleared first and set again only in the success branch, so an expected error or an
            // external error leaves allOk false.
            allOk = false;

            // Three outcomes are possible. An expected error is described entirely by the
            // response. Success applies when there is no external error message. Any other case is
            // an external error that is treated as fatal.
            if (data.IsExpectedError)
            {
                // The message, both colors, the button text and the subtitle all come from the
                // response. InstructionHexColor and ButtonHexColor therefore have to be strings
                // that Color.ParseColor accepts.
                CDViewHelper.HighlightTextViewText(instructionTextView, data.InstructionMessage);
                instructionTextView.SetTextColor(Color.ParseColor(data.InstructionHexColor));
                // The button area goes transparent here and in both other branches;
                // SetViewAfterCompleteDiagnostic turns it white again.
                mainBackground.SetBackgroundColor(Color.Transparent);
                readInstructionHyperLinkTextView.Visibility = ViewStates.Gone;
                SetColorMainButton(data.ButtonHexColor);
                mainButton.SetAllCaps(false);
                mainButton.Text = data.ButtonText;
                mainButton.Invalidate();
                // The button then reports ReadInstruction to listeners.
                currentState = ButtonClickState.ReadInstruction;
                FormStack.OwnerForm.SubTitle = data.ErrorCode;
            }
            else if (string.IsNullOrEmpty(data.ExternalErrorMessage))
            {
                // Success checks all five boxes, including rows that earlier statuses marked as
                // failed. The per-status results only survive in colors and texts.
                CDViewHelper.HighlightTextViewText(instructionTextView, EVERYTHING_IS_OK_TEXT);
                instructionTextView.SetTextColor(CDViewHelper.DefaultWorkTextViewColor);
                networkCheckBox.Checked = true;
                deviceIpCheckBox.Checked = true;
                internetExchangeServerCheckBox.Checked = true;
                appAccessRightsCheckBox.Checked = true;
                appIdCheckBox.Checked = true;
                CDViewHelper.SetTextColorToView(appIdCheckBox, "#555454");
                // The same green that GetMainButton gives the button when it is created.
                SetColorMainButton("#04634D");
                mainBackground.SetBackgroundColor(Color.Transparent);
                readInstructionHyperLinkTextView.Visibility = ViewStates.Gone;
                mainButton.SetTextColor(Color.White);
                mainButton.SetAllCaps(false);
                mainButton.Text = DONE_TEXT;
                mainButton.Invalidate();
                currentState = ButtonClickState.Done;
                FormStack.OwnerForm.SubTitle = CONNECTION_OK_TEXT;
                allOk = true;
            }
            else
            {
                // The flags are written into the response object that _currentCDData also
                // references, so a later Retry press on this result becomes Done.
                data.IsFatalError = true;
                data.NeedExitFromDiagnostic = true;
                instructionTextView.SetTextColor(Color.ParseColor(RED_COLOR));
                CDViewHelper.HighlightTextViewText(instructionTextView, data.ExternalErrorMessage);
                CDViewHelper.HighlightCheckBoxText(appIdCheckBox);
                CDViewHelper.HighlightTextViewText(appIdTextView, data.AppId);
                CDViewHelper.SetTextColorToView(appIdCheckBox, "#555454");
                CDViewHelper.SetTextColorToView(appIdTextView, "#555454");
                // ERROR_TEXT is used when the label or AppId is empty. The final check below keeps
                // it only when AppId is empty: with AppId "" the label stays ERROR_TEXT, and with
                // AppId "A1" it becomes "A1".
                if (string.IsNullOrEmpty(appIdTextView.Text) || string.IsNullOrEmpty(data.AppId))
                {
                    appIdTextView.Text = ERROR_TEXT;
                }
                // The subtitle shows FATAL_ERROR_CODE, and the button shows CONTACT_SUPPORT_TEXT
                // on orange.
                FormStack.OwnerForm.SubTitle = FATAL_ERROR_CODE;
                mainButton.Text = CONTACT_SUPPORT_TEXT;
                SetColorMainButton(ORANGE_COLOR_HEX_STRING);
                mainBackground.SetBackgroundColor(Color.Transparent);
                readInstructionHyperLinkTextView.Visibility = ViewStates.Gone;
                mainButton.SetTextColor(Color.White);
                currentState = ButtonClickState.ReadInstruction;
            }

            // The same rule as SetRequiredDataToView, applied after all three branches: the
            // current label survives only when it is non-empty and AppId is empty.
            if (string.IsNullOrEmpty(appIdTextView.Text) || !string.IsNullOrEmpty(data.AppId))
            {
                appIdTextView.Text = data.AppId;
            }
        }

        /// <summary>
        /// Установить поля результата в зависимости от выполнения тестов
        /// </summary>
        /// <param name="token">Токен отмены</param>
        /// <param name="data">Данные диагностики</param>
        private void SetCloudLiteData(CancellationToken token, CDCloudLiteResponse data)
        {
            // Entries are applied in iteration order, and later entries overwrite the same row.
            // For example, CloudLiteLocalFilesCorrupted followed by CloudLiteSharedFilesOk leaves
            // the App ID box checked, showing the second entry's text. Failure statuses never
            // uncheck a box; they only recolor it, highlight it and apply the focus resource.
            foreach (var resultItemEntry in data.InternalStatuses)
            {
                // On cancellation, the aborted texts are filled and the loop stops. The next
                // BreakIfCanceled call then throws, and SetDiagnosticResultView returns false.
                if (token.IsCancellationRequested)
                {
                    SetAbortedDiagnosticdData(CancellationToken.None, data); // Mustn't throw exception
                    return;
                }

                Log.Write($"CD status = '{resultItemEntry.Key}'", Log.LogType.Debug);

                switch (resultItemEntry.Key)
                {
                    // Shares networkStateTextView and networkCheckBox with the common network
                    // statuses. Because this step runs after SetCommonData, its text is the one
                    // that remains.
                    case CDCloudLiteStatus.NoInternetAccess:
                    {
                        // Records that the network is unavailable; an InternetAccess entry sets
                        // _haveNetwork to true, so whichever of the two comes later decides.
                        _haveNetwork = false;
                        CDViewHelper.SetTextColorToView(networkStateTextView, "#555454");
                        CDViewHelper.HighlightTextViewText(networkStateTextView, resultItemEntry.Value);
                        CDViewHelper.HighlightCheckBoxText(networkCheckBox);
                        CDViewHelper.SetTextColorToView(networkCheckBox, "#555454");
                        CDViewHelper.ApplyFocusResource(networkCheckBox);
                        break;
                    }
                    case CDCloudLiteStatus.NoConnectionToCloudLite:
                    {
                        CDViewHelper.SetTextColorToView(internetExchangeServerTextView, "#555454");
                        CDViewHelper.HighlightTextViewText(internetExchangeServerTextView, resultItemEntry.Value);
                        CDViewHelper.SetTextColorToView(internetExchangeServerCheckBox, "#555454");
                        CDViewHelper.HighlightCheckBoxText(internetExchangeServerCheckBox);
                        CDViewHelper.ApplyFocusResource(internetExchangeServerCheckBox);
                        break;
                    }
                    case CDCloudLiteStatus.InternetAccess:
                    {
                        networkCheckBox.Checked = true;
                        networkStateTextView.Text = resultItemEntry.Value;
                        _haveNetwork = true;
                        break;
                    }
                    // Declined and not-confirmed access are shown identically on the access rights
                    // row; only the text from the entry differs.
                    case CDCloudLiteStatus.CloudLiteAccessDeclined:
                    {
                        CDViewHelper.SetTextColorToView(appAccessRightsTextView, "#555454");
                        CDViewHelper.HighlightTextViewText(appAccessRightsTextView, resultItemEntry.Value);
                        CDViewHelper.SetTextColorToView(appAccessRightsCheckBox, "#555454");
                        CDViewHelper.HighlightCheckBoxText(appAccessRightsCheckBox);
                        CDViewHelper.ApplyFocusResource(appAccessRightsCheckBox);
                        break;
                    }
                    case CDCloudLiteStatus.CloudLiteAccessNotConfirmed:
                    {
                        CDViewHelper.SetTextColorToView(appAccessRightsTextView, "#555454");
                        CDViewHelper.HighlightTextViewText(appAccessRightsTextView, resultItemEntry.Value);
                        CDViewHelper.SetTextColorToView(appAccessRightsCheckBox, "#555454");
                        CDViewHelper.HighlightCheckBoxText(appAccessRightsCheckBox);
                        CDViewHelper.ApplyFocusResource(appAccessRightsCheckBox);
                        break;
                    }
                    // Both file errors mark the App ID row as failed.
                    case CDCloudLiteStatus.CloudLiteLocalFilesCorrupted:
                    case CDCloudLiteStatus.CloudLiteFoundSharedFilesError:
                    {
                        CDViewHelper.SetTextColorToView(appIdTextView, "#555454");
                        CDViewHelper.HighlightTextViewText(appIdTextView, resultItemEntry.Value);
                        CDViewHelper.SetTextColorToView(appIdCheckBox, "#555454");
                        CDViewHelper.HighlightCheckBoxText(appIdCheckBox);
                        CDViewHelper.ApplyFocusResource(appIdCheckBox);
                        break;
                    }
                    // Checks the exchange server box and shows the entry's text in plain form.
                    case CDCloudLiteStatus.ConnectionToCloudLiteOk:
                    {
                        internetExchangeServerCheckBox.Checked = true;
                        CDViewHelper.SetTextColorToView(internetExchangeServerCheckBox, "#555454");
                        internetExchangeServerTextView.Text = resultItemEntry.Value;
                        CDViewHelper.SetTextColorToView(internetExchangeServerTextView, "#555454");
                        break;
                    }
                    case CDCloudLiteStatus.CloudLiteAccessConfirmed:
                    {
                        appAccessRightsCheckBox.Checked = true;
                        CDViewHelper.SetTextColorToView(appAccessRightsCheckBox, "#555454");
                        appAccessRightsTextView.Text = resultItemEntry.Value;
                        CDViewHelper.SetTextColorToView(appAccessRightsTextView, "#555454");
                        break;
                    }
                    // Local and shared file success are handled the same way, so whichever comes
                    // last supplies the App ID row's text.
                    case CDCloudLiteStatus.CloudLiteLocalFilesOk:
                    {
                        appIdCheckBox.Checked = true;
                        CDViewHelper.SetTextColorToView(appIdCheckBox, "#555454");
                        appIdTextView.Text = resultItemEntry.Value;
                        CDViewHelper.SetTextColorToView(appIdTextView, "#555454");
                        break;
                    }
                    case CDCloudLiteStatus.CloudLiteSharedFilesOk:
                    {
                        appIdCheckBox.Checked = true;
                        CDViewHelper.SetTextColorToView(appIdCheckBox, "#555454");
                        appIdTextView.Text = resultItemEntry.Value;
                        CDViewHelper.SetTextColorToView(appIdTextView, "#555454");
                        break;
                    }
                    default:
                        // Keys without a case are logged at Error level and skipped.
                        Log.Write($"Unknown status '{resultItemEntry.Key}'", Log.LogType.Error);
                        break;
                }
            }
        }

        /// <summary>
        /// Установить поля результата в зависимости от выполнения тестов
        /// </summary>
        /// <param name="token">Токен отмены</param>
        /// <param name="data">Данные диагностики</param>
        private void SetCommonData(CancellationToken token, CDCloudLiteResponse data)
        {
            // Applies the generic statuses first. Each value carries a Texts array and
            // MessageBoxParameters, and several statuses also show a message through ShowMessage
            // while the loop runs.
            foreach (var resultItemEntry in data.Statuses)
            {
                if (token.IsCancellationRequested)
                {
                    SetAbortedDiagnosticdData(CancellationToken.None, data); // Mustn't throw exception
                    return;
                }

                Log.Write($"CD status = '{resultItemEntry.Key}'", Log.LogType.Debug);

                // Texts are reduced to two values, using "-" for a missing, null or empty entry.
                // For example, Texts ["2.1"] gives first "2.1" and second "-", and a null array
                // gives "-" for both.
                var texts = resultItemEntry.Value.Texts;
                var firstText = texts?.FirstOrDefault();
                var firstTextValue = string.IsNullOrEmpty(firstText) ? "-" : firstText;
                var secondText = texts != null && texts.Length >= 2 ? texts[1] : null;
                var secondTextValue = string.IsNullOrEmpty(secondText) ? "-" : secondText;

                switch (resultItemEntry.Key)
                {
                    case CDCommonStatus.NotConnectedToNetwork:
                    {
                        // Even without a network, the first text goes to the server version label
                        // and the second to the network row.
                        _haveNetwork = false;
                        appServerVersionTextView.Text = firstTextValue;
                        CDViewHelper.SetTextColorToView(networkStateTextView, "#555454");
                        CDViewHelper.HighlightTextViewText(networkStateTextView, secondTextValue);
                        CDViewHelper.HighlightCheckBoxText(networkCheckBox);
                        CDViewHelper.SetTextColorToView(networkCheckBox, "#555454");
                        CDViewHelper.ApplyFocusResource(networkCheckBox);
                        break;
                    }
                    // A failed address lookup shows the first text, highlighted, on the device IP
                    // row.
                    case CDCommonStatus.GetDeviceIpAddressFailed:
                    {
                        CDViewHelper.SetTextColorToView(deviceIpStateTextView, "#555454");
                        CDViewHelper.HighlightTextViewText(deviceIpStateTextView, firstTextValue);
                        CDViewHelper.SetTextColorToView(deviceIpCheckBox, "#555454");
                        CDViewHelper.HighlightCheckBoxText(deviceIpCheckBox);
                        CDViewHelper.ApplyFocusResource(deviceIpCheckBox);
                        break;
                    }
                    case CDCommonStatus.GetDeviceIpAddressOk:
                    {
                        CDViewHelper.SetTextColorToView(deviceIpStateTextView, "#555454");
                        deviceIpStateTextView.Text = firstTextValue;
                        CDViewHelper.SetTextColorToView(deviceIpCheckBox, "#555454");
                        deviceIpCheckBox.Checked = true;
                        break;
                    }
                    case CDCommonStatus.ConnectToNetworkOk:
                    {
                        CDViewHelper.SetTextColorToView(networkCheckBox, "#555454");
                        networkCheckBox.Checked = true;
                        CDViewHelper.SetTextColorToView(networkStateTextView, "#555454");
                        networkStateTextView.Text = firstTextValue;
                        break;
                    }
                    // The server version comes from the first text, and the App ID from the
                    // second.
                    case CDCommonStatus.AppIdOk:
                    {
                        appServerVersionTextView.Text = firstTextValue;
                        CDViewHelper.SetTextColorToView(appIdTextView, "#555454");
                        appIdTextView.Text = secondTextValue;
                        CDViewHelper.SetTextColorToView(appIdCheckBox, "#555454");
                        appIdCheckBox.Checked = true;
                        break;
                    }
                    case CDCommonStatus.VersionCompatibleOk:
                    {
                        // The client version written here is replaced later by
                        // MainApp.ProgramVersion in SetRequiredDataToView.
                        appServerVersionTextView.Text = firstTextValue;
                        clientVersionTextView.Text = secondTextValue;
                        break;
                    }
                    // Highlights both version labels and shows the response's message; a license
                    // problem is handled the same way below.
                    case CDCommonStatus.VersionCompatibleUpdateClientToServer:
                    {
                        CDViewHelper.SetTextColorToView(appServerVersionTextView, "#555454");
                        CDViewHelper.HighlightTextView(appServerVersionTextView);
                        CDViewHelper.SetTextColorToView(clientVersionTextView, "#555454");
                        CDViewHelper.HighlightTextView(clientVersionTextView);
                        ShowMessage(resultItemEntry.Value.MessageBoxParameters);
                        break;
                    }

                    case CDCommonStatus.VersionCompatibleRemoveForInstallClient:
                    {
                        ShowMessage(resultItemEntry.Value.MessageBoxParameters);
                        break;
                    }

                    case CDCommonStatus.VersionCompatibleLicenseProblem:
                    {
                        CDViewHelper.SetTextColorToView(appServerVersionTextView, "#555454");
                        CDViewHelper.HighlightTextView(appServerVersionTextView);
                        CDViewHelper.SetTextColorToView(clientVersionTextView, "#555454");
                        CDViewHelper.HighlightTextView(clientVersionTextView);
                        ShowMessage(resultItemEntry.Value.MessageBoxParameters);
                        break;
                    }

                    // Re-highlights both versions using the text already in the labels. The result
                    // therefore depends on an earlier entry, such as VersionCompatibleOk or
                    // AppIdOk, having filled them; otherwise the labels keep whatever the build
                    // gave them.
                    case CDCommonStatus.VersionCompatibleNotOk:
                    {
                        CDViewHelper.SetTextColorToView(appServerVersionTextView, "#555454");
                        CDViewHelper.HighlightTextViewText(appServerVersionTextView, appServerVersionTextView.Text);
                        CDViewHelper.SetTextColorToView(clientVersionTextView, "#555454");
                        CDViewHelper.HighlightTextViewText(clientVersionTextView, clientVersionTextView.Text);
                        ShowMessage(resultItemEntry.Value.MessageBoxParameters);
                        break;
                    }

                    case CDCommonStatus.VersionCompatibleLowServerVersion:
                    {
                        CDViewHelper.SetTextColorToView(appServerVersionTextView, "#555454");
                        CDViewHelper.HighlightTextViewText(appServerVersionTextView, appServerVersionTextView.Text);
                        CDViewHelper.SetTextColorToView(clientVersionTextView, "#555454");
                        CDViewHelper.HighlightTextViewText(clientVersionTextView, clientVersionTextView.Text);
                        ShowMessage(resultItemEntry.Value.MessageBoxParameters);
                        break;
                    }

                    // Only a message is shown here; no row changes. The same holds for
                    // RemoveForInstallClient and ConfigurationForLater.
                    case CDCommonStatus.VersionCompatibleCannotUpdateOffline:
                    {
                        ShowMessage(resultItemEntry.Value.MessageBoxParameters);
                        break;
                    }

                    // Fills the server version from the first text and marks the App ID row as
                    // failed, showing the second text.
                    case CDCommonStatus.AppIdNotOk:
                    {
                        appServerVersionTextView.Text = firstTextValue;
                        CDViewHelper.SetTextColorToView(appIdCheckBox, "#555454");
                        CDViewHelper.HighlightCheckBoxText(appIdCheckBox);
                        CDViewHelper.SetTextColorToView(appIdTextView, "#555454");
                        CDViewHelper.HighlightTextViewText(appIdTextView, secondTextValue);
                        CDViewHelper.ApplyFocusResource(appIdCheckBox);
                        break;
                    }

                    case CDCommonStatus.ConfigurationForLater:
                    {
                        ShowMessage(resultItemEntry.Value.MessageBoxParameters);
                        break;
                    }

                    case CDCommonStatus.InstallAnotherApplication:
                    {
                        appServerVersionTextView.Text = firstTextValue;
                        ShowMessage(resultItemEntry.Value.MessageBoxParameters);
                        break;
                    }

                    default:
                    {
                        // Statuses without a case are logged at Fatal level and skipped; the loop
                        // continues with the next entry.
                        Log.Write($"Unknown CD status '{resultItemEntry.Key}'", Log.LogType.Fatal);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Сбросить предыдущее состояние с контролов
        /// </summary>
        private void ResetAllDataFromView()
        {
            // Resets eleven status controls: the summary, plus the text and box of each of the
            // five rows. The two version labels, the button and the link are not included and keep
            // their previous content.
            ResetControlToDefault(instructionTextView);
            ResetControlToDefault(networkStateTextView);
            ResetControlToDefault(networkCheckBox);
            ResetControlToDefault(deviceIpStateTextView);
            ResetControlToDefault(deviceIpCheckBox);
            ResetControlToDefault(internetExchangeServerCheckBox);
            ResetControlToDefault(internetExchangeServerTextView);
            ResetControlToDefault(appAccessRightsCheckBox);
            ResetControlToDefault(appAccessRightsTextView);
            ResetControlToDefault(appIdTextView);
            ResetControlToDefault(appIdCheckBox);
        }

        private void OnReadInstructionHyperLinkTextButtonClick(object sender, EventArgs e)
        {
            // The link raises ReadInstructionHyperLinkText directly, whatever currentState holds.
            MainButtonClicked?.Invoke(ButtonClickState.ReadInstructionHyperLinkText);
        }

        private void OnClickAbortButton(object sender, EventArgs e)
        {
            // Forwards the wait view's abort click to WaitViewMainButtonClicked, keeping the
            // original sender and arguments.
            WaitViewMainButtonClicked?.Invoke(sender, e);
        }

        /// <summary>
        /// Получить представление основной части страницы вывода.
        /// 'Cloud Lite','Alnotor App'==>
        /// ==>'Internet exchange server','Device IP address','Network (Wi-Fi, mobile)'...
        /// </summary>
        /// <returns>Основное вью</returns>
        private LinearLayout GetMainView()
        {
            // The sizes in CDViewHelper are computed only once, before any builder below reads
            // them.
            if (!CDViewHelper.ViewMarginsInitialized)
            {
                CDViewHelper.InitializeViewSizes();
            }

            // The tree is built as follows. The vertical root holds the weighted content area,
            // which contains a ScrollView. The ScrollView's single child stacks the instruction
            // frame and the check rows. The button container follows the content area.
            var mainLinearLayout = GetMainLinearLayout();

            var contentLinearLayout = GetContentLinearLayout();
            var frameElement = GetFrameElement();
            var paramCheckerElement = GetParamCheckerElement();
            var scrollView = GetScrollView();
            var scrollViewLayout = GetScrollViewLayout();
            scrollViewLayout.AddView(frameElement);
            scrollViewLayout.AddView(paramCheckerElement);
            scrollView.AddView(scrollViewLayout);

            // The button container is built only while mainButton is null, so repeated builds
            // reuse it. Removing the handler before adding it keeps one subscription on the
            // invisible button.
            if (mainButton == null)
            {
                mainBtnContainer = GetMainButton();
                mainInvisibleButton.Click -= OnMainButtonClicked;
                mainInvisibleButton.Click += OnMainButtonClicked;
            }

            contentLinearLayout.AddView(scrollView);
            mainLinearLayout.AddView(contentLinearLayout);
            // The button container is added after the content, so the buttons sit below the
            // scrolling area and do not scroll with it.
            mainLinearLayout.AddView(mainBtnContainer);
            return mainLinearLayout;
        }

        private LinearLayout GetContentLinearLayout()
        {
            var contentLinearLayout = new LinearLayout(Context);
            var contentParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                LinearLayout.LayoutParams.MatchParent);
            // Weight 15 lets this area take the height left over after the unweighted button
            // container has been measured.
            contentParam.Weight = 15.0f;
            contentLinearLayout.LayoutParameters = contentParam;
            contentLinearLayout.Orientation = Orientation.Vertical;
            return contentLinearLayout;
        }

        private LinearLayout GetParamCheckerElement()
        {
            // Builds the three blocks in display order: device, Cloud Lite, app. Each local
            // builder stores its controls in the fields as it goes, which is how the fill methods
            // reach them.
            var paramCheckerLayout = GetParamCheckerLayout();
            var deviceLinearLayout = GetDeviceLinearLayout();
            var cloudLiteLinearLayout = GetCloudLiteLinearLayout();
            var alnotorAppLinearLayout = GetAlnotorAppLinearLayout();
            paramCheckerLayout.AddView(deviceLinearLayout);
            paramCheckerLayout.AddView(cloudLiteLinearLayout);
            paramCheckerLayout.AddView(alnotorAppLinearLayout);
            return paramCheckerLayout;

            // Gray column with padding on every side that holds the three blocks.
            LinearLayout GetParamCheckerLayout()
            {
                var paramCheckerLayout = new LinearLayout(Context);
                paramCheckerLayout.SetPadding(CDViewHelper.LeftRightPadLinearParam, CDViewHelper.TopMarLinearParam,
                    CDViewHelper.LeftRightPadLinearParam, CDViewHelper.TopMarLinearParam);
                var param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.MatchParent);
                paramCheckerLayout.LayoutParameters = param;
                paramCheckerLayout.Orientation = Orientation.Vertical;
                paramCheckerLayout.SetBackgroundColor(Color.ParseColor("#F3F3F3"));
                return paramCheckerLayout;
            }

            // Device block: a header row with the client version label on the right, then the
            // network row and the device IP row.
            LinearLayout GetDeviceLinearLayout()
            {
                var deviceLinearLayoutLocal = new LinearLayout(Context);
                var headerParamCheckerParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.MatchParent);
                deviceLinearLayoutLocal.LayoutParameters = headerParamCheckerParam;
                deviceLinearLayoutLocal.Orientation = Orientation.Vertical;
                var dLinearLayout = new LinearLayout(Context);
                headerParamCheckerParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.WrapContent);
                dLinearLayout.LayoutParameters = headerParamCheckerParam;
                dLinearLayout.Orientation = Orientation.Horizontal;
                var deviceTextView = new TextView(Context);
                headerParamCheckerParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent,
                    LinearLayout.LayoutParams.WrapContent);
                deviceTextView.LayoutParameters = headerParamCheckerParam;
                deviceTextView.Text = LR.Get("This Device");
                deviceTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                deviceTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                dLinearLayout.AddView(deviceTextView);
                var currentVersionTextView = new TextView(Context);
                headerParamCheckerParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.WrapContent);
                currentVersionTextView.LayoutParameters = headerParamCheckerParam;
                currentVersionTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                currentVersionTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                currentVersionTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
                // Stored for the version statuses and SetRequiredDataToView; it starts with no
                // text.
                clientVersionTextView = currentVersionTextView;
                dLinearLayout.AddView(currentVersionTextView);
                deviceLinearLayoutLocal.AddView(dLinearLayout);
                var networkLinearLayout = new LinearLayout(Context);
                headerParamCheckerParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.WrapContent);
                headerParamCheckerParam.SetMargins(0, CDViewHelper.PadBetweenHeaderAndParams, 0, 0);
                networkLinearLayout.LayoutParameters = headerParamCheckerParam;
                networkLinearLayout.Orientation = Orientation.Horizontal;
                var networkCheckBoxLocal = new CheckBox(Context);
                // Not clickable, so the check state changes only through the code that sets
                // Checked.
                networkCheckBoxLocal.Clickable = false;
                headerParamCheckerParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent,
                    LinearLayout.LayoutParams.MatchParent);
                networkCheckBoxLocal.LayoutParameters = headerParamCheckerParam;
                networkCheckBoxLocal.Text = LR.Get("Network (Wi-Fi, mobile)");
                networkCheckBoxLocal.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                var uncheckedNetworkDrawable = FormStack.ApplicationContext.Resources.GetDrawable(
                    Resource.Drawable.uncheked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
                var checkedNetworkDrawable = FormStack.ApplicationContext.Resources.GetDrawable(
                    Resource.Drawable.checked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
                var stateNetworkDrawable = new StateListDrawable();
                // A negative attribute id matches that state being false, so the first entry is
                // the unchecked drawable and the second the checked one. Each check box gets its
                // own StateListDrawable, because a drawable tracks the state of the view it draws.
                stateNetworkDrawable.AddState(new[] {-Android.Resource.Attribute.StateChecked},
                    uncheckedNetworkDrawable);
                stateNetworkDrawable.AddState(new[] {Android.Resource.Attribute.StateChecked}, checkedNetworkDrawable);
                networkCheckBoxLocal.SetButtonDrawable(stateNetworkDrawable);
                networkCheckBoxLocal.SetTextColor(CDViewHelper.DefaultTextViewColor);
                networkCheckBoxLocal.SetPadding(CDViewHelper.PadBetweenCheckBoxAndText, 0, 0, 0);
                networkLinearLayout.AddView(networkCheckBoxLocal);
                networkCheckBox = networkCheckBoxLocal;
                // Keeps the network box's state-list drawable in btnDefaultDraw.
                btnDefaultDraw = networkCheckBox.ButtonDrawable;
                var networkTextView = new TextView(Context);
                headerParamCheckerParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.MatchParent);
                networkTextView.LayoutParameters = headerParamCheckerParam;
                networkTextView.Text = "-";
                networkTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                networkTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
                networkTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                networkLinearLayout.AddView(networkTextView);
                deviceLinearLayoutLocal.AddView(networkLinearLayout);
                networkStateTextView = networkTextView;
                var deviceIpLinearLayout = new LinearLayout(Context);
                headerParamCheckerParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.WrapContent);
                headerParamCheckerParam.SetMargins(0, CDViewHelper.PadBetweenParams, 0, 0);
                deviceIpLinearLayout.LayoutParameters = headerParamCheckerParam;
                deviceIpLinearLayout.Orientation = Orientation.Horizontal;
                var deviceIpCheckBoxLocal = new CheckBox(Context);
                deviceIpCheckBoxLocal.Clickable = false;
                deviceIpCheckBoxLocal.SetPadding(CDViewHelper.PadBetweenCheckBoxAndText, 0, 0, 0);
                headerParamCheckerParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent,
                    LinearLayout.LayoutParams.MatchParent);
                deviceIpCheckBoxLocal.LayoutParameters = headerParamCheckerParam;
                deviceIpCheckBoxLocal.Text = LR.Get("Device IP address");
                deviceIpCheckBoxLocal.SetTextColor(CDViewHelper.DefaultTextViewColor);
                deviceIpCheckBoxLocal.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                var uncheckedDrawable = FormStack.ApplicationContext.Resources.GetDrawable(
                    Resource.Drawable.uncheked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
                var checkedDrawable = FormStack.ApplicationContext.Resources.GetDrawable(
                    Resource.Drawable.checked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
                var stateDrawable = new StateListDrawable();
                stateDrawable.AddState(new[] {-Android.Resource.Attribute.StateChecked}, uncheckedDrawable);
                stateDrawable.AddState(new[] {Android.Resource.Attribute.StateChecked}, checkedDrawable);
                deviceIpCheckBoxLocal.SetButtonDrawable(stateDrawable);
                deviceIpCheckBox = deviceIpCheckBoxLocal;
                deviceIpLinearLayout.AddView(deviceIpCheckBoxLocal);
                var deviceIpTextView = new TextView(Context);
                headerParamCheckerParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.MatchParent);
                deviceIpTextView.LayoutParameters = headerParamCheckerParam;
                deviceIpTextView.Text = "-";
                // The device IP text starts in GRAY_COLOR_HEX_STRING, unlike the other rows, which
                // start in the default text color.
                deviceIpTextView.SetTextColor(Color.ParseColor(GRAY_COLOR_HEX_STRING));
                deviceIpTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
                deviceIpTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                deviceIpLinearLayout.AddView(deviceIpTextView);
                deviceIpStateTextView = deviceIpTextView;
                deviceLinearLayoutLocal.AddView(deviceIpLinearLayout);
                return deviceLinearLayoutLocal;
            }

            // Cloud Lite block, separated from the device block by a top margin: a header, then
            // the exchange server row and the access rights row.
            LinearLayout GetCloudLiteLinearLayout()
            {
                var cloudLiteLinearLayoutLocal = new LinearLayout(Context);
                var cloudLiteParent = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.MatchParent);
                cloudLiteParent.SetMargins(0, CDViewHelper.PadBeetwenParamBlock, 0, 0);
                cloudLiteLinearLayoutLocal.LayoutParameters = cloudLiteParent;
                cloudLiteLinearLayoutLocal.Orientation = Orientation.Vertical;
                var cloudHeaderCheckerLinearLayout = new LinearLayout(Context);
                cloudLiteParent = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.WrapContent);
                cloudHeaderCheckerLinearLayout.LayoutParameters = cloudLiteParent;
                cloudHeaderCheckerLinearLayout.Orientation = Orientation.Horizontal;
                var cloudLiteServerTextView = new TextView(Context);
                cloudLiteParent = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent,
                    LinearLayout.LayoutParams.WrapContent);
                cloudLiteServerTextView.LayoutParameters = cloudLiteParent;
                cloudLiteServerTextView.Text = LR.Get("Cloud Lite");
                cloudLiteServerTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                cloudLiteServerTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                cloudHeaderCheckerLinearLayout.AddView(cloudLiteServerTextView);
                cloudLiteLinearLayoutLocal.AddView(cloudHeaderCheckerLinearLayout);
                var cloudLinearLayout = new LinearLayout(Context);
                cloudLiteParent = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.WrapContent);
                cloudLiteParent.SetMargins(0, CDViewHelper.PadBetweenHeaderAndParams, 0, 0);
                cloudLinearLayout.LayoutParameters = cloudLiteParent;
                cloudLinearLayout.Orientation = Orientation.Horizontal;
                var cloudCheckBox = new CheckBox(Context);
                cloudLiteParent = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent,
                    LinearLayout.LayoutParams.MatchParent);
                cloudCheckBox.Clickable = false;
                cloudCheckBox.SetPadding(CDViewHelper.PadBetweenCheckBoxAndText, 0, 0, 0);
                cloudCheckBox.LayoutParameters = cloudLiteParent;
                cloudCheckBox.Text = LR.Get("Internet exchange server");
                cloudCheckBox.SetTextColor(CDViewHelper.DefaultTextViewColor);
                cloudCheckBox.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                var uncheckedDrawableLocal = FormStack.ApplicationContext.Resources.GetDrawable(
                    Resource.Drawable.uncheked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
                var checkedDrawableLocal = FormStack.ApplicationContext.Resources.GetDrawable(
                    Resource.Drawable.checked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
                var stateDrawableLocal = new StateListDrawable();
                stateDrawableLocal.AddState(new[] {-Android.Resource.Attribute.StateChecked},
                    uncheckedDrawableLocal);
                stateDrawableLocal.AddState(new[] {Android.Resource.Attribute.StateChecked},
                    checkedDrawableLocal);
                cloudCheckBox.SetButtonDrawable(stateDrawableLocal);
                cloudLinearLayout.AddView(cloudCheckBox);
                internetExchangeServerCheckBox = cloudCheckBox;
                var cloudTextView = new TextView(Context);
                cloudLiteParent = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.MatchParent);
                cloudTextView.LayoutParameters = cloudLiteParent;
                cloudTextView.Text = "-";
                cloudTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                cloudTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
                cloudTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                cloudLinearLayout.AddView(cloudTextView);
                internetExchangeServerTextView = cloudTextView;
                var accessRightsLinearLayout = new LinearLayout(Context);
                cloudLiteParent = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.WrapContent);
                cloudLiteParent.SetMargins(0, CDViewHelper.PadBetweenParams, 0, 0);
                accessRightsLinearLayout.LayoutParameters = cloudLiteParent;
                accessRightsLinearLayout.Orientation = Orientation.Horizontal;
                var accessRightsCheckBoxLocal = new CheckBox(Context);
                accessRightsCheckBoxLocal.Clickable = false;
                cloudLiteParent = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent,
                    LinearLayout.LayoutParams.MatchParent);
                accessRightsCheckBoxLocal.LayoutParameters = cloudLiteParent;
                accessRightsCheckBoxLocal.Text = LR.Get("App access rights");
                accessRightsCheckBoxLocal.SetPadding(CDViewHelper.PadBetweenCheckBoxAndText, 0, 0, 0);
                accessRightsCheckBoxLocal.SetTextColor(CDViewHelper.DefaultTextViewColor);
                accessRightsCheckBoxLocal.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                uncheckedDrawableLocal = FormStack.ApplicationContext.Resources.GetDrawable(
                    Resource.Drawable.uncheked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
                checkedDrawableLocal = FormStack.ApplicationContext.Resources.GetDrawable(
                    Resource.Drawable.checked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
                stateDrawableLocal = new StateListDrawable();
                stateDrawableLocal.AddState(new[] { -Android.Resource.Attribute.StateChecked },
                    uncheckedDrawableLocal);
                stateDrawableLocal.AddState(new[] { Android.Resource.Attribute.StateChecked },
                    checkedDrawableLocal);
                accessRightsCheckBoxLocal.SetButtonDrawable(stateDrawableLocal);
                accessRightsLinearLayout.AddView(accessRightsCheckBoxLocal);
                appAccessRightsCheckBox = accessRightsCheckBoxLocal;
                var accessRightsTextView = new TextView(Context);
                cloudLiteParent = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.MatchParent);
                accessRightsTextView.LayoutParameters = cloudLiteParent;
                accessRightsTextView.Text = "-";
                accessRightsTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                accessRightsTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
                accessRightsTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                accessRightsLinearLayout.AddView(accessRightsTextView);
                appAccessRightsTextView = accessRightsTextView;
                // The header row was already added above; the two check rows are added after it,
                // so they appear beneath the header.
                cloudLiteLinearLayoutLocal.AddView(cloudLinearLayout);
                cloudLiteLinearLayoutLocal.AddView(accessRightsLinearLayout);
                return cloudLiteLinearLayoutLocal;
            }

            // App block: a header with the server version label on the right, then the App ID row.
            LinearLayout GetAlnotorAppLinearLayout()
            {
                var bottomCheckerLinearLayout = new LinearLayout(Context);
                var paramCheckerParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.MatchParent);
                bottomCheckerLinearLayout.LayoutParameters = paramCheckerParam;
                bottomCheckerLinearLayout.Orientation = Orientation.Vertical;
                // The spacing from the previous block comes from top padding here, where the Cloud
                // Lite block uses a margin.
                bottomCheckerLinearLayout.SetPadding(0, CDViewHelper.PadBeetwenParamBlock, 0, 0);
                var alnotorBlockLinearLayout = new LinearLayout(Context);
                paramCheckerParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.WrapContent);
                alnotorBlockLinearLayout.SetPadding(0, CDViewHelper.PadBetweenHeaderAndParams, 0, 0);
                alnotorBlockLinearLayout.LayoutParameters = paramCheckerParam;
                alnotorBlockLinearLayout.Orientation = Orientation.Horizontal;
                var alnotorTextView = new TextView(Context);
                paramCheckerParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent,
                    LinearLayout.LayoutParams.WrapContent);
                alnotorTextView.LayoutParameters = paramCheckerParam;
                alnotorTextView.Text = LR.Get("Alnotor App");
                alnotorTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                alnotorTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                alnotorBlockLinearLayout.AddView(alnotorTextView);
                var serverVersionTextView = new TextView(Context);
                paramCheckerParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.WrapContent);
                serverVersionTextView.LayoutParameters = paramCheckerParam;
                serverVersionTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                serverVersionTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                serverVersionTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
                appServerVersionTextView = serverVersionTextView;
                alnotorBlockLinearLayout.AddView(serverVersionTextView);
                bottomCheckerLinearLayout.AddView(alnotorBlockLinearLayout);
                var appIdLinearLayout = new LinearLayout(Context);
                // WeightSum 100 with weight 50 on each child splits the row in half, even though
                // both widths say MatchParent. For example, on a 1000 px row each child gets 1000
                // + (1000 − 2000) × 50 / 100 = 500 px.
                appIdLinearLayout.WeightSum = 100;
                paramCheckerParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.WrapContent);
                appIdLinearLayout.SetPadding(0, CDViewHelper.PadBetweenHeaderAndParams, 0, 0);
                appIdLinearLayout.LayoutParameters = paramCheckerParam;
                appIdLinearLayout.Orientation = Orientation.Horizontal;
                var appIdCheckBoxLocal = new CheckBox(Context);
                appIdCheckBoxLocal.Clickable = false;
                paramCheckerParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.MatchParent);
                paramCheckerParam.Weight = 50;
                appIdCheckBoxLocal.LayoutParameters = paramCheckerParam;
                appIdCheckBoxLocal.Text = LR.Get("App ID");
                appIdCheckBoxLocal.SetTextColor(CDViewHelper.DefaultTextViewColor);
                appIdCheckBoxLocal.SetPadding(CDViewHelper.PadBetweenCheckBoxAndText, 0, 0, 0);
                appIdCheckBoxLocal.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                var uncheckedDrawableLocalAppId = FormStack.ApplicationContext.Resources.GetDrawable(
                    Resource.Drawable.uncheked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
                var checkedDrawableLocalAppId = FormStack.ApplicationContext.Resources.GetDrawable(
                    Resource.Drawable.checked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
                var stateDrawableLocalAppId = new StateListDrawable();
                stateDrawableLocalAppId.AddState(new[] { -Android.Resource.Attribute.StateChecked },
                    uncheckedDrawableLocalAppId);
                stateDrawableLocalAppId.AddState(new[] { Android.Resource.Attribute.StateChecked },
                    checkedDrawableLocalAppId);
                appIdCheckBoxLocal.SetButtonDrawable(stateDrawableLocalAppId);
                appIdLinearLayout.AddView(appIdCheckBoxLocal);
                appIdCheckBox = appIdCheckBoxLocal;
                var appIdTextViewLocal = new TextView(Context);
                paramCheckerParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.MatchParent);
                paramCheckerParam.Weight = 50;
                appIdTextViewLocal.LayoutParameters = paramCheckerParam;
                appIdTextViewLocal.Text = "-";
                appIdTextViewLocal.SetTextColor(CDViewHelper.DefaultTextViewColor);
                appIdTextViewLocal.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
                appIdTextViewLocal.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                appIdLinearLayout.AddView(appIdTextViewLocal);
                appIdTextView = appIdTextViewLocal;
                bottomCheckerLinearLayout.AddView(appIdLinearLayout);
                return bottomCheckerLinearLayout;
            }
        }

        private FrameLayout GetFrameElement()
        {
            var frameLinearLayoutLocal = new FrameLayout(Context);
            var frameLinearLayoutParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                LinearLayout.LayoutParams.WrapContent);
            frameLinearLayoutLocal.LayoutParameters = frameLinearLayoutParam;
            frameLinearLayoutLocal.SetBackgroundColor(Color.White);
            // 4 dp of elevation converted to pixels and truncated. For example, a density of 2.625
            // gives 10.5, which is stored as 10.
            var diagDensity = (int) (4f * FormStack.ApplicationContext.Resources.DisplayMetrics.Density);
            ViewCompat.SetElevation(frameLinearLayoutLocal, diagDensity);
            // The summary text view is created here and stored as instructionTextView for the fill
            // methods.
            instructionTextView = GetFrameTextView();
            frameLinearLayoutLocal.AddView(instructionTextView);
            return frameLinearLayoutLocal;

            TextView GetFrameTextView()
            {
                var frameTextView = new TextView(Context);
                var frameTextViewParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent,
                    LinearLayout.LayoutParams.WrapContent);
                frameTextView.LayoutParameters = frameTextViewParam;
                frameTextView.SetPadding(CDViewHelper.LeftTextActionPadding, CDViewHelper.TopBotTextActionPadding,
                    CDViewHelper.RightPadTextActionPadding, CDViewHelper.TopBotTextActionPadding);
                frameTextView.Gravity = GravityFlags.Left;
                frameTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
                // Starts empty until SetInstructionViews or SetAbortedDiagnosticdData fill it.
                frameTextView.Text = string.Empty;
                frameTextView.SetTextSize(ComplexUnitType.Sp, CDViewHelper.TextSize);
                return frameTextView;
            }
        }

        /// <summary>
        /// Получить корневой контейнер страницы
        /// </summary>
        /// <returns>Корневой контейнер</returns>
        private LinearLayout GetMainLinearLayout()
        {
            var mainLinearLayoutLocal = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            mainLinearLayoutLocal.SetBackgroundColor(Color.ParseColor("#F3F3F3"));
            var mainLinearLayoutParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                LinearLayout.LayoutParams.MatchParent);
            mainLinearLayoutLocal.LayoutParameters = mainLinearLayoutParam;
            return mainLinearLayoutLocal;
        }

        private LinearLayout GetScrollViewLayout()
        {
            var scrollViewLayout = new LinearLayout(Context);
            var scrollViewLayoutParameter = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                LinearLayout.LayoutParams.MatchParent);
            scrollViewLayout.LayoutParameters = scrollViewLayoutParameter;
            scrollViewLayout.Orientation = Orientation.Vertical;
            return scrollViewLayout;
        }

        private ScrollView GetScrollView()
        {
            // A ScrollView accepts one direct child, which is why GetMainView first wraps both
            // elements in the layout from GetScrollViewLayout.
            var scrollView = new ScrollView(Context);
            var svParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                LinearLayout.LayoutParams.MatchParent);
            svParam.Weight = CDViewHelper.ScrollViewWeight;
            scrollView.LayoutParameters = svParam;
            scrollView.SetBackgroundColor(Color.ParseColor("#F3F3F3"));
            return scrollView;
        }

        /// <summary>
        /// Получить представление главной кнопки и ссылки на инструкцию
        /// </summary>
        /// <returns></returns>
        private FrameLayout GetMainButton()
        {
            // Two layers share a FrameLayout: the visible column holding the link and the rounded
            // button, and a transparent button laid over the bottom that receives the taps. Every
            // size here is a fraction of the screen in pixels, not dp.
            var mainButtonsFrameLayout = new FrameLayout(Context);
            var mainBtnFrameLayoutParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                LinearLayout.LayoutParams.WrapContent);
            mainButtonsFrameLayout.LayoutParameters = mainBtnFrameLayoutParam;
            var mainBtnLinearLayout = new LinearLayout(Context)
            {
                LayoutParameters = new FrameLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.MatchParent)
                    {
                        LayoutDirection = LR.IsUIRTL ? LayoutDirection.Rtl : LayoutDirection.Ltr
                    },
                Orientation = Orientation.Vertical
            };
            mainBtnLinearLayout.SetBackgroundColor(Color.White);
            // Top padding is 2% of the screen height; for example, on a 1920 px screen 38.4 is
            // truncated to 38.
            var pad = (int) (Resources.DisplayMetrics.HeightPixels * 0.02f);
            mainBtnLinearLayout.SetPadding(0, pad, 0, 0);
            var innerMainBtnLinearLayout = new LinearLayout(Context);
            var innerMainBtnLinearLayoutParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                LinearLayout.LayoutParams.WrapContent);
            innerMainBtnLinearLayout.LayoutParameters = innerMainBtnLinearLayoutParam;
            innerMainBtnLinearLayout.Orientation = Orientation.Vertical;
            innerMainBtnLinearLayout.SetGravity(GravityFlags.Center);
            var instructionReadMainTextView = new TextView(Context) { Gravity = GravityFlags.CenterHorizontal };
            // The link text size in sp is the smaller of 15 and the width in pixels divided by 25.
            // For example, 1080 px gives 43.2, so 15 is used, and 300 px gives 12.
            var mainTextSize = System.Math.Min(15f, Resources.DisplayMetrics.WidthPixels / 25f);
            instructionReadMainTextView.SetTextSize(ComplexUnitType.Sp, mainTextSize);
            var instructionReadMainTextViewParam = new LinearLayout.LayoutParams(
                LinearLayout.LayoutParams.MatchParent,
                LinearLayout.LayoutParams.WrapContent)
            {
                Width = (int) (Resources.DisplayMetrics.WidthPixels * 0.85f),
                Gravity = GravityFlags.CenterHorizontal
            };
            instructionReadMainTextViewParam.SetMargins(0, 0, 0, (int)(Resources.DisplayMetrics.HeightPixels * 0.02f));
            // The first READ_INSTRUCTION.Length characters of the combined text are replaced by
            // READ_INSTRUCTION itself, underlined in green, and the rest follows in black, all in
            // bold. Substring throws if the combined text is shorter than READ_INSTRUCTION.
            var htmlString = "<b><u><font color='#04634d'>" + READ_INSTRUCTION + "</font></u><font color='#000000'>" + READ_INSTRUCTION_FIX_AND_TRY_AGAIN_TEXT.Substring(READ_INSTRUCTION.Length) + "</font></b>";
            var texConvertedAgain = Html.FromHtml(htmlString, FromHtmlOptions.ModeLegacy);
            instructionReadMainTextView.SetText(texConvertedAgain, TextView.BufferType.Spannable);
            // Hidden until SetViewAfterCompleteDiagnostic shows it and enables it.
            instructionReadMainTextView.Visibility = ViewStates.Gone;
            var frameLinearLayout = new RelativeLayout(Context);
            // The button row is 10% of the screen height; for example, 192 px on a 1920 px screen.
            var frameLinearLayoutParam = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                (int) (Resources.DisplayMetrics.HeightPixels * 0.1f));
            frameLinearLayout.LayoutParameters = frameLinearLayoutParam;
            var mainBtn = new Button(Context)
            {
                Text = string.Empty,
                TextSize = CDViewHelper.ButtonTextSize
            };
            mainBtn.SetTextColor(Color.White);
            // The background is a GradientDrawable, so SetColorMainButton can change its fill
            // while the rounded corners stay.
            var shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(Color.ParseColor("#04634D"));
            // A corner radius of 15 dp converted to pixels, for example 30 px at density 2.
            var shapeRadius =
                TypedValue.ApplyDimension(ComplexUnitType.Dip, 15f, Resources.DisplayMetrics);
            shape.SetCornerRadius(shapeRadius);
            mainBtn.Background = shape;
            mainBtn.SetAllCaps(false);
            // The button is 85% of the screen width and 10% of its height, centered in its row.
            var frameLinearLayoutParam2 = new RelativeLayout.LayoutParams(
                (int) (Resources.DisplayMetrics.WidthPixels * 0.85f),
                (int) (Resources.DisplayMetrics.HeightPixels * 0.1f));
            frameLinearLayoutParam2.AddRule(LayoutRules.CenterInParent);
            innerMainBtnLinearLayout.AddView(instructionReadMainTextView, instructionReadMainTextViewParam);
            frameLinearLayout.AddView(mainBtn, frameLinearLayoutParam2);
            innerMainBtnLinearLayout.AddView(frameLinearLayout);
            // Empty gap under the button, 3% of the screen height.
            var bottomGap = new View(Context);
            var marginBottom = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                (int) (Resources.DisplayMetrics.HeightPixels * 0.03f));
            mainBtnLinearLayout.AddView(innerMainBtnLinearLayout);
            mainBtnLinearLayout.AddView(bottomGap, marginBottom);
            // The transparent button is 13% of the screen height and sits at the bottom, which
            // equals the 10% button row plus the 3% gap. It covers the visible button but not the
            // link above it. mainButton has no click handler of its own, so taps reach
            // OnMainButtonClicked through this button.
            var invisibleButton = new Button(Context)
            {
                Text = string.Empty
            };
            invisibleButton.SetBackgroundColor(Color.Transparent);
            var invisibleButtonLayout = new FrameLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent,
                (int) (Resources.DisplayMetrics.HeightPixels * 0.13f))
            {
                Gravity = GravityFlags.Bottom | GravityFlags.CenterHorizontal
            };
            mainButtonsFrameLayout.AddView(mainBtnLinearLayout);
            // Added after the visible column, so it lies on top and receives the touch first.
            mainButtonsFrameLayout.AddView(invisibleButton, invisibleButtonLayout);
            // When LR.IsUIRTL is true, the visible button's layout and text direction are set to
            // Rtl as well.
            if (LR.IsUIRTL)
            {
                mainBtn.LayoutDirection = LayoutDirection.Rtl;
                mainBtn.TextDirection = TextDirection.Rtl;
            }

            // The fields are assigned last. GetMainView checks mainButton to decide whether this
            // method has to run again.
            mainInvisibleButton = invisibleButton;
            mainButton = mainBtn;
            readInstructionHyperLinkTextView = instructionReadMainTextView;
            mainBackground = mainBtnLinearLayout;
            return mainButtonsFrameLayout;
        }
    }
}
