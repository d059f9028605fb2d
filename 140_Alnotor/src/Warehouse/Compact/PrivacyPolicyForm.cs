/*
 * Shows a privacy policy in a WebView, trying to download the page over HTTP and falling back to a
 * text resource embedded in the assembly. Initialize builds the layout from the shared preference
 * "privacyPolicyAccepted": Cancel and Accept buttons while it is false, only a Back button once it
 * is true, all hidden at first. Fill runs on a worker thread: GetPolicyFromSite returns the page
 * HTML or an empty string, contentRegex cuts out the first page-parser-content div, and
 * SetPrivacyPolicy wraps it in htmlBody, loads it on the UI thread and then reveals the buttons.
 * Accept stores the preference and raises OnAccept, Cancel or Back raises OnCancel, and hardware
 * back keys close the form.
 */
using System;
using System.Net.Http;
using System.Text.RegularExpressions;

using Android.Content;
using Android.Graphics;
using Android.Preferences;
using Android.Views;
using Android.Webkit;
using Android.Widget;

using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse.Compact {
    public class PrivacyPolicyForm : CompactForms.FormControl {
        /// <summary>
        /// Address downloaded by GetPolicyFromSite; like the other strings here it is passed
        /// through LR.Get before use.
        /// </summary>
        private static readonly string URL = LR.Get("https://www.policyhost.example/appspolicy/");
        /// <summary>
        /// Manifest resource name that SetOfflinePrivacyPolicy opens when the download gives
        /// nothing usable.
        /// </summary>
        private static readonly string policyResourceName = LR.Get("Alnotor.Warehouse.Compact.Resources.EnglishPolicy.txt");
        /// <summary>
        /// One static HttpClient shared by every instance of the form and every Fill call.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();
        /// <summary>
        /// The lazy [\S\s]*? spans line breaks and stops at the first closing div tag after the
        /// opening one, so the match ends at the first nested div that closes.
        /// </summary>
        private static readonly Regex contentRegex = new Regex("<div\\s+class=\"page-parser-content\">[\\S\\s]*?<\\/div>");
        /// <summary>
        /// Only this template is parsed by string.Format, so braces inside the inserted policy HTML
        /// need no escaping; the meta tag declares UTF-8 for the WebView.
        /// </summary>
        private const string htmlBody = "<html>" +
                                        "<head>" +
                                        "<meta charset=\"utf-8\">" +
                                        "</head>" +
                                        "<body>" +
                                        "{0}" +
                                        "</body>" +
                                        "</html>";

        private WebView webView;
        /// <summary>
        /// Null until SetPrivacyPolicy first runs; SetOfflinePrivacyPolicy acts only while it is
        /// null, so the embedded copy never replaces a page that has already been shown.
        /// </summary>
        private string webViewContent;

        /// <summary>
        /// Assigned only when the policy has not been accepted yet, so it stays null in the
        /// Back-only layout.
        /// </summary>
        private Button acceptButton;
        private Button cancelButton;

        public override bool NeedScanButton {
            get {
                return false;
            }
        }

        public PrivacyPolicyForm(Context context) : base(context) {
        }

        protected override string GetTitle() {
            return LR.Get("Privacy policy");
        }

        protected override void Initialize() {
            base.Initialize();

            // The cast drops any fraction of the style value, giving whole pixels.
            var mainVerticalSpacing = (int)FormStyle.CurrentStyle.MainVerticalSpacing;

            var layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            layoutParams.SetMargins(0, mainVerticalSpacing, 0, 0);

            var mainLayout = new LinearLayout(base.Context) {
                LayoutParameters = layoutParams,
                Orientation = Android.Widget.Orientation.Vertical,
            };
            mainLayout.SetVerticalGravity(GravityFlags.Top);
            mainLayout.SetHorizontalGravity(GravityFlags.CenterHorizontal);

            // Weight 8 here against weight 2 on the button row decides how the two parts of the
            // vertical layout share any extra height.
            webView = new WebView(base.Context) {
                Id = Common.GetNextId(),
                LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent, 8),
                Visibility = ViewStates.Visible
            };

            mainLayout.AddView(webView);

            // Reads the flag that AcceptButton_Click writes; the default false means a first run
            // shows Cancel and Accept.
            var isAppAlredyUsed = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).GetBoolean("privacyPolicyAccepted", false);
            if(!isAppAlredyUsed) {

                // Cancel gets weight 2 and Accept weight 3, so Accept takes the larger share of
                // the row's spare width.
                var buttonLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent, 2);
                var mainSpacing = (int)FormStyle.CurrentStyle.MainHorizSpacing;
                var normalVerticalSpacing = (int)FormStyle.CurrentStyle.ElementsNormalVerticalSpacing;
                buttonLayoutParams.SetMargins(mainSpacing, normalVerticalSpacing, mainSpacing, mainVerticalSpacing);

                var buttonLayoutParamsAccept = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent, 3);
                var normalHorizontalSpacing = FormStyle.CurrentStyle.MainHorizSpacing;
                var normalVertical = FormStyle.CurrentStyle.ElementsNormalVerticalSpacing;
                buttonLayoutParamsAccept.SetMargins(mainSpacing, normalVerticalSpacing, mainSpacing, mainVerticalSpacing);

                float density = Common.Context.Resources.DisplayMetrics.Density;
                // Converts 60 dp to pixels; for example, density 2.0 gives a minimum height of 120
                // px.
                var buttonMinHeight = (int)(60 * density);

                cancelButton = new Button(base.Context);
                cancelButton.LayoutParameters = buttonLayoutParams;
                cancelButton.Id = Common.GetNextId();
                cancelButton.Text = LR.Get("Cancel");
                // Kept hidden until SetPrivacyPolicy has loaded some text, so no choice can be
                // made over an empty page.
                cancelButton.Visibility = ViewStates.Gone;
                cancelButton.Click += CancelButton_Click;
                cancelButton.SetMinimumHeight(buttonMinHeight);

                acceptButton = new Button(base.Context);
                acceptButton.LayoutParameters = buttonLayoutParamsAccept;
                acceptButton.Id = Common.GetNextId();
                acceptButton.Text = LR.Get("Accept");
                acceptButton.Visibility = ViewStates.Gone;
                acceptButton.Click += AcceptButton_Click;
                acceptButton.SetMinimumHeight(buttonMinHeight);

                var buttonLayout = new LinearLayout(base.Context) {
                    LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent, 2) { Gravity = GravityFlags.CenterHorizontal },
                    Orientation = Android.Widget.Orientation.Horizontal
                };
                buttonLayout.AddView(cancelButton);
                buttonLayout.AddView(acceptButton);

                mainLayout.AddView(buttonLayout);
            }
            else {
                // Previously accepted branch: only one button, labelled Back but wired to
                // CancelButton_Click, so pressing it raises OnCancel.
                var buttonLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent, 2);
                var mainSpacing = (int)FormStyle.CurrentStyle.MainHorizSpacing;
                var normalVerticalSpacing = (int)FormStyle.CurrentStyle.ElementsNormalVerticalSpacing;
                buttonLayoutParams.SetMargins(mainSpacing, normalVerticalSpacing, mainSpacing, mainVerticalSpacing);

                float density = Common.Context.Resources.DisplayMetrics.Density;
                var buttonMinHeight = (int)(60 * density);

                cancelButton = new Button(base.Context);
                cancelButton.LayoutParameters = buttonLayoutParams;
                cancelButton.Id = Common.GetNextId();
                cancelButton.Text = LR.Get("Back");
                cancelButton.Visibility = ViewStates.Gone;
                cancelButton.Click += CancelButton_Click;
                cancelButton.SetMinimumHeight(buttonMinHeight);

                var buttonLayout = new LinearLayout(base.Context) {
                    LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent, 2) { Gravity = GravityFlags.CenterHorizontal },
                    Orientation = Android.Widget.Orientation.Horizontal
                };
                buttonLayout.AddView(cancelButton);

                mainLayout.AddView(buttonLayout);

            }

            AddView(mainLayout);

            // Fill runs on Initialize, on show and on restore, so the page may be downloaded
            // several times. Each download runs on a worker thread and waits up to five seconds.
            System.Threading.Tasks.Task.Run(() => Fill());
        }

        public override void UpdateOnShow() {
            base.UpdateOnShow();
            // A fresh download each time the form is shown, on a worker thread so the UI thread is
            // not blocked.
            System.Threading.Tasks.Task.Run(() => Fill());
        }

        public override void UpdateOnRestore(FormControl childForm) {
            base.UpdateOnRestore(childForm);
            System.Threading.Tasks.Task.Run(() => Fill());
        }

        public override bool DispatchKeyEvent(KeyEvent e) {
            if(e.Action == KeyEventActions.Down) {
                // Only key-down events count; Back, Escape or the configured FormOptions.EscapeKey
                // close the form directly, without raising OnCancel.
                if(e.KeyCode == Keycode.Back || e.KeyCode == Keycode.Escape || e.KeyCode == FormOptions.EscapeKey) {
                    base.Close();
                    return true;
                }
            }

            return base.DispatchKeyEvent(e);
        }

        public event CancelEventHandler OnCancel;

        private void Cancel() {
            // Raised with a new CancelEventArgs; with no subscribers nothing happens.
            if(OnCancel != null)
                OnCancel(this, new CancelEventArgs());
        }

        public event CancelEventHandler OnAccept;

        private void Accept() {
            if(OnAccept != null)
                OnAccept(this, new CancelEventArgs());
        }

        private void CancelButton_Click(object sender, EventArgs e) {
            Cancel();
        }

        private void AcceptButton_Click(object sender, EventArgs e) {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
            var editor = prefs.Edit();
            editor.PutBoolean("privacyPolicyAccepted", true);
            // Commit writes the flag synchronously before OnAccept fires, so handlers and later
            // Initialize calls already see it as true.
            editor.Commit();

            Accept();
        }

        /// <summary>
        /// Both an empty download (timeout, network failure) and a page without the content div
        /// fall back to the embedded copy.
        /// </summary>
        private void Fill() {
            var policyText = GetPolicyFromSite();
            if(string.IsNullOrEmpty(policyText)) {
                SetOfflinePrivacyPolicy();
                return;
            }

            var matches = contentRegex.Matches(policyText);
            if(matches.Count > 0) {
                var match = matches[0];
                SetPrivacyPolicy(match.Value);
            }
            else {
                SetOfflinePrivacyPolicy();
            }
        }

        private string GetPolicyFromSite() {
            // Stays empty unless the task below assigns it before the wait ends.
            string htmlText = string.Empty;

            try {
                var task = new System.Threading.Tasks.Task(() => {
                    var response = httpClient.GetAsync(URL).Result;
                    var result = response.Content.ReadAsStringAsync();
                    htmlText = result.Result;
                });

                task.Start();
                // Waits at most 5000 ms and does not check whether the task finished; htmlText is
                // returned as it is then, and a later assignment by the task cannot change the
                // returned string.
                task.Wait(5000);
            }
            catch(Java.Net.UnknownHostException) {
            }
            catch(Exception ex) {
                // A failure raised through Wait is logged and the method returns whatever htmlText
                // holds, normally the empty string.
                Log.Write(LR.Get("Error receiving the text of the privacy policy from the site. The offline version is used."), ex, Log.LogType.All);
            }

            return htmlText;
        }

        private void SetOfflinePrivacyPolicy() {
            // Reached only while nothing is loaded yet; the resource is read whole, and if it has
            // no content div the full text is used as the body.
            if(webViewContent == null) {
                using(var stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(policyResourceName))
                using(var reader = new System.IO.StreamReader(stream)) {
                    var offlinePolicyText = reader.ReadToEnd();

                    var matches = contentRegex.Matches(offlinePolicyText);
                    if(matches.Count > 0) {
                        var match = matches[0];
                        SetPrivacyPolicy(match.Value);
                    }
                    else {
                        SetPrivacyPolicy(offlinePolicyText);
                    }
                }
            }
        }

        private void SetPrivacyPolicy(string match) {
            // Adds an h3 heading before the extracted content and keeps the finished page in
            // webViewContent for the null check in SetOfflinePrivacyPolicy.
            webViewContent = string.Format(htmlBody, "<p><h3>" + LR.Get("Privacy policy") + "</h3></p>" + match);

            SetWebViewHtml(webViewContent);

            // Buttons are revealed only after the HTML has been handed over, on every successful
            // SetPrivacyPolicy call.
            SetVisibleCancelButton();
            SetVisibleAcceptButton();
        }

        private void SetWebViewHtml(string html) {
            // Fill calls this from a worker thread, so the WebView update goes through
            // FormStack.InvokeIfNeeded; the null base URL leaves relative links unresolved.
            FormStack.InvokeIfNeeded(() => {
                webView.Settings.DefaultTextEncodingName = "utf-8";
                webView.LoadDataWithBaseURL(null, html, "text/html", "utf-8", null);
            }, false);
        }

        private void SetVisibleAcceptButton() {
            ((Android.App.Activity)Context).RunOnUiThread(() => {
                // Null check needed because acceptButton exists only in the not-yet-accepted
                // layout; the visibility check skips a change that is already in place.
                if((acceptButton != null) && acceptButton.Visibility != ViewStates.Visible) {
                    acceptButton.Visibility = ViewStates.Visible;
                }
            });
        }

        private void SetVisibleCancelButton() {
            ((Android.App.Activity)Context).RunOnUiThread(() => {
                // The Back and Cancel variants both use this field, so it is set in both layouts.
                if((cancelButton != null) && cancelButton.Visibility != ViewStates.Visible) {
                    cancelButton.Visibility = ViewStates.Visible;
                }
            });
        }
    }
}
