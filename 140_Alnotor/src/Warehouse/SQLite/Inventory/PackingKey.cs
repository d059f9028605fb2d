/*
 * Serves as a composite key built from a product id, a packing id and a barcode. Two keys are
 * equal when all three strings match, and the hash mixes the same three values, so the key can be
 * used in hash-based collections.
 */
using System.Collections.Generic;

namespace Alnotor.Warehouse.SQLite.Inventory
    {
    public class PackingKey
        {
        public PackingKey(string productId, string packingId, string barcode)
            {
            this.ProductId = productId;
            this.PackingId = packingId;
            this.Barcode = barcode;
            }

        public string ProductId { get; set; }
        public string PackingId { get; set; }
        public string Barcode { get; set; }

        public override bool Equals(object obj)
            {
            // A null argument or an object of another type is never equal; a subclass instance
            // with the same three values is equal.
            var pk = obj as PackingKey;
            if (pk == null)
                return false;
            else
                return this.ProductId == pk.ProductId && this.PackingId == pk.PackingId && this.Barcode == pk.Barcode;
            }
        public override int GetHashCode()
            {
            var hashCode = 318489029;
            // The default comparer hashes a null string to 0, so null parts are allowed. The
            // multiplication may wrap around, which keeps the arithmetic within int.
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(ProductId);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(PackingId);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Barcode);
            return hashCode;
            }
        }
    }
