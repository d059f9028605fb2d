/*
 * A TextBox that rejects typed characters which would make the full text fail a regular
 * expression. Setting Regexp compiles the pattern anchored to the whole text; an invalid pattern
 * turns filtering off. On each key press it builds the text that would result from replacing the
 * selection with the typed character. If that text does not match, the key is marked handled.
 * Control characters such as backspace always pass.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Alnotor.CompactForms
{
    public class RegexpTextBox : TextBox
    {
        private Regex regex = null;

        string regexp = "";

        public string Regexp
        {
            get { return this.regexp; }
            set
            {
                this.regexp = value;
                try
                {
                    // Wrapping in ^(?:…)$ makes alternations apply to the whole text: "a|b"
                    // becomes ^(?:a|b)$.
                    this.regex = new System.Text.RegularExpressions.Regex("^(?:" + value + ")$");
                }
                catch (Exception)
                {
                    this.regex = null;
                }
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            try
            {
                if (regex != null && !Char.IsControl(e.KeyChar))
                {
                    // With Text "12", the selection at 1 with length 1, and the key '5', the
                    // candidate is "15".
                    string newvalue = Text.Substring(0, SelectionStart) +
                                      e.KeyChar.ToString() +
                                      Text.Substring(SelectionStart + SelectionLength);
                    var m = regex.Match(newvalue);
                    // Every intermediate text must match in full. With \d{3} even the first digit
                    // is refused, while \d{0,3} accepts one to three digits.
                    if (!m.Success)
                        e.Handled = true;
                }

            }
            catch (Exception ex)
            {
                // Exceptions are logged and the key is then passed on without being blocked.
                Log.Write(String.Format("OnKeyPress with mask '{0}' '{1}' '{2}'", this.regex, this.Text, e.KeyChar), ex);

            }

            base.OnKeyPress(e);
        }



    }
}
