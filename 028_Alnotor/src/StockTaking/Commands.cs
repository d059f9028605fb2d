/*
 * Declares one shared routed command that menus, buttons and key bindings can bind to.
 */
using Alnotor.Eaf;
using System.Windows;
using System.Windows.Input;

namespace Alnotor.StockTaking
{
    public static class Commands
    {
        /// <summary>
        /// Its display text and the name "NoFilter" are fixed here; Application is registered as
        /// the owner type.
        /// </summary>
        public static RoutedUICommand NoFilterCommand = new RoutedUICommand("Без фильтра", "NoFilter", typeof(Application));
    }
}
