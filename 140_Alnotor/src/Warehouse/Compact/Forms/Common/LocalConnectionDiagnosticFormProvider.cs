/*
 * Builds and drives an Android connection-diagnostics screen: it probes the device network, the
 * device IP, App Server reachability and app access, turns the outcome into a status dictionary
 * with an instruction and error code, and renders that onto checkbox rows. GetDiagnosticResultView
 * picks a probe path from the external error message, logs the result, builds the screen with
 * GetView, then fills it with UpdateData and UpdateInstructionViews in that order. Initialize must
 * run first, because view building and host display use the context and server Uri it stores.
 * Button clicks are reported through ButtonClicked and subtitle changes through TitleFormChanged,
 * while flags such as _needExit and _isIrreparableError carry the probe outcome to the click
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Alnotor;
using Alnotor.CompactForms;
using Alnotor.CrossDeviceForms.DiagnosticForm;
using Alnotor.Device.Wifi;
using Alnotor.Device.Network;
using Alnotor.Infrastructure;
using Alnotor.Licensing;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.CrashDetect;
using Alnotor.Warehouse.Compact.Exchanging.Diagnostics;
using Alnotor.Compact.Common;
using Alnotor.EDO.Primitives;
using Environment = Alnotor.Warehouse.Environment;

namespace Alnotor.Warehouse.Compact.Forms.Common
{
    using static ConnectionDiagnosticViewHelper;

    /// <summary>
    /// One instance keeps every view it built in fields, so each Get...View call replaces the
    /// previous mainView or waitView, and later calls and click handlers act on the most recently
    /// built screen.
    /// </summary>
    public class LocalConnectionDiagnosticFormProvider : IConnectionDiagnosticFormProvider
    {
        /// <summary>
        /// Root of the result screen, set by GetView and returned again by
        /// GetViewAfterCompleteDiagnostic, which therefore needs a prior GetDiagnosticResultView or
        /// GetAbortedDiagnosticView on this instance.
        /// </summary>
        protected LinearLayout mainView;
        /// <summary>
        /// Root of the progress screen; GetContentWaitView assigns it and GetWaitContentView
        /// assigns it again with the same value.
        /// </summary>
        protected LinearLayout waitView;
        /// <summary>
        /// Text inside the white frame at the top of the result screen; it receives the bold TAKE
        /// ACTION instruction, the all-clear text or the raw external error message.
        /// </summary>
        protected TextView instructionTextView;
        /// <summary>
        /// Header values on the right of the device and App Server blocks; SetRequiredDataToView
        /// fills them and the version statuses highlight them.
        /// </summary>
        protected TextView clientVersionTextView;
        protected TextView networkStateTextView;
        protected TextView deviceIpStateTextView;
        protected TextView serverNetworkAddressTextView;
        protected TextView serverNetworkPortTextView;
        protected TextView appServerVersionTextView;
        protected TextView appStatusTextView;
        protected TextView appIdTextView;
        protected Button mainButton;
        /// <summary>
        /// Link under the scroll area; it is only enabled, shown and wired to
        /// OnClickReadInstructionButton by SetUserReturnState.
        /// </summary>
        protected TextView readInstructionHyperLinkTextView;
        /// <summary>
        /// The checkboxes are built non-clickable, so only the diagnostic code ticks them: OK
        /// statuses tick them, failure statuses highlight them, and the CheckBox overload of
        /// ResetControlToDefault unticks them.
        /// </summary>
        protected CheckBox networkCheckBox;
        protected CheckBox deviceIpCheckBox;
        protected CheckBox serverNetworkAddressCheckBox;
        protected CheckBox serverNetworkPortCheckBox;
        protected CheckBox appStatusCheckBox;
        protected CheckBox appIdCheckBox;
        /// <summary>
        /// Ticket ID line inside the fatal-error QR dialog; it is null until
        /// GetFatalErrorQrCodeView has run once, and each new dialog replaces it.
        /// </summary>
        TextView _logArchiveIdTextView;

        /// <summary>
        /// Written by SetNetworkAccess on a pool thread and read in click handlers; until the first
        /// ping finishes it holds false, so an early click takes the offline QR path instead of the
        /// browser.
        /// </summary>
        private bool _haveNetwork;

        /// <summary>
        /// Target of the support link button and the content encoded into both QR dialogs.
        /// </summary>
        private const string ALNOTOR_SUPPORT_URL = "https://www.vendor.example/support/";

        /// <summary>
        /// Marker that joins two fields into one status value, either device IP and server hosts or
        /// server and client version; UpdateData splits on it to fill two rows.
        /// </summary>
        private const string SEPARATOR = "SEPARATOR";
        /// <summary>
        /// Marker that joins a list of hosts in one status value; UpdateData splits on it and shows
        /// one host per line.
        /// </summary>
        private const string PARAMS_SEPARATOR = "PARAMS_SEP";

        /// <summary>
        /// Placeholder shown before a probe fills a row; SetRequiredDataToView treats it like an
        /// empty text when deciding whether to fetch the server version.
        /// </summary>
        private const string UNKNOWN_VALUE_TEXT = "-";
        /// <summary>
        /// Dark colour used for instruction texts of expected errors and the aborted state; the
        /// green below is the default and read-instruction button colour.
        /// </summary>
        private const string BLACK_COLOR_HEX_STRING = "#1D1D1D";
        private const string GREEN_COLOR_HEX_STRING = "#31B465";
        /// <summary>
        /// Marker searched in external error messages, through LR.Get, to reach the
        /// version-incompatibility branch.
        /// </summary>
        private const string APP_SERVER_TEXT = "The App Server";
        /// <summary>
        /// Marker for a server timeout; messages containing it are re-diagnosed with a full probe
        /// instead of being shown as they are.
        /// </summary>
        private const string APP_SERVER_EXTERNAL_ERROR = "Timed out waiting for server response";

        /// <summary>
        /// Prefixed to bare host or host:port strings so System.Uri can split them; for example
        /// host:8080 becomes a Uri whose Host is host and Port is 8080.
        /// </summary>
        private const string TCP_PREFIX = "tcp://";

        /// <summary>
        /// Short names for Android's MatchParent and WrapContent size constants used throughout the
        /// layout code.
        /// </summary>
        private const int MATCHP = ViewGroup.LayoutParams.MatchParent;
        private const int WRAPC = ViewGroup.LayoutParams.WrapContent;

        /// <summary>
        /// When true, GetDiagnosticResultView skips all probes and shows an empty result; being
        /// static, it applies to every instance at once.
        /// </summary>
        private static bool _showImmediately = false;

        /// <summary>
        /// Set only when UpdateInstructionViews shows the all-clear state;
        /// GetViewAfterCompleteDiagnostic then returns the screen unchanged instead of switching it
        /// to the retry state.
        /// </summary>
        private bool _allOk;
        /// <summary>
        /// Sends OnClickReadInstructionButton to the permission, log-upload and QR dialog path
        /// instead of the support link; set for unexplained external errors and some configuration
        /// errors, and reset at the start of each GetDiagnosticResultView.
        /// </summary>
        private bool _isIrreparableError;
        /// <summary>
        /// Makes the retry button report Done instead of Retry, so errors that another probe cannot
        /// change end the diagnostic; reset at the start of each GetDiagnosticResultView.
        /// </summary>
        private bool _needExit;

        /// <summary>
        /// Log archive ID from the last upload; reused when the fatal-error dialog opens again so
        /// logs are not sent twice, and cleared by the Try again handler.
        /// </summary>
        private string _lastTickedId;

        /// <summary>
        /// Parsed once in Initialize from the App Server address with the tcp prefix; its Host and
        /// Port feed status rows, instruction texts and SetRequiredDataToView.
        /// </summary>
        private Uri _appServerUri;
        private Context _context;
        private string _subtitleValue;
        /// <summary>
        /// Token from the latest GetDiagnosticResultView call, passed on to the probe methods.
        /// </summary>
        private CancellationToken _cancelToken;

        /// <summary>
        /// Inputs from the caller; ExternalErrorMessage is also cleared here when a re-run probe
        /// explains the error, which then steers UpdateInstructionViews away from the red
        /// external-error state.
        /// </summary>
        private LocalDiagnosticExternalData _connectionData;

        /// <summary>
        /// First non-loopback address that has a broadcast address, found by
        /// GetDeviceIpAddressInternal; it is only written while empty, so later scans keep the
        /// first value found.
        /// </summary>
        public string _deviceIpAddress;
        /// <summary>
        /// True when some interface address has a 32-bit prefix and no broadcast, a single-host
        /// network without a subnet; the subnet-based instructions are skipped while it is true.
        /// </summary>
        private bool _isHasNoSubnetsConnection;

        /// <summary>
        /// These texts go through LR.Get once, in the static initialiser, and several serve both as
        /// displayed text and as markers matched inside incoming error messages, so a marker and
        /// the message it detects must come from the same lookup.
        /// </summary>
        private static string INSTRUCTION_FOR_UPDATE_PLATFORM =
            LR.Get("Go to the Alnotor website in the <b>“Help”</b> > <b>“Distributions and Updates”</b> section and download the desired version.");

        /// <summary>
        /// Group 1 captures the text in the first parentheses, after 'The App Server', and group 2
        /// the text in the second, after 'the App'; since the pattern goes through LR.Get, any
        /// replacement must keep both groups or the version branch stops matching.
        /// </summary>
        private static string VERSIONS_REGEX_PATTERN =
            LR.Get("The App Server \\(([^\\(\\)]*)\\) and the App \\(([^\\(\\)]*)\\) are incompatible");

        private static string NO_INTERNET_TEXT = LR.Get("No network available on the device, turn on Wi-Fi or mobile network.");

        private static string NO_NETWORK_IP_ADDRESS_TEXT =
            LR.Get("No network IP address was assigned to this device. Check DHCP or manually assign the IP address in device’s network settings.");

        /// <summary>
        /// {0} takes the server host or address, as filled in the probe methods.
        /// </summary>
        private static string APP_SERVER_NOT_AVAILABLE_TEXT =
            LR.Get("The App Server ({0}) is not available in the network. Please, check the server is available in the network.");

        private static string CONCRETE_APP_NOT_REACHABLE_TEXT =
            LR.Get("The App Server is OK, but the app ({0}) is not reachable. Please, make sure it is up and running.");

        private static string APP_NOT_REACHABLE_TEXT = LR.Get("The App Server is OK, but the app is not reachable. Please, make sure it is up and running.");

        private static string AUTHORIZATION_FAILED_TEXT = LR.Get("Authorization failed. Log in to the application again.");

        /// <summary>
        /// Placeholders: {0} device IP, {1} server host, {2} server port, all filled from the probe
        /// results and the parsed server Uri.
        /// </summary>
        private static string HOST_NOT_IN_ANY_SUBNETWORKS_TEXT =
            LR.Get(
                "This device ({0}) and App Server ({1}) are in different sub-networks, and the server IP is not reachable, we have checked that.  Make sure you’ve configured the routing of TCP on network port ({2}) between the networks.");

        /// <summary>
        /// Placeholders: {0} server host and {1} port from the parsed server Uri.
        /// </summary>
        private static string APP_SERVER_PORT_NOT_AVAILABLE =
            LR.Get(
                "Please, make App Server ({0}) network port ({1}) available for connection within your network. Check App Server work, firewall settings in your OS, check Wi-Fi routing within the network, etc.");

        /// <summary>
        /// Filled with the values held in appVersion and serverVersion, in that order; the two
        /// version branches assign those names so that the numbers land in the slots shown in their
        /// worked examples.
        /// </summary>
        private static string INCOMPATIBILITY_VERSIONS_TEXT =
            LR.Get("The App Server ({0}) and the App ({1}) are incompatible. Please, update the App or update the App Server, depending on the licenses you have.");

        /// <summary>
        /// Markers tested by IsExpectedError; the handler checks some of them through LR.Get again
        /// before choosing a branch.
        /// </summary>
        private static string NOT_LOAD_CONF_FILE_TEXT = LR.Get("Couldn't load the configuration file.");
        private static string NOT_UPLOAD_APP_DESCRIPTION_FILE = LR.Get("Failed to upload the app description file.");
        private static string NO_USER_IN_CONF_TEXT = LR.Get("There are no users in the configuration.");
        private static string INCOMPATIBILITY_CONFIGURATION = LR.Get("The configuration was created for a later version of the program");

        /// <summary>
        /// Group 1 is the number after 'application' and group 2 the number after 'server version';
        /// the handler assigns them to serverVersion and appVersion respectively, and compiling a
        /// replacement that is not a valid regex throws, which both users catch.
        /// </summary>
        private static readonly string INCOMPATIBILITY_VERSIONS_TEXT_2_REGEX =
            LR.Get("The current version of the application <b>([\\d.]+)<\\/b> is too low to work correctly with the server version <b>([\\d.]+)<\\/b>");
        /// <summary>
        /// Plain substring tested before the regex above is built, so the regex only runs on
        /// messages that contain it.
        /// </summary>
        private static string INCOMPATIBILITY_VERSIONS_TEXT_2 = LR.Get("is too low to work correctly with the server version");

        private static string ABORTED_TEXT = LR.Get("Aborted");

        private static string EVERYTHING_IS_OK_TEXT = LR.Get("Everything is OK.");
        private static string CONNECTION_OK_TEXT = LR.Get("Connection OK");
        private static string DONE_TEXT = LR.Get("Done");
        private static string ONLINE_TEXT = LR.Get("Online");

        private static string CONTACT_SUPPORT_TEXT = LR.Get("Contact support");
        private static string NO_NETWORK_TEXT = LR.Get("No network");
        private static string READ_INSTRUCTION_TEXT = LR.Get("Read instruction");
        private static string READ_INSTRUCTION_FIX_IT_TEXT = LR.Get("Read instructions, fix it and try again");
        /// <summary>
        /// Always formatted with an empty argument, so {0} disappears and the row shows just the
        /// word.
        /// </summary>
        private static string NONE_TEXT = LR.Get("None{0}");
        private static string OFFLINE_TEXT = LR.Get("Offline");

        private static string TAKE_ACTION_TEXT = LR.Get("TAKE ACTION:");

        private static string SET_USER_TEXT = LR.Get("Please, set up a user.");
        private static string DELETE_APP_TEXT = LR.Get("Please, delete the app and reconnect to it again.");

        private static string OK_TEXT = LR.Get("OK");
        private static string CANNOT_UPDATE_TEXT =
            "An update ({0}) is needed to connect, but this device’s subscription for updates was expired on {1}.";

        private static string ERROR_TEXT = LR.Get("Error");

        /// <summary>
        /// Placeholders: {0} and {1} take the first and second dotted four-part versions found in
        /// the message, {2} the update version from CheckUpdate.
        /// </summary>
        private static string UNSUPPORTED_SCHEMA_VERSION_MESSAGEBOX_TEXT = LR.Get("The configuration schema version (v{0}) differs from the supported one (v{1}).\n\nYou need to download and install the update (v{2}).");
        /// <summary>
        /// A message must contain both parts for the schema branch to be taken, in IsExpectedError
        /// and in the handler alike.
        /// </summary>
        private static string UNSUPPORTED_SCHEMA_VERSION_TEXT_1 = LR.Get("The configuration schema version");
        private static string UNSUPPORTED_SCHEMA_VERSION_TEXT_2 = LR.Get("is not the same as the supported");

        /// <summary>
        /// Builds the progress screen shown while probes run: an indeterminate spinner above an
        /// orange abort button whose click raises ButtonClicked with Abort.
        /// </summary>
        private LinearLayout GetContentWaitView()
        {
            LinearLayout mainView = new LinearLayout(_context);
            LinearLayout.LayoutParams passLayoutParams = new LinearLayout.LayoutParams(MATCHP, MATCHP);

            passLayoutParams.Weight = 100f;

            mainView.LayoutParameters = passLayoutParams;
            mainView.Orientation = Orientation.Vertical;
            mainView.SetBackgroundColor(Android.Graphics.Color.ParseColor("#F7F7F7"));

            ProgressBar bar = new ProgressBar(_context);

            // With MatchParent heights, LinearLayout removes the overflow from each child in
            // proportion to its weight, so the larger weight gets the smaller share: in a
            // fixed-height parent the spinner with weight 15 takes about 85% and the button with
            // weight 85 about 15%.
            passLayoutParams = new LinearLayout.LayoutParams(MATCHP, MATCHP, 100 - 85);

            bar.LayoutParameters = passLayoutParams;
            bar.Indeterminate = true;
            // SrcIn keeps the spinner drawable's shape and replaces its colour with the light grey
            // tint.
            bar.IndeterminateDrawable.SetColorFilter(Android.Graphics.Color.ParseColor("#DFDFDF"), PorterDuff.Mode.SrcIn);

            mainView.AddView(bar);

            passLayoutParams = new LinearLayout.LayoutParams(MATCHP, MATCHP, 85);

            Button cancelButton = new Android.Widget.Button(_context);

            cancelButton.LayoutParameters = passLayoutParams;
            cancelButton.Text = LR.Get("Abort diagnostics");
            cancelButton.SetTextSize(Android.Util.ComplexUnitType.Sp, GetButtonTextSize());
            cancelButton.SetAllCaps(false);
            cancelButton.SetTextColor(Android.Graphics.Color.White);
            cancelButton.SetBackgroundColor(Android.Graphics.Color.ParseColor("#E97219"));
            // Each call creates a new button with its own subscription, so only the currently
            // shown abort button raises Abort.
            cancelButton.Click += OnClickAbortButton;

            mainView.AddView(cancelButton);

            this.waitView = mainView;

            return mainView;
        }

        /// <summary>
        /// Builds the result screen: a scroll area holding the instruction frame and the three
        /// parameter blocks, the hyperlink under it, and the main button at the bottom. Every call
        /// creates new views and overwrites the view fields, so data must be written after this
        /// call, not before.
        /// </summary>
        private LinearLayout GetView()
        {
            // Sizes, paddings and text sizes from ConnectionDiagnosticViewHelper are computed
            // once, on first use; all layout code below reads them.
            if (!ViewMarginsInitialized)
                InitializeViewSizes();

            LinearLayout mainView = GetMainLinearLayout();
            LinearLayout contentView = GetContentLinearLayout();
            FrameLayout frameLayout = GetFrameElement();
            LinearLayout paramCheckerTextView = GetParamCheckerElement();

            ScrollView scrollView = GetScrollView();
            LinearLayout scrollViewLayout = GetScrollViewLayout();

            scrollViewLayout.AddView(frameLayout);
            scrollViewLayout.AddView(paramCheckerTextView);
            scrollView.AddView(scrollViewLayout);

            // Created hidden in effect: SetUserReturnState is what enables, highlights, shows and
            // wires it.
            readInstructionHyperLinkTextView = ConnectionDiagnosticViewHelper.GetReadInstructionHyperlinkTextView(_context, READ_INSTRUCTION_FIX_IT_TEXT);
            mainButton = GetMainButton();

            contentView.AddView(scrollView);
            contentView.AddView(readInstructionHyperLinkTextView);

            // Content and button use weights 15 and 85 with MatchParent heights, the same split as
            // the wait screen, so the content area gets the larger part.
            mainView.AddView(contentView);
            mainView.AddView(mainButton);

            this.mainView = mainView;

            return mainView;
        }

        /// <summary>
        /// Content column; its weight 15 is paired with the main button's 85 inside mainView.
        /// </summary>
        private LinearLayout GetContentLinearLayout()
        {
            LinearLayout linearLayout = new LinearLayout(_context);
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(MATCHP, MATCHP);
            layoutParams.Weight = 15f;

            linearLayout.LayoutParameters = layoutParams;
            linearLayout.Orientation = Orientation.Vertical;

            return linearLayout;
        }

        /// <summary>
        /// Stacks three blocks in the order device, App Server, app; the local functions create
        /// each block and store every checkbox and value text in the fields that UpdateData,
        /// UpdateInstructionViews and ResetAllDataFromView later use.
        /// </summary>
        private LinearLayout GetParamCheckerElement()
        {
            LinearLayout mainLinearLayout = GetParamCheckerLayout();
            LinearLayout deviceLinearLayout = GetDeviceLinearLayout();
            LinearLayout alnotorAppServerLinearLayout = GetAlnotorAppServerLinearLayout();
            LinearLayout alnotorAppLinearLayout = GetAlnotorAppLinearLayout();

            mainLinearLayout.AddView(deviceLinearLayout);
            mainLinearLayout.AddView(alnotorAppServerLinearLayout);
            mainLinearLayout.AddView(alnotorAppLinearLayout);

            return mainLinearLayout;

            // Grey padded container that holds the three blocks.
            LinearLayout GetParamCheckerLayout()
            {
                LinearLayout mainLinearLayout = new LinearLayout(_context);
                mainLinearLayout.SetPadding(LeftRightPadLinearParam, TopMarLinearParam, LeftRightPadLinearParam, TopMarLinearParam);
                LinearLayout.LayoutParams mainLayout = new LinearLayout.LayoutParams(MATCHP, MATCHP);
                mainLinearLayout.LayoutParameters = mainLayout;
                mainLinearLayout.Orientation = Orientation.Vertical;
                mainLinearLayout.SetBackgroundColor(Android.Graphics.Color.ParseColor("#F3F3F3"));
                return mainLinearLayout;
            }

            // Device block: a header row with 'This device' and the client version, then rows for
            // network and device IP. Each row pairs a non-clickable checkbox on the left with a
            // right-aligned value text that starts as '-'.
            LinearLayout GetDeviceLinearLayout()
            {
                LinearLayout linearLayout = new LinearLayout(_context);

                LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(MATCHP, MATCHP);
                linearLayout.LayoutParameters = layoutParams;
                linearLayout.Orientation = Orientation.Vertical;

                LinearLayout deviceNameLayout = new LinearLayout(_context);
                layoutParams = new LinearLayout.LayoutParams(MATCHP, WRAPC);
                linearLayout.LayoutParameters = layoutParams;
                deviceNameLayout.Orientation = Orientation.Horizontal;

                TextView deviceTextView = new TextView(_context);
                layoutParams = new LinearLayout.LayoutParams(WRAPC, WRAPC);
                deviceTextView.LayoutParameters = layoutParams;
                deviceTextView.Text = LR.Get("This device");
                deviceTextView.SetTextColor(DefaultTextViewColor);
                deviceTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, TextSize);

                deviceNameLayout.AddView(deviceTextView);

                TextView clientVersionTextView = new TextView(_context);
                layoutParams = new LinearLayout.LayoutParams(MATCHP, WRAPC);
                clientVersionTextView.LayoutParameters = layoutParams;
                clientVersionTextView.SetTextColor(DefaultTextViewColor);
                clientVersionTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, TextSize);
                clientVersionTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;

                this.clientVersionTextView = clientVersionTextView;

                deviceNameLayout.AddView(clientVersionTextView);

                linearLayout.AddView(deviceNameLayout);

                LinearLayout networkLayout = new LinearLayout(_context);
                layoutParams = new LinearLayout.LayoutParams(MATCHP, WRAPC);
                layoutParams.SetMargins(0, PadBetweenHeaderAndParams, 0, 0);
                networkLayout.LayoutParameters = layoutParams;
                networkLayout.Orientation = Orientation.Horizontal;

                CheckBox networkCheckBox = new CheckBox(_context);
                networkCheckBox.Clickable = false;
                layoutParams = new LinearLayout.LayoutParams(WRAPC, MATCHP);
                networkCheckBox.LayoutParameters = layoutParams;
                networkCheckBox.Text = LR.Get("Network (Wi-Fi, mobile)");
                networkCheckBox.SetTextSize(Android.Util.ComplexUnitType.Sp, TextSize);

                // The state list picks the unchecked image when StateChecked is absent, written as
                // the negative attribute, and the checked image otherwise, so setting Checked
                // alone swaps the picture.
                Drawable uncheck = CompactForms.FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.uncheked_diagnosticform_checkbox, CompactForms.FormStack.ApplicationContext.Theme);
                Drawable check = CompactForms.FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.checked_diagnosticform_checkbox, CompactForms.FormStack.ApplicationContext.Theme);
                StateListDrawable drawable = new Android.Graphics.Drawables.StateListDrawable();
                drawable.AddState(new int[] { -Android.Resource.Attribute.StateChecked }, uncheck);
                drawable.AddState(new int[] { Android.Resource.Attribute.StateChecked }, check);
                networkCheckBox.SetButtonDrawable(drawable);
                networkCheckBox.SetTextColor(DefaultTextViewColor);
                networkCheckBox.SetPadding(PadBetweenCheckBoxAndText, 0, 0, 0);

                networkLayout.AddView(networkCheckBox);
                this.networkCheckBox = networkCheckBox;

                TextView networkStateTextView = new TextView(_context);
                layoutParams = new LinearLayout.LayoutParams(MATCHP, MATCHP);
                networkStateTextView.LayoutParameters = layoutParams;
                networkStateTextView.Text = UNKNOWN_VALUE_TEXT;
                networkStateTextView.SetTextColor(DefaultTextViewColor);
                networkStateTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
                networkStateTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, TextSize);

                networkLayout.AddView(networkStateTextView);

                linearLayout.AddView(networkLayout);
                this.networkStateTextView = networkStateTextView;

                LinearLayout deviceIpAddressLayout = new LinearLayout(_context);
                layoutParams = new LinearLayout.LayoutParams(MATCHP, WRAPC);
                layoutParams.SetMargins(0, PadBetweenParams, 0, 0);
                deviceIpAddressLayout.LayoutParameters = layoutParams;
                deviceIpAddressLayout.Orientation = Orientation.Horizontal;

                CheckBox deviceIpAddressCheckBox = new CheckBox(_context);
                deviceIpAddressCheckBox.Clickable = false;
                deviceIpAddressCheckBox.SetPadding(PadBetweenCheckBoxAndText, 0, 0, 0);
                layoutParams = new LinearLayout.LayoutParams(WRAPC, MATCHP);
                deviceIpAddressCheckBox.LayoutParameters = layoutParams;
                deviceIpAddressCheckBox.Text = LR.Get("Device IP address");
                deviceIpAddressCheckBox.SetTextColor(DefaultTextViewColor);
                deviceIpAddressCheckBox.SetTextSize(Android.Util.ComplexUnitType.Sp, TextSize);

                uncheck = CompactForms.FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.uncheked_diagnosticform_checkbox, CompactForms.FormStack.ApplicationContext.Theme);
                check = CompactForms.FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.checked_diagnosticform_checkbox, CompactForms.FormStack.ApplicationContext.Theme);
                drawable = new Android.Graphics.Drawables.StateListDrawable();
                drawable.AddState(new int[] { -Android.Resource.Attribute.StateChecked }, uncheck);
                drawable.AddState(new int[] { Android.Resource.Attribute.StateChecked }, check);
                deviceIpAddressCheckBox.SetButtonDrawable(drawable);

                this.deviceIpCheckBox = deviceIpAddressCheckBox;
                deviceIpAddressLayout.AddView(deviceIpAddressCheckBox);

                TextView deviceIpStateTextView = new TextView(_context);
                layoutParams = new LinearLayout.LayoutParams(MATCHP, MATCHP);
                deviceIpStateTextView.LayoutParameters = layoutParams;
                deviceIpStateTextView.Text = UNKNOWN_VALUE_TEXT;
                // The IP value starts grey, unlike the other value texts; UpdateData recolours it
                // when an IP status arrives.
                deviceIpStateTextView.SetTextColor(Android.Graphics.Color.ParseColor("#A4A4A4"));
                deviceIpStateTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
                deviceIpStateTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, TextSize);

                this.deviceIpStateTextView = deviceIpStateTextView;
                deviceIpAddressLayout.AddView(deviceIpStateTextView);

                linearLayout.AddView(deviceIpAddressLayout);

                return linearLayout;
            }

            // App Server block: a header with the server version on the right, then the address
            // row and the port row.
            LinearLayout GetAlnotorAppServerLinearLayout()
            {
                LinearLayout linearLayout = new LinearLayout(_context);
                LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(MATCHP, MATCHP);
                layoutParams.SetMargins(0, PadBeetwenParamBlock, 0, 0);
                linearLayout.LayoutParameters = layoutParams;
                linearLayout.Orientation = Orientation.Vertical;

                LinearLayout appServerNameLayout = new LinearLayout(_context);
                layoutParams = new LinearLayout.LayoutParams(MATCHP, WRAPC);
                deviceLinearLayout.LayoutParameters = layoutParams;
                appServerNameLayout.Orientation = Orientation.Horizontal;

                TextView appNameTextView = new TextView(_context);
                layoutParams = new LinearLayout.LayoutParams(WRAPC, WRAPC);
                appNameTextView.LayoutParameters = layoutParams;
                appNameTextView.Text = LR.Get("Alnotor App Server");
                appNameTextView.SetTextColor(DefaultTextViewColor);
                appNameTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, TextSize);

                appServerNameLayout.AddView(appNameTextView);

                TextView appServerVersionTextView = new TextView(_context);
                layoutParams = new LinearLayout.LayoutParams(MATCHP, WRAPC);
                appServerVersionTextView.LayoutParameters = layoutParams;
                appServerVersionTextView.SetTextColor(DefaultTextViewColor);
                appServerVersionTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, TextSize);
                appServerVersionTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;

                this.appServerVersionTextView = appServerVersionTextView;

                appServerNameLayout.AddView(appServerVersionTextView);

                linearLayout.AddView(appServerNameLayout);

                LinearLayout networkLayout = new LinearLayout(_context);
                layoutParams = new LinearLayout.LayoutParams(MATCHP, WRAPC);
                layoutParams.SetMargins(0, PadBetweenHeaderAndParams, 0, 0);
                networkLayout.LayoutParameters = layoutParams;
                networkLayout.Orientation = Orientation.Horizontal;
                // With WeightSum 100 and both children MatchParent, each child loses its weight
                // share of the overflow, so the checkbox with weight 40 ends up with about 60% of
                // the row width and the address text with about 40%.
                networkLayout.WeightSum = 100f;

                CheckBox networkCheckBox = new CheckBox(_context);
                networkCheckBox.Clickable = false;
                networkCheckBox.SetPadding(PadBetweenCheckBoxAndText, 0, 0, 0);
                layoutParams = new LinearLayout.LayoutParams(MATCHP, MATCHP);
                layoutParams.Weight = 40f;
                networkCheckBox.LayoutParameters = layoutParams;
                networkCheckBox.Text = LR.Get("Server network address");
                networkCheckBox.SetTextColor(DefaultTextViewColor);
                networkCheckBox.SetTextSize(Android.Util.ComplexUnitType.Sp, TextSize);

                // These drawables are loaded without the theme argument used in the device block.
                Drawable uncheck = CompactForms.FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.uncheked_diagnosticform_checkbox);
                Drawable check = CompactForms.FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.checked_diagnosticform_checkbox);
                StateListDrawable drawable = new Android.Graphics.Drawables.StateListDrawable();
                drawable.AddState(new int[] { -Android.Resource.Attribute.StateChecked }, uncheck);
                drawable.AddState(new int[] { Android.Resource.Attribute.StateChecked }, check);
                networkCheckBox.SetButtonDrawable(drawable);

                this.serverNetworkAddressCheckBox = networkCheckBox;
                networkLayout.AddView(networkCheckBox);

                serverNetworkAddressTextView = new TextView(_context);
                layoutParams = new LinearLayout.LayoutParams(MATCHP, MATCHP);
                layoutParams.Weight = 100 - 40;
                serverNetworkAddressTextView.LayoutParameters = layoutParams;
                serverNetworkAddressTextView.Text = UNKNOWN_VALUE_TEXT;
                serverNetworkAddressTextView.SetTextColor(DefaultTextViewColor);
                serverNetworkAddressTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
                serverNetworkAddressTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, TextSize);

                networkLayout.AddView(serverNetworkAddressTextView);

                LinearLayout portLayout = new LinearLayout(_context);
                layoutParams = new LinearLayout.LayoutParams(MATCHP, WRAPC);
                layoutParams.SetMargins(0, PadBetweenParams, 0, 0);
                portLayout.LayoutParameters = layoutParams;
                portLayout.Orientation = Orientation.Horizontal;

                CheckBox portCheckBox = new CheckBox(_context);
                portCheckBox.Clickable = false;
                layoutParams = new LinearLayout.LayoutParams(WRAPC, MATCHP);
                portCheckBox.LayoutParameters = layoutParams;
                portCheckBox.Text = LR.Get("Server network port");
                portCheckBox.SetPadding(PadBetweenCheckBoxAndText, 0, 0, 0);
                portCheckBox.SetTextColor(DefaultTextViewColor);
                portCheckBox.SetTextSize(Android.Util.ComplexUnitType.Sp, TextSize);

                uncheck = CompactForms.FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.uncheked_diagnosticform_checkbox);
                check = CompactForms.FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.checked_diagnosticform_checkbox);
                drawable = new Android.Graphics.Drawables.StateListDrawable();
                drawable.AddState(new int[] { -Android.Resource.Attribute.StateChecked }, uncheck);
                drawable.AddState(new int[] { Android.Resource.Attribute.StateChecked }, check);
                portCheckBox.SetButtonDrawable(drawable);

                portLayout.AddView(portCheckBox);
                this.serverNetworkPortCheckBox = portCheckBox;

                serverNetworkPortTextView = new TextView(_context);
                layoutParams = new LinearLayout.LayoutParams(MATCHP, MATCHP);
                serverNetworkPortTextView.LayoutParameters = layoutParams;
                serverNetworkPortTextView.Text = UNKNOWN_VALUE_TEXT;
                serverNetworkPortTextView.SetTextColor(DefaultTextViewColor);
                serverNetworkPortTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
                serverNetworkPortTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, TextSize);

                portLayout.AddView(serverNetworkPortTextView);

                linearLayout.AddView(networkLayout);
                linearLayout.AddView(portLayout);

                return linearLayout;
            }

            // App block: a header, a status row and an app ID row, with the block separated from
            // the one above by top padding.
            LinearLayout GetAlnotorAppLinearLayout()
            {
                LinearLayout linearLayout = new LinearLayout(_context);
                LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(MATCHP, MATCHP);
                linearLayout.LayoutParameters = layoutParams;
                linearLayout.Orientation = Orientation.Vertical;
                linearLayout.SetPadding(0, PadBeetwenParamBlock, 0, 0);

                TextView appNameTextView = new TextView(_context);
                layoutParams = new LinearLayout.LayoutParams(WRAPC, WRAPC);
                appNameTextView.LayoutParameters = layoutParams;
                appNameTextView.Text = LR.Get("Alnotor App");
                appNameTextView.SetTextColor(DefaultTextViewColor);
                appNameTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, TextSize);

                linearLayout.AddView(appNameTextView);

                LinearLayout statusLayout = new LinearLayout(_context);
                layoutParams = new LinearLayout.LayoutParams(MATCHP, WRAPC);
                statusLayout.SetPadding(0, PadBetweenHeaderAndParams, 0, 0);
                statusLayout.LayoutParameters = layoutParams;
                statusLayout.Orientation = Orientation.Horizontal;

                CheckBox statusCheckBox = new CheckBox(_context);
                statusCheckBox.Clickable = false;
                layoutParams = new LinearLayout.LayoutParams(WRAPC, MATCHP);
                statusCheckBox.LayoutParameters = layoutParams;
                // The interpolation appends an empty string, so the key passed to LR.Get is just
                // 'Status'.
                statusCheckBox.Text = LR.Get($"Status{string.Empty}");
                statusCheckBox.SetTextColor(DefaultTextViewColor);
                statusCheckBox.SetPadding(PadBetweenCheckBoxAndText, 0, 0, 0);
                statusCheckBox.SetTextSize(Android.Util.ComplexUnitType.Sp, TextSize);

                Drawable uncheck = CompactForms.FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.uncheked_diagnosticform_checkbox);
                Drawable check = CompactForms.FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.checked_diagnosticform_checkbox);
                StateListDrawable drawable = new Android.Graphics.Drawables.StateListDrawable();
                drawable.AddState(new int[] { -Android.Resource.Attribute.StateChecked }, uncheck);
                drawable.AddState(new int[] { Android.Resource.Attribute.StateChecked }, check);
                statusCheckBox.SetButtonDrawable(drawable);

                statusLayout.AddView(statusCheckBox);
                appStatusCheckBox = statusCheckBox;

                appStatusTextView = new TextView(_context);
                layoutParams = new LinearLayout.LayoutParams(MATCHP, MATCHP);
                appStatusTextView.LayoutParameters = layoutParams;
                appStatusTextView.Text = UNKNOWN_VALUE_TEXT;
                appStatusTextView.SetTextColor(DefaultTextViewColor);
                appStatusTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
                appStatusTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, TextSize);

                statusLayout.AddView(appStatusTextView);

                linearLayout.AddView(statusLayout);

                LinearLayout appIDLayout = new LinearLayout(_context);
                layoutParams = new LinearLayout.LayoutParams(MATCHP, WRAPC);
                appIDLayout.LayoutParameters = layoutParams;
                appIDLayout.Orientation = Orientation.Horizontal;
                appIDLayout.SetPadding(0, PadBetweenParams, 0, 0);
                // Equal weights of 50 on two MatchParent children split the app ID row evenly
                // between checkbox and value.
                appIDLayout.WeightSum = 100f;

                CheckBox appIdCheckBox = new CheckBox(_context);
                appIdCheckBox.Clickable = false;
                layoutParams = new LinearLayout.LayoutParams(MATCHP, MATCHP, 50f);
                appIdCheckBox.LayoutParameters = layoutParams;
                appIdCheckBox.Text = LR.Get("App ID");
                appIdCheckBox.SetTextColor(DefaultTextViewColor);
                appIdCheckBox.SetPadding(PadBetweenCheckBoxAndText, 0, 0, 0);
                appIdCheckBox.SetTextSize(Android.Util.ComplexUnitType.Sp, TextSize);

                uncheck = CompactForms.FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.uncheked_diagnosticform_checkbox);
                check = CompactForms.FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.checked_diagnosticform_checkbox);
                drawable = new Android.Graphics.Drawables.StateListDrawable();
                drawable.AddState(new int[] { -Android.Resource.Attribute.StateChecked }, uncheck);
                drawable.AddState(new int[] { Android.Resource.Attribute.StateChecked }, check);
                appIdCheckBox.SetButtonDrawable(drawable);

                appIDLayout.AddView(appIdCheckBox);
                this.appIdCheckBox = appIdCheckBox;

                appIdTextView = new TextView(_context);
                layoutParams = new LinearLayout.LayoutParams(MATCHP, MATCHP, 100 - 50f);
                appIdTextView.LayoutParameters = layoutParams;
                appIdTextView.Text = UNKNOWN_VALUE_TEXT;
                appIdTextView.SetTextColor(DefaultTextViewColor);
                appIdTextView.Gravity = GravityFlags.End | GravityFlags.CenterVertical;
                appIdTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, TextSize);

                appIDLayout.AddView(appIdTextView);
                linearLayout.AddView(appIDLayout);

                return linearLayout;
            }
        }

        /// <summary>
        /// White frame around the instruction text, lifted by an elevation of 4 dp converted to
        /// pixels: at density 2.0 that is 8 px.
        /// </summary>
        private FrameLayout GetFrameElement()
        {
            TextView frameTextView = GetFrameTextView();

            FrameLayout mainLinearLayout = new FrameLayout(_context);

            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(MATCHP, WRAPC);
            mainLinearLayout.LayoutParameters = layoutParams;
            mainLinearLayout.SetBackgroundColor(Android.Graphics.Color.White);

            float density = CompactForms.FormStack.ApplicationContext.Resources.DisplayMetrics.Density;
            int size = (int)(4 * density);
            AndroidX.Core.View.ViewCompat.SetElevation(mainLinearLayout, size);

            // The frame's text view becomes instructionTextView, the single target of every
            // instruction message.
            instructionTextView = frameTextView;
            mainLinearLayout.AddView(instructionTextView);

            return mainLinearLayout;

            TextView GetFrameTextView()
            {
                TextView frameTextView = new TextView(_context);
                LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(WRAPC, WRAPC);
                frameTextView.LayoutParameters = layoutParams;
                frameTextView.SetPadding(LeftTextActionPadding, TopBotTextActionPadding, RightPadTextActionPadding, TopBotTextActionPadding);
                frameTextView.Gravity = GravityFlags.Left;
                frameTextView.SetTextColor(DefaultTextViewColor);
                frameTextView.Text = string.Empty;
                frameTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, TextSize);

                return frameTextView;
            }
        }

        /// <summary>
        /// Outer vertical container; GetView adds the content column first and the button second,
        /// which places the button at the bottom.
        /// </summary>
        private LinearLayout GetMainLinearLayout()
        {
            LinearLayout mainLinearLayout = new LinearLayout(_context) { Orientation = Orientation.Vertical };
            mainLinearLayout.SetBackgroundColor(Android.Graphics.Color.ParseColor("#F3F3F3"));
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(MATCHP, MATCHP);
            mainLinearLayout.LayoutParameters = layoutParams;
            return mainLinearLayout;
        }

        private LinearLayout GetScrollViewLayout()
        {
            LinearLayout mainLinearLayout = new LinearLayout(_context);

            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(MATCHP, MATCHP);
            mainLinearLayout.LayoutParameters = layoutParams;
            mainLinearLayout.Orientation = Orientation.Vertical;

            return mainLinearLayout;
        }

        /// <summary>
        /// The scroll area's weight comes from ConnectionDiagnosticViewHelper; it shares the
        /// content column with the hyperlink below it.
        /// </summary>
        private ScrollView GetScrollView()
        {
            ScrollView mainLinearLayout = new ScrollView(_context);

            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(MATCHP, MATCHP);
            layoutParams.Weight = ScrollViewWeight;
            mainLinearLayout.LayoutParameters = layoutParams;
            mainLinearLayout.SetBackgroundColor(Android.Graphics.Color.ParseColor("#F3F3F3"));

            return mainLinearLayout;
        }

        /// <summary>
        /// Starts green with no text; UpdateInstructionViews, SetAbortedViewData and
        /// SetUserReturnState give it its text, colour and click handler.
        /// </summary>
        private Button GetMainButton()
        {
            Button mainButton = new Button(_context);
            mainButton.SetBackgroundColor(Android.Graphics.Color.ParseColor(GREEN_COLOR_HEX_STRING));
            mainButton.SetTextColor(Android.Graphics.Color.White);
            mainButton.Text = string.Empty;
            mainButton.SetAllCaps(false);
            mainButton.SetTextSize(Android.Util.ComplexUnitType.Sp, ButtonTextSize);

            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(MATCHP, MATCHP);
            layoutParams.Weight = 85f;
            layoutParams.Gravity = GravityFlags.Center;
            mainButton.LayoutParameters = layoutParams;

            return mainButton;
        }

        /// <summary>
        /// Builds the content of the fatal-error dialog: a prompt, a ticket ID line, a QR code of
        /// qrContentString and, when there is network, a request prompt and an open-in-browser
        /// button. Sizes follow the screen width: on a 1080 px wide screen the QR is ceil(1080 ×
        /// 0.9) = 972 px square and the padding is (int)(1080 × 0.03) = 32 px.
        /// </summary>
        private View GetFatalErrorQrCodeView(string qrContentString, bool haveNetwrok)
        {
            float px14 = GetButtonTextSize();
            var displayMetrics = FormStack.ApplicationContext.Resources.DisplayMetrics;
            var qrWithPaddingWidth = displayMetrics.WidthPixels * 0.9;

            int sizeQr = (int)System.Math.Ceiling(qrWithPaddingWidth);

            var eighthPadding = (int)(displayMetrics.WidthPixels * 0.03);

            var scrollView = new ScrollView(_context);
            var scrollViewLayoutParams = new LinearLayout.LayoutParams(MATCHP, MATCHP);
            scrollView.LayoutParameters = scrollViewLayoutParams;

            var qrCodeView = new LinearLayout(_context);
            var qrCodeViewLayoutParams = new LinearLayout.LayoutParams(MATCHP, MATCHP);
            qrCodeView.LayoutParameters = qrCodeViewLayoutParams;
            qrCodeView.Orientation = Orientation.Vertical;
            // The same layout parameters are assigned a second time here, with no change in
            // effect.
            qrCodeView.LayoutParameters = qrCodeViewLayoutParams;
            qrCodeView.SetBackgroundColor(Android.Graphics.Color.White);

            qrCodeView.SetPadding(eighthPadding, 0, eighthPadding, eighthPadding);

            var linkIntroductionView = new TextView(_context);

            var paramMargins = new LinearLayout.LayoutParams(MATCHP, WRAPC);
            paramMargins.SetMargins(eighthPadding, eighthPadding, eighthPadding, eighthPadding);

            linkIntroductionView.SetTextColor(Android.Graphics.Color.Black);
            linkIntroductionView.LayoutParameters = paramMargins;
            linkIntroductionView.SetTextSize(Android.Util.ComplexUnitType.Sp, px14);
            linkIntroductionView.Text = LR.Get("Scan or photo the QR with your smartphone");
            linkIntroductionView.TextAlignment = TextAlignment.Center;
            ConnectionDiagnosticViewHelper.HighlightTextView(linkIntroductionView);

            qrCodeView.AddView(linkIntroductionView);

            var linkTextLayout = new Android.Widget.LinearLayout(_context);
            linkTextLayout.Orientation = Orientation.Vertical;

            var linkTextLayoutParam = new LinearLayout.LayoutParams(MATCHP, WRAPC);

            linkTextLayoutParam.SetMargins(eighthPadding, 0, eighthPadding, eighthPadding);
            linkTextLayout.LayoutParameters = linkTextLayoutParam;

            var ticketIDInstructionView = new TextView(_context);

            var textLayoutParam = new LinearLayout.LayoutParams(MATCHP, WRAPC);

            ticketIDInstructionView.SetTextColor(Android.Graphics.Color.Black);
            ticketIDInstructionView.LayoutParameters = textLayoutParam;
            ticketIDInstructionView.SetTextSize(Android.Util.ComplexUnitType.Sp, px14);
            ticketIDInstructionView.Text = "Ticket ID:";
            ticketIDInstructionView.TextAlignment = TextAlignment.Center;
            ConnectionDiagnosticViewHelper.HighlightTextView(ticketIDInstructionView);

            linkTextLayout.AddView(ticketIDInstructionView);

            var linkTextView = new TextView(_context);

            var linkLayoutParam = new LinearLayout.LayoutParams(MATCHP, WRAPC);

            linkTextView.LayoutParameters = linkLayoutParam;
            linkTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, px14);
            linkTextView.TextAlignment = TextAlignment.Center;
            linkTextView.SetTextColor(Android.Graphics.Color.ParseColor("#3B88F7"));
            linkTextView.SetBackgroundColor(Android.Graphics.Color.Transparent);
            linkTextView.Text = "-";
            ConnectionDiagnosticViewHelper.HighlightTextView(linkTextView);
            // Stored so ShowFatalErrorQrCodeDialog and OnLogArchiveIdReceived can update the
            // ticket line after the dialog is shown; each call replaces it with the new dialog's
            // view.
            this._logArchiveIdTextView = linkTextView;
            linkTextLayout.AddView(linkTextView);

            qrCodeView.AddView(linkTextLayout);

            var qrCodeParams = new LinearLayout.LayoutParams(WRAPC, WRAPC);
            qrCodeParams.Gravity = GravityFlags.Center;
            var qrCodeImageView = new ImageView(_context);
            qrCodeImageView.LayoutParameters = qrCodeParams;
            // The bitmap is drawn at the computed size, and WrapContent keeps the image view at
            // that size, centred.
            var qrCode = ConnectionDiagnosticViewHelper.CreateQrCodeFromString(qrContentString, sizeQr, sizeQr);
            qrCodeImageView.SetImageBitmap(qrCode);

            qrCodeView.AddView(qrCodeImageView);

            // Without network the dialog offers only the QR code to scan on another device; the
            // browser button is added only when the last ping in SetNetworkAccess succeeded.
            if (haveNetwrok)
            {
                var createTicketTextView = new TextView(_context);

                var layoutParam = new LinearLayout.LayoutParams(WRAPC, WRAPC);
                layoutParam.Gravity = GravityFlags.Center;
                layoutParam.SetMargins(0, eighthPadding, 0, 0);

                createTicketTextView.SetTextColor(Android.Graphics.Color.Black);
                createTicketTextView.LayoutParameters = layoutParam;
                createTicketTextView.SetTextSize(Android.Util.ComplexUnitType.Sp, px14);
                createTicketTextView.Text = LR.Get("Submit a technical support request");
                createTicketTextView.TextAlignment = TextAlignment.Center;
                ConnectionDiagnosticViewHelper.HighlightTextView(createTicketTextView);

                qrCodeView.AddView(createTicketTextView);

                var openLinkButton = new Button(_context);

                openLinkButton.SetTextColor(Android.Graphics.Color.ParseColor("#3B88F7"));
                openLinkButton.SetAllCaps(false);
                openLinkButton.Text = LR.Get("Open in browser");
                openLinkButton.SetTextSize(Android.Util.ComplexUnitType.Sp, px14);
                openLinkButton.TextAlignment = TextAlignment.Center;
                openLinkButton.SetPadding(eighthPadding, eighthPadding, eighthPadding, eighthPadding);

                var buttonParams = new LinearLayout.LayoutParams(MATCHP, WRAPC);
                buttonParams.Gravity = GravityFlags.CenterHorizontal;
                buttonParams.SetMargins(eighthPadding, eighthPadding, eighthPadding, eighthPadding);
                openLinkButton.LayoutParameters = buttonParams;

                openLinkButton.SetBackgroundColor(Android.Graphics.Color.ParseColor("#D8E7FD"));
                // The lambda captures qrContentString, so the button opens the same address the QR
                // encodes; OpenBrowser first dismisses the open QR dialogs.
                openLinkButton.Click += (sender, args) => OpenBrowser(qrContentString);

                ConnectionDiagnosticViewHelper.HighlightTextView(openLinkButton);

                qrCodeView.AddView(openLinkButton);
            }
            scrollView.AddView(qrCodeView);

            return scrollView;
        }

        /// <summary>
        /// Returns every row to its initial look; checkbox arguments bind to the CheckBox overload
        /// of ResetControlToDefault, which unticks them instead of writing '-'.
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
        /// Writes the placeholder in grey. CheckBox derives from TextView, and C# overload
        /// resolution picks the more specific CheckBox overload for checkbox arguments, so this one
        /// only receives plain text views.
        /// </summary>
        private void ResetControlToDefault(TextView textView)
        {
            textView.Text = UNKNOWN_VALUE_TEXT;
            ConnectionDiagnosticViewHelper.SetTextColorToView(textView, "#A4A4A4");
        }

        /// <summary>
        /// Parallel lists filled by GetDeviceIpAddressInternal: entry i of Broadcasts and entry i
        /// of Prefixes describe the same interface address, and CheckHostNotInAnySubnet reads them
        /// by the same index. They are appended on every scan; repeated entries only add the same
        /// ranges again, which leaves the OR in CheckHostNotInAnySubnet unchanged.
        /// </summary>
        private List<string> Broadcasts = new List<string>();
        private List<short> Prefixes = new List<short>();

        #region Public functions
        /// <summary>
        /// Only stores the external data; view building also needs Initialize for the context and
        /// the parsed server Uri.
        /// </summary>
        public LocalConnectionDiagnosticFormProvider(LocalDiagnosticExternalData localDiagnosticData)
        {
            _connectionData = localDiagnosticData;
        }

        /// <summary>
        /// Drops the references to the context and the views when the object is collected.
        /// </summary>
        ~LocalConnectionDiagnosticFormProvider()
        {
            _context = null;
            instructionTextView = null;
            clientVersionTextView = null;
            networkStateTextView = null;
            deviceIpStateTextView = null;
            serverNetworkAddressTextView = null;
            serverNetworkPortTextView = null;
            appServerVersionTextView = null;
            appStatusTextView = null;
            appIdTextView = null;
            mainButton = null;
            networkCheckBox = null;
            deviceIpCheckBox = null;
            serverNetworkAddressCheckBox = null;
            serverNetworkPortCheckBox = null;
            appStatusCheckBox = null;
            appIdCheckBox = null;
        }

        /// <summary>
        /// Stores the context used by every view constructor and parses the App Server address with
        /// the tcp prefix, then starts the network ping on a pool thread and returns without
        /// waiting, so _haveNetwork is filled later.
        /// </summary>
        public async void Initialize(Context context)
        {
            _context = context;
            _appServerUri = new Uri(TCP_PREFIX + this._connectionData.AppServerAddress);

            Task.Run(() =>
            {
                SetNetworkAccess();
            });
        }

        /// <summary>
        /// Builds a new result screen and fills it with the aborted state; the token is not read.
        /// </summary>
        public LinearLayout GetAbortedDiagnosticView(System.Threading.CancellationToken token)
        {
            mainView = GetView();
            SetAbortedViewData();
            return mainView;
        }

        /// <summary>
        /// Runs the probes synchronously on the calling thread, then builds and fills the result
        /// screen. Returns null when a probe saw cancellation, the token was cancelled, or the
        /// chosen handler produced nothing, in which case no screen is produced.
        /// </summary>
        public LinearLayout GetDiagnosticResultView(System.Threading.CancellationToken token)
        {
            _cancelToken = token;

            // Flags from an earlier run are cleared first, because the probe methods below may set
            // them again.
            this._isIrreparableError = false;
            ConnectionDiagnosticContentData<LocalConnectionDiagnosticsStatus>? data = null;
            _needExit = false;

            // Refreshes _haveNetwork for the click handlers; the probes below do not wait for it.
            Task.Run(() =>
            {
                SetNetworkAccess();
            });

            // Order matters: a recognised external error goes to its dedicated handler, no error
            // at all runs the exchange probe, and any other error runs the full probe, with the
            // app check only when an app address is known. Example: a message containing "Couldn't
            // load the configuration file." passes IsExpectedError and goes to the handler, while
            // an unrecognised message with an empty AppAddress runs GetDiagnosticResult in
            // port-only mode.
            if (_showImmediately)
                data = new ConnectionDiagnosticContentData<LocalConnectionDiagnosticsStatus>(new Dictionary<LocalConnectionDiagnosticsStatus, string>());
            else
            if (!string.IsNullOrEmpty(_connectionData.ExternalErrorMessage) && IsExpectedError(_connectionData.ExternalErrorMessage))
                data = GetDiagnosticResultForExpectedExternalError(_connectionData.ExternalErrorMessage, _cancelToken);
            else
            if (string.IsNullOrEmpty(_connectionData.ExternalErrorMessage))
                data = GetDiagnosticResultForExchange(_connectionData, false, _cancelToken);
            else
            if (!string.IsNullOrEmpty(_connectionData.AppAddress))
                data = GetDiagnosticResult(_connectionData, false, _cancelToken);
            else
                data = GetDiagnosticResult(_connectionData, true, _cancelToken);

            // Null means a probe returned OperationAborted or the handler had nothing to report.
            if (!data.HasValue)
                return null;

            if (token.IsCancellationRequested)
                return null;

            // Written to the trace log before any view is built.
            LogData(data, _connectionData.ExternalErrorMessage);

            // GetView has to come before the two fill steps, which write into the view fields it
            // creates.
            mainView = GetView();

            // Status rows first, then instruction and button: UpdateInstructionViews may overwrite
            // texts UpdateData set, such as the app status and app ID in the all-clear state.
            UpdateData(data.Value, token);

            UpdateInstructionViews(data.Value, token);

            // A cancel that arrives while the rows are being filled discards the screen and resets
            // the rows, so partial results do not remain in the view fields.
            if (token.IsCancellationRequested)
            {
                ResetAllDataFromView();
                return null;
            }
            else
                return mainView;
        }

        /// <summary>
        /// After the caller finishes, anything other than the all-clear result is switched to the
        /// 'Fixed, try again' state; old handlers are removed first so the retry handler ends up
        /// alone on the button.
        /// </summary>
        public LinearLayout GetViewAfterCompleteDiagnostic(System.Threading.CancellationToken token)
        {
            if (_allOk)
            {
                return mainView;
            }
            else
            {
                UnsubscribeAllButtonEvents();

                SetUserReturnState();

                return mainView;
            }
        }

        /// <summary>
        /// Builds a new wait screen on each call; the token is not read.
        /// </summary>
        public LinearLayout GetWaitContentView(System.Threading.CancellationToken token)
        {
            waitView = GetContentWaitView();
            return waitView;
        }

        /// <summary>
        /// Marks the value rows Aborted and turns the main button into an orange Try again button.
        /// Removing the handler before adding it keeps one subscription when this runs twice on the
        /// same button, since removing an absent handler is allowed.
        /// </summary>
        public void SetAbortedViewData()
        {
            instructionTextView.Text = LR.Get("Diagnostics aborted");
            instructionTextView.SetTextColor(Android.Graphics.Color.ParseColor(BLACK_COLOR_HEX_STRING));

            serverNetworkAddressTextView.Text = ABORTED_TEXT;
            serverNetworkPortTextView.Text = ABORTED_TEXT;
            appServerVersionTextView.Text = ABORTED_TEXT;
            clientVersionTextView.Text = ABORTED_TEXT;

            networkStateTextView.Text = ABORTED_TEXT;
            deviceIpStateTextView.Text = ABORTED_TEXT;
            deviceIpStateTextView.Text = ABORTED_TEXT;
            appStatusTextView.Text = ABORTED_TEXT;
            appIdTextView.Text = ABORTED_TEXT;

            mainButton.Text = LR.Get("Try again");
            mainButton.SetTextColor(Android.Graphics.Color.White);
            mainButton.SetBackgroundColor(Android.Graphics.Color.ParseColor("#E97219"));
            mainButton.Click -= OnClickTryAgainButton;
            mainButton.Click += OnClickTryAgainButton;


            // Setting the property raises TitleFormChanged, so the subtitle shows Aborted at once.
            _subTitleProp = ABORTED_TEXT;
        }
        #endregion

        #region Events
        public event Action<ButtonClickState> ButtonClicked;
        public event Action<string, TitleForm> TitleFormChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Setter stores the value and notifies subscribers through TitleFormChanged with
        /// TitleForm.SubTitle as the target; the getter only returns the stored value.
        /// </summary>
        private string _subTitleProp
        {
            get { return _subtitleValue; }
            set
            {
                _subtitleValue = value;
                TitleFormChanged?.Invoke(value, TitleForm.SubTitle);
            }
        }

        /// <summary>
        /// Prefers the ID from the external data, falls back to the current app's ID, and yields
        /// null when both are empty.
        /// </summary>
        private string AppId
        {
            get
            {
                if (!string.IsNullOrEmpty(_connectionData.AppId))
                    return _connectionData.AppId;
                else
                if (!string.IsNullOrEmpty(MainApp.CurrentApp?.Id))
                    return MainApp.CurrentApp?.Id;

                return null;
            }
        }

        #endregion

        #region Helpers
        /// <summary>
        /// Full probe used when an external error message is present. It checks, in order, network,
        /// device IP, a ping to the App Server and, unless checkOnlyAppServerPort is set, the app
        /// itself, stopping at the first failure with an instruction and error code. If the server
        /// or app is still unconfirmed, a second ping and a subnet test choose between an
        /// unreachable server, an unavailable port and a routing problem.
        /// </summary>
        private ConnectionDiagnosticContentData<LocalConnectionDiagnosticsStatus>? GetDiagnosticResult(LocalDiagnosticExternalData connectionData, bool checkOnlyAppServerPort, CancellationToken token)
        {
            // Becomes true when the first ping failed in port-only mode, or when the app failed
            // while the server was unconfirmed; it selects between the two final branches below.
            bool checkAppServerPortIfAppServerNotOk = false;
            // True when no App Server address is set; in that case the ping below is skipped and
            // the server stays unconfirmed.
            bool needAppServerCheck = string.IsNullOrEmpty(connectionData.AppServerAddress);
            var result = new ConnectionDiagnosticContentData<LocalConnectionDiagnosticsStatus>(new Dictionary<LocalConnectionDiagnosticsStatus, string>());

            // Starts as NotOk, unlike the exchange variant, so with no server address an app
            // failure is deferred to the server analysis instead of being reported at once.
            LocalConnectionDiagnosticsStatus appServerConnectionStatus = LocalConnectionDiagnosticsStatus.AppServerAddressNotOk;
            LocalConnectionDiagnosticsStatus appConnectionStatus = LocalConnectionDiagnosticsStatus.Default;

            // Read through the cancel wrapper, so a cancelled token yields OperationAborted and
            // the method returns null below.
            LocalConnectionDiagnosticsStatus networkStatus = CallWithMonitoringNecessity(token, GetNetworkStatus);

            // Each failed check returns at once: Statuses then holds the rows already passed plus
            // the failing one, and UpdateData leaves all later rows at '-'.
            if (networkStatus == LocalConnectionDiagnosticsStatus.ConnectToNetworkOk)
                result.Statuses.Add(LocalConnectionDiagnosticsStatus.ConnectToNetworkOk, OK_TEXT);
            else
            if (networkStatus == LocalConnectionDiagnosticsStatus.NotConnectedToNetwork)
            {
                result.Statuses.Add(LocalConnectionDiagnosticsStatus.NotConnectedToNetwork, "<b>" + NO_NETWORK_TEXT + "</b>");
                result.InstructionMessage = GetTakeActionText(NO_INTERNET_TEXT);
                result.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                result.ErrorCode = "CCT0001";
                result.ButtonText = READ_INSTRUCTION_TEXT;
                result.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                result.IsExpectedError = true;

                return result;
            }
            else
            if (networkStatus == LocalConnectionDiagnosticsStatus.OperationAborted)
                return null;

            // Not wrapped in the cancel check; the scan also fills Broadcasts and Prefixes, which
            // CheckHostNotInAnySubnet needs further down, so it has to run before that test.
            var deviceIpStatus = GetDeviceIpAddressStatus();

            if (deviceIpStatus.Item1 == LocalConnectionDiagnosticsStatus.GetDeviceIpAddressOk)
                result.Statuses.Add(LocalConnectionDiagnosticsStatus.GetDeviceIpAddressOk, deviceIpStatus.Item2);
            else
            if (deviceIpStatus.Item1 == LocalConnectionDiagnosticsStatus.GetDeviceIpAddressFailed)
            {
                // Formatting NONE_TEXT with an empty argument gives the bare word for the IP row.
                result.Statuses.Add(LocalConnectionDiagnosticsStatus.GetDeviceIpAddressFailed, "<b>" + string.Format(NONE_TEXT, string.Empty) + "</b>");
                result.InstructionMessage = GetTakeActionText(NO_NETWORK_IP_ADDRESS_TEXT);
                result.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                result.ErrorCode = "CCT0002";
                result.ButtonText = READ_INSTRUCTION_TEXT;
                result.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                result.IsExpectedError = true;

                return result;
            }
            else
            if (deviceIpStatus.Item1 == LocalConnectionDiagnosticsStatus.OperationAborted)
                return null;

            if (!needAppServerCheck)
            {
                appServerConnectionStatus = CallWithMonitoringNecessity(token, GetAppServerConnectionStatus);

                if (appServerConnectionStatus == LocalConnectionDiagnosticsStatus.AppServerAddressOk)
                {
                    // A successful first ping ticks both the address and port rows with the host
                    // and port of the parsed Uri.
                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppServerAddressOk, _appServerUri.Host);
                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppServerPortAvailable, _appServerUri.Port.ToString());
                }
                else if (appServerConnectionStatus == LocalConnectionDiagnosticsStatus.OperationAborted)
                    return null;
            }

            // In port-only mode a failed first ping already points toward the routing branch.
            checkAppServerPortIfAppServerNotOk = appServerConnectionStatus == LocalConnectionDiagnosticsStatus.AppServerAddressNotOk && checkOnlyAppServerPort;

            if (!checkOnlyAppServerPort)
            {
                // App check: AppOk only adds a row when the server was confirmed too; AppNotOk
                // with an unconfirmed server is deferred to the server analysis, otherwise
                // reported as offline with its own instruction.
                appConnectionStatus = GetAppConnectionStatus();

                if (appConnectionStatus == LocalConnectionDiagnosticsStatus.AppOk)
                {
                    if (appServerConnectionStatus == LocalConnectionDiagnosticsStatus.AppServerAddressOk)
                        result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppOk, OK_TEXT);
                }
                else
                if (appConnectionStatus == LocalConnectionDiagnosticsStatus.AppNotOk)
                {
                    if (appServerConnectionStatus == LocalConnectionDiagnosticsStatus.AppServerAddressNotOk)
                        checkAppServerPortIfAppServerNotOk = true;
                    else
                    {
                        result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppNotOk, "<b>" + OFFLINE_TEXT + "</b>");

                        string instruction = APP_NOT_REACHABLE_TEXT;
                        // Names the current app in the instruction when its ID is known, for
                        // example 'the app (app1) is not reachable'.
                        if (!string.IsNullOrEmpty(MainApp.CurrentApp?.Id))
                            instruction = string.Format(CONCRETE_APP_NOT_REACHABLE_TEXT, MainApp.CurrentApp?.Id);

                        // string.Format with no arguments returns the text unchanged, as long as
                        // it holds no braces.
                        result.InstructionMessage = GetTakeActionText(string.Format(instruction));

                        result.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                        result.ErrorCode = "CCT0202";
                        result.ButtonText = READ_INSTRUCTION_TEXT;
                        result.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                        result.IsExpectedError = true;

                        return result;
                    }
                }
                else
                if (appConnectionStatus == LocalConnectionDiagnosticsStatus.AppUnauthorize)
                {
                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppNotOk, "<b>" + OFFLINE_TEXT + "</b>");
                    result.InstructionMessage = GetTakeActionText(string.Format(AUTHORIZATION_FAILED_TEXT));
                    result.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                    result.ErrorCode = "CCT0204";
                    result.ButtonText = READ_INSTRUCTION_TEXT;
                    result.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                    result.IsExpectedError = true;

                    return result;
                }
                else if (appConnectionStatus == LocalConnectionDiagnosticsStatus.OperationAborted)
                    return null;
            }

            // Both confirmed: the result keeps IsExpectedError false, and UpdateInstructionViews
            // decides how to show it from ExternalErrorMessage.
            if (appConnectionStatus == LocalConnectionDiagnosticsStatus.AppOk && appServerConnectionStatus == LocalConnectionDiagnosticsStatus.AppServerAddressOk)
                return result;

            // Second ping through a different ConnectionUtils call; when true it turns an
            // unreachable-server outcome into a port problem.
            bool isPortOk = GetAppServerStatus() == LocalConnectionDiagnosticsStatus.AppServerAddressOk;
            // Locality of the configured address as reported by ConnectionUtils; the subnet
            // branches require it.
            bool isLocalNetwork = ConnectionUtils.IsLocalIpAddress(connectionData.AppServerAddress);
            // True when the resolved server address lies outside every range recorded by the
            // device IP scan above; false when the host does not resolve or lies inside some
            // range.
            bool isHostInSubnet = CheckHostNotInAnySubnet(connectionData.AppServerAddress);

            // Example: full mode, first ping fails, app fails, second ping fails, server local and
            // outside all device subnets: the flag is true and isPortOk false, so the else branch
            // reports HostNotInAnySubnet. If the second ping succeeds instead, this branch is
            // taken and reports the port as unavailable.
            if (needAppServerCheck || !checkAppServerPortIfAppServerNotOk || isPortOk)
            {
                // Reached with the flag false, for example when the app answered but the first
                // ping failed; a local server outside all device subnets with a failed second ping
                // is then reported unreachable, listing the alternative hosts.
                if (appServerConnectionStatus == LocalConnectionDiagnosticsStatus.AppServerAddressNotOk && !needAppServerCheck && isLocalNetwork && isHostInSubnet && !_isHasNoSubnetsConnection && !isPortOk)
                {
                    // Alternative addresses are reduced to their hosts; with none configured, the
                    // main host is shown alone.
                    var hosts = GetAllHost(connectionData.AlternativeAppServerAddress);

                    if (hosts == null)
                        hosts = new List<string>() { _appServerUri.Host };

                    // Hosts are joined with PARAMS_SEPARATOR so UpdateData can show one per line
                    // on the address row.
                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppServerAddressNotOk, "<b>" + (string.Join(PARAMS_SEPARATOR, hosts)) + "</b>");
                    result.InstructionMessage = GetTakeActionText(string.Format(APP_SERVER_NOT_AVAILABLE_TEXT, connectionData.AppServerAddress));
                    result.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                    result.ErrorCode = "CCT0201";
                    result.ButtonText = READ_INSTRUCTION_TEXT;
                    result.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                    result.IsExpectedError = true;

                    return result;
                }
                else if (appServerConnectionStatus == LocalConnectionDiagnosticsStatus.AppServerAddressNotOk && isPortOk)
                {
                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppServerAddressOk, _appServerUri.Host);
                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppServerPortNotAvailable, $"<b>{_appServerUri.Port}</b>");
                    result.InstructionMessage = GetTakeActionText(string.Format(APP_SERVER_PORT_NOT_AVAILABLE, _appServerUri.Host, _appServerUri.Port));
                    result.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                    result.ErrorCode = "CCT0203";
                    result.ButtonText = READ_INSTRUCTION_TEXT;
                    result.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                    result.IsExpectedError = true;

                    return result;
                }
            }
            else
            {
                // Address set, first ping or app failed, and the second ping did not confirm the
                // server; a local server outside every device subnet is a routing problem.
                if (!needAppServerCheck && isLocalNetwork && isHostInSubnet && !_isHasNoSubnetsConnection)
                {
                    var hosts = GetAllHost(connectionData.AlternativeAppServerAddress);

                    if (hosts == null)
                        hosts = new List<string>() { _appServerUri.Host };

                    // Packs the device IP and the host list, each in bold, around SEPARATOR;
                    // UpdateData splits this back onto the device IP row and the address row.
                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.HostNotInAnySubnet, "<b>" + deviceIpStatus.Item2 + "</b>" + SEPARATOR + "<b>" + string.Join(PARAMS_SEPARATOR, hosts) + "</b>");
                    result.InstructionMessage = GetTakeActionText(string.Format(HOST_NOT_IN_ANY_SUBNETWORKS_TEXT, deviceIpStatus.Item2, _appServerUri.Host, _appServerUri.Port));
                    result.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                    result.ErrorCode = "CCT0200";
                    result.ButtonText = READ_INSTRUCTION_TEXT;
                    result.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                    result.IsExpectedError = true;

                    return result;
                }
                else
                {
                    // Fallback when the subnet test does not apply, such as a non-local server, an
                    // unresolvable host or a single-host device network.
                    var hosts = GetAllHost(connectionData.AlternativeAppServerAddress);

                    if (hosts == null)
                        hosts = new List<string>() { _appServerUri.Host };

                    appServerConnectionStatus = LocalConnectionDiagnosticsStatus.AppServerAddressNotOk;
                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppServerAddressNotOk, "<b>" + (string.Join(PARAMS_SEPARATOR, hosts)) + "</b>");
                    result.InstructionMessage = GetTakeActionText(string.Format(APP_SERVER_NOT_AVAILABLE_TEXT, _appServerUri.Host));
                    result.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                    result.ErrorCode = "CCT0201";
                    result.ButtonText = READ_INSTRUCTION_TEXT;
                    result.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                    result.IsExpectedError = true;

                    return result;
                }
            }

            // Reached when neither final branch matched, for example no server address, the app
            // answering and the second ping failing; the result then carries only the rows passed
            // so far and IsExpectedError stays false.
            return result;
        }

        /// <summary>
        /// Same probe sequence as GetDiagnosticResult, used when there is no external error.
        /// Differences: the server status starts as Default, and unreachable-server rows show only
        /// the main host, not the alternative addresses.
        /// </summary>
        private ConnectionDiagnosticContentData<LocalConnectionDiagnosticsStatus>? GetDiagnosticResultForExchange(LocalDiagnosticExternalData connectionData, bool checkOnlyAppServerPort, CancellationToken token)
        {
            bool checkAppServerPortIfAppServerNotOk = false;
            bool needAppServerCheck = string.IsNullOrEmpty(connectionData.AppServerAddress);
            var result = new ConnectionDiagnosticContentData<LocalConnectionDiagnosticsStatus>(new Dictionary<LocalConnectionDiagnosticsStatus, string>());

            // Default instead of NotOk: with no server address and a failing app, the AppNotOk
            // branch below does not see NotOk and returns the offline result at once.
            LocalConnectionDiagnosticsStatus appServerConnectionStatus = LocalConnectionDiagnosticsStatus.Default;
            LocalConnectionDiagnosticsStatus appConnectionStatus = LocalConnectionDiagnosticsStatus.Default;

            LocalConnectionDiagnosticsStatus networkStatus = CallWithMonitoringNecessity(token, GetNetworkStatus);

            if (networkStatus == LocalConnectionDiagnosticsStatus.ConnectToNetworkOk)
                result.Statuses.Add(LocalConnectionDiagnosticsStatus.ConnectToNetworkOk, OK_TEXT);
            else
            if (networkStatus == LocalConnectionDiagnosticsStatus.NotConnectedToNetwork)
            {
                result.Statuses.Add(LocalConnectionDiagnosticsStatus.NotConnectedToNetwork, "<b>" + NO_NETWORK_TEXT + "</b>");
                result.InstructionMessage = GetTakeActionText(NO_INTERNET_TEXT);
                result.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                result.ErrorCode = "CCT0001";
                result.ButtonText = READ_INSTRUCTION_TEXT;
                result.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                result.IsExpectedError = true;

                return result;
            }
            else
            if (networkStatus == LocalConnectionDiagnosticsStatus.OperationAborted)
                return null;

            var deviceIpStatus = GetDeviceIpAddressStatus();

            if (deviceIpStatus.Item1 == LocalConnectionDiagnosticsStatus.GetDeviceIpAddressOk)
                result.Statuses.Add(LocalConnectionDiagnosticsStatus.GetDeviceIpAddressOk, deviceIpStatus.Item2);
            else
            if (deviceIpStatus.Item1 == LocalConnectionDiagnosticsStatus.GetDeviceIpAddressFailed)
            {
                result.Statuses.Add(LocalConnectionDiagnosticsStatus.GetDeviceIpAddressFailed, "<b>" + string.Format(NONE_TEXT, string.Empty) + "</b>");
                result.InstructionMessage = GetTakeActionText(NO_NETWORK_IP_ADDRESS_TEXT);
                result.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                result.ErrorCode = "CCT0002";
                result.ButtonText = READ_INSTRUCTION_TEXT;
                result.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                result.IsExpectedError = true;

                return result;
            }
            else
            if (deviceIpStatus.Item1 == LocalConnectionDiagnosticsStatus.OperationAborted)
                return null;

            if (!needAppServerCheck)
            {
                appServerConnectionStatus = CallWithMonitoringNecessity(token, GetAppServerConnectionStatus);

                if (appServerConnectionStatus == LocalConnectionDiagnosticsStatus.AppServerAddressOk)
                {
                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppServerAddressOk, _appServerUri.Host);
                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppServerPortAvailable, _appServerUri.Port.ToString());
                }
                else if (appServerConnectionStatus == LocalConnectionDiagnosticsStatus.OperationAborted)
                    return null;
            }

            // GetDiagnosticResultView passes false for checkOnlyAppServerPort, so from there this
            // starts false and only the app failure can set it.
            checkAppServerPortIfAppServerNotOk = appServerConnectionStatus == LocalConnectionDiagnosticsStatus.AppServerAddressNotOk && checkOnlyAppServerPort;

            if (!checkOnlyAppServerPort)
            {
                appConnectionStatus = GetAppConnectionStatus();

                if (appConnectionStatus == LocalConnectionDiagnosticsStatus.AppOk)
                {
                    if (appServerConnectionStatus == LocalConnectionDiagnosticsStatus.AppServerAddressOk)
                        result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppOk, OK_TEXT);
                }
                else
                if (appConnectionStatus == LocalConnectionDiagnosticsStatus.AppNotOk)
                {
                    if (appServerConnectionStatus == LocalConnectionDiagnosticsStatus.AppServerAddressNotOk)
                        checkAppServerPortIfAppServerNotOk = true;
                    else
                    {
                        result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppNotOk, "<b>" + OFFLINE_TEXT + "</b>");

                        string instruction = APP_NOT_REACHABLE_TEXT;
                        if (!string.IsNullOrEmpty(MainApp.CurrentApp?.Id))
                            instruction = string.Format(CONCRETE_APP_NOT_REACHABLE_TEXT, MainApp.CurrentApp?.Id);

                        result.InstructionMessage = GetTakeActionText(string.Format(instruction));

                        result.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                        result.ErrorCode = "CCT0202";
                        result.ButtonText = READ_INSTRUCTION_TEXT;
                        result.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                        result.IsExpectedError = true;

                        return result;
                    }
                }
                else
                if (appConnectionStatus == LocalConnectionDiagnosticsStatus.AppUnauthorize)
                {
                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppNotOk, "<b>" + OFFLINE_TEXT + "</b>");
                    result.InstructionMessage = GetTakeActionText(string.Format(AUTHORIZATION_FAILED_TEXT));
                    result.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                    result.ErrorCode = "CCT0204";
                    result.ButtonText = READ_INSTRUCTION_TEXT;
                    result.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                    result.IsExpectedError = true;

                    return result;
                }
                else if (appConnectionStatus == LocalConnectionDiagnosticsStatus.OperationAborted)
                    return null;
            }

            if (appConnectionStatus == LocalConnectionDiagnosticsStatus.AppOk && appServerConnectionStatus == LocalConnectionDiagnosticsStatus.AppServerAddressOk)
                return result;

            bool isPortOk = GetAppServerStatus() == LocalConnectionDiagnosticsStatus.AppServerAddressOk;
            bool isLocalNetwork = ConnectionUtils.IsLocalIpAddress(connectionData.AppServerAddress);
            bool isHostInSubnet = CheckHostNotInAnySubnet(connectionData.AppServerAddress);

            if (needAppServerCheck || !checkAppServerPortIfAppServerNotOk || isPortOk)
            {
                // As in GetDiagnosticResult, this requires the first ping to have failed and
                // the second probe to have failed too.
                if (appServerConnectionStatus == LocalConnectionDiagnosticsStatus.AppServerAddressNotOk && !needAppServerCheck && isLocalNetwork && isHostInSubnet && !_isHasNoSubnetsConnection && !isPortOk)
                {
                    // Only the main host is shown here, with no alternative addresses.
                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppServerAddressNotOk, "<b>" + _appServerUri.Host + "</b>");
                    result.InstructionMessage = GetTakeActionText(string.Format(APP_SERVER_NOT_AVAILABLE_TEXT, connectionData.AppServerAddress));
                    result.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                    result.ErrorCode = "CCT0201";
                    result.ButtonText = READ_INSTRUCTION_TEXT;
                    result.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                    result.IsExpectedError = true;

                    return result;
                }
                else if (appServerConnectionStatus == LocalConnectionDiagnosticsStatus.AppServerAddressNotOk && isPortOk)
                {
                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppServerAddressOk, _appServerUri.Host);
                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppServerPortNotAvailable, $"<b>{_appServerUri.Port}</b>");
                    result.InstructionMessage = GetTakeActionText(string.Format(APP_SERVER_PORT_NOT_AVAILABLE, _appServerUri.Host, _appServerUri.Port));
                    result.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                    result.ErrorCode = "CCT0203";
                    result.ButtonText = READ_INSTRUCTION_TEXT;
                    result.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                    result.IsExpectedError = true;

                    return result;
                }
            }
            else
            {
                if (!needAppServerCheck && isLocalNetwork && isHostInSubnet && !_isHasNoSubnetsConnection)
                {
                    // The bold tags wrap the whole joined string, so after UpdateData splits on
                    // SEPARATOR the opening tag sits in the device part and the closing tag in the
                    // host part.
                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.HostNotInAnySubnet, "<b>" + deviceIpStatus.Item2 + SEPARATOR + _appServerUri.Host + "</b>");
                    result.InstructionMessage = GetTakeActionText(string.Format(HOST_NOT_IN_ANY_SUBNETWORKS_TEXT, deviceIpStatus.Item2, _appServerUri.Host, _appServerUri.Port));
                    result.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                    result.ErrorCode = "CCT0200";
                    result.ButtonText = READ_INSTRUCTION_TEXT;
                    result.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                    result.IsExpectedError = true;

                    return result;
                }
                else
                {
                    appServerConnectionStatus = LocalConnectionDiagnosticsStatus.AppServerAddressNotOk;
                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppServerAddressNotOk, "<b>" + _appServerUri.Host + "</b>");
                    result.InstructionMessage = GetTakeActionText(string.Format(APP_SERVER_NOT_AVAILABLE_TEXT, _appServerUri.Host));
                    result.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                    result.ErrorCode = "CCT0201";
                    result.ButtonText = READ_INSTRUCTION_TEXT;
                    result.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                    result.IsExpectedError = true;

                    return result;
                }
            }

            return result;
        }

        /// <summary>
        /// Reduces address strings to hosts by parsing each with the tcp prefix. Null input gives
        /// null so callers can substitute the main host, and an entry that fails to parse is logged
        /// and skipped. Example: 'srv1:8080' and 'srv2' give 'srv1' and 'srv2'.
        /// </summary>
        private IList<string> GetAllHost(IList<string> data)
        {
            if (data == null)
                return null;

            List<string> hosts = new List<string>();

            foreach (var item in data)
            {
                try
                {
                    Uri uri = new Uri(TCP_PREFIX + item);
                    hosts.Add(uri.Host);
                }
                catch (Exception ex)
                {
                    Log.Write(ex, Log.LogType.Trace);
                }
            }

            return hosts;
        }

        /// <summary>
        /// Sets the instruction, main button and subtitle from the result; returns false only when
        /// the token is already cancelled, after switching to the aborted state. The three outcomes
        /// are an expected error, the all-clear state, and an external error that no probe
        /// explained.
        /// </summary>
        private bool UpdateInstructionViews(ConnectionDiagnosticContentData<LocalConnectionDiagnosticsStatus> data, CancellationToken token)
        {
            if (token.IsCancellationRequested)
            {
                SetAbortedViewData();
                return false;
            }

            // Clears handlers from an earlier run so the button ends up with exactly one.
            UnsubscribeAllButtonEvents();

            _allOk = false;

            // Expected errors show their instruction and colour, a read-instruction button, and
            // the error code as subtitle.
            if (data.IsExpectedError)
            {
                ConnectionDiagnosticViewHelper.HighlightTextViewText(instructionTextView, data.InstructionMessage);
                instructionTextView.SetTextColor(Android.Graphics.Color.ParseColor(data.InstructionHexColor));

                mainButton.SetBackgroundColor(Android.Graphics.Color.ParseColor(data.ButtonHexColor));
                mainButton.SetAllCaps(false);
                mainButton.Text = data.ButtonText;
                mainButton.Invalidate();

                mainButton.Click -= OnClickReadInstructionButton;
                // Removing before adding keeps a single subscription even if this runs twice.
                mainButton.Click += OnClickReadInstructionButton;

                // The error code, such as CCT0001 for a missing network, becomes the subtitle.
                _subTitleProp = data.ErrorCode;
            }
            else
            {
                // No probe failure and no external error: every checkbox is ticked, including rows
                // that no status touched.
                if (string.IsNullOrEmpty(_connectionData.ExternalErrorMessage))
                {
                    ConnectionDiagnosticViewHelper.HighlightTextViewText(instructionTextView, EVERYTHING_IS_OK_TEXT);
                    instructionTextView.SetTextColor(ConnectionDiagnosticViewHelper.DefaultWorkTextViewColor);

                    networkCheckBox.Checked = true;
                    deviceIpCheckBox.Checked = true;
                    serverNetworkAddressCheckBox.Checked = true;
                    serverNetworkPortCheckBox.Checked = true;
                    appStatusCheckBox.Checked = true;
                    appIdCheckBox.Checked = true;

                    appStatusTextView.Text = ONLINE_TEXT;
                    appIdTextView.Text = AppId;
                    ConnectionDiagnosticViewHelper.SetTextColorToView(appIdCheckBox, "#555454");
                    ConnectionDiagnosticViewHelper.SetTextColorToView(appIdTextView, "#555454");
                    ConnectionDiagnosticViewHelper.SetTextColorToView(appStatusCheckBox, "#555454");

                    mainButton.SetBackgroundColor(Android.Graphics.Color.ParseColor(GREEN_COLOR_HEX_STRING));
                    mainButton.SetTextColor(Android.Graphics.Color.White);
                    mainButton.SetAllCaps(false);
                    mainButton.Text = DONE_TEXT;
                    mainButton.Click -= OnClickDoneButton;
                    mainButton.Click += OnClickDoneButton;
                    mainButton.Invalidate();

                    _subTitleProp = CONNECTION_OK_TEXT;
                    // Read by GetViewAfterCompleteDiagnostic to keep this screen as it is.
                    _allOk = true;
                }
                else
                {
                    // The probes found nothing wrong yet an error message came in: the message
                    // itself is shown in red, the button becomes Contact support on the log-upload
                    // path, and Try again will end the diagnostic instead of retrying.
                    _isIrreparableError = true;
                    _needExit = true;

                    ConnectionDiagnosticViewHelper.HighlightTextViewText(instructionTextView, _connectionData.ExternalErrorMessage);
                    instructionTextView.SetTextColor(Android.Graphics.Color.ParseColor("#F24052"));

                    ConnectionDiagnosticViewHelper.HighlightCheckBoxText(appIdCheckBox);
                    ConnectionDiagnosticViewHelper.HighlightTextViewText(appIdTextView, AppId);

                    _subTitleProp = "CCT0000";

                    mainButton.Text = CONTACT_SUPPORT_TEXT;
                    mainButton.SetBackgroundColor(Android.Graphics.Color.ParseColor("#E97219"));
                    mainButton.SetTextColor(Android.Graphics.Color.White);
                    // No removal is needed first, as UnsubscribeAllButtonEvents already ran at the
                    // start of this method.
                    mainButton.Click += OnClickReadInstructionButton;

                    // Shows the error word on the app ID row when no app ID is known.
                    if (string.IsNullOrEmpty(appIdTextView.Text) || string.IsNullOrEmpty(AppId))
                        appIdTextView.Text = ERROR_TEXT;

                    ConnectionDiagnosticViewHelper.SetTextColorToView(appIdCheckBox, "#555454");
                    ConnectionDiagnosticViewHelper.SetTextColorToView(appIdTextView, "#555454");

                    ConnectionDiagnosticViewHelper.HighlightTextView(appIdTextView);
                    ConnectionDiagnosticViewHelper.ApplyFocusResource(appIdCheckBox);
                }
            }

            return true;
        }

        /// <summary>
        /// Reports Done to the subscriber; no state changes here.
        /// </summary>
        private void OnClickDoneButton(object sender, EventArgs e)
        {
            ButtonClicked?.Invoke(ButtonClickState.Done);
        }

        /// <summary>
        /// Clearing the ticket ID makes a later fatal-error dialog upload logs again; with
        /// _needExit set the click reports Done instead of Retry.
        /// </summary>
        private void OnClickTryAgainButton(object sender, EventArgs e)
        {
            _lastTickedId = null;
            if (_needExit)
            {
                ButtonClicked?.Invoke(ButtonClickState.Done);
                return;
            }
            ButtonClicked?.Invoke(ButtonClickState.Retry);
        }

        /// <summary>
        /// Raised from the wait screen's abort button.
        /// </summary>
        private void OnClickAbortButton(object sender, EventArgs e)
        {
            ButtonClicked?.Invoke(ButtonClickState.Abort);
        }

        /// <summary>
        /// Collects one dismiss action per QR dialog shown; OpenBrowser invokes it so those dialogs
        /// close before the browser opens. Actions are only added, so each invocation dismisses
        /// every dialog shown so far.
        /// </summary>
        private event System.Action QrCodeDialogDismiss;

        /// <summary>
        /// Shared by the main button and the instruction link. Irreparable errors go through the
        /// data-sending permission flow to the fatal-error QR dialog; other errors open the support
        /// page, or a QR dialog with its link when there is no network.
        /// </summary>
        private void OnClickReadInstructionButton(object sender, EventArgs e)
        {
            try
            {
                if (this._isIrreparableError)
                {
                    // The first callback shows the dialog and requests or reuses a ticket ID; the
                    // second shows the dialog with a note that no logs were sent.
                    CrashDetector.GetSendingUserDataPermissionIfNeeded(_context, () =>
                    {
                        // The dialog must be shown before the ticket text is written, because
                        // building it creates _logArchiveIdTextView.
                        ShowFatalErrorQrCodeDialog();

                        if (String.IsNullOrEmpty(this._lastTickedId))
                        {
                            // Subscribes before sending so the ID is received;
                            // OnLogArchiveIdReceived unsubscribes itself after the first ID.
                            CrashDetector.LogArchiveIdReceived += OnLogArchiveIdReceived;
                            CrashDetector.SendLogsIfPossible(_context);
                        }
                        else
                        {
                            if (this._logArchiveIdTextView is not null)
                                this._logArchiveIdTextView.Text = this._lastTickedId;
                            else
                                Log.Write("Error on set ticketId. TicketIdView is null", Log.LogType.Error);
                        }

                    }, () =>
                    {
                        ShowFatalErrorQrCodeDialog();

                        if (this._logArchiveIdTextView is not null)
                            this._logArchiveIdTextView.Text = LR.Get("No Ticket ID as logs were not sent.");
                        else
                            Log.Write("Error on set ticketId. TicketIdView is null", Log.LogType.Error);
                    });
                }
                else
                {
                    // Browser when the last ping succeeded, otherwise a QR dialog with the same
                    // link; dismissing that dialog puts the screen into the retry state.
                    if (_haveNetwork)
                        OpenBrowser(ALNOTOR_SUPPORT_URL);
                    else
                    {
                        var qrCodeView = ConnectionDiagnosticViewHelper.GetLinkToInstructionQrCodeView(ALNOTOR_SUPPORT_URL, _context);
                        var dialog = new AlertDialog.Builder(_context).SetView(qrCodeView).Create();
                        QrCodeDialogDismiss += () => dialog.Dismiss();
                        dialog.DismissEvent += (obj, sndr) => { SetUserReturnState(); };

                        dialog.Show();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures in the dialogs or the permission flow are logged and not rethrown from
                // the click.
                Log.Write(ex);
            }
        }

        /// <summary>
        /// Dismisses any open QR dialogs, then opens url; on failure it dismisses them as well,
        /// logs, and shows an error balloon for 5000 ms.
        /// </summary>
        private void OpenBrowser(string url)
        {
            try
            {
                QrCodeDialogDismiss?.Invoke();
                LinkHelper.OpenLinkInBrowser(_context, url);
            }
            catch (Exception e)
            {
                QrCodeDialogDismiss?.Invoke();
                Log.Write(e);
                Baloon.ShowErrorAnyway(LR.Get("Open browser error"), 5000);
            }
        }

        /// <summary>
        /// Pings a fixed address with a 3000 ms timeout and stores whether it answered; any
        /// exception counts as no network. It blocks its thread for up to that timeout, and both
        /// callers run it through Task.Run.
        /// </summary>
        private void SetNetworkAccess()
        {
            try
            {
                // The Uri only serves to extract the host string passed to Ping.Send.
                Uri uri = new Uri("http://77.88.8.8");

                using (System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping())
                {
                    System.Net.NetworkInformation.PingReply pingReply = ping.Send(uri.Host, 3000);

                    if (pingReply.Status == System.Net.NetworkInformation.IPStatus.Success)
                        _haveNetwork = true;
                    else
                        _haveNetwork = false;
                }
            }
            catch (Exception)
            {
                _haveNetwork = false;
            }
        }

        /// <summary>
        /// Writes one trace entry with each status key and value, then error code, instruction,
        /// button text and external error, using 'Empty' when there is no external error.
        /// </summary>
        private void LogData(ConnectionDiagnosticContentData<LocalConnectionDiagnosticsStatus>? data, string extError)
        {
            if (!data.HasValue)
                return;

            if (string.IsNullOrEmpty(extError))
                extError = "Empty";

            var stringBuilder = new StringBuilder();

            foreach (var item in data.Value.Statuses)
            {
                stringBuilder.AppendLine(string.Format("Status: {0} - {1}", item.Key, item.Value));
            }

            stringBuilder.AppendLine("Error code: " + data.Value.ErrorCode);
            stringBuilder.AppendLine("InstructionMessage: " + data.Value.InstructionMessage);
            stringBuilder.AppendLine("ButtonText: " + data.Value.ButtonText);
            stringBuilder.AppendLine("External error: " + extError);

            Log.Write(stringBuilder.ToString(), Log.LogType.Trace);
        }

        /// <summary>
        /// Puts the screen into the retry state: an orange 'Fixed, try again' button wired only to
        /// OnClickTryAgainButton, and the instruction link enabled, highlighted, shown and wired
        /// once through the remove-then-add pair.
        /// </summary>
        void SetUserReturnState()
        {
            mainButton.Text = LR.Get("Fixed, try again");
            mainButton.SetBackgroundColor(Android.Graphics.Color.ParseColor("#E97219"));
            mainButton.SetTextColor(Android.Graphics.Color.White);
            UnsubscribeAllButtonEvents();
            mainButton.Click += OnClickTryAgainButton;
            mainButton.Invalidate();

            readInstructionHyperLinkTextView.Enabled = true;
            ConnectionDiagnosticViewHelper.HighlightTextView(readInstructionHyperLinkTextView);
            readInstructionHyperLinkTextView.Visibility = ViewStates.Visible;
            readInstructionHyperLinkTextView.Click -= OnClickReadInstructionButton;
            readInstructionHyperLinkTextView.Click += OnClickReadInstructionButton;
            readInstructionHyperLinkTextView.Invalidate();
        }

        /// <summary>
        /// Removes the three handlers the main button can carry; removing one that is not attached
        /// does nothing.
        /// </summary>
        void UnsubscribeAllButtonEvents()
        {
            mainButton.Click -= OnClickReadInstructionButton;
            mainButton.Click -= OnClickDoneButton;
            mainButton.Click -= OnClickTryAgainButton;
        }

        /// <summary>
        /// Example: NO_INTERNET_TEXT becomes '&lt;b&gt;TAKE ACTION:&lt;/b&gt; No network available
        /// on the device, ...', with only the prefix in bold.
        /// </summary>
        private string GetTakeActionText(string text)
        {
            return "<b>" + TAKE_ACTION_TEXT + "</b> " + text;
        }

        /// <summary>
        /// Checks the token only before starting func, so a probe already running is not
        /// interrupted and cancellation takes effect at the next wrapped call. A null func throws
        /// ArgumentException, and only after the token check.
        /// </summary>
        LocalConnectionDiagnosticsStatus CallWithMonitoringNecessity(CancellationToken token, Func<LocalConnectionDiagnosticsStatus> func)
        {
            if (token.IsCancellationRequested)
                return LocalConnectionDiagnosticsStatus.OperationAborted;

            if (func is null)
                throw new ArgumentException("Func is null");

            return func();
        }
        #endregion

        #region ExcepectedErrorHelpers
        /// <summary>
        /// Maps a recognised external error to a result. The message is tested against the known
        /// markers in a fixed order and only the first match is handled; the configuration-file and
        /// timeout cases re-run GetDiagnosticResult and may return its result directly. Afterwards
        /// the standard success rows are added, and _needExit and sometimes _isIrreparableError are
        /// set for the click handlers.
        /// </summary>
        private ConnectionDiagnosticContentData<LocalConnectionDiagnosticsStatus>? GetDiagnosticResultForExpectedExternalError(string externalErrorMessage, CancellationToken token)
        {
            // Null or empty gives null, which GetDiagnosticResultView turns into no screen.
            if (string.IsNullOrEmpty(externalErrorMessage))
                return null;

            // Cleared by the version and schema branches so no AppIdNotOk row is added for them at
            // the end.
            bool addingSuccessMessages = true;
            var result = new ConnectionDiagnosticContentData<LocalConnectionDiagnosticsStatus>(new Dictionary<LocalConnectionDiagnosticsStatus, string>());

            if (externalErrorMessage.Contains(LR.Get(NO_USER_IN_CONF_TEXT)))
            {
                string appId = String.Empty;

                try
                {
                    // Captures the text between the parentheses after a quote and a space, up to
                    // the last closing parenthesis: for "user 'x' (app1)" appId becomes app1; no
                    // match leaves it empty.
                    var match = new Regex("\\'\\ \\((.*)\\)").Matches(externalErrorMessage);
                    if (match.Count >= 1)
                        appId = match[0].Groups[1].Value;
                }
                catch (Exception e)
                {
                    Log.Write(e);
                }

                result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppIdNotOk, appId);
                result.InstructionMessage = GetTakeActionText(NO_USER_IN_CONF_TEXT + " " + SET_USER_TEXT);
                result.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                result.ErrorCode = "CCT0403";
                result.ButtonText = READ_INSTRUCTION_TEXT;
                result.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                result.IsExpectedError = true;

                // Try again then reports Done instead of Retry.
                _needExit = true;
            }
            else
            if (externalErrorMessage.Contains(LR.Get(NOT_UPLOAD_APP_DESCRIPTION_FILE)))
            {
                result.InstructionMessage = GetTakeActionText(NOT_UPLOAD_APP_DESCRIPTION_FILE + " " + LR.Get("Please, delete the app and reconnect to it again."));
                result.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                result.ErrorCode = "CCT0401";
                result.ButtonText = READ_INSTRUCTION_TEXT;
                result.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                result.IsExpectedError = true;

                _needExit = true;
                // Also sends the read-instruction button down the log-upload path.
                _isIrreparableError = true;
            }
            else
            if (externalErrorMessage.Contains(INCOMPATIBILITY_CONFIGURATION))
            {
                // Collects dotted four-part versions; the first is read as the app version and the
                // second as the configuration version.
                var match = new Regex("\\d+\\.\\d+\\.\\d+\\.\\d+").Matches(externalErrorMessage);
                var appVersion = string.Empty;
                var confVersion = string.Empty;

                try
                {
                    if (match.Count >= 1)
                    {
                        appVersion = match[0].Value;
                        confVersion = match[1].Value;
                    }
                }
                catch (Exception e)
                {
                    Log.Write(e);
                }

                // Note the order: {0} receives the configuration version and {1} the app version.
                result.InstructionMessage = GetTakeActionText(string.Format(LR.Get("The configuration was created for a later version of the program: {0}. Current version: {1}. Please, make sure they are compatible."), confVersion, appVersion));
                result.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                result.ErrorCode = "CCT0101";
                result.ButtonText = READ_INSTRUCTION_TEXT;
                result.ButtonHexColor = GREEN_COLOR_HEX_STRING;

                _needExit = true;
                result.IsExpectedError = true;
            }
            else
            if (externalErrorMessage.Contains(LR.Get("The configuration file was not found or has an incorrect format.")))
            {
                // Re-probes only when the app is unreachable. A plain app outage, CCT0202,
                // replaces this error: the message is cleared so it no longer counts as external,
                // and the probe result is returned. Any other expected failure marks the error
                // irreparable and falls through to the standard rows.
                if (GetAppConnectionStatus() == LocalConnectionDiagnosticsStatus.AppNotOk)
                {
                    ConnectionDiagnosticContentData<LocalConnectionDiagnosticsStatus>? data = null;
                    
                    if (!string.IsNullOrEmpty(_connectionData.AppAddress))
                        data = GetDiagnosticResult(_connectionData, false, token);
                    else
                        data = GetDiagnosticResult(_connectionData, true, token);

                    if (data.HasValue)
                        if (data.Value.IsExpectedError)
                            if (data.Value.ErrorCode == "CCT0202")
                            {
                                _connectionData.ExternalErrorMessage = null;
                                return data;
                            }
                            else
                            {
                                _isIrreparableError = true;
                                _needExit = true;
                            }
                }
            }
            else
            if (externalErrorMessage.Contains(LR.Get(APP_SERVER_EXTERNAL_ERROR)))
            {
                // On a server timeout the full probe decides and its result is returned; when it
                // found nothing wrong the message is cleared, so UpdateInstructionViews shows the
                // all-clear state. An aborted probe falls through to the standard rows.
                ConnectionDiagnosticContentData<LocalConnectionDiagnosticsStatus>? data = null;

                if (!string.IsNullOrEmpty(_connectionData.AppAddress))
                    data = GetDiagnosticResult(_connectionData, false, token);
                else
                    data = GetDiagnosticResult(_connectionData, true, token);

                if (data.HasValue)
                {
                    if (!data.Value.IsExpectedError)
                        _connectionData.ExternalErrorMessage = null;

                    return data;
                }
            }
            else
            if (externalErrorMessage.Contains(INCOMPATIBILITY_VERSIONS_TEXT_2))
            {
                // The whole branch sits in a try with an empty catch, so a regex or lookup failure
                // skips to the standard rows with no version rows. Example: for 'application
                // <b>1.2</b> ... server version <b>3.4</b>' group 1 gives serverVersion 1.2 and
                // group 2 gives appVersion 3.4, so INCOMPATIBILITY_VERSIONS_TEXT reads 'The App
                // Server (3.4) and the App (1.2)'.
                try
                {
                    var matches = (new Regex(INCOMPATIBILITY_VERSIONS_TEXT_2_REGEX).Matches(externalErrorMessage));
                    var appVersion = string.Empty;
                    var serverVersion = string.Empty;

                    // Exactly one match with both groups is required; otherwise nothing is added
                    // here and only the standard rows follow.
                    if (matches.Count == 1 && matches[0].Groups.Count == 3)
                    {
                        serverVersion = matches[0].Groups[1].Value;
                        appVersion = matches[0].Groups[2].Value;

                        try
                        {
                            // When CheckUpdate reports a critical difference with the server, an
                            // update row is chosen by the licence outcome, or offline download
                            // steps when no version description exists; a critical difference with
                            // the client asks for the update; otherwise both versions are joined
                            // by SEPARATOR for the header rows.
                            if (CheckUpdate.IsCriticalVersionDifferenceWith(CheckEntry.Server))
                            {
                                if (String.IsNullOrEmpty(appVersion))
                                    appVersion = CheckUpdate.GetServerVersion().ToString();

                                var description = CheckUpdate.GetVersionDescription();

                                if (description != null)
                                {
                                    try
                                    {
                                        // Only the outcome of the licence call matters: success
                                        // adds the update row, SupportUntilLicensingException adds
                                        // subscription renewal steps, and any other failure adds a
                                        // not-found message.
                                        var checkLicenseData = LicenseManager.CheckLicense(new[] { PathConfiguration.MainPath }, CommonDevice.GetDeviceId(), MainApp.CurrentApp, null, Environment.Id, true, LicenseManager.DeviceType.Terminal);
                                        result.Statuses.Add(LocalConnectionDiagnosticsStatus.VersionCompatibleUpdateApp, description.Version.ToString());
                                    }
                                    catch (SupportUntilLicensingException)
                                    {
                                        result.Statuses.Add(LocalConnectionDiagnosticsStatus.VersionCompatibleCannotUpdate,
                                            LR.Get("<b>Navigate to the product page on our website Alnotor</b> → add the \"Subscription Renewal\" for updates to your cart → complete the <b>payment for the subscription renewal.</b>\n\nYou will receive an activation code via email. <b>Use the code to activate your subscription.</b>"));
                                    }
                                    catch (Exception e)
                                    {
                                        Log.Write(e, Log.LogType.Warning);
                                        result.Statuses.Add(LocalConnectionDiagnosticsStatus.VersionCompatibleNotOk, string.Format(LR.Get("An update ({0}) is needed to connect, but this device’s subscription for updates not found."), appVersion));
                                    }
                                }
                                else
                                {
                                    Log.Write("VersionDescription is null", Log.LogType.Trace);
                                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.VersionCompatibleCannotUpdateOffline, String.Format(LR.Get("You need to download and install the update (v{0}) for the client.\n\n<b>Remove the current application</b> go to the website <b>Alnotor</b> → <b>then navigate to Support</b> → <b>Downloads</b> → <b>version v{0}.</b> \nDownload the APK to your PC → then transfer the APK to your device using a USB cable → <b>install the client on your device.</b>"), appVersion));
                                }
                            }
                            else
                            if (CheckUpdate.IsCriticalVersionDifferenceWith(CheckEntry.Client))
                            {
                                result.Statuses.Add(LocalConnectionDiagnosticsStatus.VersionCompatibleCannotConnect, String.Format(LR.Get("To connect you need to download and install the update ({0}).") + System.Environment.NewLine + INSTRUCTION_FOR_UPDATE_PLATFORM, MainApp.ProgramVersion));
                            }
                            else
                                result.Statuses.Add(LocalConnectionDiagnosticsStatus.VersionCompatibleOk, appVersion + SEPARATOR + MainApp.ProgramVersion);
                        }
                        catch (Exception e)
                        {
                            Log.Write(e);
                        }

                        // Added even when the version checks above threw, because that inner try
                        // only logs.
                        result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppIdOk, AppId);
                        result.InstructionMessage = GetTakeActionText(string.Format(INCOMPATIBILITY_VERSIONS_TEXT, appVersion, serverVersion));
                        result.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                        result.ErrorCode = "CCT0100";
                        result.ButtonText = READ_INSTRUCTION_TEXT;
                        result.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                        result.IsExpectedError = true;
                        _needExit = true;
                        addingSuccessMessages = false;
                    }
                }
                catch
                {
                }
            }
            else
            if (externalErrorMessage.Contains(LR.Get(APP_SERVER_TEXT)))
            {
                // Example: 'The App Server (2.1) and the App (1.9) are incompatible' gives
                // appVersion 2.1 from group 1 and serverVersion 1.9 from group 2; formatting
                // INCOMPATIBILITY_VERSIONS_TEXT with them puts 2.1 back after 'App Server' and 1.9
                // after 'App'.
                var match = new Regex(VERSIONS_REGEX_PATTERN).Match(externalErrorMessage);

                // No match means no version rows and no instruction; only the standard rows are
                // added below.
                if (match.Success)
                {
                    string appVersion = null;
                    string serverVersion = null;

                    try
                    {
                        if (match.Groups.Count == 3)
                        {
                            appVersion = match.Groups[1].Value;
                            serverVersion = match.Groups[2].Value;
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Write(e);
                    }

                    try
                    {
                        if (CheckUpdate.IsCriticalVersionDifferenceWith(CheckEntry.Server))
                        {
                            if (String.IsNullOrEmpty(appVersion))
                                appVersion = CheckUpdate.GetServerVersion().ToString();

                            var description = CheckUpdate.GetVersionDescription();

                            if (description != null)
                            {
                                try
                                {
                                    // This licence call also passes the current time and the
                                    // update's release date, unlike the other version branch.
                                    var checkLicenseData = LicenseManager.CheckLicense(new[] { PathConfiguration.MainPath }, CommonDevice.GetDeviceId(), MainApp.CurrentApp, null, Environment.Id, true, LicenseManager.DeviceType.Terminal, DateTime.Now, description.ReleaseDate);
                                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.VersionCompatibleUpdateApp, appVersion);
                                }
                                catch (SupportUntilLicensingException)
                                {
                                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.VersionCompatibleCannotUpdate,
                                        LR.Get("<b>Navigate to the product page on our website Alnotor</b> → add the \"Subscription Renewal\" for updates to your cart → complete the <b>payment for the subscription renewal.</b>\n\nYou will receive an activation code via email. <b>Use the code to activate your subscription.</b>"));
                                }
                                catch (Exception e)
                                {
                                    Log.Write(e, Log.LogType.Warning);
                                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.VersionCompatibleNotOk, string.Format(LR.Get("An update ({0}) is needed to connect, but this device’s subscription for updates not found."), appVersion));
                                }
                            }
                            else
                            {
                                Log.Write("VersionDescription is null", Log.LogType.Trace);
                                result.Statuses.Add(LocalConnectionDiagnosticsStatus.VersionCompatibleCannotUpdateOffline, String.Format(LR.Get("You need to download and install the update (v{0}) for the client.\n\n<b>Remove the current application</b> go to the website <b>Alnotor</b> → <b>then navigate to Support</b> → <b>Downloads</b> → <b>version v{0}.</b> \nDownload the APK to your PC → then transfer the APK to your device using a USB cable → <b>install the client on your device.</b>"), appVersion));
                            }
                        }
                        else
                        if (CheckUpdate.IsCriticalVersionDifferenceWith(CheckEntry.Client))
                        {
                            result.Statuses.Add(LocalConnectionDiagnosticsStatus.VersionCompatibleCannotConnect, String.Format(LR.Get("To connect you need to download and install the update ({0}).") + System.Environment.NewLine + INSTRUCTION_FOR_UPDATE_PLATFORM, MainApp.ProgramVersion));
                        }
                        else
                            result.Statuses.Add(LocalConnectionDiagnosticsStatus.VersionCompatibleOk, appVersion + SEPARATOR + MainApp.ProgramVersion);
                    }
                    catch (Exception e)
                    {
                        Log.Write(e);
                    }

                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppIdOk, AppId);
                    result.InstructionMessage = GetTakeActionText(string.Format(INCOMPATIBILITY_VERSIONS_TEXT, appVersion, serverVersion));
                    result.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                    result.ErrorCode = "CCT0100";
                    result.ButtonText = READ_INSTRUCTION_TEXT;
                    result.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                    result.IsExpectedError = true;
                    _needExit = true;
                    addingSuccessMessages = false;
                }
            }
            else
            if (externalErrorMessage.Contains(UNSUPPORTED_SCHEMA_VERSION_TEXT_1) && externalErrorMessage.Contains(UNSUPPORTED_SCHEMA_VERSION_TEXT_2))
            {
                // Same dotted four-part version search as the configuration branch: first match as
                // app version, second as metadata version.
                var match = new Regex("\\d+\\.\\d+\\.\\d+\\.\\d+").Matches(externalErrorMessage);
                var appVersion = string.Empty;
                var metadataVersion = string.Empty;

                try
                {
                    if (match.Count >= 1)
                    {
                        appVersion = match[0].Value;
                        metadataVersion = match[1].Value;
                    }
                }
                catch (Exception e)
                {
                    Log.Write(e);
                }

                var desc = CheckUpdate.GetVersionDescription();
                // Update version shown in the message: the description's version if one is
                // available, else the server version.
                var actualSchemaVersion = desc != null ? desc.Version : CheckUpdate.GetServerVersion();
                var exceptionMessage = String.Format(UNSUPPORTED_SCHEMA_VERSION_MESSAGEBOX_TEXT, appVersion, metadataVersion, actualSchemaVersion);

                if (desc != null)
                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.VersionCompatibleUpdateApp, desc.Version.ToString());

                result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppSchemaNotOk, exceptionMessage);
                result.InstructionMessage = GetTakeActionText(exceptionMessage);
                result.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                result.ErrorCode = "CCT0102";
                result.ButtonText = READ_INSTRUCTION_TEXT;
                result.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                _needExit = true;
                result.IsExpectedError = true;
                addingSuccessMessages = false;
            }

            // Standard rows added for every branch that reaches this point. Dictionary.Add throws
            // on an existing key and the catch then stops adding the rest; no branch above adds
            // any of the first five keys, so those always go in.
            try
            {
                result.Statuses.Add(LocalConnectionDiagnosticsStatus.ConnectToNetworkOk, OK_TEXT);
                result.Statuses.Add(LocalConnectionDiagnosticsStatus.GetDeviceIpAddressOk, OK_TEXT);
                // Host and port come from the Uri parsed in Initialize.
                result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppServerAddressOk, _appServerUri.Host);
                result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppServerPortAvailable, _appServerUri.Port.ToString());
                result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppStatusOk, ONLINE_TEXT);

                // AppIdNotOk gets an empty value when an app ID exists and the error word when
                // not; the ContainsKey check keeps the value already added by the missing-user
                // branch.
                var statusAppId = string.Empty;

                if (string.IsNullOrEmpty(AppId))
                    statusAppId = ERROR_TEXT;

                if (addingSuccessMessages && !result.Statuses.ContainsKey(LocalConnectionDiagnosticsStatus.AppIdNotOk))
                    result.Statuses.Add(LocalConnectionDiagnosticsStatus.AppIdNotOk, statusAppId);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }

            return result;
        }

        /// <summary>
        /// True when the message contains a marker that GetDiagnosticResultForExpectedExternalError
        /// handles. Once the message mentions the App Server text, only the version pattern
        /// decides, because the remaining tests are on the else side of that check. Example: a
        /// message with the App Server text and the timeout text but no version pair returns false.
        /// </summary>
        private bool IsExpectedError(string message)
        {
            if (string.IsNullOrEmpty(message))
                return false;

            if (message.Contains(NOT_LOAD_CONF_FILE_TEXT))
                return true;

            if (message.Contains(NO_USER_IN_CONF_TEXT))
                return true;

            if (message.Contains(NOT_UPLOAD_APP_DESCRIPTION_FILE))
                return true;

            if (message.Contains(INCOMPATIBILITY_CONFIGURATION))
                return true;

            if (message.Contains(LR.Get(APP_SERVER_TEXT)))
            {
                var match = new Regex(VERSIONS_REGEX_PATTERN).Match(message);
                if (match.Success)
                    return true;
            }
            else
            if (message.Contains(LR.Get(APP_SERVER_EXTERNAL_ERROR)))
                return true;
            else
            if (message.Contains(UNSUPPORTED_SCHEMA_VERSION_TEXT_1) && message.Contains(UNSUPPORTED_SCHEMA_VERSION_TEXT_2))
                return true;
            else
                try
                {
                    // Building the regex from the LR.Get pattern may throw; the empty catch then
                    // treats the message as unexpected.
                    if (new Regex(INCOMPATIBILITY_VERSIONS_TEXT_2_REGEX).Match(message).Success)
                        return true;
                }
                catch
                {
                }

            return false;
        }
        #endregion

        /// <summary>
        /// CheckBox overload: unticks and greys the box, leaving its label text.
        /// </summary>
        private void ResetControlToDefault(CheckBox checkBox)
        {
            checkBox.Checked = false;
            ConnectionDiagnosticViewHelper.SetTextColorToView(checkBox, "#A4A4A4");
        }

        #region UpdateViewHelpers

        /// <summary>
        /// Writes each status onto its row: failure keys highlight the row and focus its checkbox,
        /// OK keys tick it. Defaults are filled first so rows no status mentions still show server
        /// address, port and versions. A cancel between entries switches to the aborted state and
        /// stops.
        /// </summary>
        void UpdateData(ConnectionDiagnosticContentData<LocalConnectionDiagnosticsStatus> data, CancellationToken token)
        {
            // Runs first so the status loop can override the default host, port and version texts.
            SetRequiredDataToView();

            foreach (var status in data.Statuses)
            {
                if (token.IsCancellationRequested)
                {
                    SetAbortedViewData();
                    return;
                }

                switch (status.Key)
                {
                    case LocalConnectionDiagnosticsStatus.NotConnectedToNetwork:
                        ConnectionDiagnosticViewHelper.SetTextColorToView(networkStateTextView, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightTextViewText(networkStateTextView, status.Value);
                        ConnectionDiagnosticViewHelper.HighlightCheckBoxText(networkCheckBox);
                        ConnectionDiagnosticViewHelper.SetTextColorToView(networkCheckBox, "#555454");
                        ConnectionDiagnosticViewHelper.ApplyFocusResource(networkCheckBox);
                        break;
                    case LocalConnectionDiagnosticsStatus.GetDeviceIpAddressFailed:
                        ConnectionDiagnosticViewHelper.SetTextColorToView(deviceIpStateTextView, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightTextViewText(deviceIpStateTextView, status.Value);
                        ConnectionDiagnosticViewHelper.SetTextColorToView(deviceIpCheckBox, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightCheckBoxText(deviceIpCheckBox);
                        ConnectionDiagnosticViewHelper.ApplyFocusResource(deviceIpCheckBox);
                        break;
                    case LocalConnectionDiagnosticsStatus.GetDeviceIpAddressOk:
                        ConnectionDiagnosticViewHelper.SetTextColorToView(deviceIpStateTextView, "#555454");
                        deviceIpStateTextView.Text = status.Value;
                        ConnectionDiagnosticViewHelper.SetTextColorToView(deviceIpCheckBox, "#555454");
                        deviceIpCheckBox.Checked = true;
                        break;
                    case LocalConnectionDiagnosticsStatus.AppNotOk:
                        ConnectionDiagnosticViewHelper.SetTextColorToView(appStatusTextView, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightTextViewText(appStatusTextView, status.Value);
                        ConnectionDiagnosticViewHelper.SetTextColorToView(appStatusCheckBox, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightCheckBoxText(appStatusCheckBox);
                        ConnectionDiagnosticViewHelper.ApplyFocusResource(appStatusCheckBox);
                        break;
                    // Host lists joined by PARAMS_SEPARATOR are shown one per line. Example:
                    // 'hostA' PARAMS_SEP 'hostB' becomes 'hostA', newline, 'hostB', newline; a
                    // value without the marker is shown as it is.
                    case LocalConnectionDiagnosticsStatus.PingFailed:
                    case LocalConnectionDiagnosticsStatus.AppServerAddressNotOk:
                        StringBuilder builder = new StringBuilder();
                        if (status.Value.Contains(PARAMS_SEPARATOR))
                        {
                            var var = status.Value.Split(PARAMS_SEPARATOR);

                            if (var.Length != 0)
                            {
                                bool isNeedLineBreak = (var.Length > 1);

                                foreach (var item in var)
                                {
                                    if (isNeedLineBreak)
                                        builder.Append(item + System.Environment.NewLine);
                                    else
                                        builder.Append(item);
                                }
                            }
                        }
                        else
                        {
                            builder.Append(status.Value);
                        }

                        ConnectionDiagnosticViewHelper.SetTextColorToView(serverNetworkAddressTextView, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightTextViewText(serverNetworkAddressTextView, builder.ToString());
                        ConnectionDiagnosticViewHelper.SetTextColorToView(serverNetworkAddressCheckBox, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightCheckBoxText(serverNetworkAddressCheckBox);
                        ConnectionDiagnosticViewHelper.ApplyFocusResource(serverNetworkAddressCheckBox);
                        break;
                    case LocalConnectionDiagnosticsStatus.AppUnauthorize:
                        ConnectionDiagnosticViewHelper.SetTextColorToView(appStatusTextView, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightTextViewText(appStatusTextView, status.Value);
                        ConnectionDiagnosticViewHelper.SetTextColorToView(appStatusCheckBox, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightCheckBoxText(appStatusCheckBox);
                        ConnectionDiagnosticViewHelper.ApplyFocusResource(appStatusCheckBox);
                        break;
                    // Expects exactly two parts around SEPARATOR, device IP then hosts; any other
                    // shape leaves the rows unchanged. Example: ip, SEPARATOR, hostA puts ip on
                    // the device IP row and hostA with a trailing line break on the address row.
                    case LocalConnectionDiagnosticsStatus.HostNotInAnySubnet:
                        if (status.Value.Contains(SEPARATOR))
                        {
                            var data2 = status.Value.Split(SEPARATOR);

                            if (data2.Length == 2)
                            {
                                ConnectionDiagnosticViewHelper.SetTextColorToView(deviceIpStateTextView, "#555454");
                                ConnectionDiagnosticViewHelper.HighlightTextViewText(deviceIpStateTextView, data2[0]);
                                ConnectionDiagnosticViewHelper.HighlightCheckBoxText(deviceIpCheckBox);
                                ConnectionDiagnosticViewHelper.SetTextColorToView(serverNetworkAddressCheckBox, "#555454");
                                ConnectionDiagnosticViewHelper.HighlightCheckBoxText(serverNetworkAddressCheckBox);
                                ConnectionDiagnosticViewHelper.SetTextColorToView(serverNetworkAddressTextView, "#555454");
                                ConnectionDiagnosticViewHelper.HighlightTextView(serverNetworkAddressTextView);

                                StringBuilder builder2 = new StringBuilder();
                                if (data2[1].Contains(PARAMS_SEPARATOR))
                                {
                                    var var2 = data2[1].Split(PARAMS_SEPARATOR);

                                    bool isNeedLineBreak = (var2.Length > 1);

                                    foreach (var item in var2)
                                    {
                                        if (isNeedLineBreak)
                                            builder2.Append(item + System.Environment.NewLine);
                                        else
                                            builder2.Append(item);
                                    }
                                }
                                else
                                    builder2.AppendLine(data2[1]);

                                ConnectionDiagnosticViewHelper.SetTextColorToView(serverNetworkAddressTextView, "#555454");
                                ConnectionDiagnosticViewHelper.HighlightTextViewText(serverNetworkAddressTextView, builder2.ToString());
                                ConnectionDiagnosticViewHelper.ApplyFocusResource(deviceIpCheckBox);
                            }
                        }
                        break;
                    case LocalConnectionDiagnosticsStatus.ConnectToNetworkOk:
                        ConnectionDiagnosticViewHelper.SetTextColorToView(networkCheckBox, "#555454");
                        networkCheckBox.Checked = true;
                        ConnectionDiagnosticViewHelper.SetTextColorToView(networkStateTextView, "#555454");
                        networkStateTextView.Text = status.Value;
                        break;
                    case LocalConnectionDiagnosticsStatus.AppServerPortAvailable:
                        ConnectionDiagnosticViewHelper.SetTextColorToView(serverNetworkPortCheckBox, "#555454");
                        serverNetworkPortCheckBox.Checked = true;
                        ConnectionDiagnosticViewHelper.SetTextColorToView(serverNetworkPortTextView, "#555454");
                        serverNetworkPortTextView.Text = status.Value;
                        break;
                    case LocalConnectionDiagnosticsStatus.AppServerPortNotAvailable:
                        ConnectionDiagnosticViewHelper.SetTextColorToView(serverNetworkPortCheckBox, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightCheckBoxText(serverNetworkPortCheckBox);
                        ConnectionDiagnosticViewHelper.SetTextColorToView(serverNetworkPortTextView, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightTextViewText(serverNetworkPortTextView, status.Value);
                        ConnectionDiagnosticViewHelper.ApplyFocusResource(serverNetworkPortCheckBox);
                        break;
                    // The stored value is a host; prefixing tcp and reading Host again yields it
                    // unchanged for a plain host name.
                    case LocalConnectionDiagnosticsStatus.AppServerAddressOk:
                        var serverUri = new Uri(TCP_PREFIX + status.Value);
                        ConnectionDiagnosticViewHelper.SetTextColorToView(serverNetworkAddressTextView, "#555454");
                        serverNetworkAddressTextView.Text = serverUri.Host;
                        ConnectionDiagnosticViewHelper.SetTextColorToView(serverNetworkAddressCheckBox, "#555454");
                        serverNetworkAddressCheckBox.Checked = true;
                        break;
                    case LocalConnectionDiagnosticsStatus.AppOk:
                        ConnectionDiagnosticViewHelper.SetTextColorToView(appStatusTextView, "#555454");
                        appStatusTextView.Text = status.Value;
                        ConnectionDiagnosticViewHelper.SetTextColorToView(appStatusCheckBox, "#555454");
                        appStatusCheckBox.Checked = true;
                        break;
                    case LocalConnectionDiagnosticsStatus.AppIdOk:
                        ConnectionDiagnosticViewHelper.SetTextColorToView(appIdTextView, "#555454");
                        appIdTextView.Text = status.Value;
                        ConnectionDiagnosticViewHelper.SetTextColorToView(appIdCheckBox, "#555454");
                        appIdCheckBox.Checked = true;
                        break;
                    // Expects server version and client version around SEPARATOR, written to the
                    // two header rows.
                    case LocalConnectionDiagnosticsStatus.VersionCompatibleOk:
                        if (status.Value.Contains(SEPARATOR))
                        {
                            var var = status.Value.Split(SEPARATOR);
                            if (var.Length == 2)
                            {
                                appServerVersionTextView.Text = var[0];
                                clientVersionTextView.Text = var[1];
                            }
                        }
                        break;
                    // Highlights the current version texts and hands the version to CheckUpdate to
                    // offer the download.
                    case LocalConnectionDiagnosticsStatus.VersionCompatibleUpdateApp:
                        ConnectionDiagnosticViewHelper.SetTextColorToView(appServerVersionTextView, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightTextViewText(appServerVersionTextView, appServerVersionTextView.Text);
                        ConnectionDiagnosticViewHelper.SetTextColorToView(clientVersionTextView, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightTextViewText(clientVersionTextView, clientVersionTextView.Text);
                        CheckUpdate.ShowDialogToDownloadActualClient(status.Value);
                        break;
                    case LocalConnectionDiagnosticsStatus.VersionCompatibleNotOk:
                    case LocalConnectionDiagnosticsStatus.VersionCompatibleCannotUpdate:
                        
                        ConnectionDiagnosticViewHelper.SetTextColorToView(appServerVersionTextView, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightTextView(appServerVersionTextView);
                        ConnectionDiagnosticViewHelper.SetTextColorToView(clientVersionTextView, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightTextView(appServerVersionTextView);

                        // The message box runs through FormStack.InvokeIfNeeded so it is shown on
                        // the UI thread; status.Value is captured by the lambda.
                        FormStack.InvokeIfNeeded(new System.Threading.ThreadStart(() =>
                        {
                            MessageBox.Show(status.Value, LR.Get("Cannot Update"), MessageBoxButtons.OK, cl => { });
                        }));
                        break;
                    case LocalConnectionDiagnosticsStatus.VersionCompatibleCannotUpdateOffline:

                        FormStack.InvokeIfNeeded(new System.Threading.ThreadStart(() =>
                        {
                            MessageBox.Show(status.Value, LR.Get("Cannot Connect"), MessageBoxButtons.OK, cl => { });
                        }));
                        break;
                    case LocalConnectionDiagnosticsStatus.AppSchemaNotOk:
                        ConnectionDiagnosticViewHelper.SetTextColorToView(appServerVersionTextView, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightTextView(appServerVersionTextView);
                        ConnectionDiagnosticViewHelper.SetTextColorToView(clientVersionTextView, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightTextView(appServerVersionTextView);

                        FormStack.InvokeIfNeeded(new System.Threading.ThreadStart(() =>
                        {
                            MessageBox.Show(status.Value, LR.Get("Cannot Connect"), MessageBoxButtons.OK, cl => { });
                        }));
                        break;
                    case LocalConnectionDiagnosticsStatus.VersionCompatibleCannotConnect:

                        ConnectionDiagnosticViewHelper.SetTextColorToView(appServerVersionTextView, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightTextViewText(appServerVersionTextView, appServerVersionTextView.Text);
                        ConnectionDiagnosticViewHelper.SetTextColorToView(clientVersionTextView, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightTextViewText(clientVersionTextView, clientVersionTextView.Text);

                        // This case posts straight to the owner form's RunOnUiThread instead of
                        // InvokeIfNeeded.
                        FormStack.OwnerForm.RunOnUiThread(() => {
                            MessageBox.Show(status.Value, LR.Get("Cannot Connect"), MessageBoxButtons.OK, cl => { });
                        });
                        break;
                    case LocalConnectionDiagnosticsStatus.VersionCompatibleInstallApp:
                        ConnectionDiagnosticViewHelper.SetTextColorToView(appServerVersionTextView, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightTextViewText(appServerVersionTextView, appServerVersionTextView.Text);
                        ConnectionDiagnosticViewHelper.SetTextColorToView(clientVersionTextView, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightTextViewText(clientVersionTextView, clientVersionTextView.Text);

                        FormStack.InvokeIfNeeded(new System.Threading.ThreadStart(() =>
                        {
                            // Shown with DOWNLOAD and CANCEL buttons and an empty callback, so the
                            // choice is not acted on here.
                            MessageBox.Show(status.Value, LR.Get("Install the App"), MessageBoxButtons.YesNo, new string[] { LR.Get("DOWNLOAD"), LR.Get("CANCEL") }, cl => { });
                        }));
                        break;
                    case LocalConnectionDiagnosticsStatus.AppIdNotOk:
                        ConnectionDiagnosticViewHelper.SetTextColorToView(appIdCheckBox, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightCheckBoxText(appIdCheckBox);
                        ConnectionDiagnosticViewHelper.SetTextColorToView(appIdTextView, "#555454");
                        ConnectionDiagnosticViewHelper.HighlightTextViewText(appIdTextView, status.Value);
                        ConnectionDiagnosticViewHelper.HighlightTextView(appIdTextView);
                        ConnectionDiagnosticViewHelper.ApplyFocusResource(appIdCheckBox);
                        break;
                    case LocalConnectionDiagnosticsStatus.AppStatusOk:
                        ConnectionDiagnosticViewHelper.SetTextColorToView(appStatusTextView, "#555454");
                        appStatusTextView.Text = status.Value;
                        ConnectionDiagnosticViewHelper.SetTextColorToView(appStatusCheckBox, "#555454");
                        appStatusCheckBox.Checked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Fills rows that do not depend on statuses: server host and port, client version, server
        /// version and app ID. The server version is fetched on a pool thread and written back with
        /// RunOnUiThread, and only when the text is still empty or '-', so a version already shown
        /// is kept.
        /// </summary>
        void SetRequiredDataToView()
        {
            try
            {
                serverNetworkAddressTextView.Text = _appServerUri.Host;
                serverNetworkPortTextView.Text = _appServerUri.Port.ToString();
                clientVersionTextView.Text = MainApp.ProgramVersion;

                try
                {
                    if (String.IsNullOrEmpty(appServerVersionTextView.Text) || appServerVersionTextView.Text == UNKNOWN_VALUE_TEXT)
                    {
                        string serverVersion = string.Empty;

                        // serverVersion is a captured local assigned inside the task, and the UI
                        // write is posted from the same task after it is set.
                        Task.Run(() =>
                        {
                            serverVersion = CheckUpdate.GetServerVersion().ToString();

                            FormStack.OwnerForm?.RunOnUiThread(() => { appServerVersionTextView.Text = serverVersion; });
                        });
                    }
                }
                catch (Exception e)
                {
                    Log.Write("Error on get server version", e, Log.LogType.Trace);
                }

                // Overwrites the ID when a known ID exists, or when the text is empty, in which
                // case it writes null.
                if (String.IsNullOrEmpty(appIdTextView.Text) || !string.IsNullOrEmpty(AppId))
                    appIdTextView.Text = AppId;
            }
            catch (Exception e)
            {
                Log.Write(e, Log.LogType.Trace);
            }
        }

        #endregion

        #region NetworkMonitoringHelpers

        /// <summary>
        /// Scans Java network interfaces, skipping loopback, and records every address that has a
        /// broadcast address into Broadcasts and Prefixes; the first such address becomes the
        /// device IP. Failing that, it falls back to the IP list of AndroidNetworkManager, and
        /// returns null when both fail.
        /// </summary>
        private string GetDeviceIpAddressInternal()
        {
            try
            {
                // Recomputed on every scan, so it follows the current interfaces.
                _isHasNoSubnetsConnection = false; 
                var enumerator = Java.Net.NetworkInterface.NetworkInterfaces;
                while (enumerator.HasMoreElements)
                {
                    var networkInterface = enumerator.NextElement() as Java.Net.NetworkInterface;
                    foreach (var address in networkInterface.InterfaceAddresses)
                    {
                        if (address.Address.IsLoopbackAddress)
                            continue;

                        if (address.Address.HostAddress == "localhost" || address.Address.HostAddress == "127.0.0.1") 
                            continue;

                        // Example: an address with prefix 32 and no broadcast sets the flag and is
                        // otherwise not recorded.
                        if (address.Broadcast == null && address.NetworkPrefixLength == 32)
                        {
                            _isHasNoSubnetsConnection = true;
                        }

                        if (address.Broadcast != null)
                        {
                            if (string.IsNullOrEmpty(_deviceIpAddress))
                                _deviceIpAddress = address.Address.HostAddress;
                            
                            // Appended in pairs so one index reads both lists.
                            Broadcasts.Add(address.Broadcast.HostAddress);
                            Prefixes.Add(address.NetworkPrefixLength);
                        }
                    }
                }
            }
            catch
            {
            }

            // A cached address from an earlier scan also returns here, even if the interfaces
            // changed.
            if (!string.IsNullOrEmpty(_deviceIpAddress))
                return _deviceIpAddress;

            try
            {
                var networkManager = new AndroidNetworkManager();
                using (networkManager)
                {
                    var ips = networkManager.IPs;
                    string lastIp = string.Empty;

                    // Picks the last IP when there are several, else the only one; an empty list
                    // throws on ips[0], which the catch turns into a null result.
                    if (ips.Count > 1)
                        lastIp = ips[ips.Count - 1];
                    else
                        lastIp = ips[0];

                    return lastIp;
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Maps the any-network check of ConnectionDiagnostics onto the two statuses.
        /// </summary>
        private LocalConnectionDiagnosticsStatus GetNetworkStatus()
        {
            if (ConnectionDiagnostics.CheckAnyNetworkStatus())
                return LocalConnectionDiagnosticsStatus.ConnectToNetworkOk;
            else
                return LocalConnectionDiagnosticsStatus.NotConnectedToNetwork;
        }

        /// <summary>
        /// Pairs the status with the IP string; the failure status carries the null or empty value.
        /// </summary>
        private (LocalConnectionDiagnosticsStatus, string) GetDeviceIpAddressStatus()
        {
            var deviceIp = GetDeviceIpAddressInternal();

            if (string.IsNullOrEmpty(deviceIp))
                return (LocalConnectionDiagnosticsStatus.GetDeviceIpAddressFailed, deviceIp);
            else
                return (LocalConnectionDiagnosticsStatus.GetDeviceIpAddressOk, deviceIp);
        }

        /// <summary>
        /// Any exception from the ping counts as an unreachable server.
        /// </summary>
        private LocalConnectionDiagnosticsStatus GetAppServerConnectionStatus()
        {
            try
            {
                var result = ConnectionUtils.GetAppServerPingStatus(_connectionData.AppServerAddress);

                if (result)
                    return LocalConnectionDiagnosticsStatus.AppServerAddressOk;
                else
                    return LocalConnectionDiagnosticsStatus.AppServerAddressNotOk;
            }
            catch
            {
                return LocalConnectionDiagnosticsStatus.AppServerAddressNotOk;
            }
        }

        /// <summary>
        /// True as soon as one host lies outside every device subnet; a null or empty list gives
        /// false.
        /// </summary>
        private bool CheckHostNotInAnySubnet(IList<string> hosts)
        {
            if (hosts == null || hosts.Count == 0)
                return false;

            foreach (var item in hosts)
            {
                if (CheckHostNotInAnySubnet(item))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Resolves host and tests it against every range built from Broadcasts and Prefixes; true
        /// only when the address resolved and no range contains it. Unresolvable hosts and errors
        /// give false, and with no ranges recorded a resolved host gives true. Example: a device
        /// range of prefix 24 that contains the server address gives false.
        /// </summary>
        private bool CheckHostNotInAnySubnet(string host)
        {
            bool result = false;

            // An empty host with ranges recorded counts as inside; with no ranges it goes on to
            // resolution.
            if (string.IsNullOrEmpty(host) && Broadcasts.Count > 0)
                return false;

            try
            {
                Java.Net.InetAddress resolvedAddress = null;

                try
                {
                    var addr = ConnectionUtils.GetAddressFromHost(host);

                    if (!String.IsNullOrEmpty(addr))
                    {
                        Java.Net.InetAddress intAddr = Java.Net.InetAddress.GetByName(addr);
                        if (intAddr != null)
                            resolvedAddress = intAddr;
                    }
                }
                catch (Exception)
                {
                }

                if (resolvedAddress != null)
                {
                    System.Net.IPAddress appAddress = System.Net.IPAddress.Parse(resolvedAddress.HostAddress);
                    var countBroadcast = Broadcasts.Count;
                    var innerResult = false;

                    for (int count = 0; count < countBroadcast; count++)
                    {
                        var broadcast = Broadcasts[count];
                        var prefix = Prefixes[count];

                        try
                        {
                            // The range is built from the broadcast address and prefix length; a
                            // pair that fails is skipped.
                            var range = Alnotor.Compact.Common.IPRange.CreateRange(System.Net.IPAddress.Parse(broadcast), prefix);

                            // OR keeps true once any range contains the address.
                            if (range != null)
                                innerResult |= range.Contains(appAddress);
                        }
                        catch (Exception)
                        {

                        }
                    }

                    result = !innerResult;
                }
            }
            catch (Exception)
            {

            }

            return result;
        }

        /// <summary>
        /// Uses GetPingAddressStatus, a different call from the first ping, with no catch, so an
        /// exception reaches the probe method.
        /// </summary>
        private LocalConnectionDiagnosticsStatus GetAppServerStatus()
        {
            if (ConnectionUtils.GetPingAddressStatus(_connectionData.AppServerAddress))
                return LocalConnectionDiagnosticsStatus.AppServerAddressOk;
            else
                return LocalConnectionDiagnosticsStatus.AppServerAddressNotOk;
        }

        /// <summary>
        /// Pings every URL in parallel and returns the first that succeeds. The tasks share one
        /// token and check it before pinging; on the first success the source is cancelled, so
        /// tasks that have not yet pinged return early. Failed results are dropped and the wait
        /// repeats until one succeeds or none remain.
        /// </summary>
        private (string, LocalConnectionDiagnosticsStatus) GetPingServiceStatus(IList<string> serviceUrls)
        {
            if (serviceUrls == null || serviceUrls.Count == 0)
                return (null, LocalConnectionDiagnosticsStatus.PingFailed);

            var cts = new CancellationTokenSource();

            var pings = new List<Task<PingResult>>();

            foreach (var url in serviceUrls)
            {
                var task = new Task<PingResult>(() =>
                    {
                        try
                        {
                            if (cts.Token.IsCancellationRequested)
                                return null;

                            var pingStatus = ConnectionUtils.GetPingAddressStatus(url);

                            return new PingResult(url, pingStatus);
                        }
                        catch (Exception)
                        {
                            return null;
                        }
                    }, cts.Token);

                pings.Add(task);
            }

            foreach (var item in pings)
            {
                item.Start();
            }

            PingResult result = null;

            while (pings.Count > 0)
            {
                var taskArray = pings.ToArray();

                // WaitAny returns an index into taskArray, a copy of pings taken this round, so
                // the same index is valid in pings until RemoveAt.
                var i = Task.WaitAny(taskArray);

                if (!pings[i].Result.Success)
                {
                    pings.RemoveAt(i);
                    continue;
                }
                else
                {
                    cts.Cancel();

                    cts.Dispose();
                    cts = null;

                    result = pings[i].Result;

                    break;
                }
            }

            if (result != null)
                return (result.Url, LocalConnectionDiagnosticsStatus.PingSuccess);
            else
                return (null, LocalConnectionDiagnosticsStatus.PingFailed);
        }

        /// <summary>
        /// A call to ConnectionUtils.GetDataSeverConnectionStatus that returns without throwing
        /// counts as success; web exceptions are classified, and any other exception counts as
        /// unreachable.
        /// </summary>
        private LocalConnectionDiagnosticsStatus GetAppConnectionStatus()
        {
            try
            {
                ConnectionUtils.GetDataSeverConnectionStatus();
                return LocalConnectionDiagnosticsStatus.AppOk;
            }
            catch (System.Net.WebException wex)
            {
                return ProcessWebException(wex);
            }
            catch (Exception)
            {
                return LocalConnectionDiagnosticsStatus.AppNotOk;
            }
        }

        /// <summary>
        /// 401 and 403 responses mean an authorization failure; everything else, including errors
        /// without an HTTP response, counts as unreachable.
        /// </summary>
        private LocalConnectionDiagnosticsStatus ProcessWebException(System.Net.WebException wex)
        {
            var resp = wex.Response as System.Net.HttpWebResponse;
            if ((wex.Message != null) && (resp != null))
            {
                if ((resp.StatusCode == System.Net.HttpStatusCode.Unauthorized) ||
                    (resp.StatusCode == System.Net.HttpStatusCode.Forbidden))
                    return LocalConnectionDiagnosticsStatus.AppUnauthorize;
            }

            return LocalConnectionDiagnosticsStatus.AppNotOk;
        }

        /// <summary>
        /// URL and outcome of one ping task in GetPingServiceStatus.
        /// </summary>
        private class PingResult
        {
            public PingResult(string url, bool success)
            {
                Url = url;
                Success = success;
            }

            public string Url { get; set; }

            public bool Success { get; set; }
        }
        #endregion

        /// <summary>
        /// Handles the log archive ID raised after SendLogsIfPossible: unsubscribes first so one ID
        /// is handled per request, shows it on the ticket line and keeps it in _lastTickedId for
        /// reuse.
        /// </summary>
        void OnLogArchiveIdReceived(string logId)
        {
            try
            {
                CrashDetector.LogArchiveIdReceived -= OnLogArchiveIdReceived;

                if (this._logArchiveIdTextView is not null)
                {
                    this._logArchiveIdTextView.Text = logId;
                    this._lastTickedId = logId;
                }
                else
                    Log.Write("Error on set ticketId. TicketIdView is null", Log.LogType.Error);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// Builds the QR view, which sets _logArchiveIdTextView, writes a waiting text into it, and
        /// registers dismissal; dismissing the dialog switches the screen to the retry state.
        /// </summary>
        void ShowFatalErrorQrCodeDialog()
        {
            var qrCodeView = GetFatalErrorQrCodeView(ALNOTOR_SUPPORT_URL, _haveNetwork);

            var dialog = new AlertDialog.Builder(_context).SetView(qrCodeView).Create();

            this._logArchiveIdTextView.Text = LR.Get("Receiving a Ticket ID...");

            QrCodeDialogDismiss += () => dialog.Dismiss();
            dialog.DismissEvent += (obj, sndr) => { SetUserReturnState(); };

            dialog.Show();
        }
    }
}
