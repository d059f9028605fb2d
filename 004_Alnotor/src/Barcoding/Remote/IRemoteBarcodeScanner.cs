/*
 * Contract for a disposable remote scanner module. It covers starting, stopping and powering the
 * module, decoder connection, enabling or disabling barcode types, backing up and restoring
 * symbology settings, and settings and scan-button availability.
 */
using System;

namespace Alnotor.Barcoding.Remote
{
    public interface IRemoteBarcodeScanner : IDisposable
    {
        bool IsSupportCheckMark();
        void BackupSymbologySettings();
        void RestoreSymbologySettings();
        void StopScannerModule();
        void StartScannerModule();
        void EnableDefaultBarcodeTypes();
        void EnableBarcodeType(Barcoding.BarcodeType type, bool enableOnlyThis);
        void DisableBarcodeType(Barcoding.BarcodeType type);
        void TurnOn();
        void TurnOff();
        bool IsTurnedOn { get; }
        bool IsQRCodeEnabled { get; set; }
        void Initialize();
        bool ConnectToDecoder();
        bool DisconnectFromDecoder();
        bool IsSettingsAvailable { get; }
        void ShowSettings();
        bool ShowScanButton { get; }
    }
}
