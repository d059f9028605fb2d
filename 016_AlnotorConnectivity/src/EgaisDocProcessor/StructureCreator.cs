/*
 * Builds a summary table named "Структура" on a warehouse document, with one row per parent
 * barcode that holds the product details and summed plan and fact quantities. OnPostImport groups
 * the document's declared items by planned parent barcode alone. AterCreateDocumFromDocuments
 * first groups by source document ID and then by parent barcode, and it tags each row with that
 * ID. Both methods get the table from GetTableStructure and append rows to it. They never clear
 * it, so running them again adds more rows.
 */
using System.Collections.Generic;
using System.Linq;

using Alnotor.Warehouse;
using Alnotor.ComponentModel;
using System.Data;

using Alnotor.Structures;
using Alnotor.Logs;
using Alnotor.Common;
namespace Alnotor.Connectivity.EgaisDocProcessor
{
    public class StructureCreator
    {

        /// <summary>
        /// The grouping key for OnPostImport is the planned parent barcode, read with a direct
        /// string cast. Items that have no value share one group whose key is null.
        /// </summary>
        static string GroupExp(DocumentItem item)
        {
            return (string)item.GetField("ШКРодителяПлан");
        }

        /// <summary>
        /// Gives the plan quantity that is summed into "План".
        /// </summary>
        static int SumExp1(DocumentItem item)
        {
            return (int)item.DeclaredQuantity;
        }

        /// <summary>
        /// Gives the fact quantity that is summed into "Факт".
        /// </summary>
        static int SumExp2(DocumentItem item)
        {
            return (int)item.CurrentQuantity;
        }


        /// <summary>
        /// Returns the existing "Структура" table, or creates one and attaches it to the document.
        /// Every caller therefore writes into the same table.
        /// </summary>
        static DocumentTable GetTableStructure(Document doc)
        {
            DocumentTable tableStructure = doc.Tables.FindByName("Структура");
            if (tableStructure == null)
            {
                // создание таблицы структуры
                tableStructure = new DocumentTable();
                tableStructure.Name = "Структура";
                doc.Tables.Add(tableStructure);
            }
            return tableStructure;
        }

        /// <summary>
        /// Marks the structure as built, then writes one row per parent barcode found among the
        /// declared items.
        /// </summary>
        public static void OnPostImport(Document doc)
        {
            doc.SetField("СтруктураПостроена", true);


            // создаем рабочий список
            List<DocumentItem> items = new List<DocumentItem>();
            foreach (DocumentItem item in doc.DeclaredItems)
            {
                items.Add(item);
            }
            // группируем товары а потом добавляем их в структуру как у родителей
            var docProducts = items.AsQueryable().GroupBy(GroupExp);


 


            // таблица где будем искать уже наполненные объекты
            RowCollection tableFromDoc = new RowCollection();

            DocumentTable tableStructure = GetTableStructure(doc);

            // цикл по товарам
            foreach (var productLines in docProducts)
            {
                Row docLines = Row.CreateRowWithUid();
                tableStructure.Rows.Add(docLines);

                string qrRoot = productLines.Key;
                // Name, packing and product ID come only from the first item in the group. Later
                // items in the group do not affect these fields.
                string prodName = productLines.FirstOrDefault().Product?.Name;
                string prodBasePackingId = productLines.FirstOrDefault().Product?.BasePackingId;
                string prodProductId = productLines.FirstOrDefault().ProductId;
                // Example: two items under one barcode with current quantities 3 and 2 and
                // declared quantities 5 and 5 give Факт 5 and План 10.
                int sumProdQntFact = productLines.Sum(SumExp2);
                int sumProdQnt = productLines.Sum(SumExp1);

                docLines.SetField("ШКРодителя", qrRoot);
                docLines.SetField("ПолноеИмя", prodName);
                docLines.SetField("УпаковкаИд", prodBasePackingId);
                docLines.SetField("ТоварИд", prodProductId);
                docLines.SetField("Факт", sumProdQntFact);
                docLines.SetField("План", sumProdQnt);

            }




        }

        /// <summary>
        /// Nests the grouping, so the same barcode in two source documents gives two separate rows.
        /// </summary>
        public static void AterCreateDocumFromDocuments(Document doc)
        {
            // таблица где будем искать уже наполненные объекты
            RowCollection tableFromDoc = new RowCollection();

            DocumentTable tableStructure = GetTableStructure(doc);


            // GetStringField turns a missing document ID into an empty string. Those items then
            // share the group whose key is "".
            var docsLines = doc.DeclaredItems.Cast<Alnotor.Warehouse.DocumentItem>().GroupBy(
                lines => lines.GetStringField("ДокументИД"));


            // This query is deferred. It runs only when the foreach below enumerates it.
            var result = docsLines.Select(gr => new
            {
                ДокументИД = gr.Key,
                res = gr.GroupBy(
                    docLines => docLines.GetStringField("ШКРодителяПлан"))
                .Select(docLinesGr => new { docLinesGr, item = docLinesGr.FirstOrDefault() })
                .Select(groupWithItem => new { groupWithItem, product = groupWithItem.item?.Product })
                .Select(entry => new
                {
                    ШКРодителя = entry.groupWithItem.docLinesGr.Key,
                    ПолноеИмя = entry.product?.Name,
                    УпаковкаИд = entry.product?.BasePackingId,
                    ТоварИд = entry.groupWithItem.item.ProductId,
                    Факт = entry.groupWithItem.docLinesGr.Sum(SumExp2),
                    План = entry.groupWithItem.docLinesGr.Sum(SumExp1),
                })
            }
            );



            foreach (var doclines in result)
            {
                string docId = doclines.ДокументИД;
                foreach (var docLines in doclines.res)
                {
                    // The row gets a fresh uid and is added to the table before its fields are
                    // filled in.
                    Row rowFromDoc = Row.CreateRowWithUid();
                    tableStructure.Rows.Add(rowFromDoc);
                    rowFromDoc.SetField("ДокументИД", docId);
                    rowFromDoc.SetField("ШКРодителя", docLines.ШКРодителя);
                    rowFromDoc.SetField("ПолноеИмя", docLines.ПолноеИмя);
                    rowFromDoc.SetField("УпаковкаИд", docLines.УпаковкаИд);
                    rowFromDoc.SetField("ТоварИд", docLines.ТоварИд);
                    rowFromDoc.SetField("Факт", docLines.Факт);
                    rowFromDoc.SetField("План", docLines.План);

                   
                }
            }



        }

    }
    public static class Extensions
    {
        /// <summary>
        /// Returns the field's text, or an empty string when GetField yields null.
        /// </summary>
        public static string GetStringField(this DocumentItem item, string fieldName)
        {
            if (item.GetField(fieldName) != null)
               return item.GetField(fieldName).ToString();
            return string.Empty;
        }
    }

}
