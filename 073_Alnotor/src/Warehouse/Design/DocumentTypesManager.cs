/*
 * Shows the collection of document types as a tree node in the designer. It offers commands to add
 * and paste document types and, when a project folder service exists, to add folders. It builds
 * each new or pasted DocumentType together with its DocumentTypeManager and tree node. The
 * explicit IParentDirDocTypesOrOperations members let DirDocTypesOrOperationsManager create
 * folders and document types through this manager without knowing the concrete collection.
 */
using System;
using MultiLang;
using System.Data;
using System.Diagnostics;
using System.Linq;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Com.Design;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
	internal class DocumentTypesManager : EnvObjectManager, IParentDirDocTypesOrOperations
	{
		public DocumentTypesManager(DocumentTypeCollection docTypes, EnvironmentHost envHost)
			: base(docTypes, envHost)
		{
            ProjectFolderService = DocumentTypeOrOperationsProjectFolderService.GetServise(envHost, TypeActivities.DocumentTypes);
		}

        /// <summary>
        /// Set once by the constructor and may be null. While it is null, no folder command is
        /// offered and SupportedChildTypes leaves out nested DocumentTypeCollection children.
        /// </summary>
        internal IProjectFolderService ProjectFolderService { get; set; }
        public DocumentTypeCollection DocumentTypes
		{
			get { return Object as DocumentTypeCollection; }
		}


		public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
		{
			commands.Add(Commands.AddDocumentType);
			commands.Add(Commands.Paste);
            if(ProjectFolderService!=null)
            {
                commands.Add(Commands.AddDirFields);
            }
			base.CollectCommands(commands, contextItem);
		}

		public override bool ExecuteCommand(Command command, IObjectManager contextItem)
		{
			if(command == Commands.AddDocumentType)
				return AddDocumentType();
            if(command == Commands.AddDirFields)
            {
                // Folder creation is handed to DirDocTypesOrOperationsManager, which reaches this
                // manager's host, collection and factories through the explicit interface members
                // below.
                return DirDocTypesOrOperationsManager.AddDirActivites(this, null, null, null, false);
            }
            else
				return base.ExecuteCommand(command, contextItem);
		}

		/// <summary>
		/// Builds a new type under parentNode, which may be this node or a folder node, and returns
		/// its manager. Name gets a fresh GUID string so it cannot clash, while Alias is a readable
		/// name made unique among the nodes directly under ObjectNode.
		/// </summary>
		private DocumentTypeManager AddDocumentType(TreeListNode parentNode)
		{
			DocumentType docType = new DocumentType();
			docType.Name = Guid.NewGuid().ToString();
            docType.Alias = Host.DocumentTypesHost.FindNewName(TR.Translate("BLI4wg-2010", "New operation"), "Alias", ObjectNode.Nodes);
			FinishAction finish = new FinishAction();
			docType.Actions.Add(finish);
			
			DocumentTypeManager docTypeManager = new DocumentTypeManager(docType, Host.DocumentTypesHost);
			TreeListNode node = Host.DocumentTypesHost.AddNode(docTypeManager, parentNode);
			// Creates managers for the type's contents, here the FinishAction, once the type's own
			// node exists.
			Host.DocumentTypesHost.RecursiveCreateObjectManagers(docType, false);

            // Each user group gets the new type's name in DocumentTypeNames unless it is already
            // there, and that group's tree manager, if present, is updated to match.
            foreach(UserGroup grp in Authorization.Groups)
            {
                if(!grp.DocumentTypeNames.Contains(docType.Name))
                {
                    grp.DocumentTypeNames.Add(docType.Name);
                    (Host.GetManager(grp) as UserGroupManager)?.AddDocTypeName(docType);
                }
            }
			// The debugger is given the node's index in the whole tree, so this must come after
			// the node is added.
			int index = ObjectNode.TreeList.GetNodeIndex(node);
			if(Debugger.Instance.Connected)
			{
				Debugger.Instance.DocumentTypeAdd(index, docTypeManager);
			}
			// Recorded as a paste so that an undo removes the new node.
			Host.TreeList.undoRedo.AddPaste(Host, node);
            Host.NotifyChanged(docTypeManager);
            Host.SelectNewNode(node);
			return docTypeManager;
		}


		private bool AddDocumentType()
		{
			AddDocumentType(ObjectNode);
			return true;
		}

		public override void UpdateView()
		{
			base.UpdateView();
		}

		public override string GetDisplayText()
		{
			return TR.Translate("BLI4wA-2009", "Types of documents");
		}

		public override string GetIconName()
		{
			return "Документы"; 
		}

		/// <summary>
		/// Selecting a collection node clears the document type selection; any other node is passed
		/// on to be selected.
		/// </summary>
		public override void Select(TreeListNode node)
		{
			if(node.Tag is DocumentTypeCollection)
                Host.DocumentTypesHost.Select(null);
			else
                Host.DocumentTypesHost.Select(node);
		}

		public override Type[] SupportedChildTypes
		{
			get
            {
                if(ProjectFolderService!=null)
                {
                    return new Type[] { typeof(DocumentType), typeof(DocumentTypeCollection) }; 
                }
                return new Type[] { typeof(DocumentType) };
            }
		}

        public override void Paste(IObjectManager om)
        {
            base.Paste(om, Host.DocumentTypesHost);
        }//end void Paste()

		/// <summary>
		/// Only a DocumentType can be pasted; anything else throws InvalidOperationException. Its
		/// Name is kept when unique among ObjectNode's children and replaced otherwise, and its
		/// Alias always goes through FindNewName.
		/// </summary>
		public override TreeListNode PasteItem(object pasteObj)
		{
			if(pasteObj is DocumentType)
			{
				DocumentType docType = (DocumentType)pasteObj;
                if(!Host.DocumentTypesHost.IsUniqueName(docType,docType.Name,"Name",ObjectNode.Nodes))
				{
                    docType.Name = Host.DocumentTypesHost.FindNewName(docType.Name, "Name", ObjectNode.Nodes);
				}
                docType.Alias = Host.DocumentTypesHost.FindNewName(docType.Alias, "Alias", ObjectNode.Nodes);
				DocumentTypeManager docTypeManager = new DocumentTypeManager(docType, Host.DocumentTypesHost );

                //если не выбран ничего или корень в проекте, то последним в папке
                int lastPosition = DirDocTypesOrOperationsManager.GetLastDirPosition(Host, ObjectNode);
                // With a document type selected, the paste goes right after it: a selection at
                // index 2 in ObjectNode.Nodes gives position 3.
                if(Host.SelectedObject is DocumentType) 
                { 
                    TreeListNode selNode = Host.GetView(Host.SelectedObject);
                    lastPosition=ObjectNode.Nodes.IndexOf(selNode)+1;
                }//end if(with select)

                TreeListNode node = Host.DocumentTypesHost.AddNode(docTypeManager, ObjectNode,lastPosition);
				Host.SelectNewNode(node);
				int index = ObjectNode.TreeList.GetNodeIndex(node);
				if(Debugger.Instance.Connected)
				{
					Debugger.Instance.DocumentTypeAdd(index, docTypeManager);
				}
				return node;
			}

			throw new InvalidOperationException("pasteObj must be DocumentType");
		}

		/// <summary>
		/// The tree's current selection decides, not this node: if the first selected node holds a
		/// DcmtObjectManager, that manager validates; otherwise the base rules apply.
		/// </summary>
		public override bool Validate(string propertyName, object newValue, object oldValue)
		{
			if(ObjectNode.TreeList.Selection.Count > 0)
			{
				TreeListNode node = ObjectNode.TreeList.Selection[0];
				DcmtObjectManager dm = node.Tag as DcmtObjectManager;
				if(dm != null)
					return dm.Validate(propertyName, newValue, oldValue);
			}
			return base.Validate (propertyName, newValue, oldValue);
		}

        EnvironmentHost IParentDirDocTypesOrOperations.Host => Host;

        EnvObjectManager IParentDirDocTypesOrOperations.ParentManager => this;

        System.Collections.IList IParentDirDocTypesOrOperations.DocTypesOrOperations => DocumentTypes;

        /// <summary>
        /// Lets the folder logic create a brand-new document type under a folder node, with the
        /// same group, undo and selection steps as the Add command.
        /// </summary>
        ActivityManager IParentDirDocTypesOrOperations.
            CreateIActivityManager(TreeListNode parentNode)
        {
            return AddDocumentType(parentNode);
        }

        /// <summary>
        /// Wraps an existing activity without adding a node or touching the collection; a
        /// non-DocumentType gives a manager over null.
        /// </summary>
        ActivityManager IParentDirDocTypesOrOperations.CreateIActivityManager(IActivity activity)
        {
            DocumentTypeManager dm = new DocumentTypeManager(activity as DocumentType, Host.DocumentTypesHost);
            return dm;
        }

        /// <summary>
        /// Adds only a DocumentType that is not already in the collection, so calling this again
        /// for the same type changes nothing.
        /// </summary>
        void IParentDirDocTypesOrOperations.AddNewIActivity(IActivity activity)
        {
            DocumentType doc= activity as DocumentType;
            if(doc != null && !DocumentTypes.Contains(doc))
            {
                DocumentTypes.Add(doc);
            }
        }

        System.Collections.IList IParentDirDocTypesOrOperations.CreateCollectionBase()
        {
            return new DocumentTypeCollection();
        }

        IProjectFolderService IParentDirDocTypesOrOperations.GetProjectFolderService()
        {
            return ProjectFolderService;
        }

        public void LinkActivity(IActivity activity, TreeListNode docNode)
        {
            DocumentType doc = activity as DocumentType; 
            Host.DocumentTypesHost.LinkDocumentType(doc, docNode);
        }

        Comparison<DirDocTypesOrOperationsNode> IParentDirDocTypesOrOperations.ComparisonNodes
        {
            get => new Comparison<DirDocTypesOrOperationsNode>(DirDocTypesOrOperationsNode.Comparison);
        }
    }
}
