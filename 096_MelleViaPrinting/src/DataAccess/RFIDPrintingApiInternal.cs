/*
 * Forwards the label queries of RFIDPrintingApi to one lazily created LabelData. A Get* fetch
 * fills that object's row list, and every index-based getter reads the same list. Callers must
 * therefore fetch first, then read by indexes below LabelCount, and each new fetch replaces what
 * earlier reads saw. The constructor starts the printed-label watcher and Dispose stops it.
 */
using System;
using MelleVia.Printing.DataAccess;
using MelleVia;
using System.Runtime.InteropServices;

namespace MelleVia.Printing.DataAccess
{
    public partial class RFIDPrintingApi : MarshalByRefObject, IRFIDPrintingApi
    {
		object _printingLabelData;
		private WaitLabelsPrinted _waitLabelPrintedObj;

		public RFIDPrintingApi()
		{
			// Each instance starts its own pair of watcher threads, which run until Dispose.
			InitWaitLabelPrintedObj();
		}

		#region IRFIDPrintingApi Members

		private LabelData PrintingLabelData
		{
			get
			{
				// Created on first use, so the SQLite path setup in the LabelData constructor runs
				// only when labels are first queried.
				if (_printingLabelData == null)
				{
					_printingLabelData = new LabelData();
				}

				return (LabelData)_printingLabelData;
			}
		}

		public void GetLabels(int lastMinutes)
        {
            this.PrintingLabelData.GetLabels(lastMinutes);
        }

		public void GetAllLabels()
		{
            this.PrintingLabelData.GetAllLabels();
		}

		public void GetLabelsEx(string printerName, string jobName, DateTime startDate, DateTime endDate, bool onlyNotLoadedToERP)
		{
            this.PrintingLabelData.GetLabelsEx(printerName, jobName, startDate, endDate, onlyNotLoadedToERP);
		}

		public int LabelCount
		{
			get { return this.PrintingLabelData.LabelCount; }
		}

        public void SetLabelLoadedToERP(string labelUid)
        {
            this.PrintingLabelData.SetLabelLoadedToERP(labelUid);
        }

        public string GetLabelUid(int labelIdx)
        {
            return this.PrintingLabelData.LabelUid(labelIdx);
        }

		public DateTime GetLabelPrintDate(int labelIdx)
        {
            return this.PrintingLabelData.LabelPrintDate(labelIdx);
        }
        
        public string GetLabelTID(int labelIdx)
        {
            return this.PrintingLabelData.LabelTID(labelIdx);
        }

        public string GetLabelEPC(int labelIdx)
        {
            return this.PrintingLabelData.LabelEPC(labelIdx);
        }

		public string GetLabelUSER(int labelIdx)
		{
			return this.PrintingLabelData.LabelUSER(labelIdx);
		}

        public int GetEncodedBarcodeCount(int labelIdx)
        {
            return this.PrintingLabelData.LabelEncodedBarcodeCount(labelIdx);
        }

        public string GetLabelEncodedBarcode(int labelIdx, int encodedBarcodeIdx)
        {
            return this.PrintingLabelData.LabelEncodedBarcode(labelIdx, encodedBarcodeIdx);
        }

		public string GetAllBarcodesOnLabel(int labelIdx, string delimiter)
		{
            return this.PrintingLabelData.GetAllBarcodesOnLabel(labelIdx, delimiter);
        }

		public string GetEPCDescription(int labelIdx)
		{
			return this.PrintingLabelData.LabelEPCDescription(labelIdx);
		}

		[ComVisible(false)]
		public void Dispose()
		{
			// Signals and joins the watcher threads; a second call does nothing, because
			// DeInitWaitLabelPrintedObj returns when no watcher is left.
			DeInitWaitLabelPrintedObj();
		}

		#endregion
	}
}
