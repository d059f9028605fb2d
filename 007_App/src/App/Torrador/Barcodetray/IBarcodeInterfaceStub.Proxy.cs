/*
 * Sends barcode-scanner commands to a remote Binder object and converts each reply into a C#
 * return value. Proxy holds one IBinder and implements IBarcodeInterface with the same pattern in
 * every method. Each method obtains a request and a reply Parcel, writes the interface token and
 * any argument, and calls Transact with a fixed transaction code. It then rethrows any exception
 * the remote side reported, reads the return value if there is one, and recycles both parcels in a
 * finally block. Booleans cross as ints: true is sent as 1 and any nonzero reply reads as true.
 */
using System;

using Android.OS;
using Android.Runtime;

namespace App.Torrador.Barcodetray {
	public abstract partial class IBarcodeInterfaceStub : global::Android.OS.Binder, global::Android.OS.IInterface {
		
		[Register("App/Dsic/Barcodetray/IBarcodeInterface$Stub$Proxy")]
		public partial class Proxy :
			global::Java.Lang.Object, global::App.Torrador.Barcodetray.IBarcodeInterface {
			
			/// <summary>
			/// The only state the proxy keeps, set once by the constructor and shared by every
			/// call. Nothing checks it for null, so a null binder passed in fails at the first
			/// Transact.
			/// </summary>
			IBinder remote;

			/// <summary>
			/// Wraps a binder that already refers to the remote barcode service. The constructor
			/// does no transaction of its own, so creating a Proxy neither opens nor checks the
			/// connection.
			/// </summary>
			public Proxy (IBinder remote)
			{
				this.remote = remote;
			}

			/// <summary>
			/// Returns the wrapped binder unchanged, as IInterface requires, so the proxy can be
			/// passed anywhere a raw IBinder is expected.
			/// </summary>
			public IBinder AsBinder ()
			{
				return remote;
			}

			/// <summary>
			/// Reads the descriptor constant from the enclosing stub. It is the same string every
			/// method below writes as its interface token, so client and remote stay matched on one
			/// identity.
			/// </summary>
			public string GetInterfaceDescriptor ()
			{
				return global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor;
			}

			/// <summary>
			/// Asks the remote side to open the scanner and returns the int it writes back. The
			/// method gives that value no meaning of its own; the caller must interpret it.
			/// </summary>
			public int Open ()
			{
				// Obtain takes parcels from a shared pool, so each must be recycled exactly once.
				// The finally block does that even when Transact or ReadException throws.
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				int _result;
				try {
					// The token goes first, before any argument. The receiving side reads it to
					// confirm the call was meant for this interface, and every method writes it in
					// this position.
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Code 1 selects the remote Open handler. Flags 0 make this a two-way call
					// that blocks until the reply parcel is filled. The bool that Transact returns
					// is ignored.
					remote.Transact (1, _data, _reply, 0);
					// The reply starts with an exception header, so it must be read before the
					// result. A remote failure is rethrown here as a local exception, the result
					// read is skipped, and the finally block still recycles both parcels.
					_reply.ReadException ();
					// The int is copied out before the finally block because the reply parcel must
					// not be read after Recycle.
					_result = _reply.ReadInt ();
				} finally {
					// The reply is recycled before the request; both are released whether the call
					// succeeded or threw.
					_reply.Recycle ();
					_data.Recycle ();
				}
				// This line is reached only when the whole exchange succeeded, so _result is
				// always assigned here.
				return _result;
			}

			/// <summary>
			/// Asks the remote side to close the scanner, using the same pattern as Open with
			/// transaction code 2, and returns the remote int unchanged.
			/// </summary>
			public int Close ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				int _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Code 2 must match the number the remote side assigns to Close. Swapping it
					// with another code would silently run a different operation.
					remote.Transact (2, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns whether the remote side reports the scanner as open, using transaction code
			/// 3.
			/// </summary>
			public bool IsBarcodeOpened ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (3, _data, _reply, 0);
					_reply.ReadException ();
					// Any nonzero int reads as true: a reply of 1 or -1 gives true, and only 0
					// gives false.
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Asks the remote side to start a scan using code 4 and returns its int status
			/// unchanged. The Proxy keeps no state to stop ScanStart and ScanStop from being called
			/// out of order.
			/// </summary>
			public int ScanStart ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				int _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (4, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Asks the remote side to stop scanning using code 5 and returns its int status
			/// unchanged.
			/// </summary>
			public int ScanStop ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				int _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (5, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Asks whether scanning is enabled using code 6. The reply is decoded with the same
			/// nonzero rule as IsBarcodeOpened.
			/// </summary>
			public bool IsScanEnable ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (6, _data, _reply, 0);
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the enable flag using code 7 and expects no return value. ReadException still
			/// runs, so a remote failure is still rethrown here.
			/// </summary>
			public void SetScanEnable (bool bEnable)
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The flag goes out as an int, true as 1 and false as 0. The remote side must
					// read an int at this position after the token.
					_data.WriteInt (bEnable ? 1 : 0);
					remote.Transact (7, _data, _reply, 0);
					// Nothing follows the exception header for a void call, so the reply is not
					// read any further.
					_reply.ReadException ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
			}

			/// <summary>
			/// Fetches a version string using code 8. The value comes back exactly as the remote
			/// side wrote it; this method neither parses nor checks it.
			/// </summary>
			public string GetVersionInfo ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				string _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (8, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadString ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends a timeout as a float using code 9 and returns the remote side's success flag.
			/// The units and valid range are set by the remote side, not here.
			/// </summary>
			public bool SetScanTimeout (float nTimeout)
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The value is written as a float, so the remote side must read a float at
					// this position. Reading an int there would misinterpret the same bytes.
					_data.WriteFloat (nTimeout);
					remote.Transact (9, _data, _reply, 0);
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the timeout back as a float. Its value only means what it means if it uses the
			/// same units SetScanTimeout sent.
			/// </summary>
			public float GetScanTimeout ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				float _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// From this method on, codes come from named constants on
					// IBarcodeInterfaceStub instead of literals. Those constants and the literals
					// 1 to 9 above form one numbering that must match the remote side exactly.
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionGetScanTimeout, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadFloat ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the receive-type setting as a raw int. Its meaning is defined by the remote
			/// side.
			/// </summary>
			public int GetRecvType ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				int _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionGetRecvType, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the receive type as an int and returns nothing. Any value is passed through,
			/// with no range check on this side.
			/// </summary>
			public void SetRecvType (int nRecvType)
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nRecvType);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSetRecvType, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
			}

			/// <summary>
			/// Sends the first prefix string and returns the remote side's success flag, decoded
			/// with the nonzero rule. The string is written as given, with no length or content
			/// check here.
			/// </summary>
			public bool SetPrefix1 (string strPrefix1)
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteString (strPrefix1);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSetPrefix1, _data, _reply, 0);
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads back the first prefix string exactly as the remote side returns it.
			/// </summary>
			public string GetPrefix1 ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				string _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionGetPrefix1, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadString ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Same as SetPrefix1, but for the second prefix and its own transaction code.
			/// </summary>
			public bool SetPrefix2 (string strPrefix2)
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteString (strPrefix2);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSetPrefix2, _data, _reply, 0);
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads back the second prefix string.
			/// </summary>
			public string GetPrefix2 ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				string _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionGetPrefix2, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadString ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the first suffix string and returns whether the remote side accepted it.
			/// </summary>
			public bool SetSuffix1 (string strSuffix1)
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteString (strSuffix1);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSetSuffix1, _data, _reply, 0);
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads back the first suffix string.
			/// </summary>
			public string GetSuffix1 ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				string _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionGetSuffix1, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadString ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// The strPrefix2 parameter carries the second suffix value here. It is sent under
			/// TransactionSetSuffix2, so the code, not the parameter name, decides which setting
			/// changes.
			/// </summary>
			public bool SetSuffix2 (string strPrefix2)
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteString (strPrefix2);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSetSuffix2, _data, _reply, 0);
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads back the second suffix string.
			/// </summary>
			public string GetSuffix2 ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				string _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionGetSuffix2, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadString ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the key-up-stop setting, decoded with the nonzero rule.
			/// </summary>
			public bool GetEnableKeyupStop ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionGetEnableKeyupStop, _data, _reply, 0);
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the key-up-stop flag as 1 or 0 and returns nothing.
			/// </summary>
			public void SetEnableKeyupStop (bool bSetEnableKeyupStop)
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bSetEnableKeyupStop ? 1 : 0);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSetEnableKeyupStop, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
			}

			/// <summary>
			/// Reads the multi-scan flag, decoded with the nonzero rule.
			/// </summary>
			public bool GetMultiScan ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionGetMultiScan, _data, _reply, 0);
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the multi-scan flag as 1 or 0. As with the other void setters, the only sign
			/// of failure is an exception rethrown by ReadException.
			/// </summary>
			public void SetMultiScan (bool bEnable)
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bEnable ? 1 : 0);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSetMultiScan, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
			}

			/// <summary>
			/// Returns the success-notification setting as a raw int defined by the remote side.
			/// </summary>
			public int GetScanSuccessNoti ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				int _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionGetScanSuccessNoti, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the success-notification value as an int without checking it on this side.
			/// </summary>
			public void SetScanSuccessNoti (int nNoti)
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nNoti);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSetScanSuccessNoti, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
			}

			/// <summary>
			/// Returns the fail-notification setting as a raw int.
			/// </summary>
			public int GetScanFailNoti ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				int _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionGetScanFailNoti, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the fail-notification value as an int.
			/// </summary>
			public void SetScanFailNoti (int nNoti)
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nNoti);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSetScanFailNoti, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
			}

			/// <summary>
			/// Returns the delay mode as a raw int. The remote side decides how it relates to the
			/// custom and effective delay times below.
			/// </summary>
			public int GetDelayMode ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				int _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionGetDelayMode, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the delay mode as an int; whether a value is valid is decided remotely.
			/// </summary>
			public void SetDelayMode (int nMode)
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nMode);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSetDelayMode, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
			}

			/// <summary>
			/// Returns the custom delay time as an int, in units set by the remote side.
			/// </summary>
			public int GetCustomDelayTime ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				int _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionGetCustomDelayTime, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the custom delay time as an int. This side does not reject zero or negative
			/// values.
			/// </summary>
			public void SetCustomDelayTime (int nDelayTime)
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nDelayTime);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSetCustomDelayTime, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
			}

			/// <summary>
			/// Returns a delay time as an int under a transaction code separate from
			/// GetCustomDelayTime, so the two reads can return different values.
			/// </summary>
			public int GetDelayTime ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				int _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionGetDelayTime, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the intent name string from the remote side.
			/// </summary>
			public string GetIntentName ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				string _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionGetIntentName, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadString ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the intent name string and returns nothing. Only a rethrown exception shows
			/// that the remote side rejected it.
			/// </summary>
			public void SetIntentName (string IntentName)
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteString (IntentName);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSetIntentName, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
			}

			/// <summary>
			/// Reads the barcode-data string setting, which is kept separate from the intent name.
			/// </summary>
			public string GetIntentBarcodeData ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				string _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionGetIntentBarcodeData, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadString ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the barcode-data string unchanged.
			/// </summary>
			public void SetIntentBarcodeData (string BarcodeData)
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteString (BarcodeData);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSetIntentBarcodeData, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
			}

			/// <summary>
			/// Reads the sym-data string setting.
			/// </summary>
			public string GetIntentSymData ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				string _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionGetIntentSymData, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadString ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the sym-data string unchanged.
			/// </summary>
			public void SetIntentSymData (string SymData)
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteString (SymData);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSetIntentSymData, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
			}

			/// <summary>
			/// Reads the decoding charset name as a string.
			/// </summary>
			public string GetDecodingCharset ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				string _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionGetDecodingCharset, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadString ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends a charset name and returns the remote side's acceptance flag. Because this
			/// method never validates the name, a false result is how the caller learns it was
			/// refused.
			/// </summary>
			public bool SetDecodingCharset (string strCharset)
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteString (strCharset);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSetDecodingCharset, _data, _reply, 0);
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the URL-direction flag as 1 or 0 and, unlike the other void flag setters,
			/// reads back a success flag.
			/// </summary>
			public bool SetURLDirection (bool bEnable)
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bEnable ? 1 : 0);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSetURLDirection, _data, _reply, 0);
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the URL-direction flag, decoded with the nonzero rule.
			/// </summary>
			public bool GetURLDirection ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionGetURLDirection, _data, _reply, 0);
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Asks the remote side to start video on the SE4750 path. It sends no arguments and
			/// reads no result, only the exception header.
			/// </summary>
			public void SE4750_StartVideo ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_StartVideo, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
			}

			/// <summary>
			/// Asks the remote side to stop video. The Proxy does not track whether StartVideo was
			/// called first.
			/// </summary>
			public void SE4750_StopVideo ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_StopVideo, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
			}

			/// <summary>
			/// Asks the remote side to take a snapshot and returns nothing. Any outcome other than
			/// success arrives only as a rethrown exception.
			/// </summary>
			public void SE4750_TakeSnap ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_TakeSnap, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
			}

			/// <summary>
			/// Sends an illumination power level as an int and returns whether the remote side
			/// accepted it. The valid levels are decided remotely.
			/// </summary>
			public bool SE4750_SetIllumiationPowerLevel (int nPWLevel)
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nPWLevel);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetIllumiationPowerLevel, _data, _reply, 0);
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the current illumination power level back as an int.
			/// </summary>
			public int SE4750_GetIllumiationPowerLevel ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				int _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetIllumiationPowerLevel, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the picklist-mode flag as 1 or 0 and returns the remote side's success flag.
			/// </summary>
			public bool SE4750_SetPicklistMode (bool bEnable)
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bEnable ? 1 : 0);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetPicklistMode, _data, _reply, 0);
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the picklist-mode flag, decoded with the nonzero rule.
			/// </summary>
			public bool SE4750_GetPicklistMode ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetPicklistMode, _data, _reply, 0);
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the same-symbol decode timeout as a float and returns whether the remote side
			/// accepted it.
			/// </summary>
			public bool SE4750_SetTimeoutDecodeSameSymbol (float fTimeout)
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteFloat (fTimeout);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetTimeoutDecodeSameSymbol, _data, _reply, 0);
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the same-symbol decode timeout back as a float, matching the type the setter
			/// writes.
			/// </summary>
			public float SE4750_GetTimeoutDecodeSameSymbol ()
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				float _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetTimeoutDecodeSameSymbol, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadFloat ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends a code-ID character setting as an int and returns the remote side's acceptance
			/// flag. The int is passed through unchanged, with no mapping to characters on this
			/// side.
			/// </summary>
			public bool SE4750_SetTransmitCodeIDCharacter (int nChar)
			{
				Parcel _data = Parcel.Obtain ();
				Parcel _reply = Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nChar);
					remote.Transact (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetTransmitCodeIDCharacter, _data, _reply, 0);
					_reply.ReadException ();
					_result = 0 != _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}
		}
	}
}
