/*
 * Read and write control for an RFID reader; State can only be read, while callers can also set
 * InternalState.
 */
using MelleVia;

namespace Alnotor.Compact.Hardware.RFIDTools
{
    public interface IRfidToolsInterface
    {
        void StartReading();
        void StartWriting();
        void StopReading();
        void StopWriting();
        void CancelWriting();

        RfidReaderState State { get; }

        RfidReaderState InternalState { get; set; }
    }
}
