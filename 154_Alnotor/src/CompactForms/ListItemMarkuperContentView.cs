/*
 * A text-markup view draws one ListItem. Its markup comes from DirectMarkuper when that is set,
 * and otherwise from the item. Init installs a prefetch helper that reads the view's current
 * ListItem on every call, so UpdateListItem also redirects measurement. The helper forwards
 * measure requests to the item at index 0 and keeps the last result in LastMeasureNode.
 */
using Android.Text;
using Android.Util;
using Alnotor.Warehouse.Compact;

namespace Alnotor.CompactForms
{
	public class ListItemMarkuperContentView: TextMarkupViewWithPrefetchBase
	{
		public ListItemMarkuperContentView(Android.Content.Context context, ListItem li)
			: base(context)
		{
			ListItem = li;
			
			Init();
		}

		public ListItemMarkuperContentView(Android.Content.Context context, IAttributeSet attrs, ListItem li)
			: base(context, attrs)
		{
			ListItem = li;

			Init();
		}

		public ListItemMarkuperContentView(Android.Content.Context context, IAttributeSet attrs, int defStyle, ListItem li)
			: base(context, attrs, defStyle)
		{
			ListItem = li;

			Init();
		}

		public ListItem ListItem { get; private set; }

		private bool _drawBorder = true;
		public bool DrawBorder
		{
			get {
				return _drawBorder;
			}
			set {
				_drawBorder = value;
			}
		}


		/// <summary>
		/// With no DirectMarkuper and no ListItem, the result is null.
		/// </summary>
		public override ITextMarkup GetMarkuper()
		{
			if (DirectMarkuper == null)
				return ListItem?.GetMarkuper(this, false);
			else
				return DirectMarkuper;
		}

		/// <summary>
		/// A view being reused can point to another item; the prefetch helper follows the change
		/// because it reads ListItem on every call.
		/// </summary>
		public void UpdateListItem(ListItem li)
		{
			ListItem = li;
		}

		private void Init()
		{
			PrefetchSupport = new PrefetchCalcSupportListItemMarkuper(this);
		}

		protected override ListItem GetListItem()
		{
			return ListItem;
		}

	}

	public class PrefetchCalcSupportListItemMarkuper : PrefetchCalcSupportDefaultImpl
	{
		public PrefetchCalcSupportListItemMarkuper(ListItemMarkuperContentView contentView)
		{
			_contentView = contentView;
		}

		private ListItemMarkuperContentView _contentView;

		/// <summary>
		/// Without an item, no measurement is produced and LastMeasureNode keeps its previous
		/// value.
		/// </summary>
		public override TextMarkupMeasureNode GetForwardMeasured(TextMarkupViewWithPrefetchBase viewObject, int width, int height)
		{
			if (_contentView.ListItem == null)
				return null;
			LastMeasureNode = _contentView.ListItem.GetForwardMeasured(0, width, height);
			return LastMeasureNode;
		}

		public override void OnRealMeasure(TextMarkupViewWithPrefetchBase viewObject, int width, int height)
		{
			if (_contentView.ListItem == null)
				return;
			_contentView.ListItem.OnItemMeasured(0, width, height);
		}
	}
}
