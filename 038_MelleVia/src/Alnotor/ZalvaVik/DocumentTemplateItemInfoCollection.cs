/*
 * Keeps template cells in a dictionary keyed by each cell's Name, so one name maps to at most one
 * cell. Lookups by name or by position return null instead of throwing when nothing matches.
 * Enumeration yields only the stored cells, in the same order that the positional indexer uses.
 */
namespace Alnotor.ZalvaVik
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Класс, описывающий список ячеек документа обмена.
    /// </summary>
    public class DocumentTemplateItemInfoCollection : IEnumerable<DocumentTemplateItemInfo>
    {
        private Dictionary<string, DocumentTemplateItemInfo> items;

            public void Add(DocumentTemplateItemInfo item)
            {
                // The indexer assignment replaces any cell already stored under the same name
                // instead of throwing, so the last cell added wins.
                this.items[item.Name] = item;
            }

            public void Remove(string name)
            {
                // If the name is absent, nothing is removed and no error is raised.
                if (this.items.ContainsKey(name))
                {
                    this.items.Remove(name);
                }
            }

            /// <summary>
            /// Количество элементов в списке.
            /// </summary>
            public int Count
            {
                get { return this.items.Count; }
            }

            /// <summary>
            /// Элемент списка по имени.
            /// </summary>
            public DocumentTemplateItemInfo this[string name]
            {
                get
                {
                    if (this.items.ContainsKey(name))
                    {
                        return this.items[name];
                    }

                    return null;
                }
            }

            /// <summary>
            /// Элемент списка по индексу.
            /// </summary>
            public DocumentTemplateItemInfo this[int index]
            {
                get
                {
                    // Out-of-range positions give null; for example, index 3 in a list of three
                    // cells.
                    if ((index >= 0) && (index < this.items.Count))
                    {
                        // ElementAt walks the dictionary's enumeration from the start, so each
                        // read costs time proportional to the index.
                        KeyValuePair<string, DocumentTemplateItemInfo> element = this.items.ElementAt(index);
                        return element.Value;
                    }
                    return null;
                }
            }

        /// <summary>
        /// Возвращает обобщенный переборщик элементов списка.
        /// </summary>
        public IEnumerator<DocumentTemplateItemInfo> GetEnumerator()
        {
            return this.items.Values.GetEnumerator();
        }

        #region Методы IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.items.Values.GetEnumerator();
        }
        #endregion
        #region Конструктор

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        public DocumentTemplateItemInfoCollection()
        {
            // Every member reads items, so this dictionary must exist before any call.
            this.items = new Dictionary<string, DocumentTemplateItemInfo>();
        }

        #endregion
    }
}
