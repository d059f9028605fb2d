using System.Windows.Forms;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// "Генератор" ListItem-ов для ListBox.
    /// </summary>
    public class ListItemCreator
    {
        public ListItemCreator() { }

        private ListBox hostListBox = null;
        internal void SetHostListBox(ListBox hostListBox)
        {
            this.hostListBox = hostListBox;
        }

        /// <summary>
        /// Назначенный ListBox, показывающий данные.
        /// </summary>
        public ListBox HostListBox
        {
            get
            {
                return this.hostListBox;
            }
        }

        /// <summary>
        /// Создает ListItem для назначенного ListBox-а на основании элемента коллекции (ListBox.HostedItems)
        /// </summary>
        /// <param name="item">элемент из коллекции (ListBox.HostedItems)</param>
        /// <returns>созданный ListItem</returns>
        public virtual ListItem CreateListItem(object item)
        {
            ListItem listItem;
            
            // A null source item is shown as "(null)" and its tag is null.
            if (item == null)
                listItem = new ListItem("(null)", item);
            else if (item is string)
                listItem = new ListItem(item as string);
            else
                listItem = new ListItem(item.ToString(), item);

            // Binding the host here matters because PaintItem throws when the item has no host
            // list.
            listItem.SetHostListBox(hostListBox);

            return listItem;
        }
    }
}
