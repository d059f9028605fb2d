using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Контекст сериализации документов.
    /// </summary>
    public class DocumentSerializationContext
    {
        /// <summary>
        /// Only carries the flag. Code that reads it decides what lazy loading of collections
        /// means.
        /// </summary>
        public DocumentSerializationContext(bool lazyCollections)
        {
            LazyCollections = lazyCollections;
        }

        public bool LazyCollections { get; set;}
    }

    /// <summary>
    /// Класс для расширенного сравнения свойста документа.
    /// </summary>
    public class DocumentExtendedFields
    { 
        /// <summary>
        /// A live view: each getter reads the wrapped document at the moment of the call, so
        /// nothing is copied.
        /// </summary>
        private Document _doc;
	    public DocumentExtendedFields(Document doc)
        {
            _doc = doc;
        }

        /// <summary>
        /// Идентификатор документа.
        /// </summary>
        [Common.API.ApiNonSerializable(Alnotor.Common.API.ApiNonSerializableAttribute.ApiNonSerializableType.Json)]
        public string Id
        {
            get { return _doc.Id; }
            // The setter is empty, so assigned values are dropped, and the property stays writable
            // for serializers that need a setter. The same holds for the properties below.
            set { }
        }
        /// <summary>
        /// Документ недогружен?
        /// </summary>
        public bool Underloaded
        {
            get { return _doc.Underloaded; }
            set { }
        }

        /// <summary>
        /// Документ перегружен?
        /// </summary>
        public bool Overloaded
        {
            get { return _doc.Overloaded; }
            set { }
        }
        /// <summary>
        /// Возвращает признак того, что документ либо недогружен, либо перегружен
        /// </summary>
        public bool UnderloadedOrOverloaded
        {
            get { return _doc.UnderloadedOrOverloaded; }
            set { }
        }
    }
}
