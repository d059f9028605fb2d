using System.Windows.Controls;
using System.Windows.Input;
using Alnotor.StockTaking;

namespace Alnotor.EasyWarehouse
{
    /// <summary>
    /// The tab of the label templates: the XAML templates found under the templates folder; a double click opens
    /// the template in its own tab.
    /// </summary>
    public class DocumentXamlTemplatesBrowser : ListBox
    {
        public DocumentXamlTemplatesBrowser()
        {
            ItemsSource = App.Labels;
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (SelectedItem != null)
                MainWindow.Open(SelectedItem);
        }
    }
}
