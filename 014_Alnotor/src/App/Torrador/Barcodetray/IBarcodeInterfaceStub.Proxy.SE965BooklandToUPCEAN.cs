/*
 * Forwards barcode-setting calls across a Binder connection: each method packs its call into a
 * Parcel, sends it to the object held in remote, and unpacks the single int reply. Every method
 * follows the same steps. It obtains a request and a reply parcel and writes the interface
 * descriptor, then writes zero or one int argument, with bools sent as 1 or 0. It calls Transact
 * with its own transaction code, reads the exception header, reads one int (turned into a bool
 * where the method returns bool), and recycles both parcels in a finally block. The only shared
 * state is remote and the descriptor, and the write and read order must match what the receiving
 * side reads and writes.
 */
namespace App.Torrador.Barcodetray {
	/// <summary>
	/// Base class for Remote service
	/// </summary>
	/// <remarks>
	/// Constructing a IBarcodeInterface interface instance from a Java IBinder object :
	/// IBarcodeInterface instance = App.Dsic.Barcodetray.IBarcodeInterfaceStub.AsInterface (binder);
	/// </remarks>
	public abstract partial class IBarcodeInterfaceStub : global::Android.OS.Binder, global::Android.OS.IInterface, global::Java.Interop.IJavaPeerable, global::App.Torrador.Barcodetray.IBarcodeInterface {
		public partial class Proxy : Java.Lang.Object, global::App.Torrador.Barcodetray.IBarcodeInterface, global::Android.OS.IInterface {
			/// <summary>
			/// Sends only the interface token, with no argument, under the GetBooklandISBNFormat
			/// transaction code. It returns the reply's int unchanged. If the remote reports an
			/// exception, ReadException throws and the default 0 is never returned to the caller.
			/// </summary>
			public int SE965_GetBooklandISBNFormat () {
				// Obtain takes parcels from a shared pool. Each one must go back through Recycle,
				// which the finally block does on every path, including when Transact or
				// ReadException throws.
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				// The default keeps res definitely assigned for the compiler. It reaches the
				// caller only after the try block finishes without an exception.
				int res = default(int);
				try {
					// The token must be the first thing written, because the receiving side reads
					// it before any argument. Writing anything ahead of it would shift every later
					// read.
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// With TransactionFlags.None the call is synchronous: Transact blocks until
					// the remote has filled local_result, so reading it on the next lines is
					// valid.
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetBooklandISBNFormat, local_data, local_result, Android.OS.TransactionFlags.None);
					// The reply begins with an exception header. Reading it first is required,
					// because calling ReadInt before it would return header data instead of the
					// value.
					local_result.ReadException ();
					// The int goes to the caller exactly as the remote wrote it, with no mapping
					// or range check here.
					res = local_result.ReadInt ();
				}
				finally {
					// Both parcels go back to the pool once the reply has been read. Neither may
					// be used after Recycle, which is why res holds its own copy of the value.
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Sends nLength as one int after the token and returns the remote's answer as a bool.
			/// For example, nLength 20 is written as 20 without any check, and a reply of 1 gives
			/// true.
			/// </summary>
			public bool SE965_SetCodabarLength1 (int nLength) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Arguments follow the token in the order the receiving side reads them.
					// Adding a second argument would need the same change on that side.
					local_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCodabarLength1, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						// Any non-zero reply counts as true. A reply of 1 or -1 gives true and
						// only 0 gives false, so callers cannot tell different non-zero codes
						// apart.
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Identical in shape to SE965_SetCodabarLength1 and differs only in its transaction
			/// code. Swapping the two codes would swap which remote setting each method changes.
			/// </summary>
			public bool SE965_SetCodabarLength2 (int nLength) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// nLength is written raw; negative or very large values pass through unchanged
					// for the remote to judge.
					local_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCodabarLength2, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// The bool argument travels as an int, with true written as 1 and false as 0. The
			/// reply is again one int turned into a bool.
			/// </summary>
			public bool SE965_SetCodabarCLSIEditing (bool bUse) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Encoding the flag as 1 or 0 matches the int the receiving side reads.
					// Writing any other type here would break the parcel layout.
					local_data.WriteInt (bUse ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCodabarCLSIEditing, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						// The returned bool is the remote's reply, not an echo of bUse. Passing
						// true can still return false if the remote answers 0.
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Same bool-in, bool-out exchange as SE965_SetCodabarCLSIEditing, sent under its own
			/// transaction code.
			/// </summary>
			public bool SE965_SetCodabarNOTISEditing (bool bUse) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// true becomes 1 and false becomes 0 on the wire.
					local_data.WriteInt (bUse ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCodabarNOTISEditing, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// nCase is forwarded as a raw int with no check of which values are meaningful.
			/// Validation, if any, happens on the remote side, and the reply is turned into a bool
			/// with non-zero meaning true.
			/// </summary>
			public bool SE965_SetCodabarUpperOrLowerCaseStartStopCharactersDetection (int nCase) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The int is written unchanged, so for example 2 is sent as 2.
					local_data.WriteInt (nCase);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCodabarUpperOrLowerCaseStartStopCharactersDetection, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Sends only the token under GetCodabarLength1 and returns the remote's int unchanged.
			/// A remote exception is rethrown by ReadException, so the default 0 is never returned.
			/// </summary>
			public int SE965_GetCodabarLength1 () {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				int res = default(int);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCodabarLength1, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					// Unlike the setters, nothing is converted: the int read is the result.
					res = local_result.ReadInt ();
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Getter sent under GetCodabarLength2. It has the same steps as
			/// SE965_GetCodabarLength1, and only the transaction code picks the value the remote
			/// reports.
			/// </summary>
			public int SE965_GetCodabarLength2 () {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				int res = default(int);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCodabarLength2, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					res = local_result.ReadInt ();
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// No argument is sent. The reply int is turned into a bool, so 0 gives false and any
			/// other value gives true.
			/// </summary>
			public bool SE965_GetCodabarCLSIEditing () {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCodabarCLSIEditing, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						// The reply is converted with a comparison to 0, not a cast, so values
						// other than 0 and 1 still give a defined result.
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Reads a bool from the remote under the GetCodabarNOTISEditing code. A reply of 0
			/// gives false and any non-zero reply gives true.
			/// </summary>
			public bool SE965_GetCodabarNOTISEditing () {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCodabarNOTISEditing, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Returns the remote's int without converting it to bool, unlike the two getters
			/// above. A reply of 3 is returned as 3.
			/// </summary>
			public int SE965_GetCodabarUpperOrLowerCaseStartStopCharactersDetection () {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				int res = default(int);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCodabarUpperOrLowerCaseStartStopCharactersDetection, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					// A raw int comes back here, so callers must interpret the value themselves.
					res = local_result.ReadInt ();
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Sends nLength under the SetCode11Length1 code and reports the remote's answer as a
			/// bool. No bounds are enforced on this side.
			/// </summary>
			public bool SE965_SetCode11Length1 (int nLength) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The single argument follows the interface token and precedes nothing else.
					local_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode11Length1, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Same as SE965_SetCode11Length1 but with the Length2 transaction code. The two
			/// lengths are sent as separate calls, so setting both needs two round trips.
			/// </summary>
			public bool SE965_SetCode11Length2 (int nLength) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					local_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode11Length2, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// nVerification is passed through as an int unchanged. The method returns true only
			/// when the remote replies non-zero.
			/// </summary>
			public bool SE965_SetCode11CheckDigitVerification (int nVerification) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The value is not range-checked, so for example -1 is sent as -1.
					local_data.WriteInt (nVerification);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode11CheckDigitVerification, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// bTranslate is encoded as 1 or 0 before sending. The result reflects the remote's
			/// reply, not the argument.
			/// </summary>
			public bool SE965_SetCode11TransmitCheckDigit (bool bTranslate) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// true is written as 1 and false as 0.
					local_data.WriteInt (bTranslate ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode11TransmitCheckDigit, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Int getter under GetCode11Length1. A remote exception escapes through ReadException
			/// after the parcels are recycled.
			/// </summary>
			public int SE965_GetCode11Length1 () {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				int res = default(int);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode11Length1, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					res = local_result.ReadInt ();
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Int getter under GetCode11Length2; it returns the remote's int as is.
			/// </summary>
			public int SE965_GetCode11Length2 () {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				int res = default(int);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode11Length2, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					res = local_result.ReadInt ();
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Returns the remote's int for the Code11 check digit setting without converting it to
			/// bool, even though the matching transmit getter returns bool.
			/// </summary>
			public int SE965_GetCode11CheckDigitVerification () {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				int res = default(int);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode11CheckDigitVerification, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					res = local_result.ReadInt ();
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// No argument is sent, and the reply int becomes a bool through the comparison with 0.
			/// </summary>
			public bool SE965_GetCode11TransmitCheckDigit () {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode11TransmitCheckDigit, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						// A reply of 0 gives false; every other value gives true.
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Sends nLength under SetCode128Length1 and returns whether the remote answered
			/// non-zero.
			/// </summary>
			public bool SE965_SetCode128Length1 (int nLength) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// A raw int is written with no validation on this side.
					local_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode128Length1, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Length2 counterpart of SE965_SetCode128Length1, differing only in transaction code.
			/// </summary>
			public bool SE965_SetCode128Length2 (int nLength) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					local_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode128Length2, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Int getter under GetCode128Length1 that returns the int the remote wrote.
			/// </summary>
			public int SE965_GetCode128Length1 () {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				int res = default(int);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode128Length1, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					// This is read only after ReadException, so an error reply never reaches this
					// line.
					res = local_result.ReadInt ();
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Int getter under GetCode128Length2. It has the same steps as the Length1 getter
			/// apart from the code.
			/// </summary>
			public int SE965_GetCode128Length2 () {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				int res = default(int);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode128Length2, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					res = local_result.ReadInt ();
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Sends nLength under SetCode39Length1 and turns the reply into a bool with non-zero
			/// meaning true.
			/// </summary>
			public bool SE965_SetCode39Length1 (int nLength) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					local_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode39Length1, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Same as SE965_SetCode39Length1 with the Length2 transaction code.
			/// </summary>
			public bool SE965_SetCode39Length2 (int nLength) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					local_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode39Length2, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Forwards nVerification unchanged as an int and returns the remote's non-zero reply
			/// as true.
			/// </summary>
			public bool SE965_SetCode39CheckDigitVerification (int nVerification) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The int is sent raw; its meaning is decided by the receiving side.
					local_data.WriteInt (nVerification);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode39CheckDigitVerification, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// The bool argument is sent as 1 or 0 and the bool result comes from the reply. A
			/// reply of 5 would also give true.
			/// </summary>
			public bool SE965_SetCode39TransmitCheckDigit (bool bTranslate) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					local_data.WriteInt (bTranslate ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode39TransmitCheckDigit, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// bFullAsciiConversion is encoded as 1 for true and 0 for false. The remote's reply
			/// decides the return value.
			/// </summary>
			public bool SE965_SetCode39FullAsciiConversion (bool bFullAsciiConversion) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The flag becomes a single int in the request parcel, right after the token.
					local_data.WriteInt (bFullAsciiConversion ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode39FullAsciiConversion, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Int getter under GetCode39Length1 that returns the reply's int as is.
			/// </summary>
			public int SE965_GetCode39Length1 () {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				int res = default(int);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode39Length1, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					res = local_result.ReadInt ();
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Int getter under GetCode39Length2, with the same steps and its own code.
			/// </summary>
			public int SE965_GetCode39Length2 () {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				int res = default(int);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode39Length2, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					res = local_result.ReadInt ();
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Returns the remote's raw int for Code39 check digit verification, with no bool
			/// conversion.
			/// </summary>
			public int SE965_GetCode39CheckDigitVerification () {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				int res = default(int);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode39CheckDigitVerification, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					res = local_result.ReadInt ();
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Bool getter under GetCode39TransmitCheckDigit. A reply of 0 maps to false and
			/// anything else maps to true.
			/// </summary>
			public bool SE965_GetCode39TransmitCheckDigit () {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode39TransmitCheckDigit, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Bool getter under GetCode39FullAsciiConversion that follows the same reply-to-bool
			/// rule.
			/// </summary>
			public bool SE965_GetCode39FullAsciiConversion () {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode39FullAsciiConversion, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						// The comparison with 0 is the only conversion applied to the reply.
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Sends bConvert as 1 or 0 under SetCode32ConvertCode39ToCode32 and returns the
			/// remote's reply as a bool.
			/// </summary>
			public bool SE965_SetCode32ConvertCode39ToCode32 (bool bConvert) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// true is written as 1 and false as 0.
					local_data.WriteInt (bConvert ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode32ConvertCode39ToCode32, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// bPrefix is encoded as an int flag. The returned bool reflects only whether the
			/// remote replied non-zero.
			/// </summary>
			public bool SE965_SetCode32Prefix (bool bPrefix) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					local_data.WriteInt (bPrefix ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode32Prefix, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Bool getter with no argument. If the remote throws, the exception surfaces here
			/// after both parcels are recycled.
			/// </summary>
			public bool SE965_GetCode32ConvertCode39ToCode32 () {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode32ConvertCode39ToCode32, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Bool getter under GetCode32Prefix; a non-zero reply gives true.
			/// </summary>
			public bool SE965_GetCode32Prefix () {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode32Prefix, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Sends nLength under SetCode93Length1 with no local range check and reports the
			/// remote's answer as a bool.
			/// </summary>
			public bool SE965_SetCode93Length1 (int nLength) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					local_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode93Length1, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Length2 counterpart of SE965_SetCode93Length1, with the same steps and a different
			/// transaction code.
			/// </summary>
			public bool SE965_SetCode93Length2 (int nLength) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					local_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetCode93Length2, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Int getter under GetCode93Length1 that returns the reply's int unchanged.
			/// </summary>
			public int SE965_GetCode93Length1 () {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				int res = default(int);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode93Length1, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					res = local_result.ReadInt ();
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Int getter under GetCode93Length2. Only its transaction code differs from the
			/// Length1 getter.
			/// </summary>
			public int SE965_GetCode93Length2 () {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				int res = default(int);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetCode93Length2, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					res = local_result.ReadInt ();
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Forwards nLength under SetDiscrete2of5Length1. For example, 0 is sent as 0, and the
			/// result is true only if the remote replies non-zero.
			/// </summary>
			public bool SE965_SetDiscrete2of5Length1 (int nLength) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The length follows the token as one int.
					local_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetDiscrete2of5Length1, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Same as SE965_SetDiscrete2of5Length1 but sent under the Length2 code.
			/// </summary>
			public bool SE965_SetDiscrete2of5Length2 (int nLength) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					local_data.WriteInt (nLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetDiscrete2of5Length2, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Int getter under GetDiscrete2of5Length1 that returns the int exactly as received.
			/// </summary>
			public int SE965_GetDiscrete2of5Length1 () {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				int res = default(int);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetDiscrete2of5Length1, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					res = local_result.ReadInt ();
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Int getter under GetDiscrete2of5Length2, with the same steps and its own transaction
			/// code.
			/// </summary>
			public int SE965_GetDiscrete2of5Length2 () {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				int res = default(int);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetDiscrete2of5Length2, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					res = local_result.ReadInt ();
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Sends nSupplemental as a raw int. Which values the remote accepts is not checked
			/// here, and a non-zero reply is returned as true.
			/// </summary>
			public bool SE965_SetUPCEANDecodeSupplementals (int nSupplemental) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The value is written unchanged, so 4 is sent as 4.
					local_data.WriteInt (nSupplemental);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANDecodeSupplementals, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Forwards nRedundancy unchanged under SetUPCEANDecodeSupplementalsRedundancy and
			/// turns the reply into a bool.
			/// </summary>
			public bool SE965_SetUPCEANDecodeSupplementalsRedundancy (int nRedundancy) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// Negative or out-of-range values are sent as given.
					local_data.WriteInt (nRedundancy);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANDecodeSupplementalsRedundancy, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			
			/// <summary>
			/// Sends nFormat as one int under SetUPCEANSupplementalAIMIDformat and returns true
			/// when the remote replies non-zero. Parcels are recycled on both success and
			/// exception.
			/// </summary>
			public bool SE965_SetUPCEANSupplementalAIMIDformat (int nFormat) {
				Android.OS.Parcel local_data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel local_result = Android.OS.Parcel.Obtain (); 
				bool res = default(bool);
				try {
					local_data.WriteInterfaceToken (global::App.Torrador.Barcodetray.IBarcodeInterfaceStub.descriptor);
					// The format value follows the token with no mapping on this side.
					local_data.WriteInt (nFormat);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANSupplementalAIMIDformat, local_data, local_result, Android.OS.TransactionFlags.None);
					local_result.ReadException ();
					{
						// A reply of 0 gives false, and any other value gives true.
						res = (local_result.ReadInt () != 0);
					}
				}
				finally {
					local_result.Recycle ();
					local_data.Recycle ();
				}
				return res;
			}
			

		}
	}
}
