/*
 * A property grid drop-down editor that lists choices in a ListBox and returns the one picked.
 * EditValue clears the shared list, lets FillListBox add items and size the list, and shows it
 * through the editor service. It returns GetSelectedValue only if an item was clicked or chosen by
 * keyboard; otherwise the incoming value comes back. Subclasses add items in FillListBox and can
 * wrap values in ListItem, so the list shows a caption while the editor returns its Tag.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Alnotor.GlyphDesigner
{
    public class ListTypeEditor : UITypeEditor
    {
        #region Fields

        /// <summary>
        /// A single ListBox per editor instance, cleared and refilled on every EditValue call.
        /// </summary>
        protected ListBox lb;
        /// <summary>
        /// Kept from EditValue so that lb_Click can close the drop-down.
        /// </summary>
        protected IWindowsFormsEditorService edSvc;
        protected int maxListHeight = 200;
        private bool itemClicked;

        #endregion

        #region EditorListBox

        public class EditorListBox : ListBox
        {
            #region public methods

            /// <summary>
            /// Selects the item under the pointer as it moves. IndexFromPoint yields a negative
            /// index over empty space, and the range check skips that case.
            /// </summary>
            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                var index = IndexFromPoint(e.X, e.Y);
                if (index >= 0 && index < Items.Count)
                {
                    SelectedIndex = index;
                }
            }

            #endregion
        }

        #endregion

        #region ListItem

        public class ListItem
        {
            #region Constructors

            public ListItem(string caption, object tag)
            {
                this.caption = caption;
                this.tag = tag;
            }

            #endregion

            #region Fields

            private string caption;
            private object tag;

            #endregion

            #region public methods

            public string Caption
            {
                get { return caption; }
            }

            public object Tag
            {
                get { return tag; }
            }

            /// <summary>
            /// The ListBox shows this caption for the item.
            /// </summary>
            public override string ToString()
            {
                return caption;
            }

            #endregion
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ListTypeEditor"/> class.
        /// </summary>
        public ListTypeEditor()
        {
            lb = new EditorListBox();
            lb.Size = new System.Drawing.Size(200, 150);
            lb.KeyDown += lb_KeyDown;
        }

        #endregion

        #region protected methods

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Displays the UI for value selection.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Access the Property Browser's UI display service.
            edSvc = (IWindowsFormsEditorService) provider.GetService(typeof(IWindowsFormsEditorService));

            if (edSvc != null)
            {
                lb.Items.Clear();
                FillListBox(context, provider, value);
                if (lb.Items.Count > 0)
                {
                    lb.Click += lb_Click;
                    itemClicked = false;
                    // DropDownControl returns once the drop-down closes, either through lb_Click
                    // or by being dismissed. itemClicked was reset just before, so a pick from an
                    // earlier drop-down does not count.
                    edSvc.DropDownControl(lb);

                    if (itemClicked && lb.SelectedItem != null)
                    {
                        return GetSelectedValue();
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// Filling of the list box
        /// </summary>
        /// <remarks>
        /// Can be ovridden to change listbox size and add more items to list
        /// </remarks>
        protected virtual void FillListBox(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (lb.Items.Count == 0)
            {
                lb.Height = 0;
                return;
            }

            // Height is ItemHeight times the item count plus one, capped at maxListHeight: with
            // ItemHeight 13, 5 items give 78 and 20 items give 273, which is capped to 200.
            int height = lb.ItemHeight * (lb.Items.Count + 1);
            lb.Height = (height > maxListHeight) ? maxListHeight : height;
        }

        /// <summary>
        /// Retreives selected value from list box
        /// </summary>
        /// <remarks>
        /// Can be overriden to customize return value in case of ListItem
        /// </remarks>
        protected virtual object GetSelectedValue()
        {
            // A ListItem yields its Tag; any other item is returned as it is.
            if (lb.SelectedItem != null
                && lb.SelectedItem is ListItem)
            {
                return ((ListItem)lb.SelectedItem).Tag;
            }
            else
            {
                return lb.SelectedItem;
            }
        }

        private void lb_Click(object sender, EventArgs e)
        {
            // The handler removes itself after a click, and EditValue adds it again before each
            // drop-down.
            itemClicked = true;
            edSvc.CloseDropDown();
            lb.Click -= lb_Click;
        }

        private void lb_KeyDown(object sender, KeyEventArgs e)
        {
            // An item chosen with the keys is kept as a clicked one; Escape keeps the original value.
            itemClicked = e.KeyCode != Keys.Escape;
        }

        #endregion
    }

}
