/*
 * Each method forwards one barcode setting read or write across a Binder connection to the object
 * behind remote and returns that object's answer. Every method runs the same steps. It obtains a
 * request and a reply Parcel, writes the descriptor token and at most one int argument, and sends
 * a blocking transaction tagged with its own Transaction constant. It then rethrows any exception
 * the remote side reported, reads one int from the reply, and recycles both parcels in a finally
 * block. Booleans go out as 1 or 0, and any nonzero reply int comes back as true. The methods
 * share only remote and the descriptor, so the proxy itself imposes no call order.
 */
using System;
using Android.Runtime;

namespace App.Torrador.Barcodetray {
	public abstract partial class IBarcodeInterfaceStub : global::Android.OS.Binder, global::Android.OS.IInterface, IBarcodeInterface {
		public partial class Proxy : Java.Lang.Object, IBarcodeInterface {
			/// <summary>
			/// Sends nDigits unchanged as a single int. The proxy checks no range, so a negative or
			/// out-of-range value reaches the remote side as it is. The returned bool is just
			/// whether the remote wrote back a nonzero int.
			/// </summary>
			public bool SE4750_SetMSICheckDigit(int nDigits)
			{
				// Parcel.Obtain hands out parcels from a shared pool, which is why both are
				// returned through Recycle in the finally block once the call is over.
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				// Starts as false only so the variable is definitely assigned. If the remote
				// reports an exception, ReadException throws and this default is never returned.
				bool result = false;
				try {
					// The descriptor token is written before any argument. The receiving side
					// reads the token first and then the arguments in the order they were written.
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// One int per argument. The remote side has to read exactly this sequence for
					// the values to line up.
					data.WriteInt(nDigits);
					// Flag 0 makes this a two-way call, so Transact blocks until the remote has
					// filled reply, which the next lines read. The transaction code selects which
					// remote method runs, so each proxy method has to keep its own constant.
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetMSICheckDigit, data, reply, 0);
					// The reply begins with an exception header. ReadException consumes it and
					// rethrows anything the remote wrote, so it has to run before ReadInt or the
					// int would be read from the wrong position.
					reply.ReadException();
					// Any nonzero int counts as true. A reply of 1 or 2 gives true, and only 0
					// gives false.
					result = (0 != reply.ReadInt());
				}
				finally {
					// Runs on success and on every exception path, including a throw from Transact
					// or ReadException, so neither pooled parcel is left unreturned. Neither
					// parcel may be touched after this point.
					reply.Recycle();
					data.Recycle();
				}
				// Reached only when no exception escaped, after the finally block has already
				// recycled both parcels. result holds the decoded reply.
				return result;
			}

			/// <summary>
			/// Turns bTransmit into a one-int request under its own transaction code. The bool it
			/// returns is the remote's reply flag, not an echo of bTransmit.
			/// </summary>
			public bool SE4750_SetMSITransmitCheckDigit(bool bTransmit)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// A bool travels as an int, with true written as 1 and false as 0. This
					// matches how replies are turned back into bool with 0 != value.
					data.WriteInt(bTransmit ? 1 : 0);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetMSITransmitCheckDigit, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Same int-out, bool-back shape as SE4750_SetMSICheckDigit, but under a different
			/// transaction code. Swapping the two constants would run the other remote setter with
			/// the same argument.
			/// </summary>
			public bool SE4750_SetMSICheckDigitAlgorithm(int nDigits)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// nDigits is again written as a plain int. The parameter name matches the one
					// in SE4750_SetMSICheckDigit, but the value goes to a different remote method.
					data.WriteInt(nDigits);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetMSICheckDigitAlgorithm, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// No argument follows the token, so the request carries only the descriptor. The
			/// answer is the first int in the reply after the exception header.
			/// </summary>
			public int SE4750_GetMSILength1()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				// 0 is only a definite-assignment default. A remote failure throws instead of
				// returning 0, so a returned 0 is a value the remote actually wrote.
				int result = 0;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetMSILength1, data, reply, 0);
					reply.ReadException();
					// The int is returned unchanged, with no range check or mapping on this side.
					result = reply.ReadInt();
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Reads the second length value through its own transaction. Nothing is cached between
			/// this and SE4750_GetMSILength1, so each call is a fresh round trip.
			/// </summary>
			public int SE4750_GetMSILength2()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetMSILength2, data, reply, 0);
					reply.ReadException();
					result = reply.ReadInt();
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Returns an int rather than the bool flag the matching setter returns. The value is
			/// the remote's answer, not a success indicator.
			/// </summary>
			public int SE4750_GetMSICheckDigit()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetMSICheckDigit, data, reply, 0);
					reply.ReadException();
					// For example, if the remote writes 3, this returns 3. Int getters do no
					// folding to 0 or nonzero.
					result = reply.ReadInt();
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Decodes its reply the same way setters decode their success flag. Here true means
			/// the remote wrote a nonzero int, while failures surface as exceptions from
			/// ReadException.
			/// </summary>
			public bool SE4750_GetMSITransmitCheckDigit()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetMSITransmitCheckDigit, data, reply, 0);
					reply.ReadException();
					// Because of the folding, a remote reply of -1 also reads as true.
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Int getter for the algorithm setting. The reply is returned raw, so a caller
			/// comparing it with what was passed to SE4750_SetMSICheckDigitAlgorithm sees exactly
			/// the remote's int.
			/// </summary>
			public int SE4750_GetMSICheckDigitAlgorithm()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetMSICheckDigitAlgorithm, data, reply, 0);
					reply.ReadException();
					result = reply.ReadInt();
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Length setters pass nLength through untouched. Nothing here keeps Length1 and
			/// Length2 consistent with each other, so any such rule can only be applied on the
			/// remote side.
			/// </summary>
			public bool SE4750_SetMatrix2of5Length1(int nLength)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nLength);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetMatrix2of5Length1, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Identical in shape to SE4750_SetMatrix2of5Length1 but with its own transaction code.
			/// As far as this proxy is concerned, the two calls are independent round trips that
			/// may be made in either order.
			/// </summary>
			public bool SE4750_SetMatrix2of5Length2(int nLength)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nLength);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetMatrix2of5Length2, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// bRedundancy goes out as 1 or 0. The returned bool reflects only the reply int, so a
			/// caller that wants the stored value can read it back with
			/// SE4750_GetMatrix2of5Redundancy.
			/// </summary>
			public bool SE4750_SetMatrix2of5Redundancy(bool bRedundancy)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(bRedundancy ? 1 : 0);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetMatrix2of5Redundancy, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Same bool-in, bool-out pattern as the redundancy setter. The argument and the result
			/// are separate ints in separate parcels, so the result can be false even when
			/// bCheckDigit is true.
			/// </summary>
			public bool SE4750_SetMatrix2of5CheckDigit(bool bCheckDigit)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(bCheckDigit ? 1 : 0);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetMatrix2of5CheckDigit, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Writes bTransmit as 1 or 0 under the Matrix2of5 transmit code. That code differs
			/// from the one SE4750_SetMSITransmitCheckDigit uses, even though both send the same
			/// kind of argument.
			/// </summary>
			public bool SE4750_SetMatrix2of5TransmitCheckDigit(bool bTransmit)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(bTransmit ? 1 : 0);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetMatrix2of5TransmitCheckDigit, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The method name stays as spelled so it implements its IBarcodeInterface member. The
			/// transaction constant carries the same spelling and is what actually picks the remote
			/// method.
			/// </summary>
			public int SE4750_GetMatrix2of5ILength1()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetMatrix2of5ILength1, data, reply, 0);
					reply.ReadException();
					result = reply.ReadInt();
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Reads the second Matrix2of5 length. The request carries no argument, so the
			/// transaction code alone tells the remote what to return.
			/// </summary>
			public int SE4750_GetMatrix2of5Length2()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetMatrix2of5Length2, data, reply, 0);
					reply.ReadException();
					result = reply.ReadInt();
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// A reply of 0 gives false and any other int gives true. A remote exception is
			/// rethrown by ReadException instead of producing false.
			/// </summary>
			public bool SE4750_GetMatrix2of5Redundancy()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetMatrix2of5Redundancy, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// The request parcel holds only the descriptor token. The reply is read as the
			/// exception header followed by one int.
			/// </summary>
			public bool SE4750_GetMatrix2of5CheckDigit()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetMatrix2of5CheckDigit, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Bool getter that decodes with 0 != value, so a remote reply of 1 returns true and 0
			/// returns false.
			/// </summary>
			public bool SE4750_GetMatrix2of5TransmitCheckDigit()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetMatrix2of5TransmitCheckDigit, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// nInverse is an int, not a bool, so values other than 0 and 1 pass through unchanged.
			/// For example, 2 is written as 2 and not folded to true.
			/// </summary>
			public bool SE4750_SetInverse1D(int nInverse)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nInverse);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetInverse1D, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Returns the raw int, so whatever int SE4750_SetInverse1D sent comes back without
			/// folding to bool, as long as the remote stores it unchanged.
			/// </summary>
			public int SE4750_GetInverse1D()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetInverse1D, data, reply, 0);
					reply.ReadException();
					result = reply.ReadInt();
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Despite the parameter name, this is handled like every other bool argument: true is
			/// written as 1 and false as 0 under the US postal transmit code.
			/// </summary>
			public bool SE4750_SetUSPostalTransmitCheckDigit(bool bCheckDigit)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(bCheckDigit ? 1 : 0);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetUSPostalTransmitCheckDigit, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Reads the US postal flag with a request that carries no argument. Each call is a
			/// full blocking round trip, so polling it in a loop costs one transaction per
			/// iteration.
			/// </summary>
			public bool SE4750_GetUSPostalTransmitCheckDigit()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetUSPostalTransmitCheckDigit, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// UK counterpart of the US postal setter. The only difference in the request is the
			/// transaction code, so passing the US constant here would reach the US setter instead.
			/// </summary>
			public bool SE4750_SetUKPostalTransmitCheckDigit(bool bCheckDigit)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(bCheckDigit ? 1 : 0);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetUKPostalTransmitCheckDigit, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Bool getter under the UK postal code. The reply int is folded to bool, and both
			/// parcels are recycled whether or not ReadException throws.
			/// </summary>
			public bool SE4750_GetUKPostalTransmitCheckDigit()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetUKPostalTransmitCheckDigit, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// nFormat is an int selector written as it is. The proxy holds no list of valid
			/// formats and does no validation before sending.
			/// </summary>
			public bool SE4750_SetAustraliaPostFormat(int nFormat)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nFormat);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetAustraliaPostFormat, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Returns the format selector as the remote's int. Unlike in bool getters, 0 here is a
			/// real value and not false or a failure, since failures throw.
			/// </summary>
			public int SE4750_GetAustraliaPostFormat()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetAustraliaPostFormat, data, reply, 0);
					reply.ReadException();
					result = reply.ReadInt();
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// nLevel goes out unchanged as one int. Nothing is clamped here, so 0, negative or
			/// large levels all reach the remote.
			/// </summary>
			public bool SE4750_SetGS1DatabarLimitedSecurityLevel(int nLevel)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nLevel);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetGS1DatabarLimitedSecurityLevel, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// bConvert is folded to 1 or 0 before sending. The bool result is a separate reply int
			/// sent back under the DataBar conversion code.
			/// </summary>
			public bool SE4750_SetGS1DatabarConvertToUPC_EAN(bool bConvert)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(bConvert ? 1 : 0);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetGS1DatabarConvertToUPC_EAN, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Int getter for the level written by SE4750_SetGS1DatabarLimitedSecurityLevel. The
			/// value is not cached, so two calls can return different ints if the remote setting
			/// changes between them.
			/// </summary>
			public int SE4750_GetGS1DatabarLimitedSecurityLevel()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetGS1DatabarLimitedSecurityLevel, data, reply, 0);
					reply.ReadException();
					result = reply.ReadInt();
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Reads the conversion flag with a request that carries no argument and folds the
			/// reply int with 0 != value.
			/// </summary>
			public bool SE4750_GetGS1DatabarConvertToUPC_EAN()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetGS1DatabarConvertToUPC_EAN, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// nMode is sent as a raw int. The mode and the GS1-128 emulation flag are set by
			/// separate transactions, so setting both takes two round trips.
			/// </summary>
			public bool SE4750_SetUPCCompositeMode(int nMode)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nMode);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetUPCCompositeMode, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// bEmulation becomes 1 or 0 under its own code. This is independent of
			/// SE4750_SetMicroPDFCode128Emulation, which sends the same kind of flag for a
			/// different setting.
			/// </summary>
			public bool SE4750_SetGS1128EmulationModeForUCC_EANCompositeCodes(bool bEmulation)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(bEmulation ? 1 : 0);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetGS1128EmulationModeForUCC_EANCompositeCodes, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Reads the composite mode as a raw int. A reply of 2 returns 2, where a bool getter
			/// would have returned true.
			/// </summary>
			public int SE4750_GetUPCCompositeMode()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetUPCCompositeMode, data, reply, 0);
					reply.ReadException();
					result = reply.ReadInt();
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Bool getter for the emulation flag. Any nonzero reply int becomes true, and a
			/// reported remote exception propagates instead.
			/// </summary>
			public bool SE4750_GetGS1128EmulationModeForUCC_EANCompositeCodes()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetGS1128EmulationModeForUCC_EANCompositeCodes, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Same bool-in, bool-out pattern as the other emulation setter, with the flag written
			/// as 1 or 0 after the descriptor token.
			/// </summary>
			public bool SE4750_SetMicroPDFCode128Emulation(bool bEmulation)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(bEmulation ? 1 : 0);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetMicroPDFCode128Emulation, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Reads the emulation flag back. The result depends only on the reply int, because the
			/// request holds nothing after the token.
			/// </summary>
			public bool SE4750_GetMicroPDFCode128Emulation()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetMicroPDFCode128Emulation, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Like the 1D, QR, Aztec and HanXin inverse setters, this is an int setter. Each of
			/// them reaches the remote under its own transaction code with the int unchanged.
			/// </summary>
			public bool SE4750_SetDataMatrixInverse(int nInverse)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nInverse);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetDataMatrixInverse, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// nDecode is an int, so it is written without folding. A value of 2 reaches the remote
			/// as 2.
			/// </summary>
			public bool SE4750_SetDataMatrixDecodeMirrorImage(int nDecode)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nDecode);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetDataMatrixDecodeMirrorImage, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Returns the DataMatrix inverse setting as a raw int, read right after the exception
			/// header.
			/// </summary>
			public int SE4750_GetDataMatrixInverse()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetDataMatrixInverse, data, reply, 0);
					reply.ReadException();
					result = reply.ReadInt();
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Int getter for the mirror-image setting. No translation happens on this side, so
			/// callers see the same int encoding that SE4750_SetDataMatrixDecodeMirrorImage sends.
			/// </summary>
			public int SE4750_GetDataMatrixDecodeMirrorImage()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetDataMatrixDecodeMirrorImage, data, reply, 0);
					reply.ReadException();
					result = reply.ReadInt();
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// QR inverse setter. The request is the descriptor token followed by nInverse and
			/// nothing else.
			/// </summary>
			public bool SE4750_SetQRInverse(int nInverse)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nInverse);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetQRInverse, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Reads the QR inverse value under its own code. The reply int is returned without
			/// conversion.
			/// </summary>
			public int SE4750_GetQRInverse()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetQRInverse, data, reply, 0);
					reply.ReadException();
					result = reply.ReadInt();
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Aztec inverse setter. The int argument and the bool result follow the same wire
			/// layout as the other inverse setters.
			/// </summary>
			public bool SE4750_SetAztecInverse(int nInverse)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nInverse);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetAztecInverse, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Returns the Aztec inverse value as the remote's raw int. A remote exception is
			/// rethrown, and both parcels are still recycled.
			/// </summary>
			public int SE4750_GetAztecInverse()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetAztecInverse, data, reply, 0);
					reply.ReadException();
					result = reply.ReadInt();
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// HanXin inverse setter, sending nInverse unchanged and folding the reply int to bool.
			/// </summary>
			public bool SE4750_SetHanXinInverse(int nInverse)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nInverse);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetHanXinInverse, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Reads the HanXin inverse value. Like every int getter here, it returns 0 only when
			/// the remote actually wrote 0.
			/// </summary>
			public int SE4750_GetHanXinInverse()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				int result = 0;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_GetHanXinInverse, data, reply, 0);
					reply.ReadException();
					result = reply.ReadInt();
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}

			/// <summary>
			/// Sends nLevel as one int. The bool result comes from a nonzero reply, and a remote
			/// exception reaches the caller only after both parcels are recycled.
			/// </summary>
			public bool SE4750_SetRedundancyLevel(int nLevel)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain();
				bool result = false;
				try {
					data.WriteInterfaceToken(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nLevel);
					remote.Transact(global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.TransactionSE4750_SetRedundancyLevel, data, reply, 0);
					reply.ReadException();
					result = (0 != reply.ReadInt());
				}
				finally {
					reply.Recycle();
					data.Recycle();
				}
				return result;
			}
		}
	}
}
