/*
 * Describes one query restriction as a field name, a comparison type and a value, and gathers such
 * restrictions in a thread-safe collection that serializes as an item array. A new condition
 * defaults to an empty name, Equals and a null value. Only IsPrecompiledValue carries the XML
 * property serialization attribute.
 */
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Describes a restriction for the condition in Query object
    /// </summary>
    public class QueryCondition
    {
        string name = "";
        CompareType compareType = CompareType.Equals;
        object value = null;

        bool precompiledValue = false;

        public QueryCondition() { }

        /// <summary>
        /// Mind the argument order: value comes before the compare type, unlike the order of the
        /// fields.
        /// </summary>
        public QueryCondition(string name, object value, CompareType type)
        {
            this.name = name;
            this.compareType = type;
            this.value = value;
        }
        
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public CompareType CompareType
        {
            get { return this.compareType; }
            set { this.compareType = value; }
        }

        public object Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        [XmlSerializable(XmlSerializationType.Property)]
        public bool IsPrecompiledValue
        {
            get { return this.precompiledValue; }
            set { this.precompiledValue = value; }
        }
    }

    /// <summary>
    /// Collection of Query conditions
    /// </summary>
    public class QueryConditionCollection: ThreadSafeCollection<QueryCondition> , System.Runtime.Serialization.ISerializable
	{
        public QueryConditionCollection() { }

        protected QueryConditionCollection(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Reads _items as a QueryCondition array and re-adds each element through Add, so a
            // null array leaves the collection empty.
            QueryCondition[] items = (QueryCondition[])info.GetValue("_items", typeof(QueryCondition[]));
            if (items != null)
            {
                foreach (QueryCondition item in items)
                    Add(item);
            }
        }
        void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The same entry names as the other collections in this namespace. The deserialization
            // constructor above reads them back.
            info.AddValue("_items", ToArray());
            info.AddValue("_count", Count);
        } 
	}
}
