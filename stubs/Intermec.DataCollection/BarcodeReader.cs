// Stand-in for Intermec's DataCollection SDK of Windows CE terminals (Intermec.DataCollection): the imager as a
// BarcodeReader, only the members 122's scanner calls. No imager is attached to these machines: a test fires a read
// with BarcodeReader.Fire, which every enabled reader reporting in a threaded read raises as BarcodeRead.
using System;
using System.Collections.Generic;

namespace Intermec.DataCollection
{
    public class BarcodeReadEventArgs : EventArgs
    {
        public string strDataBuffer;

        public BarcodeReadEventArgs(string data)
        {
            strDataBuffer = data;
        }
    }

    public delegate void BarcodeReadEventHandler(object sender, BarcodeReadEventArgs bre);

    /// <summary>The symbologies' settings (those 122 reads and sets).</summary>
    public class CSymbology
    {
        public class CUPCEAN
        {
            public enum EAddOnDigits { danoOff, danoOn }

            public bool AddOn2DigitsActive, AddOn5DigitsActive;
            public EAddOnDigits addOnDigits;
        }

        public class CInterleaved2Of5
        {
            public bool Enable;
        }

        public readonly CUPCEAN UPCEan = new CUPCEAN();
        public readonly CInterleaved2Of5 Interleaved2Of5 = new CInterleaved2Of5();
    }

    public class BarcodeReader : IDisposable
    {
        private static readonly List<BarcodeReader> readers = new List<BarcodeReader>();
        private bool reading;

        public bool ScannerEnable { get; set; }
        public bool ContinuesScan { get; set; }
        public readonly CSymbology symbology = new CSymbology();
        public event BarcodeReadEventHandler BarcodeRead;

        public BarcodeReader()
        {
            lock (readers)
                readers.Add(this);
        }

        /// <summary>Reports the reads on BarcodeRead from now on (true) or until cancelled.</summary>
        public void ThreadedRead(bool on)
        {
            reading = on;
        }

        public void CancelRead(bool all)
        {
            reading = false;
        }

        public void Dispose()
        {
            lock (readers)
                readers.Remove(this);
        }

        /// <summary>The imager reads this code: each enabled reader in a threaded read reports it (with the CR LF the imager appends).</summary>
        public static void Fire(string data)
        {
            BarcodeReader[] all;
            lock (readers)
                all = readers.ToArray();
            foreach (BarcodeReader reader in all)
                if (reader.reading && reader.ScannerEnable && reader.BarcodeRead != null)
                    reader.BarcodeRead(reader, new BarcodeReadEventArgs(data + "\r\n"));
        }
    }
}
