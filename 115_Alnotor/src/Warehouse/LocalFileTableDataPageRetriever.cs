/*
 * Serves pages of rows and a row count for a table kept in local storage. The table description,
 * storage path and XML serializer are set once by the constructor and are read-only to subclasses
 * afterwards. Callers obtain an instance through the static factory, which picks the concrete
 * subclass from the table description.
 */
using System;

namespace Alnotor.Warehouse
{
    [System.Runtime.InteropServices.ComVisible(false)] 
    public abstract class LocalFileTableDataPageRetriever : IDataPageRetriever, IDisposable
    {
        private DocumentTableInfo _tableInfo;
        /// <summary>
        /// Свойство возвращает информацию о форматированиии подчинённой таблицы
        /// </summary>
        protected DocumentTableInfo TableInfo
        {
            get { return this._tableInfo; }
        }

        private String _tableFileName;
        /// <summary>
        /// Свойство возвращает путь до таблицы
        /// </summary>
        protected String TableFileName
        {
            get { return this._tableFileName; }
        }

        private Alnotor.DataCollection.Xml.XmlSerializer _serializer;
        /// <summary>
        /// Свойство возвращает трансморфную структуру (конвертор) XmlSerializer
        /// </summary>
        protected Alnotor.DataCollection.Xml.XmlSerializer Serializer
        {
            get { return this._serializer; }
        }


        /// <summary>
        /// Arguments are stored without checks, so a null value is only found when a subclass uses
        /// it.
        /// </summary>
        protected LocalFileTableDataPageRetriever(DocumentTableInfo tableInfo, String fileName, Alnotor.DataCollection.Xml.XmlSerializer serializer)
        {
            this._tableInfo = tableInfo;
            this._tableFileName = fileName;
            this._serializer = serializer;
        }
        public static LocalFileTableDataPageRetriever Create(DocumentTableInfo tableInfo, String fileName, Alnotor.DataCollection.Xml.XmlSerializer serializer)
        {
            // tableInfo is dereferenced here, so a null description throws NullReferenceException;
            // IsSQLTable true selects the SQLite variant, false selects the XML variant.
            if (tableInfo.IsSQLTable)
            {
                return new LocalSQLiteFileTableDataPageRetriever(tableInfo, fileName, serializer);
            }
            else
                return new LocalXMLFileTableDataPageRetriever(tableInfo, fileName, serializer);
        }
        public abstract object[] SupplyPageOfData(int lowerPageBoundary, int rowsPerPage);
        public abstract int GetCount();
        public abstract void Dispose();
    }
}
