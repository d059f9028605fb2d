namespace Alnotor.Warehouse.Design {
    partial class ActionsControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.actionsList = new System.Windows.Forms.ListView();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // actionsList
            // 
            this.actionsList.AllowDrop = true;
            this.actionsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.actionsList.Location = new System.Drawing.Point(0, 0);
            this.actionsList.MultiSelect = false;
            this.actionsList.Name = "actionsList";
            this.actionsList.Size = new System.Drawing.Size(549, 145);
            this.actionsList.TabIndex = 0;
            this.actionsList.UseCompatibleStateImageBehavior = false;
            this.actionsList.View = System.Windows.Forms.View.Tile;
            // 
            // ActionsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.actionsList);
            this.Name = "ActionsControl";
            this.Size = new System.Drawing.Size(549, 145);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView actionsList;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
