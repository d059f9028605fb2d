/*
 * Marshals calls on the IBarcodeInterface contract across a Binder to another process and
 * unmarshals the answers. Every method follows one pattern. It obtains a request and a reply
 * Parcel and writes the interface token from descriptor. It appends at most one int argument, then
 * calls remote.Transact with the method's own transaction code and flags 0, so the call blocks
 * until the other side replies. It rethrows any exception the remote reported and reads one int as
 * the result. The only shared state is descriptor and remote, which no method changes, so calls
 * need no particular order.
 */
using System;
using Android.Content;
using Android.OS;

namespace App.Torrador.Barcodetray
{
	/// <summary>
	/// Barcode interface for TORRADOR's Cark Tray barcode
	/// </summary>

	public abstract partial class IBarcodeInterfaceStub : Binder, IBarcodeInterface
	{
		public partial class Proxy : Java.Lang.Object, IBarcodeInterface
		{
			/// <summary>
			/// Asks the remote side for a flag and turns its single int reply into a bool. No
			/// argument follows the interface token, so the request parcel holds only that header.
			/// </summary>
			public bool N4313_GetUPCAAddendaSeparator()
			{
			    // Parcels come from a shared pool through Obtain. Each one taken here is handed
			    // back by Recycle in the finally block, so none is lost when Transact or
			    // ReadException throws.
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    // The default false is reached only if the try block ends without assigning. An
			    // exception inside the try block leaves the method after the finally block runs,
			    // before the return, so callers get either a value read from the reply or an
			    // exception.
			    bool result = false;
			    try {
			        // The token is written before anything else, because the Binder convention is
			        // that the receiver checks it first. A receiver expecting a different
			        // descriptor will not accept the call.
			        data.WriteInterfaceToken(descriptor);
			        // Flags 0 makes this a two-way call: the calling thread waits until the remote
			        // has filled reply. The transaction code is all that tells the receiver which
			        // operation to run, so each method must pass its own constant.
			        remote.Transact(TransactionN4313_GetUPCAAddendaSeparator, data, reply, 0);
			        // ReadException consumes the exception header at the start of reply and throws
			        // here if the remote reported a failure. It must run before ReadInt; otherwise
			        // that header would be read as the result.
			        reply.ReadException();
			        // Any nonzero int counts as true. For example, a reply of 1 or -1 gives true,
			        // and only 0 gives false.
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        // Both parcels go back to the pool on every path, success or exception. They
			        // must not be used after this, which is why the reply value is copied into
			        // result inside the try block.
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;
			}

			/// <summary>
			/// An int getter returns the reply int unchanged, with no range check on this side.
			/// Whatever value the remote wrote is exactly what the caller receives.
			/// </summary>
			public int N4313_GetUPCARedundancy()
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    int result = 0;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionN4313_GetUPCARedundancy, data, reply, 0);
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
			/// This is the same int round trip as the other getters, selected by its own
			/// transaction code. The meaning of the returned number is set by the remote side, not
			/// by anything here.
			/// </summary>
			public int N4313_GetUPCA_EAN13withExtendedCouponCode()
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    int result = 0;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionN4313_GetUPCA_EAN13withExtendedCouponCode, data, reply, 0);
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
			/// Returns the raw int the remote writes for this setting. No argument is sent, so the
			/// request carries only the interface token.
			/// </summary>
			public int N4313_GetUPCA_Code128CouponCodeOutput()
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    int result = 0;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionN4313_GetUPCA_Code128CouponCodeOutput, data, reply, 0);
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
			/// The Number System 4 and Number System 5 getters differ only in their transaction
			/// code. Because both replies have the same shape, swapping the constants would
			/// silently return the other setting without any error.
			/// </summary>
			public int N4313_GetUPCA_NumberSystem4AddendaRequired()
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    int result = 0;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionN4313_GetUPCA_NumberSystem4AddendaRequired, data, reply, 0);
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
			/// Same shape as the Number System 4 getter: token only, one int back, no local
			/// caching. Every call is a fresh blocking transaction.
			/// </summary>
			public int N4313_GetUPCA_NumberSystem5AddendaRequired()
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    int result = 0;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionN4313_GetUPCA_NumberSystem5AddendaRequired, data, reply, 0);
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
			/// The first UPC-E0 setter flattens its bool argument to 1 or 0 after the token. It
			/// reads the remote's int answer back as a success flag, where nonzero means true.
			/// </summary>
			public bool N4313_SetUPCE0Expand(bool bUse)
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        // Booleans travel as ints in this protocol: true is written as 1 and false as
			        // 0. The receiver has to read an int at this position, or the remaining data
			        // would be misaligned.
			        data.WriteInt(bUse ? 1 : 0);
			        remote.Transact(TransactionN4313_SetUPCE0Expand, data, reply, 0);
			        reply.ReadException();
			        // The returned bool is the remote's answer, not an echo of bUse. A call with
			        // bUse true still returns false if the remote writes 0.
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;
			}

			/// <summary>
			/// The request layout matches the other UPC-E0 setters: token, then 1 or 0. Only
			/// TransactionN4313_SetUPCE0NumberSystem picks which setting the remote changes.
			/// </summary>
			public bool N4313_SetUPCE0NumberSystem(bool bUse)
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        data.WriteInt(bUse ? 1 : 0);
			        remote.Transact(TransactionN4313_SetUPCE0NumberSystem, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;
			}

			/// <summary>
			/// Sends the check-digit flag as 1 or 0 and returns true only when the reply int is
			/// nonzero. An exception from the remote surfaces through ReadException instead of a
			/// false result.
			/// </summary>
			public bool N4313_SetUPCE0CheckDigit(bool bUse)
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        data.WriteInt(bUse ? 1 : 0);
			        remote.Transact(TransactionN4313_SetUPCE0CheckDigit, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;
			}

			/// <summary>
			/// Same one-int request as its neighbours. Passing false writes 0, so the remote
			/// receives an explicit off value rather than an empty parcel.
			/// </summary>
			public bool N4313_SetUPCE0LeadingZero(bool bUse)
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        data.WriteInt(bUse ? 1 : 0);
			        remote.Transact(TransactionN4313_SetUPCE0LeadingZero, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;
			}

			/// <summary>
			/// The 2-digit and 5-digit addenda setters build identical parcels. Only the
			/// transaction code tells the remote which addenda option to change.
			/// </summary>
			public bool N4313_SetUPCE0_2DigitAddenda(bool bUse)
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        data.WriteInt(bUse ? 1 : 0);
			        remote.Transact(TransactionN4313_SetUPCE0_2DigitAddenda, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;
			}

			/// <summary>
			/// The 5-digit counterpart of N4313_SetUPCE0_2DigitAddenda. The layout is token, then 1
			/// or 0, with one int read back as the result.
			/// </summary>
			public bool N4313_SetUPCE0_5DigitAddenda(bool bUse)
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        data.WriteInt(bUse ? 1 : 0);
			        remote.Transact(TransactionN4313_SetUPCE0_5DigitAddenda, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;
			}

			/// <summary>
			/// Encodes bUse as 1 or 0 and reads the remote's nonzero-or-zero answer as the returned
			/// bool. Nothing is stored on this side.
			/// </summary>
			public bool N4313_SetUPCE0AddendaRequired(bool bUse)
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        data.WriteInt(bUse ? 1 : 0);
			        remote.Transact(TransactionN4313_SetUPCE0AddendaRequired, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;
			}

			/// <summary>
			/// The separator setter follows the same flag protocol. Its value can be read back
			/// through N4313_GetUPCE0AddendaSeparator, which uses a separate transaction.
			/// </summary>
			public bool N4313_SetUPCE0AddendaSeparator(bool bUse)
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        data.WriteInt(bUse ? 1 : 0);
			        remote.Transact(TransactionN4313_SetUPCE0AddendaSeparator, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;
			}

			/// <summary>
			/// Unlike the neighbouring flag setters, this one forwards an int unchanged. Any value,
			/// including zero or a negative number, is written as is, because this side does no
			/// range check.
			/// </summary>
			public bool N4313_SetUPCE0Redundancy(int nRedundancy)
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        // Written directly after the token, so the int occupies the same slot the flag
			        // setters use for their 1 or 0.
			        data.WriteInt(nRedundancy);
			        remote.Transact(TransactionN4313_SetUPCE0Redundancy, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;
			}

			/// <summary>
			/// Reads back the setting that N4313_SetUPCE0Expand writes, through its own transaction
			/// code. The proxy keeps no local copy, so each read is a blocking call to the remote.
			/// </summary>
			public bool N4313_GetUPCE0Expand()
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionN4313_GetUPCE0Expand, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;
			}


			/// <summary>
			/// A bool getter: token only in the request, and a reply int of 0 maps to false while
			/// anything else maps to true.
			/// </summary>
			public bool N4313_GetUPCE0NumberSystem()
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionN4313_GetUPCE0NumberSystem, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;
			}

			/// <summary>
			/// The check-digit getter uses the same round trip. A remote exception is rethrown by
			/// ReadException before any int is read.
			/// </summary>
			public bool N4313_GetUPCE0CheckDigit()
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionN4313_GetUPCE0CheckDigit, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;
			}

			/// <summary>
			/// Returns whether the remote reports the leading-zero option as on. A reply of 1 gives
			/// true, and 0 gives false.
			/// </summary>
			public bool N4313_GetUPCE0LeadingZero()
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionN4313_GetUPCE0LeadingZero, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;
			}

			/// <summary>
			/// The 2-digit and 5-digit addenda getters send identical token-only requests and
			/// differ only by transaction code.
			/// </summary>
			public bool N4313_GetUPCE0_2DigitAddenda()
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionN4313_GetUPCE0_2DigitAddenda, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;
			}

			public bool N4313_GetUPCE0_5DigitAddenda()
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionN4313_GetUPCE0_5DigitAddenda, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;
			}

			/// <summary>
			/// Reads the addenda-required flag. As with every bool getter here, the result reflects
			/// the remote's current answer rather than any earlier setter call made through this
			/// proxy.
			/// </summary>
			public bool N4313_GetUPCE0AddendaRequired()
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionN4313_GetUPCE0AddendaRequired, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;
			}

			public bool N4313_GetUPCE0AddendaSeparator()
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionN4313_GetUPCE0AddendaSeparator, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;
			}

			/// <summary>
			/// The int counterpart of N4313_SetUPCE0Redundancy. It sends only the token and returns
			/// the reply int as is, so a value set as 3 comes back as 3 if the remote stores it
			/// unchanged.
			/// </summary>
			public int N4313_GetUPCE0Redundancy()
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    int result = 0;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionN4313_GetUPCE0Redundancy, data, reply, 0);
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
			/// Sends the format as a plain int after the token; for example, format 1 is written as
			/// 1. The call returns true only when the remote replies with a nonzero int.
			/// </summary>
			public bool SE655_SetBooklandISBNFormat(int format)
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        data.WriteInt(format);
			        remote.Transact(TransactionSE655_SetBooklandISBNFormat, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;			
			}

			/// <summary>
			/// Returns the stored format as the raw reply int, with no translation between the
			/// numbers sent by the setter and the ones read here.
			/// </summary>
			public int SE655_GetBooklandISBNFormat()
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    int result = 0;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionSE655_GetBooklandISBNFormat, data, reply, 0);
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
			/// The Length1 and Length2 setters are separate transactions with the same shape, each
			/// carrying one int that is forwarded without checks.
			/// </summary>
			public bool SE655_SetCodabarLength1(int nLength)
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        data.WriteInt(nLength);
			        remote.Transact(TransactionSE655_SetCodabarLength1, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;			
			}

			/// <summary>
			/// Same request as SE655_SetCodabarLength1, with the second length in the argument
			/// slot. The transaction code alone selects which length the remote updates.
			/// </summary>
			public bool SE655_SetCodabarLength2(int nLength)
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        data.WriteInt(nLength);
			        remote.Transact(TransactionSE655_SetCodabarLength2, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;			
			}

			/// <summary>
			/// A flag setter: true becomes 1 and false becomes 0 after the token, and a nonzero
			/// reply int means the remote reported success.
			/// </summary>
			public bool SE655_SetCodabarCLSIEditing(bool bUse)
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        data.WriteInt(bUse ? 1 : 0);
			        remote.Transact(TransactionSE655_SetCodabarCLSIEditing, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;			
			}


			/// <summary>
			/// Same encoding as SE655_SetCodabarCLSIEditing, under its own transaction code.
			/// </summary>
			public bool SE655_SetCodabarNOTISEditing(bool bUse)
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        data.WriteInt(bUse ? 1 : 0);
			        remote.Transact(TransactionSE655_SetCodabarNOTISEditing, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;			
			}

			/// <summary>
			/// The case selector is an int rather than a bool, so more than two values can be
			/// passed. SE655_GetCodabarUpperOrLowerCaseStartStopCharactersDetection returns it as
			/// an int as well.
			/// </summary>
			public bool SE655_SetCodabarUpperOrLowerCaseStartStopCharactersDetection(int nCase) 
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        data.WriteInt(nCase);
			        remote.Transact(TransactionSE655_SetCodabarUpperOrLowerCaseStartStopCharactersDetection, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;			
			}

			/// <summary>
			/// Token-only request; the remote's int is returned unchanged as the first Codabar
			/// length.
			/// </summary>
			public int SE655_GetCodabarLength1()
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    int result = 0;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionSE655_GetCodabarLength1, data, reply, 0);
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
			/// Mirrors SE655_GetCodabarLength1 and differs only in its transaction code.
			/// </summary>
			public int SE655_GetCodabarLength2()
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    int result = 0;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionSE655_GetCodabarLength2, data, reply, 0);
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
			/// Reads the CLSI editing flag back as a bool, where any nonzero reply int gives true.
			/// </summary>
			public bool SE655_GetCodabarCLSIEditing()
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionSE655_GetCodabarCLSIEditing, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;
			}


			/// <summary>
			/// Same round trip as SE655_GetCodabarCLSIEditing, selected by its own transaction
			/// code.
			/// </summary>
			public bool SE655_GetCodabarNOTISEditing()
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionSE655_GetCodabarNOTISEditing, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;
			}

			/// <summary>
			/// Returns the raw selector int rather than a bool, matching the int parameter of the
			/// corresponding setter.
			/// </summary>
			public int SE655_GetCodabarUpperOrLowerCaseStartStopCharactersDetection()
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    int result = 0;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionSE655_GetCodabarUpperOrLowerCaseStartStopCharactersDetection, data, reply, 0);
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
			/// Sends one int length after the token and reports the remote's answer as a bool,
			/// where nonzero means true.
			/// </summary>
			public bool SE655_SetCode11Length1(int nLength) 
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        data.WriteInt(nLength);
			        remote.Transact(TransactionSE655_SetCode11Length1, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;			
			}

			/// <summary>
			/// The second Code 11 length, sent in the same single-int slot. Swapping the Length1
			/// and Length2 codes would set the wrong bound without any error.
			/// </summary>
			public bool SE655_SetCode11Length2(int nLength) 
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        data.WriteInt(nLength);
			        remote.Transact(TransactionSE655_SetCode11Length2, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;			
			}

			/// <summary>
			/// The verification mode is an int passed through unchanged, so values other than 0 and
			/// 1 reach the remote as written.
			/// </summary>
			public bool SE655_SetCode11CheckDigitVerification(int nVerification) 
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        data.WriteInt(nVerification);
			        remote.Transact(TransactionSE655_SetCode11CheckDigitVerification, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;			
			}

			/// <summary>
			/// The parameter is named bTranslate but is encoded like the other flags, with true
			/// sent as 1 and false as 0.
			/// </summary>
			public bool SE655_SetCode11TransmitCheckDigit(bool bTranslate) 
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        data.WriteInt(bTranslate ? 1 : 0);
			        remote.Transact(TransactionSE655_SetCode11TransmitCheckDigit, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;			
			}

			/// <summary>
			/// Token-only request; the first Code 11 length comes back as the raw reply int.
			/// </summary>
			public int  SE655_GetCode11Length1() 
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    int result = 0;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionSE655_GetCode11Length1, data, reply, 0);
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
			/// Same as SE655_GetCode11Length1 for the second length.
			/// </summary>
			public int  SE655_GetCode11Length2() 
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    int result = 0;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionSE655_GetCode11Length2, data, reply, 0);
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
			/// Returns the verification mode as an int, matching what
			/// SE655_SetCode11CheckDigitVerification sends.
			/// </summary>
			public int  SE655_GetCode11CheckDigitVerification() 
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    int result = 0;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionSE655_GetCode11CheckDigitVerification, data, reply, 0);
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
			/// Reads the transmit-check-digit flag. A reply of 0 gives false, and any other value
			/// gives true.
			/// </summary>
			public bool SE655_GetCode11TransmitCheckDigit() 
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionSE655_GetCode11TransmitCheckDigit, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;
			}

			/// <summary>
			/// Forwards the first Code 128 length as an int and returns the remote's success answer
			/// as a bool.
			/// </summary>
			public bool SE655_SetCode128Length1(int nLength) 
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        data.WriteInt(nLength);
			        remote.Transact(TransactionSE655_SetCode128Length1, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;			
			}

			/// <summary>
			/// The second Code 128 length uses the same layout, with its own transaction code.
			/// </summary>
			public bool SE655_SetCode128Length2(int nLength) 
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    bool result = false;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        data.WriteInt(nLength);
			        remote.Transact(TransactionSE655_SetCode128Length2, data, reply, 0);
			        reply.ReadException();
			        result = 0!=reply.ReadInt();
			    }
			    finally {
			        reply.Recycle();
			        data.Recycle();
			    }
			    return result;			
			}

			/// <summary>
			/// Returns the first Code 128 length exactly as the remote writes it.
			/// </summary>
			public int  SE655_GetCode128Length1() 
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    int result = 0;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionSE655_GetCode128Length1, data, reply, 0);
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
			/// The counterpart for the second length, with the same single blocking round trip and
			/// both parcels recycled in finally.
			/// </summary>
			public int  SE655_GetCode128Length2() 
			{
			    Android.OS.Parcel data = Android.OS.Parcel.Obtain();
			    Android.OS.Parcel reply = Android.OS.Parcel.Obtain();
			    int result = 0;
			    try {
			        data.WriteInterfaceToken(descriptor);
			        remote.Transact(TransactionSE655_GetCode128Length2, data, reply, 0);
			        reply.ReadException();
			        result = reply.ReadInt();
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
