/*
 * Names a document table, and the name can be changed after construction.
 */
namespace Alnotor.Warehouse
{
    public class ServerHostedDocumentTable
    {
        public string Name { get; set; }

        public ServerHostedDocumentTable(string tableName)
        {
            Name = tableName;
        }
    }
}
