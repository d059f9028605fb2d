/*
 * Text box that edits its content through a mask. It listens to its own EditText as a text watcher
 * and applies each keystroke to the Mask object, then rewrites the whole field from the mask's
 * rendering and puts the cursor where the mask reports. Numeric value types (Int32, Double,
 * Decimal) get a DynamicMask with numeric nodes, and their text is reduced to digits plus one
 * separator; other types use a Mask that displays empty placeholders. Selections are clamped into
 * the range the mask allows, and that range is recomputed after focus and after edits.
 */
using Android.Content;
using Android.Runtime;
using Android.Text;
using Java.Lang;
using System;
using System.Globalization;
using Alnotor.CompactForms.MaskedEditText.Mask;
using static Android.Views.View;
using Alnotor.CompactForms.MaskedEditText.Mask.Options;
using Android.Util;
using Android.Views;
using Alnotor.DataCollection;
using System.Linq;
using Math = System.Math;
using TypeCode = System.TypeCode;

namespace Alnotor.CompactForms.MaskedEditText
{
    public class MaskedEditText : TextBox, ITextWatcher, INoCopySpan
    {
        private const char COMMA_CHAR = ',';
        private const char DOT_CHAR = '.';
        /// <summary>
        /// Selection bounds: _maxLength is the mask's maximum filled length and _minLength its
        /// first valid position; OnSelectionChanged clamps selections into this range.
        /// </summary>
        private int _maxLength;
        private int _minLength;
        private Mask.Mask _mask;
        private bool _innerSelectionChange;
        /// <summary>
        /// Set by BeforeTextChanged when an edit adds characters, so that OnTextChanged feeds them
        /// to the mask.
        /// </summary>
        private bool _insert;
        /// <summary>
        /// Cursor position reported by the mask's last Remove or Insert, applied in
        /// AfterTextChanged.
        /// </summary>
        private int _cursor;
        /// <summary>
        /// Position of one edit in the watcher sequence: 0 is idle, 1 is after BeforeTextChanged
        /// and 2 is after OnTextChanged; each callback acts only at its own stage.
        /// </summary>
        private int _stage = 0;
        /// <summary>
        /// When true, the next OnSelectionChanged recomputes _maxLength and _minLength; it is set
        /// on gaining focus and after each edit.
        /// </summary>
        private bool _updateLength = true;

        public MaskedEditText(Android.Content.Context context) : base(context)
        {
        }

        private Mask.Mask _Mask
        {
            get { return _mask; }
        }

        /// <summary>
        /// Получает или задает строку маскирования
        /// </summary>
        public string Mask
        {
            get { return _Mask?.MaskString ?? string.Empty; }
            // The kind of mask is chosen from ValueType at the moment of assignment, so ValueType
            // should be set before Mask. Null or empty removes masking, and Text then falls back
            // to the plain text box.
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    _mask = null;
                    return;
                }

                // Если основным свойтвом является числовое значение, то используем соответствующую маску.
                if (ValueType == TypeCode.Int32 ||
                    ValueType == TypeCode.Double ||
                    ValueType == TypeCode.Decimal)
                {
                    _mask = new DynamicMask(value, new NumericNodeTypeProvider());
                }
                else
                {
                    _mask = new Mask.Mask(value, new DefaultNodeTypeProvider(), MaskOptions.DisplayMaskEmptyChar);
                }
            }
        }

        /// <summary>
        /// Получает связанный контрол-маску
        /// </summary>
        public Mask.Mask MaskControl
        {
            get { return _Mask; }
        }

        /// <summary>
        /// Gets or sets current text.
        /// </summary>
        public override string Text
        {
            get
            {
                if (_mask == null)
                {
                    return base.Text;
                }

                // While the mask counts any RequiredNullDisplayCharacter, Text reads as empty
                // rather than as a partial value.
                if (!_mask.Count(Characters.RequiredNullDisplayCharacter).Equals(0))
                {
                    return string.Empty;
                }

                //Особенный случай для обработки ввода чисел
                if (IsNumericValueType())
                {
                    string nn = _mask.ToString(Characters.All);
                    //Сформировать значение. Если не получается, то возвращаем null.

                    string result = GetValidNumericValue(nn);

                    return result;
                }

                // Non-numeric text joins filled, empty and decorator characters, so the literal
                // characters of the mask stay in the result.
                string s = _mask.ToString(Characters.Filled, Characters.Empty, Characters.Decorators);

                return s;
            }

            set
            {
                SetText(value);
            }
        }

        /// <summary>
        /// Returns false only when the mask has both empty and filled characters; no mask, an
        /// untouched mask and a complete mask all count as full.
        /// </summary>
        public bool IsFullCharactersSet
        {
            get
            {
                if (_Mask == null || string.IsNullOrEmpty(_Mask.MaskString))
                    return true;
                if (_Mask.Count(Characters.Empty) > 0 && _Mask.Count(Characters.Filled) > 0)
                    return false;
                return true;
            }

        }

        /// <summary>
        /// Keeps only digits and the first ',' or '.', converts that to the type of ValueType and
        /// returns the conversion's string. Null or empty input, or any exception, gives null. For
        /// example "1 234,5" becomes "1234,5" before conversion, and "1.2.3" becomes "1.23" because
        /// later separators are dropped.
        /// </summary>
        private string GetValidNumericValue(string text)
        {
            //Сформировать значение
            try
            {
                if (string.IsNullOrEmpty(text))
                {
                    return null;
                }

                StringBuilder nn = new StringBuilder();

                bool separtorFound = false;
                string separatorChar = string.Empty;

                // Without a separator only the digits are copied into nn.
                if (text.Contains(DOT_CHAR.ToString()) || text.Contains(COMMA_CHAR.ToString()))
                {
                    foreach (char c in text)
                    {
                        if (char.IsDigit(c))
                        {
                            nn.Append(c);
                        }
                        else if (!separtorFound && (c.Equals(COMMA_CHAR) || c.Equals(DOT_CHAR)))
                        {
                            nn.Append(c);
                            separtorFound = true;
                            separatorChar = c.ToString();
                        }
                    }
                }
                else
                {
                    foreach (char c in text)
                    {
                        if (char.IsDigit(c))
                        {
                            nn.Append(c);
                        }
                    }
                }

                string result = Convertion.Convert(nn.ToString(), DataCollection.Convertion.ToType(this.ValueType)).ToString();

                // Puts back a trailing separator and zero fraction that the conversion drops while
                // the user is typing, so "5," stays "5," instead of becoming "5".
                string tail = nn.ToString().Substring(nn.ToString().IndexOf(separatorChar));
                // With no separator, separatorChar is empty, IndexOf returns 0 and tail is the
                // whole string, but it is not used. For "12,00" tail is ",00" and is appended when
                // the result has no separator; for "12,05" the fraction is not all zeros, so
                // nothing is appended.
                if (separtorFound && !result.Contains(DOT_CHAR.ToString()) && !result.Contains(COMMA_CHAR.ToString())
                    && tail.Skip(1).All(ch => ch == '0'))
                    result += tail;

                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The mask is emptied, numeric input is normalised, and the text is inserted from position
        /// 0. The field then shows the mask's full rendering with a NUL character appended; without
        /// a mask the text is shown unchanged.
        /// </summary>
        private void SetText(string text)
        {
            if (_Mask != null )
            {
                _mask.Remove(0, _mask.Count(true));
                if (IsNumericValueType())
                    text = GetValidNumericValue(text);

                if (string.IsNullOrEmpty(text))
                    _mask.Insert(string.Empty, 0);
                else
                    _mask.Insert(text, 0);

                text = _mask.ToString(Characters.All) + '\0';
            }

            InnerSetText(text);
        }

        private void InnerSetText(string text)
        {
            // Runs on the UI thread through FormStack. The watcher is detached meanwhile so that
            // the programmatic write does not pass back into the mask as typing.
            FormStack.InvokeIfNeeded(() =>
            {
                // Identical text is skipped, which avoids a redundant rewrite and the selection
                // change it would cause.
                if (EditText.Text == text)
                {
                    return;
                }
                EditText.RemoveTextChangedListener(this);
                _innerSelectionChange = true;
                //Для нетекстовых классов ввода устанавливаем текст целиком.
                if ((EditText.InputType & (InputTypes.ClassNumber | InputTypes.ClassDatetime)) > 0)
                {
                    EditText.Text = text;
                }
                else
                {
                    if (EditText.EditableText == null)
                        return;

                    EditText.EditableText.Clear();
                    _innerSelectionChange = true;
                    EditText.EditableText.Append(text);
                }

                EditText.AddTextChangedListener(this);
            }, true);
        }

        protected override void OnVisibilityChanged(View changedView, ViewStates visibility)
        {
            if (_Mask != null && this == changedView && visibility == ViewStates.Visible)
            {
                // On becoming visible the field is re-rendered. The first argument is true unless
                // a hint is set and the control lacks focus, the same rule OnFocusChange applies.
                InnerSetText(_Mask.ToString(!HasHint || HasFocus, Characters.All));
            }
            base.OnVisibilityChanged(changedView, visibility);
        }

        protected override void OnFocusChange(bool hasFocus)
        {
            if (_Mask != null)
            {
                _innerSelectionChange = true;
                InnerSetText(HasHint ? _Mask.ToString(hasFocus, Characters.All) : _Mask.ToString(true, Characters.All));
                if (hasFocus)
                {
                    // On gaining focus the mask chooses the keyboard input type, starting from the
                    // current one.
                    EditText.InputType = _Mask.GetKeyboardInputType(EditText.InputType);
                }
            }

            // Makes the next selection change after focus recompute the allowed range.
            if (hasFocus)
                _updateLength = true;

            base.OnFocusChange(hasFocus);
        }

        protected override void OnSelectionChanged(int selStart, int selEnd)
        {
            // проверка на null на случай, если контрол еще не инициализирован.
            if (_Mask == null)
            {
                if (_innerSelectionChange)
                {
                    _innerSelectionChange = false;
                }

                base.OnSelectionChanged(selStart, selEnd);
                return;
            }

            //если флаг - (_updateLength) то пересчитывать длину префиксной и валидной части.
            if (_updateLength && _Mask != null)
            {
                _maxLength = _Mask.GetMaxFilledLength();
                _minLength = _Mask.GetValidSelection(0, false, 0, true); // don't use mask's length since it can be floating

                _updateLength = false;
            }

            // если выделение за границами префикса и валидной части, то перемещать курсор внутрь валидной части.
            if (selEnd > _maxLength || selStart > _maxLength || selStart < _minLength ||
                selEnd < _minLength)
            {
                // Example: with _minLength 3, _maxLength 8 and a tap at 1, the selection becomes
                // (3,3); if the text is only 2 characters long, the second clamp lowers it to
                // (2,2). base.OnSelectionChanged also receives these clamped values.
                selEnd = Math.Max(_minLength, Math.Min(selEnd, _maxLength));
                selStart = Math.Max(_minLength, Math.Min(selStart, _maxLength));

                // additionaly check if selection is not outside of the text length
                selEnd = Math.Max(-1, Math.Min(selEnd, base.Text.Length));
                selStart = Math.Max(-1, Math.Min(selStart, base.Text.Length));

                SetSelection(selStart, selEnd);
            }
            else if (_Mask.Count(Characters.Filled) == 0)
            {
                // With nothing filled in, the cursor goes to 0 for empty text and otherwise to
                // _maxLength.
                SetSelection(base.Text.Length == 0 ? 0 : _maxLength);
            }

            base.OnSelectionChanged(selStart, selEnd);
        }

        /// <summary>
        /// Both overloads mark the selection change as programmatic before delegating.
        /// </summary>
        public override void SetSelection(int index)
        {
            _innerSelectionChange = true;
            base.SetSelection(index);
        }

        public override void SetSelection(int start, int stop)
        {
            _innerSelectionChange = true;
            base.SetSelection(start, stop);
        }

        /// <summary>
        /// after == 0 means characters are only being removed, so they are taken out of the mask
        /// here while the old positions still apply. Any other edit is deferred to OnTextChanged,
        /// where the new characters can be read. Without a mask _stage stays 0, so the other two
        /// callbacks ignore the edit.
        /// </summary>
        void ITextWatcher.BeforeTextChanged(ICharSequence s, int start, int count, int after)
        {
            if (_stage != 0 || _Mask == null)
            {
                return;
            }

            if (after == 0)
            {
                // user is deleting character
                _Mask.Remove(start, count, out _cursor);
            }
            else
            {
                // user is inserting new character
                _insert = true;
            }

            ++_stage;
        }

        void ITextWatcher.OnTextChanged(ICharSequence s, int start, int before, int count)
        {
            if (_stage != 1)
            {
                return;
            }

            if (_Mask != null && _insert)
            {
                // The count characters placed at start are read from the new text and inserted
                // into the mask, which reports the resulting cursor.
                string chr = s.ToString().Substring(start, count);
                _Mask.Insert(chr, start, out _cursor, false);
                _insert = false;
            }

            ++_stage;
        }

        void ITextWatcher.AfterTextChanged(IEditable s)
        {
            if (_stage != 2)
            {
                return;
            }

            ++_stage;
            // paste
            if (_Mask != null)
            {
                // The field is rewritten from the mask's complete rendering, which also covers
                // pasted text. base.SetSelection is called directly, so _innerSelectionChange is
                // set by hand as the override would do.
                InnerSetText(_Mask.ToString(Characters.All));
                _updateLength = true;
                _innerSelectionChange = true;
                base.SetSelection(_cursor);
            }

            _stage = 0;
        }

        public override object Value
        {
            get
            {
                return base.Value;
            }
            // A numeric value is formatted with GetNumericFormatFromMask under the invariant
            // culture, which gives '.' as the separator, and is written through Text so it passes
            // through SetText and the mask. Null clears the text.
            set
            {
                if (string.IsNullOrEmpty(this.Mask))
                {
                    base.Value = value;
                }

                if (value == null)
                {
                    this.Text = "";
                    return;
                }

                // Форматируем особенным образом если это число
                if (IsNumericValueType())
                {
                    this.Text = Convertion.ToDecimal(value)
                                          .ToString(GetNumericFormatFromMask(), CultureInfo.InvariantCulture);
                }
                else
                {
                    base.Value = value;
                }
            }
        }

        /// <summary>
        /// Получает формат для конвертирования чисел из маски.
        /// </summary>
        /// <returns></returns>
        protected string GetNumericFormatFromMask()
        {
            // Each '#' or '0' becomes a '0' digit. The first other character after a digit becomes
            // '.', and every later non-digit character is dropped. Mask "###,##" gives "000.00",
            // so 12.5 shows as "012.50"; for "# ###,##" the space becomes the point and the result
            // is "0.00000".
            StringBuilder sb = new StringBuilder();
            bool wasNumberChar = false;
            bool wasDecimalChar = false;

            // В маске изменяемые числа указаны как "#"
            foreach (char ch in this.Mask)
            {
                if (ch == '#' || ch == '0')
                {
                    sb.Append("0");
                    wasNumberChar = true;
                }
                else if (wasNumberChar && !wasDecimalChar)
                {
                    sb.Append(".");
                    wasDecimalChar = true;
                }
            }

            return sb.ToString();
        }
    }
}
