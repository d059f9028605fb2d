using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>
	/// 154's Android combo box (ComboBox, a Material text field over CustomAutoCompleteTextView with the drop-down
	/// adapter ListBoxFixedItemCountMeasure) on the client's launcher, over the Mono.Android stand-in.
	/// </summary>
	public class AndroidComboBoxTests
	{
		class Launcher : LauncherActivity
		{
			public void Create() => OnCreate(null);
		}

		/// <summary>
		/// With its empty row, the combo box's items stand one below their drop-down position: a selected index shows
		/// its item's text, a pick from the drop-down selects the item one up, the empty row clears the selection; text
		/// put in the field other than by a pick is wiped (the field only picks); opening the drop-down marks it popped up
		/// until it closes.
		/// </summary>
		[Fact]
		public void TheComboBoxShowsThePickedItem_OtherTextIsWiped()
		{
			var activity = new Launcher();
			activity.Create();
			try
			{
				var combo = new ComboBox(activity) { WithEmptyItem = true };
				var items = new ListBox.ListItemCollection(combo);
				items.Add("Milk");
				items.Add(new ListItem("Bread", 7));
				combo.SetItemsCollection(items, 1);
				var field = (CustomAutoCompleteTextView)combo.GetChildAt(0);

				Assert.Equal(3, ((ListBoxFixedItemCountMeasure)field.Adapter).Count);
				Assert.Equal(1, combo.SelectedIndex);
				Assert.Equal("Bread", combo.Text);
				Assert.Equal(7, combo.SelectedValue);

				field.OnItemClick(null, null, 1, 0);
				Assert.Equal(0, combo.SelectedIndex);
				Assert.Equal("Milk", combo.Text);

				field.OnItemClick(null, null, 0, -1);
				Assert.Equal(-1, combo.SelectedIndex);
				Assert.Null(combo.SelectedItem);
				Assert.Equal("", combo.Text);

				combo.Text = "Cheese";
				Assert.Equal("", combo.Text);
				combo.SelectedItem = items[1];
				Assert.Equal("Bread", combo.Text);

				combo.DropDown();
				Assert.True(ComboBox.IsPopuped);
				Assert.True(combo.IsOpened);
				field.PerformClosedEvent();
				Assert.False(ComboBox.IsPopuped);
				Assert.False(combo.IsOpened);
			}
			finally
			{
				ComboBox.SetPoppedUp(false);
				FormStack.OwnerForm = null;
			}
		}

		/// <summary>
		/// A new combo box without the empty row: a pick from its drop-down, before any items collection is set, selects
		/// the item at that position and shows its text.
		/// </summary>
		[Fact]
		public void ANewComboBoxWithoutEmptyRow_SelectsThePickedItem()
		{
			var activity = new Launcher();
			activity.Create();
			try
			{
				var combo = new ComboBox(activity);
				combo.Items.Add("Milk");
				combo.Items.Add("Bread");
				var field = (CustomAutoCompleteTextView)combo.GetChildAt(0);

				field.OnItemClick(null, null, 1, 1);
				Assert.Equal(1, combo.SelectedIndex);
				Assert.Same(combo.Items[1], combo.SelectedItem);
				Assert.Equal("Bread", combo.Text);
			}
			finally
			{
				ComboBox.SetPoppedUp(false);
				FormStack.OwnerForm = null;
			}
		}
	}
}
