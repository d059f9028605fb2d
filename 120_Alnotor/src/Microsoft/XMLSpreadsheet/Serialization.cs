/*
 * Plain classes shaped like the elements of an XML Spreadsheet document; the Alnotor.Xml
 * serializer fills them, and the workbook reader turns them into WPF tables. Collection properties
 * are created with the object and have only getters, so readers iterate Rows, Cells and Borders
 * without null checks.
 */
using System.Collections.Generic;
using Alnotor.Xml;

namespace Microsoft.XMLSpreadsheet
{
    public class Cell
    {
        public string StyleID { get; set; }

        public CellData Data { get; set; }

        /// <summary>
        /// The table builder reads this as a 1-based column number, with 0 meaning unset, in which
        /// case the cell follows the previous one.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Counts the extra columns or rows the cell covers beyond its own; the table builder turns
        /// each value into a span of value plus one.
        /// </summary>
        public int MergeAcross { get; set; }

        public int MergeDown { get; set; }
    }

    public class CellData
    {
        public CellDataType Type { get; set; }

        [XmlSerializable(XmlSerializationType.TextContent)]
        public string Value { get; set; }
    }

    public class NumberFormat
    {
        public string Format { get; set; }
    }

    public class Row
    {
        private List<Cell> cells = new List<Cell>();

        public double Height { get; set; }

        public double AutoFitHeight { get; set; }

        [XmlSerializable(XmlSerializationType.EmbeddedList)]
        public List<Cell> Cells
        {
            get { return this.cells; }
        }
    }

    public class Style
    {
        private List<Border> borders = new List<Border>();

        public string ID { get; set; }

        public string Name { get; set; }

        public Alignment Alignment { get; set; }

        public List<Border> Borders
        {
            get { return this.borders; }
        }

        public Font Font { get; set; }

        public NumberFormat NumberFormat { get; set; }
    }

    /// <summary>
    /// Styles are looked up by ID. As with any KeyedCollection, adding a second style whose ID is
    /// already present throws ArgumentException.
    /// </summary>
    public class StyleCollection : System.Collections.ObjectModel.KeyedCollection<string, Style>
    {
        protected override string GetKeyForItem(Style item)
        {
            return item.ID;
        }
    }

    public class Font
    {
        public string FontName { get; set; }

        public int CharSet { get; set; }

        public string Family { get; set; }

        public double Size { get; set; }
    }

    public class Worksheet
    {
        public Worksheet()
        { }
        public string Name { get; set; }

        public Table Table { get; set; }
    }

    public class Table
    {
        private List<Row> rows = new List<Row>();

        public string StyleID { get; set; }

        /// <summary>
        /// The table builder uses this as the column count for every row and as the divisor for
        /// column width.
        /// </summary>
        public int ExpandedColumnCount { get; set; }

        public int ExpandedRowCount { get; set; }

        public double DefaultColumnWidth { get; set; }

        public double DefaultRowHeight { get; set; }

        [XmlSerializable(XmlSerializationType.EmbeddedList)]
        public List<Row> Rows
        {
            get { return this.rows; }
        }
    }
}
