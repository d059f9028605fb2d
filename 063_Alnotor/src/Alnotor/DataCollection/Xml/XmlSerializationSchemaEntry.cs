/*
 * Describes one member in an XML serialization schema: its CLR member name, XML name and type,
 * whether it is written as an attribute or serialized by content, and an optional PropertyInfo.
 * Each shorter constructor forwards to the full one, defaulting the XML name to the member name,
 * both flags to false and the property to null. The fields are internal, so other code in the
 * assembly, such as the helper that checks treatAsAttribute, reads them directly.
 */
namespace Alnotor.DataCollection.Xml
{
	using System;
	using System.Reflection;

	public class XmlSerializationSchemaEntry
	{
		internal string   memberName;
		internal string   xmlMemberName;
		internal Type     memberType;
		internal bool     treatAsAttribute;
		internal bool     serializeByContent;
		internal PropertyInfo basedOn;

		public XmlSerializationSchemaEntry(string memberName, Type memberType)
        :this(memberName, memberType, memberName, false, false, null)
        {
        }

		public XmlSerializationSchemaEntry(string memberName, Type memberType, string xmlMemberName)
        :this(memberName, memberType, xmlMemberName, false, false, null)
        {
        }

		public XmlSerializationSchemaEntry(string memberName, Type memberType, bool treatAsAttribute)
        :this(memberName, memberType, memberName, treatAsAttribute, false, null)
        {
        }

		public XmlSerializationSchemaEntry(string memberName, Type memberType, string xmlMemberName, bool treatAsAttribute)
        :this(memberName, memberType, xmlMemberName, treatAsAttribute, false, null)
        {
        }

		public XmlSerializationSchemaEntry(string memberName, Type memberType, string xmlMemberName, bool treatAsAttribute, bool serializeByContent)
        :this(memberName, memberType, xmlMemberName, treatAsAttribute, serializeByContent, null)
        {
        }

        public XmlSerializationSchemaEntry(string memberName, Type memberType, string xmlMemberName, bool treatAsAttribute, bool serializeByContent, PropertyInfo basedOn)
		{
			// Both names must be non-null and hold a non-whitespace character, else an exception
			// is thrown; they are then trimmed, so " Title " is stored as "Title".
			StringOp.AssertWhitespaceOrNull(memberName, "memberName");
			StringOp.AssertWhitespaceOrNull(xmlMemberName, "xmlMemberName");

			if (memberType == null)
				throw new ArgumentNullException("memberType");

			this.memberName = memberName.Trim();
			this.xmlMemberName = xmlMemberName.Trim();
			this.memberType = memberType;
            this.treatAsAttribute = treatAsAttribute;
			this.serializeByContent = serializeByContent;
			this.basedOn = basedOn;
		}

		public string MemberName
		{ get { return memberName; } }

		public string XmlMemberName
		{ get { return xmlMemberName; } }

		public Type MemberType
		{ get { return memberType; } }

		public bool TreatAsAttribute
		{ get { return treatAsAttribute; } }

		public bool SerializeByContent
		{ get { return serializeByContent; } }

		public PropertyInfo BasedOn
		{ get { return basedOn; } }
	}
}
