/*
 * Builds rows in the document table Структура that sum planned and actual quantities of declared
 * items for each ШКРодителяПлан value. OnPostImport groups all items at once and flags the
 * document with СтруктураПостроена. AterCreateDocumFromDocuments first splits items by ДокументИД
 * and writes that id into each row. Both methods append to the table that GetTableStructure finds
 * or creates, and neither clears rows already there.
 */
using Alnotor.Collections;
using Alnotor.Warehouse;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Connectivity.EgaisDocProcessor
{
	public class StructureCreator
	{
		static string GroupExp(DocumentItem item)
		{
			return (string)item.GetField("ШКРодителяПлан");
		}

		static int SumExp1(DocumentItem item) { return (int)item.DeclaredQuantity; }
		static int SumExp2(DocumentItem item) { return (int)item.CurrentQuantity; }

		static DocumentTable GetTableStructure(Document doc)
		{
			// Reuses an existing Структура table or creates and adds one, so repeated calls write
			// to the same table.
			var t = doc.Tables.FindByName("Структура");
			if (t == null)
			{
				t = new DocumentTable
				{
					Name = "Структура"
				};
				doc.Tables.Add(t);
			}
			return t;
		}

		public static void OnPostImport(Document doc)
		{
			doc.SetField("СтруктураПостроена", true);
			//Структура заказа
			var tbProducts = new List<DocumentItem>();
			foreach (DocumentItem line in doc.DeclaredItems)
			{
				tbProducts.Add(line);
			}

			//формируем группировку по "ШКРодителяПлан"
			var result = tbProducts.AsQueryable().GroupBy(GroupExp);

			var tbDisplayedItems = new RowCollection();
			DocumentTable rt = GetTableStructure(doc);

			foreach (var gr in result)
			{
				var r = Row.CreateRowWithUid();
				rt.Rows.Add(r);
				var productName = gr.Key;
				// Name, base packing and product id come from the first item of each group. Other
				// items in the group may hold different values.
				var prodName = gr.FirstOrDefault().Product?.Name;
				var basepak = gr.FirstOrDefault().Product?.BasePackingId;
				var productId = gr.FirstOrDefault().ProductId;

				//сумма факта по этой упаковке
				var productQnty = gr.Sum(SumExp2);
				//сумма плана по этой упаковке
				var productQnty1 = gr.Sum(SumExp1);

				r.SetField("ШКРодителя", productName);
				r.SetField("ПолноеИмя", prodName);
				r.SetField("УпаковкаИд", basepak);
				r.SetField("ТоварИд", productId);
				r.SetField("Факт", productQnty);
				r.SetField("План", productQnty1);

			}
		}



		public static void AterCreateDocumFromDocuments(Document doc)
		{
			var tbDisplayedItems = new RowCollection();
			DocumentTable rt = GetTableStructure(doc);

			// GetStringField turns missing ДокументИД and ШКРодителяПлан values into empty
			// strings, so those items group under an empty key rather than null.
			var linesGroup =
				doc.DeclaredItems.Cast<DocumentItem>()
				.GroupBy(lines => lines.GetStringField("ДокументИД"))
				.Select(gr => new
				{
					ДокументИД = gr.Key,
					res = gr
					.GroupBy(docLines => docLines.GetStringField("ШКРодителяПлан"))
					.Select(docLinesGr => new { docLinesGr, item = docLinesGr.FirstOrDefault() })
					.Select(af => new { af, product = af.item?.Product })
					.Select(
					af => new
					{
						ШКРодителя = af.af.docLinesGr.Key,
						product = af.product?.Name,
						basePac = af.product?.BasePackingId,
						productId = af.af.item.ProductId,
						productQnty = af.af.docLinesGr.Sum(SumExp2),
						productQnty1 = af.af.docLinesGr.Sum(SumExp1)
					})
				});
			// Rows are added document by document, and each document's parent groups follow in
			// grouping order.
			foreach (var o in linesGroup)
			{
				var doc_id = o.ДокументИД;
				foreach (var inner in o.res)
				{
					var r = Row.CreateRowWithUid();
					rt.Rows.Add(r);
					r.SetField("ДокументИД", doc_id);
					r.SetField("ШКРодителя", inner.ШКРодителя);
					r.SetField("ПолноеИмя", inner.product);
					r.SetField("УпаковкаИд", inner.basePac);
					r.SetField("ТоварИд", inner.productId);
					r.SetField("Факт", inner.productQnty);
					r.SetField("План", inner.productQnty1);
				}
			}
		}
	}
}
