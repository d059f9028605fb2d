/*
 * Control that shows a ValidationResult with its list of broken rules and opens its expander
 * whenever a result that has rules becomes its data context. Double-clicking a rule raises
 * ErrorSelected with that rule, and a button toggles the list between visible and collapsed.
 */
using System.Windows;
using System.Windows.Controls;
using Alnotor.Eaf;
using ValidationResult = Alnotor.Eaf.ValidationResult;
using System.Windows.Input;

namespace Alnotor.Windows.Controls
{
	public partial class ValidationResultControl : UserControl
	{
		public ValidationResultControl()
		{
			InitializeComponent();			
			// This assignment already passes through OnDataContextChanged, because the static
			// constructor registers the metadata override before any instance exists.
			DataContext = new ValidationResult(this);
		}

		static ValidationResultControl()
		{
			DataContextProperty.OverrideMetadata(typeof(ValidationResultControl),
				new FrameworkPropertyMetadata(null, OnDataContextChanged));
		}

		private static void OnDataContextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			(obj as ValidationResultControl).OnDataContextChanged();
		}

		protected virtual void OnDataContextChanged()
		{
			// Reads the current DataContext rather than the event args. This code only opens the
			// expander and never collapses it.
			if (DataContext is ValidationResult)
			{
				ValidationResult validationResult = DataContext as ValidationResult;
				if (validationResult.HaveRules)
					expander.IsExpanded = true;
			}
		}

		private void rulesList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			BrokenRule rule = rulesList.SelectedItem as BrokenRule;
			if (rule != null && ErrorSelected != null)
				ErrorSelected(this, new ValidationControlEventArgs(rule));
		}

		public event ValidationControlEventHandler ErrorSelected;

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			if (rulesList.Visibility == Visibility.Collapsed)
				rulesList.Visibility = Visibility.Visible;
			else
				rulesList.Visibility = Visibility.Collapsed;
		}
	}
	/// <summary>
	/// Event data carrying the single BrokenRule picked from the list.
	/// </summary>
	public class ValidationControlEventArgs
	{
		private BrokenRule brokenRule;

		public ValidationControlEventArgs(BrokenRule rule)
		{
			this.brokenRule = rule;
		}

		public BrokenRule BrokenRule
		{
			get { return brokenRule; }
		}
	}
}
