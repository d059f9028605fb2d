using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Drawing.Imaging;
using Alnotor.Parsing;

using Timer = System.Timers.Timer;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Элемент отображения и поиска для ListBox
    /// </summary>
    public class ListItem : IComparable
    {
        /// <summary>
        /// -1 means the host list has not set an index; ListIndex in expressions then becomes 0.
        /// </summary>
        int _itemIndex = -1;

        public ListItem()
        { }

        public ListItem(String text, object tag, Image image)
        {
            this.text = text;
            this.image = image;
            this.tag = tag;
            // Only text-based constructors raise OnTextChanged; the TextBlock constructors do not.
            OnTextChanged();
        }

        public ListItem(String text, object tag)
            : this(text, tag, null)
        { }

        public ListItem(String text)
            : this(text, null, null)
        { }

        public ListItem(TextBlock tb, object tag, Image image)
        {
            this._textBlock = tb;
            this.image = image;
            this.tag = tag;
        }

        public ListItem(TextBlock tb, object tag)
            : this(tb, tag, null)
        { }

        public ListItem(TextBlock tb)
            : this(tb, null, null)
        { }

        /// <summary>
        /// Порядковый индекс в списке элементов HostListBox. 
        /// </summary>
        /// <remarks>
        /// Если список ничего не сообщает - он равен -1.
        /// Расчитывается максимально быстро.
        /// </remarks>
        public int Index { get { return this._itemIndex; } }

        /// <summary>
        /// Установить индекс в списке. Для внутрикомплексного использования.
        /// </summary>
        public void InternalSetItemIndex(int index)
        {
            this._itemIndex = index;
        }

        /// <summary>
        /// true, если _textBlock был основан текстом, с помощью вызова метода TextMarkup.Markup(this._textBlock, font, ctrl). В этом случае при изменении свойств 
        /// специальных свойств менеджера в установку из ресурсов, TextBlock не перекомпилируется.
        /// </summary>
        /// <remarks>
        /// Используется для повышения быстродействия. Как только ListItem (или ListView в дизайнере) изменит свойство TextBlock, это значение
        /// становится false и TextBlock работае как обычно.
        /// </remarks>
        public bool IsRefreshedWithTextBlock { get { return this._isRefreshedWithTextBlock; } set { this._isRefreshedWithTextBlock = value; } }
        bool _isRefreshedWithTextBlock;

        bool allowCaching = true;

        /// <summary>
        /// Allow cache rendering data.
        /// </summary>
        public virtual bool AllowCaching
        {
            get { return allowCaching; }
            set { allowCaching = value; }
        }

        /// <summary>
        /// Dispose all rendering classes to force rebuild on next refresh.
        /// Invalidate list box rendering cache.
        /// </summary>
        public virtual void DeleteViewCache()
        {
            // Drops the colour key taken from the old image and the width the size was measured
            // for, so the next GetItemSize measures again.
            transp_attr = null;
            forPD = null;
            if (hostListBox != null)
                hostListBox.DeleteItemCache(this);
        }

        bool _canSelect = true;
        /// <summary>
        /// Определяет можно ли выбрать элемент в списке. Недоступный элемент всеравно прорисовывается нормально.
        /// </summary>
        public bool CanSelect
        {
            get { return this._canSelect; }
            set { this._canSelect = value; }
        }

        TextBlock _textBlock;
        /// <summary>
        /// "Шаблонный" текст для элемента списка. 
        /// </summary>
        public TextBlock TextBlock
        {
            get
            {
                // Without an explicit block, a new one is parsed from Text on every read and is
                // never stored.
                if (this._textBlock == null) { return CompactForms.TextBlock.Parse(this.Text); } else { return this._textBlock; }
            }
            set
            {
                this._textBlock = value;
                this.markup = null;
                DeleteViewCache();
                OnTextChanged();
            }
        }

        string text;

        /// <summary>
        /// Text data for search.
        /// </summary>
        public String Text
        {
            get
            {
                if (text == null)
                    return "";
                else
                    return text;
            }
            set
            {
                if (text != value)
                {
                    text = value;
                    // Setting Text discards any explicit TextBlock, so the two are exclusive and
                    // the last one set wins.
                    this._textBlock = null;
                    this.markup = null;
                    DeleteViewCache();
                    OnTextChanged();
                }
            }
        }

        object tag;

        /// <summary>
        /// User defined tag.
        /// </summary>
        public object Tag
        {
            get
            {
                return tag;
            }
            set
            {
                tag = value;
                OnTagChanged();
            }
        }

        /// <summary>
        /// Virtual call when changed a tag.
        /// </summary>
        protected virtual void OnTagChanged()
        {
        }

        Font font = null;

        /// <summary>
        /// Override item font.
        /// </summary>
        public Font Font
        {
            get
            {
                // Null means the item follows the list's main font passed in PaintItemData.
                if (font != null)
                    return font;
                return null;
            }
            set
            {
                font = value;
                markup = null;
                DeleteViewCache();
            }
        }

        /// <summary>
        /// foreground color.
        /// </summary>
        public Color ForeColor
        {
            get
            {
                return foreColor;
            }
            set
            {
                foreColor = value;
            }
        }

        /// <summary>
        /// Максимальное количество отображаемых строк. 0 - сколько влезет
        /// </summary>
        public uint MaxLinesCount { get; set; }

        /// <summary>
        /// Устанавливает ссылку на ListBox который является владельцем.
        /// </summary>
        ListBox hostListBox = null;

        public void SetHostListBox(ListBox hostListBox)
        {
            // A font copied from the old host is dropped so the item follows the new host's font;
            // a font set explicitly is kept.
            if (this.hostListBox != null && this.font == this.hostListBox.Font)
                this.font = null;
            this.hostListBox = hostListBox;

            // Markup is built against a specific host, so it must be rebuilt after a host change.
            this.markup = null;
            OnHostListBoxChanged();
        }

        /// <summary>
        /// Назначенный ListBox, показывающий данные.
        /// </summary>
        public ListBox HostListBox
        {
            get
            {
                return this.hostListBox;
            }
        }

        /// <summary>
        /// Virtual call when host list box was changed.
        /// </summary>
        protected virtual void OnHostListBoxChanged()
        {
        }

        /// <summary>
        /// Virtual call when text changed.
        /// </summary>
        protected virtual void OnTextChanged()
        {
        }

        Color backColor = Color.Empty;

        /// <summary>
        /// background color.
        /// </summary>
        public Color BackColor
        {
            get
            {
                return backColor;
            }
            set
            {
                backColor = value;
            }
        }

        Image image = null;
        /// <summary>
        /// Назначенное изображение элемента списка.
        /// </summary>
        public virtual Image Image
        {
            get
            {
                return image;
            }
            set
            {
                if (image != value)
                {
                    image = value;
                    DeleteViewCache();
                }
            }
        }

        /// <summary>
        /// Возвращает кнопку для использования в мышиных командах
        /// </summary>
        /// <param name="p">позиция мышиного курсора относительно ItemRect для this</param>
        /// <returns>объект HardButton, реализующий интерфейс IHardBlock и определяющий границы зоны "жесткой кнопки"</returns>
        public virtual IHardBlock GetButtonForPosition(Point p)
        {
            return null;
        }

        /// <summary>
        /// Background color for focused element.
        /// </summary>
        public virtual Color HighlightBackColor
        {
            get
            {
                return CompactForms.FormStyle.CurrentStyle.ListFocusBackColor;
            }
            set
            {
            }
        }

        /// <summary>
        /// Fore color для выделенного элемента.
        /// </summary>
        public virtual Color HighlightForeColor
        {
            get
            {
                if (highlightForeColor == Color.Empty)
                    return CompactForms.FormStyle.CurrentStyle.ListFocusForeColor;
                else
                    return highlightForeColor;
            }
            set
            {
                highlightForeColor = value;
            }
        }

        private ITextMarkup GetMarkup(Font font)
        {
            if (markup != null)
                return markup;

            if (HostListBox == null)
                return null;

            if (!String.IsNullOrEmpty(HostListBox.OverrideItemFormat))
            {
                // A list-wide format overrides each item's own text or TextBlock when building the
                // markup.
                markup = TextMarkup.Markup(HostListBox.OverrideItemFormat, font, HostListBox);
            }
            else
            {
                markup = TextMarkup.Markup(this.TextBlock, font, HostListBox);
            }

            // Applied only when the markup is built, so changing MaxLinesCount later has no effect
            // until the markup is reset.
            markup.MaxLinesCount = this.MaxLinesCount;

            return markup;
        }

        protected ITextMarkup markup;
        ImageAttributes transp_attr;
        ListBox.PaintItemData forPD = null;               //подготовленный текст, ширина - в PaintItemData

        // WARNING! вызывается в двух разных контекстах: когда нужно просто показать элемент и когда нужно  определить размеры элемента.
        // В случае, когда нужно просто показать элемент - передается _параметр pushed.
        // Если нужно определить размеры элемента, то параметр pushed не передается (передается pushed == false)
        /// <summary>
        /// Отрисовывает элемент.
        /// </summary>
        /// <remarks>
        /// WARNING! вызывается в двух разных контекстах: когда нужно просто показать элемент и когда нужно  определить размеры элемента.
        /// В случае, когда нужно просто показать элемент - передается _параметр pushed.
        /// Если нужно определить размеры элемента, то параметр pushed игнорируется (как бы = false)
        /// </remarks>
        /// <param name="g">графический контекст</param>
        /// <param name="pd">параметры прорисовки</param>
        /// <param name="itemLocation">координаты левого верхнего угла</param>
        /// <param name="pushed">элемент в нажатом состоянии</param>
        /// <param name="selected">Устанавливает цвета отмеченного элемента, если параметр задан</param>
        public virtual void PaintItem(Graphics g, ListBox.PaintItemData pd, Point itemLocation, bool pushed, bool? selected)
        {
            object oldItemObj = null;
            object oldItemIndex = null;

            if (HostListBox == null)
                throw new ApplicationException("HostListBox");

            try
            {
                // An explicit selected argument overrides the list's own selection state.
                bool isHighlited = this.HostListBox.SelectedItem == (object)this;
                if (selected != null)
                    isHighlited = selected.Value;

                // Item and ListIndex are swapped into the shared expression scope during drawing
                // and restored in finally, so nested or later evaluations see the previous values.
                if (CompiledExpression.DefaultLocalScope != null)
                {
                    oldItemObj = CompiledExpression.DefaultLocalScope.GetVariableValue("Item");
                    oldItemIndex = CompiledExpression.DefaultLocalScope.GetVariableValue("ListIndex");

                    CompiledExpression.DefaultLocalScope.SetVariableValue("Item", this.tag);
                    // ListIndex is one-based for expressions: item index 0 shows as 1.
                    CompiledExpression.DefaultLocalScope.SetVariableValue("ListIndex", this.Index + 1);
                }

                var font = this.Font == null ? pd.MainFont : this.Font;

                ITextMarkup wrap = GetMarkup(font);

                // Recalc, called through GetItemSize, already refreshes the markup when it
                // measures, so PaintItem refreshes again only before the first measurement.
                if (!IsRefreshedWithTextBlock)
                    wrap.Refresh(HostListBox, font);

                // The size is taken after the refresh, so the height matches the text that will be
                // drawn.
                SizeF itemSize = GetItemSize(pd);

                int itemHeight = (int)Math.Round(itemSize.Height);

                Color textColor;

                if (isHighlited)
                    textColor = HighlightForeColor;
                else
                    textColor = this.ForeColor == Color.Empty ? pd.ForeColor : this.ForeColor; 

                // These brushes are never disposed; when not highlighted, highlightBrush is the
                // same object as backBrush.
                SolidBrush backBrush = new SolidBrush(BackColor == Color.Empty ? pd.BackColor : BackColor);
                SolidBrush highlightBrush;

                if (isHighlited)
                {
                    if (pushed)
                    {
                        highlightBrush = new SolidBrush(CompactForms.FormStyle.CurrentStyle.ListPushedBackColor);
                        textColor = CompactForms.FormStyle.CurrentStyle.ListPushedForeColor;
                    }
                    else
                    {
                        highlightBrush = new SolidBrush(HighlightBackColor);
                    }
                }
                else
                {
                    highlightBrush = backBrush;
                }

                if (Image != null)
                {
                    //рисуем картинку
                    if (isHighlited)
                        g.FillRectangle(highlightBrush, Image.Width + ConstOfSpaceX + itemLocation.X, itemLocation.Y, pd.ItemWidth - ConstOfSpaceX - Image.Width, itemHeight);

                    g.FillRectangle(backBrush, itemLocation.X, itemLocation.Y, Image.Width + ConstOfSpaceX, itemHeight);

                    // The colour key is taken once per image from its top-left pixel and kept
                    // until DeleteViewCache; changing Image clears it.
                    if (transp_attr == null)
                    {
                        transp_attr = new ImageAttributes();
                        //SetColorKey заметно замедляет - поэтому создаем временный битмап и вытаскиваем ключевой цвет из точки 0,0
                        using (Bitmap temp = new Bitmap(Image))
                        {
                            transp_attr.SetColorKey(temp.GetPixel(0, 0), temp.GetPixel(0, 0));
                        }
                    }

                    g.DrawImage(Image, new Rectangle(itemLocation.X + 1, itemLocation.Y + 1, Image.Width, Image.Height), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, transp_attr);

                    wrap.DrawText(g, textColor, new RectangleF(1 + Image.Width + itemLocation.X + ListItem.ConstOfSpaceX, itemLocation.Y + 1, pd.ItemWidth - ListItem.ConstOfSpaceX - Image.Width, itemSize.Height), ContentAlignment.TopLeft);
                }
                else
                {
                    //рисуем без картинки
                    if (isHighlited)
                        g.FillRectangle(highlightBrush, itemLocation.X, itemLocation.Y, pd.ItemWidth, itemHeight);

                    wrap.DrawText(g, textColor, new RectangleF(2, itemLocation.Y + 1, pd.ItemWidth, itemHeight), ContentAlignment.TopLeft);
                }

            }
            finally
            {
                if (CompiledExpression.DefaultLocalScope != null)
                {
                    CompiledExpression.DefaultLocalScope.SetVariableValue("Item", oldItemObj);
                    CompiledExpression.DefaultLocalScope.SetVariableValue("ListIndex", oldItemIndex);
                }
            }
        }

        /// <summary>
        /// Отрисовывает элемент.
        /// </summary>
        /// <remarks>
        /// WARNING! вызывается в двух разных контекстах: когда нужно просто показать элемент и когда нужно  определить размеры элемента.
        /// В случае, когда нужно просто показать элемент - передается _параметр pushed.
        /// Если нужно определить размеры элемента, то параметр pushed игнорируется (как бы = false)
        /// </remarks>
        /// <param name="g">графический контекст</param>
        /// <param name="pd">параметры прорисовки</param>
        /// <param name="itemLocation">координаты левого верхнего угла</param>
        /// <param name="pushed">элемент в нажатом состоянии</param>
        public virtual void PaintItem(Graphics g, ListBox.PaintItemData pd, Point itemLocation, bool pushed)
        {
            PaintItem(g, pd, itemLocation, pushed, null);
        }

        protected void ClearCache()
        {
            forPD = null;
            itemSize = SizeF.Empty;
        }

        /// <summary>
        /// Рассчитывает геометрию (sizeph основанный на ListBox.PaintItemData.ItemWidth) по прорисовке элемента без самой прорисовки.
        /// Эту функцию надо вызывать в начале прорисовки всего Item-а.
        /// </summary>
        /// <param name="pd">параметры прорисовки</param>
        public virtual SizeF GetItemSize(ListBox.PaintItemData pd)
        {
            if (pd.ItemWidth <= 0)
                return SizeF.Empty;

            // Remeasures when there is no cached size or the width or preferred height differs
            // from the last measurement; other PaintItemData changes do not trigger it.
            if (this.itemSize == SizeF.Empty || this.forPD == null || this.forPD.ItemWidth != pd.ItemWidth || this.forPD.PreferedHeight != pd.PreferedHeight)
                Recalc(pd);

            // Items are never shorter than the preferred height; for example, a measured 14.7 with
            // PreferedHeight 20 gives 20.
            if ((int)this.itemSize.Height < pd.PreferedHeight)
                this.itemSize = new SizeF(this.itemSize.Width, pd.PreferedHeight);

            return this.itemSize;
        }

        SizeF itemSize = SizeF.Empty;
        /// <summary>
        /// Measures against the text width minus the image column. For example, ItemWidth 200 with
        /// a 16 px image leaves 200 - 11 - 16 = 173.
        /// </summary>
        void Recalc(ListBox.PaintItemData pd)
        {
            var font = this.Font == null ? pd.MainFont : this.Font;

            ITextMarkup wrap = GetMarkup(font);

            // With no host there is no markup, so the size stays empty and gets recalculated on
            // every call.
            if (wrap == null)
            {
                this.itemSize = SizeF.Empty;
                return;
            }

            if (CompiledExpression.DefaultLocalScope != null)
            {
                var oldItemObject = CompiledExpression.DefaultLocalScope.GetVariableValue("Item");

                try
                {
                    CompiledExpression.DefaultLocalScope.SetVariableValue("Item", this.tag);

                    wrap.Refresh(HostListBox, font);

                    this._isRefreshedWithTextBlock = true;
                }
                finally
                {
                    CompiledExpression.DefaultLocalScope.SetVariableValue("Item", oldItemObject);
                }
            }

            if (Image != null)
            {
                this.itemSize = wrap.MeasureText(pd.ItemWidth - ConstOfSpaceX - Image.Width);
                // Rows with an image are at least as tall as the image, before the 2 px padding is
                // added.
                if (this.itemSize.Height < Image.Height)
                    this.itemSize.Height = Image.Height;
            }
            else
                this.itemSize = wrap.MeasureText(pd.ItemWidth);

            //Добавляем пустую строку для паддинга
            this.itemSize.Height = this.itemSize.Height + 2;
            this.forPD = pd;
        }

        /// <summary>
        /// Сравнение ListItem-ов для поиска. Посимвольно сравнивает заданную строку с текстом элемента.
        /// </summary>
        /// <param name="obj">заданная строка для поиска</param>
        /// <returns>вес совпадения; -1, если передана не строка</returns>
        public int CompareTo(object obj)
        {
            string txt = obj as string;

            if (txt != null)
            {
                string text = this.Text;
                int length = Math.Min(txt.Length, text.Length);
                // Each compared position weighs half the previous one, from 2^30-1 down, so
                // earlier characters dominate. A position counts only if neither character is
                // whitespace, and it adds weight when the query character is less than or equal to
                // the item character, case-insensitively. Positions past the shorter string are
                // ignored.
                int v = (1 << 30) - 1;
                int res = 0;
                for (int i = 0; i < length; i++)
                    if (!Char.IsWhiteSpace(txt[i]) && !Char.IsWhiteSpace(text[i]))
                    {
                        if (Char.ToLower(txt[i]) <= Char.ToLower(text[i]))
                            res += v;
                        v /= 2;
                    }
                return res;
            }
            // Non-strings, including null, score -1, below any string score, which is at least 0.
            return -1;
        }

        /// <summary>
        /// Вызывается, если был изменен параметр родительского ListBox, который может повлечь изменение малого или большого размера.
        /// </summary>
        public virtual void OnParentPropertiesChanged()
        {
            this.itemSize = SizeF.Empty;
        }

        /// <summary>
        /// Invalidate rendering and items cache.
        /// </summary>
        public void Invalidate()
        {
            if (hostListBox == null)
                return;

            // If the item is not in Items, indexof ends at Count, past the last item.
            var indexof = 0;
            for (; indexof < hostListBox.Items.Count; indexof++)
            {
                if ((object)hostListBox.Items[indexof] == (object)this)
                    break;
            }

            hostListBox.Invalidate(indexof, indexof);
        }

        /// <summary>
        /// Mouse down event virtual handler.
        /// </summary>
        /// <param name="e">mouse event arguments</param>
        /// <param name="sourceItemRect">rectangle of item</param>
        /// <returns>true if event processed</returns>
        public virtual bool OnMouseDown(MouseEventArgs e, Rectangle sourceItemRect)
        {
            return false;
        }

        /// <summary>
        /// Mouse up event virtual handler.
        /// </summary>
        /// <param name="e">mouse event arguments</param>
        /// <param name="sourceItemRect">rectangle of item</param>
        /// <returns>true if event processed</returns>
        public virtual bool OnMouseUp(MouseEventArgs e, Rectangle sourceItemRect)
        {
            return false;
        }

        /// <summary>
        /// Mouse move event virtual handler.
        /// </summary>
        /// <param name="e">mouse event arguments</param>
        /// <param name="sourceItemRect">rectangle of item</param>
        /// <returns>true if event processed</returns>
        public virtual bool OnMouseMove(MouseEventArgs e, Rectangle sourceItemRect)
        {
            return false;
        }

        // Internal
        Color foreColor = Color.Empty;
        Color highlightForeColor = Color.Empty;

        /// <summary>
        /// Horizontal gap between the image column and the text, used by both layout and painting.
        /// </summary>
        static int ConstOfSpaceX = 11;
    }
}
