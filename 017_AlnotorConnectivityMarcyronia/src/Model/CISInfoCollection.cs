/*
 * Holds code status records (CISInfo) together with the source rows they came from, and uses them
 * to filter outgoing document products. Create fills two indexes: _hash groups the infos by
 * status, and _hashRows maps a code string to its first row. The Check overloads look up
 * OUT-status infos. Depending on the document type, they drop products with no match, copy the
 * TNVED code from the matched info, or move unusable rows from the document collection to the
 * error collection.
 */
using System;
using Alnotor.Marcyronia.ISMP.ISMPModel;
using Alnotor.Marcyronia.ISMP.ISMPModel.CISProduct;
using Alnotor.Marcyronia.ISMP.ISMPModel.Documents;
using Alnotor.Marcyronia.PreparerService;
using Alnotor.Warehouse;
using System.Collections.Generic;
using System.Linq;
using Alnotor.Marcyronia.TrueApiService;


namespace Alnotor.Connectivity.Marcyronia.Model
{
	public  class CISInfoCollection:List<CISInfo>
	{
		/// <summary>
		/// Private, so instances come only from Create or other members, and both indexes start out
		/// non-null.
		/// </summary>
		private CISInfoCollection()
		{
			this._hash = new Dictionary<CISStatus, List<CISInfo>>();
			this._hashRows = new Dictionary<string, Row>();
		}

		/// <summary>
		/// FindByStatus returns these stored lists themselves, so changes a caller makes to a
		/// returned list show up here.
		/// </summary>
		public Dictionary<CISStatus, List<CISInfo>> _hash { get; set; }

		public Dictionary<string, Row> _hashRows { get; set; }


		public static CISInfoCollection Create(List<CISInfo> collection, RowCollection rows)
		{
			if (collection == null)
			{
				throw new ArgumentNullException(nameof(collection));
			}

			if (rows == null)
			{
				throw new ArgumentNullException(nameof(rows));
			}


			var result = new CISInfoCollection();

			foreach (var cis in collection)
			{
				result.Add(cis);
			}

			// Rows are indexed after all the infos. The order does not matter, because the two
			// indexes are only joined at lookup time.
			foreach (var item in rows)
			{
				result.Add(item);
			}

			return result;
		}

		public void Add(Row row)
		{
			// The key is the first non-empty value of МаркаИСМП, CIS and UituCode. A row with none
			// of them is ignored, and for a repeated key the first row is kept.
			var cis = row.GetField("МаркаИСМП") as string;
			if (string.IsNullOrEmpty(cis))
			{
				cis = row.GetField("CIS") as string;
			}

			if (string.IsNullOrEmpty(cis))
			{
				cis = row.GetField("UituCode") as string;
			}

			if (string.IsNullOrEmpty(cis))
			{
				return;
			}

			if (!_hashRows.ContainsKey(cis))
			{
				_hashRows.Add(cis, row);
			}
		}

		/// <summary>
		/// Hides List.Add rather than overriding it, so the status index is updated only when the
		/// call goes through a CISInfoCollection-typed reference.
		/// </summary>
		public new void Add(CISInfo item)
        {
            if (!_hash.ContainsKey(item.Status))
            {
                var list = new List<CISInfo>();
                list.Add(item);

                _hash.Add(item.Status, list);
            }
            else
            {
                _hash[item.Status].Add(item);
            }

            base.Add(item);
        }

		/// <summary>
		/// Joins the status index with the row index. Infos with an empty CIS or no matching row
		/// are skipped, so the result can be shorter than FindByStatus for the same status.
		/// </summary>
		public RowCollection FindByStatusRows(CISStatus status)
		{
			if (_hash.ContainsKey(status))
			{
				var rowCollection = new RowCollection();

				foreach (var cis in _hash[status])
				{
					if (!string.IsNullOrEmpty(cis.CIS))
					{
						if (_hashRows.ContainsKey(cis.CIS))
						{
							rowCollection.Add(_hashRows[cis.CIS]);
						}
					}
				}

				return rowCollection;
			}
			else
			{
				return new RowCollection();
			}
		}

		public List<CISInfo> FindByStatus(CISStatus status)
		{
			if (_hash.ContainsKey(status))
			{
				return _hash[status];
			}
			else
			{
				return new List<CISInfo>();
			}
		}

		public void Check(RemarkingSend document, RowCollection documentCollection, RowCollection errorCollection)
		{
			var products = new List<RemarkingSendProduct>();

			// With no OUT infos the loop is skipped, and the document ends up with an empty
			// product array.
			var cisInfosOut = FindByStatus(CISStatus.OUT);
			var necessaryFindSet = false;
			if (cisInfosOut != null
			    &&
			    cisInfosOut.Count > 0)
			{
				foreach (RemarkingSendProduct product in document.Products)
				{
					var currentCIS =
						cisInfosOut.FirstOrDefault(f => string.Equals(f.CIS, product.CIS));

					if (currentCIS != null)
					{
						// A SET-packaged code needs the previous unique identifier. Without it,
						// the row moves from the document collection to the error collection, and
						// one error is logged after the loop. A row must be indexed under the
						// product's CIS, because the dictionary indexer throws
						// KeyNotFoundException otherwise.
						if (string.Equals(currentCIS.PackageType, "SET")
						    && string.IsNullOrEmpty(product.LastUin))
						{
							necessaryFindSet = true;

							documentCollection.Remove(_hashRows[product.CIS]);
							errorCollection.Add(_hashRows[product.CIS]);
						}
						else
						{
							product.TNVED = currentCIS.TnVedEaes;
							products.Add(product);
						}
					}
				}

				if (necessaryFindSet)
				{
					LogHelper.WriteError("Для наборов не был указан предыдущий уникальный идентификатор товара");
				}
			}

			document.Products = products.ToArray();
		}


		/// <summary>
		/// Keeps only the products whose ki code has an OUT info. Returns false and leaves the
		/// document unchanged when there are no OUT infos at all.
		/// </summary>
		public bool Check(Alnotor.Marcyronia.General.GeneralModel.Documents.RemainSend document)
		{
			var products = new List<Alnotor.Marcyronia.General.GeneralModel.Documents.RemainSendProductsList>();

			var cisInfosOut = FindByStatus(CISStatus.OUT);
			if (cisInfosOut != null
			    &&
			    cisInfosOut.Count > 0)
			{
				foreach (var product in document.Products)
				{
					var currentCIS =
						cisInfosOut.FirstOrDefault(f => string.Equals(f.CIS, product.ki));

					if (currentCIS != null)
					{
						products.Add(product);
					}
				}

				document.Products = products.ToArray();
				return true;
			}

			return false;
		}

		public void Check(LK_CONTRACT_COMMISSIONING document, RowCollection documentCollection, RowCollection errorCollection)
		{
			var products = new List<Alnotor.Marcyronia.TrueApiService.Product>();


			var cisInfosOut = FindByStatus(CISStatus.OUT);
			if (cisInfosOut != null
			    &&
			    cisInfosOut.Count > 0)
			{
				foreach (var product in document.Products)
				{
					// Matches on either the product's CIS or its UituCode. Among matches, only
					// CERTIFIED emission types are kept, and with no OUT infos the product list
					// becomes empty.
					var currentCIS =
						cisInfosOut.FirstOrDefault(f =>  string.Equals(f.CIS, product.CIS) || string.Equals(f.CIS, product.UituCode));

					if (currentCIS != null)
					{
						if (currentCIS.EmissionType == EmissionType.CERTIFIED)
						{
							product.TNVED = currentCIS.TnVedEaes;
							products.Add(product);
						}
					}
				}
			}

			document.Products = products;
		}

		public void Check(LP_INTRODUCE_GOODS document, RowCollection documentCollection, RowCollection errorCollection)
		{
			var products = new List<ITreeNode>();

			var cisInfosOut = FindByStatus(CISStatus.OUT);
			if (cisInfosOut != null
				&&
				cisInfosOut.Count > 0)
			{
				var items = document.GetItems();
				// Nothing is removed here. Matched items only get their TNVED set, and unmatched
				// items keep their existing value.
				foreach (var product in items)
				{
					CISInfo currentCIS =
						cisInfosOut.FirstOrDefault(f => f.CIS == product.CIS || f.CIS == product.UituCode);

					if (currentCIS != null)
					{
						product.TNVED = currentCIS.TnVedEaes;
					}
				}
			}
		}
	}
}
