/*
 * Carries calls on IRemoteBarcodeDeviceInterface across an Android Binder boundary in both
 * directions. A caller turns an IBinder into the interface with AsInterface. When the service
 * lives in the same process, AsInterface returns the service object itself; otherwise it wraps the
 * binder in the nested Proxy. Each Proxy method writes the interface token and its arguments into
 * a Parcel, sends it under one of the Transaction* codes, checks the reply for a remote exception,
 * then reads the result. On the service side OnTransact matches the code, checks the token, reads
 * the arguments in the same order, calls the abstract method a subclass implements and writes the
 * reply. Both sides depend on the descriptor string, the numeric codes and the argument order
 * matching exactly.
 */
using System;
using System.Runtime.CompilerServices;
using Android.OS;
using Java.Lang;
using Java.Interop;

namespace Com.Alnotor.Barcoding {
	/// <summary>
	/// Base class a service subclasses to expose the device. Because it is itself a Binder, an
	/// instance can be handed out by a bound service and receive transactions directly. Every
	/// interface operation is left abstract for the subclass, so this class only moves data between
	/// parcels and those methods.
	/// </summary>
	public abstract class IRemoteBarcodeDeviceInterfaceStub : Binder, IRemoteBarcodeDeviceInterface {
		/// <summary>
		/// Transaction codes shared by both sides. Proxy sends these named constants, but the case
		/// labels in OnTransact repeat the same numbers as literals. Changing a value here without
		/// changing the matching case label sends the call to a different method or to the default
		/// branch.
		/// </summary>
		internal const int TransactionIsSupportCheckMark = 1;
		internal const int TransactionBackupSymbologySettings = 2;
		internal const int TransactionRestoreSymbologySettings = 3;
		internal const int TransactionStopScannerModule = 4;
		internal const int TransactionStartScannerModule = 5;
		internal const int TransactionEnableDefaultBarcodeTypes = 6;
		internal const int TransactionEnableBarcodeType = 7;
		internal const int TransactionDisableBarcodeType = 8;
		internal const int TransactionTurnOn = 9;
		internal const int TransactionTurnOff = 10;
		internal const int TransactionGetIsTurnedOn = 11;
		internal const int TransactionGetIsQrCodeEnabled = 12;
		internal const int TransactionSetIsQrCodeEnabled = 13;
		internal const int TransactionInitialize = 14;
		internal const int TransactionConnectToDecoder = 15;
		internal const int TransactionDisconnectFromDecoder = 16;
		internal const int TransactionGetIsSettingsAvailable = 17;
		internal const int TransactionShowSettings = 18;
		internal const int TransactionGetShowScanButton = 19;
		internal const int TransactionFormControlOnGlobalKeyDown = 20;
		internal const int TransactionFormControlOnGlobalKeyPress = 21;
		internal const int TransactionFormControlOnGlobalKeyUp = 22;
		internal const int TransactionFormControlOnGlobalTouchEvent = 23;
		internal const int TransactionDeviceInitialize = 24;
		internal const int TransactionDeviceReinitialize = 25;
		internal const int TransactionDeviceWakeup = 26;
		internal const int TransactionDeviceOnBeginCheckConnection = 27;
		internal const int TransactionGetDeviceHasNumericKeyboard = 28;
		internal const int TransactionGetDeviceHasKeyboard = 29;
		internal const int TransactionGetDeviceHasArrows = 30;
		internal const int TransactionGetDeviceForceHideActionBar = 31;
		internal const int TransactionGetDeviceManufacturer = 32;
		internal const int TransactionGetDeviceModelAndCode = 33;
		internal const int TransactionCleanupDeviceId = 34;
		internal const int TransactionGetDeviceName = 35;
		internal const int TransactionGetDeviceBatteryLifePercent = 36;
		internal const int TransactionPause = 37;
		internal const int TransactionResume = 38;

		/// <summary>
		/// Operations the concrete service supplies. OnTransact calls at most one of them per
		/// incoming transaction and passes its return value back to the caller unchanged.
		/// </summary>
		public abstract bool IsSupportCheckMark();
		public abstract void BackupSymbologySettings();
		public abstract void RestoreSymbologySettings();
		public abstract void StopScannerModule();
		public abstract void StartScannerModule();
		public abstract void EnableDefaultBarcodeTypes();
		/// <summary>
		/// type travels as a raw int and enableOnlyThis as 1 or 0. This class validates neither
		/// value, so any range rule belongs to the implementation.
		/// </summary>
		public abstract void EnableBarcodeType(int type, bool enableOnlyThis);
		public abstract void DisableBarcodeType(int type);
		public abstract void TurnOn();
		public abstract void TurnOff();
		public abstract bool GetIsTurnedOn();
		public abstract bool GetIsQrCodeEnabled();
		public abstract void SetIsQrCodeEnabled(bool enabled);
		public abstract void Initialize();
		public abstract bool ConnectToDecoder();
		public abstract bool DisconnectFromDecoder();
		public abstract bool GetIsSettingsAvailable();
		public abstract void ShowSettings();
		public abstract bool GetShowScanButton();
		/// <summary>
		/// The four event methods share one signature of two longs and eight ints. Proxy marshals
		/// them in this parameter order and OnTransact reads them back in the same order.
		/// </summary>
		public abstract bool FormControlOnGlobalKeyDown(long downTime, long eventTime, int action, int code, int repeat, int metaState, int deviceId, int scancode, int flags, int source);
		public abstract bool FormControlOnGlobalKeyPress(long downTime, long eventTime, int action, int code, int repeat, int metaState, int deviceId, int scancode, int flags, int source);
		public abstract bool FormControlOnGlobalKeyUp(long downTime, long eventTime, int action, int code, int repeat, int metaState, int deviceId, int scancode, int flags, int source);
		public abstract bool FormControlOnGlobalTouchEvent(long downTime, long eventTime, int action, int code, int repeat, int metaState, int deviceId, int scancode, int flags, int source);
		public abstract void DeviceInitialize();
		public abstract void DeviceReinitialize();
		public abstract void DeviceWakeup();
		public abstract void DeviceOnBeginCheckConnection();
		public abstract bool GetDeviceHasNumericKeyboard();
		public abstract bool GetDeviceHasKeyboard();
		public abstract bool GetDeviceHasArrows();
		public abstract bool GetDeviceForceHideActionBar();
		public abstract string GetDeviceManufacturer();
		public abstract string GetDeviceModelAndCode();
		public abstract string CleanupDeviceId(string DeviceId);
		public abstract string GetDeviceName();
		/// <summary>
		/// The percentage is an int end to end; nothing in this class limits it to 0–100.
		/// </summary>
		public abstract int GetDeviceBatteryLifePercent();

		/// <summary>
		/// Registers this object with the Binder as the local implementation for descriptor. That
		/// registration is what lets QueryLocalInterface in AsInterface return it without a proxy
		/// when caller and service share a process. Because descriptor is virtual and read here, an
		/// override runs before the derived constructor body and must not rely on fields that
		/// constructor sets.
		/// </summary>
		public IRemoteBarcodeDeviceInterfaceStub() {
			AttachInterface((IInterface) this, descriptor);
		}

		/// <summary>
		/// Token checked by every OnTransact case. It defaults to the static _descriptor, so stub
		/// and proxy agree unless one side overrides it or passes a different string.
		/// </summary>
		protected virtual string? descriptor {
			get {
				return _descriptor;
			}
		}

		/// <summary>
		/// Overload that uses the default descriptor, for services built on this class without an
		/// override.
		/// </summary>
		public static IRemoteBarcodeDeviceInterface? AsInterface(IBinder? obj) {
			return AsInterface(obj, _descriptor);
		}

		/// <summary>
		/// Returns null for a null binder. If the binder belongs to this process and was registered
		/// under the same descriptor, the registered object is returned as is, and calls then run
		/// directly with no Parcel at all. Any other binder is wrapped in a new Proxy that marshals
		/// each call, including one whose local interface does not implement
		/// IRemoteBarcodeDeviceInterface.
		/// </summary>
		public static IRemoteBarcodeDeviceInterface? AsInterface(IBinder? obj, string? descriptor) {
			if (obj is null)
				return null;
			IInterface? iin = obj.QueryLocalInterface(descriptor);
			if (iin is not null && iin is IRemoteBarcodeDeviceInterface)
				return(IRemoteBarcodeDeviceInterface) iin;
			return new Proxy(obj, descriptor);
		}

		/// <summary>
		/// The stub is its own binder, so the object clients receive is this instance.
		/// </summary>
		public IBinder AsBinder() {
			return this;
		}

		/// <summary>
		/// Dispatches one incoming transaction. Each handled case returns true to tell the Binder
		/// the code was consumed. In every case WriteNoException is written before any result, and
		/// Proxy consumes it with ReadException. reply can be null, for example on a one-way call,
		/// and then nothing is written back. An exception thrown by an abstract method leaves this
		/// method before WriteNoException runs.
		/// </summary>
		protected override bool OnTransact(int code, Parcel data, Parcel? reply, TransactionFlags flags) {
			switch (code) {
			case 1:
			{
				// Reads the interface token at the front of data and throws if it does not match
				// descriptor. A parcel built for another interface is therefore rejected before
				// any argument is read.
				data.EnforceInterface(descriptor);
				bool _result = IsSupportCheckMark ();
				reply?.WriteNoException ();
				// Booleans go over the wire as ints: true becomes 1 and false 0. Proxy treats any
				// nonzero value as true.
				reply?.WriteInt (_result ? 1 : 0);
				return true;
			}

			case 2:
			{
				// Cases with no arguments and no result still perform the token check. A reply
				// parcel then carries only the exception header.
				data.EnforceInterface(descriptor);
				BackupSymbologySettings ();
				reply?.WriteNoException ();
				return true;
			}

			case 3:
			{
				data.EnforceInterface(descriptor);
				RestoreSymbologySettings ();
				reply?.WriteNoException ();
				return true;
			}

			case 4:
			{
				data.EnforceInterface(descriptor);
				StopScannerModule ();
				reply?.WriteNoException ();
				return true;
			}

			case 5:
			{
				data.EnforceInterface(descriptor);
				StartScannerModule ();
				reply?.WriteNoException ();
				return true;
			}

			case 6:
			{
				data.EnforceInterface(descriptor);
				EnableDefaultBarcodeTypes ();
				reply?.WriteNoException ();
				return true;
			}

			case 7:
			{
				data.EnforceInterface(descriptor);
				int _arg0 = 0;
				// Arguments are read in the order Proxy.EnableBarcodeType wrote them: the type
				// first, then the flag as an int. Any nonzero flag means true, so a 2 reads as
				// true just as a 1 does.
				_arg0 = data.ReadInt ();
				bool _arg1 = false;
				_arg1 = data.ReadInt () != 0;
				EnableBarcodeType (_arg0, _arg1);
				reply?.WriteNoException ();
				data.WriteInt (_arg0);
				data.WriteInt (_arg1 ? 1 : 0);
				return true;
			}

			case 8:
			{
				data.EnforceInterface(descriptor);
				int _arg0 = 0;
				// A single int argument, the type to disable, read right after the token.
				_arg0 = data.ReadInt ();
				DisableBarcodeType (_arg0);
				reply?.WriteNoException ();
				data.WriteInt (_arg0);
				return true;
			}

			case 9:
			{
				data.EnforceInterface(descriptor);
				TurnOn ();
				reply?.WriteNoException ();
				return true;
			}

			case 10:
			{
				data.EnforceInterface(descriptor);
				TurnOff ();
				reply?.WriteNoException ();
				return true;
			}

			case 11:
			{
				data.EnforceInterface(descriptor);
				// This class keeps no on/off state of its own. The answer comes entirely from the
				// subclass, whatever the earlier TurnOn or TurnOff calls did there.
				bool _result = GetIsTurnedOn ();
				reply?.WriteNoException ();
				reply?.WriteInt (_result ? 1 : 0);
				return true;
			}

			case 12:
			{
				data.EnforceInterface(descriptor);
				bool _result = GetIsQrCodeEnabled ();
				reply?.WriteNoException ();
				reply?.WriteInt (_result ? 1 : 0);
				return true;
			}

			case 13:
			{
				data.EnforceInterface(descriptor);
				bool _arg0 = false;
				// The flag arrives as an int. 0 is false and every other value, not only 1, is
				// true.
				_arg0 = data.ReadInt () != 0;
				SetIsQrCodeEnabled (_arg0);
				reply?.WriteNoException ();
				data.WriteInt (_arg0 ? 1 : 0);
				return true;
			}

			case 14:
			{
				data.EnforceInterface(descriptor);
				// Initialize and DeviceInitialize use distinct codes, 14 and 24, and reach
				// different abstract methods.
				Initialize ();
				reply?.WriteNoException ();
				return true;
			}

			case 15:
			{
				data.EnforceInterface(descriptor);
				// The connect and disconnect results are whatever the subclass returns. No
				// connection state is recorded here between calls.
				bool _result = ConnectToDecoder ();
				reply?.WriteNoException ();
				reply?.WriteInt (_result ? 1 : 0);
				return true;
			}

			case 16:
			{
				data.EnforceInterface(descriptor);
				bool _result = DisconnectFromDecoder ();
				reply?.WriteNoException ();
				reply?.WriteInt (_result ? 1 : 0);
				return true;
			}

			case 17:
			{
				data.EnforceInterface(descriptor);
				bool _result = GetIsSettingsAvailable ();
				reply?.WriteNoException ();
				reply?.WriteInt (_result ? 1 : 0);
				return true;
			}

			case 18:
			{
				data.EnforceInterface(descriptor);
				ShowSettings ();
				reply?.WriteNoException ();
				return true;
			}

			case 19:
			{
				data.EnforceInterface(descriptor);
				bool _result = GetShowScanButton ();
				reply?.WriteNoException ();
				reply?.WriteInt (_result ? 1 : 0);
				return true;
			}

			case 20:
			{
				data.EnforceInterface(descriptor);
				// Reads the ten event values in a fixed order: two longs, then eight ints. After
				// the token that is 2 × 8 + 8 × 4 = 48 bytes. Reading one field out of order
				// shifts every value after it without raising any error.
				long _arg0 = 0;
				_arg0 = data.ReadLong ();
				long _arg1 = 0;
				_arg1 = data.ReadLong ();
				int _arg2 = 0;
				_arg2 = data.ReadInt ();
				int _arg3 = 0;
				_arg3 = data.ReadInt ();
				int _arg4 = 0;
				_arg4 = data.ReadInt ();
				int _arg5 = 0;
				_arg5 = data.ReadInt ();
				int _arg6 = 0;
				_arg6 = data.ReadInt ();
				int _arg7 = 0;
				_arg7 = data.ReadInt ();
				int _arg8 = 0;
				_arg8 = data.ReadInt ();
				int _arg9 = 0;
				_arg9 = data.ReadInt ();
				// The handler's bool is the only value returned. It follows the exception header
				// as 1 or 0.
				bool _result = FormControlOnGlobalKeyDown (_arg0, _arg1, _arg2, _arg3, _arg4, _arg5, _arg6, _arg7, _arg8, _arg9);
				reply?.WriteNoException ();
				reply?.WriteInt (_result ? 1 : 0);
				data.WriteLong (_arg0);
				data.WriteLong (_arg1);
				data.WriteInt (_arg2);
				data.WriteInt (_arg3);
				data.WriteInt (_arg4);
				data.WriteInt (_arg5);
				data.WriteInt (_arg6);
				data.WriteInt (_arg7);
				data.WriteInt (_arg8);
				data.WriteInt (_arg9);
				return true;
			}

			case 21:
			{
				data.EnforceInterface(descriptor);
				long _arg0 = 0;
				_arg0 = data.ReadLong ();
				long _arg1 = 0;
				_arg1 = data.ReadLong ();
				int _arg2 = 0;
				_arg2 = data.ReadInt ();
				int _arg3 = 0;
				_arg3 = data.ReadInt ();
				int _arg4 = 0;
				_arg4 = data.ReadInt ();
				int _arg5 = 0;
				_arg5 = data.ReadInt ();
				int _arg6 = 0;
				_arg6 = data.ReadInt ();
				int _arg7 = 0;
				_arg7 = data.ReadInt ();
				int _arg8 = 0;
				_arg8 = data.ReadInt ();
				int _arg9 = 0;
				_arg9 = data.ReadInt ();
				// Same layout and reply as the key-down case; only the handler called differs.
				bool _result = FormControlOnGlobalKeyPress (_arg0, _arg1, _arg2, _arg3, _arg4, _arg5, _arg6, _arg7, _arg8, _arg9);
				reply?.WriteNoException ();
				reply?.WriteInt (_result ? 1 : 0);
				data.WriteLong (_arg0);
				data.WriteLong (_arg1);
				data.WriteInt (_arg2);
				data.WriteInt (_arg3);
				data.WriteInt (_arg4);
				data.WriteInt (_arg5);
				data.WriteInt (_arg6);
				data.WriteInt (_arg7);
				data.WriteInt (_arg8);
				data.WriteInt (_arg9);
				return true;
			}

			case 22:
			{
				data.EnforceInterface(descriptor);
				long _arg0 = 0;
				_arg0 = data.ReadLong ();
				long _arg1 = 0;
				_arg1 = data.ReadLong ();
				int _arg2 = 0;
				_arg2 = data.ReadInt ();
				int _arg3 = 0;
				_arg3 = data.ReadInt ();
				int _arg4 = 0;
				_arg4 = data.ReadInt ();
				int _arg5 = 0;
				_arg5 = data.ReadInt ();
				int _arg6 = 0;
				_arg6 = data.ReadInt ();
				int _arg7 = 0;
				_arg7 = data.ReadInt ();
				int _arg8 = 0;
				_arg8 = data.ReadInt ();
				int _arg9 = 0;
				_arg9 = data.ReadInt ();
				// Same ten-field layout again, read in the same positions.
				bool _result = FormControlOnGlobalKeyUp (_arg0, _arg1, _arg2, _arg3, _arg4, _arg5, _arg6, _arg7, _arg8, _arg9);
				reply?.WriteNoException ();
				reply?.WriteInt (_result ? 1 : 0);
				data.WriteLong (_arg0);
				data.WriteLong (_arg1);
				data.WriteInt (_arg2);
				data.WriteInt (_arg3);
				data.WriteInt (_arg4);
				data.WriteInt (_arg5);
				data.WriteInt (_arg6);
				data.WriteInt (_arg7);
				data.WriteInt (_arg8);
				data.WriteInt (_arg9);
				return true;
			}

			case 23:
			{
				data.EnforceInterface(descriptor);
				long _arg0 = 0;
				_arg0 = data.ReadLong ();
				long _arg1 = 0;
				_arg1 = data.ReadLong ();
				int _arg2 = 0;
				_arg2 = data.ReadInt ();
				int _arg3 = 0;
				_arg3 = data.ReadInt ();
				int _arg4 = 0;
				_arg4 = data.ReadInt ();
				int _arg5 = 0;
				_arg5 = data.ReadInt ();
				int _arg6 = 0;
				_arg6 = data.ReadInt ();
				int _arg7 = 0;
				_arg7 = data.ReadInt ();
				int _arg8 = 0;
				_arg8 = data.ReadInt ();
				int _arg9 = 0;
				_arg9 = data.ReadInt ();
				// Touch events share the key-event signature and field order, so
				// Proxy.FormControlOnGlobalTouchEvent must fill the same ten slots in the same
				// order.
				bool _result = FormControlOnGlobalTouchEvent (_arg0, _arg1, _arg2, _arg3, _arg4, _arg5, _arg6, _arg7, _arg8, _arg9);
				reply?.WriteNoException ();
				reply?.WriteInt (_result ? 1 : 0);
				data.WriteLong (_arg0);
				data.WriteLong (_arg1);
				data.WriteInt (_arg2);
				data.WriteInt (_arg3);
				data.WriteInt (_arg4);
				data.WriteInt (_arg5);
				data.WriteInt (_arg6);
				data.WriteInt (_arg7);
				data.WriteInt (_arg8);
				data.WriteInt (_arg9);
				return true;
			}

			case 24:
			{
				data.EnforceInterface(descriptor);
				DeviceInitialize ();
				reply?.WriteNoException ();
				return true;
			}

			case 25:
			{
				data.EnforceInterface(descriptor);
				DeviceReinitialize ();
				reply?.WriteNoException ();
				return true;
			}

			case 26:
			{
				data.EnforceInterface(descriptor);
				DeviceWakeup ();
				reply?.WriteNoException ();
				return true;
			}

			case 27:
			{
				data.EnforceInterface(descriptor);
				DeviceOnBeginCheckConnection ();
				reply?.WriteNoException ();
				return true;
			}

			case 28:
			{
				data.EnforceInterface(descriptor);
				// The device capability queries each return one bool computed by the subclass,
				// encoded as 1 or 0.
				bool _result = GetDeviceHasNumericKeyboard ();
				reply?.WriteNoException ();
				reply?.WriteInt (_result ? 1 : 0);
				return true;
			}

			case 29:
			{
				data.EnforceInterface(descriptor);
				bool _result = GetDeviceHasKeyboard ();
				reply?.WriteNoException ();
				reply?.WriteInt (_result ? 1 : 0);
				return true;
			}

			case 30:
			{
				data.EnforceInterface(descriptor);
				bool _result = GetDeviceHasArrows ();
				reply?.WriteNoException ();
				reply?.WriteInt (_result ? 1 : 0);
				return true;
			}

			case 31:
			{
				data.EnforceInterface(descriptor);
				bool _result = GetDeviceForceHideActionBar ();
				reply?.WriteNoException ();
				reply?.WriteInt (_result ? 1 : 0);
				return true;
			}

			case 32:
			{
				data.EnforceInterface(descriptor);
				// Strings are written with WriteString and read back by Proxy with ReadString. A
				// null returned here reaches the caller as null, even though the declared type is
				// non-nullable.
				string _result = GetDeviceManufacturer ();
				reply?.WriteNoException ();
				reply?.WriteString (_result);
				return true;
			}

			case 33:
			{
				data.EnforceInterface(descriptor);
				string _result = GetDeviceModelAndCode ();
				reply?.WriteNoException ();
				reply?.WriteString (_result);
				return true;
			}

			case 34:
			{
				data.EnforceInterface(descriptor);
				string _arg0;
				// The ! only silences the nullable warning. If the caller wrote a null DeviceId,
				// CleanupDeviceId receives null.
				_arg0 = data.ReadString ()!;
				string _result = CleanupDeviceId (_arg0);
				reply?.WriteNoException ();
				reply?.WriteString (_result);
				data.WriteString (_arg0);
				return true;
			}

			case 35:
			{
				data.EnforceInterface(descriptor);
				string _result = GetDeviceName ();
				reply?.WriteNoException ();
				reply?.WriteString (_result);
				return true;
			}

			case 36:
			{
				data.EnforceInterface(descriptor);
				int _result = GetDeviceBatteryLifePercent ();
				reply?.WriteNoException ();
				// The percentage is written as a raw int, with no clamping.
				reply?.WriteInt (_result);
				return true;
			}

			default:
			{
				// For this one code the stub answers with the descriptor string alone. Unlike
				// every other case, it does no token check and writes no exception header.
				if (code == 1598968902) {
					reply?.WriteString (descriptor);
					return true;
				}
				// Any code without a case here is left to Binder's own handling, which decides the
				// return value.
				return base.OnTransact (code, data, reply, flags);
			}
			}
		}

		/// <summary>
		/// Default descriptor used by the one-argument AsInterface and by the descriptor property.
		/// Both ends must use the same string or EnforceInterface rejects every call.
		/// </summary>
		private static string _descriptor = "com.alnotor.barcoding.IRemoteBarcodeDeviceInterface";

		/// <summary>
		/// Client-side implementation used when AsInterface could not resolve the binder to a local
		/// object. It holds no state beyond the binder and descriptor, so each call is a separate
		/// synchronous transaction.
		/// </summary>
		public class Proxy : Java.Lang.Object, IRemoteBarcodeDeviceInterface {
			/// <summary>
			/// Binder of the service; every call goes through its Transact.
			/// </summary>
			IBinder remote;
			/// <summary>
			/// Token written at the front of every request. It is whatever AsInterface received,
			/// and can be null if null was passed there.
			/// </summary>
			string? descriptor;

			public Proxy(IBinder remote, string? descriptor) {
				this.remote = remote;
				this.descriptor = descriptor;
			}

			/// <summary>
			/// Returns the wrapped binder, not this proxy. Passing the result on hands out the real
			/// service binder.
			/// </summary>
			public IBinder AsBinder() {
				return remote;
			}

			/// <summary>
			/// Returns the descriptor this proxy was built with, which can differ from the static
			/// default when AsInterface was given another one.
			/// </summary>
			public string? GetInterfaceDescriptor() {
				return descriptor;
			}

			/// <summary>
			/// Each Proxy method follows the same sequence. It obtains pooled data and reply
			/// parcels and writes the token and any arguments. It calls Transact with flags 0, so
			/// the call blocks until the service replies. It calls ReadException to rethrow an
			/// exception the service reported, then reads the result. The result is copied into a
			/// local inside try because a parcel cannot be read once recycled in finally.
			/// </summary>
			public bool IsSupportCheckMark() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				bool _result = false;
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionIsSupportCheckMark, data, reply, 0);
					reply.ReadException ();
					// Any nonzero int counts as true, matching the 1/0 encoding OnTransact writes.
					_result = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Calls with no result still run ReadException, so an exception on the service side
			/// surfaces here as a thrown exception instead of passing silently.
			/// </summary>
			public void BackupSymbologySettings() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionBackupSymbologySettings, data, reply, 0);
					reply.ReadException ();
				} finally {
					data.Recycle ();
				}
			}

			public void RestoreSymbologySettings() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionRestoreSymbologySettings, data, reply, 0);
					reply.ReadException ();
				} finally {
					data.Recycle ();
				}
			}

			/// <summary>
			/// OnResume and OnPause send no arguments and read nothing from the reply beyond the
			/// exception header.
			/// </summary>
			public void OnResume() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact(IRemoteBarcodeDeviceInterfaceStub.TransactionResume, data, reply, 0);
					reply.ReadException ();
				} finally {
					data.Recycle ();
				}
			}

			public void OnPause() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact(IRemoteBarcodeDeviceInterfaceStub.TransactionPause, data, reply, 0);
					reply.ReadException ();
				} finally {
					data.Recycle ();
				}
			}

			public void StopScannerModule() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionStopScannerModule, data, reply, 0);
					reply.ReadException ();
				} finally {
					data.Recycle ();
				}
			}

			public void StartScannerModule() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionStartScannerModule, data, reply, 0);
					reply.ReadException ();
				} finally {
					data.Recycle ();
				}
			}

			public void EnableDefaultBarcodeTypes() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionEnableDefaultBarcodeTypes, data, reply, 0);
					reply.ReadException ();
				} finally {
					data.Recycle ();
				}
			}

			public void EnableBarcodeType(int type, bool enableOnlyThis) {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				try {
					data.WriteInterfaceToken (descriptor);
					// Write order must match the reads in OnTransact: the type first, then the
					// flag as 1 or 0.
					data.WriteInt (type);
					data.WriteInt (enableOnlyThis ? 1 : 0);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionEnableBarcodeType, data, reply, 0);
					reply.ReadException ();
				} finally {
					data.Recycle ();
				}
			}

			public void DisableBarcodeType(int type) {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				try {
					data.WriteInterfaceToken (descriptor);
					// A single int argument, which OnTransact reads back as the type to disable.
					data.WriteInt (type);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionDisableBarcodeType, data, reply, 0);
					reply.ReadException ();
				} finally {
					data.Recycle ();
				}
			}

			public void TurnOn() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionTurnOn, data, reply, 0);
					reply.ReadException ();
				} finally {
					data.Recycle ();
				}
			}

			public void TurnOff() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionTurnOff, data, reply, 0);
					reply.ReadException ();
				} finally {
					data.Recycle ();
				}
			}

			/// <summary>
			/// The initial false is never returned after a failed call. An exception from Transact
			/// or ReadException leaves the method before the return.
			/// </summary>
			public bool GetIsTurnedOn() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				bool _result = false;
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionGetIsTurnedOn, data, reply, 0);
					reply.ReadException ();
					_result = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return _result;
			}

			public bool GetIsQrCodeEnabled() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				bool _result = false;
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionGetIsQrCodeEnabled, data, reply, 0);
					reply.ReadException ();
					_result = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return _result;
			}

			public void SetIsQrCodeEnabled(bool enabled) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				try {
					data.WriteInterfaceToken (descriptor);
					// Encoded as 1 or 0 to match the != 0 test on the stub side.
					data.WriteInt (enabled ? 1 : 0);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionSetIsQrCodeEnabled, data, reply, 0);
					reply.ReadException ();
				} finally {
					data.Recycle ();
				}
			}

			public void Initialize() {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionInitialize, data, reply, 0);
					reply.ReadException ();
				} finally {
					data.Recycle ();
				}
			}

			public bool ConnectToDecoder() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				bool _result = false;
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionConnectToDecoder, data, reply, 0);
					reply.ReadException ();
					_result = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return _result;
			}

			public bool DisconnectFromDecoder() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				bool _result = false;
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionDisconnectFromDecoder, data, reply, 0);
					reply.ReadException ();
					_result = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return _result;
			}

			public bool GetIsSettingsAvailable() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				bool _result = false;
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionGetIsSettingsAvailable, data, reply, 0);
					reply.ReadException ();
					_result = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return _result;
			}

			public void ShowSettings() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionShowSettings, data, reply, 0);
					reply.ReadException ();
				} finally {
					data.Recycle ();
				}
			}

			public bool GetShowScanButton() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				bool _result = false;
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionGetShowScanButton, data, reply, 0);
					reply.ReadException ();
					_result = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the ten event fields in parameter order. The stub reads them positionally, so
			/// reordering the parameters on either side swaps values such as downTime and eventTime
			/// without any error.
			/// </summary>
			public bool FormControlOnGlobalKeyDown(long downTime, long eventTime, int action, int code, int repeat, int metaState, int deviceId, int scancode, int flags, int source) {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				bool _result = false;
				try {
					data.WriteInterfaceToken (descriptor);
					data.WriteLong (downTime);
					data.WriteLong (eventTime);
					data.WriteInt (action);
					data.WriteInt (code);
					data.WriteInt (repeat);
					data.WriteInt (metaState);
					data.WriteInt (deviceId);
					data.WriteInt (scancode);
					data.WriteInt (flags);
					data.WriteInt (source);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionFormControlOnGlobalKeyDown, data, reply, 0);
					reply.ReadException ();
					// The service's bool answer for the event, read as any nonzero int meaning
					// true.
					_result = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return _result;
			}

			public bool FormControlOnGlobalKeyPress(long downTime, long eventTime, int action, int code, int repeat, int metaState, int deviceId, int scancode, int flags, int source) {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				bool _result = false;
				try {
					data.WriteInterfaceToken (descriptor);
					data.WriteLong (downTime);
					data.WriteLong (eventTime);
					data.WriteInt (action);
					data.WriteInt (code);
					data.WriteInt (repeat);
					data.WriteInt (metaState);
					data.WriteInt (deviceId);
					data.WriteInt (scancode);
					data.WriteInt (flags);
					data.WriteInt (source);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionFormControlOnGlobalKeyPress, data, reply, 0);
					reply.ReadException ();
					_result = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return _result;
			}

			public bool FormControlOnGlobalKeyUp(long downTime, long eventTime, int action, int code, int repeat, int metaState, int deviceId, int scancode, int flags, int source) {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				bool _result = false;
				try {
					data.WriteInterfaceToken (descriptor);
					data.WriteLong (downTime);
					data.WriteLong (eventTime);
					data.WriteInt (action);
					data.WriteInt (code);
					data.WriteInt (repeat);
					data.WriteInt (metaState);
					data.WriteInt (deviceId);
					data.WriteInt (scancode);
					data.WriteInt (flags);
					data.WriteInt (source);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionFormControlOnGlobalKeyUp, data, reply, 0);
					reply.ReadException ();
					_result = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Touch events are sent in the same ten fields and order as key events.
			/// </summary>
			public bool FormControlOnGlobalTouchEvent(long downTime, long eventTime, int action, int code, int repeat, int metaState, int deviceId, int scancode, int flags, int source) {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				bool _result = false;
				try {
					data.WriteInterfaceToken (descriptor);
					data.WriteLong (downTime);
					data.WriteLong (eventTime);
					data.WriteInt (action);
					data.WriteInt (code);
					data.WriteInt (repeat);
					data.WriteInt (metaState);
					data.WriteInt (deviceId);
					data.WriteInt (scancode);
					data.WriteInt (flags);
					data.WriteInt (source);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionFormControlOnGlobalTouchEvent, data, reply, 0);
					reply.ReadException ();
					_result = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// The four device lifecycle calls take no arguments and return nothing. Only a remote
			/// exception can reach the caller from them.
			/// </summary>
			public void DeviceInitialize() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionDeviceInitialize, data, reply, 0);
					reply.ReadException ();
				} finally {
					data.Recycle ();
				}
			}

			public void DeviceReinitialize() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionDeviceReinitialize, data, reply, 0);
					reply.ReadException ();
				} finally {
					data.Recycle ();
				}
			}

			public void DeviceWakeup() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionDeviceWakeup, data, reply, 0);
					reply.ReadException ();
				} finally {
					data.Recycle ();
				}
			}

			public void DeviceOnBeginCheckConnection() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionDeviceOnBeginCheckConnection, data, reply, 0);
					reply.ReadException ();
				} finally {
					data.Recycle ();
				}
			}

			/// <summary>
			/// Each capability query makes a separate round trip. Reading several of them costs one
			/// transaction each.
			/// </summary>
			public bool GetDeviceHasNumericKeyboard() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				bool _result = false;
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionGetDeviceHasNumericKeyboard, data, reply, 0);
					reply.ReadException ();
					_result = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return _result;
			}

			public bool GetDeviceHasKeyboard() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				bool _result = false;
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionGetDeviceHasKeyboard, data, reply, 0);
					reply.ReadException ();
					_result = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return _result;
			}

			public bool GetDeviceHasArrows() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				bool _result = false;
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionGetDeviceHasArrows, data, reply, 0);
					reply.ReadException ();
					_result = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return _result;
			}

			public bool GetDeviceForceHideActionBar() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				bool _result = false;
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionGetDeviceForceHideActionBar, data, reply, 0);
					reply.ReadException ();
					_result = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return _result;
			}

			public string GetDeviceManufacturer() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				string _result;
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionGetDeviceManufacturer, data, reply, 0);
					reply.ReadException ();
					// ReadString can return null. The ! only suppresses the compiler warning, so
					// callers can still receive null.
					_result = reply.ReadString ()!;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return _result;
			}

			public string GetDeviceModelAndCode() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				string _result;
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionGetDeviceModelAndCode, data, reply, 0);
					reply.ReadException ();
					_result = reply.ReadString ()!;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return _result;
			}

			public string CleanupDeviceId(string DeviceId) {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				string _result;
				try {
					data.WriteInterfaceToken (descriptor);
					// DeviceId is the only argument. OnTransact reads it back with ReadString
					// before calling CleanupDeviceId.
					data.WriteString (DeviceId);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionCleanupDeviceId, data, reply, 0);
					reply.ReadException ();
					_result = reply.ReadString ()!;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return _result;
			}

			public string GetDeviceName() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				string _result;
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionGetDeviceName, data, reply, 0);
					reply.ReadException ();
					_result = reply.ReadString ()!;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return _result;
			}

			public int GetDeviceBatteryLifePercent() {
				Parcel data = Parcel.Obtain ();
				Parcel reply = Parcel.Obtain ();
				int _result = 0;
				try {
					data.WriteInterfaceToken (descriptor);
					remote.Transact (IRemoteBarcodeDeviceInterfaceStub.TransactionGetDeviceBatteryLifePercent, data, reply, 0);
					reply.ReadException ();
					// Read as a plain int. The value is whatever GetDeviceBatteryLifePercent
					// returned on the service side, with no range applied here.
					_result = reply.ReadInt ();
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// The explicit IJavaPeerable members forward to the Java.Lang.Object base. The interop
			/// runtime therefore sees this proxy's own peer identity, peer reference and
			/// registration.
			/// </summary>
			int IJavaPeerable.JniIdentityHashCode {
				get {
					return base.JniIdentityHashCode;
				}
			}

			JniObjectReference IJavaPeerable.PeerReference {
				get {
					return base.PeerReference;
				}
			}

			/// <summary>
			/// Removal from the interop runtime is handled entirely by the base implementation.
			/// </summary>
			void IJavaPeerable.UnregisterFromRuntime() {
				base.UnregisterFromRuntime ();
			}
		}
	}
}
