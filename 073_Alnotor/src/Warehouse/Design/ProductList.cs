/*
 * Supplies a grid column combo box editor whose selected index falls back to the product of the
 * grid's focused row. When connected to a column, the repository item records that column's
 * GridView and passes itself to each editor it creates. An editor with no selection reads the
 * focused row's ProductId and searches the item list for a matching product.
 */
using Alnotor.Warehouse;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using System.ComponentModel;


namespace Alnotor.Warehouse.Design
{
	internal class ProductComboBox:ComboBoxEdit
	{
		ProductListRepositoryItem owner;

		public ProductComboBox(ProductListRepositoryItem owner)
		{
			this.owner = owner;
		}

		public override int SelectedIndex
		{
			get
			{
				int e = base.SelectedIndex;
				try
				{
					// With no selection, this returns the position of the first ProductListItem
					// whose product Id equals the focused row's ProductId string. For example, a
					// match on the third item gives 2. With no match, or if anything throws, the
					// base value is returned.
					if (e == -1)
					{
						object o = owner.GetFocusedRow();
						string id = o as string;
						if (id != null)
						{
								int c = 0;
								foreach (object item in owner.Items)
								{
									DocumentsControl.ProductListItem p = item as DocumentsControl.ProductListItem;
									if (p != null && p.Product.Id == id)
									{
										return c;
									}
									c++;
								}
						}
						
					}

				} catch
				{ }
				return e;

			} set
			{
				base.SelectedIndex = value;
			}
		}

	}

	internal class ProductListRepositoryItem : RepositoryItemComboBox
	{
		GridView ownerGridView;
		public ProductListRepositoryItem()
		{
				
		}

		public override BaseEdit CreateEditor()
		{
			return new ProductComboBox(this);
		} 

		public object GetFocusedRow()
		{
			// Returns null when no view is recorded or the focused row handle is negative.
			if (ownerGridView != null && ownerGridView.FocusedRowHandle >= 0)
			{
				return ownerGridView.GetFocusedRowCellValue("ProductId");
			}
			else return null;
		}

		public override void Connect(object connector)
		{
			base.Connect(connector);

			// Only column connectors record a view, and each ShowingEditor event then re-records
			// the sending view.
			if (connector is GridColumn)
			{
				GridColumn col = connector as GridColumn; 
				ownerGridView = col.View as GridView;
				ownerGridView.ShowingEditor += new CancelEventHandler(ownerGridView_ShowingEditor);
			}

		}

		void ownerGridView_ShowingEditor(object sender, CancelEventArgs e)
		{
 			ownerGridView = sender as GridView; 
		}

		}
}
