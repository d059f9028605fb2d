/*
 * Describes a label store queried in two steps: a void query method (recent minutes, all labels,
 * or filtered by printer, job, date range and ERP-load flag) fills it, then LabelCount and
 * index-based accessors read each label's fields.
 */
using System;
using System.Runtime.InteropServices;

namespace MelleVia.Printing.DataAccess
{
    [Guid("FAA0B48D-45F8-4bc2-BC6C-C7EB8BD96B48")]
    public interface IDataAccess
    {
        void GetLabels(int lastMinutes);

        void GetAllLabels();

        void GetLabelsEx(string printerName, string jobName, DateTime startDate, DateTime endDate, bool onlyNotLoadedToERP);

        int LabelCount { get; }

        void SetLabelLoadedToERP(string labelUid);

        string LabelUid(int labelIdx);

        DateTime LabelPrintDate(int labelIdx);

        string LabelTID(int labelIdx);

        string LabelEPC(int labelIdx);

        string LabelUSER(int labelIdx);

        int LabelEncodedBarcodeCount(int labelIdx);

        string LabelEncodedBarcode(int labelIdx, int encodedBarcodeIndex);
    }
}
