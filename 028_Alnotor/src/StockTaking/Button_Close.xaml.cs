using System.Windows;
using System.Windows.Controls;

namespace Alnotor.StockTaking
{
    /// <summary>
    /// Логика взаимодействия для Button_Close.xaml
    /// </summary>
    public partial class Button_Close : Button
    {
        /// <summary>
        /// Size and the × glyph come from Button_Close.xaml; the tab header template supplies the
        /// command.
        /// </summary>
        public Button_Close()
        {
            InitializeComponent();
        }
    }
}
