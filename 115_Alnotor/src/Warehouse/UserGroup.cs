/*
 * Holds a user group's settings: id, name, batch and server-side-inventory flags, an autorun
 * document type name and start/finish handler names. Its allowed document types are stored as a
 * list of names. DocumentTypes lazily resolves those names through Environment.Current into a
 * cached collection and subscribes to it, so later edits to the collection are written back into
 * the names. UpdateUserGroup copies another group's values and drops that cache, so the next
 * DocumentTypes read rebuilds it from the copied names. The Id, Name, BatchMode and
 * ServerSideInventory setters call their virtual hooks only when the value actually changes.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.CodeDom;

using Alnotor.Data;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using System.Collections.Specialized;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Business object describing group of users.
	/// </summary>
	[Guid("077dcf37-86ee-4635-bd46-77411b1ff372")]
    [ComVisible(true)]
    [ProgId("Alnotor.Warehouse.UserGroup")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
    [EntityType(EntityTypeCode.Entity), EntityBind("Alnotor.Warehouse.UserGroup")]
    public class UserGroup : BusinessObject
	{
		string id;
		string name;
		/// <summary>
		/// The stored form of the group's document types; dts is derived from it.
		/// </summary>
		StringCollection documentTypeNames = new StringCollection();
        bool batchMode;
        bool serverSideInventory;
        string autorunDocumentTypeName = "";
        string onStartHandlerName = "При начале работы пользователя";
        string onFinishHandlerName = "При завершении работы пользователя";
		
        /// <summary>
        /// Constructor.
        /// </summary>
		public UserGroup()
		{			
		}

        /// <summary>
        /// Cached result of DocumentTypes. It is null until the first read with a current
        /// environment, and null again after UpdateUserGroup.
        /// </summary>
        private DocumentTypeCollection dts = null;

        /// <summary>
        /// Group id.
        /// </summary>
        [Browsable(false)]
        [Primary]
        public string Id
        {
            get { return id; }
            set 
            {
                if (id != value)
                {
                    id = value;
                    OnIdChanged();
                }
            }
        }
        protected virtual void OnIdChanged() { }

        /// <summary>
        /// Group name.
        /// </summary>
        [Browsable(false)]
        [Primary]
        public string Name
		{
			get {return name;}
            set 
            { 
                if (name != value)
                {
                    name = value;
                    // A group with no id takes its name as id. For example, setting Name to
                    // "Store" on a new group also makes Id "Store". This writes the field
                    // directly, so OnIdChanged is not raised.
                    if (id == null || id.Length == 0) id = value;
                    OnNameChanged();
                }
            }
		}
        protected virtual void OnNameChanged() { }

        /// <summary>
        /// Document type names.
        /// </summary>
        [Browsable(false)]
        public StringCollection DocumentTypeNames
        {
            get { return documentTypeNames; }
        }

        /// <summary>
        /// Role of this user group.
        /// </summary>
        [Browsable(false)]
        public Alnotor.Security.RoleUserGroup Role
        {
            get;set;
        }
       
        /// <summary>
        /// Must this user group use Batch Mode (shows a list of documents 
        /// and provide bulk adding instead of adding document items one by one).
        /// </summary>
        [Browsable(false)]
        public bool BatchMode
        {
            get { return batchMode; }
            set
            {
                if (batchMode != value)
                {
                    batchMode = value;
                    OnBatchModeChanged();
                }
            }
        }
        protected virtual void OnBatchModeChanged() { }

        /// <summary>
        /// Must document-items to be added directly to server instead of uploading all documents at one file to server later.
        /// </summary>
        [Browsable(false)]
        public bool ServerSideInventory
        {
            get { return serverSideInventory; }
            set
            {
                if (serverSideInventory != value)
                {
                    serverSideInventory = value;
                    OnServerSideInventoryChanged();
                }
            }
        }
        protected virtual void OnServerSideInventoryChanged() { }
        /// <summary>
        /// Document type to autorun.
        /// </summary>
   
    [Browsable(false)]
        public string AutorunDocumentTypeName
        {
            get { return autorunDocumentTypeName; }
            set { autorunDocumentTypeName = value; }
        }



        [Browsable(false)]
        public string OnStartHandlerName
        {
            get
            {
                // A null or empty value falls back to the default handler name, which is also
                // stored back into the field.
                if (string.IsNullOrEmpty(onStartHandlerName))
                {
                    onStartHandlerName = "При начале работы пользователя";
                }
                return onStartHandlerName;
            }
            set { onStartHandlerName = value; }
        }
    
    [Browsable(false)]
        public string OnFinishHandlerName
        {
            get
            {
                if (string.IsNullOrEmpty(onFinishHandlerName))
                {
                    onFinishHandlerName = "При завершении работы пользователя";
                }
                return onFinishHandlerName;
            }
            set { onFinishHandlerName = value; }
        }                        
        /// <summary>
        /// Document types.
        /// </summary>
        [Browsable(false)]
        [XmlSerializable(XmlSerializationType.Element)]
        public DocumentTypeCollection DocumentTypes
        {
            get
            {
                if (dts != null) return dts;
                // Without a current environment, a fresh empty collection is returned and not
                // cached. Edits to it are lost, and the next read tries again.
                if (Environment.Current == null) return new DocumentTypeCollection();
				
                dts = new DocumentTypeCollection();
                foreach(string dtName in documentTypeNames)
                {	
					// Names with no matching type are skipped here. They stay in documentTypeNames
					// until the collection changes, when the handler rewrites the names from dts
					// and drops them.
					DocumentType dt = Environment.Current.DocumentTypes.FindByName(dtName);
					if (dt != null)
						dts.Add(dt);
                }
                // Subscribing only after the loop keeps the Adds above from rewriting
                // documentTypeNames mid-build.
                dts.ListChanged += dts_ListChanged;
                return dts;
            }
        }

        void dts_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Any change to the cached collection rebuilds the name list from its current
            // contents.
            documentTypeNames.Clear();
            foreach (DocumentType dt in dts)
                documentTypeNames.Add(dt.Name);
        }	
		
        public void UpdateUserGroup(UserGroup newUserGroup) 
		{
			// Id is not copied. The Name setter only fills it when this group's id is empty.
			Name = newUserGroup.Name;			
			Role = newUserGroup.Role;
			
			BatchMode=newUserGroup.BatchMode;
            ServerSideInventory = newUserGroup.ServerSideInventory;								
			
            AutorunDocumentTypeName=newUserGroup.AutorunDocumentTypeName;
            // Reading through the getters means empty handler names arrive as their defaults.
            OnStartHandlerName=newUserGroup.OnStartHandlerName;
            OnFinishHandlerName=newUserGroup.OnFinishHandlerName;	
            
            // Names are copied one by one, so the two groups do not share a StringCollection.
            documentTypeNames.Clear();
			foreach (string dtName in newUserGroup.DocumentTypeNames)
                documentTypeNames.Add(dtName);
            
			// Without unsubscribing and clearing, the stale cached collection would keep its old
			// types and could overwrite the newly copied names on its next change.
			if(dts!=null)
			{
				dts.ListChanged -= dts_ListChanged;
				dts=null;
			}						
		}
	}
}
