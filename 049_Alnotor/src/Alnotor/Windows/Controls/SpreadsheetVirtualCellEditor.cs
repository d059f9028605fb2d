using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// The editor over the edited cell: its content is the spreadsheet cell shown by the column's editor
	/// template; Return ends the edit with the entered value written to the cell.
	/// </summary>
	public class SpreadsheetVirtualCellEditor : ContentControl
	{
		public SpreadsheetCell SpreadsheetCell
		{
			get { return DataContext as SpreadsheetCell; }
			set
			{
				DataContext = value;
				Content = value;
			}
		}

		public void BeginEdit(InputDevice device)
		{
			ApplyTemplate();
			MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
		}

		protected override void OnPreviewKeyDown(KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				TextBox textBox = Keyboard.FocusedElement as TextBox;
				if (textBox != null && textBox.GetBindingExpression(TextBox.TextProperty) != null)
					textBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
				e.Handled = true;
				if (EditComplete != null)
					EditComplete(this, EventArgs.Empty);
			}
			base.OnPreviewKeyDown(e);
		}

		public event EventHandler EditComplete;
	}
}
