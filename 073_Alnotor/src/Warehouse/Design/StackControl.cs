/*
 * Debugger panel that lists the actions on the debugger's action stack and lets the user jump to
 * one. Initialize must be called with a debugger before the list fills. It reloads the list at
 * once and again on every BeginAction and FinishAction event. The Go button and a double-click
 * both send the selected action's Id to Debugger.GotoAction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Alnotor.Warehouse.Design
{
	internal class StackControl : UserControl
	{
        private ListBoxControl listBoxControl;
        private DevExpress.XtraEditors.SimpleButton goButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private Debugger debugger;


        /// <summary>
        /// List entry wrapping an action so the list box can show a readable label and return the
        /// action on selection.
        /// </summary>
        private class ActionListItem
        {
            internal Action action;

            public ActionListItem(Action action)
            {
                this.action = action;
            }

            /// <summary>
            /// Returns the action's Name if it has one, otherwise the DisplayName of its first
            /// DisplayTypeNameAttribute, otherwise the full type name.
            /// </summary>
            public override string ToString()
            {
                if (this.action.Name != null && this.action.Name != string.Empty)
                    return this.action.Name;

                object[] attrs = action.GetType().GetCustomAttributes(typeof(DisplayTypeNameAttribute), true);
                if (attrs == null || attrs.Length == 0)
                    return action.GetType().ToString();

                return (attrs[0] as DisplayTypeNameAttribute).DisplayName;
            }
        }

		public StackControl()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// The list is filled before the handlers are attached, and every later stack change
		/// rebuilds it.
		/// </summary>
		public void Initialize(Debugger debugger)
		{
			this.debugger = debugger;
			UpdateList();

			debugger.BeginAction += new EventHandler(debugger_BeginAction);
			debugger.FinishAction += new EventHandler(debugger_FinishAction);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.listBoxControl = new DevExpress.XtraEditors.ListBoxControl();
            this.goButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControl)).BeginInit();
            this.SuspendLayout();
            // 
            // listBoxControl
            // 
            this.listBoxControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxControl.ItemHeight = 16;
            this.listBoxControl.Location = new System.Drawing.Point(0, 24);
            this.listBoxControl.Name = "listBoxControl";
            this.listBoxControl.Size = new System.Drawing.Size(512, 320);
            this.listBoxControl.TabIndex = 0;
            this.listBoxControl.DoubleClick += new System.EventHandler(this.listBoxControl_DoubleClick);
            // 
            // goButton
            // 
            this.goButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.goButton.Location = new System.Drawing.Point(432, 0);
            this.goButton.Name = "goButton";
            this.goButton.Size = new System.Drawing.Size(75, 24);
            this.goButton.TabIndex = 1;
            this.goButton.Text = MultiLang.TR.Translate("BLIKdQ-1495", "Go over");
            this.goButton.Click += new System.EventHandler(this.goButton_Click);
            // 
            // StackControl
            // 
            this.Controls.Add(this.goButton);
            this.Controls.Add(this.listBoxControl);
            this.Name = "StackControl";
            this.Size = new System.Drawing.Size(512, 344);
            ((System.ComponentModel.ISupportInitialize)(this.listBoxControl)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Does nothing when no entry is selected.
		/// </summary>
		private void GotoSelectedAction()
		{
            ActionListItem item = this.listBoxControl.SelectedItem as ActionListItem;
			if(item == null)
				return;
			debugger.GotoAction(item.action.Id);
		}

        private void goButton_Click(object sender, EventArgs e)
        {
            GotoSelectedAction();
        }

        /// <summary>
        /// Rebuilds the list from scratch. It locks the stack while enumerating so the collection
        /// is not walked while another holder of that lock changes it.
        /// </summary>
        private void UpdateList()
        {
            try
            {
                this.listBoxControl.Items.Clear();
                lock(debugger.ActionStack)
                {
                    foreach(Action action in debugger.ActionStack)
                    {
                        ActionListItem item = new ActionListItem(action);
                        this.listBoxControl.Items.Add(item);
                    }
                }
            }
            catch
            {
                return;
            }
        }
		#region Handlers
		private void debugger_BeginAction(object sender, EventArgs e)
		{
			UpdateList();
		}

		private void debugger_FinishAction(object sender, EventArgs e)
		{
			UpdateList();
		}

        private void listBoxControl_DoubleClick(object sender, EventArgs e)
        {
            GotoSelectedAction();
        }
		#endregion
    }
}
