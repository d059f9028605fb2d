// Stand-in for BCD.net, the .NET wrapper over the Honeywell Dolphin 5100 scan engine (BCDCore.dll): CBScanner with
// only the members 117's Honeywell drivers call. No engine is attached to these machines, so the stand-in plays one:
// a test reads the last scanner made (CBScanner.Last) and fires a decode with Decode, which raises OnScanned while
// the scanner is enabled; a disabled engine decodes nothing; the symbology switches are not kept. The image stream
// yields a plain grey frame.
using System;
using System.ComponentModel;
using System.Drawing;

namespace BCD.net
{
    public delegate void ScannerEventHandler(string strScanData, uint nLen, int barType, int errCode);

    public class CBScanner : Component
    {
        /// <summary>The scanner the driver made last.</summary>
        public static CBScanner Last;

        private bool enabled;
        private Bitmap image;

        public event ScannerEventHandler OnScanned;

        public CBScanner()
        {
            Last = this;
        }

        /// <summary>Plays a decode of the engine: raised only while the scanner is enabled.</summary>
        public bool Decode(string data, int barType)
        {
            ScannerEventHandler handler = OnScanned;
            if (!enabled || handler == null)
                return false;
            handler(data, (uint)data.Length, barType, 0);
            return true;
        }

        public void Enable(bool enable)
        {
            enabled = enable;
        }

        public void EnableBeep(bool enable)
        {
        }

        public void EnableAutoScan(bool enable)
        {
        }

        public void EnableBarcode(int barType, bool enable)
        {
        }

        public void EnableALLBarcode(bool enable)
        {
        }

        public void SetScanImageMode(int mode)
        {
        }

        public void SetScanLightsMode(int mode)
        {
        }

        public void SetImageBitmap(bool enable)
        {
        }

        public void ImageStreamInit()
        {
        }

        public void ImageStreamStart()
        {
            image = new Bitmap(640, 480);
            using (Graphics g = Graphics.FromImage(image))
                g.Clear(Color.Gray);
        }

        public bool ImageStreamRead()
        {
            return image != null;
        }

        public void ImageStreamStop()
        {
        }

        public void CaptureImage()
        {
        }

        public Bitmap GetImageBitmap(bool preview)
        {
            return image == null ? null : new Bitmap(image);
        }

        public void Close()
        {
            enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            Close();
            base.Dispose(disposing);
        }
    }
}
