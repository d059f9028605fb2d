/*
 * Turns NurApi listener calls into C# events. IO changes and inventory stream events are forwarded
 * unchanged. Connect and disconnect each raise a persistent event, then a one-shot event that is
 * cleared after it runs.
 */
using Com.Nordicid.Nurapi;
using Com.Nordicid.Tdsreader;

namespace Alnotor.Compact.Hardware.Nordic
{
    internal class NordicApiListener : BaseNurApiListener
    {
        public NordicApiListener() : base()
        {
        }

        public delegate void KeysEventHandler(NurEventIOChange KeysEvent);

        public delegate void ConnectedEventHandler();

        public delegate void DisconnectedEventHandler();

        public delegate void RFIDScanEventHandler(NurEventInventory RFIDScanEvent);

        public event KeysEventHandler ScanKeyCallBack;

        public event RFIDScanEventHandler RfidScanCallBack;

        public event ConnectedEventHandler ConnectedCallBack;
        public event ConnectedEventHandler SingleConnectedCallBack;

        public event DisconnectedEventHandler DisconnectedCallBack;
        public event DisconnectedEventHandler SingleDisconnectedCallBack;

        public override void IOChangeEvent(NurEventIOChange keyEventArgs)
        {
            ScanKeyCallBack?.Invoke(keyEventArgs);
        }

        public override void InventoryStreamEvent(NurEventInventory RfidScanEvent)
        {
            RfidScanCallBack?.Invoke(RfidScanEvent);
        }

        public override void ConnectedEvent()
        {
            Log.LogCat("Nordic Reader Connected");

            // Persistent handlers run first, so NordicApi.ScannerState is already Connected when
            // one-shot handlers such as WaitConnect's run.
            ConnectedCallBack?.Invoke();
            if(SingleConnectedCallBack != null)
            {
                SingleConnectedCallBack();
                // Clearing the field drops every one-shot subscriber at once, so each handler
                // added to SingleConnectedCallBack runs for one connection only.
                SingleConnectedCallBack = null;
            }
        }

        public override void DisconnectedEvent()
        {
            Log.LogCat("Nordic Reader Disconnected");

            DisconnectedCallBack?.Invoke();
            if (SingleDisconnectedCallBack != null)
            {
                SingleDisconnectedCallBack();
                SingleDisconnectedCallBack = null;
            }
        }
    }
}
