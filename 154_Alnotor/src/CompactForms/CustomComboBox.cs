using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// The inplace combo box of the WinForms client (written from its callers, InplaceComboBoxContext and
    /// InplaceEditContext): a text box whose typing filters a drop list (ListBoxCtrl, filled by OnFilterList) shown
    /// under it; choosing a row writes the row's value (ItemValueTemplate over the row's object as "Item") into the
    /// box, keeps the object in the session variable SelectedValueObjectName and goes to OnSelectedDirection.
    /// </summary>
    public class CustomComboBox : TextBox
    {
        public delegate void FilterListEventHandler(CustomComboBox sender);

        private readonly ListBox listBox = new ListBox();

        public CustomComboBox()
        {
            VisibleItemsCount = 5;
            listBox.Visible = false;
            listBox.ItemClick += (sender, e) => SelectItem(listBox.SelectedItem);
        }

        public FilterListEventHandler OnFilterList;

        public ListBox ListBoxCtrl
        {
            get { return listBox; }
        }

        public HorizontalAlignment HorizAlign
        {
            get { return TextAlign; }
            set { TextAlign = value; }
        }

        public string OnSelectedDirection { get; set; }

        public string SelectedValueObjectName { get; set; }

        public string ItemValueTemplate { get; set; }

        public int VisibleItemsCount { get; set; }

        public int DropPositionDeltaX { get; set; }

        public int DropPositionDeltaY { get; set; }

        /// <summary>
        /// Set while the text is written by the program: the list is then not filtered again.
        /// </summary>
        public bool IgnoreSetTextEvent { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (IgnoreSetTextEvent)
                return;
            if (OnFilterList != null)
                OnFilterList(this);
            ShowDropList();
        }

        private void ShowDropList()
        {
            System.Windows.Forms.Control host = Parent;
            if (host == null || listBox.Items.Count == 0 || !Focused)
            {
                listBox.Visible = false;
                return;
            }
            if (listBox.Parent != host)
                host.Controls.Add(listBox);
            int height = Height * Math.Min(VisibleItemsCount, listBox.Items.Count);
            listBox.Bounds = new Rectangle(Left + DropPositionDeltaX, Bottom + DropPositionDeltaY, Width, height);
            listBox.Visible = true;
            listBox.BringToFront();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (listBox.Visible && (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up))
            {
                int index = listBox.SelectedIndex + (e.KeyCode == Keys.Down ? 1 : -1);
                if (index >= 0 && index < listBox.Items.Count)
                    listBox.SelectedIndex = index;
                e.Handled = true;
                return;
            }
            if (listBox.Visible && e.KeyCode == Keys.Enter && listBox.SelectedItem != null)
            {
                SelectItem(listBox.SelectedItem);
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            if (!listBox.Focused)
                listBox.Visible = false;
        }

        private void SelectItem(ListItem item)
        {
            listBox.Visible = false;
            if (item == null)
                return;
            object value = string.IsNullOrEmpty(ItemValueTemplate) || TextMarkup.SessionUtils == null
                ? item.Tag
                : TextMarkup.SessionUtils.ExtractTemplate(ItemValueTemplate, new KeyValuePair<string, object>("Item", item.Tag));
            IgnoreSetTextEvent = true;
            Text = Convert.ToString(value);
            IgnoreSetTextEvent = false;
            if (!string.IsNullOrEmpty(SelectedValueObjectName) && TextMarkup.SessionUtils != null)
                TextMarkup.SessionUtils.SetVariable(SelectedValueObjectName, item.Tag);
            if (!string.IsNullOrEmpty(OnSelectedDirection) && TextMarkup.CoreUtils != null)
                TextMarkup.CoreUtils.GoToDirection(OnSelectedDirection);
        }
    }
}
