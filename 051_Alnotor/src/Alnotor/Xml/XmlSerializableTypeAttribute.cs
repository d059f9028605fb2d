/*
 * Class-level attribute holding an XmlTypeSerializationType, which is SerializeInstance when the
 * parameterless constructor is used, plus a settable SuppressStringConvertion flag.
 */
using System;

namespace Alnotor.Xml {
    [AttributeUsage(AttributeTargets.Class)]
    public class XmlSerializableTypeAttribute : Attribute {
        XmlTypeSerializationType type;
        /// <summary>
        /// Stays false unless set through the named property.
        /// </summary>
        bool suppressStringConvertion;

        public XmlSerializableTypeAttribute()
            : this(XmlTypeSerializationType.SerializeInstance) { }

        public XmlSerializableTypeAttribute(XmlTypeSerializationType type) {
            this.type = type;
        }

        public XmlTypeSerializationType SerializationType {
            get { return type; }
        }

        public bool SuppressStringConvertion {
            get { return suppressStringConvertion; }
            set { suppressStringConvertion = value; }
        }
    }
}
