/*
 * Client-side Binder proxy calls that read or change barcode decoding settings held by a remote
 * service, with one method per setting. Every method runs the same sequence: it obtains a request
 * Parcel and a reply Parcel, writes the interface descriptor token, writes the one argument if
 * there is one, and calls Transact on the remote binder with that method's own transaction code.
 * It then rethrows any exception the service reported and reads one int from the reply. Booleans
 * cross the boundary as ints: 1 or 0 going out, and zero or nonzero coming back, while int
 * settings travel unchanged. The methods share only the remote binder and the descriptor, and no
 * Parcel outlives a call.
 */
using System;
using Android.OS;

namespace App.Torrador.Barcodetray {
	public abstract partial class IBarcodeInterfaceStub {

		public partial class Proxy : Java.Lang.Object, IBarcodeInterface {
			/// <summary>
			/// Getter with no argument: the request carries only the interface token, and the reply
			/// int becomes a bool by a test against zero, so the service may answer 1 or any other
			/// nonzero value for true.
			/// </summary>
			public bool N4313_GetCode39FullASCII() {
				// Parcels come from a pool rather than from a constructor, which is why each one
				// is handed back with Recycle in the finally block.
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				// Starts false and is overwritten only after ReadException has passed, so a failed
				// call leaves through an exception rather than by returning this value.
				bool _result = false;
				try {
					// The token goes first so the receiving side can check that the request is
					// meant for this interface before it reads anything else; an argument written
					// ahead of it would shift the whole layout.
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					// Flag 0 makes this a two-way call: the calling thread blocks until the remote
					// side has filled reply. The bool that Transact returns is not inspected; only
					// the reply contents decide the result.
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode39FullASCII, data, reply, 0);
					// The reply begins with a status header. ReadException rethrows, in this
					// process, any exception the service recorded there, and it must be read
					// before the result because the int follows that header.
					reply.ReadException();
					// Any nonzero int counts as true: a reply of 1 or 5 gives true, and 0 gives
					// false.
					_result = (0 != reply.ReadInt());
				} finally {
					// The finally block runs whether the call succeeded or threw, so a transport
					// exception or a rethrown service exception still returns both Parcels to the
					// pool. Neither Recycle call depends on the other's order.
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Int setter: nRedundancy is written right after the token with no range check, so 0,
			/// negative or very large values reach the service exactly as given.
			/// </summary>
			public bool N4313_SetCode93Redundancy(int nRedundancy) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					// Arguments must be written in the order the receiving side reads them. With a
					// single int, there is one slot after the token.
					data.WriteInt(nRedundancy);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode93Redundancy, data, reply, 0);
					reply.ReadException();
					// The reply int is reduced to a bool, so if the service answers with a count
					// or a code, only zero versus nonzero survives.
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Sent independently of the maximum. Nothing on this side checks that nMinLength does
			/// not exceed the value given to N4313_SetCode93MaxLength.
			/// </summary>
			public bool N4313_SetCode93MinLength(int nMinLength) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nMinLength);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode93MinLength, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Minimum and maximum travel in separate transactions, so changing both takes two
			/// round trips, and between them the service holds only one of the updated values.
			/// </summary>
			public bool N4313_SetCode93MaxLength(int nMaxLength) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nMaxLength);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode93MaxLength, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Int getter: unlike the bool getters, the reply int is returned as it is, with no
			/// translation or bounds check, so a reply of 3 comes back as 3.
			/// </summary>
			public int N4313_GetCode93Redundancy() {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				int _result = 0;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode93Redundancy, data, reply, 0);
					reply.ReadException();
					// A single ReadInt matches the one value this proxy expects after the
					// exception header.
					_result = reply.ReadInt();
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Asks for the current Code 93 minimum; the request holds only the token.
			/// </summary>
			public int N4313_GetCode93MinLength() {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				int _result = 0;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode93MinLength, data, reply, 0);
					reply.ReadException();
					_result = reply.ReadInt();
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Counterpart of N4313_SetCode93MaxLength; it carries no argument and uses its own
			/// transaction code.
			/// </summary>
			public int N4313_GetCode93MaxLength() {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				int _result = 0;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode93MaxLength, data, reply, 0);
					reply.ReadException();
					_result = reply.ReadInt();
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Bool setter: bUse is written with WriteInt, so true is sent as 1 and false as 0, and
			/// the service's answer is decoded in reverse by the zero test.
			/// </summary>
			public bool N4313_SetCode128GroupSeparatorOutput(bool bUse) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt((bUse ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode128GroupSeparatorOutput, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Same shape as the Code 93 redundancy setter; only the transaction constant differs,
			/// so the two symbologies are configured by separate calls.
			/// </summary>
			public bool N4313_SetCode128Redundancy(int nRedundancy) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nRedundancy);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode128Redundancy, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// nMinLength is forwarded unchanged. A value larger than the one sent to
			/// N4313_SetCode128MaxLength is not rejected here.
			/// </summary>
			public bool N4313_SetCode128MinLength(int nMinLength) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nMinLength);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode128MinLength, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Writes one int after the token; the reply's zero or nonzero outcome is the only
			/// feedback.
			/// </summary>
			public bool N4313_SetCode128MaxLength(int nMaxLength) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nMaxLength);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetCode128MaxLength, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Reads the group separator flag as a bool, with the same zero test as the setter's
			/// reply.
			/// </summary>
			public bool N4313_GetCode128GroupSeparatorOutput() {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode128GroupSeparatorOutput, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// The raw int from the reply is returned; any interpretation of its value happens in
			/// the caller.
			/// </summary>
			public int N4313_GetCode128Redundancy() {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				int _result = 0;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode128Redundancy, data, reply, 0);
					reply.ReadException();
					_result = reply.ReadInt();
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Int getter with no request payload beyond the token.
			/// </summary>
			public int N4313_GetCode128MinLength() {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				int _result = 0;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode128MinLength, data, reply, 0);
					reply.ReadException();
					_result = reply.ReadInt();
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Paired with N4313_SetCode128MaxLength through a distinct transaction code, so a
			/// mismatched constant would read a different setting.
			/// </summary>
			public int N4313_GetCode128MaxLength() {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				int _result = 0;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetCode128MaxLength, data, reply, 0);
					reply.ReadException();
					_result = reply.ReadInt();
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Bool setter: true is sent as 1 and false as 0. Each EAN-8 option has its own
			/// transaction code, so flags can be toggled one at a time.
			/// </summary>
			public bool N4313_SetEAN8CheckDigit(bool bUse) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt((bUse ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN8CheckDigit, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Same encoding as the other bool setters; only the transaction constant selects the
			/// 2-digit addenda option.
			/// </summary>
			public bool N4313_SetEAN8_2CheckAddenda(bool bUse) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt((bUse ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN8_2CheckAddenda, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Counterpart of the 2-digit addenda setter, distinguished only by its transaction
			/// code.
			/// </summary>
			public bool N4313_SetEAN8_5CheckAddenda(bool bUse) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt((bUse ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN8_5CheckAddenda, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Forwards bUse as 1 or 0. Whether this interacts with the two addenda flags is
			/// decided by the service, not here.
			/// </summary>
			public bool N4313_SetEAN8AddendaRequired(bool bUse) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt((bUse ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN8AddendaRequired, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Bool setter; the request payload is the token followed by one int.
			/// </summary>
			public bool N4313_SetEAN8AddendaSeparator(bool bUse) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt((bUse ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN8AddendaSeparator, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// The int is passed through with no clamping, so any value the caller chooses is what
			/// the service receives.
			/// </summary>
			public bool N4313_SetEAN8Redundancy(int nRedundancy) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nRedundancy);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN8Redundancy, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Bool getter: the request carries the token only, and a reply int of 0 means false.
			/// </summary>
			public bool N4313_GetEAN8CheckDigit() {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN8CheckDigit, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Reads the 2-digit addenda flag. Any nonzero reply, not just 1, is reported as true.
			/// </summary>
			public bool N4313_GetEAN8_2CheckAddenda() {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN8_2CheckAddenda, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Same pattern as the 2-digit getter, using the 5-digit transaction code.
			/// </summary>
			public bool N4313_GetEAN8_5CheckAddenda() {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN8_5CheckAddenda, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Bool getter for the addenda-required flag; no argument is written.
			/// </summary>
			public bool N4313_GetEAN8AddendaRequired() {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN8AddendaRequired, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Reads the separator flag; the result reflects whatever int the service wrote after
			/// the exception header.
			/// </summary>
			public bool N4313_GetEAN8AddendaSeparator() {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN8AddendaSeparator, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Returns the reply int unchanged, so the caller sees the same number the service
			/// sent.
			/// </summary>
			public int N4313_GetEAN8Redundancy() {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				int _result = 0;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetEAN8Redundancy, data, reply, 0);
					reply.ReadException();
					_result = reply.ReadInt();
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// EAN-13 settings mirror the EAN-8 ones but use their own transaction codes, so
			/// changing one symbology's flag does not send anything for the other.
			/// </summary>
			public bool N4313_SetEAN13CheckDigit(bool bUse) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt((bUse ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13CheckDigit, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Bool setter encoded as 1 or 0; the service's answer comes back as a bool.
			/// </summary>
			public bool N4313_SetEAN13_2CheckAddenda(bool bUse) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt((bUse ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13_2CheckAddenda, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Same as the 2-digit version, distinguished only by its transaction constant.
			/// </summary>
			public bool N4313_SetEAN13_5CheckAddenda(bool bUse) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt((bUse ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13_5CheckAddenda, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Sends bUse as an int. This is a general flag, while the setters below target
			/// specific leading digits, each in its own call.
			/// </summary>
			public bool N4313_SetEAN13AddendaRequired(bool bUse) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt((bUse ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13AddendaRequired, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// One transaction per prefix rule, so enabling several rules takes several round
			/// trips.
			/// </summary>
			public bool N4313_SetEAN13BeginningWith2AddendaRequired(bool bUse) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt((bUse ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13BeginningWith2AddendaRequired, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Bool setter for a single prefix rule; true goes out as 1.
			/// </summary>
			public bool N4313_SetEAN13BeginningWith290AddendaRequired(bool bUse) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt((bUse ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13BeginningWith290AddendaRequired, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Unlike the neighbouring prefix setters that take a bool, this one forwards an int
			/// unchanged, so any value, including a negative one, reaches the service as given.
			/// </summary>
			public bool N4313_SetEAN13BeginningWith378_379AddendaRequired(int nAddenda) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nAddenda);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13BeginningWith378_379AddendaRequired, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Int argument like the 378–379 setter. The value is written after the token with no
			/// check on this side.
			/// </summary>
			public bool N4313_SetEAN13BeginningWith414_419AddendaRequired(int nAddenda) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nAddenda);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13BeginningWith414_419AddendaRequired, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Same int-forwarding pattern for another prefix range, with its own transaction code.
			/// </summary>
			public bool N4313_SetEAN13BeginningWith434_439AddendaRequired(int nAddenda) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nAddenda);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13BeginningWith434_439AddendaRequired, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Returns to the bool form: true is sent as 1 and false as 0.
			/// </summary>
			public bool N4313_SetEAN13BeginningWith977AddendaRequired(bool bUse) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt((bUse ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13BeginningWith977AddendaRequired, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Bool setter for one prefix rule, independent of the 977 and 979 calls.
			/// </summary>
			public bool N4313_SetEAN13BeginningWith978AddendaRequired(bool bUse) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt((bUse ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13BeginningWith978AddendaRequired, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Last of the prefix-specific setters; the same 1-or-0 encoding applies.
			/// </summary>
			public bool N4313_SetEAN13BeginningWith979AddendaRequired(bool bUse) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt((bUse ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13BeginningWith979AddendaRequired, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// EAN-13 separator flag, sent through a different transaction code from the EAN-8
			/// separator setter.
			/// </summary>
			public bool N4313_SetEAN13AddendaSeparator(bool bUse) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt((bUse ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13AddendaSeparator, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Passes nRedundancy through unvalidated and reports the service's answer as a bool.
			/// </summary>
			public bool N4313_SetEAN13Redundancy(int nRedundancy) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt(nRedundancy);
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13Redundancy, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Bool setter; the translate, convert and reformat options each go out in a separate
			/// transaction.
			/// </summary>
			public bool N4313_SetEAN13ISBNTranslate(bool bUse) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt((bUse ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13ISBNTranslate, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Sends bUse as 1 or 0 with its own transaction code. Any dependency on the translate
			/// flag is left to the service.
			/// </summary>
			public bool N4313_SetEAN13ISBNConvertTo13Digit(bool bUse) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt((bUse ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13ISBNConvertTo13Digit, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Same encoding as the other ISBN setters; a nonzero reply becomes true.
			/// </summary>
			public bool N4313_SetEAN13ISBNReformat(bool bUse) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt((bUse ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13ISBNReformat, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// The ISSN counterpart to the ISBN translate setter, selected only by its transaction
			/// constant.
			/// </summary>
			public bool N4313_SetEAN13ISSNTranslate(bool bUse) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt((bUse ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13ISSNTranslate, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

			/// <summary>
			/// Last setter in this set. It follows the same token, int, Transact and ReadException
			/// order as every method above.
			/// </summary>
			public bool N4313_SetEAN13ISSNReformat(bool bUse) {
				Parcel data = Parcel.Obtain();
				Parcel reply = Parcel.Obtain();
				bool _result = false;
				try {
					data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
					data.WriteInt((bUse ? 1 : 0));
					remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetEAN13ISSNReformat, data, reply, 0);
					reply.ReadException();
					_result = (0 != reply.ReadInt());
				} finally {
					reply.Recycle();
					data.Recycle();
				}
				return _result;
			}

		}
	}
}
