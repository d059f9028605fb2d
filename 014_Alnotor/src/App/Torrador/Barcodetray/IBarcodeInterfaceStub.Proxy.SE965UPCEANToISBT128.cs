/*
 * Forwards calls on the barcode interface to a remote Binder object, one method per remote
 * operation, each framed the same way. A call obtains a request Parcel and a reply Parcel, writes
 * the interface descriptor token and then at most one int argument, and passes both to the remote
 * binder with that operation's transaction code. It then checks the reply for a marshalled
 * exception and reads a single int result, turned into a bool for methods that return bool.
 * Nothing is kept between calls, so a getter reads the value from the remote side each time. Both
 * Parcels are recycled in a finally block, even when the transaction or the exception check
 * throws.
 */
namespace App.Torrador.Barcodetray {
	public abstract partial class IBarcodeInterfaceStub : global::Android.OS.Binder, global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable, App.Torrador.Barcodetray.IBarcodeInterface {
		public partial class Proxy : global::Java.Lang.Object, App.Torrador.Barcodetray.IBarcodeInterface {
			/// <summary>
			/// Sends bTranslate as int 1 for true or 0 for false, and turns the reply int back into
			/// a bool with != 0: a reply of 1 gives true, 0 gives false.
			/// </summary>
			public bool SE965_SetUPCEANTransmitUPCACheckDigit (bool bTranslate)
			{
				// Parcel.Obtain takes a Parcel from the platform pool, and it has to be handed
				// back with Recycle once the call is done; the finally block below does that for
				// both Parcels.
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				// This is only an initial value: if Transact or ReadException throws, the method
				// exits by exception and never returns this default.
				bool _result = false;
				try {
					// The descriptor token goes first, because the receiving stub checks it
					// against its own descriptor before it reads any argument.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// A bool travels as an int in this layout, so the receiving side must read an
					// int at this position and treat 1 as true.
					_data.WriteInt (bTranslate ? 1 : 0);
					// TransactionFlags.None makes this a blocking two-way call: the reply Parcel
					// is filled before Transact returns, and the reads below depend on that.
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANTransmitUPCACheckDigit, _data, _reply, global::Android.OS.TransactionFlags.None);
					// ReadException rethrows, on this side, an exception that the remote
					// implementation wrote into the reply. It has to run before ReadInt, because
					// that exception header comes first in the reply.
					_reply.ReadException ();
					// Any nonzero reply counts as true, so 2 or -1 would also give true here.
					_result = _reply.ReadInt () != 0;
				} finally {
					// Neither Parcel may be used after Recycle. The result has already been copied
					// into _result, so returning it after the finally block is valid.
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Same request layout as the previous setter. Only the transaction code differs, and
			/// that code is the only thing that tells the receiving side which setting to change.
			/// </summary>
			public bool SE965_SetUPCEANTransmitUPCECheckDigit (bool bTranslate)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bTranslate ? 1 : 0);
					// Every request here carries the same descriptor and, at most, one int. A
					// wrong transaction code would therefore apply the value to a different
					// setting while the request still looks well-formed.
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANTransmitUPCECheckDigit, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Third bool setter in the same group. It writes one int, 1 or 0, after the token and
			/// reads one int back.
			/// </summary>
			public bool SE965_SetUPCEANTransmitUPCE1CheckDigit (bool bTranslate)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bTranslate ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANTransmitUPCE1CheckDigit, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// An int setting: nPreamble is passed through unchanged with no range check on this
			/// side. Any value, including a negative one, reaches the remote implementation, and
			/// that side decides what the returned bool reports.
			/// </summary>
			public bool SE965_SetUPCEANUPCAPreamble (int nPreamble)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// WriteInt stores the raw 32-bit value, so a value of 2 arrives as 2 with no
					// mapping applied.
					_data.WriteInt (nPreamble);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANUPCAPreamble, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Mirrors the previous preamble setter. It has its own transaction code and the same
			/// single int argument.
			/// </summary>
			public bool SE965_SetUPCEANUPCEPreamble (int nPreamble)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nPreamble);
					// The reply is read in the same order as in every other method here: first the
					// exception header, then one int.
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANUPCEPreamble, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Third preamble setter. Like the other two, it returns true only when the remote side
			/// answers with a nonzero int.
			/// </summary>
			public bool SE965_SetUPCEANUPCE1Preamble (int nPreamble)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nPreamble);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANUPCE1Preamble, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// bConvert is encoded as 1 or 0 before sending. A reply of 0 comes back as false,
			/// whatever the cause on the remote side.
			/// </summary>
			public bool SE965_SetUPCEANConvertUPCEToA (bool bConvert)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bConvert ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANConvertUPCEToA, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Same framing as the setter above, with its own transaction code.
			/// </summary>
			public bool SE965_SetUPCEANConvertUPCE1ToA (bool bConvert)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bConvert ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANConvertUPCE1ToA, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends bExtend as 1 or 0 and returns the remote answer mapped through != 0.
			/// </summary>
			public bool SE965_SetUPCEANEAN8ZeroExtend (bool bExtend)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bExtend ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANEAN8ZeroExtend, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// nSecurityLevel is forwarded as is. This proxy does not limit or translate its value,
			/// so checking the range is left to the remote implementation.
			/// </summary>
			public bool SE965_SetUPCEANSecurityLevel (int nSecurityLevel)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nSecurityLevel);
					// The call blocks the calling thread until the remote side replies, because no
					// one-way flag is set.
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANSecurityLevel, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// A bool setter that writes bEnable as 1 or 0 and reads back one int.
			/// </summary>
			public bool SE965_SetUPCEANUCCCouponExtendedCode (bool bEnable)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bEnable ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANUCCCouponExtendedCode, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// An int setter: nReport goes out unchanged, and the bool result comes from the reply
			/// int being nonzero.
			/// </summary>
			public bool SE965_SetUPCEANCouponReport (int nReport)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nReport);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANCouponReport, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// The last bool setter of this group, built like the ones before it.
			/// </summary>
			public bool SE965_SetUPCEANISSNEAN (bool bEnable)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bEnable ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANISSNEAN, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// The first getter. The request carries only the descriptor token, so the receiving
			/// side must read no argument for this transaction code.
			/// </summary>
			public int SE965_GetUPCEANDecodeSupplementals ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				// For int getters, the reply int is returned without conversion: a reply of 3
				// gives 3.
				int _result = 0;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANDecodeSupplementals, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					// No != 0 mapping here, unlike the bool methods, so negative values and values
					// above 1 are passed through to the caller.
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// An int getter with the same shape as the one above and its own transaction code.
			/// </summary>
			public int SE965_GetUPCEANDecodeSupplementalsRedundancy ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANDecodeSupplementalsRedundancy, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads one int from the reply and returns it unchanged, after ReadException has
			/// checked the reply.
			/// </summary>
			public int SE965_GetUPCEANSupplementalAIMIDformat ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANSupplementalAIMIDformat, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// The bool getter that pairs with the first setter. Reading the value back takes its
			/// own transaction, because this proxy keeps nothing from the earlier set.
			/// </summary>
			public bool SE965_GetUPCEANTransmitUPCACheckDigit ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANTransmitUPCACheckDigit, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					// The same nonzero test as the setters: a stored value of 1 reads as true and
					// 0 as false.
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// A bool getter with no arguments; only its transaction code sets it apart from the
			/// getter above.
			/// </summary>
			public bool SE965_GetUPCEANTransmitUPCECheckDigit ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANTransmitUPCECheckDigit, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns true when the remote reply int is nonzero.
			/// </summary>
			public bool SE965_GetUPCEANTransmitUPCE1CheckDigit ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANTransmitUPCE1CheckDigit, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// An int getter. The value comes straight from the reply, so whatever was passed to
			/// the matching setter can come back unchanged, e.g. 5 in, 5 out.
			/// </summary>
			public int SE965_GetUPCEANUPCAPreamble ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANUPCAPreamble, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Same int getter shape with its own transaction code.
			/// </summary>
			public int SE965_GetUPCEANUPCEPreamble ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANUPCEPreamble, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// The third preamble getter; the raw reply int is the result.
			/// </summary>
			public int SE965_GetUPCEANUPCE1Preamble ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANUPCE1Preamble, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// A bool getter. If ReadException throws, the false default is not returned; the
			/// exception reaches the caller instead.
			/// </summary>
			public bool SE965_GetUPCEANConvertUPCEToA ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANConvertUPCEToA, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Same as the getter above, with its own transaction code.
			/// </summary>
			public bool SE965_GetUPCEANConvertUPCE1ToA ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANConvertUPCE1ToA, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads one int back and reports it as a bool, where any nonzero value counts as true.
			/// </summary>
			public bool SE965_GetUPCEANEAN8ZeroExtend ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANEAN8ZeroExtend, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the remote int unchanged; the meaning of each value is left to the remote
			/// side.
			/// </summary>
			public int SE965_GetUPCEANSecurityLevel ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANSecurityLevel, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// A bool getter in the same form as the others: token only, then one int read back.
			/// </summary>
			public bool SE965_GetUPCEANUCCCouponExtendedCode ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANUCCCouponExtendedCode, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// An int getter whose reply value is returned without mapping.
			/// </summary>
			public int SE965_GetUPCEANCouponReport ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANCouponReport, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// The last getter of this group. It sends no argument, and the reply int is tested
			/// against 0.
			/// </summary>
			public bool SE965_GetUPCEANISSNEAN ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANISSNEAN, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// A bool setter that writes bConvert as 1 or 0 after the token, like the other bool
			/// setters here.
			/// </summary>
			public bool SE965_SetGS1DatabarConvertToUPCEAN (bool bConvert)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bConvert ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetGS1DatabarConvertToUPCEAN, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// The getter that pairs with the setter above. It sends only the token and maps the
			/// reply through != 0.
			/// </summary>
			public bool SE965_GetGS1DatabarConvertToUPCEAN ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetGS1DatabarConvertToUPCEAN, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// An int setter: nLength is written as one raw int. Zero and negative lengths are sent
			/// unchanged, and only the remote side can reject them.
			/// </summary>
			public bool SE965_SetInterleaved2of5Length1 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetInterleaved2of5Length1, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// The second length setter, framed like the first with its own transaction code.
			/// </summary>
			public bool SE965_SetInterleaved2of5Length2 (int nLength)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetInterleaved2of5Length2, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// nVerification is forwarded as an int, not a bool, so values other than 0 and 1 can
			/// reach the remote side.
			/// </summary>
			public bool SE965_SetInterleaved2of5CheckDigitVerification (int nVerification)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nVerification);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetInterleaved2of5CheckDigitVerification, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends bTranslate as 1 or 0 and returns the remote answer as a bool.
			/// </summary>
			public bool SE965_SetInterleaved2of5TransmitCheckDigit (bool bTranslate)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bTranslate ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetInterleaved2of5TransmitCheckDigit, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// A bool setter in the same layout. The result is false when the reply int is 0.
			/// </summary>
			public bool SE965_SetInterleaved2of5ConvertI2of5ToEAN13 (bool bConvert)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bConvert ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetInterleaved2of5ConvertI2of5ToEAN13, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// An int getter that returns the raw reply int.
			/// </summary>
			public int SE965_GetInterleaved2of5Length1 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetInterleaved2of5Length1, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Same as the length getter above, with its own transaction code.
			/// </summary>
			public int SE965_GetInterleaved2of5Length2 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetInterleaved2of5Length2, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the stored verification value as a plain int, with no bool mapping.
			/// </summary>
			public int SE965_GetInterleaved2of5CheckDigitVerification ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetInterleaved2of5CheckDigitVerification, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// A bool getter that pairs with the transmit setter above, using the nonzero test.
			/// </summary>
			public bool SE965_GetInterleaved2of5TransmitCheckDigit ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetInterleaved2of5TransmitCheckDigit, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// A bool getter in the same form; it sends the token only and reads one int back.
			/// </summary>
			public bool SE965_GetInterleaved2of5ConvertI2of5ToEAN13 ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetInterleaved2of5ConvertI2of5ToEAN13, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// nConcatenation is an int, not a bool, so it is passed as given, with no 1/0
			/// encoding.
			/// </summary>
			public bool SE965_SetISBT128Concatenation (int nConcatenation)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nConcatenation);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetISBT128Concatenation, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// bChecked is encoded as 1 or 0, and the reply int is mapped back through != 0.
			/// </summary>
			public bool SE965_SetISBT128CheckISBTTable (bool bChecked)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bChecked ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetISBT128CheckISBTTable, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// An int setter that forwards nRedundancy unchanged and reports the remote answer as a
			/// bool.
			/// </summary>
			public bool SE965_SetISBT128ConcatenationRedundancy (int nRedundancy)
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nRedundancy);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetISBT128ConcatenationRedundancy, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// An int getter that returns the reply int as read.
			/// </summary>
			public int SE965_GetISBT128Concatenation ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				int _result = 0;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetISBT128Concatenation, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// A bool getter in the same form as the others: descriptor token out, exception check,
			/// then one int compared with 0.
			/// </summary>
			public bool SE965_GetISBT128CheckISBTTable ()
			{
				var _data = global::Android.OS.Parcel.Obtain ();
				var _reply = global::Android.OS.Parcel.Obtain ();
				bool _result = false;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetISBT128CheckISBTTable, _data, _reply, global::Android.OS.TransactionFlags.None);
					_reply.ReadException ();
					_result = _reply.ReadInt () != 0;
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				// Both Parcels are recycled before control reaches this line, and the value
				// already sits in _result, so nothing here touches a recycled Parcel.
				return _result;
			}
		}
	}
}
