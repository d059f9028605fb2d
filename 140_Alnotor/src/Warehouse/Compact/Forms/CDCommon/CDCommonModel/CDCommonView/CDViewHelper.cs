/*
 * Builds and styles the Android views of the connection diagnostic forms, sized to the screen.
 * InitializeViewSizes fills shared static sizes and layout weights as fractions of the display's
 * pixel width and height. GetReadInstructionHyperlinkTextView reads those fields, so it gets zero
 * sizes and weights if called before initialization. The remaining members stand alone: they
 * convert pixels to sp, render a QR code bitmap inside a framed layout, set text colors from hex
 * strings, and apply bold HTML markup with separate calls below and from API level 24.
 */
using Android.App;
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

namespace Alnotor.Warehouse.Compact.Forms.CDCommon.CDCommonModel.CDCommonView
{
    /// <summary>Вспомогательный класс для форм интерфейсной диагностики</summary>
    public static class CDViewHelper
    {
        /// <summary>
        /// Reset to false at the start of InitializeViewSizes and set to true only at its end, so
        /// it is true only after a complete run.
        /// </summary>
        public static bool ViewMarginsInitialized = false;
        public static int TopBotTextActionPadding;
        public static int LeftTextActionPadding;
        public static int RightPadTextActionPadding;
        public static int LeftRightPadLinearParam;
        public static int TopMarLinearParam;
        public static int PadBetweenHeaderAndParams;
        public static int PadBetweenParams;
        public static int PadBeetwenParamBlock;
        public static int PadBetweenCheckBoxAndText;
        public static float TextSize;
        public static float ButtonTextSize;
        public static int ReadInstructionWeight;
        public static int ScrollViewWeight;
        public static Color DefaultTextViewColor = Color.ParseColor("#A4A4A4");
        public static Color DefaultWorkTextViewColor = Color.ParseColor("#555454");

        /// <summary>Инициализация отступов</summary>
        public static void InitializeViewSizes()
        {
            ViewMarginsInitialized = false;
            DisplayMetrics mMetrics = FormStack.ApplicationContext.Resources.DisplayMetrics;
            var height = mMetrics.HeightPixels;

            // Vertical sizes are rounded-up fractions of the pixel height. On a 1280-pixel-high
            // screen this gives ceil(33.536) = 34, then 37 between header and params, 19 between
            // params and 43 between blocks.
            TopBotTextActionPadding = (int)Math.Ceiling(height * 0.0262);
            TopMarLinearParam = TopBotTextActionPadding;
            PadBetweenHeaderAndParams = (int)Math.Ceiling(height * 0.0286);
            PadBetweenParams = (int)Math.Ceiling(height * 0.0143);
            PadBeetwenParamBlock = (int)Math.Ceiling(height * 0.0333);

            var width = mMetrics.WidthPixels;

            // Horizontal sizes use the pixel width the same way; 720 pixels wide gives 24 on the
            // left, 43 on the right and 11 between checkbox and text.
            LeftTextActionPadding = (int)Math.Ceiling(width * 0.0333);
            RightPadTextActionPadding = (int)Math.Ceiling(width * 0.0593);
            PadBetweenCheckBoxAndText = (int)Math.Ceiling(width * 0.0148);

            // 3.7% of the width, rounded up, divided by the scaled density. At 720 pixels and a
            // scaled density of 2 this is 27 / 2 = 13.5 sp, and the button size is 1.3 times that,
            // 17.55 sp.
            TextSize = ConvertPixelsToSp((int)Math.Ceiling(mMetrics.WidthPixels * 0.037));
            ButtonTextSize = GetButtonTextSize();

            LeftRightPadLinearParam = LeftTextActionPadding;

            // Width and height in inches come from pixels over dpi on each axis. A screen taller
            // than it is wide gives the read-instruction view weight 90 against 10 for the scroll
            // view; otherwise the weights are 80 and 20.
            var diagonalWidthInInches = width / (double)mMetrics.Xdpi;
            var diagonalHeightInInches = height / (double)mMetrics.Ydpi;

            if (diagonalHeightInInches > diagonalWidthInInches)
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

        /// <summary>Возвращает размер текста для кнопок перенаправления на инструкцию</summary>
        public static float GetButtonTextSize()
        {
            // Recomputed from the current display on each call rather than read from
            // ButtonTextSize, using the TextSize formula times 1.3.
            return (float)(ConvertPixelsToSp((int)Math.Ceiling(FormStack.ApplicationContext.Resources.DisplayMetrics.WidthPixels * 0.037)) * 1.3);
        }

        /// <summary> Конвертация из px в sp, тк размер текста view задается в sp</summary>
        public static float ConvertPixelsToSp(float pixelValue)
        {
            // ScaledDensity includes the user's font scale, so a size set later in Sp maps back to
            // roughly the original pixel height.
            var scaledDensity = Application.Context.Resources.DisplayMetrics.ScaledDensity;
            return pixelValue / (scaledDensity);
        }

        /// <summary> Метод для создания битмапа с qr кодом </summary>
        /// <param name="text">Текст для qr кода</param>
        public static Bitmap CreateQrCodeFromString(string text, int width, int height)
        {
            try
            {
                // Renders a QR symbol of the text onto a new ARGB bitmap of width × height at
                // scale 1; any exception gives null instead of a bitmap.
                var bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
                var canvas = new Canvas(bitmap);

                var barcodeGlyph = new ZintBarcodeGlyph(ZintNet.Symbology.QrCode)
                {
                    Size = new System.Drawing.Size(width, height)
                };
                var disp = FormStack.ApplicationContext.Resources.DisplayMetrics;
                barcodeGlyph.TextToEncode = text;
                barcodeGlyph.Render(canvas, new System.Drawing.SizeF(1f, 1f));

                return bitmap;
            }
            catch (System.Exception e)
            {
                return null;
            }
        }

        /// <summary> Метод для возврата контейнера с qr кодом для перехода в инструкцию </summary>
        public static View GetLinkToInstructionQrCodeView(string qrCodeContextString, Context context)
        {
            var buttonTextSize = GetButtonTextSize();
            var mMetrics = FormStack.ApplicationContext.Resources.DisplayMetrics;

            // At 720×1280 pixels the box is 648×896, with 36-pixel side margins and 21-pixel
            // padding, and the QR bitmap is square at 648×648 because both of its sides use the
            // content width.
            var contentWidth = (int)Math.Ceiling(mMetrics.WidthPixels * 0.9);
            var contentHeight = (int)Math.Ceiling(mMetrics.HeightPixels * 0.7);
            var horizontalMargin = (int)(mMetrics.WidthPixels * 0.05);
            var padding = (int)(mMetrics.WidthPixels * 0.03);

            var param = new LinearLayout.LayoutParams(contentWidth, contentHeight);
            param.SetMargins(horizontalMargin, 0, horizontalMargin, 0);
            param.Gravity = GravityFlags.Center;

            var contentBox = new LinearLayout(context);
            contentBox.Orientation = Orientation.Vertical;
            contentBox.LayoutParameters = param;
            contentBox.SetBackgroundColor(Color.White);
            contentBox.SetPadding(padding, 0, padding, padding);

            var explainingText = new TextView(context);
            var textParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            textParams.SetMargins(padding, padding, padding, padding);
            explainingText.LayoutParameters = textParams;

            explainingText.SetTextSize(ComplexUnitType.Sp, buttonTextSize);
            explainingText.Text = Alnotor.LR.Get("Link to instruction");
            explainingText.TextAlignment = TextAlignment.Center;
            contentBox.AddView(explainingText);

            var qrParam = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            var qrCode = new ImageView(context);
            qrCode.LayoutParameters = qrParam;

            var qrCodeBitmap = CreateQrCodeFromString(qrCodeContextString, contentWidth, contentWidth);
            qrCode.SetImageBitmap(qrCodeBitmap);
            contentBox.AddView(qrCode);

            return contentBox;
        }

        /// <summary> Метод для установки цвета текста CheckBox </summary>
        /// <param name="view">Чекбокс для установки</param>
        /// <param name="hexColor">Строковое значение hex цвета </param>
        public static bool SetTextColorToView(CheckBox view, string hexColor = "#555454")
        {
            // Color.ParseColor throws on a string it cannot parse; that is caught and reported as
            // false, and the color stays unchanged.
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

        /// <summary> Метод для установки цвета текста TextView </summary>
        /// <param name="view">TextView для установки</param>
        /// <param name="hexColor">Строковое значение hex цвета </param>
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

        /// <summary> Метод для установки в TextView текста с html-разметкой </summary>
        /// <param name="textView">TextView для установки</param>
        /// <param name="text">кастомный текст</param>
        public static bool HighlightTextViewText(TextView textView, string text)
        {
            // Returns false and leaves the view alone for empty text or a null view. Otherwise the
            // text is parsed as HTML: with the legacy mode flag on API 24 and later, and with the
            // single-argument overload below that.
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            if (textView == null)
            {
                return false;
            }

            if ((int)Build.VERSION.SdkInt >= 24)
            {
                textView.SetText(Html.FromHtml(text, FromHtmlOptions.ModeLegacy), TextView.BufferType.Spannable);
            }
            else
            {
                textView.SetText(Html.FromHtml(text), TextView.BufferType.Spannable);
            }

            return true;
        }

        /// <summary> Метод для выделения текста CheckBox жирным </summary>
        public static bool HighlightCheckBoxText(CheckBox checkBox)
        {
            // Wraps the current text in bold tags and parses it again, so any markup-like
            // characters already in the text are treated as HTML, and a second call adds another
            // bold pair. The result is always true.
            if ((int)Build.VERSION.SdkInt >= 24)
            {
                checkBox.SetText(
                    Html.FromHtml("<b>" + checkBox.Text + "</b>", FromHtmlOptions.ModeLegacy),
                    TextView.BufferType.Spannable);
            }
            else
            {
                checkBox.SetText(Html.FromHtml("<b>" + checkBox.Text + "</b>"), TextView.BufferType.Spannable);
            }

            return true;
        }

        /// <summary> Метод для выделения текста TextView жирным </summary>
        public static bool HighlightTextView(TextView textView)
        {
            if ((int)Build.VERSION.SdkInt >= 24)
            {
                textView.SetText(
                    Html.FromHtml("<b>" + textView.Text + "</b>", FromHtmlOptions.ModeLegacy), TextView.BufferType.Spannable);
            }
            else
            {
                textView.SetText(Html.FromHtml("<b>" + textView.Text + "</b>"), TextView.BufferType.Spannable);
            }

            return true;
        }

        /// <summary>Apply image for custom form, after apply custom checkBox</summary>
        public static void ApplyFocusResource(CheckBox checkBox)
        {
            // The drawable is registered only for the negated StateChecked attribute, that is, the
            // unchecked state; the list has no entry for the checked state.
            var states = new StateListDrawable();
            var enabledFocus = FormStack.ApplicationContext.Resources.GetDrawable(Resource.Drawable.spiral_diagnosticform_checkbox, FormStack.ApplicationContext.Theme);
            states.AddState(new int[] { -Android.Resource.Attribute.StateChecked }, enabledFocus);
            checkBox.SetButtonDrawable(states);
        }

        /// <summary>Возвращает TextView с параметрами для гиперссылки на помощь на сайте</summary>
        public static TextView GetReadInstructionHyperlinkTextView(Context context, string text)
        {
            var button = new TextView(context);
            var buttonTextViewParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
            // Weight, text size and padding come from the static fields, so InitializeViewSizes
            // must have run first; the text size is 1.3 times TextSize.
            buttonTextViewParams.Weight = ReadInstructionWeight;
            button.LayoutParameters = buttonTextViewParams;
            button.Text = text;
            button.SetMinLines(2);
            button.SetLines(2);
            button.SetTextSize(ComplexUnitType.Sp, (float)(TextSize * 1.3));
            button.PaintFlags |= PaintFlags.UnderlineText;
            button.SetTextColor(Color.ParseColor("#31B465"));
            button.SetBackgroundColor(Color.ParseColor("#F3F3F3"));
            button.Gravity = GravityFlags.Bottom | GravityFlags.Left;
            // Returned disabled and hidden; the caller has to enable it and make it visible.
            button.Enabled = false;
            button.Visibility = ViewStates.Gone;
            button.SetPadding(LeftRightPadLinearParam, 0, LeftRightPadLinearParam, LeftRightPadLinearParam);
            return button;
        }
    }
}
