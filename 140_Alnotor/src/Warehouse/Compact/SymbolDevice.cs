/*
 * Wraps a Symbol or Motorola handheld's barcode reader, display backlight and audio behind the
 * CommonDevice interface. The constructor picks display and audio devices into static fields
 * shared by all instances, and on MC1000 units it starts a background loop that switches the
 * backlight off some time after Wakeup last lit it. TurnOnScanner lazily creates the reader and
 * submits a read; each ReadNotify either hands the text to the current form or OnScan, or re-arms
 * the reader. Dispose stops the backlight loop, releases the reader and disposes the static
 * controllers.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

using Symbol.Barcode;
using Symbol.Generic;
using Symbol.ResourceCoordination;

using Symbol.Exceptions;

using Alnotor.CompactForms;

using System.Windows.Forms;

namespace Alnotor.Warehouse.Compact
{
    public sealed class SymbolDevice : CommonDevice
    {
        /// <summary>
        /// Static, so every instance and the backlight thread share the same display, controllers
        /// and deadline; a second constructor call replaces them.
        /// </summary>
        private static Symbol.Display.Device display;
        private static Symbol.Display.Controller displayController;
        private static System.Threading.Thread backlightOffLoopThread;
        /// <summary>
        /// Deadline after which BacklightOffLoop turns the backlight off; DateTime.MaxValue means
        /// no pending turn-off.
        /// </summary>
        private static DateTime backlightTunOffTime;
        private static readonly object backlightLock = new object();

        private static Symbol.Audio.Device audio;
        private static Symbol.Audio.Controller audioController;

        [DllImport("Coredll")]
        private static extern uint KernelIoControl(
            uint dwIoControlCode, IntPtr lpInBuf, uint nInBufSize,
            byte[] buf, uint nOutBufSize, ref uint lpBytesReturned);

        private Symbol.Barcode.Reader reader = null;
        private Symbol.Barcode.ReaderData readerData = null;
        private EventHandler scanEventHandler = null;
        /// <summary>
        /// Set once the user declines a reset after a SCAN_Enable failure, after which InitReader
        /// never tries again for this instance.
        /// </summary>
        private bool preventInitReader = false;

        internal SymbolDevice()
        {
            if (!MainApp.ForbidBacklightControl)
                display = (Symbol.Display.Device)Symbol.StandardForms.SelectDevice.Select(Symbol.Display.Controller.Title, Symbol.Display.Device.AvailableDevices);
            if (display != null)
            {
                switch (display.DisplayType)
                {
                    case Symbol.Display.DisplayType.Standard: displayController = new Symbol.Display.StandardDisplay(display); break;
                    case Symbol.Display.DisplayType.Simulated: displayController = new Symbol.Display.SimulatedDisplay(display); break;
                }

                // Only MC1000 units get the auto-off loop; IsMC1000 reads the device id, so
                // TerminalInfo must be usable here.
                if (IsMC1000())
                {
                    backlightOffLoopThread = new System.Threading.Thread(BacklightOffLoop);
                    backlightOffLoopThread.Start();
                }
            }

            audio = (Symbol.Audio.Device)Symbol.StandardForms.SelectDevice.Select(Symbol.Audio.Controller.Title, Symbol.Audio.Device.AvailableDevices);
            if (audio != null)
            {
                switch (audio.AudioType)
                {
                    case Symbol.Audio.AudioType.Standard: audioController = new Symbol.Audio.StandardAudio(audio); break;
                    case Symbol.Audio.AudioType.Simulated: audioController = new Symbol.Audio.SimulatedAudio(audio); break;
                }
            }
        }

        public static bool IsCurrentDeviceASymbolDevice()
        {
            // The OEM string is lowercased, so "Symbol MC3000" and "MOTOROLA ..." both match their
            // prefix.
            string a = OpenNETCF.EnvironmentEx.OemInfo.ToLower();
            if (a.StartsWith("symbol")) return true;
            if (a.StartsWith("motorola")) return true;
            return false;
        }

        private static string deviceId = "";

        public static string GetDeviceId()
        {
            // The id is cached only after a successful format with a terminal number, so later
            // calls skip TerminalInfo.
            if (deviceId != "")
                return deviceId;
            byte[] uniqueID = null;
            TerminalInfo terminalInfo = null;

            try
            {
                terminalInfo = new TerminalInfo();
                uniqueID = terminalInfo.UniqueUnitID;
                if (uniqueID == null)
                    throw new Exception(LocalizationResources.GetString("Core\\Core\\SymbolDevice.cs:33"));
            }
            catch (Exception exc)
            {
                // Any failure reading the unit id, including a null id, is rethrown wrapped with
                // this method's name.
                throw new Exception("SymbolDevice.GetDeviceId", exc);
            }

            try
            {
                StringBuilder builderID = new StringBuilder();
                for (int nbyte = 0; nbyte < uniqueID.Length; nbyte++)
                {
                    builderID.Append(string.Format("{0:X2}", uniqueID[nbyte]));
                    // The hyphen follows bytes at index 4, 8, 12 and so on: for six bytes b0..b5
                    // the result is "b0b1b2b3b4-b5", a first group of five bytes then groups of
                    // four.
                    if (nbyte > 0 && nbyte % 4 == 0) builderID.Append("-");
                }
                string terminalIdCommon = builderID.ToString();

                if (terminalInfo != null)
                {
                    int terminalIdDigits = terminalInfo.ConfigData.TERMINAL;
                    // A terminal number of -1 returns the byte string alone, and that value is not
                    // cached.
                    if (terminalIdDigits == -1)
                        return terminalIdCommon;
                    deviceId = terminalIdDigits.ToString() + "-" + terminalIdCommon;
                    return deviceId;
                }

                deviceId = terminalIdCommon;
                return terminalIdCommon;
            }
            catch (Exception exc)
            {
                throw new Exception("SymbolDevice.GetDeviceId formatting bytes", exc);
            }
        }


        /// <summary>
        /// Returns true only when a new reader was created and enabled; an existing reader or the
        /// prevent flag returns false without touching anything.
        /// </summary>
        private bool InitReader()
        {
            try
            {
                if (reader != null) return false;

                if (preventInitReader) return false;
                reader = new Symbol.Barcode.Reader();
                readerData = new Symbol.Barcode.ReaderData(Symbol.Barcode.ReaderDataTypes.Text, Symbol.Barcode.ReaderDataLengths.MaximumLabel);
                scanEventHandler = new EventHandler(MyReader_ReadNotify);

                reader.Actions.Enable();
                // No code-id prefix is requested, so the label text arrives without a symbology
                // marker.
                reader.Parameters.CodeIdType = CodeIdTypes.None;
                return true;
            }
            catch (OperationFailureException oe)
            {
                // Only the SCAN_Enable failure is offered to the user; any other
                // OperationFailureException just returns false.
                if (oe.Message == "SCAN_Enable")
                {
                    DialogResult ans = Alnotor.CompactForms.MessageBox.Show(LocalizationResources.GetString("Core\\Core\\SymbolDevice.cs:104"), "",
                             MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (ans == DialogResult.Yes)
                    {
                        SoftReset();
                    }
                    else
                    {
                        reader = null;
                        readerData = null;
                        Log.Write(LocalizationResources.GetString("Core\\Core\\SymbolDevice.cs:114"), oe);
                        // Blocks all future InitReader attempts so the user is not asked again on
                        // every TurnOnScanner.
                        this.preventInitReader = true;
                    }
                }
                return false;
            }
            catch (Exception exc)
            {
                // Clearing both fields lets a later TurnOnScanner retry creating the reader.
                reader = null;
                readerData = null;
                Log.Write(LocalizationResources.GetString("Core\\Core\\SymbolDevice.cs:125"), exc);
                return false;
            }
        }

        private void TermReader()
        {
            try
            {
                if (reader != null)
                {
                    // The reader is disabled before disposal and the field cleared so InitReader
                    // can create a fresh one.
                    reader.Actions.Disable(); reader.Dispose(); reader = null;
                }
                if (readerData != null)
                {
                    readerData.Dispose(); readerData = null;
                }
            }
            catch (Exception exc)
            {
                Log.Write(LocalizationResources.GetString("Core\\Core\\SymbolDevice.cs:162"), exc);
            }
        }

        public override void TurnOnScanner()
        {
            try
            {
                InitReader();
                if (reader != null && readerData != null)
                {
                    // Removing before adding keeps exactly one subscription when TurnOnScanner is
                    // called repeatedly, for instance from the ReadNotify retry path.
                    reader.ReadNotify -= scanEventHandler;
                    // Cancels any read still pending before a new read is queued into readerData.
                    reader.Actions.Flush();
                    reader.ReadNotify += scanEventHandler;
                    reader.Actions.Read(readerData);
                }
            }
            catch (Exception exc)
            {
                Log.Write(LocalizationResources.GetString("Core\\Core\\SymbolDevice.cs:189"), exc);
            }
        }
        
        public override void TurnOffScanner()
        {
            try
            {
                if (reader != null)
                {
                    reader.ReadNotify -= scanEventHandler;
                    // The reader stays enabled; only the handler is detached and pending reads
                    // flushed, so TurnOnScanner can resume without reinitialising.
                    reader.Actions.Flush();
                }
            }
            catch (Exception exc)
            {
                Log.Write(LocalizationResources.GetString("Core\\Core\\SymbolDevice.cs:211"), exc);
            }
        }

        private void MyReader_ReadNotify(object sender, EventArgs e)
        {
            Symbol.Barcode.ReaderData TheReaderData = reader.GetNextReaderData();
            if (TheReaderData.Result == Symbol.Results.SUCCESS)
            {
                HandleData(TheReaderData);
            }
            else
            {
                // For these two result codes the handler returns without re-arming the reader; any
                // other failure re-arms it through TurnOnScanner.
                if ((int)TheReaderData.Result == unchecked((int)0xA000001D) || (int)TheReaderData.Result == unchecked((int)0xA000001F))
                {
                    return;
                }
                TurnOnScanner();
            }
        }

        private void HandleData(Symbol.Barcode.ReaderData TheReaderData)
        {
            Symbol.Barcode.ReaderData MyData = TheReaderData as Symbol.Barcode.ReaderData;
            // The current form gets the first chance at the text; OnScan runs when no such form is
            // open or the form does not capture it.
            Alnotor.CompactForms.Form form = FormStack.Current as Alnotor.CompactForms.Form;
            if (form == null) OnScan(MyData.Text);
            else if (!form.CaptureExternalBarcode(MyData.Text)) OnScan(MyData.Text);
        }

        public override void Wakeup()
        {
            if (displayController != null && !MainApp.ForbidBacklightControl)
            {
                // Each wake pushes the deadline to five seconds ahead; since the loop checks every
                // 30 seconds, the backlight goes off between about 5 and 35 seconds later.
                backlightTunOffTime = DateTime.Now.AddSeconds(5);
                displayController.BacklightState = Symbol.Display.BacklightState.On;
                // Requested level 4 is clamped to the highest available index: with 3 intensity
                // levels it becomes 2.
                int level = 4;
                if (level >= displayController.BacklightIntensityLevels)
                    level = displayController.BacklightIntensityLevels - 1;
                displayController.BacklightIntensityLevel = level;
            }

            base.Wakeup();
        }

        private static void BacklightOffLoop()
        {
            // Runs until Dispose clears the thread field, the display controller is missing, or
            // backlight control is forbidden; Dispose may wait up to one sleep period before the
            // loop notices.
            while (backlightOffLoopThread != null && displayController != null && !MainApp.ForbidBacklightControl)
            {
                System.Threading.Thread.Sleep(30 * 1000);
                lock (backlightLock)
                {
                    // Rechecked under the lock so a Dispose that happened during the sleep stops
                    // the loop before it touches the disposed controller.
                    if (backlightOffLoopThread == null)
                        break;
                    if (DateTime.Now > backlightTunOffTime)
                    {
                        displayController.BacklightState = Symbol.Display.BacklightState.Off;
                        // Resetting the deadline to MaxValue turns the backlight off once per wake
                        // instead of on every pass.
                        backlightTunOffTime = DateTime.MaxValue;
                    }
                }
            }
        }

        private static bool askedAboutMC1000 = false;
        private static bool isMC1000 = false;
        public static bool IsMC1000()
        {
            // The answer is computed on the first call and reused afterwards.
            if (askedAboutMC1000) return isMC1000;
            var id = GetDeviceId();
            // The check relies on GetDeviceId returning the terminal number as a prefix, such as
            // "1024-0012AB34CD-...".
            isMC1000 = (id != null && id.StartsWith("1024-") || id.StartsWith("1028-"));
            askedAboutMC1000 = true;
            return isMC1000;
        }

        public static void BeepError()
        {
            // Does nothing when no audio device was selected in the constructor.
            if (audioController != null)
                audioController.PlayAudio(1500, 600);
        }

        public override void Dispose()
        {
            // Clearing the field under the same lock the loop uses guarantees the loop sees it
            // before its next backlight change.
            lock (backlightLock)
                backlightOffLoopThread = null;

            // The scanner is detached and flushed before TermReader disables and disposes it.
            TurnOffScanner();
            TermReader();

            if (displayController != null)
                displayController.Dispose();
            if (audioController != null)
                audioController.Dispose();
        }
    }
}
