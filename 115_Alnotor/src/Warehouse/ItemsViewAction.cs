/*
 * Configures a visual step that lists document lines: welcome text, a display format, column
 * definitions, the name under which the chosen line is stored, and a tile count. A DocumentQuery
 * decides which lines are listed. Several Boolean properties are views onto that query rather than
 * fields of their own: the three Show flags read and write its DocumentLines string, and the two
 * storage filters add or remove placeholder entries in its Where list. The class serializes
 * itself: the private constructor reads attributes and nodes, and WriteXmlAttributes and
 * WriteXmlNodes write them, each after calling the base class.
 */
namespace Alnotor.Warehouse
{
    using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;

using System.Collections.Generic;
using System.Runtime.InteropServices;
using Alnotor;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse.Design;

    [ComVisible(false)]
    [MultiLang.ml_DisplayTypeName("BMG4WQ-829", "List view"), Alnotor.Warehouse.Design.Icon("Action - Просмотр позиций")]
    [MultiLang.ml_DisplayGroup("BMG4Wg-830", "Visual")]
    public class ItemsViewAction : VisualAction, IXmlSelfSerializable
    {
        /// <summary>
        /// Translated once at construction; a loaded welcomeText attribute replaces it.
        /// </summary>
        private string welcomeText = MultiLang.TR.Translate("AZA13w-22","Dialled:");
        private string viewItems = "";

        /// <summary>
        /// The query is the single store behind ShowBuffer, ShowDeclaredItems, ShowCurrentItems and
        /// the two storage filters. Replacing it, as the loading constructor does, changes what all
        /// five report.
        /// </summary>
        private DocumentQuery query = new DocumentQuery();
        private string format = "";

        private ItemsColumnCollection columns = new ItemsColumnCollection();

        private string selectedItem = "SelectedItem";

        /// <summary>
        /// Starts at 1. The TilesCount setter keeps it above zero, and the writer leaves the
        /// attribute out when it is 1.
        /// </summary>
        private int tilesCount = 1;

        public ItemsViewAction() : base()
        {

        }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string WelcomeText { get { return welcomeText; } set { welcomeText = value; } }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ViewItems { get { return viewItems; } set { viewItems = value; } }

        [XmlSerializable(XmlSerializationType.Node)]
        public DocumentQuery Query { get { return query; } }

        /// <summary>
        /// The three Show flags are one choice stored as a string: each getter compares
        /// DocumentLines with its enum name, and setting true writes that name. Setting false is
        /// ignored, so a flag is cleared only by setting another one true. Repaint makes the
        /// property grid redraw, so the other two flags update.
        /// </summary>
        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        [XmlSerializable(XmlSerializationType.Attribute)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool ShowBuffer { get { return query.DocumentLines == DocumentLines.Buffer.ToString(); } set { if (value) query.DocumentLines = DocumentLines.Buffer.ToString(); } }

        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        [XmlSerializable(XmlSerializationType.Attribute)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool ShowDeclaredItems
        {
            get
            {
                return query.DocumentLines ==
                    DocumentLines.Declared.ToString();
            }
            set { if (value) query.DocumentLines = DocumentLines.Declared.ToString(); }
        }

        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        [XmlSerializable(XmlSerializationType.Attribute)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool ShowCurrentItems { get { return query.DocumentLines == DocumentLines.Current.ToString(); } set { if (value) query.DocumentLines = DocumentLines.Current.ToString(); } }

        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        [XmlSerializable(XmlSerializationType.Attribute)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool FilterByFirstStorage
        {
            get
            {
                // The getter looks for the same "{FirstCellId}" value that the setter adds and
                // removes.
                foreach(FieldValue fv in query.Where)
                    if (fv.FieldName == "FirstCellId" && "{FirstCellId}".Equals(fv.Value))
                        return true;
                return false;
            }
            set
            {
                // Comparing with the current state first keeps a second placeholder from being
                // added when the filter is already on. It also makes turning the filter off a
                // no-op when it is already off.
                if (FilterByFirstStorage != value)
                {
                    if (value) query.Where.Add(new FieldValue("FirstCellId", "{FirstCellId}"));
                    else
                    {
                        foreach(FieldValue fv in query.Where)
                            if (fv.FieldName == "FirstCellId" && "{FirstCellId}".Equals(fv.Value))
                            {
                                // Returning right after Remove stops the foreach from continuing
                                // over the collection it just changed; only the first matching
                                // entry is removed.
                                query.Where.Remove(fv);
                                return;
                            }
                    }
                }
            }
        }

        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        [XmlSerializable(XmlSerializationType.Attribute)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public bool FilterBySecondStorage
        {
            get
            {
                // Same pairing as the first-storage filter: the getter matches the
                // "{SecondCellId}" value the setter writes.
                foreach (FieldValue fv in query.Where)
                    if (fv.FieldName == "SecondCellId" && "{SecondCellId}".Equals(fv.Value))
                        return true;
                return false;
            }
            set
            {
                // Same guard and single removal as the first-storage filter, keyed on
                // SecondCellId.
                if (FilterBySecondStorage != value)
                {
                    if (value) query.Where.Add(new FieldValue("SecondCellId", "{SecondCellId}"));
                    else
                    {
                        foreach (FieldValue fv in query.Where)
                            if (fv.FieldName == "SecondCellId" && "{SecondCellId}".Equals(fv.Value))
                            {
                                query.Where.Remove(fv);
                                return;
                            }
                    }
                }
            }
        }



        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string Format { get { return format; } set { format = value; } }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ItemsViewColumnsEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public ItemsColumnCollection Columns { get { return columns; } }

        [PropertyAccessor("Alnotor.Warehouse.Design.NamePropertyAccessor, Alnotor.ZalvaVik.Design")]
        public string SelectedItem { get { return selectedItem; } set { selectedItem = value; } }

        public int TilesCount
        {
            get
            {
                return tilesCount;
            }
            set
            {
                // Zero and negative values are dropped without notice and the previous count
                // stays, so this setter never takes the count below 1.
                if (value > 0)
                    tilesCount = value;
            }
        }

        // Конструктор для десериализации
        private ItemsViewAction(XmlSerializationSchema schema, XmlSerializationFormatter formater)
            : base(schema, formater)
        {
            // Чтение атрибутов
            format = formater.ReadAttribute(schema, "format", false);
            selectedItem = formater.ReadAttribute(schema, "selectedItem", false);
            // tilesCount is parsed only when the attribute is present and non-empty. Otherwise it
            // keeps its initializer value of 1, since field initializers run before the base
            // constructor call. This matches the writer, which omits the attribute for 1.
            string tilesCountXmlStr = formater.ReadAttribute(schema, "tilesCount", false);
            if (!string.IsNullOrEmpty(tilesCountXmlStr))
            {
                Int32.TryParse(tilesCountXmlStr, out tilesCount);
            }
            viewItems = formater.ReadAttribute(schema, "viewItems", false);
            welcomeText = formater.ReadAttribute(schema, "welcomeText", false);

            // Чтение вложенных узлов
            // Стандартный вызов окажется не совместимым с более старыми версиями
            // А так мы все же загрузим, когда сможем
            try
            {
                // The as cast yields null when the node holds some other type, and any exception
                // is swallowed; both cases fall through to the empty collection below.
                columns = formater.ReadNode(this, schema, "Columns", false) as ItemsColumnCollection;
            }
            catch { }
            if (columns == null)
                columns = new ItemsColumnCollection();
            
            // Query must be loaded before the Show and Filter properties are applied, because
            // their setters write into this query. Applied earlier, their effect would be lost
            // when this line replaces the query.
            query = formater.ReadNode(this, schema, "Query", false) as DocumentQuery;
            if (query == null) query = new DocumentQuery();

            // Convert.ToBoolean returns false for a null string, and these setters ignore false,
            // so a missing attribute leaves DocumentLines as loaded. If more than one flag is
            // true, the last one applied, ShowDeclaredItems, wins.
            ShowBuffer = System.Convert.ToBoolean(formater.ReadAttribute(schema, "showBuffer", false));
            ShowCurrentItems = System.Convert.ToBoolean(formater.ReadAttribute(schema, "showCurrentItems", false));
            ShowDeclaredItems = System.Convert.ToBoolean(formater.ReadAttribute(schema, "showDeclaredItems", false));

            string filterByFirstStorage = formater.ReadAttribute(schema, "filterByFirstStorage", false);
            // Filters are applied only when their attribute exists: "False" removes the
            // placeholder from the loaded Where list, and "True" adds it only if it is absent.
            if (filterByFirstStorage != null) FilterByFirstStorage = System.Convert.ToBoolean(filterByFirstStorage);

            string filterBySecondStorage = formater.ReadAttribute(schema, "filterBySecondStorage", false);
            if (filterBySecondStorage != null) FilterBySecondStorage = System.Convert.ToBoolean(filterBySecondStorage);
        }

        #region IXmlSelfSerializable Members
        /// <summary>
        /// Explicit interface entry point for writing; attributes are written before nested nodes.
        /// </summary>
        void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            WriteXmlAttributes(schema, formater);
            WriteXmlNodes(schema, formater);
        }

        protected override void WriteXmlAttributes(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            base.WriteXmlAttributes(schema, formater);

            formater.WriteAttribute(schema, "format", format, false);
            formater.WriteAttribute(schema, "selectedItem", selectedItem, false);
            // Only counts above 1 are written; 1 is the value the reader falls back to.
            if (tilesCount > 1)
                formater.WriteAttribute(schema, "tilesCount", tilesCount);
            formater.WriteAttribute(schema, "viewItems", viewItems, false);
            formater.WriteAttribute(schema, "welcomeText", welcomeText, false);
        }

        protected override void WriteXmlNodes(XmlSerializationSchema schema, XmlSerializationFormatter formater)
        {
            // The base class writes its own nodes first; Columns and Query follow under the same
            // names the reading constructor looks for.
            base.WriteXmlNodes(schema, formater);

            formater.WriteNode(schema, "Columns", columns, false);
            formater.WriteNode(schema, "Query", query, false);

        }
        #endregion
    }
}
