/*
 * Lets the user edit, add, remove and reorder a table's columns on a private copy, and commits the
 * copy only on OK. InitializeColumns copies each column into editedColumns. Each button handler
 * changes that copy and calls UpdateDataSource, which rebuilds the list box; the handler then
 * reselects an item, and listBox_SelectedIndexChanged refills the property grid from it. The
 * updating flag keeps that handler quiet while the list is rebuilt. OnClosing writes the copy back
 * into the table's own collection only when the result is OK.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Special.Design;
using MultiLang;

namespace Alnotor.GlyphDesigner {
	/// <summary>
	/// Dialog for editing the columns of a table.
	/// </summary>
	public class ColumnsEditorForm : System.Windows.Forms.Form {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Button addButton;
		private System.Windows.Forms.Button removeButton;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.PropertyGrid propertyGrid;
		private DevExpress.XtraEditors.ListBoxControl listBox;
		private System.Windows.Forms.Button downButton;
		private System.Windows.Forms.Button upButton;
		
		private TableXRControl table;
		/// <summary>
		/// originalColumns is the collection the table holds; editedColumns holds the copies that
		/// all edits act on until OK.
		/// </summary>
		private ItemsColumnCollection originalColumns, editedColumns;
		/// <summary>
		/// True while UpdateDataSource rebuilds the list, so the selection changes the rebuild
		/// causes are ignored.
		/// </summary>
		private bool updating = false;

		public ColumnsEditorForm(TableXRControl table) {
			if (table == null) {
				throw new ArgumentNullException("table");
			}
			
			this.table = table;

			// The controls must exist before InitializeColumns fills the list box.
			InitializeComponent();

			this.InitializeColumns();
		}

		public TableXRControl Table {
			get { return table; }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColumnsEditorForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel4 = new System.Windows.Forms.Panel();
			this.propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.panel2 = new System.Windows.Forms.Panel();
			this.listBox = new DevExpress.XtraEditors.ListBoxControl();
			this.removeButton = new System.Windows.Forms.Button();
			this.addButton = new System.Windows.Forms.Button();
			this.upButton = new System.Windows.Forms.Button();
			this.downButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.listBox)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Name = "panel1";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.splitter1);
			this.panel3.Controls.Add(this.panel4);
			this.panel3.Controls.Add(this.panel2);
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Name = "panel3";
			// 
			// splitter1
			// 
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.Name = "splitter1";
			this.splitter1.TabStop = false;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.propertyGrid);
			resources.ApplyResources(this.panel4, "panel4");
			this.panel4.Name = "panel4";
			// 
			// propertyGrid
			// 
			resources.ApplyResources(this.propertyGrid, "propertyGrid");
			this.propertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.listBox);
			this.panel2.Controls.Add(this.removeButton);
			this.panel2.Controls.Add(this.addButton);
			this.panel2.Controls.Add(this.upButton);
			this.panel2.Controls.Add(this.downButton);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// listBox
			// 
			resources.ApplyResources(this.listBox, "listBox");
			this.listBox.ItemHeight = 16;
			listBox.Name = "listBox";
			this.listBox.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
			// 
			// removeButton
			// 
			resources.ApplyResources(this.removeButton, "removeButton");
			this.removeButton.Name = "removeButton";
			this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
			// 
			// addButton
			// 
			resources.ApplyResources(this.addButton, "addButton");
			this.addButton.Name = "addButton";
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// upButton
			// 
			resources.ApplyResources(this.upButton, "upButton");
			this.upButton.Name = "upButton";
			this.upButton.Click += new System.EventHandler(this.upButton_Click);
			// 
			// downButton
			// 
			resources.ApplyResources(this.downButton, "downButton");
			this.downButton.Name = "downButton";
			this.downButton.Click += new System.EventHandler(this.downButton_Click);
			// 
			// okButton
			// 
			resources.ApplyResources(this.okButton, "okButton");
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Name = "okButton";
			// 
			// cancelButton
			// 
			resources.ApplyResources(this.cancelButton, "cancelButton");
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			// 
			// ColumnsEditorForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "ColumnsEditorForm";
			this.ShowInTaskbar = false;
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.listBox)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		void InitializeColumns() {
			// save the original collection
			this.originalColumns = table.Columns;
			// create a copy of collection for editing
			this.editedColumns = new ItemsColumnCollection();
			foreach (ItemsColumn column in originalColumns) {
				// Each column is copied field by field, so grid edits touch only the copies and
				// Cancel leaves the table's columns as they were.
				var newColumn = new ItemsColumn();
				newColumn.Align = column.Align;
				newColumn.Format = column.Format;
				newColumn.Title = column.Title;
				newColumn.Width = column.Width;
				editedColumns.Add(newColumn);
			}
			// update list box from the copy
			UpdateDataSource();

			// select the first item
			if (listBox.Items.Count > 0) {
				this.listBox.SelectedIndex = 0;
			}
		}

		void UpdateDataSource() {
			this.updating = true;
			
			this.listBox.BeginUpdate();
			// Clearing the selection and items does not reach the property grid because updating
			// is set; callers reselect an item afterwards.
			this.listBox.SelectedIndex = -1;
			this.listBox.Items.Clear();

			foreach (ItemsColumn column in editedColumns) {
				this.listBox.Items.Add(column);
			}

			this.listBox.EndUpdate();

			this.updating = false;
		}

		private void listBox_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (updating) {
				return;
			}
			
			if (this.listBox.SelectedItem == null) {
				this.propertyGrid.SelectedObject = null;
				return;
			}

			// retrieve descriptors
			System.ComponentModel.PropertyDescriptorCollection descriptors = TypeDescriptor.GetProperties(this.listBox.SelectedItem);

			// create collection of new descriptors
			Special.Design.PropertyDescriptorCollection newDescriptors = new Special.Design.PropertyDescriptorCollection();
			foreach (System.ComponentModel.PropertyDescriptor descriptor in descriptors) {
				// retrieve attributes for the new descriptor
				Attribute[] newAttributes = new Attribute[descriptor.Attributes.Count + 1];
				// One extra slot is made for a category: with 3 attributes the array has 4
				// entries, the loop stops at i = 3, and the category lands in that last slot.
				int i = 0;
				for (; i < descriptor.Attributes.Count; i++) newAttributes[i] = descriptor.Attributes[i];

				// add category attribute
				newAttributes[i] = new CategoryAttribute(TR.Translate("BLLv8g-42", "Display"));

				// create new descriptor and add it to the collection
				Special.Design.PropertyDescriptor newDescriptor = new Special.Design.PropertyDescriptor(this.listBox.SelectedItem, descriptor.Name, newAttributes);

				newDescriptors.Add(newDescriptor);
			}

			// localize
			ModelDesignUtils.LocalizeProperties(this.propertyGrid.SelectedObject, newDescriptors, new System.Globalization.CultureInfo("ru-RU"), true);

			// show descriptors in the property grid
			this.propertyGrid.SelectedObject = new Special.Design.ComponentPropertiesWrapper(this.listBox.SelectedItem, newDescriptors);
		}

		private void addButton_Click(object sender, System.EventArgs e) {
			// add a new column
			ItemsColumn column = new ItemsColumn();
			this.editedColumns.Add(column);

			// update the list box
			UpdateDataSource();

			// select the new column
			this.listBox.SelectedItem = column;
		}

		/// <summary>
		/// Removes the selected column and reselects at the same position, clamped to the new end.
		/// When the list empties, the grid is cleared by hand, because the selection change made by
		/// the rebuild was ignored.
		/// </summary>
		private void removeButton_Click(object sender, System.EventArgs e) {
			if (this.listBox.SelectedItem != null) {
				// Example: removing index 2 of 3 leaves 2 items, and Min(2, 1) selects index 1.
				int index = this.listBox.SelectedIndex;

				// remove the selected column
				editedColumns.Remove(this.listBox.SelectedItem as ItemsColumn);
				// update the list box
				UpdateDataSource();

				// select next column

				if (editedColumns.Count == 0) {
					// sorry, nothing to select
					this.propertyGrid.SelectedObject = null;
					return;
				}

				// select new item
				this.listBox.SelectedIndex = Math.Min(index, editedColumns.Count - 1);
			}
		}

		/// <summary>
		/// Rebuilds the list after any grid edit so each entry's ToString text shows the new
		/// values, then reselects the same column object.
		/// </summary>
		private void propertyGrid_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e) {
			// store selected object before updating the data source (it will be reset because the list box will be rebuilt)
			object selectedObject = this.listBox.SelectedItem;

			// update list box data from the list
			UpdateDataSource();

			// restore the selection
			this.listBox.SelectedItem = selectedObject;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
			// The table's collection is emptied and refilled with the edited copies, so it stays
			// the same collection instance, and then the table is rebuilt. Any other result drops
			// the copies.
			if (DialogResult == DialogResult.OK) {
				// copy edited items to the original collection
				originalColumns.Clear();
				foreach (ItemsColumn column in editedColumns) {
					originalColumns.Add(column);
				}
				// rebuild the table
				this.table.BuildTable();
			}

			base.OnClosing (e);
		}

		private void upButton_Click(object sender, System.EventArgs e) {
			int index = this.listBox.SelectedIndex;
			// Index 0 cannot move up and -1 means nothing is selected. For [A, B, C] with C at 2,
			// removing gives [A, B] and inserting at 1 gives [A, C, B]. Remove and insert are used
			// because the collection's OnSet throws NotSupportedException.
			if (index <= 0) {
				return;
			}

			ItemsColumn column = this.listBox.SelectedItem as ItemsColumn;
			editedColumns.RemoveAt(index);

			editedColumns.Insert(index - 1, column);
			UpdateDataSource();

			this.listBox.SelectedIndex = index - 1;
		}

		private void downButton_Click(object sender, System.EventArgs e) {
			int index = this.listBox.SelectedIndex;
			// Skips when nothing is selected or the last item is. For [A, B, C] with A at 0,
			// removing gives [B, C] and inserting at 1 gives [B, A, C].
			if (index < 0 || index >= this.listBox.Items.Count - 1) {
				return;
			}

			ItemsColumn column = this.listBox.SelectedItem as ItemsColumn;
			editedColumns.RemoveAt(index);

			editedColumns.Insert(index + 1, column);
			UpdateDataSource();

			this.listBox.SelectedIndex = index + 1;
		}
	}
}
