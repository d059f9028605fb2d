/*
 * Forwards get and set calls for barcode options, grouped under names such as Interleaved 2 of 5,
 * Codabar, MSI, Matrix 2 of 5 and postal, to the binder object held in remote. Each method obtains
 * a request and a reply Parcel and writes the interface descriptor token plus at most one int
 * argument. It then runs a blocking Transact under its own transaction code, rethrows any
 * exception the remote side reported, and reads one int back. Boolean arguments travel as 1 or 0,
 * boolean results are decoded as nonzero, and int results pass through unchanged. Besides remote
 * and the shared descriptor and transaction constants the methods share no state, nothing here
 * orders the calls, and both parcels are recycled on every exit path.
 */
using System;
using Java.Lang;
using Android.OS;
using App.Torrador.Barcodetray;

namespace App.Torrador.Barcodetray
{
	public abstract partial class IBarcodeInterfaceStub : Android.OS.Binder, Android.OS.IInterface, Android.Runtime.IJavaObject, System.IDisposable, IBarcodeInterface
	{
		public partial class Proxy : Java.Lang.Object, IBarcodeInterface, Android.OS.IInterface, Android.Runtime.IJavaObject, System.IDisposable
		{
			/// <summary>
			/// Sends the conversion flag in one two-way binder call and returns the reply int as a
			/// bool. The methods below repeat the same obtain, write, transact, read and recycle
			/// sequence, differing only in transaction code, argument and result type, so the notes
			/// here apply to them too.
			/// </summary>
			public bool SE4750_SetInterleaved2of5ConvertI25ToEAN13 (bool bConvert)
			{
				// Obtain takes a Parcel from Android's pool. Each one must be handed back with
				// Recycle, which the finally block does even when Transact or ReadException
				// throws.
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				// This default is not returned on failure. If any step in the try throws, the
				// exception propagates after both parcels are recycled, so the caller gets either
				// the remote's reply or an exception.
				bool @__result = false;
				try {
					// The token goes first so the receiving side can check the descriptor before
					// it reads any argument. A call whose token does not match is rejected there
					// instead of being read as this operation.
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// The bool is sent as an int, true as 1 and false as 0. The receiver has to
					// read an int at this position, right after the token, for the call to decode.
					@__data.WriteInt (((bConvert)) ? (1) : (0));

					// Flags value 0 means not one-way, so Transact blocks until the reply parcel
					// is filled. Its bool return value is not checked, and the transaction code
					// alone selects which remote operation runs.
					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetInterleaved2of5ConvertI25ToEAN13, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					// This must come before ReadInt. It consumes the reply's exception header and
					// rethrows anything the remote side wrote, and reading the int first would
					// take that header for the result.
					@__reply.ReadException ();
					// Any nonzero reply counts as true: a reply of 1 or 2 gives true and 0 gives
					// false. Convert.ToInt32 on an int returns the same value.
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					// Reply is recycled before data. Neither parcel may be touched after Recycle,
					// which is why the result was copied into a local inside the try.
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// The security level is written as a raw int with no local range check. Any value,
			/// negative ones included, reaches the remote side, and only its reply shows whether it
			/// was taken.
			/// </summary>
			public bool SE4750_SetInterleaved2of5SecurityLevel (int nSecurityLevel)
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					@__data.WriteInt (nSecurityLevel);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetInterleaved2of5SecurityLevel, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					// The setter's bool is whatever the remote writes back, decoded as nonzero.
					// Nothing here checks the level it stored.
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// With no argument, the request holds only the interface token. The reply int comes
			/// back as read, with no mapping to bool.
			/// </summary>
			public int SE4750_GetInterleaved2of5Length1 ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				int @__result = 0;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetInterleaved2of5Length1, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					// A reply of 7 returns 7, and a negative reply returns unchanged. The 0 set
					// above is never returned when the call fails, because failures throw.
					@__result = (System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Same shape as the Length1 getter, but it uses its own transaction code. Swapping the
			/// two codes would silently return the other length.
			/// </summary>
			public int SE4750_GetInterleaved2of5Length2 ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				int @__result = 0;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetInterleaved2of5Length2, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// This getter reads an int, not a bool, so values other than 0 and 1 reach the caller
			/// unchanged.
			/// </summary>
			public int SE4750_GetInterleaved2of5CheckDigitVerification ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				int @__result = 0;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetInterleaved2of5CheckDigitVerification, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// This getter decodes its reply as nonzero, so a remote value of 2 is reported as true
			/// just like 1.
			/// </summary>
			public bool SE4750_GetInterleaved2of5TransmitCheckDigits ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetInterleaved2of5TransmitCheckDigits, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Reads the same setting the bool setter at the top writes, under a separate
			/// transaction code. Each is a full round trip of its own.
			/// </summary>
			public bool SE4750_GetInterleaved2of5ConvertI25ToEAN13 ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetInterleaved2of5ConvertI25ToEAN13, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Returns the int security level exactly as the remote writes it. Compare it with the
			/// value given to the setter if a round-trip check is needed.
			/// </summary>
			public int SE4750_GetInterleaved2of5SecurityLevel ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				int @__result = 0;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetInterleaved2of5SecurityLevel, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// The length goes out as a raw int. Setting both discrete lengths takes two separate
			/// transactions, and nothing rolls back the first if the second throws.
			/// </summary>
			public bool SE4750_SetDiscreteLength1 (int nLength)
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// No argument check runs before this write, so zero or negative lengths are
					// sent as given.
					@__data.WriteInt (nLength);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetDiscreteLength1, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// The second discrete length has its own transaction code. Its bool result covers only
			/// this one transaction, not the pair.
			/// </summary>
			public bool SE4750_SetDiscreteLength2 (int nLength)
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					@__data.WriteInt (nLength);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetDiscreteLength2, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// A plain int getter that returns the remote's first discrete length unchanged, or
			/// throws if the remote reported an exception.
			/// </summary>
			public int SE4750_GetDiscreteLength1 ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				int @__result = 0;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetDiscreteLength1, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Mirrors the first discrete length getter under the second length's code. Each call
			/// obtains and recycles its own two parcels.
			/// </summary>
			public int SE4750_GetDiscreteLength2 ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				int @__result = 0;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetDiscreteLength2, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// The Codabar length goes out as a raw int, and the result is the remote's reply
			/// decoded as nonzero.
			/// </summary>
			public bool SE4750_SetCodabarLength1 (int nLength)
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					@__data.WriteInt (nLength);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetCodabarLength1, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// The second Codabar length has its own code. As with the other length pairs, two
			/// calls mean two round trips with no rollback between them.
			/// </summary>
			public bool SE4750_SetCodabarLength2 (int nLength)
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					@__data.WriteInt (nLength);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetCodabarLength2, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// The editing flag travels as 1 or 0, which is the same encoding every bool setter in
			/// this class uses.
			/// </summary>
			public bool SE4750_SetCodabarCLSIEditing (bool bEditing)
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// The ternary fixes true to 1 and false to 0, so the receiver sees only those
					// two values for this argument.
					@__data.WriteInt (((bEditing)) ? (1) : (0));

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetCodabarCLSIEditing, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Same encoding as the CLSI editing setter, but it uses the NOTIS transaction code, so
			/// the two flags are set independently.
			/// </summary>
			public bool SE4750_SetCodabarNOTISEditing (bool bEditing)
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					@__data.WriteInt (((bEditing)) ? (1) : (0));

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetCodabarNOTISEditing, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Returns the first Codabar length as read from the reply, with no decoding.
			/// </summary>
			public int SE4750_GetCodabarLength1 ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				int @__result = 0;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetCodabarLength1, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Returns the second Codabar length as read. It uses a different code from the
			/// first-length getter.
			/// </summary>
			public int SE4750_GetCodabarLength2 ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				int @__result = 0;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetCodabarLength2, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Decodes the CLSI editing reply as nonzero. Any remote value other than 0 reads as
			/// enabled.
			/// </summary>
			public bool SE4750_GetCodabarCLSIEditing ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetCodabarCLSIEditing, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Decodes the NOTIS editing reply as nonzero, using the same rule as the CLSI getter.
			/// </summary>
			public bool SE4750_GetCodabarNOTISEditing ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetCodabarNOTISEditing, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// The MSI first length is sent as an int with no local check on its range.
			/// </summary>
			public bool SE4750_SetMSILength1 (int nLength)
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					@__data.WriteInt (nLength);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetMSILength1, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// The MSI second length takes one more transaction. Its result reports only this call.
			/// </summary>
			public bool SE4750_SetMSILength2 (int nLength)
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					@__data.WriteInt (nLength);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetMSILength2, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// The int argument is forwarded as is. Unlike the bool setters, values above 1 are not
			/// folded, so 2 arrives as 2.
			/// </summary>
			public bool SE4750_SetMSICheckDigit (int nDigits)
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					@__data.WriteInt (nDigits);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetMSICheckDigit, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// The transmit flag is encoded as 1 or 0 before sending.
			/// </summary>
			public bool SE4750_SetMSITransmitCheckDigit (bool bTransmit)
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					@__data.WriteInt (((bTransmit)) ? (1) : (0));

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetMSITransmitCheckDigit, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Shares the nDigits parameter name with the check-digit setter, but it goes out under
			/// the algorithm's transaction code. Passing the wrong code would change the other
			/// setting.
			/// </summary>
			public bool SE4750_SetMSICheckDigitAlgorithm (int nDigits)
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// The algorithm selector is written unchanged, so its meaning rests entirely
					// on how the remote reads this int.
					@__data.WriteInt (nDigits);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetMSICheckDigitAlgorithm, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Returns the MSI first length as an int straight from the reply.
			/// </summary>
			public int SE4750_GetMSILength1 ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				int @__result = 0;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetMSILength1, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Returns the MSI second length unchanged. A remote exception surfaces as a throw, not
			/// as 0.
			/// </summary>
			public int SE4750_GetMSILength2 ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				int @__result = 0;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetMSILength2, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Returns the check-digit setting as an int, so a value such as 2 is kept rather than
			/// collapsed to true.
			/// </summary>
			public int SE4750_GetMSICheckDigit ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				int @__result = 0;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetMSICheckDigit, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Decodes the MSI transmit reply as nonzero: 0 gives false and anything else gives
			/// true.
			/// </summary>
			public bool SE4750_GetMSITransmitCheckDigit ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetMSITransmitCheckDigit, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Returns the algorithm value as read, which pairs with the int passed to the
			/// algorithm setter.
			/// </summary>
			public int SE4750_GetMSICheckDigitAlgorithm ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				int @__result = 0;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetMSICheckDigitAlgorithm, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// The Matrix 2 of 5 first length goes out as a raw int, and the reply is decoded as
			/// nonzero.
			/// </summary>
			public bool SE4750_SetMatrix2of5Length1 (int nLength)
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					@__data.WriteInt (nLength);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetMatrix2of5Length1, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// The second Matrix 2 of 5 length uses a separate code. Setting both takes two
			/// independent transactions.
			/// </summary>
			public bool SE4750_SetMatrix2of5Length2 (int nLength)
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					@__data.WriteInt (nLength);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetMatrix2of5Length2, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// The redundancy flag is sent as 1 or 0, and the remote's int reply becomes the bool
			/// result.
			/// </summary>
			public bool SE4750_SetMatrix2of5Redundancy (bool bRedundancy)
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					@__data.WriteInt (((bRedundancy)) ? (1) : (0));

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetMatrix2of5Redundancy, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// The check-digit flag is encoded as 1 or 0 under the Matrix 2 of 5 check-digit code.
			/// </summary>
			public bool SE4750_SetMatrix2of5CheckDigit (bool bCheckDigit)
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					@__data.WriteInt (((bCheckDigit)) ? (1) : (0));

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetMatrix2of5CheckDigit, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// The transmit flag is encoded the same way. A result of false reflects only a zero
			/// reply, since failures throw instead.
			/// </summary>
			public bool SE4750_SetMatrix2of5TransmitCheckDigit (bool bTransmit)
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					@__data.WriteInt (((bTransmit)) ? (1) : (0));

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetMatrix2of5TransmitCheckDigit, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Uses the transaction code TransactionSE4750_GetMatrix2of5ILength1 and returns the
			/// reply int unchanged.
			/// </summary>
			public int SE4750_GetMatrix2of5ILength1 ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				int @__result = 0;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetMatrix2of5ILength1, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Returns the second Matrix 2 of 5 length as read from the reply.
			/// </summary>
			public int SE4750_GetMatrix2of5Length2 ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				int @__result = 0;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetMatrix2of5Length2, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Decodes the redundancy reply as nonzero.
			/// </summary>
			public bool SE4750_GetMatrix2of5Redundancy ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetMatrix2of5Redundancy, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Decodes the Matrix 2 of 5 check-digit reply as nonzero.
			/// </summary>
			public bool SE4750_GetMatrix2of5CheckDigit ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetMatrix2of5CheckDigit, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Decodes the transmit reply as nonzero. As in every method here, the parcels are
			/// recycled before the result is returned.
			/// </summary>
			public bool SE4750_GetMatrix2of5TransmitCheckDigit ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetMatrix2of5TransmitCheckDigit, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Takes an int rather than a bool, so values are forwarded without any 1 or 0 folding.
			/// A caller passing 2 sends 2.
			/// </summary>
			public bool SE4750_SetInverse1D (int nInverse)
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// No validation happens locally. Whether this value is accepted shows only in
					// the reply int decoded below.
					@__data.WriteInt (nInverse);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetInverse1D, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Returns the inverse setting as a raw int, so any value the setter stored comes back
			/// unmapped.
			/// </summary>
			public int SE4750_GetInverse1D ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				int @__result = 0;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetInverse1D, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// The US postal flag is sent as 1 or 0. Setting the UK postal flag takes a separate
			/// call.
			/// </summary>
			public bool SE4750_SetUSPostalTransmitCheckDigit (bool bCheckDigit)
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					@__data.WriteInt (((bCheckDigit)) ? (1) : (0));

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetUSPostalTransmitCheckDigit, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Decodes the US postal reply as nonzero, under its own transaction code.
			/// </summary>
			public bool SE4750_GetUSPostalTransmitCheckDigit ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetUSPostalTransmitCheckDigit, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Same encoding as the US postal setter, but it goes out under the UK code, so the two
			/// settings stay independent.
			/// </summary>
			public bool SE4750_SetUKPostalTransmitCheckDigit (bool bCheckDigit)
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					@__data.WriteInt (((bCheckDigit)) ? (1) : (0));

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetUKPostalTransmitCheckDigit, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

			/// <summary>
			/// Decodes the UK postal reply as nonzero. Like every method here, it recycles reply
			/// then data in finally before returning.
			/// </summary>
			public bool SE4750_GetUKPostalTransmitCheckDigit ()
			{
				Android.OS.Parcel @__data = Android.OS.Parcel.Obtain ();
				Android.OS.Parcel @__reply = Android.OS.Parcel.Obtain ();
				bool @__result = false;
				try {
					@__data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetUKPostalTransmitCheckDigit, @__data, @__reply, (Android.OS.TransactionFlags)(0));
					@__reply.ReadException ();
					@__result = (0 != System.Convert.ToInt32 (@__reply.ReadInt ()));
				} finally {
					@__reply.Recycle ();
					@__data.Recycle ();
				}
				return @__result;
			}

		}
	}
}
