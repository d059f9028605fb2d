using System.Windows;
using Alnotor.StockTaking;

namespace Alnotor.EasyWarehouse
{
    /// <summary>
    /// The help window: a help page (a file under the Help folder beside the program) in the help control.
    /// </summary>
    public class HelpWindow : Window
    {
        public static void Open(string page)
        {
            new HelpWindow { Title = "Справка", Width = 800, Height = 600, Content = new HelpControl { Page = page } }.Show();
        }
    }
}
