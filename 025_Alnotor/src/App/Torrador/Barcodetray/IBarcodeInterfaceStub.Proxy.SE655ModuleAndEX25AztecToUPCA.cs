/*
 * Forwards barcode-scanner settings across an Android Binder connection: each method of the nested
 * Proxy packs its arguments into a Parcel, sends them synchronously through `remote` under its own
 * transaction code, and unpacks the reply. Every call writes `descriptor` first as the interface
 * token and then its arguments in a fixed order, which the receiving side must read back in that
 * same order. Each reply is read by calling ReadException first, which rethrows an error the
 * remote side reported, and then, for methods that return a value, one int. Boolean arguments
 * travel as the ints 1 or 0, and boolean results are true for any non-zero reply int. Both parcels
 * come from the Parcel pool and are recycled in a finally block, so neither outlives its call.
 */
using Android.OS;

namespace App.Torrador.Barcodetray
{
    public abstract partial class IBarcodeInterfaceStub : Binder, IInterface, IBarcodeInterface
    {
        public partial class Proxy : Java.Lang.Object, IBarcodeInterface, IInterface
        {
            /// <summary>
            /// Asks the remote side for the SE655 inverse-1D setting and returns it as a bool. The
            /// request carries only the interface token, and the reply int is mapped so that 0
            /// gives false and any other value, such as 1 or 2, gives true.
            /// </summary>
            public bool SE655_GetInverse1D()
            {
                // Parcel.Obtain takes a parcel from the Android pool instead of constructing one,
                // which is why both parcels must be handed back with Recycle once the call is
                // over.
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                // The initial false only satisfies definite assignment. If Transact or
                // ReadException throws, the method leaves through that exception after the finally
                // block, so this default is never returned.
                bool result = false;
                try
                {
                    // The interface token goes first so the receiving Binder can check that caller
                    // and callee use the same interface. Writing any argument before it would
                    // misalign the whole request.
                    data.WriteInterfaceToken(descriptor);
                    // TransactionFlags.None makes this a synchronous call: the calling thread
                    // blocks until the remote side has filled reply, so a slow remote side stalls
                    // the caller. If the remote process has died, Transact throws and the finally
                    // block still runs.
                    remote.Transact(TransactionSE655_GetInverse1D, data, reply, TransactionFlags.None);
                    // ReadException must be the first read from reply. It consumes the status
                    // header the remote side writes ahead of any result and throws if that header
                    // reports an exception; reading the int first would return the header instead
                    // of the value.
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    // Both parcels go back to the pool on every path, including the throwing ones.
                    // The two Recycle calls do not depend on each other, but neither parcel may be
                    // touched after this point.
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Sends an int level for the SE655 module and returns the remote side's bool reply.
            /// The proxy checks no range: nLevel is written as is, so 3 travels as the int 3 and a
            /// negative level travels unchanged.
            /// </summary>
            public bool SE655_SetLinearSecurityLevel(int nLevel)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    // Arguments follow the token in the order the receiver reads them. This method
                    // has a single int argument, so exactly one int is written here.
                    data.WriteInt(nLevel);
                    remote.Transact(TransactionSE655_SetLinearSecurityLevel, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    // A true result only means the remote side replied with a non-zero int. The
                    // proxy does not read the level back to confirm it took effect.
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Reads the SE655 linear security level back as a raw int, with no mapping or range
            /// check. A caller that has just sent 3 through SE655_SetLinearSecurityLevel gets
            /// whatever int the remote side now reports.
            /// </summary>
            public int SE655_GetLinearSecurityLevel()
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                // Zero is only a placeholder. A failed call throws instead of returning it, so any
                // value this method returns, including 0, was read from the remote reply.
                int result = 0;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSE655_GetLinearSecurityLevel, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Asks the remote side to reset the SE655 module and returns nothing. The reply is
            /// still requested and checked, so an error the remote side reports surfaces here as an
            /// exception instead of being dropped.
            /// </summary>
            public void SE655_ResetModule()
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    // Even with no result to read, the call stays synchronous. The method returns
                    // only after the remote side has written its reply to the reset request.
                    remote.Transact(TransactionSE655_ResetModule, data, reply, TransactionFlags.None);
                    // No read follows ReadException because this transaction returns no value. A
                    // ReadInt here would read past what the remote side wrote.
                    reply.ReadException();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
            }

            /// <summary>
            /// Sends the SE655 transmit code ID as a plain int and returns the remote side's bool
            /// reply. SE655_GetTransmitCodeID reads the value back under a different transaction
            /// code but the same token.
            /// </summary>
            public bool SE655_SetTransmitCodeID(int id)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    // The id is written as a 32-bit int with no validation, so values outside any
                    // expected set reach the remote side unchanged.
                    data.WriteInt(id);
                    remote.Transact(TransactionSE655_SetTransmitCodeID, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Returns the SE655 transmit code ID as the raw reply int. Unlike the setter's result,
            /// this value is not folded to a bool, so 0 here is a value the remote side reported,
            /// not a failure signal.
            /// </summary>
            public int SE655_GetTransmitCodeID()
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                int result = 0;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSE655_GetTransmitCodeID, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt();
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches the clear-previous-data option. The bool is written as 1 for true and 0 for
            /// false, so SetClearPreviousData(true) sends the int 1 right after the token.
            /// </summary>
            public bool SetClearPreviousData(bool clear)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    // Encoding the bool as a conditional int keeps the request to one int slot,
                    // the same layout the int-argument methods such as
                    // SE655_SetLinearSecurityLevel use.
                    data.WriteInt(clear ? 1 : 0);
                    remote.Transact(TransactionSetClearPreviousData, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Reads the clear-previous-data option back as a bool. It uses the same non-zero test
            /// as the setter's reply, but here the bool is the reported option state, while
            /// SetClearPreviousData returns whatever bool the remote side sends for the set
            /// request.
            /// </summary>
            public bool GetClearPreviousData()
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionGetClearPreviousData, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    // A reply of 0 gives false and any non-zero int, for example 1, gives true,
                    // matching how SetClearPreviousData encodes its argument.
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches the EX25 Aztec EAN-128 emulation option. Every EX25_ method from here on
            /// has one shape: token, one argument, synchronous Transact, ReadException, then one
            /// int read as a bool.
            /// </summary>
            public bool EX25_SetAztecEAN128Emulation(bool enable)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    // true travels as 1 and false as 0. The remote side sees only the int, not the
                    // C# bool.
                    data.WriteInt(enable ? 1 : 0);
                    remote.Transact(TransactionEX25_SetAztecEAN128Emulation, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches the EX25 Aztec rune option. Only the transaction code tells the remote side
            /// which setting to change, so a copy of this method for another setting needs its own
            /// Transaction constant; reusing TransactionEX25_SetAztecRuneUse would change this
            /// setting instead.
            /// </summary>
            public bool EX25_SetAztecRuneUse(bool use)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(use ? 1 : 0);
                    remote.Transact(TransactionEX25_SetAztecRuneUse, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches EX25 Aztec structured append. This setting and its header-transmission
            /// companion below are separate transactions, and the proxy neither orders nor links
            /// them, so a caller that wants both must make both calls.
            /// </summary>
            public bool EX25_SetAztecStructuredAppend(bool use)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(use ? 1 : 0);
                    remote.Transact(TransactionEX25_SetAztecStructuredAppend, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches transmission of the Aztec structured-append header. It is sent on its own
            /// and does not first enable structured append itself.
            /// </summary>
            public bool EX25_SetAztecStructuredAppendHeaderTransmission(bool use)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(use ? 1 : 0);
                    remote.Transact(TransactionEX25_SetAztecStructuredAppendHeaderTransmission, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches EX25 BPO check-digit transmission. It follows the same bool-as-int layout
            /// as the Aztec setters, so the request is the token followed by one int of 1 or 0.
            /// </summary>
            public bool EX25_SetBPOCheckDigitTransmission(bool use)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(use ? 1 : 0);
                    remote.Transact(TransactionEX25_SetBPOCheckDigitTransmission, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Sets Codabar start/stop transmission from an int rather than a bool. The value is
            /// written as is, so unlike the bool setters, values other than 0 and 1 pass through
            /// unchanged; for example, 2 travels as 2.
            /// </summary>
            public bool EX25_SetCodabarStartStopTransmission(int start_stop_transmission)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(start_stop_transmission);
                    remote.Transact(TransactionEX25_SetCodabarStartStopTransmission, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches Codabar check-digit verification. Verification and the transmission setter
            /// below use two different transaction codes, so at this level they are independent
            /// switches that can be set in either order.
            /// </summary>
            public bool EX25_SetCodabarCheckDigitVerification(bool use)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(use ? 1 : 0);
                    remote.Transact(TransactionEX25_SetCodabarCheckDigitVerification, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches Codabar check-digit transmission, separately from verification above.
            /// Enabling one does not send the other.
            /// </summary>
            public bool EX25_SetCodabarCheckDigitTransmission(bool use)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(use ? 1 : 0);
                    remote.Transact(TransactionEX25_SetCodabarCheckDigitTransmission, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches the Codabar CLSI_LibrarySystem option with the usual 1-or-0 int encoding.
            /// </summary>
            public bool EX25_SetCodabarCLSI_LibrarySystem(bool use)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(use ? 1 : 0);
                    remote.Transact(TransactionEX25_SetCodabarCLSI_LibrarySystem, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Sets Codabar concatenation from an int, written unchanged. The concatenation mode
            /// below is a separate transaction, so setting one leaves the other as the remote side
            /// last stored it.
            /// </summary>
            public bool EX25_SetCodabarConcatenation(int concatenation)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(concatenation);
                    remote.Transact(TransactionEX25_SetCodabarConcatenation, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Sets the Codabar concatenation mode as a raw int. The proxy attaches no meaning to
            /// particular values.
            /// </summary>
            public bool EX25_SetCodabarConcatenationMode(int concatenation_mode)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(concatenation_mode);
                    remote.Transact(TransactionEX25_SetCodabarConcatenationMode, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches Code11 check-digit transmission with the usual bool-as-int layout.
            /// </summary>
            public bool EX25_SetCode11CheckDigitTransmission(bool use)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(use ? 1 : 0);
                    remote.Transact(TransactionEX25_SetCode11CheckDigitTransmission, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Sets the Code39 reading range as a raw int. Neither this nor the reading tolerance
            /// below is checked against any range in the proxy.
            /// </summary>
            public bool EX25_SetCode39ReadingRange(int reading_range)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(reading_range);
                    remote.Transact(TransactionEX25_SetCode39ReadingRange, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Sets the Code39 reading tolerance as a raw int, sent in its own transaction,
            /// separate from the reading range.
            /// </summary>
            public bool EX25_SetCode39ReadingTolerance(int reading_tolerance)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(reading_tolerance);
                    remote.Transact(TransactionEX25_SetCode39ReadingTolerance, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches Code39 start/stop transmission with a bool, unlike the int-valued Codabar
            /// start/stop setter above, so only 1 or 0 can reach the remote side here.
            /// </summary>
            public bool EX25_SetCode39StartStopTransmission(bool use)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(use ? 1 : 0);
                    remote.Transact(TransactionEX25_SetCode39StartStopTransmission, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches the Code39 unconventional-code option, encoded as 1 or 0.
            /// </summary>
            public bool EX25_SetCode39UnconventionalCode(bool use)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(use ? 1 : 0);
                    remote.Transact(TransactionEX25_SetCode39UnconventionalCode, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches Code39 full ASCII conversion, encoded as 1 or 0.
            /// </summary>
            public bool EX25_SetCode39FullASCIIConversion(bool use)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(use ? 1 : 0);
                    remote.Transact(TransactionEX25_SetCode39FullASCIIConversion, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Sets Code39 check-digit verification from an int, not a bool, so the argument is
            /// written unchanged and is not reduced to 1 or 0 as the Codabar and Code128
            /// verification setters' arguments are.
            /// </summary>
            public bool EX25_SetCode39CheckDigitVerification(int value)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(value);
                    remote.Transact(TransactionEX25_SetCode39CheckDigitVerification, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches Code39 check-digit transmission with a bool. It is independent of the
            /// int-valued verification setting above.
            /// </summary>
            public bool EX25_SetCode39CheckDigitTransmission(bool use)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(use ? 1 : 0);
                    remote.Transact(TransactionEX25_SetCode39CheckDigitTransmission, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Sets the Code39 accepted start character as a raw int value. The proxy does not
            /// interpret or range-check it.
            /// </summary>
            public bool EX25_SetCode39AcceptedStartCharacter(int value)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(value);
                    remote.Transact(TransactionEX25_SetCode39AcceptedStartCharacter, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Sets the Code93 output mode as a raw int written after the token.
            /// </summary>
            public bool EX25_SetCode93OutputMode(int output_mode)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(output_mode);
                    remote.Transact(TransactionEX25_SetCode93OutputMode, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches Code128 check-digit verification with a bool encoded as 1 or 0.
            /// </summary>
            public bool EX25_SetCode128CheckDigitVerification(bool use)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(use ? 1 : 0);
                    remote.Transact(TransactionEX25_SetCode128CheckDigitVerification, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches the GS1_128 unconventional-code option, encoded as 1 or 0.
            /// </summary>
            public bool EX25_SetGS1_128UnconventionalCode(bool use)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(use ? 1 : 0);
                    remote.Transact(TransactionEX25_SetGS1_128UnconventionalCode, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Sets the GS1_128 identifier as a raw int. The value is written as given and not
            /// checked.
            /// </summary>
            public bool EX25_SetGS1_128Identifier(int identifier)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(identifier);
                    remote.Transact(TransactionEX25_SetGS1_128Identifier, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches GS1_128 GTIN processing with the bool-as-int layout.
            /// </summary>
            public bool EX25_SetGS1_128GTIN_Processing(bool use)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(use ? 1 : 0);
                    remote.Transact(TransactionEX25_SetGS1_128GTIN_Processing, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Sets ISBT concatenation as a raw int. The transmission setting below is a separate
            /// transaction with its own code.
            /// </summary>
            public bool EX25_SetISBT_Concatenation(int concatenation)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(concatenation);
                    remote.Transact(TransactionEX25_SetISBT_Concatenation, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Sets ISBT concatenation transmission as a raw int, independent of the concatenation
            /// value above.
            /// </summary>
            public bool EX25_SetISBT_ConcatenationTransmission(int concatenation_transmission)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(concatenation_transmission);
                    remote.Transact(TransactionEX25_SetISBT_ConcatenationTransmission, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Sets the FNC1 separator character shared by the Code128, GS1_128 and ISBT settings.
            /// This is the only method here that writes a byte rather than an int, so the receiving
            /// side must read this slot as a byte.
            /// </summary>
            public bool EX25_SetCode128_GS1_128_ISBT_FNC1SeparatorCharacter(sbyte separator_character)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    // The sbyte covers only -128 to 127. Android's Parcel stores it in an
                    // int-sized slot, so a value such as 29 travels as 29 and a negative value
                    // keeps its sign.
                    data.WriteByte(separator_character);
                    remote.Transact(TransactionEX25_SetCode128_GS1_128_ISBT_FNC1SeparatorCharacter, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Sets the reading range for the Code128, GS1_128 and ISBT group in one transaction as
            /// a raw int, separate from the Code39 reading range above.
            /// </summary>
            public bool EX25_SetCode128_GS1_128_ISBT_ReadingRange(int reading_range)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(reading_range);
                    remote.Transact(TransactionEX25_SetCode128_GS1_128_ISBT_ReadingRange, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Sets the reading tolerance for the Code128, GS1_128 and ISBT group as a raw int. It
            /// does not touch the Code39 tolerance.
            /// </summary>
            public bool EX25_SetCode128_GS1_128_ISBT_ReadingTolerance(int reading_tolerance)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(reading_tolerance);
                    remote.Transact(TransactionEX25_SetCode128_GS1_128_ISBT_ReadingTolerance, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Sets the output mode for the Code128, GS1_128 and ISBT group as a raw int. It is
            /// sent independently of the Code93 output mode.
            /// </summary>
            public bool EX25_SetCode128_GS1_128_ISBT_OutputMode(int output_mode)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(output_mode);
                    remote.Transact(TransactionEX25_SetCode128_GS1_128_ISBT_OutputMode, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches DataMatrix mirrored-label activation, encoded as 1 or 0.
            /// </summary>
            public bool EX25_SetDataMatrixMirroredLabelsActivation(bool use)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(use ? 1 : 0);
                    remote.Transact(TransactionEX25_SetDataMatrixMirroredLabelsActivation, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches DataMatrix structured append. As with Aztec, the header-transmission
            /// companion below is a separate call the proxy does not chain.
            /// </summary>
            public bool EX25_SetDataMatrixStructuredAppend(bool use)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(use ? 1 : 0);
                    remote.Transact(TransactionEX25_SetDataMatrixStructuredAppend, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches DataMatrix structured-append header transmission. It does not itself enable
            /// structured append.
            /// </summary>
            public bool EX25_SetDataMatrixStructuredAppendHeaderTransmission(bool use)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(use ? 1 : 0);
                    remote.Transact(TransactionEX25_SetDataMatrixStructuredAppendHeaderTransmission, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches UPC-A check-digit transmission with the bool-as-int layout.
            /// </summary>
            public bool EX25_SetUPCA_CheckDigitTransmission(bool use)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(use ? 1 : 0);
                    remote.Transact(TransactionEX25_SetUPCA_CheckDigitTransmission, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches UPC-A number-system transmission. It is independent of the check-digit and
            /// EAN-13 setters around it, each with its own transaction code.
            /// </summary>
            public bool EX25_SetUPCA_NumberSystemTransmission(bool use)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(use ? 1 : 0);
                    remote.Transact(TransactionEX25_SetUPCA_NumberSystemTransmission, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Switches whether UPC-A is transmitted as EAN-13. It is sent in its own transaction,
            /// so it does not change the two UPC-A transmission switches above.
            /// </summary>
            public bool EX25_SetUPCA_TransmittedToEAN13(bool use)
            {
                Parcel data = Parcel.Obtain();
                Parcel reply = Parcel.Obtain();
                bool result = false;
                try
                {
                    data.WriteInterfaceToken(descriptor);
                    data.WriteInt(use ? 1 : 0);
                    remote.Transact(TransactionEX25_SetUPCA_TransmittedToEAN13, data, reply, TransactionFlags.None);
                    reply.ReadException();
                    // As in every bool-returning method here, any non-zero reply int gives true,
                    // so only an explicit 0 from the remote side yields false; a failed call
                    // throws instead.
                    result = reply.ReadInt() != 0;
                }
                finally
                {
                    reply.Recycle();
                    data.Recycle();
                }
                return result;
            }
        }
    }
}
