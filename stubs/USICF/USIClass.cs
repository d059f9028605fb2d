// Stand-in for Unitech's USICF library (the HT660/HT680 scanner class USIClass): only the members 155's Unitech driver
// calls. No scanner is attached to these machines, so the stand-in plays one: a test fires a read with USIClass.Last.Read,
// which raises DataReady (the decoded text and the engine's code type) while the scanner is enabled.
using System;

namespace USICF
{
    public class USIEventArgs : EventArgs
    {
        public string BarcodeData { get; internal set; }
        public int BarcodeType { get; internal set; }
    }

    public class ErrorEventArgs : EventArgs
    {
        public string ErrorInfo { get; internal set; }
        public int ErrorCode { get; internal set; }
    }

    public class USIClass : IDisposable
    {
        public enum TerminatorType { CR }

        public enum WorkingMode { WM_CONTINUO }

        public delegate void USIEventHandler(object sender, USIEventArgs e);

        public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);

        /// <summary>The scanner the driver made last.</summary>
        public static USIClass Last;

        bool enabled;

        public event USIEventHandler DataReady;

        public event ErrorEventHandler ErrorEvent;

        public USIClass(object owner)
        {
            Last = this;
        }

        public bool SetTerminator(TerminatorType terminator)
        {
            return true;
        }

        public bool SetWorkingMode(WorkingMode mode)
        {
            return true;
        }

        public bool EnableScanner(bool enable)
        {
            enabled = enable;
            return true;
        }

        /// <summary>Plays a read of the scanner: raised only while it is enabled.</summary>
        public bool Read(string data, int type)
        {
            USIEventHandler handler = DataReady;
            if (!enabled || handler == null)
                return false;
            handler(this, new USIEventArgs { BarcodeData = data, BarcodeType = type });
            return true;
        }

        public void Dispose()
        {
            enabled = false;
        }
    }
}
