/*
 * Forwards setting and query calls across an Android Binder connection. Each method of the nested
 * Proxy packs its call into a Parcel, sends it through the binder held in remote with a
 * transaction code from IBarcodeInterfaceStub, and unpacks the reply. Every method follows one
 * fixed sequence: obtain a request and a reply Parcel, write the interface descriptor, write at
 * most one int argument, call Transact, let ReadException rethrow any error the other side
 * reported, read one int, and recycle both parcels in a finally block. Int getters return the
 * reply value unchanged, while bool results and bool arguments travel as ints. The methods share
 * no state apart from remote and the static descriptor and transaction constants.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace App.Torrador.Barcodetray
{
	public abstract partial class IBarcodeInterfaceStub : Android.OS.Binder, Android.OS.IInterface, Android.Runtime.IJavaObject, IDisposable, Java.Interop.IJavaPeerable, IBarcodeInterface
	{
		public partial class Proxy : Java.Lang.Object, IBarcodeInterface, Android.OS.IInterface, Android.Runtime.IJavaObject, IDisposable, Java.Interop.IJavaPeerable
		{
			/// <summary>
			/// Returns the reply int exactly as the remote side wrote it. The proxy applies no
			/// range check, so if the other process sends 2, the caller receives 2.
			/// </summary>
			public int SE655_GetUPCEANUPCE1Preamble()
			{
				// Both parcels come from Android's Parcel pool rather than from a constructor, so
				// they must be handed back with Recycle once the call is over.
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				int _result;
				// Every step that can throw is inside try, so the finally block still returns both
				// pooled parcels when Transact or a reply read fails.
				try {
					// The descriptor is written before anything else. Parcels are read
					// sequentially, so methods that take an argument append it only after this
					// token.
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					// TransactionFlags.None makes this a blocking two-way call. Transact returns
					// only after the other process has filled _reply, so the reads below see a
					// complete reply.
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetUPCEANUPCE1Preamble, _data, _reply, Android.OS.TransactionFlags.None);
					// The reply begins with an exception header, so ReadException must run before
					// the result is read. If the remote side reported an error, it is rethrown
					// here and the method never reaches the ReadInt or the return.
					_reply.ReadException();
					_result = _reply.ReadInt();
				}
				finally {
					// Neither parcel may be used after Recycle. This is why the result is copied
					// into _result inside try and only returned after finally.
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			/// <summary>
			/// Bool getters receive an int and turn it into a bool. A reply of 0 gives false, and 1
			/// or 7 both give true.
			/// </summary>
			public bool SE655_GetUPCEANConvertUPCEToA()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetUPCEANConvertUPCEToA, _data, _reply, Android.OS.TransactionFlags.None);
					_reply.ReadException();
					// Comparing against 0 rather than against 1 means only an exact 0 decodes as
					// false. Every other value, including negative ones, decodes as true.
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			/// <summary>
			/// Same request shape as the previous getter, with no argument after the token. Only
			/// the transaction code differs, so the two cannot be told apart without that code.
			/// </summary>
			public bool SE655_GetUPCEANConvertUPCE1ToA()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetUPCEANConvertUPCE1ToA, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Bool query that sends only the interface token. The reply int is reduced to true or
			/// false by the nonzero test, so the numeric value itself is lost.
			/// </summary>
			public bool SE655_GetUPCEANEAN8ZeroExtend()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetUPCEANEAN8ZeroExtend, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Int query that passes the remote value through unchanged, with no mapping or
			/// validation on this side. A reply of 0 returns 0, not false.
			/// </summary>
			public int SE655_GetUPCEANSecurityLevel()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetUPCEANSecurityLevel, _data, _reply, Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = _reply.ReadInt();
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			/// <summary>
			/// Bool query. If the remote side throws, ReadException propagates the error to the
			/// caller, and the finally block still recycles both parcels.
			/// </summary>
			public bool SE655_GetUPCEANUCCCouponExtendedCode()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetUPCEANUCCCouponExtendedCode, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Int getter. The result is read only after ReadException, so a reported remote
			/// failure never surfaces as a stray number.
			/// </summary>
			public int SE655_GetUPCEANCouponReport()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetUPCEANCouponReport, _data, _reply, Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = _reply.ReadInt();
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			/// <summary>
			/// Bool getter with the standard layout: token only in the request, and an exception
			/// header followed by one int in the reply.
			/// </summary>
			public bool SE655_GetUPCEANISSNEAN()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetUPCEANISSNEAN, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Sends the flag as 1 for true or 0 for false, right after the token. The returned
			/// bool is decoded from the reply with the nonzero test. The proxy never compares it
			/// with the value it sent, so returning true says nothing here about the new state.
			/// </summary>
			public bool SE655_SetGS1DatabarConvertToUPCEAN(bool bConvert)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					// The argument goes after the interface token. Swapping these two writes would
					// shift every field the receiving side reads.
					_data.WriteInt((bConvert ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_SetGS1DatabarConvertToUPCEAN, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Reads back a flag, likely the one written by the setter above, through its own
			/// transaction code. The proxy keeps no cached copy, so every call makes a fresh round
			/// trip.
			/// </summary>
			public bool SE655_GetGS1DatabarConvertToUPCEAN()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetGS1DatabarConvertToUPCEAN, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// nLength is written as-is with no range check. A negative or oversized value, for
			/// example -1, reaches the other process untouched, and any limit is enforced only
			/// there.
			/// </summary>
			public bool SE655_SetInterleaved2of5Length1(int nLength)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nLength);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_SetInterleaved2of5Length1, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Identical to the previous setter apart from the transaction code. Length1 and
			/// Length2 travel as separate calls, so setting both needs two round trips, and nothing
			/// on this side orders or relates them.
			/// </summary>
			public bool SE655_SetInterleaved2of5Length2(int nLength)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nLength);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_SetInterleaved2of5Length2, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// nVerification is an int mode, not a bool. It is written unchanged, so values beyond
			/// 0 and 1 are passed along too.
			/// </summary>
			public bool SE655_SetInterleaved2of5CheckDigitVerification(int nVerification)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nVerification);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_SetInterleaved2of5CheckDigitVerification, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Although the parameter is named bTranslate, it is sent exactly like the other flags:
			/// true becomes 1 and false becomes 0. The reply int is then decoded with the nonzero
			/// test.
			/// </summary>
			public bool SE655_SetInterleaved2of5TransmitCheckDigit(bool bTranslate)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt((bTranslate ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_SetInterleaved2of5TransmitCheckDigit, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Bool setter following the same layout: token, then 1 or 0, then a blocking Transact,
			/// then the exception header and one int in the reply.
			/// </summary>
			public bool SE655_SetInterleaved2of5ConvertI2of5ToEAN13(bool bConvert)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt((bConvert ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_SetInterleaved2of5ConvertI2of5ToEAN13, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Int getter for the value sent by the Length1 setter above. It goes through its own
			/// transaction code, and the proxy returns whatever int comes back.
			/// </summary>
			public int SE655_GetInterleaved2of5Length1()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetInterleaved2of5Length1, _data, _reply, Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = _reply.ReadInt();
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			/// <summary>
			/// Int getter counterpart to the Length2 setter. Being a separate transaction, it
			/// cannot be combined with the Length1 read into one call.
			/// </summary>
			public int SE655_GetInterleaved2of5Length2()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetInterleaved2of5Length2, _data, _reply, Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = _reply.ReadInt();
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			/// <summary>
			/// Returns the mode as the raw int written by the remote side. Unlike the bool getters,
			/// a reply of 2 stays 2 here.
			/// </summary>
			public int SE655_GetInterleaved2of5CheckDigitVerification()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetInterleaved2of5CheckDigitVerification, _data, _reply, Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = _reply.ReadInt();
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			/// <summary>
			/// Bool getter. The nonzero decode means the caller cannot distinguish a remote value
			/// of 1 from any other nonzero value.
			/// </summary>
			public bool SE655_GetInterleaved2of5TransmitCheckDigit()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetInterleaved2of5TransmitCheckDigit, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Bool getter with the usual pattern. Parcels are recycled reply first, then data,
			/// whether the call succeeds or throws.
			/// </summary>
			public bool SE655_GetInterleaved2of5ConvertI2of5ToEAN13()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetInterleaved2of5ConvertI2of5ToEAN13, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Sends nConcatenation as a raw int mode. Because there is no translation, the caller
			/// must use the same numbering the remote side expects.
			/// </summary>
			public bool SE655_SetISBT128Concatenation(int nConcatenation)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nConcatenation);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_SetISBT128Concatenation, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Bool setter. bChecked becomes 1 or 0 in the request, and the returned bool is
			/// whatever nonzero test the reply int passes.
			/// </summary>
			public bool SE655_SetISBT128CheckISBTTable(bool bChecked)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt((bChecked ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_SetISBT128CheckISBTTable, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Int argument written unchanged after the token. For example, 0 is sent as 0 rather
			/// than mapped to false or to a default.
			/// </summary>
			public bool SE655_SetISBT128ConcatenationRedundancy(int nRedundancy)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nRedundancy);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_SetISBT128ConcatenationRedundancy, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Int getter for the concatenation mode. The value returned is the one read after the
			/// exception header, with no conversion.
			/// </summary>
			public int SE655_GetISBT128Concatenation()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetISBT128Concatenation, _data, _reply, Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = _reply.ReadInt();
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			/// <summary>
			/// Bool getter. If the remote binder has died, the failure comes from Transact inside
			/// try, and both parcels are still recycled in finally.
			/// </summary>
			public bool SE655_GetISBT128CheckISBTTable()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetISBT128CheckISBTTable, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Int getter returning the redundancy value as sent by the remote side. Zero and
			/// negative numbers are passed through.
			/// </summary>
			public int SE655_GetISBT128ConcatenationRedundancy()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetISBT128ConcatenationRedundancy, _data, _reply, Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = _reply.ReadInt();
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			/// <summary>
			/// Length setter with the same shape as the other length setters. Only the transaction
			/// code selects which setting the remote side changes.
			/// </summary>
			public bool SE655_SetMatrix2of5Length1(int nLength)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nLength);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_SetMatrix2of5Length1, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Second length setter. The int is written unvalidated after the token, and the reply
			/// int is decoded as nonzero means true.
			/// </summary>
			public bool SE655_SetMatrix2of5Length2(int nLength)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nLength);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_SetMatrix2of5Length2, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Sends the redundancy flag as 1 or 0. The int form is what goes over the Parcel,
			/// because the flag is written with WriteInt rather than as a bool.
			/// </summary>
			public bool SE655_SetMatrix2of5Redundancy(bool bRedundancy)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt((bRedundancy ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_SetMatrix2of5Redundancy, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Bool setter. The returned bool is not the argument echoed back; it comes from a
			/// separate reply int read after ReadException.
			/// </summary>
			public bool SE655_SetMatrix2of5CheckDigit(bool bCheckDigit)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt((bCheckDigit ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_SetMatrix2of5CheckDigit, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Bool setter. Each call makes its own blocking round trip, so setting several flags
			/// means several separate transactions with no batching.
			/// </summary>
			public bool SE655_SetMatrix2of5TransmitCheckDigit(bool bTransmit)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt((bTransmit ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_SetMatrix2of5TransmitCheckDigit, _data, _reply, Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = (0 != _reply.ReadInt());
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			public int SE655_GetMatrix2of5ILength1()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetMatrix2of5ILength1, _data, _reply, Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = _reply.ReadInt();
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			/// <summary>
			/// Int getter for the second length. The reply int is returned without any check
			/// against the value last set.
			/// </summary>
			public int SE655_GetMatrix2of5Length2()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetMatrix2of5Length2, _data, _reply, Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = _reply.ReadInt();
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			/// <summary>
			/// Bool getter. A reply int of 0 is the only value that returns false.
			/// </summary>
			public bool SE655_GetMatrix2of5Redundancy()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetMatrix2of5Redundancy, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Bool getter with the token-only request. ReadException runs first, so a remote error
			/// never becomes a false result.
			/// </summary>
			public bool SE655_GetMatrix2of5CheckDigit()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetMatrix2of5CheckDigit, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Bool getter. _result is assigned inside try and returned after finally, so the reply
			/// parcel is already recycled when the value leaves the method.
			/// </summary>
			public bool SE655_GetMatrix2of5TransmitCheckDigit()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetMatrix2of5TransmitCheckDigit, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Int setter. nLength goes out exactly as given, for example 4 is sent as 4, and the
			/// reply int is reduced to a bool.
			/// </summary>
			public bool SE655_SetMSILength1(int nLength)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nLength);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_SetMSILength1, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Second length setter. Like the first, it writes one int after the token and reads
			/// one int after the exception header.
			/// </summary>
			public bool SE655_SetMSILength2(int nLength)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nLength);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_SetMSILength2, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Bool setter. The flag is encoded as 1 or 0, so the receiving side sees an int, not a
			/// Java boolean.
			/// </summary>
			public bool SE655_SetMSICheckDigit(bool bChecked)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt((bChecked ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_SetMSICheckDigit, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Bool setter sharing its parameter name with the other transmit setter. It is encoded
			/// and decoded the same way, with a different transaction code.
			/// </summary>
			public bool SE655_SetMSITransmitCheckDigit(bool bTranslate)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt((bTranslate ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_SetMSITransmitCheckDigit, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// nAlgorithm is sent as a raw int selector. No mapping happens here, so the numbering
			/// must match the remote side's.
			/// </summary>
			public bool SE655_SetMSICheckDigitAlgorithm(int nAlgorithm)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt(nAlgorithm);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_SetMSICheckDigitAlgorithm, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Int getter with the token-only request and the reply int returned unchanged.
			/// </summary>
			public int SE655_GetMSILength1()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetMSILength1, _data, _reply, Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = _reply.ReadInt();
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			/// <summary>
			/// Int getter. It is paired with the Length2 setter only through the remote side's
			/// handling of the two transaction codes.
			/// </summary>
			public int SE655_GetMSILength2()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetMSILength2, _data, _reply, Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = _reply.ReadInt();
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			/// <summary>
			/// Bool getter. Any nonzero reply int, such as 1 or 255, returns true.
			/// </summary>
			public bool SE655_GetMSICheckDigit()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetMSICheckDigit, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Bool getter. Both pooled parcels are recycled on every path, so repeated calls do
			/// not leak them.
			/// </summary>
			public bool SE655_GetMSITransmitCheckDigit()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetMSITransmitCheckDigit, _data, _reply, Android.OS.TransactionFlags.None);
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
			/// Returns the algorithm selector exactly as the remote side sent it. Unlike the bool
			/// getters, there is no collapse to 0 or 1.
			/// </summary>
			public int SE655_GetMSICheckDigitAlgorithm()
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				int _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_GetMSICheckDigitAlgorithm, _data, _reply, Android.OS.TransactionFlags.None);
					_reply.ReadException();
					_result = _reply.ReadInt();
				}
				finally {
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}
			/// <summary>
			/// Last bool setter in this group. bInverse is written as 1 or 0 after the token,
			/// Transact waits for the reply, ReadException surfaces remote errors, and the reply
			/// int is decoded with the nonzero test.
			/// </summary>
			public bool SE655_SetInverse1D(bool bInverse)
			{
				Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
				Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
				bool _result;
				try {
					_data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					_data.WriteInt((bInverse ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionSE655_SetInverse1D, _data, _reply, Android.OS.TransactionFlags.None);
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
