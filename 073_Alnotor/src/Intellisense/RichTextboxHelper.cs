using System.Collections.Generic;
using System.Windows.Forms;

namespace Alnotor.Intellisense
{
	/// <summary>
	/// The words of a rich text box around its caret, for the intellisense (RichTexBoxIntellisenseManager). In no
	/// part; written from its callers.
	/// </summary>
	internal static class RichTextboxHelper
	{
		private static bool IsWordChar(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_' || c == '.';
		}

		/// <summary>The word that ends at the caret (names and their dots).</summary>
		public static string GetLastWord(RichTextBox textBox)
		{
			string text = textBox.Text;
			int end = textBox.SelectionStart;
			int start = end;
			while (start > 0 && IsWordChar(text[start - 1]))
				start--;
			return text.Substring(start, end - start);
		}

		/// <summary>The text before the caret ends with the term.</summary>
		public static bool LastWordIs(RichTextBox textBox, string term)
		{
			int end = textBox.SelectionStart;
			return end >= term.Length && textBox.Text.Substring(end - term.Length, term.Length) == term;
		}

		/// <summary>The word before the white space that precedes the position.</summary>
		public static string GetLastWordSkipWhiteSpace(int start, string text)
		{
			int end = start;
			while (end > 0 && char.IsWhiteSpace(text[end - 1]))
				end--;
			int begin = end;
			while (begin > 0 && IsWordChar(text[begin - 1]))
				begin--;
			return text.Substring(begin, end - begin);
		}

		/// <summary>The names written in the text, each once.</summary>
		public static List<string> GetTokenNames(RichTextBox textBox)
		{
			List<string> names = new List<string>();
			foreach (string word in textBox.Text.Split(' ', '\t', '\r', '\n', '{', '}', '(', ')', ';', ',', '=', '+', '-', '*', '/', '<', '>', '"', ':'))
				if (word.Length > 0 && !char.IsDigit(word[0]) && !names.Contains(word))
					names.Add(word);
			return names;
		}
	}
}
