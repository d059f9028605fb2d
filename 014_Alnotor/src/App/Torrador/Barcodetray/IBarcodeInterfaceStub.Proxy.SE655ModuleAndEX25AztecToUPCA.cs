/*
 * Client-side half of a Binder interface for a barcode service: each method packs its arguments
 * into a request Parcel, sends it through remote.Transact with its own transaction code, and
 * unpacks the reply. Every call follows the same fixed sequence: obtain a request Parcel and a
 * reply Parcel, write the interface token from IBarcodeInterfaceStub.descriptor, write any
 * argument, transact synchronously, check the reply for a remote exception, then read an int
 * result. Booleans cross the wire as ints, with 1 or 0 going out and any nonzero reply meaning
 * true coming back. Both Parcels are recycled in a finally block on every path. Parcels are read
 * sequentially, so the read order in each method must match what the receiving side writes for
 * that transaction code.
 */
using System;
using Android.Runtime;
using Android.OS;

namespace App.Torrador.Barcodetray
{
	public abstract partial class IBarcodeInterfaceStub : Binder, IInterface, IBarcodeInterface
	{
		public partial class Proxy : Java.Lang.Object, IBarcodeInterface
		{
			/// <summary>
			/// Reads a boolean setting back from the remote side. The reply int is mapped so that 0
			/// gives false and any other value, for example 1 or -1, gives true.
			/// </summary>
			public bool SE655_GetInverse1D ()
			{
				// Request Parcel holding the interface token and, in the setters, the argument. It
				// comes from the Parcel pool, so it has to be recycled.
				Parcel parcel1 = Parcel.Obtain ();
				// Reply Parcel, which the remote side fills during Transact; nothing is read from
				// it before then.
				Parcel parcel2 = Parcel.Obtain ();
				// Starts false so that a reply int of 0 can leave it as is. When an exception is
				// thrown the method never reaches its return, so this initial value is not
				// observed then.
				bool result = false;
				try {
					// The interface token is written before anything else, which is the standard
					// Binder layout; the same token goes into every request in this class.
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// TransactionFlags.None makes this a synchronous call: the thread blocks until
					// the reply Parcel is filled. If Transact throws, the finally block still
					// recycles both Parcels and the exception reaches the caller.
					remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetInverse1D, parcel1, parcel2, TransactionFlags.None);
					// Consumes the reply header and rethrows any exception the remote side
					// reported, so the int below is only read after a call that completed without
					// error.
					parcel2.ReadException ();
					// The single int payload of the reply; the nonzero test turns it into the
					// boolean result.
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					// Recycling happens only after every read from the reply is finished. Using
					// either Parcel after Recycle would touch an object already returned to the
					// pool.
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				// Returned after the finally block; the value is a plain local copy, so it stays
				// valid once the Parcels are recycled.
				return result;
			}
			
			/// <summary>
			/// Sets a level on the remote side and reports the outcome as a boolean.
			/// </summary>
			public bool SE655_SetLinearSecurityLevel (int nLevel)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// nLevel is written unchanged as an int, after the token; no range check is
					// done here, so any bounds are left to the receiver.
					parcel1.WriteInt (nLevel);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetLinearSecurityLevel, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					// A reply of 0 yields false; for example a reply of 2 yields true.
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Unlike the boolean getters, this one returns the reply int unchanged, so a reply of
			/// 3 gives 3 with no mapping.
			/// </summary>
			public int SE655_GetLinearSecurityLevel ()
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				// Initial 0 exists only for definite assignment; an exception skips the return.
				int result = 0;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetLinearSecurityLevel, parcel1, parcel2, TransactionFlags.None);
					// Must come before ReadInt: the exception header sits ahead of the result in
					// the reply.
					parcel2.ReadException ();
					result = parcel2.ReadInt ();
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Returns nothing, yet still waits for the reply and checks it. Any failure the remote
			/// side reports through the reply header surfaces as an exception from this call.
			/// </summary>
			public void SE655_ResetModule ()
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// Nothing is written after the token, so the request carries no argument for
					// this transaction.
					remote.Transact (IBarcodeInterfaceStub.TransactionSE655_ResetModule, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
			}
			
			/// <summary>
			/// id is passed on unchanged as an int. The return value comes from the remote reply,
			/// with any nonzero value meaning true.
			/// </summary>
			public bool SE655_SetTransmitCodeID (int id)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (id);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE655_SetTransmitCodeID, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Getter matching SE655_SetTransmitCodeID by name; the reply int is returned as is
			/// rather than mapped to a boolean.
			/// </summary>
			public int SE655_GetTransmitCodeID ()
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				int result = 0;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionSE655_GetTransmitCodeID, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					// Read inside the try so the reply Parcel is still live; after the finally
					// block it has been recycled.
					result = parcel2.ReadInt ();
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// The bool argument travels as an int, 1 for true and 0 for false, because WriteInt is
			/// used rather than a boolean type.
			/// </summary>
			public bool SetClearPreviousData (bool clear)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// The conditional encoding means the receiver sees only 0 or 1 here, never any
					// other int.
					parcel1.WriteInt (clear ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionSetClearPreviousData, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Takes no argument, so the request holds only the interface token. The reply int is
			/// mapped to a boolean, nonzero meaning true.
			/// </summary>
			public bool GetClearPreviousData ()
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					remote.Transact (IBarcodeInterfaceStub.TransactionGetClearPreviousData, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// enable goes out as 1 or 0. The result is the remote side's reply, not an echo of
			/// enable, so false can come back even when enable was true.
			/// </summary>
			public bool EX25_SetAztecEAN128Emulation (bool enable)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (enable ? 1 : 0);
					// Each method has its own transaction code constant; sending another code
					// would make the receiver treat this int as the argument of a different
					// setting.
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetAztecEAN128Emulation, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Token first, then use as 1 or 0, then a reply int where nonzero reads as true.
			/// </summary>
			public bool EX25_SetAztecRuneUse (bool use)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (use ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetAztecRuneUse, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Boolean setter with the same request layout as the other boolean setters in this
			/// class; only the transaction code differs.
			/// </summary>
			public bool EX25_SetAztecStructuredAppend (bool use)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (use ? 1 : 0);
					// With the synchronous flag, the remote side has finished handling this
					// request before ReadException runs.
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetAztecStructuredAppend, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// use is sent as 1 or 0 under its own transaction code; the nonzero test on the reply
			/// decides the return value.
			/// </summary>
			public bool EX25_SetAztecStructuredAppendHeaderTransmission (bool use)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (use ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetAztecStructuredAppendHeaderTransmission, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Boolean setter; an exception from the remote side propagates to the caller instead
			/// of producing a false return.
			/// </summary>
			public bool EX25_SetBPOCheckDigitTransmission (bool use)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (use ? 1 : 0);
					// If the remote process is gone, Transact throws here and the result stays
					// unreturned; only the Parcels are cleaned up.
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetBPOCheckDigitTransmission, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// start_stop_transmission is an int, not a bool, so it is written as is; values other
			/// than 0 and 1 reach the receiver unchanged.
			/// </summary>
			public bool EX25_SetCodabarStartStopTransmission (int start_stop_transmission)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (start_stop_transmission);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetCodabarStartStopTransmission, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					// A nonzero reply gives true; the argument value plays no part in the return.
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Boolean setter; true becomes 1 and false becomes 0 in the request.
			/// </summary>
			public bool EX25_SetCodabarCheckDigitVerification (bool use)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (use ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetCodabarCheckDigitVerification, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Boolean setter. The reply int is read inside the try, since the reply Parcel is
			/// recycled in the finally block.
			/// </summary>
			public bool EX25_SetCodabarCheckDigitTransmission (bool use)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (use ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetCodabarCheckDigitTransmission, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Boolean setter; the request holds the token followed by a single int of 1 or 0.
			/// </summary>
			public bool EX25_SetCodabarCLSI_LibrarySystem (bool use)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (use ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetCodabarCLSI_LibrarySystem, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// concatenation is forwarded as a raw int with no validation here.
			/// </summary>
			public bool EX25_SetCodabarConcatenation (int concatenation)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (concatenation);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetCodabarConcatenation, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// concatenation_mode is forwarded as a raw int; the method returns true when the reply
			/// int is nonzero.
			/// </summary>
			public bool EX25_SetCodabarConcatenationMode (int concatenation_mode)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (concatenation_mode);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetCodabarConcatenationMode, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Boolean setter; the reply header is checked for a remote exception before the result
			/// int is read.
			/// </summary>
			public bool EX25_SetCode11CheckDigitTransmission (bool use)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (use ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetCode11CheckDigitTransmission, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// reading_range is written as an int with no bounds check here; which values count as
			/// valid is decided by the receiver.
			/// </summary>
			public bool EX25_SetCode39ReadingRange (int reading_range)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (reading_range);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetCode39ReadingRange, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// reading_tolerance is sent unchanged as an int, and the reply int becomes the boolean
			/// result.
			/// </summary>
			public bool EX25_SetCode39ReadingTolerance (int reading_tolerance)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (reading_tolerance);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetCode39ReadingTolerance, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Boolean setter; use travels as 1 or 0 and the method blocks until the reply arrives.
			/// </summary>
			public bool EX25_SetCode39StartStopTransmission (bool use)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (use ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetCode39StartStopTransmission, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Boolean setter; a reply of 0 gives false and any other reply gives true.
			/// </summary>
			public bool EX25_SetCode39UnconventionalCode (bool use)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (use ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetCode39UnconventionalCode, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Boolean setter; the request layout is the token followed by one int.
			/// </summary>
			public bool EX25_SetCode39FullASCIIConversion (bool use)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (use ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetCode39FullASCIIConversion, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Named like a check-digit switch but takes an int, so it is written as is; e.g. 2 is
			/// sent as 2, not collapsed to 1.
			/// </summary>
			public bool EX25_SetCode39CheckDigitVerification (int value)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// Written with WriteInt, same as the boolean setters, so the receiver reads an
					// int at the same position after the token.
					parcel1.WriteInt (value);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetCode39CheckDigitVerification, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Boolean setter; 1 or 0 goes out, and a nonzero reply comes back as true.
			/// </summary>
			public bool EX25_SetCode39CheckDigitTransmission (bool use)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (use ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetCode39CheckDigitTransmission, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// value is sent unchanged as an int under its own transaction code.
			/// </summary>
			public bool EX25_SetCode39AcceptedStartCharacter (int value)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (value);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetCode39AcceptedStartCharacter, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// output_mode is passed through as a raw int; the result is the reply mapped to a
			/// boolean.
			/// </summary>
			public bool EX25_SetCode93OutputMode (int output_mode)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (output_mode);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetCode93OutputMode, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Boolean setter; both Parcels are recycled even when Transact or ReadException
			/// throws.
			/// </summary>
			public bool EX25_SetCode128CheckDigitVerification (bool use)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (use ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetCode128CheckDigitVerification, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Boolean setter; the return value reflects only the reply int, not whether use was
			/// true.
			/// </summary>
			public bool EX25_SetGS1_128UnconventionalCode (bool use)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (use ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetGS1_128UnconventionalCode, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// identifier is written as an int after the token; nonzero in the reply means true.
			/// </summary>
			public bool EX25_SetGS1_128Identifier (int identifier)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (identifier);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetGS1_128Identifier, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Boolean setter sending use as 1 or 0.
			/// </summary>
			public bool EX25_SetGS1_128GTIN_Processing (bool use)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (use ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetGS1_128GTIN_Processing, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// concatenation is forwarded unchanged as an int; there is no local check of its
			/// value.
			/// </summary>
			public bool EX25_SetISBT_Concatenation (int concatenation)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (concatenation);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetISBT_Concatenation, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// concatenation_transmission is written as is, so any int the caller gives reaches the
			/// receiver.
			/// </summary>
			public bool EX25_SetISBT_ConcatenationTransmission (int concatenation_transmission)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (concatenation_transmission);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetISBT_ConcatenationTransmission, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Only this method writes its argument with WriteByte instead of WriteInt, so the
			/// receiver has to read a byte at this position for the request to parse correctly.
			/// </summary>
			public bool EX25_SetCode128_GS1_128_ISBT_FNC1SeparatorCharacter (sbyte separator_character)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// The sbyte is written as it stands; negative values such as -1 are passed
					// through, not rejected.
					parcel1.WriteByte (separator_character);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetCode128_GS1_128_ISBT_FNC1SeparatorCharacter, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					// The reply is still an int even though the argument was a byte.
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// reading_range is written as an int, as in the Code39 reading range setter, but under
			/// a different transaction code.
			/// </summary>
			public bool EX25_SetCode128_GS1_128_ISBT_ReadingRange (int reading_range)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (reading_range);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetCode128_GS1_128_ISBT_ReadingRange, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// reading_tolerance is forwarded unchanged; the boolean result comes from the nonzero
			/// test on the reply.
			/// </summary>
			public bool EX25_SetCode128_GS1_128_ISBT_ReadingTolerance (int reading_tolerance)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (reading_tolerance);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetCode128_GS1_128_ISBT_ReadingTolerance, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// output_mode is sent as a raw int; any value outside what the receiver accepts is
			/// left for the receiver to handle.
			/// </summary>
			public bool EX25_SetCode128_GS1_128_ISBT_OutputMode (int output_mode)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (output_mode);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetCode128_GS1_128_ISBT_OutputMode, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Boolean setter; use is encoded as 1 or 0 in the request.
			/// </summary>
			public bool EX25_SetDataMatrixMirroredLabelsActivation (bool use)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (use ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetDataMatrixMirroredLabelsActivation, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Boolean setter; ReadException runs first, so a remote error throws instead of
			/// returning false.
			/// </summary>
			public bool EX25_SetDataMatrixStructuredAppend (bool use)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (use ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetDataMatrixStructuredAppend, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Boolean setter sharing the request layout of the Aztec header transmission setter,
			/// with its own transaction code.
			/// </summary>
			public bool EX25_SetDataMatrixStructuredAppendHeaderTransmission (bool use)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (use ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetDataMatrixStructuredAppendHeaderTransmission, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Boolean setter; 1 or 0 goes out and the reply int is mapped back to a boolean.
			/// </summary>
			public bool EX25_SetUPCA_CheckDigitTransmission (bool use)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (use ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetUPCA_CheckDigitTransmission, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Boolean setter; the call is synchronous and returns once the reply is read.
			/// </summary>
			public bool EX25_SetUPCA_NumberSystemTransmission (bool use)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (use ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetUPCA_NumberSystemTransmission, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
			/// <summary>
			/// Boolean setter; as in every method here, the reply is recycled first and the request
			/// second, after the result has been read.
			/// </summary>
			public bool EX25_SetUPCA_TransmittedToEAN13 (bool use)
			{
				Parcel parcel1 = Parcel.Obtain ();
				Parcel parcel2 = Parcel.Obtain ();
				bool result = false;
				try {
					parcel1.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					parcel1.WriteInt (use ? 1 : 0);
					remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetUPCA_TransmittedToEAN13, parcel1, parcel2, TransactionFlags.None);
					parcel2.ReadException ();
					if (parcel2.ReadInt () != 0)
						result = true; 
				} finally {
					parcel2.Recycle ();
					parcel1.Recycle ();
				} 
				return result;
			}
			
		}
	}
}
