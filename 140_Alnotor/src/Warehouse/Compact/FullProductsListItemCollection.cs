using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The list of every product of the book (ProductSelectForm's InitializeForTrie and InitializeForServer), written
	/// from its callers (in no part) over ProductsListItemCollection, whose rows come from ProductsManager. Without
	/// onlyBasePackings a product of several packings is shown without a packing, so that choosing it opens its
	/// packings (as ListToProductsListItemCollection shows it). No part gives the server's whole list of products:
	/// with fromServer the rows come from ProductsManager too (the form's searches and packings still go to the server).
	/// </summary>
	public class FullProductsListItemCollection : ProductsListItemCollection
	{
		private readonly bool onlyBasePackings;

		public FullProductsListItemCollection(ListBox lb, string itemFormat, bool onlyBasePackings, bool fromServer)
			: base(lb, itemFormat)
		{
			this.onlyBasePackings = onlyBasePackings;
		}

		public override ListItem this[int index]
		{
			get
			{
				ListItem li = base[index];
				PackedProduct pp = li.Tag as PackedProduct;
				if (!onlyBasePackings && pp != null && pp.Product.Packings.Count > 1)
					li.Tag = new PackedProduct(pp.Product, null);
				return li;
			}
		}
	}
}
