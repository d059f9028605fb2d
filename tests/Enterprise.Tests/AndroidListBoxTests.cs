using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Android.Views;
using Android.Widget;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>
	/// 154's Android list (ListBox over MyRecyclerView, ListBoxAdapterRecycler and ListItemViewHolder) on the client's
	/// launcher, as Android drives it over the Mono.Android stand-in's recycler view.
	/// </summary>
	public class AndroidListBoxTests
	{
		class Launcher : LauncherActivity
		{
			public void Create() => OnCreate(null);
		}

		static string RowText(View row) => ((TextView)((ViewGroup)row).GetChildAt(0)).Text;

		/// <summary>
		/// The list shows a row for each item added, with its text; a click on a row selects its item and raises
		/// ItemClick with it; a row whose item can't be selected is not selected by a click; Enter raises ItemClick for
		/// the selected item and the arrow keys move the selection.
		/// </summary>
		[Fact]
		public void TheListShowsItsItems_AClickSelectsOne()
		{
			var activity = new Launcher();
			activity.Create();
			try
			{
				var list = new ListBox(activity);
				ListItem clicked = null;
				list.ItemClick += (sender, item) => clicked = item;
				list.Items.Add("Milk");
				list.Items.Add(new MultiLineListItem("Bread", 7));
				list.Items.Add(new ListItem("Header", null) { CanSelect = false });

				var rows = list.MainView;
				Assert.Equal(3, rows.ChildCount);
				Assert.Equal("Milk", RowText(rows.GetChildAt(0)));
				Assert.Equal("Bread", RowText(rows.GetChildAt(1)));

				Assert.True(rows.GetChildAt(1).PerformClick());
				Assert.Equal(1, list.SelectedIndex);
				Assert.Same(list.Items[1], clicked);
				Assert.Equal(7, clicked.Tag);

				clicked = null;
				rows.GetChildAt(2).PerformClick();
				Assert.Null(clicked);
				Assert.Equal(1, list.SelectedIndex);

				Assert.True(rows.GetChildAt(1).DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Enter)));
				Assert.Same(list.Items[1], clicked);
				Assert.True(rows.GetChildAt(1).DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.DpadUp)));
				Assert.Equal(0, list.SelectedIndex);
				Assert.False(rows.GetChildAt(0).DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.DpadUp)));
			}
			finally
			{
				FormStack.OwnerForm = null;
			}
		}

		/// <summary>
		/// A drop-down's adapter (ListBoxFixedItemCountMeasure, set as the combo box sets its own) with its empty row:
		/// position 0 is the "not selected" row and the items follow one down; its key listener, set on the drop-down
		/// list, takes a pick as made only once Enter was pressed since the last reset.
		/// </summary>
		[Fact]
		public void DropDownAdapter_ShiftsItemsBelowTheEmptyRow_ThePickIsMadeByEnter()
		{
			var activity = new Launcher();
			activity.Create();
			try
			{
				var list = new ListBox(activity);
				list.Items.Add("Milk");
				list.Items.Add("Bread");
				var adapter = new ListBoxFixedItemCountMeasure(list.Items) { WithEmptyItem = true, GrayscaleEvenItems = false };
				var dropDown = new FrameLayout(activity);

				Assert.Equal(3, adapter.Count);
				Assert.Equal("not selected", ((TextView)adapter.GetView(0, null, dropDown)).Text);
				Assert.Equal("Bread", ((TextView)adapter.GetView(2, null, dropDown)).Text);
				Assert.Equal(1, adapter.GetItemId(2));

				adapter.ResetLastKey();
				Assert.False(adapter.IsSelectionWas);
				dropDown.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.DpadDown));
				Assert.False(adapter.IsSelectionWas);
				dropDown.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Enter));
				Assert.True(adapter.IsSelectionWas);
				adapter.ResetLastKey();
				Assert.False(adapter.IsSelectionWas);
			}
			finally
			{
				FormStack.OwnerForm = null;
			}
		}
	}
}
