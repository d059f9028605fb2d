/*
 * Shows a SessionControl under a toolbar whose upload, add and remove buttons call straight into
 * that control. The window title mirrors the control's changed state with a trailing asterisk. The
 * constructor builds the controls, initializes the session control with the debugger, and only
 * then subscribes to its ChangedEvent. Session and template values pass through to the control
 * unchanged.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraBars;
using DevExpress.Utils;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Summary description for SessionForm.
	/// </summary>
	internal class SessionForm : System.Windows.Forms.Form, ITabForm
	{
        private SessionControl sessionControl1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem uploadButtonItem;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private BarButtonItem removeButtonItem;
        private BarButtonItem addButtonItem;
        private Debugger debuger;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		public SessionForm(Debugger debuger)
		{
			this.debuger = debuger;
			// InitializeComponent must run first, because sessionControl1 does not exist until it
			// does.
			InitializeComponent();
            Icon = LocalizationResources.GetIcon("iconAdmin.ico");

			sessionControl1.Initialize(debuger);
            // Subscribing after Initialize means the title reacts only to changes raised from here
            // on.
            sessionControl1.ChangedEvent += new EventHandler(sessionControl1_ChangedEvent);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SessionForm));
            this.sessionControl1 = new Alnotor.Warehouse.Design.SessionControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.uploadButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.addButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.removeButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // sessionControl1
            // 
            this.sessionControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sessionControl1.Location = new System.Drawing.Point(0, 25);
            this.sessionControl1.Name = "sessionControl1";
            this.sessionControl1.Session = null;
            this.sessionControl1.Size = new System.Drawing.Size(544, 325);
            this.sessionControl1.TabIndex = 0;
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.uploadButtonItem,
            this.barButtonItem2,
            this.removeButtonItem,
            this.addButtonItem});
            this.barManager1.MaxItemId = 4;
            // 
            // bar1
            // 
            this.bar1.BarName = "Custom 1";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 1;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.uploadButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.addButtonItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.removeButtonItem)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.Text = "Custom 1";
            // 
            // uploadButtonItem
            // 
            this.uploadButtonItem.Caption = LocalizationResources.GetString("Design\\Debugging\\SessionForm.cs:127");
            this.uploadButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("uploadButtonItem.Glyph")));
            this.uploadButtonItem.Hint = LocalizationResources.GetString("Design\\Debugging\\SessionForm.cs:129");
            this.uploadButtonItem.Id = 0;
            this.uploadButtonItem.Name = "uploadButtonItem";
            this.uploadButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uploadButtonItem_ItemClick);
            // 
            // addButtonItem
            // 
            this.addButtonItem.Caption = LocalizationResources.GetString("Design\\Debugging\\SessionForm.cs:136");
            this.addButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("addButtonItem.Glyph")));
            this.addButtonItem.Hint = LocalizationResources.GetString("Design\\Debugging\\SessionForm.cs:138");
            this.addButtonItem.Id = 3;
            this.addButtonItem.Name = "addButtonItem";
            this.addButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addButtonItem_ItemClick);
            // 
            // removeButtonItem
            // 
            this.removeButtonItem.Caption = LocalizationResources.GetString("Design\\Debugging\\SessionForm.cs:145");
            this.removeButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("removeButtonItem.Glyph")));
            this.removeButtonItem.Hint = LocalizationResources.GetString("Design\\Debugging\\SessionForm.cs:147");
            this.removeButtonItem.Id = 2;
            this.removeButtonItem.Name = "removeButtonItem";
            this.removeButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.removeButtonItem_ItemClick);
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = LocalizationResources.GetString("Design\\Debugging\\SessionForm.cs:154");
            this.barButtonItem2.Id = 1;
            this.barButtonItem2.Name = "barButtonItem2";
            // 
            // SessionForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(544, 350);
            this.Controls.Add(this.sessionControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "SessionForm";
            this.Text = LocalizationResources.GetString("Design\\Debugging\\SessionForm.cs:168");
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

		private void uploadButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
            Upload();
		}

		private void addButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			Add();
		}

		private void removeButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			Remove();
		}

		/// <summary>
		/// Reads and writes go straight to the session control; the form keeps no copy.
		/// </summary>
		public ActionSession Session
		{
			get
			{
				return sessionControl1.Session;
			}
			set
			{
				sessionControl1.Session = value;
			}
		}

		public void SetTemplateValue(string template, object val)
		{
			sessionControl1.SetTemplateValue(template, val);
		}

		private void Upload()
		{
			// Takes the changed pairs from the control and gathers the untagged ones into a
			// separate collection. It then marks the control as unchanged, whatever the tags were.
			Compact.SessionPairCollection all = sessionControl1.GetChangedSessionPairs();
			Compact.SessionPairCollection simple = new Compact.SessionPairCollection();
            foreach (Compact.SessionPair item in all)
				if (item.GetTag() == null)
					simple.Add(item);


			sessionControl1.SetUnchanged();
		}

		private void Add()
		{
			sessionControl1.AddRecord();
		}

		private void Add(object sender, EventArgs e)
		{
			sessionControl1.AddRecord();
		}

		private void Remove()
		{
			sessionControl1.RemoveRecord();
		}

		/// <summary>
		/// Each ChangedEvent with Changed true appends " *". Otherwise TrimEnd strips every
		/// trailing space and asterisk, so "Session *" becomes "Session"; a base title ending in
		/// those characters loses them too.
		/// </summary>
		private void sessionControl1_ChangedEvent(object sender, EventArgs e)
		{
			if (sessionControl1.Changed)
				Text += " *";
			else
				Text = Text.TrimEnd(new char[]{' ', '*'});
		}	
	}
}
