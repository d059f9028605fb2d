/*
 * Turns template text into a tree of TextBlock objects. Parse keeps text that has none of
 * TextBlockParser.ImportantChars as one literal block. Other text goes to TemplatesParser, and the
 * Body of the CodeItem tree it returns is walked by the recursive ParseCodeItem. That method
 * dispatches on each node's grammar reference name to builders for templates, formats, system
 * formats, formatted values, localization and HTML tags. HTML tags are dispatched again by tag
 * name to image, button, input, control box, line-break, rule or generic styled blocks, which read
 * their settings from xml_attr items. Errors are swallowed per node and per attribute, so a bad
 * fragment becomes empty text or a skipped setting and the rest of the tree is still built.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Alnotor.Parsing.Parsers;
using Alnotor.Parsing;
using System.Windows.Forms;
using Alnotor.DataCollection;


namespace Alnotor.CompactForms {
	
	public class TextBlockParserCompact : ITextBlockParser {

		/// <summary>
		/// A null string gives an empty text block. Strings without any important character skip
		/// the grammar entirely. ParseCodeItem catches every exception itself, so the handler below
		/// only sees failures from TemplatesParser.Parse or from reading Body. With throwExp false
		/// the text is logged and an empty block is returned; otherwise the exception propagates.
		/// </summary>
		public virtual TextBlock Parse(string str, bool throwExp, bool trim) {
			TextBlock itemToRetun = null;
			if (str == null) {
				itemToRetun = new TextTextBlock(string.Empty);
			} else if(str.IndexOfAny(TextBlockParser.ImportantChars) == -1) {
				itemToRetun = new TextTextBlock(str);
			} else {
				try {
					itemToRetun = ParseCodeItem(TemplatesParser.Parse(str).Body);
				} catch(Exception exp) {
					if (!throwExp) {
						Log.Write(LR.Get("Parsing error, text = \n") + str, exp);
						itemToRetun = new TextTextBlock(string.Empty);
					} else {
						throw;
					}
				}
			}
			return itemToRetun;
		}


		/// <summary>
		/// Each child of a template node is parsed on its own and added in source order to one
		/// HtmlTextBlock built with the default constructor.
		/// </summary>
		private static TextBlock ParseCodeItemTemplate(CodeItem codeItem) {
			HtmlTextBlock htmlBlock = new HtmlTextBlock();
			foreach(CodeItem subItem in codeItem.ChildItems) {
				htmlBlock.TextBlocks.Add(ParseCodeItem(subItem));
			}
			return htmlBlock;
		}

		/// <summary>
		/// Reached only for format nodes with more than one child. For each child, whatever its
		/// block yields from EnumerateInnerBlocks is added directly in place of the block itself. A
		/// child that yields nothing is added whole, which someHappend detects.
		/// </summary>
		private static TextBlock ParseCodeItemFormat(CodeItem codeItem) {
			HtmlTextBlock htmlBlock = new HtmlTextBlock();
			foreach (CodeItem subItem in codeItem.ChildItems) {
				TextBlock block = ParseCodeItem(subItem);
				bool someHappend = false;
				foreach(TextBlock innerBlock in  block.EnumerateInnerBlocks()) {
					someHappend = true;
					htmlBlock.TextBlocks.Add(innerBlock);
				}
				if (!someHappend) {
					htmlBlock.TextBlocks.Add(block);
				}
			}
			return htmlBlock;
		}

		private static TextBlock ParseCodeItemFormatTemplate(CodeItem codeItem) {
			HtmlTextBlock htmlBlock = new HtmlTextBlock();
			foreach (CodeItem subItem in codeItem.ChildItems) {
				htmlBlock.TextBlocks.Add(ParseCodeItem(subItem));
			}
			return htmlBlock;
		}

		/// <summary>
		/// The pad, rep and str parts are looked up among direct children only, and a missing part
		/// becomes 0 or null. A non-numeric pad makes int.Parse throw, which ParseCodeItem turns
		/// into empty text. The str part is reparsed from its source code through
		/// TextBlockParser.Parse rather than from this subtree.
		/// </summary>
		private static TextBlock ParseCodeItemSystemFormat(CodeItem codeItem) {
			CodeItem padItem = codeItem.FindFirstShallow("sysformat_pad");
			CodeItem repItem = codeItem.FindFirstShallow("sysformat_rep");
			CodeItem strItem = codeItem.FindFirstShallow("sysformat_str");
			int pad = padItem == null ? 0 : int.Parse(padItem.GetCode());
			string rep = repItem == null ? null : repItem.GetCode();
			TextBlock str = strItem == null ? null : TextBlockParser.Parse( strItem.GetCode());
			return new SysFormatTextBlock(pad, rep, str);
		}

		/// <summary>
		/// The format child is optional. When present it is parsed recursively and given to the
		/// expression block with the compiled expression; when absent the format is null.
		/// </summary>
		private static TextBlock ParseCodeItemFormattedValue(CodeItem codeItem) {
			CodeItem exprItem = codeItem.FindFirstShallow("expr");
			CodeItem formatItem = codeItem.FindFirstShallow("format");
			CompiledExpression compExpr = CompiledExpression.Compile(exprItem);
			ExpressionTextBlock block = null;
			if (formatItem == null) {
				block = new ExpressionTextBlock(compExpr, null);
			} else {
				TextBlock formatBlock = ParseCodeItem(formatItem);
				block = new ExpressionTextBlock(compExpr, formatBlock);
			}
			return block;
		}

		/// <summary>
		/// Attribute names and keyword values are compared case-insensitively, and each attribute
		/// is read in its own try, so a malformed one is skipped alone. Both width and maxwidth set
		/// MaxWidth, and both height and maxheight set MaxHeight. A size value other than normal or
		/// stretch leaves SizeMode unchanged. For tcolor, yes and no switch transparency and any
		/// other value is parsed as the transparent color. For align, anything but top or bottom
		/// gives None. Path is the text of the template child.
		/// </summary>
		private static TextBlock ParseCodeItemHtmlImg(CodeItem codeItem) {
			ImageBlock imgBlock = new ImageBlock();
			//------------------------------------------
			foreach (CodeItem attrItem in codeItem.FindAllDeep("xml_attr")) {
				try {
					string name = attrItem.FindFirstShallow("name").ToString();
					string value = Parsers.GetQStringValue(attrItem.FindFirstShallow("qstring")).Trim();
					if (String.Compare(name, "size", true) == 0) {
						if (String.Compare(value, "normal", true) == 0) {
							imgBlock.SizeMode = PictureBoxSizeMode.Normal;
						} else if (String.Compare(value, "stretch", true) == 0) {
							imgBlock.SizeMode = PictureBoxSizeMode.StretchImage;
						}
					} else if(String.Compare(name, "tcolor", true) == 0) {
						if (String.Compare(value, "yes", true) == 0) {
							imgBlock.IsTransparent = true;
						} else if (String.Compare(value, "no", true) == 0) {
							imgBlock.IsTransparent = false;
						} else {
							imgBlock.TransparentColor = ColorConverter.ConvertFromString(value);
						}
					} else if(String.Compare(name, "maxwidth", true) == 0 || String.Compare(name, "width", true) == 0) {
						imgBlock.MaxWidth = Length.Parse(value);
					} else if (String.Compare(name, "maxheight", true) == 0 || String.Compare(name, "height", true) == 0) {
						imgBlock.MaxHeight = Length.Parse(value);
					} else if (String.Compare(name, "align", true) == 0) {
						if (String.Compare(value, "top", true) == 0) {
							imgBlock.VerticalAlignment = AnchorStyles.Top;
						} else if (String.Compare(value, "bottom", true) == 0) {
							imgBlock.VerticalAlignment = AnchorStyles.Bottom;
						} else {
							imgBlock.VerticalAlignment = AnchorStyles.None;
						}
					} else if (String.Compare(name, "direction", true) == 0) {
						imgBlock.Direction = value;
					}
				}
				catch { }
			}
			//------------------------------------------
			CodeItem templateItem = codeItem.FindFirstShallow("template");
			if(templateItem != null)
				imgBlock.Path = templateItem.ToString();
			return(imgBlock);
		}

		private static TextBlock ParseCodeItemHtmlButton(CodeItem codeItem) {
			ButtonBlock buttonBlock = new ButtonBlock();
			//------------------------------------------
			foreach (CodeItem attrItem in codeItem.FindAllDeep("xml_attr")) {
				try {
					// Keeps only attributes at most three levels below this element, so attributes
					// of tags nested deeper in the button's content are ignored. If a missing
					// ancestor makes Parent null, the exception is caught and the attribute is
					// skipped.
					if (attrItem.Parent != codeItem && attrItem.Parent.Parent != codeItem && attrItem.Parent.Parent.Parent != codeItem) continue;
					
					string name = attrItem.FindFirstShallow("name").ToString();
					string value = Parsers.GetQStringValue(attrItem.FindFirstShallow("qstring")).Trim();
					// This chain is separate from the next one, so width and height also fall into
					// the final else branch and are stored as attributes as well as being parsed.
					if (String.Compare(name, "width", true) == 0) {
						buttonBlock.Width = Length.Parse(value);
					} else if (String.Compare(name, "height", true) == 0) {
						buttonBlock.Height = Length.Parse(value);
					}

					if (String.Compare(name, "align", true) == 0) {
						// Only top and center change the alignment, and center maps to None. Any
						// other value leaves the alignment unchanged.
						if (String.Compare(value, "top", true) == 0) {
							buttonBlock.VerticalAlignment = AnchorStyles.Top;
						} else if (String.Compare(value, "center", true) == 0) {
							buttonBlock.VerticalAlignment = AnchorStyles.None;
						}
					} else if (String.Compare(name, "direction", true) == 0) {
						buttonBlock.Direction = value;
					} else if (String.Compare(name, "enabled", true) == 0) {
						// The key is always stored as lowercase "enabled", whatever case the
						// source used. Every unrecognized attribute is stored under its own name.
						buttonBlock.SetAttribute("enabled", value);
					} else if (String.Compare(name, "visible", true) == 0) {
						buttonBlock.VisibleStr = value;
					} else {
						buttonBlock.SetAttribute(name, value);
					}

				}
				catch { }
			}
			//------------------------------------------
			CodeItem templateItem = codeItem.FindFirstShallow("template");
			if (templateItem != null)
				buttonBlock.ButtonTemplate = templateItem.ToString();
			return (buttonBlock);
		}

		private static TextBlock ParseCodeItemHtmlBr(CodeItem codeItem) {
			return (new BrTextBlock());
		}

		private static float ParseFloat(string s) {
			return (float)Convertion.ToDouble(s);
		}

		/// <summary>
		/// A value comes from the trimmed quoted string if there is one, else from the bare
		/// xml_attr_value. Only color and size (stored as Width) are used; other attributes and
		/// ones that fail to parse are skipped.
		/// </summary>
		private static TextBlock ParseCodeItemHtmlHr(CodeItem codeItem) {
			HrTextBlock hrBlock = new HrTextBlock();
			foreach (CodeItem attrItem in codeItem.FindAllDeep("xml_attr")) {
				//---------- parsing of the one attribute
				try {
					string name = attrItem.FindFirstShallow("name").ToString();
					string value;
					CodeItem codeItemQString = attrItem.FindFirstShallow("qstring");
					if(codeItemQString != null) {
						value = Parsers.GetQStringValue(codeItemQString).Trim();
					} else {
						value = attrItem.FindFirstShallow("xml_attr_value").ToString();
					}
					if (String.Compare(name, "color", true) == 0) {
						hrBlock.SetColor(value);
					} else if (String.Compare(name, "size", true) == 0) {
						hrBlock.Width = ParseFloat(value);
					}
				}
				catch {}
			}
			return hrBlock;
		}

		/// <summary>
		/// For tags with unknown names, every attribute is first stored verbatim, and "type" is
		/// also copied to "autokbdtype". color, size and align are then applied as styling as well.
		/// For known tags only the remaining attributes are stored.
		/// </summary>
		private static void FillHtmlAttribute( HtmlTextBlock html, CodeItem attr, bool nodeNameIsUnknown) {
			try {
				string name = attr.FindFirstShallow("name").ToString();
				string value;
				CodeItem codeItemQString = attr.FindFirstShallow("qstring");
				if (codeItemQString != null) {
					value = Parsers.GetQStringValue(codeItemQString).Trim();
				} else {
					value = attr.FindFirstShallow("xml_attr_value").ToString();
				}
				if (nodeNameIsUnknown) {
					html.SetAttribute(name, value);
					if(String.Compare(name, "type", true) == 0) {
						html.SetAttribute("autokbdtype", value);
					}
				}
				if (String.Compare(name, "color", true) == 0) {
					html.SetColor(value, false);
				} else if (String.Compare(name, "size", true) == 0) {
					// "+2" becomes FontSize(2, relative). "-2" keeps its sign and becomes
					// FontSize(-2, relative). "3" becomes an absolute FontSize(3).
					if (value.StartsWith("+")) {
						html.SetFontSize(new FontSize(ParseFloat(value.Substring(1)), true));
					} else if (value.StartsWith("-")) {
						html.SetFontSize(new FontSize(ParseFloat(value), true));
					} else {
						html.SetFontSize(new FontSize(ParseFloat(value), false));
					}
				} else if (String.Compare(name, "align", true) == 0) {
					html.SetAlignValue(value);
				} else if (!nodeNameIsUnknown) {
					html.SetAttribute(name, value);
				}
			}
			catch {}
		}

		/// <summary>
		/// Reads attributes only from the first opening-tag node (xmln_o), so a self-closing tag
		/// contributes none here, unlike ParseCommonAttributies.
		/// </summary>
		private static void FillHtmlAttributies(HtmlTextBlock html, CodeItem codeItem, bool nodeNameIsUnknown) {
			CodeItem attributies = codeItem.FindFirstDeep("xmln_o");
			if (attributies == null) return;
			foreach (CodeItem attrItem in attributies.FindAllDeep("xml_attr")) {
				FillHtmlAttribute(html, attrItem, nodeNameIsUnknown);
			}
		}

		/// <summary>
		/// Only the one-letter tags r, b, i and u, matched case-insensitively, get a specific type;
		/// every other name gives Default.
		/// </summary>
		private static HtmlTextBlockType GetCommonHtmlBlockType(string name) {
			if (String.Compare(name, "r", true) == 0) {
				return HtmlTextBlockType.Regular;
			} else if (String.Compare(name, "b", true) == 0) {
				return HtmlTextBlockType.Bold;
			} else if (String.Compare(name, "i", true) == 0) {
				return HtmlTextBlockType.Italic;
			} else if (String.Compare(name, "u", true) == 0) {
				return HtmlTextBlockType.Underline;
			} else {
				return HtmlTextBlockType.Default;
			}
		}

		/// <summary>
		/// A color that SetColor rejects is ignored, so the block is still built.
		/// </summary>
		private static void SetHtmlColorSafe(HtmlTextBlock html, string name) {
			try {
				html.SetColor(name, true);
			} catch {}
		}

		/// <summary>
		/// The content of the element is the children of its template part, each parsed recursively
		/// in order.
		/// </summary>
		private static void FillHtmlTemplates(HtmlTextBlock html, CodeItem codeItem) {
			CodeItem template = codeItem.FindFirstShallow("template");
			if (template == null) return;
			foreach(CodeItem subitem in template.ChildItems) {
				html.TextBlocks.Add(ParseCodeItem(subitem));
			}
		}

		/// <summary>
		/// A Default-type tag whose name converts to a color acts as a color span. Any other name
		/// is recorded as the block's name and marked unknown, so its attributes pass through
		/// verbatim.
		/// </summary>
		private static TextBlock ParseCodeItemHtmlCommon(string name, CodeItem codeItem) {
			HtmlTextBlockType type = GetCommonHtmlBlockType(name);
			HtmlTextBlock html = new HtmlTextBlock(type);
			bool nodeNameIsUnknown = false;
			if(type == HtmlTextBlockType.Default) {
				if (ColorConverter.CanConvertFromString(name)) {
					SetHtmlColorSafe(html, name);
				} else {
					html.SetName(name);
					nodeNameIsUnknown = true;
				}
			}
			FillHtmlAttributies(html, codeItem, nodeNameIsUnknown);
			FillHtmlTemplates(html, codeItem);
			return html;
		}


		/// <summary>
		/// Assignment through the indexer means a repeated name keeps its last value. The
		/// dictionary ignores case, so "Type" and "type" share one entry. Attributes with empty
		/// names are dropped.
		/// </summary>
		private static void ParseCommonAttribute( Dictionary<string,string> attrDict, CodeItem attr) {
			try {
				string name = attr.FindFirstShallow("name").ToString();
				string value;
				CodeItem codeItemQString = attr.FindFirstShallow("qstring");
				if (codeItemQString != null) {
					value = Parsers.GetQStringValue(codeItemQString).Trim();
				} else {
					value = attr.FindFirstShallow("xml_attr_value").ToString();
				}
				if (!String.IsNullOrEmpty(name)) {
					attrDict[name] = value;
					if(String.Compare(name, "type", true) == 0) {
						attrDict["autokbdtype"] = value;
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Returns null when the element has neither an opening nor a self-closing tag node.
		/// Callers pass that null on.
		/// </summary>
		private static Dictionary<string,string> ParseCommonAttributies(CodeItem codeItem) {
			CodeItem attributies = codeItem.FindFirstDeep("xmln_o");
			if (attributies == null) attributies = codeItem.FindFirstDeep("xmln_cl");
			if (attributies == null) return null;
			Dictionary<string, string> attrDict = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
			foreach (CodeItem attrItem in attributies.FindAllDeep("xml_attr")) {
				ParseCommonAttribute(attrDict, attrItem);
			}
			return attrDict;
		}

		/// <summary>
		/// Without a type attribute the input defaults to the Text control type. A type that
		/// CreateBlockByType does not know is logged and becomes empty text.
		/// </summary>
		private static TextBlock ParseCodeItemHtmlInput(CodeItem codeItem) {
			Dictionary<string, string> attrDict =  ParseCommonAttributies(codeItem);
			string inputType = InplaceControlTextBlock.InplaceControlType.Text.ToString();
			if( (attrDict != null) && attrDict.ContainsKey("type")) {
				inputType = attrDict["type"];
			}
			InplaceControlTextBlock block = InplaceControlTextBlock.CreateBlockByType(inputType);
			if (block == null) {
				Log.Write( string.Format(LR.Get("The {0} tag is not supported"), inputType ) , Log.LogType.Error);
				return new TextTextBlock("");
			}
			block.AssignAttributies(attrDict);
			return block;
		}

		private static TextBlock ParseCodeItemHtmlControlBox(CodeItem codeItem) {
			Dictionary<string, string> attrDict = ParseCommonAttributies(codeItem);
			InplaceControlBoxTextBlock block = new InplaceControlBoxTextBlock();
			// The element's whole source text is kept on the block.
			block.Html = codeItem.GetCode();
			block.AssignAttributies(attrDict);
			return block;
		}

		/// <summary>
		/// When no opening or self-closing tag node exists, the junk node's source is emitted as
		/// literal text. If that node is also missing, the exception becomes empty text in
		/// ParseCodeItem. Tag names are matched case-insensitively.
		/// </summary>
		private static TextBlock ParseCodeItemHtml(CodeItem codeItem) {
			CodeItem xmlnode = codeItem.FindFirstShallow("xmln_o");
			if (xmlnode == null) xmlnode = codeItem.FindFirstShallow("xmln_cl");
			if (xmlnode == null) {
				return new TextTextBlock(codeItem.FindFirstShallow("xmln_junk").GetCode());
			}
			CodeItem xmlaltnode = codeItem.FindFirstShallow("xmln_c");
			CodeItem node = xmlnode.FindFirstShallow("xmln");
			CodeItem altnode = null;
			if (xmlaltnode != null) {
				altnode = xmlaltnode.FindFirstShallow("xmln");
			}
			string nodeName = node.GetCode();
			string altNodeName = null;
			if (altnode != null) {
				altNodeName = altnode.GetCode();
			}
			if (String.Compare(nodeName, "img", true) == 0) {
				return ParseCodeItemHtmlImg(codeItem);
			} else if (String.Compare(nodeName, "button", true) == 0) { 
				return ParseCodeItemHtmlButton(codeItem);
			} else if (String.Compare(nodeName, "input", true) == 0) {
				return ParseCodeItemHtmlInput(codeItem);
			} else if (String.Compare(nodeName, "controlbox", true) == 0) {
				return ParseCodeItemHtmlControlBox(codeItem);
			} else if (String.Compare(nodeName, "br", true) == 0) {
				return ParseCodeItemHtmlBr(codeItem);
			} else if (String.Compare(nodeName, "hr", true) == 0) {
				return ParseCodeItemHtmlHr(codeItem);
			} else {
				return ParseCodeItemHtmlCommon(nodeName, codeItem);
			}
		}

		/// <summary>
		/// Named grammar nodes go to their builders. Other nodes with exactly one child are
		/// unwrapped recursively, and nodes with zero or several children become literal text with
		/// escapes removed. A format node with one child takes the unwrap path. Any exception
		/// yields empty text, so one bad fragment never fails the whole tree.
		/// </summary>
		private static TextBlock ParseCodeItem(CodeItem codeItem) {
			try {
				if (codeItem.GrammarItem.ReferenceName == "template") {
					return ParseCodeItemTemplate(codeItem);
				}
				if (codeItem.GrammarItem.ReferenceName == "format" && codeItem.ChildItems.Count > 1) {
					return ParseCodeItemFormat(codeItem);
				}
				if (codeItem.GrammarItem.ReferenceName == "format_template") {
					return ParseCodeItemFormatTemplate(codeItem);
				}
				if (codeItem.GrammarItem.ReferenceName == "sysformat") {
					return ParseCodeItemSystemFormat(codeItem);
				}
				if (codeItem.GrammarItem.ReferenceName == "fv") {
					return ParseCodeItemFormattedValue(codeItem);
				}
				if (codeItem.GrammarItem.ReferenceName == "html") {
					return ParseCodeItemHtml(codeItem);
				}
				if(codeItem.GrammarItem.ReferenceName == "localization") {
					return ParseLocalization(codeItem);
				}
				if (codeItem.ChildItems.Count == 1) {
					return ParseCodeItem(codeItem.ChildItems[0]);
				} else {
					return new TextTextBlock(EnescapeCodeItemString(codeItem.GetCode()));
				}
			} catch {
				return new TextTextBlock(string.Empty);
			}
		}

		/// <summary>
		/// The loctext part is used as a key for LR.Get, and the result is parsed again as a
		/// template. A result with a single child is unwrapped to that child. Returns null when
		/// there is no loctext part.
		/// </summary>
		private static TextBlock ParseLocalization(CodeItem codeItem) {
			CodeItem txt = codeItem.FindFirstShallow("loctext");
			if (txt != null) {
				TextBlock tb = TextBlock.Parse(LR.Get(txt.ToString()));
				if (tb != null && tb.ChildCount == 1) {
					return tb.GetChildAt(0);
				}
				return tb;
			}
			return null;
		}

		/// <summary>
		/// Doubled braces collapse to one and doubled backslashes to one, while a lone backslash is
		/// dropped. For example, "{{x}}" becomes "{x}" and "a\b" becomes "ab". Text with none of
		/// "{{", "}}" or a backslash is returned unchanged.
		/// </summary>
		private static string EnescapeCodeItemString(String str) {
			if (str.IndexOf("{{") == -1 && str.IndexOf("}}") == -1 && str.IndexOf("\\") == -1) return str;
			char lastChar = '\0';
			StringBuilder res = new StringBuilder(str.Length);
			for( int i = 0; i < str.Length; i++ ) {
				char c = str[i];
				if( c == '{') {
					if (lastChar == '{') {
						// Resetting lastChar after a pair makes a third character start a new
						// pair, so "{{{" yields "{{".
						lastChar = '\0';
						continue;
					}
					res.Append('{');
				} else if (c == '}') {
					if (lastChar == '}') {
						lastChar = '\0';
						continue;
					}
					res.Append('}');
				} else if (c == '\\') {
					if (lastChar == '\\') {
						res.Append('\\');
						lastChar = '\0';
						continue;
					}
				} else {
					res.Append(c);
				}
				lastChar = c;
			}
			return res.ToString();
		}
	}



}
