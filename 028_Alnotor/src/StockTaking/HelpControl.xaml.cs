/*
 * Shows a help page in an embedded browser whenever Page is set. The page is loaded from the Help
 * folder under the application's base directory. An empty name, a missing file or a navigation
 * error is silently ignored, and the browser then keeps whatever it showed before.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;

namespace Alnotor.StockTaking
{
    /// <summary>
    /// Логика взаимодействия для HelpControl.xaml
    /// </summary>
    public partial class HelpControl : UserControl
    {
        public HelpControl()
        {
            InitializeComponent();
        }

        private string page = "";

        public string Page
        {
            get { return page; }
            set
            {
                // The value is stored before any check, so Page reads back what was assigned even
                // when nothing was loaded.
                page = value;
                if (string.IsNullOrEmpty(page))
                {
                    return;
                }

                string currdir = AppDomain.CurrentDomain.BaseDirectory;
                // Page may include subfolders, e.g. "x\\a.htm" resolves to <base>\Help\x\a.htm.
                string helpdir = Path.Combine(currdir, "Help\\" + page);

                if (!File.Exists(helpdir))
                {
                    return;
                }

                try
                {
                    browser.Navigate(new Uri(helpdir));
                }
                catch
                {
                }
            }
        }
    }
}
