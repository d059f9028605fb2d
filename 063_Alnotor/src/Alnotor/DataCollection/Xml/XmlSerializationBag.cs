/*
 * Gathers the objects and tables that XML reading and writing code passes around: the root object,
 * the reader, the writer, a stream, a reference table, a helper, a schema table, an index and an
 * offset.
 */
using System.IO;
using System.Xml;
using System.Collections;

namespace Alnotor.DataCollection.Xml
{
    internal class XmlSerializationBag
    {
        public object root;
        public XmlReader reader;
        public XmlWriter writer;
        public Stream underlyingStream;
        public Hashtable referenceLookup = new Hashtable();
        public ISerializationHelper helper;
        public Hashtable schemaLookup;
        public Hashtable index;
        public long partialOffset;

        public XmlSerializationBag(object root, XmlReader reader, XmlWriter writer, ISerializationHelper helper)
        {
            this.root = root;
            this.reader = reader;
            this.writer = writer;

            // A caller-supplied helper gets its own fresh schema table. When no helper is given,
            // every such bag shares the one static default helper and the one static schema table.
            if (helper != null)
            {
                this.helper = helper;
                this.schemaLookup = new Hashtable();
            }
            else
            {
                this.helper = defaultHelper;
                this.schemaLookup = schemaLookupStatic;
            }
        }

        static DefaultHelper defaultHelper = new DefaultHelper();
        static Hashtable schemaLookupStatic = new Hashtable();
    }
}
