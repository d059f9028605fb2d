/*
 * Fills autocompletion trees with fields, table lines and variables for the activity being edited.
 * InvokeProvider picks a provider method by name through reflection and passes it a single
 * template argument. Field providers turn field collections into MemberInfo entries and merge them
 * into a TypeInfo with CheckMembers. The table-line and variable providers instead append
 * "Template" XML elements under an XmlNode. documentTypeVarsProvider walks the activity's actions,
 * descending into groups, and adds each variable it has not seen before. AddVarToTree records each
 * variable's type and comment in two hashtables that FindVars and FindUsingTypeOfFrom read back
 * later, so this state builds up over the life of an instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using Alnotor.Warehouse;
using Alnotor.Warehouse.Design;
using Action = Alnotor.Warehouse.Action;

namespace Alnotor.Intellisense
{
	internal class CustomFieldsProvider
	{
		/// <summary>
		/// Maps a braced variable name such as "{Qty}" to its usingType string. Entries are written
		/// by AddVarToTree and never removed.
		/// </summary>
		private System.Collections.Hashtable nameToUsingType = new System.Collections.Hashtable();
		/// <summary>
		/// Same keys, holding the last non-empty comment seen for each variable.
		/// </summary>
		private System.Collections.Hashtable nameToCommentTxt = new System.Collections.Hashtable();
		/// <summary>
		/// May be a DocumentType, an Operation or another activity; the providers branch on its
		/// runtime type.
		/// </summary>
		private IActivity docType;
		private Alnotor.Warehouse.Design.EnvironmentHost host;

		public CustomFieldsProvider(IActivity docType, EnvironmentHost host)
		{
            this.docType = docType;
			this.host = host;
		}

        public CustomFieldsProvider(ForLoadDocumentData forLoadDocumentData)
        {
            this.docType = forLoadDocumentData.DocType;
            this.host = forLoadDocumentData.Host;
        }

		/// <summary>
		/// Common fields come first, then document fields. Requires a non-null host.
		/// </summary>
		public void documentFieldsProvider(TypeInfo templateNode)
		{
            commonFieldsProvider(templateNode, host.Environment.CommonFields,
                MultiLang.TR.Translate("BLILyg-1725", "Common field"));
			if (docType is DocumentType)
			{
				commonFieldsProvider(templateNode,
                    ((DocumentType)docType).Fields,
                    MultiLang.TR.Translate("BLILzw-1726", "Additional document field"));
			}
			else if (docType is Operation)
			{
				// An Operation is bound to no single document type, so the fields of every
				// document type known to the host are merged in turn.
				DocumentTypesManager documentTypesManager = host.GetDocumentsMngr();
				// Inside this loop the name docType refers to the loop variable, not the field.
				foreach (DocumentType docType in documentTypesManager.DocumentTypes)
				{
					commonFieldsProvider(templateNode, docType.Fields,
                        MultiLang.TR.Translate("BLILzw-1726", "Additional document field"));
				}
			}
		}

        /// <summary>
        /// Same flow as documentFieldsProvider, but takes Columns; the flag decides whether the
        /// environment's common fields go in first.
        /// </summary>
        private void DocumentColumnsProvider(TypeInfo templateNode, bool useCommonFields)
        {
            if (useCommonFields)
            {
                commonFieldsProvider(templateNode, host.Environment.CommonFields,
                    MultiLang.TR.Translate("BLILyg-1725", "Common field"));
            }
            if (docType is DocumentType)
            {
                commonFieldsProvider(templateNode,
                    ((DocumentType)docType).Columns,
                    MultiLang.TR.Translate("BLILzw-1726", "Additional document field"));
            }
            else if (docType is Operation)
            {
                DocumentTypesManager documentTypesManager = host.GetDocumentsMngr();
                foreach (DocumentType docType in documentTypesManager.DocumentTypes)
                {
                    commonFieldsProvider(templateNode, docType.Columns,
                        MultiLang.TR.Translate("BLILzw-1726", "Additional document field"));
                }
            }
        }

        public void documentColumnsProvider(TypeInfo templateNode)
        {
            DocumentColumnsProvider(templateNode, true);
        }

        public void documentColumnsProviderWithoutCommonFields(TypeInfo templateNode)
        {
            DocumentColumnsProvider(templateNode, false);
        }

        /// <summary>
        /// Without a host there is nothing to read, so the tree is left unchanged.
        /// </summary>
        public void productFieldsProvider(TypeInfo templateNode)
		{
			if (host == null)
			{
				return;
			}
            commonFieldsProvider(templateNode, host.Environment.CommonFields, 
                MultiLang.TR.Translate("BLILyg-1725", "Common field"));
            commonFieldsProvider(templateNode,
                host.Environment.ProductSchema.Fields,
                MultiLang.TR.Translate("BLILyA-1724", "Additional field"));
		}

        /// <summary>
        /// Each field becomes a MemberInfo carrying the given comment and the field's type name.
        /// The whole batch is then merged in one CheckMembers call.
        /// </summary>
        public void commonFieldsProvider(TypeInfo templateNode, FieldInfoCollection fields, string comment)
		{
            List<MemberInfo> list = new List<MemberInfo>();
			foreach (FieldInfo field in fields)
			{
				string fieldName = field.FieldName;
				string fieldType = field.FieldType;
                var mem = new MemberInfo(fieldName, comment, fieldType);
                list.Add(mem);
            }
            CheckMembers(list, templateNode);
		}

        public void tablesProvider(XmlNode templateNode, DocumentTableInfoCollection tables)
        {
            foreach (DocumentTableInfo table in tables)
            {
                string name = table.Name;
                string description = MultiLang.TR.Translate("BLILwA-1723", "Additional table");
            }
        }

        public void documentTablesProvider(XmlNode templateNode)
        {
            if (!(docType is DocumentType)) return;
            DocumentType doc = (DocumentType) docType;
            foreach (DocumentTableInfo table in doc.Tables)
            {
                string name = table.Name;
            }
        }

        public void documentTableLineProvider(XmlNode templateNode)
        {
            if (!(docType is DocumentType)) return;
            DocumentType doc = (DocumentType) docType;
            foreach (DocumentTableInfo table in doc.Tables)
            {
                string name = table.Name;
                foreach (FieldInfo field in table.Fields)
                {
                    string fieldName = field.FieldName;
                }
            }
        }

        public void serverTablesProvider(XmlNode templateNode)
        {
            if (host == null)
            {
                return;
            }
            foreach (DocumentTableInfo table in host.Environment.Tables)
            {
                if (table.ServerTable)
                {
                    string name = table.Name;
                }
            }
        }

        public void localTablesProvider(XmlNode templateNode)
        {
            if (host == null)
            {
                return;
            }
            List<MemberInfo> list = new List<MemberInfo>();
            foreach (DocumentTableInfo table in host.Environment.Tables)
            {
                if (!table.ServerTable)
                {
                    string name = table.Name;
                }
                
            }
        }

        /// <summary>
        /// Adds one element per environment table, named after the table, with one child element
        /// per field. A table without fields still gets an empty element. Nodes are created through
        /// OwnerDocument, so templateNode must belong to an XmlDocument.
        /// </summary>
        public void tableLineProvider(XmlNode templateNode)
        {
            if (host == null)
            {
                return;
            }
            foreach (DocumentTableInfo table in host.Environment.Tables)
            {
                XmlNode templateNodePlus = templateNode.OwnerDocument.CreateNode(
                    XmlNodeType.Element, "Template", null);
                string name = table.Name;
                XmlAttribute tableNameAttr = templateNode.OwnerDocument.CreateAttribute("name");
                tableNameAttr.Value = name;
                templateNodePlus.Attributes.Append(tableNameAttr);
                templateNode.AppendChild(templateNodePlus);
                foreach (FieldInfo field in table.Fields)
                {
                    string fieldName = field.FieldName;                   
                    XmlNode fieldNode = templateNode.OwnerDocument.CreateNode(
                        XmlNodeType.Element, "Template", null);
                    XmlAttribute fieldNameAttr = templateNode.OwnerDocument.CreateAttribute("name");
                    fieldNameAttr.Value = fieldName;
                    fieldNode.Attributes.Append(fieldNameAttr);
                    templateNodePlus.AppendChild(fieldNode);
                }
            }
        }

        /// <summary>
        /// The built-in names seeded here never become nodes. They only block user variables of the
        /// same name, because AddVarToTree skips any name already in vars.
        /// </summary>
        public void documentTypeVarsProvider(XmlNode templateNode)
        {
            ArrayList vars = new ArrayList();
            vars.Add("{Item}");
            vars.Add("{SelectedLine}");
            vars.Add("{SelectedProduct}");
            vars.Add("{ScannedBarcode}");
            vars.Add("{Document}");
            vars.Add("{Buffer}");
            vars.Add("{SSCCPallet}");
			vars.Add("{FirstStorage}");
			vars.Add("{SecondStorage}");

            vars.Add("{UnknownProduct}");
            vars.Add("{Message}");
            vars.Add("{ErrorMessage}");

            vars.Add("{null}");
            // The built-in names are seeded even when there is no activity to scan.
            if (docType == null)
			{
                return;
			}
            // Plain actions are scanned before groups, so a variable used at the top level is
            // placed there. A later occurrence inside a group is then skipped as a duplicate.
            foreach (Action action in docType.Actions)
            {
                if (!(action is GroupAction))
                {
                    FindVars(templateNode, action, vars);
                }
            }
            foreach (Action action in docType.Actions)
            {
                if (action is GroupAction)
				{
                    FindVars(templateNode, action, vars);
				}
            }
            Operation operation = docType as Operation;
            if (operation != null)
            {
                // Operation parameters and return values go in last with empty comments, so any of
                // them already found in the actions keep their earlier node.
                foreach (FieldInfo field in operation.Parameters)
                    AddVarToTree(templateNode, vars, field.FieldName, "", field.FieldType);

                foreach (FieldInfo field in operation.Returns)
                    AddVarToTree(templateNode, vars, field.FieldName, "", field.FieldType);
            }
        }

        /// <summary>
        /// Braces are stripped and the path is split on '.'. "{Document.DeclaredItems}" gives
        /// "DocumentItemCollection". "Document.Lines" gives "DocumentTable_Lines" when the document
        /// has a table named Lines. "{Item.Name}" gives whatever type was recorded for "{Item}".
        /// "Stock" gives "Table_Stock" when the environment has that table. Null or empty input
        /// gives "DocumentItemCollection", and anything else gives "". The non-Document branch
        /// reads host.Environment.
        /// </summary>
        private string FindUsingTypeOfFrom(string from)
        {
            if (from == "" || from == null)
                return "DocumentItemCollection";
            string myFrom = from.Replace("{", "").Replace("}", "").Trim();
            string[] arrFrom = myFrom.Split('.');
            if (myFrom.StartsWith("Document."))
            {
                if (arrFrom[1] == "DeclaredItems" || arrFrom[1] == "CurrentItems")
                    return "DocumentItemCollection";
                if (docType is DocumentType)
                {
                    DocumentType doc = (DocumentType)docType;

                    foreach (DocumentTableInfo table in doc.Tables)
                    {
                        if (arrFrom[1] == table.Name)
                            return "DocumentTable_" + table.Name;
                    }
                }
            }
            else
            {
                if (nameToUsingType.ContainsKey("{" + arrFrom[0] + "}"))
                    return (string)nameToUsingType["{" + arrFrom[0] + "}"];

                foreach (DocumentTableInfo table in host.Environment.Tables)
                {
                    if (arrFrom[0] == table.Name)
                        return "Table_" + table.Name;
                }
            }
            return "";
        }

        /// <summary>
        /// A named group gets its own "Template" element with name and comment. That element is
        /// attached only if it ends up with children, so groups that add no new variable leave no
        /// trace. An unnamed group puts its variables straight into the parent node. Inside a
        /// group, plain actions again come before nested groups.
        /// </summary>
        private void FindVars(XmlNode tempNode, Action a, ArrayList vars)
        {
            if (a is GroupAction)
            {
                GroupAction gr = (GroupAction)a;
                XmlNode tmpNode = tempNode;
                if (!string.IsNullOrEmpty(gr.Name))
                {
                    XmlNode tmpNodeNew = tempNode.OwnerDocument.CreateNode(
                        XmlNodeType.Element, "Template", null);
                    XmlAttribute nameAtr = tempNode.OwnerDocument.CreateAttribute("name");
                    nameAtr.Value = "Группа " + gr.Name;
                    XmlAttribute commentAtr = tempNode.OwnerDocument.CreateAttribute("comment");
                    commentAtr.Value = MultiLang.TR.Translate("BLILrA-1722", "variables defined in the group") + gr.Name;
                    tmpNodeNew.Attributes.Append(nameAtr);
                    tmpNodeNew.Attributes.Append(commentAtr);
                    tmpNode = tmpNodeNew;
                }
                foreach (Action act in gr.Actions)
                {
                    if (!(act is GroupAction))
                    {
                        FindVars(tmpNode, act, vars);
                    }
                }
                foreach (Action act in gr.Actions)
                {
                    if (act is GroupAction)
                    {
                        FindVars(tmpNode, act, vars);
                    }
                }
                if(tmpNode != tempNode && tmpNode.ChildNodes.Count > 0)
                    tempNode.AppendChild(tmpNode);
                return;
            }

            // Actions whose manager is not an ActionManager contribute no variables.
            ActionManager actMngr = host.GetManager(a) as ActionManager;
            if (actMngr == null)
			{
				return;
			}
			List<VarDescription> varsInExpr = actMngr.GetActionVariables();
			foreach (VarDescription vd in varsInExpr)
			{
                if (!string.IsNullOrEmpty(vd.Name))
                {
                    string typeName = vd.Type;
                    // A missing type or description is taken from an earlier occurrence. The
                    // lookup uses vd.Name as given, while the tables store braced names, so it
                    // only matches when vd.Name already carries braces.
                    if (string.IsNullOrEmpty(typeName) && nameToUsingType.ContainsKey(vd.Name))
                    {
                        typeName = nameToUsingType[vd.Name] as string;
                    }

                    string comment = vd.Description;
                    if (string.IsNullOrEmpty(comment) && nameToCommentTxt.ContainsKey(vd.Name))
                    {
                        comment = nameToCommentTxt[vd.Name] as string;
                    }
                    AddVarToTree(tempNode, vars, vd.Name, comment, typeName);
                }
			}
        }

        /// <summary>
        /// Names are wrapped in braces, so "Qty" becomes "{Qty}". Empty names, "{}", dotted paths
        /// such as "{Document.Lines}" and names already in vars are rejected, so each variable gets
        /// one node per walk.
        /// </summary>
        private void AddVarToTree(XmlNode templateNode, ArrayList vars, string varName, string commentTxt, string usingType)
        {
            if (varName == null || varName == "")
                return;
            if (!varName.StartsWith("{"))
                varName = "{" + varName;
            if (!varName.EndsWith("}"))
                varName += "}";
            if (varName == "{}" || varName.IndexOf(".") != -1 || vars.Contains(varName))
                return;
            XmlNode templateNodePlus = templateNode.OwnerDocument.CreateNode(
                XmlNodeType.Element, "Template", null);

            XmlAttribute nameAttr = templateNode.OwnerDocument.CreateAttribute("name");
            nameAttr.Value = varName;
            XmlAttribute descriptionAttr = templateNode.OwnerDocument.CreateAttribute("comment");
            descriptionAttr.Value = commentTxt;
            if (commentTxt != "" && commentTxt != null)
            {
                // Remembered so a later occurrence without a description can reuse this comment.
                nameToCommentTxt[varName] = commentTxt;
            }
            // The type is recorded here because FindVars and FindUsingTypeOfFrom read
            // nameToUsingType.
            if (usingType != "")
            {
                XmlAttribute usingTypeAttr = templateNode.OwnerDocument.CreateAttribute("usingType");
                usingTypeAttr.Value = usingType;
                templateNodePlus.Attributes.Append(usingTypeAttr);

                nameToUsingType[varName] = usingType;
            }
            XmlAttribute userCreatedAttr = templateNode.OwnerDocument.CreateAttribute("userCreated");
            userCreatedAttr.Value = "true";
            templateNodePlus.Attributes.Append(userCreatedAttr);

            templateNodePlus.Attributes.Append(nameAttr);
            templateNodePlus.Attributes.Append(descriptionAttr);
            templateNode.AppendChild(templateNodePlus);
            // Adding the name here is what makes later duplicates return early.
            vars.Add(varName);
       }

        /// <summary>
        /// The name must match exactly, in any visibility. An unknown name does nothing.
        /// templateNode must suit the method's parameter (TypeInfo or XmlNode), otherwise Invoke
        /// throws ArgumentException. Exceptions thrown inside a provider arrive wrapped in
        /// TargetInvocationException.
        /// </summary>
        public void InvokeProvider(string contentProvider, object templateNode)
        {
            System.Reflection.MethodInfo mi = this.GetType().GetMethod(contentProvider,
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.NonPublic | 
                System.Reflection.BindingFlags.Public);
            if (mi != null)
            {
                mi.Invoke(this, new object[] { templateNode });
            }
        }

        
        /// <summary>
        /// Indexes existing non-folder members by name; two non-folder members with the same name
        /// make ToDictionary throw ArgumentException. A new name is appended. An existing name is
        /// replaced in place by the new member, which keeps the previous comment when its own is
        /// empty. Folders are not indexed, so a member named like a folder is added next to it.
        /// </summary>
        internal static void CheckMembers(List<MemberInfo> newMembers, TypeInfo changedTypeInfoTo)
        {
            List<MemberInfo> existingMembers = changedTypeInfoTo.Members;
            Dictionary<string, MemberInfo> existingMemberInfoDict = existingMembers
                .Where(m => !m.IsFolder)
                .ToDictionary(m => m.Name);
            bool isChanged = false;
            foreach (var newMemberInfo in newMembers)
            {
                if (!existingMemberInfoDict.ContainsKey(newMemberInfo.Name))
                { // новый узел
                    existingMembers.Add(newMemberInfo);
                    isChanged = true;
                }
                else // плагин поменял у узла комментарий так вернем старый комментарий 
                {
                    var prevMemberInfo = existingMemberInfoDict[newMemberInfo.Name];
                    if (string.IsNullOrEmpty(newMemberInfo.Comment) && !string.IsNullOrEmpty(prevMemberInfo.Comment))
                    {
                        newMemberInfo.Comment = prevMemberInfo.Comment;
                    }
                    int i = existingMembers.IndexOf(prevMemberInfo);
                    existingMembers[i] = newMemberInfo;
                }
            }
            // Sorting happens only when something was appended, so a batch of pure replacements
            // keeps the current order.
            if (isChanged)
            {
                changedTypeInfoTo.Members = existingMembers.OrderBy(m => m, new MemberInfoComparer()).ToList();
            }
        }
	}
}
