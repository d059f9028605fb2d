/*
 * Converts a markup string into a tree of TextBlock objects. Parse deals with null and plain
 * strings itself; otherwise it runs the templates parser and passes the resulting tree to
 * ParseCodeItem, which recurses according to each node's grammar rule name. HTML-like elements go
 * through ParseHTMLBlock. That method either returns a specialised block (image, button, input,
 * br, hr) or an HtmlTextBlock styled by its tag name and by attributes read through
 * _parseAttributies and _parseAttribute. Most parse exceptions are caught at the node or attribute
 * where they occur and replaced by an empty text block or a skipped attribute, so one bad fragment
 * does not discard the rest.
 */
using System;
using System.Windows.Forms;

using Alnotor.Parsing;
using Alnotor.Drawing;


namespace Alnotor.CompactForms {
    /// <summary>
    /// Converts a string into a TextBlock-object.
    /// </summary>
    /// <remarks>
    /// This class is using to create TextBlocks based on general templates-subsystem
    /// </remarks>

    public class TextBlockParserAndroid : ITextBlockParser
    {

        /// <summary>
        /// Converts a string into a TextBlock-iobject.
        /// </summary>
        /// <remarks>
        /// The method parses a string as TemplatesParser, then uses ParseCodeItem-method
        /// to convert the result tree into a TextBlock object.
        /// </remarks>
        /// <param name="fParseNewLines">true to split plain text by new lines</param>
        public virtual TextBlock Parse(string str, bool fParseNewLines, bool trim)
        {
            // A null input is not parsed and becomes TextBlock.Empty.
            if (str == null)
            {
                return TextBlock.Empty;
            }

            // Fast path: a string containing none of TextBlockParser.ImportantChars is taken as
            // plain text and wrapped in a single TextTextBlock, and the templates parser is never
            // called.
            if (str.IndexOfAny(TextBlockParser.ImportantChars) < 0)
            {
                TextBlock plain = new TextTextBlock(str);
                // The trim flag is honoured the same way on this path and on the parsed path
                // below.
                if (trim)
                {
                    plain.Trim();
                }
                return plain;
            }

            // When TextMarkup.HasMarkuper is set, this overrides the caller's flag. Default-rule
            // text nodes then become single TextTextBlocks rather than going through SplitNewLine.
            if (TextMarkup.HasMarkuper)
            {
                //запрещаем  сплит по \n в случае если мы в системе разработке
                fParseNewLines = false;
            }

            // If the whole parse fails, the error is logged together with the source text and an
            // empty TextTextBlock takes the result's place, so the Trim below still has an object
            // to work on.
            TextBlock tb = null;
            try
            {
                // Only the Body of the parse result is converted. ParseCodeItem recurses from
                // there.
                tb = ParseCodeItem(Parsers.TemplatesParser.Parse(str).Body, fParseNewLines);
            }
            catch (Exception ex)
            {
            	
            	Log.Write("Parsing error, text = \n" + str, ex);
                tb = new TextTextBlock(string.Empty);
            }
            // Trim is applied once, to the root block, after the whole tree has been built.
            if (trim)
            {
                tb.Trim();
            }

            return tb;
        }

        // Converts a parse-tree object into a TextBlock object Recursively
        private static TextBlock ParseCodeItem(CodeItem codeItem, bool fParseNewLines)
        {
            // Each call has its own catch. An exception inside one child's subtree turns only that
            // child into an empty TextTextBlock, and the parent's loop goes on with the remaining
            // siblings.
            try
            {
                switch (codeItem.GrammarItem.ReferenceName)
                {
                    // These rules become a container HtmlTextBlock holding one converted block per
                    // child, in source order, without flattening.
                    case "template":
                    case "format_template":
                        {
                            HtmlTextBlock textBlock = new HtmlTextBlock();

                            foreach (CodeItem child in codeItem.ChildItems)
                            {
                                textBlock.Childs.Add(ParseCodeItem(child, fParseNewLines));
                            }

                            return textBlock;
                        }
                    // format flattens one level. A converted child that has Childs contributes
                    // those grandchildren directly, and a child with an empty Childs is added as
                    // it is. Example: children converting to Html[A, B] and Text C give [A, B, C].
                    case "format":
                        {
                            HtmlTextBlock textBlock = new HtmlTextBlock();

                            foreach (CodeItem child in codeItem.ChildItems)
                            {
                                TextBlock childTextBlock = ParseCodeItem(child, fParseNewLines);
                                // The flag records whether enumerating the child's Childs produced
                                // any element, which decides between adding the grandchildren and
                                // adding the child itself.
                                bool childBlocksFound = false;

                                foreach (TextBlock t in childTextBlock.Childs)
                                {
                                    childBlocksFound = true;
                                    textBlock.Childs.Add(t);
                                }

                                if (!childBlocksFound)
                                    textBlock.Childs.Add(childTextBlock);
                            }

                            return textBlock;
                        }
                    case "sysformat":
                        {
                            // Each of the three sub-nodes is optional. A missing pad gives 0, and
                            // a missing rep or str gives null.
                            CodeItem padCodeItem = codeItem.FindFirstShallow("sysformat_pad");
                            CodeItem repCodeItem = codeItem.FindFirstShallow("sysformat_rep");
                            CodeItem strCodeItem = codeItem.FindFirstShallow("sysformat_str");

                            // int.Parse throws on non-numeric pad text, and the catch below then
                            // turns the whole sysformat node into empty text.
                            int pad = padCodeItem == null ? 0 : int.Parse(padCodeItem.GetCode());
                            string rep = repCodeItem == null ? null : repCodeItem.GetCode();
                            // The str text is parsed again from scratch with
                            // TextBlockParser.Parse, using the same newline flag, rather than
                            // being converted through ParseCodeItem.
                            TextBlock str = strCodeItem == null ? null : TextBlockParser.Parse(strCodeItem.GetCode(), fParseNewLines);

                            return new SysFormatTextBlock(pad, rep, str);
                        }
                    case "fv":
                        {
                            // The expr node is compiled. An optional format sub-node is converted
                            // recursively and becomes the block's format, otherwise the format is
                            // null. A compile failure falls into the catch and yields empty text.
                            CodeItem expr = codeItem.FindFirstShallow("expr");
                            CodeItem format = codeItem.FindFirstShallow("format");

                            CompiledExpression compiledExpression = CompiledExpression.Compile(expr);
                            if (format == null) return new ExpressionTextBlock(compiledExpression, null);

                            return new ExpressionTextBlock(compiledExpression, ParseCodeItem(format, fParseNewLines));
                        }
                    case "html":
                        return ParseHTMLBlock(codeItem, fParseNewLines);
                    // Any other rule: a node with exactly one child passes straight through to
                    // that child, and conversion continues there. Otherwise the node's own source
                    // text is used, split on newlines only when fParseNewLines is true.
                    default:
                        if (codeItem.ChildItems.Count == 1)
                        {
                            return ParseCodeItem(codeItem.ChildItems[0], fParseNewLines);
                        }
                        else if (fParseNewLines)
                        {
                            //используется сплит по новой строке флаг, только текстблоки
                            return SplitNewLine(codeItem.GetCode());
                        }
                        else
                        {
                            return new TextTextBlock(codeItem.GetCode());
                        }
                }
            }
            catch
            {
                // Fallback for any failure in this node or its subtree.
                return new TextTextBlock(string.Empty);
            }
        }

        /// <summary>
        /// Формирует html блок с делением лишенной тегов строки по \n
        /// </summary>
        /// <remarks>Поведение по умочанию, при обычном парсинге из не отменено</remarks>
        private static TextBlock SplitNewLine(string strText)
        {
            // Empty pieces are dropped, so runs of newlines collapse: "a\n\nb" gives ["a", "b"]. A
            // string made only of newlines, or an empty one, gives zero pieces and therefore a
            // single NewLineBlock.
            string[] partsText = strText.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            switch (partsText.Length)
            {
                case (0):
                    return new NewLineBlock();
                case (1):
                    // With one piece the whole original string is kept, so "abc\n" becomes a
                    // TextTextBlock of "abc\n".
                    return new TextTextBlock(strText);
                default:
                    HtmlTextBlock htmlBlock = new HtmlTextBlock();
                    for (int i = 0; i < partsText.Length; i++)
                    {
                        // Doubled braces are reduced only in the multi-piece case. For example,
                        // "x{{y}}" becomes "x{y}".
                        string subStr = partsText[i];
                        // возможно есть спец символ -  {
                        if (subStr.IndexOf("{{") != -1)
                        {
                            subStr = subStr.Replace("{{", "{");
                        }
                        if (subStr.IndexOf("}}") != -1)
                        {
                            subStr = subStr.Replace("}}", "}");
                        }

                        htmlBlock.Childs.Add(new TextTextBlock(subStr));
                        // Separators go only between pieces, so "a\nb\nc" gives Text a, NewLine,
                        // Text b, NewLine, Text c: two NewLineBlocks for three pieces.
                        if (i < partsText.Length - 1)
                        {
                            htmlBlock.Childs.Add(new NewLineBlock());
                        }
                    }
                    return htmlBlock;
            }
        }

        #region Logic for parsing extended htmlTextBlock

        /// <summary>
        /// The rule colour starts as the current form style's foreground colour. Attributes are
        /// collected from anywhere under the node, and each is handled in its own try, so an
        /// unparseable colour or size is skipped without affecting the others. When an attribute
        /// repeats, the later one wins.
        /// </summary>
        private static HrTextBlock ParseHrBlock(CodeItem codeItem)
        {
            HrTextBlock ret = new HrTextBlock();
            ret.BackgroundColor = FormStyle.CurrentStyle.ForeColor;

            foreach (CodeItem ca in codeItem.FindAllDeep("xml_attr"))
            {
                try
                {
                    string name = ca.FindFirstShallow("name").ToString();
                    string value;

                    // A quoted value is unquoted and trimmed. Otherwise the raw xml_attr_value
                    // text is used untrimmed.
                    CodeItem qstring = ca.FindFirstShallow("qstring");
                    if (qstring != null)
                    {
                        value = Parsers.GetQStringValue(qstring).Trim();
                    }
                    else
                    {
                        value = ca.FindFirstShallow("xml_attr_value").ToString();
                    }

                    switch (name.ToLowerInvariant())
                    {
                        case "color":
                            ret.BackgroundColor = ColorConverter.ConvertFromString(value);
                            break;
                        case "size":
                            // size sets the rule's Width as a float. Text that is not a number
                            // throws and is skipped by the catch.
                            ret.Width = float.Parse(value);
                            break;
                        default:
                            break;
                    }
                }
                catch { }
            }


            return ret;
        }

        /// <summary>
        /// Attribute values here are read through the qstring sub-node. Each attribute is parsed in
        /// its own try, and unrecognised names are ignored.
        /// </summary>
        private static ButtonBlock ParseButtonBlock(CodeItem codeItem)
        {
            ButtonBlock ret = new ButtonBlock();

            foreach (CodeItem ca in codeItem.FindAllDeep("xml_attr"))
            {
                try
                {
                    string name = ca.FindFirstShallow("name").ToString();
                    string value = Parsers.GetQStringValue(ca.FindFirstShallow("qstring")).Trim();

                    switch (name.ToLowerInvariant())
                    {
                        case "align":
                            // Align flags are ORed together, so separate align attributes "left"
                            // and "top" give Left|Top. An unrecognised align word leaves Align
                            // unchanged.
                            switch (value.ToLowerInvariant())
                            {
                                case "left": ret.Align |= AnchorStyles.Left; break;
                                case "top": ret.Align |= AnchorStyles.Top; break;
                                case "right": ret.Align |= AnchorStyles.Right; break;
                                case "bottom": ret.Align |= AnchorStyles.Bottom; break;
                            }
                            break;
                        case "direction":
                            ret.Direction = value;
                            break;
                        case "okbutton":
                            // bool.Parse accepts only true or false text. Anything else throws and
                            // the attribute is skipped.
                            ret.OkButton = bool.Parse(value);
                            break;
                        case "enabled":
                            // enabled is stored as the raw attribute string, without
                            // interpretation.
                            ret.SetAttribute("enabled", value);
                            break;
                        case "height":
                            ret.Height = Length.Parse(value);
                            break;
                        case "width":
                            ret.Width = Length.Parse(value);
                            break;
                    }

                }
                catch { }
            }

            // When a template sub-node is present, its text form becomes the button's template.
            CodeItem template = codeItem.FindFirstShallow("template");
            if (template != null)
            {
                ret.ButtonTemplate = template.ToString();
            }

            return ret;
        }

        /// <summary>
        /// Only name, height and width are recognised. Each attribute is parsed independently, so
        /// one bad Length value does not block the others.
        /// </summary>
        private static InputBlock ParseInputBlock(CodeItem codeItem)
        {
            InputBlock ret = new InputBlock();

            foreach (CodeItem ca in codeItem.FindAllDeep("xml_attr"))
            {
                try
                {
                    string name = ca.FindFirstShallow("name").ToString();
                    string value = Parsers.GetQStringValue(ca.FindFirstShallow("qstring")).Trim();

                    switch (name.ToLowerInvariant())
                    {
                        case "name":
                            ret.Name = value;
                            break;
                        case "height":
                            ret.Height = Length.Parse(value);
                            break;
                        case "width":
                            ret.Width = Length.Parse(value);
                            break;
                    }
                }
                catch { }
            }

            return ret;
        }

        private static ImageBlock ParseImageBlock(CodeItem codeItem)
        {
            ImageBlock ret = new ImageBlock();
            // Align is reset to None so that only align attributes set its flags, which are then
            // ORed together.
            ret.Align = AnchorStyles.None;

            foreach (CodeItem ca in codeItem.FindAllDeep("xml_attr"))
            {
                try
                {
                    string name = ca.FindFirstShallow("name").ToString();
                    string value = Parsers.GetQStringValue(ca.FindFirstShallow("qstring")).Trim();

                    switch (name.ToLowerInvariant())
                    {
                        case "size":
                            // Only normal, stretch and center are mapped. Other words leave
                            // SizeMode as constructed.
                            switch (value.ToLowerInvariant())
                            {
                                case "normal": ret.SizeMode = PictureBoxSizeMode.Normal; break;
                                case "stretch": ret.SizeMode = PictureBoxSizeMode.StretchImage; break;
                                case "center": ret.SizeMode = PictureBoxSizeMode.CenterImage; break;
                            }
                            break;
                        case "tcolor":
                            // yes and no switch transparency on or off. Any other value is read as
                            // a colour into TransparentColor, and an unreadable colour throws and
                            // is skipped.
                            switch (value.ToLowerInvariant())
                            {
                                case "yes": ret.IsTransparent = true; break;
                                case "no": ret.IsTransparent = false; break;
                                default:
                                    ret.TransparentColor = ColorConverter.ConvertFromString(value);
                                    break;
                            }
                            break;
                        case "maxwidth": ret.MaxWidth = Length.Parse(value); break;
                        case "maxheight": ret.MaxHeight = Length.Parse(value); break;
                        case "align":
                            switch (value.ToLowerInvariant())
                            {
                                case "left": ret.Align |= AnchorStyles.Left; break;
                                case "top": ret.Align |= AnchorStyles.Top; break;
                                case "right": ret.Align |= AnchorStyles.Right; break;
                                case "bottom": ret.Align |= AnchorStyles.Bottom; break;
                            }
                            break;
                        case "direction":
                            ret.Direction = value;
                            break;
                    }
                }
                catch { }
            }

            CodeItem template = codeItem.FindFirstShallow("template");
            if (template != null)
            {
                // The text form of the template sub-node becomes the image Path.
                ret.Path = template.ToString();
            }

            return ret;
        }

        private static TextBlock ParseHTMLBlock(CodeItem codeItem, bool fParseNewLines)
        {
            // The tag node is looked for as xmln_o first, then as xmln_cl. If neither exists, the
            // node is emitted as the literal text of its xmln_junk part.
            CodeItem opentTag = codeItem.FindFirstShallow("xmln_o");
            if (opentTag == null)
            {
                opentTag = codeItem.FindFirstShallow("xmln_cl"); // слень
            }
            if (opentTag == null)
            {
                return new TextTextBlock(codeItem.FindFirstShallow("xmln_junk").GetCode());
            }

            string name = opentTag.FindFirstShallow("xmln").GetCode();

            HtmlTextBlockType htmlTextBlockType = HtmlTextBlockType.Default;
            bool colorDefined = false;
            bool unknown = false;

            // The colour check runs before the name switch. A tag name the colour converter
            // accepts yields a Default-style HtmlTextBlock with that foreground colour, and never
            // reaches the switch.
            if (ColorConverter.CanConvertFromString(name))
            {
                colorDefined = true;
            }
            else
            {
                // The switch compares lowercased names, so "B" and "b" both give Bold. img,
                // button, input, br and hr return specialised blocks at once and skip the
                // attribute and children handling below.
                switch (name.ToLowerInvariant())
                {
                    case "img": return ParseImageBlock(codeItem);
                    case "button": return ParseButtonBlock(codeItem);
                    case "input": return ParseInputBlock(codeItem);
                    case "br": return new BrTextBlock();
                    case "hr": return ParseHrBlock(codeItem);

                    case "r": htmlTextBlockType = HtmlTextBlockType.Regular; break;
                    case "font": htmlTextBlockType = HtmlTextBlockType.Default; break;
                    case "b": htmlTextBlockType = HtmlTextBlockType.Bold; break;
                    case "i": htmlTextBlockType = HtmlTextBlockType.Italic; break;
                    case "u": htmlTextBlockType = HtmlTextBlockType.Underline; break;
                    default: unknown = true; break; //сбрасываем в default параметры тесктового блока
                }
            }

            HtmlTextBlock ret = new HtmlTextBlock(htmlTextBlockType);

            // An unrecognised tag keeps the Default style and records its name in UnknownName.
            if (unknown) ret.UnknownName = name;

            if (colorDefined)
            {
                ret.ForegroundColor = ColorConverter.ConvertFromString(name);
            }

            // обратка аттрибутов
            _parseAttributies(ret, codeItem);


            // собственно, код
            CodeItem template = codeItem.FindFirstShallow("template");
            // Children come only from the template sub-node, so an element without one has no
            // children.
            if (template != null)
            {
                foreach (CodeItem child in template.ChildItems)
                {
                    ret.Childs.Add(ParseCodeItem(child, fParseNewLines));
                }
            }
            return ret;
        }

        /// <summary>
        /// Uses the same open-tag lookup as ParseHTMLBlock. When a tag is found, its name is stored
        /// in UnknownName unconditionally, even for known tags, and its attributes are then
        /// applied. When no tag is found, tb is left unchanged.
        /// </summary>
        private static void _parseNameAndAttributies(HtmlTextBlock tb, CodeItem codeItem)
        {
            CodeItem opentTag = codeItem.FindFirstShallow("xmln_o");
            if (opentTag == null)
            {
                opentTag = codeItem.FindFirstShallow("xmln_cl"); // слень
            }
            if (opentTag == null)
            {
                return;
            }

            string name = opentTag.FindFirstShallow("xmln").GetCode();
            tb.UnknownName = name;
            _parseAttributies(tb, codeItem);
        }

        private static void _parseAttributies(TextBlock tb, CodeItem codeItem)
        {
            // Attributes are read only from the first xmln_o found anywhere beneath codeItem.
            // Without one, tb is left unchanged. Each attribute has its own try, so a failing
            // attribute is skipped and the rest still apply.
            CodeItem xml_tag_o = codeItem.FindFirstDeep("xmln_o");
            if (xml_tag_o == null) return;

            foreach (CodeItem ca in xml_tag_o.FindAllDeep("xml_attr"))
            {
                try
                {
                    _parseAttribute(tb, ca);
                }
                catch { }
            }
        }

        private static void _parseAttribute(TextBlock tb, CodeItem ciAttr)
        {
            string name = ciAttr.FindFirstShallow("name").ToString();

            string value;

            CodeItem ciQString = ciAttr.FindFirstShallow("qstring");
            if (ciQString != null)
            {
                // A quoted value is unquoted and trimmed. Otherwise the raw xml_attr_value text is
                // used.
                value = Parsers.GetQStringValue(ciQString).Trim();
            }
            else
            {
                value = ciAttr.FindFirstShallow("xml_attr_value").ToString();
            }

            // HtmlTextBlock instances also keep every attribute as a raw name/value pair before
            // interpretation, so attributes not handled below are still stored.
            if (tb is HtmlTextBlock) tb.SetAttribute(name, value);

            switch (name.ToLowerInvariant())
            {
                case "color":
                    tb.ForegroundColor = ColorConverter.ConvertFromString(value);
                    break;
                case "size":
                    {
                        // A leading sign marks the size as relative to the inherited size: "+2"
                        // gives FontSize 2 and "-1" gives -1, both relative. "12" sets FontSize 12
                        // without touching RelativeFontSize.
                        if (value.StartsWith("+"))
                        {
                            tb.RelativeFontSize = true;
                            tb.FontSize = float.Parse(value.Substring(1));
                        }
                        else if (value.StartsWith("-"))
                        {
                            tb.RelativeFontSize = true;
                            tb.FontSize = -float.Parse(value.Substring(1));
                        }
                        else
                        {
                            tb.FontSize = float.Parse(value);
                        }
                        break;
                    }
                case "align":
                    // Align words are ORed into the existing flags. Unknown words change nothing.
                    switch (value.ToLowerInvariant())
                    {
                        case "left": tb.Align |= AnchorStyles.Left; break;
                        case "top": tb.Align |= AnchorStyles.Top; break;
                        case "right": tb.Align |= AnchorStyles.Right; break;
                        case "bottom": tb.Align |= AnchorStyles.Bottom; break;
                        default: break;
                    }
                    break;
                default: break;
            }
        }

        #endregion
    }

}
