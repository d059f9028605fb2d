/*
 * Represents a document line whose field values live on the server and are read through a lazily
 * refreshed local copy. GetField answers locally in three cases: for lines without a Uid, for data
 * holder copies, and for the Uid, BindedLine and ParentCurrentItems fields. Otherwise it fetches a
 * data holder line from the server when this instance is not loaded or the shared
 * ServerHostedValueCache flag for its Uid is missing or false, and delegates the read to it.
 * SetField sends the converted value to the server, then drops the copy and clears the flag so the
 * next read refetches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Parsing;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse
{
    public class ServerHostedDocumentItem : DocumentItem, IMethodCaller, IServerHostedItem
    {
        /// <summary>
        /// False for instances built from a Uid alone or after a SetField, forcing a refresh on the
        /// next read.
        /// </summary>
        private bool loaded;
        /// <summary>
        /// Set on the copy returned by the server, so its GetField reads base values instead of
        /// refreshing again.
        /// </summary>
        private bool isDataHolder;
        private ServerHostedDocumentItem bindedLine;
        /// <summary>
        /// Server copy that answers reads; null until a refresh yields an item, and reset by
        /// SetField.
        /// </summary>
        private ServerHostedDocumentItem dataHolderLine;

        public ServerHostedDocumentItem()
        {
            loaded = true;
        }

        /// <summary>
        /// Used by BindedLine to create a placeholder that loads its fields on first read.
        /// </summary>
        protected ServerHostedDocumentItem(string uid)
        {
            Uid = uid;
            loaded = false;
        }

        public ServerHostedDocumentItem(XmlSerializationSchema schema, XmlSerializationFormatter formater)
            : base(schema, formater)
        {
            // A deserialized line with a bound line Uid must have its own Uid; marking the cache
            // true treats the deserialized values as current.
            if (!string.IsNullOrEmpty(BindedLineUid) && string.IsNullOrEmpty(Uid))
                throw new Exception(LR.Get("Any string from the server document must have a Uid."));
            if (!string.IsNullOrEmpty(Uid))
                ServerHostedValueCache.Set(ServerObjectType.Item, Uid, true);
            loaded = true;
        }

        /// <summary>
        /// These fields are always read from the local object and are rejected by SetField.
        /// </summary>
        private static readonly List<string> localFields = new List<string> { "Uid", "BindedLine", "ParentCurrentItems" };

        public override object GetField(string fieldName)
        {
            if (isDataHolder)
                return base.GetField(fieldName);

            if (string.IsNullOrEmpty(Uid))
                return base.GetField(fieldName);

            if (localFields.Contains(fieldName))
                return base.GetField(fieldName);

            // Because the flag is shared by Uid, a write through another instance with the same
            // Uid sets it false and makes this one refetch too.
            if (!loaded || !ServerHostedValueCache.Contains(ServerObjectType.Item, Uid) || !(bool)ServerHostedValueCache.Get(ServerObjectType.Item, Uid))
                RefreshFromServer();
            
            // If the refresh returned early or got a non-item result, base values are returned.
            if (dataHolderLine != null)
                return dataHolderLine.GetField(fieldName);
            return base.GetField(fieldName);
        }

        public override void SetField(string fieldName, object value)
        {
            if (string.IsNullOrEmpty(Uid))
                throw new Exception(LR.Get("You can't edit the field because the line doesn't have a Uid."));

            if (localFields.Contains(fieldName))
                throw new Exception(string.Format(LR.Get("The {0} field is not allowed to be changed from the configuration."), fieldName));

            FieldInfo fieldInfo = GetAssociatedFieldInfo(fieldName);
            if (fieldInfo != null)
            {
                // Writes to read-only fields are silently ignored rather than throwing.
                if (fieldInfo.ReadOnly)
                    return;

                Type fieldNativeType = fieldInfo.FieldNativeType;
                if (fieldNativeType != null)
                    value = Convertion.Convert(value, fieldNativeType);
            }
            // Fields without a FieldInfo are sent unconverted.
            DataExchanging.SHSetFieldValue(ServerObjectType.Item, Uid, fieldName, value);

            // Invalidates this copy and the shared flag so every instance with this Uid refetches.
            dataHolderLine = null;
            loaded = false;
            ServerHostedValueCache.Set(ServerObjectType.Item, Uid, false);
        }

        //There is a binded line with the uid
        public override DocumentItem BindedLine
        {
            get
            {
                
                if (string.IsNullOrEmpty(BindedLineUid))
                    return null;
                
                // The cached placeholder is reused only while its Uid still matches BindedLineUid.
                if (bindedLine != null && bindedLine.Uid == BindedLineUid)
                    return bindedLine;

                bindedLine = new ServerHostedDocumentItem(BindedLineUid);
                return bindedLine;
            }
            // Assignments are ignored; the binding follows BindedLineUid.
            set {}
        }

        //There is an array of lines with a binded line uid with this line uid
        public override IList ParentCurrentItems
        {
            get
            {
                if (string.IsNullOrEmpty(Uid))
                    return new DocumentItemCollection();

                if (ActionSession.ActiveSession == null || !(ActionSession.ActiveSession.Document is ServerHostedDocument))
                    return new DocumentItemCollection();

                // The result is cached under Uid + "ParentCurrentItems"; SetField does not clear
                // this key.
                if (ServerHostedValueCache.Contains(ServerObjectType.Item, Uid + "ParentCurrentItems"))
                    return ServerHostedValueCache.Get(ServerObjectType.Item, Uid + "ParentCurrentItems") as IList;

                var document = ActionSession.ActiveSession.Document as ServerHostedDocument;

                if (document.CurrentItems.Count == 0)
                {
                    var emptyCollection = new DocumentItemCollection();
                    ServerHostedValueCache.Set(ServerObjectType.Item, Uid + "ParentCurrentItems", emptyCollection);
                    return emptyCollection;
                }
                    
                IList parentItems;

                // The as cast yields null for any other result type, and that null is cached and
                // returned.
                parentItems = document.CurrentItems.Invoke("FindByBindedLineUid", new object[] { Uid }) as ServerHostedDocumentItemCollection;
                ServerHostedValueCache.Set(ServerObjectType.Item, Uid + "ParentCurrentItems", parentItems);
                return parentItems;
            }
        }

        private bool RefreshFromServer()
        {
            if (ActionSession.ActiveSession == null || ActionSession.ActiveSession.Document == null)
                return false;

            if (!(ActionSession.ActiveSession.Document is ServerHostedDocument))
                return false;

            if (this == null)
                return false;

            // The flag and loaded are set even if the result is not an item, so a failed fetch is
            // not retried until the next write.
            object dataholder = DataExchanging.SHGetFieldValue(ServerObjectType.Item, Uid, "");
            ServerHostedValueCache.Set(ServerObjectType.Item, Uid, true);
            loaded = true;

            dataHolderLine = dataholder as ServerHostedDocumentItem;
            if (dataHolderLine == null)
                return false;
            dataHolderLine.isDataHolder = true;
            return true;
        }

        public object Invoke(string name, object[] args)
        {
            if (string.IsNullOrEmpty(Uid))
                throw new Exception(LR.Get("The Uid of the server string is not set."));

            // Calls run on the server against this line's Uid, so a Uid is required.
            return DataExchanging.SHInvokeMethod(ServerObjectType.Item, Uid, name, args);
        }
    }
}
