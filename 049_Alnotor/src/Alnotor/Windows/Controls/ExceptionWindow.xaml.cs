/*
 * A modal window that shows an exception. The exception is set as DataContext, and the
 * property-change override turns it into two read-only dependency properties: the exception type's
 * short name and a details string. One button toggles the details block, switching its caption
 * between two resource strings; the other closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Alnotor.Windows.Controls
{
    public partial class ExceptionWindow : Window
    {
        public ExceptionWindow()
        {
            InitializeComponent();
        }

        public ExceptionWindow(Exception e)
        {
            InitializeComponent();
            DataContext = e;
        }

        /// <summary>
        /// ShowDialog blocks the caller until the window is closed.
        /// </summary>
        public static void Show(Exception exc)
        {
            var wnd = new ExceptionWindow(exc);
            wnd.ShowDialog();
        }

        /// <summary>
        /// Registered read-only, so only this class can write the values, through the keys; the
        /// public getters read through each key's DependencyProperty.
        /// </summary>
        static DependencyPropertyKey ExceptionNamePropertyKey = DependencyProperty.RegisterReadOnly("ExceptionName", typeof(string), typeof(ExceptionWindow), new FrameworkPropertyMetadata(null));
        static DependencyPropertyKey ExceptionDetailsPropertyKey = DependencyProperty.RegisterReadOnly("ExceptionDetails", typeof(string), typeof(ExceptionWindow), new FrameworkPropertyMetadata(null));

        public string ExceptionName
        {
            get { return GetValue(ExceptionNamePropertyKey.DependencyProperty) as string; }
        }

        public string ExceptionDetails
        {
            get { return GetValue(ExceptionDetailsPropertyKey.DependencyProperty) as string; }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // A DataContext that is not an Exception leaves the previously shown name and details
            // unchanged.
            if (e.Property == FrameworkElement.DataContextProperty && e.NewValue is Exception)
            {
                // GetType().Name has no namespace, so an InvalidOperationException shows as
                // "InvalidOperationException".
                SetValue(ExceptionNamePropertyKey, ((Exception)e.NewValue).GetType().Name);
                SetValue(ExceptionDetailsPropertyKey, (e.NewValue as Exception).GetDetails());
            }
            // The base call keeps normal property-change processing running for every property,
            // including DataContext.
            base.OnPropertyChanged(e);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (detailsBlock.Visibility == Visibility.Visible)
            {
                detailsBlock.Visibility = Visibility.Collapsed;
                // The caption describes the next action, so collapsing the details offers
                // "expand".
                detailsButton.Content = FindResource("ExpandCommandText");
            }
            else
            {
                detailsBlock.Visibility = Visibility.Visible;
                detailsButton.Content = FindResource("CollapseCommandText");
            }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
