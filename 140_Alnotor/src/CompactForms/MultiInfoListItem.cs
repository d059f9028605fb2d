using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// Элемент списка с множественной информацией по информационной строке
    /// </summary>
    public class MultiInfoListItem : ListItem
    {
        private ArrayList viewObjects = new ArrayList();
        private ArrayList objectSplitStrings = new ArrayList();
        private SizeF itemSize = SizeF.Empty;
        private bool finished;

        /// <summary>
        /// Создать экземпляр MultiInfoListItem
        /// </summary>
        public MultiInfoListItem()
        {
        }

        /// <summary>
        /// Отображаемые объекты. Все отображаемые объекты поддерживают ToString
        /// </summary>
        public ArrayList ViewObjects
        {
            get { return viewObjects; }
        }

        /// <summary>
        /// Закончен ли процесс для этого объекта. Элементы,
        /// которые не закончены, выделяются тёмно-красным шрифтом
        /// </summary>
        public bool Finished
        {
            get { return finished; }
            set { finished = value; }
        }

        #region Методы, ответственные за отображение

        /// <summary>
        /// Получить размер строки для рисования и выбора
        /// </summary>
        /// <param name="pd">Параметры отображения</param>
        /// <returns>Размер элемента списка</returns>
        public override SizeF GetItemSize(ListBox.PaintItemData pd)
        {
            // Рисование строки
            if (SizeF.Empty == itemSize)
                CalcItemSize(pd);

            // Rows are never shorter than the list's preferred height, but the cached size keeps
            // the measured value.
            if ((int)itemSize.Height < pd.PreferedHeight)
                return new SizeF(itemSize.Width, pd.PreferedHeight);

            return itemSize;
        }

        private void CalcItemSize(ListBox.PaintItemData pd)
        {
            float height = 8;

            // The height is 8 px of padding plus each line's measured height plus 3 px of spacing.
            // Two 14 px lines give 8 + 17 + 17 = 42.
            foreach (object s in viewObjects)
                height += TextMarkup.MeasureText(s.ToString(), Font == null ? pd.MainFont : Font, HostListBox, pd.ItemWidth).Height + 3;

            itemSize = new SizeF(pd.ItemWidth, height);
        }

        /// <summary>
        /// Элемент выбран
        /// </summary>
        public bool IsSelected
        {
            get { return HostListBox.SelectedItem == this; }
        }

        /// <summary>
        /// Сбросить информацию о размере и
        /// пересчитать размер при следующем
        /// вызове GetItemSize()
        /// Должно вызываться при изменении
        /// шрифта или текста
        /// </summary>
        public override void OnParentPropertiesChanged()
        {
            // The cached size is cleared here so that the next GetItemSize measures again with the
            // new font or text.
            itemSize = SizeF.Empty;
        }

        /// <summary>
        /// Нарисовать элемент
        /// </summary>
        public override void PaintItem(Graphics g, ListBox.PaintItemData pd, Point itemLocation, bool pushed)
        {
            SizeF size = GetItemSize(pd);

            Color c;
            Font ft = Font == null ? pd.MainFont : Font;

            SolidBrush bgBrush = new SolidBrush(BackColor);

            // Unfinished items are drawn in dark red regardless of the list's fore color.
            if (finished) c = pd.ForeColor;
            else c = Color.DarkRed;

            g.FillRectangle(bgBrush, itemLocation.X + 1, itemLocation.Y + 1, pd.ItemWidth - 2, (int)size.Height);
            Pen p = new Pen(pd.ForeColor);
            if (HostListBox.SelectedItem == this)
                g.DrawRectangle(p, itemLocation.X + 1, itemLocation.Y + 2, pd.ItemWidth, (int)size.Height - 4);

            // This starts 4 px down, while CalcItemSize reserves 8, leaving 4 px below the last
            // line before the separator.
            float y = itemLocation.Y + 4;

            foreach (object obj in ViewObjects)
            {
                string s = obj.ToString();

                SizeF mesSize = TextMarkup.MeasureText(s, ft, HostListBox, pd.ItemWidth);

                // A zero height lets the text extend downward. Lines advance by the same measure
                // plus 3 used in CalcItemSize, so drawing matches the computed size.
                TextMarkup.DrawText(s, HostListBox, g, ft, c, new Rectangle(4, (int)y, pd.ItemWidth - 4, 0), ContentAlignment.TopLeft);

                y += (mesSize.Height + 3);
            }



            g.DrawLine(p, 1, itemLocation.Y + (int)size.Height, pd.ItemWidth, itemLocation.Y + (int)size.Height);

            bgBrush.Dispose();
            p.Dispose();
        }

        #endregion
    }
}
