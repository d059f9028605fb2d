/*
 * Client-side half of a Binder interface that reads and writes scanner settings through `remote`.
 * Each method obtains two pooled Parcels, writes the interface descriptor and at most one int
 * argument, and sends a synchronous transaction under its own code. It then rethrows any exception
 * the remote side reported and reads one int from the reply. Setters and boolean getters turn that
 * int into a bool (non-zero means true), and int getters return it unchanged. The methods share
 * only `remote` and the descriptor and keep no state between calls, so they can be called in any
 * order.
 */
using Android.OS;

namespace App.Torrador.Barcodetray
{
    public abstract partial class IBarcodeInterfaceStub : global::Android.OS.Binder
    {
        public partial class Proxy : global::Java.Lang.Object, IBarcodeInterface
        {
            /// <summary>
            /// Getter layout. The request carries only the interface token. The reply holds the
            /// exception header and then one int, which is returned exactly as read, so negative or
            /// out-of-range values pass through to the caller unchanged.
            /// </summary>
            public int N4313_GetInterleaved2of5MaxLength()
            {
                // A fresh pair of parcels is taken from the platform pool on every call and
                // nothing is kept on the proxy, so two threads calling at once each work on their
                // own parcels.
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                // This default only satisfies definite assignment. If anything in the try block
                // throws, the return below is never reached, so a caller never receives this 0 in
                // place of a failure.
                global::System.Int32 _result = default(global::System.Int32);
                try
                {
                    // The token must be the first thing in the request. The receiving stub is
                    // expected to check it with enforceInterface before it reads any argument, so
                    // writing anything ahead of it would shift the whole layout.
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // Flags 0 means a normal two-way call: Transact blocks until the remote side
                    // has filled _reply. The bool that Transact returns is not checked here.
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetInterleaved2of5MaxLength, _data, _reply, 0);
                    // ReadException has to run before ReadInt. It consumes the status header at
                    // the front of the reply and throws a local exception if the remote method
                    // failed. Without it, ReadInt would read the header instead of the value.
                    _reply.ReadException();
                    // The value is copied out here, while the reply is still valid, because the
                    // finally block recycles the parcel before the return statement runs.
                    _result = _reply.ReadInt();
                }
                finally
                {
                    // Recycling happens in finally, so the parcels go back to the pool on both
                    // success and exception. A recycled parcel must not be read or written again.
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Setter layout: token first, then one int argument, in the order the stub must read
            /// them. The result is the remote side's int status decoded as a bool.
            /// </summary>
            public bool N4313_SetISBT128PredefinedConcatenatioSequences(int nIDS)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // The proxy checks no range and sends nIDS as given. For example, a caller
                    // passing 3 puts the int 3 on the wire, and a caller passing -1 puts -1.
                    _data.WriteInt(nIDS);
                    // Each method has its own transaction code. Many methods here share the same
                    // parcel layout (token plus one int), so using another method's code would
                    // still go through but reach a different remote method.
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetISBT128PredefinedConcatenatioSequences, _data, _reply, 0);
                    _reply.ReadException();
                    // Only a reply of 0 gives false. Any other int, such as 1, 2 or -1, gives
                    // true.
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// nOnOff travels as a plain int rather than a bool, so values other than 0 and 1 reach
            /// the remote side unchanged.
            /// </summary>
            public bool N4313_SetISBT128PredefinedConcatenationSequencesOnOff(int nOnOff)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // The proxy does no mapping from on/off to 0/1. The caller's int is written as
                    // it stands.
                    _data.WriteInt(nOnOff);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetISBT128PredefinedConcatenationSequencesOnOff, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// The identifier is sent as a plain int, and the proxy does no char conversion. A
            /// caller holding a char must cast it first, so 'A' becomes 65 before it is written.
            /// </summary>
            public bool N4313_SetISBT128UserDefinedConcatenationSequences1stLeftIdent(int ASCIICode)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // Only the int itself is written, with no length or type marker. The stub must
                    // read exactly one int after the token for the layout to line up.
                    _data.WriteInt(ASCIICode);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetISBT128UserDefinedConcatenationSequences1stLeftIdent, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Same token-plus-int layout as the first left identifier, sent under a separate
            /// transaction code so the remote side can tell the two slots apart.
            /// </summary>
            public bool N4313_SetISBT128UserDefinedConcatenationSequences2ndLeftIdent(int ASCIICode)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // The value goes over unvalidated, so whether codes outside 0 to 127 are
                    // accepted is decided only by the remote side's returned status.
                    _data.WriteInt(ASCIICode);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetISBT128UserDefinedConcatenationSequences2ndLeftIdent, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Same layout as the left-identifier setters. Only the transaction code differs, which
            /// is what routes the int to the right-hand slot.
            /// </summary>
            public bool N4313_SetISBT128UserDefinedConcatenationSequences1stRightIdent(int ASCIICode)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(ASCIICode);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetISBT128UserDefinedConcatenationSequences1stRightIdent, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Same layout again. Using the 1stRight code here by mistake would overwrite the other
            /// right-hand slot without any error.
            /// </summary>
            public bool N4313_SetISBT128UserDefinedConcatenationSequences2ndRightIdent(int ASCIICode)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(ASCIICode);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetISBT128UserDefinedConcatenationSequences2ndRightIdent, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// On/off switch for the user-defined sequences. The int is written as given, and the
            /// returned bool is the remote status, not the new switch state.
            /// </summary>
            public bool N4313_SetISBT128UserDefinedConcatenationSequencesOnOff(int nOnOff)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    // The token precedes the argument here as in every method. Omitting it would
                    // make the stub read nOnOff as the start of the token.
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nOnOff);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetISBT128UserDefinedConcatenationSequencesOnOff, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Boolean setter. The bool argument is encoded as one int, the same encoding the reply
            /// uses, so the wire format stays int-only in both directions.
            /// </summary>
            public bool N4313_SetISBT128ContentVerification(bool bUse)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // true is written as 1 and false as 0. No other values are produced, unlike
                    // the int-typed on/off setters, which pass arbitrary ints through.
                    _data.WriteInt(((bUse) ? (1) : (0)));
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetISBT128ContentVerification, _data, _reply, 0);
                    _reply.ReadException();
                    // The reply is the status of the call, not the flag's new value. Reading it
                    // back takes the matching getter.
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Same bool-as-int encoding as the content-verification setter, sent under its own
            /// transaction code.
            /// </summary>
            public bool N4313_SetISBT128TransmitIdentifiers(bool bUse)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // Encoding example: passing false writes 0, and a success reply of 1 then
                    // returns true. The returned true does not mean the flag is on.
                    _data.WriteInt(((bUse) ? (1) : (0)));
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetISBT128TransmitIdentifiers, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Third bool setter with the same layout. Only the transaction code tells it apart
            /// from the two before it.
            /// </summary>
            public bool N4313_SetISBT128FlagConversion(bool bUse)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(((bUse) ? (1) : (0)));
                    // The call blocks here until the remote side answers. On the UI thread that
                    // wait is added directly to the caller's time.
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetISBT128FlagConversion, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Int getter with no argument. It reads the value under its own transaction code and
            /// caches nothing locally, so every call crosses the binder again.
            /// </summary>
            public int N4313_GetISBT128PredefinedConcatenatioSequences()
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Int32 _result = default(global::System.Int32);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // The request contains only the token. A stub that expected an argument here
                    // would read past the end of the data.
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetISBT128PredefinedConcatenatioSequences, _data, _reply, 0);
                    _reply.ReadException();
                    // Returned raw with no bool conversion, so callers interpret the number
                    // themselves.
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Returns the on/off state as an int, not a bool, so any value the remote side writes,
            /// not just 0 or 1, reaches the caller.
            /// </summary>
            public int N4313_GetISBT128PredefinedConcatenationSequencesOnOff()
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Int32 _result = default(global::System.Int32);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetISBT128PredefinedConcatenationSequencesOnOff, _data, _reply, 0);
                    _reply.ReadException();
                    // Not converted with != 0, unlike the bool getters further down. A reply of 2
                    // is returned as 2.
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Reads the first left identifier back as an int. A caller wanting a char must cast
            /// it, so 65 becomes 'A'.
            /// </summary>
            public int N4313_GetISBT128UserDefinedConcatenationSequences1stLeftIdent()
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Int32 _result = default(global::System.Int32);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetISBT128UserDefinedConcatenationSequences1stLeftIdent, _data, _reply, 0);
                    _reply.ReadException();
                    // The value is taken from the reply before the finally block recycles it.
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Same shape as the first left-identifier getter. Only the transaction code decides
            /// which slot the remote side reports.
            /// </summary>
            public int N4313_GetISBT128UserDefinedConcatenationSequences2ndLeftIdent()
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Int32 _result = default(global::System.Int32);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetISBT128UserDefinedConcatenationSequences2ndLeftIdent, _data, _reply, 0);
                    _reply.ReadException();
                    // Nothing is read after this int, so the reply carries exactly the header and
                    // one int.
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Reads the first right identifier under its own code, with the same token-only
            /// request and int reply.
            /// </summary>
            public int N4313_GetISBT128UserDefinedConcatenationSequences1stRightIdent()
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Int32 _result = default(global::System.Int32);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetISBT128UserDefinedConcatenationSequences1stRightIdent, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Reads the second right identifier. Like every getter here, it throws if the remote
            /// side reported an exception instead of returning a value.
            /// </summary>
            public int N4313_GetISBT128UserDefinedConcatenationSequences2ndRightIdent()
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Int32 _result = default(global::System.Int32);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetISBT128UserDefinedConcatenationSequences2ndRightIdent, _data, _reply, 0);
                    // If this throws, _result stays at its default, but the return is skipped, so
                    // that default never reaches the caller.
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Returns the user-defined on/off state raw, mirroring the predefined on/off getter.
            /// </summary>
            public int N4313_GetISBT128UserDefinedConcatenationSequencesOnOff()
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Int32 _result = default(global::System.Int32);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetISBT128UserDefinedConcatenationSequencesOnOff, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Bool getter. The reply int is decoded with != 0, so 0 gives false and any other
            /// value gives true, the same rule the setters use for their status.
            /// </summary>
            public bool N4313_GetISBT128ContentVerification()
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetISBT128ContentVerification, _data, _reply, 0);
                    _reply.ReadException();
                    // Read after ReadException for the same reason as in the int getters: the
                    // header comes first.
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Reads the transmit-identifiers flag with the same token-only request and != 0
            /// decoding.
            /// </summary>
            public bool N4313_GetISBT128TransmitIdentifiers()
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetISBT128TransmitIdentifiers, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Last of the bool getters for this group, with its own transaction code and the same
            /// int-to-bool rule.
            /// </summary>
            public bool N4313_GetISBT128FlagConversion()
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetISBT128FlagConversion, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Setter for a numeric redundancy setting, sent as one int with no range check. The
            /// result is the remote side's status.
            /// </summary>
            public bool N4313_SetMatrix2of5Redundancy(int nRedundancy)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // A value of 0 or a negative count is written as given, so only the returned
                    // status shows whether it was accepted.
                    _data.WriteInt(nRedundancy);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetMatrix2of5Redundancy, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// The min and max length setters are separate calls. The proxy never compares them, so
            /// a minimum of 10 with a maximum of 4 is sent exactly as given.
            /// </summary>
            public bool N4313_SetMatrix2of5MinLength(int nMinLength)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nMinLength);
                    // The min length goes over as one int. Any cross-check against the max length
                    // can only happen on the remote side.
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetMatrix2of5MinLength, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// The max length is sent on its own. Setting max before min, or the reverse, makes no
            /// difference to what this proxy sends.
            /// </summary>
            public bool N4313_SetMatrix2of5MaxLength(int nMaxLength)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nMaxLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetMatrix2of5MaxLength, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// The check-character mode is a plain int whose meaning is not defined here. It is
            /// written unchanged.
            /// </summary>
            public bool N4313_SetMatrix2of5CheckChar(int CheckChar)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // The parameter name is capitalised, unlike the other arguments, but it is
                    // encoded the same way, as one int after the token.
                    _data.WriteInt(CheckChar);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetMatrix2of5CheckChar, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Int getter for the redundancy value, returned raw from the reply.
            /// </summary>
            public int N4313_GetMatrix2of5Redundancy()
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Int32 _result = default(global::System.Int32);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetMatrix2of5Redundancy, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Reads the min length back. It is a separate transaction from the max length, so
            /// reading both takes two blocking calls.
            /// </summary>
            public int N4313_GetMatrix2of5MinLength()
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Int32 _result = default(global::System.Int32);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetMatrix2of5MinLength, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Reads the max length, returned exactly as the remote side wrote it.
            /// </summary>
            public int N4313_GetMatrix2of5MaxLength()
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Int32 _result = default(global::System.Int32);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetMatrix2of5MaxLength, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Reads the check-character mode as a raw int, the counterpart of the check-character
            /// setter above.
            /// </summary>
            public int N4313_GetMatrix2of5CheckChar()
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Int32 _result = default(global::System.Int32);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetMatrix2of5CheckChar, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Start of a group with the same four settings as the group above (redundancy, min
            /// length, max length, check character). It uses its own transaction codes, so mixing
            /// codes between groups would change the wrong setting.
            /// </summary>
            public bool N4313_SetMSIRedundancy(int nRedundancy)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // Written without validation, in the same way as the redundancy value of the
                    // group above.
                    _data.WriteInt(nRedundancy);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetMSIRedundancy, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Min length for this group. Again, the proxy does not check it against the max
            /// length.
            /// </summary>
            public bool N4313_SetMSIMinLength(int nMinLength)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nMinLength);
                    // Sent as the only argument after the token, so the stub must read it as the
                    // first int.
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetMSIMinLength, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Max length for this group. Example: passing 20 writes 20, and a reply of 1 returns
            /// true.
            /// </summary>
            public bool N4313_SetMSIMaxLength(int nMaxLength)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nMaxLength);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetMSIMaxLength, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Check-character mode for this group, sent as a raw int.
            /// </summary>
            public bool N4313_SetMSICheckChar(int CheckChar)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(CheckChar);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetMSICheckChar, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Reads this group's redundancy value raw, with one blocking round trip per call.
            /// </summary>
            public int N4313_GetMSIRedundancy()
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Int32 _result = default(global::System.Int32);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetMSIRedundancy, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Reads this group's min length raw.
            /// </summary>
            public int N4313_GetMSIMinLength()
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Int32 _result = default(global::System.Int32);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetMSIMinLength, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Reads this group's max length raw.
            /// </summary>
            public int N4313_GetMSIMaxLength()
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Int32 _result = default(global::System.Int32);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetMSIMaxLength, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Reads this group's check-character mode raw. An exception from the remote side
            /// propagates to the caller.
            /// </summary>
            public int N4313_GetMSICheckChar()
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Int32 _result = default(global::System.Int32);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetMSICheckChar, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Start of a third group with the same layout. Its fourth setting is a check digit
            /// rather than a check character, but it is still sent as one int.
            /// </summary>
            public bool N4313_SetNEC2of5Redundancy(int nRedundancy)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nRedundancy);
                    // Only the transaction code separates this call from the redundancy setters of
                    // the other groups, whose parcel contents are identical.
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetNEC2of5Redundancy, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Min length for this group, sent unchecked.
            /// </summary>
            public bool N4313_SetNEC2of5MinLength(int nMinLength)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nMinLength);
                    // The call blocks until the reply arrives. The bool that Transact returns is
                    // ignored here too.
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetNEC2of5MinLength, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Max length for this group. As elsewhere, its consistency with the min length is left
            /// entirely to the remote side.
            /// </summary>
            public bool N4313_SetNEC2of5MaxLength(int nMaxLength)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nMaxLength);
                    // The reply is read in the same header-then-int order as all the other
                    // setters.
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetNEC2of5MaxLength, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// nDigit is written unchanged. Its allowed values are not defined by the proxy.
            /// </summary>
            public bool N4313_SetNEC2of5CheckDigit(int nDigit)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nDigit);
                    // Sent under the check-digit code for this group, which is separate from the
                    // check-character codes of the other groups.
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetNEC2of5CheckDigit, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Reads this group's redundancy value raw.
            /// </summary>
            public int N4313_GetNEC2of5Redundancy()
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Int32 _result = default(global::System.Int32);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetNEC2of5Redundancy, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Reads this group's min length raw.
            /// </summary>
            public int N4313_GetNEC2of5MinLength()
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Int32 _result = default(global::System.Int32);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetNEC2of5MinLength, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Reads this group's max length raw.
            /// </summary>
            public int N4313_GetNEC2of5MaxLength()
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Int32 _result = default(global::System.Int32);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetNEC2of5MaxLength, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Reads this group's check-digit setting raw, the counterpart of the check-digit
            /// setter.
            /// </summary>
            public int N4313_GetNEC2of5CheckDigit()
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Int32 _result = default(global::System.Int32);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetNEC2of5CheckDigit, _data, _reply, 0);
                    _reply.ReadException();
                    _result = _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

            /// <summary>
            /// Redundancy setter for one more group, with the same token-plus-int layout and the
            /// same != 0 decoding of the status.
            /// </summary>
            public bool N4313_SetPlessyRedundancy(int nRedundancy)
            {
                global::Android.OS.Parcel _data = global::Android.OS.Parcel.Obtain();
                global::Android.OS.Parcel _reply = global::Android.OS.Parcel.Obtain();
                global::System.Boolean _result = default(global::System.Boolean);
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // The redundancy count is written as given, so a caller passing 2 puts the int
                    // 2 on the wire.
                    _data.WriteInt(nRedundancy);
                    remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetPlessyRedundancy, _data, _reply, 0);
                    _reply.ReadException();
                    // A reply of 0 returns false and any other value returns true. The remote
                    // exception, if any, has already been thrown by the line above.
                    _result = _reply.ReadInt() != 0;
                }
                finally
                {
                    // Recycled last, as in every method, so no parcel is left outside the pool
                    // whether or not the call throws.
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
        }
    }
}
