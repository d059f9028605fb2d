/*
 * A user control that keeps a selected value in sync across a text box, a text block, a drop-down
 * selector whose content is a TreeView, and clear and select buttons. Picking a tree node copies
 * it into both the selector and SelectedItem and closes the drop-down. Any change of SelectedItem,
 * whether through the setter or a binding, is pushed to the selector and rendered into the text
 * block. Leaving the text box turns its text into the selected value. The select button runs
 * AppCommands.OpenSelection with a parameter taken from the first available of several sources.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Reflection;

namespace Alnotor.Windows.Controls
{
	public partial class EditableDropDownTreeView : UserControl, ISelector
	{
		public EditableDropDownTreeView()
		{
			this.InitializeComponent();

			// Wired here so that every selection change in the selector also refreshes the
			// displayed text.
			dropDownSelector.SelectionChanged += new SelectionChangedEventHandler(dropDownSelector_SelectionChanged);
		}

		/// <summary>
		/// Empty or null text clears the selection. Otherwise the typed string itself becomes
		/// SelectedItem, but only when it differs from the current item's ToString(). For example,
		/// with an item whose ToString() is "Paris" and the text "Paris", nothing changes.
		/// </summary>
		private void textBox_LostFocus(object sender, RoutedEventArgs e)
		{
			if (textBox.Text.IsEmptyOrNull()) SelectedItem = null;
			else if (SelectedItem == null || SelectedItem.ToString() != textBox.Text) SelectedItem = textBox.Text;
		}

		void dropDownSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			UpdateText();
		}

		/// <summary>
		/// Mirrors the selector's item into the tree: the container of the tree's current selection
		/// is deselected and the container matching the new item is selected. Either step is
		/// skipped when ContainerFromItem finds no TreeViewItem.
		/// </summary>
		private void DropDownSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			object selected = dropDownSelector.SelectedItem;

			var treeView = dropDownSelector.DropDownContent as TreeView;
			if (treeView == null)
				return;

			var oldSelectedTreeViewItem = treeView.ItemContainerGenerator.ContainerFromItem(treeView.SelectedItem) as TreeViewItem;
			if (oldSelectedTreeViewItem != null)
				oldSelectedTreeViewItem.IsSelected = false;

			var selectedTreeViewItem = treeView.ItemContainerGenerator.ContainerFromItem(selected) as TreeViewItem;
			if (selectedTreeViewItem != null)
				selectedTreeViewItem.IsSelected = true;
		}

		public TreeView TreeView
		{
			get { return dropDownSelector.DropDownContent as TreeView; }
			set { dropDownSelector.DropDownContent = value; }
		}

		/// <summary>
		/// The handler is attached to whichever TreeView becomes the drop-down content, so choosing
		/// a node in it drives the selection.
		/// </summary>
		private void dropDownSelector_DropDownContentChanged(object sender, EventArgs e)
		{
			if (TreeView != null)
				TreeView.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(TreeView_SelectedItemChanged);
		}

		void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
            // The selector is updated before SelectedItem, and the drop-down then closes, so one
            // click both selects and dismisses.
            dropDownSelector.SelectedItem = e.NewValue;
            SelectedItem = e.NewValue;
            dropDownSelector.IsDropDownOpen = false;
        }

        #region SelectionSource

        public static DependencyProperty SelectionSourceProperty = DependencyProperty.RegisterAttached("SelectionSource", typeof(object), typeof(EditableDropDownTreeView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectionSourcePropertyChanged));


		/// <summary>
		/// Contains selectable items.
		/// </summary>
		public object SelectionSource
		{
			get { return GetValue(SelectionSourceProperty); }
			set { SetValue(SelectionSourceProperty, value); }
		}
		private static void OnSelectionSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (!(d is EditableDropDownTreeView)) return;
			bool f = ((d as EditableDropDownTreeView).SelectionSource == e.NewValue);
			if (!f) (d as EditableDropDownTreeView).SelectionSource = e.NewValue;
		}    

        #endregion
        #region SelectedItem

		public static DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(EditableDropDownTreeView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemPropertyChanged));		

		/// <summary>
		/// Selected value.
		/// </summary>
		public object SelectedItem
		{
			get { return GetValue(SelectedItemProperty); }
			set
			{
				// Reference comparison; assigning the same object skips SetValue and the text
				// refresh.
				if (SelectedItem == value) return;
				// Bindings call SetValue directly and bypass this setter, which is why
				// OnSelectedItemPropertyChanged repeats the selector and text updates.
				SetValue(SelectedItemProperty, value);
				UpdateText();
			}
		}

        #endregion
        #region SelectedText

		public static DependencyProperty SelectedTextProperty = DependencyProperty.RegisterAttached("SelectedText", typeof(string), typeof(EditableDropDownTreeView), new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedTextPropertyChanged));
       

		public string SelectedText
		{
			get { return (string)GetValue(SelectedTextProperty); }
			set { SetValue(SelectedTextProperty, value); }
		}
		/// <summary>
		/// Event handler for SelectedText property change.
		/// </summary>
		private static void OnSelectedTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		
		}

        #endregion

		/// <summary>
		/// Indicates if clear button is visible.
		/// </summary>
		public bool ClearButtonVisible
		{
			// Reports false for both Hidden and Collapsed; the setter only ever uses Visible or
			// Collapsed.
			get { return clearButton.Visibility == Visibility.Visible; }
			set
			{
                if (value) clearButton.Visibility = Visibility.Visible;
                else clearButton.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Indicates if select button is visible.
		/// </summary>
		public bool SelectButtonVisible
		{
			get { return selectButton.Visibility == Visibility.Visible; }
			set 
			{
                if (value) selectButton.Visibility = Visibility.Visible;
                else selectButton.Visibility = Visibility.Collapsed;
			}
		}
		/// <summary>
		/// Update edit text according to selected value.
		/// </summary>
		private void UpdateText()
		{
			// A null item shows as an empty string; any other item shows its ToString() result.
			if (SelectedItem != null) textBlock.Text = SelectedItem.ToString();
			else textBlock.Text = "";
		}
		/// <summary>
		/// SelectedItem property change event handler.
		/// </summary>
		private static void OnSelectedItemPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (! (d is EditableDropDownTreeView)) return;
			(d as EditableDropDownTreeView).dropDownSelector.SelectedItem = e.NewValue;
			(d as EditableDropDownTreeView).UpdateText();		
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
            // The command parameter is chosen in order: a SelectionSource wrapping the source and
            // the current item; then the value of a SpreadsheetCell DataContext; then the current
            // item; and finally the type of the DataContext property named by the SelectedItem
            // binding path.
            if (SelectionSource != null) AppCommands.OpenSelection.Execute(new SelectionSource(SelectionSource, SelectedItem), this);
            else if (DataContext as SpreadsheetCell != null) AppCommands.OpenSelection.Execute((DataContext as SpreadsheetCell).Value, this);
            else
            {
                if (SelectedItem != null) 
                    AppCommands.OpenSelection.Execute(SelectedItem, this);
                else
                {
                    Binding b = BindingOperations.GetBinding(this, SelectedItemProperty);
                    if (DataContext != null && b != null)
                    {
                        // Looked up by exact name, so for a binding path "Owner" this passes the
                        // type of DataContext.Owner; a dotted path finds no property and no
                        // command runs.
                        PropertyInfo p = DataContext.GetType().GetProperty(b.Path.Path);
                        if (p != null) AppCommands.OpenSelection.Execute(p.PropertyType, this);
                    }
                }
            }
		}

		private void ClearButton_Click(object sender, RoutedEventArgs e)
		{
			// Goes through the setter, which clears the selector through the property callback and
			// blanks the text.
			SelectedItem = null;
		}
	}
}
