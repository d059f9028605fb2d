/*
 * Shows a small fixed tool window that lists debugging devices as they connect and lets the user
 * pick one by double-clicking it. OnMsgConnect may arrive from another thread, so items are added
 * through AddItem, which marshals onto the list's UI thread; the chosen item is exposed through
 * Result once the dialog closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace Alnotor.Warehouse.Design
{
    public class ClientSelectForm : System.Windows.Forms.Form
    {
        ListBoxControl _listBox;

        public object Result
        {
            get
            {
                return _result;
            }
        }

        object _result;

        public ClientSelectForm()
        {
            Text = MultiLang.TR.Translate("BLIVuw-1753", "Debugging device");
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Size = new Size(320, 240);
            _listBox = new ListBoxControl();
            _listBox.BeginInit();
            _listBox.Location = new Point(0, 0);
            _listBox.Name = "_listBox";
            _listBox.Dock = DockStyle.Fill;
            _listBox.SelectionMode = SelectionMode.One;
            _listBox.DoubleClick += new EventHandler(_listBox_DoubleClick);
            _listBox.EndInit();
            this.Controls.Add(_listBox);
        }

        /// <summary>
        /// Result is set before DialogResult, so a modal dialog closes with Result already holding
        /// the clicked item; Result stays null if the form closes any other way.
        /// </summary>
        void _listBox_DoubleClick(object sender, EventArgs e)
        {
            _result = _listBox.SelectedItem;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Expects exactly two strings, the IP first and the device id second; any other count
        /// returns false and adds nothing. Parameters ("a", "b") add the item "b, a".
        /// </summary>
        public object OnMsgConnect(object[] objParams)
        {
            if (objParams.Length != 2)
                return false;
            string IP = (string)objParams[0];
            string deviceid = (string)objParams[1];

            AddItem(deviceid + ", " + IP);
            return true;
        }

        public void AddItem(object objItem)
        {
            // Invoke blocks until the UI thread has added the item.
            if (_listBox.InvokeRequired)
            {
                _listBox.Invoke(new System.Threading.ThreadStart(() => 
                {
                    _listBox.Items.Add(objItem);
                }));
            }
            else
            {
                _listBox.Items.Add(objItem);
            }
        }
    }
}
