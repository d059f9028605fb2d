/*
 * Turns a tree of text blocks into HtmlRenderer CSS boxes, with one handler per block kind, and
 * each handler attaches its boxes under the current root held in _ctx. ProcessBoxChildren pushes a
 * parent box as current root, merges runs of adjacent text-like children into one buffered string,
 * hands every other child to CreateTreeInternal, and then pops the root. Plain text goes through
 * ProcessPlainText. In div layout it strips line breaks and trims whitespace, then splits the text
 * into lines and stops once the root's line limit is reached. Unknown HTML tags and inplace
 * controls get extra handling for div layout, wrapper boxes and control font contexts.
 */
using TheArtOfDev.HtmlRenderer.Core.Dom;
using System.Collections.Generic;
using System.Text;
using System;
using System.Windows.Forms;
using TheArtOfDev.HtmlRenderer.Core;
using TheArtOfDev.HtmlRenderer.Adapters.Entities;
using TheArtOfDev.HtmlRenderer.Core.Handlers;

using TheArtOfDev.HtmlRenderer.Core.Adapters;

namespace Alnotor.CompactForms
{
    public class CssBoxTreeCreatorBlockLayout : CssBoxTreeCreatorBase
    {
        /// <summary>
        /// Makes an inline-block box bound to the container but with no parent; it joins the tree
        /// only when its ParentBox is set later, as ProcessPlainText does.
        /// </summary>
        private CssBox CreateInlineBlock()
        {
            CssBox res = CssBox.CreateBlock();
            res.HtmlContainer = _ctx.Container;
            res.Display = "inline-block";
            return res;
        }

        /// <summary>
        /// Builds an img box sized from the block's MaxWidth and MaxHeight and attached to the
        /// current root, with a stretch attribute when the block stretches its picture. The picture
        /// itself comes through a CssCacheImageAdapter, whose natural width and height give the
        /// source rectangle passed to SetImage.
        /// </summary>
        protected override void ProcessImageTextBlock(ImageBlock imageBlock)
        {
            Dictionary<string, string> atr = new Dictionary<string, string>();
            if (imageBlock.SizeMode == PictureBoxSizeMode.StretchImage)
            {
                atr["stretch"] = "stretch";
            }
            atr["width"] = imageBlock.MaxWidth.ToString();
            atr["height"] = imageBlock.MaxHeight.ToString();
            var iTag = new HtmlTag("img", false, atr);
            CssBoxImage ibox = new CssBoxImage(null, iTag);
            ibox.HtmlContainer = _ctx.Container;
            ibox.TagObject = imageBlock;
            ibox.Display = "inline-block";
            ibox.ParentBox = _ctx.CurrentRoot;
            var cia = NewCssCacheImageAdapter(imageBlock);
            if (cia == null)
            {
                // Нельзя использовать картинку
                return;
            }
            cia.TransparentColor = imageBlock.TransparentColor;
            cia.IsTransparent = imageBlock.IsTransparent;
            cia.IsStretech = imageBlock.SizeMode == PictureBoxSizeMode.StretchImage;
            // The source rectangle covers the whole picture, e.g. a 32x16 image gives (0, 0, 32,
            // 16).
            RRect pos = new RRect(0, 0, cia.Width, cia.Height);
            ibox.SetImage(cia, pos);
        }

        private static CssCacheImageAdapter NewCssCacheImageAdapter(ImageBlock block)
        {
                return new CssCacheImageAdapter(block);
        }

        /// <summary>
        /// A break is dropped once the current root already holds its maximum number of lines;
        /// otherwise _ctx starts a new line.
        /// </summary>
        protected override void ProcessBrTextBlock(BrTextBlock brBlock)
        {
            if (_ctx.CurrentRootMaxLinesAchived)
            {
                return;
            }
            _ctx.NewLineBr();
        }

        protected override void ProcessTextTextBlock(TextTextBlock textTextBlock)
        {
            ProcessPlainText(textTextBlock.DisplayedLocalizedText, textTextBlock);
        }

        /// <summary>
        /// There are three paths. With no inner block, the formatted DisplayedText is emitted as
        /// text. A plain text inner block goes through the text handler. Any other inner block has
        /// its children built under the current root.
        /// </summary>
        protected override void ProcessSysFormatTextBlock(SysFormatTextBlock sysFormatTextBlock)
        {
            if (sysFormatTextBlock.InnerBlock == null)
            {
                ProcessPlainText(sysFormatTextBlock.DisplayedText, sysFormatTextBlock);
            }
            else
            {
                if (sysFormatTextBlock.InnerBlock is TextTextBlock)
                {
                    ProcessTextTextBlock(sysFormatTextBlock.InnerBlock as TextTextBlock);
                }
                else
                {
                    ProcessBoxChildren(_ctx.CurrentRoot, sysFormatTextBlock.InnerBlock);
                }
            }
        }

        /// <summary>
        /// Like a break, the rule is skipped once the line limit is reached; otherwise the hr box
        /// is passed to NewLine so that it sits on its own line.
        /// </summary>
        protected override void ProcessHrBlock(HrTextBlock hrTextBlock)
        {
            if (_ctx.CurrentRootMaxLinesAchived)
            {
                return;
            }
            CssBoxHr hr = new CssBoxHr(null, null);
            hr.HtmlContainer = _ctx.Container;
            hr.TagObject = hrTextBlock;
            _ctx.NewLine(hr);
        }

        /// <summary>
        /// An expression with an inner block has that block's children built under the current
        /// root; otherwise its DisplayedText is emitted as plain text.
        /// </summary>
        protected override void ProcessExpressionBlock(ExpressionTextBlock exprTextBlock)
        {
            if (exprTextBlock.HasInnerBlock)
            {
                ProcessBoxChildren(_ctx.CurrentRoot, exprTextBlock.InnerBlock);
            }
            else
            {
                ProcessPlainText(exprTextBlock.DisplayedText, exprTextBlock);

            }
        }

        /// <summary>
        /// Known tags become inline-block boxes under the current root that carry the block's
        /// attributes; unknown tags go to ProcessHtmlUnknownTextBlock.
        /// </summary>
        protected override void ProcessHtmlTextBlock(HtmlTextBlock htmlTextBlock)
        {
            if (htmlTextBlock.IsUnknown)
            {
                ProcessHtmlUnknownTextBlock(htmlTextBlock);
            }
            else
            {
                HtmlTag chtag = new HtmlTag(htmlTextBlock.GetRegularTagName(), false, htmlTextBlock.Attributes);
                CssBox box = CssBox.CreateBlock(_ctx.CurrentRoot, chtag);
                box.HtmlContainer = _ctx.Container;
                box.Display = "inline-block";
                box.TagObject = htmlTextBlock;
                SetCssBoxAttributes(box, htmlTextBlock.Attributes, "");
                // When the block has its own alignment, both vertical and text alignment are
                // derived from ContentAlign, and both property names are recorded through
                // AddDirectSettedProp.
                if (htmlTextBlock.HasAlign)
                {
                    box.VerticalAlign = CreateHTMLVertAlign(htmlTextBlock.ContentAlign);
                    box.TextAlign = CreateHTMLTextAlign(htmlTextBlock.ContentAlign);
                    box.AddDirectSettedProp("VerticalAlign");
                    box.AddDirectSettedProp("TextAlign");
                }
                // Children are built with the new box as current root. A childless block's
                // DisplayedText is emitted instead, into whatever root is already current, since
                // no root is pushed on this path.
                if (htmlTextBlock.ChildCount > 0)
                {
                    ProcessBoxChildren(box, htmlTextBlock);
                }
                else
                {
                    ProcessPlainText(htmlTextBlock.DisplayedText, htmlTextBlock);
                }
            }
        }

        /// <summary>
        /// Handles tags the renderer does not know. The box is created without a parent and handed
        /// to _ctx.AddHtmlTag. It takes a default display from its tag name unless the block sets
        /// display itself, and td boxes get hidden overflow.
        /// </summary>
        protected void ProcessHtmlUnknownTextBlock(HtmlTextBlock htmlTextBlock)
        {
            // Is not defined in HTML standard

            HtmlTag chtag = new HtmlTag(htmlTextBlock.UnknownName, false, htmlTextBlock.Attributes);
            CssBox box = new CssBox(null, chtag);
            // Example: an unknown td without a display attribute gets table-cell, and an
            // unrecognized name gets inline.
            if (string.IsNullOrEmpty(htmlTextBlock.GetAttribute("display")))
            {
                box.Display = GetDefaultTagDisplay(chtag.Name);
            }

            box.TagObject = htmlTextBlock;
            SetCssBoxAttributes(box, htmlTextBlock.Attributes, htmlTextBlock.UnknownName);
            SetDefaultOverflow(box);
            _ctx.AddHtmlTag(box);

            // если тег таблицы, тогда ставим внешний div
            bool isTable = (chtag.Name == "div"
                    || chtag.Name == "table")
                    && !box.HasChildAsExternLayoutAttribute;

            // div and table switch _ctx into div layout for their children, unless the box has
            // extern-layout children; the finally block pops it, so push and pop stay paired even
            // if building a child throws.
            if (isTable)
            {
                _ctx.PushDivLayout(true);
            }
            try
            {
                if (htmlTextBlock.TextBlocks.Count > 0)
                {
                    ProcessBoxChildren(box, htmlTextBlock);
                }
                else
                {
                    ProcessPlainText(htmlTextBlock.DisplayedText, htmlTextBlock);
                }
            }
            finally
            {
                // если тег таблицы, тогда ставим внешний div
                if (isTable)
                {
                    _ctx.PopDivLayout();
                }
            }
            // Outside div layout, a box that reports IsNeedBreakLine ends the current line after
            // its content.
            if ((!_ctx.IsDivLayout) && box.IsNeedBreakLine)
            {
                _ctx.NewLine(null);
            }
        }

        /// <summary>
        /// A button is wrapped as an IHardBlock in an inplace adapter and drawn through a
        /// CssHardBlockControl. It sits inside an inline-block span under the current root, and its
        /// attributes are applied with button passed as the tag name.
        /// </summary>
        protected override void ProcessButtonTextBlock(ButtonBlock btnBlock)
        {
            var chtag = new HtmlTag("span", false, btnBlock.Attributes);
            IInplaceHardBlock iHardBlock = null;
            iHardBlock = new HardBlockToInplaceAdapter(btnBlock as IHardBlock);
            var hcc = new CssHardBlockControl(iHardBlock, _ctx.Markuper);
            var box = new CssBoxCustomControl(hcc, chtag);

            box.ParentBox = _ctx.CurrentRoot;
            box.Display = "inline-block";
            box.HtmlContainer = _ctx.Container;
            box.TagObject = btnBlock;
            SetCssBoxAttributes(box, btnBlock.Attributes, "button");
        }

        /// <summary>
        /// Builds the box for an inplace control and registers its control context. With
        /// NeedSelectableBorderParent, the control sits inside a wrapper span that takes the
        /// block's attributes and class, and the control box fills the wrapper at 100% width and
        /// height. Otherwise a single span box carries both the control and the attributes.
        /// </summary>
        protected override void ProcessInplaceControlTextBlock(InplaceControlTextBlock inplaceBlock)
        {

            var dct = inplaceBlock.Attributes;
            if (dct == null)
                dct = new Dictionary<string, string>();
            // When the block has an Attributes dictionary, dct is that same dictionary, so a
            // missing id is added to the block as well.
            if (!dct.ContainsKey("id"))
                dct.Add("id", inplaceBlock.Id);
            if (inplaceBlock.NeedSelectableBorderParent)
            {
                Dictionary<string,string> ad = null;
                if (dct != null)
                {
                    // The wrapper gets a copy, so changing its id leaves the block's attributes
                    // and the control box's id untouched.
                    ad = new Dictionary<string,string>();
                    foreach (var kv in dct)
                    {
                        ad[kv.Key] = kv.Value;
                    }
                }
                if (ad != null)
                {
                    // A fixed suffix is appended to the wrapper's id so that it differs from the
                    // control's id.
                    ad["id"] = ad["id"] + "\x005fparent";
                }
                var chtag = new HtmlTag("span", false, ad);

                var dummy = new CssBox(_ctx.CurrentRoot, chtag);
                dummy.HtmlContainer = _ctx.Container;
                dummy.ParentBox = _ctx.CurrentRoot;
                dummy.Display = "inline-block";
                dummy.TagObject = inplaceBlock;
                // IsInlineParent tells CssHardBlockControl.Measure to skip resolving CSS width and
                // height for the child control.
                dummy.IsInlineParent = true;
                SetCssBoxAttributes(dummy, ad, "span");
                var className = "";
                if (ad != null)
                {
                    ad.TryGetValue("class", out className);
                }
                // An empty class falls back to the block's DefaultCssClassName. So does a class
                // name that has no global CSS style and contains no '{' as inline CSS would.
                if (string.IsNullOrEmpty(className))
                {
                    className = inplaceBlock.DefaultCssClassName;
                }
                else if (!TextMarkup.HasGlobalCssStyle(className) && (className.IndexOf("{") < 0))
                {
                    className = inplaceBlock.DefaultCssClassName;
                }
                // The chosen class is written into the tag after SetCssBoxAttributes has already
                // run with ad.
                chtag.Attributes["class"] = className;

                // The control box's tag carries only the original id.
                var cdct = new Dictionary<string, string>();
                cdct["id"] = inplaceBlock.Id;
                var hr = new HtmlTag("span", false, cdct);



                var hcc = new CssHardBlockControl(inplaceBlock, _ctx.Markuper);
                var box = new CssBoxCustomControl(hcc, hr);
                box.ParentBox = dummy;
                box.Display = "inline-block";
                box.HtmlContainer = _ctx.Container;
                box.TagObject = inplaceBlock;
                box.Width = "100%";
                box.Height = "100%";
            }
            else
            {
                var chtag = new HtmlTag("span", false, dct);
                var hcc = new CssHardBlockControl(inplaceBlock, _ctx.Markuper);
                var box = new CssBoxCustomControl(hcc, chtag);
                box.ParentBox = _ctx.CurrentRoot;
                box.Display = "inline-block";
                box.HtmlContainer = _ctx.Container;
                box.TagObject = inplaceBlock;
                SetCssBoxAttributes(box, dct, "span");
            }

            // Создаем контекст
            var ctrlContext = inplaceBlock.CreateControlContext(_ctx.Markuper.ContextStorage);
            // When the block supplies a context, its font starts from the active font, or from the
            // block's default font with the active font's DeltaSize added to the size; e.g. a
            // default of 10 with a delta of 2 gives 12. Class and style CSS then override size,
            // weight, color and alignment, and the context is stored under the block id.
            if (ctrlContext != null)
            {
                if (string.IsNullOrEmpty(inplaceBlock.DefaultFontName))
                {
                    ctrlContext.FontName = _ctx.ActiveFont.Name;
                    ctrlContext.FontSize = _ctx.ActiveFont.Size;
                    ctrlContext.FontStyle = _ctx.ActiveFont.Style;
                }
                else
                {
                    ctrlContext.FontName = inplaceBlock.DefaultFontName;
                    ctrlContext.FontSize = inplaceBlock.DefaultFontSize + _ctx.ActiveFont.DeltaSize;
                    ctrlContext.FontStyle = inplaceBlock.DefaultFontStyle;
                }
                var props = TextMarkup.GetCssEditProperties(inplaceBlock.GetAttribute("class"), inplaceBlock.GetAttribute("style"), true, false, false);
                AssignInplaceEditStyleProperties(props, ctrlContext);
                ctrlContext.TextBlock = inplaceBlock;
                _ctx.Markuper.ContextStorage.AddContext(inplaceBlock.Id, ctrlContext);
            }
        }

        /// <summary>
        /// CDATA content is emitted as plain text.
        /// </summary>
        protected override void ProcessCDataBlock(TextBlock cdataBlock)
        {
            ProcessPlainText(cdataBlock.DisplayedText, cdataBlock);
        }
        #region Processing Helper Methods

        /// <summary>
        /// Copies only the CSS properties that are present onto the control context; null props
        /// leave the context unchanged.
        /// </summary>
        private void AssignInplaceEditStyleProperties(CommonCssBlockProperties props, IInplaceControlContext ctrlContext)
        {
            if (props == null)
            {
                return;
            }
            if (props.FontSize != null)
            {
                ctrlContext.FontSize = (float)props.FontSize;
            }
            if (!string.IsNullOrEmpty(props.FontWeight))
            {
                ctrlContext.FontStyle = GetFontStyleFromWeight(props.FontWeight);
            }
            if (props.HasColor) {
                ctrlContext.TextColor = props.Color;
            }
            if (props.TextAlign != null)
            {
                ctrlContext.TextAlign = (HorizontalAlignment)props.TextAlign;
            }

        }

        /// <summary>
        /// Only bold, in any letter case, gives Bold; every other weight, such as 700 or bolder,
        /// gives Regular.
        /// </summary>
        private System.Drawing.FontStyle GetFontStyleFromWeight(string fontweight)
        {
            if (string.IsNullOrEmpty(fontweight))
            {
                return System.Drawing.FontStyle.Regular;
            }
            else if (string.Equals(fontweight, "bold", StringComparison.OrdinalIgnoreCase))
            {
                return System.Drawing.FontStyle.Bold;
            }
            else
            {
                return System.Drawing.FontStyle.Regular;
            }

        }

        /// <summary>
        /// Returns the text a child adds to a merged text run, or null when the child must be built
        /// on its own. A TextTextBlock counts as itself. A SysFormatTextBlock counts through its
        /// text inner block, or, when it has no inner block, through a new TextTextBlock over its
        /// string Value. An ExpressionTextBlock counts through its text inner block.
        /// </summary>
        private TextTextBlock GetCollapsableTextChildrenBlock(TextBlock textBlock)
        {
            if (textBlock is TextTextBlock) {
                return textBlock as TextTextBlock;
            } else if (textBlock is SysFormatTextBlock) {
                SysFormatTextBlock stb = textBlock as SysFormatTextBlock;
                if (stb.InnerBlock is TextTextBlock) {
                    return stb.InnerBlock as TextTextBlock;
                } else if ((stb.InnerBlock == null) && (stb.Value is string)) {
                    return new TextTextBlock(stb.Value as string);
                } else {
                    return null;
                }
            } else if ((textBlock is ExpressionTextBlock) && (((textBlock as ExpressionTextBlock).InnerBlock) is TextTextBlock)) {
                return (textBlock as ExpressionTextBlock).InnerBlock as TextTextBlock;
            } else {
                return null;
            }
        }

        /// <summary>
        /// Emits the buffered text as one run attributed to the first block that fed it; the
        /// finally clears the buffer and the first block even if emitting fails, so the next run
        /// starts empty.
        /// </summary>
        private void ProcessPlainBufferText(StringBuilder plainTextBuffer, ref TextBlock firstPlainBufferBlock)
        {
            if (plainTextBuffer.Length > 0)
            {
                try {
                    ProcessPlainText(plainTextBuffer.ToString(), firstPlainBufferBlock);
                } finally {
                    firstPlainBufferBlock = null;
                    plainTextBuffer.Length = 0;
                }
            }
        }

        /// <summary>
        /// Builds a block's children with parentBox as current root and pops it at the end.
        /// Consecutive text-like children are concatenated and emitted as one run, e.g. text a, a
        /// formatted b and text c form the single run abc. Any other child first flushes the
        /// buffer, then is built by CreateTreeInternal. A childless block is itself built under
        /// parentBox. A trimmed-out block is skipped before any push.
        /// </summary>
        private void ProcessBoxChildren(CssBox parentBox, TextBlock textBlock)
        {
            if (textBlock.trimmedOut) return;
            _ctx.PushCurrentRoot(parentBox);
            if (textBlock.ChildCount > 0)
            {
                StringBuilder plainTextBuffer = new StringBuilder();
                TextBlock firstPlainBufferBlock = null;

                for (int i = 0; i < textBlock.ChildCount; i++)
                {
                    TextBlock childBlock = textBlock.GetChildAt(i);

                    TextTextBlock collTextBlock = GetCollapsableTextChildrenBlock(childBlock);
                    if (collTextBlock != null)
                    {
                        // Only the first block of a run is kept; it becomes the TagObject of the
                        // merged text.
                        if (firstPlainBufferBlock == null)
                        {
                            firstPlainBufferBlock = childBlock;
                        }
                        plainTextBuffer.Append(collTextBlock.DisplayedLocalizedText);
                    }
                    else
                    {
                        // Сбрасываем буфер текста в контрол, если не был сброшен
                        ProcessPlainBufferText(plainTextBuffer, ref firstPlainBufferBlock);
                        CreateTreeInternal(childBlock);
                    }
                }
                // Сбрасываем буфер текста в контрол, если не был сброшен
                ProcessPlainBufferText(plainTextBuffer, ref firstPlainBufferBlock);

            }
            else
            {
                CreateTreeInternal(textBlock);
            }
            _ctx.PopCurrentRoot(parentBox);

        }

        /// <summary>
        /// Outside div layout, or at a level with extern layout, text is returned unchanged.
        /// Otherwise every CR and LF is dropped, so a CRLF between a and b yields ab and no line
        /// split happens later.
        /// </summary>
        string _removeLineBreaks(string s)
        {
            if (!_ctx.IsDivLayout || _ctx.IsCurrentLevelExternLayout)
                return s;
            if (string.IsNullOrEmpty(s))
                return "";
            var sb = new StringBuilder();
            char ch;
            for (int i = 0; i < s.Length; i++)
            {
                ch = s[i];
                if (ch == '\r' || ch == '\n') // skip all line ends
                    continue;
                sb.Append(ch);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Trims characters with codes up to 32 (spaces, tabs, line ends and other control
        /// characters) from both ends. For example, two spaces, ab and a tab give ab; an all-blank
        /// string gives an empty one; a string with nothing to trim is returned as the same
        /// instance.
        /// </summary>
        string _truncString(string s)
        {
            if (string.IsNullOrEmpty(s))
                return "";
            int left = 0;
            for (left = 0; left < s.Length; left++)
            {
                if (s[left] > 32)
                    break;
            }
            if (left >= s.Length)
                return "";
            int right = -1;
            for (right = s.Length - 1; right >= 0; right--)
            {
                if (s[right] > 32)
                    break;
            }
            var newLen = right - left + 1;
            if (newLen <= 0)
                return "";

            if (left == 0 && newLen == s.Length)
                return s;
            return s.Substring(left, newLen);
        }

        /// <summary>
        /// Trimming applies only in div layout, and not when the current root has extern-layout
        /// children without div layout. Even then it covers only text whose direct parent is an
        /// unknown HTML tag with a non-inline default display: text in an unknown td (table-cell)
        /// is trimmed, text in an unknown span is not.
        /// </summary>
        bool IsNeedTruncString(TextBlock textBlock)
        {
            if ((!_ctx.IsDivLayout) ||
                ((_ctx.CurrentRoot != null) &&
                 (_ctx.CurrentRoot.HasChildAsExternLayoutAttribute) && (!_ctx.CurrentRoot.IsChildHasDivLayout)))
            {
                return false;
            }
            if (textBlock.Parent == null)
            {
                return false;
            }
            HtmlTextBlock htb = textBlock.Parent as HtmlTextBlock;
            if (htb == null)
            {
                return false;
            }
            if (htb.IsUnknown)
            {
                if (GetDefaultTagDisplay(htb.UnknownName) != "inline")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Emits text into the current root as inline-block word boxes, one per line. Line breaks
        /// are first removed, or the ends trimmed, as the layout requires. Remaining CRLF and CR
        /// become LF, the text is split on LF, and _ctx.NewLine runs between lines, so a then LF
        /// then b gives box a, a new line, then box b. An empty line adds only its break.
        /// </summary>
        private void ProcessPlainText(string text, TextBlock textBlock)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            text = _removeLineBreaks(text);
            if (IsNeedTruncString(textBlock)) {
                text = _truncString(text);
            }
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            text = text.Replace("\r\n", "\n");
            text = text.Replace("\r", "\n");
            string[] importantLines = text.Split(new char[] { '\n' });
            CssBox parentBox = _ctx.CurrentRoot;
            for (int i = 0; i < importantLines.Length; i++)
            {
                // A negative ActualMaxLines means no limit. Otherwise output stops as soon as the
                // root holds that many blocks; e.g. with a limit of 2 and two blocks already
                // inside, the remaining lines are dropped.
                if (parentBox.ActualMaxLines >= 0)
                {
                    if (parentBox.BlockCountInside >= parentBox.ActualMaxLines)
                    {
                        return;
                    }
                }
                if (i > 0)
                {
                    _ctx.NewLine(null);
                }
                if (!string.IsNullOrEmpty(importantLines[i]))
                {
                    CssBox words = CreateInlineBlock();
                    words.TagObject = textBlock;
                    words.Text = new TheArtOfDev.HtmlRenderer.Core.Utils.SubString(importantLines[i]);
                    words.ParseToWords();
                    // A whitespace-only line yields no words. It becomes a single space word only
                    // when the root already has boxes, so leading whitespace adds nothing and the
                    // unattached box is simply discarded.
                    if (words.Words.Count == 0)
                    {
                        if (_ctx.CurrentRoot.Boxes.Count > 0)
                        {
                            words.Words.Add(new CssRectWord(words, " ", false, false));
                            words.ParentBox = _ctx.CurrentRoot;
                        }
                    }
                    else
                    {
                        words.ParentBox = _ctx.CurrentRoot;
                    }
                }
            }
        }

        /// <summary>
        /// Default CSS display for tags handled as unknown, matched without regard to case: table
        /// parts map to their table display, div to block, and span and every other name to inline.
        /// </summary>
        private string GetDefaultTagDisplay(string tagName)
        {
            switch (tagName.ToLowerInvariant())
            {
                case "table":
                    return "table";
                case "tr":
                    return "table-row";
                case "td":
                    return "table-cell";
                case "div":
                    return "block";
                case "span":
                    return "inline";
                default: return "inline";
            }
        }

        /// <summary>
        /// Only td boxes get hidden overflow; a box without a tag is left alone.
        /// </summary>
        private void SetDefaultOverflow(CssBox box)
        {
            if (box.HtmlTag == null)
            {
                return;
            }
            switch (box.HtmlTag.Name)
            {
                case "td":
                    box.Overflow = "hidden";
                    break;
            }
        }
        #endregion
    }

}
