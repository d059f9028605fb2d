using System.Collections.Generic;
using System.Linq;

namespace Alnotor.ZalvaVik
{
    /// <summary>
    /// Представляет коллекцию объектов типа DocumentTemplateSectionInfo и представляет маппер для них
    /// </summary>              
    public class DocumentSectionInfoCollection : IEnumerable<DocumentTemplateSectionInfo>
    {
        private Dictionary<string, DocumentTemplateSectionInfo> sections = new Dictionary<string, DocumentTemplateSectionInfo>();

        /// <summary>
        /// Добавляет новый объект DocumentTemplateSectionInfo в коллекцию
        /// </summary>
        /// <param name="section"><para>Объект DocumentTemplateSectionInfo</para>
        /// <br/><br/><para><b>Ключевое слово - </b> <see langword="null"/> </para></param>
        /// <returns>Объект DocumentTemplateSectionInfo</returns>
        public DocumentTemplateSectionInfo Add(DocumentTemplateSectionInfo section)
        {
            if (section != null)
            {
                // A null Name throws here, since the dictionary does not accept null keys.
                if (!sections.ContainsKey(section.Name))
                {
                    sections.Add(section.Name, section);
                    return section;
                }
                // A duplicate name keeps the section already stored and hands it back, so callers
                // should use the returned object rather than the one they passed in.
                return sections[section.Name];
            }
            else
            {
                // A null section is ignored and null is returned; Count does not change.
                return section;
            }
        }

        /// <summary>
        /// Удаляет существующий объект DocumentTemplateSectionInfo из коллекции
        /// </summary>
        /// <param name="name"><para>Имя объекта, который требуется удалить</para>
        /// <br/><br/><para><b>Ключевое слово - </b> <see langword="null"/> </para></param>
        public void Remove(string name)
        {
            // A missing name is a silent no-op, but a null name throws from ContainsKey.
            if (sections.ContainsKey(name))
                sections.Remove(name);
        }

        /// <summary>
        /// Возвращает количество объектов DocumentTemplateSectionInfo в коллекции
        /// </summary>
        public int Count
        {
            get
            {
                return sections.Count;
            }
        }

        /// <summary>
        /// Возвращает объект DocumentTemplateSectionInfo <i>индексируемый по строковому значению</i>
        /// </summary>
        /// <param name="name">Название объекта DocumentTemplateSectionInfo</param>
        /// <returns>Объект DocumentTemplateSectionInfo</returns>
        public DocumentTemplateSectionInfo this[string name]
        {
            get
            {
                // An unknown name yields null instead of the KeyNotFoundException the dictionary
                // would throw.
                if (sections.ContainsKey(name))
                    return sections[name];
                else
                    return null;
            }
        }

        /// <summary>
        /// Возвращает объект DocumentTemplateSectionInfo <i>индексируемый по порядковому номеру </i>
        /// </summary>
        /// <param name="index">Индекс объекта в коллекции</param>
        /// <returns>Объект DocumentTemplateSectionInfo</returns>
        public DocumentTemplateSectionInfo this[int index]
        {
            get
            {
                // An index outside 0..Count-1 yields null instead of throwing; with an empty
                // collection every index does.
                if (index < Count && index >= 0)
                {
                    // Position follows the dictionary's enumeration order, which is insertion
                    // order only while nothing has been removed; after a Remove, a later Add can
                    // reuse the freed slot, so indexes are not stable. ElementAt walks the
                    // entries, so each lookup costs up to Count steps.
                    KeyValuePair<string,DocumentTemplateSectionInfo> elem = sections.ElementAt(index);
                    return elem.Value;
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Итератор
        /// </summary>
        /// <seealso cref="System.Collections.Generic.IEnumerable{T}"/>
        /// <returns>Возвращает <see cref="System.Collections.Generic.IEnumerator{T}">IEnumerator</see> перечислитель</returns>
        public IEnumerator<DocumentTemplateSectionInfo> GetEnumerator()
        {
            // Enumeration order matches the integer indexer; changing the collection while
            // enumerating throws.
            return sections.Values.GetEnumerator();
        }

        // Creates an enumerator for this collection.
        // Required by the IEnumerable interface.
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.sections.Values.GetEnumerator();
        }
    }
}
