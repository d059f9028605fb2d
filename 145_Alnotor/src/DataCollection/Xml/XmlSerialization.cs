using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using TD2 = Alnotor.DataCollection;
#if !FrameworkPrevious
#endif

namespace Alnotor.DataCollection.Xml
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Event)]
    public class XmlSerializableAttribute : Attribute
    {
        private XmlSerializationType type;

        public XmlSerializableAttribute() : this(XmlSerializationType.Default) { }

        public XmlSerializableAttribute(XmlSerializationType type)
        {
            this.type = type;
        }

        public XmlSerializationType SerializationType
        {
            get { return type; }
        }
    }

    internal class XmlSerializationBag
    {
        public object root;
        public XmlReader reader;
        public XmlWriter writer;
        public Stream underlyingStream;
        public ISerializationHelper helper;
        public object context;
        public IDictionary<string, object> contextParams;
        public IDictionary<object, object> referenceLookup;
        public PartialDictionary<object, uint> index;
        public long partialOffset;

        internal int nodeDepth;
        internal bool currentElementIsEmpty;

        public XmlSerializationBag(object root, XmlReader reader, XmlWriter writer, ISerializationHelper helper) : this(root, reader, writer, helper, (IDictionary<string, object>)null) { }

        public Hashtable schemaLookup = new Hashtable();

        public XmlSerializationBag(object root, XmlReader reader, XmlWriter writer, ISerializationHelper helper, IDictionary<string, object> contextParams)
        {
            this.root = root;
            this.reader = reader;
            this.writer = writer;
            this.helper = helper;
            this.contextParams = contextParams;
            referenceLookup = new PartialDictionary<object, object>(new OnlyReferenceEqualityComparer<object>());
            if (this.helper == null)
                this.helper = new DefaultHelper();
        }

        public XmlSerializationBag(object root, XmlReader reader, XmlWriter writer, ISerializationHelper helper, object context)
            : this(root, reader, writer, helper)
        {
            this.context = context;
        }

        public XmlSerializationBag(object root, XmlReader reader, XmlWriter writer, ISerializationHelper helper, object context, IDictionary<string, object> contextParams) : this(root, reader, writer, helper)
        {
            this.context = context;
            this.contextParams = contextParams;
        }
    }

    public class XmlSerializationEntry
    {
        internal object value;
        internal XmlSerializationSchemaEntry schemaEntry;

        public XmlSerializationEntry(XmlSerializationSchemaEntry schemaEntry, object value)
        {
            if (schemaEntry == null)
                throw new ArgumentNullException("schemaEntry");
            this.schemaEntry = schemaEntry;
            this.value = value;
        }

        public object Value { get { return value; } }
        public XmlSerializationSchemaEntry SchemaEntry { get { return schemaEntry; } }        
    }
}
