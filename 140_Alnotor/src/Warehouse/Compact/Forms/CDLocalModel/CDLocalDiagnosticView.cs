/*
 * Builds and fills an Android connection-diagnostic form for a local app server, extending the
 * shared CDCommonForm for CDLocalResponse results. Two builder overrides create the server rows
 * (address, port) and the app rows (status, App ID), and store their check boxes and text views in
 * fields. The base form also owns shared views such as the network, device IP, version and
 * instruction rows and the main button. SetRequiredDataToView seeds placeholder texts;
 * SetCDCommonData, SetCDSpecificData and SetInstructionViews then turn status pairs and response
 * fields into text, gray color, highlight and checked state. Each setter checks the cancellation
 * token and switches to the aborted display. ResetAllDataFromView and DisposeForm undo that state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;
using Android.Views;
using Android.OS;
using Android.Runtime;

using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel;
using Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDCommonView;
using Alnotor.Warehouse.Compact.Forms.ConnectionDiagnostic.CDCommon.CDCommonModel;

using Android.Graphics;

namespace Alnotor.Warehouse.Compact.Forms.CDLocalModel
{
    /// <summary>
    /// Declares only the controls this form creates itself. Names such as _networkCheckBox,
    /// _deviceIpCheckBox, _appIdCheckBox, _appIdTextView, _appServerVersionTextView,
    /// _instructionTextView and _mainButton are not declared here, so they come from the base form.
    /// </summary>
    internal class CDLocalDiagnosticView : CDCommonForm<CDLocalResponse>
    {
        /// <summary>
        /// As a static readonly field, this is localized once, when the type is initialized, and is
        /// shared by every instance. It is the status text shown when the whole diagnosis succeeds.
        /// </summary>
        protected static readonly string ONLINE_TEXT = LR.Get("Online");
        /// <summary>
        /// Value views for the server host, server port and app status rows. GetServerLinearLayout
        /// and GetAlnotorAppLinearLayout create them, and the data setters dereference them, so
        /// those builders must run before any data is applied.
        /// </summary>
        protected TextView serverNetworkAddressTextView;
        protected TextView serverNetworkPortTextView;
        protected TextView appStatusTextView;

        /// <summary>
        /// Non-clickable check boxes beside the three value views. Only code changes their Checked
        /// state: it is set to true on success and left unchecked but highlighted on failure.
        /// </summary>
        protected CheckBox serverNetworkAddressCheckBox;
        protected CheckBox serverNetworkPortCheckBox;
        protected CheckBox appStatusCheckBox;

        /// <summary>
        /// State-list drawables that switch a check box image between its unchecked and checked
        /// pictures. GetServerLinearLayout builds and stores the address and port lists;
        /// DisposeForm releases every one of these fields that is non-null.
        /// </summary>
        protected StateListDrawable _serverAddressStateListDrawable;
        protected StateListDrawable _serverPortStateListDrawable;
        protected StateListDrawable _appStatusStateListDrawable;
        protected StateListDrawable _appIdStateListDrawableLocal;
        /// <summary>
        /// Cached unchecked and checked images. They are loaded once, on first use in
        /// GetServerLinearLayout, and are shared by the address and port state lists.
        /// </summary>
        protected Drawable _uncheckedDrawableLocal;
        protected Drawable _checkedDrawableLocal;

        /// <summary>
        /// Layout containers kept in fields so that DisposeForm can release them; the fields left
        /// null are skipped there.
        /// </summary>
        protected LinearLayout _cloudLiteLinearLayoutLocal,
                               _appServerHeaderLayoutLocal,
                               _appServerLinearLayout,
                               _accessLinearLayoutLocal,
                               _alnotorAppLinearLayoutLocal,
                               _statusLinearLayout,
                               _appLinearLayout;

        /// <summary>
        /// Header and version text views of the server block. _serverVersionTextViewLocal is the
        /// same object that the base field _appServerVersionTextView points to after
        /// GetServerLinearLayout runs.
        /// </summary>
        protected TextView _headerTextLocal,
                           _serverVersionTextViewLocal,
                           _headerTextAppLocal;

        #region Constructor

        /// <summary>
        /// Only passes the context to the base form. No view is created here; the builder overrides
        /// create them later.
        /// </summary>
        public CDLocalDiagnosticView(Context context) : base(context)
        {
        }

        #endregion

        #region Protected virtual methods

        /// <summary>
        /// Shows the aborted state. Host and port come from the response when one is given, because
        /// they are known before any check runs; otherwise both show ABORTED_TEXT. The app status
        /// can't be known after an abort, so it shows ABORTED_TEXT in both cases.
        /// </summary>
        public override void SetAbortedDiagnosticData(CancellationToken token, CDLocalResponse data)
        {
            base.SetAbortedDiagnosticData(token, data);

            // Removing _mainView and adding it back detaches and reattaches the same child, which
            // places it last among this view group's children.
            RemoveView(_mainView);
            AddView(_mainView);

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

            appStatusTextView.Text = ABORTED_TEXT;
        }

        /// <summary>
        /// Walks the shared status pairs in the order data.Statuses enumerates them, and applies
        /// each to the base form's network, device IP, version and App ID rows. Later pairs can
        /// overwrite text set by earlier ones; for example, several cases write
        /// _appServerVersionTextView. Pairs that carry a message box or a delegate trigger it right
        /// away.
        /// </summary>
        protected override void SetCDCommonData(CancellationToken token, CDLocalResponse data)
        {
            var cdStatuses = data.Statuses;
            foreach (KeyValuePair<CDCommonStatus, CDCommonStatusValue> statusPair in cdStatuses)
            {
                // Checked before each pair, so pairs already handled keep their display. The
                // aborted view is then applied once and the loop ends. CancellationToken.None is
                // passed, not the canceled token.
                if (token.IsCancellationRequested)
                {
                    SetAbortedDiagnosticData(CancellationToken.None, data);
                    break;
                }

                Log.Write($"CD status = '{statusPair.Key}'");

                // The first and second entries of Texts are read defensively. With Texts =
                // ["5.1"], firstValue is "5.1" and secondValue is null. With a null Texts, the
                // lifted comparison null >= 2 is false, so both are null. Null or empty values are
                // replaced with NOT_AVAILABLE_TEXT.
                var values = statusPair.Value.Texts;
                var firstValue = values?.FirstOrDefault();
                var secondValue = values?.Length >= 2 ? values[1] : null;

                var firstValueText = string.IsNullOrEmpty(firstValue) ? NOT_AVAILABLE_TEXT : firstValue;
                var secondValueText = string.IsNullOrEmpty(secondValue) ? NOT_AVAILABLE_TEXT : secondValue;

                switch (statusPair.Key)
                {
                    // Clears the base _haveNetwork flag, puts the first text into the version
                    // view, and shows the second text highlighted in the network row. With Texts =
                    // ["X"], the version shows "X" and the network row shows NOT_AVAILABLE_TEXT
                    // highlighted.
                    case CDCommonStatus.NotConnectedToNetwork:
                        _haveNetwork = false;
                        _appServerVersionTextView.Text = firstValueText;

                        // network
                        CDViewHelper.SetTextColorToView(_networkStateTextView, GRAY_COLOR_HEX_STRING);
                        CDViewHelper.HighlightTextViewText(_networkStateTextView, secondValueText);
                        CDViewHelper.HighlightCheckBoxText(_networkCheckBox);
                        CDViewHelper.SetTextColorToView(_networkCheckBox, GRAY_COLOR_HEX_STRING);
                        // Focus goes to the failing check box, so the failed row is the one
                        // brought to the user's attention.
                        CDViewHelper.ApplyFocusResource(_networkCheckBox);
                        break;
                    // On success the row is grayed, its box is ticked and the first text replaces
                    // the placeholder, with no highlight.
                    case CDCommonStatus.ConnectToNetworkOk:
                        CDViewHelper.SetTextColorToView(_networkCheckBox, GRAY_COLOR_HEX_STRING);
                        _networkCheckBox.Checked = true;
                        CDViewHelper.SetTextColorToView(_networkStateTextView, GRAY_COLOR_HEX_STRING);
                        _networkStateTextView.Text = firstValueText;
                        break;
                    // The device IP failure shows the first text highlighted, and the focus moves
                    // to the device IP box.
                    case CDCommonStatus.GetDeviceIpAddressFailed:
                        CDViewHelper.SetTextColorToView(_deviceIpStateTextView, GRAY_COLOR_HEX_STRING);
                        CDViewHelper.HighlightTextViewText(_deviceIpStateTextView, firstValueText);

                        CDViewHelper.SetTextColorToView(_deviceIpCheckBox, GRAY_COLOR_HEX_STRING);
                        CDViewHelper.HighlightCheckBoxText(_deviceIpCheckBox);
                        CDViewHelper.ApplyFocusResource(_deviceIpCheckBox);
                        break;
                    case CDCommonStatus.GetDeviceIpAddressOk:
                        CDViewHelper.SetTextColorToView(_deviceIpStateTextView, GRAY_COLOR_HEX_STRING);
                        _deviceIpStateTextView.Text = firstValueText;

                        CDViewHelper.SetTextColorToView(_deviceIpCheckBox, GRAY_COLOR_HEX_STRING);
                        _deviceIpCheckBox.Checked = true;
                        break;
                    // When at least two texts exist, the raw entries go in unchanged, so an empty
                    // entry shows as empty rather than as NOT_AVAILABLE_TEXT. With fewer entries,
                    // both views get the same first text.
                    case CDCommonStatus.VersionCompatibleOk:
                        if (values != null && values.Length >= 2)
                        {
                            _appServerVersionTextView.Text = values[0];
                            _clientVersionTextView.Text = values[1];
                        }
                        else
                        {
                            _appServerVersionTextView.Text = firstValueText;
                            _clientVersionTextView.Text = firstValueText;
                        }

                        break;
                    // The text already present is kept: HighlightTextView receives no text. The
                    // message box parameters supplied with the status are then shown.
                    case CDCommonStatus.VersionCompatibleLicenseProblem:
                        CDViewHelper.SetTextColorToView(_appServerVersionTextView, GRAY_COLOR_HEX_STRING);
                        CDViewHelper.HighlightTextView(_appServerVersionTextView);

                        CDViewHelper.SetTextColorToView(_clientVersionTextView, GRAY_COLOR_HEX_STRING);
                        CDViewHelper.HighlightTextView(_clientVersionTextView);

                        ShowMessage(statusPair.Value.MessageBoxParameters);
                        break;
                    // The current text of each version view is passed back to
                    // HighlightTextViewText, so the versions set by an earlier pair stay visible
                    // while they are highlighted.
                    case CDCommonStatus.VersionCompatibleUpdateClientToServer:
                        CDViewHelper.SetTextColorToView(_appServerVersionTextView, GRAY_COLOR_HEX_STRING);
                        CDViewHelper.HighlightTextViewText(_appServerVersionTextView, _appServerVersionTextView.Text);

                        CDViewHelper.SetTextColorToView(_clientVersionTextView, GRAY_COLOR_HEX_STRING);
                        CDViewHelper.HighlightTextViewText(_clientVersionTextView, _clientVersionTextView.Text);

                        ShowMessage(statusPair.Value.MessageBoxParameters);
                        break;
                    // Only a message box is shown; none of the views change.
                    case CDCommonStatus.VersionCompatibleRemoveForInstallClient:
                        ShowMessage(statusPair.Value.MessageBoxParameters);
                        break;
                    // Both version mismatch kinds share one path: highlight the current version
                    // texts and show the supplied message.
                    case CDCommonStatus.VersionCompatibleNotOk:
                    case CDCommonStatus.VersionCompatibleLowServerVersion:
                        CDViewHelper.SetTextColorToView(_appServerVersionTextView, GRAY_COLOR_HEX_STRING);
                        CDViewHelper.HighlightTextViewText(_appServerVersionTextView, _appServerVersionTextView.Text);

                        CDViewHelper.SetTextColorToView(_clientVersionTextView, GRAY_COLOR_HEX_STRING);
                        CDViewHelper.HighlightTextViewText(_clientVersionTextView, _clientVersionTextView.Text);

                        ShowMessage(statusPair.Value.MessageBoxParameters);
                        break;
                    // The first text is the server version and the second is the App ID. With
                    // Texts = ["2.0"], the App ID shows NOT_AVAILABLE_TEXT, yet its box is still
                    // ticked.
                    case CDCommonStatus.AppIdOk:
                        _appServerVersionTextView.Text = firstValueText;

                        CDViewHelper.SetTextColorToView(_appIdTextView, GRAY_COLOR_HEX_STRING);
                        _appIdTextView.Text = secondValueText;

                        CDViewHelper.SetTextColorToView(_appIdCheckBox, GRAY_COLOR_HEX_STRING);
                        _appIdCheckBox.Checked = true;
                        break;
                    // Same text split as AppIdOk, but the App ID is highlighted twice, both as new
                    // text and as a view, and the focus moves to its unticked box.
                    case CDCommonStatus.AppIdNotOk:
                        _appServerVersionTextView.Text = firstValueText;

                        CDViewHelper.SetTextColorToView(_appIdCheckBox, GRAY_COLOR_HEX_STRING);
                        CDViewHelper.HighlightCheckBoxText(_appIdCheckBox);

                        CDViewHelper.SetTextColorToView(_appIdTextView, GRAY_COLOR_HEX_STRING);
                        CDViewHelper.HighlightTextViewText(_appIdTextView, secondValueText);
                        CDViewHelper.HighlightTextView(_appIdTextView);
                        CDViewHelper.ApplyFocusResource(_appIdCheckBox);
                        break;
                    // Message-only statuses. AppSchemaNotOk and InstallAnotherApplication also
                    // write the first text into the version view before the message.
                    case CDCommonStatus.ConfigurationForLater:
                        ShowMessage(statusPair.Value.MessageBoxParameters);
                        break;
                    case CDCommonStatus.AppSchemaNotOk:
                        _appServerVersionTextView.Text = firstValueText;
                        ShowMessage(statusPair.Value.MessageBoxParameters);
                        break;
                    case CDCommonStatus.InstallAnotherApplication:
                        _appServerVersionTextView.Text = firstValueText;
                        ShowMessage(statusPair.Value.MessageBoxParameters);
                        break;
                    // Runs the status's own delegate directly, with no check, so a null
                    // MethodToExecute throws NullReferenceException.
                    case CDCommonStatus.RunAnotherApplication:
                        statusPair.Value.MethodToExecute.Invoke();
                        break;
                    // Unrecognized statuses change nothing on screen; they are only logged as
                    // warnings.
                    default:
                        Log.Write($"Unknown CD status '{statusPair.Key}'", Log.LogType.Warning);
                        break;
                }
            }
        }

        /// <summary>
        /// Applies the statuses specific to the local server. Each pair carries a single string,
        /// which some cases split with SEPARATOR and PARAMS_SEPARATOR. As in SetCDCommonData,
        /// cancellation is checked before each pair. Statuses with no case here, and both
        /// AppUnknown and AppNotInitialized, leave the views as they are.
        /// </summary>
        protected override void SetCDSpecificData(CancellationToken token, CDLocalResponse data)
        {
            var cdSpecificStatuses = data.InternalStatuses;
            foreach (KeyValuePair<CDLocalStatus, string> statusPair in cdSpecificStatuses)
            {
                if (token.IsCancellationRequested)
                {
                    SetAbortedDiagnosticData(CancellationToken.None, data);
                    break;
                }

                switch (statusPair.Key)
                {
                    // Expects exactly two SEPARATOR-delimited parts: the device IP first, then the
                    // addresses that were checked. Any other shape, such as no separator or three
                    // parts, leaves every view unchanged.
                    case CDLocalStatus.HostNotInAnySubnet:
                        if (statusPair.Value.Contains(SEPARATOR))
                        {
                            var splittedValues = statusPair.Value.Split(SEPARATOR);
                            if (splittedValues.Length == 2)
                            {
                                CDViewHelper.SetTextColorToView(_deviceIpStateTextView, GRAY_COLOR_HEX_STRING);
                                CDViewHelper.HighlightTextViewText(_deviceIpStateTextView, splittedValues[0]);

                                CDViewHelper.HighlightCheckBoxText(_deviceIpCheckBox);

                                // The address box is ticked here but also highlighted, so its
                                // checked image and its highlight appear together.
                                serverNetworkAddressCheckBox.Checked = true;
                                CDViewHelper.SetTextColorToView(serverNetworkAddressCheckBox, GRAY_COLOR_HEX_STRING);
                                CDViewHelper.HighlightCheckBoxText(serverNetworkAddressCheckBox);

                                CDViewHelper.SetTextColorToView(serverNetworkAddressTextView, GRAY_COLOR_HEX_STRING);
                                CDViewHelper.HighlightTextView(serverNetworkAddressTextView);

                                // Builds the address list shown in the server address row. If the
                                // second part is "a" PARAMS_SEPARATOR "b", the split yields two
                                // pieces, and each is followed by a newline, which gives "a\nb\n".
                                StringBuilder checkedAddresses = new StringBuilder();

                                if (splittedValues[1].Contains(PARAMS_SEPARATOR))
                                {
                                    var splittedValuesByPair = splittedValues[1].Split(PARAMS_SEPARATOR);
                                    var hasMoreThanOnePair = splittedValuesByPair.Length > 1;
                                    foreach (var value in splittedValuesByPair)
                                    {
                                        if (hasMoreThanOnePair)
                                        {
                                            checkedAddresses.Append(value + Environment.NewLine);
                                        }
                                        else
                                        {
                                            checkedAddresses.Append(value);
                                        }
                                    }
                                }
                                else
                                {
                                    // A single address with no PARAMS_SEPARATOR is also followed
                                    // by one line break, through AppendLine.
                                    checkedAddresses.AppendLine(splittedValues[1]);
                                }

                                CDViewHelper.SetTextColorToView(serverNetworkAddressTextView, GRAY_COLOR_HEX_STRING);
                                CDViewHelper.HighlightTextViewText(serverNetworkAddressTextView,
                                                                    checkedAddresses.ToString());
                                // Focus goes to the device IP box, not to the server address box
                                // that was also highlighted.
                                CDViewHelper.ApplyFocusResource(_deviceIpCheckBox);
                            }
                        }
                        break;
                    // The braces give sb its own scope inside the switch section. The value is
                    // either one address or a PARAMS_SEPARATOR list, joined as in
                    // HostNotInAnySubnet, with one entry per line.
                    case CDLocalStatus.AppServerAddressNotOk:
                        {
                            StringBuilder sb = new StringBuilder();
                            if (statusPair.Value.Contains(PARAMS_SEPARATOR))
                            {
                                var splittedValuesByPair = statusPair.Value.Split(PARAMS_SEPARATOR);
                                if (splittedValuesByPair.Length != 0)
                                {
                                    var hasMoreThanOnePair = splittedValuesByPair.Length > 1;
                                    foreach (var value in splittedValuesByPair)
                                    {
                                        if (hasMoreThanOnePair)
                                        {
                                            sb.Append(value + Environment.NewLine);
                                        }
                                        else
                                        {
                                            sb.Append(value);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A plain value is shown as it is, with no added line break,
                                // unlike the single-address path in HostNotInAnySubnet.
                                sb.Append(statusPair.Value);
                            }

                            CDViewHelper.SetTextColorToView(serverNetworkAddressTextView, GRAY_COLOR_HEX_STRING);
                            CDViewHelper.HighlightTextViewText(serverNetworkAddressTextView, sb.ToString());

                            CDViewHelper.SetTextColorToView(serverNetworkAddressCheckBox, GRAY_COLOR_HEX_STRING);
                            CDViewHelper.HighlightCheckBoxText(serverNetworkAddressCheckBox);
                            CDViewHelper.ApplyFocusResource(serverNetworkAddressCheckBox);
                            break;
                        }
                    case CDLocalStatus.AppServerAddressOk:
                        var uri = new Uri($"tcp://{statusPair.Value}");

                        CDViewHelper.SetTextColorToView(serverNetworkAddressTextView, GRAY_COLOR_HEX_STRING);
                        serverNetworkAddressTextView.Text = uri.Host;

                        CDViewHelper.SetTextColorToView(serverNetworkAddressCheckBox, GRAY_COLOR_HEX_STRING);
                        serverNetworkAddressCheckBox.Checked = true;
                        break;
                    // The port text is taken from the status value as it is, replacing the port
                    // seeded from the response.
                    case CDLocalStatus.AppServerPortAvailable:
                        CDViewHelper.SetTextColorToView(serverNetworkPortCheckBox, GRAY_COLOR_HEX_STRING);
                        serverNetworkPortCheckBox.Checked = true;
                        CDViewHelper.SetTextColorToView(serverNetworkPortTextView, GRAY_COLOR_HEX_STRING);
                        serverNetworkPortTextView.Text = statusPair.Value;
                        break;
                    // An unreachable port shows the status value highlighted and moves the focus
                    // to the port box.
                    case CDLocalStatus.AppServerPortNotAvailable:
                        CDViewHelper.SetTextColorToView(serverNetworkPortCheckBox, GRAY_COLOR_HEX_STRING);
                        CDViewHelper.HighlightCheckBoxText(serverNetworkPortCheckBox);

                        CDViewHelper.SetTextColorToView(serverNetworkPortTextView, GRAY_COLOR_HEX_STRING);
                        CDViewHelper.HighlightTextViewText(serverNetworkPortTextView, statusPair.Value);
                        CDViewHelper.ApplyFocusResource(serverNetworkPortCheckBox);
                        break;
                    // Expects exactly two SEPARATOR-delimited parts: the server version text, then
                    // the app status text shown highlighted. Any other shape leaves the views
                    // untouched.
                    case CDLocalStatus.AppNotOk:
                        if (statusPair.Value.Contains(SEPARATOR))
                        {
                            var splittedValues = statusPair.Value.Split(SEPARATOR);
                            if (splittedValues.Length == 2)
                            {
                                _appServerVersionTextView.Text = splittedValues[0];

                                CDViewHelper.SetTextColorToView(appStatusTextView, GRAY_COLOR_HEX_STRING);
                                CDViewHelper.HighlightTextViewText(appStatusTextView, splittedValues[1]);

                                CDViewHelper.SetTextColorToView(appStatusCheckBox, GRAY_COLOR_HEX_STRING);
                                CDViewHelper.HighlightCheckBoxText(appStatusCheckBox);
                                CDViewHelper.ApplyFocusResource(appStatusCheckBox);
                            }
                        }
                        break;
                    // Both success kinds show the value as the status text and tick the status
                    // box.
                    case CDLocalStatus.AppOk:
                    case CDLocalStatus.AppStatusOk:
                        CDViewHelper.SetTextColorToView(appStatusTextView, GRAY_COLOR_HEX_STRING);
                        appStatusTextView.Text = statusPair.Value;

                        CDViewHelper.SetTextColorToView(appStatusCheckBox, GRAY_COLOR_HEX_STRING);
                        appStatusCheckBox.Checked = true;
                        break;
                    // An unauthorized app is marked like a failure: the value is highlighted and
                    // the focus moves to the status box.
                    case CDLocalStatus.AppUnauthorize:
                        CDViewHelper.SetTextColorToView(appStatusTextView, GRAY_COLOR_HEX_STRING);
                        CDViewHelper.HighlightTextViewText(appStatusTextView, statusPair.Value);

                        CDViewHelper.SetTextColorToView(appStatusCheckBox, GRAY_COLOR_HEX_STRING);
                        CDViewHelper.HighlightCheckBoxText(appStatusCheckBox);
                        CDViewHelper.ApplyFocusResource(appStatusCheckBox);
                        break;
                    // Both are handled with no visible change, so the status row keeps its
                    // placeholder text.
                    case CDLocalStatus.AppUnknown:
                        break;
                    case CDLocalStatus.AppNotInitialized:
                        break;
                }
            }
        }

        /// <summary>
        /// Sets the instruction text, the main button and the owner form's subtitle from the
        /// overall outcome, and picks the next button state. There are three branches: an expected
        /// error with server-supplied text and colors, full success, and an external error. A
        /// cancellation seen on entry switches to the aborted display instead.
        /// </summary>
        protected override void SetInstructionViews(CancellationToken token, CDLocalResponse data)
        {
            if (token.IsCancellationRequested)
            {
                SetAbortedDiagnosticData(CancellationToken.None, data);
                return;
            }

            // Expected errors carry their own colors as hex strings. Color.ParseColor throws on a
            // malformed string, so InstructionHexColor and ButtonHexColor must be valid color
            // strings.
            if (data.IsExpectedError)
            {
                CDViewHelper.HighlightTextViewText(_instructionTextView, data.InstructionMessage);
                _instructionTextView.SetTextColor(Color.ParseColor(data.InstructionHexColor));

                _mainButton.SetBackgroundColor(Color.ParseColor(data.ButtonHexColor));
                _mainButton.SetAllCaps(false);
                _mainButton.Text = data.ButtonText;
                _mainButton.Invalidate();

                // ReadInstruction is the button state used for both error branches, while Done
                // marks success. The base form's button handling reads currentState.
                currentState = ButtonClickState.ReadInstruction;

                // The owner form's subtitle shows the error code reported in the response.
                FormStack.OwnerForm.SubTitle = data.ErrorCode;
            }
            else
            {
                // No external error message means full success. Every row's box is ticked,
                // including rows whose statuses were not received, and the status text is forced
                // to ONLINE_TEXT.
                if (string.IsNullOrEmpty(data.ExternalErrorMessage))
                {
                    CDViewHelper.HighlightTextViewText(_instructionTextView,
                                                          EVERYTHING_IS_OK_TEXT);
                    _instructionTextView.SetTextColor(CDViewHelper.DefaultWorkTextViewColor);
                    _networkCheckBox.Checked = true;
                    _deviceIpCheckBox.Checked = true;
                    serverNetworkAddressCheckBox.Checked = true;
                    serverNetworkPortCheckBox.Checked = true;
                    appStatusCheckBox.Checked = true;
                    _appIdCheckBox.Checked = true;

                    // These two overwrite whatever SetCDSpecificData and SetCDCommonData wrote
                    // into the status and App ID views.
                    appStatusTextView.Text = CDLocalDiagnosticView.ONLINE_TEXT;
                    _appIdTextView.Text = data.AppId;

                    CDViewHelper.SetTextColorToView(_appIdCheckBox, GRAY_COLOR_HEX_STRING);
                    CDViewHelper.SetTextColorToView(_appIdTextView, GRAY_COLOR_HEX_STRING);
                    CDViewHelper.SetTextColorToView(appStatusCheckBox, GRAY_COLOR_HEX_STRING);

                    // A green button with white text reading DONE_TEXT, with state Done, marks the
                    // finished diagnosis; CONNECTION_OK_TEXT becomes the subtitle.
                    _mainButton.SetBackgroundColor(Color.ParseColor(GREEN_COLOR_HEX_STRING));
                    _mainButton.SetTextColor(Color.White);
                    _mainButton.SetAllCaps(false);
                    _mainButton.Text = DONE_TEXT;
                    _mainButton.Invalidate();
                    currentState = ButtonClickState.Done;

                    FormStack.OwnerForm.SubTitle = CONNECTION_OK_TEXT;
                }
                else
                {
                    // The external error path shows the message in red and highlights the App ID
                    // row. The button becomes an orange CONTACT_SUPPORT_TEXT button.
                    CDViewHelper.HighlightTextViewText(_instructionTextView,
                                                          data.ExternalErrorMessage);
                    _instructionTextView.SetTextColor(Color.ParseColor(RED_COLOR));

                    CDViewHelper.HighlightCheckBoxText(_appIdCheckBox);
                    CDViewHelper.HighlightTextViewText(_appIdTextView, data.AppId);
                    // Falls back to FATAL_ERROR_CODE when the response has no error code, so the
                    // subtitle is never left blank on this path.
                    FormStack.OwnerForm.SubTitle = !string.IsNullOrEmpty(data.ErrorCode)
                                                        ? data.ErrorCode
                                                        : FATAL_ERROR_CODE;
                    _mainButton.Text = CONTACT_SUPPORT_TEXT;
                    _mainButton.SetBackgroundColor(Color.ParseColor(ORANGE_COLOR_HEX_STRING));
                    _mainButton.SetTextColor(Color.White);
                    currentState = ButtonClickState.ReadInstruction;

                    // This check runs after the highlight call above, so ERROR_TEXT replaces the
                    // App ID when either the view's current text or data.AppId is null or empty.
                    if (string.IsNullOrEmpty(_appIdTextView.Text)
                        || string.IsNullOrEmpty(data.AppId))
                    {
                        _appIdTextView.Text = ERROR_TEXT;
                    }

                    CDViewHelper.SetTextColorToView(_appIdCheckBox, GRAY_COLOR_HEX_STRING);
                    CDViewHelper.SetTextColorToView(_appIdTextView, GRAY_COLOR_HEX_STRING);
                    CDViewHelper.HighlightTextView(_appIdTextView);
                    CDViewHelper.ApplyFocusResource(_appIdCheckBox);
                }
            }
        }

        /// <summary>
        /// Seeds every row with NOT_AVAILABLE_TEXT before the checks run, then calls the base
        /// version. data must be non-null, because its host and port are read here.
        /// </summary>
        protected override void SetRequiredDataToView(CDLocalResponse data)
        {
            _clientVersionTextView.Text = NOT_AVAILABLE_TEXT;
            _networkStateTextView.Text = NOT_AVAILABLE_TEXT;
            _deviceIpStateTextView.Text = NOT_AVAILABLE_TEXT;
            serverNetworkAddressTextView.Text = NOT_AVAILABLE_TEXT;
            serverNetworkPortTextView.Text = NOT_AVAILABLE_TEXT;
            _appServerVersionTextView.Text = NOT_AVAILABLE_TEXT;
            appStatusTextView.Text = NOT_AVAILABLE_TEXT;
            _appIdTextView.Text = NOT_AVAILABLE_TEXT;
            // Host and port are overwritten right after being reset, so these rows show the
            // configured target from the start rather than a placeholder.
            serverNetworkAddressTextView.Text = data.AppServerHost;
            serverNetworkPortTextView.Text = data.AppServerPort;

            // The base call comes last, after this form's rows are set.
            base.SetRequiredDataToView(data);
        }

        /// <summary>
        /// Releases the base form's resources first, then disposes every field this class declares.
        /// Each field is set to null after disposal, so a second call skips it rather than
        /// disposing it again.
        /// </summary>
        public override void DisposeForm()
        {
            base.DisposeForm();

            if (serverNetworkAddressTextView != null)
            {
                serverNetworkAddressTextView.Dispose();
                serverNetworkAddressTextView = null;
            }

            if (serverNetworkPortTextView != null)
            {
                serverNetworkPortTextView.Dispose();
                serverNetworkPortTextView = null;
            }

            if (appStatusTextView != null)
            {
                appStatusTextView.Dispose();
                appStatusTextView = null;
            }

            if (serverNetworkAddressCheckBox != null)
            {
                serverNetworkAddressCheckBox.Dispose();
                serverNetworkAddressCheckBox = null;
            }

            if (serverNetworkPortCheckBox != null)
            {
                serverNetworkPortCheckBox.Dispose();
                serverNetworkPortCheckBox = null;
            }

            if (appStatusCheckBox != null)
            {
                appStatusCheckBox.Dispose();
                appStatusCheckBox = null;
            }

            if (_serverAddressStateListDrawable != null)
            {
                _serverAddressStateListDrawable.Dispose();
                _serverAddressStateListDrawable = null;
            }

            if (_serverPortStateListDrawable != null)
            {
                _serverPortStateListDrawable.Dispose();
                _serverPortStateListDrawable = null;
            }

            if (_appStatusStateListDrawable != null)
            {
                _appStatusStateListDrawable.Dispose();
                _appStatusStateListDrawable = null;
            }

            if (_appIdStateListDrawableLocal != null)
            {
                _appIdStateListDrawableLocal.Dispose();
                _appIdStateListDrawableLocal = null;
            }

            if (_uncheckedDrawableLocal != null)
            {
                _uncheckedDrawableLocal.Dispose();
                _uncheckedDrawableLocal = null;
            }

            if (_checkedDrawableLocal != null)
            {
                _checkedDrawableLocal.Dispose();
                _checkedDrawableLocal = null;
            }

            if (_cloudLiteLinearLayoutLocal != null)
            {
                _cloudLiteLinearLayoutLocal.Dispose();
                _cloudLiteLinearLayoutLocal = null;
            }

            if (_appServerHeaderLayoutLocal != null)
            {
                _appServerHeaderLayoutLocal.Dispose();
                _appServerHeaderLayoutLocal = null;
            }

            if (_appServerLinearLayout != null)
            {
                _appServerLinearLayout.Dispose();
                _appServerLinearLayout = null;
            }

            if (_accessLinearLayoutLocal != null)
            {
                _accessLinearLayoutLocal.Dispose();
                _accessLinearLayoutLocal = null;
            }

            if (_alnotorAppLinearLayoutLocal != null)
            {
                _alnotorAppLinearLayoutLocal.Dispose();
                _alnotorAppLinearLayoutLocal = null;
            }

            if (_statusLinearLayout != null)
            {
                _statusLinearLayout.Dispose();
                _statusLinearLayout = null;
            }

            if (_appLinearLayout != null)
            {
                _appLinearLayout.Dispose();
                _appLinearLayout = null;
            }

            if (_headerTextLocal != null)
            {
                _headerTextLocal.Dispose();
                _headerTextLocal = null;
            }

            if (_serverVersionTextViewLocal != null)
            {
                _serverVersionTextViewLocal.Dispose();
                _serverVersionTextViewLocal = null;
            }

            if (_headerTextAppLocal != null)
            {
                _headerTextAppLocal.Dispose();
                _headerTextAppLocal = null;
            }
        }
        /// <summary>
        /// Builds the server block: a header row with a title and the server version on the right,
        /// an address row and a port row. It stores the controls in fields used by the data
        /// setters, and also sets the base field _appServerVersionTextView, so the version updates
        /// in SetCDCommonData land in this header.
        /// </summary>
        protected override LinearLayout GetServerLinearLayout()
        {
            _cloudLiteLinearLayoutLocal = new LinearLayout(Context);
            // Android uses -1 for MATCH_PARENT and -2 for WRAP_CONTENT. Every row copies the
            // right-to-left flag from LR.IsUIRTL so the layout mirrors for RTL languages.
            var layoutParams = new LinearLayout.LayoutParams(-1, -1)
            { LayoutDirection = LR.IsUIRTL ? LayoutDirection.Rtl : LayoutDirection.Ltr };
            layoutParams.SetMargins(0, CDViewHelper.PadBeetwenParamBlock, 0, 0);
            _cloudLiteLinearLayoutLocal.LayoutParameters = layoutParams;
            _cloudLiteLinearLayoutLocal.Orientation = Orientation.Vertical;

            _appServerHeaderLayoutLocal = new LinearLayout(Context);
            layoutParams = new LinearLayout.LayoutParams(-1, -2)
            { LayoutDirection = LR.IsUIRTL ? LayoutDirection.Rtl : LayoutDirection.Ltr };

            _appServerHeaderLayoutLocal.LayoutParameters = layoutParams;
            _appServerHeaderLayoutLocal.Orientation = Orientation.Horizontal;

            _headerTextLocal = new TextView(Context);
            layoutParams = new LinearLayout.LayoutParams(-2, -2)
            { LayoutDirection = LR.IsUIRTL ? LayoutDirection.Rtl : LayoutDirection.Ltr };

            _headerTextLocal.LayoutParameters = layoutParams;
            _headerTextLocal.Text = LR.Get("Alnotor App Server");
            _headerTextLocal.SetTextColor(CDViewHelper.DefaultTextViewColor);
            _headerTextLocal.SetTextSize(Android.Util.ComplexUnitType.Sp, CDViewHelper.TextSize);
            _appServerHeaderLayoutLocal.AddView(_headerTextLocal);

            _serverVersionTextViewLocal = new TextView(Context);
            layoutParams = new LinearLayout.LayoutParams(-1, -2)
            { LayoutDirection = LR.IsUIRTL ? LayoutDirection.Rtl : LayoutDirection.Ltr };
            _serverVersionTextViewLocal.LayoutParameters = layoutParams;
            _serverVersionTextViewLocal.SetTextColor(CDViewHelper.DefaultTextViewColor);
            _serverVersionTextViewLocal.SetTextSize(Android.Util.ComplexUnitType.Sp, CDViewHelper.TextSize);
            _serverVersionTextViewLocal.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
            // The base form's version field now refers to this header view, so writes through
            // _appServerVersionTextView show up in this row.
            _appServerVersionTextView = _serverVersionTextViewLocal;
            _appServerHeaderLayoutLocal.AddView(_serverVersionTextViewLocal);

            _cloudLiteLinearLayoutLocal.AddView(_appServerHeaderLayoutLocal);

            _appServerLinearLayout = new LinearLayout(Context);
            layoutParams = new LinearLayout.LayoutParams(-1, -2)
            { LayoutDirection = LR.IsUIRTL ? LayoutDirection.Rtl : LayoutDirection.Ltr };
            layoutParams.SetMargins(0, CDViewHelper.PadBetweenHeaderAndParams, 0, 0);
            _appServerLinearLayout.LayoutParameters = layoutParams;
            _appServerLinearLayout.Orientation = Orientation.Horizontal;
            // With a weight sum of 100, the address label gets weight 40 and the address value
            // weight 60, so they take 40% and 60% of the row width.
            _appServerLinearLayout.WeightSum = 100;

            var serverNetworkAddressHeaderCheckBox = new CheckBox(Context);

            // Not clickable, so the user can't tick the box; only the diagnosis results change it.
            serverNetworkAddressHeaderCheckBox.Clickable = false;
            serverNetworkAddressHeaderCheckBox.SetPadding(CDViewHelper.PadBetweenCheckBoxAndText,
                                                          0,
                                                          0,
                                                          0);
            layoutParams = new LinearLayout.LayoutParams(-1, -1)
            { LayoutDirection = LR.IsUIRTL ? LayoutDirection.Rtl : LayoutDirection.Ltr };
            layoutParams.Weight = 40;
            serverNetworkAddressHeaderCheckBox.LayoutParameters = layoutParams;
            serverNetworkAddressHeaderCheckBox.Text = LR.Get("Server network address");
            serverNetworkAddressHeaderCheckBox.SetTextColor(CDViewHelper.DefaultTextViewColor);
            serverNetworkAddressHeaderCheckBox.SetTextSize(Android.Util.ComplexUnitType.Sp, CDViewHelper.TextSize);
            // The two images are loaded only while the cached fields are null, and then both the
            // address and port state lists share them.
            if (_uncheckedDrawableLocal == null)
            {
                _uncheckedDrawableLocal = FormStack.ApplicationContext.Resources.GetDrawable(_Microsoft.Android.Resource.Designer.Resource.Drawable.uncheked_diagnosticform_checkbox);
            }

            if (_checkedDrawableLocal == null)
            {
                _checkedDrawableLocal = FormStack.ApplicationContext.Resources.GetDrawable(_Microsoft.Android.Resource.Designer.Resource.Drawable.checked_diagnosticform_checkbox);
            }

            _serverAddressStateListDrawable = new StateListDrawable();
            // A negative attribute id matches the state where that attribute is absent, so the
            // first entry serves unchecked boxes and the second serves checked ones.
            _serverAddressStateListDrawable.AddState(new int[] { -Android.Resource.Attribute.StateChecked },
                                                     _uncheckedDrawableLocal);
            _serverAddressStateListDrawable.AddState(new int[] { Android.Resource.Attribute.StateChecked },
                                                     _checkedDrawableLocal);
            serverNetworkAddressHeaderCheckBox.SetButtonDrawable(_serverAddressStateListDrawable);
            // The address row's check box is stored in serverNetworkAddressCheckBox, which the
            // data setters tick or highlight.
            serverNetworkAddressCheckBox = serverNetworkAddressHeaderCheckBox;
            _appServerLinearLayout.AddView(serverNetworkAddressHeaderCheckBox);

            serverNetworkAddressTextView = new TextView(Context);
            layoutParams = new LinearLayout.LayoutParams(-1, -1)
            { LayoutDirection = LR.IsUIRTL ? LayoutDirection.Rtl : LayoutDirection.Ltr };
            layoutParams.Weight = 60;
            serverNetworkAddressTextView.LayoutParameters = layoutParams;
            // The placeholder text comes from CDViewHelper here, while the data setters use the
            // base form's NOT_AVAILABLE_TEXT.
            serverNetworkAddressTextView.Text = CDViewHelper.NOT_AVAILABLE_TEXT;
            serverNetworkAddressTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
            serverNetworkAddressTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
            serverNetworkAddressTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, CDViewHelper.TextSize);
            _appServerLinearLayout.AddView(serverNetworkAddressTextView);

            _accessLinearLayoutLocal = new LinearLayout(Context);
            layoutParams = new LinearLayout.LayoutParams(-1, -2)
            { LayoutDirection = LR.IsUIRTL ? LayoutDirection.Rtl : LayoutDirection.Ltr };
            layoutParams.SetMargins(0, CDViewHelper.PadBetweenParams, 0, 0);

            _accessLinearLayoutLocal.LayoutParameters = layoutParams;
            _accessLinearLayoutLocal.Orientation = Orientation.Horizontal;

            var serverNetworkPortHeaderCheckBox = new CheckBox(Context);
            serverNetworkPortHeaderCheckBox.Clickable = false;
            layoutParams = new LinearLayout.LayoutParams(-2, -1)
            { LayoutDirection = LR.IsUIRTL ? LayoutDirection.Rtl : LayoutDirection.Ltr };

            serverNetworkPortHeaderCheckBox.LayoutParameters = layoutParams;
            serverNetworkPortHeaderCheckBox.Text = LR.Get("Server network port");
            serverNetworkPortHeaderCheckBox.SetPadding(CDViewHelper.PadBetweenCheckBoxAndText,
                                                       0,
                                                       0,
                                                       0);
            serverNetworkPortHeaderCheckBox.SetTextColor(CDViewHelper.DefaultTextViewColor);
            serverNetworkPortHeaderCheckBox.SetTextSize(Android.Util.ComplexUnitType.Sp, CDViewHelper.TextSize);
            // The port state list reuses the cached images. It depends on the address row above
            // having loaded them first; if this were moved earlier, both entries would hold null
            // images.
            _serverPortStateListDrawable = new StateListDrawable();
            _serverPortStateListDrawable.AddState(new int[] { -Android.Resource.Attribute.StateChecked },
                                                  _uncheckedDrawableLocal);
            _serverPortStateListDrawable.AddState(new int[] { Android.Resource.Attribute.StateChecked },
                                                  _checkedDrawableLocal);
            serverNetworkPortHeaderCheckBox.SetButtonDrawable(_serverPortStateListDrawable);
            _accessLinearLayoutLocal.AddView(serverNetworkPortHeaderCheckBox);

            serverNetworkPortCheckBox = serverNetworkPortHeaderCheckBox;
            serverNetworkPortTextView = new TextView(Context);
            // The port value fills the rest of the row beside the label, which wraps its content;
            // this row uses no weights.
            layoutParams = new LinearLayout.LayoutParams(-1, -1);
            serverNetworkPortTextView.LayoutParameters = layoutParams;
            serverNetworkPortTextView.Text = CDViewHelper.NOT_AVAILABLE_TEXT;
            serverNetworkPortTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
            serverNetworkPortTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
            serverNetworkPortTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, CDViewHelper.TextSize);
            _accessLinearLayoutLocal.AddView(serverNetworkPortTextView);

            // The rows are added in display order: address first, then port. The header row was
            // added above.
            _cloudLiteLinearLayoutLocal.AddView(_appServerLinearLayout);
            _cloudLiteLinearLayoutLocal.AddView(_accessLinearLayoutLocal);

            return _cloudLiteLinearLayoutLocal;
        }

        /// <summary>
        /// Builds the app block: a header, a status row and an App ID row. The status controls go
        /// into appStatusCheckBox and appStatusTextView, and the App ID controls go into the base
        /// fields _appIdCheckBox and _appIdTextView. Only those controls are kept in fields; the
        /// layouts and state lists built here are held only by the view tree.
        /// </summary>
        protected override LinearLayout GetAlnotorAppLinearLayout()
        {
            var alnotorAppLinearLayout = new LinearLayout(Context);
            var layoutParams = new LinearLayout.LayoutParams(-1, -1)
            { LayoutDirection = LR.IsUIRTL ? LayoutDirection.Rtl : LayoutDirection.Ltr };
            alnotorAppLinearLayout.LayoutParameters = layoutParams;
            alnotorAppLinearLayout.Orientation = Orientation.Vertical;
            alnotorAppLinearLayout.SetPadding(0, CDViewHelper.PadBeetwenParamBlock, 0, 0);

            var alnotorAppHeaderTextView = new TextView(Context);
            layoutParams = new LinearLayout.LayoutParams(-2, -2)
            { LayoutDirection = LR.IsUIRTL ? LayoutDirection.Rtl : LayoutDirection.Ltr };

            alnotorAppHeaderTextView.LayoutParameters = layoutParams;
            alnotorAppHeaderTextView.Text = LR.Get("Alnotor App");
            alnotorAppHeaderTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
            alnotorAppHeaderTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, CDViewHelper.TextSize);
            alnotorAppLinearLayout.AddView(alnotorAppHeaderTextView);

            var statusLinearLayout = new LinearLayout(Context);
            layoutParams = new LinearLayout.LayoutParams(-1, -2)
            { LayoutDirection = LR.IsUIRTL ? LayoutDirection.Rtl : LayoutDirection.Ltr };

            statusLinearLayout.SetPadding(0, CDViewHelper.PadBetweenHeaderAndParams, 0, 0);
            statusLinearLayout.LayoutParameters = layoutParams;
            statusLinearLayout.Orientation = Orientation.Horizontal;

            var statusCheckBox = new CheckBox(Context);
            statusCheckBox.Clickable = false;
            layoutParams = new LinearLayout.LayoutParams(-2, -1)
            { LayoutDirection = LR.IsUIRTL ? LayoutDirection.Rtl : LayoutDirection.Ltr };

            statusCheckBox.LayoutParameters = layoutParams;
            statusCheckBox.Text = LR.Get("Status");
            statusCheckBox.SetTextColor(CDViewHelper.DefaultTextViewColor);
            statusCheckBox.SetPadding(CDViewHelper.PadBetweenCheckBoxAndText, 0, 0, 0);
            statusCheckBox.SetTextSize(Android.Util.ComplexUnitType.Sp, CDViewHelper.TextSize);

            // Unlike the server block, each check box here loads its own fresh pair of images
            // rather than using the cached fields.
            var uncheckedDrawable = FormStack.ApplicationContext.Resources.GetDrawable(_Microsoft.Android.Resource.Designer.Resource.Drawable.uncheked_diagnosticform_checkbox);
            var checkedDrawable = FormStack.ApplicationContext.Resources.GetDrawable(_Microsoft.Android.Resource.Designer.Resource.Drawable.checked_diagnosticform_checkbox);

            // The same unchecked and checked state mapping as the server rows, built separately
            // for this box.
            var stateListDrawable = new StateListDrawable();
            stateListDrawable.AddState(new int[] { -Android.Resource.Attribute.StateChecked }, uncheckedDrawable);
            stateListDrawable.AddState(new int[] { Android.Resource.Attribute.StateChecked }, checkedDrawable);
            statusCheckBox.SetButtonDrawable(stateListDrawable);

            statusLinearLayout.AddView(statusCheckBox);
            // The status row's check box is published in appStatusCheckBox, which
            // SetCDSpecificData and SetInstructionViews tick or highlight.
            appStatusCheckBox = statusCheckBox;

            appStatusTextView = new TextView(Context);
            layoutParams = new LinearLayout.LayoutParams(-1, -1)
            { LayoutDirection = LR.IsUIRTL ? LayoutDirection.Rtl : LayoutDirection.Ltr };

            appStatusTextView.LayoutParameters = layoutParams;
            appStatusTextView.Text = CDViewHelper.NOT_AVAILABLE_TEXT;
            appStatusTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
            appStatusTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
            appStatusTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, CDViewHelper.TextSize);
            statusLinearLayout.AddView(appStatusTextView);

            alnotorAppLinearLayout.AddView(statusLinearLayout);

            var appLinearLayout = new LinearLayout(Context);
            layoutParams = new LinearLayout.LayoutParams(-1, -2)
            { LayoutDirection = LR.IsUIRTL ? LayoutDirection.Rtl : LayoutDirection.Ltr };

            appLinearLayout.LayoutParameters = layoutParams;
            appLinearLayout.Orientation = Orientation.Horizontal;
            appLinearLayout.SetPadding(0, CDViewHelper.PadBetweenParams, 0, 0);

            // With a weight sum of 100, the App ID label and value get weight 50 each and split
            // the row width equally.
            appLinearLayout.WeightSum = 100;

            var appIdHeaderCheckBox = new CheckBox(Context);
            appIdHeaderCheckBox.Clickable = false;
            // The third constructor argument is the weight, 50 here, so no separate Weight
            // assignment is needed.
            layoutParams = new LinearLayout.LayoutParams(-1, -1, 50)
            { LayoutDirection = LR.IsUIRTL ? LayoutDirection.Rtl : LayoutDirection.Ltr };

            appIdHeaderCheckBox.LayoutParameters = layoutParams;
            appIdHeaderCheckBox.Text = LR.Get("App ID");
            appIdHeaderCheckBox.SetTextColor(CDViewHelper.DefaultTextViewColor);
            appIdHeaderCheckBox.SetPadding(CDViewHelper.PadBetweenCheckBoxAndText, 0, 0, 0);
            appIdHeaderCheckBox.SetTextSize(Android.Util.ComplexUnitType.Sp, CDViewHelper.TextSize);

            uncheckedDrawable = FormStack.ApplicationContext.Resources.GetDrawable(_Microsoft.Android.Resource.Designer.Resource.Drawable.uncheked_diagnosticform_checkbox);
            checkedDrawable = FormStack.ApplicationContext.Resources.GetDrawable(_Microsoft.Android.Resource.Designer.Resource.Drawable.checked_diagnosticform_checkbox);

            stateListDrawable = new StateListDrawable();
            stateListDrawable.AddState(new int[] { -Android.Resource.Attribute.StateChecked }, uncheckedDrawable);
            stateListDrawable.AddState(new int[] { Android.Resource.Attribute.StateChecked }, checkedDrawable);
            appIdHeaderCheckBox.SetButtonDrawable(stateListDrawable);
            appLinearLayout.AddView(appIdHeaderCheckBox);

            // These base fields are then used by SetCDCommonData and SetInstructionViews to show
            // and mark the App ID.
            _appIdCheckBox = appIdHeaderCheckBox;
            _appIdTextView = new TextView(Context);
            layoutParams = new LinearLayout.LayoutParams(-1, -1, 50)
            { LayoutDirection = LR.IsUIRTL ? LayoutDirection.Rtl : LayoutDirection.Ltr };

            _appIdTextView.LayoutParameters = layoutParams;
            _appIdTextView.Text = CDViewHelper.NOT_AVAILABLE_TEXT;
            _appIdTextView.SetTextColor(CDViewHelper.DefaultTextViewColor);
            _appIdTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
            _appIdTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, CDViewHelper.TextSize);
            appLinearLayout.AddView(_appIdTextView);

            alnotorAppLinearLayout.AddView(appLinearLayout);

            return alnotorAppLinearLayout;
        }

        /// <summary>
        /// Resets the six controls this class owns through ResetControlToDefault. The base call
        /// then resets the shared rows.
        /// </summary>
        protected override void ResetAllDataFromView()
        {
            ResetControlToDefault(serverNetworkAddressTextView);
            ResetControlToDefault(serverNetworkPortTextView);
            ResetControlToDefault(appStatusTextView);

            ResetControlToDefault(serverNetworkAddressCheckBox);
            ResetControlToDefault(serverNetworkPortCheckBox);
            ResetControlToDefault(appStatusCheckBox);

            base.ResetAllDataFromView();
        }

        #endregion
    }
}
