/*
 * Turns one kind of external connection error into a diagnostic response that offers either to
 * start an already installed companion application or to install it. As a link in the diagnostic
 * chain, Handle passes the context on unchanged unless the request's external error message
 * contains the localized "another product" text. Once it matches, it fills the response and
 * returns without forwarding, so later handlers never see the context. The outcome is stored as a
 * status entry keyed by CDCommonStatus, whose value holds either a deferred launch action or
 * dialog parameters built by GetMessageBox. Every matched path sets the same error code, support
 * link and fatal flags.
 */
using System;
using Alnotor.Infrastructure;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact.Utils;
using Android.Content;
using DS = Alnotor.Warehouse.Utils.DataStorage;
using Alnotor.Warehouse.Compact.Forms.ConnectionDiagnostic;
using Alnotor.Warehouse.Compact.Forms.ConnectionDiagnostic.CDCommon.CDCommonModel;
using Alnotor.Warehouse.Compact.Forms.ConnectionDiagnostic.CDLocal;
using Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDCommonStatus;
using Android.Content.PM;
using LogType = Alnotor.Log.LogType;

namespace Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDCommonMiddlewares
{
    class AnotherApplicationCDMiddleware : CDChainResponsibilityBase
    {
        /// <summary>
        /// Localized once, when the type is first used; it is both the text searched for in the
        /// incoming error message and the start of the instruction shown to the user.
        /// </summary>
        static readonly string ANOTHER_APP_ERROR_TEXT = LR.Get("Attempt to connect to the database of another product based on ZalvaVik");
        static readonly string INSTALL_APP_TEXT = LR.Get("Please, install the required application.");
        static readonly string INSTALL_APP_OFFLINE_TEXT = LR.Get("You need to install a App for such an application\r\n\r\n"
            + "Go to website <b>Alnotor → then navigate to Support → Downloads → version {0}.</b> Download the APK to your PC → then transfer the APK to your device using a USB cable → <b>install the client on your device.</b>");
        static readonly string INSTALL_THE_APPLICATION_TEXT = LR.Get("Install the Application");
        static readonly string DOWNLOAD_TEXT = LR.Get("DOWNLOAD");
        static readonly string CANCEL_TEXT = LR.Get("CANCEL");
        static readonly string OK_TEXT = LR.Get("OK");
        static readonly string UPDATE_THE_APPLICATION_TEXT = LR.Get("Update the App");
        static readonly string FAILED_UPDATE_TEXT = LR.Get("Failed to download the update!");

        public override CDContext Handle(CDContext context)
        {
            // A null or empty message has nothing to match, so the context goes straight to the
            // next handler.
            string errorMessage = context.Request.ExternalErrorMessage;
            if (string.IsNullOrEmpty(errorMessage))
            {
                return base.Handle(context);
            }

            if (!errorMessage.Contains(LR.Get(ANOTHER_APP_ERROR_TEXT)))
            {
                return base.Handle(context);
            }

            context.Response.InstructionMessage = GetTakeActionText(ANOTHER_APP_ERROR_TEXT + ". " + INSTALL_APP_TEXT); 

            string appName = context.Request.App.AppName;
            // The package is looked up by the requested app name together with the running app's
            // version; an empty result leads to the plain install branch below.
            var packageName = Infrastructure.AppsInfo.GetPackageNameByAppName(appName, MainApp.GetVersion());

            ApplicationInfo androidAppInfo;

            Log.Write($"CD AnotherApplication, app = '{context.Request?.App}', appName = '{appName}', version = '{MainApp.GetVersion()}'", LogType.Error);
            Log.Write($"CD AnotherApplication, package = '{packageName}'", LogType.Error);

            if (!string.IsNullOrEmpty(packageName))
            {
                //проверяем наличие приложения и запускаем его
                androidAppInfo = AndroidHelper.FindPackage(packageName);
                // The package is present on the device, so nothing is launched now; a deferred
                // action is stored under RunAnotherApplication for the code that reads the
                // statuses.
                if (androidAppInfo != null)
                {
                    context.Response.Statuses.Add(CDCommonStatus.RunAnotherApplication, new CDCommonStatusValue(null, null, () =>
                    {
                        //запуск приложения
                        Intent intent = AndroidHelper.GetLaunchIntent(androidAppInfo.PackageName);
                        intent.SetAction(Intent.ActionView);

                        // The target URI comes from the response's QR connection string. If
                        // parsing throws, the exception is only logged, uri stays null and no
                        // launch is attempted, which ends in the failure message below.
                        string url = context.Response.App?.QrConnectionString;
                        Log.Write($"RunAnotherApplication: uri = '{url}'", LogType.Error);
                        global::Android.Net.Uri uri = null;
                        bool success = false;
                        try
                        {
                            uri = global::Android.Net.Uri.Parse(url);
                        }
                        catch (Exception ex)
                        {
                            Log.Write(ex, LogType.Always);
                        }
                        if (uri != null)
                        {
                            global::Android.Net.Uri.Builder builder = new global::Android.Net.Uri.Builder().Scheme("zalvavik");
                            builder?.AppendQueryParameter("altip", uri.GetQueryParameter("altip"));
                            builder?.Authority(uri.Authority);
                            builder?.Path(uri.Path);
                            var builtedUri = builder?.Build();
                            if (builtedUri != null)
                            {
                                intent.SetData(builtedUri);
                                intent.PutExtra("QuickLogin", false);
                                FormStack.InvokeIfNeeded(() =>
                                {
                                    success = AndroidHelper.LaunchAppBy(intent);
                                }, false);
                            }
                        }
                        // If the launch succeeded, the current application is closed with
                        // FinishApplication(0); otherwise an OK-only box with the failed-update
                        // text and an empty callback is shown.
                        FormStack.InvokeIfNeeded(() =>
                        {
                            if (!success)
                            {
                                var title = UPDATE_THE_APPLICATION_TEXT;
                                MessageBox.Show(
                                    text: FAILED_UPDATE_TEXT,
                                    header: title,
                                    MessageBoxButtons.OK,
                                    buttonCaptions: null,
                                    (DialogResult dialogResult) =>
                                    {

                                    });
                            }
                            else FormStack.OwnerForm.FinishApplication(0);
                        }, false);
                    }));
                }
                else
                {
                    // Reached when the package name is known but the package is not installed. The
                    // last server version from data storage becomes the status argument, and the
                    // update description is fetched and kept on the response so that the dialog
                    // can offer a download.
                    var lv = DS.LastServerVersion;
                    string version = lv?.ToString();

                    context.Response.UpdateModel = CheckUpdate.GetVersionDescription();

                    // The offline text receives the description's Version.ToString(), or the
                    // literal "x.x.x.x" when no description was returned.
                    context.Response.Statuses.Add(CDCommonStatus.InstallAnotherApplication, new CDCommonStatusValue(new string[] { version }, GetMessageBox(context.Response.UpdateModel, string.Format(INSTALL_APP_OFFLINE_TEXT, context.Response.UpdateModel == null ? "x.x.x.x" : context.Response.UpdateModel.Version.ToString()))));
                }
            }
            else
            {
                // No package name is known for this app. UpdateModel is whatever the response
                // already holds, because this branch does not fetch it; a null model there yields
                // the OK-only box.
                var lv = DS.LastServerVersion;
                string version = lv?.ToString();
                context.Response.Statuses.Add(CDCommonStatus.InstallAnotherApplication, new CDCommonStatusValue(new string[] { version }, GetMessageBox(context.Response.UpdateModel, INSTALL_APP_TEXT)));
            }

            context.Response.InstructionHexColor = BLACK_COLOR_HEX_STRING;
            context.Response.ErrorCode = "CCT0405";
            context.Response.SupportUrl = "https://kb.support.example/ru/3.4/cct0405";
            context.Response.ButtonText = READ_INSTRUCTION_TEXT;
            context.Response.ButtonHexColor = GREEN_COLOR_HEX_STRING;
            context.Response.IsExpectedError = true;
            context.Response.NeedExitFromDiagnostic = true;
            context.Response.IsFatalError = true;

            return context;
        }

        /// <summary>
        /// With an update description, the dialog offers Download and Cancel. Download runs
        /// CheckUpdate.RunUpdate and shows a failure box on the form thread only when that call
        /// returns false. Without a description, the dialog is informational, with one OK button
        /// and a callback that does nothing.
        /// </summary>
        private MessageBoxParameters GetMessageBox(CheckUpdate.SoftwareVersionDescription updateModel, string text)
        {
            MessageBoxParameters messageBox;
            if (updateModel != null)
            {
                messageBox = new MessageBoxParameters(
                text: text,
                header: INSTALL_THE_APPLICATION_TEXT,
                MessageBoxButtons.OKCancel,
                buttonCaptions: new string[] { DOWNLOAD_TEXT, CANCEL_TEXT },
                (DialogResult dialogResult) =>
                {
                    // Any result other than OK, Cancel included, closes the dialog with no further
                    // action.
                    if (dialogResult != DialogResult.OK)
                        return;

                    if (CheckUpdate.RunUpdate(updateModel))
                        return;

                    FormStack.InvokeIfNeeded(() =>
                    {
                        var title = UPDATE_THE_APPLICATION_TEXT;
                        MessageBox.Show(
                            text: FAILED_UPDATE_TEXT,
                            header: title,
                            MessageBoxButtons.OK,
                            buttonCaptions: new string[] { OK_TEXT },
                            (DialogResult result) =>
                            {

                            });
                    }, false);
                });
            }
            else
            {
                messageBox = new MessageBoxParameters(
                text: text,
                header: UPDATE_THE_APPLICATION_TEXT,
                MessageBoxButtons.OK,
                buttonCaptions: new string[] { OK_TEXT },
                (DialogResult dialogResult) =>
                {

                });
            }

            return messageBox;
        }
    }
}
