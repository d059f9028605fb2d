/*
 * Device layer for terminals whose OEM string starts with SYMBOL or MOTOROLA. The constructor
 * checks the OEM string, ends keyicons.exe, selects display and audio devices into static
 * controllers, enlarges the large font on MC2100, and hooks F6/F7 volume keys on MC65. Model
 * checks share one lazily read terminal id. GetDeviceId builds and caches an ID from the unit ID,
 * ESN and model. The scanner, imager, Bluetooth and network objects are created on first access
 * and released in Dispose.
 */
using System;
using System.Collections.Generic;

using System.Text;
using System.Runtime.InteropServices;
namespace Alnotor.Warehouse.Compact
{
    public partial class SymbolMobileComputer : MobileComputer
    {
        #region Types of symbol devices
        /// <summary>
        /// File id SNxxxxxx.html, at https://services.zebra.com/ouaf/anon/viewFile?I_FileId=SN117588&I_DownloadUrl=true
        /// </summary>
        private const int MODEL_ID_MC1000_CE42 = 1024;
        /// <summary>
        /// (MC1000 Mobile Computer with CE50); file SNxxxxxx.html, at https://services.zebra.com/ouaf/anon/viewFile?I_FileId=SN117588&I_DownloadUrl=true
        /// </summary>
        private const int MODEL_ID_MC1000_CE50 = 1028;
        /// <summary>
        /// MT2000 Mobile Computer WIFI, Batch mode; file SNxxxxxx.html, at https://services.zebra.com/ouaf/anon/viewFile?I_FileId=SN117586&I_DownloadUrl=true
        /// </summary>
        private const int MODEL_ID_MT2000_BATCH = 2311;
        /// <summary>
        /// MT2000 Mobile Computer WIFI, WPA/PSK mode, Enterprise Mode; file SNxxxxxx.html, at https://services.zebra.com/ouaf/anon/viewFile?I_FileId=SN117586&I_DownloadUrl=true
        /// </summary>
        private const int MODEL_ID_MT2000_WIFI = 2305;
        /// <summary>
        /// File id SNxxxxxx.html, 
        /// at https://services.zebra.com/ouaf/anon/viewFile?I_FileId=SN117587&I_DownloadUrl=true 
        /// odr at http://www.symbol.com/Service/DeviceTypes.htm
        /// </summary>
        private const int MODEL_ID_MC2100_WIFI = 528;

        /// <summary>
        /// Used only as the fallback in IsMC65 when the USB product name check does not decide.
        /// </summary>
        private const int MODEL_ID_MC65 = 0x3100;
        /// <summary>
        /// Null until IsMC65 has run once; after that it is cached for the process.
        /// </summary>
        private static bool? ismc65 = null;
        private SymbolMobileComputer.InternalScanner internalScanner = null;
        private SymbolPhotoImager internalImager = null;
        private SymbolMobileComputer.InternalAudio internalAudio = new SymbolMobileComputer.InternalAudio();
        private BluetoothInterface bluetooth = null;
        /// <summary>
        /// These static device and controller fields are shared by every instance; Dispose disposes
        /// the controllers and nulls them.
        /// </summary>
        private static Symbol.Display.Device display;
        private static Symbol.Display.Controller displayController;
        private static Symbol.Audio.Device audio;
        /// <summary>
        /// InternalAudio plays its tones through this static controller.
        /// </summary>
        private static Symbol.Audio.Controller audioController;
        private SymbolNetworkManager networkManager;
        #endregion

        /// <summary>
        /// Once set, the PhotoImager and Bluetooth getters stop creating new objects.
        /// </summary>
        private bool disposing = false;

        /// <summary>
        /// Both imports take a null handle and read or write one packed volume value.
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern int waveOutSetVolume(IntPtr hwo, int dwVolume);
        [DllImport("coredll.dll")]
        private static extern int waveOutGetVolume(IntPtr hwo, ref int dwVolume);

        /// <summary>
        /// Six evenly spaced levels, 13107 apart, from 0 to 65535; they serve both as bracket
        /// bounds in GetVolumeIndex and as the values written by VolumeUp and VolumeDown.
        /// </summary>
        private static int[] VolumeLevels = new int[] { 0, 13107, 26214, 39321, 52428, 65535 };

        /// <summary>
        /// Throws InvalidOperationException on a device that fails the OEM check, before touching
        /// any Symbol API.
        /// </summary>
        public SymbolMobileComputer()
        {
            //confirm the reader is being executed on a Symbol device.
            if (!IsCurrentDeviceASymbolDevice())
            {
                throw new InvalidOperationException(LR.Get("The terminal is not a Motorola device (Symbol)."));
            }
            System.Diagnostics.Process p = ToolHelp.GetProcess("keyicons.exe");
            if (p != null)
            {
                p.Kill();
            }
            // When backlight control is forbidden, no display is selected here and the static
            // display keeps whatever value it already had.
            if (!Alnotor.Warehouse.Compact.MainApp.ForbidBacklightControl)
            {
                display = (Symbol.Display.Device)Symbol.StandardForms.SelectDevice.Select(Symbol.Display.Controller.Title, Symbol.Display.Device.AvailableDevices);
            }
            Symbol.Barcode.Device[] devs = Symbol.Barcode.Device.AvailableDevices;
            if (display != null)
            {
                // A display type other than the two handled leaves displayController unchanged.
                switch (display.DisplayType)
                {
                    case Symbol.Display.DisplayType.StandardDisplay:
                        displayController = new Symbol.Display.StandardDisplay(display);
                        break;
                    case Symbol.Display.DisplayType.SimulatedDisplay:
                        displayController = new Symbol.Display.SimulatedDisplay(display);
                        break;
                }
            }
            if (IsMC2100())
            {
                // Raises the large font to bold Tahoma 12 only when it is missing or smaller than
                // 12.
                if (Alnotor.CompactForms.FormStyle.CurrentStyle.LargeFont == null || Alnotor.CompactForms.FormStyle.CurrentStyle.LargeFont.Size < 12)
                {
                    Alnotor.CompactForms.FormStyle.CurrentStyle.LargeFont = new System.Drawing.Font("Tahoma", 12, System.Drawing.FontStyle.Bold);
                }
            }
            
            if (IsMC65())
            {
                // Removing before adding keeps a second instance from attaching the key handler
                // twice.
                Alnotor.CompactForms.FormStack.OwnerForm.KeyDown -= OwnerForm_KeyDown;
                Alnotor.CompactForms.FormStack.OwnerForm.KeyDown += OwnerForm_KeyDown;
            }

            audio = (Symbol.Audio.Device)Symbol.StandardForms.SelectDevice.Select(Symbol.Audio.Controller.Title, Symbol.Audio.Device.AvailableDevices);
            if (audio != null)
            {
                switch (audio.AudioType)
                {
                    case Symbol.Audio.AudioType.StandardAudio:
                        audioController = new Symbol.Audio.StandardAudio(audio);

                        break;
                    case Symbol.Audio.AudioType.SimulatedAudio:
                        audioController = new Symbol.Audio.SimulatedAudio(audio);
                        break;
                }
            }
        }

        /// <summary>
        /// Maps the current low-word volume to a step index. Example: a volume of 30000 lies in
        /// [26214, 39321), so the index is 2; exactly 65535 falls in no bracket, so the loop ends
        /// and 5 is returned.
        /// </summary>
        private static int GetVolumeIndex()
        {
            int volume = 0;
            const int WINMM_WAVEOUT_VOLUME_SCALE = 65535;

            // The result code is ignored; on failure volume stays 0 and the index is 0. Both
            // channels are packed in one int, so only the low word (one channel) is used.
            waveOutGetVolume(System.IntPtr.Zero, ref volume);
            volume = volume & 0xFFFF;
            if (volume < 0)
                volume = 0;
            if (volume > WINMM_WAVEOUT_VOLUME_SCALE)
                volume = WINMM_WAVEOUT_VOLUME_SCALE;
            for (int i = 0; i < VolumeLevels.Length - 1; i++)
            {
                if (volume >= VolumeLevels[i] && volume < VolumeLevels[i + 1])
                {
                    return i;
                }
            }
            return VolumeLevels.Length - 1;
        }

        /// <summary>
        /// Example: from index 2, it writes 39321; at index 5 the next index would be 6, which is
        /// past the table, so nothing is written.
        /// </summary>
        private static void VolumeUp()
        {
            int volumeIndex = GetVolumeIndex();
            volumeIndex++;
            if (volumeIndex >= VolumeLevels.Length)
                return;
            SymbolMobileComputer.waveOutSetVolume(System.IntPtr.Zero, VolumeLevels[volumeIndex]);
        }

        /// <summary>
        /// At index 0 the next index would be -1, so the volume stays at 0.
        /// </summary>
        private static void VolumeDown()
        {
            int volumeIndex = GetVolumeIndex();
            volumeIndex--;
            if (volumeIndex < 0)
                return;
            SymbolMobileComputer.waveOutSetVolume(System.IntPtr.Zero, VolumeLevels[volumeIndex]);
        }

        /// <summary>
        /// F6 raises and F7 lowers the volume by one step, on MC65 only.
        /// </summary>
        private void OwnerForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (IsMC65())
            {
                if (e.KeyCode == System.Windows.Forms.Keys.F6)
                    VolumeUp();
                else if (e.KeyCode == System.Windows.Forms.Keys.F7)
                    VolumeDown();
            }
        }

        /// <summary>
        /// For MC65 wav files are exists but not played.
        /// This is a bug.
        /// </summary>
        public static bool NeedEmulateWavScanFile
        {
            get
            {
                return IsMC65();
            }
        }

        /// <summary>
        /// Check whether the current device is a Symbol Device.
        /// </summary>
        /// <returns></returns>
        public static bool IsCurrentDeviceASymbolDevice()
        {
            if (Alnotor.Environment.OemInfo.StartsWith("SYMBOL", StringComparison.InvariantCultureIgnoreCase)
                || Alnotor.Environment.OemInfo.StartsWith("MOTOROLA", StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// -1 means not yet read. GetTerminalModelId fills it, and GetDeviceId may refresh it.
        /// </summary>
        private static int _TERMINAL_MODEL_ID = -1;

        /// <summary>
        /// The first model check reads the terminal id, so it can throw when TerminalInfo fails;
        /// later checks only compare the cached value.
        /// </summary>
        public static bool IsMC1000()
        {
            if (_TERMINAL_MODEL_ID == -1)
                GetTerminalModelId();

            return _TERMINAL_MODEL_ID == MODEL_ID_MC1000_CE42 || _TERMINAL_MODEL_ID == MODEL_ID_MC1000_CE50;
        }

        public static bool IsMT2000()
        {
            if (_TERMINAL_MODEL_ID == -1)
                GetTerminalModelId();

            return _TERMINAL_MODEL_ID == MODEL_ID_MT2000_BATCH || _TERMINAL_MODEL_ID == MODEL_ID_MT2000_WIFI;
        }

        public static bool IsMC2100()
        {
            if (_TERMINAL_MODEL_ID == -1)
                GetTerminalModelId();

            return _TERMINAL_MODEL_ID == MODEL_ID_MC2100_WIFI;
        }

        /// <summary>
        /// Checks the USB mass-storage Product registry value for "MC65" first; if that value lacks
        /// it, or the registry read fails, it falls back to comparing the model id. The answer is
        /// cached in ismc65.
        /// </summary>
        public static bool IsMC65()
        {
            if (_TERMINAL_MODEL_ID == -1)
                GetTerminalModelId();

            if (ismc65 != null)
                return (bool)ismc65;

            try
            {
                using (Microsoft.Win32.RegistryKey rkUsbMode = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Drivers\\USB\\FunctionDrivers\\Mass_Storage_Class"))
                {
                    string productName = rkUsbMode.GetValue("Product") as string;
                    if (productName != null && productName.IndexOf("MC65") >= 0)
                        ismc65 = true;
                }
            }
            catch { }
            if (ismc65 == null)
                ismc65 = _TERMINAL_MODEL_ID == MODEL_ID_MC65;
            return (bool)ismc65;
        }

        /// <summary>
        /// Reading UniqueUnitID inside the try makes a failing TerminalInfo surface as an exception
        /// with message "SymbolDevice.GetDeviceId"; the model id is read after the try.
        /// </summary>
        private static void GetTerminalModelId()
        {
            Symbol.ResourceCoordination.TerminalInfo processorInfo = null;
            try
            {
                processorInfo = new Symbol.ResourceCoordination.TerminalInfo();
                byte[] deviceId = processorInfo.UniqueUnitID;
            }
            catch (Exception ex)
            {
                throw new Exception("SymbolDevice.GetDeviceId", ex);
            }

            _TERMINAL_MODEL_ID = processorInfo.ConfigData.TERMINAL;
        }

        private string cachedCode = string.Empty;
        /// <summary>
        /// Returns the cached ID when there is one. Otherwise it reads the ESN and the unique unit
        /// ID, pads the unit ID to 16 bytes, formats it as dashed hex prefixed with the model id,
        /// then picks the unit-ID form or the model-ESN form. The result is passed through
        /// CleanupDeviceId and cached.
        /// </summary>
        public override string GetDeviceId()
        {
            // An empty string means not yet computed; any non-empty result is returned for the
            // rest of the instance's life.
            if (cachedCode != string.Empty)
                return cachedCode;

            string code = "";
            Symbol.ResourceCoordination.TerminalInfo processorInfo = null;
            byte[] deviceId = null;

            try
            {
                processorInfo = new Symbol.ResourceCoordination.TerminalInfo();
                deviceId = processorInfo.UniqueUnitID;

                code = processorInfo.ESN;
                if (code != null)
                {
                    code = code.Trim();
                    // An ESN containing U+FFFF is discarded, which sends the method down the
                    // unit-ID path.
                    int indexOfInvalidChar = code.IndexOf('\uFFFF');
                    if (indexOfInvalidChar != -1)
                        code = null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("SymbolDevice.GetDeviceId", ex);
            }

            if (deviceId == null)
                throw new Exception(LR.Get("Unique Symbol device ID = null."));

            // Make sure there are 16 bytes in our ID
            if (deviceId.Length < 16)
            {
                byte[] tempID = new byte[16];
                deviceId.CopyTo(tempID, 0);
                for (int i = deviceId.Length; i < 16; i++)
                {
                    tempID[i] = 0;
                }
                deviceId = tempID;
            }

            try
            {
                StringBuilder tempStr = new StringBuilder();
                int i;
                // A dash follows bytes 4, 8 and 12, so 16 bytes give 10, 8, 8 and 6 hex digits,
                // for example 0011223344-55667788-99AABBCC-DDEEFF.
                for (i = 0; i < deviceId.Length; i++)
                {
                    tempStr.Append(String.Format("{0:X2}", deviceId[i]));
                    if ((i > 0) && ((i % 4) == 0))
                    {
                        tempStr.Append("-");
                    }
                }
                string unitId = tempStr.ToString();

                if (processorInfo != null)
                {
                    // Refreshes the cached model id from the same TerminalInfo read, unless it
                    // reports -1.
                    int model_id = processorInfo.ConfigData.TERMINAL;
                    if (model_id != -1)
                        _TERMINAL_MODEL_ID = model_id;
                }

                // Example: with model id 528, the unit ID becomes "528-" followed by the dashed
                // hex.
                if (_TERMINAL_MODEL_ID != -1)
                    unitId = _TERMINAL_MODEL_ID.ToString() + "-" + unitId;

                // Without a usable ESN the unit-ID form is used. With one, the unit-ID form is
                // kept only if it appears in the embedded code list; otherwise the form is
                // model-ESN, or the ESN alone when the model is unknown.
                if (string.IsNullOrEmpty(code))
                {
                    cachedCode = unitId;
                }
                else
                {
                    if (FindOldCode(unitId))
                        cachedCode = unitId;
                    else if (_TERMINAL_MODEL_ID != -1)
                        cachedCode = _TERMINAL_MODEL_ID.ToString() + "-" + code;
                    else
                        cachedCode = code;
                }

                cachedCode = CleanupDeviceId(cachedCode);

                return cachedCode;
            }
            catch (Exception ex)
            {
                throw new Exception("SymbolDevice.GetDeviceId formatting bytes", ex);
            }
        }

        /// <summary>
        /// After this version, we use TERMINAL+ESN.
        /// To keep compatible with some devices, that had old ID generated previously, we do this check.
        /// </summary>
        /// <param name="devId"></param>
        /// <returns></returns>
        private bool FindOldCode(string devId)
        {
            try
            {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(typeof(SymbolMobileComputer).Assembly.GetManifestResourceStream("Alnotor.Compact.Core.Symbol.codes.txt")))
                {
                    if (sr != null)
                    {
                        while (!sr.EndOfStream)
                        {
                            string line = sr.ReadLine();
                            if (line != null)
                                line = line.Trim();
                            if (!string.IsNullOrEmpty(line) && line == devId)
                                return true;
                        }
                    }
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Created on first access and handed this instance, which HandleData uses to reach
        /// AudioPlayer.
        /// </summary>
        public override BarcodeScanner Scanner
        {
            get
            {
                if (internalScanner == null)
                {
                    internalScanner = new SymbolMobileComputer.InternalScanner(this);
                }
                return internalScanner;
            }
        }

        /// <summary>
        /// Once disposing is set, no new imager is created; the getter returns whatever the field
        /// holds.
        /// </summary>
        public override PhotoImager PhotoImager
        {
            get
            {
                if (internalImager == null && !disposing)
                {
                    internalImager = new SymbolPhotoImager();
                }
                return internalImager;
            }
        }

        /// <summary>
        /// Created with the instance, so it is never null here.
        /// </summary>
        public override AudioPlayer AudioPlayer
        {
            get
            {
                return internalAudio;
            }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (bluetooth == null && !disposing)
                {
                    bluetooth = new Microsoft.WindowsMobile.SharedSource.Bluetooth.BluetoothInterface();
                }
                return bluetooth;
            }
        }

        /// <summary>
        /// After the scan, we wait some ms to avoid possible problems with the scanner's laser when we beep after scan
        /// </summary>
        public void UpdateLastScanTime()
        {
            if (internalAudio != null)
            {
                internalAudio.UpdateLastScanTime();
            }
        }

        /// <summary>
        /// Created on first access; unlike the imager and Bluetooth getters, this one does not
        /// check disposing.
        /// </summary>
        public override NetworkManager NetworkInfo
        {
            get
            {
                if (networkManager == null)
                    networkManager = new SymbolNetworkManager();
                return networkManager;
            }
        }

        /// <summary>
        /// Sets disposing first to stop lazy creation. Each controller and service is disposed
        /// inside its own try, so one failure does not stop the rest. A controller whose Dispose
        /// throws is not nulled, and base Dispose runs last.
        /// </summary>
        public override void Dispose()
        {
            disposing = true;
            if (internalScanner != null)
            {
                internalScanner.Dispose();
            }
            if (internalImager != null)
            {
                internalImager.Dispose();
            }
            if (audioController != null)
            {
                try
                {
                    audioController.Dispose();
                    audioController = null;
                }
                catch
                {
                }
            }
            if (displayController != null)
            {
                try
                {
                    displayController.Dispose();
                    displayController = null;
                }
                catch
                {
                }
            }
            if (bluetooth != null)
            {
                try
                {
                    if (bluetooth != null)
                        bluetooth.Dispose();
                    bluetooth = null;
                }
                catch
                {
                }
            }
            if (networkManager != null)
            {
                try
                {
                    networkManager.Dispose();
                }
                catch
                {
                }
            }
            base.Dispose();
        }
    }
}
