/*
 * Maps the names of predefined script variables to full type names and merges the MemberInfo
 * entries for those variables with the globally known TypeInfo objects. GetVariables lists the
 * names and GetVariableType resolves each one. CheckVeriables walks that list, and for each
 * variable already present in the given list whose type is known globally, CheckMembers merges the
 * global members into the variable's TypeInfo. After that, each FirstStorage or SecondStorage
 * variable gets its Cell and Pallet members merged the same way. Their member lists are also
 * registered in the context under keys such as "FirstStorage.Cell".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Intellisense
{
    public class VaribalsInfo
    {
        public string Name { get; set; }
        public string TypeName { get; set; }
        public VaribalsInfo(string Name, string TypeName)
        {
            this.Name = Name;
            this.TypeName = TypeName;
        }

        public override string ToString()
        {
            // Joins name and type with a semicolon, as in "CurrentDate;System.DateTime"; a null
            // type leaves the part after the semicolon empty.
            return string.Format("{0};{1}", Name, TypeName);
        }

        /// <summary>
        /// Unknown names come back unchanged, so the name itself becomes the type; "null" and
        /// "Form" map to null instead.
        /// </summary>
        public static string GetVariableType(string name)
        {
            var warehousePrefix = "Alnotor.Warehouse.";
                
            if (name == "Document")
                return warehousePrefix + "Document";
            if (name == "UnknownProduct")
                return warehousePrefix + "Product";
            if (name == "CurrentWarehouse")
                return warehousePrefix + "Warehouse";
            if (name == "CurrentUser")
                return warehousePrefix + "User";
            if (name == "CurrentGroup")
                return warehousePrefix + "UserGroup";
            if (name == "Server")
                return warehousePrefix + "Server";
            if (name == "CurrentDate" || name == "EmptyDate")
                return "System.DateTime";
            if (name == "Warehouses")
                return "Alnotor.Warehouse.WarehouseCollection";
            if (name == "GlobalVars")
                return warehousePrefix+"GlobalVars";
            if (name == "empty")
                return "System.String";
            if (name == "null")
                return null;
            if (name == "True" || name == "False")
                return "System.Boolean";
            if (name == "Products")
                return warehousePrefix + "ProductsAccessObject";
            if (name == "Screen")
                return "System.Drawing.Size";
            if (name == "Form")
                return null;
            if (name == "App")
                return "Alnotor.Warehouse.Compact.MainApp";
            if (name == "Device")
                return "Alnotor.Warehouse.Compact.MobileComputer";
            if (name == "Authorization")
                return warehousePrefix + "Authorization";
            if (name == "GO")
                return "Alnotor.GO";
            if (name == "BarcodeData")
                return "Alnotor.Barcoding.BarcodeData";
            if (name == "CheckMark")
                return warehousePrefix + "CheckMark";
            if (name == "Buffer")
                return warehousePrefix + "DocumentItemCollection";
            if (name == "EAN128")
                return "Alnotor.Barcoding.Ean128Compact";
            // Cell and Pallet are matched by their translated names, using the same calls as
            // GetVariablesForFirstStorage, so the two lists resolve to the same types.
            if (name == MultiLang.TR.Translate("BLJaGg-2259", "Cell"))
                return warehousePrefix + "Cell";
            if (name == MultiLang.TR.Translate("BLIWbw-1788", "Pallet"))
                return warehousePrefix + "Pallet";
            if (name == "Scanner")
                return "Alnotor.Warehouse.Compact.BarcodeScanner";
            if (name == "SelectedProduct")
                return "Alnotor.Warehouse.PackedProduct";

            return name;
        }

        public static List<VaribalsInfo> GetVariablesFromList(List<string> list)
        {
            var l = new List<VaribalsInfo>();
            foreach (var item in list)
                l.Add(new VaribalsInfo(item, GetVariableType(item)));
            return l;
        }

        /// <summary>
        /// FirstStorage has no mapping in GetVariableType, so its type name stays "FirstStorage".
        /// </summary>
        public static List<VaribalsInfo> GetVariables()
        {
            var list = new List<string>(new[]
            {
                "Document", "UnknownProduct", "CurrentWarehouse", "CurrentUser", "CurrentGroup", "Server", "CurrentDate",
                "EmptyDate", "Warehouses", "GlobalVars", 
                "empty", "null", "True", "False", "Products", "Screen", "Form", "App", "Device", "Authorization", "GO"
                , "CheckMark", "Buffer", "BarcodeData", "EAN128",
                "FirstStorage",
                "Scanner", "SelectedProduct"
            });
            return GetVariablesFromList(list);
        }

        public static List<VaribalsInfo> GetVariablesForFirstStorage()
        {
            var list = new List<string>(new[]
            {
                MultiLang.TR.Translate("BLJaGg-2259", "Cell"),
                MultiLang.TR.Translate("BLIWbw-1788", "Pallet")
            });
            return GetVariablesFromList(list);
        }

        /// <summary>
        /// Merges the member list of typeInfo into the TypeInfo already attached to member, editing
        /// that list in place. Nothing happens when both are the same object, and a member with no
        /// TypeInfo simply takes typeInfo.
        /// </summary>
        internal static void CheckMembers(TypeInfo typeInfo, MemberInfo member)
        {
            if (member.TypeInfo == typeInfo)
                return;
            if (member.TypeInfo == null)
            {
                member.TypeInfo = typeInfo;
                return;
            }
            var members = member.TypeInfo.Members;
            // If two non-folder members share a name, the whole merge is skipped, because the name
            // dictionary built below could not hold both.
            var grouped = members.Where(mms => !mms.IsFolder).GroupBy(mms => mms.Name).Select(g => new { Key = g.Key, Count = g.Count() });
            var gtomany = grouped.Where(c => c.Count > 1);
            if (gtomany.Any())
                return;

            var collectionM = members.Where(m => !m.IsFolder).ToDictionary(m => m.Name);
            var changed = false;
            // Global members missing from the local list are appended. Matching ones replace the
            // local entry at the same index, first taking its comment if they have none. For
            // example, a local Save with a comment and a global Save without one leave the global
            // Save, now with that comment, in Save's old slot.
            foreach (var v in typeInfo.Members)
            {
                if (!collectionM.ContainsKey(v.Name))
                {
                    members.Add(v);
                    changed = true;
                    continue;
                }
                var m = collectionM[v.Name];
                if (string.IsNullOrEmpty(v.Comment) && !string.IsNullOrEmpty(m.Comment))
                {
                    v.Comment = m.Comment;
                }
                var idx = members.IndexOf(m);
                members[idx] = v;
            }
            // Replacements keep their positions, so the list is re-sorted with MemberInfoComparer
            // only when something was appended.
            if (changed)
                member.TypeInfo.Members = members.OrderBy(m => m, new MemberInfoComparer()).ToList();
        }

        /// <summary>
        /// Looks up the variable's type among the global TypeInfos. It merges only when the
        /// variable exists in dict and the type was found; variables missing from dict are left
        /// alone.
        /// </summary>
        static void CheckVariable(List<MemberInfo> variables, VaribalsInfo v, Dictionary<string, MemberInfo> dict, ref bool modify)
        {
            TypeInfo typeInfo = null;
            if (v.TypeName != null && ContextForMemberInfo.GlobalTypeInfosForType.ContainsKey(v.TypeName))
                typeInfo = ContextForMemberInfo.GlobalTypeInfosForType[v.TypeName];
            if (dict.ContainsKey(v.Name))
            {
                if (typeInfo == null)
                    return;
                var member= dict[v.Name];
                CheckMembers(typeInfo, member);
                return; 
            }
        }

        /// <summary>
        /// For both Cell and Pallet, merges the global type into the storage's member of that name,
        /// if there is one. It then stores the global member list under "&lt;storage
        /// name&gt;.&lt;variable name&gt;" in TypeInfosForTypesHelper, replacing any earlier entry
        /// with that key.
        /// </summary>
        private static void AddToStorage(MemberInfo fs, ContextForMemberInfo context)
        {
            var list = GetVariablesForFirstStorage();
            // Folders are not filtered out here, so every member name in the storage type must be
            // unique, or ToDictionary throws.
            var collecionMemberInfos = fs.TypeInfo.Members.ToDictionary(m => m.Name);
            var pref = fs.Name+".";
            foreach (var v in list)
            {
                // Through GetVariableType each name here resolves to Alnotor.Warehouse.Cell or
                // Alnotor.Warehouse.Pallet.
                var typeInfo = ContextForMemberInfo.GlobalTypeInfosForType[v.TypeName];
                MemberInfo storageMember;
                if (collecionMemberInfos.TryGetValue(v.Name, out storageMember))
                    CheckMembers(typeInfo, storageMember);
                var key = v.Name;
                context.TypeInfosForTypesHelper[pref + key] = typeInfo.Members;
            }
        }

        private static void AddToFirstStorage(List<MemberInfo> variables, ContextForMemberInfo context)
        {
            // Both storage names are handled the same way, though only FirstStorage appears in
            // GetVariables.
            var storages = variables
                .Where(v => v.Name == "FirstStorage" || v.Name == "SecondStorage")
                ;
            foreach (var fs in storages)
            {
                if (fs != null && fs.TypeInfo != null)
                    AddToStorage(fs, context);
            }
        }

        public static List<MemberInfo> CheckVeriables(List<MemberInfo> variables, ContextForMemberInfo context)
        {
            // Non-folder variables keyed by name; duplicate names make ToDictionary throw.
            var dict = variables.Where(v => !v.IsFolder).ToDictionary(v => v.Name);
            var listVars = GetVariables();
            var modify = false;
            foreach (var v in listVars)
                CheckVariable(variables, v, dict, ref modify);
            AddToFirstStorage(variables, context);
            // The same list is returned after the TypeInfos of its members have been updated in
            // place.
            return variables;
        }
    }

}
