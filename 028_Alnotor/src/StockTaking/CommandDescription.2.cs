/*
 * Pairs an arbitrary sender object with a description string as a read-only holder. It also
 * declares one shared routed UI command, owned by the WPF Application type.
 */
using System.Windows.Input;

namespace Alnotor.StockTaking
{
    public class CommandDescription
    {
        private object sender;
        private string description;

        /// <summary>
        /// Both values are stored unchanged with no null checks, so either may be null.
        /// </summary>
        public CommandDescription(object sender, string description)
        {
            this.sender = sender;
            this.description = description;
        }

        public object Sender
        {
            get { return sender; }
        }
        public string Description
        {
            get { return description; }
        }

    }


    public static class Commands
    {
        /// <summary>
        /// Like any routed command, it runs only where a CommandBinding for it is registered on the
        /// element path.
        /// </summary>
        public static RoutedUICommand NoFilterCommand = new RoutedUICommand("Без фильтра", "NoFilter", typeof(System.Windows.Application));

    }
}
