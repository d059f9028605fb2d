/*
 * Adapts the shared completion manager to a MyMemo editor. The constructor wires the memo's list
 * box, popup form, owner control and text control into the base class. The overrides supply caret
 * position, word reading and insertion. GetLastWordStartPosition and GetMethodStartPosition find
 * where the typed fragment begins, delete it from the memo and return that index, where AppendWord
 * then inserts the chosen word.
 */
namespace Alnotor.Intellisense
{
    using Alnotor.Warehouse.Design;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    internal class MyMemoIntellisenseManager : IntellisenseManager
    {
        private MyMemo m_CodeTextBox;

        /// <summary>
        /// owner is the control the popup is placed against; it may differ from the memo.
        /// </summary>
        public MyMemoIntellisenseManager(MyMemo parent, Control owner)
        {
            this.m_CodeTextBox = parent;
            base.IntellisenseBox = this.m_CodeTextBox.IntellisenseBox;
            base.FormIntellisenseBox = this.m_CodeTextBox.FormIntellisenseBox;
            base.control = owner;
            base.textControl = this.m_CodeTextBox;
        }

        /// <summary>
        /// Measures the character before the caret inside the first TextBox child; returns (0,0)
        /// when the memo has none.
        /// </summary>
        private Point GetCursorPosition()
        {
            foreach (Control control in this.m_CodeTextBox.Controls)
            {
                TextBox box = control as TextBox;
                if (box != null)
                {
                    return box.GetPositionFromCharIndex(this.m_CodeTextBox.SelectionStart - 1);
                }
            }
            return new Point();
        }

        /// <summary>
        /// Maps from memo client coordinates through screen coordinates into owner client
        /// coordinates.
        /// </summary>
        protected override Point GetPositionFromCharIndex()
        {
            Point cursorPosition = this.GetCursorPosition();
            cursorPosition = this.m_CodeTextBox.PointToScreen(cursorPosition);
            return base.control.PointToClient(cursorPosition);
        }

        /// <summary>
        /// Deletes term only if it ends right before the caret. For example, with the caret at 20,
        /// "global:" (7 chars) removes indices 13 to 19.
        /// </summary>
        private static void DeleteLastTerm(MyMemo richTextbox, string term)
        {
            if (RichTextboxHelper.LastWordIs(richTextbox.Text, richTextbox.SelectionStart, term))
            {
                int num = term.Length;
                int start = richTextbox.SelectionStart;
                DeleteWord(richTextbox, start - num, num);
            }
        }

        private static void DeleteWord(MyMemo richTextbox, int start, int Length)
        {
            richTextbox.SelectionStart = start;
            richTextbox.SelectionLength = Length;
            richTextbox.SelectedText = "";
        }

        /// <summary>
        /// Removes a typed "global:" before the caret when the inserted name already starts with
        /// global::, so the prefix is not doubled.
        /// </summary>
        private static void CheckGlobal(MyMemo richTextbox, string term)
        {
            if (term.StartsWith("global::"))
            {
                DeleteLastTerm(richTextbox, "global:");
            }
        }

        protected override void AppendWord(string wordSelected, int lastWordPosition)
        {
            CheckGlobal(this.m_CodeTextBox, wordSelected);
            this.m_CodeTextBox.SelectionStart = lastWordPosition;
            this.m_CodeTextBox.SelectionLength = 0;
            this.m_CodeTextBox.SelectedText = wordSelected;
        }

        protected override string GetLastWord()
        {
            return RichTextboxHelper.GetLastWord(this.m_CodeTextBox.SelectionStart, this.m_CodeTextBox.Text);
        }

        /// <summary>
        /// Right after a scope operator, or when the last word ends with one, returns the caret and
        /// deletes nothing. Otherwise it walks left to the first whitespace or non-alphanumeric
        /// character, then deletes the identifier. For example, in "x = pro" with the caret at 7,
        /// the space at 3 stops the scan, "pro" is deleted and 4 returned. Exceptions in the word
        /// check are swallowed so the scan still runs.
        /// </summary>
        protected override int GetLastWordStartPosition()
        {
            MyMemo textBox = this.m_CodeTextBox;
            int start = textBox.SelectionStart;
            List<string> lastCharsOfScopeOperators = this.GetLastCharsOfScopeOperators();
            if (this.m_LastCharWasAScopeOperator)
            {
                return textBox.SelectionStart;
            }
            try
            {
                string lastWord = RichTextboxHelper.GetLastWord(textBox.SelectionStart, textBox.Text);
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
            // No boundary was found, so everything before the caret is the word.
            DeleteWord(textBox, 0, textBox.SelectionStart);
            return 0;
        }

        /// <summary>
        /// Widens the word start back over a call when the word follows '(' or ','. The inner call
        /// has already deleted the word, so the caret sits at the returned start and each
        /// DeleteWord removes up to it. After "new", the scan stops at the '(' and includes it.
        /// </summary>
        protected override int GetMethodStartPosition()
        {
            MyMemo textBox = this.m_CodeTextBox;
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
            // Runs after the word deletion, so it inspects the text just before the caret.
            bool flag = this.IsNew();
            if ((item == "(") & flag)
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
                if ((item == "(") & flag)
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
        /// Only the text before the caret is scanned, so names appearing only after it are not
        /// offered.
        /// </summary>
        public override List<string> GetTokenNames()
        {
            string text = this.m_CodeTextBox.Text.Substring(0, this.m_CodeTextBox.SelectionStart);
            return DorriZa.SyntaxHighlightingTextBox.FindTokens.GetTokenNames(text);
        }

        /// <summary>
        /// For example, in "x = new Foo" with the caret at 11, lastWord is "Foo" and start is 8.
        /// Index 7 is a space and the previous word is "new", so the result is true. Starts below 3
        /// cannot follow "new ".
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
