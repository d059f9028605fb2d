/*
 * A WinForms user control that shows a scrolling list of log rows, each of which may be tied to an
 * action id, along with a read-only terminal field and a row of command buttons. AddLogRecord
 * appends a row, switching to the UI thread when it is called from another thread, and records the
 * row index against its action id in a hashtable. Selection changes use that map to enable the
 * go-to button. Go-to raises GotoAction, and the handler then reads SelectedItemActionId. Clear
 * empties the list and the map together, so the indices stay in step.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Alnotor.Warehouse;
using DevExpress.XtraEditors;


namespace Alnotor.Warehouse.Design
{
	internal class LogControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label logLabel;
		private System.Windows.Forms.Label terminalLabel;
		private DevExpress.XtraEditors.TextEdit terminalEdit;
		private DevExpress.XtraEditors.ListBoxControl _listBox; //List of strings
		private DevExpress.XtraEditors.BaseButton logDocumentChangesButton;
		private DevExpress.XtraEditors.BaseButton logSessionChangesButton;
		private DevExpress.XtraEditors.SimpleButton clearButton;
        private DevExpress.XtraEditors.SimpleButton goToActionButton;
        private DevExpress.XtraEditors.SimpleButton copyButton;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem copyItem;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Keys are int row indices and values are action id strings. Only rows added with a
		/// non-empty action id get an entry.
		/// </summary>
		Hashtable itemIndToActionId = new Hashtable();

        /// <summary>
        /// Each flag is flipped by its matching button, which shows red text while the flag is
        /// true.
        /// </summary>
        public bool IsLogDocumentChanges;
        public bool IsLogSessionChanges;

		public LogControl()
		{	
			InitializeComponent();
			this.terminalEdit.Visible = false;
			this.logLabel.Visible = false;
			this.terminalLabel.Visible = false;

			//to trigger "if (value==null || value==String.Empty) .." in set{} below
			this.Terminal = null;			
		}

		public string Terminal
		{
			get { return this.terminalEdit.Text; }
			set 
			{
				// The field never reads back empty, because null or empty is replaced by a
				// translated placeholder.
				if (value==null || value==String.Empty)
					value = MultiLang.TR.Translate("BLIWrA-1794", @"<there is no connection to the debugger on the terminal>"); 
				this.terminalEdit.Text = value;
			}
		}

		/// <summary>
		/// Returns false for null text or on any exception, and true once the row is shown.
		/// </summary>
		public bool AddLogRecord(string actionId, string text)
		{
			try
			{
				if (text==null) return false;

				// Invoke blocks until the UI thread has run this same method, then passes back its
				// result.
				if (this._listBox.InvokeRequired)
				{
					//При вызове из потока-источника приёма логов эта функция и обработчики событий внутри вызываются уже из интерфейсного потока.
					return (bool)this._listBox.Invoke(new Func<string, string, bool>(AddLogRecord), actionId, text);
				}

				// Add returns the new row's index, which is used both to scroll to the row and as
				// the map key. For example, the third row added gets index 2.
				int index = this._listBox.Items.Add(text);
				this._listBox.MakeItemVisible(index);

				if (!string.IsNullOrEmpty(actionId))
					itemIndToActionId[index] = actionId;

				return true;
			}
			catch
			{
				return false;
			}
		}


		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.logLabel = new System.Windows.Forms.Label();
            this.terminalLabel = new System.Windows.Forms.Label();
            this.terminalEdit = new DevExpress.XtraEditors.TextEdit();
            _listBox = new DevExpress.XtraEditors.ListBoxControl();
            this.logDocumentChangesButton = new DevExpress.XtraEditors.SimpleButton();
            this.logSessionChangesButton = new DevExpress.XtraEditors.SimpleButton();
            this.clearButton = new DevExpress.XtraEditors.SimpleButton();
            this.goToActionButton = new DevExpress.XtraEditors.SimpleButton();
            this.copyButton = new DevExpress.XtraEditors.SimpleButton();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.copyItem = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.terminalEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_listBox)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.logLabel.Location = new System.Drawing.Point(8, 40);
            this.logLabel.Name = "label1";
            this.logLabel.Size = new System.Drawing.Size(32, 16);
            this.logLabel.TabIndex = 1;
            this.logLabel.Text = MultiLang.TR.Translate("BLIKdQ-1490", "Log:");
            // 
            // label2
            // 
            this.terminalLabel.Location = new System.Drawing.Point(8, 8);
            this.terminalLabel.Name = "label2";
            this.terminalLabel.Size = new System.Drawing.Size(64, 16);
            this.terminalLabel.TabIndex = 2;
            this.terminalLabel.Text = MultiLang.TR.Translate("BLIKdQ-1491", "Terminal:");
            // 
            // terminalEdit
            // 
            this.terminalEdit.EditValue = "";
            this.terminalEdit.Location = new System.Drawing.Point(72, 6);
            this.terminalEdit.Name = "terminalEdit";
            this.terminalEdit.Properties.ReadOnly = true;
            this.terminalEdit.Size = new System.Drawing.Size(350, 20);
            this.terminalEdit.TabIndex = 3;
            this.terminalEdit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // 
            // logSessionChangesButton
            // 
            this.logSessionChangesButton.Enabled = true;
            this.logSessionChangesButton.Location = new System.Drawing.Point(0, 30);
            this.logSessionChangesButton.Name = "logSessionChangesButton";
            this.logSessionChangesButton.Size = new System.Drawing.Size(100, 24);
            this.logSessionChangesButton.TabIndex = 5;
            this.logSessionChangesButton.Text = MultiLang.TR.Translate("BLIKdQ-1493", "Session Changes");
            this.logSessionChangesButton.Click += new System.EventHandler(this.logSessionChangesButton_Click);
            this.logSessionChangesButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // 
            // logDocumentChangesButton
            // 
            this.logDocumentChangesButton.Enabled = true;
            this.logDocumentChangesButton.Location = new System.Drawing.Point(101, 30);
            this.logDocumentChangesButton.Name = "logDocumentChangesButton";
            this.logDocumentChangesButton.Size = new System.Drawing.Size(120, 24);
            this.logDocumentChangesButton.TabIndex = 5;
            this.logDocumentChangesButton.Text = MultiLang.TR.Translate("BLIKdQ-1492", "Document changes");
            this.logDocumentChangesButton.Click += new System.EventHandler(this.logDocumentChangesButton_Click);
            this.logDocumentChangesButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // 
            // clearButton
            // 
            this.clearButton.Enabled = true;
            this.clearButton.Location = new System.Drawing.Point(222, 30);
            this.clearButton.Name = "clearButton";
            this.clearButton.Size = new System.Drawing.Size(75, 24);
            this.clearButton.TabIndex = 5;
            this.clearButton.Text = MultiLang.TR.Translate("BLIKdQ-1494", "Clear");
            this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
            this.clearButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // 
            // copyButton
            // 
            this.copyButton.Enabled = false;
            this.copyButton.Location = new System.Drawing.Point(298, 30);
            this.copyButton.Name = "copyButton";
            this.copyButton.Size = new System.Drawing.Size(75, 24);
            this.copyButton.TabIndex = 6;
            this.copyButton.Text = MultiLang.TR.Translate("BLIKZw-1375", "Copy");
            this.copyButton.Click += new System.EventHandler(this.copyButton_Click);
            this.copyButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // 
            // goToActionButton
            // 
            this.goToActionButton.Enabled = false;
            this.goToActionButton.Location = new System.Drawing.Point(374, 30);
            this.goToActionButton.Name = "goToActionButton";
            this.goToActionButton.Size = new System.Drawing.Size(75, 24);
            this.goToActionButton.TabIndex = 5;
            this.goToActionButton.Text = MultiLang.TR.Translate("BLIKdQ-1495", "Go over");
            this.goToActionButton.Click += new System.EventHandler(this.goToActionButton_Click);
            this.goToActionButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // 
            // listBoxControl1
            // 
            _listBox.ContextMenu = this.contextMenu1;
            _listBox.ItemHeight = 16;
            _listBox.Location = new System.Drawing.Point(0, 56);
            _listBox.Name = "logListBoxControl";
            _listBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            _listBox.Size = new System.Drawing.Size(450, 288);
            _listBox.TabIndex = 4;
            _listBox.DoubleClick += new System.EventHandler(this.logListBoxControl_DoubleClick);
            _listBox.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.logListBoxControl_MeasureItem);
            _listBox.SelectedIndexChanged += new System.EventHandler(this.logListBoxControl_SelectedIndexChanged);
            _listBox.KeyDown += new System.Windows.Forms.KeyEventHandler( this.logListBoxControl_KeyDown );
            _listBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.copyItem});
            // 
            // copyItem
            // 
            this.copyItem.Enabled = false;
            this.copyItem.Index = 0;
            this.copyItem.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.copyItem.Text = MultiLang.TR.Translate("BLIKZw-1375", "Copy");
            this.copyItem.Click += new System.EventHandler(this.copyItem_Click);
            // 
            // LogControl
            // 
            this.Controls.Add(this.logDocumentChangesButton);
            this.Controls.Add(this.logSessionChangesButton);
            this.Controls.Add(this.clearButton);
            this.Controls.Add(this.copyButton);
            this.Controls.Add(this.goToActionButton);
            this.Controls.Add(_listBox);
            this.Controls.Add(this.terminalEdit);
            this.Name = "LogControl";
            this.Size = new System.Drawing.Size(450, 344);
            ((System.ComponentModel.ISupportInitialize)(this.terminalEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_listBox)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		#region Public events

		/// <summary>
		/// Raised to go to the action recorded for the currently selected log row
		/// </summary>
		public event EventHandler GotoAction;
		/// <summary>
		/// Subscribers get empty args, so they must read SelectedItemActionId to learn which action
		/// is meant.
		/// </summary>
		private void GoToSelectedRecordAction()
		{
			if (GotoAction!=null) GotoAction(this, EventArgs.Empty);
		}

		#endregion

		#region Control's inner event handlers

		/// <summary>
		/// Returns null when nothing is selected, since index -1 is never a key, or when the
		/// selected row had no action id. Only SelectedIndex is consulted.
		/// </summary>
		public string SelectedItemActionId
		{
			get 
			{ 
				if (!itemIndToActionId.ContainsKey(this._listBox.SelectedIndex)) 
					return null;
				
				return itemIndToActionId[this._listBox.SelectedIndex] as string;
			}
		}


		private void logDocumentChangesButton_Click(object sender, EventArgs e)
		{
			// Toggles the flag and colours the button red while it is on, black while it is off.
			this.IsLogDocumentChanges = !IsLogDocumentChanges;
			if (this.IsLogDocumentChanges) this.logDocumentChangesButton.ForeColor = Color.Red;
			    else this.logDocumentChangesButton.ForeColor = Color.Black;
		}

		private void logSessionChangesButton_Click(object sender, EventArgs e)
		{
			this.IsLogSessionChanges = !IsLogSessionChanges;
            if (this.IsLogSessionChanges) this.logSessionChangesButton.ForeColor = Color.Red;
			  else this.logSessionChangesButton.ForeColor = Color.Black;
		}

		private void clearButton_Click(object sender, EventArgs e)
		{
			// Both collections are cleared together so that stale indices cannot attach old action
			// ids to rows added later.
			this.itemIndToActionId.Clear();
			this._listBox.Items.Clear();
		}

		private void goToActionButton_Click(object sender, EventArgs e)
		{
			GoToSelectedRecordAction();
		}

		private void logListBoxControl_DoubleClick(object sender, System.EventArgs e)
		{
			GoToSelectedRecordAction();
		}

		private void logListBoxControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Copy is enabled for any selection, while go-to is enabled only when the selected row
			// has an action id.
			if (_listBox.SelectedIndices.Count>0)
			{
				copyButton.Enabled = true;
				copyItem.Enabled = true;
			}
			else
			{
				copyButton.Enabled = false;
				copyItem.Enabled = false;
			}

			if (itemIndToActionId.ContainsKey(this._listBox.SelectedIndex))
			{
				goToActionButton.Enabled = true;
			} else {
				goToActionButton.Enabled = false;
			}
		}

		private void logListBoxControl_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
		{
			try
			{
                // Sets each row's height to its measured text height, so multi-line text gets a
                // taller row. Any exception leaves the default height.
                if (this._listBox.Items.Count==0) return;

                string s = this._listBox.Items[e.Index].ToString();
				SizeF sizef = e.Graphics.MeasureString(s, this._listBox.Font);
				e.ItemHeight = sizef.ToSize().Height;
			}
			catch
			{
				return;
			}
		}

		private void Copy()
		{
			string text = "";
			// Selected rows are joined in SelectedIndices order.
			foreach (int index in _listBox.SelectedIndices)
			{
				string s = this._listBox.Items[index].ToString();
				text += s;
			}
			// Both the copy button and the context-menu item, which carries the Ctrl+C shortcut,
			// end up here.
			System.Windows.Forms.Clipboard.SetDataObject(text);
		}

		private void copyButton_Click(object sender, System.EventArgs e)
		{
			Copy();
		}

		private void logListBoxControl_KeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
		{
		}

		private void copyItem_Click(object sender, System.EventArgs e)
		{
			Copy();
		}

		#endregion

	}	//public class LogControl
}	//namespace Alnotor.Warehouse.Design
