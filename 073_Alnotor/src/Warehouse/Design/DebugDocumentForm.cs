/*
 * Shows a single document in the documents grid for debugging and sends edits back through the
 * debugger. The constructor hides saving and refreshing and puts an upload button first on the
 * bar. SetDocument then loads exactly one document and filters the grid to its type. UpdateButtons
 * keeps the add and remove buttons aimed at the selected detail view, never the top-level Document
 * view. The upload handler commits the pending grid edit before passing the document to
 * Debugger.Instance.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using DevExpress.XtraBars;
using Alnotor.Warehouse;
using DevExpress.XtraGrid.Views.Grid;
using System.IO;

namespace Alnotor.Warehouse.Design
{
    class DebugDocumentForm : DocumentsForm
    {
        System.ComponentModel.IContainer components;
        BarButtonItem uploadButtonItem;

        internal DebugDocumentForm(Debugger debuger, EnvironmentHost envHost, ServerProductsList products)
            : base(envHost)
        {
            InitializeComponent();

            AutoLoad = false;
            this.Text = MultiLang.TR.Translate("LC_DebuggingDocument", "Debugging document");
            this.saveButtonItem.Visibility = BarItemVisibility.Never;
            this.refreshButtonItem.Visibility = BarItemVisibility.Never;

            uploadButtonItem = new BarButtonItem();
            // A missing or unreadable icon resource leaves the button without a glyph rather than
            // failing construction.
            try
            {
                Stream imgStream = typeof(DebugDocumentForm).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Com.Design.Icons.Закачать на сервер.ico");
                uploadButtonItem.Glyph = new System.Drawing.Icon(imgStream).ToBitmap();
            }
            catch { }
            uploadButtonItem.Caption = MultiLang.TR.Translate("LC_UploadToTerminal", "Upload to the terminal");
            uploadButtonItem.Hint = MultiLang.TR.Translate("LC_UploadToTerminal", "Upload to the terminal");
            uploadButtonItem.ItemClick += new ItemClickEventHandler(uploadButtonItem_ItemClick);
            // Index 0 puts the upload button ahead of the inherited buttons.
            this.InsertButton(0, uploadButtonItem);

            Products = products;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public void SetDocument(Document document)
        {
            DocumentCollection documents = new DocumentCollection();
            documents.Add(document);
            // The type filter comes from the document itself, so the grid shows only that document
            // type.
            SetDocTypeFilter(new string[] {document.DocumentTypeName});
            SetDocuments(documents);
        }

        /// <summary>
        /// Replaces the inherited closing handling with nothing, so the base logic does not run and
        /// the close is never cancelled here.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
        }

        protected override void UpdateButtons(GridView gridView)
        {
            // The top-level view named "Document" cannot get new rows from this form, so the add
            // button is disabled there and when no view is given.
            if (gridView == null || gridView.Name == "Document")
            {
                this.addButtonItem.Enabled = false;
            }
            else
            {
                this.addButtonItem.Enabled = true;
                this.addButtonItem.Hint = this.addButtonItem.Caption = string.Format(MultiLang.TR.Translate("LC_xxAdd", "Add {0}"), gridView.ViewCaption);
                this.addButtonItem.Tag = gridView;

                try
                {
                    addPopupMenu.ClearLinks();
                    // Adds one popup entry per level, from the given view up through its parents,
                    // stopping before the Document view. For a view nested under a Lines view
                    // under Document, the menu lists the nested view, then Lines. Menu failures
                    // are ignored so the remove button is still updated.
                    GridView currentDetailView = gridView;
                    while (currentDetailView != null && currentDetailView.Name != "Document")
                    {
                        BarButtonItem ddItem = new BarButtonItem(this.barManager1, currentDetailView.ViewCaption);
                        ddItem.Tag = currentDetailView;
                        ddItem.ItemClick += new ItemClickEventHandler(item_ItemClick);
                        addPopupMenu.AddItem(ddItem);

                        currentDetailView = (currentDetailView.ParentView as GridView);
                    }
                }
                catch { }
            }
            // Remove is offered only on a detail view that currently has rows, and its caption
            // names that view.
            if (this.ActiveView == null || this.ActiveView.Name == "Document")
            {
                this.removeButtonItem.Enabled = false;
            }
            else
            {
                this.removeButtonItem.Hint = this.removeButtonItem.Caption = string.Format(MultiLang.TR.Translate("LC_xxDelete", "Delete {0}"), ActiveView.ViewCaption);
                this.removeButtonItem.Enabled = ActiveView.RowCount != 0;
            }
        }

        /// <summary>
        /// Choosing a popup entry retargets the add button to that view, storing it in the button's
        /// Tag as UpdateButtons does.
        /// </summary>
        void item_ItemClick(object sender, ItemClickEventArgs e)
        {
            GridView view = e.Item.Tag as GridView;
            if (view != null)
            {
                this.addButtonItem.Hint = this.addButtonItem.Caption = string.Format(MultiLang.TR.Translate("LC_xxAdd", "Add {0}"), view.ViewCaption);
                this.addButtonItem.Tag = view;
            }
        }


        /// <summary>
        /// Does nothing when there is no debugger instance or no selected document.
        /// </summary>
        void uploadButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                Debugger debugger = Debugger.Instance;
                if (debugger == null)
                    return;
                Document document = this.documentsControl.SelectedDocument;
                if (document == null)
                    return;
                // The open cell edit is committed first so the uploaded document includes it, and
                // the grid is marked unchanged only after a successful upload. A failure is shown
                // in an error box and leaves the change state as it was.
                this.documentsControl.FinishEditCell();
                debugger.UpdateDebugDocument(document);
                this.documentsControl.ResetFocus();
                this.documentsControl.SetUnchanged();
            }catch (Exception x)
            {
                MessageBox.Show(this, string.Format(MultiLang.TR.Translate("LC_xxError", "Error: {0}"), x.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }
    }
}
