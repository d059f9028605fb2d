/*
 * Builds and caches descriptions of script-visible types and their members for code completion.
 * The static constructor loads engine type descriptions from an embedded XML resource into the
 * static tables before any other member runs. Each instance holds script-local TypeInfos, which
 * MergeTypeInfo overlays with the engine descriptions. Lookups map a short name to a namespaced
 * key with CheckTypeName, then try the per-instance cache, the global table and the instance table
 * in that order. When no member list exists yet, members are read by reflection, filtered, sorted
 * and stored back on the known description.
 */
using Alnotor.DataCollection.Xml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;


namespace Alnotor.Intellisense
{

	public class ContextForMemberInfo
	{
		/// <summary>
		/// Script-local descriptions keyed by the name the script uses; MergeTypeInfo enumerates it
		/// directly, so it must be set before that call.
		/// </summary>
		public Dictionary<string, TypeInfo> TypeInfos;

		public static Dictionary<Type, TypeInfo> TypeInfosForType = new Dictionary<Type, TypeInfo>();

		public static List<TypeInfo> StaticTypes { get; set; }

		public static List<TypeInfo> TypesWithConstructors { get; set; }

		/// <summary>
		/// Engine descriptions keyed by full type name; the loader replaces it as a whole, so it
		/// stays empty if the resource is missing or fails to load.
		/// </summary>
		public static Dictionary<string, TypeInfo> GlobalTypeInfosForType = new Dictionary<string, TypeInfo>();

		public Dictionary<string, System.Collections.Generic.List<MemberInfo>> TypeInfosForTypesHelper = new Dictionary<string, List<MemberInfo>>();

		/// <summary>
		/// Per-instance cache keyed by the namespaced name from CheckTypeName; MergeTypeInfo clears
		/// and refills it, and FindTypeInfo adds hits from the global table.
		/// </summary>
		private Dictionary<string, TypeInfo> findedTypeInfo = new Dictionary<string, TypeInfo>();

		/// <summary>
		/// Проверить на соответствие типа движка и типа из типов скрипта, и заменить 
		/// </summary>
		/// <param name="typeName"></param>
		/// <returns></returns>
		public static string CheckTypeName(string typeName)
		{

			// если это полное имя - типу (с неймспейсом) то вернем его
			if (GlobalTypeInfosForType.ContainsKey(typeName))
				return typeName;

			string full;
			// Candidates are tried in order: the exact key, then the warehouse namespace, then
			// System. For example, "String" returns "System.String" if that key was loaded.
			full = "Alnotor.Warehouse." + typeName;

			// атипу без namespace соответствует тип движка с namespace - вернем его
			if (GlobalTypeInfosForType.ContainsKey(full))
				return full;

			full = "System." + typeName;

			if (GlobalTypeInfosForType.ContainsKey(full))
				return full;

			// These cases still apply when the names are absent from the loaded table. For
			// example, "Cell" becomes "Alnotor.Warehouse.Cell", while an unknown "Foo" comes back
			// unchanged below.
			switch (typeName)
			{
				case "Row": return "Alnotor.Warehouse.Row";
				case "RowCollection": return "Alnotor.Warehouse.RowCollection";
				case "Document": return "Alnotor.Warehouse.Document";
				case "DocumentItemCollection": return "Alnotor.Warehouse.DocumentItemCollection";
				case "DocumentItem": return "Alnotor.Warehouse.DocumentItem";

				case "PackedProduct": return "Alnotor.Warehouse.PackedProduct";
				case "Product": return "Alnotor.Warehouse.Product";
				case "Pallet": return "Alnotor.Warehouse.Pallet";
				case "Cell": return "Alnotor.Warehouse.Cell";
				case "Warehouse": return "Alnotor.Warehouse.Warehouse";
			}

			return typeName;
		}


		/// <summary>
		/// Объединить члены типа движка с описанием типа
		/// </summary>
		/// <param name="typeInfo"></param>
		/// <param name="changedTypeInfoTo"></param>
		internal static void CheckMembers(TypeInfo typeInfo, TypeInfo changedTypeInfoTo)
		{
			var members = changedTypeInfoTo.Members;
			// Folder entries are left out of the lookup, and ToDictionary throws if two non-folder
			// members share a name.
			var membersByName = members.Where(m => m.IsFolder == false).ToDictionary(m => m.Name); // dictionary - для быстрого поиска
			bool bAdd = false;
			foreach (var member in typeInfo.Members)
			{
				// A member known only to the engine type is appended. An existing name is replaced
				// in its own slot by the engine member, which inherits the document's comment when
				// it has none.
				if (!membersByName.ContainsKey(member.Name))
				{
					members.Add(member);
					bAdd = true;
				}
				else // нашли уже
				{
					var mIndoc = membersByName[member.Name];
					if (String.IsNullOrEmpty(member.Comment) && !String.IsNullOrEmpty(mIndoc.Comment))
						member.Comment = mIndoc.Comment;
					int index = members.IndexOf(mIndoc);
					members[index] = member;
				}
			}
			// Constructors and static members come from the engine type outright. Re-sorting only
			// after an append keeps the order when every member was replaced in place.
			changedTypeInfoTo.Constructors = typeInfo.Constructors;
			changedTypeInfoTo.StaticMembers = typeInfo.StaticMembers;

			if (bAdd)
				changedTypeInfoTo.Members = members.OrderBy(m => m, new MemberInfoComparer()).ToList();

		}


		// обновить состояние
		public void MergeTypeInfo()
		{
			// Clearing first lets repeated calls rebuild the cache; two script keys that map to
			// one engine name would make Add throw.
			findedTypeInfo.Clear();
			

			var infos = TypeInfos.ToList();
			foreach (var pair in infos)
			{
					
				var typeName = CheckTypeName(pair.Key); // локальное имя типа - перевести в тип движка - с неймспейсом
				var info = FindTypeInfo(typeName, GlobalTypeInfosForType); // найти такой тип - в типах движка
				if (info != null)
				{
					CheckMembers(info, pair.Value);
					// The cache stores the script's merged description under the engine name, so
					// later FindTypeInfo calls return the merged object rather than the raw engine
					// one.
					findedTypeInfo.Add (typeName, pair.Value);
				}
			}
		}


		public void SortMembers(string typeName)
		{
			TypeInfo ti;
			if (FindTypeInfo(typeName, out ti))
			{
				ti.Members = ti.Members.OrderBy(m => m, new MemberInfoComparer()).ToList();
				 
			}
		}


		/// <summary>
		/// Lookup order is the cache by mapped name, then the global table (caching a hit), then
		/// the instance table by the raw name. Instance-table hits are not cached. An empty or null
		/// name returns false with res null.
		/// </summary>
		public bool FindTypeInfo(string typeName, out TypeInfo res)
		{
			res = null;
			if (string.IsNullOrEmpty(typeName))
				return false;

			
			string nameBehind = CheckTypeName(typeName);
			if (findedTypeInfo.TryGetValue(nameBehind, out res))
				return true;

			res = FindTypeInfo(nameBehind, GlobalTypeInfosForType);
			if (res != null)
			{
				findedTypeInfo.Add(nameBehind, res);
				return true;
			}
			res = FindTypeInfo(typeName, TypeInfos);
			if (res != null)
				return true;
			
			return false;
		}


		private static void SetComment(List<MemberInfo> list)
		{
			if (list == null)
				return;

			foreach (var mi in list)
			{
				if (mi.MethodInfo != null)
					mi.MethodInfo.Comment = mi.Comment;
			}
		}

		public static void SetCommentMethodInfo(List<TypeInfo> res)
		{

			foreach (var ti in res)
			{
				SetComment(ti.Constructors);
				SetComment(ti.Members);
				SetComment(ti.StaticMembers);
			}
		}

		private static void LoadTypeInfoFromyResource()
		{
			try
			{
				string resourceName = "Alnotor.Warehouse.Com.Design.Intellisense.TypesForIntellisense.xml";
				var stream = LR.GetManifestResourceStreamLocalized(resourceName, Assembly.GetExecutingAssembly());
				if (stream == null)
				{
					Log.Write(string.Format("TypesForIntellisense, не найден ресурс '{0}'", resourceName));
					return;
				}
				stream.Position = 0;

				var ser = new Alnotor.DataCollection.Xml.XmlSerializer();
				AddTypes(ser);

				List<TypeInfo> types = null;
				var xmlReader = XmlReader.Create(stream);
				using (xmlReader)
				{
					types = (List<TypeInfo>)ser.Deserialize(xmlReader);
				}
				// StaticTypes and TypesWithConstructors keep only types whose list is non-null and
				// non-empty.
				SetCommentMethodInfo(types);
				StaticTypes = types.Where(t => t.StaticMembers != null && (t.StaticMembers.Count > 0)).ToList();
				TypesWithConstructors = types.Where(t => t.Constructors != null && (t.Constructors.Count > 0)).ToList();

				// A repeated TypeName makes ToDictionary throw, which is caught below and leaves
				// the previous table. Size is added by reflection last and overwrites any loaded
				// entry with that name.
				GlobalTypeInfosForType = types.ToDictionary(l => l.TypeName);
				GlobalTypeInfosForType["System.Drawing.Size"] = new TypeInfo(typeof(System.Drawing.Size));
			}
			catch (Exception ex)
			{
				// Failures are only logged; fields assigned before the exception keep their new
				// values.
				Log.Write("GetHolyDayResource", ex);
			}
		}

		private static void AddTypes(Alnotor.DataCollection.Xml.XmlSerializer ser)
		{
			ser.TypeProvider.Add(typeof(TypeInfo), "TypeInfo");
			ser.TypeProvider.Add(typeof(MemberInfo), "MemberInfo");
			ser.TypeProvider.Add(typeof(List<TypeInfo>), "Types");
			ser.TypeProvider.Add(typeof(List<MemberInfo>), "Members");
		}

		/// <summary>
		/// Returns true for non-Alnotor names, plus one Alnotor type that is allowed.
		/// </summary>
		private static bool CheckAlnotorTypes(string typeName)
		{
			if (!typeName.StartsWith("Alnotor"))
				return true;

			if (typeName == "Alnotor.Warehouse.Compact.AdvancedOps")
				return true;

			return false;
		}

		private static HashSet<string> notUseMemberName = new HashSet<string>("GetHashCode,GetType,ToString,Equals".Split(','));

		private static ContextForMemberInfo currentContext;
		/// <summary>
		/// Runs the resource load once, before first use of the class, so every lookup sees the
		/// global tables.
		/// </summary>
		static ContextForMemberInfo()
		{
			LoadTypeInfoFromyResource();
		}

		static TypeInfo FindTypeInfo(string TypeName, Dictionary<string, TypeInfo> dict)
		{
			if (dict != null && dict.ContainsKey(TypeName))
				return dict[TypeName];
			return null;
		}

		// получение типа по имени
		static Type FindType(string type)
		{
			// Type.GetType alone finds only qualified names or types in the calling assembly and
			// mscorlib. Other loaded assemblies are therefore scanned, and the first match wins.
			Type t = Type.GetType(type, false);
			if (t != null)
				return t;

			Assembly[] assmblies = AppDomain.CurrentDomain.GetAssemblies();
			foreach (var assm in assmblies)
			{
				t = assm.GetType(type);
				if (t != null)
					return t;
			}

			return null;
		}


		// получить описание по типу, с кешированием
		public TypeInfo GetTypeInfo(Type type)
		{
			if (TypeInfosForType.ContainsKey(type))
				return TypeInfosForType[type];
			var ti = new TypeInfo();
			ti.TypeName = type.FullName;
			ti.Type = type;
			TypeInfosForType[type] = ti;
			return ti;
		}


		// получить описание типа члена
		public virtual TypeInfo GetTypeInfo(MemberInfo mi)
		{
			// Tries, in order: the member's own typeInfo, the FindTypeInfo chain, the global and
			// instance tables, and then reflection on the member's Type. The Type is resolved from
			// TypeName when missing and stored on the member. Returns null when nothing matches.
			if (mi.typeInfo != null)
				return mi.typeInfo;

			TypeInfo ti = null;
			if (FindTypeInfo(mi.TypeName, out ti))
				return ti;

			if (!String.IsNullOrEmpty(mi.TypeName))
			{
				ti = FindTypeInfo(CheckTypeName(mi.TypeName), GlobalTypeInfosForType);
				if (ti != null)
					return ti;
				ti = FindTypeInfo(mi.TypeName, TypeInfos);
				if (ti != null)
					return ti;
			}


			if (mi.Type == null && !string.IsNullOrEmpty(mi.TypeName))
				mi.Type = FindType(mi.TypeName);

			if (mi.Type != null)
				return GetTypeInfo(mi.Type);


			return null;
		}

		public static ContextForMemberInfo CurrentContext
		{
			get
			{
				if (currentContext == null)
					currentContext = new ContextForMemberInfo();
				return currentContext;
			}
			set
			{
				currentContext = value;
			}
		}

		public List<MemberInfo> LoadConstructorsFromType(TypeInfo ti)
		{
			var uniqKeysHelper = new HashSet<string>();
			var result = new List<MemberInfo>();
			var typeInfo = ti.Type;

			foreach (var member in typeInfo.GetConstructors())
			{
				var memberInfo = new MemberInfo(member);
				string key = memberInfo.Name;
				if (!uniqKeysHelper.Contains(key))
				{
					uniqKeysHelper.Add(key);
					result.Add(memberInfo);
				}
			}

			return result.OrderBy(m => m.Name).ToList();
		}

		public List<MemberInfo> LoadMembersFromType(TypeInfo ti, bool staticMembers = false)
		{
			TypeInfo tiAlready = null;
			// For instance members, a description the current context already knows with a filled
			// members list short-circuits the work. Static requests always reflect afresh.
			if (!String.IsNullOrEmpty(ti.TypeName) && CurrentContext.FindTypeInfo(ti.TypeName, out tiAlready))
			{
				if (!staticMembers && tiAlready.members != null)
				{
					return tiAlready.members;
				}
			}

			List<MemberInfo> result = new List<MemberInfo>();
			if (ti.Type == null)
				return result;

			var uniqKeysHelper = new HashSet<string>();
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
			if (staticMembers)
				flags = BindingFlags.Static | BindingFlags.Public;

			var typeInfo = ti.Type;
			foreach (var sourceMember in typeInfo.GetMembers(flags).Where(m => m.MemberType == MemberTypes.Method || m.MemberType == MemberTypes.Property) )
			{
				var m = sourceMember as System.Reflection.MethodInfo;
				if (m != null)
				{
					// Generic methods and special-name methods, such as property accessors, are
					// skipped; properties are listed on their own.
					if (m.IsGenericMethod)
						continue;
					if (m.IsSpecialName)
						continue;
				}
				if (notUseMemberName.Contains(sourceMember.Name))
					continue;

				var isAtrrib = sourceMember.GetCustomAttribute(typeof(IntellisenseAttribute), true) as IntellisenseAttribute;
				if (isAtrrib != null)
				{
					if (!isAtrrib.Browsable)
						continue;
				}

				var memberInfo = new MemberInfo(sourceMember);
				string key = memberInfo.Name;

				if (isAtrrib != null)
					memberInfo.ContextInfo = isAtrrib.ContextInfo;

				if (!uniqKeysHelper.Contains(key))
				{
					uniqKeysHelper.Add(key);
					result.Add(memberInfo);
				}
			}

			// The sorted list is stored on the known description only for instance members, and
			// only when that description is a different object from ti. The next call for the name
			// then returns it directly.
			result = result.OrderBy(m => m, new MemberInfoComparer()).ToList();
			if (!staticMembers && ti != tiAlready && tiAlready != null)
				tiAlready.members = result;
			return result;
		}

		public static ContextForMemberInfo GetContextForDocTypeName(string docTypeName)
		{
			if (contextForDocTypeName != null && contextForDocTypeName.ContainsKey(docTypeName))
				return contextForDocTypeName[docTypeName];
			else
				return new ContextForMemberInfo();
		}

		static Dictionary<string, ContextForMemberInfo> contextForDocTypeName = new Dictionary<string, ContextForMemberInfo>();


		public bool IsFolderToken(string str)
		{
			return TypeInfosForTypesHelper.ContainsKey(str);
		}
	}
}
