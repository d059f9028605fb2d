/*
 * Gives every INurApiListener callback an empty virtual body, so a subclass such as
 * NordicApiListener overrides only the reader events it needs, and every other event from the
 * NurApi is ignored. Deriving from Java.Lang.Object is what lets this C# class implement the Java
 * listener interface and be assigned as NurApi.Listener.
 */
using Com.Nordicid.Nurapi;

namespace Alnotor.Compact.Hardware.Nordic
{
    internal class BaseNurApiListener : Java.Lang.Object, INurApiListener
    {
        public BaseNurApiListener()
        {
        }

        public virtual void AutotuneEvent(NurEventAutotune autotuneEvent)
        {
        }

        public virtual void BootEvent(string bootEvent)
        {
        }

        public virtual void ClientConnectedEvent(NurEventClientInfo clientInfo)
        {
        }

        public virtual void ClientDisconnectedEvent(NurEventClientInfo clientInfo)
        {
        }

        /// <summary>
        /// Overridden by NordicApiListener to raise the connect events that update
        /// NordicApi.ScannerState.
        /// </summary>
        public virtual void ConnectedEvent()
        {
        }

        public virtual void DebugMessageEvent(string message)
        {
        }

        public virtual void DeviceSearchEvent(NurEventDeviceInfo deviceInfo)
        {
        }

        public virtual void DisconnectedEvent()
        {
        }

        public virtual void EpcEnumEvent(NurEventEpcEnum epcEnumEvent)
        {
        }

        public virtual void FrequencyHopEvent(NurEventFrequencyHop frequencyHopEvent)
        {
        }

        /// <summary>
        /// NordicApiListener forwards only InventoryStreamEvent, so extended stream events stay
        /// ignored.
        /// </summary>
        public virtual void InventoryExtendedStreamEvent(NurEventInventory inventoryEvent)
        {
        }

        public virtual void InventoryStreamEvent(NurEventInventory inventoryEvent)
        {
        }

        /// <summary>
        /// Overridden by NordicApiListener to raise ScanKeyCallBack.
        /// </summary>
        public virtual void IOChangeEvent(NurEventIOChange ioChangeEvent)
        {
        }

        public virtual void LogEvent(int level, string text)
        {
        }

        public virtual void NxpEasAlarmEvent(NurEventNxpAlarm alarmEvent)
        {
        }

        public virtual void ProgrammingProgressEvent(NurEventProgrammingProgress progressEvent)
        {
        }

        public virtual void TagTrackingChangeEvent(NurEventTagTrackingChange trackingChangeEvent)
        {
        }

        public virtual void TagTrackingScanEvent(NurEventTagTrackingData trackingData)
        {
        }

        public virtual void TraceTagEvent(NurEventTraceTag traceTagEvent)
        {
        }

        public virtual void TriggeredReadEvent(NurEventTriggeredRead triggeredReadEvent)
        {
        }
    }
}
