/*
 * Dialog that manages client update packages on the server through a StorageConnector. The user
 * either picks one existing file or zips several chosen files into a temporary archive. The
 * package is then uploaded under a date, with an optional time. The list shows the dates of
 * updates already stored, lets selected ones be removed, and is reloaded from the server after
 * each upload or removal. updateFileEdit.Tag holds the archive path when one was built and null
 * when a file was picked, which decides what gets uploaded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Summary description for UpdateForm.
	/// </summary>
	class UpdateForm : Form
	{
		private DevExpress.XtraEditors.SimpleButton closeButton;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.ButtonEdit updateFileEdit;
		private DevExpress.XtraEditors.SimpleButton createZipButton;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraEditors.DateEdit dateEdit;
		private DevExpress.XtraEditors.CheckEdit checkEdit1;
		private DevExpress.XtraEditors.SimpleButton uploadButton;
		private DevExpress.XtraEditors.ListBoxControl updatesListBox;
		private DevExpress.XtraEditors.SimpleButton deleteButton;
		private System.Windows.Forms.GroupBox groupBox1;

		/// <summary>
		/// Set by the constructor, which rejects null; every server call in the form goes through
		/// it.
		/// </summary>
		private StorageConnector connector;

		/// <summary>
		/// List entry for one stored update date. Its caption drops the time when it is exactly
		/// midnight and otherwise adds hour and minute separated by a dot, using the invariant
		/// culture.
		/// </summary>
		private class UpdatesListBoxItem
		{
			public DateTime update;
			public UpdatesListBoxItem(DateTime update)
			{
				this.update = update;
			}
			public override string ToString()
			{
				string result;
				//в форматах файла используем хардкодом InvariantCulture (Часы заставляем писать строчными, как минуты)
				if (update.Hour == 0 && update.Minute == 0)
					result = update.ToString("dd.MM.yyyy", System.Globalization.CultureInfo.InvariantCulture);
				else
					result = update.ToString("dd.MM.yyyy HH.mm", System.Globalization.CultureInfo.InvariantCulture);;
				return result;
			}
		}

		private System.ComponentModel.Container components = null;

		public UpdateForm(StorageConnector connector)
		{
			if (connector == null) throw new ArgumentNullException("connector");
			this.connector = connector;
			InitializeComponent();
			this.Icon = LocalizationResources.GetIcon("iconAdmin.ico");
		}

		protected override void Dispose(bool disposing)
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UpdateForm));
			this.closeButton = new DevExpress.XtraEditors.SimpleButton();
			this.label1 = new System.Windows.Forms.Label();
			this.updateFileEdit = new DevExpress.XtraEditors.ButtonEdit();
			this.createZipButton = new DevExpress.XtraEditors.SimpleButton();
			this.label2 = new System.Windows.Forms.Label();
			this.dateEdit = new DevExpress.XtraEditors.DateEdit();
			this.uploadButton = new DevExpress.XtraEditors.SimpleButton();
			this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
			this.updatesListBox = new DevExpress.XtraEditors.ListBoxControl();
			this.deleteButton = new DevExpress.XtraEditors.SimpleButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			((System.ComponentModel.ISupportInitialize)(this.updateFileEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.updatesListBox)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.closeButton.Location = new System.Drawing.Point(384, 278);
			this.closeButton.Name = "closeButton";
			this.closeButton.TabIndex = 0;
			this.closeButton.Text = LocalizationResources.GetString("Design\\Forms\\UpdateForm.cs:98");
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(108, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = LocalizationResources.GetString("Design\\Forms\\UpdateForm.cs:106");
			// 
			// updateFileEdit
			// 
			this.updateFileEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.updateFileEdit.EditValue = "";
			this.updateFileEdit.Location = new System.Drawing.Point(116, 9);
			this.updateFileEdit.Name = "updateFileEdit";
			this.updateFileEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												   new DevExpress.XtraEditors.Controls.EditorButton()});
			this.updateFileEdit.Properties.ReadOnly = true;
			this.updateFileEdit.Size = new System.Drawing.Size(216, 20);
			this.updateFileEdit.TabIndex = 2;
			this.updateFileEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.updateFileEdit_ButtonClick);
			// 
			// createZipButton
			// 
			this.createZipButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.createZipButton.Location = new System.Drawing.Point(336, 8);
			this.createZipButton.Name = "createZipButton";
			this.createZipButton.Size = new System.Drawing.Size(124, 23);
			this.createZipButton.TabIndex = 3;
			this.createZipButton.Text = LocalizationResources.GetString("Design\\Forms\\UpdateForm.cs:132");
			this.createZipButton.Click += new System.EventHandler(this.createZipButton_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 36);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(108, 23);
			this.label2.TabIndex = 4;
			this.label2.Text = LocalizationResources.GetString("Design\\Forms\\UpdateForm.cs:141");
			// 
			// dateEdit
			// 
			this.dateEdit.EditValue = new System.DateTime(2008, 8, 25, 0, 0, 0, 0);
			this.dateEdit.Location = new System.Drawing.Point(116, 35);
			this.dateEdit.Name = "dateEdit";
			this.dateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
			this.dateEdit.Properties.DisplayFormat.FormatString = "dd.MM.yyyy";
			this.dateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.dateEdit.Properties.EditFormat.FormatString = "dd.MM.yyyy";
			this.dateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.dateEdit.Properties.Mask.EditMask = "dd.MM.yyyy";
			this.dateEdit.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
			this.dateEdit.Size = new System.Drawing.Size(160, 20);
			this.dateEdit.TabIndex = 5;
			// 
			// uploadButton
			// 
			this.uploadButton.Enabled = false;
			this.uploadButton.Location = new System.Drawing.Point(116, 60);
			this.uploadButton.Name = "uploadButton";
			this.uploadButton.Size = new System.Drawing.Size(160, 23);
			this.uploadButton.TabIndex = 6;
			this.uploadButton.Text = LocalizationResources.GetString("Design\\Forms\\UpdateForm.cs:169");
			this.uploadButton.Click += new System.EventHandler(this.uploadButton_Click);
			// 
			// checkEdit1
			// 
			this.checkEdit1.Location = new System.Drawing.Point(288, 37);
			this.checkEdit1.Name = "checkEdit1";
			this.checkEdit1.Properties.Caption = LocalizationResources.GetString("Design\\Forms\\UpdateForm.cs:179");
			this.checkEdit1.Size = new System.Drawing.Size(132, 18);
			this.checkEdit1.TabIndex = 7;
			this.checkEdit1.CheckedChanged += new System.EventHandler(this.checkEdit1_CheckedChanged);
			// 
			// updatesListBox
			// 
			this.updatesListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.updatesListBox.ItemHeight = 16;
			this.updatesListBox.Location = new System.Drawing.Point(3, 16);
			this.updatesListBox.Name = "updatesListBox";
			this.updatesListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.updatesListBox.Size = new System.Drawing.Size(450, 169);
			this.updatesListBox.TabIndex = 8;
			this.updatesListBox.SelectedIndexChanged += new System.EventHandler(this.updatesListBox_SelectedIndexChanged);
			// 
			// deleteButton
			// 
			this.deleteButton.Enabled = false;
			this.deleteButton.Location = new System.Drawing.Point(4, 280);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.TabIndex = 10;
			this.deleteButton.Text = LocalizationResources.GetString("Design\\Forms\\UpdateForm.cs:201");
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.updatesListBox);
			this.groupBox1.Location = new System.Drawing.Point(4, 88);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(456, 188);
			this.groupBox1.TabIndex = 11;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = LocalizationResources.GetString("Design\\Forms\\UpdateForm.cs:215");
			// 
			// UpdateForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(464, 312);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.deleteButton);
			this.Controls.Add(this.checkEdit1);
			this.Controls.Add(this.uploadButton);
			this.Controls.Add(this.dateEdit);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.createZipButton);
			this.Controls.Add(this.updateFileEdit);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.closeButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpdateForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = LocalizationResources.GetString("Design\\Forms\\UpdateForm.cs:239");
			((System.ComponentModel.ISupportInitialize)(this.updateFileEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.updatesListBox)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The date picker starts at the current moment before the stored updates are loaded.
			dateEdit.DateTime = DateTime.Now;
			FillUpdatesList();
		}

		private void FillUpdatesList()
		{
			updatesListBox.Items.Clear();
			Cursor = Cursors.WaitCursor;
			DateTime[] updates;
			try
			{
				// If the server call fails, the error is logged and shown, and the list stays
				// empty because it was cleared first.
				updates = connector.GetClientUpdateInfo();
			}
			catch (Exception exc)
			{
				Log.Write(exc);
				Cursor = Cursors.Default;
				MessageBox.Show(string.Format(LocalizationResources.GetString("Design\\Forms\\UpdateForm.cs:275"), exc.Message), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			finally
			{
				Cursor = Cursors.Default;
			}

			// Sorting puts the oldest update first, whatever order the server returns.
			Array.Sort(updates);

			foreach(DateTime update in updates)
				updatesListBox.Items.Add(new UpdatesListBoxItem(update));
		}

		private void createZipButton_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = LocalizationResources.GetString("Design\\Forms\\UpdateForm.cs:316");
			openFileDialog.Multiselect = true;
			openFileDialog.Title = LocalizationResources.GetString("Design\\Forms\\UpdateForm.cs:318");
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				// A fixed temporary file name is reused, and any earlier archive is deleted first,
				// so each build replaces the last one.
				string zipFile = Path.Combine(Path.GetTempPath(), "EasyWarehouse_2.zip");
				if (File.Exists(zipFile)) File.Delete(zipFile);

				ZipFile zip = ZipFile.Create(zipFile);
				zip.BeginUpdate();
				// Entry paths are made relative to the folder of the selected files, so the
				// archive holds bare file names.
				zip.NameTransform = new TrimDirZipNameTransform(Path.GetDirectoryName(openFileDialog.FileName));
				foreach(string fileName in openFileDialog.FileNames)
					zip.Add(fileName);
				zip.CommitUpdate();
				zip.Close();
				updateFileEdit.Tag = zipFile;
				updateFileEdit.Text = Path.GetFileName(zipFile);
				uploadButton.Enabled = true;
			}
		}

		private void updateFileEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = LocalizationResources.GetString("Design\\Forms\\UpdateForm.cs:348");
			openFileDialog.Multiselect = false;
			if(openFileDialog.ShowDialog() == DialogResult.OK)
			{
				// Clearing Tag makes the upload send this picked path instead of an archive built
				// earlier.
				updateFileEdit.Tag = null;
				updateFileEdit.Text = openFileDialog.FileName;
				uploadButton.Enabled = true;
			}
		}

		private void checkEdit1_CheckedChanged(object sender, EventArgs e)
		{
			if (checkEdit1.Checked)
			{
				// Mask, edit format and display format are changed together so that typing,
				// editing and display use the same pattern; checking the box adds hour and minute.
				dateEdit.Properties.EditMask = 
				dateEdit.Properties.EditFormat.FormatString = 
				dateEdit.Properties.DisplayFormat.FormatString = "dd.MM.yyyy HH.mm";
			}
			else
			{
				dateEdit.Properties.EditMask = 
				dateEdit.Properties.EditFormat.FormatString = 
				dateEdit.Properties.DisplayFormat.FormatString = "dd.MM.yyyy";
			}
		}

		private void uploadButton_Click(object sender, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			uploadButton.Enabled = false;
			try
			{
				string fileName;
				if (updateFileEdit.Tag is string)
					fileName = updateFileEdit.Tag as string;
				else
					fileName = updateFileEdit.Text;

				// The date is sent as the control's text in its current pattern, not as a DateTime
				// value.
				connector.SetClientUpdate(fileName, dateEdit.Text);
				Cursor = Cursors.Default;
				MessageBox.Show(LocalizationResources.GetString("Design\\Forms\\UpdateForm.cs:389"), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception exc)
			{
				Log.Write(exc);
				Cursor = Cursors.Default;
				MessageBox.Show(string.Format(LocalizationResources.GetString("Design\\Forms\\UpdateForm.cs:398"), exc.Message), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// The button is re-enabled even after a failure, and the list is reloaded from the
				// server in both cases.
				Cursor = Cursors.Default;
				uploadButton.Enabled = true;
			}
			FillUpdatesList();
		}

		private void updatesListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (updatesListBox.SelectedIndices.Count > 0)
				deleteButton.Enabled = true;
			else
				deleteButton.Enabled = false;
		}

		private void deleteButton_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(LocalizationResources.GetString("Design\\Forms\\UpdateForm.cs:420"), LocalizationResources.GetString("appName"), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel) return;

			// The list allows extended multi-selection, so the dates of all selected rows are
			// gathered into one removal request.
			DateTime[] updates = new DateTime[updatesListBox.SelectedIndices.Count];
			
			int j = 0;
			foreach (int i in updatesListBox.SelectedIndices)
			{
				UpdatesListBoxItem u = updatesListBox.Items[i] as UpdatesListBoxItem;
				updates[j++] = u.update;
			}

			Cursor = Cursors.WaitCursor;
			deleteButton.Enabled = false;
			try
			{
				connector.RemoveClientUpdates(updates);				
			}
			catch (Exception exc)
			{
				Log.Write(exc);
				Cursor = Cursors.Default;
				MessageBox.Show(string.Format(LocalizationResources.GetString("Design\\Forms\\UpdateForm.cs:444"), exc.Message), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				Cursor = Cursors.Default;
				deleteButton.Enabled = true;
			}
			FillUpdatesList();
		}
	}
}
