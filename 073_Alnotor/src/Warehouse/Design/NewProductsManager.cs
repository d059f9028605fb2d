/*
 * Gives the product-editing manager a new-products form built from the environment host, and gives
 * the node a localized caption.
 */
using MultiLang;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	internal class NewProductsManager : ProductEditManager
	{
		public NewProductsManager(Alnotor.Warehouse.StorageConnector connector, EnvironmentHost envHost)
			: base(connector, envHost)
		{
		}

		protected override System.Windows.Forms.Form CreateEditForm()
		{
			NewProductsForm form = new NewProductsForm(GetEnvironmentHost());

			return form;
		}
		public override string GetDisplayText()
		{
			return "New products".Tr("BLIKdw-1516");
		}
	}
}
