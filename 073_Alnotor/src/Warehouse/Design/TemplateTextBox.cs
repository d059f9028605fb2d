/*
 * Syntax-highlighting text box for template text. Each distinct text change is checked, either as
 * a single expression or as a text block, and the background turns misty rose when that check
 * throws. ParseAndColorize builds RTF from the template lexer's tokens. It first writes the preset
 * colored spans from FindTokens, then matches each remaining token to a highlight descriptor,
 * chosen with the help of the enclosing token kept on a bracket stack. Static helpers escape
 * characters above 127 as RTF Unicode sequences.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Collections.Generic;
using Alnotor.CompactForms;
using Alnotor.Parsing.Parsers;
using Alnotor.Parsing;
using System.Collections;
using DorriZa.SyntaxHighlightingTextBox;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Signature of the colorizing hooks. sb is the RTF being built, so a handler can append its
	/// own output at that point.
	/// </summary>
	public delegate void OnMatchTokenHandler(Token curToken, Token context, StringBuilder sb, HighlightDescriptor hd);

	class TemplateTextBox : DorriZa.SyntaxHighlightingTextBox.SyntaxHighlightingTextBox
	{
		public TemplateTextBox()
		{
			AddContextMenu();
		}

		void AddContextMenu()
		{
			ContextMenu contextMenu = new ContextMenu();
			MenuItem menuItemCut = new MenuItem(MultiLang.TR.Translate("BLIKZw-1376" /*Cut*/, "Cut"), OnCut);
			MenuItem menuItemCopy = new MenuItem(MultiLang.TR.Translate("BLIKZw-1375" /*Copy*/, "Copy"), OnCopy);
			MenuItem menuItemPaste = new MenuItem(MultiLang.TR.Translate("BLIKZA-1350" /*Paste*/, "Paste"), OnPaste);
			contextMenu.MenuItems.Add(menuItemCut);
			contextMenu.MenuItems.Add(menuItemCopy);
			contextMenu.MenuItems.Add(menuItemPaste);
			this.ContextMenu = contextMenu;
		}

		void OnCut(object sender, EventArgs e)
		{
			Cut();
		}

		void OnCopy(object sender, EventArgs e)
		{
			Copy();
		}

		void OnPaste(object sender, EventArgs e)
		{
			base.Paste();
		}

		public bool CheckParsing { get; set; }

		/// <summary>
		/// The descriptor event fires just before a matched token's descriptor formatting is
		/// written. The default event fires just before default formatting is restored, and only
		/// for tokens without a line break.
		/// </summary>
		public event OnMatchTokenHandler OnMatchTokenBeforeSetDescriptorSettingsHandler;
		public event OnMatchTokenHandler OnMatchTokenBeforeSetDefaultSettingsHandler;

		protected override void OnTextChanged(EventArgs e)
		{
			// Returning early for equal text means base handling and validation run once for each
			// distinct value.
			if (this.oldText == Text)
				return;
			this.oldText = Text;

			base.OnTextChanged(e);

			// Blank text counts as valid: only the background is reset, and the parse result is
			// discarded.
			if (Text.Trim() == "")
			{
				TextBlock.Parse("<b></b>");
				BackColor = Color.White;
				return;
			}

			if (this.AllContentIsExpression)
			{
				try
				{
					string expr = Text;
					if (expr != null)
					{
						expr = expr.Trim();
						// One leading brace is stripped, and a trailing one only after that. For
						// example, " {a+b} " becomes "a+b", while "a+b}" is left as is.
						if (expr.StartsWith("{"))
						{
							expr = expr.Substring(1);
							if (expr.EndsWith("}"))
								expr = expr.Substring(0, expr.Length - 1);
						}
					}

					// Only whether Compile throws matters here; the compiled result is not used.
					CompiledCode code = CompiledCode.Compile(expr);
					BackColor = Color.White;
				}
				catch
				{
					if (BackColor != Color.MistyRose)
						BackColor = Color.MistyRose;
				}
			}
			else
			{
				try
				{
					// As with expressions, only the success or failure of the parse decides the
					// background color.
					TextBlock tb = TextBlock.Parse(Text, true);
					BackColor = Color.White;
				}
				catch (Exception ex)
				{
					if (BackColor != Color.MistyRose)
						BackColor = Color.MistyRose;
				}
			}
		}

		/// <summary>
		/// Last text handled by OnTextChanged, used to ignore repeated change events for the same
		/// text.
		/// </summary>
		private string oldText;

		private HighlightDescriptor FindHighlightDescriptor(Token token, Token context)
		{
			string value = token.Value;

			HighlightDescriptor found = null;

			// Descriptors are tried in list order, and the first accepted one wins.
			foreach (HighlightDescriptor hd in this.HighlightDescriptors)
			{
				string pattern = CaseSensitive ? hd.Token : hd.Token.ToUpper();
				bool match = false;
				// An escaped brace \{ in the token is compared as a plain { by the text-based
				// modes.
				string str = value.Replace(@"\{", "{");

				switch (hd.DescriptorRecognition)
				{
					case DescriptorRecognition.WholeWord:
						if (str == pattern)
							match = true;
						break;
					case DescriptorRecognition.StartsWith:
						if (str.StartsWith(pattern))
							match = true;
						break;
					case DescriptorRecognition.Contains:
						if (str.IndexOf(pattern) != -1)
							match = true;
						break;
					case DescriptorRecognition.ByLexemName:
						// This mode ignores the token text and compares the lexer rule name with
						// the descriptor token.
						if (token.Lexeme.Name == hd.Token)
							match = true;
						break;
				}

				if (match)
				{
					if (hd is ContextHighlightDescriptor)
					{
						ContextHighlightDescriptor chd = hd as ContextHighlightDescriptor;

						// A context descriptor with an empty Context list applies only when there
						// is no enclosing token. Otherwise the enclosing token's value must be in
						// its list. A rejected match lets the loop go on to later descriptors.
						bool ok = false;
						if (context == null && chd.Context.Count == 0)
							ok = true;
						else if (context != null && chd.Context.Contains(context.Value))
							ok = true;

						if (!ok)
							continue;

						found = hd;
						break;
					}
					else
					{
						found = hd;
						break;
					}
				}
			}

			return found;
		}

		/// <summary>
		/// Raises the event only when a handler is attached. A derived class can override this to
		/// change when the event is raised.
		/// </summary>
		protected virtual void OnMatchTokenBeforeSetDescriptorSettings(Token curToken, Token context, System.Text.StringBuilder sb, HighlightDescriptor hd)
		{
			if (this.OnMatchTokenBeforeSetDescriptorSettingsHandler != null)
				this.OnMatchTokenBeforeSetDescriptorSettingsHandler(curToken, context, sb, hd);
		}

		protected virtual void OnMatchTokenBeforeSetDefaultSettings(Token curToken, Token context, System.Text.StringBuilder sb, HighlightDescriptor hd)
		{
			if (this.OnMatchTokenBeforeSetDefaultSettingsHandler != null)
				this.OnMatchTokenBeforeSetDefaultSettingsHandler(curToken, context, sb, hd);
		}

		static public bool CheckRtfText(string text)
		{
			// Returns true when every character is 7-bit ASCII, or when the text is null or empty.
			if (string.IsNullOrEmpty(text))
				return true;
			foreach (char ch in text)
			{
				if ((int)ch > 127)
					return false;
			}
			return true;
		}

		static string Trim(string str)
		{
			if (string.IsNullOrEmpty(str))
				return str;
			// Removes any run of braces from both ends, so "{{x}}" gives "x".
			return str.Trim(new char[] { '{', '}' });
		}

		static public string GetRtfString(string s, bool prepare = true)
		{
			if (string.IsNullOrEmpty(s))
				return s;

			if (prepare)
				s = TextColorizer.Current.PrepareText(s);

			// The doubled length is just an initial capacity; the builder still grows for long
			// escape sequences.
			StringBuilder sb = new StringBuilder(s.Length * 2);

			AddToSb(sb, s);

			return sb.ToString();
		}


        static public void AddToSb(StringBuilder sb, string s)
		{
			foreach (char c in s)
			{
                AddToSb(sb, c);
			}
		}

		static void AddToSb(StringBuilder sb, char c)
		{
			if ((int)c > 127)
				sb.Append("\\u" + System.Convert.ToUInt32(c) + "?");
			else
				sb.Append(c);
		}

		/// <summary>
		///  КЛЮЧЕВЫЕ СЛОВА и ВАЖНЫЕ ПЕРЕМЕННЫЕ
		/// </summary>
		private void SetImpotantVariableOrKeyVords(StringBuilder sb, ColorText ct, Hashtable fonts, Hashtable colors)
		{
			// Writes the span in its own color and then restores the default settings, so the
			// following tokens are not tinted.
			SetDescriptorSettings(sb, null,  ct.Color, colors, fonts);
			AddToSb(sb, ct.RtfValue);
			SetDefaultSettings(sb, colors, fonts);
		}

		private bool CheckKeyWords(StringBuilder sb, Token token, Dictionary<int, ColorText> ctd, Hashtable fonts, Hashtable colors, out int lastPosition)
		{
			lastPosition = -1;
			// ctd is keyed by the start position of each colored span, so only a token that starts
			// exactly at a span triggers it.
			if (!ctd.ContainsKey(token.Position))
				return false;
			ColorText ct = ctd[token.Position];
			SetImpotantVariableOrKeyVords(sb, ct, fonts, colors);
			// lastPosition is the first position after the span; a span at 5 with length 4 gives
			// 9.
			lastPosition = ct.StartPosition + ct.Length;
			return true;
		}

		protected override void ParseAndColorize(StringBuilder sb, Hashtable fonts, Hashtable colors)
		{
			try
			{
                var tokensEnumer = TemplatesParser.Lexer.Tokenize(this.Text);
                // The tokens and the colored spans both come from the same Text, so token
                // positions can be looked up in ctd.
                Dictionary<int, ColorText> ctd = FindTokens.GetPosColorText(this.Text);

                TokensReader r = new TokensReader(tokensEnumer);
                Stack<Token> stackTokens = new Stack<Token>();
                Token curToken = null;
                Token lastToken = null;
                int lastKeyWordPos = -1;
                while (!r.IsEOF)
                {
                    if (!FindTokens.IsEmptyToken(curToken))
                    {
                        lastToken = curToken;
                    }

                    curToken = r.ReadOne();

                    // Tokens that start inside a span already written are dropped. With
                    // lastKeyWordPos 9, tokens at 6 or 8 are skipped and a token at 9 is
                    // processed. CheckKeyWords runs only when that test fails, and it resets
                    // lastKeyWordPos to -1 when no span starts at the token.
                    if (lastKeyWordPos > curToken.Position || CheckKeyWords(sb, curToken, ctd, fonts, colors, out lastKeyWordPos))
                        continue;

                    // Text that contains a newline is written without highlighting, with '\', '{'
                    // and '}' escaped, one line break at a time.
                    if (curToken.Value.IndexOf("\n") != -1)
                    {
                        string text = curToken.Value.Replace("\\", "\\\\").Replace("{", "\\{").Replace("}", "\\}");
                        for (int i = 0; i < text.Length; i++)
                        {
                            if (text[i] == '\n')
                                AddNewLine(sb);
                            else
                                AddToSb(sb, text[i]);

                        }
                    }
                    else
                    {
                        // The context is the innermost open token on the stack, or null at the top
                        // level.
                        Token context = stackTokens.Count > 0 ? stackTokens.Peek() : null;
                        HighlightDescriptor hd = FindHighlightDescriptor(curToken, context);
                        if (hd != null)
                        {
                            OnMatchTokenBeforeSetDescriptorSettings(curToken, context, sb, hd);
                            this.SetDescriptorSettings(sb, hd, colors, fonts);
                        }

                        // Backslashes are doubled before braces are escaped, so the backslashes
                        // added for braces are not doubled again; "{a}" becomes "\{a\}".
                        string str = curToken.Value.Replace("\\", "\\\\").Replace("{", "\\{").Replace("}", "\\}");
                        if (str.IndexOf("\n") != -1)
                        {
                            for (int i = 0; i < str.Length; i++)
                            {
                                if (str[i] == '\n')
                                    AddNewLine(sb);
                                else
                                    AddToSb(sb, str[i]);
                            }
                        }
                        else
                        {
                            AddToSb(sb, str);

                            if (hd != null)
                            {
                                OnMatchTokenBeforeSetDefaultSettings(curToken, context, sb, hd);
                                // Defaults are restored only when a descriptor's settings were
                                // applied above.
                                this.SetDefaultSettings(sb, colors, fonts);
                            }
                            // Stack rules: < and { always open a context, : only directly inside
                            // {, and ; and ( only directly after :.
                            if (curToken.Value == "<" || curToken.Value == "{")
                            {
                                stackTokens.Push(curToken);
                            }
                            else if (curToken.Value == ":")
                            {
                                if (context != null && context.Value == "{")
                                    stackTokens.Push(curToken);
                            }
                            else if (curToken.Value == ";")
                            {
                                if (context != null && context.Value == ":")
                                    stackTokens.Push(curToken);
                            }
                            else if (curToken.Value == "(")
                            {
                                if (context != null && context.Value == ":")
                                    stackTokens.Push(curToken);
                            }
                            else if (curToken.Value == ">" || curToken.Value == "}" || (curToken.Value == ")" && context != null && context.Value == "("))
                            {
                                // A closing >, }, or ) whose context is ( pops tokens until a
                                // token whose lexeme is named opbr has been removed or the stack
                                // is empty.
                                while (stackTokens.Count > 0)
                                {
                                    Token t = stackTokens.Pop();
                                    if (t.Lexeme.Name == "opbr")
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
			{
				// Nothing to do
			}

		}

		internal void SetIntellisenseBoxOwner(System.Windows.Forms.Control owner)
		{
			// Acts only when the box has a different parent. It moves the box under owner and
			// points IntellisenseManager at the same control.
			if (this.FormIntellisenseBox.Parent != owner)
			{
				this.FormIntellisenseBox.Parent.Controls.Remove(this.FormIntellisenseBox);
				owner.Controls.Add(this.FormIntellisenseBox); // Чтобы оно теперь показывалось всегда вне зависимости от формы
				IntellisenseManager.SetParentControl(owner);
			}
		}

	}
}
