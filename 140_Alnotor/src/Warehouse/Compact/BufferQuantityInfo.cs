/*
 * Records a product's field values as name/value pairs together with a quantity, so that Compare
 * can later test whether another packed product has the same values. Create fills the pairs from
 * the given product.
 */
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Alnotor.Warehouse.Compact
{
	public class BufferQuantityInfo
	{
        public decimal Quantity { get; set; }
		List<KeyValuePair<string, object>> _fields = new List<KeyValuePair<string, object>>();
		public List<KeyValuePair<string, object>> Fields
		{
			get { return _fields; }
		}

		public bool Compare(PackedProduct packedProduct)
		{
			foreach (var p in Fields)
			{
				// object.Equals treats two nulls as equal. With no recorded fields, Compare
				// returns true for any product.
				if (!object.Equals(p.Value, packedProduct.GetField(p.Key)))
				{
					return false;
				}
			}

			return true;
		}

		public static BufferQuantityInfo Create(PackedProduct packedProduct, StringCollection tfields, bool ignoreFields)
		{
			BufferQuantityInfo result = new BufferQuantityInfo();

			if (ignoreFields)
			{
				return result;
			}

			// An empty name list captures every field of the product. Otherwise only the listed
			// names are captured, minus storage names.
			if (tfields.Count == 0)
			{
				foreach (FieldValue f in packedProduct.Fields)
				{
					result.Fields.Add(new KeyValuePair<string, object>(f.FieldName, f.Value));
				}
			}
			else
			{
				foreach (string s in tfields)
				{
                    if (!FillBufferAction.IsStorageName(s))                    
					    result.Fields.Add(new KeyValuePair<string, object>(s, packedProduct.GetField(s)));
				}
			}

			return result;
		}
	}
}
