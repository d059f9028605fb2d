/*
 * Implements the binder stub by forwarding each incoming call to the scanner and device held by a
 * container, which the service supplies by passing itself. Both parts are fetched through the
 * container on every call. When the container or a part is missing, a call returns false, an empty
 * string or 0, or does nothing. NotImplementedException from optional scanner operations is caught
 * and logged once per category through three per-instance flags. Key and touch calls arrive as
 * primitive fields and are rebuilt into Android key events, and the handled flag is sent back to
 * the caller.
 */
using System;
using Com.Alnotor.Barcoding;

namespace Alnotor.Barcoding.Remote
{

    public class RemoteBarcodeDeviceStub : Com.Alnotor.Barcoding.IRemoteBarcodeDeviceInterfaceStub
    {
        /// <summary>
        /// Because parts are read through the container on each call, the stub sees at once any
        /// parts the service replaces or nulls on unbind.
        /// </summary>
        IDeviceAndScannerContainer deviceAndScanner;
        public RemoteBarcodeDeviceStub( IDeviceAndScannerContainer deviceAndScanner_) {
            deviceAndScanner = deviceAndScanner_;        
        }

        /// <summary>
        /// With a null container the getter returns null and the setter discards writes, so each
        /// forwarding method falls back to its default.
        /// </summary>
        protected RemoteBarcodeScannerBase scanner { 
            get{ return deviceAndScanner == null ? null: deviceAndScanner.scanner; }
            set{ if (deviceAndScanner != null ) deviceAndScanner.scanner = value; }
        }
        protected RemoteBarcodeDeviceBase  device { 
            get{ return deviceAndScanner == null ? null: deviceAndScanner.device; }
            set{ if (deviceAndScanner != null ) deviceAndScanner.device = value; }
        }





        /// <summary>
        /// Only NotImplementedException is caught, so any other exception from the scanner reaches
        /// the caller. This flag is shared with RestoreSymbologySettings, so only the first of the
        /// two logs.
        /// </summary>
        public override void BackupSymbologySettings()
        {
            if (scanner != null)
            {
                try
                {
                    scanner.BackupSymbologySettings();
                }
                catch (NotImplementedException)
                {
                    if (!alreadyWNSError2)
                    {
                        Log.Write(LR.GetLog("Saving scanner settings for this device not supported."), Log.LogType.Warn);
                        alreadyWNSError2 = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns "" when there is no device, rather than the unfiltered ID.
        /// </summary>
        public override string CleanupDeviceId(String deviceId)
        {
            if (device != null) return device.CleanupDeviceId(deviceId);
            return "";
        }

        public override bool ConnectToDecoder()
        {
            return scanner != null && scanner.ConnectToDecoder();
        }

        public override void DeviceInitialize()
        {
            if (device != null)
            {
                device.Initialize();
            }
        }

        public override void DeviceOnBeginCheckConnection()
        {
            if (device != null)
            {
                device.OnBeginCheckConnection();
            }
        }

        public override void DeviceReinitialize()
        {
            if (device != null)
            {
                device.Reinitialize();
            }
        }

        public override void DeviceWakeup()
        {
            if (device != null)
            {
                device.Wakeup();
            }
        }

        /// <summary>
        /// Casts the int to BarcodeType without a range check. The flag is shared with
        /// EnableBarcodeType and EnableDefaultBarcodeTypes, so only the first failing call among
        /// the three logs.
        /// </summary>
        public override void DisableBarcodeType(int type)
        {
            if (scanner != null)
            {
                try
                {
                    scanner.DisableBarcodeType((BarcodeType)type);
                }
                catch (NotImplementedException)
                {
                    if (!alreadyWNSError4)
                    {
                        Log.Write(LR.GetLog("Barcode type management is not supported for this scanner."), Log.LogType.Warn);
                        alreadyWNSError4 = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when there is no scanner, and otherwise the scanner's own answer, which
        /// the base class sets to false.
        /// </summary>
        public override bool DisconnectFromDecoder()
        {
            return scanner != null && scanner.DisconnectFromDecoder();
        }

        public override void EnableBarcodeType(int type, bool enableOnlyThis)
        {
            if (scanner != null)
            {
                try
                {
                    scanner.EnableBarcodeType((BarcodeType)type, enableOnlyThis);
                }
                catch (NotImplementedException)
                {
                    if (!alreadyWNSError4)
                    {
                        Log.Write(LR.GetLog("Barcode type management is not supported for this scanner."), Log.LogType.Warn);
                        alreadyWNSError4 = true;
                    }
                }
            }
        }

        public override void EnableDefaultBarcodeTypes()
        {
            if (scanner != null)
            {
                try
                {
                    scanner.EnableDefaultBarcodeTypes();
                }
                catch (NotImplementedException)
                {
                    if (!alreadyWNSError4)
                    {
                        Log.Write(LR.GetLog("Barcode type management is not supported for this scanner."), Log.LogType.Warn);
                        alreadyWNSError4 = true;
                    }
                }
            }
        }


       /// <summary>
       /// Rebuilds an Android KeyEvent from the primitive fields by casting each int to its
       /// matching enum, then wraps it with Handled set to false. A scanner hook claims the event
       /// by setting Handled to true, and the caller returns that flag.
       /// </summary>
       private Android.Views.View.KeyEventArgs CreateKeyEvent(long downTime, long eventTime, int action, int code, int repeat, int metaState, int deviceId, int scancode, int flags, int source)
       {
            var eventX = new Android.Views.KeyEvent(downTime, eventTime, (Android.Views.KeyEventActions)action, (Android.Views.Keycode)code, repeat, (Android.Views.MetaKeyStates)metaState, deviceId, scancode, (Android.Views.KeyEventFlags)flags, (Android.Views.InputSourceType)source);
            return new Android.Views.View.KeyEventArgs(false , eventX.KeyCode, eventX);
        }


        /// <summary>
        /// Returns false when there is no scanner. Otherwise the scanner's OnGlobalKeyDown override
        /// decides the result through kea.Handled.
        /// </summary>
        public override bool FormControlOnGlobalKeyDown(long downTime, long eventTime, int action, int code, int repeat, int metaState, int deviceId, int scancode, int flags, int source)
        {
            if (scanner != null)
            {
                var kea = CreateKeyEvent(downTime, eventTime, action, code, repeat, metaState, deviceId, scancode, flags, source);
                scanner.OnKeyDown(kea);
                return kea.Handled;
            }
            return false;
        }

        public override bool FormControlOnGlobalKeyPress(long downTime, long eventTime, int action, int code, int repeat, int metaState, int deviceId, int scancode, int flags, int source)
        {
            if (scanner != null)
            {
                var kea = CreateKeyEvent(downTime, eventTime, action, code, repeat, metaState, deviceId, scancode, flags, source);
                scanner.OnKeyPress(kea);
                return kea.Handled;
            }
            return false;
        }

        public override bool FormControlOnGlobalKeyUp(long downTime, long eventTime, int action, int code, int repeat, int metaState, int deviceId, int scancode, int flags, int source)
        {
            if (scanner != null)
            {
                var kea = CreateKeyEvent(downTime, eventTime, action, code, repeat, metaState, deviceId, scancode, flags, source);
                scanner.OnKeyUp(kea);
                return kea.Handled;
            }
            return false;
        }

        /// <summary>
        /// OnTouch hands null to OnGlobalTouchEvent, not this event, so kea.Handled stays false and
        /// both branches return false.
        /// </summary>
        public override bool FormControlOnGlobalTouchEvent(long downTime, long eventTime, int action, int code, int repeat, int metaState, int deviceId, int scancode, int flags, int source)
        {
            if (scanner != null)
            {
                var kea = CreateKeyEvent(downTime, eventTime, action, code, repeat, metaState, deviceId, scancode, flags, source);
                scanner.OnTouch(kea);
                return kea.Handled;
            }
            return false;
        }

        /// <summary>
        /// Returns 0 when there is no device, while a device that does not override
        /// BatteryLifePercent reports 100.
        /// </summary>
        public override int GetDeviceBatteryLifePercent()
        {
            if (device != null)
            {
                return device.BatteryLifePercent;
            }
            return 0;
        }

        /// <summary>
        /// This and the boolean getters that follow return false whenever the device or the scanner
        /// is missing.
        /// </summary>
        public override bool GetDeviceForceHideActionBar()
        {
            return device != null && device.ForceHideActionBar;
        }

        public override bool GetDeviceHasArrows()
        {
            return device != null && device.HasArrows;
        }

        public override bool GetDeviceHasKeyboard()
        {
            return device != null && device.HasKeyboard;
        }

        public override bool GetDeviceHasNumericKeyboard()
        {
            return device != null && device.HasNumericKeyboard;
        }

        /// <summary>
        /// Returns "" when there is no device. Otherwise the device builds the model-and-ID string
        /// from the serial, the telephony ID or the Wi-Fi MAC.
        /// </summary>
        public override string GetDeviceModelAndCode()
        {
            if (device != null)
            {
                return device.GetModelAndCode();
            }
            return "";
        }

        public override string GetDeviceName()
        {
            if (device != null)
            {
                return device.GetDeviceName();
            }
            return "";
        }


        public override bool GetIsQrCodeEnabled()
        {
            return scanner != null && scanner.IsQRCodeEnabled;
        }

        public override bool GetIsSettingsAvailable()
        {
            return scanner != null && scanner.IsSettingsAvailable;
        }

        public override bool GetIsTurnedOn()
        {
            return scanner != null && scanner.IsTurnedOn;
        }

        public override bool GetShowScanButton()
        {
            return scanner != null && scanner.ShowScanButton;
        }

        /// <summary>
        /// Reruns only the scanner's own setup. DeviceInitialize covers the device.
        /// </summary>
        public override void Initialize()
        {
            if (scanner != null)
            {
                scanner.Initialize();
            }
        }

        public override bool IsSupportCheckMark()
        {
            return scanner != null && scanner.IsSupportCheckMark();
        }
 
        /// <summary>
        /// Catches only NotImplementedException and shares alreadyWNSError2 with
        /// BackupSymbologySettings, so the restore path logs the same saving message.
        /// </summary>
        public override void RestoreSymbologySettings()
        {
            if (scanner != null)
            {
                try
                {
                    scanner.RestoreSymbologySettings();
                }
                catch (NotImplementedException)
                {
                    if (!alreadyWNSError2)
                    {
                        Log.Write(LR.GetLog("Saving scanner settings for this device not supported."), Log.LogType.Warn);
                        alreadyWNSError2 = true;
                    }
                }
            }
        }

        /// <summary>
        /// When there is no scanner the value is dropped, so a later GetIsQrCodeEnabled still reads
        /// false.
        /// </summary>
        public override void SetIsQrCodeEnabled(bool enabled)
        {
            if (scanner != null)
            {
                scanner.IsQRCodeEnabled = enabled;
            }
        }

        public override void ShowSettings()
        {
            if (scanner != null)
            {
                scanner.ShowSettings();
            }
        }

        /// <summary>
        /// Start and stop share alreadyWNSError3, so a single warning covers both.
        /// </summary>
        public override void StartScannerModule()
        {
            if (scanner != null)
            {
                try
                {
                    scanner.StartScannerModule();
                }
                catch (NotImplementedException)
                {
                    if (!alreadyWNSError3)
                    {
                        Log.Write(LR.GetLog("Scanner module status management is not supported for this device."), Log.LogType.Warn);
                        alreadyWNSError3 = true;
                    }
                }
            }
        }

        public override void StopScannerModule()
        {
            if (scanner != null)
            {
                try
                {
                    scanner.StopScannerModule();
                }
                catch (NotImplementedException)
                {
                    if (!alreadyWNSError3)
                    {
                        Log.Write(LR.GetLog("Scanner module status management is not supported for this device."), Log.LogType.Warn);
                        alreadyWNSError3 = true;
                    }
                }
            }
        }

        public override void TurnOff()
        {
            if (scanner != null)
            {
                scanner.TurnOff();
            }
        }

        /// <summary>
        /// Writes the debug line even when there is no scanner to switch on.
        /// </summary>
        public override void TurnOn()
        {
            Android.Util.Log.Debug("SMARRTT-base", "turn on");
            if (scanner != null)
            {
                scanner.TurnOn();
            }
        }


        /// <summary>
        /// These once-only flags belong to each stub. The service builds a new stub after an
        /// unbind, so each warning can appear again after rebinding.
        /// </summary>
        bool alreadyWNSError2 = false;
        bool alreadyWNSError3 = false;
        bool alreadyWNSError4 = false;

        /// <summary>
        /// Returns "" when there is no device, and otherwise the first word of the manufacturer
        /// name.
        /// </summary>
        public override string GetDeviceManufacturer()
        {
            if (device != null)
            {
                return device.GetManufacturer();
            }
            return "";
        }

    }
}
