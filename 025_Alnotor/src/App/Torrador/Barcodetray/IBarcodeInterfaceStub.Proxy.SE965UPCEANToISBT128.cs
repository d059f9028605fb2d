/*
 * Client-side Binder calls that forward setting and query requests through the proxy's remote
 * binder, one synchronous transaction per method. Each method obtains a request Parcel and a reply
 * Parcel and writes the stub's descriptor token; setters then add a single int argument. It sends
 * both parcels with a transaction code taken from the enclosing stub. After the call it lets the
 * reply raise any remote exception, decodes one int from the reply and recycles both parcels in a
 * finally block. Setters and boolean getters turn that int into a bool by testing it against zero,
 * while int getters return it unchanged. The methods share no state besides the remote binder and
 * the stub's constants, and none of them needs another to be called first.
 */
namespace App.Torrador.Barcodetray {
    public abstract partial class IBarcodeInterfaceStub : global::Android.OS.Binder, global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable, global::App.Torrador.Barcodetray.IBarcodeInterface {
        public partial class Proxy : global::Java.Lang.Object, global::App.Torrador.Barcodetray.IBarcodeInterface, global::Android.OS.IInterface, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
            /// <summary>
            /// Sends the UPC-A check digit flag and returns the reply as a bool. The steps below
            /// are the pattern every method in this file follows, with getters skipping the
            /// argument write; later comments note only where a method differs.
            /// </summary>
            public bool SE965_SetUPCEANTransmitUPCACheckDigit (bool bTranslate)
            {
                // Obtain hands out a pooled Parcel rather than allocating a new one per call,
                // which is why both parcels must be handed back with Recycle once the call ends.
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                // The reply parcel starts empty and is filled by Transact, so it is read only
                // after the call returns.
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                // This default is only a placeholder: if Transact or ReadException throws, the
                // exception leaves the method through the finally block and no value is returned
                // at all.
                bool local_result = default(bool);
                try {
                    // The descriptor token must be written before any argument, because a receiver
                    // that enforces the interface reads and checks it first; writing the argument
                    // ahead of it would shift every value the receiver reads.
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    // Parcels carry no field names, so the receiver must read values in the same
                    // order and type they are written here. A bool travels as an int: true becomes
                    // 1 and false becomes 0.
                    local_data.WriteInt (bTranslate ? 1 : 0);
                    // Flags value 0 makes this a two-way synchronous call: the calling thread
                    // blocks until the remote side has filled local_reply. The transaction code
                    // selects which operation the receiver runs, so each method must pass its own
                    // constant.
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANTransmitUPCACheckDigit, local_data, local_reply, 0);
                    // ReadException consumes the status header at the start of the reply and
                    // throws if it reports a remote exception; the result int follows that header,
                    // which is why it is read only after this step.
                    local_reply.ReadException ();
                    // Any nonzero int counts as true, not only 1: a reply of 2 yields true and a
                    // reply of 0 yields false.
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    // Recycling in finally returns both parcels to the pool whether the call
                    // succeeded or threw; neither parcel may be touched after this point, which is
                    // why the result was copied into local_result first.
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Same request and reply shape as the UPC-A setter above, differing only in the
            /// transaction code, so passing true writes 1 and any nonzero reply comes back as true.
            /// </summary>
            public bool SE965_SetUPCEANTransmitUPCECheckDigit (bool bTranslate)
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    local_data.WriteInt (bTranslate ? 1 : 0);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANTransmitUPCECheckDigit, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Sends the UPC-E1 check digit flag under its own transaction code; with the UPC-E
            /// code in its place the receiver would run that operation instead, since both requests
            /// carry the same token and a single int.
            /// </summary>
            public bool SE965_SetUPCEANTransmitUPCE1CheckDigit (bool bTranslate)
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    local_data.WriteInt (bTranslate ? 1 : 0);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANTransmitUPCE1CheckDigit, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Unlike the flag setters, the preamble is passed through as a raw int with no mapping
            /// or range check on this side, so a value such as 2 goes on the wire as 2 and even a
            /// negative value is sent unchanged.
            /// </summary>
            public bool SE965_SetUPCEANUPCAPreamble (int nPreamble)
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    // The int is written without conversion, whereas the bool setters first map
                    // their flag to 1 or 0.
                    local_data.WriteInt (nPreamble);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANUPCAPreamble, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    // Even with an int argument the result is a bool, made by testing the reply
                    // against zero.
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Writes the UPC-E preamble int unchanged after the token; the returned value is only
            /// the reply int tested against zero.
            /// </summary>
            public bool SE965_SetUPCEANUPCEPreamble (int nPreamble)
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    local_data.WriteInt (nPreamble);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANUPCEPreamble, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Only the transaction constant differs from the two preamble setters above, so an int
            /// such as 1 is written after the token exactly as they write it.
            /// </summary>
            public bool SE965_SetUPCEANUPCE1Preamble (int nPreamble)
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    local_data.WriteInt (nPreamble);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANUPCE1Preamble, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Sends the UPC-E to UPC-A conversion flag as 1 or 0. The parameter name differs from
            /// the check digit setters, but the wire form does not: one int after the token.
            /// </summary>
            public bool SE965_SetUPCEANConvertUPCEToA (bool bConvert)
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    local_data.WriteInt (bConvert ? 1 : 0);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANConvertUPCEToA, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// UPC-E1 version of the conversion flag above, sent under its own code; passing false
            /// writes 0 and the method still returns whatever the reply says, so a false argument
            /// can produce a true result.
            /// </summary>
            public bool SE965_SetUPCEANConvertUPCE1ToA (bool bConvert)
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    local_data.WriteInt (bConvert ? 1 : 0);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANConvertUPCE1ToA, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Sends the EAN-8 zero extend flag; as with the other flag setters, the bool result
            /// reflects only the reply int, so a reply of 0 gives false even when the call
            /// completed without an exception.
            /// </summary>
            public bool SE965_SetUPCEANEAN8ZeroExtend (bool bExtend)
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    local_data.WriteInt (bExtend ? 1 : 0);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANEAN8ZeroExtend, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// The security level goes across as the caller's int without clamping; this method
            /// returns only a bool, so the level itself can be read only through the security level
            /// getter further down.
            /// </summary>
            public bool SE965_SetUPCEANSecurityLevel (int nSecurityLevel)
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    local_data.WriteInt (nSecurityLevel);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANSecurityLevel, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Sends the coupon extended code flag as 1 or 0 under its own transaction code.
            /// </summary>
            public bool SE965_SetUPCEANUCCCouponExtendedCode (bool bEnable)
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    local_data.WriteInt (bEnable ? 1 : 0);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANUCCCouponExtendedCode, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// The coupon report choice is an int rather than a flag, so values other than 0 and 1
            /// are sent as given; for example, 2 is written as 2.
            /// </summary>
            public bool SE965_SetUPCEANCouponReport (int nReport)
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    local_data.WriteInt (nReport);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANCouponReport, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Sends the ISSN EAN flag; this is the last UPC/EAN setter before the matching
            /// getters, which use transaction codes of their own.
            /// </summary>
            public bool SE965_SetUPCEANISSNEAN (bool bEnable)
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    local_data.WriteInt (bEnable ? 1 : 0);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetUPCEANISSNEAN, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// First getter: it writes only the descriptor token, so the request carries no
            /// arguments, and it returns the reply int untouched. A reply of 2 is returned as 2,
            /// and a negative reply is passed through as well.
            /// </summary>
            public int SE965_GetUPCEANDecodeSupplementals ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                int local_result = default(int);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    // With no argument written, the request is the token alone; the reply has the
                    // same shape as for setters, a status header followed by one int.
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANDecodeSupplementals, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    // No zero test here: the int read from the reply is the result itself.
                    local_result = local_reply.ReadInt ();
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Returns the supplementals redundancy as the raw int read after the exception check;
            /// no fallback value is substituted, so the caller sees exactly what the reply holds.
            /// </summary>
            public int SE965_GetUPCEANDecodeSupplementalsRedundancy ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                int local_result = default(int);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANDecodeSupplementalsRedundancy, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt ();
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Returns the AIM ID format choice as the raw reply int; nothing here maps the number
            /// to a named value, so the caller must interpret it.
            /// </summary>
            public int SE965_GetUPCEANSupplementalAIMIDformat ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                int local_result = default(int);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANSupplementalAIMIDformat, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt ();
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Boolean getters read the same one-int reply as the int getters but test it against
            /// zero, so a reply of 1 or 5 gives true and 0 gives false.
            /// </summary>
            public bool SE965_GetUPCEANTransmitUPCACheckDigit ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANTransmitUPCACheckDigit, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// UPC-E check digit query; same token-only request and nonzero test as the UPC-A query
            /// above, under its own code.
            /// </summary>
            public bool SE965_GetUPCEANTransmitUPCECheckDigit ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANTransmitUPCECheckDigit, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// UPC-E1 check digit query; if the remote side reports an exception, ReadException
            /// raises it here, and the finally block still recycles both parcels before it
            /// propagates.
            /// </summary>
            public bool SE965_GetUPCEANTransmitUPCE1CheckDigit ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANTransmitUPCE1CheckDigit, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Returns the UPC-A preamble as a plain int, unlike the check digit queries that fold
            /// the reply into a bool; the value goes back to the caller unchanged.
            /// </summary>
            public int SE965_GetUPCEANUPCAPreamble ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                int local_result = default(int);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANUPCAPreamble, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt ();
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// UPC-E preamble query; it is identical to the UPC-A one except for the transaction
            /// constant, so a reply of 1 returns 1.
            /// </summary>
            public int SE965_GetUPCEANUPCEPreamble ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                int local_result = default(int);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANUPCEPreamble, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt ();
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// UPC-E1 preamble query, the last of the three preamble getters; as with the others,
            /// the int result is not range checked here.
            /// </summary>
            public int SE965_GetUPCEANUPCE1Preamble ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                int local_result = default(int);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANUPCE1Preamble, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt ();
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Reads the UPC-E to UPC-A conversion flag back; the reply int is folded to a bool, so
            /// any nonzero value means true.
            /// </summary>
            public bool SE965_GetUPCEANConvertUPCEToA ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANConvertUPCEToA, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// UPC-E1 conversion flag query; the result is assigned only after ReadException
            /// returns, so a reported remote exception never surfaces as a false result.
            /// </summary>
            public bool SE965_GetUPCEANConvertUPCE1ToA ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANConvertUPCE1ToA, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// EAN-8 zero extend query; the request is the token alone and the reply int is tested
            /// against zero.
            /// </summary>
            public bool SE965_GetUPCEANEAN8ZeroExtend ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANEAN8ZeroExtend, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Returns the security level as the raw reply int, giving the caller the number that
            /// the setter's bool result cannot carry.
            /// </summary>
            public int SE965_GetUPCEANSecurityLevel ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                int local_result = default(int);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANSecurityLevel, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt ();
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Coupon extended code query, returning true for any nonzero reply.
            /// </summary>
            public bool SE965_GetUPCEANUCCCouponExtendedCode ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANUCCCouponExtendedCode, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Returns the coupon report choice as an int, so a multi-valued setting keeps its
            /// exact value instead of being folded to true or false.
            /// </summary>
            public int SE965_GetUPCEANCouponReport ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                int local_result = default(int);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANCouponReport, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt ();
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// ISSN EAN query, where any nonzero reply means true; this closes the UPC/EAN group of
            /// methods.
            /// </summary>
            public bool SE965_GetUPCEANISSNEAN ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetUPCEANISSNEAN, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Sends the GS1 DataBar conversion flag as 1 or 0 under a transaction code separate
            /// from every UPC/EAN method above.
            /// </summary>
            public bool SE965_SetGS1DatabarConvertToUPCEAN (bool bConvert)
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    local_data.WriteInt (bConvert ? 1 : 0);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetGS1DatabarConvertToUPCEAN, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Reads the GS1 DataBar conversion flag back with a token-only request and folds the
            /// reply int to a bool.
            /// </summary>
            public bool SE965_GetGS1DatabarConvertToUPCEAN ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetGS1DatabarConvertToUPCEAN, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Sends the first Interleaved 2 of 5 length as a raw int. Nothing on this side ties it
            /// to the second length, so the pair can be sent in either order and with either value
            /// larger.
            /// </summary>
            public bool SE965_SetInterleaved2of5Length1 (int nLength)
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    // The length is written directly, so a value of 0 is sent as 0.
                    local_data.WriteInt (nLength);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetInterleaved2of5Length1, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Sends the second length under its own code; for example, calling Length1 with 4 and
            /// then Length2 with 10 makes two separate round trips, each returning its own bool.
            /// </summary>
            public bool SE965_SetInterleaved2of5Length2 (int nLength)
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    local_data.WriteInt (nLength);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetInterleaved2of5Length2, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Check digit verification is an int rather than a flag, so the caller's chosen mode
            /// number is written after the token as is.
            /// </summary>
            public bool SE965_SetInterleaved2of5CheckDigitVerification (int nVerification)
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    local_data.WriteInt (nVerification);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetInterleaved2of5CheckDigitVerification, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Sends the Interleaved 2 of 5 transmit check digit flag as 1 or 0; the parameter
            /// keeps the same name as in the UPC/EAN transmit setters.
            /// </summary>
            public bool SE965_SetInterleaved2of5TransmitCheckDigit (bool bTranslate)
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    local_data.WriteInt (bTranslate ? 1 : 0);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetInterleaved2of5TransmitCheckDigit, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Sends the Interleaved 2 of 5 to EAN-13 conversion flag as 1 or 0 and returns the
            /// reply tested against zero.
            /// </summary>
            public bool SE965_SetInterleaved2of5ConvertI2of5ToEAN13 (bool bConvert)
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    local_data.WriteInt (bConvert ? 1 : 0);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetInterleaved2of5ConvertI2of5ToEAN13, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Returns the first length as the raw reply int; a reply of 0 comes back as 0 and is
            /// not treated as a failure.
            /// </summary>
            public int SE965_GetInterleaved2of5Length1 ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                int local_result = default(int);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetInterleaved2of5Length1, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt ();
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Returns the second length the same way; the two length getters are independent
            /// calls, so reading both costs two transactions.
            /// </summary>
            public int SE965_GetInterleaved2of5Length2 ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                int local_result = default(int);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetInterleaved2of5Length2, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt ();
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Returns the verification mode as an int, the same type the verification setter above
            /// sends.
            /// </summary>
            public int SE965_GetInterleaved2of5CheckDigitVerification ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                int local_result = default(int);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetInterleaved2of5CheckDigitVerification, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt ();
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Interleaved 2 of 5 transmit check digit query; the reply int is folded to a bool.
            /// </summary>
            public bool SE965_GetInterleaved2of5TransmitCheckDigit ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetInterleaved2of5TransmitCheckDigit, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// EAN-13 conversion query; any nonzero reply means true.
            /// </summary>
            public bool SE965_GetInterleaved2of5ConvertI2of5ToEAN13 ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetInterleaved2of5ConvertI2of5ToEAN13, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Sends the ISBT 128 concatenation choice as a raw int; like the other int setters, it
            /// writes exactly one value after the token.
            /// </summary>
            public bool SE965_SetISBT128Concatenation (int nConcatenation)
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    local_data.WriteInt (nConcatenation);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetISBT128Concatenation, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Sends the table check flag, mapping true to 1 and false to 0 before writing.
            /// </summary>
            public bool SE965_SetISBT128CheckISBTTable (bool bChecked)
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    local_data.WriteInt (bChecked ? 1 : 0);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetISBT128CheckISBTTable, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Sends the concatenation redundancy as a raw int under its own code; negative or
            /// large values are written unchanged.
            /// </summary>
            public bool SE965_SetISBT128ConcatenationRedundancy (int nRedundancy)
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    local_data.WriteInt (nRedundancy);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_SetISBT128ConcatenationRedundancy, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Returns the concatenation choice as the raw reply int, with no folding to bool.
            /// </summary>
            public int SE965_GetISBT128Concatenation ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                int local_result = default(int);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetISBT128Concatenation, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt ();
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
            /// <summary>
            /// Last query in the file: reads the table check flag with a token-only request and
            /// folds the reply int to a bool. Like every method here it blocks until the reply
            /// arrives, so calling it on a thread that must stay responsive waits for the whole
            /// round trip.
            /// </summary>
            public bool SE965_GetISBT128CheckISBTTable ()
            {
                global::Android.OS.Parcel local_data = global::Android.OS.Parcel.Obtain ();
                global::Android.OS.Parcel local_reply = global::Android.OS.Parcel.Obtain ();
                bool local_result = default(bool);
                try {
                    local_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
                    remote.Transact (IBarcodeInterfaceStub.TransactionSE965_GetISBT128CheckISBTTable, local_data, local_reply, 0);
                    local_reply.ReadException ();
                    local_result = local_reply.ReadInt () != 0;
                }
                finally {
                    local_reply.Recycle ();
                    local_data.Recycle ();
                }
                return local_result;
            }
        }
    }
}
