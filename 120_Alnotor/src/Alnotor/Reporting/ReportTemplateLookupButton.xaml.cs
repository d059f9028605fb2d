/*
 * Shows a button whose arrow opens a context menu of report templates. Items mirrors ItemsSource,
 * and each item added to Items becomes a menu item built from the ReportItemTemplate resource and
 * inserted at the top of the arrow button's menu. Choosing an entry raises the application's Open
 * command.
 */
using System.ComponentModel;
using System.Windows;
using System.Collections;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Alnotor.Reporting
{
	/// <summary>
	/// Interaction logic for ReportTemplateLookupButton.xaml
	/// </summary>
	public partial class ReportTemplateLookupButton : UserControl
	{
		public ReportTemplateLookupButton()
		{
			InitializeComponent();
			items.CollectionChanged += new NotifyCollectionChangedEventHandler(items_CollectionChanged);
			// The menu is opened from code in arrowButton_Checked, so its placement target is set
			// here to make it appear next to the arrow button.
			arrowButton.ContextMenu.PlacementTarget = arrowButton;
		}

		private void items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if ((e.NewItems != null) && !DesignerProperties.GetIsInDesignMode(this))
			{
				foreach (object item in e.NewItems)
				{
					DataTemplate template = FindResource("ReportItemTemplate") as DataTemplate;

					object control = template.LoadContent();
					MenuItem menuItem = (control as MenuItem);
					// Plain strings are wrapped in a FlowDocumentReportTemplateDescriptor, and any
					// other object becomes the menu item's data context as it is. Because each
					// item goes to index 0, items a, b, c appear as c, b, a above any entries
					// already in the menu.
					if (item is string)
						menuItem.DataContext = new FlowDocumentReportTemplateDescriptor(item as string);
					else
						menuItem.DataContext = item;
					this.arrowButton.ContextMenu.Items.Insert(0, menuItem);
				}
			}
		}

		public static DependencyProperty DefaultCommandProperty =
			DependencyProperty.Register("DefaultCommand", typeof(ICommand), typeof(ReportTemplateLookupButton),
				new FrameworkPropertyMetadata(ApplicationCommands.Print));

		public ICommand DefaultCommand
		{
			get { return GetValue(DefaultCommandProperty) as ICommand; }
			set { SetValue(DefaultCommandProperty, value); }
		}

		ObservableCollection<object> items = new ObservableCollection<object>();

		public ObservableCollection<object> Items
		{
			get { return items; }
		}


		public static DependencyProperty ItemsSourceProperty =
			DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ReportTemplateLookupButton),
				new FrameworkPropertyMetadata(null, ReportTemplateLookupButton.OnItemsSourceChanged));

		public IEnumerable ItemsSource
		{
			get { return GetValue(ItemsSourceProperty) as IEnumerable; }
			set { SetValue(ItemsSourceProperty, value); }
		}

		private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as ReportTemplateLookupButton).OnItemsSourceChanged();
		}

		protected virtual void OnItemsSourceChanged()
		{
			// This assumes the generated entries are the first items.Count menu items, which holds
			// while they are only inserted at index 0. Other menu entries are left in place.
			if (!DesignerProperties.GetIsInDesignMode(this))
				for (int i = 0; i < items.Count; i++)
					this.arrowButton.ContextMenu.Items.RemoveAt(0);
			items.Clear();
			if (ItemsSource != null)
				foreach (object item in ItemsSource)
					items.Add(item);
		}

		private void MenuItem_Click(object sender, RoutedEventArgs e)
		{
			// Opens a new, empty template through the Open command, targeting the application's
			// main window.
			FlowDocumentReportTemplate template = new FlowDocumentReportTemplate();
			ApplicationCommands.Open.Execute(template, Application.Current.MainWindow);
		}

		private void EditReportTemplate_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		private void EditReportTemplate_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			ApplicationCommands.Open.Execute(e.Parameter, this);
		}

		private void arrowButton_Checked(object sender, RoutedEventArgs e)
		{
			arrowButton.ContextMenu.IsOpen = true;
		}

		private void ContextMenu_Closed(object sender, RoutedEventArgs e)
		{
			arrowButton.IsChecked = false;
		}
	}
}
