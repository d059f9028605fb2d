using System;
using System.Collections;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Alnotor.Warehouse.Design
{
	public delegate void GridViewEventHandler(object sender, GridView gridView);

	/// <summary>
	/// The designer's documents page's grid (DocumentsForm; written from its callers: the control is in no
	/// part): the database's documents, of the filter's types or all, read through the connector, one row a document.
	/// Rows added are new documents; Save removes the removed ones from the database and writes the others. The page
	/// edits no products or units, so they never change here.
	/// </summary>
	public class DocumentsControl : UserControl
	{
		private readonly GridControl grid = new GridControl();
		private readonly GridView view;
		private DocumentCollection documents = new DocumentCollection();
		private string[] docTypes;

		public DocumentsControl()
		{
			view = new GridView(grid);
			grid.MainView = view;
			grid.Dock = DockStyle.Fill;
			view.CellValueChanged += (s, e) => OnChanged(true);
			Controls.Add(grid);
		}

		public event EventHandler ChangedEvent;
		public event GridViewEventHandler ExpandedViewChanged;

		public bool AutoLoad { get; set; }
		public ServerProductsList Products { get; set; }
		public StorageConnector Connector { get; private set; }
		public DocumentCollection RemovedDocuments { get; } = new DocumentCollection();
		public ProductCollection RemovedProducts { get; } = new ProductCollection();
		public bool Changed { get; private set; }
		public bool ProductsChanged { get { return false; } }
		public bool UnitsChanged { get { return false; } }
		public GridView ActiveView { get { return view; } }

		public Document SelectedDocument
		{
			get { return view.GetFocusedRow() as Document; }
		}

		public void SetEnvironmentHost(EnvironmentHost host)
		{
			if (Connector == null)
				Connector = host.Connector;
		}

		public void SetStorageConnector(StorageConnector connector)
		{
			Connector = connector;
		}

		public void SetDocTypeFilter(params string[] docTypes)
		{
			this.docTypes = docTypes;
		}

		public void SetDocuments(DocumentCollection documents)
		{
			this.documents = documents;
			grid.DataSource = documents;
		}

		public DocumentCollection GetDocuments()
		{
			return documents;
		}

		public void LoadDocuments()
		{
			DocumentCollection loaded = new DocumentCollection();
			foreach (string docType in docTypes ?? new string[] { null })
				foreach (Document document in Connector.GetDocuments(docType, false))
					loaded.Add(document);
			RemovedDocuments.Clear();
			SetDocuments(loaded);
			SetUnchanged();
		}

		public void RefreshDocuments()
		{
			LoadDocuments();
		}

		public void Save()
		{
			FinishEditCell();
			if (RemovedDocuments.Count > 0)
				Connector.RemoveDocuments(RemovedDocuments);
			Connector.SetDocuments(documents);
			RemovedDocuments.Clear();
			SetUnchanged();
		}

		public void AddRecord(GridView gridView)
		{
			(gridView ?? view).AddNewRow();
			OnChanged(true);
		}

		public void RemoveRecord()
		{
			Document document = SelectedDocument;
			if (document != null)
				RemovedDocuments.Add(document);
			view.DeleteRow(view.FocusedRowHandle);
			OnChanged(true);
		}

		/// <summary>All rows of the shown table go.</summary>
		public void ClearTable()
		{
			IList rows = view.DataSource as IList;
			if (rows != null)
				rows.Clear();
			grid.RefreshDataSource();
			OnChanged(true);
		}

		public void FinishEditCell()
		{
			view.CloseEditor();
		}

		public void ResetFocus()
		{
			grid.Focus();
		}

		public void SetUnchanged()
		{
			OnChanged(false);
		}

		private void OnChanged(bool changed)
		{
			Changed = changed;
			if (ChangedEvent != null)
				ChangedEvent(this, EventArgs.Empty);
		}
	}
}
