// Stand-in for Opticon's H1xSDK (the H-19 terminal's BarcodeDevice: options, reader enable, trigger; ScanBarcode: read
// mode and the data-received event): only the members 150's Opticon H-19 driver calls. No reader is attached to these
// machines, so the stand-in plays one: a press of the trigger (TriggerPress, as the driver sends from the scan key)
// on an enabled reader reads the code a test puts in BarcodeDevice.Label, and the last ScanBarcode made reports it.
using System;
using System.Text;

namespace H1xSDK
{
    public class BarcodeDevice : IDisposable
    {
        public enum MaskOptions { Device }

        /// <summary>The code in front of the reader.</summary>
        public static string Label;

        public bool KeyboardHook { get; set; }
        public bool BarcodeReaderEnabled { get; set; }

        public void SetOptions(string options, MaskOptions mask)
        {
        }

        public void GetOptions(ref string options, MaskOptions mask)
        {
        }

        public void TriggerPress()
        {
            if (BarcodeReaderEnabled && Label != null && ScanBarcode.Last != null)
                ScanBarcode.Last.Receive(Encoding.ASCII.GetBytes(Label));
        }

        public void TriggerRelease()
        {
        }

        public void Dispose()
        {
        }
    }

    public class ScanBarcode : IDisposable
    {
        public enum ReadModes { OneShot, Multiple }

        public delegate void BarcodeDataReceivedEventHandler();

        internal static ScanBarcode Last;

        private byte[] data;

        public event BarcodeDataReceivedEventHandler BarcodeDataReceived;

        public ScanBarcode()
        {
            Last = this;
        }

        public bool GoodReadSoundEnable { get; set; }
        public ReadModes ReadMode { get; set; }

        internal void Receive(byte[] label)
        {
            data = label;
            if (BarcodeDataReceived != null)
                BarcodeDataReceived();
        }

        public int ReadBarcodeData(byte[] buffer)
        {
            int length = Math.Min(buffer.Length, data.Length);
            Array.Copy(data, buffer, length);
            return length;
        }

        public void Dispose()
        {
        }
    }
}
