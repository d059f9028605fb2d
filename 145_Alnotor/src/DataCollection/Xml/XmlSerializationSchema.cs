using System;
using System.Collections;
using System.Xml;
using System.Collections.Specialized;
using System.Reflection;

namespace Alnotor.DataCollection.Xml
{
	/// <summary>
	/// Defines a serialization scheme for an object
	/// </summary>
	public class XmlSerializationSchema
	{
		private bool isReference;

		/// <summary>
		/// Default constructor which creates a new scheme with no entries.
		/// </summary>
		public XmlSerializationSchema(Type objectType) : this(objectType, false)
		{
		}

		private ListDictionary entries = new ListDictionary();
		private Hashtable itemTypes = new Hashtable();
		private Type objectType;
		/// <summary>
		/// The initializer is always overwritten by the constructor, so the effective default comes
		/// from the constructor that is used.
		/// </summary>
		private bool allowNullItems = true;

		internal bool selfSerializable;

		/// <summary>
		/// Creates a new <see cref="XmlSerializationSchema"/> instance.
		/// </summary>
		public XmlSerializationSchema(System.Type objectType, bool allowNullItems)
		{
			if (objectType == null) throw new ArgumentNullException("objectType");
			this.objectType = objectType;
			this.allowNullItems = allowNullItems;

			// This is computed once from the type, and SelfSerializable has no setter, but
			// internal code can still change the field.
			selfSerializable = (typeof(IXmlSelfSerializable).IsAssignableFrom(objectType));
		}

		/// <summary>
		/// Gets the collection of schema entries.
		/// </summary>
		public System.Collections.ICollection Entries
		{
			// Values come back in insertion order because ListDictionary keeps its entries in a
			// linked list; replacing a key keeps its original position.
			get { return entries.Values; }
		}

		/// <summary>
		/// Returns unique collection of override item types, having their
		/// schema entries to be placed as child nodes.
		/// </summary>
		public System.Collections.ICollection ItemTypes
		{
			// Hashtable values have no defined order, so callers must not depend on the order of
			// item types.
			get { return itemTypes.Values; }
		}

		/// <summary>
		///  Gets whether to include null array items into serialized content.
		/// </summary>
		public bool AllowNullItems
		{
			get { return allowNullItems; }
		}

		/// <summary>
		/// Gets or sets a value that determines whether a type shall override inline
		/// serialization instructions, that lead to inline type rendering.
		/// </summary>
		public bool IsReference
		{
			get { return isReference; }
			set { isReference = value; }
		}

		/// <summary>
		/// Gets object type specified in constructor.
		/// </summary>
		public Type ObjectType
		{
			get { return objectType; }
		}

		/// <summary>
		///  Gets whether the object type supports self-serialization.
		/// </summary>
		public bool SelfSerializable
		{
			get { return selfSerializable; }
		}

		/// <summary>
		/// Adds an entry to a serialization scheme.
		/// </summary>
		/// <param name="memberName">Member name.<example>PowerSource</example></param>
		/// <param name="memberType">Member type.<example>typeof(Alnotor.DataCollection.Devices.IBatteryInfo)</example></param>
		/// <param name="xmlMemberName">Node or attribute name.<example>UPS</example></param>
		/// <param name="treatAsAttribute">treat the value in XML as an attribute.</param>
		/// <param name="serializeByContent">Instructs to serialize object content which is assignable to the specified type.
		/// For example, if the member type is IBatteryInfo and the object type is MobileBatteryInfo, all MobileBatteryInfo's properties will appear directly under the node which represents this entry.</param>
		public void AddEntry(String memberName, Type memberType, String xmlMemberName, bool treatAsAttribute, bool serializeByContent, PropertyInfo basedOn)
		{
			// Entries are keyed by XML member name, so adding a second member under an existing
			// name replaces the earlier entry instead of throwing. The key is the untrimmed
			// argument, while the entry stores the trimmed name.
			entries[xmlMemberName] = new XmlSerializationSchemaEntry(memberName, memberType, xmlMemberName, treatAsAttribute, serializeByContent, basedOn);
		}

		/// <summary>
		/// Adds an entry to a serialization scheme.
		/// </summary>
		/// <param name="memberName">Member name.<example>PowerSource</example></param>
		/// <param name="memberType">Member type.<example>typeof(Alnotor.DataCollection.Devices.IBatteryInfo)</example></param>
		/// <param name="xmlMemberName">Node or attribute name.<example>UPS</example></param>
		/// <param name="treatAsAttribute">treat the value in XML as an attribute.</param>
		/// <param name="serializeByContent">Instructs to serialize object content which is assignable to the specified type.
		/// For example, if the member type is IBatteryInfo and the object type is MobileBatteryInfo, all MobileBatteryInfo's properties will appear directly under the node which represents this entry.</param>
		public void AddEntry(String memberName, Type memberType, String xmlMemberName, bool treatAsAttribute, bool serializeByContent)
		{
			entries[xmlMemberName] = new XmlSerializationSchemaEntry(memberName, memberType, xmlMemberName, treatAsAttribute, serializeByContent);
		}

		/// <summary>
		/// Adds an entry to a serialization scheme.
		/// </summary>
		/// <param name="memberName">Member name.<example>PowerSource</example></param>
		/// <param name="memberType">Member type.<example>typeof(Alnotor.DataCollection.Devices.IBatteryInfo)</example></param>
		/// <param name="xmlMemberName">Node or attribute name.<example>UPS</example></param>
		/// <param name="treatAsAttribute">treat the value in XML as an attribute.</param>
		public void AddEntry(String memberName, Type memberType, String xmlMemberName, bool treatAsAttribute)
		{
			entries[xmlMemberName] = new XmlSerializationSchemaEntry(memberName, memberType, xmlMemberName, treatAsAttribute);
		}

		/// <summary>
		/// Adds an entry to a serialization scheme.
		/// </summary>
		/// <param name="memberName">Member name.<example>PowerSource</example></param>
		/// <param name="memberType">Member type.<example>typeof(Alnotor.DataCollection.Devices.IBatteryInfo)</example></param>
		/// <param name="treatAsAttribute">treat the value in XML as an attribute.</param>
		public void AddEntry(String memberName, Type memberType, bool treatAsAttribute)
		{
			// This overload keys by member name, which also serves as the XML name, so lookups
			// through the indexer work only when both names match.
			entries[memberName] = new XmlSerializationSchemaEntry(memberName, memberType, treatAsAttribute);
		}

		/// <summary>
		/// Adds an entry to a serialization scheme.
		/// </summary>
		/// <param name="memberName">Member name.<example>PowerSource</example></param>
		/// <param name="memberType">Member type.<example>typeof(Alnotor.DataCollection.Devices.IBatteryInfo)</example></param>
		public void AddEntry(String memberName, Type memberType)
		{
			AddEntry(memberName, memberType, false);
		}

		/// <summary>
		/// Registers an override item type, including only those properties
		/// which belong to the specified type.
		/// </summary>
		public void AddItemType(Type itemType)
		{
			// Hashtable.Add throws ArgumentException when the same type is registered twice, and
			// ArgumentNullException for a null type. Every item entry shares the fixed element
			// name "item".
			itemTypes.Add(itemType, new XmlSerializationSchemaEntry("item", itemType, false));
		}

		/// <summary>
		/// Returns whether a specified type is a part of active item type set.
		/// </summary>
		/// <remarks>
		/// The method checks whether <paramref name="itemType"/> satisfies
		/// an entry in the <see cref="ItemTypes"/> collection.
		/// </remarks>
		public bool ContainsItemType(Type itemType)
		{
			if (itemType == null) throw new ArgumentNullException("itemType");
			foreach (DictionaryEntry pair in itemTypes)
			{
				// Membership is by assignability, not exact match. With Exception registered,
				// ArgumentException is contained, but Exception is not contained when only
				// ArgumentException is registered. The result is the same whichever registered
				// type matches first.
				if ((pair.Key as Type).IsAssignableFrom(itemType)) return true;
			}
			return false;
		}

		/// <summary>
		/// Gets an entry from a serialization scheme
		/// </summary>
		/// <param name="xmlMemberName">Name of XML element or attribute to locate.</param>
		/// <returns></returns>
		public XmlSerializationSchemaEntry this[String xmlMemberName]
		{
			get
			{
				// ListDictionary returns null for a missing key, so this yields null instead of
				// throwing. ListDictionary performs a linear search, which suits the small entry
				// counts a schema holds.
				return entries[xmlMemberName] as XmlSerializationSchemaEntry;
			}
		}

		/// <summary>
		/// Removes a scheme entry by member name.
		/// </summary>
		/// <param name="memberName">Name of the entry to remove.</param>
		/// <returns>True if entry existed and removed successfully.</returns>
		public bool RemoveEntry(String memberName)
		{
			// The key is the XML member name used at insertion, not necessarily the member name.
			// An entry added with a different xmlMemberName can only be removed by that XML name.
			if (entries.Contains(memberName))
			{
				entries.Remove(memberName);
				return true;
			}
			else
			{
				return false;
			}
		}

		// Allows some serializers to store current object's context in the scheme.
		public object Context { get; internal set; }

		public XmlSerializationSchema Clone()
		{
			// The copy passes allowNullItems through explicitly, because the one-argument
			// constructor would reset it to false.
			XmlSerializationSchema schemaCopy = new XmlSerializationSchema(this.objectType, this.allowNullItems);
			schemaCopy.IsReference = this.IsReference;

			// Only the dictionaries are copied: both schemas share the same entry objects, so this
			// is a shallow clone. Context is not copied, and selfSerializable is recomputed from
			// the object type by the constructor.
			foreach (DictionaryEntry entry in entries)
				schemaCopy.entries.Add(entry.Key, entry.Value);

			foreach (DictionaryEntry entry in itemTypes)
				schemaCopy.itemTypes.Add(entry.Key, entry.Value);

			return schemaCopy;
		}

	}

	/// <summary>
	/// Defines which member should be serialized under which XML element or attribute
	/// </summary>
	public class XmlSerializationSchemaEntry
	{
		internal string memberName;
		internal string xmlMemberName;
		internal Type memberType;
		internal bool treatAsAttribute;
		internal bool serializeByContent;
		internal PropertyInfo basedOn;
		// The member is marked XmlSerializationType.Reference: the serializer writes it only as a reference
		internal bool referenceOnly;

		/// <summary>
		/// Creates a new <see cref="XmlSerializationSchemaEntry"/> instance.
		/// </summary>
		public XmlSerializationSchemaEntry(String memberName, Type memberType)
			: this(memberName, memberType, memberName, false, false, null)
		{
		}

		/// <summary>
		/// Creates a new <see cref="XmlSerializationSchemaEntry"/> instance.
		/// </summary>
		public XmlSerializationSchemaEntry(String memberName, Type memberType, String xmlMemberName)
			: this(memberName, memberType, xmlMemberName, false, false, null)
		{
		}

		/// <summary>
		/// Creates a new <see cref="XmlSerializationSchemaEntry"/> instance.
		/// </summary>
		public XmlSerializationSchemaEntry(String memberName, Type memberType, bool treatAsAttribute)
			: this(memberName, memberType, memberName, treatAsAttribute, false, null)
		{
		}

		/// <summary>
		/// Creates a new <see cref="XmlSerializationSchemaEntry"/> instance.
		/// </summary>
		public XmlSerializationSchemaEntry(String memberName, Type memberType, String xmlMemberName, bool treatAsAttribute)
			: this(memberName, memberType, xmlMemberName, treatAsAttribute, false, null)
		{
		}

		/// <summary>
		/// Creates a new <see cref="XmlSerializationSchemaEntry"/> instance.
		/// </summary>
		public XmlSerializationSchemaEntry(String memberName, Type memberType, String xmlMemberName, bool treatAsAttribute, bool serializeByContent)
			: this(memberName, memberType, xmlMemberName, treatAsAttribute, serializeByContent, null)
		{
		}

		public XmlSerializationSchemaEntry(String memberName, Type memberType, String xmlMemberName, bool treatAsAttribute, bool serializeByContent, PropertyInfo basedOn)
		{
			StringOp.AssertWhitespaceOrNull(memberName, "memberName");
			StringOp.AssertWhitespaceOrNull(xmlMemberName, "xmlMemberName");
			if (memberType == null) throw new ArgumentNullException("memberType");
			// Trim runs only after the checks above, which are expected to reject null names
			// before this dereference. A name such as " Power " is stored as "Power".
			this.memberName = memberName.Trim();
			this.xmlMemberName = xmlMemberName.Trim();
			this.memberType = memberType;
			this.treatAsAttribute = treatAsAttribute;
			this.serializeByContent = serializeByContent;
			this.basedOn = basedOn;
		}

		/// <summary>
		/// Name of the member to serialize.
		/// </summary>
		public string MemberName
		{
			get { return memberName; }
		}

		/// <summary>
		/// Name of the XML element into which the value of member will be serialized.
		/// </summary>
		public string XmlMemberName
		{
			get { return xmlMemberName; }
		}

		/// <summary>
		/// Member type.
		/// </summary>
		public Type MemberType
		{
			get { return memberType; }
		}

		/// <summary>
		/// Defines whether to treat XML element as an attribute or a child node.
		/// </summary>
		public bool TreatAsAttribute
		{
			get { return treatAsAttribute; }
		}

		/// <summary>
		/// Gets a value which specifies whether to serialize only those properties of the member object,
		/// whose types are declared in <see cref="Alnotor.DataCollection.Xml.XmlSerializationSchemaEntry.MemberType"/> property.
		/// </summary>
		/// <remarks>
		/// For example, there is an object of type <see cref="System.ArgumentException"/> and its entry has <see cref="Alnotor.DataCollection.Xml.XmlSerializationSchemaEntry.MemberType"/> set to <see cref="System.Exception"/>.
		/// The standard <see cref="System.Exception"/>'s properties will be serialized but not additional properties, such as ParameterName.</remarks>
		public bool SerializeByContent
		{
			get { return serializeByContent; }
		}

		/// <summary>
		/// This is the property the entry was built from, when one was supplied. It is null for
		/// every constructor except the six-argument one.
		/// </summary>
		public PropertyInfo BasedOn
		{
			get { return basedOn; }
		}
	}
}
