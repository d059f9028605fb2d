/*
 * Hooks a connector into document events to reshape warehouse documents. When data starts
 * arriving, documents of the two structured types are run through a fixed sequence of Arrival
 * steps, and the shipment type gets default fields from Picking. At document finalization, the
 * "Рабочая палета" row is deleted from the "КоробкиПалеты" table unless some row names it as its
 * parent. UserInit sets the shared initialized flag and Dispose clears it.
 */
using System;
using System.Collections.Generic;
using Alnotor.Warehouse;
using Alnotor;
using System.ComponentModel;
using System.Data.Common;
using Alnotor.Connectivity.EgaisDocProcessor;
using Alnotor.Connectivity.EgaisDocsProcessor;

namespace Alnotor.Connectivity.EgaisDocsProcessor
{
    [Browsable(false)]
    [ConnectionExecutionOrder(1)]
    public class EgaisDocsProcessor : OrderedConnector, IDisposable
    {
        #region Params

        public string TimeoutBehavaior { get; set; }
        private bool _detailedLog;
        public bool DetailedLog
        {
            get { return _detailedLog; }
            set { _detailedLog = value; }
        }

        public int Timeout { get; set; }

        #endregion

        #region Initialization & Exit

        public override void UserInit()
        {
            _initialized = true;
        }

        /// <summary>
        /// Only the keys matter, since the lookup is ContainsKey; with the default string comparer,
        /// names must match exactly, case included.
        /// </summary>
        private Dictionary<string, int> structuredDocuments = new Dictionary<string, int>()
        {
            {"ПриемВозвратовЕГАИС3", 1},
            {"ПоступлениеЕГАИС3", 1},
        };
        /// <summary>
        /// Names of the fields whose string values ProcessLine escapes.
        /// </summary>
        HashSet<string> fieldsToProcess = new HashSet<string>()
        {
            "Номенклатура",
            "ПолноеИмя",
        };

        /// <summary>
        /// Returns null on every path, including when doc is null.
        /// </summary>
        [DocumentEventProcessor(EventType = EventType.AddDataStarted, DocumentType = "*")]
        public object DocumentAdding(DeviceInfo di, string documentTypeName, Document doc)
        {
            if (doc == null)
            {
                Log.Write("Пустой документ", Log.LogType.Detailed);
                return null;
            }
            // Separate exact-name checks; a given type name can satisfy at most one of the two.
            if (structuredDocuments.ContainsKey(documentTypeName))
            {
                BackupDoc(doc);

                // The six Arrival calls run in this order on the same document instance.
                var iar = new Alnotor.Connectivity.EgaisDocProcessor.Arrival();
                iar.RebuildBoxes(doc);
                iar.BuildStructure(doc);
                iar.BuildAlconamesTree(doc);
                iar.SetAlcoNames(doc);
                iar.BuildGroupedBoxesTable(doc);
                iar.SetDefaultHeaderFields(doc);

                // Write debug infoto log
                Log.Write("Документ " + doc.Name + "(" + doc.Id + ") обработан", Log.LogType.Info);
            }

            if (documentTypeName == "ОтгрузкаЕГАИС3")
            {

                var iar = new Alnotor.Connectivity.EgaisDocProcessor.Picking();
                iar.SetDefaultFields(doc);
            }
            return null;
        }

        private void BackupDoc(Document doc)
        {
        }
        #endregion
        #region Error

        [DocumentEventProcessor(EventType = EventType.ProtocolDocumentError)]
        public override void DocumentAddingError(DeviceInfo di, string documentType, Exception ex, Document doc)
        {
        }
        #endregion
        #region Auxiliaries
        /// <summary>
        /// Covers both the declared items and every row of every table.
        /// </summary>
        private void MaskQuotes(Document doc)
        {
            foreach (DocumentItem di in doc.DeclaredItems)
                ProcessLine(di);
            foreach (DocumentTable t in doc.Tables)
                foreach (Row r in t.Rows)
                    ProcessLine(r);
        }

        /// <summary>
        /// Each double quote in a matching string field gets a backslash before it, so a"b becomes
        /// a\"b. Non-string values are skipped.
        /// </summary>
        private void ProcessLine(Expandable item)
        {
            foreach (FieldValue fv in item.Fields)
                if (fieldsToProcess.Contains(fv.FieldName) && fv.Value is string)
                    fv.Value = ((string)fv.Value).Replace("\"", @"\""");
        }
        #endregion

        /// <summary>
        /// Only runs for applications whose name matches the wildcard "*ЕГАИС 3*". It returns early
        /// when either the table or the work-palette row is missing.
        /// </summary>
        [DocumentEventProcessor(EventType = EventType.StartDocumentFinalization, Application = "*ЕГАИС 3*", DocumentType = "*", NameMatching = AppNameMatchingType.Wildcard)]
        public override void DocumentComplited(DeviceInfo di, string docType, Document storageDoc, string clientIp, bool isFinished)
        {

            var paletasTable = storageDoc.Tables.FindByName("КоробкиПалеты");
            if (paletasTable == null)
                return;
            Row workPalete = null;
            // Only the first matching row is taken.
            foreach (Row row in paletasTable.Rows)
                if (row["Ид"].ToString() == "Рабочая палета")
                {
                    workPalete = row;
                    break;
                }
            if (workPalete == null)
                return;

            // Rows without a "Родитель" field are skipped before indexing. Any child of the work
            // palette keeps it in place.
            foreach (Row row in paletasTable.Rows)
                if (row.Fields.Contains("Родитель") && row["Родитель"].ToString() == "Рабочая палета")
                    return;
            Log.Write("doc " + storageDoc.Id + ": empty WorkPalete found; removing");
            // Removal happens after both loops finish, so the row collection is not changed while
            // it is being enumerated.
            paletasTable.Rows.Remove(workPalete);
        }
        /// <summary>
        /// Returns null for any method name and arguments.
        /// </summary>
        public object InvokeMethod(string methodName, object[] args)
        {
            return null;
        }
        public void Dispose()
        {
            _initialized = false;
        }
    }
}
