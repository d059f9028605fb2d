using System;
using Android.OS;

namespace Com.Alnotor.Barcoding {
	/// <summary>
	/// The cross-process scanner interface (AIDL "com.alnotor.barcoding.IRemoteBarcodeDeviceInterface").
	/// IRemoteBarcodeDeviceInterfaceStub serves it in the plug-in service; its Proxy calls it from the host.
	/// </summary>
	public interface IRemoteBarcodeDeviceInterface : IInterface {
		bool IsSupportCheckMark();
		void BackupSymbologySettings();
		void RestoreSymbologySettings();
		void StopScannerModule();
		void StartScannerModule();
		void EnableDefaultBarcodeTypes();
		void EnableBarcodeType(int type, bool enableOnlyThis);
		void DisableBarcodeType(int type);
		void TurnOn();
		void TurnOff();
		bool GetIsTurnedOn();
		bool GetIsQrCodeEnabled();
		void SetIsQrCodeEnabled(bool enabled);
		void Initialize();
		bool ConnectToDecoder();
		bool DisconnectFromDecoder();
		bool GetIsSettingsAvailable();
		void ShowSettings();
		bool GetShowScanButton();
		bool FormControlOnGlobalKeyDown(long downTime, long eventTime, int action, int code, int repeat, int metaState, int deviceId, int scancode, int flags, int source);
		bool FormControlOnGlobalKeyPress(long downTime, long eventTime, int action, int code, int repeat, int metaState, int deviceId, int scancode, int flags, int source);
		bool FormControlOnGlobalKeyUp(long downTime, long eventTime, int action, int code, int repeat, int metaState, int deviceId, int scancode, int flags, int source);
		bool FormControlOnGlobalTouchEvent(long downTime, long eventTime, int action, int code, int repeat, int metaState, int deviceId, int scancode, int flags, int source);
		void DeviceInitialize();
		void DeviceReinitialize();
		void DeviceWakeup();
		void DeviceOnBeginCheckConnection();
		bool GetDeviceHasNumericKeyboard();
		bool GetDeviceHasKeyboard();
		bool GetDeviceHasArrows();
		bool GetDeviceForceHideActionBar();
		string GetDeviceManufacturer();
		string GetDeviceModelAndCode();
		string CleanupDeviceId(string DeviceId);
		string GetDeviceName();
		int GetDeviceBatteryLifePercent();
	}
}
