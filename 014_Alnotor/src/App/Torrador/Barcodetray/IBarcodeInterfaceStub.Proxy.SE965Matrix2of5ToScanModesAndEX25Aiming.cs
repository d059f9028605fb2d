/*
 * Client side of a Binder interface: each method packs its arguments into a Parcel, sends one
 * synchronous transaction through the shared remote binder, and unpacks the reply. Every call
 * follows the same order: write the interface descriptor token, write any arguments as ints, call
 * Transact with the method's own transaction code, run ReadException, then read at most one int
 * result. Both parcels are recycled in a finally block. Bools travel as ints in both directions: 1
 * or 0 on the way out, and any nonzero value reads back as true. The only state the methods share
 * is the remote binder and the descriptor and transaction constants of the enclosing stub.
 */
using Android.OS;
using Android.Runtime;
using Java.Interop;
using System;

namespace App.Torrador.Barcodetray {
	public abstract partial class IBarcodeInterfaceStub : Binder, IInterface, IJavaObject, IDisposable, IJavaPeerable, IBarcodeInterface
	{		
		public partial class Proxy : Java.Lang.Object, IBarcodeInterface
		{		
			/// <summary>
			/// Getter pattern: only the interface token is written, so the service reads no
			/// arguments, and the one int in the reply is returned with no range check on this
			/// side.
			/// </summary>
			public int SE965_GetISBT128ConcatenationRedundancy(){
				// Both parcels come from Android's parcel pool and go back to it in the finally
				// block. Every exit path returns them, including an exception thrown by Transact
				// or ReadException.
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result;
				try {
					// The token must be written first. The receiving stub checks it against its
					// own descriptor before reading anything else, so if the two sides disagree on
					// the descriptor, the call fails on the remote side.
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// TransactionFlags.None makes this a two-way call. The calling thread blocks
					// until the service has filled _reply, so the time this method takes is the
					// service's handling time.
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_GetISBT128ConcatenationRedundancy, _data, _reply, global::Android.OS.TransactionFlags.None);
					// ReadException must come before the result. The service writes an exception
					// header first, and this call rethrows any recorded exception here, so _result
					// is never read from a failed reply.
					_reply.ReadException();
					// The cast changes nothing, since ReadInt already yields an int. The service
					// decides what the value means.
					_result = ((int)(_reply.ReadInt()));
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// Setter pattern: after the token, the single argument is written as a 32-bit int in
			/// the position the service reads it from. The returned bool is the success flag the
			/// service writes back.
			/// </summary>
			public bool SE965_SetMatrix2of5Length1(int nLength){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// nLength crosses the wire unchanged. This proxy does no range check, so
					// negative or very large values reach the service as they are.
					_data.WriteInt(nLength);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_SetMatrix2of5Length1, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					// Any nonzero reply counts as true: 1 gives true, 0 gives false, and a value
					// such as -1 also gives true.
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// This has the same shape as SE965_SetMatrix2of5Length1. Only the transaction code
			/// differs, and that code is what makes the stub run a different handler.
			/// </summary>
			public bool SE965_SetMatrix2of5Length2(int nLength){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The argument must follow the token directly. Adding a field before it would
					// shift what the service reads as the length.
					_data.WriteInt(nLength);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_SetMatrix2of5Length2, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// The flag goes over as an int, not as a parcel bool, so the service must decode it
			/// with the same 1/0 convention.
			/// </summary>
			public bool SE965_SetMatrix2of5Redundancy(bool bRedundancy){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// true is sent as 1 and false as 0. For example,
					// SE965_SetMatrix2of5Redundancy(true) puts the token and then the int 1 into
					// _data.
					_data.WriteInt(((bRedundancy)?(1):(0)));
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_SetMatrix2of5Redundancy, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// This uses the same 1/0 bool encoding and nonzero-is-true reply rule as
			/// SE965_SetMatrix2of5Redundancy.
			/// </summary>
			public bool SE965_SetMatrix2of5CheckDigit(bool bCheckDigit){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(((bCheckDigit)?(1):(0)));
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_SetMatrix2of5CheckDigit, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// This sends bTransmit as 1 or 0 under its own transaction code. The result is the
			/// service's success flag.
			/// </summary>
			public bool SE965_SetMatrix2of5TransmitCheckDigit(bool bTransmit){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(((bTransmit)?(1):(0)));
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_SetMatrix2of5TransmitCheckDigit, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// This follows the getter pattern of SE965_GetISBT128ConcatenationRedundancy. The
			/// method name and its transaction constant both use the spelling
			/// SE965_GetMatrix2of5ILength1, so any rename must change both together.
			/// </summary>
			public int SE965_GetMatrix2of5ILength1(){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_GetMatrix2of5ILength1, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = ((int)(_reply.ReadInt()));
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// This returns the reply int unchanged. Whatever the service stored, including 0 or a
			/// negative value, reaches the caller as is.
			/// </summary>
			public int SE965_GetMatrix2of5Length2(){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_GetMatrix2of5Length2, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = ((int)(_reply.ReadInt()));
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// This bool getter decodes the reply int with the same rule the setters use: 0 is
			/// false and any other value is true.
			/// </summary>
			public bool SE965_GetMatrix2of5Redundancy(){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_GetMatrix2of5Redundancy, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// This sends only the token. The reply int becomes a bool by comparing it against 0.
			/// </summary>
			public bool SE965_GetMatrix2of5CheckDigit(){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_GetMatrix2of5CheckDigit, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// This is the same bool getter pattern under the TransmitCheckDigit transaction code.
			/// </summary>
			public bool SE965_GetMatrix2of5TransmitCheckDigit(){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_GetMatrix2of5TransmitCheckDigit, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// This is the MSI counterpart of the Matrix 2 of 5 length setters, with the same
			/// layout: token, then nLength as an int.
			/// </summary>
			public bool SE965_SetMSILength1(int nLength){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nLength);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_SetMSILength1, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// This differs from SE965_SetMSILength1 only in its transaction code. nLength is not
			/// checked here.
			/// </summary>
			public bool SE965_SetMSILength2(int nLength){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nLength);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_SetMSILength2, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// bChecked is sent as 1 or 0. The returned bool is the service's success flag, not the
			/// flag's new value.
			/// </summary>
			public bool SE965_SetMSICheckDigit(bool bChecked){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(((bChecked)?(1):(0)));
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_SetMSICheckDigit, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// The parameter is named bTranslate but is sent exactly like the other bool flags:
			/// true as 1 and false as 0.
			/// </summary>
			public bool SE965_SetMSITransmitCheckDigit(bool bTranslate){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(((bTranslate)?(1):(0)));
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_SetMSITransmitCheckDigit, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// nAlgorithm is passed through as a plain int. This proxy neither maps it to named
			/// values nor checks it.
			/// </summary>
			public bool SE965_SetMSICheckDigitAlgorithm(int nAlgorithm){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nAlgorithm);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_SetMSICheckDigitAlgorithm, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// This is the getter pattern for the MSI length. The int comes back without
			/// conversion.
			/// </summary>
			public int SE965_GetMSILength1(){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_GetMSILength1, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = ((int)(_reply.ReadInt()));
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// This is the same as SE965_GetMSILength1 except for the transaction code.
			/// </summary>
			public int SE965_GetMSILength2(){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_GetMSILength2, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = ((int)(_reply.ReadInt()));
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// The reply is decoded with the nonzero-is-true rule. A service that writes 2 would
			/// therefore read as true.
			/// </summary>
			public bool SE965_GetMSICheckDigit(){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_GetMSICheckDigit, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// This is a bool getter whose reply has the same layout as the other flag getters.
			/// </summary>
			public bool SE965_GetMSITransmitCheckDigit(){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_GetMSITransmitCheckDigit, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// This returns the int the service holds. The caller interprets it, because no enum
			/// mapping exists on this side.
			/// </summary>
			public int SE965_GetMSICheckDigitAlgorithm(){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_GetMSICheckDigitAlgorithm, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = ((int)(_reply.ReadInt()));
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// bInverse is encoded as 1 or 0. The method returns the service's success flag.
			/// </summary>
			public bool SE965_SetInverse1D(bool bInverse){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(((bInverse)?(1):(0)));
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_SetInverse1D, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// This reads back a bool using the shared nonzero-is-true decoding.
			/// </summary>
			public bool SE965_GetInverse1D(){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_GetInverse1D, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// nLevel is sent as a raw int with no bounds enforced in this proxy.
			/// </summary>
			public bool SE965_SetLinearSecurityLevel(int nLevel){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nLevel);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_SetLinearSecurityLevel, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// The level comes back as the raw reply int.
			/// </summary>
			public int SE965_GetLinearSecurityLevel(){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_GetLinearSecurityLevel, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = ((int)(_reply.ReadInt()));
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// This is the only call here with no return value, but it still waits for the reply
			/// and runs ReadException. A failure on the service side therefore still reaches the
			/// caller as an exception.
			/// </summary>
			public void SE965_ResetModule(){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_ResetModule, _data, _reply, global::Android.OS.TransactionFlags.None);
					// Nothing else is read from _reply. ReadException is the caller's only signal
					// that the reset failed.
					_reply.ReadException();
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
			}
			
			/// <summary>
			/// id is written as an int after the token. The reply is a success flag decoded as
			/// nonzero is true.
			/// </summary>
			public bool SE965_SetTransmitCodeID(int id){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(id);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_SetTransmitCodeID, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// This returns the int id the service reports, unchanged.
			/// </summary>
			public int SE965_GetTransmitCodeID(){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_GetTransmitCodeID, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = ((int)(_reply.ReadInt()));
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// status is an int rather than a bool, so values other than 0 and 1 pass through to
			/// the service untouched.
			/// </summary>
			public bool SE965_SetAdaptiveScanning(int status){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(status);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_SetAdaptiveScanning, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// This returns the service's int status, which is not collapsed to a bool, unlike the
			/// flag getters.
			/// </summary>
			public int SE965_GetAdaptiveScanning(){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_GetAdaptiveScanning, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = ((int)(_reply.ReadInt()));
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// angle is sent as a plain int. Units and allowed values are the service's concern.
			/// </summary>
			public bool SE965_SetScanAngle(int angle){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(angle);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_SetScanAngle, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// This returns the angle int as the service wrote it.
			/// </summary>
			public int SE965_GetScanAngle(){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_GetScanAngle, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = ((int)(_reply.ReadInt()));
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// As with SE965_SetAdaptiveScanning, status is an int, so any value reaches the
			/// service unchanged.
			/// </summary>
			public bool SE965_SetContinuousScan(int status){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(status);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_SetContinuousScan, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// This returns the raw int status of the continuous-scan setting.
			/// </summary>
			public int SE965_GetContinuousScan(){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE965_GetContinuousScan, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = ((int)(_reply.ReadInt()));
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// The SE4500_ calls use the same descriptor and remote binder as the SE965_ ones. Only
			/// their transaction codes tell the stub which handler to run.
			/// </summary>
			public bool SE4500_GetMultipleBarcodeScan(){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4500_GetMultipleBarcodeScan, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// bEnable is sent as 1 or 0, and the reply is decoded with the nonzero-is-true rule.
			/// </summary>
			public bool SE4500_SetMultipleBarcodeScan(bool bEnable){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(((bEnable)?(1):(0)));
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4500_SetMultipleBarcodeScan, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// This returns the range as the raw reply int.
			/// </summary>
			public int SE4500_GetMultipleBarcodeScanRange(){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4500_GetMultipleBarcodeScanRange, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = ((int)(_reply.ReadInt()));
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// range is passed through with no bounds check in this proxy.
			/// </summary>
			public bool SE4500_SetMultipleBarcodeScanRange(int range){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(range);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4500_SetMultipleBarcodeScanRange, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// This bool getter returns true for any nonzero reply int.
			/// </summary>
			public bool SE4500_GetMultipleBarcodeSortingUse(){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4500_GetMultipleBarcodeSortingUse, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// use is encoded as 1 for true and 0 for false.
			/// </summary>
			public bool SE4500_SetMultipleBarcodeSortingUse(bool use){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(((use)?(1):(0)));
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4500_SetMultipleBarcodeSortingUse, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// type is an int code sent unchanged. The returned bool is the service's success flag.
			/// </summary>
			public bool EX25_SetAimingBeam(int type){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(type);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetAimingBeam, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// duration is written as an int. Its units are decided by the service.
			/// </summary>
			public bool EX25_SetAimingBeamDuration(int duration){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(duration);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetAimingBeamDuration, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// enable is sent as 1 or 0 under the EX25_SetCenterDecoding transaction code.
			/// </summary>
			public bool EX25_SetCenterDecoding(bool enable){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(((enable)?(1):(0)));
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetCenterDecoding, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			
			/// <summary>
			/// tolerance is passed through as a raw int. Like every setter here, this returns true
			/// for any nonzero reply.
			/// </summary>
			public bool EX25_SetCenterDecodingTolerance(int tolerance){
				global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(tolerance);
					remote.Transact(App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionEX25_SetCenterDecodingTolerance, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
		}
	}
}
