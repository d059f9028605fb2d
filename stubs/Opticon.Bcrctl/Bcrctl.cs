// Stand-in for Opticon's Opticon.Bcrctl library (BarcodeReader: power, output mode, trigger key; BarcodeDecoder: its
// buffer and the decoded-data event): only the members 157's Opticon driver calls. No reader is attached to these
// machines, so the stand-in plays one: a test fires a decode with BarcodeDecoder.Last.Decode, which raises DataHandler
// while the last reader made is powered and its trigger key enabled (a press of the key reads).
using System;
using System.Text;

namespace Opticon.Bcrctl
{
    public class BarcodeReader
    {
        public enum DataOutput { ASCII, UNICODE }

        public enum TriggerKey { FCN1, FCN2 }

        internal static BarcodeReader Last;

        public BarcodeReader()
        {
            Last = this;
        }

        public bool PowerOn { get; set; }
        public DataOutput OutputMode { get; set; }
        public bool TriggerKeyEnabled { get; set; }
        public TriggerKey TriggerKeySetting { get; set; }
    }

    public class BarcodeDecoder
    {
        public enum LastReadStatusList { NOREAD, DECODE }

        public enum CodeIdTypes { UNKNOWN, UPC, EAN, CODE39, CODEBAR, CODE128, STANDARD25, INTERLEAVED25, TLC39 }

        public delegate void ScanEventHandler(object sender, ScanEventArgs e);

        public class ScanEventArgs : EventArgs
        {
            public byte[] BarcodeData { get; internal set; }
            public uint DataLength { get; internal set; }
            public LastReadStatusList ReadStatus { get; internal set; }
            public CodeIdTypes CodeType { get; internal set; }
        }

        /// <summary>The decoder the driver made last.</summary>
        public static BarcodeDecoder Last;

        public event ScanEventHandler DataHandler;

        public BarcodeDecoder()
        {
            Last = this;
        }

        public bool ClearBuffer()
        {
            return true;
        }

        /// <summary>Plays a decode of the reader (a press of its trigger key): raised only while the reader can read.</summary>
        public bool Decode(string data, CodeIdTypes type)
        {
            BarcodeReader reader = BarcodeReader.Last;
            ScanEventHandler handler = DataHandler;
            if (reader == null || !reader.PowerOn || !reader.TriggerKeyEnabled || handler == null)
                return false;
            byte[] bytes = Encoding.Default.GetBytes(data);
            handler(this, new ScanEventArgs { BarcodeData = bytes, DataLength = (uint)bytes.Length, ReadStatus = LastReadStatusList.DECODE, CodeType = type });
            return true;
        }
    }
}
