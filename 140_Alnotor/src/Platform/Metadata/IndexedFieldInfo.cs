/*
 * Adds two flags to a field descriptor, Indexed and FullTextSearch. They are read from XML
 * attributes, under both current and legacy names, and written back as attributes. Reading extends
 * the base ReadValue and writing extends the base WriteObjectData, so the inherited keys are
 * always handled first.
 */
#region Using Directives

using System;

using Alnotor.Warehouse;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;

#endregion

namespace Alnotor.Platform.Metadata
{
    public class IndexedFieldInfo : FieldInfo, IIndexedFieldInfo
    {
        public IndexedFieldInfo()
            : base()
        {
        }

        public IndexedFieldInfo(string name, FieldTypeCode fieldType)
            : base(name, fieldType)
        {
        }

        /// <summary>
        /// Field initializers run before the base constructor, so this default is already set when
        /// the base XML constructor calls ReadValue, and the value it parses is kept.
        /// </summary>
        bool _indexed = false;

        /// <summary>
        /// Возвращает или задает признак того, что поле проиндексировано
        /// </summary>
        public bool Indexed
        {
            get
            {
                return _indexed;
            }
            set
            {
                _indexed = value;
            }
        }

        bool _fullTextSearch = false;

        public bool FullTextSearch
        {
            get
            {
                return _fullTextSearch;
            }
            set
            {
                _fullTextSearch = value;
            }
        }

        public IndexedFieldInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater)
            : base(schema, formater)
        {
        }

        /// <summary>
        /// "issqlindex" and "issqlsubstringindex" are legacy names for the same two flags.
        /// Boolean.Parse accepts only "true" or "false" in any case and throws otherwise. The base
        /// XML constructor catches that throw and the flag keeps its default.
        /// </summary>
        protected override void ReadValue(string name, string value)
        {
            base.ReadValue(name, value);
            switch(name.ToLower())
            {
                case "issqlindex":
                case "indexed":
                    _indexed = Boolean.Parse(value);
                    break;
                case "issqlsubstringindex":
                case "fulltextsearch":
                    _fullTextSearch = Boolean.Parse(value);
                    break;
            }
        }

        /// <summary>
        /// Writes only the current names, so a field read from legacy keys is saved under "indexed"
        /// and "fullTextSearch".
        /// </summary>
        protected override void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            base.WriteObjectData(schema, formater);
            formater.WriteAttribute(schema, "indexed", Indexed, false);
            formater.WriteAttribute(schema, "fullTextSearch", FullTextSearch, false);
        }
    }
}
