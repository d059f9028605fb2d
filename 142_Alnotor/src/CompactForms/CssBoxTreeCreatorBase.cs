/*
 * Converts a tree of TextBlock objects into an HTML-renderer CssBox tree, and later re-applies
 * dynamic colors and alignment to such a tree. CreateTree chooses div layout or line (non-div)
 * layout. It then dispatches each block by BlockType to abstract Process methods, which subclasses
 * implement and which build boxes through the shared CreatorContext held in _ctx. That context
 * keeps stacks of fonts, current root boxes, layout modes and extern-layout flags, and in line
 * layout it regroups content into one level-1 block per line under a total root. After building,
 * CreateTree applies CSS data, fills each box's font, color and attributes depth-first, and then
 * normalizes the tree for its layout. Update builds a fresh context and walks an existing tree to
 * push active colors and alignment down to its boxes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using TheArtOfDev.HtmlRenderer.Adapters.Entities;
using TheArtOfDev.HtmlRenderer.Core;
using TheArtOfDev.HtmlRenderer.Core.Dom;
using TheArtOfDev.HtmlRenderer.Core.Entities;
using TheArtOfDev.HtmlRenderer.Core.Parse;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Class, that converts the TextBlockTree into the TheArtOfDev.HtmlRenderer.Core.Dom.CssBox tree
    /// </summary>
    public abstract class CssBoxTreeCreatorBase : ICssBoxTreeCreator
    {
        /// <summary>
        /// The Context of the current TreeCreation
        /// </summary>
        protected CreatorContext _ctx;

        /// <summary>
        /// Subclasses build the boxes for each block type here. CreateTreeInternal calls them with
        /// the block cast by the as operator, so a block whose runtime type does not match its
        /// BlockType arrives as null.
        /// </summary>
        protected abstract void ProcessBrTextBlock(BrTextBlock brBlock);
        protected abstract void ProcessImageTextBlock(ImageBlock imageBlock);
        protected abstract void ProcessSysFormatTextBlock(SysFormatTextBlock sysFormatTextBlock);
        protected abstract void ProcessTextTextBlock(TextTextBlock textTextBlock);
        protected abstract void ProcessHrBlock(HrTextBlock hrTextBlock);
        protected abstract void ProcessExpressionBlock(ExpressionTextBlock exprTextBlock);
        protected abstract void ProcessHtmlTextBlock(HtmlTextBlock htmlTextBlock);
        protected abstract void ProcessButtonTextBlock(ButtonBlock btnBlock);
        protected abstract void ProcessInplaceControlTextBlock(InplaceControlTextBlock inplaceBlock);
        /// <summary>
        /// CData blocks are passed uncast, as the base TextBlock.
        /// </summary>
        protected abstract void ProcessCDataBlock(TextBlock cdataBlock);

        //But you can override the ProcessXXXXTextBlcok methods to create your owns Boxes
        /// <summary>
        /// Creates a TreeOfCssBoxes from TextBlocks (actual Tree creation on HtmlText merging is done here)
        /// </summary>
        public virtual CssBox CreateTree(HtmlContainerInt container,
                                                TextBlock rootBlock,
                                                Font fnt,
                                                ITextMarkup markuper,
                                                ref CssData cssData)
        {
            // Every helper and Process method reads the context through this field, and both
            // CreateTree and Update replace it, so calls on one instance must not overlap. The
            // context is disposed when the call exits, after the root has been obtained.
            using (_ctx = new CreatorContext())
            {
                // A div at the root or among its direct children selects div layout, and that div
                // becomes the root for the build. For example, a span root whose children include
                // a div makes the div the new root.
                TextBlock divRoot = FindDivRoot(rootBlock);
                bool isDivLayout = divRoot != null;

                if (isDivLayout)
                    rootBlock = divRoot;

                // A non-empty childasexternlayout attribute turns div layout off, unless the root
                // has exactly one child that is, or directly contains, a div.
                bool childAsExt = !string.IsNullOrEmpty(rootBlock.GetAttribute("childasexternlayout"));
                if (childAsExt && !IsInternalDivLayout(rootBlock))
                    isDivLayout = false;

                // Init must run before CreateTreeInternal: it creates the total root box, pushes
                // the base font and seeds the layout stacks that the Process methods rely on.
                _ctx.Init(container, fnt, markuper, isDivLayout);
                CreateTreeInternal(rootBlock);

                // Drops any fonts the build left pushed, so ApplyProperties starts from the base
                // font alone.
                _ctx.ResetFontStackToTop();

                // CSS data is applied before ApplyProperties, so colors written back onto text
                // blocks by OnApplyCssSetProp are present while boxes are filled. ApplyProperties
                // clears DynamicCssColor afterwards.
                ApplyCssData(ref cssData);
                ApplyProperties(_ctx.TotalTreeRootBox);

                if (isDivLayout)
                {
                    // The inline-parent correction runs both before and after the
                    // block-inside-inline correction, so the tree produced by that middle pass is
                    // corrected as well.
                    DomParser.CorrectInlineBoxesParent(_ctx.TotalTreeRootBox);
                    DomParser.CorrectBlockInsideInline(_ctx.TotalTreeRootBox);
                    DomParser.CorrectInlineBoxesParent(_ctx.TotalTreeRootBox);
                }
                else
                {
                    // Line layout instead copies child alignment up to the line boxes and trims
                    // lines beyond a max-lines limit.
                    CorrectNonDivLayout();
                }

                // The flag comes from the context, whose bottom layout entry is the value passed
                // to Init.
                _ctx.TotalTreeRootBox.NonDivLayout = !_ctx.IsDivLayout;

                // TotalTreeRootBox is read at the end because BreakLine replaces it when the first
                // line break wraps the first line in a new root.
                return _ctx.TotalTreeRootBox;
            }
        }

        /// <summary>
        /// Check root Div internal layout
        /// </summary>
        /// <param name="rootBlock"></param>
        /// <returns></returns>
        private bool IsInternalDivLayout(TextBlock rootBlock)
        {
            if (rootBlock == null)
                return false;

            // Only a root with exactly one child qualifies, and that child must itself be a div or
            // have a div among its direct children.
            if (rootBlock.ChildCount != 1)
                return false;

            return null != FindDivRoot(rootBlock.GetChildAt(0));
        }

        /// <summary>
        /// Correct Layout aligning
        /// </summary>
        protected virtual void CorrectNonDivLayout()
        {
            if (_ctx.TotalTreeRootBox == null)
                return;

            // With a single child, the root's one box is treated as the line container whose
            // children are checked. In a multi-line tree, the children of each level-1 line box
            // are checked instead.
            if (_ctx.TotalTreeRootBox.Boxes.Count == 1)
            {
                CorrectNonDivLineLayout(_ctx.TotalTreeRootBox);
            }
            else
            {
                foreach (CssBox box in _ctx.TotalTreeRootBox.Boxes)
                {
                    CorrectNonDivLineLayout(box);
                }
            }

            CorrectNonDivMaxLines();
        }

        /// <summary>
        /// Correct MaxLines layout
        /// </summary>
        private void CorrectNonDivMaxLines()
        {
            // A single line needs no trimming. The limit is looked up along the first-child chain,
            // starting at the total root itself.
            if (_ctx.TotalTreeRootBox.Boxes.Count > 1)
            {
                CssBox maxLineBox = FindInternalMaxLinesBox(_ctx.TotalTreeRootBox);
                if (maxLineBox == null)
                    return;

                if (maxLineBox.ActualMaxLines < _ctx.TotalTreeRootBox.Boxes.Count)
                {
                    _ctx.TotalTreeRootBox.Boxes.RemoveRange(maxLineBox.ActualMaxLines, _ctx.TotalTreeRootBox.Boxes.Count - maxLineBox.ActualMaxLines);
                }
                // The limit is then written to the found box and to every ancestor up to the total
                // root.
                SetUpperMaxLines(maxLineBox, maxLineBox.ActualMaxLines);
            }
        }

        /// <summary>
        /// Find first parent with MaxLines attribute
        /// </summary>
        /// <param name="box"></param>
        /// <param name="maxLineCount"></param>
        private void SetUpperMaxLines(CssBox box, int maxLineCount)
        {
            // Walks parents recursively, so the whole ancestor chain ends up with the same
            // MaxLines string.
            box.MaxLines = maxLineCount.ToString();

            if (box.ParentBox != null)
                SetUpperMaxLines(box.ParentBox, maxLineCount);
        }

        /// <summary>
        /// Find Deep MaxLines CssBox
        /// </summary>
        /// <param name="root"></param>
        /// <returns></returns>
        private CssBox FindInternalMaxLinesBox(CssBox root)
        {
            // Only the first child at each level is followed, so a limit set on a later sibling
            // branch is not found. Returns null when the chain ends without one.
            if (root.ActualMaxLines >= 0)
                return root;

            if (root.Boxes.Count > 0)
                return FindInternalMaxLinesBox(root.Boxes[0]);

            return null;
        }

        /// <summary>
        /// Sets Setted Text-Align like parent
        /// </summary>
        /// <param name="parentBox"></param>
        public static void CorrectNonDivLineLayout(CssBox parentBox)
        {
            // Children are checked in order, and the loop stops at the first one whose chain has
            // an explicit alignment. Marking TextAlign as directly set lets
            // UpdateCssTreeDispParams keep it in line layout instead of overwriting it with the
            // active alignment.
            foreach (CssBox box in parentBox.Boxes)
            {
                HtmlTextBlock htmlBlock = GetSettedAlignThisOrChild(box);
                if (htmlBlock != null)
                {
                    parentBox.AddDirectSettedProp("TextAlign");
                    parentBox.TextAlign = CreateHTMLTextAlign(htmlBlock.ContentAlign);
                    break;
                }
            }
        }

        /// <summary>
        /// Sets Setted Text-Align from this or one sub element direct leveled subelement
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        public static HtmlTextBlock GetSettedAlignThisOrChild(CssBox b)
        {
            // Descends only while each box is tagged with an HtmlTextBlock that has no alignment
            // and has exactly one child. Any other tag, or a box with zero or several children,
            // ends the search with null.
            HtmlTextBlock htmlBlock = b.TagObject as HtmlTextBlock;
            if (htmlBlock == null)
                return null;

            if (htmlBlock.HasAlign)
                return htmlBlock;

            if (b.Boxes.Count != 1)
                return null;

            return GetSettedAlignThisOrChild(b.Boxes[0]);
        }

        /// <summary>
        /// Applies CssData information for CssBox tree
        /// </summary>
        /// <param name="cssData"></param>
        protected virtual void ApplyCssData(ref CssData cssData)
        {
            // With no CSS data the tree is left as built.
            if (cssData == null)
                return;

            // The callback runs for properties set from the CSS data, and only color and
            // background color are acted on.
            _ctx.DomParser.ApplyCssData(_ctx.TotalTreeRootBox, ref cssData, OnApplyCssSetProp);
        }

        /// <summary>
        /// Callback on setted property form css data
        /// </summary>
        /// <param name="cssBox"></param>
        /// <param name="propName"></param>
        /// <param name="propValue"></param>
        private void OnApplyCssSetProp(CssBox cssBox, string propName, object propValue)
        {
            // Copies the color the box resolved from CSS back to its TextBlock. GetInt32FromColor
            // packs the RColor into the ARGB integer that Color.FromArgb expects. Boxes not tagged
            // with a TextBlock are ignored.
            if (propName == CssConstants.Color)
            {
                TextBlock foreTb = cssBox.TagObject as TextBlock;
                if (foreTb == null)
                    return;

                foreTb.DynamicCssColor = Color.FromArgb(GetInt32FromColor(cssBox.ActualColor));
            }

            if (propName == CssConstants.BackgroundColor)
            {
                TextBlock foreTb = cssBox.TagObject as TextBlock;
                if (foreTb == null)
                    return;

                foreTb.BackgroundColor = Color.FromArgb(GetInt32FromColor(cssBox.ActualBackgroundColor));
            }
        }

        /// <summary>
        /// Applies properties to CssBox and all subboxes
        /// </summary>
        /// <param name="box"></param>
        protected void ApplyProperties(CssBox box)
        {
            // Depth-first fill. The setter pushes this block's font before the children are
            // visited, so their sizes are computed relative to it, and pops it when disposed after
            // them.
            TextBlock tb = box.TagObject as TextBlock;

            using (new CssBoxPropertiesSetter(this, box, tb))
            {
                foreach (CssBox subBox in box.Boxes)
                {
                    ApplyProperties(subBox);
                }

                // remove dynamic attributes
                if (tb != null)
                    tb.DynamicCssColor = null;
            }
        }

        /// <summary>
        /// Passes the text block to the processing method of its type
        /// </summary>
        /// <param name="rootBlock"></param>
        protected virtual void CreateTreeInternal(TextBlock rootBlock)
        {
            // Blocks marked trimmedOut produce no box, and dispatch stops before any Process
            // method sees them.
            if (rootBlock.trimmedOut)
                return;

            switch (rootBlock.BlockType)
            {
                case TextBlockType.InplaceControl:
                    ProcessInplaceControlTextBlock(rootBlock as InplaceControlTextBlock);
                    break;

                case TextBlockType.Br:
                    ProcessBrTextBlock(rootBlock as BrTextBlock);
                    break;

                case TextBlockType.Button:
                    ProcessButtonTextBlock(rootBlock as ButtonBlock);
                    break;

                case TextBlockType.Expression:
                    ProcessExpressionBlock(rootBlock as ExpressionTextBlock);
                    break;

                case TextBlockType.Hr:
                    ProcessHrBlock(rootBlock as HrTextBlock);
                    break;

                case TextBlockType.Html:
                    ProcessHtmlTextBlock(rootBlock as HtmlTextBlock);
                    break;

                case TextBlockType.Image:
                    ProcessImageTextBlock(rootBlock as ImageBlock);
                    break;

                case TextBlockType.SysFormat:
                    ProcessSysFormatTextBlock(rootBlock as SysFormatTextBlock);
                    break;

                case TextBlockType.Text:
                    ProcessTextTextBlock(rootBlock as TextTextBlock);
                    break;

                case TextBlockType.CData:
                    ProcessCDataBlock(rootBlock);
                    break;

                default:
                    // Any BlockType without a case aborts the whole build with
                    // NotSupportedException.
                    throw new NotSupportedException("Unsupported TextBlock " + rootBlock.BlockType.ToString());
            }
        }

        /// <summary>
        /// Scope object used by ApplyProperties. Construction fills one box and may push a font
        /// onto the context, and Dispose pops that font at most once. The using block must
        /// therefore enclose the recursion into sub-boxes.
        /// </summary>
        protected class CssBoxPropertiesSetter : IDisposable
        {
            /// <summary>
            /// _disposed makes repeated Dispose calls harmless, and _updatedFontCtx records whether
            /// a font was pushed and must be popped.
            /// </summary>
            bool _disposed;

            bool _updatedFontCtx;
            CssBoxTreeCreatorBase _treeCreator;

            public CssBoxPropertiesSetter(CssBoxTreeCreatorBase treeCreator, CssBox box, TextBlock tb)
            {
                SetProperties(treeCreator, box, tb);
            }

            public void SetProperties(CssBoxTreeCreatorBase treeCreator, CssBox box, TextBlock tb)
            {
                _treeCreator = treeCreator;

                // A box with no TextBlock gets no font push and no parameters.
                if (tb == null)
                    _updatedFontCtx = false;
                else
                    _updatedFontCtx = treeCreator.UpdateFontByTextBlock(box, tb);

                if (tb != null)
                {
                    // For inplace controls with an id, the control's stored context receives the
                    // active font size. It is read after the push, so it reflects this block's own
                    // size.
                    if (tb is InplaceControlTextBlock)
                    {
                        string controlId = tb.GetAttribute("id");
                        if (!string.IsNullOrEmpty(controlId))
                        {
                            var context = treeCreator._ctx.Markuper.ContextStorage.GetContext(controlId);
                            if (context != null)
                                context.FontSize = treeCreator._ctx.ActiveFont.Size;
                        }
                    }

                    // Filled after the font push, so FillCssBoxFont writes this block's font
                    // rather than its parent's.
                    treeCreator.FillCssBoxParams(box, tb);
                }
            }

            void PopFont()
            {
                // Pops only if this setter pushed, which keeps the font stack balanced with the
                // setters.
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


        /// <summary>
        /// Class Context of CssBox tree Creation
        /// </summary>
        protected class CreatorContext : IDisposable
        {
            /// <summary>
            /// internal context font
            /// </summary>
            public class FontContext
            {
                /// <summary>
                /// One level of the font stack. DeltaSize is the difference between this size and
                /// the base font's size, summed across pushes. Built from a null Font, a context
                /// keeps a null name, size 0 and regular style.
                /// </summary>
                string _name;
                float _size;
                FontStyle _style;
                float _deltaSize;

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

                /// <summary>
                /// FontFamily returns the same value as Name.
                /// </summary>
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

                /// <summary>
                /// Bold, Italic and Underline each test their flag in Style.
                /// </summary>
                public bool Bold
                {
                    get { return (Style & FontStyle.Bold) != 0; }
                }

                public bool Italic
                {
                    get { return (Style & FontStyle.Italic) != 0; }
                }

                public bool Underline
                {
                    get { return (Style & FontStyle.Underline) != 0; }
                }

                public float DeltaSize
                {
                    get { return _deltaSize; }
                    set { _deltaSize = value; }
                }
            }


            /// <summary>
            /// Index 0 holds the base font from Init. PopFont and ResetFontStackToTop never remove
            /// it, so ActiveFont and BaseFont have an entry once Init has run.
            /// </summary>
            List<FontContext> _fontStack = new List<FontContext>();

            /// <summary>
            /// An empty root stack means CurrentRoot is the total root. _globalRootAtLevel1 is set
            /// once a level-1 line root exists, and it makes PopCurrentRoot keep that bottom entry.
            /// </summary>
            List<CssBox> _rootStack = new List<CssBox>();
            bool _globalRootAtLevel1;

            /// <summary>
            /// Both stacks keep their bottom entry on pop. The extern-layout stack starts with
            /// false and the div-layout stack with the value given to Init.
            /// </summary>
            List<bool> _childExternLayoutStack = new List<bool>();
            List<bool> _divLayoutStack = new List<bool>();

            ITextMarkup _markuper;
            DomParser _domParser;
            HtmlContainerInt _cont;
            CssBox _totalTreeRootBox;

            /// <summary>
            /// Set to 1 by Init and incremented by each BreakLine; the value 2 marks the first line
            /// break.
            /// </summary>
            int _lineCounter;

            /// <summary>
            /// Sets Font stack to top
            /// </summary>
            public void ResetFontStackToTop()
            {
                // Leaves only the base font at index 0.
                while (_fontStack.Count > 1)
                    _fontStack.RemoveAt(_fontStack.Count - 1);
            }

            /// <summary>
            /// Init Context
            /// </summary>
            /// <param name="htmlContainer"></param>
            /// <param name="baseFont"></param>
            /// <param name="markuper"></param>
            /// <param name="divLayout"></param>
            public void Init(HtmlContainerInt htmlContainer, Font baseFont, ITextMarkup markuper, bool divLayout)
            {
                // Clears earlier stacks first, so Init can run again on the same context.
                _deinit();

                PushChildExternLayout(false);
                PushDivLayout(divLayout);

                _markuper = markuper;

                _lineCounter = 1;
                _cont = htmlContainer;
                // Created after _cont is assigned, so the root box carries the container.
                _totalTreeRootBox = CreateRootBlock();

                PushFont(new FontContext(baseFont));
            }

            public void Dispose()
            {
                // Drops the container reference and clears the stacks. Boxes already created keep
                // their own HtmlContainer.
                _cont = null;
                _deinit();
            }

            /// <summary>
            /// Is root MaxLines exceeded
            /// </summary>
            public bool CurrentRootMaxLinesAchived
            {
                get
                {
                    // A negative ActualMaxLines means no limit. For example, a limit of 3 counts
                    // as reached once BlockCountInside is 3.
                    if (CurrentRoot.ActualMaxLines < 0)
                        return false;

                    return (CurrentRoot.BlockCountInside >= CurrentRoot.ActualMaxLines);
                }
            }

            /// <summary>
            /// IsDivlayout
            /// </summary>
            public bool IsDivLayout
            {
                get
                {
                    // Falls back to false before any value has been pushed.
                    if (_divLayoutStack.Count == 0)
                        return false;

                    return _divLayoutStack[_divLayoutStack.Count - 1];
                }
            }

            /// <summary>
            /// Expression markuper
            /// </summary>
            public ITextMarkup Markuper
            {
                get { return _markuper; }
            }

            /// <summary>
            /// Processor property parser
            /// </summary>
            public DomParser DomParser
            {
                get
                {
                    // Created lazily from the container's CSS parser, so the container must be set
                    // before first use. The Container setter drops the cached parser when the
                    // container changes.
                    if (_domParser == null)
                        _domParser = new DomParser(_cont.CssParser);

                    return _domParser;
                }
            }

            /// <summary>
            /// HtmlContainer
            /// </summary>
            public HtmlContainerInt Container
            {
                get { return _cont; }
                set
                {
                    if (_cont != value)
                    {
                        _cont = value;
                        _domParser = null;
                    }
                }
            }

            /// <summary>
            /// Gets Current FC
            /// </summary>
            public FontContext ActiveFont
            {
                get { return _fontStack[_fontStack.Count - 1]; }
            }

            /// <summary>
            /// gets BaseFont
            /// </summary>
            public FontContext BaseFont
            {
                get { return _fontStack[0]; }
            }

            /// <summary>
            /// Push FC
            /// </summary>
            /// <param name="fnt"></param>
            public void PushFont(FontContext fnt)
            {
                _fontStack.Add(fnt);
            }

            /// <summary>
            /// Pop FC
            /// </summary>
            public void PopFont()
            {
                // Never removes the base font, so surplus pops are ignored.
                if (_fontStack.Count > 1)
                    _fontStack.RemoveAt(_fontStack.Count - 1);
            }

            /// <summary>
            /// TotalTree
            /// </summary>
            public CssBox TotalTreeRootBox
            {
                get { return _totalTreeRootBox; }
            }

            /// <summary>
            /// Root Box
            /// </summary>
            public CssBox CurrentRoot
            {
                get
                {
                    return _rootStack.Count == 0 ? _totalTreeRootBox : _rootStack[_rootStack.Count - 1];
                }
            }

            /// <summary>
            /// Current Root = TotalTreeRoot
            /// </summary>
            public bool IsCurrentRootIsTop
            {
                get { return CurrentRoot == _totalTreeRootBox; }
            }

            /// <summary>
            /// Push Root
            /// </summary>
            /// <param name="root"></param>
            public void PushCurrentRoot(CssBox root)
            {
                // An extern-layout level is pushed only when the box has the child-as-extern
                // attribute and no div child. PopCurrentRoot tests the same condition, so pushes
                // and pops pair up as long as those box properties do not change in between.
                _rootStack.Add(root);
                if (root != null && !root.IsChildHasDivLayout && root.HasChildAsExternLayoutAttribute)
                {
                    PushChildExternLayout(true);
                }
            }

            /// <summary>
            /// Pop Root
            /// </summary>
            /// <param name="root"></param>
            public void PopCurrentRoot(CssBox root)
            {
                // The bottom entry is kept when it is the level-1 line root created by
                // MoveRootToLevel1NonDiv. If nothing can be popped in line layout, and the current
                // root is a different box sharing the closed element's TagObject (as
                // CopyPropsToNewNonDivRoot makes after a break), the tag is moved down to that
                // root's children instead.
                if ((_globalRootAtLevel1 && _rootStack.Count > 1) || (!_globalRootAtLevel1 && _rootStack.Count > 0))
                {
                    if (root != null && !root.IsChildHasDivLayout  && root.HasChildAsExternLayoutAttribute)
                        PopChildExternLayout();

                    _rootStack.RemoveAt(_rootStack.Count - 1);
                }
                else
                    if (!IsDivLayout && root != null && CurrentRoot != null && CurrentRoot != root && CurrentRoot.TagObject == root.TagObject)
                        DownTagObjectToChildren(CurrentRoot);
            }

            /// <summary>
            /// Transform in List of boxes
            /// </summary>
            /// <param name="box"></param>
            private void DownTagObjectToChildren(CssBox box)
            {
                if (box.TagObject == null)
                    return;

                ContentAlignment? childAlignment = null;

                // Only the first child that sets an alignment is used. Children without a tag
                // object inherit the parent's.
                for (int i = 0; i < box.Boxes.Count; i++)
                {
                    HtmlTextBlock textBlock = box.Boxes[i].TagObject as HtmlTextBlock;

                    if (textBlock == null)
                    {
                        if (box.Boxes[i].TagObject == null)
                            box.Boxes[i].TagObject = box.TagObject;
                        continue;
                    }

                    if (!childAlignment.HasValue && textBlock.HasAlign)
                        childAlignment = textBlock.ContentAlign;

                    if (box.Boxes[i].TagObject == null)
                        box.Boxes[i].TagObject = box.TagObject;
                }

                // The parent then loses the element's tag. When some child had an alignment, a new
                // span block carrying only that alignment takes its place, so the line box keeps
                // the alignment without the element's other attributes.
                box.TagObject = null;

                if (childAlignment.HasValue)
                {
                    HtmlTextBlock tb = new HtmlTextBlock(HtmlTextBlockType.Span);
                    tb.ContentAlign = childAlignment.Value;
                    box.TagObject = tb;
                }
            }

            public bool IsCurrentLevelExternLayout
            {
                // True only when the top extern-layout entry is true; the bottom entry pushed by
                // Init is false.
                get { return _childExternLayoutStack.Count > 0 && _childExternLayoutStack[_childExternLayoutStack.Count-1]; }
            }

            public void NewLine(CssBox newLineDevider)
            {
                // Div layout: a divider joins the current root. With no divider, a new block is
                // appended and replaces the top of the root stack, which therefore must not be
                // empty, and a preceding block child gets a fixed 0.95em height. Line layout: the
                // current root is remembered and BreakLine ends the line. A divider needing a
                // break goes under the total root. A new level-1 root copying the old root's
                // alignment and tag is started, and it receives any other divider.
                if (IsDivLayout)//On Block
                {
                    if (newLineDevider != null)
                    {
                        newLineDevider.ParentBox = CurrentRoot;
                    }
                    else
                    {
                        CssBox newBlock = CreateRootBlock();
                        if (CurrentRoot.Boxes.Count > 0)
                        {
                            CssBox lastBlock = CurrentRoot.Boxes[CurrentRoot.Boxes.Count - 1];
                            if (lastBlock.IsBlock)
                                lastBlock.Height = "0.95em";
                        }
                        newBlock.ParentBox = CurrentRoot;
                        _rootStack[_rootStack.Count - 1] = newBlock;
                    }
                    return;
                }

                //On break line
                CssBox oldRoot = CurrentRoot;

                //break line
                BreakLine();

                //Place line breaker in new total root
                if (newLineDevider != null && newLineDevider.IsNeedBreakLine)
                    newLineDevider.ParentBox = _totalTreeRootBox;

                //create new root is lvl 1
                CssBox newRoot = MoveRootToLevel1NonDiv(oldRoot);

                //Add Blocker
                if (newLineDevider != null && !newLineDevider.IsNeedBreakLine)
                    newLineDevider.ParentBox = newRoot;
            }

            /// <summary>
            /// Transfrom bottom root into root into level1
            /// </summary>
            /// <param name="oldRoot"></param>
            private CssBox MoveRootToLevel1NonDiv(CssBox oldRoot)
            {
                // The new line root sits directly under the total root and becomes the only
                // root-stack entry, since BreakLine has just cleared the stack. The flag stops
                // PopCurrentRoot from removing it.
                CssBox newRoot = CreateRootBlock();
                CopyPropsToNewNonDivRoot(newRoot, oldRoot);
                newRoot.ParentBox = _totalTreeRootBox;

                _rootStack.Add(newRoot);
                _globalRootAtLevel1 = true;

                return newRoot;
            }

            /// <summary>
            /// Moves Single content to TotalRoot
            /// </summary>
            public void NormalizeTreeToMultiLine()
            {
                // Applies only in line layout to a single-line tree. For example, total root → [X]
                // becomes total root → [B → [X]], where B copies X's alignment and tag, giving one
                // line the same two-level shape as multi-line output.
                if (IsDivLayout)
                    return;

                if (_globalRootAtLevel1)
                    return;

                if (_totalTreeRootBox.Boxes.Count != 1)
                    return;

                CssBox newRoot = CreateRootBlock();
                CopyPropsToNewNonDivRoot(newRoot, _totalTreeRootBox.Boxes[0]);

                _totalTreeRootBox.Boxes[0].ParentBox = newRoot;
                newRoot.ParentBox = _totalTreeRootBox;
            }

            public void NewLineBr()
            {
                // In div layout a line break is handled like NewLine without a divider.
                if (IsDivLayout)
                {
                    NewLine(null);
                    return;
                }

                // A line whose root is empty, or whose last child is a block, has no inline
                // content to give it height. After the break, an empty block of .95em is added
                // under the total root for it.
                CssBox oldRoot = CurrentRoot;

                // do I have to add additional Blocker?
                bool hasBlocker = (CurrentRoot.Boxes.Count == 0 || CurrentRoot.Boxes[CurrentRoot.Boxes.Count-1].IsBlock);

                //break line
                BreakLine();

                //Blocker of empty line
                if (hasBlocker)
                {
                    CssBox block = CreateRootBlock();
                    block.Height = ".95em";
                    block.ParentBox = _totalTreeRootBox;
                }

                //making root and his parents at level 1
                MoveRootToLevel1NonDiv(oldRoot);
            }

            /// <summary>
            /// Adds htmlBox
            /// </summary>
            public void AddHtmlTag(CssBox box)
            {
                // In line layout, a box that needs a line break ends the current line, is placed
                // under the total root, and becomes the only root-stack entry, so following
                // content goes inside it. Otherwise the box is appended to the current root.
                if (box.IsNeedBreakLine && !IsDivLayout)
                {
                    BreakLine();
                    box.ParentBox = _totalTreeRootBox;
                    _rootStack.Add(box);
                }
                else
                    box.ParentBox = CurrentRoot;
            }

            /// <summary>
            /// Disposing
            /// </summary>
            private void _deinit()
            {
                _fontStack.Clear();
                _rootStack.Clear();
                _childExternLayoutStack.Clear();
            }

            public void PushDivLayout(bool isDivLayout)
            {
                _divLayoutStack.Add(isDivLayout);
            }

            public void PopDivLayout()
            {
                // Keeps the bottom entry set by Init, so IsDivLayout keeps a value.
                if (_divLayoutStack.Count > 1)
                {
                    _divLayoutStack.RemoveAt(_divLayoutStack.Count - 1);
                }
            }

            private void PushChildExternLayout(bool isExternLayout)
            {
                _childExternLayoutStack.Add(isExternLayout);
            }

            /// <summary>
            /// Keeps the bottom false entry pushed by Init.
            /// </summary>
            private void PopChildExternLayout()
            {
                if (_childExternLayoutStack.Count > 1)
                    _childExternLayoutStack.RemoveAt(_childExternLayoutStack.Count - 1);
            }

            /// <summary>
            /// Creates Block on arbitrary root
            /// </summary>
            /// <returns></returns>
            private CssBox CreateRootBlock()
            {
                // Root blocks start without a parent and with display block. Callers attach them
                // by assigning ParentBox.
                CssBox box = new CssBox(null, null);
                box.HtmlContainer = _cont;
                box.Display = "block";
                return box;
            }

            /// <summary>
            /// Pops all dymanic CssFonts, leaving Base font
            /// </summary>
            private void SetStackToRoot()
            {
                while (_fontStack.Count > 1)
                    PopFont();
            }

            /// <summary>
            /// End Line
            /// </summary>
            private void BreakLine()
            {
                // Clears the root stack and counts the line. On the first break (counter 2), the
                // current total root R is wrapped: a new total root T is created and R becomes its
                // first child, so the first line becomes a line box like those that follow.
                _rootStack.Clear();
                _lineCounter++;

                if (_lineCounter == 2)
                {
                    CssBox lastRoot = _totalTreeRootBox;
                    _totalTreeRootBox = CreateRootBlock();
                    lastRoot.ParentBox = _totalTreeRootBox;
                }
            }

            /// <summary>
            /// sets props from one lvl-1 root to another
            /// </summary>
            /// <param name="newroot"></param>
            /// <param name="oldRoot"></param>
            private void CopyPropsToNewNonDivRoot(CssBox newroot, CssBox oldRoot)
            {
                // fetch align
                HtmlTextBlock htmlTb = oldRoot.TagObject as HtmlTextBlock;
                // Only HtmlTextBlock tags are copied. An explicit alignment is copied and marked
                // as directly set, so later alignment updates in line layout leave it alone.
                if (htmlTb == null)
                    return;

                if (htmlTb.HasAlign)
                {
                    newroot.TextAlign = oldRoot.TextAlign;
                    newroot.AddDirectSettedProp("TextAlign");
                }

                // tagobject
                newroot.TagObject = oldRoot.TagObject;
            }
        }

        /// <summary>
        /// Returns true if DIV! not Line Layout
        /// </summary>
        /// <param name="root"></param>
        /// <returns></returns>
        public static bool IsDivLayout(TextBlock root)
        {
            // Checks the block itself and its direct children only; deeper divs do not count.
            return FindDivRoot(root) != null;
        }

        /// <summary>
        /// Find Div
        /// </summary>
        /// <param name="root"></param>
        /// <returns></returns>
        private static TextBlock FindDivRoot(TextBlock root)
        {
            // A root that is not an HtmlTextBlock, null included, never matches. The name
            // comparison ignores case.
            HtmlTextBlock htmlBlock = root as HtmlTextBlock;
            if (htmlBlock == null)
                return null;

            if (string.Compare(htmlBlock.UnknownName, "div", true) == 0)
                return root;

            foreach (object tb in htmlBlock.TextBlocks)
            {
                HtmlTextBlock tbTag = tb as HtmlTextBlock;
                if ((tbTag != null) && (string.Compare(tbTag.UnknownName, "div", true) == 0))
                    return tbTag;
            }
            return null;
        }

        /// <summary>
        /// Updates Box Tree displaying params
        /// </summary>
        /// <param name="box"></param>
        /// <param name="dp"></param>
        /// <param name="markuper"></param>
        /// <param name="cssData"></param>
        public virtual void Update(CssBox box, ActiveCssDisplayParams dp, ITextMarkup markuper, CssData cssData)
        {
            // Uses a fresh context with the box's container and no base font, so the base
            // FontContext has size 0. Layout mode comes from the box's TagObject read as a
            // TextBlock.
            using (_ctx = new CreatorContext())
            {
                _ctx.Init(box.HtmlContainer, null, markuper, IsDivLayout(box.TagObject as TextBlock));
                UpdateCssTreeDispParams(box, dp, cssData);
            }
        }

        protected virtual void UpdateCssTreeDispParams(CssBox box, ActiveCssDisplayParams dp, CssData data)
        {
            // Each box works on a copy of the incoming parameters, so changes made for this box
            // flow to its subtree but not to its siblings.
            TextBlock tb = box.TagObject as TextBlock;

            //clone params
            ActiveCssDisplayParams localDP = dp.MakeCopy();

            //local changes
            if (dp.LastDynUpdated.ActiveColor)
            {
                // check css color assignment
                if (_ctx.DomParser.HasCssPropertyStyle(box, data, CssConstants.Color))
                    localDP.ActiveForeColor = Color.FromArgb(GetInt32FromColor(box.ActualColor));
                // Color handling runs only when the last dynamic update touched color. A CSS color
                // or background rule makes the box's resolved value the active one for
                // descendants. Without a CSS background rule, a box whose block has no own colors
                // receives the local fore and back colors, and an hr box also gets the fore color
                // on all four borders. A block with its own colors passes those down instead.
                if (_ctx.DomParser.HasCssPropertyStyle(box, data, CssConstants.BackgroundColor))
                    localDP.ActiveBackColor = Color.FromArgb(GetInt32FromColor(box.ActualBackgroundColor));
                else
                {
                    bool noOtherColors = ((tb == null) || (!tb.HasColor));
                    if (noOtherColors)
                    {
                        //fore
                        box.Color = CreateHTMLColor(localDP.ActiveForeColor);

                        //back
                        box.BackgroundColor = CreateHTMLColor(localDP.ActiveBackColor);

                        //hr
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
                        localDP.ActiveForeColor = tb.Color;
                        localDP.ActiveBackColor = tb.BackgroundColor;
                    }
                }
            }

            // Alignment is left alone when the block has its own alignment, when a line-layout box
            // has TextAlign marked as directly set, or when CSS sets it. Children then receive the
            // alignment rebuilt from the box's final text and vertical alignment.
            if (dp.LastDynUpdated.ActiveAlign)
            {
                bool hasAlignSetup = false;

                // static
                if (tb is HtmlTextBlock && (tb as HtmlTextBlock).HasAlign)
                    hasAlignSetup = true;

                // NonDiv
                if (!_ctx.IsDivLayout)
                    hasAlignSetup |= box.IsDirectSettedProp("TextAlign");

                // custom assignment
                if (!hasAlignSetup && !_ctx.DomParser.HasCssPropertyStyle(box, data, CssConstants.TextAlign))
                    box.TextAlign = CreateHTMLTextAlign(dp.ActiveContentAlign);
                if (!hasAlignSetup && !_ctx.DomParser.HasCssPropertyStyle(box, data, CssConstants.VerticalAlign))
                    box.VerticalAlign = CreateHTMLVertAlign(dp.ActiveContentAlign);

                localDP.ActiveContentAlign = CreateAlignFromHTML(box.TextAlign, box.VerticalAlign);
            }

            //recursion
            foreach (CssBox curBox in box.Boxes)
                UpdateCssTreeDispParams(curBox, localDP, data);
        }

        /// <summary>
        /// Update ctxs font with new text size
        /// </summary>
        /// <param name="box"></param>
        /// <param name="textBlock"></param>
        /// <returns></returns>
        protected virtual bool UpdateFontByTextBlock(CssBox box, TextBlock textBlock)
        {
            // Returns true only when a font was pushed, which tells CssBoxPropertiesSetter to pop
            // it later.
            CreatorContext.FontContext newFont = UpdateFontByTextBlock(_ctx.ActiveFont, box, textBlock);

            if (newFont != null)
            {
                _ctx.PushFont(newFont);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Update ctxs font with new text size
        /// </summary>
        protected virtual CreatorContext.FontContext UpdateFontByTextBlock(CreatorContext.FontContext ctx, CssBox box, TextBlock textBlock)
        {
            // Style flags are only added with OR and never removed, so a bold parent keeps its
            // children bold.
            FontStyle fs = ctx.Style;
            // A non-positive size from the block means it sets none, and the current size is kept.
            float newSize = textBlock.CalcFontSizeNonDeep(ctx.Size);

            if (newSize <= 0.0f)
                newSize = ctx.Size;

            // A CSS font-size overrides the block's size. It is computed against the current size,
            // or against the current form style's normal font size for tags accepted by
            // IsSpecificBaseFontSizeTag.
            if (box.HasCssStyleSettedFontSize)
            {
                float baseSize = ctx.Size;
                if ((box.HtmlTag != null) && (HtmlTextBlock.IsSpecificBaseFontSizeTag(box.HtmlTag.Name)))
                    baseSize = FormStyle.CurrentStyle.NormalFont.Size;

                newSize = (float)box.CalcFontSize(baseSize);
            }

            fs |= textBlock.GetTextBlockFontStyle();

            // A new context is returned only when size or style changes, otherwise null. Example:
            // current size 10 with DeltaSize 0 and a block giving 12 yields size 12 and DeltaSize
            // 2; a child then giving 14 yields DeltaSize 4.
            float deltaSize = newSize - ctx.Size;
            if ((deltaSize != 0.0) || (fs != ctx.Style))
            {
                deltaSize += ctx.DeltaSize;

                CreatorContext.FontContext res = new CreatorContext.FontContext(ctx.FontFamily, newSize, fs, deltaSize);
                return res;
            }
            return null;
        }

        /// <summary>
        /// Set attributes to css bost
        /// </summary>
        /// <param name="box"></param>
        /// <param name="attributes"></param>
        /// <param name="htmlTagName"></param>
        protected virtual void SetCssBoxAttributes(CssBox box, Dictionary<string, string> attributes, string htmlTagName)
        {
            // Null or empty attributes leave the box unchanged.
            if (attributes == null || attributes.Count <= 0)
                return;

            _ctx.DomParser.TranslateAttributes(attributes, box, htmlTagName);

            // The style attribute is applied after the other attributes are translated, so its
            // declarations are set last. An empty tag name falls back to the box's own tag name.
            if (attributes.ContainsKey(HtmlConstants.Style))
            {
                if (string.IsNullOrEmpty(htmlTagName) && box.HtmlTag != null)
                    htmlTagName = box.HtmlTag.Name;

                _ctx.DomParser.SetStyle(box, attributes[HtmlConstants.Style], htmlTagName);
            }
        }

        /// <summary>
        /// Sets CSS props
        /// </summary>
        /// <param name="cssBox"></param>
        /// <param name="textBlock"></param>
        protected virtual void FillCssBoxParams(CssBox cssBox, TextBlock textBlock)
        {
            // Font and color are set first, then the block's attributes, whose style is applied
            // after them.
            FillCssBoxFontAndColor(cssBox, textBlock);

            Dictionary<string, string> attr = textBlock.Attributes;
            SetCssBoxAttributes(cssBox, attr, "");
        }

        /// <summary>
        /// Sets the CssBox font
        /// </summary>
        protected virtual void FillCssBoxFontAndColor(CssBox cssBox, TextBlock textBlock)
        {
            // set context info
            FillCssBoxFont(cssBox, _ctx.ActiveFont);

            // Only a non-null color from GetColorInDeep replaces the box color; otherwise the box
            // keeps the color it has.
            Color? colorInDeep = textBlock.GetColorInDeep();
            if (colorInDeep != null)
            {
                cssBox.Color = CreateHTMLColor(colorInDeep.Value);
            }
        }

        /// <summary>
        /// Sets the CssBox font by fontCtx
        /// </summary>
        /// <param name="cssBox"></param>
        /// <param name="fntCtx"></param>
        protected virtual void FillCssBoxFont(CssBox cssBox, CreatorContext.FontContext fntCtx)
        {
            // Size is written in points with two decimals. The comma replacement keeps the value
            // valid under cultures that use a decimal comma; for example, 8.25 may format as 8,25
            // and becomes 8.25pt.
            string sizeStr = fntCtx.Size.ToString("0.00") + "pt";
            sizeStr = sizeStr.Replace(",", ".");
            cssBox.FastSetFontSize(sizeStr);

            cssBox.FontFamily = fntCtx.Name;

            // These style properties are only set, never cleared, so a box keeps any bold, italic
            // or underline it already had.
            if (fntCtx.Bold)
                cssBox.FontWeight = CssConstants.Bold;

            if (fntCtx.Italic)
                cssBox.FontStyle = CssConstants.Italic;

            if (fntCtx.Underline)
                cssBox.TextDecoration = CssConstants.Underline;
        }

        /// <summary>
        /// Creates the color string 
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public static string CreateHTMLColor(Color color)
        {
            // Alpha is written as its 0–255 byte value; for example, opaque red gives
            // rgba(255,0,0,255).
            return string.Format("rgba({0},{1},{2},{3})", color.R, color.G, color.B, color.A);
        }

        /// <summary>
        /// Aligns Text
        /// </summary>
        /// <returns></returns>
        public static string CreateHTMLTextAlign(ContentAlignment? align)
        {
            // Null becomes the zero enum value. Only TopCenter and TopRight map to center and
            // right, so every other alignment, the middle and bottom ones included, gives left.
            switch (align ?? new ContentAlignment())
            {
                case ContentAlignment.TopCenter:
                    return CssConstants.Center;

                case ContentAlignment.TopRight:
                    return CssConstants.Right;

                default:
                    return CssConstants.Left;
            }
        }

        /// <summary>
        /// Parses Alignment from string
        /// </summary>
        /// <param name="alignStr"></param>
        /// <returns></returns>
        static ContentAlignment ParseAlignment(string alignStr)
        {

            // Case-insensitive match of the concatenated string; anything else, such as
            // middlecenter, falls back to TopLeft.
            if (string.Compare(alignStr, "topleft", true) == 0)
                return ContentAlignment.TopLeft;

            if (string.Compare(alignStr, "topcenter", true) == 0)
                return ContentAlignment.TopCenter;

            if (string.Compare(alignStr, "topright", true) == 0)
                return ContentAlignment.TopRight;

            return ContentAlignment.TopLeft;
        }

        /// <summary>
        /// Deside CA from CSS aligns
        /// </summary>
        /// <returns></returns>
        public static ContentAlignment CreateAlignFromHTML(string textAlign, string valign)
        {
            string alignStr = "";

            // Baseline counts as top. The vertical value is prefixed to the horizontal one before
            // parsing.
            if (valign == CssConstants.Baseline)
                alignStr = "top" + textAlign;
            else
                alignStr = valign + textAlign;

            return ParseAlignment(alignStr);
        }

        /// <summary>
        /// Creates GDI -> HTML+CSS vertical aligning dependend
        /// on GDI horisontal aligning
        /// </summary>
        /// <returns></returns>
        public static string CreateHTMLVertAlign(ContentAlignment? align)
        {
            // Always returns top, whatever alignment is passed.
            return CssConstants.Top;
        }

        /// <summary>
        /// Gets Int32 from ARGB structure
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        private static int GetInt32FromColor(RColor color)
        {
            // Packs the channels as 0xAARRGGBB for Color.FromArgb; for example, A=255, R=16, G=32,
            // B=48 gives 0xFF102030. An alpha of 128 or more makes the int negative, and FromArgb
            // reads the same bit pattern.
            return color.B + ((color.G) << 8) + ((color.R) << 16) + ((color.A) << 24);
        }
    }
}
