/*
 * Clears the "any" wildcard from each declared item of a document so those values read as unset.
 */
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.EgaisDocProcessor
{
	public class Picking
	{
		internal void SetDefaultFields(Document doc)
		{
			foreach (DocumentItem item in doc.DeclaredItems)
			{
				// A null or "any" product id clears both product and packing, so no packing stays
				// set without a product.
				if (item.ProductId == null || item.ProductId == "any")
				{
					item.ProductId = null;
					item.PackingId = null;
				}
				// The same wildcard rule covers three named fields. Empty values stay as they are.
				var product = (string)item.GetField("АлкоКод");
				if (!string.IsNullOrEmpty(product) && product == "any")
					item.SetField("АлкоКод", null);

				var name = (string)item.GetField("АлкоНаим");
				if (!string.IsNullOrEmpty(name) && name == "any")
					item.SetField("АлкоНаим", null);

				var serial = (string)item.GetField("СкладСерия");
				if (!string.IsNullOrEmpty(serial) && serial == "any")
					item.SetField("СкладСерия", null);

			}
		}
	}

}
