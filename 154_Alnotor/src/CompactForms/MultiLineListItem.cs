/*
 * Draws a list box item whose text can wrap over several lines, optionally beside an image. The
 * text comes from one of three sources: a format string evaluated against a bound scope with the
 * scope's Item variable set to the item's Tag, an existing TextBlock, or plain Text. GetItemSize
 * and PaintItem build the markup and size lazily on first use. Text, image and host changes clear
 * the cached size, so the next call measures again. PaintItem picks colours from the selection and
 * pressed state.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Alnotor.Parsing;

namespace Alnotor.CompactForms
{
    public class MultiLineListItem : ListItem
    {
        #region Construction
        /// <summary>
        /// Horizontal gap in pixels between the image column and the text, used both when measuring
        /// and when painting.
        /// </summary>
        const int ConstOfSpaceX = 3;
        public MultiLineListItem()
        {
            OnTextChanged();
        }

        public MultiLineListItem(string text)
            : base(text)
        {
        }

        public MultiLineListItem(string text, object tag)
            : base(text, tag)
        {
        }

        public MultiLineListItem(string text, object tag, Image image)
            : base(text, tag, image)
        {
        }

        public MultiLineListItem(TextBlock tb)
            : base(tb)
        {
        }

        public MultiLineListItem(TextBlock tb, object tag)
            : base(tb, tag)
        {
        }

        public MultiLineListItem(TextBlock tb, object tag, Image image)
            : base(tb, tag, image)
        {
        }
        #endregion

        #region BigListItem implementation

        ILocalScope scope;
        ITextMarkup textMarkup;
        string itemFormat = "";
        public string ItemFormat
        {
            get { return this.itemFormat; }
        }
        /// <summary>
        /// A null or empty format falls back to "{Item}". Once a scope is also set, a non-empty
        /// format makes CreateMarkup take its scope path.
        /// </summary>
        public void DataBind(ILocalScope scope, string itemFormat)
        {
            if (string.IsNullOrEmpty(itemFormat))
            {
                itemFormat = "{Item}";
            }

            

            this.scope = scope;
            this.itemFormat = itemFormat;
            TextBlock = null; // to be re-calced

        }


        protected override void OnTagChanged()
        {
            base.OnTagChanged();

            // Only bound items need their text rebuilt when Tag changes, because their text is
            // produced with Item set to Tag.
            if (!string.IsNullOrEmpty(this.itemFormat))
            {

                this.TextBlock = null; // to be re-calced
            }
        }

        #endregion

        #region BigListItem overrides

        /// <summary>
        /// SizeF.Empty marks the cached size as stale. OnParentPropertiesChanged and OnTextChanged
        /// set it back to Empty.
        /// </summary>
        public override SizeF GetItemSize(ListBox.PaintItemData pd)
        {
            if (itemSize == SizeF.Empty)
            {
                Recalc(pd);
            }

            return itemSize;
        }

        public override Image Image
        {
            get
            {
                return base.Image;
            }

            set
            {
                base.Image = value;
                OnParentPropertiesChanged();
            }
        }

        uint z;
        /// <summary>
        /// A positive value is copied onto the markup only when CreateMarkup builds it, so a later
        /// change waits for the next rebuild. Zero leaves the markup's own limit untouched.
        /// </summary>
        public uint MaxLinesCount
        {
            get { return z; }
            set { z = value; }
        }
        public override void OnParentPropertiesChanged()
        {
            itemSize = SizeF.Empty;
        }

        /// <summary>
        /// With an image, the text is measured in the width left after the image and gap, and the
        /// height is raised to at least the image height; two pixels are then added. For example,
        /// ItemWidth 240 with a 32x32 image gives width 205, and a text height of 20 is raised to
        /// 32, giving 34.
        /// </summary>
        protected void Recalc(ListBox.PaintItemData pd)
        {
            CreateMarkup((Font == null) ? pd.MainFont : Font);

            if (Image != null)
            {
                this.itemSize = this.textMarkup.MeasureText(pd.ItemWidth - ConstOfSpaceX - this.Image.Width);

                if (itemSize.Height < this.Image.Height)
                {
                    itemSize.Height = this.Image.Height;
                }
            }
            else
            {
                this.itemSize = this.textMarkup.MeasureText(pd.ItemWidth);
            }

            itemSize.Height += 2;
        }


        /// <summary>
        /// Builds the markup only while none is cached; OnTextChanged clears it. The finally block
        /// restores the previous Item value even if parsing throws, so other users of the scope see
        /// it unchanged.
        /// </summary>
        protected void CreateMarkup(Font font)
        {
            if (this.textMarkup == null)
            {
                if (!string.IsNullOrEmpty(this.itemFormat) && this.scope != null)
                {
                    // hack: store old item here. a variable named 'Item'
                    // should always be available in scope. maybe 
                    // should support 'no item' case, though not sure in what cases we will
                    // need data without item...
                    object oldItem = this.scope.GetVariableValue("Item");
                    try
                    {
                        this.scope.SetVariableValue("Item", this.Tag);

                        TextBlock parsedBlock = TextBlock.Parse(this.itemFormat);
                        parsedBlock.Refresh(this.HostListBox, scope);

                        // create markup from TextBlock
                        this.textMarkup = TextMarkup.Markup(parsedBlock, font, this.HostListBox);
                    }
                    finally
                    {
                        // now restore old item
                        this.scope.SetVariableValue("Item", oldItem);
                    }
                }
                else if (this.TextBlock == null)
                {
                    this.textMarkup = TextMarkup.Markup(Text, font, this.HostListBox);
                }
                else
                {
                    this.textMarkup = TextMarkup.Markup(this.TextBlock, font, this.HostListBox);
                }

                if (MaxLinesCount > 0)
                {
                    this.textMarkup.MaxLinesCount = this.MaxLinesCount;
                }
            }
        }

        protected override void OnHostListBoxChanged()
        {
            OnParentPropertiesChanged();
        }

        protected override void OnTextChanged()
        {
            base.OnTextChanged();
            itemSize = SizeF.Empty;
            textMarkup = null;
        }

        public bool IsSelected
        {
            get
            {
                return (HostListBox.SelectedItem == this);
            }
        }
        Color foreColor = Color.Empty;
        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; }
        }

        Color highlightForeColor = Color.Empty;
        public Color HighlightForeColor
        {
            get
            {
                // Color.Empty means the colour is not set, so the current form style's list focus
                // colour is used.
                if (highlightForeColor == Color.Empty)
                {
                    return FormStyle.CurrentStyle.ListFocusForeColor;
                }

                return highlightForeColor;
            }

            set
            {
                highlightForeColor = value;
            }
        }


        /// <summary>
        /// Returns null until measuring or painting has built the markup; after that, the markup
        /// decides which hard block lies at p.
        /// </summary>
        public override IHardBlock GetButtonForPosition(Point p)
        {
            if (textMarkup == null) return null;

            IHardBlock result = (IHardBlock)this.textMarkup.GetButtonForPosition(p);
            if (result != null) return result;

            return null;
        }


        SizeF itemSize = SizeF.Empty;
        /// <summary>
        /// Requires a host list box. Item is set to Tag for the whole paint and restored
        /// afterwards, as in CreateMarkup.
        /// </summary>
        public override void PaintItem(Graphics g, ListBox.PaintItemData pd, Point itemLocation, bool pushed)
        {

            if (HostListBox == null) throw new ApplicationException("HostListBox");
            CreateMarkup((Font == null) ? pd.MainFont : Font);


            // hack: store old item here. a variable named 'Item'
            // should always be available in scope. maybe 
            // should support 'no item' case, though not sure in what cases we will
            // need data without item...
            object oldItem = null;
            if (this.scope != null)
            {
                oldItem = this.scope.GetVariableValue("Item");
            }

            try
            {
                if (scope != null)
                {
                    scope.SetVariableValue("Item", this.Tag);
                }

                SizeF sizeF = this.GetItemSize(pd);
                // The row height adds two pixels to a measured height that already includes two.
                // For example, a measured 34.4 rounds to 34 and gives h = 36.
                int h = (int)Math.Round(sizeF.Height) + 2;

                Color foreColor;
                if (HostListBox.SelectedItem == this)
                {
                    foreColor = this.HighlightForeColor;
                }
                else
                {
                    foreColor = (this.ForeColor == Color.Empty) ? pd.ForeColor : this.ForeColor;
                }

                SolidBrush BrVibor;
                if (HostListBox.SelectedItem == this)
                {
                    if (pushed)
                    {
                        // A pressed, selected row uses the RGB inverse of the highlight colour,
                        // for example (0, 0, 255) becomes (255, 255, 0).
                        BrVibor = new SolidBrush(Color.FromArgb(255 - HighlightBackColor.R, 255 - HighlightBackColor.G, 255 - HighlightBackColor.B));
                    }
                    else
                    {
                        BrVibor = new SolidBrush(HighlightBackColor);
                    }
                }
                else
                {
                    BrVibor = new SolidBrush(BackColor == Color.Empty ? pd.BackColor : BackColor);
                }

                // With an image, only the area to the right of the image column is highlighted.
                // The column itself is always filled white, and the image is drawn one pixel in
                // from its corner.
                if (this.Image != null)
                {
                    if (HostListBox.SelectedItem == this)
                    {

                        g.FillRectangle(BrVibor, this.Image.Width + ConstOfSpaceX + itemLocation.X,
                        itemLocation.Y, (pd.ItemWidth - ConstOfSpaceX - this.Image.Width), h);


                    }
                    g.FillRectangle(new SolidBrush(Color.White), itemLocation.X,
                        itemLocation.Y, (this.Image.Width + ConstOfSpaceX), h);
                    g.DrawImage(this.Image, itemLocation.X + 1, itemLocation.Y + 1);

                    this.textMarkup.DrawText(g, foreColor,
                        new RectangleF(1 + this.Image.Width + itemLocation.X + ConstOfSpaceX, itemLocation.Y + 1,
                        (pd.ItemWidth - ConstOfSpaceX - this.Image.Width), sizeF.Height),
                        ContentAlignment.TopLeft);
                }
                else
                {
                    if (HostListBox.SelectedItem == this)
                    {
                        g.FillRectangle(BrVibor, itemLocation.X, itemLocation.Y, pd.ItemWidth, h);
                    }
                    // Without an image, the text starts at x = 2 and spans the item width less
                    // those two pixels.
                    this.textMarkup.DrawText(g, foreColor,
                        new RectangleF(2, itemLocation.Y + 1, pd.ItemWidth - 2, sizeF.Height),
                        ContentAlignment.TopLeft);
                }
            }
            finally
            {
                // now restore old item
                if (this.scope != null)
                {
                    this.scope.SetVariableValue("Item", oldItem);
                }
            }
        }

        #endregion
    }
}
