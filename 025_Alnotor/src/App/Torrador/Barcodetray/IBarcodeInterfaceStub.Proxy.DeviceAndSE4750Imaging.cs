/*
 * Forwards getter, setter and command calls to a remote Binder object, turning each one into a
 * single transaction on remote. Every method follows the same sequence. It obtains a request
 * Parcel and a reply Parcel and writes descriptor as the interface token. It writes any arguments
 * in a fixed order, calls Transact with that method's transaction constant and flags 0, runs
 * ReadException on the reply, and reads at most one result. Booleans travel as ints, 1 for true
 * and 0 for false, and a reply int is read back as true whenever it is nonzero. The only state
 * these calls share is the remote binder, the descriptor string and the transaction constants.
 */
using Android.Runtime;
using Android.OS;

namespace App.Torrador.Barcodetray
{
    public abstract partial class IBarcodeInterfaceStub : Binder, IInterface, IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable, IBarcodeInterface
    {
        public partial class Proxy : Java.Lang.Object, IBarcodeInterface, IInterface, IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable
        {
            /// <summary>
            /// Sends a request that holds only the interface token and maps the reply int to a
            /// bool. A reply of 0 gives false, while 1, or any other nonzero value such as 2, gives
            /// true.
            /// </summary>
            public bool GetModifyCharacterEnable()
            {
                // The first parcel carries the token and the arguments to the remote side; the
                // second is filled by the remote with its reply.
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                // The default false is replaced only once a reply arrives without an exception. If
                // Transact or ReadException throws, the exception leaves the method and no value
                // is returned at all.
                bool result = false;
                try
                {
                    // The token has to be written before anything else. The receiving side reads
                    // the request strictly in sequence and can compare this token with its own
                    // descriptor before reading any argument.
                    parcel.WriteInterfaceToken(descriptor);
                    // Flags 0 makes this a normal two-way Binder call, so the calling thread
                    // blocks until the remote has written its reply into parcel2.
                    remote.Transact(TransactionGetModifyCharacterEnable, parcel, parcel2, 0);
                    // ReadException consumes the exception header at the front of the reply and
                    // rethrows any exception the remote reported. It must run before ReadInt,
                    // otherwise that header would be taken as the result value.
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    // Recycling inside finally returns both parcels to the pool whether the call
                    // succeeded or threw; neither parcel may be used after this point.
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// Writes the token and then strCharacter as a string entry. The remote reads them in
            /// that order, so adding another write between them would shift everything it reads
            /// afterwards. Returns true for any nonzero reply int.
            /// </summary>
            public bool SetModifiyGSCharacter(string strCharacter)
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    // No null or length check is made here, so whatever string the caller passes,
                    // including null, goes to the remote as is.
                    parcel.WriteString(strCharacter);
                    remote.Transact(TransactionSetModifiyGSCharacter, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// Reads the reply as a string. Nothing here checks the value, so the caller can
            /// receive null if the remote wrote a null string.
            /// </summary>
            public string GetModifiyGSCharacter()
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                string result = null;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionGetModifiyGSCharacter, parcel, parcel2, 0);
                    parcel2.ReadException();
                    // A string must be read here because the remote answers this transaction with
                    // a string; reading an int instead would misread the reply.
                    result = parcel2.ReadString();
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// enable is encoded as a single int. For example, SetRDPKeyEnable(false) sends the
            /// token followed by 0, and SetRDPKeyEnable(true) sends the token followed by 1.
            /// </summary>
            public bool SetRDPKeyEnable(bool enable)
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteInt(enable ? 1 : 0);
                    remote.Transact(TransactionSetRDPKeyEnable, parcel, parcel2, 0);
                    parcel2.ReadException();
                    // The reply int is the remote's own success flag, separate from any exception.
                    // A reply of 0 yields false even though ReadException raised nothing.
                    result = (parcel2.ReadInt() != 0);
                }
              finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// Token-only request. The reply int is mapped to bool with the same nonzero rule as
            /// the setters use.
            /// </summary>
            public bool GetRDPKeyEnable()
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionGetRDPKeyEnable, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }
        
            /// <summary>
            /// Void command with no arguments. The request holds only the token, and the reply is
            /// only checked for a remote exception, with nothing read after it.
            /// </summary>
            public void SetAllSymbologyEnable()
            {
                Parcel   parcel = Parcel.Obtain();
                Parcel  parcel2 = Parcel.Obtain();
    
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSetAllSymbologyEnable, parcel, parcel2, 0);
                    // Even with no return value, ReadException is needed so that a failure on the
                    // remote side surfaces here as an exception instead of being silently dropped.
                    parcel2.ReadException();
                 }
                finally
                {
                    parcel.Recycle();
                }
            }


            /// <summary>
            /// Same shape as SetAllSymbologyEnable, but it sends its own transaction constant,
            /// which is the only thing that tells the remote which command to run.
            /// </summary>
            public void SetAllSymbologyDisable()
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSetAllSymbologyDisable, parcel, parcel2, 0);
                    // Any exception the remote reported is rethrown here to the caller.
                    parcel2.ReadException();
                }
                finally
                {
                    parcel.Recycle();
                }

            }


            /// <summary>
            /// Writes two ints in order: nIdentifier, then bEnable as 1 or 0. For example, (5,
            /// true) sends the token, then 5, then 1. nIdentifier is not range-checked here, so any
            /// int value reaches the remote.
            /// </summary>
            public bool SetSymbologyEnable(int nIdentifier, bool bEnable)
            {
                Parcel parcel  = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteInt(nIdentifier);
                    // The flag must follow the identifier; swapping these two writes would make
                    // the remote read the flag as the identifier.
                    parcel.WriteInt(bEnable ? 1 : 0);
                    remote.Transact(TransactionSetSymbologyEnable, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Token-only request whose reply is read as a string. Null is returned only if the
            /// remote sends a null string.
            /// </summary>
            public string GetBarcodeType()
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                string result = null;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionGetBarcodeType, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = parcel2.ReadString();
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// Same string-reply pattern as GetBarcodeType, distinguished only by its transaction
            /// constant.
            /// </summary>
            public string GetPDAModel()
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                string result = null;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionGetPDAModel, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = parcel2.ReadString();
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// Sends key_name as an int followed by enable as 1 or 0. For example, (3, false) sends
            /// the token, 3, 0. The reply int is mapped to bool.
            /// </summary>
            public bool SetScanKeyEnable(int key_name, bool enable)
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteInt(key_name);
                    parcel.WriteInt(enable ? 1 : 0);
                    remote.Transact(TransactionSetScanKeyEnable, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// Unlike the other getters in this class, this one carries an argument: key_name is
            /// written after the token, and the single reply int is mapped to bool.
            /// </summary>
            public bool GetScanKeyEnable(int key_name)
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteInt(key_name);
                    remote.Transact(TransactionGetScanKeyEnable, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// enable becomes 1 or 0 after the token. Returns true only when the remote answers
            /// with a nonzero int.
            /// </summary>
            public bool SetNotiIconEnable(bool enable)
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteInt((enable) ? 1 : 0);
                    remote.Transact(TransactionSetNotiIconEnable, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// Void, token-only command. Nothing is read from the reply beyond the exception
            /// header, so the caller gets no data back from this call.
            /// </summary>
            public void SE4750_StartVideo()
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    // The call blocks until the remote replies, because flags 0 is not a one-way
                    // transaction.
                    remote.Transact(TransactionSE4750_StartVideo, parcel, parcel2, 0);
                    parcel2.ReadException();
                }
                finally
                {
                    parcel.Recycle();
                }
            }


            /// <summary>
            /// Same shape as SE4750_StartVideo with a different transaction constant; any remote
            /// exception is rethrown to the caller.
            /// </summary>
            public void SE4750_StopVideo()
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSE4750_StopVideo, parcel, parcel2, 0);
                    parcel2.ReadException();
                }
                finally
                {
                    parcel.Recycle();
                }
            }


            /// <summary>
            /// Returns nothing to the caller. Any data the remote produces is not read from the
            /// reply here; only a reported exception is passed on.
            /// </summary>
            public void SE4750_TakeSnap()
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSE4750_TakeSnap, parcel, parcel2, 0);
                    parcel2.ReadException();
                }
                finally
                {
                    parcel.Recycle();
                }
            }



        /// <summary>
        /// nPWLevel is sent unchanged as one int. No bounds are applied on this side, so an
        /// out-of-range value is left to the remote to accept or refuse through its reply int.
        /// </summary>
        public bool SE4750_SetIllumiationPowerLevel(int nPWLevel)
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();

                 bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteInt(nPWLevel);
                    remote.Transact(TransactionSE4750_SetIllumiationPowerLevel, parcel, parcel2, 0);
                    parcel2.ReadException();
                    // A reply of 0 means the remote did not accept the level; a nonzero reply
                    // gives true.
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// Returns the raw reply int rather than a bool, so 0 here is an ordinary value and not
            /// a failure signal.
            /// </summary>
            public int SE4750_GetIllumiationPowerLevel()
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                // The 0 is only an initializer. A normal return always carries the int read from
                // the reply, and a remote exception means no value is returned.
                int result = 0;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSE4750_GetIllumiationPowerLevel, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = parcel2.ReadInt();
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// bEnable goes as 1 or 0 after the token. The reply int is mapped to bool.
            /// </summary>
            public bool SE4750_SetPicklistMode(bool bEnable)
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteInt(bEnable ? 1 : 0);
                    remote.Transact(TransactionSE4750_SetPicklistMode, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// Token-only getter. For example, a reply int of 1 is returned as true.
            /// </summary>
            public bool SE4750_GetPicklistMode()
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSE4750_GetPicklistMode, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// fTimeout is written as a 32-bit float, so a value such as 0.5f reaches the remote
            /// unchanged, with no rounding or unit conversion on this side.
            /// </summary>
            public bool SE4750_SetTimeoutDecodeSameSymbol(float fTimeout)
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteFloat(fTimeout);
                    remote.Transact(TransactionSE4750_SetTimeoutDecodeSameSymbol, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// Reads the reply with ReadFloat to match the float the remote writes. Reading it as
            /// an int would reinterpret the same bits as a different number.
            /// </summary>
            public float SE4750_GetTimeoutDecodeSameSymbol()
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                // 0f is only the initial value and is overwritten by the float read from a
                // successful reply.
                float result = 0f;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSE4750_GetTimeoutDecodeSameSymbol, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = parcel2.ReadFloat();
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// nChar is sent as a plain int, not as a char or string. For example, passing 65
            /// transmits the int 65.
            /// </summary>
            public bool SE4750_SetTransmitCodeIDCharacter(int nChar)
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteInt(nChar);
                    remote.Transact(TransactionSE4750_SetTransmitCodeIDCharacter, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// Returns the reply int as is. The caller gets the same int form that the setter
            /// sends.
            /// </summary>
            public int SE4750_GetTransmitCodeIDCharacter()
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                int result = 0;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSE4750_GetTransmitCodeIDCharacter, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = parcel2.ReadInt();
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }
    
 
            /// <summary>
            /// bTrasmit becomes 1 or 0 in the request. The reply int is mapped to bool.
            /// </summary>
            public bool SE4750_SetTransmitNoReadMessage(bool bTrasmit)
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteInt((bTrasmit) ? 1 : 0);
                    remote.Transact(TransactionSE4750_SetTransmitNoReadMessage, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// Token-only getter whose single reply int is mapped to bool.
            /// </summary>
            public bool SE4750_GetTransmitNoReadMessage()
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSE4750_GetTransmitNoReadMessage, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// bProcessing is encoded as 1 or 0 after the token. Returns true for a nonzero reply.
            /// </summary>
            public bool SE4750_SetFuzzy1DProcessing(bool bProcessing)
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteInt((bProcessing) ? 1 : 0);
                    remote.Transact(TransactionSE4750_SetFuzzy1DProcessing, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// Reads back one int and maps any nonzero value to true.
            /// </summary>
            public bool SE4750_GetFuzzy1DProcessing()
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSE4750_GetFuzzy1DProcessing, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// bEnable goes as 1 or 0. The reply int is the remote's success flag.
            /// </summary>
            public bool SE4750_SetMobilePhoneDisplayMode(bool bEnable)
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteInt(bEnable ? 1 : 0);
                    remote.Transact(TransactionSE4750_SetMobilePhoneDisplayMode, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }



            /// <summary>
            /// Token-only getter. A reply of 0 gives false and anything else gives true.
            /// </summary>
            public bool SE4750_GetMobilePhoneDisplayMode()
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSE4750_GetMobilePhoneDisplayMode, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// bEnable becomes 1 or 0. This setter and SE4750_GetImageCropping use separate
            /// transaction constants, so each call is a separate round trip.
            /// </summary>
            public bool SE4750_SetImageCropping(bool bEnable)
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteInt((bEnable) ? 1 : 0);
                    remote.Transact(TransactionSE4750_SetImageCropping, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Token-only getter whose reply int is mapped to bool.
            /// </summary>
            public bool SE4750_GetImageCropping()
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSE4750_GetImageCropping, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// nTop is sent unchanged as one int. Each crop edge has its own transaction, so
            /// setting all four edges takes four round trips. If one of them throws, the edges sent
            /// before it have already reached the remote.
            /// </summary>
            public bool SE4750_SetCropToPixelTopAddresses(int nTop)
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteInt(nTop);
                    remote.Transact(TransactionSE4750_SetCropToPixelTopAddresses, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// Returns the reply int directly, with no conversion.
            /// </summary>
            public int SE4750_GetCropToPixelTopAddresses()
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                int result = 0;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSE4750_GetCropToPixelTopAddresses, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = parcel2.ReadInt();
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// nBottom is written as one int after the token. Nothing here compares it with the top
            /// value; any such check is left to the remote, whose answer comes back as the reply
            /// int.
            /// </summary>
            public bool SE4750_SetCropToPixelBottomAddresses(int nBottom)
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteInt(nBottom);
                    remote.Transact(TransactionSE4750_SetCropToPixelBottomAddresses, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// Returns the raw reply int for the bottom edge.
            /// </summary>
            public int SE4750_GetCropToPixelnBottomAddresses()
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                int result = 0;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSE4750_GetCropToPixelnBottomAddresses, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = parcel2.ReadInt();
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }

            /// <summary>
            /// nLeft is written unchanged. The reply int is mapped to bool.
            /// </summary>
            public bool SE4750_SetCropToPixelLeftAddresses(int nLeft)
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteInt(nLeft);
                    remote.Transact(TransactionSE4750_SetCropToPixelLeftAddresses, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// Returns the raw reply int for the left edge.
            /// </summary>
            public int SE4750_GetCropToPixelnLeftAddresses()
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                int result = 0;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSE4750_GetCropToPixelnLeftAddresses, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = parcel2.ReadInt();
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// nRight is written unchanged after the token. Returns true for a nonzero reply.
            /// </summary>
            public bool SE4750_SetCropToPixelRightAddresses(int nRight)
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteInt(nRight);
                    remote.Transact(TransactionSE4750_SetCropToPixelRightAddresses, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// Returns the raw reply int for the right edge. 0 is a possible value, not an error.
            /// </summary>
            public int SE4750_GetCropToPixelnRightAddresses()
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                int result = 0;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSE4750_GetCropToPixelnRightAddresses, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = parcel2.ReadInt();
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// Void command with only the token in the request. A remote exception is rethrown, and
            /// nothing else is read from the reply.
            /// </summary>
            public void SE4750_SetAllEnable()
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSE4750_SetAllEnable, parcel, parcel2, 0);
                    parcel2.ReadException();
                }
                finally
                {
                    parcel.Recycle();
                }
                
            }


            /// <summary>
            /// Same shape as SE4750_SetAllEnable, with a different transaction constant.
            /// </summary>
            public void SE4750_SetAllDisable()
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    remote.Transact(TransactionSE4750_SetAllDisable, parcel, parcel2, 0);
                    parcel2.ReadException();
                }
                finally
                {
                    parcel.Recycle();
                }

            }

            /// <summary>
            /// Same argument layout as SetSymbologyEnable: nIdent, then bEnable as 1 or 0. It goes
            /// out under a different transaction constant, so the remote treats it as a separate
            /// command. For example, (7, false) sends the token, 7, 0.
            /// </summary>
            public bool SE4750_SetSymbologyEnable(int nIdent, bool bEnable)
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteInt(nIdent);
                    parcel.WriteInt((bEnable) ? 1 : 0);
                    remote.Transact(TransactionSE4750_SetSymbologyEnable, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// nSupplement is sent unchanged as one int. The reply int is mapped to bool.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_Supplementals(int nSupplement)
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteInt(nSupplement);
                    remote.Transact(TransactionSE4750_SetUPC_EAN_JAN_Supplementals, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }

            /// <summary>
            /// nSupplementalsRedundancy is sent as one int, with no range check on this side.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_SupplementalsRedundancy(int nSupplementalsRedundancy)
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteInt(nSupplementalsRedundancy);
                    remote.Transact(TransactionSE4750_SetUPC_EAN_JAN_SupplementalsRedundancy, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }


            /// <summary>
            /// nAIMIDFormat is written as a single int. Returns true when the remote replies with a
            /// nonzero int.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_Supplemental_AIM_ID_Format(int nAIMIDFormat)
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteInt(nAIMIDFormat);
                    remote.Transact(TransactionSE4750_SetUPC_EAN_JAN_Supplemental_AIM_ID_Format, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }

            /// <summary>
            /// The flag goes as 1 or 0 after the token. For example, true sends 1, and a reply of 1
            /// returns true.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_TransmitUPCACheckDigit(bool bTransmitUPCACheckDigit)
            {
                Parcel parcel = Parcel.Obtain();
                Parcel parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteInt((bTransmitUPCACheckDigit) ? 1 : 0);
                    remote.Transact(TransactionSE4750_SetUPC_EAN_JAN_TransmitUPCACheckDigit, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }

            /// <summary>
            /// Same encoding as the UPCA variant, but sent under its own transaction constant. The
            /// reply int is mapped to bool, and both parcels are recycled in finally.
            /// </summary>
            public bool SE4750_SetUPC_EAN_JAN_TransmitUPCECheckDigit(bool bTransmitUPCECheckDigit)
            {
                Parcel  parcel = Parcel.Obtain();
                Parcel   parcel2 = Parcel.Obtain();
                bool result = false;
                try
                {
                    parcel.WriteInterfaceToken(descriptor);
                    parcel.WriteInt((bTransmitUPCECheckDigit) ? 1 : 0);
                    remote.Transact(TransactionSE4750_SetUPC_EAN_JAN_TransmitUPCECheckDigit, parcel, parcel2, 0);
                    parcel2.ReadException();
                    result = (parcel2.ReadInt() != 0);
                }
                finally
                {
                    parcel2.Recycle();
                    parcel.Recycle();
                }
                return result;
            }
        }
    }  
}
