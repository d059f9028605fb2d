/*
 * Defines the line filters nested in DocumentItemCollection. Each implements IDocumentLinesFilter
 * to narrow a collection to the lines that an item being added could match. IsIndexed reports
 * whether the filter can use a lookup held by the collection. IndexedLinesCount estimates how many
 * lines the filter would leave, with int.MaxValue standing for no estimate. FilterLines returns
 * the narrowed collection. The product and fields filters read the collection's private product
 * map and column indexes, so their answers rely on the collection's insert, remove and clear hooks
 * keeping that state current.
 */
using System;
using System.Collections;
using System.Linq;
using System.Runtime.Serialization;
using System.Reflection;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
	public partial class DocumentItemCollection : CollectionBase, ISerializable, IExpandable
    {
        #region --- Filter ---

        /// <summary>
        /// Фильтр по ProductId
        /// </summary>
        public class ProductIdDocumentLinesFilter : IDocumentLinesFilter
        {
            /// <summary>
            /// The collection always keeps its ProductId map, so this filter can always answer from
            /// a lookup.
            /// </summary>
            public bool IsIndexed(DocumentItemCollection items, StringCollection comparingFields)
            {
                //Фильтр по ProductId есть всегда.
                return true;
            }

            public int IndexedLinesCount(Document document, DocumentItemCollection items, DocumentItem addingItem, StringCollection comparingFields)
            {
                // The answer is the exact size of the product's bucket, so it costs no scan. An
                // empty collection or an unknown product gives 0.
                if (items.Count == 0 || !items._itemsByProductId.ContainsKey(addingItem.ProductId))
                    return 0;
                return items._itemsByProductId[addingItem.ProductId].Count;
            }

            public DocumentItemCollection FilterLines(Document document, DocumentItemCollection items, DocumentItem addingItem, StringCollection comparingFields)
            {
                // Returns a new collection built from the product's bucket, or an empty one.
                return items.FindByProductId(addingItem.ProductId);
            }
        }

        /// <summary>
        /// Явно заданный фильтр с обязательными полями
        /// </summary>
		public class CommonDocumentLinesFilter : IDocumentLinesFilter
        {
            /// <summary>
            /// This filter needs a full scan, so it never claims to be indexed.
            /// </summary>
            public bool IsIndexed(DocumentItemCollection items, StringCollection comparingFields)
            {
                //он не лучше поэтому не считается быстрее, а значит нет необходимости перебирать такой фильтр
                return false;
            }

            /// <summary>
            /// int.MaxValue means "no estimate", so any filter that gives a real count is ranked
            /// before this one.
            /// </summary>
            public int IndexedLinesCount(Document document, DocumentItemCollection items, DocumentItem addingItem, StringCollection comparingFields)
            {
                //счтитаем что не лучше других фильтров
                return int.MaxValue;
            }

            public DocumentItemCollection FilterLines(Document document, DocumentItemCollection items, DocumentItem addingItem, StringCollection comparingFields)
            {
                // Each step returns a new collection that the next step filters further. The two
                // storage steps keep lines with an empty or null cell as well as the exact match.
                // The final step only compares fields that exist in the document type.
                return items
                    .FindByFirstCellIdWithCommon(addingItem.FirstStorageId)
                    .FindBySecondCellIdWithCommon(addingItem.SecondStorageId)
                    .FindBySSCC(addingItem.SSCC)
                    .FindByRegisteredDate(addingItem.RegisteredDate)
                    .FindByExpiredDate(addingItem.ExpiredDate)
                    .FindByFields(addingItem.Fields, document.DocumentType);
            }
        }

        /// <summary>
        /// Неявный фильтр по складским полям
        /// </summary>
        public class StorageDocumentLinesFilter : IDocumentLinesFilter
        {
            public bool IsIndexed(DocumentItemCollection items, StringCollection comparingFields)
            {
                //он не лучше поэтому не считается быстрее, а значит нет необходимости перебирать такой фильтр
                return false;
            }

            public int IndexedLinesCount(Document document, DocumentItemCollection items, DocumentItem addingItem, StringCollection comparingFields)
            {
                //счтитаем что не лучше других фильтров
                return int.MaxValue;
            }

            public DocumentItemCollection FilterLines(Document document, DocumentItemCollection items, DocumentItem addingItem, StringCollection comparingFields)
            {
                DocumentItemCollection filteredLines = items;

                // A storage filter applies only when one of its aliases is among the comparing
                // fields. With none listed, the input collection itself is returned unchanged.
                if (comparingFields.Contains("FirstCellId") || comparingFields.Contains("FirstStorageId") ||
                    comparingFields.Contains("FirstStorage") || comparingFields.Contains("FirstStorageBarcode"))
                    filteredLines = filteredLines.FindByFirstCellIdWithCommon(addingItem.FirstStorageId);

                if (comparingFields.Contains("SecondCellId") || comparingFields.Contains("SecondStorageId") ||
                    comparingFields.Contains("SecondStorage") || comparingFields.Contains("SecondStorageBarcode"))
                    filteredLines = filteredLines.FindBySecondCellIdWithCommon(addingItem.SecondStorageId);

                return filteredLines;
            }
        }


        /// <summary>
        /// Неявный фильтр по полям ExtraFields
        /// </summary>
        public class FieldsDocumentLinesFilter : IDocumentLinesFilter
        {
            /// <summary>
            /// True as soon as any comparing field has a column index. Without column indexes it is
            /// always false.
            /// </summary>
            public bool IsIndexed(DocumentItemCollection items, StringCollection comparingFields)
            {
                bool isIndexed = false;

                if (!(items._columnIndexes == null || items._columnIndexes.Count == 0))
                {
                    foreach (string s in comparingFields)
                        if (items._columnIndexes.ContainsKey(s))
                        {
                            isIndexed = true;
                            break;
                        }
                }
                return isIndexed;
            }

            /// <summary>
            /// This takes the smallest bucket among the indexed comparing fields. For example, if
            /// field A matches 40 lines and field B matches 7, the answer is 7. If no comparing
            /// field is indexed, it stays int.MaxValue.
            /// </summary>
            public int IndexedLinesCount(Document document, DocumentItemCollection items, DocumentItem addingItem, StringCollection comparingFields)
            {
                int linescount = int.MaxValue;

                if (!(items._columnIndexes == null || items._columnIndexes.Count == 0))
                {
                    foreach (string s in comparingFields)
                    {
                        FieldIndexer<DocumentItem, DocumentItemCollection> fieldIndex = null;
                        if (items._columnIndexes.TryGetValue(s, out fieldIndex))
                        {
                            var val = addingItem.GetField(s);
                            var col = fieldIndex.Find(val);
                            if (col.Count < linescount)
                                linescount = col.Count;
                        }
                    }
                }
                return linescount;
            }

            /// <summary>
            /// The FindByFields overload puts indexed fields first and skips the cell and storage
            /// names, which the storage filter handles.
            /// </summary>
            public DocumentItemCollection FilterLines(Document document, DocumentItemCollection items, DocumentItem addingItem, StringCollection comparingFields)
            {
                return items.FindByFields(comparingFields, addingItem, document.DocumentType); ;
            }
        }
        #endregion
    }
}
