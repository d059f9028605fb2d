/*
 * Extends the base text box with an editable Mask object that handles typing, deletion and caret
 * movement. The Mask setter builds that object. For DateTime values it keeps the format in
 * dateTimeFormat, passes the format through ConvertMaskDateTimeFormat, and overrides the displayed
 * placeholders with localized letters. Keystrokes go to the mask, the rendered mask is written to
 * base.Text, and the caret moves to the position the mask returns. Text and Value read the result
 * back: an empty string while any slot is unfilled, digits with a '.' for numeric types, or a
 * parsed date for DateTime.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Alnotor.CompactForms.MaskedEditText;
using Alnotor.DataCollection;


namespace Alnotor.CompactForms
{
    public class MaskedTextBox : TextBox
    {
        /// <summary>
        /// Holds the format used to parse and print DateTime values. The Mask setter replaces it
        /// and uses dd/MM/yyyy when given an empty mask.
        /// </summary>
        private string dateTimeFormat = "dd/MM/yyyy";
        /// <summary>
        /// Lists per-language letters that replace format characters. Indexes 0 to 5 match y, M, d,
        /// H, m and s in CreateDateTimeMaskOverride.
        /// </summary>
        private readonly Dictionary<string, string> _locales = new Dictionary<string, string>
        {
            {"ru", "ГМДЧМС"},
            {"en", "YMDHMS"},
            {"", "YMDHMS"}
        };
        private Mask _mask = null;

        public string Mask
        {
            get
            {
                if (_mask == null)
                    return string.Empty;

                return _mask.MaskString;
            }
            set
            {
                string maskString = value ?? "";

                // For DateTime, the format itself is the mask input: it is stored in
                // dateTimeFormat, and only its converted form reaches the Mask constructor.
                if (ValueType == TypeCode.DateTime)
                {
                    if (string.IsNullOrEmpty(maskString)) maskString = "dd/MM/yyyy";
                    dateTimeFormat = maskString;
                    maskString = ConvertMaskDateTimeFormat(maskString);
                }

                // An empty mask turns masking off, and the overrides below then fall back to plain
                // TextBox behaviour.
                if (string.IsNullOrEmpty(maskString))
                {
                    _mask = null;
                    return;
                }


                _mask = new Mask(maskString);

                var languageCode = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

                if (ValueType == TypeCode.DateTime)
                {
                    // Swaps format letters for the UI language's letters. For example, dd/MM/yyyy
                    // under an "en" UI becomes DD/MM/YYYY.
                    _mask.OverrideMask(CreateDateTimeMaskOverride(languageCode, dateTimeFormat));
                }
            }
        }

        public override object Value
        {
            get
            {
                if (ValueType == TypeCode.DateTime)
                {
                    // An incomplete mask makes Text empty, so a partly typed date reads as null. A
                    // parse failure also returns null instead of throwing.
                    if (string.IsNullOrEmpty(this.Text)) return null;

                    Regex reGroups = null;
                    try
                    {
                        return Convertion.ConvertWithFormat(this.Text, TypeCode.DateTime, dateTimeFormat, null,
                            ref reGroups);
                    }
                    catch
                    {
                    }

                    return null;
                }

                return base.Value;
            }
            set
            {
                if (String.IsNullOrEmpty(this.Mask))
                {
                    base.Value = value;
                }

                if (value == null)
                {
                    this.Text = "";
                    return;
                }
                if (IsNumericValueType())
                {
                    // Prints the number with the pattern from GetNumericFormatFromMask in
                    // invariant culture, so the separator is '.'. For example, mask ###.## and
                    // 12.5 give "012.50".
                    this.Text = Convertion.ToDecimal(value).ToString(GetNumericFormatFromMask(), CultureInfo.InvariantCulture);
                }
                else if (ValueType == TypeCode.DateTime)
                {
                    // MinValue signals failure. A value that cannot be converted, or that converts
                    // to DateTime.MinValue itself, clears the text.
                    DateTime d = DateTime.MinValue;
                    try
                    {
                        if (value is string)
                        {
                            Regex reGroups = null;
                            try
                            {
                                d = (DateTime)Convertion.ConvertWithFormat(value as string, TypeCode.DateTime,
                                    dateTimeFormat,
                                    null, ref reGroups);
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            d = (DateTime)Convertion.Convert(value, typeof(DateTime));
                        }
                    }
                    catch
                    {
                    }

                    if (d == DateTime.MinValue)
                    {
                        this.Text = "";
                    }
                    else
                    {
                        this.Text = d.ToString(dateTimeFormat, CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    base.Value = value;
                }
            }
        }

        public override string Text
        {
            get
            {
                if (_mask == null) return base.Text;

                // Any unfilled slot makes the whole text read as empty.
                if (_mask.Count(MaskedEditText.Mask.Options.Characters.Empty) > 0)
                    return string.Empty;

                if (!IsNumericValueType())
                    return _mask.ToString(MaskedEditText.Mask.Options.Characters.Filled, 
                        MaskedEditText.Mask.Options.Characters.Empty, MaskedEditText.Mask.Options.Characters.Decorators);

                // For numbers, the value is rebuilt from the editable characters. Literals before
                // the first digit are dropped, the first literal after a digit becomes '.', and
                // later literals are skipped. For example, "$12,34" reads as "12.34".
                int stage = 0;
                string actualText = "";
                _mask.ForEachNode((n) =>
                {
                    if (n.IsHardcoded)
                    {
                        if (stage == 1)
                        {
                            actualText += ".";
                            stage = 2;
                        }
                    }
                    else
                    {
                        if (stage == 0)
                        {
                            stage = 1;
                        }
                        actualText += n.DisplayedCharacter.ToString();
                    }

                });

                return actualText;
            }
            set
            {
                SetText(value);
            }
        }

        /// <summary>
        /// Replaces each format letter with the letter at the matching index of the language's
        /// string and copies other characters unchanged. A language with no entry gets the format
        /// back unchanged.
        /// </summary>
        string CreateDateTimeMaskOverride(string languageCode, string format)
        {
            string[] desiredChars;
            if (!_locales.TryGetValue(languageCode, out string desiredString))
                return format;

            desiredChars = desiredString.Select(c => c.ToString()).ToArray();

            Queue<char> queue = new Queue<char>(format);
            string result = "";
            do
            {
                char c = queue.Dequeue();
                
                switch (c)
                {
                    case 'y':
                        result += desiredChars[0];
                        break;
                    case 'M':
                        result += desiredChars[1];
                        break;
                    case 'd':
                        result += desiredChars[2];
                        break;
                    case 'H':
                        result += desiredChars[3];
                        break;
                    case 'm':
                        result += desiredChars[4];
                        break;
                    case 's':
                        result += desiredChars[5];
                        break;
                    default:
                        result += c.ToString();
                        break;
                }
            } while (queue.Count > 0);
            return result;
        }

        private void SetText(string text)
        {
            Changed = false;
            if (_mask != null)
            {
                // Clears all mask content so the new text is inserted from position 0.
                _mask.Remove(0, _mask.Count(true));

                if (IsNumericValueType())
                {
                    // handle vars like 00ADD23343&*^&%(*56766gbjnb898as
                    StringBuilder sb = new StringBuilder();

                    // Keeps only the digits. For example, "00AB12.5" becomes "00125".
                    foreach (var ch in text)
                    {
                        if (char.IsDigit(ch)) sb.Append(ch);
                    }

                    text = sb.ToString();

                    long l1;
                    // All-zero or digit-free input leaves the mask empty. Other input is
                    // left-padded with zeros to the number of empty slots, so "125" with five
                    // slots becomes "00125". Digit strings too long for a long fail TryParse and
                    // are padded, not cleared.
                    if (string.IsNullOrEmpty(text) || ((text.TryParse(out l1) && l1 == 0)))
                    {
                        text = string.Empty;
                    }
                    else
                    {
                        text = text.PadLeft(_mask.Count(MaskedEditText.Mask.Options.Characters.Empty), '0');
                    }
                }
                _mask.Insert(text, 0, null);

                text = _mask.ToString(MaskedEditText.Mask.Options.Characters.All) + '\0'; // add empty terminator
            }
            InnerSetText(text);
        }

        /// <summary>
        /// Converts the mask into a .NET numeric format. Each '#' or '0' becomes "0", and the first
        /// other character after a digit becomes a single '.', while later ones are dropped. For
        /// example, "###,##" gives "000.00".
        /// </summary>
        protected string GetNumericFormatFromMask()
        {
            StringBuilder sb = new StringBuilder();

            bool currentlyIntegerPart = false;
            bool currentlyFractionalPart = false;

            foreach (var ch in this.Mask)
            {
                if (ch == '#' || ch == '0')
                {
                    sb.Append("0"); if(!currentlyIntegerPart)
                    {
                        currentlyIntegerPart = true;
                    }
                    continue;
                }

                // currently in zone, but never had fractional separators
                if (currentlyIntegerPart)
                { 
                    if(!currentlyFractionalPart)
                    {
                        sb.Append(".");
                        currentlyFractionalPart = true;
                    }
                }
            }

            return sb.ToString();
        }

        private void InnerSetText(string text)
        {
            base.Text = text;
        }

        /// <summary>
        /// Selects the first valid mask position when focused
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {
            if (_mask == null)
            {
                base.OnGotFocus(e);
                return;
            }

            // Puts the caret on the first editable slot. The base focus handler is not called
            // while a mask is set.
            int validSelection = _mask.GetValidSelection(0, false, 0);
            Select(validSelection, 0);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (_mask == null)
            {
                base.OnKeyDown(e);
                return;
            }

            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete)
            {
                e.Handled = true;

                // With no selection, one character is removed: the one before the caret for
                // Backspace, or the one at the caret for Delete.
                int len = SelectionLength;
                if (len == 0) len = 1;

                int retPos;
                if (e.KeyCode == Keys.Back)
                {
                    _mask.Remove(SelectionLength > 0 ? SelectionStart : SelectionStart - 1, len, out retPos);
                }
                else
                {
                    _mask.Remove(SelectionStart, len, out retPos);
                }

                base.Text = _mask.ToString(MaskedEditText.Mask.Options.Characters.All) + '\0'; // add empty terminator

                // A negative position returned by the mask is clamped to 0.
                if (retPos < 0) retPos = 0;
                Select(retPos, 0);
                return;
            }
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                e.Handled = true;

                int cursorPosition = SelectionStart;                
                // The mask finds the next editable slot in the chosen direction. When Left jumps
                // more than one position, the caret lands one slot after the found position. The
                // caret never goes past the end of the filled text.
                int newPosition = _mask.GetValidSelection(SelectionStart, e.KeyCode == Keys.Left, 1);
                

                if ((e.KeyCode == Keys.Left) && (cursorPosition - newPosition) > 1)
                {
                    ++newPosition;
                }

                int max = _mask.GetMaxFilledLength();
                if (newPosition > max)
                    newPosition = max;

                Select(newPosition, 0);
                return;
            }

            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (_mask == null)
            {
                base.OnKeyPress(e);
                return;
            }


            // Passes '\n' to the base handler. Other control characters are swallowed so they
            // cannot change the masked text.
            if (e.KeyChar == '\n')
            {
                base.OnKeyPress(e);
                return;
            }

            if (Char.IsControl(e.KeyChar))
            {
                e.Handled = true;
                return;
            }

            e.Handled = true;

            int retPos;

            // Inserts each printable character at the caret through the mask, which returns the
            // caret position to use next.
            _mask.Insert(e.KeyChar.ToString(), SelectionStart, out retPos);
            base.Text = _mask.ToString(MaskedEditText.Mask.Options.Characters.All) + '\0'; // add empty terminator
            Select(retPos, 0);
        }
    }

     /// <summary>
     /// The TryParse extension returns false instead of throwing when long.Parse fails, including
     /// on overflow. SetText relies on it, so overflowing digit strings are treated as non-zero.
     /// </summary>
     static class Extensions
    {
        internal static bool TryParse(this string l1, out long l2)
        {
            l2 = 0;
            try
            {
                long cl2 = long.Parse(l1);
                l2 = cl2;
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }
    }
}
