/*
 * User control that links its data context to a DataScope and handles the save, cancel and close
 * commands over that scope. When DataContext changes, an old DomainObject leaves the scope and a
 * new one joins it. Save commits the scope found through ServerData, clearing view caches on
 * success or passing validation errors to content that implements IErrorShow. SaveAndClose, Cancel
 * and the No branch of Close end by raising ApplicationCommands.Close again from this control.
 */
using System.Windows;
using System.Windows.Controls;
using Alnotor.Eaf;
using ValidationResult = Alnotor.Eaf.ValidationResult;
using System;
using System.Windows.Input;

namespace Alnotor.Windows.Controls
{
	public partial class DataScopedControl : UserControl
	{
		private DataScope dataScope;
		public static DependencyProperty IsToolboxVisibleProperty;
		public static DependencyProperty ToolboxContentProperty;

		public DataScopedControl()
		{
			InitializeComponent();
			dataScope = new DataScope(this);
		}

		static DataScopedControl()
		{
			// The toolbox is visible by default; ToolboxContent has no default value and no change
			// callback.
			IsToolboxVisibleProperty = DependencyProperty.Register("IsToolboxVisible", typeof(bool),
				typeof(DataScopedControl), new FrameworkPropertyMetadata((bool)true));

			ToolboxContentProperty = DependencyProperty.Register("ToolboxContent", typeof(object),
				typeof(DataScopedControl), new FrameworkPropertyMetadata((PropertyChangedCallback)null));

			// Overriding DataContext metadata for this type is what sends every context change
			// into OnDataContextChanged.
			DataContextProperty.OverrideMetadata(typeof(DataScopedControl),
				new FrameworkPropertyMetadata(null, OnDataContextChanged));
		}

		private static void OnDataContextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			(obj as DataScopedControl).OnDataContextChanged(e);
		}

		protected virtual void OnDataContextChanged(DependencyPropertyChangedEventArgs e)
		{			
			// dataScope is still null while InitializeComponent runs in the constructor, so
			// context changes at that point are ignored.
			if (dataScope != null && e.OldValue is DomainObject)
				dataScope.RemoveObject(e.OldValue as DomainObject);
			if (dataScope != null && e.NewValue is DomainObject)
				dataScope.AddObject(e.NewValue as DomainObject);
		}

		public DataScope DataScope
		{
			get { return dataScope; }
		}

		public bool IsToolboxVisible
		{
			get { return (bool)GetValue(IsToolboxVisibleProperty); }
			set { SetValue(IsToolboxVisibleProperty, value); }
		}

		public object ToolboxContent
		{
			get { return GetValue(ToolboxContentProperty); }
			set { SetValue(ToolboxContentProperty, value); }
		}

		protected override void OnGotFocus(RoutedEventArgs e)
		{
			// Focus that lands on the control itself is passed on to its content when that content
			// can take input.
			if (Content is IInputElement)
				(Content as IInputElement).Focus();
			base.OnGotFocus(e);
		}

		private void Save_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = dataScope.HaveUncommittedChanges;
			e.Handled = true;
		}

		private void SaveClose_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			SaveAndClose();
			e.Handled = true;
		}

		private void Save_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			Save();
			e.Handled = true;
		}

		public void SaveAndClose()
		{
			bool saved = Save();
			// Closes only when Save returns true, so failed validation keeps the control open with
			// its errors shown.
			if (saved) ApplicationCommands.Close.Execute(null, this);
		}

		public bool Save()
		{
			try
			{
				this.Cursor = Cursors.Wait;
			
				if (BeginSaving != null) BeginSaving(this, EventArgs.Empty);

				DataScope thisScope = ServerData.GetScope(this);
				// With no scope there is nothing to commit, and this counts as a successful save.
				if (thisScope == null) return true;
				ValidationResult result = thisScope.TryCommit();
				if (result.IsValid)
				{
					DataAdapterViewCache.ClearCaches();
					return true;
				}
				else
				{
					if (this.Content is IErrorShow)
						(this.Content as IErrorShow).ShowErrors(result);					
					return false;
				}
			}
			finally
			{
				// Runs even when BeginSaving or the commit throws, so the wait cursor is always
				// reset.
				this.Cursor = null;
			}
		}

		public event EventHandler BeginSaving;

		private void Cancel_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = dataScope.HaveUncommittedChanges;
			e.Handled = true;
		}

		private void Cancel_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			// Changes are discarded before Close is raised.
			dataScope.Rollback();
			e.Handled = true;
			ApplicationCommands.Close.Execute(null, this);
		}

		private void Close_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			if (dataScope == null || !dataScope.HaveUnsavedChanges)
				return;
			
			e.CanExecute = true;
		}

		private void Close_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			if (dataScope != null && dataScope.HaveUnsavedChanges)
			{
				MessageBoxResult result = MessageBox.Show("Сохранить изменения перед закрытием?", "Сохранение", MessageBoxButton.YesNoCancel);
				// Cancel keeps the control open; No rolls back and then closes; Yes saves and
				// closes only if the save succeeds.
				if (result == MessageBoxResult.Cancel)
					return;
				else if (result == MessageBoxResult.No)
				{
					dataScope.Rollback();
					ApplicationCommands.Close.Execute(e.Parameter, this);
				}
				else if (result == MessageBoxResult.Yes)
				{
					SaveAndClose();
				}
			}
		}
	}
}
