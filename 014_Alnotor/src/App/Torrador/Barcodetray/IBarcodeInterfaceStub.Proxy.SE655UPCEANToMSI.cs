/*
 * Client side of a binder call interface: each method packs one request into an Android Parcel,
 * sends it to the proxy's remote binder under its own transaction code from IBarcodeInterfaceStub,
 * and unpacks a single int reply as either an int or a bool. A request always starts with the
 * descriptor interface token, followed by the one argument if the method takes one. The call then
 * blocks in Transact until the other process answers. The reply is checked with ReadException
 * before its value is read, and both parcels are recycled in a finally block. The methods share
 * only the remote and descriptor fields and do not depend on one another or on call order.
 */
namespace App.Torrador.Barcodetray;
public abstract partial class IBarcodeInterfaceStub : Android.OS.Binder, Android.OS.IInterface, Android.Runtime.IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable, App.Torrador.Barcodetray.IBarcodeInterface

{
	public partial class Proxy : Java.Lang.Object, App.Torrador.Barcodetray.IBarcodeInterface, Android.OS.IInterface, Android.Runtime.IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable
	{

		/// <summary>
		/// Reads an integer setting from the remote side and returns the number unchanged, so its
		/// meaning and range are set by whatever implements the interface behind the binder. Like
		/// every method here, it throws instead of returning when the remote side reports an
		/// exception.
		/// </summary>
		public int SE655_GetUPCEANUPCE1Preamble ()
		{
			// Parcels come from a shared pool through Obtain and must be given back with Recycle.
			// The finally block below does that for both parcels, even when Transact or the
			// exception check throws.
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			// Declared outside the try so the value can be returned after the parcels are
			// recycled. If any step throws, the method exits before the return, so this default is
			// never handed to the caller after a failed call.
			var __rv = default (int);
			try {
				// The token must be the first thing in the request because the receiving side
				// reads it first to confirm the caller targets the same interface. Any argument
				// has to be written after it.
				__data.WriteInterfaceToken (descriptor);

				// Flags 0 makes this a two-way call, so the calling thread waits until the remote
				// process has filled __reply. The transaction constant is what selects the
				// operation on the receiving side, so each method must pass its own constant.
				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetUPCEANUPCE1Preamble, __data, __reply, 0);
				// Must come before ReadInt. The reply begins with an exception header, and this
				// call rethrows a remote exception locally. Skipping it would make ReadInt read
				// that header as the result.
				__reply.ReadException ();
				// The value is copied out while the reply parcel is still valid. After Recycle in
				// the finally block, the parcel may already be serving another call.
				__rv = __reply.ReadInt ();
			} finally {
				// Runs on success and on every exception, so a failing remote call never keeps
				// pooled parcels. Neither parcel may be used after this point.
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Uses the same round trip as the integer getters, except that the reply int is turned
		/// into a bool.
		/// </summary>
		public bool SE655_GetUPCEANConvertUPCEToA ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetUPCEANConvertUPCEToA, __data, __reply, 0);
				__reply.ReadException ();
				// Any nonzero reply counts as true. A reply of 1 gives true and 0 gives false, and
				// an unexpected 2 or -1 also gives true instead of raising an error.
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Has the same shape as SE655_GetUPCEANConvertUPCEToA and differs only in the transaction
		/// constant, so a mix-up between the two constants would silently return the other setting.
		/// </summary>
		public bool SE655_GetUPCEANConvertUPCE1ToA ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetUPCEANConvertUPCE1ToA, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Bool getter: sends only the interface token and decodes the reply int with a nonzero
		/// test.
		/// </summary>
		public bool SE655_GetUPCEANEAN8ZeroExtend ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetUPCEANEAN8ZeroExtend, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// The level comes back as a raw int with no validation here, so callers see whatever
		/// number the remote side wrote.
		/// </summary>
		public int SE655_GetUPCEANSecurityLevel ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = default (int);
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetUPCEANSecurityLevel, __data, __reply, 0);
				__reply.ReadException ();
				__rv = __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Bool getter built on the same token, transact, exception check and nonzero decode steps
		/// as the others.
		/// </summary>
		public bool SE655_GetUPCEANUCCCouponExtendedCode ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetUPCEANUCCCouponExtendedCode, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Returns the report setting as a raw int rather than a bool, so values other than 0 and 1
		/// pass through intact.
		/// </summary>
		public int SE655_GetUPCEANCouponReport ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = default (int);
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetUPCEANCouponReport, __data, __reply, 0);
				__reply.ReadException ();
				__rv = __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Bool getter: the reply int is mapped with 0 meaning false and every other value meaning
		/// true.
		/// </summary>
		public bool SE655_GetUPCEANISSNEAN ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetUPCEANISSNEAN, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Sends one flag and returns the remote side's answer. No copy of the setting is kept
		/// locally, so reading it back needs the separate round trip in
		/// SE655_GetGS1DatabarConvertToUPCEAN.
		/// </summary>
		public bool SE655_SetGS1DatabarConvertToUPCEAN (bool bConvert)
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				// Booleans travel as ints, with true written as 1 and false as 0. The getters
				// decode this encoding with their nonzero test, so a value set here reads back as
				// the same bool.
				__data.WriteInt (bConvert ? 1 : 0);
				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetGS1DatabarConvertToUPCEAN, __data, __reply, 0);
				__reply.ReadException ();
				// The result is the remote side's reply, not an echo of bConvert. For example, a
				// call with true still returns false if the reply int is 0.
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		public bool SE655_GetGS1DatabarConvertToUPCEAN ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetGS1DatabarConvertToUPCEAN, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// nLength is passed through without any check. A negative or very large value reaches the
		/// receiving side exactly as written, and only the bool reply tells whether it was
		/// accepted.
		/// </summary>
		public bool SE655_SetInterleaved2of5Length1 (int nLength)
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				// A single int argument follows the token. The receiving side reads the fields in
				// this order, so adding arguments means changing both ends in the same order.
				__data.WriteInt (nLength);
				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetInterleaved2of5Length1, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Same request layout as SE655_SetInterleaved2of5Length1. Only the transaction constant
		/// tells the remote side which of the two lengths to change.
		/// </summary>
		public bool SE655_SetInterleaved2of5Length2 (int nLength)
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				__data.WriteInt (nLength);
				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetInterleaved2of5Length2, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Sends the verification mode as a plain int rather than a bool, so any number the caller
		/// picks is forwarded without mapping or range check.
		/// </summary>
		public bool SE655_SetInterleaved2of5CheckDigitVerification (int nVerification)
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				__data.WriteInt (nVerification);
				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetInterleaved2of5CheckDigitVerification, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Sends bTranslate with the 1/0 encoding under the transmit-check-digit transaction code.
		/// The parameter name has no effect on what is sent.
		/// </summary>
		public bool SE655_SetInterleaved2of5TransmitCheckDigit (bool bTranslate)
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				__data.WriteInt (bTranslate ? 1 : 0);
				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetInterleaved2of5TransmitCheckDigit, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Sends one flag and returns the remote reply as success. The matching getter is
		/// SE655_GetInterleaved2of5ConvertI2of5ToEAN13.
		/// </summary>
		public bool SE655_SetInterleaved2of5ConvertI2of5ToEAN13 (bool bConvert)
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				__data.WriteInt (bConvert ? 1 : 0);
				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetInterleaved2of5ConvertI2of5ToEAN13, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Reads back the value that SE655_SetInterleaved2of5Length1 sends. It comes as a raw int,
		/// so the caller gets exactly what the remote side stores.
		/// </summary>
		public int SE655_GetInterleaved2of5Length1 ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = default (int);
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetInterleaved2of5Length1, __data, __reply, 0);
				__reply.ReadException ();
				__rv = __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Integer getter paired with SE655_SetInterleaved2of5Length2 through its own transaction
		/// constant.
		/// </summary>
		public int SE655_GetInterleaved2of5Length2 ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = default (int);
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetInterleaved2of5Length2, __data, __reply, 0);
				__reply.ReadException ();
				__rv = __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Returns the verification mode as an int, matching the int that
		/// SE655_SetInterleaved2of5CheckDigitVerification sends.
		/// </summary>
		public int SE655_GetInterleaved2of5CheckDigitVerification ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = default (int);
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetInterleaved2of5CheckDigitVerification, __data, __reply, 0);
				__reply.ReadException ();
				__rv = __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Bool getter for the value written by SE655_SetInterleaved2of5TransmitCheckDigit. The
		/// reply int is decoded with a nonzero test.
		/// </summary>
		public bool SE655_GetInterleaved2of5TransmitCheckDigit ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetInterleaved2of5TransmitCheckDigit, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		public bool SE655_GetInterleaved2of5ConvertI2of5ToEAN13 ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetInterleaved2of5ConvertI2of5ToEAN13, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// nConcatenation is forwarded as a raw int with no local range check. The bool reply is
		/// the only sign of whether the remote side accepted it.
		/// </summary>
		public bool SE655_SetISBT128Concatenation (int nConcatenation)
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				__data.WriteInt (nConcatenation);
				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetISBT128Concatenation, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// The bChecked flag is encoded as 1 or 0 after the interface token. The reply int is then
		/// read back as a success flag.
		/// </summary>
		public bool SE655_SetISBT128CheckISBTTable (bool bChecked)
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				__data.WriteInt (bChecked ? 1 : 0);
				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetISBT128CheckISBTTable, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Forwards nRedundancy unchanged as an int. The remote side decides what counts as a valid
		/// value.
		/// </summary>
		public bool SE655_SetISBT128ConcatenationRedundancy (int nRedundancy)
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				__data.WriteInt (nRedundancy);
				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetISBT128ConcatenationRedundancy, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Returns the concatenation setting as a raw int, in the form
		/// SE655_SetISBT128Concatenation sends it.
		/// </summary>
		public int SE655_GetISBT128Concatenation ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = default (int);
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetISBT128Concatenation, __data, __reply, 0);
				__reply.ReadException ();
				__rv = __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Bool getter: a reply of 0 gives false and any other value gives true.
		/// </summary>
		public bool SE655_GetISBT128CheckISBTTable ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetISBT128CheckISBTTable, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Integer getter for the redundancy value, with the same exception check before the read
		/// as the other getters.
		/// </summary>
		public int SE655_GetISBT128ConcatenationRedundancy ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = default (int);
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetISBT128ConcatenationRedundancy, __data, __reply, 0);
				__reply.ReadException ();
				__rv = __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Length setter for this symbology family. It writes the token and then nLength, and
		/// returns the reply as a bool.
		/// </summary>
		public bool SE655_SetMatrix2of5Length1 (int nLength)
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				__data.WriteInt (nLength);
				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetMatrix2of5Length1, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		public bool SE655_SetMatrix2of5Length2 (int nLength)
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				__data.WriteInt (nLength);
				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetMatrix2of5Length2, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// The flag goes out with the 1/0 encoding, and the remote reply decides the returned bool.
		/// </summary>
		public bool SE655_SetMatrix2of5Redundancy (bool bRedundancy)
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				__data.WriteInt (bRedundancy ? 1 : 0);
				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetMatrix2of5Redundancy, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Follows the same pattern as the other flag setters. A remote exception is rethrown by
		/// ReadException before any result is read.
		/// </summary>
		public bool SE655_SetMatrix2of5CheckDigit (bool bCheckDigit)
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				__data.WriteInt (bCheckDigit ? 1 : 0);
				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetMatrix2of5CheckDigit, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		public bool SE655_SetMatrix2of5TransmitCheckDigit (bool bTransmit)
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				__data.WriteInt (bTransmit ? 1 : 0);
				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetMatrix2of5TransmitCheckDigit, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Reads a length through TransactionSE655_GetMatrix2of5ILength1. Pairing with
		/// SE655_SetMatrix2of5Length1 depends only on the remote side linking the two transaction
		/// codes.
		/// </summary>
		public int SE655_GetMatrix2of5ILength1 ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = default (int);
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetMatrix2of5ILength1, __data, __reply, 0);
				__reply.ReadException ();
				__rv = __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		public int SE655_GetMatrix2of5Length2 ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = default (int);
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetMatrix2of5Length2, __data, __reply, 0);
				__reply.ReadException ();
				__rv = __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Bool getter for the flag sent by SE655_SetMatrix2of5Redundancy. A stored 1 reads back as
		/// true.
		/// </summary>
		public bool SE655_GetMatrix2of5Redundancy ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetMatrix2of5Redundancy, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		public bool SE655_GetMatrix2of5CheckDigit ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetMatrix2of5CheckDigit, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		public bool SE655_GetMatrix2of5TransmitCheckDigit ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetMatrix2of5TransmitCheckDigit, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Sends nLength unchecked after the token and returns the remote reply as a success flag.
		/// </summary>
		public bool SE655_SetMSILength1 (int nLength)
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				__data.WriteInt (nLength);
				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetMSILength1, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		public bool SE655_SetMSILength2 (int nLength)
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				__data.WriteInt (nLength);
				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetMSILength2, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Encodes bChecked as 1 or 0. Reading it back through SE655_GetMSICheckDigit needs a
		/// separate round trip.
		/// </summary>
		public bool SE655_SetMSICheckDigit (bool bChecked)
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				__data.WriteInt (bChecked ? 1 : 0);
				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetMSICheckDigit, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		public bool SE655_SetMSITransmitCheckDigit (bool bTranslate)
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				__data.WriteInt (bTranslate ? 1 : 0);
				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetMSITransmitCheckDigit, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// nAlgorithm is sent as a raw int with no mapping or bounds check, so the chosen number
		/// reaches the remote side unchanged.
		/// </summary>
		public bool SE655_SetMSICheckDigitAlgorithm (int nAlgorithm)
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				__data.WriteInt (nAlgorithm);
				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetMSICheckDigitAlgorithm, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Integer getter that mirrors SE655_SetMSILength1 through its own transaction code.
		/// </summary>
		public int SE655_GetMSILength1 ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = default (int);
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetMSILength1, __data, __reply, 0);
				__reply.ReadException ();
				__rv = __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		public int SE655_GetMSILength2 ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = default (int);
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetMSILength2, __data, __reply, 0);
				__reply.ReadException ();
				__rv = __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Decodes the reply int with a nonzero test, so a stored 1 reads as true and 0 reads as
		/// false.
		/// </summary>
		public bool SE655_GetMSICheckDigit ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetMSICheckDigit, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		public bool SE655_GetMSITransmitCheckDigit ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetMSITransmitCheckDigit, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Returns the algorithm setting as the raw int that the remote side replies with, the same
		/// form SE655_SetMSICheckDigitAlgorithm sends.
		/// </summary>
		public int SE655_GetMSICheckDigitAlgorithm ()
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = default (int);
			try {
				__data.WriteInterfaceToken (descriptor);

				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetMSICheckDigitAlgorithm, __data, __reply, 0);
				__reply.ReadException ();
				__rv = __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}

		/// <summary>
		/// Sends the bInverse flag encoded as 1 or 0 and returns the remote reply as success. It
		/// follows the same token, transact, exception check and recycle sequence as every other
		/// method here.
		/// </summary>
		public bool SE655_SetInverse1D (bool bInverse)
		{
			var __data = Android.OS.Parcel.Obtain();
			var __reply = Android.OS.Parcel.Obtain();

			var __rv = false;
			try {
				__data.WriteInterfaceToken (descriptor);

				__data.WriteInt (bInverse ? 1 : 0);
				remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetInverse1D, __data, __reply, 0);
				__reply.ReadException ();
				__rv = 0 != __reply.ReadInt ();
			} finally {
				__reply.Recycle ();
				__data.Recycle ();
			}
			return __rv;
		}
	}
}
