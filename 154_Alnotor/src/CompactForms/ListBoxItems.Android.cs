/*
 * Supplies list-box rows that build and recycle Android views. Each item has two render paths. In
 * the native path, a ButtonLayout or CardView wraps the view of a text block that starts with a
 * "(n)" quick-number prefix. When NeedItemTextMarkuper is true, a ListItemMarkuperContentView
 * renders markup instead. GetItemView builds a fresh view, while ConvertView reuses a view that
 * CanConvertView accepts. GetViewType groups rows whose views may be swapped: button and card rows
 * return 1, simple rows 5 and separators 6. Cached text blocks and the markuper are cleared
 * whenever the text block or view changes, so they are rebuilt on next use.
 */
using System;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.RecyclerView.Widget;
using Alnotor.Drawing;
using Alnotor.DataCollection.Compact;
using Color = Android.Graphics.Color;
using RelativeLayout = Android.Widget.RelativeLayout;
using TextBlock = Alnotor.CompactForms.TextBlock;
using TextView = Android.Widget.TextView;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Row drawn as a button. In native mode a ButtonLayout shows a "(n) " prefix before the item
    /// text. In markup mode a parsed button template carries the item's CSS class and its disabled
    /// and focused flags.
    /// </summary>
    public class ButtonListItem : ListItem
    {
        /// <summary>
        /// RelativeLayout that paints its own button face in OnDraw; its minimum height is the
        /// item's row height.
        /// </summary>
        public class ButtonLayout : RelativeLayout
        {
            /// <summary>
            /// Color.Empty when the shorter constructor is used; it is passed unchanged to
            /// DrawControlFace.
            /// </summary>
            private System.Drawing.Color _backgroundColor;
            private int _minHeight;
            public ButtonLayout(int minHeight, BackgroundListItemType backgroundType, bool isSelected,
                Context context, System.Drawing.Color backgroundColor) : base(context)
            {
                init(minHeight, backgroundType, isSelected, context, backgroundColor);
            }

            public ButtonLayout(int minHeight, BackgroundListItemType backgroundType, bool isSelected, Context context) : base(context) 
            {
                init(minHeight, backgroundType, isSelected, context, System.Drawing.Color.Empty);
            }

            /// <summary>
            /// SetWillNotDraw(false) is required because a ViewGroup skips OnDraw by default, so
            /// the button face would never be painted.
            /// </summary>
            private void init(int minHeight, BackgroundListItemType backgroundType, bool isSelected,
                Context context, System.Drawing.Color backgroundColor)
            {
                _backgroundColor = backgroundColor;
                SetWillNotDraw(false);
                this.IsSelected = isSelected;
                this.BackgroundType = backgroundType;
                _minHeight = minHeight;
            }

            /// <summary>
            /// Public access to the protected SuggestedMinimumHeight.
            /// </summary>
            public int GetSuggestHeight()
            {
                return SuggestedMinimumHeight;
            }

            /// <summary>
            /// ApplyDimension with the Px unit returns the value unchanged, so _minHeight is read
            /// as raw pixels: 60 gives 60 px.
            /// </summary>
            protected override int SuggestedMinimumHeight
            {
                get
                {
                    return (int) Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Px, _minHeight,
                        Resources.DisplayMetrics);
                }
            }
            public BackgroundListItemType BackgroundType { get; set; }
            public bool IsSelected { get; set; }

            protected override void OnDraw(Canvas canvas)
            {
                DrawBackground(canvas);
            }

            /// <summary>
            /// A ButtonFace layout always paints the face. Any other type paints it only while
            /// selected and otherwise runs the base OnDraw. GetItemView passes None, so a native
            /// button row shows the face only when selected.
            /// </summary>
            protected virtual void DrawBackground(Canvas canvas)
            {
                if (BackgroundType == BackgroundListItemType.ButtonFace)
                {
                    DrawButtonFaceBackground(canvas);
                }
                else
                {
                    if (IsSelected)
                    {
                        DrawButtonFaceBackground(canvas);
                    }
                    else
                    {
                        base.OnDraw(canvas);
                    }
                }
            }

            protected virtual void DrawButtonFaceBackground(Canvas canvas)
            {
                // The rectangle covers the whole view. The CSS class is chosen the same way as
                // ItemCssClass: "__menu_button" if that global style exists, else
                // "__common_button".
                var r = new System.Drawing.Rectangle(0, 0, Width, Height);
                string CssClassName = TextMarkup.HasGlobalCssStyle("__menu_button") ? "__menu_button" : "__common_button";
                TextMarkup.DrawControlFace(MarkuperDrawSource.None, new Alnotor.Drawing.Graphics(canvas, false), r, CssClassName, true,
                    IsSelected, false, _backgroundColor);
            }
        }

        /// <summary>
        /// Row height in pixels, starting at 60 and raised to HostListBox.MinItemHeight when a
        /// native view is created.
        /// </summary>
        protected int _nHeight = 60;
        /// <summary>
        /// Shown in the prefix, so an unset number shows as "(-1) ".
        /// </summary>
        protected int quickNumber = -1;

        public int Height
        {
            get { return _nHeight; }
            set
            {
                // Only values strictly above MinItemHeight are kept. With a minimum of 48, setting
                // 40 or 48 leaves the old height and 50 is stored. HostListBox must already be
                // set, which the constructor does.
                if (value > HostListBox.MinItemHeight)
                    _nHeight = value;
            }
        }

        public int QuickNumber
        {
            get { return quickNumber; }
            set { quickNumber = value; }
        }

        public ButtonListItem(ListBox listBox)
        {
            SetHostListBox(listBox);
        }

        /// <summary>
        /// In markup mode the getter returns the wrapped button template. Otherwise it builds a
        /// root block once, holding the "(n) " prefix at the large font size and then the base
        /// text. The result is cached in _textBlock, so a later QuickNumber change only shows once
        /// _textBlock is replaced.
        /// </summary>
        public override TextBlock TextBlock
        {
            get
            {
                if (TextMarkup.HasMarkuper) return GetMarkuperTextBlock();
                else
                {
                    if (_textBlock == null)
                    {
                        TextTextBlock ttb = new TextTextBlock("(" + quickNumber.ToString() + ") ");
                        ttb.FontSize = FormStyle.CurrentStyle.LargeFont.Size;
                        _textBlock = TextMarkup.CreateRootTextBlock();
                        _textBlock.Childs.Add(ttb);
                        // Keeps the root from being added as its own child if base.TextBlock
                        // returns the same instance.
                        if (_textBlock != base.TextBlock)
                            _textBlock.Childs.Add(base.TextBlock);
                    }
                    return _textBlock;
                }
            }
            // Assigning a different block drops the cached markup template and markuper so both
            // are rebuilt. Assigning the same instance keeps them.
            set
            {
                bool newTextBlock = _textBlock != value;
                _textBlock = value;
                if (newTextBlock)
                {
                    _markuperTextBlock = null;
                    _markuper = null;
                }
            }
        }

        protected TextBlock _markuperTextBlock;

        /// <summary>
        /// Builds the markup template once and caches it until TextBlock is reassigned or a markup
        /// view is created. The template wraps the parsed content of _textBlock, or the base block,
        /// in a full-width button. Its {Item.*} placeholders match this item's ItemCssClass,
        /// Disabled and Focused properties. With no text block at all, it yields an empty button
        /// without the outer div.
        /// </summary>
        protected virtual TextBlock GetMarkuperTextBlock()
        {
            if (_markuperTextBlock != null) return _markuperTextBlock;
            TextBlock tb = _textBlock == null ? base.TextBlock : _textBlock;
            StringBuilder sb = new StringBuilder();
            if (tb != null)
            {
                sb.Append("<div><button class=\"{Item.ItemCssClass}\" disabled=\"{Item.Disabled}\" focused=\"{Item.Focused}\" width=\"100%\">");
                sb.Append(tb.ParsedTemplate);
                sb.Append("</button></div>");
            }
            else
                sb.Append("<button class=\"{Item.ItemCssClass}\" disabled=\"{Item.Disabled}\" focused=\"{Item.Focused}\" width=\"100%\"></button>");
            _markuperTextBlock = Alnotor.CompactForms.TextBlock.Parse(sb.ToString());
            return _markuperTextBlock;
        }

        public string ItemCssClass
        {
            get { return TextMarkup.HasGlobalCssStyle("__menu_button") ? "__menu_button" : "__common_button"; }
        }

        /// <summary>
        /// Shares type 1 with CardListItem; CanConvertView still accepts only a ButtonLayout.
        /// </summary>
        public override int GetViewType()
        {
            return 1;
        }

        /// <summary>
        /// True when the item is checked or when the last GetItemView/ConvertView call passed
        /// fSelected.
        /// </summary>
        public bool Focused { get { return Checked || _lastSelected; } }

        private bool disabled = false;
        public override bool Disabled { get { return disabled; } }
        /// <summary>
        /// Disabled has no setter, so this method is the only way to change it.
        /// </summary>
        public void SetDisabled(bool disabled) { this.disabled = disabled; }

        /// <summary>
        /// Treats both fully zero ARGB and transparent as "no color". Because ButtonColor here
        /// returns new Color(0), the base class always reports false.
        /// </summary>
        protected virtual bool HasButtonColor
        {
            get
            {
                var value = ButtonColor;
                return (value.ToArgb() != default(Color).ToArgb()) && (value.ToArgb() != System.Drawing.Color.Transparent.ToArgb());
            }
        }

        protected virtual Color ButtonColor
        {
            get { return new Color(0); }
        }

        protected virtual void SetItemBackground(ButtonLayout layout, bool selected)
        {
            SetBackground(layout, selected);
        }

        /// <summary>
        /// Disabled wins over selected: a disabled row is gray even when selected. A selected row
        /// uses the form's focused-button resource, and any other row uses the style's button
        /// drawable.
        /// </summary>
        private void SetBackground(View layout, bool selected)
        {
            if (Disabled) layout.SetBackgroundColor(Color.Gray);
            else if (selected) layout.SetBackgroundResource(FormStack.OwnerForm.BtnFocused);
            else layout.SetBackgroundDrawable(FormStyle.CurrentStyle.GetButtonBackground());
        }

        /// <summary>
        /// Raises _nHeight to MinItemHeight for good. The application context is used when there is
        /// no parent view. Arrows mode adds 5 px horizontal and 7 px vertical padding.
        /// </summary>
        private ButtonLayout CreateItemViewNative(View viewParent, BackgroundListItemType backListItemType, bool isSelected)
        {
            if (HostListBox != null && HostListBox.MinItemHeight > _nHeight)
                _nHeight = HostListBox.MinItemHeight;

            ButtonLayout rlayout = new ButtonLayout(_nHeight, backListItemType, isSelected, viewParent == null ? FormStack.ApplicationContext : viewParent.Context);
            if(Common.IsArrows)
                rlayout.SetPadding(5, 7, 5, 7);
            return rlayout;
        }

        protected void ApplyContentViewLayoutParameters(View view)
        {
            // Left margin is 4 × 2 dp = 8 dp. Top and bottom margins are ScaledDensity ×
            // large-font size × 1.7, e.g. 2 × 10 × 1.7 = 34 px. There is no right margin, and the
            // content is vertically centered.
            int dip2 = (int)Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, 2, FormStack.OwnerForm.Resources.DisplayMetrics);

            int dip = (int)(FormStack.OwnerForm.Resources.DisplayMetrics.ScaledDensity *
                            FormStyle.CurrentStyle.LargeFont.Size * 1.7);
            RelativeLayout.LayoutParams txtParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            txtParams.AddRule(LayoutRules.CenterVertical);
            txtParams.SetMargins(4 * dip2, dip, 0, dip);
            view.LayoutParameters = txtParams;
        }

        /// <summary>
        /// Returns null when the text block yields no view, so callers must handle a missing row
        /// view.
        /// </summary>
        private View CreateContentViewNative()
        {
            var vct = TextBlock.GetView(Common.ContentAlignment.MiddleCenter);
            if (vct == null) return null;
            ApplyContentViewLayoutParameters(vct);
            return vct;
        }

        /// <summary>
        /// Records the selection for Focused before either path runs. The native path returns null
        /// if there is no content, discarding the layout it built.
        /// </summary>
        public override View GetItemView(ViewGroup viewParent, bool fGrayed, bool fSelected)
        {
            _lastSelected = fSelected;
            if (NeedItemTextMarkuper) return GetMarkuperView(viewParent, fGrayed, fSelected);
            ButtonLayout rlayout = CreateItemViewNative(viewParent, BackgroundListItemType.None, fSelected);
            SetItemBackground(rlayout, fSelected);

            // The font size is set before the content view is built so the text uses the large
            // font.
            TextBlock.DefaultFontSize = FormStyle.CurrentStyle.LargeFont.Size;

            View vcontent = CreateContentViewNative();
            if (vcontent == null) return null;

            rlayout.AddView(vcontent);
            return rlayout;
        }

        /// <summary>
        /// Expects viewConvert to be a ButtonLayout whose first child came from this text block;
        /// the cast throws otherwise. It also needs _textBlock, which the TextBlock getter builds,
        /// to be non-null.
        /// </summary>
        public override View ConvertView(ViewGroup viewParent, View viewConvert, bool fGrayed, bool fSelected)
        {
            _lastSelected = fSelected;
            if (NeedItemTextMarkuper) return ConvertMarkuperView(viewParent, viewConvert, fGrayed, fSelected);

            ButtonLayout rlayout = (ButtonLayout)viewConvert;
            SetBackground(rlayout, fSelected);
            View vCommon = rlayout.GetChildAt(0);

            _textBlock.DefaultFontSize = Font.Size;

            _textBlock.ConvertView(vCommon, Common.ContentAlignment.MiddleCenter);

            return viewConvert;
        }

        #region Class TextMarkupPrefetchViewBehaviorStub (Inherits TextMarkupViewBehavior)
        public override bool CanPrefetch { get { return true; } }

        /// <summary>
        /// The markup view uses top-centre alignment, with gray text when disabled and the
        /// large-font color otherwise.
        /// </summary>
        public override ITextMarkupViewBehavior CreateMeasureViewBehavior(int columnIndex, int nWidth)
        {
            Color foreColor = Color.Gray;
            if (!Disabled)
                foreColor = FormStyle.CurrentStyle.LargeFont.Color;
            return new ListItemMarkuperContentView(Common.Context, this)
            {
                MarkupContentAlign = Alnotor.Drawing.ContentAlignment.TopCenter,
                MarkupForeColor = TextMarkup.ToCLRColor(foreColor),
                Enabled = !Disabled
            };
        }

        /// <summary>
        /// The base behavior must be a TextMarkupPrefetchViewBehaviorStub or an
        /// InvalidOperationException is thrown. The stub then gets top-centre alignment and the
        /// large-font color.
        /// </summary>
        public override ITextMarkupViewBehavior CreatePrefetchMeasureBehavior(int columnIndex, int nWidth)
        {
            TextMarkupPrefetchViewBehaviorStub viewBehavior = base.CreatePrefetchMeasureBehavior(columnIndex, nWidth) as TextMarkupPrefetchViewBehaviorStub;
            if (viewBehavior == null) throw new InvalidOperationException(LR.Get("CreatePrefetchMeasureBehavior unexpected class type"));
            viewBehavior.MarkupContentAlign = Alnotor.Drawing.ContentAlignment.TopCenter;
            viewBehavior.MarkupForeColor = TextMarkup.ToCLRColor(FormStyle.CurrentStyle.LargeFont.Color);
            return viewBehavior;
        }
        #endregion
        #region Methods Support Markuper
        /// <summary>
        /// Clears the cached template and markuper so the new view is built from the current text.
        /// The measure view itself becomes the row view.
        /// </summary>
        protected virtual View GetMarkuperView(ViewGroup viewParent, bool fGrayed, bool fSelected)
        {
            _markuperTextBlock = null;
            _markuper = null;
            return CreateMeasureViewBehavior(0, 0) as ListItemMarkuperContentView;
        }

        /// <summary>
        /// A recycled markup view is rebound to this item, then re-laid-out and redrawn. Any other
        /// view is returned untouched.
        /// </summary>
        protected virtual View ConvertMarkuperView(ViewGroup viewParent, View viewConvert, bool fGrayed, bool fSelected)
        {
            ListItemMarkuperContentView child = viewConvert as ListItemMarkuperContentView;
            _markuper = null;
            _markuperTextBlock = null;
            if (child != null)
            {
                child.UpdateListItem(this);
                child.RequestLayout();
                child.Invalidate();
                return child;
            }
            return viewConvert;
        }
        #endregion

        /// <summary>
        /// Only a ButtonLayout can be reused.
        /// </summary>
        public override bool CanConvertView(ViewGroup viewParent, View viewConvert)
        {
            return viewConvert != null && viewConvert is ButtonLayout;
        }
    }

    /// <summary>
    /// Row shown as an AndroidX CardView. Its native text starts with a "(n)" prefix. In markup
    /// mode a ListItemMarkuperContentView sits inside the card.
    /// </summary>
    public class CardListItem : ListItem
    {
        private int _height = 60;
        private int _quickNumber = -1;

        public int Height
        {
            get { return _height; }
            set
            {
                // Same rule as ButtonListItem.Height: only values strictly above MinItemHeight are
                // stored.
                if (value > HostListBox.MinItemHeight)
                    _height = value;
            }
        }

        public int QuickNumber
        {
            get { return _quickNumber; }
            set { _quickNumber = value; }
        }

        public CardListItem(IListBox listBox)
        {
            SetHostListBox(listBox);
        }

        /// <summary>
        /// Unlike ButtonListItem there is no markup branch: the prefixed block is built once and
        /// cached. Reassigning a different block clears only _markuper.
        /// </summary>
        public override TextBlock TextBlock
        {
            get
            {
                if (_textBlock == null)
                {
                    // A quick number of 3 gives "(3)" with no trailing space.
                    TextTextBlock ttb = new TextTextBlock(string.Format("({0})", _quickNumber));
                    ttb.FontSize = FormStyle.CurrentStyle.LargeFont.Size;
                    _textBlock = TextMarkup.CreateRootTextBlock();
                    _textBlock.Childs.Add(ttb);
                    if (_textBlock != base.TextBlock)
                        _textBlock.Childs.Add(base.TextBlock);
                }
                return _textBlock;
            }
            set
            {
                bool newTextBlock = _textBlock != value;
                _textBlock = value;
                if (newTextBlock)
                    _markuper = null;
            }
        }

        public override int GetViewType()
        {
            return 1;
        }

        #region Drawning appearance in both versions
        /// <summary>
        /// Selected cards are lighter (245 gray) and raised to elevation 10, the card's maximum.
        /// Unselected cards are 211 gray at elevation 5.
        /// </summary>
        protected virtual void SetItemBackground(CardView layout, bool selected)
        {
            var clr = selected ? new Color(245, 245, 245) : new Color(211, 211, 211);

            layout.CardElevation = selected ? 10 : 5;
            layout.SetCardBackgroundColor(clr.ToArgb());
        }

        /// <summary>
        /// Uses viewParent.Context directly, so a parent is required here. After _height is raised,
        /// the minimum height is the larger of the two values: 60 against a MinItemHeight of 72
        /// gives 72.
        /// </summary>
        private CardView CreateItemViewNative(View viewParent)
        {
            if (HostListBox != null && HostListBox.MinItemHeight > _height)
                _height = HostListBox.MinItemHeight;

            var rlayout = new CardView(viewParent.Context)
            {
                CardElevation = 5,
                MaxCardElevation = 10,
                PreventCornerOverlap = true,
                UseCompatPadding = false,
                Radius = 4
            };

            rlayout.SetMinimumHeight(_height > HostListBox.MinItemHeight ? _height : HostListBox.MinItemHeight);
            return rlayout;
        }

        /// <summary>
        /// Same margins as the button row, e.g. 8 dp left and 34 px top and bottom at density 2
        /// with font 10, but the view fills the parent's height.
        /// </summary>
        protected void ApplyContentViewLayoutParameters(View view)
        {
            int dip2 = (int)Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, 2, FormStack.OwnerForm.Resources.DisplayMetrics);
            RelativeLayout.LayoutParams txtParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            var dip = (int)(FormStack.OwnerForm.Resources.DisplayMetrics.ScaledDensity *
                            FormStyle.CurrentStyle.LargeFont.Size * 1.7);
            txtParams.AddRule(LayoutRules.CenterVertical);
            txtParams.SetMargins(4 * dip2, dip, 0, dip);
            view.LayoutParameters = txtParams;
        }

        private View CreateContentViewNative()
        {
            View vcontent = TextBlock.GetView(Common.ContentAlignment.MiddleCenter);
            if (vcontent != null) ApplyContentViewLayoutParameters(vcontent);
            return vcontent;
        }

        #endregion

        #region Measure Create And Convert item
        /// <summary>
        /// The native path builds the card, colors it, sets the large font, then adds the text
        /// view. It returns null if the text block has no view.
        /// </summary>
        public override View GetItemView(ViewGroup viewParent, bool fGrayed, bool fSelected)
        {
            if (NeedItemTextMarkuper) return GetMarkuperView(viewParent, fGrayed, fSelected);
            CardView rlayout = CreateItemViewNative(viewParent);
            
            SetItemBackground(rlayout, fSelected);

            TextBlock.DefaultFontSize = FormStyle.CurrentStyle.LargeFont.Size;

            View vcontent = CreateContentViewNative();
            if (vcontent == null) return null;

            rlayout.AddView(vcontent);
            return rlayout;
        }

        /// <summary>
        /// A non-CardView is passed back unchanged. Reuse needs _textBlock, which GetItemView's
        /// TextBlock access creates.
        /// </summary>
        public override View ConvertView(ViewGroup viewParent, View viewConvert, bool fGrayed, bool fSelected)
        {
            if (NeedItemTextMarkuper) return ConvertMarkuperView(viewParent, viewConvert, fGrayed, fSelected);
            CardView rlayout = viewConvert as CardView;

            if (rlayout != null)
            {
                View vCommon = rlayout.GetChildAt(0);

                _textBlock.DefaultFontSize = Font.Size;

                _textBlock.ConvertView(vCommon, Common.ContentAlignment.MiddleCenter);
            }
            return viewConvert;
        }

        /// <summary>
        /// If the global "__common_button" style exists, the card keeps its default color. The text
        /// color then comes from that style's button properties for the current selection, when the
        /// style defines one. Otherwise the card is colored as in native mode. The layout
        /// parameters go on the card itself, not on the markup child.
        /// </summary>
        protected virtual View GetMarkuperView(ViewGroup viewParent, bool fGrayed, bool fSelected)
        {
            bool hasCommonButtonCSSClass = TextMarkup.HasGlobalCssStyle("__common_button");
            CardView clayout = CreateItemViewNative(viewParent);
            if (!hasCommonButtonCSSClass) SetItemBackground(clayout, fSelected);

            ListItemMarkuperContentView child = new ListItemMarkuperContentView(viewParent.Context, this)
            {
                MarkupContentAlign = Alnotor.Drawing.ContentAlignment.TopCenter,
                MarkupForeColor = TextMarkup.ToCLRColor(FormStyle.CurrentStyle.LargeFont.Color),
            };


            if (hasCommonButtonCSSClass)
            {
                CommonCssBlockProperties cssProps = TextMarkup.GetCssButtonProperties("__common_button", "", true, fSelected, false);
                if (cssProps.HasColor)
                    child.MarkupForeColor = cssProps.Color;
            }

            ApplyContentViewLayoutParameters(clayout);
            clayout.AddView(child);
            return clayout;
        }

        /// <summary>
        /// Returns null when viewConvert is not a CardView. The text color is reset to the
        /// large-font color first, so a color from an earlier selected state does not carry over
        /// before the CSS override.
        /// </summary>
        protected virtual View ConvertMarkuperView(ViewGroup viewParent, View viewConvert, bool fGrayed, bool fSelected)
        {
            CardView rlayout = viewConvert as CardView;
            if (rlayout != null)
            {
                bool hasCommonButtonCSSClass = TextMarkup.HasGlobalCssStyle("__common_button");
                if (!hasCommonButtonCSSClass) SetItemBackground(rlayout, fSelected);
                View vCommon = rlayout.GetChildAt(0);
                ListItemMarkuperContentView child = vCommon as ListItemMarkuperContentView;
                if (child != null)
                {
                    child.MarkupForeColor = TextMarkup.ToCLRColor(FormStyle.CurrentStyle.LargeFont.Color);
                    if (hasCommonButtonCSSClass)
                    {
                        CommonCssBlockProperties cssProps = TextMarkup.GetCssButtonProperties("__common_button", "", true, fSelected, false);
                        if (cssProps.HasColor)
                            child.MarkupForeColor = cssProps.Color;
                    }

                    _textBlock.DefaultFontSize = Font.Size;
                    
                    child.UpdateListItem(this);
                    child.RequestLayout();
                    child.Invalidate();
                }
            }
            return rlayout;
        }
        #endregion


        /// <summary>
        /// Only a CardView can be reused.
        /// </summary>
        public override bool CanConvertView(ViewGroup viewParent, View viewConvert)
        {
            return viewConvert != null && viewConvert is CardView;
        }
    }

    /// <summary>
    /// Non-selectable simple row used as a separator. It has its own view type 6, uses the bigger
    /// font for markup and opts out of prefetch.
    /// </summary>
    public class SeparatorListItem : SimpleListItem
    {
        /// <summary>
        /// An empty separator parses an empty string as its text block.
        /// </summary>
        public SeparatorListItem() : this(TextBlock.Parse(""), null) { }

        public SeparatorListItem(string text) : this(TextBlock.Parse(text), null) { }

        public SeparatorListItem(string format, object tag) : this(TextBlock.Parse(format), tag) { }

        public SeparatorListItem(TextBlock tb) : base(tb)
        {
            CanSelect = false;
        }

        public SeparatorListItem(TextBlock tb, object tag) : base(tb, tag)
        {
            CanSelect = false;
        }

        public override int GetViewType()
        {
            return 6;
        }

        protected override Font GetMarkuperFont()
        {
            return FormStyle.CurrentStyle.BiggerFont;
        }

        public override bool CanPrefetch { get { return false; } }
    }

    /// <summary>
    /// Row that always renders through markup, whatever NeedItemTextMarkuper says; view type 5.
    /// </summary>
    public class SimpleListItem : ListItem
    {

        public SimpleListItem(TextBlock tb) : base(tb, null) { }

        public SimpleListItem(TextBlock tb, object tag) : base(tb, tag) { }

        public override View ConvertView(ViewGroup viewParent, View viewConvert, bool fGrayed, bool fSelected)
        {
            return ConvertMarkuperView(viewParent, viewConvert, fGrayed, fSelected);
        }

        public override View GetItemView(ViewGroup viewParent, bool fGrayed, bool fSelected)
        {
            return GetMarkuperItem(viewParent, fGrayed, fSelected);
        }

        public override int GetViewType()
        {
            return 5;
        }

        /// <summary>
        /// Acts only on markup content views. It prefers the view's actual parent, falls back to
        /// the given parent, and gives that container default padding and the unselected
        /// background. With no container, the background goes on the view itself.
        /// </summary>
        private void SetDefaultBackroundAndPaddings(View view, ViewGroup parent)
        {
            var child = view as ListItemMarkuperContentView;
            var childParcent = child != null ? child.Parent as ViewGroup : null;
            if (childParcent == null)
                childParcent = parent;
            if (child != null)
            {
                if (childParcent != null)
                {
                    SetDefaultLayoutPadding(childParcent);
                    SetBackground(childParcent, false, false);
                }
                else
                    SetBackground(child, false, false);
            }
        }

        /// <summary>
        /// Clears the markuper so it is rebuilt for the new view. When a parent is given, the new
        /// view is attached to it here, with the application context used otherwise.
        /// </summary>
        private View GetMarkuperItem(ViewGroup viewParent, bool fGrayed, bool fSelected)
        {
            _markuper = null;
            var child = new ListItemMarkuperContentView(viewParent == null ? FormStack.ApplicationContext : viewParent.Context, this)
            {
                MarkupContentAlign = Alnotor.Drawing.ContentAlignment.TopCenter,
                MarkupForeColor = TextMarkup.ToCLRColor(FormStyle.CurrentStyle.LargeFont.Color),
            };
            if (viewParent != null) viewParent.AddView(child);

            return child;
        }

        /// <summary>
        /// Markup is built from this item's text block with GetMarkuperFont, so separators render
        /// with the bigger font.
        /// </summary>
        protected override ITextMarkup CreateMarkuperInt(View view)
        {
            return TextMarkup.Markup(TextBlock, GetMarkuperFont(), new TextMarkupControlWrapper(view, false, this, CreateEvalTempSessionTag()));
        }

        /// <summary>
        /// A recycled markup view is rebound to this item and redrawn. Any other view is returned
        /// unchanged after the markuper is cleared.
        /// </summary>
        private View ConvertMarkuperView(ViewGroup viewParent, View viewConvert, bool fGrayed, bool fSelected)
        {
            ListItemMarkuperContentView child = viewConvert as ListItemMarkuperContentView;
            _markuper = null;
            if (child != null)
            {
                child.UpdateListItem(this);
                child.RequestLayout();
                child.Invalidate();
                return child;
            }
            return viewConvert;
        }

        /// <summary>
        /// Only ListItemMarkuperContentView instances can be reused.
        /// </summary>
        public override bool CanConvertView(ViewGroup viewParent, View viewConvert)
        {
            return viewConvert != null && viewConvert is ListItemMarkuperContentView;
        }
    }
}
