using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The page of the database's products (ProductEditManager's Edit): its products book in a grid. In no part;
	/// written from its callers.
	/// </summary>
	public class ProductsForm : Form
	{
		private readonly EnvironmentHost host;
		private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true };

		public ProductsForm(EnvironmentHost host)
		{
			this.host = host;
			Text = MultiLang.TR.Translate("BLIKaw-1394", "Products");
			Controls.Add(grid);
			RefreshProducts();
		}

		/// <summary>The products the connector reads into the model's (static) products book.</summary>
		private object GetProducts()
		{
			host.Connector.GetProducts();
			return new System.Collections.ArrayList(ProductsBook.Products);
		}

		/// <summary>The products are read from the database again.</summary>
		public void RefreshProducts()
		{
			grid.DataSource = host.Connector == null ? null : GetProducts();
		}
	}
}
