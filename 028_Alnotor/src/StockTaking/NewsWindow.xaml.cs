/*
 * Builds a dialog whose browser loads Help\News.htm from the application's base directory during
 * construction. Any navigation error is swallowed, so the window still opens with an empty
 * browser.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.IO;

namespace Alnotor.StockTaking
{
    /// <summary>
    /// Логика взаимодействия для NewsWindow.xaml
    /// </summary>
    public partial class NewsWindow : Window
    {
        public NewsWindow()
        {
            InitializeComponent();

            string currdir = AppDomain.CurrentDomain.BaseDirectory;
            string helpdir = System.IO.Path.Combine(currdir, "Help\\News.htm");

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
