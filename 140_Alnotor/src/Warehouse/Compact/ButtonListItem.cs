/*
 * A list item drawn as a button. It builds a text markup for its text and measures it, and it
 * caches the resulting size until its text or its parent's properties change. It paints a button
 * face, an optional "(n)" quick-number label on the left, and the text centred in the remaining
 * width. GetItemSize fills the cache lazily through Recalc, and PaintItem reuses the cached markup
 * and size. The quick-number column width and font are static, so all instances share them once
 * computed. The column shrinks to zero on devices without a keyboard.
 */
using System.Drawing;
using System.Windows.Forms;

using ICSharpCode.SharpZipLib.Zip;


using Alnotor.Common;
using Alnotor.DataCollection;
using Alnotor.CompactForms;
using ListBox = Alnotor.CompactForms.ListBox;

namespace Alnotor.Warehouse.Compact
{
    public class ButtonListItem : ListItem
    {
        public ButtonListItem()
        {
            // Only in this screen mode the font is raised to at least 12 points. With no font set
            // it becomes Tahoma 12; otherwise the name and style are kept and only a smaller size
            // is replaced.
            if (FormOptions.ScreenMode == ScreenMode.Ppc240x320)
            {
                if (this.Font == null)
                {
                    this.Font = new Font("Tahoma", 12.0F, FontStyle.Regular);
                }
                else if (this.Font.Size < 12f)
                {
                    this.Font = new Font(this.Font.Name, 12.0F, this.Font.Style);
                }
            }
        }

        private ITextMarkup textMarkup;

        /// <summary>
        /// Minimum button height in pixels; Recalc lifts any smaller measured height to this value.
        /// </summary>
        private int defaultBtnHeight = 26;
        public int DefaultBtnHeight
        {
            get { return defaultBtnHeight; }
            set { defaultBtnHeight = value; }
        }

        /// <summary>
        /// PaintItem draws the "(n)" label only when this is greater than zero and the device has a
        /// keyboard, so the default -1 shows no label.
        /// </summary>
        private int quickNumber = -1;
        public int QuickNumber
        {
            get { return quickNumber; }
            set { quickNumber = value; }
        }

        /// <summary>
        /// When set, the face is drawn in its disabled state and the text in light gray.
        /// </summary>
        private bool disabled;
        public bool Disabled
        {
            get { return disabled; }
            set { disabled = value; }
        }

        /// <summary>
        /// Shared across instances. A value of -1 means not yet measured; CalcQuickNumberWidth then
        /// measures it once and reuses it, while a no-keyboard device forces it to 0.
        /// </summary>
        static int quickNumberWidth = -1;
        static Font quickNumberFont = null;    

        #region Size

        /// <summary>
        /// SizeF.Empty marks the cache as stale, so the next GetItemSize calls Recalc.
        /// </summary>
        SizeF btnSize = SizeF.Empty;

        public override System.Drawing.SizeF GetItemSize(ListBox.PaintItemData pd)
        {
            // A non-positive width yields an empty size without measuring. A button shorter than
            // the list's preferred height reports that height instead: a 26px button in a list
            // preferring 30 reports 30, while btnSize keeps 26.
            if (pd.ItemWidth <= 0) return SizeF.Empty;
            if (this.btnSize == SizeF.Empty) Recalc(pd);
            if ((int)btnSize.Height < pd.PreferedHeight)
                return new SizeF(btnSize.Width, pd.PreferedHeight);
            else return btnSize;
        }

        #endregion

        #region Paint

        /// <summary>
        /// These accessors read the current style on every call, so a style change applies without
        /// rebuilding items.
        /// </summary>
        static ControlFace buttonFace
        {
            get
            {
                return FormStyle.CurrentStyle.ButtonNormal;
            }
        }

        static ControlFace selectedButtonFace
        {
            get
            {
                return FormStyle.CurrentStyle.ButtonHovered;
            }
        }

        static ControlFace pushedButtonFace
        {
            get
            {
                return FormStyle.CurrentStyle.ButtonPushed;
            }
        }

        static ControlFace disabledButtonFace
        {
            get
            {
                return FormStyle.CurrentStyle.ButtonDisabled;
            }
        }

        #endregion

        public override void OnParentPropertiesChanged()
        {
            // A parent change invalidates only the size; the markup is kept.
            this.btnSize = SizeF.Empty;
        }

        protected override void OnTextChanged()
        {
            base.OnTextChanged();
            // Dropping the markup makes Recalc rebuild it from the new text.
            textMarkup = null;
            this.btnSize = SizeF.Empty;
        }

        protected void Recalc(ListBox.PaintItemData pd)
        {
            // The quick-number width is computed first because the text is measured in the width
            // that remains after it.
            CalcQuickNumberWidth(pd, (this.Font ?? pd.MainFont));

            if (textMarkup == null)
            {
                // The markup is built once per text. It prefers TextBlock over plain Text and uses
                // the item font, or else the list's main font.
                if (this.TextBlock == null)
                {
                    textMarkup = TextMarkup.Markup(Text, (this.Font ?? pd.MainFont), HostListBox);
                }
                else
                {
                    textMarkup = TextMarkup.Markup(this.TextBlock, (this.Font ?? pd.MainFont), HostListBox);
                }
            }

            // Measures in the width left after a 4px margin and the quick-number column, then adds
            // 8px of padding. For example, ItemWidth 200 with a 32px column measures at 168;
            // 20px-tall text gives 28, while 14px gives 22, which is raised to 26.
            btnSize = textMarkup.MeasureText(pd.ItemWidth - 4 - quickNumberWidth);
            btnSize.Height += 8;
            if (btnSize.Height < this.defaultBtnHeight) btnSize.Height = this.defaultBtnHeight;
        }

        public override void PaintItem(System.Drawing.Graphics g, ListBox.PaintItemData pd, System.Drawing.Point itemLocation, bool pushed)
        {
            // GetItemSize also makes sure textMarkup exists before it is drawn below.
            var itemSize = GetItemSize(pd);
            int btn_h = (int)itemSize.Height;

            // The face is inset 1px top and bottom, and the text area is inset 4px, matching the
            // 8px padding added in Recalc.
            var rBtn = new Rectangle(itemLocation.X, itemLocation.Y + 1, pd.ItemWidth, btn_h - 2);
            var rText = new Rectangle(itemLocation.X, itemLocation.Y + 4, pd.ItemWidth, (btn_h - 8));

            CalcQuickNumberWidth(pd, (this.Font ?? pd.MainFont));

            // The face state is enabled unless Disabled, pushed as passed in, and hovered when
            // this item is the list's selected item.
            TextMarkup.DrawControlFace(MarkuperDrawSource.Common, g, rBtn, null, !this.Disabled, pushed, HostListBox.SelectedItem == this);
            // A 2px strip in the list background colour is painted over the bottom edge, which
            // separates adjacent buttons.
            using (var bgBrush = new SolidBrush(pd.BackColor))
                g.FillRectangle(bgBrush, itemLocation.X, itemLocation.Y + btn_h - 1, pd.ItemWidth, 2);

            var props = TextMarkup.GetCssButtonProperties(null, null, !this.Disabled, pushed, HostListBox.SelectedItem == this);
            Color color = props.Color;
            // The text takes the style colour for the button state, but turns light gray if either
            // the list or the item is disabled.
            if (pd.Enabled && !this.Disabled)
            {
                color = props.Color;
            }
            else
            {
                color = Color.LightGray;
            }

            if (quickNumber > 0 && !CommonDevice.Current.NoKeyboard)
                using (StringFormat sf = new StringFormat(StringFormatFlags.NoClip | StringFormatFlags.NoWrap))
                {
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                    // The label is centred in a column quickNumberWidth wide, starting 2px from
                    // the left and spanning the full item height.
                    g.DrawString("(" + quickNumber.ToString() + ")", quickNumberFont, new SolidBrush(color), new Rectangle(itemLocation.X + 2, itemLocation.Y, quickNumberWidth, (int)itemSize.Height), sf);
                }

            SizeF size = textMarkup.MeasureText(rText.Width - 2 - quickNumberWidth);
            // The text is centred vertically in rText: a height of 22 with 14px of measured text
            // puts the top 4px lower.
            int newTop = rText.Top + (int)(rText.Height - size.Height) / 2;
            Rectangle r = new Rectangle(rText.X + 1 + quickNumberWidth, newTop, rText.Width - 2 - quickNumberWidth, (int)size.Height);
            textMarkup.DrawText(g, color, r, System.Drawing.ContentAlignment.TopCenter);
        }

        private void CalcQuickNumberWidth(ListBox.PaintItemData pd, Font drawFont)
        {
            // Without a keyboard there are no labels, so the column is removed entirely.
            if (CommonDevice.Current.NoKeyboard)
            {
                quickNumberWidth = 0;
                return;
            }

            if (quickNumberWidth < 0)
            {
                if (quickNumberFont == null)
                {
                    // The font is bold, in the item's font family, at 80% of the style's large
                    // font size, or 8pt when the style has none. Once created it is kept.
                    if (FormStyle.CurrentStyle.LargeFont != null)
                    {
                        quickNumberFont = new Font(drawFont.Name, FormStyle.CurrentStyle.LargeFont.Size * 0.8f, FontStyle.Bold);
                    }
                    else
                    {
                        quickNumberFont = new Font(drawFont.Name, 8, FontStyle.Bold);
                    }
                }

                // The width is the measured width of "(0)" plus 4px, with a floor of 32px.
                quickNumberWidth = (int)TextMarkup.MeasureText("(0)", quickNumberFont, HostListBox, pd.ItemWidth).Width + 4;
                if (quickNumberWidth < 32) quickNumberWidth = 32;
            }
        }

        public override IHardBlock GetButtonForPosition(Point p)
        {
            // Before Recalc has built the markup there is nothing to hit-test, so the method
            // returns null.
            if (textMarkup == null) return null;

            IHardBlock rc = textMarkup.GetButtonForPosition(p);
            if (rc != null) return rc;

            return null;
        }
    }
}
