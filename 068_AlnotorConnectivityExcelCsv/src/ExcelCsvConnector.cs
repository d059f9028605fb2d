/*
 * Holds the configuration of an IConnector that works with Excel or CSV data: terminal exchange
 * folders, a templates folder, a connection string, the converter type, CSV separator and check
 * line, plus id, enabled flag and timeout settings. Every member is a plain get/set backed by a
 * field, with no validation or cross-checks. The two action methods return fixed values whatever
 * action they receive.
 */
using System;
using Alnotor.ComConnector;
using Alnotor.Warehouse;
using System.ComponentModel;
using System.Drawing.Design;

namespace Alnotor.Connectivity.ExcelCsv
{
    /// <summary>
    /// An unset converterType field holds the zero value, Excel.
    /// </summary>
    public enum ConverterType { Excel, Csv }

    public class ExcelCsvConnector : IConnector
    {
        private string toTerminalFolder;
        private string fromTerminalFolder;
        private string templatesFolder;
        private string connectionString;
        private ConverterType converterType;
        char csvSeparator = ';';
        string  csvCheckLine = "";

        private string id; // Идентификатор.

        /// <summary>
        /// Returns null for every action, including a null one.
        /// </summary>
        public System.Type GetResultType(InvokeMethodAction action)
        {
            return null;
        }

        /// <summary>
        /// Returns an empty string for every action.
        /// </summary>
        public string GetDisplayTextForAction(InvokeMethodAction action)
        {
            return "";
        }



        /// <summary>
        /// Browsable(false) keeps this property out of property-grid editors, like CsvCheckLine
        /// below.
        /// </summary>
        [Browsable(false)]
        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }

        private bool enabled;

        int timeout = 0;
        /// <summary>
        /// default gives the enum's zero-valued member until TimeoutBehavaior is set.
        /// </summary>
        private TimeoutBehavaior timeoutBehavaior = default(TimeoutBehavaior);

        [Description("Идентификатор.")]
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        /// Exposed as a string for the designer editor and converter; the setter parses
        /// case-insensitively, so "x" matching no member throws ArgumentException and null throws
        /// ArgumentNullException.
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.TimeoutBehavaiorTypeConverter, Alnotor.ZalvaVik.Design")]
        [Editor("Alnotor.Warehouse.Design.TimeoutBehavaiorTypeEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string TimeoutBehavaior
        {
            get
            {
                return this.timeoutBehavaior.ToString();
            }
            set
            {
                this.timeoutBehavaior = (TimeoutBehavaior)Enum.Parse(typeof(TimeoutBehavaior), value, true);
            }
        }

        /// <summary>
        /// No range check is made, so negative values are stored as given.
        /// </summary>
        [Description("Тайм-аут в миллисекундах, 0 - тайм-аут не используется")]
        public int Timeout
        {
            get
            {
                return timeout;
            }
            set
            {
                timeout = value;
            }
        }
        public ExcelCsvConnector()
        {

        }

        public string ToTerminalFolder
        {
            get { return toTerminalFolder; }
            set { toTerminalFolder = value; }
        }

        public string FromTerminalFolder
        {
            get { return fromTerminalFolder; }
            set { fromTerminalFolder = value; }
        }

        public string TemplatesFolder
        {
            get { return templatesFolder; }
            set { templatesFolder = value; }
        }

        public string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        /// <summary>
        /// The property shares its name with its enum type, which C# allows.
        /// </summary>
        public ConverterType ConverterType
        {
            get { return converterType; }
            set { converterType = value; }
        }

        public char CsvSeparator
        {
            get { return csvSeparator; }
            set { csvSeparator = value; }
        }

        [Browsable(false)]
        public string CsvCheckLine
        {
            get { return csvCheckLine; }
            set { csvCheckLine = value; }
        }

    }
}
