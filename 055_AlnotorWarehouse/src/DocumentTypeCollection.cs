using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;

using Alnotor.Collections;
using Alnotor.DataCollection;
using Alnotor.Warehouse;


namespace Alnotor.Warehouse
{
    
    /// <summary>
    /// Коллекция описаний обрабатываемых документов
    /// </summary>
    [EntityType(EntityTypeCode.Collection)]
    [ProgId("Alnotor.Warehouse.DocumentTypeCollection")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class DocumentTypeCollection : ThreadSafeCollection<DocumentType>, ISerializable
    {
        //повторяющиеся DocumentType в справочниках эталонов и профилей допускаются
        bool needValidation = true;

        /// <summary>
        /// Клиентский конструктор коллекции описаний выполняемых действий.
        /// </summary>
        public DocumentTypeCollection()
            : base()
        {
        }

        /// <summary>
        /// Filter results are built with validation off, so duplicate names can be added without an
        /// exception.
        /// </summary>
        internal DocumentTypeCollection(bool needValidate)
            : base()
        {
            needValidation = needValidate;
        }

        #region ISerializable Members

        /// <summary>
        /// Reads back the array written by GetObjectData and stores it straight into the private
        /// list of CollectionBase through reflection. Items restored this way do not pass through
        /// OnInsert.
        /// </summary>
        private DocumentTypeCollection(SerializationInfo info, StreamingContext context)
            : base()
        {
            Array items = info.GetValue("_items", typeof(object)) as Array;
            // The count is read and converted, but the list length comes from the array alone.
            int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

            // The field name "list" is private to CollectionBase; if it were missing, fi would be
            // null and SetValue would throw.
            System.Reflection.FieldInfo fi = typeof(System.Collections.CollectionBase).GetField("list", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            fi.SetValue(this, new ArrayList(items));
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Written as a plain array under "_items", the name the deserializing constructor
            // reads.
            info.AddValue("_items", ToArray());
            info.AddValue("_count", Count);
        }

        #endregion

        /// <summary>
        /// Метод является вызываемым обработчиком событий при вставке элемента коллекции в коллекцию
        /// <seealso cref="Alnotor.Collections.ThreadSafeCollection{T}.OnInsert"/>.
        /// </summary>
        protected override void OnInsert(int index, DocumentType obj)
        {
            // The base insert runs first and the duplicate check comes after it; whether the
            // element is already in the list when FindByName runs depends on ThreadSafeCollection.
            base.OnInsert(index, obj);

            // Вставляем типовую проверку на основе первичных ключей.
            // Каждый объект имеет идентификатор, уникальный для всей коллекции.
            
            if (needValidation && (this.FindByName(obj.Name) != null))
                throw new System.ArgumentException("DocumentTypeCollection already contains element with Name = " + obj.Name + ".");
        }

        /// <summary>
        /// Метод выполняет первичный поиск по уникальному полю объекта полю Name в текущей коллекции.
        /// </summary>
        /// <param name="name">Значение поля для поиска.</param>
        /// <returns>Найденный тип документа</returns>
        public DocumentType FindByName(string name)
        {
            // An empty collection returns null at once, without creating an enumerator.
            if (this.Count == 0) return null;

            // Linear scan: the first item with an exactly equal name is returned.
            foreach (DocumentType item in this)
                if (item.Name == name)
                    return item;

            return null;
        }

        /// <summary>
        /// Метод выполняет поиск всех объектов в текущей коллекции с указанным значением поля ClientCreating.
        /// </summary>
        /// <param name="clientCreating">Значение поля для поиска.</param>
        /// <returns>Отфильтрованная коллекция типов документов</returns>
        public DocumentTypeCollection FindByClientCreating(bool clientCreating)
        {
            // Never returns null; an empty collection yields an empty result.
            if (this.Count == 0) return new DocumentTypeCollection(false);

            // A non-validating result, so duplicate names in the source do not make Add throw.
            DocumentTypeCollection result = new DocumentTypeCollection(false);

            foreach (DocumentType item in this)
                if (item.ClientCreating == clientCreating)
                    result.Add(item);

            return result;
        }

        /// <summary>
        /// Метод выполняет поиск всех объектов в текущей коллекции с указанным значением поля ShowDeclaredQuantities.
        /// </summary>
        /// <param name="showDeclaredQuantities">Значение поля для поиска.</param>
        /// <returns>Отфильтрованная коллекция типов документов</returns>
        public DocumentTypeCollection FindByShowDeclaredQuantities(bool showDeclaredQuantities)
        {
            if (this.Count == 0) return new DocumentTypeCollection(false);

            DocumentTypeCollection result = new DocumentTypeCollection(false);

            foreach (DocumentType item in this)
                if (item.ShowDeclaredQuantities == showDeclaredQuantities)
                    result.Add(item);

            return result;
        }

        /// <summary>
        /// Метод выполняет поиск всех объектов в текущей коллекции с указанным значением поля Alias.
        /// </summary>
        /// <param name="alias">Значение поля для поиска.</param>
        /// <returns>Отфильтрованная коллекция типов документов</returns>
        public DocumentTypeCollection FindByAlias(string alias)
        {
            if (this.Count == 0) return new DocumentTypeCollection(false);

            DocumentTypeCollection result = new DocumentTypeCollection(false);

            foreach (DocumentType item in this)
                if (item.Alias == alias)
                    result.Add(item);

            return result;
        }

        /// <summary>
        /// Метод позволяет получить тип по уникальному англоязычному имени
        /// </summary>
        /// <param name="uni">Уникальное англоязычное имя</param>
        public DocumentTypeCollection FindByUni(string uni)
        {
            if (this.Count == 0) return new DocumentTypeCollection(false);

            // Unlike the other filters, Uni is compared without regard to case, e.g. "Prihod" and
            // "PRIHOD" both match.
            DocumentTypeCollection result = new DocumentTypeCollection(false);
            foreach (DocumentType item in this)
                if (string.Equals(item.Uni, uni, StringComparison.OrdinalIgnoreCase))
                    result.Add(item);

            return result;
        }

        /// <summary>
        /// Метод выполняет поиск всех объектов в текущей коллекции с указанным значением поля Input.
        /// </summary>
        /// <param name="input">Значение поля для поиска.</param>
        /// <returns>Отфильтрованная коллекция типов документов</returns>
        public DocumentTypeCollection FindByInput(bool input)
        {
            if (this.Count == 0) return new DocumentTypeCollection(false);

            DocumentTypeCollection result = new DocumentTypeCollection(false);

            foreach (DocumentType item in this)
                if (item.Input == input)
                    result.Add(item);

            return result;
        }

        /// <summary>
        /// Метод выполняет поиск всех объектов в текущей коллекции с указанным значением поля Output.
        /// </summary>
        /// <param name="output">Значение поля для поиска.</param>
        /// <returns>Отфильтрованная коллекция типов документов</returns>
        public DocumentTypeCollection FindByOutput(bool output)
        {
            if (this.Count == 0) return new DocumentTypeCollection(false);

            DocumentTypeCollection result = new DocumentTypeCollection(false);

            foreach (DocumentType item in this)
                if (item.Output == output)
                    result.Add(item);

            return result;
        }

        /// <summary>
        /// Метод выполняет поиск всех объектов в текущей коллекции с указанным значением поля LabelTypeName.
        /// </summary>
        /// <param name="labelTypeName">Значение поля для поиска.</param>
        /// <returns>Отфильтрованная коллекция типов документов</returns>
        public DocumentTypeCollection FindByLabelTypeName(string labelTypeName)
        {
            if (this.Count == 0) return new DocumentTypeCollection(false);

            DocumentTypeCollection result = new DocumentTypeCollection(false);

            foreach (DocumentType item in this)
                if (item.LabelTypeName == labelTypeName)
                    result.Add(item);

            return result;
        }

        /// <summary>
        /// Метод выполняет поиск всех объектов в текущей коллекции с указанным значением поля ManualDocumentSelection.
        /// </summary>
        /// <param name="manualDocumentSelection">Значение поля для поиска.</param>
        /// <returns>Отфильтрованная коллекция типов документов</returns>
        public DocumentTypeCollection FindByManualDocumentSelection(bool manualDocumentSelection)
        {
            if (this.Count == 0) return new DocumentTypeCollection(false);

            DocumentTypeCollection result = new DocumentTypeCollection(false);

            foreach (DocumentType item in this)
                if (item.ManualDocumentSelection == manualDocumentSelection)
                    result.Add(item);

            return result;
        }

        /// <summary>
        /// Метод выполняет поиск всех объектов в текущей коллекции с указанным значением поля BarcodeDocumentSelection.
        /// </summary>
        /// <param name="barcodeDocumentSelection">Значение поля для поиска.</param>
        /// <returns>Отфильтрованная коллекция типов документов</returns>
        public DocumentTypeCollection FindByBarcodeDocumentSelection(bool barcodeDocumentSelection)
        {
            if (this.Count == 0) return new DocumentTypeCollection(false);

            DocumentTypeCollection result = new DocumentTypeCollection(false);

            foreach (DocumentType item in this)
                if (item.BarcodeDocumentSelection == barcodeDocumentSelection)
                    result.Add(item);

            return result;
        }

        /// <summary>
        /// Метод выполняет поиск всех объектов в текущей коллекции с указанным значением поля Cyclic.
        /// </summary>
        /// <param name="cyclic">Значение поля для поиска.</param>
        /// <returns>Отфильтрованная коллекция типов документов</returns>
        public DocumentTypeCollection FindByCyclic(bool cyclic)
        {
            if (this.Count == 0) return new DocumentTypeCollection(false);

            DocumentTypeCollection result = new DocumentTypeCollection(false);

            foreach (DocumentType item in this)
                if (item.Cyclic == cyclic)
                    result.Add(item);

            return result;
        }

        /// <summary>
        /// Метод выполняет поиск всех объектов в текущей коллекции с указанным значением поля ManualExit.
        /// </summary>
        /// <param name="manualExit">Значение поля для поиска.</param>
        /// <returns>Отфильтрованная коллекция типов документов</returns>
        public DocumentTypeCollection FindByManualExit(bool manualExit)
        {
            if (this.Count == 0) return new DocumentTypeCollection(false);

            DocumentTypeCollection result = new DocumentTypeCollection(false);

            foreach (DocumentType item in this)
                if (item.ManualExit == manualExit)
                    result.Add(item);

            return result;
        }
    }
}
