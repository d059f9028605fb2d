using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Alnotor.ZalvaVik.Desktop
{
    /// <summary>
    /// The base of the wizard's pages and forms: change notification for their bindings and a Loaded hook.
    /// Written from its callers.
    /// </summary>
    public class UserForm : UserControl, INotifyPropertyChanged
    {
        public UserForm()
        {
            Loaded += OnLoaded;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The header the wizard shows over the page.
        /// </summary>
        public virtual string PageTitle
        {
            get { return ""; }
        }
    }
}
