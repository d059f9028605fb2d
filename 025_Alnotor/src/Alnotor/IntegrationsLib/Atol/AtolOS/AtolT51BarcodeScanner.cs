/*
 * Controls a hardware barcode scanner model by sending broadcasts to a vendor barcode service. It
 * switches that service's data output between "0" and "4" as the app gains and loses the
 * foreground. A private lifecycle state, changed only under _turnLock, records whether the app
 * owns the scanner, has handed it to another activity, has opened the service settings, or is
 * disposed. OnPause, OnResume, ShowSettings and Dispose all move through this state. Before
 * leaving, the key state is saved, the scan keys are forced on and the receiver is unregistered;
 * on return the receiver is re-registered and the saved key state restored.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Android.Content;
using Android.Views;

using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.IntegrationsLib.Atol.AtolOS.API;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;

namespace Alnotor.IntegrationsLib.Atol.AtolOS
{
	/// <summary>
	/// Barcode scanner implementation for ATOL Device T51-A.
	/// </summary>
	public sealed class AtolT51BarcodeScanner : BarcodeScanner
	{
		private const string BarcodeServicePackage = "ru.atol.barcodeservice";
		private const string BarcodeServiceReceiver = "ru.atol.barcodeservice.app.service.ScanReceiver";
		private const string BarcodeServiceLauncher = "ru.atol.barcodeservice.app.ui.LauncherActivity";
		/// <summary>
		/// Compared with the running app's own package to choose how TurnOff and TurnOn behave.
		/// </summary>
		private const string ScannerServicePackage = "com.alnotor.android.scannerservice";
		private const string FirstRunMessage = "ATOL T51 scanner setup instructions";

		private readonly Context _context;
		private readonly IntentReceiver _intentReceiver;
		private readonly AtolOS_BroadcastReceiver _receiver;

		private readonly List<Keycode> _keycodes = new List<Keycode>
		{
			Keycode.F10,
			Keycode.F11,
			Keycode.F12,
		};

		private readonly List<BarcodeType> _defaultTypes = new List<BarcodeType>
		{
			BarcodeType.EAN8,
			BarcodeType.EAN13,
			BarcodeType.UPCA,
			BarcodeType.UPCE,
			BarcodeType.Codabar,
			BarcodeType.Code128,
			BarcodeType.Code39,
			BarcodeType.Code93,
			BarcodeType.ITF,
			BarcodeType.GS1_Databar,
			BarcodeType.GS1_Databar_Expanded,
			BarcodeType.PDF417,
			BarcodeType.DataMatrix,
			BarcodeType.QR,
		};

		private volatile bool _isTurnOn;
		private readonly object _turnLock;
		/// <summary>
		/// Key state saved by PrepareReceiverForExternalActivity and replayed by
		/// RestoreAfterExternalActivity.
		/// </summary>
		private bool _turnBeforePause;
		/// <summary>
		/// Starts as ZalvaVikActive, the enum's first member, so an OnResume restore does nothing
		/// until a pause or a settings launch has run.
		/// </summary>
		private ScannerLifecycleState _lifecycleState;

		public AtolT51BarcodeScanner(Context context)
		{
			_turnLock = new object();
			_context = context ?? throw new ArgumentNullException(nameof(context));

			_receiver = new AtolOS_BroadcastReceiver(_context);
			_receiver.BarcodeCallback += OnScan;
			_intentReceiver = new IntentReceiver(_receiver);
			_receiver.RegisterReceiver(_intentReceiver);

			// The constructor treats the app as active and sets data output "0" immediately.
			SetDataOutput("0");

			// Enable barcode types after first start
			if (PreferenceUtils.Instance.IsFirstRun)
			{
				EnableFirstRunBarcodeTypes();
				// Queued on the thread pool so the constructor returns without waiting for the
				// message box.
				ThreadPool.QueueUserWorkItem(_ => ShowFirstRunMessage());

				PreferenceUtils.Instance.IsFirstRun = false;
			}
		}

		public override bool IsTurnedOn => _isTurnOn;

		public override void ShowSettings()
		{
			try
			{
				var intent = new Intent();
				intent.SetComponent(new ComponentName(
					BarcodeServicePackage,
					BarcodeServiceLauncher));
				intent.SetFlags(ActivityFlags.NewTask);
				// The state changes before StartActivity, so the OnPause this triggers sees
				// ScannerSettings and skips the external-keyboard switch; if the launch throws,
				// the catch restores the state.
				PrepareForScannerSettings();
				_context.StartActivity(intent);
			}
			catch (Exception e)
			{
				Log.Write("ATOL T51 scanner settings error", e);
				RestoreAfterExternalActivity();
			}
		}

		protected override void OnPause()
		{
			lock (_turnLock)
			{
				if (_lifecycleState == ScannerLifecycleState.ScannerSettings)
				{
					// Settings were already opened by ShowSettings, so the receiver and output are
					// already switched and this pause is only logged.
					LogLifecycleTransition(ScannerLifecycleState.ScannerSettings, ScannerLifecycleState.ScannerSettings, "scanner settings pause");
					base.OnPause();
					return;
				}

				// Already handed over: only "4" is resent, without saving the key state again,
				// which would overwrite the value saved at the first pause.
				if (_lifecycleState == ScannerLifecycleState.ExternalKeyboard)
				{
					base.OnPause();
					SetDataOutput("4");
					return;
				}

				if (_lifecycleState == ScannerLifecycleState.Disposed)
				{
					base.OnPause();
					return;
				}

				// A two-step transition: SwitchingToExternal while the receiver is detached, then
				// ExternalKeyboard once output "4" is sent.
				var previousState = _lifecycleState;
				_lifecycleState = ScannerLifecycleState.SwitchingToExternal;
				LogLifecycleTransition(previousState, _lifecycleState, "application pause");

				PrepareReceiverForExternalActivity();
				base.OnPause();
				SetDataOutput("4");
				previousState = _lifecycleState;
				_lifecycleState = ScannerLifecycleState.ExternalKeyboard;
				LogLifecycleTransition(previousState, _lifecycleState, "external keyboard ready");
			}
		}

		protected override void OnResume()
		{
			base.OnResume();
			RestoreAfterExternalActivity();
		}

		protected override void TurnOffInternal()
		{
			lock (_turnLock)
			{
				// Inside the scanner service app, turning off still forces the keys on and sets
				// output "4", but IsTurnedOn reports false.
				if (IsScannerService)
				{
					SetDataOutput("4");
					ToggleScanKeysCore(true, force: true);
					_isTurnOn = false;
					return;
				}

				ToggleScanKeysCore(false);
			}
		}

		protected override void TurnOnInternal()
		{
			lock (_turnLock)
			{
				if (IsScannerService)
				{
					SetDataOutput("0");
				}

				ToggleScanKeysCore(true);
			}
		}

		public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
		{
			if (enableOnlyThis)
				DisableAllBarcodeTypes();

			ToggleBarcodeType(type, true);
		}

		public override void DisableBarcodeType(BarcodeType type)
		{
			ToggleBarcodeType(type, false);
		}

		private void PrepareForScannerSettings()
		{
			lock (_turnLock)
			{
				if (_lifecycleState == ScannerLifecycleState.ScannerSettings)
					return;

				var previousState = _lifecycleState;
				_lifecycleState = ScannerLifecycleState.SwitchingToExternal;
				LogLifecycleTransition(previousState, _lifecycleState, "open scanner settings");

				PrepareReceiverForExternalActivity();
				SetDataOutput("4");
				previousState = _lifecycleState;
				_lifecycleState = ScannerLifecycleState.ScannerSettings;
				LogLifecycleTransition(previousState, _lifecycleState, "scanner settings ready");
			}
		}

		private void RestoreAfterExternalActivity()
		{
			lock (_turnLock)
			{
				// Restoring happens once per departure; an active or disposed scanner is left as
				// it is.
				if (_lifecycleState == ScannerLifecycleState.ZalvaVikActive ||
					_lifecycleState == ScannerLifecycleState.Disposed)
					return;

				var previousState = _lifecycleState;
				_lifecycleState = ScannerLifecycleState.SwitchingToZalvaVik;
				LogLifecycleTransition(previousState, _lifecycleState, "application resume");

				_receiver.RegisterReceiver(_intentReceiver);
				// Reapplies the key state from before departure; without force this sends nothing
				// if the keys are already in that state.
				ToggleScanKeysCore(_turnBeforePause);
				SetDataOutput("0");
				previousState = _lifecycleState;
				_lifecycleState = ScannerLifecycleState.ZalvaVikActive;
				LogLifecycleTransition(previousState, _lifecycleState, "ZalvaVik ready");
			}
		}

		private void PrepareReceiverForExternalActivity()
		{
			// Must run before the forced toggle below, which would otherwise leave true as the
			// saved state.
			_turnBeforePause = _isTurnOn;
			ToggleScanKeysCore(true, force: true);
			_receiver.UnregisterReceiver(_intentReceiver);
		}

		private void ToggleScanKeysCore(bool enable, bool force = false)
		{
			// Callers hold _turnLock, and the broadcasts are sent synchronously; force bypasses
			// the cache check so they go out even when _isTurnOn already equals enable.
			if (!force && _isTurnOn == enable)
				return;

			try
			{
				foreach (var keycode in _keycodes)
				{
					ToggleScanKey(keycode, enable);
				}

				// Updated only after all keys succeed; a failing broadcast leaves the old value.
				_isTurnOn = enable;
			}
			catch (Exception e)
			{
				Log.Write(e);
			}
		}

		private void ToggleScanKey(Keycode keycode, bool enable)
		{
			var intent = new Intent("com.xcheng.scanner.action.ACTION_CONTROL_SCANKEY");
			intent.PutExtra("extra_scankey_code", (int)keycode);
			intent.PutExtra("extra_scankey_STATUS", enable);

			SendAtolOsIntent(intent);
		}

		private void EnableFirstRunBarcodeTypes()
		{
			foreach (var type in _defaultTypes)
			{
				ToggleBarcodeType(type, true);
			}
		}

		private void ShowFirstRunMessage()
		{
			try
			{
				MessageBox.Show(
					_context,
					LR.Get(FirstRunMessage),
					LR.Get("Initial setup"),
					MessageBoxButtons.OK);
			}
			catch (Exception e)
			{
				Log.Write(e);
			}
		}

		private void ToggleBarcodeType(BarcodeType barcodeType, bool enable)
		{
			if (!BarcodeTypeMapper.TypeToString.TryGetValue(barcodeType, out var keyCode))
				return;

			var intent =
				new Intent(enable
					? "com.xcheng.scanner.action.ENABLE_SCANTYPE_BROADCAST"
					: "com.xcheng.scanner.action.DISABLE_SCANTYPE_BROADCAST");

			intent.PutExtra("scantype", keyCode);
			SendAtolOsIntent(intent);
		}

		private void DisableAllBarcodeTypes()
		{
			// Disables every type the mapper knows, whether or not it was enabled.
			foreach (var map in BarcodeTypeMapper.TypeToString)
			{
				ToggleBarcodeType(map.Key, false);
			}
		}

		private void SetDataOutput(string dataOutput)
		{
			try
			{
				var intent = new Intent(BarcodeServicePackage + ".action.SET_PROPERTY");
				// The property number and the output values are passed to the service unchanged.
				intent.PutExtra("PROPERTY_NUMBER", 5);
				intent.PutExtra("PROPERTY_VALUE", dataOutput);
				SendAtolOsIntent(intent);

				Log.Write("ATOL T51 scanner data output: " + dataOutput, Log.LogType.Debug);
			}
			catch (Exception e)
			{
				Log.Write("ATOL T51 scanner data output error", e);
			}
		}

		private void SendAtolOsIntent(Intent intent)
		{
			intent.AddFlags(ActivityFlags.IncludeStoppedPackages);
			intent.SetComponent(new ComponentName(BarcodeServicePackage, BarcodeServiceReceiver));
			_context.SendBroadcast(intent);
		}

		private void LogLifecycleTransition(ScannerLifecycleState previousState, ScannerLifecycleState currentState, string reason)
		{
			Log.Write(
				$"ATOL T51 scanner lifecycle: {previousState} -> {currentState}; reason: {reason}; scan keys enabled: {_isTurnOn}",
				Log.LogType.Debug);
		}

		/// <summary>
		/// An ordinal, case-sensitive match of the hosting app's package name.
		/// </summary>
		private bool IsScannerService => string.Equals(
			_context.PackageName,
			ScannerServicePackage,
			StringComparison.Ordinal);

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				lock (_turnLock)
				{
					// Once the state is Disposed, later Dispose calls skip the broadcasts and the
					// unregistering.
					if (_lifecycleState != ScannerLifecycleState.Disposed)
					{
						var previousState = _lifecycleState;
						ToggleScanKeysCore(true, force: true);
						SetDataOutput("4");
						_lifecycleState = ScannerLifecycleState.Disposed;
						LogLifecycleTransition(previousState, _lifecycleState, "dispose");

						_receiver.BarcodeCallback -= OnScan;
						_receiver.UnregisterReceiver(_intentReceiver);
					}
				}
			}

			base.Dispose(disposing);
		}

		private enum ScannerLifecycleState
		{
			ZalvaVikActive,
			SwitchingToExternal,
			ExternalKeyboard,
			ScannerSettings,
			SwitchingToZalvaVik,
			Disposed,
		}
	}
}
