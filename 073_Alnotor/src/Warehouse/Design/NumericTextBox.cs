using System;
using System.Globalization;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// A text box that takes only a number: digits, at most the given count of decimal places
    /// after the culture's separator, and a leading minus sign where negatives are allowed.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        readonly int decimals;
        readonly bool allowNegative;

        public NumericTextBox(int decimals, bool allowNegative)
        {
            this.decimals = decimals;
            this.allowNegative = allowNegative;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (char.IsControl(e.KeyChar))
                return;
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string text = Text.Substring(0, SelectionStart) + e.KeyChar + Text.Substring(SelectionStart + SelectionLength);
            e.Handled = !IsNumber(text, separator);
        }

        bool IsNumber(string text, string separator)
        {
            int start = allowNegative && text.StartsWith("-") ? 1 : 0;
            int point = text.IndexOf(separator, start, StringComparison.Ordinal);
            if (point >= 0 && (decimals == 0 || text.Length - point - separator.Length > decimals))
                return false;
            for (int i = start; i < text.Length; i++)
            {
                if (point >= 0 && i >= point && i < point + separator.Length)
                    continue;
                if (!char.IsDigit(text[i]))
                    return false;
            }
            return true;
        }
    }
}
