/*
 * A prefetch-capable markup view showing one column of a ListItem. Update records the item, column
 * and alignment and then rebuilds the markup with TextMarkup.Markup. When the same root TextBlock
 * is passed again, it reuses the previous TextMarkupControlWrapper and only refreshes that
 * wrapper's temp session values. Otherwise it creates a wrapper with a fresh eval session tag.
 * GetMarkuper prefers DirectMarkuper, which the prefetch draw path sets, over the markup built by
 * Update. Every constructor installs a PrefetchCalcSupportColumnWrapper through Init.
 */
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Graphics;

using Alnotor.CompactFormsTextMarkup;
using Alnotor.Drawing;

namespace Alnotor.CompactForms
{
    public class TextMarkupViewListItemWrapper : TextMarkupViewWithPrefetchBase
    {
        private ListItem _listItem = null;
        private int _columnIndex = 0;
        /// <summary>
        /// Null until the first Update call. It is compared by root TextBlock to decide whether its
        /// wrapper can be reused.
        /// </summary>
        ITextMarkup _markuper;

        public TextMarkupViewListItemWrapper(Context context) : base(context)
        {
            Init();
        }

        public TextMarkupViewListItemWrapper(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public TextMarkupViewListItemWrapper(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Init();
        }


        public ListItem ListItem
        {
            set { _listItem = value; }
            get { return _listItem; }
        }

        public int ColumnIndex
        {
            set { _columnIndex = value; }
            get { return _columnIndex; }
        }

        public void Update(ListItem newItem, int columnIndex, int nWidth, TextBlock tb, ContentAlignment align)
        {
            ListItem = newItem;
            ColumnIndex = columnIndex;
            MarkupContentAlign = align;

            TextMarkupControlWrapper markupContainer = null;

            // если разметчик новый, то делаем заного врапер, иначе - обновляем переменные в старом
            if (_markuper == null || _markuper.RootTextBlock != tb)
            {
                // A new wrapper gets a new eval session tag from the item. newItem must be
                // non-null here, because it is dereferenced.
                markupContainer = new TextMarkupControlWrapper(this, false, ListItem, ListItem.CreateEvalTempSessionTag());
                markupContainer.Width = nWidth;
            }
            else
            {
                // The reuse branch keeps the wrapper's LocalScope and only updates its temp
                // session values from the current item.
                markupContainer = _markuper.MarkuperControl as TextMarkupControlWrapper;
                ListItem.UpdateTempSessionValuesTag(markupContainer.LocalScope);
            }

            // Width is applied in both branches, so a reused wrapper still picks up a changed
            // column width.
            markupContainer.Width = nWidth;
            // The markup is recomputed on every Update, even when the wrapper is reused.
            _markuper = TextMarkup.Markup(tb, ListItem.Font, markupContainer);

        }

        public override ITextMarkup GetMarkuper()
        {
            // A DirectMarkuper set by the prefetch draw path takes priority over the markup from
            // Update.
            if (DirectMarkuper != null) return DirectMarkuper;
            return _markuper;
        }

        protected override ListItem GetListItem()
        {
            return ListItem;
        }

        void Init()
        {
            // Runs from every constructor, so prefetch support is in place before any measure or
            // draw.
            PrefetchSupport = new PrefetchCalcSupportColumnWrapper(this);
        }
    }
}
