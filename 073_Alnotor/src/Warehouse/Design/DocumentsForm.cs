/*
 * Shows warehouse documents in a DocumentsControl grid, with a DevExpress toolbar to save,
 * refresh, add, remove, generate and clear rows, and to trigger a server event for the selected
 * document. Most public members pass straight through to documentsControl, which holds the data,
 * the change flags and the storage connector. The control's ChangedEvent updates the title marker
 * and the Save button. Its ExpandedViewChanged drives UpdateButtons. Triggering an event runs
 * RunDocumentEvent through an EventCaller while a WaitingForm is shown, and
 * EndInvokeEventButtonItem_ItemClick takes the result, closes the waiting form, then refreshes or
 * reports the error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using Alnotor.Warehouse;
using Alnotor;
using Alnotor.Connectivity;

using TR = MultiLang.TR;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Can be shown on its own as a dialog with OK and Cancel, or hosted elsewhere; OnShown adjusts
	/// padding depending on whether it has a parent.
	/// </summary>
	internal class DocumentsForm : System.Windows.Forms.Form, ITabForm
	{
		protected DevExpress.XtraBars.BarManager barManager1;
		protected DevExpress.XtraBars.BarDockControl barDockControlTop;
		protected DevExpress.XtraBars.BarDockControl barDockControlBottom;
		protected DevExpress.XtraBars.BarDockControl barDockControlLeft;
		protected DevExpress.XtraBars.BarDockControl barDockControlRight;
		protected DevExpress.XtraBars.Bar mainBar;
		protected DevExpress.XtraBars.BarButtonItem addButtonItem;
		protected DevExpress.XtraBars.BarButtonItem removeButtonItem;
		protected DevExpress.XtraBars.BarButtonItem removeAllButtonItem;
		protected DevExpress.XtraEditors.SimpleButton okButton;
		protected DevExpress.XtraEditors.SimpleButton cancelButton;
		protected DevExpress.XtraBars.BarButtonItem saveButtonItem;
		protected DevExpress.XtraBars.BarButtonItem refreshButtonItem;
		private DevExpress.XtraBars.BarButtonItem generateButtonItem;
		protected DocumentsControl documentsControl;
		protected DevExpress.XtraBars.PopupMenu addPopupMenu;
		private DevExpress.XtraBars.BarButtonItem barButtonItem1;
		private DevExpress.XtraBars.BarButtonItem barButtonItem2;
		protected DevExpress.XtraBars.BarButtonItem invokeEventButtonItem;
		protected DevExpress.XtraBars.PopupMenu invokeEventPopupMenu;
		private DevExpress.XtraBars.BarButtonItem documentFinishedButtonItem;
		private DevExpress.XtraBars.BarButtonItem documentAddedButtonItem;
		private DevExpress.XtraBars.BarButtonItem documentChangedButtonItem;
		private DevExpress.XtraBars.BarButtonItem documentAppointedButtonItem;

		/// <summary>
		/// Shared by the invoke click, its completion and the FormClosed handler; a null or
		/// disposed instance is replaced on the next invocation.
		/// </summary>
		internal WaitingForm waitingForm;

		private System.ComponentModel.Container components = null;

		EnvironmentHost envHost;
		/// <summary>
		/// Replaced on every invocation, so WaitingForm_FormClosed only flags the latest call as
		/// canceled.
		/// </summary>
		internal EventCaller eventCaller;

		/// <summary>
		/// Wires the control's events and preselects the "document finished" item, so clicking the
		/// main event button before using the popup calls DocumentFinished.
		/// </summary>
		private DocumentsForm()
		{
			InitializeComponent();

			System.IO.Stream s = Assembly.GetAssembly(typeof(EditorMainForm)).GetManifestResourceStream("Alnotor.Warehouse.Com.Design.Icons.iconAdmin.ico");
			this.Icon = new Icon(s);

			documentsControl.ChangedEvent += new EventHandler(documentsControl_ChangedEvent);
            documentsControl.ExpandedViewChanged += new GridViewEventHandler(documentsControl_ExpandedViewChanged);
			invokeEventButtonItem.Hint = invokeEventButtonItem.Caption = string.Format(TR.Translate("BLIwfQ-1852", "Call {0}"), documentFinishedButtonItem.Caption);
			// The main button's Tag holds the popup item, not the EventType;
			// InvokeEventButtonItem_ItemClick reads the EventType from that item's own Tag.
			invokeEventButtonItem.Tag = documentFinishedButtonItem;
		}
		
		public DocumentsForm(EnvironmentHost envHost)
			:this()
		{
			this.envHost = envHost;
			documentsControl.SetEnvironmentHost(envHost);
		}


		/// <summary>
		/// The same index is used in the manager's item list and the bar's link list; the toolbar
		/// position follows the link list, so index 0 puts the button before Save.
		/// </summary>
		public void InsertButton(int index, DevExpress.XtraBars.BarButtonItem button)
		{
			barManager1.BeginInit();
			barManager1.Items.Insert(index, button);
			mainBar.LinksPersistInfo.Insert(index, new DevExpress.XtraBars.LinkPersistInfo(button));
			barManager1.EndInit();
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentsForm));
			this.barManager1 = new DevExpress.XtraBars.BarManager();
			this.mainBar = new DevExpress.XtraBars.Bar();
			this.saveButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.refreshButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.addButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.addPopupMenu = new DevExpress.XtraBars.PopupMenu();
			this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
			this.removeButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.generateButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.removeAllButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.invokeEventButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.invokeEventPopupMenu = new DevExpress.XtraBars.PopupMenu();
			this.documentFinishedButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.documentAddedButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.documentChangedButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.documentAppointedButtonItem = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.okButton = new DevExpress.XtraEditors.SimpleButton();
			this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
			this.documentsControl = new Alnotor.Warehouse.Design.DocumentsControl();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.addPopupMenu)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.invokeEventPopupMenu)).BeginInit();
			this.SuspendLayout();
			// 
			// barManager1
			// 
			this.barManager1.AllowCustomization = false;
			this.barManager1.AllowQuickCustomization = false;
			this.barManager1.AllowShowToolbarsPopup = false;
			this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.mainBar});
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.Form = this;
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.addButtonItem,
            this.removeButtonItem,
            this.removeAllButtonItem,
            this.saveButtonItem,
            this.refreshButtonItem,
            this.generateButtonItem,
            this.invokeEventButtonItem,
            this.barButtonItem1,
            this.barButtonItem2,
            this.documentFinishedButtonItem,
            this.documentAddedButtonItem,
            this.documentChangedButtonItem,
            this.documentAppointedButtonItem});
			this.barManager1.MaxItemId = 6;
			// 
			// mainBar
			// 
			this.mainBar.BarName = "mainBar";
			this.mainBar.DockCol = 0;
			this.mainBar.DockRow = 1;
			this.mainBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.mainBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.saveButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.refreshButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.addButtonItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.removeButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.generateButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.removeAllButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.invokeEventButtonItem, true)});
			this.mainBar.OptionsBar.AllowQuickCustomization = false;
			this.mainBar.OptionsBar.DrawDragBorder = false;
			this.mainBar.Text = "mainBar";
			// 
			// saveButtonItem
			// 
			this.saveButtonItem.Caption = TR.Translate ("BLIKaw-1399", "Save");
			this.saveButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("saveButtonItem.Glyph")));
			this.saveButtonItem.Hint = TR.Translate ("BLIKaw-1399", "Save");
			this.saveButtonItem.Id = 2;
			this.saveButtonItem.Name = "saveButtonItem";
			this.saveButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveButtonItem_ItemClick);
			// 
			// refreshButtonItem
			// 
			this.refreshButtonItem.Caption = TR.Translate ("BLIKaA-1384", "Update");
			this.refreshButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("refreshButtonItem.Glyph")));
			this.refreshButtonItem.Hint = TR.Translate ("BLIKaA-1384", "Update");
			this.refreshButtonItem.Id = 3;
			this.refreshButtonItem.Name = "refreshButtonItem";
			this.refreshButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.refreshButtonItem_ItemClick);
			// 
			// addButtonItem
			// 
			this.addButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.addButtonItem.Caption = TR.Translate ("BLIKZg-1367", "Add");
			this.addButtonItem.DropDownControl = this.addPopupMenu;
			this.addButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("addButtonItem.Glyph")));
			this.addButtonItem.Hint = TR.Translate ("BLIwlA-1853", "Add an entry");
			this.addButtonItem.Id = 0;
			this.addButtonItem.Name = "addButtonItem";
			this.addButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.addButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addButtonItem_ItemClick);
			// 
			// addPopupMenu
			// 
			this.addPopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem2)});
			this.addPopupMenu.Manager = this.barManager1;
			this.addPopupMenu.Name = "addPopupMenu";
			// 
			// barButtonItem1
			// 
			this.barButtonItem1.Caption = "barButtonItem1";
			this.barButtonItem1.Id = 4;
			this.barButtonItem1.Name = "barButtonItem1";
			// 
			// barButtonItem2
			// 
			this.barButtonItem2.Caption = "barButtonItem2";
			this.barButtonItem2.Id = 5;
			this.barButtonItem2.Name = "barButtonItem2";
			// 
			// removeButtonItem
			// 
			this.removeButtonItem.Caption = TR.Translate ("BLIKZg-1368", "Remove");
			this.removeButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("removeButtonItem.Glyph")));
			this.removeButtonItem.Hint = TR.Translate ("BLIKZg-1368", "Remove");
			this.removeButtonItem.Id = 1;
			this.removeButtonItem.Name = "removeButtonItem";
			this.removeButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.removeButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.removeButtonItem_ItemClick);
			// 
			// generateButtonItem
			// 
			this.generateButtonItem.Caption = TR.Translate ("BLIKcw-1455", "Generate");
			this.generateButtonItem.Hint = TR.Translate ("BLIKcw-1455", "Generate");
			this.generateButtonItem.Id = 4;
			this.generateButtonItem.Name = "generateButtonItem";
			this.generateButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.generateButtonItem_ItemClick);
			// 
			// removeAllButtonItem
			// 
			this.removeAllButtonItem.Caption = TR.Translate ("BLIKaw-1398", "Clear the table");
			this.removeAllButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("removeAllButtonItem.Glyph")));
			this.removeAllButtonItem.Hint = TR.Translate ("BLIKaw-1397", "Delete all lines");
			this.removeAllButtonItem.Id = 2;
			this.removeAllButtonItem.Name = "removeAllButtonItem";
			this.removeAllButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.removeAllButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.removeAllButtonItem_ItemClick);
			// 
			// invokeEventButtonItem
			// 
			this.invokeEventButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
			this.invokeEventButtonItem.Caption = TR.Translate ("BLIwwA-1857", "Trigger an event");
			this.invokeEventButtonItem.DropDownControl = this.invokeEventPopupMenu;
			this.invokeEventButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("invokeEventButtonItem.Glyph")));
			this.invokeEventButtonItem.Hint = TR.Translate ("BLIwwA-1857", "Trigger an event");
			this.invokeEventButtonItem.Id = 0;
			this.invokeEventButtonItem.Name = "invokeEventButtonItem";
			this.invokeEventButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.invokeEventButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.InvokeEventButtonItem_ItemClick);
			// 
			// invokeEventPopupMenu
			// 
			this.invokeEventPopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.documentFinishedButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.documentAddedButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.documentChangedButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.documentAppointedButtonItem)});
			this.invokeEventPopupMenu.Manager = this.barManager1;
			this.invokeEventPopupMenu.Name = "invokeEventPopupMenu";
			// 
			// documentFinishedButtonItem
			// 
			this.documentFinishedButtonItem.Caption = TR.Translate ("BLIKXw-1119", @"The document is completed");
			this.documentFinishedButtonItem.Id = 5;
			this.documentFinishedButtonItem.Name = "documentFinishedButtonItem";
			this.documentFinishedButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DocumentButtonItem_ItemClick);
			this.documentFinishedButtonItem.Tag = Alnotor.Connectivity.EventType.DocumentFinished;
			// 
			// documentAddedButtonItem
			// 
			this.documentAddedButtonItem.Caption = TR.Translate ("BLIKXw-1115", "Document added");
			this.documentAddedButtonItem.Id = 6;
			this.documentAddedButtonItem.Name = "documentAddedButtonItem";
			this.documentAddedButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DocumentButtonItem_ItemClick);
			this.documentAddedButtonItem.Tag = Alnotor.Connectivity.EventType.DocumentAdded;
			// 
			// documentChangedButtonItem
			// 
			this.documentChangedButtonItem.Caption = TR.Translate ("BLIKXw-1118", "Document changed");
			this.documentChangedButtonItem.Id = 7;
			this.documentChangedButtonItem.Name = "documentChangedButtonItem";
			this.documentChangedButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DocumentButtonItem_ItemClick);
			this.documentChangedButtonItem.Tag = Alnotor.Connectivity.EventType.DocumentChanged;
			// 
			// documentAppointedButtonItem
			// 
			this.documentAppointedButtonItem.Caption = TR.Translate ("BLIwtg-1856", "Document assigned");
			this.documentAppointedButtonItem.Id = 8;
			this.documentAppointedButtonItem.Name = "documentAppointedButtonItem";
			this.documentAppointedButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.DocumentButtonItem_ItemClick);
			this.documentAppointedButtonItem.Tag = Alnotor.Connectivity.EventType.DocumentAppointed;
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(600, 240);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 24);
			this.okButton.TabIndex = 5;
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(688, 240);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(80, 24);
			this.cancelButton.TabIndex = 6;
			this.cancelButton.Text = TR.Translate ("BLIKZA-1349", "Cancel");
			// 
			// documentsControl
			// 
			this.documentsControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.documentsControl.AutoLoad = true;
			this.documentsControl.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.documentsControl.Location = new System.Drawing.Point(0, 24);
			this.documentsControl.Name = "documentsControl";
			this.documentsControl.Products = null;
			this.documentsControl.Size = new System.Drawing.Size(776, 208);
			this.documentsControl.TabIndex = 7;
			// 
			// DocumentsForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(776, 270);
			this.Controls.Add(this.documentsControl);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "DocumentsForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = TR.Translate ("BLIKaw-1393", "Documents");
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.addPopupMenu)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.invokeEventPopupMenu)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Picking a popup entry does not call anything; it only retargets the main button, e.g.
		/// picking "Document added" gives the caption "Call Document added" and stores that item in
		/// Tag.
		/// </summary>
		private void DocumentButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			invokeEventButtonItem.Hint = invokeEventButtonItem.Caption = string.Format(TR.Translate("BLIwfQ-1852", "Call {0}"), e.Item.Caption);
			invokeEventButtonItem.Tag = e.Item;
		}

		private void InvokeEventButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Without a selected row the user gets an error box and no call is made.
			if (this.SelectedDocument == null)
			{
				System.Windows.Forms.MessageBox.Show(
					this,
					TR.Translate("BLIwrA-1855", "No document selected!"),
					Text,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return;
			}

			BarButtonItem buttonItem = e.Item.Tag as BarButtonItem;
			if (buttonItem != null && buttonItem.Tag is EventType && this.SelectedDocument != null)
			{
				EventType eventType = (EventType) buttonItem.Tag;

				// Stays disabled until EndInvokeEventButtonItem_ItemClick runs, or until the
				// waiting form is closed with a Cancel result.
				invokeEventButtonItem.Enabled = false;

				if (waitingForm == null || waitingForm.IsDisposed)
					waitingForm = new WaitingForm();

				waitingForm.MainText = string.Format(TR.Translate("BLIwqw-1854", "Calling the '{0}' event for the '{1}' document"), GetServerEventName(eventType), this.SelectedDocument.Id);

				// Removing before adding keeps a single FormClosed subscription when the same
				// waiting form is reused across calls.
				waitingForm.FormClosed -= new FormClosedEventHandler(WaitingForm_FormClosed);
				waitingForm.FormClosed += new FormClosedEventHandler(WaitingForm_FormClosed);

				waitingForm.StartPosition = FormStartPosition.Manual;
				// The point is built in client coordinates and passed through PointToScreen, so
				// the waiting form is centred on this form's client area.
				waitingForm.Location = this.PointToScreen(new Point((this.ClientSize.Width - waitingForm.Width) / 2, (this.ClientSize.Height - waitingForm.Height) / 2));
				waitingForm.Show(this);

				// The document is taken when the button is clicked, so a later change of the
				// selected row does not affect the call.
				Document document = this.SelectedDocument;
				// The lambda captures the document and event type as local copies, so a later
				// change of the selected row does not affect the call.
				Func<object> callerFunc = new Func<object>(() => RunDocumentEvent(document, eventType) );
				this.eventCaller = new EventCaller(this, waitingForm);
				this.eventCaller.CallEvent(callerFunc);
			}
		}

		/// <summary>
		/// Receives whatever RunDocumentEvent returned; an Exception instance here means the server
		/// call failed.
		/// </summary>
		internal void EndInvokeEventButtonItem_ItemClick(object result)
		{
			invokeEventButtonItem.Enabled = true;
			
			// Defaults to Cancel, so if the waiting form was already closed by the user, the grid
			// is not refreshed.
			DialogResult eventCallerResult = DialogResult.Cancel;
			if (waitingForm != null && !waitingForm.IsDisposed)
			{
				eventCallerResult = waitingForm.DialogResult;
				// Unhooking first keeps this Close from reaching WaitingForm_FormClosed, which
				// would mark the caller as canceled.
				waitingForm.FormClosed -= new FormClosedEventHandler(WaitingForm_FormClosed);
				waitingForm.Close();
				waitingForm = null;
			}

			// Refresh happens only for a successful call whose waiting form was not canceled.
			if (!(result is Exception) && eventCallerResult != DialogResult.Cancel)
			{
				this.documentsControl.RefreshDocuments();
			}

			if (result is Exception)
			{
				Exception ex = result as Exception;
				MessageBox.Show(
					string.Format(TR.Translate("BLIwyw-1858", "Error when calling the server event: {0}"), ex.Message),
					Text,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);

				Log.Write(ex);
			}
		}

		/// <summary>
		/// Any close of the waiting form that reaches here flags the current caller as canceled;
		/// the button is re-enabled only when the form's DialogResult is Cancel.
		/// </summary>
		private void WaitingForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (waitingForm != null && waitingForm.DialogResult == DialogResult.Cancel)
				invokeEventButtonItem.Enabled = true;

			if (this.eventCaller != null)
				this.eventCaller.IsCanceled = true;
		}

		/// <summary>
		/// Uses the same translation keys as the popup captions so the waiting text matches the
		/// menu; an unlisted type falls back to its enum name.
		/// </summary>
		private string GetServerEventName(EventType eventType)
		{
			string result = "";
			switch (eventType)
			{
				case EventType.DocumentAdded:
					result = TR.Translate("BLIKXw-1115", @"Document added");
					break;
				case EventType.DocumentFinished:
					result = TR.Translate("BLIKXw-1119", @"The document is completed");
					break;
				case EventType.DocumentAppointed:
					result = TR.Translate("BLIwtg-1856", @"Document assigned");
					break;
				case EventType.DocumentChanged:
					result = TR.Translate("BLIKXw-1118", @"Document changed");
					break;
				default:
					result = eventType.ToString();
					break;
			}
			return result;
		}

		protected delegate object InvokeServerEventDelegate(Document document, EventType eventType);

		/// <summary>
		/// The server event name is the enum's name and the target is document.Id; exceptions are
		/// returned as the value instead of thrown, so the completion handler tells failure apart
		/// by type.
		/// </summary>
		private object RunDocumentEvent(Document document, EventType eventType)
		{
			try
			{
				object result = this.StorageConnector.InvokeServerEvent(eventType.ToString(), document.Id);
				return result;
			}
			catch(Exception ex)
			{
				return ex;
			}
		}

		public void SetStorageConnector(StorageConnector connector)
		{
			documentsControl.SetStorageConnector(connector);
		}

		/// <summary>
		/// The getter reports only the OK button; the setter keeps both buttons in step.
		/// </summary>
		public bool ShowButtons
		{
			get{return okButton.Visible;}
			set
			{
				okButton.Visible = value;
				cancelButton.Visible = value;
			}
		}

		/// <summary>
		/// Padding differs for a form hosted in a parent container and a standalone window.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			bool hasParent = this.Parent != null;
			if (hasParent)
				documentsControl.Padding = new Padding(0, 0, 17, 4);
			else
				documentsControl.Padding = new Padding(0, 5, 0, 0);

			BarItemVisibility newVisibility;

			// The event button is shown only when app settings report server mode; any failure
			// while reading the settings hides it.
			try
			{
				var appSettings = StorageConnector.GetCurrentAppSettings();

				newVisibility = appSettings.ServerMode ? BarItemVisibility.Always : BarItemVisibility.Never;
			}
			catch
			{
				newVisibility = BarItemVisibility.Never;
			}

			this.invokeEventButtonItem.Visibility = newVisibility;
		}

		public ServerProductsList Products
		{
			get { return documentsControl.Products; }
			set { documentsControl.Products = value; }
		}

		public Document SelectedDocument
		{
			get { return documentsControl.SelectedDocument; }
		}

		public void SetDocuments(DocumentCollection documents)
		{
			documentsControl.SetDocuments(documents);
		}

		public void SetDocTypeFilter(params string[] docTypes)
		{
			documentsControl.SetDocTypeFilter(docTypes);
		}

		public DocumentCollection RemovedDocuments
		{
			get { return documentsControl.RemovedDocuments; }
		}

		public DocumentCollection GetDocuments()
		{
			return documentsControl.GetDocuments();
		}

		/// <summary>
		/// The connector lives in documentsControl, so RunDocumentEvent and OnShown use whatever
		/// was last given to SetStorageConnector.
		/// </summary>
		private StorageConnector StorageConnector
		{
			get { return documentsControl.Connector; }
		}

		/// <summary>
		/// DialogResult None means the form is closing without OK or Cancel, so unsaved changes
		/// prompt the user.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (this.DialogResult == DialogResult.None && this.Changed)
			{
				DialogResult result =
					MessageBox.Show(
					this,
					TR.Translate("BLIYXw-1834", "Save changes?"),
					Text,
					MessageBoxButtons.YesNoCancel,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button1);

				// Yes is turned into OK so the save step below runs; No becomes Cancel and nothing
				// is saved; Cancel stops the close and leaves DialogResult None, so nothing is
				// saved either.
				if (result == DialogResult.Yes)
					this.DialogResult = DialogResult.OK;
				else if (result == DialogResult.No)
					this.DialogResult = DialogResult.Cancel;
				else if (result == DialogResult.Cancel)
					e.Cancel = true;
			}

			// Saves only when closing with OK and changes are pending; Cancel discards them.
			if (this.DialogResult == DialogResult.OK && this.Changed)
				documentsControl.Save();

			base.OnClosing(e);
		}

		private void addButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Tag is set by UpdateButtons or by a popup choice in item_ItemClick; it may be null,
			// and it is passed on as is.
			GridView gridView = e.Item.Tag as GridView;

			documentsControl.AddRecord(gridView);
		}

		private void removeButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			documentsControl.RemoveRecord();
		}

		private void removeAllButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			documentsControl.ClearTable();
		}

		public bool Changed
		{
			get { return documentsControl.Changed; }
		}

		public bool ProductsChanged
		{
			get { return documentsControl.ProductsChanged; }
		}

		public ProductCollection RemovedProducts
		{
			get { return documentsControl.RemovedProducts; }
		}

		public bool UnitsChanged
		{
			get { return documentsControl.UnitsChanged; }
		}

		private void saveButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			documentsControl.Save();
		}

		public bool AutoLoad
		{
			get { return documentsControl.AutoLoad; }
			set { documentsControl.AutoLoad = value; }
		}

		/// <summary>
		/// Documents load here only when AutoLoad is set; the buttons are then fitted to the
		/// control's active view.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			if (this.AutoLoad)
				this.documentsControl.LoadDocuments();

			UpdateButtons(documentsControl.ActiveView);
		}

		private void refreshButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			documentsControl.RefreshDocuments();
		}

		private void generateButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			GenerateDocumentForm generateForm = new GenerateDocumentForm();

			generateForm.Host = envHost;

			// The list is refreshed only when the generate dialog closes with OK.
			if (generateForm.ShowDialog() == DialogResult.OK)
				RefreshDocuments();
		}

		public void RefreshDocuments()
		{
			documentsControl.RefreshDocuments();
		}

		protected GridView ActiveView
		{
			get { return documentsControl.ActiveView;}
		}

		/// <summary>
		/// Appends " *" once to the title while changes are pending; TrimEnd strips trailing spaces
		/// and asterisks, e.g. "Documents *" becomes "Documents".
		/// </summary>
		private void documentsControl_ChangedEvent(object sender, EventArgs e)
		{
			if (documentsControl.Changed)
			{
				if (!this.Text.EndsWith("*"))
					this.Text = this.Text + " *";
			}
			else
				this.Text = this.Text.TrimEnd(' ', '*');

			saveButtonItem.Enabled = documentsControl.Changed;
		}

		/// <summary>
		/// The add button follows the view passed in, while the remove buttons follow the control's
		/// active view.
		/// </summary>
		protected virtual void UpdateButtons(GridView gridView)
		{
			if (gridView == null)
			{
				addButtonItem.Enabled = false;
				removeAllButtonItem.Enabled = false;
			}
			else
			{
				// Adding is allowed only when the view's EnableGroupPanelMenu option is on.
				addButtonItem.Enabled = gridView.OptionsMenu.EnableGroupPanelMenu;
				addButtonItem.Hint = addButtonItem.Caption = string.Format(TR.Translate("BNf-ag-2523", "Add {0}"), gridView.NewItemRowText);
				addButtonItem.Tag = gridView;

				try
				{
					// The popup is rebuilt on each call; any exception while building it is
					// ignored and the main add button keeps its settings.
					this.addPopupMenu.ClearLinks();
					// Walks from the given view up its ParentView chain, adding one entry per
					// level that allows adding; for a detail view under a master, both appear, the
					// detail first.
					for (GridView currentView = gridView; currentView != null; currentView = currentView.ParentView as GridView)
					{
						if (currentView.OptionsMenu != null && currentView.OptionsMenu.EnableGroupPanelMenu)
						{
							BarButtonItem button = new BarButtonItem(barManager1, currentView.NewItemRowText);
							button.Tag = currentView;
							button.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(item_ItemClick);
							this.addPopupMenu.AddItem(button);
						}
					}
				}
				catch
				{ }
			}

			// Remove buttons follow the control's active view, while add follows the gridView
			// passed in; when gridView is null, removing stays disabled.
			if (documentsControl.ActiveView == null)
			{
				removeButtonItem.Enabled = false;
				removeAllButtonItem.Enabled = false;
				return;
			}

			removeButtonItem.Hint = removeButtonItem.Caption = string.Format(TR.Translate("BLIWAA-1758","Delete {0}"), documentsControl.ActiveView.NewItemRowText);
			// Removing needs at least one row in the active view and an enabled add option on the
			// view passed in; when gridView is null, removing stays disabled.
			removeButtonItem.Enabled = (documentsControl.ActiveView.RowCount != 0) && gridView != null && gridView.OptionsMenu.EnableGroupPanelMenu;
			// Clearing is offered only when the active view is bound to a DocumentTableCollection.
			removeAllButtonItem.Enabled = documentsControl.ActiveView.DataSource is DocumentTableCollection;
		}

		void documentsControl_ExpandedViewChanged(object sender, GridView gridView)
		{
			UpdateButtons(gridView);
		}

		/// <summary>
		/// A popup choice only retargets the add button; the row is added when the main add button
		/// is clicked.
		/// </summary>
		private void item_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			GridView gridView = e.Item.Tag as GridView;
			if (gridView != null)
			{
				addButtonItem.Hint = addButtonItem.Caption = string.Format(TR.Translate("BLIVzw-1756", "Add {0}"), gridView.NewItemRowText);
				addButtonItem.Tag = gridView;
			}
		}
	}
}
