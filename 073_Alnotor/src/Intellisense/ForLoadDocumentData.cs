/*
 * Filters the completion list for document-line selection actions and supplies the members used
 * inside query-like expressions. CheckVariables narrows the root members to enumerable sources
 * once the last token is "from", and otherwise adds the select, from, where and first keywords.
 * CheckItem replaces the members offered for the word Item with the row members of the source that
 * follows "from". CheckItems filters members by context flag, server callability and empty
 * folders. All of these read tokens and declared variables from the IntellisenseManager in
 * Manager, which must be assigned before they run, and they look up row member lists in
 * ContextForMemberInfo.CurrentContext.TypeInfosForTypesHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Alnotor.Parsing;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Design;
namespace Alnotor.Intellisense
{
	/// <summary>
	/// Context for creates a tree of variables that are defined in loadDocument.xml
	/// </summary>
	public class ForLoadDocumentData
	{
		private StringTemplatesLoader st;
		/// <summary>
		/// Takes the card type from the loader's Action.
		/// </summary>
		public ForLoadDocumentData(bool assignEditMode, StringTemplatesLoader st)
			: this(assignEditMode, st.Action, st)
		{ }
		/// <summary>
		/// Context for creates a tree of variables that are defined in loadDocument.xml
		/// </summary>
		/// <param name="assignEditMode">Flag that the LoadDocument are in edit mode</param>
		/// <param name="action">Card Type</param>
		public ForLoadDocumentData(bool assignEditMode, Alnotor.Warehouse.Action action, StringTemplatesLoader st)
		{
			AssignEditMode = assignEditMode;
			Action = action;
			// Set through the property so that the context flag follows it.
			IsServerContext = st.IsServerContext;
			DocType = st.DocType;
			Host = st.Host;
		}
		private StringTemplatesLoader StringTemplatesLoader { get { return this.st; } }
		public bool AssignEditMode { get; set; }
		public Alnotor.Warehouse.Action Action { get; set; }
		internal IActivity DocType { get; private set; }
		internal EnvironmentHost Host { get; private set; }
		public IntellisenseManager Manager { get; set; }
		private bool isServerContext;
		public bool IsServerContext
		{
			get { return isServerContext; }
			// Keeps contextInfo in step: server mode shows server members, and any other mode
			// shows client members.
			set
			{
				isServerContext = value;
				if (isServerContext)
					contextInfo = ContextInfo.Server;
				else
					contextInfo = ContextInfo.Client;
			}
		}
		private ContextInfo contextInfo = ContextInfo.Client; //this flag for what documents we need show flag
		/// <summary>
		/// Passes when the given flags contain every bit of the current context flag, so a member
		/// flagged with several contexts passes whenever the current one is among them.
		/// </summary>
		internal bool CheckContextInfo(ContextInfo contextInfo)
		{
			return (this.contextInfo & contextInfo) == this.contextInfo;
		}

		List<MemberInfo> variablesInRoot;
		/// <summary>
		/// A null list is ignored and leaves the previous roots in place.
		/// </summary>
		internal void SetVariablesInRoot(List<MemberInfo> variablesInRoot)
		{
			if (variablesInRoot != null)
				this.variablesInRoot = variablesInRoot;
		}

		/// <summary>
		/// The argument is not used; the stored roots are returned and may be null.
		/// </summary>
		public List<MemberInfo> GetRootVariables(List<MemberInfo> variables)
		{
			return variablesInRoot;
		}
		internal bool CheckTemplateName(string fullTemplateName)
		{
			return LoaderTypesFromXML.CheckAssigmMode(AssignEditMode, fullTemplateName);
		}

		/// <summary>
		/// Check for linq
		/// </summary>
		private static bool CheckIEnumerable(string TypeName)
		{
			// Null or empty type names, any name ending in Collection and the listed table and
			// collection types count as enumerable; everything else is rejected.
			if (string.IsNullOrEmpty(TypeName) || TypeName.EndsWith("Collection"))
				return true;
			switch (TypeName)
			{
				case "Alnotor.Warehouse.DocumentTable":
				case "Alnotor.Warehouse.WarehouseCollection":
				case "Alnotor.Warehouse.DocumentItemCollection":
				case "Alnotor.Warehouse.DocumentTableCollection":
				case "LocalTable":
				case "ServerTable":
				case "Alnotor.Warehouse.RowCollection":
					return true;
			}
			return false;
		}

		/// <summary>
		///  document items Declare + Editing  editing
		/// </summary>
		private static void CheckDocumentVariables(List<MemberInfo> memberInfos, MemberInfo document)
		{
			// Builds a reduced copy of the document that keeps only the translated "Document
			// tables" folder and the members whose FullName passes CheckIEnumerable. The copy is
			// appended to memberInfos in place of the original.
			var subMembers = new List<MemberInfo>();
			var typeInfo = document.TypeInfo;
			foreach (var member in typeInfo.Members)
			{
				if (member.IsFolder)
				{
					if (member.Name == MultiLang.TR.Translate("BLbuug-2514", "Document tables"))
						subMembers.Add(member);
				}
				else
				{
					if (CheckIEnumerable(member.FullName))
						subMembers.Add(member);
				}
			}
			var doc = new TypeInfo(document.TypeName, subMembers);
			var m = new MemberInfo(document.Name, document.Comment, doc);
			memberInfos.Add(m);
		}
		/// <summary>
		///  document items Declare + Editing  editing
		/// </summary>
		private static MemberInfo CheckUsersVariables(MemberInfo folder)
		{
			// Recursive: a subfolder is kept only if its own filtered copy still has members. The
			// original subfolder object is added, not the filtered copy, and the returned item
			// wraps this folder's name, comment and type name.
			var subMembers = new List<MemberInfo>();
			var typeInfo = folder.TypeInfo;
			var members = folder?.TypeInfo?.Members;
			if (members != null)
			{
				foreach (var member in members)
				{
					if (member.IsFolder)
					{
						var f = CheckUsersVariables(member);
						if (f.TypeInfo.Members.Count > 0)
							subMembers.Add(member);
					}
					else
					{
						if (CheckIEnumerable(member.FullName))
							subMembers.Add(member);
					}
				}
			}
			var doc = new TypeInfo(folder.TypeName, subMembers);
			var m = new MemberInfo(folder.Name, folder.Comment, doc);
			return m;
		}
		/// <summary>
		/// Rejects names with the "global:" prefix and the literal name "empty".
		/// </summary>
		private static bool CheckName(string name)
		{
			if (name.StartsWith("global:"))
				return false;
			if (name == "empty")
				return false;
			return true;
		}
		//дополняем контексты Select и from
		private List<MemberInfo> AddSelect(List<MemberInfo> memberInfos)
		{
			// Returns a new sorted list holding the members plus four keyword items that have no
			// type or folder flag. MemberInfoComparer orders it so folders come first.
			var selectStr = "select,from,where,first".Split(',');
			var newItems = memberInfos.Select(m => m).ToList();
			foreach (var str in selectStr)
			{
				var mi = new MemberInfo { Name = str };
				newItems.Add(mi);
			}
			var result = newItems.OrderBy(m => m, new MemberInfoComparer()).ToList();
			return result;
		}

		private MemberInfo FindTableStr(string tableName)
		{
			return null;
		}
		/// <summary>
		/// Resolves the source named at tokens[i]. For Document it expects the pattern Document .
		/// Property, as in the tokens Document, ".", Goods. A DocumentItemCollection property
		/// yields its own members, and any other property uses the helper cache entry keyed by a
		/// fixed prefix plus the property name. Other tokens must be declared LocalTable or
		/// ServerTable variables, whose rows come from the cache under a prefix plus the variable
		/// name. Every miss returns null.
		/// </summary>
		private List<MemberInfo> FindSource(List<String> tokens, Int32 i)
		{
			var token = tokens[i];
			if (token == "Document")
			{
				var documentMI = Manager.declaredVaribels.Where(mi => mi.Name == token).FirstOrDefault();
				if (tokens.Count == i + 1)
					return null;
				if (tokens[i + 1] != ".")
					return null;
				// A list ending in "Document ." has no property name yet.
				if (tokens.Count <= i + 2)
					return null;
				var propStr = tokens[i + 2];
				var fMI = documentMI.TypeInfo?.Members?.Where(mi => mi.Name == propStr).FirstOrDefault();
				if (fMI == null)
					return null;
				if (fMI.TypeName == "Alnotor.Warehouse.DocumentItemCollection")
					return fMI.TypeInfo.Members;
				var key = string.Format("Item.Строка таблицы документа.{0}", propStr);
				if (ContextForMemberInfo.CurrentContext.TypeInfosForTypesHelper.ContainsKey(key))
					return ContextForMemberInfo.CurrentContext.TypeInfosForTypesHelper[key];
				return null;
			}
			else
			{
				var tableMI = Manager.declaredVaribels.Where(mi => mi.Name == token).FirstOrDefault();
				if (tableMI == null)
					return null;
				if (tableMI.TypeName == "LocalTable" || tableMI.TypeName == "ServerTable")
				{
					// The row members come from the helper cache under a key built from the
					// table name.
					var key = string.Format("Item.Строка таблицы.{0}", tableMI.Name);
					if (ContextForMemberInfo.CurrentContext.TypeInfosForTypesHelper.ContainsKey(key))
						return ContextForMemberInfo.CurrentContext.TypeInfosForTypesHelper[key];
					return null;
				}
			}
			return null;
		}
		private List<MemberInfo> FindEnumerableSource()
		{
			var tokens = Manager.GetTokenNames();

			// Stops before the last token so that a "from" always has a token after it. For
			// select, Item, from, T the loop meets "from" at index 2 and resolves T at index 3.
			// Only the first "from" is used.
			for (int i = 0; i < tokens.Count-1; i++)
			{
				var token = tokens[i];
				if (token == "from")
				{
					return FindSource(tokens, i + 1);
				}
			}
			return null;
		}
		/// <summary>
		/// Only the word Item is redirected to the row members of the "from" source; if none is
		/// found, the given members are returned as they are.
		/// </summary>
		internal IEnumerable<MemberInfo> CheckItem(string word, IEnumerable<MemberInfo> members)
		{
			if (word != "Item")
				return members;
			var result = FindEnumerableSource();
			if (result != null)
				return result;
			return members;
		}

		#region Tree sources
		/// <summary>
		/// Returns false only for a folder whose helper entry, named after the last dotted part of
		/// its name, is null or filters to nothing. Non-folders and folders without an entry are
		/// kept. The filtering runs through the CheckItems of Manager's forLoadDocumentData.
		/// </summary>
		private bool CheckFolderEmpty(MemberInfo memberInfo)
		{
			if (!memberInfo.IsFolder)
				return true;
			var typeName = Manager.GetLastWordWithPoint(memberInfo.Name);
			if (!ContextForMemberInfo.CurrentContext.TypeInfosForTypesHelper.ContainsKey(typeName))
				return true;
			var l = ContextForMemberInfo.CurrentContext.TypeInfosForTypesHelper[typeName];
			if (l == null)
				return false;
			l = Manager.forLoadDocumentData.CheckItems(l).ToList();
			if (l == null || !l.Any())
				return false;
			return true;
		}
		/// <summary>
		/// Lazy: members are filtered as the caller enumerates them, each checked against the
		/// context flag, then server callability, then the empty-folder test.
		/// </summary>
		internal IEnumerable<MemberInfo> CheckItems(IEnumerable<MemberInfo> members)
		{
			if (members == null)
				yield break;
			foreach (MemberInfo member in members)
			{
				if (CheckContextInfo(member.ContextInfo))
					if (CheckMemberForServerContext(member.TypeInfo?.TypeName, member.FullName))
						if (CheckFolderEmpty(member))
							yield return member;
			}
		}
		//Filter for server constructors and members
		public bool CheckMemberForServerContext(string typeName, string memberName)
		{
			// Client mode allows every member; server mode asks CompiledExpression whether the
			// member can be called.
			if (!IsServerContext)
				return true;
			return CompiledExpression.CanCallMethod(typeName, memberName);
		}
		/// <summary>
		/// Check folders and vars
		/// </summary>
		public IEnumerable<MemberInfo> CheckVariables(List<MemberInfo> memberInfos)
		{
			// Only select-line actions are filtered. Other actions, and an empty token list, get
			// the list unchanged.
			if (!(Action is SelectDocumentLineAction) && !(Action is SelectDocumentLinesAction))
				return memberInfos;
			var TokensW = Manager.GetTokenNames();
			if (TokensW.Count == 0)
				return memberInfos;
			var lastTokenW = TokensW[TokensW.Count - 1];
			// Until the last token is "from" in any letter case, the list is returned with the
			// keywords added; after "from" only enumerable sources remain.
			if (!"From".Equals(lastTokenW, StringComparison.OrdinalIgnoreCase))
			{
				return AddSelect(memberInfos);
			}
			List<MemberInfo> variables = new List<MemberInfo>();
			foreach (var memberInfo in memberInfos)
			{
				if (CheckContextInfo(memberInfo.ContextInfo))
				{
					var Name = memberInfo.Name;
					#region system roots
					// Document is replaced by its reduced copy, and the named system collections
					// pass as they are. Non-folders need an accepted name and an enumerable type,
					// and folders pass only if they are the user variables folder or a table
					// folder.
					switch (Name)
					{
						case "Document": // variables Declare, Editing editing
							CheckDocumentVariables(variables, memberInfo);
							continue;
						case "SelectedLines":
						case "Items":
						case "LastChangedDeclaredItems":
						case "LastChangedCurrentItems":
						case "Products":
							variables.Add(memberInfo);
							continue;
						default:
							if (!memberInfo.IsFolder)
							{
								if (CheckName(Name) && CheckIEnumerable(memberInfo.TypeName))
									variables.Add(memberInfo);
								continue;
							}
							// The user variables folder is added only when some member survives
							// the recursive filter. The method then returns at once, so entries
							// listed after it are not examined.
							if (Name == _userVariables)
							{
								var r = CheckUsersVariables(memberInfo);
								if (r.TypeInfo.Members.Count > 0)
									variables.Add(memberInfo);
								return variables;
							}
							if (memberInfo.Name == _serverTables || memberInfo.Name == _localTables)
								variables.Add(memberInfo);
							continue;
					}
					#endregion
				}
			}
			return variables;
		}
		#endregion

		/// <summary>
		/// Folder names in the tree are matched against these translated strings.
		/// </summary>
		static string _userVariables = MultiLang.TR.Translate("BN1psA-2533", "User Variables");
		static string _localTables = MultiLang.TR.Translate("BN1r5A-2534", "Local tables");
		static string _serverTables = MultiLang.TR.Translate("BN1pSw-2532", "Server tables");

	}


}
