/*
 * Builds a tree of HTML-renderer CssBox objects from a tree of TextBlock nodes, choosing either a
 * div layout (when the root, or one of its direct children, is a "div" HtmlTextBlock) or a
 * line-based non-div layout. CreateTree starts a fresh CreatorContext and sends each block kind to
 * an abstract Process method that a subclass implements. It then applies CSS data, walks the tree
 * to set fonts, colors and attributes, and corrects the structure for the chosen mode.
 * CreatorContext holds the state for one build: a font stack, a stack of current roots,
 * extern-layout flags and the total root box, which non-div mode wraps in a new root when a second
 * line begins. Update uses a new context to push active color and alignment down an existing tree.
 * Static helpers convert Color and ContentAlignment values to CSS strings and back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using TheArtOfDev.HtmlRenderer.Core;
using TheArtOfDev.HtmlRenderer.Core.Dom;
using TheArtOfDev.HtmlRenderer.Core.Parse;
using TheArtOfDev.HtmlRenderer.Core.Utils;

namespace Alnotor.CompactForms
{
	public abstract class CssBoxTreeCreatorBase : ICssBoxTreeCreator
	{
		/// <summary>
		/// Replaced by a new context on every CreateTree or Update call; subclasses and the helpers
		/// read it only while that call runs.
		/// </summary>
		protected CreatorContext _ctx;

		/// <summary>
		/// Создать дерево CssBox для заданного корневого блока
		/// </summary>
		public virtual CssBox CreateTree(HtmlContainerInt container, TextBlock rootBlock, Font fnt, ITextMarkup markuper, ref CssData cssData)
		{
			// The context is kept both locally and in _ctx; when the using block ends its stacks
			// are cleared, although _ctx still refers to it.
			using (var ctx = _ctx = new CreatorContext())
			{
				// When a div root is found, that div block replaces the root, so blocks outside it
				// produce no boxes.
				var divRoot = FindDivRoot(rootBlock);
				var isDivLayout = divRoot != null;
				if (isDivLayout)
					rootBlock = divRoot;
				// A root with a non-empty childasexternlayout attribute falls back to non-div
				// layout, unless it has exactly one child that is or directly contains a div.
				if (!string.IsNullOrEmpty(rootBlock.GetAttribute("childasexternlayout")) && !IsInternalDivLayout(rootBlock))
					isDivLayout = false;

				// Init must run before CreateTreeInternal, because it creates the total root box
				// and pushes the base font that the Process methods read.
				_ctx.Init(container, fnt, markuper, isDivLayout);

				CreateTreeInternal(rootBlock);
				// Drops any fonts the Process methods left on the stack, so ApplyProperties starts
				// from the base font only.
				_ctx.ResetFontStackToTop();

				// CSS data goes first: OnApplyCssSetProp stores DynamicCssColor on blocks, and
				// ApplyProperties then sets them back to null after visiting each block's
				// children.
				ApplyCssData(ref cssData);
				ApplyProperties(_ctx.TotalTreeRootBox);

				if (isDivLayout)
				{
					// Inline-parent correction runs both before and after the block-inside-inline
					// correction.
					DomParser.CorrectInlineBoxesParent(_ctx.TotalTreeRootBox);
					DomParser.CorrectBlockInsideInline(_ctx.TotalTreeRootBox);
					DomParser.CorrectInlineBoxesParent(_ctx.TotalTreeRootBox);
				}
				else
				{
					CorrectNonDivLayout();
				}

				// _ctx.IsDivLayout holds the isDivLayout value given to Init, so the result
				// records which layout mode built it.
				_ctx.TotalTreeRootBox.NonDivLayout = !_ctx.IsDivLayout;

				return _ctx.TotalTreeRootBox;
			}
		}

		/// <summary>
		/// True only when the block has exactly one child and that child is, or directly contains,
		/// a div HtmlTextBlock.
		/// </summary>
		private bool IsInternalDivLayout(TextBlock rootBlock)
		{
			if (rootBlock == null)
				return false;

			if (rootBlock.ChildCount != 1) return false;
			return FindDivRoot(rootBlock.GetChildAt(0)) != null;
		}

		/// <summary>
		/// With one top-level box the root itself is treated as the single line; otherwise each
		/// top-level box is a line created by BreakLine, and each gets its alignment corrected.
		/// </summary>
		protected virtual void CorrectNonDivLayout()
		{
			if (_ctx.TotalTreeRootBox == null)
				return;

			if (_ctx.TotalTreeRootBox.Boxes.Count == 1)
				CorrectNonDivLineLayout(_ctx.TotalTreeRootBox);
			else
			{
				foreach (CssBox lineBox in _ctx.TotalTreeRootBox.Boxes)
				{
					CorrectNonDivLineLayout(lineBox);
				}
			}

			CorrectNonDivMaxLines();
		}

		private void CorrectNonDivMaxLines()
		{
			if (_ctx.TotalTreeRootBox.Boxes.Count > 1)
			{
				var maxLinesBox = FindInternalMaxLinesBox(_ctx.TotalTreeRootBox);
				if (maxLinesBox == null)
					return;
				if (maxLinesBox.ActualMaxLines < _ctx.TotalTreeRootBox.Boxes.Count)
					_ctx.TotalTreeRootBox.Boxes.RemoveRange(maxLinesBox.ActualMaxLines, _ctx.TotalTreeRootBox.Boxes.Count - maxLinesBox.ActualMaxLines);
				SetUpperMaxLines(maxLinesBox, maxLinesBox.ActualMaxLines);
			}
		}

		/// <summary>
		/// Walks up the parent chain to the top, storing the count as a string at each level.
		/// </summary>
		private void SetUpperMaxLines(CssBox box, int maxLineCount)
		{
			box.MaxLines = maxLineCount.ToString();
			if (box.ParentBox != null)
				SetUpperMaxLines(box.ParentBox, maxLineCount);
		}

		/// <summary>
		/// Follows first children only; a negative ActualMaxLines means no limit, so the search
		/// continues down until it finds a box with one, or reaches a leaf and returns null.
		/// </summary>
		private CssBox FindInternalMaxLinesBox(CssBox root)
		{
			if (root.ActualMaxLines >= 0)
				return root;
			if (root.Boxes.Count > 0)
				return FindInternalMaxLinesBox(root.Boxes[0]);
			return null;
		}

		/// <summary>
		/// The first child whose HtmlTextBlock, or a single-child descendant's, has an explicit
		/// alignment decides the parent's TextAlign. The property is marked as directly set, so
		/// UpdateCssTreeDispParams keeps it in non-div layout.
		/// </summary>
		public static void CorrectNonDivLineLayout(CssBox parentBox)
		{
			foreach (CssBox tbox in parentBox.Boxes)
			{
				var tb = GetSettedAlignThisOrChild(tbox);
				if (tb != null)
				{
					parentBox.AddDirectSettedProp("TextAlign"); parentBox.TextAlign = CreateHTMLTextAlign(tb.ContentAlign);
					return;
				}
			}
		}

		/// <summary>
		/// Descends only through boxes with exactly one child, and returns null as soon as a box in
		/// the chain is not tagged with an HtmlTextBlock.
		/// </summary>
		public static HtmlTextBlock GetSettedAlignThisOrChild(CssBox b)
		{
			var htb = b.TagObject as HtmlTextBlock;
			if (htb == null) return null;
			if (htb.HasAlign) return htb;
			if (b.Boxes.Count != 1) return null;
			return GetSettedAlignThisOrChild(b.Boxes[0]);
		}

		protected virtual void ApplyCssData(ref CssData cssData)
		{
			// Null CSS data means no stylesheet rules are applied to the tree.
			if (cssData == null)
				return;

			_ctx.DomParser.ApplyCssData(_ctx.TotalTreeRootBox, ref cssData, OnApplyCssSetProp);
		}

		/// <summary>
		/// Only "color" is handled: the box's resulting actual color, alpha included, is copied to
		/// its TextBlock. Boxes without a TextBlock tag are skipped.
		/// </summary>
		private void OnApplyCssSetProp(CssBox cssBox, string propName, object propValue)
		{
			if (propName == "color")
			{
				var tb = cssBox.TagObject as TextBlock;
				if (tb == null)
					return;
				tb.DynamicCssColor = Color.FromArgb(cssBox.ActualColor.A, cssBox.ActualColor.R, cssBox.ActualColor.G, cssBox.ActualColor.B);
			}
		}

		/// <summary>
		/// Recursive and pre-order. The setter pushes this block's font when it differs and fills
		/// the box. Children are then processed with that font active, so nested blocks take size
		/// and style from their ancestors, and disposing the setter pops the font.
		/// </summary>
		protected void ApplyProperties(CssBox box)
		{
			var tb = box.TagObject as TextBlock;
			using (new CssBoxPropertiesSetter(this, box, tb))
			{
				foreach (CssBox childBox in box.Boxes)
				{
					ApplyProperties(childBox);
				}
				if (tb != null)
					tb.DynamicCssColor = null;
			}
		}

		/// <summary>
		/// Создание дерева Css блоков
		/// </summary>
		protected virtual void CreateTreeInternal(TextBlock rootBlock)
		{
			// A trimmed-out block produces no boxes, and neither does any of its children.
			if (rootBlock.trimmedOut) return;
			var type = rootBlock.BlockType;
			// Each branch casts with "as", so a block whose class does not match its BlockType
			// reaches its handler as null.
			switch (type)
			{
				case TextBlockType.InplaceControl:
					ProcessInplaceControlTextBlock(rootBlock as InplaceControlTextBlock);
					return;
				case TextBlockType.Br:
					ProcessBrTextBlock(rootBlock as BrTextBlock);
					return;
				case TextBlockType.Button:
					ProcessButtonTextBlock(rootBlock as ButtonBlock);
					return;
				case TextBlockType.Expression:
					ProcessExpressionBlock(rootBlock as ExpressionTextBlock);
					return;
				case TextBlockType.Hr:
					ProcessHrBlock(rootBlock as HrTextBlock);
					return;
				case TextBlockType.Html:
					ProcessHtmlTextBlock(rootBlock as HtmlTextBlock);
					return;
				case TextBlockType.Image:
					ProcessImageTextBlock(rootBlock as ImageBlock);
					return;
				case TextBlockType.SysFormat:
					ProcessSysFormatTextBlock(rootBlock as SysFormatTextBlock);
					return;
				case TextBlockType.Text:
					ProcessTextTextBlock(rootBlock as TextTextBlock);
					return;
				case TextBlockType.CDATA:
					ProcessCDataBlock(rootBlock);
					return;
				default:
					// Any block type without a branch stops the whole build.
					throw new NotSupportedException("Unsupported TextBlock " + rootBlock.BlockType);
			}
		}

		protected abstract void ProcessBrTextBlock(BrTextBlock brBlock);

		protected abstract void ProcessImageTextBlock(ImageBlock imageBlock);

		protected abstract void ProcessSysFormatTextBlock(SysFormatTextBlock sysFormatTextBlock);
		protected abstract void ProcessTextTextBlock(TextTextBlock textTextBlock);
		protected abstract void ProcessHrBlock(HrTextBlock hrTextBlock);
		protected abstract void ProcessExpressionBlock(ExpressionTextBlock exprTextBlock);
		protected abstract void ProcessHtmlTextBlock(HtmlTextBlock htmlTextBlock);
		protected abstract void ProcessButtonTextBlock(ButtonBlock btnBlock);
		protected abstract void ProcessInplaceControlTextBlock(InplaceControlTextBlock inplaceBlock);
		protected abstract void ProcessCDataBlock(TextBlock cdataBlock);

		public static bool IsDivLayout(TextBlock root)
		{
			return FindDivRoot(root) != null;
		}

		/// <summary>
		/// Checks only the block itself and its direct TextBlocks, comparing "div" without regard
		/// to case; it returns the first matching child in order, and null when the root is not an
		/// HtmlTextBlock.
		/// </summary>
		private static TextBlock FindDivRoot(TextBlock root)
		{
			var rootHtml = root as HtmlTextBlock;
			if (rootHtml == null)
				return null;
			if (string.Compare(rootHtml.UnknownName, "div", true) == 0)
				return root;
			foreach (object tb in rootHtml.TextBlocks)
			{
				var htb = tb as HtmlTextBlock;
				if (htb != null && string.Compare(htb.UnknownName, "div", true) == 0)
					return htb;
			}
			return null;
		}

		/// <summary>
		/// No base font is given, so the base FontContext has a null name and size 0. The layout
		/// mode comes from the box's own TagObject.
		/// </summary>
		public virtual void Update(CssBox box, ActiveCssDisplayParams dp, ITextMarkup markuper, CssData cssData)
		{
			using (var ctx = _ctx = new CreatorContext())
			{
				_ctx.Init(box.HtmlContainer, null, markuper, IsDivLayout(box.TagObject as TextBlock));
				UpdateCssTreeDispParams(box, dp, cssData);
			}
		}

		/// <summary>
		/// Each box works on a copy of dp, so changes made for one box reach only its subtree and
		/// not its siblings. Only the parts flagged in LastDynUpdated are touched.
		/// </summary>
		protected virtual void UpdateCssTreeDispParams(CssBox box, ActiveCssDisplayParams dp, CssData data)
		{
			var tb = box.TagObject as TextBlock;
			var curDp = dp.MakeCopy();

			// A color set by CSS wins and becomes the active color for children; otherwise the
			// active color fills boxes without their own color, and a block's own color becomes
			// the active one below it.
			if (dp.LastDynUpdated.ActiveColor)
			{
				if (_ctx.DomParser.HasCssPropertyStyle(box, data, "color"))
					curDp.ActiveForeColor = Color.FromArgb(box.ActualColor.A, box.ActualColor.R, box.ActualColor.G, box.ActualColor.B);
				else
				{
					if (tb == null || !tb.HasColor)
					{
						box.Color = CreateHTMLColor(curDp.ActiveForeColor);
						// Horizontal-rule boxes also get the color on all four borders.
						if (box is CssBoxHr)
						{
							box.BorderBottomColor = box.Color;
							box.BorderLeftColor = box.Color;
							box.BorderRightColor = box.Color;
							box.BorderTopColor = box.Color;
						}
					}
					if (tb != null && tb.HasColor)
					{
						curDp.ActiveForeColor = Color.FromArgb(tb.Color.A, tb.Color.R, tb.Color.G, tb.Color.B);
					}
				}
			}
			// Alignment is kept when the HtmlTextBlock sets it or, in non-div layout, when
			// TextAlign was marked as directly set; CSS text-align and vertical-align also keep
			// their values.
			if (dp.LastDynUpdated.ActiveAlign)
			{
				bool htmlAlign = false;
				if (tb is HtmlTextBlock && (tb as HtmlTextBlock).HasAlign)
					htmlAlign = true;
				if (!_ctx.IsDivLayout)
					htmlAlign |= box.IsDirectSettedProp("TextAlign");
				if (!htmlAlign && !_ctx.DomParser.HasCssPropertyStyle(box, data, "text-align"))
					box.TextAlign = CreateHTMLTextAlign(dp.ActiveContentAlign);
				if (!htmlAlign && !_ctx.DomParser.HasCssPropertyStyle(box, data, "vertical-align"))
					box.VerticalAlign = CreateHTMLVertAlign(dp.ActiveContentAlign);
				// Children inherit the box's final alignment. Example: "center" and "middle" give
				// "middlecenter", which parses to MiddleCenter.
				curDp.ActiveContentAlign = CreateAlignFromHTML(box.TextAlign, box.VerticalAlign);
			}
			foreach (CssBox childBox in box.Boxes)
			{
				UpdateCssTreeDispParams(childBox, curDp, data);
			}
		}

		/// <summary>
		/// Returns true only when a font was pushed, and the caller must then pop exactly once, as
		/// CssBoxPropertiesSetter does.
		/// </summary>
		protected virtual bool UpdateFontByTextBlock(CssBox box, TextBlock textBlock)
		{
			var fntCtx = UpdateFontByTextBlock(_ctx.ActiveFont, box, textBlock);
			if (fntCtx == null) return false;
			_ctx.PushFont(fntCtx);
			return true;
		}
		/// <summary>
		/// A non-positive block size inherits the current size. A CSS font size on the box
		/// overrides it, calculated from the current size, or from the form's normal font size for
		/// IsSpecificBaseFontSizeTag tags. Style bits are only ORed in. A new context is returned
		/// only when size or style changes; DeltaSize accumulates, so a delta of 2 going from 10 to
		/// 12 becomes 4.
		/// </summary>
		protected virtual CreatorContext.FontContext UpdateFontByTextBlock(CreatorContext.FontContext ctx, CssBox box, TextBlock textBlock)
		{
			var fntStyle = ctx.Style;
			var fntSize = textBlock.CalcFontSizeNonDeep(ctx.Size);
			if (fntSize <= 0.0f)
				fntSize = ctx.Size;

			if (box.HasCssStyleSettedFontSize)
			{
				float baseFSize = ctx.Size;
				if (box.HtmlTag != null && HtmlTextBlock.IsSpecificBaseFontSizeTag(box.HtmlTag.Name))
					baseFSize = FormStyle.CurrentStyle.NormalFont.Size;
				fntSize = (float)box.CalcFontSize(baseFSize);
			}

			fntStyle |= textBlock.GetTextBlockFontStyle();
			var deltSize = fntSize - ctx.Size;
			if (deltSize != 0 || fntStyle != ctx.Style)
			{
				deltSize += ctx.DeltaSize;
				return new CreatorContext.FontContext(ctx.FontFamily, fntSize, fntStyle, deltSize);
			}
			return null;
		}

		/// <param name="htmlTagName">Имя тэга. 
		/// Нужно поскольку box может не содержать тэг 
		/// как в случае с StyleTextBlock, где нет определенного тэга,
		/// а есть атрибут style</param>
		protected virtual void SetCssBoxAttributes(CssBox box, Dictionary<string, string> attributes, string htmlTagName)
		{
			if (attributes == null || attributes.Count == 0)
				return;
			_ctx.DomParser.TranslateAttributes(attributes, box, htmlTagName);

			if (attributes.ContainsKey("style"))
			{
				if (string.IsNullOrEmpty(htmlTagName) && box.HtmlTag != null)
					htmlTagName = box.HtmlTag.Name;
				_ctx.DomParser.SetStyle(box, attributes["style"], htmlTagName);
			}
		}

		/// <summary>
		/// Passes an empty tag name, so a style attribute is applied with the box's own tag name
		/// when it has one.
		/// </summary>
		protected virtual void FillCssBoxParams(CssBox cssBox, TextBlock textBlock)
		{
			FillCssBoxFontAndColor(cssBox, textBlock);
			SetCssBoxAttributes(cssBox, textBlock.Attributes, "");
		}

		/// <summary>
		/// The font always comes from the context's active font; the color is set only when the
		/// block or something it resolves from has a color.
		/// </summary>
		protected virtual void FillCssBoxFontAndColor(CssBox cssBox, TextBlock textBlock)
		{
			FillCssBoxFont(cssBox, _ctx.ActiveFont);
			var color = textBlock.GetColorInDeep();
			if (color.HasValue)
				cssBox.Color = CreateHTMLColor(color.Value);
		}

		/// <summary>
		/// Two decimals plus "pt", with a comma replaced by a dot, so cultures with a comma decimal
		/// separator still produce CSS: 9.5 may format as "9,50pt" and becomes "9.50pt". Bold,
		/// italic and underline are only ever set, never reset.
		/// </summary>
		protected virtual void FillCssBoxFont(CssBox cssBox, CreatorContext.FontContext fntCtx)
		{
			string strVal = fntCtx.Size.ToString("0.00") + "pt";
			strVal = strVal.Replace(",", ".");
			cssBox.FastSetFontSize(strVal);
			cssBox.FontFamily = fntCtx.Name;
			if (fntCtx.Bold)
				cssBox.FontWeight = "bold";
			if (fntCtx.Italic)
				cssBox.FontStyle = "italic";
			if (fntCtx.Underline)
				cssBox.TextDecoration = "underline";
		}

		/// <summary>
		/// Alpha 0 and alpha 255 both give the hex form; alpha from 1 to 254 gives rgba with the
		/// raw 0–255 byte. Example: (128,255,0,0) gives "rgba(255,0,0,128)", and (255,255,0,0)
		/// gives "#FF0000".
		/// </summary>
		public static string CreateHTMLColor(Color color)
		{
			if (color.A != 255 && color.A != 0)
			{
				return string.Format("rgba({0},{1},{2},{3})", color.R, color.G, color.B, color.A);
			}
			else
			{
				return "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
			}
		}

		/// <summary>
		/// Null and every Left alignment give "left".
		/// </summary>
		public static string CreateHTMLTextAlign(ContentAlignment? align)
		{
			if (align.HasValue)
			{
				switch (align.Value)
				{
					case ContentAlignment.BottomCenter:
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.TopCenter:
						return "center";
					case ContentAlignment.BottomRight:
					case ContentAlignment.MiddleRight:
					case ContentAlignment.TopRight:
						return "right";
				}
			}
			return "left";
		}

		/// <summary>
		/// Matches enum names without regard to case; any string that does not match gives TopLeft.
		/// </summary>
		private static ContentAlignment ParseAlignment(string alignStr)
		{
			foreach (var val in Enum.GetValues(typeof(ContentAlignment)))
			{
				if (string.Compare(val.ToString(), alignStr, ignoreCase: true) == 0)
					return (ContentAlignment)val;
			}
			return ContentAlignment.TopLeft;
		}

		/// <summary>
		/// Joins vertical then horizontal, treating baseline as top: "right" with "bottom" gives
		/// "bottomright", which is BottomRight. An unmatched value such as "justify" falls back to
		/// TopLeft.
		/// </summary>
		public static ContentAlignment CreateAlignFromHTML(string textAlign, string valign)
		{
			var align = "";
			if (valign == "baseline")
				align = "top" + textAlign;
			else
				align = valign + textAlign;
			return ParseAlignment(align);
		}

		/// <summary>
		/// Null and every Top alignment give "top".
		/// </summary>
		public static string CreateHTMLVertAlign(ContentAlignment? align)
		{
			if (align.HasValue)
			{
				switch (align.Value)
				{
					case ContentAlignment.BottomCenter:
					case ContentAlignment.BottomLeft:
					case ContentAlignment.BottomRight:
						return "bottom";
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.MiddleLeft:
					case ContentAlignment.MiddleRight:
						return "middle";
				}
			}
			return "top";
		}


		/// <summary>
		/// Covers one box in ApplyProperties: construction pushes the block's font and fills the
		/// box, and Dispose pops that font at most once.
		/// </summary>
		protected class CssBoxPropertiesSetter : IDisposable
		{
			private bool _disposed;
			private bool _updatedFontCtx;
			private CssBoxTreeCreatorBase _treeCreator;

			public CssBoxPropertiesSetter(CssBoxTreeCreatorBase treeCreator, CssBox box, TextBlock tb)
			{
				SetProperties(treeCreator, box, tb);
			}

			/// <summary>
			/// The font is pushed before FillCssBoxParams, so FillCssBoxFont reads this block's own
			/// font as ActiveFont.
			/// </summary>
			public void SetProperties(CssBoxTreeCreatorBase treeCreator, CssBox box, TextBlock tb)
			{
				_treeCreator = treeCreator;
				if (tb == null)
					_updatedFontCtx = false;
				else
					_updatedFontCtx = treeCreator.UpdateFontByTextBlock(box, tb);
				if (tb != null)
					treeCreator.FillCssBoxParams(box, tb);
			}

			private void PopFont()
			{
				if (_updatedFontCtx)
				{
					_treeCreator._ctx.PopFont();
					_updatedFontCtx = false;
				}
			}

			public void Dispose()
			{
				if (_disposed)
					return;
				PopFont();
				_disposed = true;
			}
		}

		protected class CreatorContext : IDisposable
		{
			/// <summary>
			/// Set once a line root has been placed under the total root in non-div mode; from then
			/// on PopCurrentRoot keeps the bottom entry of the root stack.
			/// </summary>
			private bool _globalRootAtLevel1;
			private List<CreatorContext.FontContext> _fontStack = new List<CreatorContext.FontContext>();
			private List<CssBox> _rootStack = new List<CssBox>();
			private List<bool> _childExternLayoutStack = new List<bool>();
			private bool _isDivLayout;
			private ITextMarkup _markuper;
			private DomParser _domParser;
			private HtmlContainerInt _cont;
			private CssBox _totalTreeRootBox;
			/// <summary>
			/// Starts at 1 in Init; BreakLine wraps the total root when it reaches 2.
			/// </summary>
			private int _lineCounter;

			public void ResetFontStackToTop()
			{
				while (_fontStack.Count > 1)
					_fontStack.RemoveAt(_fontStack.Count - 1);
			}

			/// <summary>
			/// The extern-layout stack starts with a false entry that PopChildExternLayout never
			/// removes, and the base font is pushed last, so ActiveFont and BaseFont always have an
			/// entry after Init.
			/// </summary>
			public void Init(HtmlContainerInt cont, Font baseFont, ITextMarkup markuper, bool divLayout)
			{
				_deinit();
				this.PushChildExternLayout(false);
				_isDivLayout = divLayout;
				_markuper = markuper;
				_lineCounter = 1;
				_cont = cont;
				_totalTreeRootBox = CreateRootBlock();
				this.PushFont(new FontContext(baseFont));
			}

			public void Dispose()
			{
				_cont = null;
				_deinit();
			}

			/// <summary>
			/// A negative limit means unlimited; otherwise true once the current root holds at
			/// least ActualMaxLines blocks.
			/// </summary>
			public bool CurrentRootMaxLinesAchived
			{
				get
				{
					if (CurrentRoot.ActualMaxLines < 0) return false;

					if (CurrentRoot.BlockCountInside >= CurrentRoot.ActualMaxLines)
						return true;
					return false;
				}
			}

			public bool IsDivLayout
			{
				get { return _isDivLayout; }
			}
			public ITextMarkup Markuper
			{
				get { return _markuper; }
			}
			/// <summary>
			/// Created on first use from the container's CSS parser; setting a different Container
			/// discards it, so it is rebuilt for the new container.
			/// </summary>
			public DomParser DomParser
			{
				get
				{
					if (_domParser == 
						            null)
						_domParser = new DomParser(_cont.CssParser);
					return _domParser;
				}
			}
			public HtmlContainerInt Container
			{
				get
				{
					return _cont;
				}
				set
				{
					if (_cont != value)
					{
						_cont = value;
						_domParser = null;
					}
				}
			}
			public FontContext ActiveFont
			{
				get { return _fontStack[_fontStack.Count - 1]; }
			}
			public FontContext BaseFont
			{
				get { return _fontStack[0]; }
			}
			public void PushFont(FontContext fnt)
			{
				_fontStack.Add(fnt);
			}
			/// <summary>
			/// Never removes the bottom (base) font.
			/// </summary>
			public void PopFont()
			{
				if (_fontStack.Count > 1)
					_fontStack.RemoveAt(_fontStack.Count - 1);
			}
			public CssBox TotalTreeRootBox { get { return _totalTreeRootBox; } }
			/// <summary>
			/// Falls back to the total root while no root has been pushed.
			/// </summary>
			public CssBox CurrentRoot
			{
				get
				{
					if (_rootStack.Count == 0) return _totalTreeRootBox;
					return _rootStack[_rootStack.Count - 1];
				}
			}
			public bool IsCurrentRootIsTop
			{
				get { return CurrentRoot == _totalTreeRootBox; }
			}
			/// <summary>
			/// Pushes a true extern-layout flag for roots that have the attribute and no div child;
			/// PopCurrentRoot pops it under the same test, so pushes and pops must be paired with
			/// the same box.
			/// </summary>
			public void PushCurrentRoot(CssBox root)
			{
				_rootStack.Add(root);
				if (root != null && root.IsChildHasDivLayout == false && root.HasChildAsExternLayoutAttribute)
					PushChildExternLayout(true);
			}
			/// <summary>
			/// Once a line root exists, its bottom entry stays. When nothing can be popped in
			/// non-div mode and the current root is a different box with the same TagObject, that
			/// tag is moved down to the current root's children.
			/// </summary>
			public void PopCurrentRoot(CssBox root)
			{
				if (_globalRootAtLevel1 && _rootStack.Count > 1
					|| _globalRootAtLevel1 == false && _rootStack.Count > 0)
				{
					if (root != null && root.IsChildHasDivLayout == false && root.HasChildAsExternLayoutAttribute)
						PopChildExternLayout();
					_rootStack.RemoveAt(_rootStack.Count - 1);
				}
				else
				{
					if (!_isDivLayout)
						if (root != null && CurrentRoot != null)
							if (CurrentRoot != root && CurrentRoot.TagObject == root.TagObject)
								DownTagObjectToChildren(CurrentRoot);
				}
			}
			/// <summary>
			/// Untagged children take the box's tag, and the box loses its own; if any child
			/// HtmlTextBlock had an explicit alignment, the first one is kept on a new Regular
			/// HtmlTextBlock tag so GetSettedAlignThisOrChild can still find it.
			/// </summary>
			private void DownTagObjectToChildren(CssBox box)
			{
				if (box.TagObject == null) return;
				var keepAlign = new ContentAlignment?();
				for (var i = 0; i < box.Boxes.Count; i++)
				{
					var childBox = box.Boxes[i];
					var htb = childBox.TagObject as HtmlTextBlock;
					if (htb != null)
					{
						if (!keepAlign.HasValue && htb.HasAlign)
							keepAlign = htb.ContentAlign;
					}
					if (childBox.TagObject == null)
						childBox.TagObject = box.TagObject;
				}
				box.TagObject = null;
				if (keepAlign.HasValue)
				{
					var htBlock = new HtmlTextBlock(HtmlTextBlockType.Regular);
					htBlock.ContentAlign = keepAlign.Value;
					box.TagObject = htBlock;
				}
			}
			public bool IsCurrentLevelExternLayout
			{
				get
				{
					if (_childExternLayoutStack.Count <= 0) return false;
					return _childExternLayoutStack[_childExternLayoutStack.Count - 1];
				}
			}
			/// <summary>
			/// Начать новую строку. Если конец строки при этом произошел на уровне 1, то ничего не делаем.
			/// Если же на уровне >= 2, то достигли конца пакета - ставим корень на первый уровень.
			/// </summary>
			public void NewLine(CssBox newLineDevider)
			{
				// In div mode without a divider, the top root-stack entry is overwritten, so at
				// least one root must have been pushed. The new root is attached under the old
				// current root, and a trailing block child gets a 0.95em height.
				if (IsDivLayout)
				{
					if (newLineDevider == null)
					{
						var root = CreateRootBlock();
						if (CurrentRoot.Boxes.Count > 0)
						{
							var lastChild = CurrentRoot.Boxes[CurrentRoot.Boxes.Count - 1];
							if (lastChild.IsBlock)
								lastChild.Height = "0.95em";
						}
						root.ParentBox = CurrentRoot;
						_rootStack[_rootStack.Count - 1] = root;
					}
					else
						newLineDevider.ParentBox = CurrentRoot;
					return;
				}
				// In non-div mode, a divider that needs a line break is attached to the total root
				// as its own line before the new line root is created; any other divider goes into
				// the new line root.
				CssBox prevRoot = CurrentRoot;
				BreakLine();
				if (newLineDevider != null)
					if (newLineDevider.IsNeedBreakLine)
						newLineDevider.ParentBox = _totalTreeRootBox; // new root
				CssBox newRoot = MoveRootToLevel1NonDiv(prevRoot);
				if (newLineDevider != null)
					if (!newLineDevider.IsNeedBreakLine)
						newLineDevider.ParentBox = newRoot;
			}
			/// <summary>
			/// The new line root takes the old root's alignment and tag, and it becomes the bottom
			/// stack entry that PopCurrentRoot keeps.
			/// </summary>
			private CssBox MoveRootToLevel1NonDiv(CssBox oldRoot)
			{
				var root = CreateRootBlock();
				CopyPropsToNewNonDivRoot(root, oldRoot);
				root.ParentBox = _totalTreeRootBox;
				_rootStack.Add(root);
				_globalRootAtLevel1 = true;
				return root;
			}
			/// <summary> 
			/// Нормализует корневой блок так чтобы можно было работать методами NewLine и NewLineBr
			/// </summary>
			public void NormalizeTreeToMultiLine()
			{
				// Acts only in non-div mode, before any line root exists, and only when the total
				// root has exactly one child; that child is moved into a new root that carries its
				// alignment and tag.
				if (IsDivLayout) return;
				if (_globalRootAtLevel1) return;
				if (_totalTreeRootBox.Boxes.Count != 1) return;
				var root = CreateRootBlock();
				CopyPropsToNewNonDivRoot(root, _totalTreeRootBox.Boxes[0]);
				_totalTreeRootBox.Boxes[0].ParentBox = root;
				root.ParentBox = _totalTreeRootBox;
			}
			public void NewLineBr()
			{
				if (IsDivLayout)
				{
					NewLine(null);
					return;
				}
				var prevRoot = CurrentRoot;
				// A br on an empty line, or one ending in a block, adds a .95em empty line box so
				// that the break shows as a blank line.
				bool needAddEmptyLine = CurrentRoot.Boxes.Count == 0 || CurrentRoot.Boxes[CurrentRoot.Boxes.Count - 1].IsBlock;
				BreakLine();
				if (needAddEmptyLine)
				{
					var root = CreateRootBlock();
					root.Height = ".95em";
					root.ParentBox = _totalTreeRootBox;
				}
				MoveRootToLevel1NonDiv(prevRoot);
			}
			public void AddHtmlTag(CssBox box)
			{
				// In non-div mode a tag that needs a line break starts a new line and becomes the
				// line root itself; otherwise it is attached to the current root.
				if (box.IsNeedBreakLine && !IsDivLayout)
				{
					BreakLine();
					box.ParentBox = _totalTreeRootBox;
					_rootStack.Add(box); // New root BLOCK
				}
				else
					box.ParentBox = CurrentRoot;
			}
			private void _deinit()
			{
				_fontStack.Clear();
				_rootStack.Clear();
				_childExternLayoutStack.Clear();
			}
			private void PushChildExternLayout(bool isExternLayout)
			{
				_childExternLayoutStack.Add(isExternLayout);
			}
			private void PopChildExternLayout()
			{
				if (_childExternLayoutStack.Count > 1)
					_childExternLayoutStack.RemoveAt(_childExternLayoutStack.Count - 1);
			}
			private CssBox CreateRootBlock()
			{
				// An anonymous block box with no parent, bound to the current container.
				var res = new CssBox(null, null) { HtmlContainer = _cont };
				res.Display = "block";
				return res;
			}
			private void SetStackToRoot()
			{
				while (_fontStack.Count > 1)
				{
					var idx = _fontStack.Count - 1;
					var val = _fontStack[idx];
					_fontStack.RemoveAt(idx);
				}
			}
			private void BreakLine()
			{
				// On the first break (counter 1 to 2), the existing total root becomes the first
				// line inside a new total root; later breaks add lines under that same wrapper, so
				// CorrectNonDivLayout sees several top-level boxes.
				_rootStack.Clear();
				_lineCounter++;
				if (_lineCounter == 2)
				{
					var firstRoot = _totalTreeRootBox;
					_totalTreeRootBox = CreateRootBlock();
					firstRoot.ParentBox = _totalTreeRootBox;
				}
			}
			private void CopyPropsToNewNonDivRoot(CssBox newroot, CssBox oldRoot)
			{
				// обеспечиваем и здесь выравнивание по центру, т.к. это видимо дефект верстки функции paragraph и процедуры где TrimBlocks.
				// Т.о. выравнивание теряется. Зато в divLayout все нормально.
				var htb = oldRoot.TagObject as HtmlTextBlock;
				// Only HtmlTextBlock-tagged old roots pass anything on; alignment is copied and
				// marked as directly set, and the tag is shared with the new root.
				if (htb == null) return;
				if (htb.HasAlign)
				{
					newroot.TextAlign = oldRoot.TextAlign;
					newroot.AddDirectSettedProp("TextAlign");
				}
				newroot.TagObject = oldRoot.TagObject;
			}

			/// <summary>
			/// Параметры шрифта (для главного из которых - базового - сделать сложно из-за границ уровней)
			/// </summary>
			public class FontContext
			{
				string _name;
				float _size;
				FontStyle _style;

				public FontContext(Font fnt)
				{
					if (fnt != null)
					{
						Name = fnt.Name;
						Size = fnt.Size;
						Style = fnt.Style;
					}
				}

				public FontContext(string name, float size, FontStyle fs, float deltaSize)
				{
					Name = name;
					Size = size;
					Style = fs;
					DeltaSize = deltaSize;
				}

				public string Name
				{
					get { return _name; }
					set { _name = value; }
				}
				public string FontFamily
				{
					get { return _name; }
				}
				public float Size
				{
					get { return _size; }
					set { _size = value; }
				}
				public FontStyle Style
				{
					get { return _style; }
					set { _style = value; }
				}
				public bool Bold
				{
					get
					{
						return (Style & FontStyle.Bold) != 0;
					}
				}
				public bool Italic
				{
					get
					{
						return (Style & FontStyle.Italic) != 0;
					}
				}
				public bool Underline
				{
					get
					{
						return (Style & FontStyle.Underline) != 0;
					}
				}
				/// <summary>
				/// Total size difference accumulated along the pushed font contexts, as computed in
				/// UpdateFontByTextBlock.
				/// </summary>
				public float DeltaSize { get; set; }
			}
		}
	}
}
