/*
 * Separates hardware-scanner keystrokes from ordinary typing and assembles them into barcodes.
 * CharInput returns false for keys Android should handle itself and true for keys it consumes,
 * adding their characters to a per-device buffer and to the shared static refBarcode. A one-shot
 * 1000 ms timer, restarted on every consumed key, or an Enter after buffered text ends the
 * barcode. Both paths run ProcessEnter under the same lock, which raises PreComplete, drops the
 * buffers and passes the text to the owner form's barcode sender.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Views;
using Alnotor.Barcoding;

namespace Alnotor.CompactForms
{
    public class KeyboardInterceptor2
    {

        private static TimerCallback timerCallback;
        /// <summary>
        /// Static, so all instances share one timer; it is created lazily in CharInput and disposed
        /// and nulled when Enter ends a barcode.
        /// </summary>
        private static Timer timer;
        /// <summary>
        /// Keyed by input device id so keystrokes from different devices are not mixed; the whole
        /// dictionary is emptied whenever a barcode completes.
        /// </summary>
        private readonly Dictionary<int, KeyInterceptorEvent> barcodes = new Dictionary<int, KeyInterceptorEvent>();
        private readonly object locker = new object();

        /// <summary>
        /// Set to true by OnPreComplete when a barcode completes.
        /// </summary>
        public static bool IsPreEnter { get; private set; }
        private bool barcodeSent;
        /// <summary>
        /// Modifier, navigation, editing and function keys are handed straight back to Android
        /// rather than buffered.
        /// </summary>
        private readonly HashSet<Keycode> _charBlackList = new HashSet<Keycode>() {
          Keycode.CtrlRight,
          Keycode.CtrlLeft,
          Keycode.CapsLock,
          Keycode.AltLeft,
          Keycode.AltRight,
          Keycode.ShiftLeft,
          Keycode.ShiftRight,
          Keycode.Window,
          Keycode.Back,
          Keycode.Del,
          Keycode.Num,
          Keycode.ScrollLock,
          Keycode.PageDown,
          Keycode.PageUp,
          Keycode.DpadRight,
          Keycode.DpadLeft,
          Keycode.DpadUp,
          Keycode.DpadDown,
          Keycode.Home,
          Keycode.F1,
          Keycode.F2,
          Keycode.F3,
          Keycode.F4,
          Keycode.F5,
          Keycode.F6,
          Keycode.F7,
          Keycode.F8,
          Keycode.F9,
          Keycode.F10,
          Keycode.F11,
          Keycode.F12
        };


        public event EventHandler PreComplete;


        public void ClearInput()
        {
            ClearInputInt(null);
        }

        private void ClearInputInt(KeyInterceptorEvent kie)
        {
            kie?.Clear();
        }
        private static readonly RefBarcode refBarcode = new RefBarcode();
        public bool CharInput(KeyEvent keyEvent, string formControlBarcode)
        {
            if (_charBlackList.Contains(keyEvent.KeyCode) || keyEvent.UnicodeChar == 0)
            {
                return false; //Force to use default input handling from Android, not middleware
            }
            bool flag;

            // Rejects input with no device and soft-keyboard input; built-in non-virtual keyboards
            // are rejected too, except on devices that NotKioskWithHardKeyboardScanner matches.
            flag = keyEvent.Device == null ||
                (!keyEvent.Device.IsVirtual && !keyEvent.Device.IsExternal && NotKioskWithHardKeyboardScanner()) ||
                keyEvent.Flags.HasFlag(KeyEventFlags.SoftKeyboard);

            if (flag)
                return false;

            // Device is non-null here because the null case returned above.
            if (!keyEvent.Device.IsExternal && keyEvent.Device.KeyboardType == InputKeyboardType.Alphabetic
                && NotKioskWithHardKeyboardScanner())
            {
                return false;
            }

            barcodeSent = true;

            Keycode key = keyEvent.KeyCode;
            long eventTime = keyEvent.EventTime;
            int deviceId = keyEvent.Device.Id;

            if (!barcodes.ContainsKey(deviceId))
            {
                barcodes[deviceId] = new KeyInterceptorEvent();
            }

            KeyInterceptorEvent thisBarcodeEvent = barcodes[deviceId];

            lock (locker)
            {
                // Every consumed key, Enter included, pushes the deadline to 1000 ms after it;
                // without an Enter the timer calls ProcessEnter on a thread-pool thread with
                // refBarcode as its state.
                if (timer == null)
                {
                    timerCallback = new TimerCallback(ProcessEnter);
                    timer = new Timer(timerCallback, refBarcode, 1000, Timeout.Infinite);
                }
                else
                {
                    timer.Change(1000, Timeout.Infinite);
                }

                if (key != Keycode.Enter)
                {
                    if (keyEvent.UnicodeChar != 0)
                    {
                        thisBarcodeEvent.LastTicks = eventTime;
                        char c = Convert.ToChar(keyEvent.UnicodeChar);
                        thisBarcodeEvent.Barcode.Append(c);
                        // Scanner keys "1", "2", "3" leave refBarcode.barcode as "1", then "12",
                        // then "123".
                        refBarcode.barcode = thisBarcodeEvent.Barcode.ToString();
                    }
                }
                else  //Keycode.ENTER
                {
                    if (!string.IsNullOrEmpty(refBarcode.barcode))  //Not empty check <= distinguish from Action ENTER you pressed by yourself while typping
                    {
                        // The timer is disposed before processing so its callback cannot send the
                        // same text a second time.
                        timer.Dispose();
                        timer = null;
                        ProcessEnter(refBarcode.barcode);
                        ClearInputInt(thisBarcodeEvent);
                    }
                }
            }
            // Always true at this point, telling the caller the key was consumed, including an
            // Enter with nothing buffered.
            return barcodeSent;
        }

        private bool NotKioskWithHardKeyboardScanner()
        {
            string manufacturer = Android.OS.Build.Manufacturer;
            string model = Android.OS.Build.Model;
            // Returns false when the manufacturer starts with "rockchip" or the model starts with
            // "rk3288", ignoring case.
            return !manufacturer.StartsWith("rockchip", StringComparison.OrdinalIgnoreCase)
                    && !model.StartsWith("rk3288", StringComparison.OrdinalIgnoreCase);
        }
        private void ProcessEnter(object obj)
        {
            lock (locker)
            {
                string barcode;
                // A direct call passes a string, while the timer passes the RefBarcode, whose cast
                // throws InvalidCastException and falls back to its field.
                try { barcode = (string)obj; }
                catch (Exception) { barcode = ((RefBarcode)obj).barcode; }

                // Resetting the shared text first keeps a later Enter or timer tick from sending
                // it again.
                refBarcode.barcode = null;

                ClearInput();

                if (!string.IsNullOrEmpty(barcode))
                {
                    OnPreComplete();
                    // Clears the buffers of every device, not only the one that finished.
                    barcodes.Clear();
                    // Skipped without error when there is no owner form or barcode sender.
                    FormStack.OwnerForm?.BarcodeSender?.SendBarcode(barcode, barcode, BarcodeType.Unknown, true);
                }
                ClearInput();
            }
        }

        private void OnPreComplete()
        {
            IsPreEnter = true;
            // Raised with a null sender.
            PreComplete?.Invoke(null, EventArgs.Empty);
        }

    }
}
