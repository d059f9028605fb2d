/*
 * Dialog that edits the column definitions of the Spreadsheet held in its DataContext. Adding and
 * deleting columns also moves LastDataSourceColumnIndex by one each time, keeping it in step with
 * the column count. Editing works on a scratch copy, so cancelling the column dialog leaves the
 * real column untouched. Restoring defaults drops the spreadsheet's saved state and closes the tab
 * that hosts it.
 */
namespace Alnotor.Windows.Controls
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;

	public partial class SpreadsheetSettingsWindow : Window
	{
		public static RoutedUICommand RestoreDefaultCommand = new RoutedUICommand ("Восстановить", "RestoreDefault", typeof(SpreadsheetSettingsWindow));

		public SpreadsheetSettingsWindow ()
			: base ()
		{
			InitializeComponent ();
		}

		/// <summary>
		/// Only a confirmed column settings dialog adds the column. Unlike New_Executed, it leaves
		/// Deletable unset and refreshes the list box items instead of resetting DataContext.
		/// </summary>
		void addNewButton_Click (object sender, RoutedEventArgs e)
		{
			Spreadsheet spreadsheet = DataContext as Spreadsheet;
			if (spreadsheet == null)
				return;

			SpreadsheetColumnDefinition column = new SpreadsheetColumnDefinition ();
			column.Width = 100;

			SpreadsheetColumnSettingsWindow window = new SpreadsheetColumnSettingsWindow(spreadsheet.DefaultDataType) {
				DataContext = column
			};

			if (window.ShowDialog () == true) {
				spreadsheet.ColumnDefinitions.Add (column);

				// The index is set through the read-only property key. After it is incremented,
				// the new column is scrolled into view.
				spreadsheet.SetValue (Spreadsheet.LastDataSourceColumnIndexPropertyKey, spreadsheet.LastDataSourceColumnIndex + 1);
				spreadsheet.ScrollColumnIntoView (spreadsheet.LastDataSourceColumnIndex);

				listBox.Items.Refresh ();
			}
		}

		/// <summary>
		/// Return in a text box moves focus to the next control instead of being handled by the
		/// box.
		/// </summary>
		void TextBox_PreviewKeyDown (object sender, KeyEventArgs e)
		{
			if (e.Key != Key.Return)
				return;
			(sender as TextBox).MoveFocus (new TraversalRequest (FocusNavigationDirection.Next));
		}

		void listBox_PreviewMouseDoubleClick (object sender, MouseButtonEventArgs e)
		{
			EditSelected ();
		}

		/// <summary>
		/// Copies six properties (not Width or Deletable) into a fresh column and lets the dialog
		/// edit that copy. They are copied back only when the dialog returns true.
		/// </summary>
		void EditSelected ()
		{
			SpreadsheetColumnDefinition selectedColumn = listBox.SelectedValue as SpreadsheetColumnDefinition;
			if (selectedColumn == null)
				return;

			SpreadsheetColumnDefinition column = new SpreadsheetColumnDefinition ();
			column.Title = selectedColumn.Title;
			column.Name = selectedColumn.Name;
			column.ReadOnly = selectedColumn.ReadOnly;
			column.Visible = selectedColumn.Visible;
			column.Format = selectedColumn.Format;
			column.Alignment = selectedColumn.Alignment;

			Spreadsheet spreadsheet = DataContext as Spreadsheet;
			if (spreadsheet == null)
				return;

			SpreadsheetColumnSettingsWindow window = new SpreadsheetColumnSettingsWindow (spreadsheet.DefaultDataType) {
				DataContext = column
			};

			if (window.ShowDialog () == true) {
				selectedColumn.Title = column.Title;
				selectedColumn.Name = column.Name;
				selectedColumn.ReadOnly = column.ReadOnly;
				selectedColumn.Visible = column.Visible;
				selectedColumn.Format = column.Format;
				selectedColumn.Alignment = column.Alignment;
			}
		}

		void New_CanExecute (object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		/// <summary>
		/// Same flow as the add button, but the new column is marked Deletable, so the Delete
		/// command can later remove it.
		/// </summary>
		void New_Executed (object sender, ExecutedRoutedEventArgs e)
		{
			Spreadsheet spreadsheet = DataContext as Spreadsheet;
			if (spreadsheet == null)
				return;

			SpreadsheetColumnDefinition column = new SpreadsheetColumnDefinition ();
			column.Width = 100;
			column.Deletable = true;

			SpreadsheetColumnSettingsWindow window = new SpreadsheetColumnSettingsWindow(spreadsheet.DefaultDataType) {
				DataContext = column
			};

			if (window.ShowDialog () == true) {
				spreadsheet.ColumnDefinitions.Add (column);

				spreadsheet.SetValue (Spreadsheet.LastDataSourceColumnIndexPropertyKey, spreadsheet.LastDataSourceColumnIndex + 1);
				spreadsheet.ScrollColumnIntoView (spreadsheet.LastDataSourceColumnIndex);

				// Clearing and restoring DataContext makes every binding in the window re-read the
				// spreadsheet, so the list shows the changed columns.
				this.DataContext = null;
				this.DataContext = spreadsheet;
			}
		}

		void Delete_CanExecute (object sender, CanExecuteRoutedEventArgs e)
		{
			// With no selection, CanExecute keeps its default of false.
			SpreadsheetColumnDefinition selectedColumn = listBox.SelectedValue as SpreadsheetColumnDefinition;
			if (selectedColumn == null)
				return;
			e.CanExecute = selectedColumn.Deletable;
		}

		void Delete_Executed (object sender, ExecutedRoutedEventArgs e)
		{
			SpreadsheetColumnDefinition selectedColumn = listBox.SelectedValue as SpreadsheetColumnDefinition;
			if (selectedColumn == null)
				return;
			if (!selectedColumn.Deletable)
				return;

			Spreadsheet spreadsheet = DataContext as Spreadsheet;
			if (spreadsheet == null)
				return;

			spreadsheet.ColumnDefinitions.Remove (selectedColumn);
			// Mirrors the increment done when adding, so removing one column lowers the last index
			// by one.
			spreadsheet.SetValue (Spreadsheet.LastDataSourceColumnIndexPropertyKey, spreadsheet.LastDataSourceColumnIndex - 1);

			this.DataContext = null;
			this.DataContext = spreadsheet;
		}

		void listBox_PreviewKeyDown (object sender, KeyEventArgs e)
		{
			if (e.Key != Key.Return)
				return;
			EditSelected ();
		}

		void Close_CanExecute (object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		void Close_Executed (object sender, ExecutedRoutedEventArgs e)
		{
			// Setting DialogResult closes the window and gives the ShowDialog caller true.
			this.DialogResult = true;
		}

		void RestoreDefault_CanExecute (object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		void RestoreDefault_Executed (object sender, ExecutedRoutedEventArgs e)
		{
			Spreadsheet spreadsheet = DataContext as Spreadsheet;
			if (spreadsheet == null)
				return;

			// A spreadsheet without a StateId has no stored state to reset, so nothing happens.
			if (spreadsheet.StateId.IsEmptyOrNull ())
				return;

			TabItem ti = spreadsheet.FindParent<TabItem> ();
			Window win = spreadsheet.FindParent<Window> ();
			TabControl tabControl = spreadsheet.FindParent<TabControl> ();

			// Asks for confirmation only when both an enclosing TabItem and Window are found. The
			// prompt warns that the window will close.
			if (ti != null && win != null) {
				MessageBoxResult result = MessageBox.Show ("Для сброса настроек окно автоматически закроется. Продолжить?", "", MessageBoxButton.YesNo);
				if (result == MessageBoxResult.Yes) {
					SpreadsheetStateStorage.States.Remove (spreadsheet.StateId);
					// Removes the stored state first, then runs the Close command with the tab as
					// parameter and the window as target. It then focuses the tab control, if any,
					// and closes this dialog.
					ApplicationCommands.Close.Execute(ti, win);
					if (tabControl != null) {
						tabControl.Focus ();
					}
					Close ();
				}
			}
		}
	}
}
