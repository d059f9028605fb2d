/*
 * Adds hardware trigger handling to HdmsBarcodeScanner: pressing F10, F11 or F12 starts a decode
 * on the shared ScanManager, and releasing the key stops it. The class keeps its own on and off
 * flag and overrides IsTurnedOn with it, so a key press starts decoding only while that flag is
 * set.
 */
using Android.Content;
using Android.Views;
using Com.Hyatta.Hdms;
using Com.Hyatta.Hdms.Scanner;

namespace Alnotor.Compact.Hardware.Jalrilor
{
    public class JalrilorScanner : HdmsBarcodeScanner
    {
        Context _context;

        private volatile bool _turnedOn;
        /// <summary>
        /// Lets key-up stop only a decode that this class started.
        /// </summary>
        private volatile bool _isScanning;

        public JalrilorScanner(Context context) : base(context)
        {
            _context = context;
        }

        public override bool IsTurnedOn => _turnedOn;

        protected override void TurnOnInternal()
        {
            _turnedOn = true;
        }

        protected override void TurnOffInternal()
        {
            _turnedOn = false;
        }

        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            // Only the first key-down of a press counts. Auto-repeat events while the key is held
            // have a RepeatCount above 0 and are ignored, so the decode is not restarted. Open is
            // called before each StartDecode.
            if (e.KeyCode == Keycode.F10 || e.KeyCode == Keycode.F11 || e.KeyCode == Keycode.F12)
            {
                if (e.Event.RepeatCount == 0 && _turnedOn)
                {
                    _scanManager.Open();
                    _scanManager.StartDecode();
                    _isScanning = true;
                }
            }
        }

        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            // Stops decoding only if a key-down started it, so releasing the trigger after a press
            // made while turned off does nothing.
            if (e.KeyCode == Keycode.F10 || e.KeyCode == Keycode.F11 || e.KeyCode == Keycode.F12)
            {
                if (e.Event.RepeatCount == 0 && _isScanning)
                {
                    _scanManager.StopDecode();
                    _isScanning = false;
                }
            }
        }
    }
}
