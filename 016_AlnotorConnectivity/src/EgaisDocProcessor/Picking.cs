/*
 * Clears placeholder values from a picking document's declared items: wherever the product id or
 * one of three named item fields holds "any", that value is set to null.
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
                // A null product id is handled the same as "any", and in both cases the packing id
                // is also cleared.
                if (item.ProductId == null || item.ProductId == "any")
                {
                    item.ProductId = null;
                    item.PackingId = null;
                }

                string code = (string)item.GetField("АлкоКод");
                // Each field is cast to string, and only an exact "any" match is cleared; any
                // other value stays.
                if(!string.IsNullOrEmpty(code) && code == "any")
                {
                    item.SetField("АлкоКод", null);
                }

                string alconame = (string)item.GetField("АлкоНаим");
                if (!string.IsNullOrEmpty(alconame) && alconame == "any")
                {
                    item.SetField("АлкоНаим", null);
                }

                string alconamepacking = (string)item.GetField("СкладСерия");
                if (!string.IsNullOrEmpty(alconamepacking) && alconamepacking == "any")
                {
                    item.SetField("СкладСерия", null);
                }


            }
        }

    }
}
