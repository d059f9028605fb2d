/*
 * Contract for a disposable remote barcode device. It covers lifecycle calls, connection checks,
 * keyboard and action-bar flags, identity strings, device-id cleanup and battery percentage.
 */
using System;

namespace Alnotor.Barcoding.Remote
{
    public interface IRemoteBarcodeDevice : IDisposable
    {  
        void Initialize();
        void Reinitialize();
        void Wakeup();
        void OnBeginCheckConnection();
        bool HasNumericKeyboard { get; }
        bool HasKeyboard { get; }
        bool HasArrows { get; }

        bool ForceHideActionBar { get; }
  
        string GetManufacturer();
        string GetModelAndCode();
        string CleanupDeviceId(string deviceId);
        string GetDeviceName();
        int BatteryLifePercent { get; }
    }
}
