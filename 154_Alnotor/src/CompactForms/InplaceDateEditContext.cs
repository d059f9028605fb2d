/*
 * Edits a date or time in a MaskedTextBox whose mask is the text block's format, with "dd/MM/yyyy"
 * as the default. Strings assigned to Text are parsed with that format and stored re-rendered in
 * the invariant culture; unparsable input keeps the previous text. Saving parses the box text,
 * runs the post-edit action, stores the resulting DateTime, and writes it back into both the box
 * and Text. A parse failure sets LastValueValid to false and leaves the stored value untouched.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Alnotor.DataCollection;
using System.Drawing.Imaging;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Контекст обработки поля ввода даты и/или времени.
    /// </summary>
    public class InplaceDateEditContext: InplaceEditContext
    {
        // Ссылка на регэксп и инфо о формате
        System.Text.RegularExpressions.Regex _regexFormat;
        /// <summary>
        /// Null or empty means Text reports the current time.
        /// </summary>
        string _text;

        public InplaceDateEditContext(InplaceContextStorage storage): base(storage)
        {
        }

        public string Format
        {
            get
            {
                if (string.IsNullOrEmpty(TextBlock.Format))
                    return "dd/MM/yyyy";
                else
                    return TextBlock.Format;
            }
        }

        public override string Text
        {
            get
            {
                // With no stored text, the current time is shown, formatted with the same format
                // and invariant culture.
                if (string.IsNullOrEmpty(_text))
                    return DateTime.Now.ToString(Format, CultureInfo.InvariantCulture);
                else
                    return _text;
            }
            set
            {
                try
                {
                    // _regexFormat is passed by ref, so the call can store a regex in it that
                    // later calls receive again.
                    DateTime result = (DateTime)Convertion.ConvertWithFormat(value, TypeCode.DateTime, Format, LR.Get, ref _regexFormat);
                    _text = result.ToString(Format, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                { }
            }
        }

        protected override TextBoxBase CreateTextBox()
        {
            return new MaskedTextBox
            {
                ValueType = TypeCode.DateTime,
                Mask = Format,
                TextAlign = GetTextAlign()
            };
        }

        public override void SaveControlContext(System.Windows.Forms.Control ctrl)
        {
            MaskedTextBox tb = ctrl as MaskedTextBox;
            // Unlike the checkbox context, a wrong control type throws here.
            if (tb == null)
                throw new Exception(LR.Get("Unsupported control for this kind of inplace control context"));

            object rawValue;

            try
            {
                rawValue = ConvertStringToValue(tb.Text);
            }
            catch (FormatException)
            {
                LastValueValid = false;
                return;
            }

            // The post-edit action may change the value. Its result is cast to DateTime, so it
            // must return one.
            var result = (DateTime)CallPostEditAction(rawValue);
            SetTemplateValue(ctrl, result);
            tb.Value = result;
            // Assigning through the Text setter re-parses the box text and stores it in the
            // canonical format.
            this.Text = tb.Text;
        }
    }
}
