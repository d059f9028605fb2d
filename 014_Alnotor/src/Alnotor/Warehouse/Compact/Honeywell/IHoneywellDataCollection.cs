using Com.Honeywell.Aidc;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    /// <summary>
    /// The C# handler of the AIDC library's callbacks, which HoneywellDataCollection passes on unchanged (in no part;
    /// written from HoneywellDataCollection).
    /// </summary>
    public interface IHoneywellDataCollection
    {
        void OnCreated(AidcManager aidcManager);

        void OnBarcodeEvent(BarcodeReadEvent barcodeReadEvent);

        void OnFailureEvent(BarcodeFailureEvent barcodeFailureEvent);

        void OnTriggerEvent(TriggerStateChangeEvent triggerStateChangeEvent);
    }
}
