/*
 * Flattens a parsed TextBlock tree into lines of label nodes: a list of
 * LabelTemplateSimpleFormatString, each holding LabelTemplateSimpleFormatNode items. Text is split
 * on newlines, a line-break block starts a new line, and other non-HTML blocks are rendered
 * through ToFormattedString. Every HTML block stamps its alignment, font size and selected
 * attributes onto each node produced beneath it. New nodes always join the last line, and a new
 * line is only opened at a break. A single shared instance with a private constructor is exposed
 * through Instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Alnotor.CompactForms {
	public class TextBlockToSimpleLabelFormat {
		private static TextBlockToSimpleLabelFormat _instance;
		/// <summary>
		/// The instance is created on first access and reused afterwards.
		/// </summary>
		public static TextBlockToSimpleLabelFormat Instance {
			get {
				if(_instance == null) {
					_instance = new TextBlockToSimpleLabelFormat();
				}
				return _instance;
			}
		}

		public IEnumerable<LabelTemplateSimpleFormatString> CreateFormatNodes(string labelTemplate) {
			if (String.IsNullOrEmpty(labelTemplate)) return new List<LabelTemplateSimpleFormatString>();
			TextBlock tbs = TextBlockParser.Parse(labelTemplate);
			return CreateFormatNodes(tbs);
		}

		/// <summary>
		/// At top level, a text block is split into lines, and an HTML block has each child
		/// processed. The top-level HTML block's own properties are not applied. Any other block
		/// type yields an empty list.
		/// </summary>
		public IEnumerable<LabelTemplateSimpleFormatString> CreateFormatNodes(TextBlock tb) {
			List<LabelTemplateSimpleFormatString> allNodes = new List<LabelTemplateSimpleFormatString>();
			if (tb == null) return allNodes;
			if (tb is TextTextBlock) {
				CreateFormatNodesByText((tb as TextTextBlock).DisplayedLocalizedText, allNodes);
			} else if (tb is HtmlTextBlock) {
				for(int i = 0; i < tb.ChildCount; i++) {
					TextBlock tbs = tb.GetChildAt(i);
					CreateFormatNodesForTextBlock(tbs, allNodes);
				}
			}
			return allNodes;
		}

		void CreateFormatNodesForTextBlock(TextBlock tb, List<LabelTemplateSimpleFormatString> result) {
			if (tb is HtmlTextBlock) {
				CreateFormatNodesForHTMLTextBlock(tb as HtmlTextBlock, result);
			} else if (tb is TextTextBlock) {
				CreateFormatNodesByText((tb as TextTextBlock).DisplayedLocalizedText, result);
			} else if (tb is BrTextBlock) {
				CreateFormatNodesByText("\r\n", result);
			} else {
				CreateFormatNodesByText(tb.ToFormattedString(), result);
			}
		}

		/// <summary>
		/// Child nodes are collected in a separate list first, so this block's properties can be
		/// applied to all of them. Because outer blocks run after inner ones on the same nodes,
		/// outer values overwrite inner ones. The first collected line continues the current line.
		/// For example, with result [X] and children giving [A],[B], the outcome is [X,A],[B].
		/// </summary>
		void CreateFormatNodesForHTMLTextBlock(HtmlTextBlock tb, List<LabelTemplateSimpleFormatString> result) {
			if (tb.ChildCount <= 0) return;
			List<LabelTemplateSimpleFormatString> curResult = new List<LabelTemplateSimpleFormatString>();
			foreach(TextBlock tbChild in tb.TextBlocks) {
				CreateFormatNodesForTextBlock(tbChild, curResult);
			}
			bool isFirstString = true;
			foreach (LabelTemplateSimpleFormatString str in curResult) {
				if (!isFirstString) result.Add(new LabelTemplateSimpleFormatString());
				foreach (LabelTemplateSimpleFormatNode nd in str) {
					SetHtmlTextBlockProperties(tb, nd);
					AddNodeToCurrentString(nd, result);
				}
				isFirstString = false;
			}
		}

		void SetHtmlTextBlockProperties(HtmlTextBlock tb, LabelTemplateSimpleFormatNode node) {
			if (tb.ContentAlign.HasValue) {
				node.Align = tb.ContentAlign.Value;
			}
			// A negative size means none is set. A fractional size is truncated by the int cast.
			float fontSize = tb.CalcFontSize(1);
			if (fontSize >= 0) {
				node.FontSize = (int)fontSize;
			}
			string value = tb.GetAttribute("fillstring");
			if(!string.IsNullOrEmpty(value)) {
				// bool.Parse and int.Parse throw on malformed attribute values, and nothing here
				// catches them.
				node.FillString = bool.Parse(value);
			}
			value = tb.GetAttribute("FontBrightness");
			if (!string.IsNullOrEmpty(value)) {
				node.FontBrightness = int.Parse(value);
			}
			value = tb.GetAttribute("FontType");
			if (!string.IsNullOrEmpty(value)) {
				node.FontType = int.Parse(value);
			}
			value = tb.GetAttribute("fontwidth");
			if (!string.IsNullOrEmpty(value)) {
				node.FontWidth = int.Parse(value);
			}
		}

		/// <summary>
		/// "a\r\nb\n" splits into "a", "b" and "". Each piece after the first opens a new line, so
		/// the trailing newline leaves an empty node on its own line. The first piece joins the
		/// current line.
		/// </summary>
		void CreateFormatNodesByText(string text, List<LabelTemplateSimpleFormatString> result) {
			if (String.IsNullOrEmpty(text)) return;
			text = text.Replace("\r\n", "\n");
			string[] perLn = text.Split(new char[] { '\n' });
			bool isFirstString = true;
			foreach (string ln in perLn) {
				if (!isFirstString) result.Add(new LabelTemplateSimpleFormatString());
				AddNodeToCurrentString(new LabelTemplateSimpleFormatNode { Data = ln }, result);
				isFirstString = false;
			}
		}

		/// <summary>
		/// Opens the first line when the list is still empty.
		/// </summary>
		void AddNodeToCurrentString(LabelTemplateSimpleFormatNode node, List<LabelTemplateSimpleFormatString> result) {
			if (result.Count == 0) { 				
				LabelTemplateSimpleFormatString newString = new LabelTemplateSimpleFormatString();
				newString.Add(node);
				result.Add(newString);
			} else {
				result[result.Count - 1].Add(node);
			}
		}

		TextBlockToSimpleLabelFormat() { }
	}
}
