/*
 * Guides the user to a support page after a diagnostic problem. Initialize stores the context,
 * page address, network flag, fatal-error flag and two callbacks, and must run before Assist.
 * Assist then picks a route: for a fatal error it asks CrashDetector for permission to send user
 * data and continues in one of two callbacks; otherwise it opens the page in a browser when there
 * is network, or shows a dialog with the address as a QR code when there is none. For a fatal
 * error the dialog also carries a ticket ID field, filled once CrashDetector reports the ID of the
 * sent logs. With network, the dialog also carries an 'Open in browser' button, and opening the
 * browser raises _qrCodeDialogDismiss to close the dialog.
 */
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Android.Content;
using Android.Graphics;
using System;
using Android.Widget;
using Alnotor.Warehouse.Compact.CrashDetect;
using Alnotor.CompactForms;
using Android.Views;
using Android.OS;
using Android.Net;
using Android.Util;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDCommonView
{
    /// <summary>
    /// State is kept between Initialize and the permission callbacks, and the last ticket ID
    /// survives across calls to Assist on the same instance.
    /// </summary>
    class CDProblemAssistant
    {
        /// <summary>
        /// Holds the close handler of the QR dialog that was shown; OpenBrowser raises it so a
        /// dialog still on screen is dismissed when the browser is opened.
        /// </summary>
        event Action _qrCodeDialogDismiss;
        /// <summary>
        /// Ticket ID text of the latest QR dialog built with isFatalError true; it stays null until
        /// such a dialog has been built, and the permission callbacks write into it.
        /// </summary>
        TextView _logArchiveIdTextView;
        Context _context;
        /// <summary>
        /// First non-empty ticket ID received; once it is set, later fatal assists show it and do
        /// not send the logs again.
        /// </summary>
        string _lastTickedId;
        string _siteUrl;
        bool _haveNetwork;
        bool _isFatalError;
        Action _agreeCallback;
        Action _disagreeCallback;

        /// <summary>
        /// Only stores the values; nothing is shown until Assist runs.
        /// </summary>
        public void Initialize(Context context, string url, bool haveNetwork, bool isFatalError, Action crashDetectorAgreeCallback, Action crashDetectorDisagreeCallback)
        {
            _context = context;
            _siteUrl = url;
            _haveNetwork = haveNetwork;
            _isFatalError = isFatalError;
            _agreeCallback = crashDetectorAgreeCallback;
            _disagreeCallback = crashDetectorDisagreeCallback;
        }
        /// <summary>
        /// In the fatal case the method returns right away, and the dialog appears later from
        /// whichever permission callback CrashDetector calls.
        /// </summary>
        public void Assist()
        {
            if (_isFatalError)
            {
                CrashDetector.GetSendingUserDataPermissionIfNeeded(_context, OnSendingUserDataPermissionReceived, OnSendingUserDataPermissionNotReceived, null);
                return;
            }
            try
            {
                if (_haveNetwork)
                {
                    OpenBrowser(_siteUrl);
                }
                else
                {
                    // The non-fatal QR dialog has no ticket block, and closing it runs the agree
                    // callback.
                    ShowQrCodeView(_siteUrl, _haveNetwork, false, _agreeCallback, _context);
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.File);
                // Any exception escaping the branch above falls back to the QR dialog, so the user
                // still gets the address.
                ShowQrCodeView(_siteUrl, _haveNetwork, false, _agreeCallback, _context);
            }
        }

        /// <summary>
        /// Starts a view intent for the address. The dismiss event is raised before StartActivity
        /// and again on failure, so an open QR dialog is closed either way. Failures are logged and
        /// shown as an error balloon instead of being thrown.
        /// </summary>
        void OpenBrowser(string url)
        {
            try
            {
                Android.Net.Uri uri = Android.Net.Uri.Parse(url);
                Intent intent = new Intent(Intent.ActionView, uri);
                _qrCodeDialogDismiss?.Invoke();
                _context.StartActivity(intent);
            }
            catch (Exception e)
            {
                _qrCodeDialogDismiss?.Invoke();
                Log.Write(e, Log.LogType.All);
                Baloon.ShowErrorAnyway(LR.Get("Open browser error"), 5000);
            }
        }

        /// <summary>
        /// Builds a scrollable white panel sized from the application display. The QR bitmap is a
        /// square whose side is 90% of the display width rounded up, and inner spacing is 3% of
        /// that width; a width of 1080 pixels gives 972 and (int)32.4 = 32 pixels. Parts are
        /// stacked in this order: the title, then the ticket block for a fatal error, then the QR
        /// image, and with network a hint plus an 'Open in browser' button.
        /// </summary>
        View GetQrCodeView(string qrContentString, bool isFatalError, bool haveNetwrok, Context context)
        {
            float buttonTextSize = CDViewHelper.GetButtonTextSize();
            DisplayMetrics metrics = FormStack.ApplicationContext.Resources.DisplayMetrics;
            double qrCodeWidth = metrics.WidthPixels * 0.9;
            int qrWidth = (int)Math.Ceiling(qrCodeWidth);
            int parentPadding = (int)(metrics.WidthPixels * 0.05);
            int innerPadding = (int)(metrics.WidthPixels * 0.03);
            var constraintLayout = new ScrollView(context);
            var constraintLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, LinearLayout.LayoutParams.FillParent);
            constraintLayout.LayoutParameters = constraintLayoutParams;
            var parentStackLayout = new LinearLayout(context);
            constraintLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, LinearLayout.LayoutParams.FillParent);
            parentStackLayout.LayoutParameters = constraintLayoutParams;
            parentStackLayout.Orientation = Orientation.Vertical;
            parentStackLayout.LayoutParameters = constraintLayoutParams;
            parentStackLayout.SetBackgroundColor(Color.White);
            parentStackLayout.SetPadding(innerPadding, 0, innerPadding, innerPadding);
            TextView titleMessage = new TextView(context);
            constraintLayoutParams = new LinearLayout.LayoutParams
                (
                    LinearLayout.LayoutParams.FillParent,
                    LinearLayout.LayoutParams.WrapContent
                );
            constraintLayoutParams.SetMargins(innerPadding, innerPadding, innerPadding, innerPadding);
            titleMessage.SetTextColor(Color.Black);
            titleMessage.LayoutParameters = constraintLayoutParams;
            titleMessage.SetTextSize(ComplexUnitType.Sp, buttonTextSize);
            titleMessage.Text = LR.Get("Scan or photo the QR with your smartphone");
            titleMessage.TextAlignment = TextAlignment.Center;
            CDViewHelper.HighlightTextView(titleMessage);
            parentStackLayout.AddView(titleMessage);
            var ticketIdParentStackLayout = new LinearLayout(context);
            ticketIdParentStackLayout.Orientation = Orientation.Vertical;
            constraintLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, LinearLayout.LayoutParams.WrapContent);
            constraintLayoutParams.SetMargins(innerPadding, 0, innerPadding, innerPadding);
            ticketIdParentStackLayout.LayoutParameters = constraintLayoutParams;
            // The ticket text starts as a dash and is remembered in _logArchiveIdTextView, so the
            // permission callbacks can update it after the dialog is shown.
            if (isFatalError)
            {
                TextView logArchiveIdLabel = new TextView(context);
                constraintLayoutParams = new LinearLayout.LayoutParams
                    (
                        LinearLayout.LayoutParams.FillParent,
                        LinearLayout.LayoutParams.WrapContent
                    );
                logArchiveIdLabel.SetTextColor(Color.Black);
                logArchiveIdLabel.LayoutParameters = constraintLayoutParams;
                logArchiveIdLabel.SetTextSize(ComplexUnitType.Sp, buttonTextSize);
                logArchiveIdLabel.Text = "Ticket ID:";
                logArchiveIdLabel.TextAlignment = TextAlignment.Center;
                CDViewHelper.HighlightTextView(logArchiveIdLabel);
                ticketIdParentStackLayout.AddView(logArchiveIdLabel);
                TextView logArchiveIdTextView = new TextView(context);
                constraintLayoutParams = new LinearLayout.LayoutParams
                    (
                        LinearLayout.LayoutParams.FillParent,
                        LinearLayout.LayoutParams.WrapContent
                    );
                logArchiveIdTextView.LayoutParameters = constraintLayoutParams;
                logArchiveIdTextView.SetTextSize(ComplexUnitType.Sp, buttonTextSize);
                logArchiveIdTextView.TextAlignment = TextAlignment.Center;
                logArchiveIdTextView.SetTextColor(Color.ParseColor("#3B88F7"));
                logArchiveIdTextView.SetBackgroundColor(Color.Transparent);
                logArchiveIdTextView.Text = "-";
                CDViewHelper.HighlightTextView(logArchiveIdTextView);
                _logArchiveIdTextView = logArchiveIdTextView;
                ticketIdParentStackLayout.AddView(logArchiveIdTextView);
                parentStackLayout.AddView(ticketIdParentStackLayout);
            }
            constraintLayoutParams = new LinearLayout.LayoutParams
                (
                    LinearLayout.LayoutParams.WrapContent,
                    LinearLayout.LayoutParams.WrapContent
                );
            constraintLayoutParams.Gravity = GravityFlags.Center;
            ImageView qrCodeImage = new ImageView(context);
            qrCodeImage.LayoutParameters = constraintLayoutParams;
            // The QR code encodes the same string that the browser button opens.
            var bmpQrcode = CDViewHelper.CreateQrCodeFromString(qrContentString, qrWidth, qrWidth);
            qrCodeImage.SetImageBitmap(bmpQrcode);
            parentStackLayout.AddView(qrCodeImage);
            if (haveNetwrok)
            {
                TextView etaTextView = new TextView(context);
                constraintLayoutParams = new LinearLayout.LayoutParams
                    (
                        LinearLayout.LayoutParams.WrapContent,
                        LinearLayout.LayoutParams.WrapContent
                    );
                constraintLayoutParams.Gravity = GravityFlags.Center;
                constraintLayoutParams.SetMargins(0, innerPadding, 0, 0);
                etaTextView.SetTextColor(Color.Black);
                etaTextView.LayoutParameters = constraintLayoutParams;
                etaTextView.SetTextSize(ComplexUnitType.Sp, buttonTextSize);
                etaTextView.Text = LR.Get("Submit a technical support request");
                etaTextView.TextAlignment = TextAlignment.Center;
                CDViewHelper.HighlightTextView(etaTextView);
                parentStackLayout.AddView(etaTextView);
                Button goButton = new Button(context);
                goButton.SetTextColor(Color.ParseColor("#3B88F7"));
                goButton.SetAllCaps(false);
                goButton.Text = LR.Get("Open in browser");
                goButton.SetTextSize(ComplexUnitType.Sp, buttonTextSize);
                goButton.TextAlignment = TextAlignment.Center;
                goButton.SetPadding(innerPadding, innerPadding, innerPadding, innerPadding);
                constraintLayoutParams = new LinearLayout.LayoutParams
                    (
                        LinearLayout.LayoutParams.FillParent,
                        LinearLayout.LayoutParams.WrapContent
                    );
                constraintLayoutParams.Gravity = GravityFlags.CenterHorizontal;
                constraintLayoutParams.SetMargins(innerPadding, innerPadding, innerPadding, innerPadding);
                goButton.LayoutParameters = constraintLayoutParams;
                goButton.SetBackgroundColor(Color.ParseColor("#D8E7FD"));
                // Opening the browser from here also raises _qrCodeDialogDismiss, which closes
                // this dialog.
                goButton.Click += (sender, args) =>
                {
                    OpenBrowser(qrContentString);
                };
                CDViewHelper.HighlightTextView(goButton);
                parentStackLayout.AddView(goButton);
            }
            constraintLayout.AddView(parentStackLayout);
            return constraintLayout;
        }
        /// <summary>
        /// A null context falls back to the one given to Initialize. dismissAction runs whenever
        /// the dialog is dismissed, whether by the user or through _qrCodeDialogDismiss.
        /// </summary>
        void ShowQrCodeView(string url, bool haveNetwork, bool isFatalError, Action dismissAction, Context context)
        {
            if (context == null)
            {
                context = _context;
            }
            var qrCodeView = GetQrCodeView(url, isFatalError, haveNetwork, context);

            AlertDialog alertDialog = new AlertDialog.Builder(context).SetView(qrCodeView).Create();

            void OnDismissEvent(object obj, EventArgs sender)
            {
                dismissAction?.Invoke();
            }
            // Unsubscribes itself before dismissing, so raising the event closes this dialog only
            // once.
            void OnCloseEvent()
            {
                _qrCodeDialogDismiss -= OnCloseEvent;
                alertDialog.Dismiss();
            }

            _qrCodeDialogDismiss -= OnCloseEvent;
            _qrCodeDialogDismiss += OnCloseEvent;

            alertDialog.DismissEvent += OnDismissEvent;
            alertDialog.Show();
        }

        /// <summary>
        /// The dialog has to be shown first, because ShowQrCodeView creates the ticket text view
        /// that the next line writes to. It uses the context of the current form, and closing the
        /// dialog runs the disagree callback.
        /// </summary>
        void OnSendingUserDataPermissionNotReceived()
        {
            ShowQrCodeView(_siteUrl, _haveNetwork,true,_disagreeCallback,FormStack.Current.Context);
            _logArchiveIdTextView.Text = LR.Get("No Ticket ID as logs were not sent.");
        }
        /// <summary>
        /// Shows the fatal-error dialog wired to the agree callback, then fills the ticket field. A
        /// cached ID is shown directly; otherwise the ID is requested by sending the logs.
        /// </summary>
        void OnSendingUserDataPermissionReceived()
        {   
            ShowQrCodeView(_siteUrl, _haveNetwork, true, _agreeCallback, FormStack.Current.Context);
            _logArchiveIdTextView.Text = LR.Get("Receiving a Ticket ID...");
            
            if (string.IsNullOrEmpty(_lastTickedId))
            {
                // Detaches itself on its first call. A non-empty ID is shown and cached, while an
                // empty one shows the not-sent message. It writes to whatever ticket view the
                // field holds when it runs, and logs its own exceptions.
                void OnLogArchiveIdReceived(string logId)
                {
                    try
                    {
                        CrashDetector.LogArchiveIdReceived -= OnLogArchiveIdReceived;
                        if(!string.IsNullOrEmpty(logId))
                        {
                            _logArchiveIdTextView.Text = logId;
                            _lastTickedId = logId;
                        }
                        else
                        {
                            _logArchiveIdTextView.Text = LR.Get("No Ticket ID as logs were not sent.");
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Write(ex, Log.LogType.All);
                    }
                }
                // The handler is attached before SendLogsIfPossible is called, so an ID reported
                // during that call is still handled.
                CrashDetector.LogArchiveIdReceived -= OnLogArchiveIdReceived;
                CrashDetector.LogArchiveIdReceived += OnLogArchiveIdReceived;
                CrashDetector.SendLogsIfPossible(_context, null, null, null, null);
            }
            else
            {
                _logArchiveIdTextView.Text = _lastTickedId;
            }
        }
    }
}
