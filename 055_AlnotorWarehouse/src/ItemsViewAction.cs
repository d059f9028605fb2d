/*
 * Defines a visual action that lists document items selected by a DocumentQuery, with columns,
 * format, selected item and tile count, and reads and writes itself through the XML formatter. The
 * Show* properties are views of the query's single DocumentLines value, so at most one reads true.
 * The FilterBy* properties add or remove a Where condition that matches a cell id field against
 * its session template. The private constructor restores state from attributes and child nodes,
 * and WriteObjectData writes attributes and then nodes, each after the base class.
 */
namespace Alnotor.Warehouse
{
    using System;
    using Alnotor.DataCollection.Xml;

    public class ItemsViewAction : VisualAction, IXmlSelfSerializable
    {
        #region Fields

        private string welcomeText = "Набрано:";

        private string viewItems = "";

        /// <summary>
        /// Replaced during XML reading; the Show* and FilterBy* properties act on whichever
        /// instance is current.
        /// </summary>
        private DocumentQuery query = new DocumentQuery();

        private string format = "";

        private ItemsColumnCollection columns = new ItemsColumnCollection();

        private string selectedItem = "";

        /// <summary>
        /// The setter ignores values below 1, but the XML constructor writes this field directly.
        /// </summary>
        private int tilesCount = 1;

        #endregion

        #region Constructors

        public ItemsViewAction()
        {
        }

        #endregion

        #region Properties

        public string WelcomeText
        {
            get
            {
                return this.welcomeText;
            }
            set
            {
                this.welcomeText = value;
            }
        }

        public string ViewItems
        {
            get
            {
                return this.viewItems;
            }

            set
            {
                this.viewItems = value;
            }
        }

        /// <summary>
        /// Serialized as a child node; since it has no setter, the XML constructor assigns the
        /// field directly.
        /// </summary>
        [XmlSerializable(XmlSerializationType.Child)]
        public DocumentQuery Query
        {
            get
            {
                return query;
            }
        }

        public bool ShowBuffer
        {
            get
            {
                return query.DocumentLines == DocumentLines.Buffer;
            }

            // Setting false leaves DocumentLines as it is; only true switches the query to Buffer.
            // The same holds for the other Show* setters.
            set
            {
                if (value)
                    query.DocumentLines = DocumentLines.Buffer;
            }
        }

        public bool ShowDeclaredItems
        {
            get
            {
                return query.DocumentLines == DocumentLines.Declared;
            }

            set
            {
                if (value)
                    query.DocumentLines = DocumentLines.Declared;
            }
        }

        public bool ShowCurrentItems
        {
            get
            {
                return query.DocumentLines == DocumentLines.Current;
            }

            set
            {
                if (value) query.DocumentLines = DocumentLines.Current;
            }
        }

        public bool FilterByFirstStorage
        {
            get
            {
                // True only when Where holds a FirstCellId entry whose value is exactly
                // "{FirstCellId}"; entries with other values do not count.
                foreach (FieldValue fv in query.Where)
                {
                    if (fv.FieldName == "FirstCellId" && "{FirstCellId}".Equals(fv.Value))
                    {
                        return true;
                    }
                }
                return false;
            }

            set
            {
                // Prevents adding a second condition or removing one that is not there.
                if (FilterByFirstStorage == value) return;

                if (value)
                {
                    query.Where.Add(new FieldValue("FirstCellId", "{FirstCellId}"));
                    return;
                }
                
                // Removes the first matching condition and returns at once, so the foreach never
                // resumes over the changed collection.
                foreach (FieldValue fv in query.Where)
                {
                    if (fv.FieldName == "FirstCellId" && "{FirstCellId}".Equals(fv.Value))
                    {
                        query.Where.Remove(fv);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Same as FilterByFirstStorage, for SecondCellId and "{SecondCellId}".
        /// </summary>
        public bool FilterBySecondStorage
        {
            get
            {
                foreach (FieldValue fv in query.Where)
                {
                    if (fv.FieldName == "SecondCellId" && "{SecondCellId}".Equals(fv.Value))
                    {
                        return true;
                    }
                }
                return false;
            }

            set
            {
                if (FilterBySecondStorage == value) return;

                if (value)
                {
                    query.Where.Add(new FieldValue("SecondCellId", "{SecondCellId}"));
                    return;
                }
                
                foreach (FieldValue fv in query.Where)
                {
                    if (fv.FieldName == "SecondCellId" && "{SecondCellId}".Equals(fv.Value))
                    {
                        query.Where.Remove(fv);
                        return;
                    }
                }
            }
        }

        public string Format
        {
            get
            {
                return format;
            }

            set
            {
                format = value;
            }
        }

        public ItemsColumnCollection Columns
        {
            get
            {
                return columns;
            }
        }

        public string SelectedItem
        {
            get
            {
                return selectedItem;
            }

            set
            {
                selectedItem = value;
            }
        }

        /// <summary>
        /// Specifies number of tiles to show items grid in
        /// </summary>
        public int TilesCount
        {
            get
            {
                return tilesCount;
            }
            set
            {
                // Values below 1 are ignored and the previous count stays.
                if(value > 0)
                    tilesCount = value;
            }
        }

        #endregion

        /// <summary>
        /// Called by the XML formatter to rebuild an instance; field initializers have already run,
        /// so unread values keep their defaults.
        /// </summary>
        private ItemsViewAction(XmlSerializationSchema schema, XmlSerializationFormatter formater)
            : base(schema, formater)
        {
            format = formater.ReadAttribute(schema, "format", false);

            selectedItem = formater.ReadAttribute(schema, "selectedItem", false);

            string tilesCountStr = formater.ReadAttribute(schema, "tilesCount", false);
            // TryParse bypasses the setter's check; text that is not a number sets 0.
            if (!String.IsNullOrEmpty(tilesCountStr))
                Int32.TryParse(tilesCountStr, out tilesCount);

            viewItems = formater.ReadAttribute(schema, "viewItems", false);

            welcomeText = formater.ReadAttribute(schema, "welcomeText", false);
            try
            {
                // Any exception while reading Columns is swallowed. A missing or wrongly typed
                // node leaves null, which is replaced just below by an empty collection.
                columns = formater.ReadNode(this, schema, "Columns", false) as ItemsColumnCollection;
            }
            catch
            {
            }

            if (columns == null)
            {
                columns = new ItemsColumnCollection();
            }

            // Query must be restored before the Show* and FilterBy* attributes are applied,
            // because they write into it.
            query = formater.ReadNode(this, schema, "Query", false) as DocumentQuery;
            if (query == null)
            {
                query = new DocumentQuery();
            }

            // Convert.ToBoolean gives false for a missing attribute, and false never changes
            // DocumentLines, so the Query node's value stays. If several are true, the last one
            // applied, ShowDeclaredItems, wins.
            ShowBuffer = Convert.ToBoolean(formater.ReadAttribute(schema, "showBuffer", false));
            ShowCurrentItems = Convert.ToBoolean(formater.ReadAttribute(schema, "showCurrentItems", false));
            ShowDeclaredItems = Convert.ToBoolean(formater.ReadAttribute(schema, "showDeclaredItems", false));
            var filterByFirstStorage = formater.ReadAttribute(schema, "filterByFirstStorage", false);
            // Applied only when present, so a missing attribute keeps whatever the Query node's
            // Where already holds.
            if (filterByFirstStorage != null)
                FilterByFirstStorage = Convert.ToBoolean(filterByFirstStorage);
            var filterBySecondStorage = formater.ReadAttribute(schema, "filterBySecondStorage", false);
            if (filterBySecondStorage != null)
                FilterBySecondStorage = Convert.ToBoolean(filterBySecondStorage);
        }

        #region IXmlSelfSerializable Members

        void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // Attributes are written first, then child nodes.
            this.WriteXmlAttributes(schema, formater);
            this.WriteXmlNodes(schema, formater);
        }

        protected override void WriteXmlAttributes(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            base.WriteXmlAttributes(schema, formater);

            formater.WriteAttribute(schema, "format", format, false);

            formater.WriteAttribute(schema, "selectedItem", selectedItem, false);

            // Written only above 1, so reading back with the attribute missing keeps the default
            // of 1.
            if( tilesCount > 1 )
                formater.WriteAttribute(schema, "tilesCount", tilesCount);

            formater.WriteAttribute(schema, "viewItems", viewItems, false);

            formater.WriteAttribute(schema, "welcomeText", welcomeText, false);
        }

        protected override void WriteXmlNodes(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            base.WriteXmlNodes(schema, formater);

            // Show* and FilterBy* are not written as attributes; their state is carried inside the
            // Query node.
            formater.WriteNode(schema, "Columns", columns, false);
            formater.WriteNode(schema, "Query", query, false);
        }

        #endregion
    }
}
