/*
 * Builds a renderer box tree from a tree of text blocks: each overridden Process method turns one
 * kind of block (image, line break, rule, HTML tag, button, inplace control, plain text) into
 * CssBox objects hung under the current root kept in the shared context _ctx. ProcessBoxChildren
 * pushes a box as the current root, walks the block's children, merges runs of unformatted text
 * children into one string and dispatches the rest through CreateTreeInternal, then pops the root.
 * ProcessPlainText cleans the text, splits it into lines and starts a new context line between
 * them, stopping at the root's line limit. Inplace controls also get a control context, filled
 * with font and CSS edit settings, registered in the markuper's context storage under the block
 * id.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using TheArtOfDev.HtmlRenderer.Adapters;
using TheArtOfDev.HtmlRenderer.Adapters.Entities;
using TheArtOfDev.HtmlRenderer.Core.Dom;
using TheArtOfDev.HtmlRenderer.Core.Entities;
using TheArtOfDev.HtmlRenderer.Core.Utils;
using TheArtOfDev.HtmlRenderer.WinForms;
using System.Windows.Forms;
using CssBoxProperties = TheArtOfDev.HtmlRenderer.Core.Dom.CssBoxProperties;

namespace Alnotor.CompactForms {
	/// <summary>
	/// Creates a <see cref="CssBox"/> tree from DOM tree<br/>
	/// </summary>
	public class CssBoxTreeCreatorBlockLayout : CssBoxTreeCreatorBase {
		

		/// <summary>
		/// Создаёт псевдопаразитный блок inline-block
		/// </summary>
		private CssBox CreateInlineBlock() {
			// The caller must set ParentBox afterwards; ProcessPlainText leaves some of these
			// boxes without a parent, and they are then dropped.
			CssBox r = CssBox.CreateBlock();
			r.HtmlContainer = _ctx.Container;
			r.Display = "inline-block";
			return r;
		}

		/// <summary>
		/// Processes the IMAGE tag
		/// </summary>
		/// <param name="imageBlock">Detalization of IMAGE markup element</param>
		
		protected override void ProcessImageTextBlock(ImageBlock imageBlock) {
			// Width and height come from MaxWidth and MaxHeight, and the stretch entry is added
			// only in StretchImage mode.
			var atrributes = new Dictionary<string, string>();
			//Регулировку размера картинки делаем не через attributes, 
			//т.к. при этом нам не будет известно,
			// в терминах каких единиц оригинальные размеры.
			if (imageBlock.SizeMode == PictureBoxSizeMode.StretchImage) {
				atrributes["stretch"] = "stretch";
			}
			atrributes["width"] = imageBlock.MaxWidth.ToString();
			atrributes["height"] = imageBlock.MaxHeight.ToString();
			var tag = new HtmlTag("img", false, atrributes);
			// Setting ParentBox here places the image box under the current root before any image
			// is attached to it.
			var imageBox = new CssBoxImage(null, tag) {
				HtmlContainer = _ctx.Container,
				TagObject = imageBlock,
				Display = "inline-block",
				ParentBox = _ctx.CurrentRoot
			};

			var img = NewCssCacheImageAdapter(imageBlock);
			if (img == null) return;

			img.TransparentColor = imageBlock.TransparentColor;
			img.IsTransparent = imageBlock.IsTransparent;
			img.IsStretech = imageBlock.SizeMode == PictureBoxSizeMode.StretchImage;
			// The source rectangle spans the whole image, from 0,0 to the adapter's own width and
			// height.
			var rr = new RRect(0, 0, img.Width, img.Height);
			imageBox.SetImage(img, rr);
		}

        private static CssCacheImageAdapter NewCssCacheImageAdapter(ImageBlock block) {
            return new CssCacheImageAdapter(block);
        }

		protected override void ProcessBrTextBlock(BrTextBlock brBlock) {
			// Once the current root has reached its line limit, further breaks are ignored, so no
			// empty trailing lines are added.
			if (_ctx.CurrentRootMaxLinesAchived) return;
			_ctx.NewLineBr();
		}

        protected override void ProcessTextTextBlock(TextTextBlock textTextBlock) {
            ProcessPlainText(textTextBlock.DisplayedLocalizedText,textTextBlock);
        }
        

        protected override void ProcessSysFormatTextBlock(SysFormatTextBlock sysFormatTextBlock) {
            // With no inner block, the displayed text is emitted directly as plain text.
            if (sysFormatTextBlock.InnerBlock == null) {
                ProcessPlainText(sysFormatTextBlock.DisplayedText,sysFormatTextBlock);
                return;
            }
			
            
            //Optimization! Элемент без форматирования
            if (sysFormatTextBlock.InnerBlock is TextTextBlock) {
                // A plain text inner block goes straight to text processing and skips the push and
                // pop of the current root done by ProcessBoxChildren.
                ProcessTextTextBlock(sysFormatTextBlock.InnerBlock as TextTextBlock);
                return;
            } 
			else {
                // Formatted inner content is laid out with the same root pushed again, so its
                // boxes land beside the surrounding text.
                ProcessBoxChildren(_ctx.CurrentRoot, sysFormatTextBlock.InnerBlock);
            }
        }

        protected override void ProcessHrBlock(HrTextBlock hrTextBlock){
            if (_ctx.CurrentRootMaxLinesAchived) return;
            // The rule box has no tag, and NewLine puts it on a line of its own.
            var box = new CssBoxHr(null, null);
            box.HtmlContainer = _ctx.Container;
            box.TagObject = hrTextBlock;
            _ctx.NewLine(box);
            //Добавление свойств из стиля в бокс происходит при добавлении бокса в родителя
        }
        
        protected override void ProcessExpressionBlock(ExpressionTextBlock exprTextBlock) {
			if (exprTextBlock.HasInnerBlock) {
                ProcessBoxChildren(_ctx.CurrentRoot, exprTextBlock.InnerBlock);
                return;
            } 
			else {
                ProcessPlainText(exprTextBlock.DisplayedText, exprTextBlock);
            }

        }

        protected override void ProcessHtmlTextBlock(HtmlTextBlock htmlTextBlock) {
			if (htmlTextBlock.IsUnknown) {
                ProcessHtmlUnknownTextBlock(htmlTextBlock);
                return;
            }
			string tagname = htmlTextBlock.GetRegularTagName();
            var tag = new HtmlTag(tagname, false, htmlTextBlock.Attributes);
            // Whatever the tag name, the box gets the current root as parent and is forced to
            // inline-block.
            CssBox cssbox = CssBox.CreateBlock(_ctx.CurrentRoot, tag);
            cssbox.HtmlContainer = _ctx.Container;
            cssbox.Display = "inline-block";
            cssbox.TagObject = htmlTextBlock;
            SetCssBoxAttributes(cssbox, htmlTextBlock.Attributes, "");
            //Запрещаем блачный перенос при стилевом выравнивании
            if (htmlTextBlock.HasAlign) {
                cssbox.VerticalAlign = CreateHTMLVertAlign(htmlTextBlock.ContentAlign);
                cssbox.TextAlign = CreateHTMLTextAlign(htmlTextBlock.ContentAlign);
                cssbox.AddDirectSettedProp("VerticalAlign");
                cssbox.AddDirectSettedProp("TextAlign");
            }

			// Children are laid out inside the new box, but a childless block's text goes to
			// _ctx.CurrentRoot through ProcessPlainText, not into cssbox.
			if (htmlTextBlock.ChildCount > 0) {
                ProcessBoxChildren(cssbox, htmlTextBlock);
                return;
            } 
			else {
                ProcessPlainText(htmlTextBlock.DisplayedText, htmlTextBlock);
            }
        }

        protected void ProcessHtmlUnknownTextBlock(HtmlTextBlock htmlTextBlock) {
            var tag = new HtmlTag(htmlTextBlock.UnknownName, false, htmlTextBlock.Attributes);

            // The box is made without a parent and is placed by _ctx.AddHtmlTag. Display is
            // derived from the tag name only when no display attribute is given, for example "tr"
            // gives "table-row".
            var cssbox = new CssBox(null, tag);
            if (string.IsNullOrEmpty(htmlTextBlock.GetAttribute("display"))) {
                cssbox.Display = GetDefaultTagDisplay(tag.Name);
            }
            cssbox.TagObject = htmlTextBlock;
            SetCssBoxAttributes(cssbox, htmlTextBlock.Attributes, htmlTextBlock.UnknownName);

			SetDefaultOverflow(cssbox);

            _ctx.AddHtmlTag(cssbox);
			
            // The box is added before its content is processed, and a childless block's text again
            // goes to the current root.
            if (htmlTextBlock.TextBlocks.Count > 0) {
                ProcessBoxChildren(cssbox, htmlTextBlock);

            } 
			else {
                ProcessPlainText(htmlTextBlock.DisplayedText, htmlTextBlock);
            }
            // Outside div layout, a box that needs a line break ends the current line after all
            // its content.
            if (!_ctx.IsDivLayout && cssbox.IsNeedBreakLine) _ctx.NewLine(null);
        }
        
        protected override void ProcessButtonTextBlock(ButtonBlock btnBlock) {
			//Добавляем как HTML-элемент SPAN, что бы гарантировать 
			//фиксированный размер баттонов.
            var tag = new HtmlTag("span", false, btnBlock.Attributes);
            // The button is wrapped by HardBlockToInplaceAdapter, so CssHardBlockControl measures
            // and draws it like an inplace control.
            var cssBoxCustom = new CssBoxCustomControl(new CssHardBlockControl(new HardBlockToInplaceAdapter(btnBlock),_ctx.Markuper), tag);
			
            cssBoxCustom.ParentBox = _ctx.CurrentRoot;
            cssBoxCustom.Display = "inline-block";
            cssBoxCustom.HtmlContainer = _ctx.Container;
            cssBoxCustom.TagObject = btnBlock;
            
            SetCssBoxAttributes(cssBoxCustom, btnBlock.Attributes, "button");
        }

        protected override void ProcessInplaceControlTextBlock(InplaceControlTextBlock inplaceBlock) {
			Dictionary<string, string> attributes = inplaceBlock.Attributes;
			if (attributes == null) {
				attributes = new Dictionary<string, string>();
			}
			// An id entry is ensured, taken from the block's Id when absent, so the tag carries
			// the id under which the control context is stored below.
			if (!attributes.ContainsKey("id")) {
				attributes.Add("id", inplaceBlock.Id);
			}


			// This branch builds two boxes: an outer span holding all attributes with the id
			// suffixed, for example "edit1" becoming "edit1_parent", and an inner control span
			// carrying only the plain id and filling the outer one.
			if (inplaceBlock.NeedSelectableBorderParent) {
				Dictionary<string, string> parentAttr = null;
				if (attributes != null) {
					parentAttr = new Dictionary<string, string>();
					foreach ( var pair in attributes) {
						parentAttr[pair.Key] = pair.Value;
					}
				}
				if (parentAttr != null) {
					parentAttr["id"] = parentAttr["id"] + "_parent";
				}
				
				var parentTag = new HtmlTag("span", false, parentAttr);
				var parentBox = new CssBox(_ctx.CurrentRoot, parentTag);
				parentBox.HtmlContainer = _ctx.Container;
				parentBox.ParentBox = _ctx.CurrentRoot;
				parentBox.Display = "inline-block";
				parentBox.TagObject = inplaceBlock;
				//Не наследуемся по возчожности facebox от родительского блока.
				parentBox.IsInlineParent = true;

			    SetCssBoxAttributes(parentBox, parentAttr, "span");


				
				//Делаем спен с стилем по умолчанию.
				var parentClassName = "";
				// The given class is kept only when it names a global CSS style or contains "{";
				// an empty or unknown class falls back to the block's DefaultCssClassName.
				if (parentAttr != null) {
					parentAttr.TryGetValue("class", out parentClassName);
				}
				if (string.IsNullOrEmpty(parentClassName)) {
					parentClassName = inplaceBlock.DefaultCssClassName;
				} else {
					
					if (!TextMarkup.HasGlobalCssStyle(parentClassName) && parentClassName.IndexOf("{") < 0) {
						parentClassName = inplaceBlock.DefaultCssClassName;
					} 
					
				}
				// The chosen class is written into the tag after SetCssBoxAttributes has already
				// run with the original attributes.
				parentTag.Attributes["class"] = parentClassName;


				// The inner tag gets only the id, so the block's style and class attributes are
				// not applied to the control box.
				var nestedAttributes = new Dictionary<string, string>();
				nestedAttributes["id"] = inplaceBlock.Id;
				var nestedTag = new HtmlTag("span", false, nestedAttributes);
				var cssBoxCustom = new CssBoxCustomControl(new CssHardBlockControl(inplaceBlock, _ctx.Markuper),
					nestedTag) {
					ParentBox = parentBox
				};
				cssBoxCustom.Display = "inline-block";
				cssBoxCustom.HtmlContainer = _ctx.Container;
				cssBoxCustom.TagObject = inplaceBlock;
 				// The control fills the outer span, whose own size comes from its attributes and
 				// class.
 				cssBoxCustom.Width = "100%";
				cssBoxCustom.Height = "100%";
				
			} else {
				// Without a border parent, one control span takes all attributes and hangs
				// directly under the current root.
				var tag = new HtmlTag("span", false, attributes);
				var cssBoxCustom = new CssBoxCustomControl(new CssHardBlockControl(inplaceBlock, _ctx.Markuper), tag);

				cssBoxCustom.ParentBox = _ctx.CurrentRoot;
				cssBoxCustom.Display = "inline-block";
				cssBoxCustom.HtmlContainer = _ctx.Container;
				cssBoxCustom.TagObject = inplaceBlock;
				SetCssBoxAttributes(cssBoxCustom, attributes, "span");	
				

			}
			
            // When the block returns no control context, nothing is registered in the storage.
            var ctrlContext = inplaceBlock.CreateControlContext(_ctx.Markuper.ContextStorage);
            if (ctrlContext != null) {
				
				// Without a default font name the active font is copied as a whole; otherwise the
				// block's font is used with the active font's DeltaSize added, so a default size
				// of 10 with delta 2 gives 12.
				if (String.IsNullOrEmpty(inplaceBlock.DefaultFontName)) {
					ctrlContext.FontName = _ctx.ActiveFont.Name;
					ctrlContext.FontSize = _ctx.ActiveFont.Size; 
					ctrlContext.FontStyle = _ctx.ActiveFont.Style;
				} else {
					ctrlContext.FontName = inplaceBlock.DefaultFontName;
					ctrlContext.FontSize = inplaceBlock.DefaultFontSize + _ctx.ActiveFont.DeltaSize;
					ctrlContext.FontStyle = inplaceBlock.DefaultFontStyle;
				}
                
                // Font size, weight, color and alignment from the block's class and style override
                // the font chosen above before the context is stored.
                CommonCssBlockProperties editProperties = TextMarkup.GetCssEditProperties(inplaceBlock.GetAttribute("class"), inplaceBlock.GetAttribute("style"), true, false, false);
                AssignInplaceEditStyleProperties(editProperties, ctrlContext);
                ctrlContext.TextBlock = inplaceBlock;
                _ctx.Markuper.ContextStorage.AddContext(inplaceBlock.Id,ctrlContext);
            }
        }

        protected override void ProcessCDataBlock(TextBlock cdataBlock) {
            ProcessPlainText(cdataBlock.DisplayedText, cdataBlock);
        }

        private void AssignInplaceEditStyleProperties(CommonCssBlockProperties props, IInplaceControlContext ctrlContext) {
            if (props == null) return;
            if (props.FontSize != null) ctrlContext.FontSize = (float)props.FontSize.Value;
            if (!String.IsNullOrEmpty(props.FontWeight)) ctrlContext.FontStyle = this.GetFontStyleFromWeight(props.FontWeight);
            //Если не задано свойство тогда не задаём
            if (props.HasColor) ctrlContext.TextColor = props.Color;
            ctrlContext.TextAlign = props.TextAlign;
        }

        /// <summary>
        /// Only "bold", in any letter case, maps to Bold; every other value, such as "700", gives
        /// Regular.
        /// </summary>
        private FontStyle GetFontStyleFromWeight(string fontweight) {
            if (String.IsNullOrEmpty(fontweight)) return FontStyle.Regular;
            if (string.Equals(fontweight, "bold", StringComparison.OrdinalIgnoreCase)) {
                return FontStyle.Bold;
            }
            return FontStyle.Regular;
        }

        /// <summary>
        /// Returns the text that may be merged with neighbouring text: the block itself, the text
        /// inner block of a system format or expression block, or a new TextTextBlock wrapping a
        /// system format's raw string value; null means the child must be processed on its own.
        /// </summary>
        private TextTextBlock GetCollapsableTextChildrenBlock(TextBlock textBlock) {
            //Внутренние блоки без стандартного оформления, 
            //Плоски - так что у них нет детей
            if (textBlock is TextTextBlock) return textBlock as TextTextBlock;
            var sf = textBlock as SysFormatTextBlock;
            if (sf != null) {
                if (sf.InnerBlock is TextTextBlock) return sf.InnerBlock as TextTextBlock;
                if (sf.InnerBlock == null && sf.Value is string)
                    return new TextTextBlock(sf.Value as string);
                return null;
            }
            if ((textBlock is ExpressionTextBlock) && ((textBlock as ExpressionTextBlock).InnerBlock is TextTextBlock)) {
                return (textBlock as ExpressionTextBlock).InnerBlock as TextTextBlock;
            }
            //Простой блок, отдаём как есть.
            return null;

        }

        /// <summary>
        /// Emits the buffered run attributed to its first block; the finally clears both the buffer
        /// and the marker even if processing throws, so the run is never emitted twice.
        /// </summary>
        private void ProcessPlainBufferText(StringBuilder plainTextBuffer, ref TextBlock firstPlainBufferBlock) {
            if (plainTextBuffer.Length <= 0) return;
            try {
                ProcessPlainText(plainTextBuffer.ToString(), firstPlainBufferBlock);
            } finally {
                firstPlainBufferBlock = null;
                plainTextBuffer.Length = 0;
            }
        }

        private void ProcessBoxChildren(CssBox parentBox, TextBlock textBlock) {
            // A trimmed-out block produces nothing and the root is not pushed.
            if (textBlock.trimmedOut) return;

            _ctx.PushCurrentRoot(parentBox);
            if (textBlock.ChildCount > 0) {
                //Будем склеивать подряд идущие текстовые блоки без форматирования
                var plainTextBuffer = new StringBuilder();
                TextBlock firstPlainBufferBlock = null;
                for (int i = 0; i < textBlock.ChildCount; i++) {
                    TextBlock child = textBlock.GetChildAt(i);
                    // Example: children Text "a", SysFormat with text "b", an HTML tag, and Text
                    // "c" yield "ab" under the first child, then the tag's boxes, then "c" flushed
                    // after the loop.
                    TextTextBlock collapsableTextChildrenBlock = GetCollapsableTextChildrenBlock(child);
                    if (collapsableTextChildrenBlock != null) {
                        if (firstPlainBufferBlock == null) firstPlainBufferBlock = child;
                        plainTextBuffer.Append(collapsableTextChildrenBlock.DisplayedLocalizedText);
                    } else {
                        ProcessPlainBufferText(plainTextBuffer, ref firstPlainBufferBlock);
                        CreateTreeInternal(child);
                    }
                }
                ProcessPlainBufferText(plainTextBuffer, ref firstPlainBufferBlock);
            } else {
                // A childless block is dispatched as a single node under the pushed root.
                CreateTreeInternal(textBlock);
            }

            _ctx.PopCurrentRoot(parentBox);
        }

        private string _removeLineBreaks(string s) {
            // Line breaks are removed only in div layout at a level that is not extern layout;
            // "a\r\nb" becomes "ab", with no space inserted.
            if (!_ctx.IsDivLayout || _ctx.IsCurrentLevelExternLayout) return s;
            if (String.IsNullOrEmpty(s)) return "";
            var result = new StringBuilder();
            var subj = s;
            for (int idx = 0; idx < subj.Length; idx++) {
                var c = subj[idx];
                if (c == '\r' || c == '\n') continue;
                result.Append(c);
            }
            return result.ToString();
        }

        /// <summary>
        /// Strips every character at or below the space code from both ends, so "\t ab \n" gives
        /// "ab"; the original instance is returned when nothing is stripped.
        /// </summary>
        private string _truncString(string s) {
            if (String.IsNullOrEmpty(s)) return "";
            int startIdx = 0;
            for (startIdx = 0 ; startIdx < s.Length ; startIdx++) {
                if (s[startIdx] > ' ') break;
            }
            if (startIdx >= s.Length) return "";

            int endIdx = -1;
            for (endIdx = s.Length - 1 ; endIdx >= 0 ; endIdx--) {
                if (s[endIdx] > ' ') break;
            }
            int retLen = endIdx - startIdx + 1;
            if (retLen <= 0) return "";
            if (startIdx == 0 && retLen == s.Length) {
                return s;
            } else {
                return s.Substring(startIdx, retLen);
            }

        }

        private bool IsNeedTruncString(TextBlock textBlock) {
            // Trimming applies only in div layout, not under a root with extern layout children
            // unless a child has div layout, and only when the parent is an unknown tag whose
            // default display is not inline, such as div or td but not span.
            if (!_ctx.IsDivLayout) return false;
            if (_ctx.CurrentRoot != null && _ctx.CurrentRoot.HasChildAsExternLayoutAttribute && !_ctx.CurrentRoot.IsChildHasDivLayout)
                return false;

            if (textBlock.Parent == null) return false;
            var ht = textBlock.Parent as HtmlTextBlock;
            if (ht == null) return false;
            if (ht.IsUnknown && GetDefaultTagDisplay(ht.UnknownName) != "inline") {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Обработка простого текста, не содержащего HTML разметки или других блоков на КПК.
        /// </summary>
        /// <param name="text">Текст в том виде, как он написан в разметке.</param>
        /// <param name="textBlock">Блок, породивший этот текст. Может быть нужен для каких-то спецэффектов форматирования (например, меню)</param>
        private void ProcessPlainText(string text, TextBlock textBlock) {
            if (string.IsNullOrEmpty(text)) return;
            // Breaks are removed before trimming and splitting, so in div layout the text normally
            // reaches the split as a single line.
            text = _removeLineBreaks(text);
            if (IsNeedTruncString(textBlock)) {
                text = _truncString(text);
            }
            if (String.IsNullOrEmpty(text)) return;
            // CRLF and lone CR become LF before splitting, so "a\r\nb\rc" yields three lines.
            text = text.Replace("\r\n", "\n");
            text = text.Replace("\r", "\n");

            string[] textlines = text.Split('\n');
            CssBox curroot = _ctx.CurrentRoot;
            for (int i = 0; i < textlines.Length ; i++) {
                // A negative ActualMaxLines means no limit; otherwise lines stop once the root
                // holds that many blocks.
                if (curroot.ActualMaxLines >= 0 && curroot.BlockCountInside >= curroot.ActualMaxLines) {
                    break;
                }
                // Every line after the first starts a new line, empty ones included, so "a\n\nb"
                // produces two breaks.
                if (i > 0) {
                    _ctx.NewLine(null);
                }
                if (!String.IsNullOrEmpty(textlines[i])) {
                    var uiblock = CreateInlineBlock();
                    uiblock.TagObject = textBlock;
                    uiblock.Text = new SubString(textlines[i]);
                    uiblock.ParseToWords();
                    //Сюда должен попадать максимум пусты бокс, содержащий только 1 пробел
                    if (uiblock.Words.Count == 0) {
                        // A whitespace-only line becomes a single space word only when the root
                        // already has boxes; at the start of a root it is left unattached and thus
                        // ignored.
                        if (_ctx.CurrentRoot.Boxes.Count > 0) {
                            uiblock.Words.Add(new CssRectWord(uiblock, " ", false, false));
                            uiblock.ParentBox = _ctx.CurrentRoot;
                        }
                    } else {
                        uiblock.ParentBox = _ctx.CurrentRoot;
                    }
                }
            }
        }


        private string GetDefaultTagDisplay(string tagName) {
            // The tag name is compared without regard to case, and every name not listed, span
            // included, maps to inline.
            switch (tagName.ToLowerInvariant()) {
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
                default:
                    return "inline";
            }
        }
		
		private void SetDefaultOverflow(CssBox box) {
			if (box.HtmlTag == null) return;
			// Only a td box gets hidden overflow, and this name check is case-sensitive.
			if (box.HtmlTag.Name == "td") {
				box.Overflow = "hidden";
			}
		}

		
	}
    
}
