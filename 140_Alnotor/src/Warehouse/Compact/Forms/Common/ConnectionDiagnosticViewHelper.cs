/*
 * Computes paddings, text sizes and layout weights from the display metrics into static fields,
 * and builds Android views for a connection diagnostic screen: a QR code panel, an underlined
 * link-style text view, bold or HTML text, text colors and a checkbox drawable.
 * InitializeViewSizes fills the static fields and must run before
 * GetReadInstructionHyperlinkTextView or any other reader of those fields, which are zero until
 * then. GetLinkToInstructionQrCodeView calls CreateQrCodeFromString, which draws a ZintNet QR
 * glyph onto an Android canvas. Several helpers return a bool instead of throwing.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Alnotor.CompactForms;
using Alnotor.Printing.Labels;
using System;
using System.Drawing;
using ZintNet;
using Bitmap = Android.Graphics.Bitmap;
using Color = Android.Graphics.Color;
using Size = System.Drawing.Size;
using SizeF = System.Drawing.SizeF;
using View = Android.Views.View;

namespace Alnotor.Warehouse.Compact.Forms.Common
{
    public static class ConnectionDiagnosticViewHelper
    {
        /// <summary>
        /// Set to false at the start of InitializeViewSizes and to true at its end, so callers can
        /// tell whether the size fields hold computed values.
        /// </summary>
        public static bool ViewMarginsInitialized = false;

        /// <summary>
        /// Pixel sizes derived from screen height or width in InitializeViewSizes; they stay 0
        /// until it runs.
        /// </summary>
        public static int TopBotTextActionPadding;
        public static int LeftTextActionPadding;
        public static int RightPadTextActionPadding;
        public static int LeftRightPadLinearParam;
        public static int TopMarLinearParam;
        public static int PadBetweenHeaderAndParams;
        public static int PadBetweenParams;
        public static int PadBeetwenParamBlock;
        public static int PadBetweenCheckBoxAndText;
        /// <summary>
        /// Both sizes are in sp, not pixels, and ButtonTextSize is 1.3 times TextSize.
        /// </summary>
        public static float TextSize;
        public static float ButtonTextSize;

        public static Color DefaultTextViewColor = Android.Graphics.Color.ParseColor("#A4A4A4");
        /// <summary>
        /// Same value as the default hexColor argument of both SetTextColorToView overloads.
        /// </summary>
        public static Color DefaultWorkTextViewColor = Android.Graphics.Color.ParseColor("#555454");
        /// <summary>
        /// The two weights always add up to 100 and depend on orientation; ReadInstructionWeight is
        /// applied to the link view built below.
        /// </summary>
        public static int ReadInstructionWeight;
        public static int ScrollViewWeight;

        public static void InitializeViewSizes()
        {
            ViewMarginsInitialized = false;

            var displayMetrics = FormStack.ApplicationContext.Resources.DisplayMetrics;

            var height = displayMetrics.HeightPixels;
            // Each height-based value is a fraction of the pixel height rounded up, e.g. 1920 ×
            // 0.0262 = 50.304, which becomes 51.
            TopBotTextActionPadding = (int)Math.Ceiling(height * 0.0262);
            TopMarLinearParam = TopBotTextActionPadding;
            PadBetweenHeaderAndParams = (int)Math.Ceiling(height * 0.0286);
            PadBetweenParams = (int)Math.Ceiling(height * 0.0143);
            PadBeetwenParamBlock = (int)Math.Ceiling(height * 0.0333);

            var widthPix = displayMetrics.WidthPixels;
            // Width-based values round up the same way; for 1080 pixels: left 35.964 → 36, right
            // 64.044 → 65, checkbox gap 15.984 → 16.
            LeftTextActionPadding = (int)Math.Ceiling(widthPix * 0.0333);
            RightPadTextActionPadding = (int)Math.Ceiling(widthPix * 0.0593);
            PadBetweenCheckBoxAndText = (int)Math.Ceiling(widthPix * 0.0148);
            // 3.7% of the width in pixels, rounded up, then converted to sp; 1080 × 0.037 = 39.96
            // → 40 px, which at a scaled density of 3.0 is about 13.3 sp.
            TextSize = ConvertPixelsToSp((int)Math.Ceiling(displayMetrics.WidthPixels * 0.037));
            ButtonTextSize = GetButtonTextSize();
            LeftRightPadLinearParam = LeftTextActionPadding;

            // Compares physical inches (pixels over dots per inch), so the choice follows the real
            // shape of the screen; a taller-than-wide screen gives the link 90 of 100 weight,
            // otherwise 80.
            double w = (double)widthPix / (double)displayMetrics.Xdpi, h = (double)height / (double)displayMetrics.Ydpi;
            if (h > w)
            {
                ReadInstructionWeight = 90;
                ScrollViewWeight = 10;
            }
            else
            {
                ReadInstructionWeight = 80;
                ScrollViewWeight = 20;
            }

            ViewMarginsInitialized = true;
        }

        public static float GetButtonTextSize()
        {
            // Same formula as TextSize times 1.3, e.g. 13.3 sp becomes about 17.3 sp; it reads the
            // metrics itself, so it does not need InitializeViewSizes to have run.
            return (float)(ConvertPixelsToSp((int)Math.Ceiling(FormStack.ApplicationContext.Resources.DisplayMetrics.WidthPixels * 0.037)) * 1.3);
        }

        public static float ConvertPixelsToSp(float pixelValue)
        {
            // ScaledDensity includes the user's font scale, so dividing by it yields sp that
            // SetTextSize with ComplexUnitType.Sp turns back into the same pixel size.
            return pixelValue / Android.App.Application.Context.Resources.DisplayMetrics.ScaledDensity;
        }
       
        public static Bitmap CreateQrCodeFromString(string text, int width, int height)
        {
            // An exception from creating the bitmap, encoding the text or rendering returns null
            // instead of a bitmap.
            try
            {
                // The glyph is given the same width and height as the bitmap, so the code is drawn
                // to the size of the canvas.
                var bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
                var canvas = new Canvas(bitmap);
                var qrCodeGlyph = new ZintBarcodeGlyph(Symbology.QRCode) { Size = new Size(width, height) };
                var displayMetrics = FormStack.ApplicationContext.Resources.DisplayMetrics;
                qrCodeGlyph.TextToEncode = text;
                qrCodeGlyph.Render(canvas, new SizeF(1f, 1f));
                return bitmap;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a white vertical panel 90% of the screen width by 70% of its height, with a
        /// caption on top and the QR image below it.
        /// </summary>
        public static View GetLinkToInstructionQrCodeView(string qrCodeContextString, Context context)
        {
            var buttonTextSize = GetButtonTextSize();
            var displayMetrics = FormStack.ApplicationContext.Resources.DisplayMetrics;
            
            var qrCodeWidth_d = displayMetrics.WidthPixels * 0.9;
            var qrCodeHeight_d = displayMetrics.HeightPixels * 0.7;
            
            int qrCodeWidth = (int)Math.Ceiling(qrCodeWidth_d);
            int qrCodeHeight = (int)Math.Ceiling(qrCodeHeight_d);
            // Margins are truncated rather than rounded up; on a 1080-pixel-wide screen the panel
            // is 972 px with 54 px on each side, which fills the width.
            int qrCodeMargin = (int)(displayMetrics.WidthPixels * 0.05);
            int qrCodePadding = (int)(displayMetrics.WidthPixels * 0.03);

            var linearParam = new LinearLayout.LayoutParams(qrCodeWidth, qrCodeHeight);
            linearParam.SetMargins(qrCodeMargin, 0, qrCodeMargin, 0);
            linearParam.Gravity = GravityFlags.Center;

            var qrCodeFrameLayout = new LinearLayout(context)
            {
                Orientation = Android.Widget.Orientation.Vertical,
                LayoutParameters = linearParam
            };
            qrCodeFrameLayout.SetBackgroundColor(Color.White);
            // No top padding, because the caption below gets its own top margin.
            qrCodeFrameLayout.SetPadding(qrCodePadding, 0, qrCodePadding, qrCodePadding);

            var qrCodeTextView = new TextView(context);
            linearParam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            linearParam.SetMargins(qrCodePadding, qrCodePadding, qrCodePadding, qrCodePadding);
            qrCodeTextView.LayoutParameters = linearParam;
            qrCodeTextView.SetTextSize(ComplexUnitType.Sp, buttonTextSize);
            qrCodeTextView.Text = LR.Get("Link to instruction");
            qrCodeTextView.TextAlignment = TextAlignment.Center;
            qrCodeFrameLayout.AddView(qrCodeTextView);

            linearParam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            var qrCodeImageView = new ImageView(context);
            qrCodeImageView.LayoutParameters = linearParam;

            // The bitmap is square, using the panel width for both sides; if creation fails, null
            // is passed and the image view stays empty.
            var qrCode = CreateQrCodeFromString(qrCodeContextString, qrCodeWidth, qrCodeWidth);
            qrCodeImageView.SetImageBitmap(qrCode);
            qrCodeFrameLayout.AddView(qrCodeImageView);

            return qrCodeFrameLayout;
        }

        /// <summary>
        /// Returns false instead of throwing when ParseColor rejects the string, leaving the color
        /// unchanged.
        /// </summary>
        public static bool SetTextColorToView(CheckBox view, string hexColor = "#555454") 
        {
            try
            {
                view.SetTextColor(Color.ParseColor(hexColor));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Same as the CheckBox overload, for any TextView.
        /// </summary>
        public static bool SetTextColorToView(TextView view, string hexColor = "#555454")
        {
            try
            {
                view.SetTextColor(Color.ParseColor(hexColor));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false without touching the view when the text is null or empty or the view is
        /// null; otherwise the text is parsed as HTML into a spannable.
        /// </summary>
        public static bool HighlightTextViewText(TextView textView, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            if (textView == null)
            {
                return false;
            }
            // From API 24 FromHtml takes a mode, and legacy mode matches the older one-argument
            // overload, so both branches render the same markup.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
            {
                textView.SetText(Html.FromHtml(text, FromHtmlOptions.ModeLegacy), TextView.BufferType.Spannable);
                return true;
            }
            textView.SetText(Html.FromHtml(text), TextView.BufferType.Spannable);
            return true;
        }

        /// <summary>
        /// The current text is inserted as-is between bold tags, so characters such as &lt; in it
        /// are read as markup; it always returns true and throws on a null checkbox.
        /// </summary>
        public static bool HighlightCheckBoxText(CheckBox checkBox)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
            {
                checkBox.SetText(Html.FromHtml("<b>" + checkBox.Text + "</b>", FromHtmlOptions.ModeLegacy), TextView.BufferType.Spannable);
                return true;
            }
            checkBox.SetText(Html.FromHtml("<b>" + checkBox.Text + "</b>"), TextView.BufferType.Spannable);
            return true;
        }

        /// <summary>
        /// Same bold wrapping as HighlightCheckBoxText, for a TextView.
        /// </summary>
        public static bool HighlightTextView(TextView textView)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
            {
                textView.SetText(Html.FromHtml("<b>" + textView.Text + "</b>", FromHtmlOptions.ModeLegacy), TextView.BufferType.Spannable);
                return true;
            }
            textView.SetText(Html.FromHtml("<b>" + textView.Text + "</b>"), TextView.BufferType.Spannable);
            return true;
        }

        /// <summary>
        /// The negative attribute id matches the unchecked state only, so the drawable shows while
        /// unchecked and the checked state has no entry of its own.
        /// </summary>
        public static void ApplyFocusResource(CheckBox checkBox)
        {
            var stateListDrawable = new StateListDrawable();
            var unpressedDrawable = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.spiral_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
            stateListDrawable.AddState(new int[] { -Android.Resource.Attribute.StateChecked }, unpressedDrawable);
            checkBox.SetButtonDrawable(stateListDrawable);
        }

        /// <summary>
        /// Uses ReadInstructionWeight, TextSize and LeftRightPadLinearParam, so InitializeViewSizes
        /// must have run first or the weight, padding and text size are all 0.
        /// </summary>
        public static TextView GetReadInstructionHyperlinkTextView(Context context, string text)
        {
            var ReadInstructionHyperlinkTextView = new TextView(context);
            var param = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.MatchParent);
            param.Weight = ReadInstructionWeight;
            ReadInstructionHyperlinkTextView.LayoutParameters = param;
            ReadInstructionHyperlinkTextView.Text = LR.Get(text);
            // 1.3 times TextSize, the same size as ButtonTextSize.
            ReadInstructionHyperlinkTextView.SetTextSize(ComplexUnitType.Sp, (float)(TextSize * 1.3));
            ReadInstructionHyperlinkTextView.PaintFlags |= PaintFlags.UnderlineText;
            ReadInstructionHyperlinkTextView.SetTextColor(Color.ParseColor("#31B465"));
            ReadInstructionHyperlinkTextView.SetBackgroundColor(Color.ParseColor("#F3F3F3"));
            ReadInstructionHyperlinkTextView.Gravity = GravityFlags.Bottom | GravityFlags.Left;
            // The view is returned disabled and hidden; the caller has to enable it and make it
            // visible.
            ReadInstructionHyperlinkTextView.Enabled = false;
            ReadInstructionHyperlinkTextView.Visibility = ViewStates.Gone;
            ReadInstructionHyperlinkTextView.SetPadding(LeftRightPadLinearParam, 0, LeftRightPadLinearParam, LeftRightPadLinearParam);

            return ReadInstructionHyperlinkTextView;
        }
    }
}
