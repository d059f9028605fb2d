/*
 * Client-side Binder proxy calls for the barcode interface. Each call packs an interface token and
 * at most one argument into a request Parcel. It sends the parcel through the remote binder under
 * its own transaction code, waits for the reply, then unpacks a single int from that reply.
 * Setters send a bool as 1 or 0, or an int unchanged, and turn the reply into a bool by testing it
 * against zero; getters return the reply int either as is or through that same test. Every method
 * runs in the same order (obtain two parcels, write token, write argument, transact, read
 * exception, read result, recycle both in a finally block), and each one dereferences the remote
 * field, so that field must be non-null before any call.
 */
using System;

namespace App.Torrador.Barcodetray {
	public abstract partial class IBarcodeInterfaceStub :
		global::Android.OS.Binder,
		global::Android.OS.IInterface,
		global::App.Torrador.Barcodetray.IBarcodeInterface {

		/// <summary>
		/// Proxy interface implementation for 'IBarcodeInterface'
		/// </summary>
		public partial class Proxy : global::Java.Lang.Object, global::App.Torrador.Barcodetray.IBarcodeInterface {

			/// <summary>
			/// Asks the remote side for a flag and maps the reply int to a bool: 0 gives false, and
			/// any other value, such as 1 or 2, gives true. It sends no argument, so the request
			/// holds only the interface token.
			/// </summary>
			public bool N4313_GetUPCAAddendaSeparator () {
				// Request parcel that is filled here and handed to Transact. It comes from the
				// platform pool, so it is handed back with Recycle in the finally block instead of
				// being left to the garbage collector.
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				// Reply parcel that the remote side fills; it is read only after Transact has
				// returned.
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				// Starts as false so the variable is assigned on every path. If any step in the
				// try throws, this value is never returned, because the exception leaves the
				// method after the finally block runs.
				bool _result = default(bool);
				try {

					// Parcels are read back in the order they were written, so the token goes
					// first and arguments follow it. Writing an argument before the token would
					// shift every value the receiving side reads.
					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// Flags of 0 make this a blocking two-way call, so the method waits here until
					// the reply parcel is filled, which is why the reply can be read on the very
					// next line. The transaction code alone picks which remote method runs;
					// swapping codes would run a different remote method on the same bytes.
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetUPCAAddendaSeparator, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					// Must come before the result read. The reply begins with an exception header,
					// and ReadException rethrows any exception the remote side reported, so a
					// remote failure surfaces to the caller as an exception rather than as a bogus
					// value.
					obtain2.ReadException ();
					// Consumes the int that follows the exception header; the != 0 test turns, for
					// example, a reply of 1 into true and a reply of 0 into false.
					_result = obtain2.ReadInt () != 0;
				} finally {
					// Runs whether Transact or ReadException threw or not, so neither parcel is
					// lost from the pool. The reply is recycled before the request, and neither
					// parcel may be touched after this point.
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the reply int exactly as sent, with no range check or mapping on this side,
			/// so any meaning of the values is for the caller to apply.
			/// </summary>
			public int N4313_GetUPCARedundancy () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetUPCARedundancy, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					// Unlike the bool getters there is no != 0 test here, so a reply of 3 is
					// returned as 3 and a negative reply stays negative.
					_result = obtain2.ReadInt ();
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Same int-getter sequence as the redundancy getter above. Only the transaction code
			/// differs, so that constant is the sole thing tying this call to its remote handler.
			/// </summary>
			public int N4313_GetUPCA_EAN13withExtendedCouponCode () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetUPCA_EAN13withExtendedCouponCode, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt ();
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Int getter with no argument; the reply value is passed straight through to the
			/// caller.
			/// </summary>
			public int N4313_GetUPCA_Code128CouponCodeOutput () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetUPCA_Code128CouponCodeOutput, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt ();
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Int getter whose result is returned unmodified. Its paired constant must match the
			/// remote side's code for this query, or a different query's value comes back with no
			/// error.
			/// </summary>
			public int N4313_GetUPCA_NumberSystem4AddendaRequired () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetUPCA_NumberSystem4AddendaRequired, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt ();
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Same shape as the previous getter but under its own transaction code; the two share
			/// no state, and each call is a separate round trip.
			/// </summary>
			public int N4313_GetUPCA_NumberSystem5AddendaRequired () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetUPCA_NumberSystem5AddendaRequired, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt ();
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the flag as an int and reports the remote reply as a bool. Whether that bool
			/// means the setting took effect is decided entirely by the remote side, not by this
			/// proxy.
			/// </summary>
			public bool N4313_SetUPCE0Expand (bool bUse) {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// Booleans cross the parcel as ints: true becomes 1 and false becomes 0. The
					// reply is decoded with the matching nonzero test.
					obtain.WriteInt ((bUse) ? 1 : 0);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetUPCE0Expand, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					// A reply of 0 gives false; any nonzero reply gives true.
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Bool setter using the same 1/0 encoding. The proxy keeps no local copy of the value,
			/// so a later get always asks the remote side.
			/// </summary>
			public bool N4313_SetUPCE0NumberSystem (bool bUse) {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					obtain.WriteInt ((bUse) ? 1 : 0);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetUPCE0NumberSystem, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Bool setter; the argument is written after the token and is the only payload of the
			/// request.
			/// </summary>
			public bool N4313_SetUPCE0CheckDigit (bool bUse) {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					obtain.WriteInt ((bUse) ? 1 : 0);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetUPCE0CheckDigit, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Bool setter following the same write, transact, read-exception, read-result order as
			/// the others.
			/// </summary>
			public bool N4313_SetUPCE0LeadingZero (bool bUse) {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					obtain.WriteInt ((bUse) ? 1 : 0);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetUPCE0LeadingZero, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Bool setter; a remote exception propagates out of ReadException, and the parcels are
			/// still recycled.
			/// </summary>
			public bool N4313_SetUPCE0_2DigitAddenda (bool bUse) {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					obtain.WriteInt ((bUse) ? 1 : 0);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetUPCE0_2DigitAddenda, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Bool setter using its own transaction code; it is independent of the 2-digit setter
			/// above, so enabling one does not change the other on this side.
			/// </summary>
			public bool N4313_SetUPCE0_5DigitAddenda (bool bUse) {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					obtain.WriteInt ((bUse) ? 1 : 0);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetUPCE0_5DigitAddenda, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Bool setter; the reply is decoded with the same nonzero test as the other setters.
			/// </summary>
			public bool N4313_SetUPCE0AddendaRequired (bool bUse) {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					obtain.WriteInt ((bUse) ? 1 : 0);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetUPCE0AddendaRequired, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Last of the UPC-E0 bool setters; same 1/0 encoding and the same bool reply decoding.
			/// </summary>
			public bool N4313_SetUPCE0AddendaSeparator (bool bUse) {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					obtain.WriteInt ((bUse) ? 1 : 0);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetUPCE0AddendaSeparator, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Unlike the bool setters this one writes its int argument unchanged, so a value such
			/// as -1 or 100 reaches the remote side as is; any validation has to happen there.
			/// </summary>
			public bool N4313_SetUPCE0Redundancy (int nRedundancy) {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// Written as a raw 32-bit int directly after the token, which is the position
					// the remote side reads it from.
					obtain.WriteInt (nRedundancy);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetUPCE0Redundancy, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads back the flag sent by N4313_SetUPCE0Expand. The two use different transaction
			/// codes, and the proxy caches nothing, so each get is a fresh remote call.
			/// </summary>
			public bool N4313_GetUPCE0Expand () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetUPCE0Expand, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Getter paired with the number-system setter; the reply is decoded with the same
			/// nonzero test.
			/// </summary>
			public bool N4313_GetUPCE0NumberSystem () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetUPCE0NumberSystem, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Bool getter with no argument; the request carries only the token.
			/// </summary>
			public bool N4313_GetUPCE0CheckDigit () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetUPCE0CheckDigit, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Bool getter; any nonzero reply reads as true.
			/// </summary>
			public bool N4313_GetUPCE0LeadingZero () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetUPCE0LeadingZero, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Bool getter for the 2-digit setting, independent of the 5-digit getter that follows.
			/// </summary>
			public bool N4313_GetUPCE0_2DigitAddenda () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetUPCE0_2DigitAddenda, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Bool getter; same sequence and decoding as the others.
			/// </summary>
			public bool N4313_GetUPCE0_5DigitAddenda () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetUPCE0_5DigitAddenda, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Bool getter; a remote exception is rethrown from ReadException instead of producing
			/// false.
			/// </summary>
			public bool N4313_GetUPCE0AddendaRequired () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetUPCE0AddendaRequired, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Bool getter; the reply is decoded with the nonzero test.
			/// </summary>
			public bool N4313_GetUPCE0AddendaSeparator () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetUPCE0AddendaSeparator, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Int getter that pairs with the int setter above and returns the reply unchanged, so
			/// a value sent as -1 would, if stored remotely, come back as -1.
			/// </summary>
			public int N4313_GetUPCE0Redundancy () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetUPCE0Redundancy, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt ();
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// The format goes out as a raw int. This proxy defines no named values for it, so
			/// callers must pass values the remote side accepts, and an unaccepted value is
			/// reported only through the bool reply or a remote exception.
			/// </summary>
			public bool SE655_SetBooklandISBNFormat (int format) {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// Raw int argument, written after the token.
					obtain.WriteInt (format);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetBooklandISBNFormat, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the format int exactly as the remote side replies, with no mapping.
			/// </summary>
			public int SE655_GetBooklandISBNFormat () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetBooklandISBNFormat, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt ();
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Length1 and Length2 are set by two separate transactions. Nothing here makes the
			/// pair atomic, so if the second call throws, the first has already been sent.
			/// </summary>
			public bool SE655_SetCodabarLength1 (int nLength) {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// Length is sent unchanged; no bounds or ordering against Length2 are checked
					// on this side.
					obtain.WriteInt (nLength);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetCodabarLength1, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Second length of the pair; it is independent of Length1 as far as this proxy is
			/// concerned.
			/// </summary>
			public bool SE655_SetCodabarLength2 (int nLength) {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					obtain.WriteInt (nLength);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetCodabarLength2, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Bool setter; the flag is encoded as 1 or 0.
			/// </summary>
			public bool SE655_SetCodabarCLSIEditing (bool bUse) {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					obtain.WriteInt ((bUse) ? 1 : 0);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetCodabarCLSIEditing, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Bool setter with the same encoding and reply handling.
			/// </summary>
			public bool SE655_SetCodabarNOTISEditing (bool bUse) {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					obtain.WriteInt ((bUse) ? 1 : 0);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetCodabarNOTISEditing, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the case option as a raw int and returns the remote reply tested against zero.
			/// </summary>
			public bool SE655_SetCodabarUpperOrLowerCaseStartStopCharactersDetection (int nCase) {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					obtain.WriteInt (nCase);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetCodabarUpperOrLowerCaseStartStopCharactersDetection, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns Length1 as an int; it reflects whatever the remote side holds, not the last
			/// value this proxy sent.
			/// </summary>
			public int SE655_GetCodabarLength1 () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetCodabarLength1, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt ();
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Int getter for the second length.
			/// </summary>
			public int SE655_GetCodabarLength2 () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetCodabarLength2, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt ();
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Bool getter paired with the CLSI setter.
			/// </summary>
			public bool SE655_GetCodabarCLSIEditing () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetCodabarCLSIEditing, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Bool getter paired with the NOTIS setter.
			/// </summary>
			public bool SE655_GetCodabarNOTISEditing () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetCodabarNOTISEditing, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the case option as the raw int the remote side replies with.
			/// </summary>
			public int SE655_GetCodabarUpperOrLowerCaseStartStopCharactersDetection () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetCodabarUpperOrLowerCaseStartStopCharactersDetection, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt ();
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Int setter; the length is sent unchanged, and the result is the nonzero test on the
			/// reply.
			/// </summary>
			public bool SE655_SetCode11Length1 (int nLength) {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					obtain.WriteInt (nLength);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetCode11Length1, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Second length setter; it is a separate transaction from Length1.
			/// </summary>
			public bool SE655_SetCode11Length2 (int nLength) {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					obtain.WriteInt (nLength);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetCode11Length2, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the verification option as a raw int with no mapping on this side.
			/// </summary>
			public bool SE655_SetCode11CheckDigitVerification (int nVerification) {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					obtain.WriteInt (nVerification);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetCode11CheckDigitVerification, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Despite the parameter name, the value is encoded exactly like the other bool
			/// setters: true as 1, false as 0.
			/// </summary>
			public bool SE655_SetCode11TransmitCheckDigit (bool bTranslate) {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					obtain.WriteInt ((bTranslate) ? 1 : 0);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetCode11TransmitCheckDigit, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Int getter returning the first length unchanged.
			/// </summary>
			public int SE655_GetCode11Length1 () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetCode11Length1, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt ();
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Int getter returning the second length unchanged.
			/// </summary>
			public int SE655_GetCode11Length2 () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetCode11Length2, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt ();
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the verification option as the raw reply int.
			/// </summary>
			public int SE655_GetCode11CheckDigitVerification () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetCode11CheckDigitVerification, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt ();
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Bool getter; any nonzero reply reads as true.
			/// </summary>
			public bool SE655_GetCode11TransmitCheckDigit () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetCode11TransmitCheckDigit, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Int setter for the first length; the value is written unchanged after the token.
			/// </summary>
			public bool SE655_SetCode128Length1 (int nLength) {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					obtain.WriteInt (nLength);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetCode128Length1, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Int setter for the second length; setting both lengths takes two round trips.
			/// </summary>
			public bool SE655_SetCode128Length2 (int nLength) {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				bool _result = default(bool);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					obtain.WriteInt (nLength);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetCode128Length2, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt () != 0;
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Int getter; the reply int is returned without any check.
			/// </summary>
			public int SE655_GetCode128Length1 () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetCode128Length1, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt ();
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Int getter for the second length, following the same obtain, transact,
			/// read-exception, read-result, recycle order as every method above.
			/// </summary>
			public int SE655_GetCode128Length2 () {
				global::Android.OS.Parcel obtain = global::Android.OS.Parcel.Obtain();
				global::Android.OS.Parcel obtain2 = global::Android.OS.Parcel.Obtain();
				int _result = default(int);
				try {

					obtain.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					this.remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetCode128Length2, obtain, obtain2, (global::Android.OS.TransactionFlags) 0);
					obtain2.ReadException ();
					_result = obtain2.ReadInt ();
				} finally {
					obtain2.Recycle ();
					obtain.Recycle ();
				}
				return _result;
			}
		} // Proxy

	} // IBarcodeInterfaceStub

} // App.Dsic.Barcodetray
