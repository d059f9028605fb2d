/*
 * Holds the settings for Excel/CSV exchange on the server: import rules for items, cells, a
 * skipped first line and completed documents; the folders toward and from the terminals plus a
 * templates folder; the converter type with its CSV separator and check line; and the handler
 * named for the document-finished event. It takes no part in invoking. Its start, stop and licence
 * checks are empty, Initialized is always true, and its action queries answer empty text and a
 * null type.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Alnotor.Warehouse;
using MultiLang;

namespace Alnotor.Connectivity.ExcelCsv
{
    [ComVisible(false)]
    [ml_DisplayTypeName("BLL-TQ-692", "Excel/CSV exchange on the server")]
    [Warehouse.Design.Designer("Alnotor.Warehouse.Design.ConnectorTypicalDesigner, Alnotor.ZalvaVik.Design")]
    public class ExcelCsvConnector : IPlugin, IConnectivityBase, IEventsProcessor
    {
        [Browsable(false)]
        [ml_DisplayName("BLL-Rw-683", "Overwrite an existing item")]
        [ml_Description("BLL-Rw-684", "Indicates whether an existing item is being overwritten during import.")]
        public bool OverwriteExistingProducts { get; set; } = true;

        [Browsable(false)]
        [ml_DisplayName("BLL-Rw-685", "Overwrite existing cells")]
        [ml_Description("BLL-Rw-686", "Indicates whether existing cells are overwritten during import.")]
        public bool OverwriteExistingCells { get; set; } = true;

        /// <summary>
        /// False by default, so the first line is read as data unless this is set.
        /// </summary>
        private bool notReadFirstString = false;
        [Browsable(false)]
        [ml_DisplayName("BLL-Rw-687", "Skip the first line")]
        [ml_Description("BLL-Rw-688", "Indicates that the first line of data in the file is skipped during import.")]
        public bool NotReadFirstString { get { return this.notReadFirstString; } set { this.notReadFirstString = value; } }

        /// <summary>
        /// False by default, so completed documents are not protected from deletion unless this is
        /// set.
        /// </summary>
        private bool notDeleteCompletedDocuments = false;
        [Browsable(false)]
        [ml_DisplayName("BLL-Rw-689", "Do not delete completed documents")]
        [ml_Description("BLL-Rw-690", "Indicates that the deletion of completed documents is prohibited during import.")]
        public bool NotDeleteCompletedDocuments
        {
            get
            { return this.notDeleteCompletedDocuments; }
            set { notDeleteCompletedDocuments = value; }
        }

        private string toTerminalFolder;
        /// <summary>
        /// Unlike the import options above, the two folder paths carry no Browsable(false), so a
        /// property grid lists them. Both start null and are stored without checks.
        /// </summary>
        public string ToTerminalFolder { get { return this.toTerminalFolder; } set { this.toTerminalFolder = value; } }
        private string fromTerminalFolder;
        public string FromTerminalFolder { get { return this.fromTerminalFolder; } set { this.fromTerminalFolder = value; } }

        private string templatesFolder;
        [Browsable(false)]
        public string TemplatesFolder { get { return this.templatesFolder; } set { this.templatesFolder = value; } }

        /// <summary>
        /// Csv unless changed. The separator and the check line are kept whichever converter is
        /// chosen.
        /// </summary>
        private ConverterType converterType = ConverterType.Csv;
        [Browsable(false)]
        public ConverterType ConverterType { get { return converterType; } set { this.converterType = value; } }

        private char csvSeparator = ';';
        [Browsable(false)]
        public char CsvSeparator { get { return csvSeparator; } set { this.csvSeparator = value; } }

        private string csvCheckLine = "";
        [Browsable(false)]
        public string CsvCheckLine { get { return csvCheckLine; } set { this.csvCheckLine = value; } }

        [ml_Description("BLL-Dw-671", "ID.")]
        public string Id { get; set; }
        /// <summary>
        /// Hidden from the property grid; false until set.
        /// </summary>
        [Browsable(false)]
        public bool Enabled { get; set; }
        public string GetDisplayTextForAction(Warehouse.InvokeMethodAction action)
        {
            return "";
        }
        public Type GetResultType(Warehouse.InvokeMethodAction action)
        {
            return null;
        }
        // 082's IConnector/IConnectivityBase members: a settings entry has nothing to start, and a call to it returns nothing.
        void IConnectivityBase.Initialize() { }
        bool IConnectivityBase.Initialized { get { return true; } }
        void IConnectivityBase.CheckLicenseLimitations(System.Collections.Generic.List<Alnotor.Licensing.LicenseExternalSystem> supportedSystems) { }
        void IPlugin.Deinitialize() { }

        [ml_Category("BLL9DA-592", "Document Event Handlers")]
        [ml_DisplayName("BLL9DA-598", "The document is completed")]
        [EventHandlerProperty(EventType.DocumentFinished, true)]
        public string DocumentFinishedHandler { get; set; } = TR.Translate("BLL-Rw-691", "ExportDocument");
    }
}
