/*
 * Turns a connection error reported in the request into a version-compatibility diagnosis. Handle
 * looks for three kinds of error by substring: a configuration made for a later program, a client
 * version too low for the server, and an App Server/App mismatch. An empty or unrecognised error
 * is deferred to base.Handle. The last two kinds store the parsed versions in instance fields and
 * hand off to SetIncompatibilityClientAppServer, which compares the versions, checks the license
 * and picks a status and dialog. GetMessageBox reads those same fields, so they must be set first.
 * Every outcome except the compatible one fills the response's instruction fields and returns the
 * context without calling base.Handle.
 */
namespace Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDCommonMiddlewares
{
    using System;
    using System.Text.RegularExpressions;
    using CompactForms;
    using Compact.Exchanging.Diagnostics;
    using ConnectionDiagnostic.CDCommon.CDCommonModel;
    using ConnectionDiagnostic.CDLocal;
    using Infrastructure;
    using Licensing;

    internal class CompatibilityVersionMiddleware : CDChainResponsibilityBase
    {
        private static readonly string INCOMPATIBILITY_CONFIGURATION_SHORT_MESSAGE =
            LR.Get(
                "The configuration was created for a later version of the program: {0}. Current version: {1}.");

        private static readonly string INCOMPATIBILITY_CONFIGURATION_MESSAGE =
            LR.Get(
                "The configuration was created for a later version of the program: {0}. Current version: {1}. Please, make sure they are compatible.");

        private static readonly string INCOMPATIBILITY_CONFIGURATION =
            LR.Get("The configuration was created for a later version of the program");

        private static readonly string INCOMPATIBILITY_VERSIONS_TEXT_2 =
            LR.Get("is too low to work correctly with the server version");

        /// <summary>
        /// Localized pattern with two groups of digits and dots inside &lt;b&gt; tags: group 1 is
        /// the client version, group 2 the server version.
        /// </summary>
        private static readonly string INCOMPATIBILITY_VERSIONS_TEXT_2_REGEX =
            LR.Get(
                "The current version of the application <b>([\\d.]+)<\\/b> is too low to work correctly with the server version <b>([\\d.]+)<\\/b>");

        private static readonly string APP_SERVER_TEXT = LR.Get("The App Server");

        private static readonly string REMOVE_THE_CURRENT_APP_TEXT = "Remove the current application → ";

        private static readonly string INCOMPATIBILITY_VERSIONS_TEXT =
            LR.Get(
                "The App Server ({0}) and the App ({1}) are incompatible. Please, update the App or update the App Server depending on the licenses you have.");

        /// <summary>
        /// Group 1 captures the App Server version and group 2 the App version, the reverse of the
        /// pattern above; [^()]* lets either group capture an empty string.
        /// </summary>
        private static readonly string VERSIONS_REGEX_PATTERN =
            LR.Get(
                "The App Server \\(([^\\(\\)]*)\\) and the App \\(([^\\(\\)]*)\\) are incompatible");

        private static readonly string CANNOT_UPDATE_TEXT = LR.Get("Cannot Update");

        private static readonly string UPDATE_THE_APP_BY_USB = LR.Get("Go to the website <b>Alnotor → then navigate to Support → Downloads → version {0}</b>. \r\nDownload the APK to your PC → then transfer the APK to your device using a USB cable → <b>install the client on your device.</b>");

        private static readonly string CANNOT_UPDATE_LICENSE_IS_EXPIRED_MESSAGEBOX_CHUNK_1 =
            LR.Get("<b>Navigate to the product page on our website alnotor.com</b>");

        private static readonly string CANNOT_UPDATE_LICENSE_IS_EXPIRED_MESSAGEBOX_CHUNK_2 =
            LR.Get("add the \"Subscription Renewal\" for updates to your cart");

        private static readonly string CANNOT_UPDATE_LICENSE_IS_EXPIRED_MESSAGEBOX_CHUNK_3 =
            LR.Get("complete the <b>payment for the subscription renewal.</b>");

        private static readonly string CANNOT_UPDATE_LICENSE_IS_EXPIRED_MESSAGEBOX_CHUNK_4 =
            LR.Get("You will receive an activation code via email. <b>Use the code to activate your subscription.</b>");

        /// <summary>
        /// Built once when the type initializes from the four localized chunks, joined by arrows,
        /// with a blank line before the last chunk.
        /// </summary>
        private static readonly string CANNOT_UPDATE_LICENSE_IS_EXPIRED_MESSAGEBOX_TEXT =
            CANNOT_UPDATE_LICENSE_IS_EXPIRED_MESSAGEBOX_CHUNK_1 + " → " +
            CANNOT_UPDATE_LICENSE_IS_EXPIRED_MESSAGEBOX_CHUNK_2 + " → " +
            CANNOT_UPDATE_LICENSE_IS_EXPIRED_MESSAGEBOX_CHUNK_3 + "\r\n\r\n" +
            CANNOT_UPDATE_LICENSE_IS_EXPIRED_MESSAGEBOX_CHUNK_4;


        private static readonly string TO_CONNECT_YOU_NEED_TO_DOWNLOAD_TEXT =
            LR.Get("To connect you need to download and install the update ({0}).");

        private static readonly string YOU_NEED_TO_DOWNLOAD_AND_INSTALL_THE_UPDATE_TEXT =
            LR.Get("You need to download and install the update ({0}) for the client.");

        private static readonly string CANNOT_CONNECT_TEXT = LR.Get("Cannot Connect");

        private static readonly string DOWNLOAD_TEXT = LR.Get("DOWNLOAD");

        private static readonly string UPDATE_APP_TEXT = LR.Get("Update the App");

        private static readonly string FAILED_UPDATE_TEXT = LR.Get("Failed to download the update!");

        private static readonly string OLD_VERSION_TEXT =
            LR.Get("version (v{0}) is too old for this device to connect.\n\nYou need to download and install an update (v{1}).");

        private static readonly string FAILED_TO_DOWNLOAD_THE_UPDATE_TEXT = LR.Get("Failed to download the update!");

        private static readonly string UPDATE_THE_APPLICATION_TEXT = LR.Get("Update the App");

        private static readonly string ERROR_TEXT = LR.Get("Error");

        /// <summary>
        /// Parsed version strings shared by Handle, SetIncompatibilityClientAppServer and
        /// GetMessageBox; they live on the instance between calls, which is why each parsing branch
        /// clears them before filling them.
        /// </summary>
        private string clientVersionString = string.Empty;
        private string serverVersionString = string.Empty;

        public override CDContext Handle(CDContext context)
        {
            // An absent or empty external error leaves nothing to diagnose, so the context goes
            // straight to base.Handle.
            var error = context.Request.ExternalErrorMessage;
            if (string.IsNullOrEmpty(error))
                return base.Handle(context);

            // Checked first, so an error that also contains one of the other phrases is treated as
            // a later-configuration error.
            if (error.Contains(INCOMPATIBILITY_CONFIGURATION))
            {
                MatchCollection versions = new Regex("\\d+\\.\\d+\\.\\d+\\.\\d+").Matches(error);
                string configurationVersion = string.Empty;
                string mobileVersion = string.Empty;
                // Any parsing exception is only logged, and the messages below are still built
                // from whatever was assigned.
                try
                {
                    if (versions.Count >= 1)
                    {
                        configurationVersion = versions[0].Value;
                        mobileVersion = versions[1].Value;
                    }
                }
                catch (Exception exception)
                {
                    Log.Write(exception);
                }

                // Null when no server version is stored, which leaves the first entry of the
                // AppIdNotOk status null.
                string lastServerVersionString = DataStorage.LastServerVersion?.ToString();

                // The fetched update description is stored on the response and also decides which
                // dialog CreateDialogWithUpdate builds.
                context.Response.UpdateModel = CheckUpdate.GetVersionDescription();
                context.Response.Statuses.Add(CDCommonStatus.ConfigurationForLater,
                    new CDCommonStatusValue(null,
                        CreateDialogWithUpdate(context.Response.UpdateModel, CANNOT_CONNECT_TEXT,
                            string.Format(INCOMPATIBILITY_CONFIGURATION_SHORT_MESSAGE, configurationVersion,
                                mobileVersion)), null));
                // Carries the last server version and the App id, with the localized error text in
                // place of a null or empty id.
                context.Response.Statuses.Add(CDCommonStatus.AppIdNotOk,
                    new CDCommonStatusValue(new[]
                    {
                        lastServerVersionString,
                        string.IsNullOrEmpty(context.Response.AppId) ? ERROR_TEXT : context.Response.AppId
                    }, null, null));
                context.Response.InstructionMessage = GetTakeActionText(
                    string.Format(INCOMPATIBILITY_CONFIGURATION_MESSAGE, configurationVersion, mobileVersion));
                context.Response.InstructionHexColor = BLACK_COLOR_HEX_STRING;
                context.Response.ErrorCode = "CCT0101";
                context.Response.SupportUrl = "https://kb.example/ru/3.4/cct0101";
                context.Response.ButtonText = READ_INSTRUCTION_TEXT;
                context.Response.ButtonHexColor = GREEN_COLOR_HEX_STRING;
                // Ends diagnostics here; the context is returned without calling base.Handle.
                context.Response.NeedExitFromDiagnostic = true;
                context.Response.IsExpectedError = true;
                return context;
            }
            else if (error.Contains(INCOMPATIBILITY_VERSIONS_TEXT_2))
            {
                // Any exception from matching or from the hand-off is logged as a warning, and
                // control then falls through to base.Handle at the end of the method.
                try
                {
                    MatchCollection versions =
                        new Regex(INCOMPATIBILITY_VERSIONS_TEXT_2_REGEX)
                            .Matches(error);
                    // Cleared before matching so that values from an earlier call on this instance
                    // cannot survive a failed match.
                    this.serverVersionString = string.Empty;
                    this.clientVersionString = string.Empty;
                    // Only a single full match carrying both groups is used; otherwise nothing is
                    // set and the error goes to base.Handle.
                    if (versions.Count == 1 && versions[0].Groups.Count == 3)
                    {
                        // In this pattern group 1 is the client and group 2 the server.
                        this.clientVersionString =
                            versions[0].Groups[1].Value;
                        this.serverVersionString =
                            versions[0].Groups[2].Value;

                        if (string.IsNullOrEmpty(this.clientVersionString))
                            this.clientVersionString = MainApp.ProgramVersionOnly;

                        return this.SetIncompatibilityClientAppServer(context);
                    }
                }
                catch (Exception exception)
                {
                    Log.Write(exception, Log.LogType.Warning);
                }
            }
            else if (error.Contains(APP_SERVER_TEXT))
            {
                // This branch needs only the App Server phrase; when the full pattern does not
                // match, the error goes to base.Handle.
                Match versions =
                    new Regex(VERSIONS_REGEX_PATTERN).Match(
                        error);
                if (versions.Success)
                {
                    this.serverVersionString = string.Empty;
                    this.clientVersionString = string.Empty;

                    try
                    {
                        if (versions.Groups.Count == 3)
                        {
                            this.serverVersionString = versions.Groups[1].Value;
                            this.clientVersionString = versions.Groups[2].Value;

                            // The pattern allows an empty server group, so an empty value falls
                            // back to MainApp.ProgramVersionOnly.
                            if (string.IsNullOrEmpty(this.serverVersionString))
                                this.serverVersionString = MainApp.ProgramVersionOnly;
                        }
                    }
                    catch (Exception exception)
                    {
                        Log.Write(exception);
                    }

                    // Reached for every successful match; an empty client group is left empty and
                    // makes the Version parse in the callee throw into its outer catch.
                    return this.SetIncompatibilityClientAppServer(context);
                }
            }

            return base.Handle(context);
        }

        /// <summary>
        /// Sorts the parsed versions into one outcome, in this order: no update description, a
        /// critical difference against the server, a critical difference for the client, otherwise
        /// compatible. Only the compatible case calls base.Handle. Every other path, including a
        /// failed version parse, ends in the shared tail, which adds AppIdOk and fills the
        /// instruction fields.
        /// </summary>
        private CDContext SetIncompatibilityClientAppServer(CDContext context)
        {
            try
            {
                // new Version throws on an empty or malformed string such as "v3.4", which sends
                // control to the outer catch and its VersionCompatibleNotOk status.
                Version clientVersion = new Version(this.clientVersionString);
                Version serverVersion = new Version(this.serverVersionString);
                CheckUpdate.SoftwareVersionDescription updateModel = null;

                // A failure to get the description is logged as a warning and handled the same way
                // as a missing description.
                try
                {
                    updateModel = CheckUpdate.GetVersionDescription(clientVersion, serverVersion);
                }
                catch (Exception e)
                {
                    Log.Write(e, Log.LogType.Warning);
                }

                // Without a description no download can be offered, so the user gets manual USB
                // install steps for the server version.
                if (updateModel == null)
                {
                    context.Response.Statuses.Add(CDCommonStatus.VersionCompatibleCannotUpdateOffline,
                        new CDCommonStatusValue(null,
                            new MessageBoxParameters(
                                string.Format(YOU_NEED_TO_DOWNLOAD_AND_INSTALL_THE_UPDATE_TEXT, this.serverVersionString) +
                                TWO_LINES + string.Format(UPDATE_THE_APP_BY_USB, this.serverVersionString),
                                CANNOT_UPDATE_TEXT, MessageBoxButtons.OK, null, result => { }), null));
                }
                else if (CheckUpdate.IsCriticalVersionDifferenceWith(CheckEntry.Server,
                             context.Request.App))
                {
                    // A critical difference with the server. The license is checked before any
                    // update is offered, so a licensing exception replaces the update dialog with
                    // renewal instructions.
                    try
                    {
                        LicenseManager.CheckLicense(new[] { PathConfiguration.MainPath },
                            CommonDevice.GetDeviceId(), context.Request.App, null,
                            Warehouse.Environment.Id, true, LicenseManager.DeviceType.Terminal);

                        // Only the online arm stores updateModel on the response; in both arms
                        // GetMessageBox uses the flag to choose between the download dialog and
                        // offline USB steps.
                        if (context.Response.HasInternetAccess)
                        {
                            context.Response.UpdateModel = updateModel;
                            context.Response.Statuses.Add(CDCommonStatus.VersionCompatibleUpdateClientToServer,
                                new CDCommonStatusValue(null,
                                    GetMessageBox(context.Response.HasInternetAccess, context.Response.UpdateModel),
                                    null));
                        }
                        else
                        {
                            context.Response.Statuses.Add(CDCommonStatus.VersionCompatibleUpdateClientToServer,
                                new CDCommonStatusValue(null,
                                    GetMessageBox(context.Response.HasInternetAccess, context.Response.UpdateModel),
                                    null));
                        }
                    }
                    catch (SupportUntilLicensingException e)
                    {
                        Log.Write(e, Log.LogType.FileOnly);
                        context.Response.Statuses.Add(CDCommonStatus.VersionCompatibleLicenseProblem,
                            new CDCommonStatusValue(null,
                                new MessageBoxParameters(CANNOT_UPDATE_LICENSE_IS_EXPIRED_MESSAGEBOX_TEXT,
                                    CANNOT_UPDATE_TEXT, MessageBoxButtons.OK, null, result => { }), null));
                    }
                    catch (LicensingException e)
                    {
                        Log.Write(e, Log.LogType.FileOnly);
                        context.Response.Statuses.Add(CDCommonStatus.VersionCompatibleLicenseProblem,
                            new CDCommonStatusValue(null,
                                new MessageBoxParameters(CANNOT_UPDATE_LICENSE_IS_EXPIRED_MESSAGEBOX_TEXT,
                                    CANNOT_UPDATE_TEXT, MessageBoxButtons.OK, null, result => { }), null));
                    }
                    catch (Exception exception)
                    {
                        // Any other exception is logged to file only and adds no status, so only
                        // the shared tail below runs.
                        Log.Write(exception, Log.LogType.FileOnly);
                    }
                }
                else if (CheckUpdate.IsCriticalVersionDifferenceFor(CheckEntry.Client, context.Request.App))
                {
                    // A critical difference on the client side, behind the same license check as
                    // above.
                    try
                    {
                        LicenseManager.CheckLicense(new[] { PathConfiguration.MainPath },
                            CommonDevice.GetDeviceId(), context.Request.App, null,
                            Warehouse.Environment.Id, true, LicenseManager.DeviceType.Terminal);

                        if (clientVersion.Major == serverVersion.Major)
                        {
                            if (clientVersion.Minor > serverVersion.Minor)
                            {
                                context.Response.Statuses.Add(CDCommonStatus.VersionCompatibleRemoveForInstallClient,
                                    new CDCommonStatusValue(null,
                                        new MessageBoxParameters(
                                            string.Format(TO_CONNECT_YOU_NEED_TO_DOWNLOAD_TEXT,
                                                this.clientVersionString) + TWO_LINES +
                                            REMOVE_THE_CURRENT_APP_TEXT + string.Format(UPDATE_THE_APP_BY_USB,
                                                this.serverVersionString),
                                            CANNOT_CONNECT_TEXT, MessageBoxButtons.OK, null, result => { }), null));
                            }
                        }
                        else
                        {
                            // With different majors, updateModel is not stored on the response
                            // here. GetMessageBox gets whatever the response already holds and
                            // fetches a description itself when that is null.
                            if (context.Response.HasInternetAccess)
                            {
                                context.Response.Statuses.Add(
                                    CDCommonStatus.VersionCompatibleUpdateClientToServer,
                                    new CDCommonStatusValue(null,
                                        GetMessageBox(context.Response.HasInternetAccess, context.Response.UpdateModel),
                                        null));
                            }
                            else
                            {
                                context.Response.Statuses.Add(
                                    CDCommonStatus.VersionCompatibleUpdateClientToServer,
                                    new CDCommonStatusValue(null,
                                        GetMessageBox(context.Response.HasInternetAccess, context.Response.UpdateModel),
                                        null));
                            }
                        }
                    }
                    catch (SupportUntilLicensingException e)
                    {
                        Log.Write(e, Log.LogType.FileOnly);
                        // In this branch the license text is the status value itself rather than a
                        // message box.
                        context.Response.Statuses.Add(CDCommonStatus.VersionCompatibleLicenseProblem,
                            new CDCommonStatusValue(CANNOT_UPDATE_LICENSE_IS_EXPIRED_MESSAGEBOX_TEXT));
                    }
                    catch (LicensingException e)
                    {
                        Log.Write(e, Log.LogType.FileOnly);
                        context.Response.Statuses.Add(CDCommonStatus.VersionCompatibleLicenseProblem,
                            new CDCommonStatusValue(CANNOT_UPDATE_LICENSE_IS_EXPIRED_MESSAGEBOX_TEXT));
                    }
                    catch (Exception e)
                    {
                        // Logged and otherwise ignored; the shared tail still runs.
                        Log.Write(e);
                    }
                }
                else
                {
                    // Compatible versions: records the server version and the full program
                    // version, then continues with base.Handle and skips the tail.
                    context.Response.Statuses.Add(CDCommonStatus.VersionCompatibleOk,
                        new CDCommonStatusValue(new[] { this.serverVersionString, MainApp.ProgramVersion }, null,
                            null));
                    return base.Handle(context);
                }
            }
            catch (Exception e)
            {
                // Catches anything not handled above, such as a version string that does not
                // parse.
                Log.Write(e);
                context.Response.Statuses.TryAdd(CDCommonStatus.VersionCompatibleNotOk,
                    new CDCommonStatusValue(null,
                        new MessageBoxParameters(
                            string.Format(YOU_NEED_TO_DOWNLOAD_AND_INSTALL_THE_UPDATE_TEXT + TWO_LINES +
                                          UPDATE_THE_APP_BY_USB, this.clientVersionString, string.Empty),
                            CANNOT_UPDATE_TEXT, MessageBoxButtons.OK, null, result => { }), null));
            }

            // Shared tail for every outcome except the compatible one. It records the server
            // version with the App id and builds the instruction with the server version first and
            // the client version second.
            context.Response.Statuses.Add(CDCommonStatus.AppIdOk,
                new CDCommonStatusValue(new[] { this.serverVersionString, context.Response.AppId }, null, null));
            context.Response.InstructionMessage = GetTakeActionText(string.Format(
                INCOMPATIBILITY_VERSIONS_TEXT, this.serverVersionString, this.clientVersionString));

            context.Response.InstructionHexColor = BLACK_COLOR_HEX_STRING;
            context.Response.ErrorCode = "CCT0100";
            context.Response.SupportUrl = "https://kb.example/ru/3.4/cct0100";
            context.Response.ButtonText = READ_INSTRUCTION_TEXT;
            context.Response.ButtonHexColor = GREEN_COLOR_HEX_STRING;
            context.Response.IsExpectedError = true;
            context.Response.NeedExitFromDiagnostic = true;
            return context;
        }

        /// <summary>
        /// Builds the dialog for a client that must update. Offline, it returns OK-only USB steps.
        /// Online, it uses CheckUpdate's default description when none is passed and reports a
        /// failure if there is still none. Otherwise it returns a Download/Cancel dialog naming
        /// whichever version is older.
        /// </summary>
        private MessageBoxParameters GetMessageBox(bool hasInternetAccess,
            CheckUpdate.SoftwareVersionDescription updateModel)
        {
            if (!hasInternetAccess)
            {
                return new MessageBoxParameters(
                    string.Format(TO_CONNECT_YOU_NEED_TO_DOWNLOAD_TEXT, this.clientVersionString) + TWO_LINES +
                    string.Format(UPDATE_THE_APP_BY_USB, this.serverVersionString),
                    UPDATE_THE_APPLICATION_TEXT, MessageBoxButtons.OK, null, result => { });
            }

            if (updateModel == null)
            {
                updateModel = CheckUpdate.GetVersionDescription();
            }

            if (updateModel == null)
            {
                return new MessageBoxParameters(
                    FAILED_TO_DOWNLOAD_THE_UPDATE_TEXT,
                    UPDATE_THE_APPLICATION_TEXT, MessageBoxButtons.OK, null, result => { });
            }

            // Parsed outside the try, so a malformed server version throws out to the caller
            // instead of being logged here.
            Version serverVersion = new Version(this.serverVersionString);
            string versionType = "The App Server";

            try
            {
                Version clientVersion = new Version(this.clientVersionString);
                if (clientVersion < serverVersion)
                {
                    serverVersion = clientVersion;
                    versionType = "The App";
                }
            }
            catch (Exception e)
            {
                Log.Write(e, Log.LogType.Warning);
            }

            // {0} is the older version chosen above and {1} the version of the update being
            // offered.
            return new MessageBoxParameters
            {
                Message = string.Format(versionType + " " +
                                        OLD_VERSION_TEXT,
                    serverVersion, updateModel.Version),
                Caption = CANNOT_CONNECT_TEXT,
                Buttons = MessageBoxButtons.YesNo,
                ButtonText = new[] { DOWNLOAD_TEXT, CANCEL_TEXT },
                Callback = dialogResult =>
                {
                    switch (dialogResult)
                    {
                        case DialogResult.Yes:
                            // If RunUpdate returns false, a separate failure box is shown through
                            // FormStack.InvokeIfNeeded; a true result needs nothing more.
                            if (!CheckUpdate.RunUpdate(updateModel))
                            {
                                FormStack.InvokeIfNeeded(() =>
                                {
                                    MessageBox.Show(
                                        FAILED_UPDATE_TEXT,
                                        UPDATE_APP_TEXT, MessageBoxButtons.OK, result => { });
                                }, false);
                            }

                            break;
                        case DialogResult.No:
                            break;
                        default:
                            // Any result other than Yes or No is only logged as a warning.
                            Log.Write($"Unknown DialogResult '{dialogResult}'!", Log.LogType.Warning);
                            break;
                    }
                }
            };
        }

        /// <summary>
        /// Builds the later-configuration dialog. Both texts are prepared up front from the last
        /// stored server version, which is empty in the text when none is stored. A Download/Cancel
        /// dialog is returned when an update description is available, passed in or fetched;
        /// otherwise an OK-only dialog with manual USB steps is returned.
        /// </summary>
        private MessageBoxParameters CreateDialogWithUpdate(CheckUpdate.SoftwareVersionDescription updateModel,
            string title, string mainMessage)
        {
            var lastServerVersionString = DataStorage.LastServerVersion?.ToString();
            string modalMessage = mainMessage + TWO_LINES +
                                  string.Format(
                                      LR.Get("You need to download and install version (v{0})."),
                                      lastServerVersionString);
            string noUpdateToServerMessage = mainMessage + TWO_LINES +
                                             string.Format(
                                                 LR.Get(
                                                     "Go to website <b>Alnotor → then navigate to Support → Downloads → version v{0}.</b> Download the APK to your PC → then transfer the APK to your device using a USB cable → <b>install the client on your device.</b>"),
                                                 lastServerVersionString);

            var modelVersion = updateModel ??
                               CheckUpdate.GetVersionDescription();
            if (modelVersion != null)
            {
                var messageBoxParameters = new MessageBoxParameters();
                messageBoxParameters.Caption = title;
                messageBoxParameters.Message = modalMessage;
                messageBoxParameters.Buttons = MessageBoxButtons.YesNo;
                messageBoxParameters.ButtonText = new[] { DOWNLOAD_TEXT, CANCEL_TEXT };
                messageBoxParameters.Callback = dialogResult =>
                {
                    switch (dialogResult)
                    {
                        case DialogResult.Yes:
                            // The result of RunUpdate is not checked here, so a failed download
                            // shows no message.
                            CheckUpdate.RunUpdate(modelVersion);
                            break;
                        case DialogResult.No:
                            break;
                        default:
                            // Unexpected results are logged to file only.
                            Log.Write($"Unexpected DialogResult '{dialogResult}'!", Log.LogType.FileOnly);
                            break;
                    }
                };
                return messageBoxParameters;
            }
            else
            {
                var messageBoxParameters = new MessageBoxParameters();
                messageBoxParameters.Caption = title;
                messageBoxParameters.Message = noUpdateToServerMessage;
                messageBoxParameters.Buttons = MessageBoxButtons.OK;
                messageBoxParameters.ButtonText = new[] { CDChainResponsibilityBase.OK_TEXT };
                messageBoxParameters.Callback = dialogResult => { };
                return messageBoxParameters;
            }
        }
    }
}
