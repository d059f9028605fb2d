using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Alnotor.CompactForms;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Shows the header information and the lines of a document.
    /// </summary>
    public class DocumentInfoForm : Alnotor.CompactForms.Form
	{
        #region designer

        #region  AutoGen fields
        private Alnotor.CompactForms.AdvLabel docNameLabel;
        private Alnotor.CompactForms.AdvLabel dateLabel;
        private Alnotor.CompactForms.AdvLabel modifiedLabel;
        private Alnotor.CompactForms.Control control1;
        private Alnotor.CompactForms.ListBox itemsListBox;
        private Alnotor.CompactForms.AdvLabel warehouseLabel;
        private Alnotor.CompactForms.AdvButton exitButton;
        private System.Windows.Forms.MainMenu mainMenu1;
        private Alnotor.CompactForms.AdvLabel advLabel1;
        private Alnotor.CompactForms.AdvLabel advLabel2;
        private Alnotor.CompactForms.AdvLabel advLabel3;
        private Alnotor.CompactForms.AdvLabel advLabel4;
        private Alnotor.CompactForms.AdvLabel descriptionLabel;
        private Alnotor.CompactForms.AdvLabel modeHeaderLabel;
        private Alnotor.CompactForms.AdvButton changeButton;
        private Alnotor.CompactForms.AdvLabel listLabel;
        #endregion

		private Document document;
        private SafeThreadEx remoteThread = null;
        private ListItem addingElement = null;
        private Alnotor.CompactForms.ProgressBar exchangeBar = null;
        private DocumentItemCollection viewItems = null;
        private bool openContent = false;
        private bool finishing = false;

		public DocumentInfoForm(Document document)
		{
            InitializeComponent();
            finishing = false;

            if (FormOptions.OSVersion == CompactForms.OSVersion.CE)
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            else
                this.Menu = mainMenu1;

            if (document == null) throw new Exception("Document cannot be null.");
			this.document = document;
			
			this.Text = this.document.Name;
			itemsListBox.Visible = false;
			changeButton.Focus();
		}

		public DocumentInfoForm()
		{
			InitializeComponent();
            finishing = false;

            if (FormOptions.OSVersion == CompactForms.OSVersion.CE) this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		}

        public override void UpdateOnShow()
        {
            finishing = false;

            document = FormStack.Session["editedDocument"] as Document;
            if (document == null) document = FormStack.Session["currentSelectedDocument"] as Document;

            if (document == null)
            {
                Log.Write("DocumentInfoForm:Document is not selected for view information.");
                Close();
            }
            else
            {
                this.Text = document.Name;
                itemsListBox.Visible = false;
                changeButton.Focus();

                if (FormStack.Session.Contains("DocumentInfoform.OpenContent"))
                {
                    openContent = (bool)FormStack.Session["DocumentInfoform.OpenContent"];
                    FormStack.Session.Remove("DocumentInfoform.OpenContent");
                }

                exitButton.BringToFront();
                exitButton.Invalidate();

                FillPage();
            }
        }

        /// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            base.Dispose(disposing);
		}

		#region Web Form Designer generated code
        /// <summary>
        /// Fills the header labels and the lines list of the document
        /// </summary>
        private void FillPage()
        {
            try
            {
                DocumentType docType = MainApp.CurrentGroup.DocumentTypes.FindByName(document.DocumentTypeName);
                this.docNameLabel.Text = document.Name;
                this.warehouseLabel.Text = MainApp.CurrentUser.Warehouses.FindById(document.WarehouseId).Name;
                this.dateLabel.Text = document.CreateDate.ToString("dd.MM.yyyy");
                this.modifiedLabel.Text = document.Modified ? LocalizationResources.GetString("Core\\Forms\\DocumentInfoForm.cs:117") : LocalizationResources.GetString("Core\\Forms\\DocumentInfoForm.cs:117:1");
                if (document.Description == null || document.Description == "") this.descriptionLabel.Text = LocalizationResources.GetString("Core\\Forms\\DocumentInfoForm.cs:120");
                else this.descriptionLabel.Text = document.Description;
                this.itemsListBox.Items.Clear();
            }
            catch (Exception e)
            {
                Log.Write("DocumentInfoForm:FillPage", e);
            }

            base.ResumeLayout();
            base.Invalidate();
            
            if (MainApp.CurrentGroup.ServerSideInventory) FillLinesRemote();
            else FillLinesLocal();
        }

        private void FillLinesLocal()
        {
            try
            {
                // Get document type information
                DocumentType docType = MainApp.CurrentGroup.DocumentTypes.FindByName(document.DocumentTypeName);

                // Get items for output
                DocumentItemCollection items;
                if (viewItems != null)
                    items = viewItems;
                else
                    items = document.DeclaredItems;

                EventHandler preAdd = new EventHandler(PreAddElement);
                EventHandler finishAdd = new EventHandler(FinishAddElement);

                // Iterate over items list
                foreach (DocumentItem item in items)
                {
                    if (finishing) return;

                    ListItem lItem = null;
                    Product product = null;
                    Packing packing = null;

                    this.Invoke(preAdd);

                    // Get product and packing objects for current item
                    if (item.ProductId != "" && item.ProductId != null)
                    {
                        product = ProductsManager.FindById(item.ProductId);
                        if (product == null)
                        {
                            lItem = new MultiLineListItem(LocalizationResources.GetString("Core\\Forms\\DocumentInfoForm.cs:174"));
                            lItem.Tag = LocalizationResources.GetString("Core\\Forms\\DocumentInfoForm.cs:175"); // identity of empty row

                            this.addingElement = lItem;
                            this.Invoke(finishAdd);

                            continue; // go to next item
                        }
                        else
                        {
                            if (item.PackingId != "" && item.PackingId != null)
                            {
                                packing = product.Packings.FindById(item.PackingId);
                                
                                if (packing == null)
                                {
                                    Product newProduct = ProductsManager.NewProducts.FindById(product.Id);
                                    if (newProduct != null) packing = newProduct.Packings.FindById(item.PackingId);
                                }
                            }
                            else
                                packing = product.BasePacking;
                        }
                    }

                    string docCells = "";

                    // Exractions
                    if (item.FirstCellId != null && item.FirstCellId != "")
                    {
                        Cell cell = AdvancedOps.FindCell(item.FirstCellId);
                        if (cell != null)
                            docCells += cell.Name;
                        else
                        {
                            Pallet pallet = AdvancedOps.FindPallet(item.FirstCellId);
                            if (pallet == null)
                                docCells += LocalizationResources.GetString("Core\\Forms\\DocumentInfoForm.cs:214");
                            else
                                docCells += pallet.ToString();
                        }
                    }

                    // Receptions
                    if (item.SecondCellId != null && item.SecondCellId != "")
                    {
                        if (docCells != "") docCells += "; ";
                        Cell cell = AdvancedOps.FindCell(item.SecondCellId);
                        if (cell != null)
                            docCells += cell.Name;
                        else
                        {
                            Pallet pallet = AdvancedOps.FindPallet(item.SecondCellId);
                            if (pallet == null)
                                docCells += LocalizationResources.GetString("Core\\Forms\\DocumentInfoForm.cs:230");
                            else
                                docCells += pallet.ToString();
                        }
                    }

                    // if it is if not product, and not cells, then skip this line (e.g. empty clarification)
                    if (product == null && docCells == "") continue;

                    MultiInfoListItem multiItem = new MultiInfoListItem();

                    if (product == null)
                    {
                        multiItem.ViewObjects.Add(docCells);
                        this.addingElement = multiItem;
                        this.Invoke(finishAdd);

                        continue;
                    }

                    multiItem.ViewObjects.Add(product.Name);
                    if (docCells != "") multiItem.ViewObjects.Add(docCells);

                    // Adding required fields of item
                    string fields = "";
                    foreach (FieldValue field in item.Fields)
                        if (field.Value != null)
                            fields += field.FieldName + ": " + Convertion.Convert(field.Value, typeof(string)) + "; ";
                    if (fields != "") multiItem.ViewObjects.Add(fields);

                    // Adding quantites
                    if (product.QuantityPolicy == null)
                    {
                        string currentQuantity = item.CurrentQuantity.ToString();
                        if (docType.ShowDeclaredQuantities && item.DeclaredQuantity != 0)
                            currentQuantity += string.Format(LocalizationResources.GetString("Core\\Forms\\DocumentInfoForm.cs:267"), item.DeclaredQuantity);

                        if (packing != null)
                            if (packing.Name != null)
                                currentQuantity += " " + packing.Name;

                        multiItem.ViewObjects.Add(currentQuantity);
                    }
                    else
                    {
                        decimal current = item.CurrentQuantity;
                        decimal declared = item.DeclaredQuantity;

                        Packing basePacking = packing;
                        current *= basePacking.UnitsQuantity;
                        declared *= basePacking.UnitsQuantity;

                        string currentQuantity = "";

                        for (int i = 0; i < product.QuantityPolicy.PackingIds.Count; i++)
                        {
                            string packId = product.QuantityPolicy.PackingIds[i];
                            Packing currentPacking = product.Packings.FindById(packId);
                            
                            if (i == product.QuantityPolicy.PackingIds.Count - 1)
                            {
                                // Calculate float last packing

                                current = System.Math.Round(current / currentPacking.UnitsQuantity, 3);
                                declared = System.Math.Round(declared / currentPacking.UnitsQuantity, 3);

                                currentQuantity += current.ToString();
                                if (docType.ShowDeclaredQuantities && declared > 0) currentQuantity += string.Format(LocalizationResources.GetString("Core\\Forms\\DocumentInfoForm.cs:295"), declared);
                                currentQuantity += " " + currentPacking.Name;
                            }
                            else
                            {
                                // Calculate integer part

                                int cur = (int)(current / currentPacking.UnitsQuantity);
                                int dec = (int)(declared / currentPacking.UnitsQuantity);
                                
                                current = current - cur * currentPacking.UnitsQuantity;
                                declared = declared - dec * currentPacking.UnitsQuantity;
                                
                                currentQuantity += cur.ToString();
                                if (docType.ShowDeclaredQuantities && dec > 0) currentQuantity += string.Format(LocalizationResources.GetString("Core\\Forms\\DocumentInfoForm.cs:307"), dec);
                                currentQuantity += " " + currentPacking.Name + "; ";
                            }
                        }

                        if (currentQuantity != "")
                            multiItem.ViewObjects.Add(currentQuantity);
                    }

                    lItem = multiItem;

                    // Compare current and declared quantity
                    if (item.CurrentQuantity >= item.DeclaredQuantity)
                        lItem.BackColor = Color.Gold;

                    this.addingElement = lItem;
                    this.Invoke(finishAdd);
                }

                this.Invoke(new EventHandler(FinishAll));
            }
            catch (Exception e)
            {
                Log.Write("DocumentInfoForm:FillPageLocal", e);
            }
        }

        private void FillLinesRemote()
        {
            try
            {
                exchangeBar = new Alnotor.CompactForms.ProgressBar();
                exchangeBar.Height = 12; exchangeBar.Width = itemsListBox.Width;
                exchangeBar.Location = new Point(itemsListBox.Left, changeButton.Top - 13);
                exchangeBar.ForeColor = Color.DarkGreen; exchangeBar.ErrorColor = Color.Red;
                exchangeBar.Maximum = document.DeclaredItems.Count;

                descriptionLabel.Height = descriptionLabel.Height - 12;
                itemsListBox.Height = itemsListBox.Height - 12;
                this.Controls.Add(exchangeBar);
                exchangeBar.BringToFront();

                remoteThread = new SafeThreadEx(new ThreadStart(FillLinesLocal));
                remoteThread.Start();
            }
            catch (Exception e)
            {
                Log.Write("DocumentInfoForm:FillPageRemote", e);
            }
        }

        private void PreAddElement(object sender, EventArgs e)
        {
        }

        private void FinishAddElement(object sender, EventArgs e)
        {
            if (finishing) return;

            itemsListBox.Items.Add(this.addingElement);
            itemsListBox.Invalidate();
            
            if (exchangeBar != null)
                if (addingElement.Tag != null && addingElement.Tag.ToString() == LocalizationResources.GetString("Core\\Forms\\DocumentInfoForm.cs:383")) exchangeBar.AddValue(false); else exchangeBar.AddValue(true);
        }

        private void FinishAll(object sender, EventArgs e)
        {
            if (finishing) return;
            RemoveExchangeBar();
        }

        private void RemoveExchangeBar()
        {
            if (exchangeBar == null) return;
            this.Controls.Remove(exchangeBar);
            descriptionLabel.Height = descriptionLabel.Height + 12;
            itemsListBox.Height = itemsListBox.Height + 12;
            exchangeBar = null;
        }

		#region PlatformDirected Code - DO NOT EDIT
        // NOTE: The following procedure is required by the Platform Designer.
		// Do not modify it using the code editor.
		private void InitializeComponent()
		{
            this.docNameLabel = new Alnotor.CompactForms.AdvLabel();
            this.dateLabel = new Alnotor.CompactForms.AdvLabel();
            this.modifiedLabel = new Alnotor.CompactForms.AdvLabel();
            this.control1 = new Alnotor.CompactForms.Control();
            this.itemsListBox = new Alnotor.CompactForms.ListBox();
            this.warehouseLabel = new Alnotor.CompactForms.AdvLabel();
            this.exitButton = new Alnotor.CompactForms.AdvButton();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.advLabel1 = new Alnotor.CompactForms.AdvLabel();
            this.advLabel2 = new Alnotor.CompactForms.AdvLabel();
            this.advLabel3 = new Alnotor.CompactForms.AdvLabel();
            this.advLabel4 = new Alnotor.CompactForms.AdvLabel();
            this.modeHeaderLabel = new Alnotor.CompactForms.AdvLabel();
            this.descriptionLabel = new Alnotor.CompactForms.AdvLabel();
            this.changeButton = new Alnotor.CompactForms.AdvButton();
            this.listLabel = new Alnotor.CompactForms.AdvLabel();
            // 
            // docNameLabel
            // 
            this.docNameLabel.AnchorBottom = false;
            this.docNameLabel.AnchorLeft = true;
            this.docNameLabel.AnchorRight = true;
            this.docNameLabel.AnchorTop = false;
            this.docNameLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.docNameLabel.BorderColor = System.Drawing.Color.Transparent;
            this.docNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.docNameLabel.ForeColor = System.Drawing.Color.DarkRed;
            this.docNameLabel.Location = new System.Drawing.Point(74, 4);
            this.docNameLabel.Size = new System.Drawing.Size(160, 32);
            this.docNameLabel.Text = "docNameLabel";
            this.docNameLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // dateLabel
            // 
            this.dateLabel.AnchorBottom = false;
            this.dateLabel.AnchorLeft = true;
            this.dateLabel.AnchorRight = true;
            this.dateLabel.AnchorTop = false;
            this.dateLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.dateLabel.BorderColor = System.Drawing.Color.Transparent;
            this.dateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular);
            this.dateLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dateLabel.Location = new System.Drawing.Point(54, 54);
            this.dateLabel.Size = new System.Drawing.Size(188, 16);
            this.dateLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // modifiedLabel
            // 
            this.modifiedLabel.AnchorBottom = false;
            this.modifiedLabel.AnchorLeft = true;
            this.modifiedLabel.AnchorRight = true;
            this.modifiedLabel.AnchorTop = false;
            this.modifiedLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.modifiedLabel.BorderColor = System.Drawing.Color.Transparent;
            this.modifiedLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular);
            this.modifiedLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.modifiedLabel.Location = new System.Drawing.Point(114, 72);
            this.modifiedLabel.Size = new System.Drawing.Size(128, 16);
            this.modifiedLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // control1
            // 
            this.control1.AnchorBottom = false;
            this.control1.AnchorLeft = false;
            this.control1.AnchorRight = false;
            this.control1.AnchorTop = false;
            this.control1.BackColor = System.Drawing.Color.MidnightBlue;
            this.control1.Location = new System.Drawing.Point(4, 90);
            this.control1.Size = new System.Drawing.Size(228, 1);
            this.control1.Text = "control1";
            // 
            // itemsListBox
            // 
            this.itemsListBox.AnchorBottom = true;
            this.itemsListBox.AnchorLeft = true;
            this.itemsListBox.AnchorRight = true;
            this.itemsListBox.AnchorTop = true;
            this.itemsListBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.itemsListBox.DrawBorder = false;
            this.itemsListBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
            this.itemsListBox.ForeColor = System.Drawing.Color.DarkBlue;
            this.itemsListBox.Location = new System.Drawing.Point(4, 54);
            this.itemsListBox.RecalcItems = false;
            this.itemsListBox.SelectedIndex = -1;
            this.itemsListBox.SelectedItem = null;
            this.itemsListBox.Size = new System.Drawing.Size(228, 196);
            this.itemsListBox.Text = "advListBox1";
            this.itemsListBox.TextColor = System.Drawing.Color.Black;
            // 
            // warehouseLabel
            // 
            this.warehouseLabel.AnchorBottom = false;
            this.warehouseLabel.AnchorLeft = true;
            this.warehouseLabel.AnchorRight = true;
            this.warehouseLabel.AnchorTop = false;
            this.warehouseLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.warehouseLabel.BorderColor = System.Drawing.Color.Transparent;
            this.warehouseLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular);
            this.warehouseLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.warehouseLabel.Location = new System.Drawing.Point(54, 36);
            this.warehouseLabel.Size = new System.Drawing.Size(184, 16);
            this.warehouseLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // exitButton
            // 
            this.exitButton.AnchorBottom = true;
            this.exitButton.AnchorLeft = false;
            this.exitButton.AnchorRight = true;
            this.exitButton.AnchorTop = false;
            this.exitButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.exitButton.ForeColor = System.Drawing.Color.Black;
            this.exitButton.Location = new System.Drawing.Point(120, 252);
            this.exitButton.QuickKey = System.Windows.Forms.Keys.Enter;
            this.exitButton.Size = new System.Drawing.Size(112, 24);
            this.exitButton.Text = LocalizationResources.GetString("Core\\Forms\\DocumentInfoForm.cs:531");
            this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
            this.exitButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.exitButton_KeyDown);
            // 
            // advLabel1
            // 
            this.advLabel1.AnchorBottom = false;
            this.advLabel1.AnchorLeft = false;
            this.advLabel1.AnchorRight = false;
            this.advLabel1.AnchorTop = false;
            this.advLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.advLabel1.BorderColor = System.Drawing.Color.Transparent;
            this.advLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.advLabel1.Location = new System.Drawing.Point(4, 2);
            this.advLabel1.Size = new System.Drawing.Size(70, 16);
            this.advLabel1.Text = LocalizationResources.GetString("Core\\Forms\\DocumentInfoForm.cs:546");
            this.advLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // advLabel2
            // 
            this.advLabel2.AnchorBottom = false;
            this.advLabel2.AnchorLeft = false;
            this.advLabel2.AnchorRight = false;
            this.advLabel2.AnchorTop = false;
            this.advLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.advLabel2.BorderColor = System.Drawing.Color.Transparent;
            this.advLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.advLabel2.Location = new System.Drawing.Point(4, 36);
            this.advLabel2.Size = new System.Drawing.Size(48, 16);
            this.advLabel2.Text = LocalizationResources.GetString("Core\\Forms\\DocumentInfoForm.cs:560");
            this.advLabel2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // advLabel3
            // 
            this.advLabel3.AnchorBottom = false;
            this.advLabel3.AnchorLeft = false;
            this.advLabel3.AnchorRight = false;
            this.advLabel3.AnchorTop = false;
            this.advLabel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.advLabel3.BorderColor = System.Drawing.Color.Transparent;
            this.advLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.advLabel3.Location = new System.Drawing.Point(4, 54);
            this.advLabel3.Size = new System.Drawing.Size(44, 16);
            this.advLabel3.Text = LocalizationResources.GetString("Core\\Forms\\DocumentInfoForm.cs:574");
            this.advLabel3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // advLabel4
            // 
            this.advLabel4.AnchorBottom = false;
            this.advLabel4.AnchorLeft = false;
            this.advLabel4.AnchorRight = false;
            this.advLabel4.AnchorTop = false;
            this.advLabel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.advLabel4.BorderColor = System.Drawing.Color.Transparent;
            this.advLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.advLabel4.Location = new System.Drawing.Point(4, 72);
            this.advLabel4.Size = new System.Drawing.Size(108, 16);
            this.advLabel4.Text = LocalizationResources.GetString("Core\\Forms\\DocumentInfoForm.cs:588");
            this.advLabel4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // modeHeaderLabel
            // 
            this.modeHeaderLabel.AnchorBottom = false;
            this.modeHeaderLabel.AnchorLeft = false;
            this.modeHeaderLabel.AnchorRight = false;
            this.modeHeaderLabel.AnchorTop = false;
            this.modeHeaderLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.modeHeaderLabel.BorderColor = System.Drawing.Color.Transparent;
            this.modeHeaderLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.modeHeaderLabel.Location = new System.Drawing.Point(4, 94);
            this.modeHeaderLabel.Size = new System.Drawing.Size(228, 16);
            this.modeHeaderLabel.Text = LocalizationResources.GetString("Core\\Forms\\DocumentInfoForm.cs:602");
            this.modeHeaderLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.AnchorBottom = true;
            this.descriptionLabel.AnchorLeft = true;
            this.descriptionLabel.AnchorRight = true;
            this.descriptionLabel.AnchorTop = true;
            this.descriptionLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.descriptionLabel.BorderColor = System.Drawing.Color.Transparent;
            this.descriptionLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.descriptionLabel.Location = new System.Drawing.Point(4, 112);
            this.descriptionLabel.Size = new System.Drawing.Size(228, 138);
            this.descriptionLabel.Text = "descriptionLabel";
            this.descriptionLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // changeButton
            // 
            this.changeButton.AnchorBottom = true;
            this.changeButton.AnchorLeft = true;
            this.changeButton.AnchorRight = true;
            this.changeButton.AnchorTop = false;
            this.changeButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.changeButton.ForeColor = System.Drawing.Color.Black;
            this.changeButton.Location = new System.Drawing.Point(2, 252);
            this.changeButton.QuickKey = System.Windows.Forms.Keys.Enter;
            this.changeButton.Size = new System.Drawing.Size(112, 24);
            this.changeButton.Text = LocalizationResources.GetString("Core\\Forms\\DocumentInfoForm.cs:630");
            this.changeButton.Click += new System.EventHandler(this.changeButton_Click);
            this.changeButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.changeButton_KeyDown);
            // 
            // listLabel
            // 
            this.listLabel.AnchorBottom = false;
            this.listLabel.AnchorLeft = false;
            this.listLabel.AnchorRight = false;
            this.listLabel.AnchorTop = false;
            this.listLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.listLabel.BorderColor = System.Drawing.Color.Transparent;
            this.listLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.listLabel.Location = new System.Drawing.Point(3, 36);
            this.listLabel.Size = new System.Drawing.Size(228, 16);
            this.listLabel.Text = LocalizationResources.GetString("Core\\Forms\\DocumentInfoForm.cs:645");
            this.listLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.listLabel.Visible = false;
            // 
            // DocumentInfoForm
            // 
            this.ADesignSize = new System.Drawing.Size(234, 280);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(248)))), ((int)(((byte)(248)))));
            this.ClientSize = new System.Drawing.Size(234, 280);
            this.ControlBox = false;
            this.Controls.Add(this.listLabel);
            this.Controls.Add(this.changeButton);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.modeHeaderLabel);
            this.Controls.Add(this.advLabel4);
            this.Controls.Add(this.advLabel3);
            this.Controls.Add(this.advLabel2);
            this.Controls.Add(this.advLabel1);
            this.Controls.Add(this.exitButton);
            this.Controls.Add(this.warehouseLabel);
            this.Controls.Add(this.itemsListBox);
            this.Controls.Add(this.control1);
            this.Controls.Add(this.modifiedLabel);
            this.Controls.Add(this.dateLabel);
            this.Controls.Add(this.docNameLabel);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Text = LocalizationResources.GetString("Core\\Forms\\DocumentInfoForm.cs:674");
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(DocumentInfoForm_Load);
        }

        #endregion
        #endregion
        #endregion

        #region Properties

        public string ExitButtonText
        {
            get { return exitButton.Text; }
            set { exitButton.Text = value; }
        }

        public DocumentItemCollection ViewItems
        {
            get { return viewItems; }
            set
            {
                viewItems = value;
                FillPage();
            }
        }

        #endregion

        #region Form events

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
           
            if (OpenContent) changeButton_Click(this, EventArgs.Empty);
        }

        public bool OpenContent
        {
            get { return openContent; }
            set { openContent = value; }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            changeButton.Focus();
        }
        #endregion

        #region Designer events

        private void exitButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void DocumentInfoForm_Load(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Maximized;
        }

        private void changeButton_Click(object sender, EventArgs e)
        {
            if (!itemsListBox.Visible)
            {            
                this.descriptionLabel.Visible = false;
                this.itemsListBox.Visible = true; 
                this.itemsListBox.BringToFront();
                this.listLabel.Visible = true;
                this.listLabel.BringToFront();
                changeButton.Text = LocalizationResources.GetString("Core\\Forms\\DocumentInfoForm.cs:755");
                
                exitButton.BringToFront();
                exitButton.Invalidate();
            }
            else
            {
                this.descriptionLabel.Visible = true;
                this.itemsListBox.Visible = false;
                this.listLabel.Visible = false;
                changeButton.Text = LocalizationResources.GetString("Core\\Forms\\DocumentInfoForm.cs:764");

                exitButton.BringToFront();
                exitButton.Invalidate();
            }
        }

        private void changeButton_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Down:
                    {
                        if (this.itemsListBox.Visible && this.itemsListBox.Items.Count > 0 &&
                            this.itemsListBox.SelectedIndex < this.itemsListBox.Items.Count - 1)
                            this.itemsListBox.SelectedIndex++;
                        e.Handled = true;
                        break;
                    }
                case Keys.Up:
                    {
                        if (this.itemsListBox.Visible && this.itemsListBox.Items.Count > 0 &&
                            this.itemsListBox.SelectedIndex > 0)
                            this.itemsListBox.SelectedIndex--;
                        e.Handled = true;
                        break;
                    }
                case Keys.Left:
                case Keys.Right:
                    {
                        exitButton.Focus();
                        e.Handled = true;
                        break;
                    }
            }
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void exitButton_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Down:
                    {
                        if (this.itemsListBox.Visible && this.itemsListBox.Items.Count > 0 &&
                            this.itemsListBox.SelectedIndex < this.itemsListBox.Items.Count - 1)
                            this.itemsListBox.SelectedIndex++;
                        e.Handled = true;
                        break;
                    }
                case Keys.Up:
                    {
                        if (this.itemsListBox.Visible && this.itemsListBox.Items.Count > 0 &&
                            this.itemsListBox.SelectedIndex > 0)
                            this.itemsListBox.SelectedIndex--;
                        e.Handled = true;
                        break;
                    }
                case Keys.Left:
                case Keys.Right:
                    {
                        changeButton.Focus();
                        e.Handled = true;
                        break;
                    }
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
        }
        #endregion

        public new void Close()
        {
            finishing = true;
            RemoveExchangeBar();
            base.Close();
        }
	}
}
