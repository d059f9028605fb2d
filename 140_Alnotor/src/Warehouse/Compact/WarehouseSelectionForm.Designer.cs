using System;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Select warehouse form
	/// </summary>
	public class WarehouseSelectionForm : FormControl
	{
		//UI elements
		private ListBox warehouseListBox;
		private Alnotor.CompactForms.Button selectButton;
		private Alnotor.CompactForms.Button exitButton;
		private Alnotor.CompactForms.Label advLabel1;

        /// <summary>
        /// Design WarehouseSelectionForm
        /// </summary>
        public WarehouseSelectionForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills list of warehouse's
        /// </summary>
        public void FillItems()
        {
            warehouseListBox.Items.Clear();
            foreach (Warehouse w in MainApp.CurrentUser.GetWarehouses())
            {
                warehouseListBox.Items.Add(w);
                if (w.Id == MainApp.CurrentWarehouse.Id)
                {
                    warehouseListBox.SelectedIndex = (warehouseListBox.Items.Count - 1);
                }
            }
            if (warehouseListBox.SelectedIndex < 0)
            {
                warehouseListBox.SelectedIndex = 0;
            }
            warehouseListBox.Focus();
        }

        /// <summary>
        /// Disposing form components
        /// </summary>
        /// <param name="disposing">disposing flag</param>
        protected override void Dispose(bool disposing)
		{ 
			base.Dispose (disposing); 
		}

        /// <summary>
        /// Creates and setup form UI components.
        /// </summary>
		private void InitializeComponent()
		{ 
			this.warehouseListBox = new ListBox();
			this.selectButton = new Alnotor.CompactForms.Button();
			this.advLabel1 = new Alnotor.CompactForms.Label();
			this.exitButton = new Alnotor.CompactForms.Button();
			this.SuspendLayout();
			// 
			// warehouseListBox
			// 
			this.warehouseListBox.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			this.warehouseListBox.BackColor = global::System.Drawing.Color.White;
			this.warehouseListBox.DrawBorder = true;
			this.warehouseListBox.ForeColor = global::System.Drawing.Color.Black;
			this.warehouseListBox.Location = new global::System.Drawing.Point(4, 25);
			this.warehouseListBox.Name = "warehouseListBox";
			this.warehouseListBox.RecalcItems = false;
			this.warehouseListBox.SelectedIndex = -1;
			this.warehouseListBox.Size = new global::System.Drawing.Size(234, 216);
			this.warehouseListBox.TabIndex = 3;
			this.warehouseListBox.Text = "warehouseListBox";
			this.warehouseListBox.TextColor = global::System.Drawing.Color.Black;
			this.warehouseListBox.ItemClick += new System.EventHandler(warehouseListBox_ItemClick);
			// 
			// selectButton
			// 
			this.selectButton.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left;
			this.selectButton.DialogResult = global::System.Windows.Forms.DialogResult.None;
			this.selectButton.ForeColor = global::System.Drawing.Color.Black;
			this.selectButton.Location = new global::System.Drawing.Point(3, 247);
			this.selectButton.Name = "selectButton";
			this.selectButton.QuickKey = global::System.Windows.Forms.Keys.Enter;
			this.selectButton.Size = new System.Drawing.Size(116, 23);
			this.selectButton.TabIndex = 1;
            this.selectButton.Text = Alnotor.LR.Get("Select");
			this.selectButton.Click += new System.EventHandler(warehouseListBox_ItemClick);
			// 
			// advLabel1
			// 
			this.advLabel1.Anchor = global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			this.advLabel1.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.advLabel1.BorderColor = global::System.Drawing.Color.Transparent;
			this.advLabel1.Font = new global::System.Drawing.Font("Tahoma", 8.25F, global::System.Drawing.FontStyle.Bold);
			this.advLabel1.Location = new global::System.Drawing.Point(3, 3);
			this.advLabel1.Name = "advLabel1";
			this.advLabel1.Size = new global::System.Drawing.Size(235, 16);
			this.advLabel1.TabIndex = 0;
			this.advLabel1.Text = Alnotor.LR.Get("Select warehouse:");
			this.advLabel1.TextAlign = global::System.Drawing.ContentAlignment.TopLeft;
			// 
			// exitButton
			// 
			this.exitButton.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right;
			this.exitButton.DialogResult = global::System.Windows.Forms.DialogResult.None;
			this.exitButton.ForeColor = global::System.Drawing.Color.Black;
			this.exitButton.Location = new global::System.Drawing.Point(125, 247);
			this.exitButton.Name = "exitButton";
			this.exitButton.QuickKey = global::System.Windows.Forms.Keys.Enter;
			this.exitButton.Size = new System.Drawing.Size(113, 23);
			this.exitButton.TabIndex = 2;
            this.exitButton.Text = Alnotor.LR.Get("Cancel");
			this.exitButton.Click += new global::System.EventHandler(this.exitButton_Click);
			// 
			// WarehouseSelectionForm
			// 
			this.AutoScaleDimensions = new global::System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.Controls.Add(this.exitButton);
			this.Controls.Add(this.selectButton);
			this.Controls.Add(this.advLabel1);
			this.Controls.Add(this.warehouseListBox);
			this.Name = "WarehouseSelectionForm";
			this.Size = new global::System.Drawing.Size(240, 273);
			this.ResumeLayout(false);

		}

		protected override void ScaleControl(System.Drawing.SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);
		}

        /// <summary>
        /// Process keyboard keys events
        /// </summary>
        /// <param name="e">Key event arguments</param>
		public override void Form_KeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Enter || e.KeyCode == Alnotor.CompactForms.FormOptions.EnterKey)
			{
                if (warehouseListBox.SelectedItem == null)
                {
                    return;
                }

				if (warehouseListBox.SelectedItem.Tag is Warehouse)
				{
					MainApp.CurrentWarehouse = (warehouseListBox.SelectedItem.Tag as Warehouse);
				}
				FormStack.Session["whSelect"] = System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
			if (e.KeyCode == System.Windows.Forms.Keys.Escape || e.KeyData == Alnotor.CompactForms.FormOptions.EscapeKey)
			{
				if (MainApp.CurrentWarehouseWithNull == null) //Initial selection, must not have "cancel"
				{
					e.Handled = true;
					return;
				}
				else
				{
					FormStack.Session["whSelect"] = System.Windows.Forms.DialogResult.Cancel;
					this.Close();
				}
			}
		}

        /// <summary>
        /// Warehouse list item click and Select button click event handler
        /// </summary>
        /// <param name="sender">Control caused this event</param>
        /// <param name="e">Event parameters</param>
		private void warehouseListBox_ItemClick(object sender, System.EventArgs e)
		{
			if (warehouseListBox.SelectedItem.Tag is Warehouse)
			{
				MainApp.CurrentWarehouse = (warehouseListBox.SelectedItem.Tag as Warehouse);
			}
			FormStack.Session["whSelect"] = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

        /// <summary>
        /// Button Cancel click event handler
        /// </summary>
        /// <param name="sender">Control caused this event</param>
        /// <param name="e">Event parameters</param>
		private void exitButton_Click(object sender, System.EventArgs e)
		{
			FormStack.Session["whSelect"] = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}

        /// <summary>
        /// Control gets the focus
        /// </summary>
        /// <param name="e">Event parameters</param>
		protected override void OnGotFocus(System.EventArgs e)
		{
			base.OnGotFocus(e);
			warehouseListBox.Focus();
		}

        /// <summary>
        /// Closing form
        /// </summary>
		public override void Close()
		{
			ConnectionManager.Resume();
            base.Close();
		}

        /// <summary>
        /// Form show event handler. Fill content UI with actualy data
        /// </summary>
		public override void UpdateOnShow()
		{
			base.UpdateOnShow();
			ConnectionManager.Pause();
			FormStack.Session["whSelect"] = System.Windows.Forms.DialogResult.None;

			if (MainApp.CurrentUser.WarehouseIds.Count == 1)
			{
				MainApp.CurrentWarehouse = MainApp.CurrentUser.GetWarehouse(0);
				FormStack.Session["whSelect"] = System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
			else
			{
                if (String.IsNullOrEmpty(Environment.WarehouseSelectionText))
                {
                    advLabel1.Text = Alnotor.LR.Get("Select warehouse:");
                }
                else
                {
                    if (ActionSession.ActiveSession != null)
                        advLabel1.Text = (string)ActionSession.ActiveSession.ProcessTemplate(Environment.WarehouseSelectionText);
                    else
                        advLabel1.Text = Environment.WarehouseSelectionText;
                }

				this.FillItems();
				warehouseListBox.Focus();
			}
		}
	}
}
