/*
 * Adapts Honeywell AIDC callbacks to a single handler. The object is registered as the
 * manager-creation callback and as the barcode and trigger listener, and it forwards each event
 * unchanged to the wrapped IHoneywellDataCollection.
 */
using Com.Honeywell.Aidc;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    /// <summary>
    /// Deriving from Java.Lang.Object lets the instance be passed to the Java-side Honeywell API as
    /// a callback and listener.
    /// </summary>
    public class HoneywellDataCollection :
        Java.Lang.Object,
        AidcManager.ICreatedCallback,
        BarcodeReader.IBarcodeListener,
        BarcodeReader.ITriggerListener
    {
        private readonly IHoneywellDataCollection _honeywellDataCollection;

        public HoneywellDataCollection(IHoneywellDataCollection honeywellDataCollection)
        {
            _honeywellDataCollection = honeywellDataCollection;
        }

        public void OnCreated(AidcManager aidcManager)
        {
            _honeywellDataCollection.OnCreated(aidcManager);
        }

        public void OnBarcodeEvent(BarcodeReadEvent barcodeReadEvent)
        {
            _honeywellDataCollection.OnBarcodeEvent(barcodeReadEvent);
        }

        public void OnFailureEvent(BarcodeFailureEvent barcodeFailureEvent)
        {
            _honeywellDataCollection.OnFailureEvent(barcodeFailureEvent);
        }

        public void OnTriggerEvent(TriggerStateChangeEvent triggerStateChangeEvent)
        {
            _honeywellDataCollection.OnTriggerEvent(triggerStateChangeEvent);
        }
    }
}
