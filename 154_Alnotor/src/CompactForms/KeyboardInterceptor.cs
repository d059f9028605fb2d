/*
 * Collects characters typed by hardware scanning devices into per-device buffers and turns them
 * into a barcode for the owner form's barcode sender. CharInput filters out control keys,
 * soft-keyboard input and built-in keyboards, appends the key's text and restarts a one-second
 * timer. The barcode is sent either on Enter or when the timer fires after a pause in input.
 * ProcessEnter raises PreComplete before sending, so controls can finish their edits first. The
 * timer and the latest text live in static fields shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Android.Views;
using Alnotor.Barcoding;
using Alnotor.Barcoding.Hardware;

namespace Alnotor.CompactForms
{
    
    public class KeyboardInterceptor
    {
        readonly Func<bool> _checkIndividualHardKeyboard;

        /// <summary>
        /// A null check function is replaced by one returning false, so built-in keyboards are
        /// rejected unless the caller allows them.
        /// </summary>
        public KeyboardInterceptor(Func<bool> checkIndividual)
        {
            _checkIndividualHardKeyboard = checkIndividual ?? (() => false);
        }

        /// <summary>
        /// Set to true before each barcode is sent and never reset in this class.
        /// </summary>
        public static bool IsPreEnter { get; private set; }

        /// <summary>
        /// Input buffers keyed by input device id, so keys from two devices do not mix.
        /// </summary>
        Dictionary<int, KeyInterceptorEvent> barcodes = new Dictionary<int, KeyInterceptorEvent>();
        readonly object locker = new object();

        public void ClearInput()
        {
            ClearInputInt(null);
        }

        private void ClearInputInt(KeyInterceptorEvent kie)
        {
            if (kie != null)
            {
                kie.Clear();
            }
        }

        /// <summary>
        /// Событие: возникает перед EnterPress для завершения 
        /// текущего взаимодействия с контролами - но форма еще НЕ ПОЛУЧИЛА ШК
        /// </summary>
        public event EventHandler PreComplete;        
      
        /// <summary>
        /// Shared holder passed as the timer state, so the callback reads the latest text.
        /// </summary>
        static RefBarcode refBarcode = new RefBarcode();
        static System.Threading.TimerCallback timerCallback;
        private static Timer timer;
        bool barcodeSent = false;

        public Func<KeyEvent, string> KeyEventToString;

        readonly HashSet<Keycode> _charBlackList = new HashSet<Keycode>
        {
            Keycode.CtrlRight,
            Keycode.CtrlLeft,
            Keycode.CapsLock,
            Keycode.ShiftLeft,
            Keycode.ShiftRight,
            Keycode.AltLeft,
            Keycode.AltRight,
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
            Keycode.VolumeDown,
            Keycode.VolumeUp,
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

        /// <summary>
        /// Returns false for keys it ignores. Once past the filters it always returns true, meaning
        /// the key was taken as scanner input.
        /// </summary>
        public bool CharInput(KeyEvent keyEvent, string formControlBarcode)
        {            
            if (_charBlackList.Contains(keyEvent.KeyCode))
            {
                return false;
            }

            // Rejects events with no device, soft keyboard events, and keys from a built-in
            // non-virtual device unless the individual hardware check allows them.
            if (keyEvent.Device == null || 
                ((!keyEvent.Device.IsVirtual && !keyEvent.Device.IsExternal && !_checkIndividualHardKeyboard()) || keyEvent.Flags.HasFlag(KeyEventFlags.SoftKeyboard)))
            {
                return false;
            }

            // A built-in alphabetic keyboard is treated as typing, not scanning, unless the check
            // allows it.
            if (!keyEvent.Device.IsExternal && keyEvent.Device.KeyboardType == InputKeyboardType.Alphabetic && !_checkIndividualHardKeyboard())
            {
                return false;
            }

            barcodeSent = true;

            var code = keyEvent.KeyCode;
            var ticks = keyEvent.EventTime;

           
            var deviceId = keyEvent.Device.Id;
            
            if (!barcodes.ContainsKey(deviceId))
            {
                barcodes[deviceId] = new KeyInterceptorEvent();
            }

            var kie = barcodes[deviceId];

            // The lock serializes this code with ProcessEnter on the timer thread. It is
            // reentrant, so the nested call on Enter can take it again.
            lock (locker)
            {
                if (timer == null)
                {
                    timerCallback = new TimerCallback(barcode =>
                    {
                        ProcessEnter(barcode);
                        ClearInputInt(kie);
                    });

                    // One-shot timer: due in 1000 ms, and a period of -1 disables repeating. Each
                    // later key pushes the due time back another second.
                    timer = new Timer(timerCallback, refBarcode, 1000, -1);
                }
                else
                {
                    timer.Change(1000, -1);
                }

                if (code != Keycode.Enter)
                {
                    var sended = false;
                    // Text produced by the converter is appended and updates refBarcode, so Enter
                    // and the timeout see it as well.
                    if (KeyEventToString != null)
                    {
                        string s = KeyEventToString.Invoke(keyEvent);
                        
                        if (!string.IsNullOrEmpty(s))
                        {
                            kie.Barcode.Append(s);
                            refBarcode.barcode = kie.Barcode.ToString();
                            sended = true;
                        }
                    }

                    // The raw Unicode character is used only when the converter produced nothing;
                    // a value of 0 means the key has no character.
                    if (keyEvent.UnicodeChar != 0 && !sended)
                    {
                        kie.LastTicks = ticks;
                        var c = Convert.ToChar(keyEvent.UnicodeChar);           
                        kie.Barcode.Append(c);
                        refBarcode.barcode = kie.Barcode.ToString();
                    }
                }
                else
                {
                    // Enter with nothing collected is ignored, and the timer keeps running.
                    // Otherwise the timer is disposed and the text is sent at once.
                    if (!string.IsNullOrEmpty((string)refBarcode.barcode))
                    {
                        timer.Dispose();
                        timer = null;

                        ProcessEnter(refBarcode.barcode);
                        ClearInputInt(kie);                        
                    }
                }

                return barcodeSent;
            }
        }

        /// <summary>
        /// Receives either the string from the Enter path or the RefBarcode state from the timer.
        /// For the timer state, the string cast fails and the catch reads the holder's field
        /// instead.
        /// </summary>
        private void ProcessEnter(object obj)
        {
            lock (locker)
            {
                string barcode;
                try
                {
                    barcode = (string)obj;
                }
                catch (Exception)
                {
                    barcode = (string)((RefBarcode)obj).barcode;
                }

                // Cleared before sending, so a later Enter or timeout does not send the same text
                // again.
                refBarcode.barcode = null;

                ClearInput();

                if (!string.IsNullOrEmpty(barcode))
                {
                    OnPreComplete();

                    // Drops all per-device buffers; the next key from each device starts a new
                    // one.
                    barcodes.Clear();                    

                    // Sends the same text for both arguments with type Invalid. Nothing is sent
                    // when there is no owner form or sender.
                    FormStack.OwnerForm?.BarcodeSender
                        ?.SendBarcode(barcode, barcode, BarcodeType.Invalid, true);
                }
                
                ClearInput();
            }
        }

        private void OnPreComplete()
        {
            IsPreEnter = true;            
            PreComplete?.Invoke(null, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Mutable box shared between CharInput and the timer callback.
    /// </summary>
    class RefBarcode
    {
        public object barcode;
    }

    /// <summary>
    /// Per-device buffer; LastTicks holds the event time of the last Unicode character appended.
    /// </summary>
    class KeyInterceptorEvent
    {
        public KeyInterceptorEvent()
        {
            this.Barcode = new StringBuilder();
        }

        public StringBuilder Barcode { get; set; }
        public long LastTicks { get; set; }

        public void Clear()
        {
            this.Barcode.Clear();
            this.LastTicks = 0;
        }
    }
}
