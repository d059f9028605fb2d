/*
 * Bundles the inputs for one print request into a single object: printer name, page XML, data
 * field names with their values, copy count, raw printer settings, label type, a list of object
 * arrays and a ManualResetEvent. Exception and Result are separate slots that the constructor
 * leaves unset.
 */
namespace Alnotor.ZalvaVik.Printing
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    public class DataForPrint
    {
        public string PrinterName { get; set; }
        public string PageXml { get; set; }
        public string[] DataFieldNames { get; set; }
        public object[] Data { get; set; }
        public int Copies { get; set; }
        public byte[] PrinterSetting { get; set; }
        public System.LabelTypes LabelType { get; set; }
        public List<object[]> multiPrintData { get; set; }
        public ManualResetEvent ThreadReadyEvent { get; set; }
        /// <summary>
        /// The constructor never assigns this, so it stays null until set.
        /// </summary>
        public Exception Exception { get; set; }
        /// <summary>
        /// The constructor never assigns this, so it starts as false.
        /// </summary>
        public bool Result { get; set; }

		/// <summary>
		/// Copies every argument straight into its property.
		/// </summary>
		public DataForPrint( string printerName, string pageXml, string[] dataFieldNames, object[] data, 
                             int copies,      byte[] printerSetting, System.LabelTypes labelType, 
                             List<object[]> multiPrintData, ManualResetEvent threadReadyEvent)
		{
			this.PrinterName     = printerName;
			this.PageXml         = pageXml;
			this.DataFieldNames  = dataFieldNames;
			this.Data            = data;
			this.Copies          = copies;
			this.PrinterSetting  = printerSetting;
			this.LabelType       = labelType;
		    this.multiPrintData  = multiPrintData;
		    this.ThreadReadyEvent = threadReadyEvent;
		}
	}
}
