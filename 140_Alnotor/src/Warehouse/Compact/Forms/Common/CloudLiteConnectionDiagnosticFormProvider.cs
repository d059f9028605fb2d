/*
 * Builds and drives an Android screen that diagnoses a Cloud Lite connection, supplying wait,
 * result, aborted and follow-up views through IConnectionDiagnosticFormProvider. A result comes
 * from one of two sources: a chain of live checks (network, device IP, ping, Cloud Lite
 * connection, access, shared files), or the parsing of a recognised external error text. Either
 * way, each status is mapped to its display text. UpdateData paints those statuses into the rows,
 * and UpdateInstructionViews sets the instruction, the subtitle and the main-button handler.
 * GetMainView creates the views, and flags set during a pass steer the click handlers that raise
 * ButtonClicked or open help dialogs. Initialize must supply the Context before any view is built.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.View;
using Alnotor.Connectivity.CloudLite;
using Alnotor.Connectivity.CloudLite.Models;
using Alnotor.Infrastructure;
using Alnotor.Platform.Exchange.ViewModels;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact.CrashDetect;
using Alnotor.Warehouse.Compact.Exchanging.Diagnostics;
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using static Alnotor.Log;
using FormStack = Alnotor.CompactForms.FormStack;
using MessageBoxButtons = Alnotor.CompactForms.MessageBoxButtons;

namespace Alnotor.Warehouse.Compact.Forms.Common
{
  /// <summary>
  /// Holds the state of one diagnostic screen: the view references built by GetMainView and the
  /// flags that a pass sets and the button handlers read later. Inside GetDiagnosticResultView, a
  /// result flows from GetDiagnosticResult or GetDiagnosticResultForExpectedError through LogData,
  /// UpdateData, UpdateInstructionViews and SetRequiredDataToView, in that order.
  /// </summary>
  public class CloudLiteConnectionDiagnosticFormProvider : IConnectionDiagnosticFormProvider
  {
    private const string YANDEX_DNS = "http://77.88.8.8";
    private const string GOOGLE_DNS = "http://8.8.8.8";
    private const string ALNOTOR_SUPPORT_URL = "https://www.vendor-support.example/support/";
    /// <summary>
    /// Joins the server and client versions into one status value, such as "2.1SEPARATOR2.0", which
    /// UpdateData splits back into the two version views. If the marker appeared inside either
    /// version text, the split would give more than two parts and UpdateData would leave the
    /// version views unchanged.
    /// </summary>
    private const string SEPARATOR = "SEPARATOR";
    private const string APP_SERVER_TEXT = "The App Server";
    private const string BLACK_COLOR_HEX_STRING = "#1D1D1D";
    private const string UNKNOWN_VALUE_TEXT = "-";
    /// <summary>
    /// These LR.Get texts are static fields, so each one is translated once, when the type is first
    /// initialised, and keeps that language afterwards. Several of them are also search keys:
    /// IsExpectedError and GetDiagnosticResultForExpectedError test an external error message
    /// against them with Contains. A message produced in another language therefore matches none of
    /// them.
    /// </summary>
    private static string NO_NETWORK_IP_ADDRESS_TEXT = LR.Get("No network IP address was assigned to this device. Check DHCP or manually assign the IP address in device’s network settings.");
    private static string NOT_UPLOAD_APP_DESCRIPTION_FILE = LR.Get("Failed to upload the app description file.");
    private static string NO_USER_IN_CONF_TEXT = LR.Get("There are no users in the configuration.");
    /// <summary>
    /// Takes the server version first and the client version second; both version branches of
    /// GetDiagnosticResultForExpectedError pass them in that order.
    /// </summary>
    private static string INCOMPATIBILITY_VERSIONS_TEXT = LR.Get("The App Server ({0}) and the App ({1}) are incompatible. Please, update the App or update the App Server, depending on the licenses you have.");
    private static string NOT_LOAD_CONF_FILE_TEXT = LR.Get("Couldn't load the configuration file.");
    private static string NO_WAREHOUSES_IN_CONF_TEXT = LR.Get("There are no warehouses in the configuration.");
    private static string INCOMPATIBILITY_CONFIGURATION = LR.Get("The configuration was created for a later version of the program");
    /// <summary>
    /// Regular expression, itself passed through LR.Get, whose two groups capture the server and
    /// client versions from the incompatibility message. For "The App Server (5.1) and the App
    /// (5.0) are incompatible", group 1 is "5.1" and group 2 is "5.0". The bracket classes stop
    /// each group at the first parenthesis.
    /// </summary>
    private static string VERSIONS_REGEX_PATTERN = LR.Get("The App Server \\(([^\\(\\)]*)\\) and the App \\(([^\\(\\)]*)\\) are incompatible");
    /// <summary>
    /// Captures the client version first and the server version second from a message with bold
    /// tags. For "The current version of the application &lt;b&gt;5.0&lt;/b&gt; is too low to work
    /// correctly with the server version &lt;b&gt;5.1&lt;/b&gt;", groups 1 and 2 are "5.0" and
    /// "5.1". Only digits and dots are accepted inside the tags.
    /// </summary>
    private static string INCOMPATIBILITY_VERSIONS_TEXT_2_REGEX = LR.Get("The current version of the application <b>([\\d.]+)<\\/b> is too low to work correctly with the server version <b>([\\d.]+)<\\/b>");
    /// <summary>
    /// Fragment of the same message. GetDiagnosticResultForExpectedError uses it with Contains to
    /// choose its branch before trying the full regex.
    /// </summary>
    private static string INCOMPATIBILITY_VERSIONS_TEXT_2 = LR.Get("is too low to work correctly with the server version");
    /// <summary>
    /// Appended after a newline to the client-side update message, so the download path follows the
    /// version the user must install.
    /// </summary>
    private static string INSTRUCTION_FOR_UPDATE_PLATFORM = LR.Get("Go to the Alnotor website in the <b>“Help”</b> > <b>“Distributions and Updates”</b> section and download the desired version.");
    private static string SET_USER_TEXT = LR.Get("Please, set up a user.");
    private static string READ_INSTRUCTION_TEXT = LR.Get("Read instruction");
    private static string READ_INSTRUCTION_FIX_IT_TEXT = LR.Get("Read instructions, fix it and try again");
    /// <summary>
    /// Formatted with an empty string before use, so "None{0}" becomes "None", and
    /// GetDiagnosticResult wraps it as "&lt;b&gt;None&lt;/b&gt;".
    /// </summary>
    private static string NONE_TEXT = LR.Get("None{0}");
    private static string GREEN_COLOR_HEX_STRING = "#31B465";
    private static string CONTACT_SUPPORT_TEXT = LR.Get("Contact support");
    private static string TAKE_ACTION_TEXT = LR.Get("TAKE ACTION:");
    private static string OK_TEXT = LR.Get("OK");
    private static string ERROR_TEXT = LR.Get("Error");
    /// <summary>
    /// Takes three arguments, filled in this order by GetDiagnosticResultForExpectedError: the
    /// schema version found in the message, the supported schema version, and the version to
    /// install.
    /// </summary>
    private static string UNSUPPORTED_SCHEMA_VERSION_MESSAGEBOX_TEXT = LR.Get("The configuration schema version (v{0}) differs from the supported one (v{1}).\r\n\r\nYou need to download and install the update (v{2}).");
    /// <summary>
    /// The schema-mismatch case is recognised only when a message contains both this fragment and
    /// the next one. IsExpectedError and GetDiagnosticResultForExpectedError apply the same rule.
    /// </summary>
    private static string UNSUPPORTED_SCHEMA_VERSION_TEXT_1 = LR.Get("The configuration schema version");
    private static string UNSUPPORTED_SCHEMA_VERSION_TEXT_2 = LR.Get("is not the same as the supported");
    private static string ABORTED_TEXT = LR.Get("Aborted");
    private Context _context;
    /// <summary>
    /// Set when a retry cannot help. OnClickReadInstructionButton then shows the error QR dialog
    /// and offers to send logs, instead of opening the instruction link. Cleared at the start of
    /// each GetDiagnosticResultView pass.
    /// </summary>
    private bool _isIrreparableError;
    /// <summary>
    /// When true, OnClickTryAgainButton raises Done instead of Retry, so the same button ends the
    /// diagnostic rather than repeating it. Cleared at the start of each pass. The recognised
    /// external-error branches set it, and so does the unrecognised-error case in
    /// UpdateInstructionViews.
    /// </summary>
    private bool _needExit;
    /// <summary>
    /// Caches the ticket id returned after logs were sent, so reopening the error dialog shows that
    /// id without sending the logs again. OnClickTryAgainButton clears it.
    /// </summary>
    private string _lastTickedId;
    /// <summary>
    /// Static, so the flag is shared by every instance. When set, GetDiagnosticResultView skips the
    /// checks and builds a result with an empty status map.
    /// </summary>
    private static bool _showImmediately;
    private string _subtitleValue;
    /// <summary>
    /// Assigning the subtitle stores it and raises TitleFormChanged with TitleForm.SubTitle;
    /// reading it returns the stored value and raises nothing. The event is copied to a local
    /// before the null test, so a handler removed between the test and the call cannot cause a null
    /// call.
    /// </summary>
    private string _subTitleProp
    {
      get => this._subtitleValue;
      set
      {
        this._subtitleValue = value;
        Action<string, TitleForm> titleFormChanged = this.TitleFormChanged;
        if (titleFormChanged == null)
          return;
        titleFormChanged(value, TitleForm.SubTitle);
      }
    }
    private CloudLiteDiagnosticExternalData _diagnosticData;
    /// <summary>
    /// Prefers the id in the external diagnostic data and falls back to the id of
    /// MainApp.CurrentApp. Returns null when both are null or empty. _diagnosticData must not be
    /// null, or the first test throws.
    /// </summary>
    private string AppId
    {
      get
      {
        if (!string.IsNullOrEmpty(this._diagnosticData.AppId))
          return this._diagnosticData.AppId;
        return !string.IsNullOrEmpty(MainApp.CurrentApp?.Id) ? MainApp.CurrentApp?.Id : (string) null;
      }
    }
    /// <summary>
    /// Token of the current pass. GetDiagnosticResultView stores it and passes it on to the result
    /// builders and UpdateInstructionViews.
    /// </summary>
    private CancellationToken _cancelToken;
    /// <summary>
    /// True after UpdateInstructionViews shows the all-OK state. GetViewAfterCompleteDiagnostic
    /// then keeps the Done button instead of switching to the retry state.
    /// </summary>
    private bool _allOk;
    /// <summary>
    /// The view fields below stay null until GetMainView builds them (GetWaitView builds waitView).
    /// Each call replaces them with new instances, so values and handlers attached to earlier views
    /// are not carried over.
    /// </summary>
    protected LinearLayout mainView;
    protected LinearLayout waitView;
    protected TextView instructionTextView;
    protected TextView clientVersionTextView;
    protected TextView appServerVersionTextView;
    protected TextView networkStateTextView;
    protected TextView deviceIpStateTextView;
    protected TextView internetExchangeServerTextView;
    protected TextView appIdTextView;
    protected TextView readInstructionHyperLinkTextView;
    protected Button mainButton;
    protected TextView cloudLiteTextView;
    protected TextView appAccessRightsTextView;
    protected CheckBox networkCheckBox;
    protected CheckBox deviceIpCheckBox;
    protected CheckBox internetExchangeServerCheckBox;
    protected CheckBox appAccessRightsCheckBox;
    protected CheckBox appIdCheckBox;
    /// <summary>
    /// Ticket-id label inside the error QR dialog. GetFatalErrorQrCodeView assigns it, and the
    /// log-sending callbacks write to it.
    /// </summary>
    private TextView _logArchiveIdTextView;
    /// <summary>
    /// UpdateData sets this from the network and ping statuses. When it is true the help handlers
    /// open the browser; when it is false they show a QR code dialog.
    /// </summary>
    private bool _haveNetwork;
    /// <summary>
    /// Maps the boolean from ConnectionDiagnostics.CheckNetworkStatus onto the OK or the
    /// not-connected status.
    /// </summary>
    private CloudLiteConnectionDiagnosticsStatus GetNetworkStatus() => ConnectionDiagnostics.CheckNetworkStatus() ? CloudLiteConnectionDiagnosticsStatus.ConnectToNetworkOk : CloudLiteConnectionDiagnosticsStatus.NotConnectedToNetwork;

    /// <summary>
    /// Failure is decided only by a null or empty address. The raw value is returned with either
    /// status, so the OK case carries the address that UpdateData writes into the IP row.
    /// </summary>
    private (CloudLiteConnectionDiagnosticsStatus Status, string Value) GetDeviceIpAddress()
    {
      string addressInternal = ConnectionDiagnostics.GetDeviceIpAddressInternal();
      return string.IsNullOrEmpty(addressInternal) ? (CloudLiteConnectionDiagnosticsStatus.GetDeviceIpAddressFailed, addressInternal) : (CloudLiteConnectionDiagnosticsStatus.GetDeviceIpAddressOk, addressInternal);
    }

    /// <summary>
    /// Pings the first host and, only when it reports PingFailed, the second. Each attempt has a
    /// 3000 ms timeout, so an unreachable network can hold this call for about six seconds. The
    /// result of the second attempt is returned as it is.
    /// </summary>
    private CloudLiteConnectionDiagnosticsStatus GetServerPingStatus()
    {
      CloudLiteConnectionDiagnosticsStatus pingServiceStatus = this.GetPingServiceStatus("http://77.88.8.8");
      if (pingServiceStatus == CloudLiteConnectionDiagnosticsStatus.PingFailed)
        pingServiceStatus = this.GetPingServiceStatus("http://8.8.8.8");
      return pingServiceStatus;
    }

    private CloudLiteConnectionDiagnosticsStatus GetPingServiceStatus(string serviceUrl)
    {
      try
      {
        if (serviceUrl.IndexOf("//") < 0)
          serviceUrl = "http://" + serviceUrl;
        Uri serviceUri = new Uri(serviceUrl);
        using (Ping ping = new Ping())
          return ping.Send(serviceUri.Host, 3000).Status == IPStatus.Success ? CloudLiteConnectionDiagnosticsStatus.PingSuccess : CloudLiteConnectionDiagnosticsStatus.PingFailed;
      }
      catch
      {
        return CloudLiteConnectionDiagnosticsStatus.PingFailed;
      }
    }

    /// <summary>
    /// Calls the helper's CheckConnection with true and maps its boolean result to the OK or the
    /// no-connection status.
    /// </summary>
    private CloudLiteConnectionDiagnosticsStatus GetCloudLiteConnectionStatus() => this._diagnosticData.Helper.CheckConnection(true) ? CloudLiteConnectionDiagnosticsStatus.ConnectionToCloudLiteOk : CloudLiteConnectionDiagnosticsStatus.NoConnectionToCloudLite;

    /// <summary>
    /// A decline wins over a confirmation. CloudLiteAccessConfirmed results only when the access is
    /// confirmed and not declined. Any declined state gives CloudLiteAccessDeclined, and the
    /// remaining case gives CloudLiteAccessNotConfirmed.
    /// </summary>
    private CloudLiteConnectionDiagnosticsStatus GetCloudLiteAccessStatus()
    {
      ConfirmationState confirmationInfo = this._diagnosticData.Helper.GetConfirmationInfo();
      return confirmationInfo.IsConfirmed && !confirmationInfo.IsDeclined ? CloudLiteConnectionDiagnosticsStatus.CloudLiteAccessConfirmed : (confirmationInfo.IsDeclined ? CloudLiteConnectionDiagnosticsStatus.CloudLiteAccessDeclined : CloudLiteConnectionDiagnosticsStatus.CloudLiteAccessNotConfirmed);
    }

    private CloudLiteConnectionDiagnosticsStatus CheckLocalConfigurationFiles() => CloudLiteConnectionDiagnosticsStatus.CloudLiteLocalFilesOk;

    /// <summary>
    /// Succeeds as soon as one entry in the to-device content list has a file name starting with
    /// "Environment". A null list, an empty list or no such name yields
    /// CloudLiteFoundSharedFilesError. StartsWith is called without a comparison argument, so it
    /// compares with the current culture.
    /// </summary>
    private CloudLiteConnectionDiagnosticsStatus CheckCloudLiteSharedFilesExist()
    {
      List<ContentFileInfo> toDeviceContentList = this._diagnosticData.Helper.GetToDeviceContentList();
      if (toDeviceContentList != null)
      {
        foreach (ContentFileInfo contentFileInfo in toDeviceContentList)
        {
          if (contentFileInfo.FileName.StartsWith("Environment"))
            return CloudLiteConnectionDiagnosticsStatus.CloudLiteSharedFilesOk;
        }
      }
      return CloudLiteConnectionDiagnosticsStatus.CloudLiteFoundSharedFilesError;
    }

    /// <summary>
    /// Stores the external data that supplies the app id, the external error message and the helper
    /// used by the Cloud Lite checks. Nothing else is set up until Initialize and the view getters
    /// run.
    /// </summary>
    public CloudLiteConnectionDiagnosticFormProvider(CloudLiteDiagnosticExternalData data) => this._diagnosticData = data;

    ~CloudLiteConnectionDiagnosticFormProvider()
    {
      this._context = (Context) null;
      this.mainView = (LinearLayout) null;
      this.waitView = (LinearLayout) null;
      this.instructionTextView = (TextView) null;
      this.clientVersionTextView = (TextView) null;
      this.appServerVersionTextView = (TextView) null;
      this.networkStateTextView = (TextView) null;
      this.deviceIpStateTextView = (TextView) null;
      this.internetExchangeServerTextView = (TextView) null;
      this.appIdTextView = (TextView) null;
      this.mainButton = (Button) null;
      this.cloudLiteTextView = (TextView) null;
      this.appAccessRightsTextView = (TextView) null;
      this.networkCheckBox = (CheckBox) null;
      this.deviceIpCheckBox = (CheckBox) null;
      this.internetExchangeServerCheckBox = (CheckBox) null;
      this.appAccessRightsCheckBox = (CheckBox) null;
      this.appIdCheckBox = (CheckBox) null;
    }

    /// <summary>
    /// The button handlers below raise this with Done, Retry or Abort. With no subscriber, clicks
    /// that reach those handlers change nothing.
    /// </summary>
    public event Action<ButtonClickState> ButtonClicked;

    public event Action<string, TitleForm> TitleFormChanged;

    /// <summary>
    /// Must be called before any view getter, because the views and dialogs here are constructed
    /// with this Context.
    /// </summary>
    public void Initialize(Context context) => this._context = context;

    /// <summary>
    /// Builds a new wait view on each call. Its abort button raises Abort through
    /// OnClickAbortButton.
    /// </summary>
    public LinearLayout GetWaitContentView(CancellationToken token)
    {
      this.waitView = this.GetWaitView();
      return this.waitView;
    }

    /// <summary>
    /// Builds a new main view and at once marks each of the five rows as Aborted. It needs
    /// Initialize to have run, but no diagnostic data.
    /// </summary>
    public LinearLayout GetAbortedDiagnosticView(CancellationToken token)
    {
      this.mainView = this.GetMainView();
      this.SetAbortedViewData();
      return this.mainView;
    }

    /// <summary>
    /// Runs one diagnostic pass and returns its view. Returns null when no result was produced or
    /// when the token was cancelled during the pass.
    /// </summary>
    public LinearLayout GetDiagnosticResultView(CancellationToken token)
    {
      this._cancelToken = token;
      // Both flags are cleared per pass; a value left over from the previous pass would change
      // what the Try again and Read instruction buttons do.
      this._isIrreparableError = false;
      this._needExit = false;
      ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus>? diagnosticResult;
      // Picks the result source in this order: the static shortcut, then a non-empty external
      // error that IsExpectedError recognises, then the live checks. An unrecognised external
      // error still runs the live checks. It is shown later by UpdateInstructionViews when the
      // result is not marked as an expected error.
      if (CloudLiteConnectionDiagnosticFormProvider._showImmediately)
        diagnosticResult = new ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus>(new Dictionary<CloudLiteConnectionDiagnosticsStatus, string>());
      else if (!string.IsNullOrEmpty(this._diagnosticData.ExternalErrorMessage) && this.IsExpectedError(this._diagnosticData.ExternalErrorMessage))
        diagnosticResult = this.GetDiagnosticResultForExpectedError(this._diagnosticData.ExternalErrorMessage, this._cancelToken);
      else
        diagnosticResult = this.GetDiagnosticResult(this._cancelToken);
      // A null result means nothing was built, so the view fields are left as they were and the
      // host receives null.
      if (!diagnosticResult.HasValue)
        return (LinearLayout) null;
      // Logged before any view work, so the statuses reach the log even if building the view
      // throws.
      this.LogData(diagnosticResult, this._diagnosticData.ExternalErrorMessage);
      // Order matters. GetMainView creates the row, instruction and button views that the next
      // three calls write to; calling those first would dereference null fields.
      this.mainView = this.GetMainView();
      this.UpdateData(diagnosticResult.Value, token);
      this.UpdateInstructionViews(diagnosticResult.Value, this._cancelToken);
      // Runs after UpdateInstructionViews, so its client-version and app-id values replace
      // whatever the status rows wrote there.
      this.SetRequiredDataToView();
      // Cancellation is checked once more after the view is filled. A cancelled pass resets the
      // rows to their defaults and returns null, so a half-finished result is not shown.
      if (!token.IsCancellationRequested)
        return this.mainView;
      this.ResetAllDataFromView();
      return (LinearLayout) null;
    }

    /// <summary>
    /// Called once the host is done with a result. An all-OK result keeps its Done button. Any
    /// other result loses its main-button handlers and switches to the "Fixed, try again" state,
    /// with the instruction link shown.
    /// </summary>
    public LinearLayout GetViewAfterCompleteDiagnostic(CancellationToken token)
    {
      if (this._allOk)
        return this.mainView;
      this.UnsubscribeAllButtonEvents();
      this.SetUserReturnState();
      return this.mainView;
    }

    /// <summary>
    /// Needs the views from GetMainView. The Try again handler is removed before it is added, so
    /// repeated calls leave one subscription, and setting the subtitle raises TitleFormChanged.
    /// UpdateData also calls this when the token is cancelled in the middle of its loop.
    /// </summary>
    public void SetAbortedViewData()
    {
      this.instructionTextView.Text = LR.Get("Diagnostics aborted");
      this.instructionTextView.SetTextColor(Color.ParseColor("#1D1D1D"));
      this.networkStateTextView.Text = CloudLiteConnectionDiagnosticFormProvider.ABORTED_TEXT;
      this.deviceIpStateTextView.Text = CloudLiteConnectionDiagnosticFormProvider.ABORTED_TEXT;
      this.internetExchangeServerTextView.Text = CloudLiteConnectionDiagnosticFormProvider.ABORTED_TEXT;
      this.appAccessRightsTextView.Text = CloudLiteConnectionDiagnosticFormProvider.ABORTED_TEXT;
      this.appIdTextView.Text = CloudLiteConnectionDiagnosticFormProvider.ABORTED_TEXT;
      this.mainButton.Text = LR.Get("Try again");
      this.mainButton.SetAllCaps(false);
      this.mainButton.SetTextColor(Android.Graphics.Color.White);
      this.mainButton.SetBackgroundColor(Color.ParseColor("#E97219"));
      this.mainButton.Click -= new EventHandler(this.OnClickTryAgainButton);
      this.mainButton.Click += new EventHandler(this.OnClickTryAgainButton);
      this._subTitleProp = CloudLiteConnectionDiagnosticFormProvider.ABORTED_TEXT;
    }

    /// <summary>
    /// Turns a recognised external error into a result without running checks. The message is
    /// tested against the known texts in a fixed order, and the first match builds the status rows,
    /// instruction, error code and button. Afterwards, the network, IP, connection and access rows
    /// are added as passed. An empty message returns null; a message that matches no branch still
    /// gets the passed rows.
    /// </summary>
    private ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus>? GetDiagnosticResultForExpectedError(
      string externalErrorMessage,
      CancellationToken token)
    {
      if (string.IsNullOrEmpty(externalErrorMessage))
        return new ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus>?();
      // Cleared by the version and schema branches, which decide the app-id row themselves. While
      // it stays true, an AppIdNotOk row is appended at the end unless a branch already added one.
      bool needAppIdStatus = true;
      ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus> data = new ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus>(new Dictionary<CloudLiteConnectionDiagnosticsStatus, string>());
      if (externalErrorMessage.Contains(LR.Get(CloudLiteConnectionDiagnosticFormProvider.NO_USER_IN_CONF_TEXT)))
      {
        string appIdValue = string.Empty;
        try
        {
          // Captures the text between an apostrophe followed by " (" and the last closing
          // parenthesis. For "...configuration 'Main' (app1)." the value is "app1". Because the
          // group is greedy, any later parentheses in the message would be included in it.
          MatchCollection matchCollection = new Regex("\\' \\((.*)\\)").Matches(externalErrorMessage);
          if (matchCollection.Count >= 1)
            appIdValue = matchCollection[0].Groups[1].Value;
        }
        catch (Exception ex)
        {
          Log.Write(ex, LogType.Error);
        }
        // Dictionary.Add throws on a repeated key, which is why the final block calls ContainsKey
        // before adding its own AppIdNotOk.
        data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.AppIdNotOk, appIdValue);
        data.InstructionMessage = this.GetTakeActionText(CloudLiteConnectionDiagnosticFormProvider.NO_USER_IN_CONF_TEXT + " " + CloudLiteConnectionDiagnosticFormProvider.SET_USER_TEXT);
        data.InstructionHexColor = "#1D1D1D";
        // UpdateInstructionViews turns the error code into the screen subtitle through
        // _subTitleProp, and wires this button text to OnClickReadInstructionButton.
        data.ErrorCode = "CCT0403";
        data.ButtonText = CloudLiteConnectionDiagnosticFormProvider.READ_INSTRUCTION_TEXT;
        data.ButtonHexColor = CloudLiteConnectionDiagnosticFormProvider.GREEN_COLOR_HEX_STRING;
        data.IsExpectedError = true;
        // With _needExit set, the retry button ends the diagnostic with Done. This branch does not
        // mark the error irreparable, so Read instruction opens the help link or its QR code.
        this._needExit = true;
      }
      else if (externalErrorMessage.Contains(LR.Get(CloudLiteConnectionDiagnosticFormProvider.NOT_UPLOAD_APP_DESCRIPTION_FILE)))
      {
        data.InstructionMessage = this.GetTakeActionText(CloudLiteConnectionDiagnosticFormProvider.NOT_UPLOAD_APP_DESCRIPTION_FILE + " " + LR.Get("Please, delete the app and reconnect to it again."));
        data.InstructionHexColor = "#1D1D1D";
        data.ErrorCode = "CCT0401";
        data.ButtonText = CloudLiteConnectionDiagnosticFormProvider.READ_INSTRUCTION_TEXT;
        data.ButtonHexColor = CloudLiteConnectionDiagnosticFormProvider.GREEN_COLOR_HEX_STRING;
        data.IsExpectedError = true;
        this._needExit = true;
        // Unlike the branch above, this one also marks the error irreparable, so Read instruction
        // shows the error QR dialog and offers to send logs.
        this._isIrreparableError = true;
      }
      else if (externalErrorMessage.Contains(CloudLiteConnectionDiagnosticFormProvider.INCOMPATIBILITY_CONFIGURATION))
      {
        MatchCollection matchCollection = new Regex("\\d+\\.\\d+\\.\\d+\\.\\d+").Matches(externalErrorMessage);
        string currentVersion = string.Empty;
        string configVersion = string.Empty;
        try
        {
          if (matchCollection.Count >= 1)
          {
            currentVersion = matchCollection[0].Value;
            configVersion = matchCollection[1].Value;
          }
        }
        catch (Exception ex)
        {
          Log.Write(ex, LogType.Error);
        }
        data.InstructionMessage = this.GetTakeActionText(string.Format(LR.Get("The configuration was created for a later version of the program: {0}. Current version: {1}. Please, make sure they are compatible."), (object) configVersion, (object) currentVersion));
        data.InstructionHexColor = "#1D1D1D";
        data.ErrorCode = "CCT0101";
        data.ButtonText = CloudLiteConnectionDiagnosticFormProvider.READ_INSTRUCTION_TEXT;
        data.ButtonHexColor = CloudLiteConnectionDiagnosticFormProvider.GREEN_COLOR_HEX_STRING;
        this._needExit = true;
        data.IsExpectedError = true;
      }
      else if (externalErrorMessage.Contains(CloudLiteConnectionDiagnosticFormProvider.NO_WAREHOUSES_IN_CONF_TEXT ?? ""))
      {
        string appIdValue = string.Empty;
        try
        {
          MatchCollection matchCollection = new Regex("\\' \\((.*)\\)").Matches(externalErrorMessage);
          if (matchCollection.Count >= 1)
            appIdValue = matchCollection[0].Groups[1].Value;
        }
        catch (Exception ex)
        {
          Log.Write(ex, LogType.Error);
        }
        data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.AppIdNotOk, appIdValue);
        data.InstructionMessage = this.GetTakeActionText(CloudLiteConnectionDiagnosticFormProvider.NO_WAREHOUSES_IN_CONF_TEXT + " " + LR.Get("Please, set up warehouses."));
        data.InstructionHexColor = "#1D1D1D";
        data.ErrorCode = "CCT0404";
        data.ButtonText = CloudLiteConnectionDiagnosticFormProvider.READ_INSTRUCTION_TEXT;
        data.ButtonHexColor = CloudLiteConnectionDiagnosticFormProvider.GREEN_COLOR_HEX_STRING;
        data.IsExpectedError = true;
        this._needExit = true;
      }
      else if (externalErrorMessage.Contains(CloudLiteConnectionDiagnosticFormProvider.INCOMPATIBILITY_VERSIONS_TEXT_2))
      {
        try
        {
          MatchCollection matchCollection = new Regex(CloudLiteConnectionDiagnosticFormProvider.INCOMPATIBILITY_VERSIONS_TEXT_2_REGEX).Matches(externalErrorMessage);
          string serverVersion = string.Empty;
          string clientVersion = string.Empty;
          if (matchCollection.Count == 1 && matchCollection[0].Groups.Count == 3)
          {
            clientVersion = matchCollection[0].Groups[1].Value;
            serverVersion = matchCollection[0].Groups[2].Value;
            try
            {
              // Chooses between three outcomes. A critical difference on the server side checks
              // whether this device may take the update. A critical difference on the client side
              // tells the user to install a platform update. No critical difference shows both
              // versions as compatible.
              if (CheckUpdate.IsCriticalVersionDifferenceWith(CheckEntry.Server))
              {
                // When the message gave no server version, CheckUpdate is asked for it.
                if (string.IsNullOrEmpty(serverVersion))
                  serverVersion = CheckUpdate.GetServerVersion().ToString();
                // A null description leads to the offline instructions, which tell the user to
                // fetch and install the package by hand.
                CheckUpdate.SoftwareVersionDescription versionDescription = CheckUpdate.GetVersionDescription();
                if (versionDescription != null)
                {
                  try
                  {
                    // A successful license check adds VersionCompatibleUpdateApp with the
                    // described version, which UpdateData passes to the download dialog. A
                    // SupportUntilLicensingException leads to the subscription-renewal text, and
                    // any other exception to the not-found text. UpdateData shows both of those in
                    // a Cannot Update box.
                    Alnotor.Licensing.LicenseManager.CheckLicense(new string[1]{ PathConfiguration.MainPath }, CommonDevice.GetDeviceId(), MainApp.CurrentApp, (string) null, Alnotor.Warehouse.Environment.Id, true, Alnotor.Licensing.LicenseManager.DeviceType.Terminal);
                    data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.VersionCompatibleUpdateApp, versionDescription.Version.ToString());
                  }
                  catch (Alnotor.Licensing.SupportUntilLicensingException)
                  {
                    data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.VersionCompatibleCannotUpdate, LR.Get("<b>Navigate to the product page on our website Alnotor</b> → add the \"Subscription Renewal\" for updates to your cart → complete the <b>payment for the subscription renewal.</b>\n\nYou will receive an activation code via email. <b>Use the code to activate your subscription.</b>"));
                  }
                  catch (Exception ex)
                  {
                    Log.Write(ex, LogType.Informational);
                    data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.VersionCompatibleNotOk, string.Format(LR.Get("An update ({0}) is needed to connect, but this device’s subscription for updates not found."), (object) serverVersion));
                  }
                }
                else
                {
                  Log.Write("VersionDescription is null");
                  data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.VersionCompatibleCannotUpdateOffline, string.Format(LR.Get("You need to download and install the update (v{0}) for the client.\n\n<b>Remove the current application</b> go to the website <b>Alnotor</b> → <b>then navigate to Support</b> → <b>Downloads</b> → <b>version v{0}.</b> \nDownload the APK to your PC → then transfer the APK to your device using a USB cable → <b>install the client on your device.</b>"), (object) serverVersion));
                }
              }
              else if (CheckUpdate.IsCriticalVersionDifferenceWith(CheckEntry.Client))
                data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.VersionCompatibleCannotConnect, string.Format(LR.Get("To connect you need to download and install the update ({0}).") + System.Environment.NewLine + CloudLiteConnectionDiagnosticFormProvider.INSTRUCTION_FOR_UPDATE_PLATFORM, (object) MainApp.ProgramVersion));
              else
                data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.VersionCompatibleOk, serverVersion + "SEPARATOR" + MainApp.ProgramVersion);
            }
            catch (Exception ex)
            {
              Log.Write(ex, LogType.Error);
            }
            // Runs even when the version decision above threw, because that exception is caught
            // and logged. The app-id row is marked OK and needAppIdStatus is cleared, so the final
            // block adds no AppIdNotOk row.
            data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.AppIdOk, this.AppId);
            data.InstructionMessage = this.GetTakeActionText(string.Format(CloudLiteConnectionDiagnosticFormProvider.INCOMPATIBILITY_VERSIONS_TEXT, (object) serverVersion, (object) clientVersion));
            data.InstructionHexColor = "#1D1D1D";
            data.ErrorCode = "CCT0100";
            data.ButtonText = CloudLiteConnectionDiagnosticFormProvider.READ_INSTRUCTION_TEXT;
            data.ButtonHexColor = CloudLiteConnectionDiagnosticFormProvider.GREEN_COLOR_HEX_STRING;
            data.IsExpectedError = true;
            this._needExit = true;
            needAppIdStatus = false;
          }
        }
        catch
        {
        }
      }
      else if (externalErrorMessage.Contains(LR.Get(APP_SERVER_TEXT)))
      {
        // Nothing is added unless the full pattern matches. A message that only mentions the App
        // Server text gets just the passed rows and the app-id row from the final block.
        Match match = new Regex(CloudLiteConnectionDiagnosticFormProvider.VERSIONS_REGEX_PATTERN).Match(externalErrorMessage);
        if (match.Success)
        {
          // Versions start as null. string.Format renders null arguments as empty text, so the
          // instruction is still formed when the groups were not read.
          string serverVersion = (string) null;
          string clientVersion = (string) null;
          try
          {
            if (match.Groups.Count == 3)
            {
              serverVersion = match.Groups[1].Value;
              clientVersion = match.Groups[2].Value;
            }
          }
          catch (Exception ex)
          {
            Log.Write(ex, LogType.Error);
          }
          try
          {
            // Same decision as in the branch above, with two differences. The license check also
            // receives the current time and the release date of the described version. The update
            // status carries the server version rather than the described one.
            if (CheckUpdate.IsCriticalVersionDifferenceWith(CheckEntry.Server))
            {
              if (string.IsNullOrEmpty(serverVersion))
                serverVersion = CheckUpdate.GetServerVersion().ToString();
              CheckUpdate.SoftwareVersionDescription versionDescription = CheckUpdate.GetVersionDescription();
              if (versionDescription != null)
              {
                try
                {
                  Alnotor.Licensing.LicenseManager.CheckLicense(new string[1]{ PathConfiguration.MainPath }, CommonDevice.GetDeviceId(), MainApp.CurrentApp, (string) null, Alnotor.Warehouse.Environment.Id, true, Alnotor.Licensing.LicenseManager.DeviceType.Terminal, DateTime.Now, new DateTime?(versionDescription.ReleaseDate));
                  data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.VersionCompatibleUpdateApp, serverVersion);
                }
                catch (Alnotor.Licensing.SupportUntilLicensingException)
                {
                  data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.VersionCompatibleCannotUpdate, LR.Get("<b>Navigate to the product page on our website Alnotor</b> → add the \"Subscription Renewal\" for updates to your cart → complete the <b>payment for the subscription renewal.</b>\n\nYou will receive an activation code via email. <b>Use the code to activate your subscription.</b>"));
                }
                catch (Exception ex)
                {
                  Log.Write(ex, LogType.Informational);
                  data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.VersionCompatibleNotOk, string.Format(LR.Get("An update ({0}) is needed to connect, but this device’s subscription for updates not found."), (object) serverVersion));
                }
              }
              else
              {
                Log.Write("VersionDescription is null");
                data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.VersionCompatibleCannotUpdateOffline, string.Format(LR.Get("You need to download and install the update (v{0}) for the client.\n\n<b>Remove the current application</b> go to the website <b>Alnotor</b> → <b>then navigate to Support</b> → <b>Downloads</b> → <b>version v{0}.</b> \nDownload the APK to your PC → then transfer the APK to your device using a USB cable → <b>install the client on your device.</b>"), (object) serverVersion));
              }
            }
            else if (CheckUpdate.IsCriticalVersionDifferenceWith(CheckEntry.Client))
              data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.VersionCompatibleCannotConnect, string.Format(LR.Get("To connect you need to download and install the update ({0}).") + System.Environment.NewLine + CloudLiteConnectionDiagnosticFormProvider.INSTRUCTION_FOR_UPDATE_PLATFORM, (object) MainApp.ProgramVersion));
            else
              data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.VersionCompatibleOk, serverVersion + "SEPARATOR" + MainApp.ProgramVersion);
          }
          catch (Exception ex)
          {
            // Exceptions from the version decision are logged at Debug level, and the branch still
            // fills the instruction and the app-id row.
            Log.Write(ex, LogType.Debug);
          }
          data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.AppIdOk, this.AppId);
          data.InstructionMessage = this.GetTakeActionText(string.Format(CloudLiteConnectionDiagnosticFormProvider.INCOMPATIBILITY_VERSIONS_TEXT, (object) serverVersion, (object) clientVersion));
          data.InstructionHexColor = "#1D1D1D";
          data.ErrorCode = "CCT0100";
          data.ButtonText = CloudLiteConnectionDiagnosticFormProvider.READ_INSTRUCTION_TEXT;
          data.ButtonHexColor = CloudLiteConnectionDiagnosticFormProvider.GREEN_COLOR_HEX_STRING;
          data.IsExpectedError = true;
          this._needExit = true;
          needAppIdStatus = false;
        }
      }
      else if (externalErrorMessage.Contains(CloudLiteConnectionDiagnosticFormProvider.UNSUPPORTED_SCHEMA_VERSION_TEXT_1) && externalErrorMessage.Contains(CloudLiteConnectionDiagnosticFormProvider.UNSUPPORTED_SCHEMA_VERSION_TEXT_2))
      {
        MatchCollection matchCollection = new Regex("\\d+\\.\\d+\\.\\d+\\.\\d+").Matches(externalErrorMessage);
        string configSchemaVersion = string.Empty;
        string supportedSchemaVersion = string.Empty;
        try
        {
          if (matchCollection.Count >= 1)
          {
            configSchemaVersion = matchCollection[0].Value;
            supportedSchemaVersion = matchCollection[1].Value;
          }
        }
        catch (Exception ex)
        {
          Log.Write(ex, LogType.Error);
        }
        // The version to install comes from the update description when one exists, and otherwise
        // from the server version.
        CheckUpdate.SoftwareVersionDescription versionDescription = CheckUpdate.GetVersionDescription();
        Version actualVersion = versionDescription != null ? versionDescription.Version : CheckUpdate.GetServerVersion();
        string schemaMessage = string.Format(CloudLiteConnectionDiagnosticFormProvider.UNSUPPORTED_SCHEMA_VERSION_MESSAGEBOX_TEXT, (object) configSchemaVersion, (object) supportedSchemaVersion, (object) actualVersion);
        // The update row, and with it the download dialog, appears only when a description exists.
        // UpdateData shows the schema message in a Cannot Connect box, and the same text becomes
        // the instruction.
        if (versionDescription != null)
          data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.VersionCompatibleUpdateApp, versionDescription.Version.ToString());
        data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.AppSchemaNotOk, schemaMessage);
        data.InstructionMessage = this.GetTakeActionText(schemaMessage);
        data.InstructionHexColor = "#1D1D1D";
        data.ErrorCode = "CCT0102";
        data.ButtonText = CloudLiteConnectionDiagnosticFormProvider.READ_INSTRUCTION_TEXT;
        data.ButtonHexColor = CloudLiteConnectionDiagnosticFormProvider.GREEN_COLOR_HEX_STRING;
        data.IsExpectedError = true;
        this._needExit = true;
        needAppIdStatus = false;
      }
      // Whatever branch ran, the network, IP, Cloud Lite connection and access rows are marked as
      // passed. An exception from Add is caught and logged, so the result is still returned.
      try
      {
        data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.ConnectToNetworkOk, CloudLiteConnectionDiagnosticFormProvider.OK_TEXT);
        data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.GetDeviceIpAddressOk, CloudLiteConnectionDiagnosticFormProvider.OK_TEXT);
        data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.ConnectionToCloudLiteOk, CloudLiteConnectionDiagnosticFormProvider.OK_TEXT);
        data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.CloudLiteAccessConfirmed, LR.Get("Confirmed"));
        // The AppIdNotOk value is "Error" when no app id is known and empty text otherwise.
        string appIdStatusText = string.Empty;
        if (string.IsNullOrEmpty(this.AppId))
          appIdStatusText = CloudLiteConnectionDiagnosticFormProvider.ERROR_TEXT;
        if (needAppIdStatus && !data.Statuses.ContainsKey(CloudLiteConnectionDiagnosticsStatus.AppIdNotOk))
          data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.AppIdNotOk, appIdStatusText);
      }
      catch (Exception ex)
      {
        Log.Write(ex, LogType.Error);
      }
      return new ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus>?(data);
    }

    /// <summary>
    /// Runs the live checks in a fixed order: network, device IP, ping, Cloud Lite connection,
    /// access confirmation, local files and, when Environment is not loaded, shared files. Each
    /// passing check adds its OK row. The first failing check adds its failure row, instruction,
    /// error code and button, then returns, so the later rows keep their defaults.
    /// </summary>
    private ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus>? GetDiagnosticResult(
      CancellationToken token)
    {
      ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus> data = new ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus>(new Dictionary<CloudLiteConnectionDiagnosticsStatus, string>());
      CloudLiteConnectionDiagnosticsStatus diagnosticsStatus = this.CallWithMonitoringNecessity(token, new Func<CloudLiteConnectionDiagnosticsStatus>(this.GetNetworkStatus));
      if (diagnosticsStatus == CloudLiteConnectionDiagnosticsStatus.ConnectToNetworkOk)
      {
        data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.ConnectToNetworkOk, LR.Get(CloudLiteConnectionDiagnosticFormProvider.OK_TEXT));
      }
      else
      {
        data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.NotConnectedToNetwork, this.GetBoldText(LR.Get("No network")));
        data.InstructionMessage = this.GetTakeActionText(LR.Get("No network available on the device, turn on Wi-Fi or mobile network."));
        data.InstructionHexColor = "#1D1D1D";
        data.ErrorCode = "CCT0001";
        data.ButtonText = CloudLiteConnectionDiagnosticFormProvider.READ_INSTRUCTION_TEXT;
        data.ButtonHexColor = CloudLiteConnectionDiagnosticFormProvider.GREEN_COLOR_HEX_STRING;
        data.IsExpectedError = true;
        return new ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus>?(data);
      }
      (CloudLiteConnectionDiagnosticsStatus Status, string Value) tuple = this.GetDeviceIpAddress();
      if (tuple.Status == CloudLiteConnectionDiagnosticsStatus.GetDeviceIpAddressOk)
      {
        data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.GetDeviceIpAddressOk, tuple.Value);
      }
      else
      {
        if (tuple.Status == CloudLiteConnectionDiagnosticsStatus.GetDeviceIpAddressFailed)
        {
          // With the untranslated text, the value is "<b>None</b>".
          data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.GetDeviceIpAddressFailed, "<b>" + string.Format(CloudLiteConnectionDiagnosticFormProvider.NONE_TEXT, (object) string.Empty) + "</b>");
          data.InstructionMessage = this.GetTakeActionText(CloudLiteConnectionDiagnosticFormProvider.NO_NETWORK_IP_ADDRESS_TEXT);
          data.InstructionHexColor = "#1D1D1D";
          data.ErrorCode = "CCT0002";
          data.ButtonText = CloudLiteConnectionDiagnosticFormProvider.READ_INSTRUCTION_TEXT;
          data.ButtonHexColor = CloudLiteConnectionDiagnosticFormProvider.GREEN_COLOR_HEX_STRING;
          data.IsExpectedError = true;
          return new ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus>?(data);
        }
        if (tuple.Status == CloudLiteConnectionDiagnosticsStatus.OperationAborted)
          return new ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus>?();
      }
      // Ping tests Internet access separately from network presence; a device can be connected to
      // a network while both hosts stay unreachable.
      diagnosticsStatus = this.CallWithMonitoringNecessity(token, new Func<CloudLiteConnectionDiagnosticsStatus>(this.GetServerPingStatus));
      if (diagnosticsStatus == CloudLiteConnectionDiagnosticsStatus.PingSuccess)
      {
        data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.PingSuccess, LR.Get(CloudLiteConnectionDiagnosticFormProvider.OK_TEXT));
      }
      else
      {
        data.InstructionMessage = this.GetTakeActionText(LR.Get("Your App Server connection requires the Internet, please make sure your device have an Internet access."));
        data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.PingFailed, this.GetBoldText(LR.Get("No network")));
        data.InstructionHexColor = "#1D1D1D";
        data.ErrorCode = "CCT0300";
        data.ButtonText = CloudLiteConnectionDiagnosticFormProvider.READ_INSTRUCTION_TEXT;
        data.ButtonHexColor = CloudLiteConnectionDiagnosticFormProvider.GREEN_COLOR_HEX_STRING;
        data.IsExpectedError = true;
        return new ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus>?(data);
      }
      // This failure looks different from the others. The instruction names Helper.ConnectionUrl
      // without the TAKE ACTION prefix and uses its own instruction and button colors. The button
      // reads Contact support, yet UpdateInstructionViews still wires it to the read-instruction
      // handler.
      diagnosticsStatus = this.CallWithMonitoringNecessity(token, new Func<CloudLiteConnectionDiagnosticsStatus>(this.GetCloudLiteConnectionStatus));
      if (diagnosticsStatus == CloudLiteConnectionDiagnosticsStatus.ConnectionToCloudLiteOk)
      {
        data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.ConnectionToCloudLiteOk, LR.Get(CloudLiteConnectionDiagnosticFormProvider.OK_TEXT));
      }
      else if (diagnosticsStatus == CloudLiteConnectionDiagnosticsStatus.NoConnectionToCloudLite)
      {
        data.InstructionMessage = string.Format(LR.Get("The Internet exchange server {0} is not available in the network. Check the server is available in the network."), (object) this._diagnosticData.Helper.ConnectionUrl);
        data.InstructionHexColor = "#F24052";
        data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.NoConnectionToCloudLite, this.GetBoldText(LR.Get("Error")));
        data.ErrorCode = "CCT0301";
        data.ButtonText = CloudLiteConnectionDiagnosticFormProvider.CONTACT_SUPPORT_TEXT;
        data.ButtonHexColor = "#E97219";
        data.IsExpectedError = true;
        return new ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus>?(data);
      }
      // Declined is tested before not-confirmed. A confirmed status adds its row and the checks go
      // on.
      diagnosticsStatus = this.CallWithMonitoringNecessity(token, new Func<CloudLiteConnectionDiagnosticsStatus>(this.GetCloudLiteAccessStatus));
      if (diagnosticsStatus == CloudLiteConnectionDiagnosticsStatus.CloudLiteAccessDeclined)
      {
        data.InstructionMessage = this.GetTakeActionText(LR.Get("The administrator has denied this device to access the Internet exchange service. Re-registration is required."));
        data.InstructionHexColor = "#1D1D1D";
        data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.CloudLiteAccessDeclined, this.GetBoldText(LR.Get("Declined")));
        data.ButtonText = CloudLiteConnectionDiagnosticFormProvider.READ_INSTRUCTION_TEXT;
        data.ButtonHexColor = CloudLiteConnectionDiagnosticFormProvider.GREEN_COLOR_HEX_STRING;
        data.ErrorCode = "CCT0303";
        data.IsExpectedError = true;
        return new ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus>?(data);
      }
      if (diagnosticsStatus == CloudLiteConnectionDiagnosticsStatus.CloudLiteAccessNotConfirmed)
      {
        data.InstructionMessage = this.GetTakeActionText(LR.Get("The administrator has not yet allowed this device to access the Internet exchange service. Please, contact the administrator."));
        data.InstructionHexColor = "#1D1D1D";
        data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.CloudLiteAccessNotConfirmed, this.GetBoldText(LR.Get("No confirmed")));
        data.ButtonText = CloudLiteConnectionDiagnosticFormProvider.READ_INSTRUCTION_TEXT;
        data.ButtonHexColor = CloudLiteConnectionDiagnosticFormProvider.GREEN_COLOR_HEX_STRING;
        data.ErrorCode = "CCT0302";
        data.IsExpectedError = true;
        return new ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus>?(data);
      }
      if (diagnosticsStatus == CloudLiteConnectionDiagnosticsStatus.CloudLiteAccessConfirmed)
        data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.CloudLiteAccessConfirmed, LR.Get("Confirmed"));
      diagnosticsStatus = this.CallWithMonitoringNecessity(token, new Func<CloudLiteConnectionDiagnosticsStatus>(this.CheckLocalConfigurationFiles));
      if (diagnosticsStatus == CloudLiteConnectionDiagnosticsStatus.CloudLiteLocalFilesOk)
      {
        data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.CloudLiteLocalFilesOk, LR.Get(CloudLiteConnectionDiagnosticFormProvider.OK_TEXT));
      }
      else if (diagnosticsStatus == CloudLiteConnectionDiagnosticsStatus.CloudLiteLocalFilesCorrupted)
      {
        data.InstructionMessage = this.GetTakeActionText(LR.Get("The local configuration files for connecting to the Internet exchange service have been corrupted. Re-registration is required."));
        data.InstructionHexColor = "#1D1D1D";
        data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.CloudLiteAccessNotConfirmed, this.GetBoldText(LR.Get("Error")));
        data.ButtonText = CloudLiteConnectionDiagnosticFormProvider.READ_INSTRUCTION_TEXT;
        data.ButtonHexColor = CloudLiteConnectionDiagnosticFormProvider.GREEN_COLOR_HEX_STRING;
        data.ErrorCode = "CCT0305";
        data.IsExpectedError = true;
        return new ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus>?(data);
      }
      // Shared configuration files are checked only while Environment is not yet loaded; once it
      // is loaded, the result ends without that row.
      if (!Alnotor.Warehouse.Environment.Loaded)
      {
        diagnosticsStatus = this.CallWithMonitoringNecessity(token, new Func<CloudLiteConnectionDiagnosticsStatus>(this.CheckCloudLiteSharedFilesExist));
        if (diagnosticsStatus == CloudLiteConnectionDiagnosticsStatus.CloudLiteSharedFilesOk)
        {
          data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.CloudLiteSharedFilesOk, LR.Get(CloudLiteConnectionDiagnosticFormProvider.OK_TEXT));
        }
        else if (diagnosticsStatus == CloudLiteConnectionDiagnosticsStatus.CloudLiteFoundSharedFilesError)
        {
          data.InstructionMessage = this.GetTakeActionText(LR.Get("The database configuration files are not available on the Internet exchange service, please contact the administrator."));
          data.InstructionHexColor = "#1D1D1D";
          data.Statuses.Add(CloudLiteConnectionDiagnosticsStatus.CloudLiteFoundSharedFilesError, LR.Get("Error"));
          data.ButtonText = CloudLiteConnectionDiagnosticFormProvider.READ_INSTRUCTION_TEXT;
          data.ButtonHexColor = CloudLiteConnectionDiagnosticFormProvider.GREEN_COLOR_HEX_STRING;
          data.ErrorCode = "CCT0304";
          data.IsExpectedError = true;
          return new ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus>?(data);
        }
      }
      // Reaching this point means no check returned a failure status. No instruction, error code
      // or button text is set, so UpdateInstructionViews chooses between the all-OK state and an
      // unrecognised external error.
      return new ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus>?(data);
    }

    /// <summary>
    /// Adds the bold heading in front of the text. With the untranslated heading, "Please, set up a
    /// user." becomes "&lt;b&gt;TAKE ACTION:&lt;/b&gt; Please, set up a user."
    /// </summary>
    private string GetTakeActionText(string text) => "<b>" + CloudLiteConnectionDiagnosticFormProvider.TAKE_ACTION_TEXT + "</b> " + text;

    private string GetBoldText(string text) => "<b>" + text + "</b>";

    /// <summary>
    /// Returns OperationAborted without calling func when cancellation was requested; otherwise it
    /// runs func, and a null func throws ArgumentException. The token is tested once, before the
    /// call, so a check that is already running is not interrupted.
    /// </summary>
    private CloudLiteConnectionDiagnosticsStatus CallWithMonitoringNecessity(
      CancellationToken token,
      Func<CloudLiteConnectionDiagnosticsStatus> func)
    {
      return token.IsCancellationRequested ? CloudLiteConnectionDiagnosticsStatus.OperationAborted : func != null ? func() : throw new ArgumentException("Func is null");
    }

    /// <summary>
    /// Paints each status into its row, following the dictionary's enumeration order. Several
    /// statuses write to the same views, so a later entry can overwrite an earlier one: PingSuccess
    /// replaces the network text set by ConnectToNetworkOk. Cancellation is tested before each
    /// entry; when it is set, the rows switch to Aborted and the loop stops.
    /// </summary>
    public void UpdateData(
      ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus> data,
      CancellationToken token)
    {
      foreach (KeyValuePair<CloudLiteConnectionDiagnosticsStatus, string> status in data.Statuses)
      {
        if (token.IsCancellationRequested)
        {
          this.SetAbortedViewData();
          break;
        }
        switch (status.Key)
        {
          // Both no-network statuses clear _haveNetwork, which later makes the help buttons show a
          // QR code instead of opening a browser.
          case CloudLiteConnectionDiagnosticsStatus.NotConnectedToNetwork:
          case CloudLiteConnectionDiagnosticsStatus.NoInternetAccess:
            this._haveNetwork = false;
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.networkStateTextView, "#555454");
            ConnectionDiagnosticViewHelper.HighlightTextViewText(this.networkStateTextView, status.Value);
            ConnectionDiagnosticViewHelper.HighlightCheckBoxText(this.networkCheckBox);
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.networkCheckBox, "#555454");
            ConnectionDiagnosticViewHelper.ApplyFocusResource((CheckBox) this.networkCheckBox);
            continue;
          case CloudLiteConnectionDiagnosticsStatus.GetDeviceIpAddressFailed:
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.deviceIpStateTextView, "#555454");
            ConnectionDiagnosticViewHelper.HighlightTextViewText(this.deviceIpStateTextView, status.Value);
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.deviceIpCheckBox, "#555454");
            ConnectionDiagnosticViewHelper.HighlightCheckBoxText(this.deviceIpCheckBox);
            ConnectionDiagnosticViewHelper.ApplyFocusResource((CheckBox) this.deviceIpCheckBox);
            continue;
          case CloudLiteConnectionDiagnosticsStatus.GetDeviceIpAddressOk:
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.deviceIpStateTextView, "#555454");
            // The IP row shows the address returned by GetDeviceIpAddress, or the extracted value
            // in the expected-error path, where OK_TEXT is used instead.
            this.deviceIpStateTextView.Text = status.Value;
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.deviceIpCheckBox, "#555454");
            this.deviceIpCheckBox.Checked = true;
            continue;
          case CloudLiteConnectionDiagnosticsStatus.NoConnectionToCloudLite:
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.internetExchangeServerTextView, "#555454");
            ConnectionDiagnosticViewHelper.HighlightTextViewText(this.internetExchangeServerTextView, status.Value);
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.internetExchangeServerCheckBox, "#555454");
            ConnectionDiagnosticViewHelper.HighlightCheckBoxText(this.internetExchangeServerCheckBox);
            ConnectionDiagnosticViewHelper.ApplyFocusResource((CheckBox) this.internetExchangeServerCheckBox);
            continue;
          case CloudLiteConnectionDiagnosticsStatus.CloudLiteAccessDeclined:
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appAccessRightsTextView, "#555454");
            ConnectionDiagnosticViewHelper.HighlightTextViewText(this.appAccessRightsTextView, status.Value);
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appAccessRightsCheckBox, "#555454");
            ConnectionDiagnosticViewHelper.HighlightCheckBoxText(this.appAccessRightsCheckBox);
            ConnectionDiagnosticViewHelper.ApplyFocusResource((CheckBox) this.appAccessRightsCheckBox);
            continue;
          case CloudLiteConnectionDiagnosticsStatus.CloudLiteAccessNotConfirmed:
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appAccessRightsTextView, "#555454");
            ConnectionDiagnosticViewHelper.HighlightTextViewText(this.appAccessRightsTextView, status.Value);
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appAccessRightsCheckBox, "#555454");
            ConnectionDiagnosticViewHelper.HighlightCheckBoxText(this.appAccessRightsCheckBox);
            ConnectionDiagnosticViewHelper.ApplyFocusResource((CheckBox) this.appAccessRightsCheckBox);
            continue;
          case CloudLiteConnectionDiagnosticsStatus.CloudLiteLocalFilesCorrupted:
          case CloudLiteConnectionDiagnosticsStatus.CloudLiteFoundSharedFilesError:
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appIdTextView, "#555454");
            ConnectionDiagnosticViewHelper.HighlightTextViewText(this.appIdTextView, status.Value);
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appIdCheckBox, "#555454");
            ConnectionDiagnosticViewHelper.HighlightCheckBoxText(this.appIdCheckBox);
            ConnectionDiagnosticViewHelper.ApplyFocusResource((CheckBox) this.appIdCheckBox);
            continue;
          case CloudLiteConnectionDiagnosticsStatus.ConnectToNetworkOk:
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.networkCheckBox, "#555454");
            this.networkCheckBox.Checked = true;
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.networkStateTextView, "#555454");
            this.networkStateTextView.Text = status.Value;
            continue;
          // Only this status sets _haveNetwork to true, so the help buttons open the browser only
          // after a successful ping.
          case CloudLiteConnectionDiagnosticsStatus.PingSuccess:
            this.networkCheckBox.Checked = true;
            this.networkStateTextView.Text = status.Value;
            this._haveNetwork = true;
            continue;
          // The checkbox is both ticked and highlighted: the device has a network, but neither
          // ping host answered.
          case CloudLiteConnectionDiagnosticsStatus.PingFailed:
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.networkCheckBox, "#555454");
            ConnectionDiagnosticViewHelper.HighlightCheckBoxText(this.networkCheckBox);
            this.networkCheckBox.Checked = true;
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.networkStateTextView, "#555454");
            ConnectionDiagnosticViewHelper.HighlightTextViewText(this.networkStateTextView, status.Value);
            this._haveNetwork = false;
            ConnectionDiagnosticViewHelper.ApplyFocusResource((CheckBox) this.networkCheckBox);
            continue;
          case CloudLiteConnectionDiagnosticsStatus.ConnectionToCloudLiteOk:
            this.internetExchangeServerCheckBox.Checked = true;
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.internetExchangeServerCheckBox, "#555454");
            this.internetExchangeServerTextView.Text = status.Value;
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.internetExchangeServerTextView, "#555454");
            continue;
          case CloudLiteConnectionDiagnosticsStatus.CloudLiteAccessConfirmed:
            this.appAccessRightsCheckBox.Checked = true;
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appAccessRightsCheckBox, "#555454");
            this.appAccessRightsTextView.Text = status.Value;
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appAccessRightsTextView, "#555454");
            continue;
          case CloudLiteConnectionDiagnosticsStatus.CloudLiteLocalFilesOk:
            this.appIdCheckBox.Checked = true;
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appIdCheckBox, "#555454");
            this.appIdTextView.Text = status.Value;
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appIdTextView, "#555454");
            continue;
          case CloudLiteConnectionDiagnosticsStatus.CloudLiteSharedFilesOk:
            this.appIdCheckBox.Checked = true;
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appIdCheckBox, "#555454");
            this.appIdTextView.Text = status.Value;
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appIdTextView, "#555454");
            continue;
          case CloudLiteConnectionDiagnosticsStatus.AppIdOk:
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appIdTextView, "#555454");
            this.appIdTextView.Text = status.Value;
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appIdCheckBox, "#555454");
            this.appIdCheckBox.Checked = true;
            continue;
          // A value without the marker, or one that splits into anything other than two parts,
          // leaves the version views unchanged. "5.1SEPARATOR5.0" sets the server view to "5.1"
          // and the client view to "5.0".
          case CloudLiteConnectionDiagnosticsStatus.VersionCompatibleOk:
            if (status.Value.Contains("SEPARATOR"))
            {
              string[] strArray = status.Value.Split(CloudLiteConnectionDiagnosticFormProvider.SEPARATOR, StringSplitOptions.None);
              if (strArray.Length == 2)
              {
                this.appServerVersionTextView.Text = strArray[0];
                this.clientVersionTextView.Text = strArray[1];
                continue;
              }
              continue;
            }
            continue;
          // Highlights the version views and opens CheckUpdate's download dialog for the version
          // carried in the value.
          case CloudLiteConnectionDiagnosticsStatus.VersionCompatibleUpdateApp:
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appServerVersionTextView, "#555454");
            ConnectionDiagnosticViewHelper.HighlightTextView(this.appServerVersionTextView);
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.clientVersionTextView, "#555454");
            ConnectionDiagnosticViewHelper.HighlightTextView(this.appServerVersionTextView);
            CheckUpdate.ShowDialogToDownloadActualClient(status.Value);
            continue;
          // The message boxes go through FormStack.InvokeIfNeeded or RunOnUiThread. The lambdas
          // capture the foreach variable, which C# copies per iteration, so each box shows its own
          // status text. The result callbacks ignore which button was pressed.
          case CloudLiteConnectionDiagnosticsStatus.VersionCompatibleCannotUpdateOffline:
            FormStack.InvokeIfNeeded((ThreadStart) (() => Alnotor.CompactForms.MessageBox.Show(status.Value, LR.Get("Cannot Connect"), MessageBoxButtons.OK, (Action<bool>) (x => { }))), false);
            continue;
          // These two statuses show a Cannot Update box through the owner form's RunOnUiThread.
          // FormStack.OwnerForm must be an Android Activity, or the cast throws.
          case CloudLiteConnectionDiagnosticsStatus.VersionCompatibleNotOk:
          case CloudLiteConnectionDiagnosticsStatus.VersionCompatibleCannotUpdate:
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appServerVersionTextView, "#555454");
            ConnectionDiagnosticViewHelper.HighlightTextView(this.appServerVersionTextView);
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.clientVersionTextView, "#555454");
            ConnectionDiagnosticViewHelper.HighlightTextView(this.appServerVersionTextView);
            ((Android.App.Activity) FormStack.OwnerForm).RunOnUiThread(() => Alnotor.CompactForms.MessageBox.Show(status.Value, LR.Get("Cannot Update"), MessageBoxButtons.OK, (Action<bool>) (x => { })));
            continue;
          case CloudLiteConnectionDiagnosticsStatus.AppSchemaNotOk:
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appServerVersionTextView, "#555454");
            ConnectionDiagnosticViewHelper.HighlightTextView(this.appServerVersionTextView);
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.clientVersionTextView, "#555454");
            ConnectionDiagnosticViewHelper.HighlightTextView(this.appServerVersionTextView);
            FormStack.InvokeIfNeeded((ThreadStart) (() => Alnotor.CompactForms.MessageBox.Show(status.Value, LR.Get("Cannot Connect"), MessageBoxButtons.OK, (Action<bool>) (x => { }))), false);
            continue;
          // Highlights the version texts already shown and posts a Cannot Connect box, carrying
          // the install instructions, through the owner Activity.
          case CloudLiteConnectionDiagnosticsStatus.VersionCompatibleCannotConnect:
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appServerVersionTextView, "#555454");
            ConnectionDiagnosticViewHelper.HighlightTextViewText(this.appServerVersionTextView, this.appServerVersionTextView.Text);
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.clientVersionTextView, "#555454");
            ConnectionDiagnosticViewHelper.HighlightTextViewText(this.clientVersionTextView, this.clientVersionTextView.Text);
            ((Android.App.Activity) FormStack.OwnerForm).RunOnUiThread(() => Alnotor.CompactForms.MessageBox.Show(status.Value, LR.Get("Cannot Connect"), MessageBoxButtons.OK, (Action<bool>) (x => { })));
            continue;
          // Offers DOWNLOAD and CANCEL buttons, but the result callback does nothing with the
          // choice.
          case CloudLiteConnectionDiagnosticsStatus.VersionCompatibleInstallApp:
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appServerVersionTextView, "#555454");
            ConnectionDiagnosticViewHelper.HighlightTextView(this.appServerVersionTextView);
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.clientVersionTextView, "#555454");
            ConnectionDiagnosticViewHelper.HighlightTextView(this.appServerVersionTextView);
            FormStack.InvokeIfNeeded((ThreadStart) (() => Alnotor.CompactForms.MessageBox.Show(status.Value, LR.Get("Install the App"), MessageBoxButtons.YesNo, new string[2]
            {
              LR.Get("DOWNLOAD"),
              LR.Get("CANCEL")
            }, (Action<Alnotor.CompactForms.DialogResult>) (x => { }))), false);
            continue;
          // Highlights the App ID row with the status value, which may be the extracted id,
          // "Error" or empty text.
          case CloudLiteConnectionDiagnosticsStatus.AppIdNotOk:
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appIdCheckBox, "#555454");
            ConnectionDiagnosticViewHelper.HighlightCheckBoxText(this.appIdCheckBox);
            ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appIdTextView, "#555454");
            ConnectionDiagnosticViewHelper.HighlightTextViewText(this.appIdTextView, status.Value);
            ConnectionDiagnosticViewHelper.ApplyFocusResource((CheckBox) this.appIdCheckBox);
            continue;
          // Statuses that have no row, such as OperationAborted, are skipped.
          default:
            continue;
        }
      }
    }

    /// <summary>
    /// Decides whether GetDiagnosticResultForExpectedError handles an external error. A null or
    /// empty message is not handled; a message containing one of the listed texts is. Because
    /// &amp;&amp; binds tighter than ||, the two schema fragments form a single condition.
    /// Otherwise the "too low" regex is tried, and an exception from it counts as not recognised.
    /// </summary>
    private bool IsExpectedError(string message)
    {
      if (string.IsNullOrEmpty(message))
        return false;
      if (message.Contains(CloudLiteConnectionDiagnosticFormProvider.NOT_LOAD_CONF_FILE_TEXT) || message.Contains(CloudLiteConnectionDiagnosticFormProvider.NO_USER_IN_CONF_TEXT) || message.Contains(CloudLiteConnectionDiagnosticFormProvider.NO_WAREHOUSES_IN_CONF_TEXT) || message.Contains(CloudLiteConnectionDiagnosticFormProvider.NOT_UPLOAD_APP_DESCRIPTION_FILE) || message.Contains(CloudLiteConnectionDiagnosticFormProvider.INCOMPATIBILITY_CONFIGURATION) || message.Contains(CloudLiteConnectionDiagnosticFormProvider.UNSUPPORTED_SCHEMA_VERSION_TEXT_1) && message.Contains(CloudLiteConnectionDiagnosticFormProvider.UNSUPPORTED_SCHEMA_VERSION_TEXT_2))
        return true;
      try
      {
        if (new Regex(CloudLiteConnectionDiagnosticFormProvider.INCOMPATIBILITY_VERSIONS_TEXT_2_REGEX).Match(message).Success)
          return true;
      }
      catch
      {
      }
      return false;
    }

    /// <summary>
    /// Sets the instruction, subtitle and main button in one of three ways. An expected error shows
    /// its own instruction and error code. A result with no external error shows the all-OK state.
    /// Any other result shows the external text with the code "CCT0000". Returns true in every
    /// case.
    /// </summary>
    private bool UpdateInstructionViews(
      ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus> data,
      CancellationToken token)
    {
      // Runs before any branch adds a handler, so a button reused across passes ends up with just
      // the handler for this result. _allOk is cleared here for the same reason.
      this.UnsubscribeAllButtonEvents();
      this._allOk = false;
      if (data.IsExpectedError)
      {
        ConnectionDiagnosticViewHelper.HighlightTextViewText(this.instructionTextView, data.InstructionMessage);
        // InstructionHexColor and ButtonHexColor must be valid color strings, since
        // Color.ParseColor rejects null or malformed text. Each path in this class that sets
        // IsExpectedError also sets both.
        this.instructionTextView.SetTextColor(Color.ParseColor(data.InstructionHexColor));
        this.instructionTextView.Invalidate();
        this.mainButton.SetBackgroundColor(Color.ParseColor(data.ButtonHexColor));
        this.mainButton.SetAllCaps(false);
        this.mainButton.Text = data.ButtonText;
        this.mainButton.Invalidate();
        this.mainButton.Click -= new EventHandler(this.OnClickReadInstructionButton);
        this.mainButton.Click += new EventHandler(this.OnClickReadInstructionButton);
        this._subTitleProp = data.ErrorCode;
      }
      else if (string.IsNullOrEmpty(this._diagnosticData.ExternalErrorMessage))
      {
        ConnectionDiagnosticViewHelper.HighlightTextViewText(this.instructionTextView, LR.Get("Everything is OK."));
        this.instructionTextView.SetTextColor(ConnectionDiagnosticViewHelper.DefaultWorkTextViewColor);
        this.networkCheckBox.Checked = true;
        this.deviceIpCheckBox.Checked = true;
        this.internetExchangeServerCheckBox.Checked = true;
        this.appAccessRightsCheckBox.Checked = true;
        this.appIdCheckBox.Checked = true;
        ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appIdCheckBox, "#555454");
        this.mainButton.SetBackgroundColor(Color.ParseColor(CloudLiteConnectionDiagnosticFormProvider.GREEN_COLOR_HEX_STRING));
        this.mainButton.SetTextColor(Android.Graphics.Color.White);
        this.mainButton.SetAllCaps(false);
        this.mainButton.Text = LR.Get("Done");
        // No removal is needed before this addition, because the method began by unsubscribing
        // OnClickDoneButton.
        this.mainButton.Click += new EventHandler(this.OnClickDoneButton);
        this.mainButton.Invalidate();
        this._subTitleProp = LR.Get("Connection OK");
        this._allOk = true;
      }
      else
      {
        this._isIrreparableError = true;
        this._needExit = true;
        this.instructionTextView.SetTextColor(Color.ParseColor("#F24052"));
        ConnectionDiagnosticViewHelper.HighlightTextViewText(this.instructionTextView, this._diagnosticData.ExternalErrorMessage);
        ConnectionDiagnosticViewHelper.HighlightCheckBoxText(this.appIdCheckBox);
        ConnectionDiagnosticViewHelper.HighlightTextViewText(this.appIdTextView, this.AppId);
        ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appIdCheckBox, "#555454");
        ConnectionDiagnosticViewHelper.SetTextColorToView((View) this.appIdTextView, "#555454");
        if (string.IsNullOrEmpty(this.appIdTextView.Text) || string.IsNullOrEmpty(this.AppId))
          this.appIdTextView.Text = CloudLiteConnectionDiagnosticFormProvider.ERROR_TEXT;
        this._subTitleProp = "CCT0000";
        this.mainButton.Text = CloudLiteConnectionDiagnosticFormProvider.CONTACT_SUPPORT_TEXT;
        this.mainButton.SetBackgroundColor(Color.ParseColor("#E97219"));
        this.mainButton.SetTextColor(Android.Graphics.Color.White);
        this.mainButton.Click += new EventHandler(this.OnClickConcatSupportButton);
      }
      // Writes the app id again when the view is empty or an id is known. With the id "app1", the
      // view ends as "app1" whatever the branches wrote; with no id, a view holding "Error" keeps
      // it.
      if (string.IsNullOrEmpty(this.appIdTextView.Text) || !string.IsNullOrEmpty(this.AppId))
        this.appIdTextView.Text = this.AppId;
      return true;
    }

    /// <summary>
    /// Removes itself first, so later clicks do nothing until another handler is wired. With a
    /// network, the support page opens in the browser. Without one, a QR dialog for the same
    /// address is shown, and that dialog is hooked neither to QrCodeDialogDismiss nor to
    /// SetUserReturnState.
    /// </summary>
    private void OnClickConcatSupportButton(object sender, EventArgs e)
    {
      try
      {
        this.mainButton.Click -= new EventHandler(this.OnClickConcatSupportButton);
        if (this._haveNetwork)
        {
          string url = ALNOTOR_SUPPORT_URL;
          LinkHelper.OpenLinkInBrowser(this._context, url);
        }
        else
        {
          View fatalErrorQrCodeView = this.GetFatalErrorQrCodeView(ALNOTOR_SUPPORT_URL, this._haveNetwork);
          new AndroidX.AppCompat.App.AlertDialog.Builder(this._context).SetView(fatalErrorQrCodeView).Create().Show();
        }
      }
      catch (Exception ex)
      {
        Log.Write(ex, LogType.Error);
      }
    }

    /// <summary>
    /// Fills the values that do not depend on the statuses. The client version comes from
    /// MainApp.ProgramVersion. The server version is fetched only when its view is empty or "-".
    /// The app id follows the same rule as in UpdateInstructionViews.
    /// </summary>
    private void SetRequiredDataToView()
    {
      try
      {
        // Overwrites the client version that a VersionCompatibleOk split may have written, so the
        // view shows the running program's version.
        this.clientVersionTextView.Text = MainApp.ProgramVersion;
        try
        {
          if (string.IsNullOrEmpty(this.appServerVersionTextView.Text) || this.appServerVersionTextView.Text == "-")
          {
            string serverVersion = string.Empty;
            // The server version is fetched on a background task and posted back through the owner
            // Activity's RunOnUiThread, because Android views may only be changed on the UI
            // thread. When there is no owner form, the null-conditional call skips the update.
            Task.Run(() =>
            {
              serverVersion = CheckUpdate.GetServerVersion().ToString();
              ((Android.App.Activity) FormStack.OwnerForm)?.RunOnUiThread((Action) (() => this.appServerVersionTextView.Text = serverVersion));
            });
          }
        }
        catch (Exception ex)
        {
          Log.Write("Error on get server version", ex, LogType.Debug);
        }
        if (string.IsNullOrEmpty(this.appIdTextView.Text) || !string.IsNullOrEmpty(this.AppId))
          this.appIdTextView.Text = this.AppId;
      }
      catch (Exception ex)
      {
        Log.Write(ex, LogType.Debug);
      }
    }

    /// <summary>
    /// Raises Done. UpdateInstructionViews wires this handler only for the all-OK result.
    /// </summary>
    private void OnClickDoneButton(object sender, EventArgs e)
    {
      Action<ButtonClickState> buttonClicked = this.ButtonClicked;
      if (buttonClicked == null)
        return;
      buttonClicked(ButtonClickState.Done);
    }

    /// <summary>
    /// Clears the cached ticket id, so the next irreparable error sends logs again. Then raises
    /// Done when the pass asked to exit, and Retry otherwise. The button therefore ends the
    /// diagnostic after a recognised or unrecognised external error, and repeats it after a failed
    /// live check.
    /// </summary>
    private void OnClickTryAgainButton(object sender, EventArgs e)
    {
      this._lastTickedId = (string) null;
      if (this._needExit)
      {
        Action<ButtonClickState> buttonClicked = this.ButtonClicked;
        if (buttonClicked == null)
          return;
        buttonClicked(ButtonClickState.Done);
      }
      else
      {
        Action<ButtonClickState> buttonClicked = this.ButtonClicked;
        if (buttonClicked == null)
          return;
        buttonClicked(ButtonClickState.Retry);
      }
    }

    /// <summary>
    /// Raised from the wait view's Abort diagnostics button.
    /// </summary>
    private void OnClickAbortButton(object sender, EventArgs e)
    {
      Action<ButtonClickState> buttonClicked = this.ButtonClicked;
      if (buttonClicked == null)
        return;
      buttonClicked(ButtonClickState.Abort);
    }

    /// <summary>
    /// Writes one Debug entry. Each status appears as a line such as "Status: PingSuccess - OK",
    /// followed by the error code, instruction, button text and external error. An empty external
    /// error is written as "Empty".
    /// </summary>
    private void LogData(
      ConnectionDiagnosticContentData<CloudLiteConnectionDiagnosticsStatus>? data,
      string extError)
    {
      if (!data.HasValue)
        return;
      if (string.IsNullOrEmpty(extError))
        extError = "Empty";
      StringBuilder stringBuilder = new StringBuilder();
      foreach (KeyValuePair<CloudLiteConnectionDiagnosticsStatus, string> status in data.Value.Statuses)
        stringBuilder.AppendLine(string.Format("Status: {0} - {1}", (object) status.Key, (object) status.Value));
      stringBuilder.AppendLine("Error code: " + data.Value.ErrorCode);
      stringBuilder.AppendLine("InstructionMessage: " + data.Value.InstructionMessage);
      stringBuilder.AppendLine("ButtonText: " + data.Value.ButtonText);
      stringBuilder.AppendLine("External error: " + extError);
      Log.Write(((object) stringBuilder).ToString(), LogType.Debug);
    }

    /// <summary>
    /// Collects one dismiss action per help dialog that is shown. OpenBrowser raises it to close
    /// those dialogs before the browser opens.
    /// </summary>
    private event Action QrCodeDialogDismiss;

    /// <summary>
    /// Has three outcomes. For an irreparable error, CrashDetector takes two callbacks: the first
    /// opens the error QR dialog and sends logs (or shows a cached ticket id), and the second opens
    /// it with a no-ticket text. Otherwise, with a network, the support page opens in the browser.
    /// Without a network, a QR dialog of the instruction link opens, and dismissing it switches the
    /// screen to the retry state.
    /// </summary>
    private void OnClickReadInstructionButton(object sender, EventArgs e)
    {
      try
      {
        if (this._isIrreparableError)
        {
          CrashDetector.GetSendingUserDataPermissionIfNeeded(this._context, (Action) (() =>
          {
            this.ShowErrorQrCodeLayout();
            if (string.IsNullOrEmpty(this._lastTickedId))
            {
              // Subscribes before the logs are sent, so an id raised during sending is still
              // received. SetLastTicketIdToLoggedError unsubscribes itself on the first id.
              CrashDetector.LogArchiveIdReceived += new Action<string>(this.SetLastTicketIdToLoggedError);
              CrashDetector.SendLogsIfPossible(this._context);
            }
            else if (this._logArchiveIdTextView != null)
              this._logArchiveIdTextView.Text = this._lastTickedId;
            else
              Log.Write("Error on set ticketId. TicketIdView is null", LogType.Error);
          }), (Action) (() =>
          {
            this.ShowErrorQrCodeLayout();
            if (this._logArchiveIdTextView != null)
              this._logArchiveIdTextView.Text = LR.Get("No Ticket ID as logs were not sent.");
            else
              Log.Write("Error on set ticketId. TicketIdView is null", LogType.Error);
          }));
        }
        else if (this._haveNetwork)
        {
          this.OpenBrowser(ALNOTOR_SUPPORT_URL);
        }
        else
        {
          View instructionQrCodeView = ConnectionDiagnosticViewHelper.GetLinkToInstructionQrCodeView(ALNOTOR_SUPPORT_URL, this._context);
          AndroidX.AppCompat.App.AlertDialog alertDialog = new AndroidX.AppCompat.App.AlertDialog.Builder((Context) this._context).SetView(instructionQrCodeView).Create();
          // Registering the dismiss lets OpenBrowser close this dialog. Any dismissal, whether by
          // the user or by OpenBrowser, then puts the main button into the retry state.
          this.QrCodeDialogDismiss += (Action) (() => alertDialog.Dismiss());
          alertDialog.DismissEvent += (EventHandler) ((obj, sndr) => this.SetUserReturnState());
          alertDialog.Show();
        }
      }
      catch (Exception ex)
      {
        Log.Write(ex, LogType.Error);
      }
    }

    /// <summary>
    /// Removes itself first, so it handles one id per subscription. The id is cached only when the
    /// label exists, so without the label the next dialog sends the logs again.
    /// </summary>
    private void SetLastTicketIdToLoggedError(string logId)
    {
      try
      {
        CrashDetector.LogArchiveIdReceived -= new Action<string>(this.SetLastTicketIdToLoggedError);
        if (this._logArchiveIdTextView != null)
        {
          this._logArchiveIdTextView.Text = logId;
          this._lastTickedId = logId;
        }
        else
          Log.Write("Error on set ticketId. TicketIdView is null", LogType.Error);
      }
      catch (Exception ex)
      {
        Log.Write(ex, LogType.Error);
      }
    }

    /// <summary>
    /// GetFatalErrorQrCodeView must run before the label is written, because it is what assigns
    /// _logArchiveIdTextView. The label first shows a receiving message until an id or the
    /// no-ticket text replaces it.
    /// </summary>
    private void ShowErrorQrCodeLayout()
    {
      View fatalErrorQrCodeView = this.GetFatalErrorQrCodeView(ALNOTOR_SUPPORT_URL, this._haveNetwork);
      AndroidX.AppCompat.App.AlertDialog alertDialog = new AndroidX.AppCompat.App.AlertDialog.Builder(this._context).SetView(fatalErrorQrCodeView).Create();
      this._logArchiveIdTextView.Text = LR.Get("Receiving a Ticket ID...");
      this.QrCodeDialogDismiss += (Action) (() => alertDialog.Dismiss());
      alertDialog.DismissEvent += (EventHandler) ((obj, sndr) => this.SetUserReturnState());
      alertDialog.Show();
    }

    /// <summary>
    /// Switches to the retry state and shows the read-instruction link. The link handler is removed
    /// before it is added, so repeated calls keep one handler. The main button's handler is handled
    /// the same way.
    /// </summary>
    private void SetUserReturnState()
    {
      this.mainButton.Text = LR.Get("Fixed, try again");
      this.mainButton.SetBackgroundColor(Color.ParseColor("#E97219"));
      this.mainButton.SetTextColor(Android.Graphics.Color.White);
      this.mainButton.Click -= new EventHandler(this.OnClickTryAgainButton);
      this.mainButton.Click += new EventHandler(this.OnClickTryAgainButton);
      this.mainButton.Invalidate();
      this.readInstructionHyperLinkTextView.Enabled = true;
      ConnectionDiagnosticViewHelper.HighlightTextView(this.readInstructionHyperLinkTextView);
      this.readInstructionHyperLinkTextView.Visibility = ViewStates.Visible;
      this.readInstructionHyperLinkTextView.Click -= new EventHandler(this.OnClickReadInstructionButton);
      this.readInstructionHyperLinkTextView.Click += new EventHandler(this.OnClickReadInstructionButton);
      this.readInstructionHyperLinkTextView.Invalidate();
    }

    /// <summary>
    /// Closes the registered QR dialogs before opening the link, and again when opening fails. On
    /// failure, the exception is logged and a balloon is shown for 5000 ms.
    /// </summary>
    private void OpenBrowser(string url)
    {
      try
      {
        Action questrCodeDialogDismiss = this.QrCodeDialogDismiss;
        if (questrCodeDialogDismiss != null)
          questrCodeDialogDismiss();
        LinkHelper.OpenLinkInBrowser(this._context, url);
      }
      catch (Exception ex)
      {
        Action questrCodeDialogDismiss = this.QrCodeDialogDismiss;
        if (questrCodeDialogDismiss != null)
          questrCodeDialogDismiss();
        Log.Write(ex, LogType.Error);
        Baloon.ShowErrorAnyway(LR.Get("Open browser error"), 5000);
      }
    }

    /// <summary>
    /// Removes the four handlers that are reassigned between passes. The Contact support
    /// handler also removes itself when clicked.
    /// </summary>
    private void UnsubscribeAllButtonEvents()
    {
      this.mainButton.Click -= new EventHandler(this.OnClickReadInstructionButton);
      this.mainButton.Click -= new EventHandler(this.OnClickDoneButton);
      this.mainButton.Click -= new EventHandler(this.OnClickTryAgainButton);
      this.mainButton.Click -= new EventHandler(this.OnClickConcatSupportButton);
    }

    /// <summary>
    /// Puts the five status rows back to "-", unticked, in the default color. The instruction text
    /// is reset as well, but the version views and the main button are not.
    /// </summary>
    private void ResetAllDataFromView()
    {
      this.ResetControlToDefault((TextView) this.instructionTextView);
      this.ResetControlToDefault((TextView) this.networkStateTextView);
      this.ResetControlToDefault(this.networkCheckBox);
      this.ResetControlToDefault((TextView) this.deviceIpStateTextView);
      this.ResetControlToDefault(this.deviceIpCheckBox);
      this.ResetControlToDefault(this.internetExchangeServerCheckBox);
      this.ResetControlToDefault((TextView) this.internetExchangeServerTextView);
      this.ResetControlToDefault(this.appAccessRightsCheckBox);
      this.ResetControlToDefault((TextView) this.appAccessRightsTextView);
      this.ResetControlToDefault((TextView) this.appIdTextView);
      this.ResetControlToDefault(this.appIdCheckBox);
    }

    /// <summary>
    /// A vertical layout holding a progress spinner and an Abort diagnostics button, given weights
    /// of 15 and 85 within a sum of 100. The button raises Abort. waitView is set here as well as
    /// by the caller.
    /// </summary>
    private LinearLayout GetWaitView()
    {
      LinearLayout layout = new LinearLayout(this._context);
      LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(-1, -1);
      layout.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
      layout.Orientation = Orientation.Vertical;
      layout.SetBackgroundColor(Color.ParseColor("#F7F7F7"));
      layout.WeightSum = 100f;
      ProgressBar progressBar = new ProgressBar(this._context);
      LinearLayout.LayoutParams progressParams = new LinearLayout.LayoutParams(-1, -1, 15f);
      progressBar.LayoutParameters = (ViewGroup.LayoutParams) progressParams;
      progressBar.Indeterminate = true;
      progressBar.IndeterminateDrawable.SetColorFilter(Color.ParseColor("#DFDFDF"), PorterDuff.Mode.SrcIn);
      ((ViewGroup) layout).AddView((View) progressBar);
      LinearLayout.LayoutParams buttonParams = new LinearLayout.LayoutParams(-1, -1, 85f);
      Button button = new Button(this._context);
      button.LayoutParameters = (ViewGroup.LayoutParams) buttonParams;
      button.Text = LR.Get("Abort diagnostics");
      button.SetTextSize(ComplexUnitType.Sp, ConnectionDiagnosticViewHelper.GetButtonTextSize());
      button.SetAllCaps(false);
      button.SetTextColor(Android.Graphics.Color.White);
      button.SetBackgroundColor(Color.ParseColor("#E97219"));
      button.Click += new EventHandler(this.OnClickAbortButton);
      ((ViewGroup) layout).AddView((View) button);
      this.waitView = layout;
      return layout;
    }

    /// <summary>
    /// Assembles the result screen: a scroll area holding the instruction card and the three
    /// parameter blocks, then the read-instruction link, then the main button at the bottom. The
    /// row, instruction, link and button fields are replaced with new views on each call. View
    /// sizes are initialised once through ConnectionDiagnosticViewHelper before the first build.
    /// </summary>
    private LinearLayout GetMainView()
    {
      if (!ConnectionDiagnosticViewHelper.ViewMarginsInitialized)
        ConnectionDiagnosticViewHelper.InitializeViewSizes();
      LinearLayout mainLinearLayout = this.GetMainLinearLayout();
      LinearLayout linearLayout = this.GetContentLinearLayout();
      FrameLayout frameElement = this.GetFrameElement();
      LinearLayout paramCheckerElement = this.GetParamCheckerElement();
      ScrollView scrollView = this.GetScrollView();
      LinearLayout viewLayout = this.GetScrollViewLayout();
      ((ViewGroup) viewLayout).AddView((View) frameElement);
      ((ViewGroup) viewLayout).AddView((View) paramCheckerElement);
      ((ViewGroup) scrollView).AddView((View) viewLayout);
      // The link is enabled and made visible later by SetUserReturnState.
      this.readInstructionHyperLinkTextView = ConnectionDiagnosticViewHelper.GetReadInstructionHyperlinkTextView(this._context, CloudLiteConnectionDiagnosticFormProvider.READ_INSTRUCTION_FIX_IT_TEXT);
      this.mainButton = this.GetMainButton();
      ((ViewGroup) linearLayout).AddView((View) scrollView);
      ((ViewGroup) linearLayout).AddView((View) this.readInstructionHyperLinkTextView);
      ((ViewGroup) mainLinearLayout).AddView((View) linearLayout);
      ((ViewGroup) mainLinearLayout).AddView((View) this.mainButton);
      this.mainView = mainLinearLayout;
      return mainLinearLayout;
    }

    private LinearLayout GetContentLinearLayout()
    {
      LinearLayout contenLayout = new LinearLayout(this._context);
      LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(-1, -1);
      layoutParams.Weight = 15f;
      contenLayout.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
      contenLayout.Orientation = Orientation.Vertical;
      return contenLayout;
    }

    /// <summary>
    /// Stacks the device, Cloud Lite and app blocks in a padded vertical layout. The local
    /// functions that build the blocks also store their checkbox and value views in the fields that
    /// UpdateData writes to.
    /// </summary>
    private LinearLayout GetParamCheckerElement()
    {
      LinearLayout checkerLayout = GetParamCheckerLayout();
      LinearLayout deviceLayout = GetDeviceLinearLayout();
      LinearLayout cloudLiteLayout = GetCloudLiteLinearLayout();
      LinearLayout appLinearLayout = GetAlnotorAppLinearLayout();
      ((ViewGroup) checkerLayout).AddView((View) deviceLayout);
      ((ViewGroup) checkerLayout).AddView((View) cloudLiteLayout);
      ((ViewGroup) checkerLayout).AddView((View) appLinearLayout);
      return checkerLayout;

      LinearLayout GetParamCheckerLayout()
      {
        LinearLayout paramCheckerLayout = new LinearLayout(this._context);
        paramCheckerLayout.SetPadding(ConnectionDiagnosticViewHelper.LeftRightPadLinearParam, ConnectionDiagnosticViewHelper.TopMarLinearParam, ConnectionDiagnosticViewHelper.LeftRightPadLinearParam, ConnectionDiagnosticViewHelper.TopMarLinearParam);
        LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(-1, -1);
        paramCheckerLayout.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        paramCheckerLayout.Orientation = Orientation.Vertical;
        paramCheckerLayout.SetBackgroundColor(Color.ParseColor("#F3F3F3"));
        return paramCheckerLayout;
      }

      // Device block: a header row with the client version on the right, then the network row and
      // the device IP row. Each row pairs a checkbox label with a right-aligned value that starts
      // as "-".
      LinearLayout GetDeviceLinearLayout()
      {
        LinearLayout deviceLinearLayout = new LinearLayout(this._context);
        LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(-1, -1);
        deviceLinearLayout.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        deviceLinearLayout.Orientation = Orientation.Vertical;
        LinearLayout layout1 = new LinearLayout(this._context);
        layoutParams = new LinearLayout.LayoutParams(-1, -2);
        layout1.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        layout1.Orientation = Orientation.Horizontal;
        TextView element1_Header = new TextView(this._context);
        layoutParams = new LinearLayout.LayoutParams(-2, -2);
        element1_Header.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        element1_Header.Text = LR.Get("This Device");
        element1_Header.SetTextColor(ConnectionDiagnosticViewHelper.DefaultTextViewColor);
        element1_Header.SetTextSize(ComplexUnitType.Sp, ConnectionDiagnosticViewHelper.TextSize);
        ((ViewGroup) layout1).AddView((View) element1_Header);
        TextView element1_Version = new TextView(this._context);
        layoutParams = new LinearLayout.LayoutParams(-1, -2);
        element1_Version.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        element1_Version.SetTextColor(ConnectionDiagnosticViewHelper.DefaultTextViewColor);
        element1_Version.SetTextSize(ComplexUnitType.Sp, ConnectionDiagnosticViewHelper.TextSize);
        element1_Version.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
        this.clientVersionTextView = element1_Version;
        ((ViewGroup) layout1).AddView((View) element1_Version);
        ((ViewGroup) deviceLinearLayout).AddView((View) layout1);
        LinearLayout element2_ParamLayout = new LinearLayout(this._context);
        layoutParams = new LinearLayout.LayoutParams(-1, -2);
        layoutParams.SetMargins(0, ConnectionDiagnosticViewHelper.PadBetweenHeaderAndParams, 0, 0);
        element2_ParamLayout.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        element2_ParamLayout.Orientation = Orientation.Horizontal;
        CheckBox param_CheckBox = new CheckBox(this._context);
        // The checkboxes are not clickable, so their ticked state changes only through code.
        param_CheckBox.Clickable = false;
        layoutParams = new LinearLayout.LayoutParams(-2, -1);
        param_CheckBox.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        param_CheckBox.Text = LR.Get("Network (Wi-Fi, mobile)");
        param_CheckBox.SetTextSize(ComplexUnitType.Sp, ConnectionDiagnosticViewHelper.TextSize);
        // Each checkbox gets its own StateListDrawable with freshly loaded drawables. The two
        // entries differ only in the sign of the state id, and a negated id matches when that
        // state is off, so one drawable shows when the state is off and the other when it is on.
        Drawable d1 = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.uncheked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
        Drawable d2 = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.checked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
        StateListDrawable states = new StateListDrawable();
        states.AddState(new int[1]{ -16842912 }, d1);
        states.AddState(new int[1]{ 16842912 }, d2);
        param_CheckBox.SetButtonDrawable((Drawable) states);
        param_CheckBox.SetTextColor(ConnectionDiagnosticViewHelper.DefaultTextViewColor);
        param_CheckBox.SetPadding(ConnectionDiagnosticViewHelper.PadBetweenCheckBoxAndText, 0, 0, 0);
        ((ViewGroup) element2_ParamLayout).AddView((View) param_CheckBox);
        this.networkCheckBox = param_CheckBox;
        TextView param_TextView = new TextView(this._context);
        layoutParams = new LinearLayout.LayoutParams(-1, -1);
        param_TextView.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        param_TextView.Text = "-";
        param_TextView.SetTextColor(ConnectionDiagnosticViewHelper.DefaultTextViewColor);
        param_TextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
        param_TextView.SetTextSize(ComplexUnitType.Sp, ConnectionDiagnosticViewHelper.TextSize);
        ((ViewGroup) element2_ParamLayout).AddView((View) param_TextView);
        ((ViewGroup) deviceLinearLayout).AddView((View) element2_ParamLayout);
        this.networkStateTextView = param_TextView;
        LinearLayout element3_ParamLayout = new LinearLayout(this._context);
        layoutParams = new LinearLayout.LayoutParams(-1, -2);
        layoutParams.SetMargins(0, ConnectionDiagnosticViewHelper.PadBetweenParams, 0, 0);
        element3_ParamLayout.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        element3_ParamLayout.Orientation = Orientation.Horizontal;
        CheckBox param2_CheckBox = new CheckBox(this._context);
        param2_CheckBox.Clickable = false;
        param2_CheckBox.SetPadding(ConnectionDiagnosticViewHelper.PadBetweenCheckBoxAndText, 0, 0, 0);
        layoutParams = new LinearLayout.LayoutParams(-2, -1);
        param2_CheckBox.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        param2_CheckBox.Text = LR.Get("Device IP address");
        param2_CheckBox.SetTextColor(ConnectionDiagnosticViewHelper.DefaultTextViewColor);
        param2_CheckBox.SetTextSize(ComplexUnitType.Sp, ConnectionDiagnosticViewHelper.TextSize);
        d1 = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.uncheked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
        d2 = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.checked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
        states = new StateListDrawable();
        states.AddState(new int[1]{ -16842912 }, d1);
        states.AddState(new int[1]{ 16842912 }, d2);
        param2_CheckBox.SetButtonDrawable((Drawable) states);
        this.deviceIpCheckBox = param2_CheckBox;
        ((ViewGroup) element3_ParamLayout).AddView((View) param2_CheckBox);
        TextView param2_TextView = new TextView(this._context);
        layoutParams = new LinearLayout.LayoutParams(-1, -1);
        param2_TextView.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        param2_TextView.Text = "-";
        param2_TextView.SetTextColor(Color.ParseColor("#A4A4A4"));
        param2_TextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
        param2_TextView.SetTextSize(ComplexUnitType.Sp, ConnectionDiagnosticViewHelper.TextSize);
        ((ViewGroup) element3_ParamLayout).AddView((View) param2_TextView);
        this.deviceIpStateTextView = param2_TextView;
        ((ViewGroup) deviceLinearLayout).AddView((View) element3_ParamLayout);
        return deviceLinearLayout;
      }

      // Cloud Lite block: a header, then the Internet exchange server row and the App access
      // rights row, built the same way as the device rows.
      LinearLayout GetCloudLiteLinearLayout()
      {
        LinearLayout cloudLiteLinearLayout = new LinearLayout(this._context);
        LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(-1, -1);
        layoutParams.SetMargins(0, ConnectionDiagnosticViewHelper.PadBeetwenParamBlock, 0, 0);
        cloudLiteLinearLayout.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        cloudLiteLinearLayout.Orientation = Orientation.Vertical;
        LinearLayout layout1 = new LinearLayout(this._context);
        layoutParams = new LinearLayout.LayoutParams(-1, -2);
        deviceLayout.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        layout1.Orientation = Orientation.Horizontal;
        TextView element1_Header = new TextView(this._context);
        layoutParams = new LinearLayout.LayoutParams(-2, -2);
        element1_Header.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        element1_Header.Text = LR.Get("Cloud Lite");
        element1_Header.SetTextColor(ConnectionDiagnosticViewHelper.DefaultTextViewColor);
        element1_Header.SetTextSize(ComplexUnitType.Sp, ConnectionDiagnosticViewHelper.TextSize);
        ((ViewGroup) layout1).AddView((View) element1_Header);
        ((ViewGroup) cloudLiteLinearLayout).AddView((View) layout1);
        LinearLayout element2_ParamLayout = new LinearLayout(this._context);
        layoutParams = new LinearLayout.LayoutParams(-1, -2);
        layoutParams.SetMargins(0, ConnectionDiagnosticViewHelper.PadBetweenHeaderAndParams, 0, 0);
        element2_ParamLayout.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        element2_ParamLayout.Orientation = Orientation.Horizontal;
        CheckBox param_CheckBox = new CheckBox(this._context);
        layoutParams = new LinearLayout.LayoutParams(-2, -1);
        param_CheckBox.Clickable = false;
        param_CheckBox.SetPadding(ConnectionDiagnosticViewHelper.PadBetweenCheckBoxAndText, 0, 0, 0);
        param_CheckBox.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        param_CheckBox.Text = LR.Get("Internet exchange server");
        param_CheckBox.SetTextColor(ConnectionDiagnosticViewHelper.DefaultTextViewColor);
        param_CheckBox.SetTextSize(ComplexUnitType.Sp, ConnectionDiagnosticViewHelper.TextSize);
        Drawable d1 = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.uncheked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
        Drawable d2 = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.checked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
        StateListDrawable states = new StateListDrawable();
        states.AddState(new int[1]{ -16842912 }, d1);
        states.AddState(new int[1]{ 16842912 }, d2);
        param_CheckBox.SetButtonDrawable((Drawable) states);
        ((ViewGroup) element2_ParamLayout).AddView((View) param_CheckBox);
        this.internetExchangeServerCheckBox = param_CheckBox;
        TextView param_TextView = new TextView(this._context);
        layoutParams = new LinearLayout.LayoutParams(-1, -1);
        param_TextView.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        param_TextView.Text = "-";
        param_TextView.SetTextColor(ConnectionDiagnosticViewHelper.DefaultTextViewColor);
        param_TextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
        param_TextView.SetTextSize(ComplexUnitType.Sp, ConnectionDiagnosticViewHelper.TextSize);
        ((ViewGroup) element2_ParamLayout).AddView((View) param_TextView);
        this.internetExchangeServerTextView = param_TextView;
        LinearLayout element3_ParamLayout = new LinearLayout(this._context);
        layoutParams = new LinearLayout.LayoutParams(-1, -2);
        layoutParams.SetMargins(0, ConnectionDiagnosticViewHelper.PadBetweenParams, 0, 0);
        element3_ParamLayout.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        element3_ParamLayout.Orientation = Orientation.Horizontal;
        CheckBox param2_CheckBox = new CheckBox(this._context);
        param2_CheckBox.Clickable = false;
        layoutParams = new LinearLayout.LayoutParams(-2, -1);
        param2_CheckBox.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        param2_CheckBox.Text = LR.Get("App access rights");
        param2_CheckBox.SetPadding(ConnectionDiagnosticViewHelper.PadBetweenCheckBoxAndText, 0, 0, 0);
        param2_CheckBox.SetTextColor(ConnectionDiagnosticViewHelper.DefaultTextViewColor);
        param2_CheckBox.SetTextSize(ComplexUnitType.Sp, ConnectionDiagnosticViewHelper.TextSize);
        Drawable d3 = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.uncheked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
        Drawable d4 = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.checked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
        StateListDrawable states2 = new StateListDrawable();
        states2.AddState(new int[1]{ -16842912 }, d3);
        states2.AddState(new int[1]{ 16842912 }, d4);
        param2_CheckBox.SetButtonDrawable((Drawable) states2);
        ((ViewGroup) element3_ParamLayout).AddView((View) param2_CheckBox);
        this.appAccessRightsCheckBox = param2_CheckBox;
        TextView param2_TextView = new TextView(this._context);
        layoutParams = new LinearLayout.LayoutParams(-1, -1);
        param2_TextView.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        param2_TextView.Text = "-";
        param2_TextView.SetTextColor(ConnectionDiagnosticViewHelper.DefaultTextViewColor);
        param2_TextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
        param2_TextView.SetTextSize(ComplexUnitType.Sp, ConnectionDiagnosticViewHelper.TextSize);
        ((ViewGroup) element3_ParamLayout).AddView((View) param2_TextView);
        this.appAccessRightsTextView = param2_TextView;
        ((ViewGroup) cloudLiteLinearLayout).AddView((View) element2_ParamLayout);
        ((ViewGroup) cloudLiteLinearLayout).AddView((View) element3_ParamLayout);
        return cloudLiteLinearLayout;
      }

      // App block: a header row with the server version on the right, then the App ID row, where
      // the checkbox and the value each take half the width through weights of 50 within a sum of
      // 100.
      LinearLayout GetAlnotorAppLinearLayout()
      {
        LinearLayout alnotorAppLinearLayout = new LinearLayout(this._context);
        LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(-1, -1);
        alnotorAppLinearLayout.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        alnotorAppLinearLayout.Orientation = Orientation.Vertical;
        alnotorAppLinearLayout.SetPadding(0, ConnectionDiagnosticViewHelper.PadBeetwenParamBlock, 0, 0);
        LinearLayout layout1 = new LinearLayout(this._context);
        layoutParams = new LinearLayout.LayoutParams(-1, -2);
        layout1.SetPadding(0, ConnectionDiagnosticViewHelper.PadBetweenHeaderAndParams, 0, 0);
        layout1.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        layout1.Orientation = Orientation.Horizontal;
        TextView element1_Header = new TextView(this._context);
        layoutParams = new LinearLayout.LayoutParams(-2, -2);
        element1_Header.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        element1_Header.Text = LR.Get("Alnotor App");
        element1_Header.SetTextColor(ConnectionDiagnosticViewHelper.DefaultTextViewColor);
        element1_Header.SetTextSize(ComplexUnitType.Sp, ConnectionDiagnosticViewHelper.TextSize);
        ((ViewGroup) layout1).AddView((View) element1_Header);
        TextView element1_Version = new TextView(this._context);
        layoutParams = new LinearLayout.LayoutParams(-1, -2);
        element1_Version.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        element1_Version.SetTextColor(ConnectionDiagnosticViewHelper.DefaultTextViewColor);
        element1_Version.SetTextSize(ComplexUnitType.Sp, ConnectionDiagnosticViewHelper.TextSize);
        element1_Version.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
        this.appServerVersionTextView = element1_Version;
        ((ViewGroup) layout1).AddView((View) element1_Version);
        ((ViewGroup) alnotorAppLinearLayout).AddView((View) layout1);
        LinearLayout layout2 = new LinearLayout(this._context);
        layout2.WeightSum = 100f;
        layoutParams = new LinearLayout.LayoutParams(-1, -2);
        layout2.SetPadding(0, ConnectionDiagnosticViewHelper.PadBetweenHeaderAndParams, 0, 0);
        layout2.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        layout2.Orientation = Orientation.Horizontal;
        CheckBox param_CheckBox = new CheckBox(this._context);
        param_CheckBox.Clickable = false;
        layoutParams = new LinearLayout.LayoutParams(-1, -1);
        layoutParams.Weight = 50f;
        param_CheckBox.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        param_CheckBox.Text = LR.Get("App ID");
        param_CheckBox.SetTextColor(ConnectionDiagnosticViewHelper.DefaultTextViewColor);
        param_CheckBox.SetPadding(ConnectionDiagnosticViewHelper.PadBetweenCheckBoxAndText, 0, 0, 0);
        param_CheckBox.SetTextSize(ComplexUnitType.Sp, ConnectionDiagnosticViewHelper.TextSize);
        Drawable d1 = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.uncheked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
        Drawable d2 = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.checked_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
        StateListDrawable states = new StateListDrawable();
        states.AddState(new int[1]{ -16842912 }, d1);
        states.AddState(new int[1]{ 16842912 }, d2);
        param_CheckBox.SetButtonDrawable((Drawable) states);
        ((ViewGroup) layout2).AddView((View) param_CheckBox);
        this.appIdCheckBox = param_CheckBox;
        TextView param_TextView = new TextView(this._context);
        layoutParams = new LinearLayout.LayoutParams(-1, -1);
        layoutParams.Weight = 50f;
        param_TextView.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        param_TextView.Text = "-";
        param_TextView.SetTextColor(ConnectionDiagnosticViewHelper.DefaultTextViewColor);
        param_TextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
        param_TextView.SetTextSize(ComplexUnitType.Sp, ConnectionDiagnosticViewHelper.TextSize);
        ((ViewGroup) layout2).AddView((View) param_TextView);
        this.appIdTextView = param_TextView;
        ((ViewGroup) alnotorAppLinearLayout).AddView((View) layout2);
        return alnotorAppLinearLayout;
      }
    }

    /// <summary>
    /// A white card holding the instruction text view, which starts empty and is filled by
    /// UpdateInstructionViews or SetAbortedViewData.
    /// </summary>
    private FrameLayout GetFrameElement()
    {
      FrameLayout frameLayout = new FrameLayout(this._context);
      LinearLayout.LayoutParams frameParams = new LinearLayout.LayoutParams(-1, -2);
      frameLayout.LayoutParameters = (ViewGroup.LayoutParams) frameParams;
      frameLayout.SetBackgroundColor(Android.Graphics.Color.White);
      // The elevation is 4 dp converted to pixels with the screen density and truncated to an
      // integer; at density 2.0 this gives 8 px.
      int num = (int) (4f * FormStack.ApplicationContext.Resources.DisplayMetrics.Density);
      ViewCompat.SetElevation((View) frameLayout, (float) num);
      this.instructionTextView = GetFrameTextView();
      ((ViewGroup) frameLayout).AddView((View) this.instructionTextView);
      return frameLayout;

      TextView GetFrameTextView()
      {
        TextView frameTextView = new TextView(this._context);
        LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(-2, -2);
        frameTextView.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
        frameTextView.SetPadding(ConnectionDiagnosticViewHelper.LeftTextActionPadding, ConnectionDiagnosticViewHelper.TopBotTextActionPadding, ConnectionDiagnosticViewHelper.RightPadTextActionPadding, ConnectionDiagnosticViewHelper.TopBotTextActionPadding);
        frameTextView.Gravity = GravityFlags.Left;
        frameTextView.SetTextColor(ConnectionDiagnosticViewHelper.DefaultTextViewColor);
        frameTextView.Text = string.Empty;
        frameTextView.SetTextSize(ComplexUnitType.Sp, ConnectionDiagnosticViewHelper.TextSize);
        return frameTextView;
      }
    }

    private LinearLayout GetMainLinearLayout()
    {
      LinearLayout layout = new LinearLayout(this._context);
      layout.Orientation = Orientation.Vertical;
      layout.SetBackgroundColor(Color.ParseColor("#F3F3F3"));
      LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(-1, -1);
      layout.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
      return layout;
    }

    private LinearLayout GetScrollViewLayout()
    {
      LinearLayout layout = new LinearLayout(this._context);
      LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(-1, -1);
      layout.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
      layout.Orientation = Orientation.Vertical;
      return layout;
    }

    /// <summary>
    /// The weight comes from ConnectionDiagnosticViewHelper, so the scroll area's share of the
    /// screen is set there.
    /// </summary>
    private ScrollView GetScrollView()
    {
      ScrollView scrollView = new ScrollView(this._context);
      LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(-1, -1);
      layoutParams.Weight = (float) ConnectionDiagnosticViewHelper.ScrollViewWeight;
      scrollView.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
      scrollView.SetBackgroundColor(Color.ParseColor("#F3F3F3"));
      return scrollView;
    }

    /// <summary>
    /// Starts with empty text and a preset background. UpdateInstructionViews, SetAbortedViewData
    /// or SetUserReturnState later set its text, colors and handler.
    /// </summary>
    private Button GetMainButton()
    {
      Button mainButton = new Button(this._context);
      mainButton.SetBackgroundColor(Color.ParseColor("#31B465"));
      mainButton.SetTextColor(Android.Graphics.Color.White);
      mainButton.Text = string.Empty;
      mainButton.SetTextSize(ComplexUnitType.Sp, ConnectionDiagnosticViewHelper.ButtonTextSize);
      LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(-1, -1);
      layoutParams.Gravity = GravityFlags.Center;
      layoutParams.Weight = 87f;
      mainButton.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
      return mainButton;
    }

    /// <summary>
    /// Builds the error dialog content: a heading, a ticket-id label, a QR code of the given text
    /// and, with a network, a link-style button that opens the same text in the browser. Sizes
    /// scale with screen width: at 720 px, the QR code is 648 px square and the small margin is 21
    /// px (21.6 truncated).
    /// </summary>
    private View GetFatalErrorQrCodeView(string qrContentString, bool haveNetwrok)
    {
      float buttonTextSize = ConnectionDiagnosticViewHelper.GetButtonTextSize();
      DisplayMetrics displayMetrics = FormStack.ApplicationContext.Resources.DisplayMetrics;
      double qrWidth = (double) displayMetrics.WidthPixels * 0.9;
      int qrSize = (int) Math.Ceiling(qrWidth);
      int largeMargin = (int) ((double) displayMetrics.WidthPixels * 0.05);
      int smallMargin = (int) ((double) displayMetrics.WidthPixels * 0.03);
      ScrollView scrollView = new ScrollView(this._context);
      LinearLayout.LayoutParams scrollViewParams = new LinearLayout.LayoutParams(-1, -1);
      scrollView.LayoutParameters = (ViewGroup.LayoutParams) scrollViewParams;
      LinearLayout layout = new LinearLayout(this._context);
      LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(-1, -1);
      layout.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
      layout.Orientation = Orientation.Vertical;
      layout.LayoutParameters = (ViewGroup.LayoutParams) layoutParams;
      layout.SetBackgroundColor(Android.Graphics.Color.White);
      layout.SetPadding(smallMargin, 0, smallMargin, smallMargin);
      TextView element1 = new TextView(this._context);
      LinearLayout.LayoutParams headerParams = new LinearLayout.LayoutParams(-1, -2);
      headerParams.SetMargins(smallMargin, smallMargin, smallMargin, smallMargin);
      element1.SetTextColor(Android.Graphics.Color.Black);
      element1.LayoutParameters = (ViewGroup.LayoutParams) headerParams;
      element1.SetTextSize(ComplexUnitType.Sp, buttonTextSize);
      element1.Text = LR.Get("Scan or photo the QR with your smartphone");
      element1.TextAlignment = TextAlignment.Center;
      ConnectionDiagnosticViewHelper.HighlightTextView(element1);
      ((ViewGroup) layout).AddView((View) element1);
      LinearLayout ticketLayout = new LinearLayout(this._context);
      ticketLayout.Orientation = Orientation.Vertical;
      LinearLayout.LayoutParams ticketLayoutParams = new LinearLayout.LayoutParams(-1, -2);
      ticketLayoutParams.SetMargins(smallMargin, 0, smallMargin, smallMargin);
      ticketLayout.LayoutParameters = (ViewGroup.LayoutParams) ticketLayoutParams;
      TextView element2_Text = new TextView(this._context);
      LinearLayout.LayoutParams ticketTextParams = new LinearLayout.LayoutParams(-1, -2);
      element2_Text.SetTextColor(Android.Graphics.Color.Black);
      element2_Text.LayoutParameters = (ViewGroup.LayoutParams) ticketTextParams;
      element2_Text.SetTextSize(ComplexUnitType.Sp, buttonTextSize);
      element2_Text.Text = "Ticket ID:";
      element2_Text.TextAlignment = TextAlignment.Center;
      ConnectionDiagnosticViewHelper.HighlightTextView(element2_Text);
      ((ViewGroup) ticketLayout).AddView((View) element2_Text);
      TextView element2_View = new TextView(this._context);
      LinearLayout.LayoutParams ticketIdParams = new LinearLayout.LayoutParams(-1, -2);
      element2_View.LayoutParameters = (ViewGroup.LayoutParams) ticketIdParams;
      element2_View.SetTextSize(ComplexUnitType.Sp, buttonTextSize);
      element2_View.TextAlignment = TextAlignment.Center;
      element2_View.SetTextColor(Color.ParseColor("#3B88F7"));
      element2_View.SetBackgroundColor(Android.Graphics.Color.Transparent);
      element2_View.Text = "-";
      ConnectionDiagnosticViewHelper.HighlightTextView(element2_View);
      // Stored so the log-sending callbacks can write the ticket id into the dialog shown most
      // recently; a later call replaces it.
      this._logArchiveIdTextView = element2_View;
      ((ViewGroup) ticketLayout).AddView((View) element2_View);
      ((ViewGroup) layout).AddView((View) ticketLayout);
      LinearLayout.LayoutParams qrParams = new LinearLayout.LayoutParams(-2, -2);
      qrParams.Gravity = GravityFlags.Center;
      ImageView element3_View = new ImageView(this._context);
      element3_View.LayoutParameters = (ViewGroup.LayoutParams) qrParams;
      Bitmap imageBitmap = ConnectionDiagnosticViewHelper.CreateQrCodeFromString(qrContentString, qrSize, qrSize);
      element3_View.SetImageBitmap(imageBitmap);
      ((ViewGroup) layout).AddView((View) element3_View);
      if (haveNetwrok)
      {
        TextView element3_Text = new TextView(this._context);
        LinearLayout.LayoutParams supportTextParams = new LinearLayout.LayoutParams(-2, -2);
        supportTextParams.Gravity = GravityFlags.Center;
        supportTextParams.SetMargins(0, smallMargin, 0, 0);
        element3_Text.SetTextColor(Android.Graphics.Color.Black);
        element3_Text.LayoutParameters = (ViewGroup.LayoutParams) supportTextParams;
        element3_Text.SetTextSize(ComplexUnitType.Sp, buttonTextSize);
        element3_Text.Text = LR.Get("Submit a technical support request");
        element3_Text.TextAlignment = TextAlignment.Center;
        ConnectionDiagnosticViewHelper.HighlightTextView(element3_Text);
        ((ViewGroup) layout).AddView((View) element3_Text);
        Button button = new Button(this._context);
        button.SetTextColor(Color.ParseColor("#3B88F7"));
        button.SetAllCaps(false);
        button.Text = LR.Get("Open in browser");
        button.SetTextSize(ComplexUnitType.Sp, buttonTextSize);
        button.TextAlignment = TextAlignment.Center;
        button.SetPadding(smallMargin, smallMargin, smallMargin, smallMargin);
        LinearLayout.LayoutParams browserButtonParams = new LinearLayout.LayoutParams(-1, -2);
        browserButtonParams.Gravity = GravityFlags.CenterHorizontal;
        browserButtonParams.SetMargins(smallMargin, smallMargin, smallMargin, smallMargin);
        button.LayoutParameters = (ViewGroup.LayoutParams) browserButtonParams;
        button.SetBackgroundColor(Color.ParseColor("#D8E7FD"));
        // Goes through OpenBrowser, so open QR dialogs are dismissed before the browser starts.
        button.Click += (EventHandler) ((sender, args) => this.OpenBrowser(qrContentString));
        ConnectionDiagnosticViewHelper.HighlightTextView(button);
        ((ViewGroup) layout).AddView((View) button);
      }
      ((ViewGroup) scrollView).AddView((View) layout);
      return (View) scrollView;
    }

    /// <summary>
    /// Overload for plain text views. The casts in ResetAllDataFromView select it for the text
    /// fields, while CheckBox arguments select the more specific overload below, which clears the
    /// tick.
    /// </summary>
    private void ResetControlToDefault(TextView textView)
    {
      textView.Text = "-";
      ConnectionDiagnosticViewHelper.SetTextColorToView((View) textView, "#A4A4A4");
    }

    private void ResetControlToDefault(CheckBox checkBox)
    {
      checkBox.Checked = false;
      ConnectionDiagnosticViewHelper.SetTextColorToView((View) checkBox, "#A4A4A4");
    }
  }
}
