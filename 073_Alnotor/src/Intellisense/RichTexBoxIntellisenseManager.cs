/*
 * Adapts the shared completion manager to the syntax-highlighting rich text box, which serves as
 * both the popup anchor and the text control. The overrides report the caret point, read the last
 * word and token names through RichTextboxHelper on the box itself, and locate the start of the
 * current word or call. Both start finders delete the typed fragment so AppendWord can insert the
 * completion at the returned index. The scanning rules match MyMemoIntellisenseManager.
 */
namespace Alnotor.Intellisense
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using CodeTextBox = DorriZa.SyntaxHighlightingTextBox.SyntaxHighlightingTextBox;

    internal class RichTexBoxIntellisenseManager : IntellisenseManager
    {
        private CodeTextBox m_CodeTextBox;

        /// <summary>
        /// Unlike the memo variant, this constructor gives the list box a reference back to this
        /// manager, and owner and text control are the same editor.
        /// </summary>
        public RichTexBoxIntellisenseManager(CodeTextBox parent)
        {
            this.m_CodeTextBox = parent;
            base.IntellisenseBox = this.m_CodeTextBox.IntellisenseBox;
            base.FormIntellisenseBox = this.m_CodeTextBox.FormIntellisenseBox;
            base.control = this.m_CodeTextBox;
            base.textControl = parent;
            base.IntellisenseBox.IntellisenseManager = this;
        }

        private Point GetCursorPosition()
        {
            foreach (Control control2 in this.m_CodeTextBox.Controls)
            {
                RichTextBox box = control2 as RichTextBox;
                if (box != null)
                {
                    return box.GetPositionFromCharIndex(this.m_CodeTextBox.SelectionStart - 1);
                }
            }
            return new Point();
        }

        /// <summary>
        /// Uses the caret index itself. When the editor is also the owner, the point needs no
        /// conversion; otherwise it is mapped through screen coordinates.
        /// </summary>
        protected override Point GetPositionFromCharIndex()
        {
            Point position = this.m_CodeTextBox.GetPositionFromCharIndex(this.m_CodeTextBox.SelectionStart);
            if (this.m_CodeTextBox == base.control)
            {
                return position;
            }
            position = this.m_CodeTextBox.PointToScreen(position);
            return base.control.PointToClient(position);
        }

        /// <summary>
        /// For example, with the caret at 30 and term "global:", indices 23 to 29 are removed if
        /// they hold that term.
        /// </summary>
        private static void DeleteLastTerm(RichTextBox richTextbox, string term)
        {
            if (RichTextboxHelper.LastWordIs(richTextbox, term))
            {
                int termLength = term.Length;
                int start = richTextbox.SelectionStart;
                DeleteWord(richTextbox, start - termLength, termLength);
            }
        }

        private static void DeleteWord(RichTextBox richTextbox, int start, int Length)
        {
            richTextbox.SelectionStart = start;
            richTextbox.SelectionLength = Length;
            richTextbox.SelectedText = "";
        }

        /// <summary>
        /// Avoids a doubled prefix when the inserted name already carries global::.
        /// </summary>
        private static void CheckGlobal(RichTextBox richTextbox, string term)
        {
            if (term.StartsWith("global::"))
            {
                DeleteLastTerm(richTextbox, "global:");
            }
        }

        /// <summary>
        /// A zero-length selection makes the SelectedText assignment an insertion at
        /// lastWordPosition.
        /// </summary>
        protected override void AppendWord(string wordSelected, int lastWordPosition)
        {
            CheckGlobal(this.m_CodeTextBox, wordSelected);
            this.m_CodeTextBox.SelectionStart = lastWordPosition;
            this.m_CodeTextBox.SelectionLength = 0;
            this.m_CodeTextBox.SelectedText = wordSelected;
        }

        protected override string GetLastWord()
        {
            return RichTextboxHelper.GetLastWord((RichTextBox)this.m_CodeTextBox);
        }

        /// <summary>
        /// Returns the caret unchanged right after a scope operator, or when the last word ends
        /// with one. Otherwise it walks left to whitespace or a symbol, then deletes the
        /// identifier. For example, in "a.b + cou" with the caret at 9, the space at 5 stops the
        /// scan, "cou" is deleted and 6 returned.
        /// </summary>
        protected override int GetLastWordStartPosition()
        {
            CodeTextBox textBox = this.m_CodeTextBox;
            int start = textBox.SelectionStart;
            List<string> lastCharsOfScopeOperators = this.GetLastCharsOfScopeOperators();
            if (this.m_LastCharWasAScopeOperator)
            {
                return textBox.SelectionStart;
            }
            // Any exception while reading the last word is ignored, and the character scan
            // decides.
            try
            {
                string lastWord = RichTextboxHelper.GetLastWord((RichTextBox)this.m_CodeTextBox);
                if (!string.IsNullOrEmpty(lastWord))
                {
                    string t = lastWord.Substring(lastWord.Length - 1, 1);
                    if (lastCharsOfScopeOperators.Contains(t))
                    {
                        return textBox.SelectionStart;
                    }
                }
            }
            catch
            {
            }
            for (; start > 0; start--)
            {
                string item = textBox.Text.Substring(start - 1, 1);
                if (char.IsWhiteSpace(item, 0) || !char.IsLetterOrDigit(item[0]))
                {
                    DeleteWord(textBox, start, textBox.SelectionStart - start);
                    return start;
                }
                if (lastCharsOfScopeOperators.Contains(item))
                {
                    DeleteWord(textBox, start, textBox.SelectionStart - start);
                    return start;
                }
            }
            // No boundary was found, so the text from 0 to the caret is removed.
            DeleteWord(textBox, 0, textBox.SelectionStart);
            return 0;
        }

        /// <summary>
        /// When the word follows '(' or ',', the range widens left over earlier arguments and the
        /// call name until whitespace or another symbol. After "new", the scan stops at '(' and
        /// includes it. The word has already been deleted, so SelectionStart equals the start being
        /// moved.
        /// </summary>
        protected override int GetMethodStartPosition()
        {
            CodeTextBox textBox = this.m_CodeTextBox;
            int lastWordStartPosition = this.GetLastWordStartPosition();
            if (lastWordStartPosition == 0)
            {
                return lastWordStartPosition;
            }
            string item = textBox.Text.Substring(lastWordStartPosition - 1, 1);
            if ((item != "(") && (item != ","))
            {
                return lastWordStartPosition;
            }
            // Evaluated after the word deletion, against the text just before the caret.
            bool afterNew = this.IsNew();
            if ((item == "(") & afterNew)
            {
                lastWordStartPosition--;
                DeleteWord(textBox, lastWordStartPosition, textBox.SelectionStart - lastWordStartPosition);
                return lastWordStartPosition;
            }
            lastWordStartPosition--;
            List<string> lastCharsOfScopeOperators = this.GetLastCharsOfScopeOperators();
            while (lastWordStartPosition > 1)
            {
                item = textBox.Text.Substring(lastWordStartPosition - 1, 1);
                if ((item == "(") & afterNew)
                {
                    lastWordStartPosition--;
                    DeleteWord(textBox, lastWordStartPosition, textBox.SelectionStart - lastWordStartPosition);
                    return lastWordStartPosition;
                }
                if (char.IsWhiteSpace(item, 0) || (!char.IsLetterOrDigit(item[0]) && ((item != "(") && (item != ","))))
                {
                    DeleteWord(textBox, lastWordStartPosition, textBox.SelectionStart - lastWordStartPosition);
                    return lastWordStartPosition;
                }
                if (lastCharsOfScopeOperators.Contains(item))
                {
                    DeleteWord(textBox, lastWordStartPosition, textBox.SelectionStart - lastWordStartPosition);
                    return lastWordStartPosition;
                }
                lastWordStartPosition--;
            }
            DeleteWord(textBox, 0, textBox.SelectionStart);
            return 0;
        }

        /// <summary>
        /// The helper receives the whole box, whereas the memo variant passes only the text before
        /// the caret.
        /// </summary>
        public override List<string> GetTokenNames()
        {
            return RichTextboxHelper.GetTokenNames(this.m_CodeTextBox);
        }

        /// <summary>
        /// For example, in "var p = new Pal" with the caret at 15, start is 12 and index 11 is a
        /// space. The word before it is "new", so the result is true. "x.Pal" returns false because
        /// a '.' precedes the word.
        /// </summary>
        protected override bool IsNew()
        {
            string lastWord = this.GetLastWord();
            int start = this.m_CodeTextBox.SelectionStart - lastWord.Length;
            string text = this.m_CodeTextBox.Text;
            if (start < 3)
            {
                return false;
            }
            string item = text.Substring(start - 1, 1);
            if (!char.IsWhiteSpace(item, 0))
            {
                return false;
            }
            lastWord = RichTextboxHelper.GetLastWordSkipWhiteSpace(start, text);
            return (lastWord == "new");
        }
    }
}
