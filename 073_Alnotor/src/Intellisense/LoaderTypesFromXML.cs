/*
 * Builds the member lists used for code completion from XML descriptions. LoadTypes first turns a
 * table of XML type nodes into TypeInfo objects on the document type's context. LoadDocument then
 * walks the children of the Templates root and expands nested nodes through the recursive
 * LoadMembers. LoadMembers flattens child members into their parents and records each dotted
 * path's members in the context's TypeInfosForTypesHelper. Names starting with "{" (and also "<"
 * at root) are variables, which keep their children inside their own TypeInfo instead of
 * flattening them. The result is deduplicated, optionally extended with global and session
 * variables, and passed through VaribalsInfo.CheckVeriables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Alnotor.Warehouse.Design;

namespace Alnotor.Intellisense
{
    public class LoaderTypesFromXML
    {
        /// <summary>
        /// Context queried with FindTypeInfo and whose TypeInfosForTypesHelper this loader fills.
        /// </summary>
        public ContextForMemberInfo Context;
        /// <summary>
        /// The comparer makes the "context" attribute match case-insensitive, so "client" and
        /// "CLIENT" both map to Client.
        /// </summary>
        static LoaderTypesFromXML()
        {
            ContextInfoDict = new Dictionary<string, ContextInfo>(2, StringComparer.OrdinalIgnoreCase) {
                {"Client" , ContextInfo.Client},
                {"Server" , ContextInfo.Server},
            };
        }
        public LoaderTypesFromXML(ContextForMemberInfo contex)
        {
            Context = contex;
        }

        /// <summary>
        /// Appends the named type's members to dest, skipping folders and names already in hs;
        /// nothing is added when usingType is null or the context has no such type.
        /// </summary>
        private void LoadTypeMembers(string usingType, List<MemberInfo> dest, HashSet<string> hs)
        {
            if (usingType == null)
                return;
            TypeInfo ti = null;
            if (!Context.FindTypeInfo(usingType, out ti))
                return;
            LoadChildMembers(dest, ti.Members, hs);
        }

        /// <summary>
        /// For a member under a variable parent, also registers its members under the parent's last
        /// path segment plus the member name. For parentName "a.b." the trailing dot is dropped,
        /// the last dot is at index 1, and the key becomes "b." followed by fullTemplateName. A
        /// single-segment parent such as "b." has no inner dot and registers nothing.
        /// </summary>
        private void CheckParentisVarible(string parentName, bool parentIsVarible, string fullTemplateName, List<MemberInfo> tempMembers)
        {
            if (!parentIsVarible)
                return;

            int parentIndex = parentName.Remove(parentName.Length - 1, 1).LastIndexOf('.');
            if (parentIndex == -1)
                return;
            string parentShortName = parentName.Substring(parentIndex + 1);

            Context.TypeInfosForTypesHelper.Add(parentShortName + fullTemplateName, tempMembers);
        }

        /// <summary>
        /// Recursively turns XML child nodes into MemberInfo objects in members. parentName is the
        /// dotted path prefix, ending in ".", used to key TypeInfosForTypesHelper. hs holds the
        /// names already placed in members, and parentIsVarible says whether the enclosing node is
        /// a variable.
        /// </summary>
        private void LoadMembers(XmlNodeList xmlNodeList, List<MemberInfo> members, string parentName, HashSet<string> hs, bool parentIsVarible, ForLoadDocumentData forLoadDocumentData)
        {
            // The usingType lookup below uses this static context rather than the Context field;
            // LoadTypes sets both to the same object.
            var temp = ContextForMemberInfo.CurrentContext;
            foreach (XmlNode node in xmlNodeList)
            {
                if (node.NodeType == XmlNodeType.Comment)
                    continue;

                if (node.Attributes == null)
                    continue;

                var nameAttr = node.Attributes["name"];

                string fullTemplateName = nameAttr?.Value;

                // A node without a name attribute is skipped.
                if (fullTemplateName == null)
                    continue;

                string shortTemplateName = MemberInfo.CheckName(fullTemplateName);

                // In nested nodes only a leading "{" marks a variable, while the root check in
                // LoadDocument also accepts "<".
                bool parentIsVarible2 = fullTemplateName.StartsWith("{");

                var usingTypeAttr = node.Attributes["usingType"];

                string usingType = usingTypeAttr?.Value;

                var contextInfo = GetContextInfo(node);
                // A node whose context the caller rejects is dropped together with its whole
                // subtree.
                if (!forLoadDocumentData.CheckContextInfo(contextInfo))
                    continue;

                // When CheckUsingType accepts the type, the node becomes a single member and its
                // children are not read. A variable additionally needs its type found in the
                // current context, otherwise it is dropped.
                if (StringTemplatesLoader.CheckUsingType(usingType))
                {
                    if (!parentIsVarible2)
                    {
                        MemberInfo plainMember = new MemberInfo(node);
                        plainMember.ContextInfo = contextInfo;
                        members.Add(plainMember);
                        continue;
                    }
                    TypeInfo usingTypeTypeInfo = null;

                    if (!temp.FindTypeInfo(usingType, out usingTypeTypeInfo))
                        continue;

                    MemberInfo member = new MemberInfo(fullTemplateName, node.Attributes["comment"]?.Value, usingTypeTypeInfo);
                    member.ContextInfo = contextInfo;

                    members.Add(member);
                    continue;
                }

                if (node.HasChildNodes)
                {
                    List<MemberInfo> tempMembers = new List<MemberInfo>();
                    string tempStr = parentName;

                    // считывает из xml дефолтные методы и поля шаблонных переменных
                    HashSet<string> hs2 = new HashSet<string>();
                    // Example: parentName "a." and short name "b" give the prefix "a.b." for the
                    // children.
                    tempStr = parentName + shortTemplateName + ".";
                    LoadMembers(node.ChildNodes, tempMembers, tempStr, hs2, parentIsVarible2, forLoadDocumentData);
                    // Type members are appended after the XML children, so an XML child hides a
                    // type member of the same name.
                    LoadTypeMembers(usingType, tempMembers, hs2);

                    // A variable keeps its children inside a new TypeInfo, and none of them are
                    // flattened into the parent list.
                    if (parentIsVarible2)
                    {
                        TypeInfo ti = new TypeInfo(fullTemplateName, tempMembers);
                        MemberInfo member = new MemberInfo(fullTemplateName, node.Attributes["comment"]?.Value, ti);
                        member.ContextInfo = contextInfo;
                        members.Add(member);
                        continue;
                    }

                    // A non-variable node records its children under its full path. They are then
                    // copied into the parent list after the node's own member, skipping names
                    // already in hs.
                    Context.TypeInfosForTypesHelper[parentName + fullTemplateName] = tempMembers;
                    CheckParentisVarible(parentName, parentIsVarible, fullTemplateName, tempMembers);

                    MemberInfo m = new MemberInfo(node);
                    m.ContextInfo = contextInfo;
                    members.Add(m);
                    LoadChildMembers(members, tempMembers, hs);
                }
                else
                {
                    MemberInfo m = new MemberInfo(node);

                    // A leaf is added once per level; later nodes with the same name at that level
                    // are ignored.
                    if (!hs.Contains(m.Name))
                    {
                        m.ContextInfo = contextInfo;
                        hs.Add(m.Name);
                        members.Add(m);
                        if (!parentIsVarible2)
                        {
                            // The leaf's own type members, possibly null, are recorded for its
                            // path and flattened into the same level.
                            List<MemberInfo> tempMembers = m?.TypeInfo?.Members;
                            Context.TypeInfosForTypesHelper[parentName + fullTemplateName] = tempMembers;

                            if (tempMembers != null)
                                LoadChildMembers(members, tempMembers, hs);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies non-folder members into res. When hs is given it skips names already seen and
        /// records new ones; with hs null every non-folder member is copied, even repeated names.
        /// </summary>
        private void LoadChildMembers(List<MemberInfo> res, List<MemberInfo> members, HashSet<string> hs = null)
        {
            foreach (MemberInfo mi in members)
            {
                if(mi.IsFolder)
                    continue;

                string name = mi.Name;
                if (hs != null)
                {
                    if (hs.Contains(name))
                        continue;
                }
                res.Add(mi);
                if (hs != null)
                {
                    hs.Add(name);
                }
            }
        }


        /// <summary>
        /// Picks the survivor of a duplicate group: the first member with a TypeInfo, otherwise the
        /// first member. Groups reaching here hold at least two items, so items[0] exists.
        /// </summary>
        private static MemberInfo GetCorrectMemberInfo(List<MemberInfo> items)
        {
            foreach (MemberInfo memberInfo in items)
            {
                if (memberInfo.TypeInfo != null)
                {
                    return memberInfo;
                }
            }
            return items[0];
        }
        private static void RemoveDouble(List<MemberInfo> list)
        {
            // GroupBy reads the whole list before yielding the first group, and ToList copies each
            // group, so removing from list inside the loop does not disturb the enumeration.
            // Folders are never grouped or removed.
            var dups =
                from p in list
                where !(p.IsFolder)
                group p by p.Name into g
                where g.Count() > 1
                select new { Key = g.Key, Items = g.ToList() };

            foreach (var itemsForDel in dups)
            {
                var items = itemsForDel.Items;
                var member = GetCorrectMemberInfo(items);
                foreach (MemberInfo mi in items)
                {
                    if (ReferenceEquals(mi,member))
                        continue;
                    list.Remove(mi);
                }
            }
        }

        /// <summary>
        /// Returns false only in assign edit mode and only for the three listed template names;
        /// every other combination gives true.
        /// </summary>
        internal static bool CheckAssigmMode(bool assignEditMode,string fullTemplateName)
        {
            if (!assignEditMode)
                return true;
            if (fullTemplateName == "Изображения" || 
                fullTemplateName == "Шаблоны отображения" ||
                fullTemplateName == "Кнопки")
                return false;
            return true;
        }

        private static void AddClasses(List<MemberInfo> variables)
        {
        }
        /// <summary>
        /// A missing or unrecognised "context" value falls back to ContextInfo.All.
        /// </summary>
        private ContextInfo GetContextInfo(XmlNode templateNode)
        {
            XmlAttribute contextAttr = templateNode.Attributes["context"];
            if (contextAttr == null)
                return ContextInfo.All;
            string contextInfoStr = contextAttr.Value;
            if (ContextInfoDict.ContainsKey(contextInfoStr))
                return ContextInfoDict[contextInfoStr];
            return ContextInfo.All;

        }
        
        private static Dictionary<string, ContextInfo> ContextInfoDict;

        /// <summary>
        /// Returns null when isClass is absent, true for "True" in any letter case, and false for
        /// any other value, including an empty one.
        /// </summary>
        private bool? GetIsClass(XmlNode templateNode)
        {
            XmlAttribute isClassAttr = templateNode.Attributes["isClass"];
            if (isClassAttr == null)
                return null;

            string value = isClassAttr.Value;
            if ("True".Equals(value, StringComparison.OrdinalIgnoreCase))
                return true;
            return false;
        }

        /// <summary>
        /// IsClass is set only when the attribute was present; otherwise the MemberInfo default
        /// stays.
        /// </summary>
        private MemberInfo AddVarible(List<MemberInfo> res,  string fullTemplateName, XmlNode templateNode, TypeInfo typeInfo, bool? isClass)
        {
            MemberInfo m = new MemberInfo(fullTemplateName, templateNode.Attributes["comment"]?.Value, typeInfo);
            m.ContextInfo = GetContextInfo(templateNode);
            if (isClass.HasValue)
                m.IsClass = isClass.Value;
            res.Add(m);
            return m;
        }

        /// <summary>
        /// Also records the member in variablesInRoot, which LoadDocument later hands to
        /// SetVariablesInRoot; the result is true in every case.
        /// </summary>
        private bool AddVaribleInRoot(List<MemberInfo> res, List<MemberInfo> variablesInRoot, string fullTemplateName, XmlNode templateNode, TypeInfo typeInfo, bool? isClass)
        {
            MemberInfo m = AddVarible(res, fullTemplateName, templateNode, typeInfo, isClass);
            variablesInRoot.Add(m);
            return true;
        }

        /// <summary>
        /// Builds the root completion list from the Templates element, applying the caller's
        /// context and name filters to each template.
        /// </summary>
        public List<MemberInfo> LoadDocument(XmlDocument xmlDoc, ForLoadDocumentData forLoadDocumentData)
        {
            // The path-to-members mapping is rebuilt from scratch on each call.
            Context.TypeInfosForTypesHelper.Clear();
            List<MemberInfo> res = new List<MemberInfo>();
            HashSet<string> hs = new HashSet<string>();
            var variablesInRoot = new List<MemberInfo>();
            foreach (XmlNode templateNode in xmlDoc["Templates"].ChildNodes)
            {
                if (templateNode.NodeType == XmlNodeType.Comment)
                    continue;

                var contentType = templateNode.Attributes["contentType"];
                // Templates with any non-empty contentType are skipped entirely.
                if (contentType != null && contentType.Value != "" && contentType.Value != null)
                    continue;

                ContextInfo contextInfo = GetContextInfo(templateNode);
                if(!forLoadDocumentData.CheckContextInfo(contextInfo))
                    continue;

                string fullTemplateName = templateNode.Attributes["name"]?.Value;
                if (!forLoadDocumentData.CheckTemplateName(fullTemplateName))
                    continue;
                string usingType = templateNode.Attributes["usingType"]?.Value;
                bool? isClass = GetIsClass(templateNode);
                TypeInfo ti = null;
                bool addVaribleResult = false;
                // A template with usingType becomes one root variable of that type, and its child
                // nodes are not read.
                if (usingType != null)
                {
                    if (!Context.FindTypeInfo(usingType, out ti))
                    {
                        Type type = Type.GetType("System." + usingType, false);
                        // When usingType is not a known type, the type is looked up from the
                        // variable name instead; ti stays null if this also fails.
                        string fullTypeName = VaribalsInfo.GetVariableType(MemberInfo.CheckName(fullTemplateName));
                        Context.FindTypeInfo(fullTypeName, out ti);
                    }
                    addVaribleResult = AddVaribleInRoot(res, variablesInRoot, fullTemplateName, templateNode, ti, isClass);
                }
                else
                {
                    bool parentIsVarible = fullTemplateName.StartsWith("{") || fullTemplateName.StartsWith("<");
                    if (templateNode.HasChildNodes)
                    {
                        List<MemberInfo> tempMembers = new List<MemberInfo>();
                        HashSet<string> hs2 = new HashSet<string>();

                        string tempStr = MemberInfo.CheckName(fullTemplateName) + ".";

                        LoadMembers(templateNode.ChildNodes, tempMembers, tempStr, hs2, parentIsVarible, forLoadDocumentData);
                        ti = new TypeInfo(fullTemplateName, tempMembers);

                        // A non-variable template acts as a container: its children are flattened
                        // into the root list, deduplicated through hs, and the template is also
                        // added as a variable that carries them.
                        if (!parentIsVarible)
                        {
                            Context.TypeInfosForTypesHelper.Add(fullTemplateName, tempMembers);
                            LoadChildMembers(res, tempMembers, hs);
                        }

                        addVaribleResult = AddVaribleInRoot(res, variablesInRoot, fullTemplateName, templateNode, ti, isClass);
                    }
                    else
                    {
                        // A childless non-variable template only gets a null entry in the helper
                        // and adds nothing to the list.
                        if (!parentIsVarible)
                        {
                            Context.TypeInfosForTypesHelper.Add(fullTemplateName, null);
                            continue;
                        }
                        else
                        {
                            addVaribleResult = AddVaribleInRoot(res, variablesInRoot, fullTemplateName, templateNode, ti, isClass);
                        }
                    }
                }

                if (!addVaribleResult)
                    AddVarible(res, fullTemplateName, templateNode, ti, isClass);
            }
            // The "global::" entry, whose TypeInfo has no members, is offered only outside the
            // server context.
            if (!forLoadDocumentData.IsServerContext)
            {
                MemberInfo globalGember = new MemberInfo("global::", MultiLang.TR.Translate("BLZJAw-2506", "static method"), new TypeInfo("global::", null));
                res.Add(globalGember);
            }
            forLoadDocumentData.SetVariablesInRoot(variablesInRoot);
            AddClasses(res);
            // Deduplication runs last, so a flattened child and a root variable with the same name
            // collapse into one entry, preferring the one with a TypeInfo.
            RemoveDouble(res);
            return res;
        }

        /// <summary>
        /// Starts from a clone of the registered Alnotor.Warehouse.GlobalVars type. It appends one
        /// member per name and type-name pair whose type is known in GlobalTypeInfosForType,
        /// skipping null or unknown types. It sorts with MemberInfoComparer, then adds a GlobalVars
        /// variable or replaces the TypeInfo of the existing one.
        /// </summary>
        private static void UpdateGlobalVars(List<KeyValuePair<string, string>> gv, List<MemberInfo> variables)
        {
            TypeInfo globalVars = null;
            if (ContextForMemberInfo.GlobalTypeInfosForType.ContainsKey("Alnotor.Warehouse.GlobalVars"))
            {
                globalVars = ContextForMemberInfo.GlobalTypeInfosForType["Alnotor.Warehouse.GlobalVars"];
                globalVars = globalVars.Clone();
            }

            List<MemberInfo> ms = globalVars.Members;
            foreach (var item in gv)
            {
                string typeString = item.Value;
                TypeInfo typeInfo = null;
                if (typeString != null && ContextForMemberInfo.GlobalTypeInfosForType.ContainsKey(typeString))
                {
                    typeInfo = ContextForMemberInfo.GlobalTypeInfosForType[typeString];
                    ms.Add(new MemberInfo(item.Key, "", typeInfo) {IsFolder = false});
                }
            }
            globalVars.Members = ms.OrderBy(m => m, new MemberInfoComparer()).ToList();

            // SingleOrDefault throws if more than one member is named GlobalVars.
            var mi = variables.Where(mi1 => mi1.Name == "GlobalVars").SingleOrDefault();
            if(mi == null)
                variables.Add(new MemberInfo("GlobalVars", "Глобальные переменные", globalVars) { IsFolder = false });
            else
            {
                mi.TypeInfo = globalVars;
            }
        }

        /// <summary>
        /// For each session pair with a known type, an existing non-folder variable of that name
        /// gets the type; otherwise a new variable is appended. ToDictionary needs unique
        /// non-folder names, which RemoveDouble in LoadDocument has already ensured.
        /// </summary>
        private static void SetTypeVaribals(List<KeyValuePair<string, string>> st, List<MemberInfo> variables)
        {
            Dictionary<string, MemberInfo> members = variables.Where(v => !v.IsFolder).ToDictionary(v => v.Name);
            foreach(var item in st)
            {
                string typeString = item.Value;
                if(typeString != null && ContextForMemberInfo.GlobalTypeInfosForType.ContainsKey(typeString))
                {
                    var typeInfo = ContextForMemberInfo.GlobalTypeInfosForType[typeString];
                    if (members.ContainsKey(item.Key))
                    {
                        var curMemberInfo = members[item.Key];
                        curMemberInfo.TypeInfo = typeInfo;
                    }
                    else
                        variables.Add(new MemberInfo(item.Key, "", typeInfo) { IsFolder = false });
                }
            }
        }

        /// <summary>
        /// Sorts the members of the first variable named varName; nothing changes if it is absent
        /// or has no TypeInfo.
        /// </summary>
        private static void SortMembers(List<MemberInfo> list, string varName)
        {
            var curMemberInfo = list.FirstOrDefault(t => t.Name == varName);
            if (curMemberInfo != null)
            {
                var tt = curMemberInfo.TypeInfo;
                if (tt != null)
                    tt.Members = tt.Members.OrderBy(m => m, new MemberInfoComparer()).ToList();
            }
        }

        private static void SortMembers(List<MemberInfo> list)
        {
            SortMembers(list,"SelectedItem");
        }

        /// <summary>
        /// ht maps type names, which must be strings, to XML nodes whose child nodes each become a
        /// member of that type. A contentProvider attribute lets CustomFieldsProvider extend that
        /// TypeInfo. When data is non-null it must contain both "GlobalVars" and "Session", because
        /// the dictionary indexer throws on a missing key.
        /// </summary>
        public static List<MemberInfo> LoadTypes(string docTypeName, Hashtable ht, XmlDocument xmlDoc,
            Dictionary<string, List<KeyValuePair<string, string>>> data,
            ForLoadDocumentData forLoadDocumentData)
        {

            ContextForMemberInfo context = ContextForMemberInfo.GetContextForDocTypeName(docTypeName);
            // Set before loading because LoadMembers resolves variable types through this static
            // context.
            ContextForMemberInfo.CurrentContext = context;

            CustomFieldsProvider customFieldsProvider = new CustomFieldsProvider(forLoadDocumentData);

            // TypeInfos is replaced on each call, so types from an earlier load of this context
            // are gone before MergeTypeInfo runs.
            context.TypeInfos = new Dictionary<string, TypeInfo>();
            foreach (var key in ht.Keys)
            {
                XmlNode node = ht[key] as XmlNode;
                List<MemberInfo> tempMembers = new List<MemberInfo>();

                foreach (XmlNode n in node.ChildNodes)
                {
                    tempMembers.Add(new MemberInfo(n));
                }

                var contentProvider = node.Attributes["contentProvider"];
                
                TypeInfo ti = new TypeInfo((string)key, tempMembers);

                if (contentProvider != null)
                {
                    customFieldsProvider.InvokeProvider(contentProvider.Value, ti);
                }

                context.TypeInfos.Add((string)key, ti);
            }
            context.MergeTypeInfo();
            LoaderTypesFromXML loader = new LoaderTypesFromXML(context);
            var res = loader.LoadDocument(xmlDoc, forLoadDocumentData);
            // Only the SelectedItem variable's members are sorted at this point; GlobalVars is
            // sorted inside UpdateGlobalVars.
            SortMembers(res);

            if (data != null)
            {
                UpdateGlobalVars(data["GlobalVars"], res);
                SetTypeVaribals(data["Session"], res);
            }

            return VaribalsInfo.CheckVeriables(res, context);
        }
    }
}
