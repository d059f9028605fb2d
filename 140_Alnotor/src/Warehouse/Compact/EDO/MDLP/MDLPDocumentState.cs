/*
 * Holds the processing status of one sent MDLP document, plus per-item error states taken from its
 * result reply. The main constructor copies operation_result and operation_comment and turns each
 * error into an entry of the Items dictionary, keyed by object_id. Items is marked XmlIgnore, so
 * persistence goes through SavedItems. ItemsToSaved copies the dictionary into the list before
 * saving, and SavedToItems rebuilds the dictionary after loading.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Alnotor.Compact.Core.DataModels;

namespace Alnotor.Warehouse.Compact.EDO.MDLP
{
    [Serializable]
    public class MDLPDocumentStateInfo
    {
        Dictionary<string, MDLPDocumentItemStateInfo> _items;
        result resultObject;

        public string DocumentID {get;set;}

        public string State {get; set;}

        public string StateDescr {get; set;}
        /// <summary>
        /// This field is set only by the one-argument constructor, and that constructor leaves
        /// DocumentID unset.
        /// </summary>
        string outDocId;

        [XmlIgnore]
        public result StateObject 
        {
            get { return resultObject; }
        }


        public MDLPDocumentStateInfo(string id, result resultDocument)
        {
            DocumentID = id;
            this.resultObject = resultDocument;
            State = resultDocument.operation_result.ToString();
            StateDescr = resultDocument.operation_comment;
            if (resultDocument.errors != null)
            {
                foreach (var error in resultDocument.errors)
                {
                    //Защита раскодировки в случае отсутствия ID в блоке ошибки
                    if (error.object_id == null)
                        error.object_id = Guid.NewGuid().ToString();
                    // Entries are keyed by object_id, so two errors for the same object leave only
                    // the later one. The state text reads "code: description".
                    Items[error.object_id] = new MDLPDocumentItemStateInfo
                    {
                        DocumentItemId = error.object_id,
                        State = error.error_code + ": " + error.error_desc
                    };
                }
            }
            // When the reply has no comment, the first error's description serves as the document
            // description.
            if (string.IsNullOrEmpty(StateDescr) && resultDocument.errors != null && resultDocument.errors.Length > 0)
                StateDescr = resultDocument.errors[0].error_desc;
        }

        public MDLPDocumentStateInfo()
        {
        }
        public MDLPDocumentStateInfo(string outDocId)
        {
            this.outDocId = outDocId;
            State = "UNKNOWN";
            StateDescr = LR.Get("The status of the document is unknown");
        }

        /// <summary>
        /// Call this after loading. It copies SavedItems into the dictionary, and later entries
        /// overwrite earlier ones with the same id. SavedItems must not be null here, or the loop
        /// throws.
        /// </summary>
        public void SavedToItems()
        {
            if (_items == null)
                _items = new Dictionary<string, MDLPDocumentItemStateInfo>();
            foreach (var item in this.SavedItems)
                _items[item.DocumentItemId] = item;
        }

        /// <summary>
        /// Call this before saving. It snapshots the dictionary values into a new list, which is
        /// empty when there are no items.
        /// </summary>
        public void ItemsToSaved()
        {
            var itms = new List<MDLPDocumentItemStateInfo>();
            if (_items != null)
            {
                foreach (var item in _items.Values)
                    itms.Add(item);
            }
            SavedItems = itms;
        }

        public List<MDLPDocumentItemStateInfo> SavedItems { get; set; }


        [XmlIgnore]
        public Dictionary<string, MDLPDocumentItemStateInfo> Items
        {
            // The dictionary is created on first read, so callers can add entries without a null
            // check.
            get
            {
                if (_items == null)
                    _items = new Dictionary<string, MDLPDocumentItemStateInfo>();
                return _items;
            }
            set { _items = value; }
        }
    }

    /// <summary>
    /// Сведения о состоянии элемента документа
    /// </summary>
    [Serializable]
    public class MDLPDocumentItemStateInfo
    {
        public string DocumentItemId {get;set;}
        public string State {get;set;}
    }
}
