/*
 * Sends integer and boolean settings, and queries for them, to a remote service over Android
 * Binder IPC. Every method follows the same pattern. It obtains a request Parcel and a reply
 * Parcel, writes the interface descriptor and, for setters, one int argument, then calls Transact
 * on the remote object with that method's transaction code. ReadException then rethrows any error
 * the service reported, and one int is read from the reply. Setters and boolean getters turn that
 * int into a bool by testing it against zero, while int getters return it unchanged. The only
 * state the methods share is the remote object and IBarcodeInterfaceStub's static descriptor and
 * transaction-code constants.
 */
using System;

using Android.OS;

namespace App.Torrador.Barcodetray
{
    public abstract partial class IBarcodeInterfaceStub : Binder, Android.OS.IInterface
    {
        public partial class Proxy : Java.Lang.Object, IBarcodeInterface
        {
            /// <summary>
            /// Sends nMinLength to the service and returns the service's answer as a bool. The
            /// value goes out unchanged with no range check on this side, so any int the caller
            /// passes, even a negative one, reaches the receiver. The whole round trip is
            /// synchronous, so the calling thread waits for the reply.
            /// </summary>
            public bool N4313_SetPlessyMinLength(int nMinLength)
            {
                // Obtain takes a Parcel from Android's shared pool instead of allocating a new
                // one. It must be handed back with Recycle, which the finally block does.
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                // Both parcels are obtained before the try, so the finally block can recycle them
                // without checking for null.
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                // The initial false satisfies C# definite assignment. On any failure the exception
                // leaves the method, so this default is not what an error returns.
                bool _result = false;
                try
                {
                    // The descriptor goes first so the receiving stub can confirm that the request
                    // targets this interface before it reads any argument.
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // Write order is the wire format: the receiver reads the token and then this
                    // one int. Adding or reordering writes here only works if the receiving side
                    // reads in the same new order.
                    _data.WriteInt(nMinLength);
                    // Transact hands both parcels to the remote object under this method's
                    // transaction code. TransactionFlags.None makes it a two-way call that blocks
                    // until the service has filled _reply, so a thread that must stay responsive
                    // stalls for the whole round trip.
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetPlessyMinLength, _data, _reply, Android.OS.TransactionFlags.None);
                    // The reply starts with a status written by the service. If the service threw,
                    // ReadException rethrows that error here and the ReadInt below is never
                    // reached.
                    _reply.ReadException();
                    // Setters report success as an int. Testing against zero maps 0 to false and
                    // every other value to true.
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    // Recycle runs on success and on exception alike and returns both parcels to
                    // the pool. Neither parcel may be read after this, which is why _result was
                    // copied out inside the try.
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Uses the same round trip as the minimum-length setter but a different transaction
            /// code, so the service tells the two calls apart only by that code, not by the
            /// argument. Nothing here compares nMaxLength with the minimum, so a maximum below the
            /// minimum is forwarded as given.
            /// </summary>
            public bool N4313_SetPlessyMaxLength(int nMaxLength)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nMaxLength);
                    // Both length setters send an identical parcel layout, token then one int.
                    // Swapping this code for TransactionN4313_SetPlessyMinLength would therefore
                    // set the other value without any error.
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetPlessyMaxLength, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }


            /// <summary>
            /// Forwards CheckChar as a plain int whose meaning the receiver decides. The reply int
            /// is folded into a bool, so a service reply of 2 and a reply of 1 both come back as
            /// true.
            /// </summary>
            public bool N4313_SetPlessyCheckChar(int CheckChar)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(CheckChar);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetPlessyCheckChar, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// A query with no argument: the request carries only the interface token, and the
            /// single reply int is returned as is rather than tested against zero. If the service
            /// reports an exception, it propagates to the caller and no value is returned.
            /// </summary>
            public int N4313_GetPlessyRedundancy()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetPlessyRedundancy, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    // The int is returned unchanged, so the caller sees the exact number the
                    // service wrote; for example, 3 stays 3.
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
            /// Paired by name with N4313_SetPlessyMinLength. It uses its own transaction code and
            /// returns the raw reply int with no conversion.
            /// </summary>
            public int N4313_GetPlessyMinLength()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    // The token is written even though no argument follows, so the receiving stub
                    // can still match the request to this interface.
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetPlessyMinLength, _data, _reply, Android.OS.TransactionFlags.None);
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
            /// Returns the raw maximum-length value from the service. Nothing is cached here, so
            /// each call is a fresh synchronous IPC round trip.
            /// </summary>
            public int N4313_GetPlessyMaxLength()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetPlessyMaxLength, _data, _reply, Android.OS.TransactionFlags.None);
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
            /// Returns the check-character setting as an int, the counterpart of
            /// N4313_SetPlessyCheckChar's argument. Unlike the setter's bool result, no zero test
            /// is applied here.
            /// </summary>
            public int N4313_GetPlessyCheckChar()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetPlessyCheckChar, _data, _reply, Android.OS.TransactionFlags.None);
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
            /// Forwards nRedundancy for another setting group. The parcel has the same shape as the
            /// Plessy setters (token, one int), so only the transaction code routes it. The result
            /// is true for any nonzero reply int.
            /// </summary>
            public bool N4313_SetStraight2of5IATARedundancy(int nRedundancy)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nRedundancy);
                    // The transaction code is the only thing that separates this call from the
                    // other redundancy setters in this class.
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetStraight2of5IATARedundancy, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Sends the minimum length for this setting group. As elsewhere, the argument is not
            /// checked against the matching maximum before it is sent.
            /// </summary>
            public bool N4313_SetStraight2of5IATAMinLength(int nMinLength)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nMinLength);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetStraight2of5IATAMinLength, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Sends the maximum length. Each bound goes out in its own round trip, so updating
            /// both takes two calls, and the first may succeed while the second throws.
            /// </summary>
            public bool N4313_SetStraight2of5IATAMaxLength(int nMaxLength)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nMaxLength);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetStraight2of5IATAMaxLength, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Returns the redundancy value for this group as the raw reply int.
            /// </summary>
            public int N4313_GetStraight2of5IATARedundancy()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetStraight2of5IATARedundancy, _data, _reply, Android.OS.TransactionFlags.None);
                    // ReadException must come first because the reply begins with the status the
                    // service wrote. Reading the int before it would take that status as the
                    // value, so a successful reply would read as 0.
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
            /// Reads back the minimum length for this group. No default is substituted on failure,
            /// because any exception thrown inside the try leaves the method after the finally
            /// block runs.
            /// </summary>
            public int N4313_GetStraight2of5IATAMinLength()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetStraight2of5IATAMinLength, _data, _reply, Android.OS.TransactionFlags.None);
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
            /// Returns the maximum length for this group; it is paired by name with
            /// N4313_SetStraight2of5IATAMaxLength.
            /// </summary>
            public int N4313_GetStraight2of5IATAMaxLength()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetStraight2of5IATAMaxLength, _data, _reply, Android.OS.TransactionFlags.None);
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
            /// Setter for the next group. Its layout matches the IATA redundancy setter, and only
            /// TransactionN4313_SetStraight2of5IndustrialRedundancy distinguishes it.
            /// </summary>
            public bool N4313_SetStraight2of5IndustrialRedundancy(int nRedundancy)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nRedundancy);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetStraight2of5IndustrialRedundancy, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    // For example, a reply int of 0 gives false and 1 gives true, and -1 also
                    // gives true because the test is only against zero.
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Forwards nMinLength unchanged. The bool result reflects only what the service
            /// answers, not any local validation.
            /// </summary>
            public bool N4313_SetStraight2of5IndustrialMinLength(int nMinLength)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nMinLength);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetStraight2of5IndustrialMinLength, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Forwards nMaxLength. Like the other length setters it accepts any int, including one
            /// smaller than the value last sent to the minimum setter.
            /// </summary>
            public bool N4313_SetStraight2of5IndustrialMaxLength(int nMaxLength)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nMaxLength);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetStraight2of5IndustrialMaxLength, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Returns the raw redundancy int for this group.
            /// </summary>
            public int N4313_GetStraight2of5IndustrialRedundancy()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetStraight2of5IndustrialRedundancy, _data, _reply, Android.OS.TransactionFlags.None);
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
            /// Returns the raw minimum length. Each call obtains and recycles its own two parcels
            /// in local variables, so concurrent calls do not share parcel state.
            /// </summary>
            public int N4313_GetStraight2of5IndustrialMinLength()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetStraight2of5IndustrialMinLength, _data, _reply, Android.OS.TransactionFlags.None);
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
            /// Returns the raw maximum length for this group, read from the reply after the status
            /// check.
            /// </summary>
            public int N4313_GetStraight2of5IndustrialMaxLength()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetStraight2of5IndustrialMaxLength, _data, _reply, Android.OS.TransactionFlags.None);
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
            /// Sends nOutput as an int selector whose meaning the receiver defines. The result is
            /// the service's zero-or-nonzero answer mapped to bool.
            /// </summary>
            public bool N4313_SetTelepenOutput(int nOutput)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nOutput);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetTelepenOutput, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Redundancy setter for this group, with the same wire format as the other redundancy
            /// setters: token, then one int.
            /// </summary>
            public bool N4313_SetTelepenRedundancy(int nRedundancy)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nRedundancy);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetTelepenRedundancy, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Forwards the minimum length for this group unchanged under its own transaction code.
            /// </summary>
            public bool N4313_SetTelepenMinLength(int nMinLength)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nMinLength);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetTelepenMinLength, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Forwards the maximum length. As with the minimum, no bound ordering is enforced
            /// before sending.
            /// </summary>
            public bool N4313_SetTelepenMaxLength(int nMaxLength)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nMaxLength);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetTelepenMaxLength, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Returns the output selector reported by the service as a raw int; this is the read
            /// side of N4313_SetTelepenOutput.
            /// </summary>
            public int N4313_GetTelepenOutput()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetTelepenOutput, _data, _reply, Android.OS.TransactionFlags.None);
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
            /// Returns the redundancy value for this group as the raw reply int, with no zero test.
            /// </summary>
            public int N4313_GetTelepenRedundancy()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetTelepenRedundancy, _data, _reply, Android.OS.TransactionFlags.None);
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
            /// Returns the minimum length for this group as the service reports it.
            /// </summary>
            public int N4313_GetTelepenMinLength()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetTelepenMinLength, _data, _reply, Android.OS.TransactionFlags.None);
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
            /// Returns the maximum length for this group. A service exception surfaces from
            /// ReadException instead of producing a value.
            /// </summary>
            public int N4313_GetTelepenMaxLength()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetTelepenMaxLength, _data, _reply, Android.OS.TransactionFlags.None);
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
            /// Sends nRedundancy for this group and maps the reply int to bool.
            /// </summary>
            public bool N4313_SetTriopticCodeRedundancy(int nRedundancy)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nRedundancy);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetTriopticCodeRedundancy, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Returns the redundancy for this group as the raw reply int.
            /// </summary>
            public int N4313_GetTriopticCodeRedundancy()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetTriopticCodeRedundancy, _data, _reply, Android.OS.TransactionFlags.None);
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
            /// Takes an int rather than a bool for the conversion option, so values other than 0
            /// and 1 pass through unchanged. Its getter, N4313_GetUPCAConvertUPCAtoEAN13, likewise
            /// returns an int.
            /// </summary>
            public bool N4313_SetUPCAConvertUPCAtoEAN13(int nConvert)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nConvert);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetUPCAConvertUPCAtoEAN13, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Takes a bool, but the request is written with WriteInt, so the flag is encoded as an
            /// int before it is sent.
            /// </summary>
            public bool N4313_SetUPCANumberSystem(bool bUse)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    // true becomes 1 and false becomes 0, the same encoding that the boolean
                    // getters decode with their zero test.
                    _data.WriteInt(((bUse ? 1 : 0)));
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetUPCANumberSystem, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Boolean flag setter. The bool it returns is the service's answer, separate from the
            /// flag sent, so passing true can still return false.
            /// </summary>
            public bool N4313_SetUPCACheckDigit(bool bUse)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(((bUse ? 1 : 0)));
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetUPCACheckDigit, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Sends the flag as 1 or 0 under its own transaction code; its read side is
            /// N4313_GetUPCA2DigitAddenda.
            /// </summary>
            public bool N4313_SetUPCA2DigitAddenda(bool bUse)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(((bUse ? 1 : 0)));
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetUPCA2DigitAddenda, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Uses the same encoding as the two-digit variant. The two flags are sent in separate
            /// calls, so enabling both takes two round trips.
            /// </summary>
            public bool N4313_SetUPCA5DigitAddenda(bool bUse)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(((bUse ? 1 : 0)));
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetUPCA5DigitAddenda, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Boolean setter. If the service throws, ReadException rethrows it and the caller gets
            /// no bool at all, while the finally block still recycles the parcels.
            /// </summary>
            public bool N4313_SetUPCAAddendaRequired(bool bUse)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(((bUse ? 1 : 0)));
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetUPCAAddendaRequired, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Boolean setter for the separator flag, sent as 1 or 0, with the reply int folded to
            /// bool.
            /// </summary>
            public bool N4313_SetUPCAAddendaSeparator(bool bUse)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(((bUse ? 1 : 0)));
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetUPCAAddendaSeparator, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Takes an int, unlike the neighbouring bool setters, and forwards it as is.
            /// </summary>
            public bool N4313_SetUPCARedundancy(int nRedundancy)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nRedundancy);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetUPCARedundancy, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Takes nConcatenation as an int selector rather than a bool, so values beyond 0 and 1
            /// reach the receiver unchanged.
            /// </summary>
            public bool N4313_SetUPCA_EAN13withExtendedCouponCode(int nConcatenation)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nConcatenation);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetUPCA_EAN13withExtendedCouponCode, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Forwards nCodeOutput as an int. The bool result only reports whether the service
            /// answered with a nonzero int.
            /// </summary>
            public bool N4313_SetUPCA_Code128CouponCodeOutput(int nCodeOutput)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nCodeOutput);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetUPCA_Code128CouponCodeOutput, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Sends nRequiredCouponCode as an int under its own code. The next setter has the same
            /// parameter name, but each call goes to a different transaction.
            /// </summary>
            public bool N4313_SetUPCA_NumberSystem4AddendaRequired(int nRequiredCouponCode)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nRequiredCouponCode);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetUPCA_NumberSystem4AddendaRequired, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Counterpart of the previous setter, with the same int argument and reply handling
            /// but its own transaction code.
            /// </summary>
            public bool N4313_SetUPCA_NumberSystem5AddendaRequired(int nRequiredCouponCode)
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    _data.WriteInt(nRequiredCouponCode);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_SetUPCA_NumberSystem5AddendaRequired, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Returns an int, matching the int its setter takes, so callers compare it against the
            /// same int values they pass to that setter.
            /// </summary>
            public int N4313_GetUPCAConvertUPCAtoEAN13()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                int _result = 0;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetUPCAConvertUPCAtoEAN13, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    // The raw int is returned, so a selector value such as 2 comes back as 2
                    // rather than collapsing to true.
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
            /// Boolean getter: the request holds only the token, and the reply int is folded to
            /// bool, the reverse of the setter's 1/0 encoding.
            /// </summary>
            public bool N4313_GetUPCANumberSystem()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetUPCANumberSystem, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    // For example, the setter sends 1 for true. If the service replies with that
                    // same 1, this yields true, while 0 yields false.
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Returns the check-digit flag as a bool decoded from the reply int.
            /// </summary>
            public bool N4313_GetUPCACheckDigit()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetUPCACheckDigit, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Reads the two-digit flag. The boolean getters are independent, so reading every flag
            /// costs one synchronous round trip per flag.
            /// </summary>
            public bool N4313_GetUPCA2DigitAddenda()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetUPCA2DigitAddenda, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Reads the five-digit flag, mapping any nonzero reply to true.
            /// </summary>
            public bool N4313_GetUPCA5DigitAddenda()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetUPCA5DigitAddenda, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }
            /// <summary>
            /// Reads the required flag. Any nonzero reply counts as true, and a service error is
            /// rethrown rather than returned as false.
            /// </summary>
            public bool N4313_GetUPCAAddendaRequired()
            {
                Android.OS.Parcel _data = Android.OS.Parcel.Obtain();
                Android.OS.Parcel _reply = Android.OS.Parcel.Obtain();
                bool _result = false;
                try
                {
                    _data.WriteInterfaceToken(IBarcodeInterfaceStub.descriptor);
                    this.remote.Transact(IBarcodeInterfaceStub.TransactionN4313_GetUPCAAddendaRequired, _data, _reply, Android.OS.TransactionFlags.None);
                    _reply.ReadException();
                    _result = 0 != _reply.ReadInt();
                }
                finally
                {
                    _reply.Recycle();
                    _data.Recycle();
                }
                return _result;
            }

        }
    }
}
