/*
 * Text box with a selection button and a clear button. The selection button raises
 * AppCommands.OpenSelection with whatever best describes the current value. SelectedItem holds the
 * chosen object and SelectedText holds its display text, and both dependency properties bind
 * two-way by default.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Reflection;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// Interaction logic for TextEditWithSelectControl.xaml
	/// </summary>
	public partial class TextEditWithSelectControl : UserControl, ISelector
	{
		public TextEditWithSelectControl()
		{
			InitializeComponent();
		}

		#region Text edit with selection button

		private IValueConverter converter = null;

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			// The command argument is chosen in this order: a SpreadsheetCell DataContext sends
			// its Value, otherwise a non-null SelectedItem is sent, otherwise the type of the
			// property that SelectedItem is bound to.
			if (DataContext as SpreadsheetCell != null)
				AppCommands.OpenSelection.Execute((DataContext as SpreadsheetCell).Value, this);
			else
			{
				if (SelectedItem != null)
				{
					AppCommands.OpenSelection.Execute(SelectedItem, this);
				}
				else
				{
					var infoBinding = System.Windows.Data.BindingOperations.GetBinding(this, TextEditWithSelectControl.SelectedItemProperty);
					if (DataContext != null && infoBinding != null)
					{
						// The binding path is looked up as a single property name on the
						// DataContext, so a dotted path such as "Order.Client" finds nothing and
						// no command runs.
						var info = DataContext.GetType().GetProperty(infoBinding.Path.Path);
						if (info != null)
							AppCommands.OpenSelection.Execute(info.PropertyType, this);
					}
				}
			}
		}

		//Чтобы заполнить Text через binding
		public static DependencyProperty SelectedItemProperty = DependencyProperty.RegisterAttached(
		 "SelectedItem", typeof(object), typeof(TextEditWithSelectControl),
		 new FrameworkPropertyMetadata(null,
		 FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
		  OnSelectedItemPropertyChanged));

		public object SelectedItem
		{
			get { return GetValue(SelectedItemProperty); }
			// Only assignments through this wrapper, such as the one in ClearButton_Click, refresh
			// SelectedText: null gives "", an IIdentityObject gives GetIdentity(), and anything
			// else gives ToString(). Values set by a binding go straight to the dependency
			// property and leave SelectedText unchanged.
			set { SetValue(SelectedItemProperty, value); if (value == null) SelectedText = ""; else {if (value is IIdentityObject) SelectedText = (value as IIdentityObject).GetIdentity(); else SelectedText = value.ToString(); }}
		}

		private void ClearButton_Click(object sender, RoutedEventArgs e)
		{
			SelectedItem = null;
		}

		public static DependencyProperty SelectedTextProperty = DependencyProperty.RegisterAttached(
		 "SelectedText", typeof(string), typeof(TextEditWithSelectControl),
		 new FrameworkPropertyMetadata("",
		 FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
		  OnSelectedTextPropertyChanged));
		public string SelectedText
		{
			get { return (string)GetValue(SelectedTextProperty); }
			set { SetValue(SelectedTextProperty, value); }
		}

		//Конвектор для текста
		public IValueConverter TextConverter
		{
			get { return converter; }
			set { converter = value; }
		}

		private static void OnSelectedTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}
		private static void OnSelectedItemPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}
		#endregion
	}
}
