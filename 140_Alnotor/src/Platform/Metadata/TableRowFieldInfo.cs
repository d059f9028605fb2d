/*
 * Extends the indexed field descriptor with a PrimaryKey flag. The flag is read from XML under a
 * current or legacy name and written back as an attribute. Create builds a row field from any
 * indexed field by copying its settings.
 */
#region Using Directives

using System;

using Alnotor.Warehouse;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;

#endregion

namespace Alnotor.Platform.Metadata
{
    public class TableRowFieldInfo : IndexedFieldInfo,ICanBePrimaryKey
    {
        public TableRowFieldInfo()
            : base()
        {
        }

        public TableRowFieldInfo(string name, FieldTypeCode fieldType)
            : base(name, fieldType)
        {
        }

        /// <summary>Gets or sets whether the field is part of the primary key</summary>
        public bool PrimaryKey { get; set; }

        /// <summary>
        /// "issqlkeyindex" is a legacy name for primaryKey. A value other than "true" or "false"
        /// throws, and the base XML constructor catches it.
        /// </summary>
        protected override void ReadValue(string name, string value)
        {
            base.ReadValue(name, value);          
            switch (name.ToLower())
            {
                case "issqlkeyindex":
                case "primarykey":
                    PrimaryKey = Boolean.Parse(value);
                    break;                    
            }
        }

        /// <summary>
        /// PrimaryKey is copied only when the source implements ICanBePrimaryKey; otherwise it is
        /// false. IsStandard and ReadOnly are not copied, so the result has false for both.
        /// </summary>
        public static TableRowFieldInfo Create(IndexedFieldInfo field)
        {
            TableRowFieldInfo res = new TableRowFieldInfo(field.FieldName, field.FieldType);
            ICanBePrimaryKey pk = field as ICanBePrimaryKey;
            var pkIndex = pk != null && pk.PrimaryKey;
            res.PrimaryKey = pkIndex;
            res.Indexed = field.Indexed;
            res.FullTextSearch = field.FullTextSearch;
            res.ValueTemplate = field.ValueTemplate;
            res.OneTimeTemplateExecution = field.OneTimeTemplateExecution;
            res.Comment = field.Comment;
            res.Alias = field.Alias;
            res.DirName = field.DirName;
            return res;
        }

        public TableRowFieldInfo(XmlSerializationSchema schema, XmlSerializationFormatter formater)
            : base(schema, formater)
        {
        }

        /// <summary>
        /// Appends primaryKey after the base and indexed attributes, under its current name only.
        /// </summary>
        protected override void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            base.WriteObjectData(schema, formater);
            formater.WriteAttribute(schema, "primaryKey", PrimaryKey, false);
        }
    }
    
    public class TableRowFieldInfoCollection : FieldInfoCollection<TableRowFieldInfo>
    {
        public TableRowFieldInfoCollection()
            : base()
        {
        }

        public TableRowFieldInfoCollection(XmlSerializationSchema schema, XmlSerializationFormatter formater)
            : base(schema, formater)
        {
        }
    }
}
