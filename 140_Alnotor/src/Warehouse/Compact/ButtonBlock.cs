/*
 * Renders a push button as a page block. Bind turns the Text template into a processed text block,
 * GetBlockHeight lazily builds the markup for it and measures the height, and Paint draws the
 * face, an optional "(n)" quick-key label and the centered text. The quick-key column width and
 * font are static, so all ButtonBlock instances share one measurement once it is made. Bind must
 * run before the first GetBlockHeight or Paint, because the markup is built from the text block
 * that Bind produces. A click passes Direction to the parent action's Finish.
 */
using System.Drawing;
using System.Windows.Forms;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Кнопоки процесса
    /// </summary>
    public class ButtonBlock : FormattedPageBlock
    {
        /// <summary>
        /// Shared by all instances. -1 means not yet measured, and 0 is stored while the device has
        /// no keyboard.
        /// </summary>
        private static int quickNumberWidth = -1;
        /// <summary>
        /// Created once, on the first measurement, and then reused by every button to draw its
        /// quick-key label.
        /// </summary>
        private static Font quickNumberFont = null;
        /// <summary>
        /// Кнопоки процесса
        /// </summary>
        public ButtonBlock()
            : base()
        {
            // The large style font is used to measure the button text, and its name is also used
            // for the quick-key font.
            this.Font = FormStyle.CurrentStyle.LargeFont;
        }

        private bool focused;
        private int quickStart = -1;
        private string text = "";
        private string direction = "";
        private int lastWidth = -1;
        private int lastHeight = 0;
        private ITextMarkup markup;
        private TextBlock tbProcessText;

        /// <summary>
        /// Обычная кнопка
        /// </summary>
        private static ControlFace buttonFace { get { return FormStyle.CurrentStyle.ButtonNormal; } }
        /// <summary>
        /// Выбранная кнопка
        /// </summary>
        private static ControlFace selectedButtonFace { get { return FormStyle.CurrentStyle.ButtonHovered; } }
        /// <summary>
        /// Нажатая кнопка
        /// </summary>
        private static ControlFace pushedButtonFace { get { return FormStyle.CurrentStyle.ButtonPushed; } }
        /// <summary>
        /// Недоступная кнопка
        /// </summary>
        private static ControlFace disabledButtonFace { get { return FormStyle.CurrentStyle.ButtonDisabled; } }

        /// <summary>
        /// Задает номер клавиши быстрого вызова кнопки
        /// </summary>
        /// <param name="quick">Номер клавиши</param>
        public void SetQuickStart(int quick)
        {
            // A value of 0 or below hides the quick-key label and reserves no width for it.
            this.quickStart = quick;
        }
        /// <summary>
        /// Текст кнопки
        /// </summary>
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                this.text = value;
            }
        }
        /// <summary>
        /// Название направления кнопки
        /// </summary>
        public string Direction
        {
            get
            {
                return direction;
            }
            set
            {
                direction = value;
            }
        }
        /// <summary>
        /// Есть ли фокус
        /// </summary>
        public bool Focused
        {
            get
            {
                return this.focused;
            }
            set
            {
                this.focused = value;
            }
        }
        /// <summary>
        /// Рассчитанная ранее высота
        /// </summary>
        public int LastHeight
        {
            get { return this.lastHeight; }
        }

        /// <summary>
        /// Ширина поля с номером кнопки "(1)"
        /// </summary>
        private void CalcQuickNumberWidth(int width, Font drawFont)
        {
            // Without a keyboard the label column is zeroed on each call, so no space is reserved
            // and nothing is measured.
            if (CommonDevice.Current.NoKeyboard)
            {
                quickNumberWidth = 0;
                return;
            }

            if (quickNumberWidth < 0)
            {
                if (quickNumberFont == null)
                {
                    if (FormStyle.CurrentStyle.LargeFont != null)
                        quickNumberFont =
                            new Font(drawFont.Name, FormStyle.CurrentStyle.LargeFont.Size * 0.8f, FontStyle.Bold);
                    else
                        quickNumberFont = new Font(drawFont.Name, 8f, FontStyle.Bold);
                }

                // The width is "(0)" plus 4 px, with a minimum of 32 px. For example, a 20 px
                // measurement gives 24, which is raised to 32, while 40 gives 44. Later buttons
                // skip this step because the value is no longer negative.
                quickNumberWidth = (int)TextMarkup.MeasureText("(0)", quickNumberFont, Session.WorkspaceForm, width).Width + 4;
                if (quickNumberWidth < 32) quickNumberWidth = 32;
            }
        }
        public override int GetBlockHeight(int width)
        {
            // Bind resets lastWidth to -1, so the first call after binding always measures.
            if (lastWidth == width)
                return lastHeight;

            CalcQuickNumberWidth(width, this.Font);

            int quickWidth;

            if (quickStart <= 0)
                quickWidth = 0;
            else
                quickWidth = quickNumberWidth;

            // Built lazily from the text block set in Bind. Bind clears it, so a rebind rebuilds
            // it from the new text.
            if (markup == null)
                markup = TextMarkup.Markup(tbProcessText, this.Font, Session.WorkspaceForm);
            
            // 4 px of padding and the quick-key column are taken off the width before measuring.
            var size = markup.MeasureText(width - 4 - quickWidth);

            // Text that measures zero high gives a zero-height button, and Paint then stops before
            // drawing a face.
            if (size.Height == 0)
            {
                lastHeight = 0;
                return lastHeight;
            }

            // Example: 15 px of text with 1 px top and bottom borders gives 21. The checks below
            // raise that to 26 at scale 1, or to the style's dialog button height if that is
            // larger.
            lastHeight = (int)(size.Height + 4 + RealTopBorder + RealBottomBorder);

            if (lastHeight < 26 * FormOptions.Scale)
                lastHeight = 26 * FormOptions.Scale;

            if (lastHeight < FormStyle.CurrentStyle.AppropriateDialogButtonHeightPx)
                lastHeight = FormStyle.CurrentStyle.AppropriateDialogButtonHeightPx;

            return lastHeight;
        }

        public override int Paint(System.Drawing.Graphics g, int width, System.Drawing.Point offset, bool mouseDown)
        {
            CalcQuickNumberWidth(width, this.Font);

            base.Paint(g, width, offset, mouseDown);

            // This call also creates the markup that is used at the end of Paint.
            int height = GetBlockHeight(width);
            if (height <= 0)
                return 0;

            Rectangle rect = new Rectangle(
                offset.X + RealLeftBorder,
                offset.Y + RealTopBorder,
                width - RealRightBorder - RealLeftBorder,
                height - RealTopBorder - RealBottomBorder);

            g.FillRectangle(Brushes.White, rect);

            // Pressed takes priority over focused, and focused over normal.
            if (mouseDown)
                pushedButtonFace.Render(g, rect);
            else if (Focused)
                selectedButtonFace.Render(g, rect);
            else
                buttonFace.Render(g, rect);

            Color foreColor;

            if (Focused)
                foreColor = FormStyle.CurrentStyle.ButtonFocusForeColor;
            else
                foreColor = FormStyle.CurrentStyle.ButtonForeColor;

            int quickWidth = 0;

            // The label is drawn in a column that starts 2 px in, centered both ways, with no
            // wrapping or clipping.
            if (quickStart > 0 && !CommonDevice.Current.NoKeyboard)
            {
                quickWidth = quickNumberWidth;

                StringFormat format = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip);
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;

                g.DrawString(
                    "(" + quickStart.ToString() + ")",
                    quickNumberFont,
                    new SolidBrush(foreColor),
                    new Rectangle(
                        offset.X + 2,
                        offset.Y,
                        quickNumberWidth,
                        height - 1),
                    format);

                format.Dispose();
            }

            var textSize = markup.MeasureText(rect.Width - 2 - quickWidth);

            // Example: a 26 px rectangle with 15 px of text gives (int)11 / 2 = 5, so the text
            // starts 5 px below the top.
            var textY = rect.Top + (int)(rect.Height - textSize.Height) / 2;

            // The full block height is passed so the text area never cuts off lines. Horizontally
            // it starts after the quick-key column.
            Rectangle textPos = new Rectangle(rect.X + 1 + quickWidth, textY + 1, rect.Width - 2 - quickWidth, height);
            markup.DrawText(g, foreColor, textPos, ContentAlignment.TopCenter);

            return height;
        }

        public override void Bind(ActionSession session)
        {
            base.Bind(session);
            this.markup = null;
            // The session turns the raw text template into the text block to draw. Clearing the
            // markup and lastWidth makes the next measurement rebuild it.
            tbProcessText = session.ProcessTemplate(text);
            lastWidth = -1;
        }

        /// <summary>
        /// Without a parent action, a click does nothing.
        /// </summary>
        public override void ProcessClick(System.Drawing.Point pt)
        {
            if (ParentAction != null)
                ParentAction.Finish(direction);
        }
    }
}
