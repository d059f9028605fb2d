/*
 * Indexes documents in memory by a composite key: warehouse id, the InProcess, Finished,
 * DistributeByBarcode and ServerHosted flags, and one appointment. A query on exactly that
 * combination then returns its documents without a scan. IndexByGetProcessingRequest maps each key
 * node to itself and guards the map with a reader-writer lock, and each node holds an IndexById
 * that keys documents by Id. A document with several appointments is stored under one node per
 * appointment, and one with no appointment under the node whose appointment is "". Get returns a
 * fresh DocumentCollection, so callers can change the result without touching the index.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;

namespace Alnotor.Warehouse.DocumentCollectionIndex
{
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    class IndexByGetProcessingRequest
    {
        /// <summary>
        /// Key and value are the same node instance. Lookups build a temporary node with equal
        /// fields and use it only to find the stored node that holds the documents.
        /// </summary>
        private Dictionary<IndexNodeForProcessingRequest, IndexNodeForProcessingRequest> _forProcessing = new Dictionary<IndexNodeForProcessingRequest, IndexNodeForProcessingRequest>();
        private System.Threading.ReaderWriterLock _lockUpdates = new System.Threading.ReaderWriterLock();

        public void Add(Document doc)
        {
            // -1 waits with no timeout. The writer lock covers all per-appointment inserts, so
            // readers never see a document under only some of its appointments.
            _lockUpdates.AcquireWriterLock(-1);
            try
            {
                // A null or empty appointment goes under the "" node. Otherwise, for example, a
                // document whose appointments split into "A" and "B" is added to both the A node
                // and the B node.
                if (String.IsNullOrEmpty(doc.Appointment))
                {
                    Add(doc, "");
                }
                else
                {
                    string[] splitted = doc.GetSplittedAppointments();
                    foreach (string ap in splitted)
                    {
                        Add(doc, ap);
                    }
                }
            }
            finally
            {
                _lockUpdates.ReleaseWriterLock();
            }
        }

        public void Remove(Document doc)
        {
            _lockUpdates.AcquireWriterLock(-1);
            try
            {
                if (String.IsNullOrEmpty(doc.Appointment))
                {
                    // doc.Appointment is null or empty here, and the node constructor turns null
                    // into "", so this finds the same node that Add used.
                    Remove(doc, doc.Appointment);
                }
                else
                {
                    string[] splitted = doc.GetSplittedAppointments();
                    foreach (string ap in splitted)
                    {
                        Remove(doc, ap);
                    }
                }
            }
            finally
            {
                _lockUpdates.ReleaseWriterLock();
            }
        }

        public DocumentCollection Get(string warehouseId, bool inProcess, bool finished, bool distributedByBarcode, bool serverHosted, string appointment)
        {
            var node = new IndexNodeForProcessingRequest(warehouseId, inProcess, finished, distributedByBarcode, serverHosted, appointment);
            _lockUpdates.AcquireReaderLock(-1);
            try
            {
                // An unknown key yields an empty collection, not null.
                if (!_forProcessing.ContainsKey(node))
                {
                    return new DocumentCollection();
                }
                else
                {
                    return _forProcessing[node].Get();
                }
            }
            finally
            {
                _lockUpdates.ReleaseReaderLock();
            }
        }

        private void Add(Document doc, string appointment)
        {
            var node = new IndexNodeForProcessingRequest(doc, appointment);
            if (_forProcessing.ContainsKey(node))
            {
                // Reusing the stored node keeps all documents with the same key in a single
                // IndexById.
                node = _forProcessing[node];//чтобы можно было сделать bulk-add много документов в один раз
            }
            else
            {
                _forProcessing[node] = node;
            }
            node.Add(doc);
        }

        private void Remove(Document doc, string appointment)
        {
            var node = new IndexNodeForProcessingRequest(doc, appointment);
            if (!_forProcessing.ContainsKey(node))
            {
                return;
            }
            // The node stays in the map even after its last document is removed, so Get then
            // returns an empty collection for that key.
            _forProcessing[node].Remove(doc);
        }
    }

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    class IndexById
    {
        private static readonly IndexByIdHasher _hasher = new IndexByIdHasher();

        /// <summary>
        /// Documents are compared by Id through the hasher, so two different instances with an
        /// equal Id count as one entry.
        /// </summary>
        private Dictionary<Document, Document> _docById = new Dictionary<Document, Document>(_hasher);

        public void Remove(Document doc)
        {
            _docById.Remove(doc);
        }

        public void Add(Document doc)
        {
            // A second document whose Id is already present is ignored, and the first instance is
            // kept.
            if (!_docById.ContainsKey(doc))
            {
                _docById.Add(doc, doc);
            }
        }

        public DocumentCollection GetValues()
        {
            var col = new DocumentCollection();
            // Copies the current values into a new collection, so later index changes do not show
            // in the returned one.
            col.AddRange(_docById.Values);
            return col;
        }

        #region Private class

        private class IndexByIdHasher : IEqualityComparer<Document>
        {
            public bool Equals(Document x, Document y)
            {
                // The reference check also makes two nulls equal.
                if (Object.ReferenceEquals(x, y))
                    return true;
                if (x == null || y == null)
                    return false;
                return x.Id == y.Id;
            }

            public int GetHashCode(Document obj)
            {
                if (obj == null)
                    return 0;
                // A null Id hashes to -1, and Equals treats two documents with null Ids as equal,
                // so at most one such document is held.
                if (obj.Id == null)
                    return -1;
                return obj.Id.GetHashCode();
            }
        }

        #endregion

    }

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    class IndexNodeForProcessingRequest
    {
        #region Поля

        private string _warehouseId;
        private bool _inProcess;
        private bool _finished;
        private bool _distributeByBarcode;
        private bool _serverHosted;
        private string _appointment;

        private IndexById _byId;
        #endregion

        #region Конструкторы и инициализаторы

        public IndexNodeForProcessingRequest(Document doc, string appointment)
            : this(doc.WarehouseId, doc.InProcess, doc.Finished, doc.DistributeByBarcode, doc.ServerHosted, appointment)
        {
        }

        public IndexNodeForProcessingRequest(string warehouseId, bool inProcess, bool finished, bool distributeByBarcode, bool serverHosted, string appointment)
        {
            _warehouseId = warehouseId;
            _inProcess = inProcess;
            _finished = finished;
            _distributeByBarcode = distributeByBarcode;
            _serverHosted = serverHosted;
            // Normalising null to "" makes null and empty appointments the same key for Equals and
            // GetHashCode.
            _appointment = (appointment == null) ? "" : appointment;
        }
        #endregion

        #region Свойства

        public string WarehouseId
        {
            get { return _warehouseId; }
            set { _warehouseId = value; }
        }

        public bool InProcess
        {
            get { return _inProcess; }
            set { _inProcess = value; }
        }

        public bool Finished
        {
            get { return _finished; }
            set { _finished = value; }
        }

        public bool DistributeByBarcode
        {
            get { return _distributeByBarcode; }
            set { _distributeByBarcode = value; }
        }

        public bool ServerHosted
        {
            get { return _serverHosted; }
            set { _serverHosted = value; }
        }

        public string Appointment
        {
            get { return _appointment; }
            set { _appointment = value; }
        }

        private IndexById ById
        {
            get
            {
                // Created on first use, so nodes built only as lookup keys never allocate an
                // IndexById.
                if (_byId == null)
                {
                    _byId = new IndexById();
                }
                return _byId;
            }
        }
        #endregion

        #region Методы

        public override int GetHashCode()
        {
            // Combines the same six values that Equals compares, so equal nodes hash alike, as
            // Dictionary requires.
            var calc = new HashCodeObjectsCalculator();
            calc.Add(WarehouseId);
            calc.Add(InProcess);
            calc.Add(Finished);
            calc.Add(DistributeByBarcode);
            calc.Add(ServerHosted);
            calc.Add(Appointment);
            return calc.GetHashCode();
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("WID=").Append(WarehouseId).Append(";");
            sb.Append("InProcess=").Append(InProcess).Append(";");
            sb.Append("Finished=").Append(Finished).Append(";");
            sb.Append("DistributeByBarcode=").Append(DistributeByBarcode).Append(";");
            sb.Append("ServerHosted=").Append(ServerHosted).Append(";");
            sb.Append("Appointment=").Append(Appointment).Append(";");
            return sb.ToString();
        }

        public override bool Equals(Object obj)
        {
            if (Object.ReferenceEquals(this, obj))
            {
                return true;
            }
            var t = this;
            var n = obj as IndexNodeForProcessingRequest;
            if (t == null || n == null)
            {
                return false;
            }
            // WarehouseId and Appointment are strings, so these comparisons are by value and
            // case-sensitive.
            if (t.WarehouseId != n.WarehouseId)
            {
                return false;
            }
            if (t.InProcess != n.InProcess)
            {
                return false;
            }
            if (t.Finished != n.Finished)
            {
                return false;
            }
            if (t.DistributeByBarcode != n.DistributeByBarcode)
            {
                return false;
            }
            if (t.ServerHosted != n.ServerHosted)
            {
                return false;
            }
            if (t.Appointment != n.Appointment)
            {
                return false;
            }
            return true;
        }

        public void Add(Document doc)
        {
            ById.Add(doc);
        }

        public void Remove(Document doc)
        {
            ById.Remove(doc);
        }

        public DocumentCollection Get()
        {
            return ById.GetValues();
        }
        #endregion
    }
}
