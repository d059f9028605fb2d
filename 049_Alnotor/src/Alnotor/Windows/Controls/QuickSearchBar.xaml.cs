/*
 * Search bar that sends its text box contents, as the parameter of ApplicationCommands.Find, to
 * SearchTarget on each text change and on Enter. It records in the read-only NothingIsFound
 * property whether that search came up empty. The find-next handlers allow running only while
 * there is text and the last search found something, and running them repeats the search. The
 * SetColumnSearch and SetSheetSearch handlers switch IsSheetSearch, and each is enabled only when
 * it would change the flag. The close button hides the bar and raises Hide.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Alnotor.Windows.Controls
{
	public partial class QuickSearchBar : UserControl
	{
		#region Binding properies

		// QQQ #960
		private static DependencyPropertyKey NothingIsFoundPropertyKey = DependencyProperty.RegisterReadOnly("NothingIsFound", typeof(bool), typeof(QuickSearchBar), new FrameworkPropertyMetadata(false));
		/// <summary>
		/// Set only inside ExecuteFind, through the private key. It is true when Find cannot
		/// execute, or when Find ran with non-empty text on a target whose ICommandFeedback answer
		/// is anything other than true.
		/// </summary>
		public bool NothingIsFound
		{
			get { return (bool)GetValue(NothingIsFoundPropertyKey.DependencyProperty); } 
		}

		private EventHandler hide;
		public event EventHandler Hide
		{
			add { hide += value; }
			remove { hide -= value; }
		}

		private IInputElement searchTarget;
		public IInputElement SearchTarget
		{
			get
			{
				return searchTarget;
			}
			set 
			{
				if (searchTarget != value)
				{
					searchTarget = value;
				}
			}
		}
		#endregion

		public QuickSearchBar()
		{
			InitializeComponent();

			// DataContext points at the control itself, so XAML bindings can reach NothingIsFound
			// directly.
			this.DataContext = this;
		}

		/// <summary>
		/// Hides the inherited Focus, which returns bool, and moves focus to the inner text box
		/// with its text selected so typing replaces it.
		/// </summary>
		public void Focus()
		{
			searchStringBox.Focus();
			searchStringBox.SelectAll();
		}

		private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
		{	
			ExecuteFind();
		}

		private void searchStringBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Enter && !e.IsRepeat)
			{
				e.Handled = true; // In order not to let the execution go further, if the text has not be changed and the command not executed
				ExecuteFind();
			}
		}

		/// <summary>
		///	Envokes the "Find" command with selected flags. Being invoked by Enter or by any letter typed in
		/// </summary>
		private bool ExecuteFind()
		{
			bool result;
			if (ApplicationCommands.Find.CanExecute(searchStringBox.Text, searchTarget))
			{
				ApplicationCommands.Find.Execute(searchStringBox.Text, searchTarget);
				if (searchTarget is ICommandFeedback)
					result = (searchTarget as ICommandFeedback).WasExecutedOK(ApplicationCommands.Find) != true;
				else
					result = false;
				// Once Find has run, an empty search string never counts as nothing found, so
				// clearing the box resets the flag.
				if (searchStringBox.Text.IsEmptyOrNull())
					result = false;
			}
			else
				result = true;

			// QQQ #960
			this.SetValue(NothingIsFoundPropertyKey, result);
			return result;
		}
		
		private void closeButton_Click(object sender, RoutedEventArgs e)
		{
				// Hidden rather than Collapsed keeps the bar's layout space reserved.
				this.Visibility = Visibility.Hidden;
				if (hide != null)
					hide(this,	EventArgs.Empty);
		}

		private void FindNext_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Stays disabled after an unsuccessful search until a text change produces a
			// successful one.
			e.CanExecute = !searchStringBox.Text.IsEmptyOrNull() && !NothingIsFound;// QQQ #960
		}
		private void FindNext_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			// The event is marked handled only when nothing was found.
			e.Handled = ExecuteFind();
		}

		public static RoutedUICommand SetColumnSearchCommand
		{
			get { return setColumnSearchCommand; }
		}
		public static RoutedUICommand SetSheetSearchCommand
		{
			get { return setSheetSearchCommand; }
		}

		private static RoutedUICommand setColumnSearchCommand = new Alnotor.Windows.Input.RoutedUICommandEx("В колонке", "SetColumnSearch", typeof(QuickSearchBar));
		private static RoutedUICommand setSheetSearchCommand = new Alnotor.Windows.Input.RoutedUICommandEx("В таблице", "SetSheetSearch", typeof(QuickSearchBar));

		private bool isSheetSearch;
		public bool IsSheetSearch
		{
			get { return isSheetSearch; }
			set { isSheetSearch = value;}
		}
		/// <summary>
		/// Both scope handlers mark their routed events handled, so outer handlers never see them.
		/// </summary>
		private void SetColumnSearch_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = this.IsSheetSearch;
			e.Handled = true;
		}
		private void SetSheetSearch_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = !this.IsSheetSearch;
			e.Handled = true;
		}
		private void SetColumnSearch_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			e.Handled = true;
			this.IsSheetSearch = false;
		}
		private void SetSheetSearch_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			e.Handled = true;
			this.IsSheetSearch = true;
		}
	}
}
