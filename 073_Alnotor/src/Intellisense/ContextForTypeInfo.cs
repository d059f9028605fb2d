/*
 * Models the items shown in the code-completion list. TypeInfo holds a type's instance members,
 * static members and constructors, and MemberInfo describes one property, method, constructor or
 * folder. ParamInfo, FullNameIfo and FolderMembers carry smaller pieces of that data. MemberInfo
 * objects are built from reflection data, from XML nodes or from plain name, comment and type
 * values, and braces or angle brackets at the start of a name decide whether it is a method, a
 * property or a folder. TypeInfo fills its lists lazily through
 * ContextForMemberInfo.CurrentContext the first time they are read, and MemberInfo resolves its
 * TypeInfo the same way, so that context must be set before those getters run. MemberInfoComparer
 * sorts folders first and then by name, and the GetComment methods build plain or RTF tooltip
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse.Design;

namespace Alnotor.Intellisense
{
	/// <summary>
	/// Type description whose three member lists are loaded on first read unless a constructor or
	/// setter supplied them. A list set to null is loaded again on the next read.
	/// </summary>
	public class TypeInfo
	{
		public String TypeName { get; set; }
		/// <summary>
		/// Type is left out of XML serialization, so after reading from XML only TypeName is known.
		/// </summary>
		[XmlSerializable(XmlSerializationType.Ignore)]
		public Type Type { get; set; }
		/// <summary>
		/// Shared list owned by ContextForMemberInfo; this property only forwards to it.
		/// </summary>
		public static List<TypeInfo> StaticTypes { get { return ContextForMemberInfo.StaticTypes; } }
		internal List<MemberInfo> members;
		public List<MemberInfo> Members { get { return GetMembers(); } set { members = value; } }
		private List<MemberInfo> staticMembers;
		public List<MemberInfo> StaticMembers { get { return GetStaticMembers(); } set { staticMembers = value; } }
		private List<MemberInfo> constructors;
		public List<MemberInfo> Constructors { get { return GetConstructors(); } set { constructors = value; } }
		public ContextInfo ContextInfo { get; set; } = ContextInfo.All;
		public TypeInfo() { }
		public TypeInfo(String typeName, List<MemberInfo> members)
		{
			this.members = members;
			TypeName = typeName;
		}
		public TypeInfo(String typeName, List<MemberInfo> members, List<MemberInfo> staticMembers, List<MemberInfo> constructors)
		{
			this.members = members;
			this.staticMembers = staticMembers;
			this.constructors = constructors;
			TypeName = typeName;
		}
		public TypeInfo(Type type)
		{
			TypeName = type.FullName;
			Type = type;
		}

		/// <summary>
		/// Loads instance members once, with the static flag false, and caches them in the field,
		/// so later reads return the same list object.
		/// </summary>
		private List<MemberInfo> GetMembers()
		{
			if (members == null)
				members = ContextForMemberInfo.CurrentContext.LoadMembersFromType(this, false);
			return members;
		}
		private List<MemberInfo> GetStaticMembers()
		{
			if (staticMembers == null)
				staticMembers = ContextForMemberInfo.CurrentContext.LoadMembersFromType(this, true);
			return staticMembers;
		}
		private List<MemberInfo> GetConstructors()
		{
			if (constructors == null)
				constructors = ContextForMemberInfo.CurrentContext.LoadConstructorsFromType(this);
			return constructors;
		}
		/// <summary>
		/// Clone forces the instance and static lists to load and copies them into new List
		/// objects. The clone gets the same constructors list reference, which may still be null
		/// and then loads on the clone's first read. Type and ContextInfo are not copied.
		/// </summary>
		public TypeInfo Clone()
		{
			TypeInfo res = new TypeInfo();
			res.Members = Members.ToList();
			res.StaticMembers = StaticMembers.ToList();
			res.constructors = constructors;

			res.TypeName = TypeName;
			return res;
		}
	}
	public class MemberInfoComparer : IComparer<MemberInfo>
	{
		/// <summary>
		/// Checks of one or the two object for a null value.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns>0 - If they're both null, -1 - if x is null, 1 - if y is null and null if neither is null.</returns>
		private static int? CompareNull(object x, object y)
		{
			if (x == null && y == null)
			{
				return 0;
			}
			if (x == null)
			{
				return -1;
			}
			if (y == null)
			{
				return 1;
			}
			return null;
		}

		public int Compare(MemberInfo x, MemberInfo y)
		{
			// A null member sorts before any non-null one: x null gives -1, y null gives 1, both
			// null gives 0.
			int? res = CompareNull(x, y); // Check for null values.
			if (res.HasValue)
			{
				return res.Value; // If one of the values are null then return 0 if both are, return -1 if x is null, 1 if y is null.
			}
			
			// Negated so that folders come first: for a folder x and a non-folder y,
			// true.CompareTo(false) is 1, which becomes -1.
			int order = -x.IsFolder.CompareTo(y.IsFolder); // Должны быть выше фолдеры
			// A null Name decides the result here, before folder order is applied, so a nameless
			// member sorts ahead of a named one whatever their IsFolder values.
			res = CompareNull(x.Name, y.Name);
			if (res.HasValue)
			{
				return res.Value; // If one of the values are null then return 0 if both are, return -1 if x is null, 1 if y is null.
			}
			if (order == 0)
				order = x.Name.CompareTo(y.Name);

			return order;
		}
	}

	public class MemberInfo
	{
		public string Name { get; set; }
		public MethodInfo MethodInfo { get; set; }
		/// <summary>
		/// read, write, readWrite
		/// </summary>
		public PropertyAccess PropertyAccess { get; set; }
		[XmlSerializable(XmlSerializationType.Ignore)]
		public string FullName
		{
			get
			{
				// Properties report their plain Name. For other members the signature text is
				// built from MethodInfo once and cached in fullName, and a member with neither
				// returns null.
				if (MemberType == System.Reflection.MemberTypes.Property)
					return Name;
				if (fullName == null && MethodInfo != null)
				{
					fullName = MethodInfo.GetMethodNameWithParams();
				}
				return fullName;
			}

		}
		/// <summary>
		/// Prefixes the given namespace to the method's documentation name, or to Name when there
		/// is no method.
		/// </summary>
		public string GetNameForDocunetation(string Namespace)
		{
			if(MethodInfo!=null)
				return Namespace + MethodInfo.GetNameForDocunetation();
			return Namespace + Name;
		}
		string typeName;
		/// <summary>
		/// TypeName and Type fill each other lazily. A null name is taken from the Type's FullName,
		/// and a null Type is resolved from the name with Type.GetType. That call yields null for
		/// names it cannot find, so the lookup is repeated on later reads.
		/// </summary>
		public string TypeName { get { if (typeName == null && type != null) typeName = type.FullName; return typeName; } set { typeName = value; } }
		Type type;
		[XmlSerializable(XmlSerializationType.Ignore)]
		public Type Type
		{
			get
			{
				if (type == null && !String.IsNullOrEmpty(typeName))
				{
					type = Type.GetType(typeName);
				}
				return type;
			}
			set
			{
				type = value;
			}
		}
		public System.Reflection.MemberTypes MemberType { get; set; }
		private string comment;
		/// <summary>
		/// Non-empty comments are stored trimmed; null and empty values are stored as given.
		/// </summary>
		public string Comment { get { return comment; } set { if (!String.IsNullOrEmpty(value)) value = value.Trim(); comment = value; } }
		public Boolean IsStatic { get; set; }
		public Boolean IsFolder { get; set; }
		public Boolean IsClass { get; set; }
		public ContextInfo ContextInfo { get; set; } = ContextInfo.All;
		public MemberInfo()
		{

		}
		/// <summary>
		/// One colorizer is shared by all MemberInfo instances; it is created on first use and its
		/// header is prepared once.
		/// </summary>
		private static Warehouse.Design.RtfTextColorizer rtfTextColorizer;
		internal static Warehouse.Design.RtfTextColorizer RtfTextColorizer
		{
			get
			{
				if (rtfTextColorizer == null)
				{
					rtfTextColorizer = new Alnotor.Warehouse.Design.RtfTextColorizer();
					rtfTextColorizer.CreateHeaderTypeAndParam();
				}
				return rtfTextColorizer;
			}
		}
		private bool CheckBrowsableAttribute(System.Reflection.CustomAttributeData attr)
		{
			if (attr.AttributeType.FullName != "Alnotor.IntellisenseAttribute")
				return true;
			Type at = attr.AttributeType;
			System.Reflection.PropertyInfo p = at.GetProperty("Browsable");
			bool value = (bool)p.GetValue(attr, null);
			try
			{
				// For an IntellisenseAttribute, a leading bool constructor argument decides the
				// result; otherwise the member counts as browsable.
				if (attr.ConstructorArguments.Count > 0)
				{
					if (attr.ConstructorArguments[0].ArgumentType == typeof(bool))
						return (bool)attr.ConstructorArguments[0].Value;
				}
			}
			catch { }
			return true;
		}
		/// <summary>
		/// Returns the Browsable property of an IntellisenseAttribute instance. Any other
		/// attribute, or a read of the property that throws, gives true.
		/// </summary>
		private bool CheckBrowsableAttribute(Attribute attr)
		{
			Type type1 = attr.GetType();
			if (type1.FullName != "Alnotor.IntellisenseAttribute")
				return true;
			try
			{
				System.Reflection.PropertyInfo p = type1.GetProperty("Browsable");
				bool value = (bool)p.GetValue(attr, null);
				return value;
			}
			catch { }
			return true;

		}
		/// <summary>
		/// A read/write property whose setter carries an attribute reporting it as not browsable is
		/// shown as read-only (CanRead). A property that can neither be read nor written falls
		/// through to All.
		/// </summary>
		private PropertyAccess GetPropertyAccess(System.Reflection.PropertyInfo pi)
		{
			if (pi.CanRead && pi.CanWrite)
			{
				var set = pi.SetMethod;
				var attr = set?.GetCustomAttributes(true);
				if (attr != null)
				{
					foreach (Attribute a in attr)
					{
						if(!CheckBrowsableAttribute(a))
							return PropertyAccess.CanRead;
					}
				}
					return PropertyAccess.All;
			}
			if (pi.CanRead)
				return PropertyAccess.CanRead;
			if (pi.CanWrite)
				return PropertyAccess.CanWrite;
			return PropertyAccess.All;
		}
		/// <summary>
		/// Only methods and properties are expected here, because any other member kind is cast to
		/// PropertyInfo. Methods get their return type as Type (null for void), and their Name is
		/// replaced by the signature text.
		/// </summary>
		public MemberInfo(System.Reflection.MemberInfo memberInfo)
		{
			Name = memberInfo.Name;
			if (memberInfo.MemberType == System.Reflection.MemberTypes.Method)
			{
				var method = (System.Reflection.MethodInfo)memberInfo;
				if (method.ReturnType != typeof(void))
				{

					Type = method.ReturnType;
				}
				else
					Type = null;
				MethodInfo = new MethodInfo(method);
				Name = MethodInfo.GetMethodNameWithParams();
			}
			else
			{
				var propInfo = ((System.Reflection.PropertyInfo)memberInfo);
				Type = propInfo.PropertyType;
				PropertyAccess = GetPropertyAccess(propInfo);
			}
			MemberType = memberInfo.MemberType;
		}
		public MemberInfo(System.Reflection.ConstructorInfo ci)
		{
			// The declaring type serves as Type, since a constructor produces an instance of that
			// type.
			Type = ci.DeclaringType;
			Name = "";
			MethodInfo = new MethodInfo(ci);
			Name = MethodInfo.GetMethodNameWithParams();
			MemberType = ci.MemberType;
		}

		public MemberInfo(System.Reflection.MemberInfo memberInfo, bool isStatic)
			: this(memberInfo)
		{
			IsStatic = isStatic;
		}

		public MemberInfo(System.Reflection.MemberInfo memberInfo, string name)
			: this(memberInfo)
		{
			Name = name;
		}
		private Type GetTypeFromTypename()
		{
			if (String.IsNullOrEmpty(TypeName))
				return null;
			// Short names from XML are resolved under the System namespace, so "Int32" becomes
			// System.Int32. Any other name yields null without throwing.
			Type t = Type.GetType("System." + TypeName, false);
			return t;
		}
		private void SetTypeFromTypename()
		{
			Type = GetTypeFromTypename();
		}
		/// <summary>
		/// Strips every brace, so "{Sum(a, b)}" becomes "Sum(a, b)"; null passes through unchanged.
		/// </summary>
		public static string CheckName(string Name)
		{
			return Name?.Replace("{", "")?.Replace("}", "");
		}
		private void CheckName()
		{
			Name = CheckName(Name);
		}
		/// <summary>
		/// The node must carry a name attribute, since the prefixes of Name are read right after.
		/// Classification happens before CheckName strips the braces.
		/// </summary>
		public MemberInfo(System.Xml.XmlNode node)
		{
			Name = node.Attributes["name"]?.Value;
			Comment = node.Attributes["comment"]?.Value;
			TypeName = node.Attributes["usingType"]?.Value;
			MemberType = System.Reflection.MemberTypes.Property;
			// "{Count()}" passes all three tests and becomes a method, while "{Count}" stays a
			// property. Names starting with neither "{" nor "<" become folders.
			if (Name.StartsWith("{") && Name.EndsWith("}") && Name.EndsWith(")}"))
				MemberType = System.Reflection.MemberTypes.Method;
			IsFolder = (!Name.StartsWith("{") && !Name.StartsWith("<"));
			CheckName();
			SetTypeFromTypename();
		}
		/// <summary>
		/// Same classification as the XML form, but the type comes from the given TypeInfo, which
		/// is also attached so it is not looked up later.
		/// </summary>
		public MemberInfo(String name, string comment, TypeInfo typeInfo)
		{
			Name = name;
			Comment = comment;
			TypeName = typeInfo?.TypeName;
			TypeInfo = typeInfo;
			MemberType = System.Reflection.MemberTypes.Property;
			if (Name.StartsWith("{") && Name.EndsWith("}") && Name.EndsWith(")}"))
				MemberType = System.Reflection.MemberTypes.Method;
			IsFolder = (!name.StartsWith("{") && !Name.StartsWith("<"));
			CheckName();
		}
		/// <summary>
		/// Items built from a bare type name are never folders and get no attached TypeInfo, so
		/// TypeInfo is looked up from the context on first read.
		/// </summary>
		public MemberInfo(String name, string comment, string typeName)
		{
			Name = name;
			Comment = comment;
			TypeName = typeName;
			TypeInfo = null;
			MemberType = System.Reflection.MemberTypes.Property;
			if (Name.StartsWith("{") && Name.EndsWith("}") && Name.EndsWith(")}"))
				MemberType = System.Reflection.MemberTypes.Method;
			IsFolder = false;
			CheckName();
		}
		public override string ToString()
		{
			return String.Format("{0} {1}", MethodInfo.GetShortTypeName(TypeName), Name);
		}
		string fullName;
		internal TypeInfo typeInfo;
		[XmlSerializable(XmlSerializationType.Ignore)]
		public TypeInfo TypeInfo
		{
			// Resolved through the current context on first read and cached; a null result is
			// looked up again on the next read.
			get
			{
				if (typeInfo != null)
					return typeInfo;
				typeInfo = ContextForMemberInfo.CurrentContext.GetTypeInfo(this);
				return typeInfo;
			}
			set { typeInfo = value; }
		}
		/// <summary>
		/// RTF-formatted XML tag <para> with description of the class item, its type, and also whether it is writable and readable.
		/// </summary>
		public string GetCommentRTF()
		{
			// Methods and constructors delegate to their MethodInfo; only other members reach the
			// access tag and type/name lines below.
			if (MethodInfo != null)
				return MethodInfo.GetCommentRTF();
			System.Text.StringBuilder sbComment = new System.Text.StringBuilder();
			if (MemberType == System.Reflection.MemberTypes.Property)
			{
				if (PropertyAccess == PropertyAccess.All)
					sbComment.AppendLine("[" + RtfTextColorizer.ColorizeType(MultiLang.TR.Translate("BLZJMw-2507", "read/write")) + "]");
				else if (PropertyAccess == PropertyAccess.CanRead)
					sbComment.AppendLine("[" + RtfTextColorizer.ColorizeType(MultiLang.TR.Translate("BLZJNQ-2508", "reading")) + "]");
				else if (PropertyAccess == PropertyAccess.CanWrite)
					sbComment.AppendLine("[" + RtfTextColorizer.ColorizeType(MultiLang.TR.Translate("BLZJNg-2509", "record")) + "]");
			}
			string strtype = RtfTextColorizer.ColorizeType( MethodInfo.GetShortTypeName(TypeName));
			string NameFunk = RtfTextColorizer.ColorizeFunction(Name, false);
			sbComment.AppendFormat("{0} {1}", strtype, NameFunk).AppendLine();
			if (!String.IsNullOrEmpty(Comment))
			{
				sbComment.AppendLine(Comment.Trim());
			}
			return RtfTextColorizer.FinalizeText(sbComment.ToString());
		}
		/// <summary>
		/// Plain-text counterpart of GetCommentRTF with the same line order: an access tag for
		/// properties, then type and name, then the trimmed comment.
		/// </summary>
		public string GetComment()
		{
			if (MethodInfo != null)
				return MethodInfo.GetComment();
			System.Text.StringBuilder sbComment = new System.Text.StringBuilder();
			if (MemberType == System.Reflection.MemberTypes.Property)
			{
				if (PropertyAccess == PropertyAccess.All)
					sbComment.AppendLine(MultiLang.TR.Translate("BLZJRQ-2510", "[read/write]"));
				else if (PropertyAccess == PropertyAccess.CanRead)
					sbComment.AppendLine(MultiLang.TR.Translate("BLZJRg-2511", "[reading]"));
				else if (PropertyAccess == PropertyAccess.CanWrite)
					sbComment.AppendLine(MultiLang.TR.Translate("BLZJRw-2512", "[recording]"));
			}
			sbComment.AppendFormat("{0} {1}", MethodInfo.GetShortTypeName(TypeName), Name).AppendLine();
			if (!String.IsNullOrEmpty(Comment))
			{
				sbComment.AppendLine(Comment.Trim());
			}
			return sbComment.ToString();
		}
	}

	/// <summary>Item Name and its types in the tooltip</summary>
	public class FullNameIfo
	{
		public string Name { get; set; }
		public FullNamePart NamePart { get; set; }
		public string Comment { get; set; }
		public MemberInfo MemberInfo { get; set; }
		public FullNameIfo(string Name, FullNamePart NamePart, string Comment = null)
		{
			this.Name = Name;
			this.NamePart = NamePart;
			this.Comment = Comment;
		}
		public FullNameIfo(MemberInfo memberInfo)
		{
			Name = memberInfo.Name;
			this.MemberInfo = memberInfo;
			// Anything that is not a property, including constructors, is tagged as a method part.
			if (memberInfo.MemberType == System.Reflection.MemberTypes.Property)
				NamePart = FullNamePart.Property;
			else
				NamePart = FullNamePart.Method;
		}
	}

	public class FolderMembers
	{
		public string Name;
		public List<MemberInfo> Members;
		public FolderMembers(string name, List<MemberInfo> members)
		{
			Name = name;
			Members = members;
		}
	}

	/// <summary>
	/// method Parameter and Type
	/// </summary>
	public class ParamInfo
	{
		public string Comment { get; set; }
		public string TypeName { get; set; }
		public string Name { get; set; }
		public ParamType ParamType { get; set; }
		public Boolean HasParams { get; set; }
		public ParamInfo() { }
		public ParamInfo(string TypeName, string Name, ParamType ParamType, bool HasParams)
		{
			this.TypeName = TypeName;
			this.Name = Name;
			this.ParamType = ParamType;
			this.HasParams = HasParams;
		}
	}
}
