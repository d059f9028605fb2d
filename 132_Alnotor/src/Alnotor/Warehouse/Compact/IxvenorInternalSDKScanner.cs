/*
 * Drives the reader through IxvenorSDKScannerImpl, which the constructor starts running right
 * away. TurnOn enables the reader, unless the F23 trigger key is being held, in which case
 * enabling waits until the key is released. Each decode disables the reader before the text goes
 * through the base scan processing, so every read needs a new TurnOn.
 */
using System;
using System.Windows.Forms;
using Ixvenor;

namespace Alnotor.Warehouse.Compact
{
    internal class IxvenorInternalSDKScanner : IxvenorInternalBaseScanner
    {
        IxvenorSDKScannerImpl _scanner;

        private const Keys TriggerKey = Keys.F23;
        /// <summary>
        /// Set when TurnOn arrives while the trigger is held. OnKeyUp then performs the pending
        /// Enable, and TurnOff cancels it.
        /// </summary>
        private bool _defferedOn = false;
        private bool _triggerPressed = false;

        public IxvenorInternalSDKScanner()
        {
            _scanner = new IxvenorSDKScannerImpl();
            _scanner.SetTriggerMode(false);
            _scanner.DecodeEvent += _scanner_DecodeEvent;
            _scanner.Start();
        }

        /// <summary>
        /// This replaces the base TurnOn without calling it, so the settings file is never applied
        /// for this class. Note that _fTurnedOn still becomes true even if Enable throws.
        /// </summary>
        public override void TurnOn()
        {
            if (IsTurnedOn)
                return;

            try
            {
                if (_triggerPressed)
                {
                    //We can't TurnOn scanner while trigger pressed
                    _defferedOn = true;
                }
                else
                {
                    _scanner.Enable();
                }
            }
            catch (Exception ex)
            {
                Log.Write("IxvenorInternalSDKScanner.TurnOn error", ex);
            }

            _fTurnedOn = true;
        }

        public override void TurnOff()
        {
            if (!IsTurnedOn)
                return;

            try
            {
                _scanner.Disable();
                // Clearing the pending flag keeps a later trigger release from re-enabling a
                // reader that was turned off.
                _defferedOn = false;
            }
            catch (Exception ex)
            {
                Log.Write("IxvenorInternalSDKScanner.TurnOff error", ex);
            }

            _fTurnedOn = false;
        }

        protected override void SetParameter(int nParam, int nValue)
        {
            //No settings
        }

        protected override void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == TriggerKey)
            {
                _triggerPressed = true;
            }
        }

        protected override void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == TriggerKey)
            {
                _triggerPressed = false;
                if (_defferedOn)
                {
                    // This enable is the one deferred from TurnOn.
                    _scanner.Enable();
                    _defferedOn = false;
                }
            }
        }

        void _scanner_DecodeEvent(object sender, DecodeEventArgs args)
        {
            try
            {
                // Turning off first means no further decode is reported until the caller calls
                // TurnOn again.
                TurnOff();
                // The bare type code 0x0F is what sets the EAN-128 flag passed to the base.
                ProcessScanEvent(args.Barcode, args.Type == 0x0F);
            }
            catch (Exception ex)
            {
                Log.Write("IxvenorInternalSDKScanner._scanner_DecodeEvent error", ex);
            }
        }

        public override void Dispose()
        {
            try
            {
                // The base call removes the key subscriptions before the reader is stopped.
                base.Dispose();
                _scanner.Stop();
            }
            catch (Exception ex)
            {
                Log.Write("IxvenorInternalSDKScanner.Dispose error", ex);
            }

        }
    }
}
