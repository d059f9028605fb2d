/*
 * Describes a table's rows by table name, uid and row count, and its XML output is exactly those
 * three values as attributes. All three are fixed at construction.
 */
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
    public class ServerHostedTableRowCollection : Expandable, IXmlSelfSerializable
    {
        private readonly string tableName;
        private readonly int count;
        private readonly string uid;

        public ServerHostedTableRowCollection(string tableName, string uid, int count)
        {
            this.tableName = tableName;
            this.count = count;
            this.uid = uid;
        }

        public string Uid
        {
            get { return uid; }
        }

        public string TableName
        {
            get { return tableName; }
        }

        /// <summary>
        /// Writes the count as an int, without converting it to text here, in the same order as the
        /// fields: table name, uid, then count.
        /// </summary>
        public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            formater.WriteAttribute(schema, "tableName", tableName, false);
            formater.WriteAttribute(schema, "uid", uid, false);
            formater.WriteAttribute(schema, "count", count, false);
        }
    }
}
