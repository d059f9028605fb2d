/*
 * Part of TerminalConnector that builds free packing ids, merges pipe-separated barcode lists,
 * finishes a product upload to the terminal, and orders documents. EndUploadProducts writes the
 * uploadProducts and uploadUnits fields to the terminal and then clears them.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	public partial class TerminalConnector:BusinessObject
	{
		/// <summary>
		/// Returns basedOn if no packing has that id; otherwise it counts ids starting with basedOn
		/// plus "_", adds one and steps up until the id is free. With ids "A" and "A_1", n becomes
		/// 2 and the result is "A_2".
		/// </summary>
		private string GenerateUniqueId(string basedOn, PackingCollection packs)
		{
			Packing p = packs.FindById(basedOn);
			if (p == null) return basedOn;
			int n = 0;
			foreach (Packing pp in packs)
				if (pp.Id.StartsWith(basedOn + "_")) n++;
			n++;
			while (packs.FindById(string.Format("{0}_{1}", basedOn, n)) != null) n++;
			return string.Format("{0}_{1}", basedOn, n);
		}



		/// <summary>
		/// Entries from one are kept as given, while entries from two are trimmed and skipped when
		/// empty or already present. For example, "a|b" and " b|c" give "a|b|c".
		/// </summary>
		private string CombineBarcodes(string one, string two)
		{
			if (string.IsNullOrEmpty(one)) return two;
			if (string.IsNullOrEmpty(two)) return one;
			List<string> accum = new List<string>(one.Split('|'));
			foreach (string ss in two.Split('|'))
			{
				string s = ss.Trim();
				if (string.IsNullOrEmpty(s)) continue;
				if (accum.Contains(s)) continue;
				accum.Add(s);
			}
			if (accum.Count == 0) return "";
			return string.Join("|", accum.ToArray());
		}

		/// <summary>
		/// Заканчивает режим выгрузки содержимого
		/// </summary>
		/// <returns></returns>
		public bool EndUploadProducts()
		{
			ResetLastError();
			try
			{
				if (!Connected)
				{
					Connect();
				}

				if (!workWithServer) CheckLicense();

				foreach (Product product in uploadProducts)
				{
					// A product with no base packing gets its first packing; a product with no
					// packings keeps the empty value.
					if (string.IsNullOrEmpty(product.BasePackingId))
						if (product.Packings.Count > 0)
							product.BasePackingId = product.Packings[0].Id;
				}

				WriteProductsAndUnits(uploadProducts, uploadUnits);
			}
			catch (Exception ex)
			{
				if (!workWithServer) CloseTerminalConnection();
				SetLastError("Ошибка при завершении выгрузки данных на терминал. ", ex, true);
				return false;
			}
			finally
			{
				// The finally block runs on success and on failure, so the upload fields are null
				// afterwards either way.
				if (!workWithServer) CloseTerminalConnection();
				uploadProducts = null;
				uploadUnits = null;
				product_schema = null;
				GC.RemoveMemoryPressure(_lMemoryPressure);
			}
			return true;
		}



		internal class DocumentsComparer : IComparer
		{
			public DocumentsComparer()
			{
			}

			public int Compare(object x, object y)
			{
				Document d1 = x as Document;
				Document d2 = y as Document;
				//У Finished документов приоритет выше
				if (d1.Finished && !d2.Finished) return -1;
				if (!d1.Finished && d2.Finished) return 1;
				// The operands are swapped, so newer documents sort first within each Finished
				// group.
				return d2.CreateDate.CompareTo(d1.CreateDate);
			}
		}

		/// <summary>
		/// Uses the same ordering as DocumentsComparer, but for DocumentDescription objects.
		/// </summary>
		internal class DocumentDescriptionComparer : System.Collections.IComparer
		{
			public DocumentDescriptionComparer()
			{
			}

			public int Compare(object x, object y)
			{
				DocumentDescription d1 = x as DocumentDescription;
				DocumentDescription d2 = y as DocumentDescription;
				//У Finished документов приоритет выше
				if (d1.Finished && !d2.Finished) return -1;
				if (!d1.Finished && d2.Finished) return 1;
				return d2.CreateDate.CompareTo(d1.CreateDate);
			}
		}


	}
}
