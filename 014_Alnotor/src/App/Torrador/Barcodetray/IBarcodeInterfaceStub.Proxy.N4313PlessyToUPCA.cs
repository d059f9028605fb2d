/*
 * Client-side Binder proxy calls that forward scanner settings across a process boundary, one
 * synchronous transaction per call. Every method takes two pooled parcels, writes the interface
 * token from IBarcodeInterfaceStub.descriptor and at most one int argument, and sends them through
 * the shared remote binder with a method-specific transaction code. Any exception the remote side
 * reported is rethrown, and then a single int is read back from the reply. Setters send an int, or
 * a bool as 1 or 0, and turn the reply int into a bool; getters send only the token and return the
 * int as read, or as a bool. No state is kept between calls apart from the remote binder, and both
 * parcels are recycled in a finally block on every path.
 */
namespace App.Torrador.Barcodetray
{
	public abstract partial class IBarcodeInterfaceStub : global::Android.OS.Binder, global::Android.OS.IInterface, IBarcodeInterface {
        
		public partial class Proxy : global::Java.Lang.Object, IBarcodeInterface {

			/// <summary>
			/// Sends nMinLength exactly as given; no range check is made on this side, so zero,
			/// negative or very large values are all written to the parcel unchanged.
			/// </summary>
			public bool N4313_SetPlessyMinLength (int nMinLength)
			{
				// Parcel.Obtain hands out pooled parcels, so each one obtained here must be
				// returned with Recycle exactly once, which the finally block below does.
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				// This default only satisfies definite assignment: if any step in the try throws,
				// the exception leaves the method and this value is never returned.
				bool __rval = default(bool);
				try {
					// The token goes first, ahead of the argument, because the receiving side
					// reads the parcel in the order it was written; writing the int first would
					// shift every field.
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (nMinLength);
					// Flag 0 makes this a blocking two-way call, so the method waits until the
					// reply parcel is filled; the bool that Transact returns is not checked here.
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetPlessyMinLength, data, reply, 0);
					// ReadException has to come before ReadInt because the reply begins with an
					// exception header; if the remote side reported an exception it is rethrown
					// here and the result is never read.
					reply.ReadException ();
					// Any nonzero reply counts as success: 1 gives true, 0 gives false, and an
					// unexpected -1 or 2 also gives true.
					__rval = reply.ReadInt () != 0;
				} finally {
					// Running in finally, both parcels are returned even when Transact or
					// ReadException throws; neither parcel may be used after Recycle.
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Same wire layout as the min-length setter but with its own transaction code; nothing
			/// here compares min and max, so a min of 10 followed by a max of 4 are both sent as
			/// is.
			/// </summary>
			public bool N4313_SetPlessyMaxLength (int nMaxLength)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (nMaxLength);
					// The transaction code alone tells the receiver which setting this int is for;
					// using the min-length code here would change the wrong setting with no error
					// on this side.
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetPlessyMaxLength, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// CheckChar is sent as a plain int with no mapping, so whatever mode values the remote
			/// side accepts must be passed in their raw form.
			/// </summary>
			public bool N4313_SetPlessyCheckChar (int CheckChar)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (CheckChar);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetPlessyCheckChar, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Getter pattern: the request carries only the interface token, and the reply int is
			/// returned with no bool conversion.
			/// </summary>
			public int N4313_GetPlessyRedundancy ()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				int __rval = default(int);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// Because data holds nothing after the token, the handler for this code must
					// not expect an argument, or it would read past the end of the parcel.
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetPlessyRedundancy, data, reply, 0);
					reply.ReadException ();
					// The int is returned exactly as read, with no range check or mapping on this
					// side.
					__rval = reply.ReadInt ();
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Reads back the value the matching setter sends; the two calls share no local state,
			/// so the result reflects only what the remote side currently holds.
			/// </summary>
			public int N4313_GetPlessyMinLength ()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				int __rval = default(int);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetPlessyMinLength, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt ();
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Same token-only request as the other getters; only the transaction code differs.
			/// </summary>
			public int N4313_GetPlessyMaxLength ()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				int __rval = default(int);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetPlessyMaxLength, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt ();
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Returns the raw int mode with no conversion, mirroring the int written by
			/// N4313_SetPlessyCheckChar.
			/// </summary>
			public int N4313_GetPlessyCheckChar ()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				int __rval = default(int);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetPlessyCheckChar, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt ();
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Setter for the Straight2of5IATA redundancy; the int goes over the wire unchanged and
			/// the reply is reduced to a bool.
			/// </summary>
			public bool N4313_SetStraight2of5IATARedundancy (int nRedundancy)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (nRedundancy);
					// Each setting has its own transaction code, so the redundancy, min-length and
					// max-length calls for this symbology are separate round trips, each blocking
					// until its reply arrives.
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetStraight2of5IATARedundancy, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Writes the minimum length as a single int after the token, in the same layout as
			/// every other one-argument setter here.
			/// </summary>
			public bool N4313_SetStraight2of5IATAMinLength (int nMinLength)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (nMinLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetStraight2of5IATAMinLength, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Max length is sent independently of min length; setting both means two separate
			/// blocking calls, and a failure in one does not undo the other.
			/// </summary>
			public bool N4313_SetStraight2of5IATAMaxLength (int nMaxLength)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (nMaxLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetStraight2of5IATAMaxLength, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Returns the redundancy value as a raw int read from the reply after the exception
			/// check.
			/// </summary>
			public int N4313_GetStraight2of5IATARedundancy ()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				int __rval = default(int);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetStraight2of5IATARedundancy, data, reply, 0);
					// If the remote call failed with a reported exception, it is thrown from here
					// and the finally block still recycles both parcels before it propagates.
					reply.ReadException ();
					__rval = reply.ReadInt ();
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Token-only request; the reply int is the stored minimum length as the remote side
			/// reports it.
			/// </summary>
			public int N4313_GetStraight2of5IATAMinLength ()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				int __rval = default(int);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetStraight2of5IATAMinLength, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt ();
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Same pattern as the minimum-length getter, distinguished only by its transaction
			/// code.
			/// </summary>
			public int N4313_GetStraight2of5IATAMaxLength ()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				int __rval = default(int);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetStraight2of5IATAMaxLength, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt ();
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Straight2of5Industrial redundancy setter; the argument and result follow the same
			/// int-in, nonzero-is-true layout as the IATA variant.
			/// </summary>
			public bool N4313_SetStraight2of5IndustrialRedundancy (int nRedundancy)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (nRedundancy);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetStraight2of5IndustrialRedundancy, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Sends the minimum length for Straight2of5Industrial; no check against the current
			/// maximum is made here.
			/// </summary>
			public bool N4313_SetStraight2of5IndustrialMinLength (int nMinLength)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (nMinLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetStraight2of5IndustrialMinLength, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Sends the maximum length as given; a value of 0 is written like any other and is not
			/// treated specially on this side.
			/// </summary>
			public bool N4313_SetStraight2of5IndustrialMaxLength (int nMaxLength)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (nMaxLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetStraight2of5IndustrialMaxLength, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Reads back the Industrial redundancy as an int with no bool conversion, unlike the
			/// setter's result.
			/// </summary>
			public int N4313_GetStraight2of5IndustrialRedundancy ()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				int __rval = default(int);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetStraight2of5IndustrialRedundancy, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt ();
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Token-only request; the reply holds the exception header followed by one int.
			/// </summary>
			public int N4313_GetStraight2of5IndustrialMinLength ()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				int __rval = default(int);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetStraight2of5IndustrialMinLength, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt ();
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Same layout as the other length getters; the method performs one blocking round trip
			/// per call.
			/// </summary>
			public int N4313_GetStraight2of5IndustrialMaxLength ()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				int __rval = default(int);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetStraight2of5IndustrialMaxLength, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt ();
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// nOutput is an int mode rather than a bool, so values other than 0 and 1 pass through
			/// unchanged.
			/// </summary>
			public bool N4313_SetTelepenOutput (int nOutput)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (nOutput);
					// Flag 0 means the caller's thread blocks until the remote side replies, so
					// calling this on a thread that must stay responsive stalls it for the round
					// trip.
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetTelepenOutput, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Telepen redundancy setter; the int is written after the token and the reply int is
			/// folded into a bool.
			/// </summary>
			public bool N4313_SetTelepenRedundancy (int nRedundancy)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (nRedundancy);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetTelepenRedundancy, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Writes the Telepen minimum length unchanged; validation, if any, is not done in this
			/// method.
			/// </summary>
			public bool N4313_SetTelepenMinLength (int nMinLength)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (nMinLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetTelepenMinLength, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Maximum length for Telepen, sent in its own transaction separate from the minimum
			/// length.
			/// </summary>
			public bool N4313_SetTelepenMaxLength (int nMaxLength)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (nMaxLength);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetTelepenMaxLength, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Returns the output mode as the raw int the remote side wrote, matching the int sent
			/// by N4313_SetTelepenOutput.
			/// </summary>
			public int N4313_GetTelepenOutput ()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				int __rval = default(int);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetTelepenOutput, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt ();
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Token-only request; returns the redundancy int read after the exception header.
			/// </summary>
			public int N4313_GetTelepenRedundancy ()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				int __rval = default(int);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetTelepenRedundancy, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt ();
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Reads the Telepen minimum length; the result is whatever int follows the exception
			/// header in the reply.
			/// </summary>
			public int N4313_GetTelepenMinLength ()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				int __rval = default(int);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetTelepenMinLength, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt ();
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Same shape as the minimum-length getter with its own transaction code.
			/// </summary>
			public int N4313_GetTelepenMaxLength ()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				int __rval = default(int);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetTelepenMaxLength, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt ();
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// The only setter for TriopticCode in this set; it sends the redundancy int and
			/// returns true for any nonzero reply.
			/// </summary>
			public bool N4313_SetTriopticCodeRedundancy (int nRedundancy)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (nRedundancy);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetTriopticCodeRedundancy, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Counterpart getter for TriopticCode redundancy, returning the int without
			/// conversion.
			/// </summary>
			public int N4313_GetTriopticCodeRedundancy ()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				int __rval = default(int);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetTriopticCodeRedundancy, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt ();
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// nConvert is an int, not a bool, so unlike the bool setters below it is written
			/// without a 1/0 mapping.
			/// </summary>
			public bool N4313_SetUPCAConvertUPCAtoEAN13 (int nConvert)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// The int goes onto the parcel unchanged; for example 2 is sent as 2, not
					// clamped to 1.
					data.WriteInt (nConvert);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetUPCAConvertUPCAtoEAN13, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// A bool parameter is carried as an int because the parcel is written with WriteInt;
			/// the receiving side must read an int for this code, not a byte or a boolean.
			/// </summary>
			public bool N4313_SetUPCANumberSystem (bool bUse)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// true is sent as 1 and false as 0, so only those two values ever reach the
					// wire from this method.
					data.WriteInt (bUse ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetUPCANumberSystem, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Same bool-to-int encoding as N4313_SetUPCANumberSystem, sent under the check-digit
			/// transaction code.
			/// </summary>
			public bool N4313_SetUPCACheckDigit (bool bUse)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// Writes 1 for true and 0 for false after the token.
					data.WriteInt (bUse ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetUPCACheckDigit, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Sends the 2-digit addenda flag as 1 or 0; the reply is read as an int and nonzero
			/// maps to true.
			/// </summary>
			public bool N4313_SetUPCA2DigitAddenda (bool bUse)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (bUse ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetUPCA2DigitAddenda, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// 5-digit addenda flag, independent of the 2-digit one; enabling both takes two
			/// separate calls.
			/// </summary>
			public bool N4313_SetUPCA5DigitAddenda (bool bUse)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (bUse ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetUPCA5DigitAddenda, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Sends the addenda-required flag encoded as 1 or 0.
			/// </summary>
			public bool N4313_SetUPCAAddendaRequired (bool bUse)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (bUse ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetUPCAAddendaRequired, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Sends the addenda-separator flag as 1 or 0; the method's result reflects the remote
			/// reply, not the value passed in.
			/// </summary>
			public bool N4313_SetUPCAAddendaSeparator (bool bUse)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (bUse ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetUPCAAddendaSeparator, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Redundancy is an int, unlike the neighbouring bool flags, so it is written unchanged
			/// with no 1/0 mapping.
			/// </summary>
			public bool N4313_SetUPCARedundancy (int nRedundancy)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (nRedundancy);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetUPCARedundancy, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// nConcatenation is passed as a raw int mode; the proxy does not restrict it to any
			/// set of values.
			/// </summary>
			public bool N4313_SetUPCA_EAN13withExtendedCouponCode (int nConcatenation)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (nConcatenation);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetUPCA_EAN13withExtendedCouponCode, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Writes nCodeOutput unchanged after the token and returns true for any nonzero reply.
			/// </summary>
			public bool N4313_SetUPCA_Code128CouponCodeOutput (int nCodeOutput)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (nCodeOutput);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetUPCA_Code128CouponCodeOutput, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Despite the name, the argument is an int, not a bool, so values other than 0 and 1
			/// are sent as given.
			/// </summary>
			public bool N4313_SetUPCA_NumberSystem4AddendaRequired (int nRequiredCouponCode)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (nRequiredCouponCode);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetUPCA_NumberSystem4AddendaRequired, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Same layout as the number-system-4 variant; only the transaction code differs.
			/// </summary>
			public bool N4313_SetUPCA_NumberSystem5AddendaRequired (int nRequiredCouponCode)
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					data.WriteInt (nRequiredCouponCode);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_SetUPCA_NumberSystem5AddendaRequired, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Returns an int because the matching setter takes an int mode; no bool conversion is
			/// applied.
			/// </summary>
			public int N4313_GetUPCAConvertUPCAtoEAN13 ()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				int __rval = default(int);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetUPCAConvertUPCAtoEAN13, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt ();
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Bool getter: the reply carries an int, and any nonzero value gives true, mirroring
			/// the 1/0 encoding the setter writes.
			/// </summary>
			public bool N4313_GetUPCANumberSystem ()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetUPCANumberSystem, data, reply, 0);
					reply.ReadException ();
					// 0 reads as false, 1 as true, and any other nonzero value also as true.
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Reads the check-digit flag back as a bool using the same nonzero test.
			/// </summary>
			public bool N4313_GetUPCACheckDigit ()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetUPCACheckDigit, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Returns the 2-digit addenda flag; the reply is checked for a reported exception
			/// before the int is read.
			/// </summary>
			public bool N4313_GetUPCA2DigitAddenda ()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetUPCA2DigitAddenda, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Returns the 5-digit addenda flag with the same int-to-bool decoding as the other
			/// UPCA getters.
			/// </summary>
			public bool N4313_GetUPCA5DigitAddenda ()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetUPCA5DigitAddenda, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}

			/// <summary>
			/// Reads the addenda-required flag; both parcels are recycled in finally whether the
			/// read succeeds or throws.
			/// </summary>
			public bool N4313_GetUPCAAddendaRequired ()
			{
				global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
				bool __rval = default(bool);
				try {
					data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionN4313_GetUPCAAddendaRequired, data, reply, 0);
					reply.ReadException ();
					__rval = reply.ReadInt () != 0;
				} finally {
					reply.Recycle ();
					data.Recycle ();
				}
				return __rval;
			}
		}
	}
}
