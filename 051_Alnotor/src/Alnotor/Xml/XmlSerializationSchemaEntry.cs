/*
 * Describes how one member maps to XML: member and XML names, member type, attribute placement,
 * suppressed string conversion, an optional backing PropertyInfo and a default value. Every
 * constructor funnels into the seven-argument one, which validates and trims the names. Values are
 * read and written through basedOn when it is set, and otherwise through a public property named
 * memberName looked up on the object's runtime type.
 */
namespace Alnotor.Xml {
    public class XmlSerializationSchemaEntry {
        internal string memberName;
        internal string xmlMemberName;
        internal System.Type memberType;
        internal bool treatAsAttribute;
        internal bool suppressStringConvertion;
        /// <summary>
        /// When set, GetValue and SetValue use this property directly and skip both the name lookup
        /// and the null check on obj.
        /// </summary>
        internal System.Reflection.PropertyInfo basedOn;
        internal object defaultValue;

        public XmlSerializationSchemaEntry(string memberName, System.Type memberType)
            : this(memberName, memberType, memberName, false, false, null, null) {
        }

        public XmlSerializationSchemaEntry(string memberName, System.Type memberType,
                string xmlMemberName)
            : this(memberName, memberType, xmlMemberName, false, false, null, null) {
        }

        public XmlSerializationSchemaEntry(string memberName, System.Type memberType,
                bool treatAsAttribute)
            : this(memberName, memberType, memberName, treatAsAttribute, false, null, null) {
        }

        public XmlSerializationSchemaEntry(string memberName, System.Type memberType,
                string xmlMemberName, bool treatAsAttribute, bool suppressStringConvertion)
            : this(memberName, memberType, xmlMemberName, treatAsAttribute,
                suppressStringConvertion, null, null) {
        }

        public XmlSerializationSchemaEntry(string memberName, System.Type memberType,
                string xmlMemberName, bool treatAsAttribute, bool suppressStringConvertion,
                System.Reflection.PropertyInfo basedOn)
            : this(memberName, memberType, xmlMemberName, treatAsAttribute, suppressStringConvertion,
                basedOn, null) {
            // Runs after the chained constructor has stored a null default, so an
            // XmlDefaultValueAttribute on the property overrides it. Without the attribute the
            // default stays null, and the seven-argument constructor never reads the attribute.
            if (basedOn != null) {
                XmlDefaultValueAttribute defValue =
                    System.Attribute.GetCustomAttribute(basedOn, typeof(XmlDefaultValueAttribute)) as XmlDefaultValueAttribute;
                if (defValue != null)
                    this.defaultValue = defValue.DefaultValue;
            }
        }

        public XmlSerializationSchemaEntry(string memberName, System.Type memberType,
                string xmlMemberName, bool treatAsAttribute, bool suppressStringConvertion,
                System.Reflection.PropertyInfo basedOn, object defaultValue) {
            // A name that is null, empty or only whitespace throws here, before trimming; "  Id "
            // passes and is stored as "Id".
            System.String_ExtensionMethods.AssertWhitespaceOrNull(memberName, "memberName");
            System.String_ExtensionMethods.AssertWhitespaceOrNull(xmlMemberName, "xmlMemberName");
            System.Object_ExtensionMethods.AssertNull(memberType, "memberType");

            this.memberName = memberName.Trim();
            this.xmlMemberName = xmlMemberName.Trim();
            this.memberType = memberType;
            this.treatAsAttribute = treatAsAttribute;
            this.suppressStringConvertion = suppressStringConvertion;
            this.basedOn = basedOn;
            this.defaultValue = defaultValue;
        }

        public string MemberName {
            get { return memberName; }
        }

        public string XmlMemberName {
            get { return xmlMemberName; }
        }

        public System.Type MemberType {
            get { return memberType; }
        }

        /// <summary>
        /// A member with suppressed string conversion is never reported as an attribute, whatever
        /// treatAsAttribute holds.
        /// </summary>
        public bool TreatAsAttribute {
            get { return treatAsAttribute && !suppressStringConvertion; }
        }
        public bool SuppressStringConvertion {
            get { return suppressStringConvertion; }
        }

        public System.Reflection.PropertyInfo BasedOn {
            get { return basedOn; }
        }

        public object DefaultValue {
            get { return defaultValue; }
        }

        public object GetValue(object obj) {
            if (basedOn != null)
                return basedOn.GetValue(obj, null);

            if (obj == null)
                throw new System.ArgumentNullException("obj");
            // The lookup uses the runtime type, so a property declared only on a subclass of
            // memberType is still found.
            System.Reflection.PropertyInfo prop = obj.GetType().GetProperty(memberName);
            if (prop == null)
                throw new System.MissingMemberException(obj.GetType().FullName, memberName);

            return prop.GetValue(obj, null);
        }

        public void SetValue(object obj, object value) {
            if (basedOn != null) {
                basedOn.SetValue(obj, value, null);
                return;
            }

            if (obj == null)
                throw new System.ArgumentNullException("obj");
            System.Reflection.PropertyInfo prop = obj.GetType().GetProperty(memberName);
            if (prop == null)
                throw new System.MissingMemberException(obj.GetType().FullName, memberName);

            prop.SetValue(obj, value, null);
        }

        /// <summary>
        /// Never throws for a missing property and ignores basedOn: a null obj, an unknown name and
        /// a property whose value is null all give null.
        /// </summary>
        public object TryGetValue(object obj) {
            if (obj == null)
                return null;

            System.Reflection.PropertyInfo prop = obj.GetType().GetProperty(memberName);
            if (prop == null)
                return null;

            return prop.GetValue(obj, null); ;
        }
    }
}
