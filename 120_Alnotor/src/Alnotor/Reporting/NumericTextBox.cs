/*
 * Lets the user enter only digits, plus at most one dot or comma when AllowDecimal is set, up to
 * MaxTextLength characters. OnPreviewTextInput rejects bad typed input. OnTextChanged filters text
 * that arrives any other way, such as pasted text. ValueDouble parses the result, and Enter moves
 * focus to the next control.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Input;

namespace Alnotor.Reporting
{
	/// <summary>
	/// Restricts text change to numeric (digits) only
	/// </summary>
	public class NumericTextBox : TextBox
	{
		public NumericTextBox()
		{
			// By default a box holds up to four digits, such as "1234", and no separator.
			this.MaxTextLength = 4;
			this.AllowDecimal = false;
		}

		private static Dictionary<Key, char> keyToChar;
		static NumericTextBox()
		{
			keyToChar = new Dictionary<Key, char>();

			keyToChar.Add(Key.D0, '0');
			keyToChar.Add(Key.D1, '1');
			keyToChar.Add(Key.D2, '2');
			keyToChar.Add(Key.D3, '3');
			keyToChar.Add(Key.D4, '4');
			keyToChar.Add(Key.D5, '5');
			keyToChar.Add(Key.D6, '6');
			keyToChar.Add(Key.D7, '7');
			keyToChar.Add(Key.D8, '8');
			keyToChar.Add(Key.D9, '9');
			keyToChar.Add(Key.Decimal, '.');
			keyToChar.Add(Key.OemComma, ',');
		}


		public int MaxTextLength { get; set; }
		public bool AllowDecimal { get; set; }

		public double ValueDouble
		{
			get
			{
				// Text with a dot is parsed the same way in any culture, so "2.5" gives 2.5. Other
				// text uses the current culture, so a comma works where it is the decimal
				// separator.
				if (this.Text.Contains('.'))
					return double.Parse(this.Text, CultureInfo.InvariantCulture);
				return double.Parse(this.Text);
			}
		}

		protected override void OnPreviewTextInput(TextCompositionEventArgs e)
		{
			base.OnPreviewTextInput(e);

			// Typing is refused once the box is full, even when it would replace a selection.
			if (this.Text.Length >= this.MaxTextLength)
			{
				e.Handled = true;
				return;
			}

			var text = e.Text;
			// One bad character marks the whole input as handled, so none of it is inserted.
			for (int i = 0; i < text.Length; ++i)
			{
				var ch = text[i];
				// If it is decimal 2nd decimal should not be allowed
				if ((ch == '.' || ch == ',') && this.AllowDecimal
					&& !this.Text.Contains('.')
					&& !this.Text.Contains(',')
					)
					continue;

				// Not a digit - not allowed
				if (!char.IsDigit(ch))
				{
					e.Handled = true;
					break;
				}
			}
		}

		protected override void OnTextChanged(TextChangedEventArgs e)
		{
			var text = this.Text;
			for (int i = 0; i < text.Length; ++i)
			{
				var ch = text[i];
				// Any non-digit, separators included, triggers the filter; pasted text is then cut
				// to digits, plus one dot or comma when AllowDecimal, up to MaxTextLength.
				if (!char.IsDigit(ch) || ((ch == '.' || ch == ',') && this.AllowDecimal))
				{
					var filteredText = new StringBuilder();
					var hasSeparator = false;

					foreach (var fch in this.Text)
					{
						if (filteredText.Length >= this.MaxTextLength)
							break;

						if (char.IsDigit(fch))
							filteredText.Append(fch);
						else if ((fch == '.' || fch == ',') && this.AllowDecimal && !hasSeparator)
						{
							filteredText.Append(fch);
							hasSeparator = true;
						}
					}
					// Setting Text raises this handler again with the filtered text.
					this.Text = filteredText.ToString();
					break;
				}
			}

			base.OnTextChanged(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Return moves focus to the next control in tab order.
			if (e.Key == Key.Return)
			{
				this.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
			}
		}
	}
}
