/*
 * Exposes to late-bound COM clients the same label queries and per-label reads as IDataAccess,
 * with Get-prefixed accessor names, plus two extras: joining all of a label's barcodes with a
 * caller-given delimiter, and describing its EPC. Because the interface is InterfaceIsIDispatch,
 * clients bind to members by their DispId numbers, so existing numbers must stay unchanged when
 * members are added or reordered.
 */
using System;
using System.Runtime.InteropServices;

namespace MelleVia.Printing.DataAccess
{
    [ComVisible(true), Guid("71493d2e-7982-40b1-875f-c481af02d799"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRFIDPrintingApi
    {
        [DispId(101)]
        void GetAllLabels();
        [DispId(102)]
        void GetLabels(int lastMinutes);
        [DispId(103)]
        void GetLabelsEx(string printerName, string jobName, DateTime startDate, DateTime endDate, bool onlyNotLoadedToERP);
        [DispId(104)]
        int LabelCount { get; }
        [DispId(105)]
        string GetLabelEncodedBarcode(int labelIdx, int encodedBarcodeIdx);
        [DispId(106)]
        int GetEncodedBarcodeCount(int labelIdx);
        [DispId(107)]
        string GetLabelEPC(int labelIdx);
        [DispId(108)]
        DateTime GetLabelPrintDate(int labelIdx);
        [DispId(109)]
        string GetLabelTID(int labelIdx);
        [DispId(110)]
        string GetLabelUid(int labelIdx);
        [DispId(111)]
        string GetLabelUSER(int labelIdx);
        [DispId(112)]
        void SetLabelLoadedToERP(string labelUid);
        [DispId(113)]
        string GetAllBarcodesOnLabel(int labelIdx, string delimiter);
        [DispId(114)]
        string GetEPCDescription(int labelIdx);
    }
}
