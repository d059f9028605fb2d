/*
 * Shared base for diagnostic screens built on FormControl. It supplies localized texts and color
 * constants, builds a full-screen waiting view, writes diagnostic responses to the file log,
 * resets result controls to a neutral look and shows message boxes. Message-box parameters live in
 * one field: ShowMessage stores them and ShowLastMessageBox can show the same box again.
 * GetWaitView hands the overlay button it creates to waitViewButton. The waitView field is not
 * assigned in this class; Dispose tears down whatever view tree it holds and clears both fields
 * and the stored message box.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using Alnotor;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact.CrashDetect;
using Alnotor.Warehouse.Compact.Forms.ConnectionDiagnostic.CDLocal;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Point = Android.Graphics.Point;
using View = Android.Views.View;

namespace Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDCommonView
{
    /// <summary>
    /// Holds the state that derived diagnostic forms share; the scan button is switched off here
    /// through NeedScanButton.
    /// </summary>
    public class CDCommonForm : FormControl
    {
        /// <summary>
        /// These texts are looked up through LR.Get once, when the type is first initialized, so
        /// each one keeps the translation current at that moment.
        /// </summary>
        protected static string TRY_AGAIN_TEXT = LR.Get("Try again");
        protected static string DIAGNOSTIC_ABORTED_TEXT = LR.Get("Diagnostics aborted");
        protected static string FIXED_TRY_AGAIN_TEXT = LR.Get("Fixed, try again");
        protected static string CONNECTION_OK_TEXT = LR.Get("Connection OK");
        protected static string EVERYTHING_IS_OK_TEXT = LR.Get("Everything is OK.");
        protected static string DONE_TEXT = LR.Get("Done");
        protected static readonly string ERROR_TEXT = LR.Get("Error");
        protected static string CONTACT_SUPPORT_TEXT = LR.Get("Contact support");
        protected static string READ_INSTRUCTION_FIX_AND_TRY_AGAIN_TEXT = LR.Get("Read instructions, fix it and try again");
        protected static string READ_INSTRUCTION = LR.Get("Read instructions");
        protected static string CANNOT_CONNECT_TEXT = LR.Get("Cannot Connect");
        protected static string CANNOT_UPDATE_TEXT = LR.Get("Cannot Update");
        protected static string INSTALL_THE_APPLICATION_TEXT = LR.Get("Install the Application");
        protected static string DOWNLOAD_TEXT = LR.Get("DOWNLOAD");
        protected static string CANCEL_TEXT = LR.Get("CANCEL");
        protected static string OK_TEXT = LR.Get("OK");
        protected static string ABORTED_TEXT = LR.Get("Aborted");

        /// <summary>
        /// Color values in #RRGGBB form, parsed with Color.ParseColor where they are used; the
        /// orange one colors the abort button of the wait view.
        /// </summary>
        protected const string GREEN_COLOR_HEX_STRING = "#31B465";
        protected const string BLACK_COLOR_HEX_STRING = "#1D1D1D";
        protected const string GRAY_COLOR_HEX_STRING = "#A4A4A4";
        protected const string ORANGE_COLOR_HEX_STRING = "#E97219";
        protected const string RED_COLOR = "#F24052";
        protected const string SEPARATOR = "SEPARATOR";
        protected const string PARAMS_SEPARATOR = "PARAMS_SEP";
        /// <summary>
        /// Placeholder that ResetControlToDefault writes into a text view whose value is not known.
        /// </summary>
        protected const string UNKNOWN_VALUE_TEXT = "-";
        protected const string FATAL_ERROR_CODE = "CCT9999";

        protected bool _haveNetwork;

        /// <summary>
        /// Not assigned in this class; Dispose releases its whole view tree recursively and then
        /// sets it to null.
        /// </summary>
        protected LinearLayout waitView;
        /// <summary>
        /// Set by GetWaitView to the transparent overlay button that receives the taps; Dispose
        /// only drops the reference.
        /// </summary>
        protected Button waitViewButton;

        protected bool allOk;

        protected ButtonClickState currentState;

        /// <summary>
        /// Drawable that ResetControlToDefault puts back on a check box.
        /// </summary>
        protected Drawable btnDefaultDraw;

        /// <summary>
        /// Last message box requested through ShowMessage, kept so ShowLastMessageBox can show it
        /// again; null until the first request and after Dispose.
        /// </summary>
        private MessageBoxParameters _lastMessageBoxParameters;
        public CDCommonForm(Context context) : base(context)
        {
            
        }
        public override bool NeedScanButton => false;

        /// <summary>
        /// Builds a vertical screen but neither attaches nor stores it: an indeterminate progress
        /// bar fills the top, and below it sits a band 20% of the display height holding a row 10%
        /// high with an orange 'Abort diagnostics' button. The orange button has no handler of its
        /// own, so taps on that row reach onClick only through a transparent button laid over the
        /// whole row.
        /// </summary>
        protected LinearLayout GetWaitView(EventHandler onClick)
        {
            LinearLayout constraintWaitView = new LinearLayout(Context);
            var constraintWaitLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, LinearLayout.LayoutParams.FillParent)
            {
                LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr
            };
            constraintWaitLayoutParams.Weight = 100;
            constraintWaitView.LayoutParameters = constraintWaitLayoutParams;
            constraintWaitView.Orientation = Orientation.Vertical;
            constraintWaitView.SetBackgroundColor(Color.ParseColor("#F7F7F7"));

            var waitProgressBar = new ProgressBar(Context);
            // Height 0 with weight 1 makes the progress bar take whatever height the fixed-size
            // band below leaves, since it is the only weighted child of the root.
            var waitProgressBarLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, 0, 1)
            {
                LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr
            };
            waitProgressBar.LayoutParameters = waitProgressBarLayoutParams;
            waitProgressBar.Indeterminate = true;
            waitProgressBar.IndeterminateDrawable.SetColorFilter(Color.ParseColor("#DFDFDF"), PorterDuff.Mode.SrcIn);


            var constraintWaitStackLayout = new LinearLayout(Context);
            // The band is fixed at 20% of the display height; on a display 1920 pixels tall that
            // is (int)(1920 * 0.2) = 384 pixels.
            var constraintWaitStackLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, (int)(Resources.DisplayMetrics.HeightPixels * 0.2f))
            {
                LayoutDirection = LR.IsUIRTL ? Android.Views.LayoutDirection.Rtl : Android.Views.LayoutDirection.Ltr
            };
            constraintWaitStackLayout.LayoutParameters = constraintWaitStackLayoutParams;
            constraintWaitStackLayout.Orientation = Orientation.Vertical;
            constraintWaitStackLayout.SetBackgroundColor(Color.Transparent);
            constraintWaitStackLayout.SetPadding(0, 0, 0, 0);

            var restartButtonLayout = new RelativeLayout(Context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, (int)(Resources.DisplayMetrics.HeightPixels * 0.1f))
            };
            var restartButton = new Button(Context);
            restartButton.Text = LR.Get("Abort diagnostics");
            restartButton.SetTextSize(ComplexUnitType.Sp, CDViewHelper.GetButtonTextSize());
            restartButton.SetAllCaps(false);
            restartButton.SetTextColor(Color.White);

            GradientDrawable gd = new GradientDrawable();
            gd.SetShape(ShapeType.Rectangle);
            gd.SetColor(Color.ParseColor(ORANGE_COLOR_HEX_STRING));
            // 15 dp converted to pixels for the current density; at a density of 2 the corners get
            // a 30-pixel radius.
            float cornerRadius = TypedValue.ApplyDimension(ComplexUnitType.Dip, 15, Resources.DisplayMetrics);
            gd.SetCornerRadius(cornerRadius);
            restartButton.Background = gd;

            // The button is 85% of the display width and 10% of its height; a 1080 x 1920 display
            // gives 918 x 192 pixels, centred at the bottom of its row.
            var restartButtonLayoutParams = new RelativeLayout.LayoutParams((int)(Resources.DisplayMetrics.WidthPixels * 0.85f), (int)(Resources.DisplayMetrics.HeightPixels * 0.1f));
            restartButtonLayoutParams.AddRule(LayoutRules.CenterHorizontal);
            restartButtonLayoutParams.AddRule(LayoutRules.AlignParentBottom);

            // Transparent, text-less button sized to the whole row and added after the orange
            // button, so it is drawn on top and catches every tap in the row.
            var invisibleButton = new Button(Context)
            {
                Text = string.Empty
            };
            invisibleButton.SetBackgroundColor(Color.Transparent);

            var invisibleButtonLayoutParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.FillParent, RelativeLayout.LayoutParams.FillParent);
            invisibleButtonLayoutParams.AddRule(LayoutRules.AlignParentBottom);

            invisibleButton.Click -= onClick;
            invisibleButton.Click += onClick;

            restartButtonLayout.AddView(restartButton, restartButtonLayoutParams);
            restartButtonLayout.AddView(invisibleButton, invisibleButtonLayoutParams);

            View view = new View(Context);
            // Three spacers with height 0 and weight 1 split the band height left over by the row;
            // a 384-pixel band and a 192-pixel row give each spacer 64 pixels.
            LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, 0);
            layoutParams.Weight = 1;

            View view1 = new View(Context);
            LinearLayout.LayoutParams layoutParams1 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, 0);
            layoutParams1.Weight = 1;

            View view2 = new View(Context);
            LinearLayout.LayoutParams layoutParams2 = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.FillParent, 0);
            layoutParams2.Weight = 1;


            // Two spacers go above the row and one below, so the row sits nearer the bottom of the
            // band than its top.
            constraintWaitStackLayout.AddView(view, layoutParams);
            constraintWaitStackLayout.AddView(view2, layoutParams2);
            constraintWaitStackLayout.AddView(restartButtonLayout);
            constraintWaitStackLayout.AddView(view1, layoutParams1);

            constraintWaitView.AddView(waitProgressBar);
            constraintWaitView.AddView(constraintWaitStackLayout);

            // Exposes the overlay button, not the orange one, to derived forms.
            waitViewButton = invisibleButton;
            return constraintWaitView;
        }
            
        /// <summary>
        /// Writes one file-log entry holding every status pair of the response, followed by its
        /// error code, instruction, button text and the extra error. A null response writes
        /// nothing, and a null or empty extra error is logged as 'Empty'.
        /// </summary>
        protected void LogData(CDResponse data, string extError)
        {
            if(data == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(extError))
            {
                extError = "Empty";
            }
            var statusBuilder = new System.Text.StringBuilder();
            foreach (var status in data.Statuses)
            {
                statusBuilder.AppendLine($"Status: {status.Key} - {status.Value}");
            }
            statusBuilder.AppendLine($"Error code: {data.ErrorCode}");
            statusBuilder.AppendLine($"InstructionMessage: {data.InstructionMessage}");
            statusBuilder.AppendLine($"ButtonText: {data.ButtonText}");
            statusBuilder.AppendLine($"External error: {extError}");
            Log.Write(statusBuilder.ToString(), Log.LogType.File);
        }

        /// <summary>
        /// Puts a text view back into the unknown state, showing the dash placeholder in gray; a
        /// null view is ignored.
        /// </summary>
        protected void ResetControlToDefault(TextView textView)
        {
            if(textView == null)
            {
                return;
            }
            textView.Text = UNKNOWN_VALUE_TEXT;
            CDViewHelper.SetTextColorToView(textView, GRAY_COLOR_HEX_STRING);
        }

        /// <summary>
        /// Restores the stored default drawable and the default text color of a check box; a null
        /// check box is ignored.
        /// </summary>
        protected void ResetControlToDefault(CheckBox checkBox)
        {
            if(checkBox == null)
            {
                return;
            }
            checkBox.SetButtonDrawable(btnDefaultDraw);
            checkBox.SetTextColor(CDViewHelper.DefaultTextViewColor);
        }

        /// <summary>
        /// A null argument is ignored and leaves the earlier stored message box in place.
        /// </summary>
        protected void ShowMessage(MessageBoxParameters parameters)
        {
            if(parameters == null)
            {
                return;
            }
            _lastMessageBoxParameters= parameters;
            ShowLastMessageBox();
        }
        /// <summary>
        /// Wraps the arguments in a new MessageBoxParameters, replaces whatever was stored and
        /// shows it at once.
        /// </summary>
        protected void ShowMessage(string message, string caption, MessageBoxButtons buttons, string[] buttonText, Action<DialogResult> callback)
        {
            var messageBoxParameters = new MessageBoxParameters
            {
                Message = message,
                Caption = caption,
                Buttons = buttons,
                Callback = callback,
                ButtonText = buttonText
            };
            _lastMessageBoxParameters = messageBoxParameters;
            ShowLastMessageBox();
        }

        /// <summary>
        /// Returns false only when nothing is stored. Otherwise it returns true as soon as the show
        /// is handed to FormStack.InvokeIfNeeded, which may run it later, so true does not mean the
        /// box is already visible.
        /// </summary>
        public bool ShowLastMessageBox()
        {
            if (_lastMessageBoxParameters == null)
            {
                return false;
            }
            FormStack.InvokeIfNeeded(() =>
            {
                // The field is read again inside the callback because Dispose may set it to null
                // between scheduling and running; in that case nothing is shown.
                var parameters = _lastMessageBoxParameters;
                if (parameters == null)
                {
                    return;
                }
                MessageBox.Show
                (
                    parameters.Message
                    , parameters.Caption
                    , parameters.Buttons
                    , parameters.ButtonText
                    , parameters.Callback
                );
            }, false);
            return true;
        }

        /// <summary>
        /// Works depth first: every child subtree is released from the last child to the first, the
        /// group is emptied with RemoveAllViews, and only then is the view itself disposed. Each
        /// call catches and logs its own exceptions, so a failing child does not stop its siblings
        /// from being released.
        /// </summary>
        protected void DisposeViewRecursively(View view)
        {
            if (view == null) return;
            try
            {
                if (view is ViewGroup viewGroup)
                {
                    for (int i = viewGroup.ChildCount - 1; i >= 0; i--)
                    {
                        var child = viewGroup.GetChildAt(i);
                        DisposeViewRecursively(child);
                    }
                    viewGroup.RemoveAllViews();
                }
                view.Dispose();
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }
        /// <summary>
        /// Managed cleanup runs only when disposing is true; base.Dispose is called in both cases,
        /// after the fields are cleared.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Clearing this first makes a ShowLastMessageBox callback that is still
                    // pending show nothing.
                    _lastMessageBoxParameters = null;
                    if (waitView != null)
                    {
                        DisposeViewRecursively(waitView);
                        waitView = null;
                    }
                    if (waitViewButton != null)
                    {
                        waitViewButton = null;
                    }
                }
                catch(Exception ex)
                {
                    Log.Write(ex);
                }
            }
            base.Dispose(disposing);
        }
    }
}
