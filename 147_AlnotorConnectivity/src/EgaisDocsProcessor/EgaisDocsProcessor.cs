/*
 * Post-processes EGAIS warehouse documents on document events. When a document is added, types
 * listed in the structured-documents map are first backed up as XML and then rebuilt in place by a
 * fixed sequence of Arrival calls, while the shipment type gets default fields from Picking. When
 * a document from an application whose name matches the wildcard finishes, an empty "Рабочая
 * палета" row is dropped from the boxes table. Reprocess sends a stored document back through the
 * same adding path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Connectivity.EgaisDocProcessor;

namespace Alnotor.Connectivity.EgaisDocsProcessor
{
    [Browsable(false)]
    [ConnectionExecutionOrder(1)]
    public class EgaisDocsProcessor : OrderedConnector, IDisposable, IReProcessor
    {
        private bool _detailedLog = false;
        /// <summary>
        /// Only the keys are consulted, as a set of type names; the int values are never read.
        /// </summary>
        private Dictionary<string, int> structuredDocuments = new Dictionary<string, int>
            {
                {"ПриемВозвратовЕГАИС3",1 },
                {"ПоступлениеЕГАИС3",1 }
            };

        /// <summary>
        /// Field names whose string values ProcessLine escapes quotes in.
        /// </summary>
        HashSet<string> fieldsToProcess = new HashSet<string>()
            {
                "Номенклатура",
                "ПолноеИмя" 
            };

        public bool WantReprocessDocuments => false;

        public void Reprocess(Document doc)
        {
            // No device info is available here; DocumentAdding does not use that argument.
            DocumentAdding(null, doc.DocumentTypeName, doc);
        }

        public bool DetailedLog
        {
            get { return _detailedLog; }
            set { _detailedLog = value; }
        }

        public override void UserInit()
        {
            _initialized = true;
        }

        [DocumentEventProcessor(EventType = EventType.DocumentAdding, DocumentType = "*")]
        public override object DocumentAdding(DeviceInfo di, string documentTypeName, Document doc)
        {
            if (doc == null)
            {
                Log.Write("Пустой документ", Log.LogType.Error);
                return null;
            }

            if (structuredDocuments.ContainsKey(documentTypeName))
            {
                // The backup is taken before any rebuilding, so it holds the document as received;
                // a failed backup is only logged and processing continues.
                BackupDoc(doc);
                // Each Arrival call changes the same document in place, in the order shown.
                var arrival = new Arrival();
                arrival.RebuildBoxes(doc);
                arrival.BuildStructure(doc);
                arrival.BuildAlconamesTree(doc);
                arrival.SetAlcoNames(doc);
                arrival.BuildGroupedBoxesTable(doc);
                arrival.SetDefaultHeaderFields(doc);
                Log.Write("Документ " + doc.Name + "(" + doc.Id + ") обработан", Log.LogType.Info);
            }

            // A plain if rather than else-if, but the type names differ, so at most one branch
            // runs.
            if (documentTypeName == "ОтгрузкаЕГАИС3")
            {
                Picking picking = new Picking();
                picking.SetDefaultFields(doc);
            }

            return null;
        }

        private void BackupDoc(Document doc)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer();
                serializer.TypeProvider.AddAssembly(typeof(WarehouseModel).Assembly);
                serializer.TypeProvider.Add(typeof(StringCollection), "StringCollection", true);
                string folder = Path.Combine(Warehouse.PathConfiguration.DocumentsPath, "EGAISDocsUnprocessed");
                if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
                // Example: a common file name "doc1.xml" gives "doc1.bak.xml"; every ".xml"
                // occurrence in the combined path is replaced.
                string path = Path.Combine(folder,doc.GetCommonDocumentFileName())
                    .Replace(".xml",".bak.xml");
                
                string tmp_path = Path.Combine(folder, "tmp_" + doc.GetCommonDocumentFileName());
                serializer.ContextParams["FilePath"] = path;

                // Writing to a temp file first means a serialization exception skips the delete
                // and move, leaving any earlier backup intact.
                serializer.Serialize(doc, tmp_path);
                if(File.Exists(path))File.Delete(path);
                File.Move(tmp_path, path);
            }
            catch (Exception ex)
            {
                Log.Write("---Error backuping document in EGAISDocsProcessor");
                Log.Write(ex);
            }
        }

        [DocumentEventProcessor (EventType = EventType.DocumentAdding | EventType.ErrorProcessor)]
        public override void DocumentAddingError(DeviceInfo di, string documentType, Exception ex, Document doc)
        {
        }

        void MaskQuotes(Document doc)
        {
            foreach (DocumentItem expandable in doc.DeclaredItems)
                ProcessLine(expandable);
            foreach (DocumentTable table in doc.Tables)
                foreach (Row expandable in table.Rows)
                    ProcessLine(expandable);
        }

        private void ProcessLine(Expandable item)
        {
            foreach (FieldValue fieldValue in item.Fields)
            {
                if (fieldsToProcess.Contains(fieldValue.FieldName) && fieldValue.Value is string)
                {
                    // Example: Box "A" becomes Box \"A\".
                    fieldValue.Value = fieldValue.Value.ToString().Replace("\"", "\\\"");
                }
            }
        }

        [DocumentEventProcessor(EventType = EventType.DocumentFinished, DocumentType = "*", Application = "*ЕГАИС 3*" , NameMatching = AppNameMatchingType.WildCard)]
        public override void DocumentComplited(DeviceInfo di, string docType, Document storageDoc, string clientIp, bool isFinished)
        {
            DocumentTable boxesTable = storageDoc.Tables.FindByName("КоробкиПалеты");
            if (boxesTable == null) return;
            Row workPalete = null;
            foreach (Row row in boxesTable.Rows)
            {
                // Locates the first row whose id is the work pallet; later duplicates are ignored.
                if (row.Fields["Ид"].ToString() == "Рабочая палета")
                {
                    workPalete = row;
                    break;
                }
            }

            if (workPalete == null) return;
            
            foreach (Row row in boxesTable.Rows)
            {
                // Any child row pointing at the work pallet means it is in use, so the table is
                // left unchanged.
                if (row.Fields.Contains("Родитель") && row.Fields["Родитель"].ToString() == "Рабочая палета")
                {
                    return;
                }
            }
            
            Log.Write("doc " + storageDoc.Id + ": empty WorkPalete found; removing", Log.LogType.Warning);
            // Removal happens after both loops finish, so the rows collection is not modified
            // while being enumerated.
            boxesTable.Rows.Remove(workPalete);
        }

        public void Dispose()
        {
            // Clears the flag set by UserInit.
            _initialized = false;
        }
    }
}
