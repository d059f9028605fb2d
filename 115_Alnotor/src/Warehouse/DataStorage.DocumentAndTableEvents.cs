#pragma warning disable 1591

namespace Alnotor {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Threading;
    
    
    /// <remarks/>
    // The class attributes stand once, in DataStorage.Connection.cs.
    public partial class DataStorage : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        // The backing fields of the events below (their accessors name them).
        private GetDocumentByBarcodeCompletedEventHandler bf;
        private SubmitDocumentsCompletedEventHandler bg;
        private GetDocumentByIdCompletedEventHandler bh;
        private GetDistributedDocumentsCountForTypesCompletedEventHandler bi;
        private GetDistributedDocumentsCountCompletedEventHandler bj;
        private GetServerHostedDescriptionsCompletedEventHandler bk;
        private GetAllDocumentsCompletedEventHandler bl;
        private GetAllDocumentsWithFinishedCheckCompletedEventHandler bm;
        private SetDocumentsCompletedEventHandler bn;
        private SetDocumentsFromTerminalCompletedEventHandler bo;
        private SetInProcessDocumentCompletedEventHandler bp;
        private ReleaseDocumentsCompletedEventHandler bq;
        private RemoveDocumentCompletedEventHandler bt;
        private RemoveDocumentsByBarcodeCompletedEventHandler bu;
        private RemoveDocumentsCompletedEventHandler bv;
        private CheckRemovingDocumentsFromTerminalCompletedEventHandler bx;
        private SetTablesInfoCompletedEventHandler bz;
        private SetTableCompletedEventHandler ca;
        private GetTableCompletedEventHandler cb;
        private GetTableVersionCompletedEventHandler cc;
        private RemoveTableCompletedEventHandler cd;
        private GetAllTablesCompletedEventHandler ce;
        private SetTablesCompletedEventHandler cf;
        private CheckUpdateStatusCompletedEventHandler cg;
        private GetEnvironmentCompletedEventHandler ch;
        private SetEnvironmentCompletedEventHandler ci;
        private SetDocumentTypeCompletedEventHandler cj;
        
        private static void CombineEventHandler<T>(ref T handlerField, T value) where T : class {
            T current = handlerField;
            T previous;
            do {
                previous = current;
                T combined = (T)(object)Delegate.Combine(previous as Delegate, value as Delegate);
                current = Interlocked.CompareExchange(ref handlerField, combined, previous);
            } while (current != previous);
        }
        
        private static void RemoveEventHandler<T>(ref T handlerField, T value) where T : class {
            T current = handlerField;
            T previous;
            do {
                previous = current;
                T reduced = (T)(object)Delegate.Remove(previous as Delegate, value as Delegate);
                current = Interlocked.CompareExchange(ref handlerField, reduced, previous);
            } while (current != previous);
        }
        
        /// <remarks/>
        public event GetDocumentByBarcodeCompletedEventHandler GetDocumentByBarcodeCompleted {
            add { CombineEventHandler(ref bf, value); }
            remove { RemoveEventHandler(ref bf, value); }
        }
        
        /// <remarks/>
        public event SubmitDocumentsCompletedEventHandler SubmitDocumentsCompleted {
            add { CombineEventHandler(ref bg, value); }
            remove { RemoveEventHandler(ref bg, value); }
        }
        
        /// <remarks/>
        public event GetDocumentByIdCompletedEventHandler GetDocumentByIdCompleted {
            add { CombineEventHandler(ref bh, value); }
            remove { RemoveEventHandler(ref bh, value); }
        }
        
        /// <remarks/>
        public event GetDistributedDocumentsCountForTypesCompletedEventHandler GetDistributedDocumentsCountForTypesCompleted {
            add { CombineEventHandler(ref bi, value); }
            remove { RemoveEventHandler(ref bi, value); }
        }
        
        /// <remarks/>
        public event GetDistributedDocumentsCountCompletedEventHandler GetDistributedDocumentsCountCompleted {
            add { CombineEventHandler(ref bj, value); }
            remove { RemoveEventHandler(ref bj, value); }
        }
        
        /// <remarks/>
        public event GetServerHostedDescriptionsCompletedEventHandler GetServerHostedDescriptionsCompleted {
            add { CombineEventHandler(ref bk, value); }
            remove { RemoveEventHandler(ref bk, value); }
        }
        
        /// <remarks/>
        public event GetAllDocumentsCompletedEventHandler GetAllDocumentsCompleted {
            add { CombineEventHandler(ref bl, value); }
            remove { RemoveEventHandler(ref bl, value); }
        }
        
        /// <remarks/>
        public event GetAllDocumentsWithFinishedCheckCompletedEventHandler GetAllDocumentsWithFinishedCheckCompleted {
            add { CombineEventHandler(ref bm, value); }
            remove { RemoveEventHandler(ref bm, value); }
        }
        
        /// <remarks/>
        public event SetDocumentsCompletedEventHandler SetDocumentsCompleted {
            add { CombineEventHandler(ref bn, value); }
            remove { RemoveEventHandler(ref bn, value); }
        }
        
        /// <remarks/>
        public event SetDocumentsFromTerminalCompletedEventHandler SetDocumentsFromTerminalCompleted {
            add { CombineEventHandler(ref bo, value); }
            remove { RemoveEventHandler(ref bo, value); }
        }
        
        /// <remarks/>
        public event SetInProcessDocumentCompletedEventHandler SetInProcessDocumentCompleted {
            add { CombineEventHandler(ref bp, value); }
            remove { RemoveEventHandler(ref bp, value); }
        }
        
        /// <remarks/>
        public event ReleaseDocumentsCompletedEventHandler ReleaseDocumentsCompleted {
            add { CombineEventHandler(ref bq, value); }
            remove { RemoveEventHandler(ref bq, value); }
        }
        
        /// <remarks/>
        public event RemoveDocumentCompletedEventHandler RemoveDocumentCompleted {
            add { CombineEventHandler(ref bt, value); }
            remove { RemoveEventHandler(ref bt, value); }
        }
        
        /// <remarks/>
        public event RemoveDocumentsByBarcodeCompletedEventHandler RemoveDocumentsByBarcodeCompleted {
            add { CombineEventHandler(ref bu, value); }
            remove { RemoveEventHandler(ref bu, value); }
        }
        
        /// <remarks/>
        public event RemoveDocumentsCompletedEventHandler RemoveDocumentsCompleted {
            add { CombineEventHandler(ref bv, value); }
            remove { RemoveEventHandler(ref bv, value); }
        }
        
        /// <remarks/>
        public event CheckRemovingDocumentsFromTerminalCompletedEventHandler CheckRemovingDocumentsFromTerminalCompleted {
            add { CombineEventHandler(ref bx, value); }
            remove { RemoveEventHandler(ref bx, value); }
        }
        
        /// <remarks/>
        public event SetTablesInfoCompletedEventHandler SetTablesInfoCompleted {
            add { CombineEventHandler(ref bz, value); }
            remove { RemoveEventHandler(ref bz, value); }
        }
        
        /// <remarks/>
        public event SetTableCompletedEventHandler SetTableCompleted {
            add { CombineEventHandler(ref ca, value); }
            remove { RemoveEventHandler(ref ca, value); }
        }
        
        /// <remarks/>
        public event GetTableCompletedEventHandler GetTableCompleted {
            add { CombineEventHandler(ref cb, value); }
            remove { RemoveEventHandler(ref cb, value); }
        }
        
        /// <remarks/>
        public event GetTableVersionCompletedEventHandler GetTableVersionCompleted {
            add { CombineEventHandler(ref cc, value); }
            remove { RemoveEventHandler(ref cc, value); }
        }
        
        /// <remarks/>
        public event RemoveTableCompletedEventHandler RemoveTableCompleted {
            add { CombineEventHandler(ref cd, value); }
            remove { RemoveEventHandler(ref cd, value); }
        }
        
        /// <remarks/>
        public event GetAllTablesCompletedEventHandler GetAllTablesCompleted {
            add { CombineEventHandler(ref ce, value); }
            remove { RemoveEventHandler(ref ce, value); }
        }
        
        /// <remarks/>
        public event SetTablesCompletedEventHandler SetTablesCompleted {
            add { CombineEventHandler(ref cf, value); }
            remove { RemoveEventHandler(ref cf, value); }
        }
        
        /// <remarks/>
        public event CheckUpdateStatusCompletedEventHandler CheckUpdateStatusCompleted {
            add { CombineEventHandler(ref cg, value); }
            remove { RemoveEventHandler(ref cg, value); }
        }
        
        /// <remarks/>
        public event GetEnvironmentCompletedEventHandler GetEnvironmentCompleted {
            add { CombineEventHandler(ref ch, value); }
            remove { RemoveEventHandler(ref ch, value); }
        }
        
        /// <remarks/>
        public event SetEnvironmentCompletedEventHandler SetEnvironmentCompleted {
            add { CombineEventHandler(ref ci, value); }
            remove { RemoveEventHandler(ref ci, value); }
        }
        
        /// <remarks/>
        public event SetDocumentTypeCompletedEventHandler SetDocumentTypeCompleted {
            add { CombineEventHandler(ref cj, value); }
            remove { RemoveEventHandler(ref cj, value); }
        }
    }
}

#pragma warning restore 1591
