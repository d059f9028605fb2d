/*
 * A client-side Binder proxy for configuring a barcode scanning engine from another process: each
 * method packs its arguments into a Parcel, sends a synchronous transaction to the object held in
 * `remote`, and unpacks one int from the reply. Every method runs the same sequence. It obtains a
 * request and a reply parcel, writes the interface token from `IBarcodeInterfaceStub.descriptor`,
 * and writes zero or one int argument. It then calls Transact with that method's own transaction
 * code, lets ReadException rethrow any error reported in the reply, and reads the result. Setters
 * turn the reply int into a bool by comparing it with zero; getters return either that bool or the
 * raw int. The write order in each method must match what the receiving side reads for the same
 * transaction code, and both parcels are recycled in a finally block on every path.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Java.Security;
using AndroidString = Java.Lang.String;


namespace App.Torrador.Barcodetray {
  public abstract partial class IBarcodeInterfaceStub : Android.OS.Binder, Android.OS.IInterface, Android.Runtime.IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable, IBarcodeInterface {

    public partial class Proxy : Java.Lang.Object, IBarcodeInterface, Android.OS.IInterface, Android.Runtime.IJavaObject, System.IDisposable, Java.Interop.IJavaPeerable {

      /// <summary>
      /// Sends `flip` as the only argument under TransactionEX25_SetImageFlip and returns whether
      /// the reply int was nonzero. The value is passed through unchecked, so any range rule for it
      /// is applied by the receiving side.
      /// </summary>
      public bool EX25_SetImageFlip (int flip) {
        // Obtain takes parcels from the platform pool instead of allocating new ones. Each parcel
        // obtained here goes back through Recycle in the finally block, so nothing may keep a
        // reference to `_data` or `_reply` after this method returns.
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          // The interface token has to be written before any argument, because the receiving side
          // reads the parcel in order. The token lets that side check that the request is meant
          // for this interface.
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (flip);
          // TransactionFlags.None makes this a blocking two-way call: the thread waits until the
          // remote side has filled `_reply`. A one-way flag would return at once with an empty
          // reply, and the reads below would not get the remote answer. The bool that Transact
          // returns is not checked.
          this.remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetImageFlip, _data, _reply, Android.OS.TransactionFlags.None);
          // ReadException must come before ReadInt because the reply starts with an exception
          // header. If the remote side reported an error, the exception is thrown here, the
          // finally block still recycles both parcels, and `_result` is never returned.
          _reply.ReadException ();
          // Any nonzero reply counts as true. For example, a reply of 1 or -1 gives true, and a
          // reply of 0 gives false.
          _result = _reply.ReadInt () != 0;
        } finally {
          // Recycling sits in finally so that a thrown remote exception, or a Transact that
          // throws, still returns both pooled parcels. `_result` is a plain bool copied out before
          // this point, so it can still be returned after the parcels are recycled.
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Has the same request shape as EX25_SetImageFlip, under
      /// TransactionEX25_SetImagerDecodeMode: one int goes out and one int comes back as a bool.
      /// </summary>
      public bool EX25_SetImagerDecodeMode (int decode_mode) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          // `decode_mode` is sent exactly as given, with no mapping on this side, so the meaning
          // of each int value is decided by the receiving side.
          _data.WriteInt (decode_mode);
          // The transaction code is what selects the remote handler. Sending this same parcel
          // under a different code would make the remote side read `decode_mode` as that other
          // method's argument.
          this.remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetImagerDecodeMode, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Sends `search_area` under TransactionEX25_SetInitial1DSearchArea. A remote failure shows
      /// up as an exception from ReadException, not as a false result, so false means only that the
      /// remote side answered 0.
      /// </summary>
      public bool EX25_SetInitial1DSearchArea (int search_area) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          // There is one int after the token and nothing else; the receiving side must read
          // exactly one int for this code, or the slots will not line up.
          _data.WriteInt (search_area);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetInitial1DSearchArea, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Passes `light_goal` straight through as one int. Like the other EX25 setters, it returns
      /// true for any nonzero reply.
      /// </summary>
      public bool EX25_SetLightingGoal (int light_goal) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (light_goal);
          // The call blocks the current thread until the remote side replies, so this setter, like
          // every method here, carries the cost of a full cross-process round trip.
          this.remote.Transact (IBarcodeInterfaceStub.TransactionEX25_SetLightingGoal, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Writes `nLength` as the only argument after the token, under
      /// TransactionSE1524_SetCodabarLength1. SE1524_GetCodabarLength1 sends the matching read
      /// request, so a caller can read the value back to confirm a set.
      /// </summary>
      public bool SE1524_SetCodabarLength1 (int nLength) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (nLength);
          // The length is not checked on this side; a value such as 0 or -5 is sent exactly as
          // given.
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCodabarLength1, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Identical to SE1524_SetCodabarLength1 apart from the transaction code. The two Codabar
      /// lengths are told apart only by TransactionSE1524_SetCodabarLength1 versus
      /// TransactionSE1524_SetCodabarLength2.
      /// </summary>
      public bool SE1524_SetCodabarLength2 (int nLength) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (nLength);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCodabarLength2, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Booleans cross the Binder boundary as ints: true is written as 1 and false as 0, and the
      /// reply is turned back into a bool by testing it against zero.
      /// </summary>
      public bool SE1524_SetCodabarCLSIEditing (bool bUse) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          // The receiving side must read this slot as an int, because WriteInt puts a full int in
          // the parcel, not a single boolean byte.
          _data.WriteInt (bUse ? 1 : 0);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCodabarCLSIEditing, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Uses the same encoding as SE1524_SetCodabarCLSIEditing under its own code. For example,
      /// passing false sends 0, and a reply of 1 still returns true, because the result reports the
      /// remote answer, not the flag that was sent.
      /// </summary>
      public bool SE1524_SetCodabarNOTISEditing (bool bUse) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (bUse ? 1 : 0);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCodabarNOTISEditing, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Getters write only the interface token, with no arguments, and this one returns the reply
      /// int unchanged. Whatever number the remote side reports, including 0 or a negative value,
      /// reaches the caller as is.
      /// </summary>
      public int SE1524_GetCodabarLength1 () {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        int _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCodabarLength1, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          // Unlike the bool methods, there is no != 0 test here: a reply of 12 returns 12.
          _result = _reply.ReadInt ();
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Reads the second Codabar length. The request differs from SE1524_GetCodabarLength1 only in
      /// its transaction code, so swapping the two codes would silently swap the values returned.
      /// </summary>
      public int SE1524_GetCodabarLength2 () {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        int _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCodabarLength2, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt ();
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Returns the remote flag as a bool by testing the reply int against zero, which mirrors the
      /// 1/0 encoding written by SE1524_SetCodabarCLSIEditing.
      /// </summary>
      public bool SE1524_GetCodabarCLSIEditing () {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCodabarCLSIEditing, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          // A reply of 0 reads as false and any other value reads as true, so this cannot tell a
          // remote 1 from a remote 2.
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Reads the flag set through SE1524_SetCodabarNOTISEditing. The request carries only the
      /// token, and the reply carries one int that becomes a bool.
      /// </summary>
      public bool SE1524_GetCodabarNOTISEditing () {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCodabarNOTISEditing, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Uses the same int-setter pattern as the Codabar lengths, under
      /// TransactionSE1524_SetCode39Length1. The paired getter is SE1524_GetCode39Length1.
      /// </summary>
      public bool SE1524_SetCode39Length1 (int nLength) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          // `nLength` is written after the token with no conversion; its valid range is decided by
          // the receiving side.
          _data.WriteInt (nLength);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCode39Length1, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// The second Code 39 length, kept apart from the first only by
      /// TransactionSE1524_SetCode39Length2.
      /// </summary>
      public bool SE1524_SetCode39Length2 (int nLength) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (nLength);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCode39Length2, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Takes an int rather than a bool, so the verification setting is one value out of whatever
      /// set the remote side accepts. SE1524_GetCode39CheckDigitVerification returns that value as
      /// a raw int, not as a bool.
      /// </summary>
      public bool SE1524_SetCode39CheckDigitVerification (int nVerification) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (nVerification);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCode39CheckDigitVerification, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// `bTranslate` is written as 1 or 0, like every bool parameter here. The return value still
      /// reflects only the remote reply, not the flag that was sent.
      /// </summary>
      public bool SE1524_SetCode39TransmitCheckDigit (bool bTranslate) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (bTranslate ? 1 : 0);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCode39TransmitCheckDigit, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Sends the Full ASCII flag as 1 or 0 under TransactionSE1524_SetCode39FullAsciiConversion.
      /// SE1524_GetCode39FullAsciiConversion reads it back through the same zero test.
      /// </summary>
      public bool SE1524_SetCode39FullAsciiConversion (bool bFullAsciiConversion) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (bFullAsciiConversion ? 1 : 0);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCode39FullAsciiConversion, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Returns the first Code 39 length as the raw reply int, with no bool conversion.
      /// </summary>
      public int SE1524_GetCode39Length1 () {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        int _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCode39Length1, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt ();
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Returns the second Code 39 length as a raw int. The request carries only the token, under
      /// TransactionSE1524_GetCode39Length2.
      /// </summary>
      public int SE1524_GetCode39Length2 () {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        int _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCode39Length2, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt ();
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Returns an int, not a bool, to match the int argument of
      /// SE1524_SetCode39CheckDigitVerification. For example, a remote value of 2 comes back as 2,
      /// not as true.
      /// </summary>
      public int SE1524_GetCode39CheckDigitVerification () {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        int _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCode39CheckDigitVerification, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          // The raw int is returned unchanged, so the caller must interpret the value using the
          // same set that was passed to the setter.
          _result = _reply.ReadInt ();
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Reads the transmit-check-digit flag back as a bool; any nonzero reply gives true.
      /// </summary>
      public bool SE1524_GetCode39TransmitCheckDigit () {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCode39TransmitCheckDigit, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Reads the Full ASCII flag. The reply int goes through the same != 0 test that the setter
      /// uses for its own reply.
      /// </summary>
      public bool SE1524_GetCode39FullAsciiConversion () {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCode39FullAsciiConversion, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Sends `bConvert` as 1 or 0 under TransactionSE1524_SetCode32ConvertCode39ToCode32 and
      /// returns true for any nonzero reply.
      /// </summary>
      public bool SE1524_SetCode32ConvertCode39ToCode32 (bool bConvert) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (bConvert ? 1 : 0);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCode32ConvertCode39ToCode32, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Sends `bPrefix` as 1 or 0. It shares the bool-setter layout, token then one int, so only
      /// the transaction code separates it from the other flag setters.
      /// </summary>
      public bool SE1524_SetCode32Prefix (bool bPrefix) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (bPrefix ? 1 : 0);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCode32Prefix, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Reads back the flag written by SE1524_SetCode32ConvertCode39ToCode32, as a bool.
      /// </summary>
      public bool SE1524_GetCode32ConvertCode39ToCode32 () {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCode32ConvertCode39ToCode32, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Reads back the prefix flag. If the remote side throws, ReadException rethrows it here, and
      /// the parcels are still recycled.
      /// </summary>
      public bool SE1524_GetCode32Prefix () {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCode32Prefix, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Sets the first Code 93 length with the same one-int request used for the Codabar and Code
      /// 39 lengths.
      /// </summary>
      public bool SE1524_SetCode93Length1 (int nLength) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (nLength);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCode93Length1, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Sets the second Code 93 length under TransactionSE1524_SetCode93Length2. Like the other
      /// length setters, it does no range check of its own.
      /// </summary>
      public bool SE1524_SetCode93Length2 (int nLength) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (nLength);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetCode93Length2, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Returns the first Code 93 length as a raw int.
      /// </summary>
      public int SE1524_GetCode93Length1 () {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        int _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCode93Length1, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt ();
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Returns the second Code 93 length as a raw int; it is the read counterpart of
      /// SE1524_SetCode93Length2.
      /// </summary>
      public int SE1524_GetCode93Length2 () {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        int _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetCode93Length2, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt ();
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Sets the first Discrete 2 of 5 length. `nLength` is the only int after the token.
      /// </summary>
      public bool SE1524_SetDiscrete2of5Length1 (int nLength) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (nLength);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetDiscrete2of5Length1, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Sets the second Discrete 2 of 5 length, kept apart from the first only by its transaction
      /// code.
      /// </summary>
      public bool SE1524_SetDiscrete2of5Length2 (int nLength) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (nLength);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetDiscrete2of5Length2, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Returns the first Discrete 2 of 5 length unchanged from the reply.
      /// </summary>
      public int SE1524_GetDiscrete2of5Length1 () {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        int _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetDiscrete2of5Length1, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt ();
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Returns the second Discrete 2 of 5 length unchanged from the reply.
      /// </summary>
      public int SE1524_GetDiscrete2of5Length2 () {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        int _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_GetDiscrete2of5Length2, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt ();
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Takes an int mode rather than an on/off flag. `nSupplemental` goes out as given, and the
      /// result is only whether the remote side replied nonzero.
      /// </summary>
      public bool SE1524_SetUPCEANDecodeSupplementals (int nSupplemental) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (nSupplemental);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANDecodeSupplementals, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Sends `nRedundancy` as one int under
      /// TransactionSE1524_SetUPCEANDecodeSupplementalsRedundancy. This proxy offers no getter for
      /// it, so the value cannot be read back through this class.
      /// </summary>
      public bool SE1524_SetUPCEANDecodeSupplementalsRedundancy (int nRedundancy) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (nRedundancy);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANDecodeSupplementalsRedundancy, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Sends the UPC-A transmit-check-digit flag as 1 or 0.
      /// </summary>
      public bool SE1524_SetUPCEANTransmitUPCACheckDigit (bool bTranslate) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (bTranslate ? 1 : 0);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANTransmitUPCACheckDigit, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Identical to SE1524_SetUPCEANTransmitUPCACheckDigit except for the transaction code, which
      /// routes the flag to the UPC-E setting.
      /// </summary>
      public bool SE1524_SetUPCEANTransmitUPCECheckDigit (bool bTranslate) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (bTranslate ? 1 : 0);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANTransmitUPCECheckDigit, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// The UPC-E1 form of the transmit-check-digit setter; it is the third of three that differ
      /// only by code.
      /// </summary>
      public bool SE1524_SetUPCEANTransmitUPCE1CheckDigit (bool bTranslate) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (bTranslate ? 1 : 0);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANTransmitUPCE1CheckDigit, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Sends the UPC-A preamble choice as a raw int. The meaning of each value is defined by the
      /// receiving side.
      /// </summary>
      public bool SE1524_SetUPCEANUPCAPreamble (int nPreamble) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (nPreamble);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANUPCAPreamble, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Sends the UPC-E preamble choice under TransactionSE1524_SetUPCEANUPCEPreamble, using the
      /// same layout as the UPC-A version.
      /// </summary>
      public bool SE1524_SetUPCEANUPCEPreamble (int nPreamble) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (nPreamble);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANUPCEPreamble, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Sends the UPC-E1 preamble choice. Only the code separates the three preamble setters, so
      /// they must stay paired with the matching constants.
      /// </summary>
      public bool SE1524_SetUPCEANUPCE1Preamble (int nPreamble) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (nPreamble);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANUPCE1Preamble, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Sends `bConvert` as 1 or 0 under TransactionSE1524_SetUPCEANConvertUPCEToA and returns
      /// true for any nonzero reply.
      /// </summary>
      public bool SE1524_SetUPCEANConvertUPCEToA (bool bConvert) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (bConvert ? 1 : 0);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANConvertUPCEToA, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Sends the UPC-E1 conversion flag. The request layout matches
      /// SE1524_SetUPCEANConvertUPCEToA exactly.
      /// </summary>
      public bool SE1524_SetUPCEANConvertUPCE1ToA (bool bConvert) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (bConvert ? 1 : 0);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANConvertUPCE1ToA, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Sends `bExtend` as 1 or 0 under TransactionSE1524_SetUPCEANEAN8ZeroExtend.
      /// </summary>
      public bool SE1524_SetUPCEANEAN8ZeroExtend (bool bExtend) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (bExtend ? 1 : 0);
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANEAN8ZeroExtend, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }

      /// <summary>
      /// Sends `nSecurityLevel` as one int and reports whether the remote side replied nonzero. A
      /// remote error surfaces as an exception from ReadException, not as false.
      /// </summary>
      public bool SE1524_SetUPCEANSecurityLevel (int nSecurityLevel) {
        Android.OS.Parcel _data = Android.OS.Parcel.Obtain ();
        Android.OS.Parcel _reply = Android.OS.Parcel.Obtain ();
        bool _result;
        try {
          _data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
          _data.WriteInt (nSecurityLevel);
          // A blocking call, like every other method here; the reply must be complete before
          // ReadException and ReadInt run on it.
          this.remote.Transact (IBarcodeInterfaceStub.TransactionSE1524_SetUPCEANSecurityLevel, _data, _reply, Android.OS.TransactionFlags.None);
          _reply.ReadException ();
          _result = _reply.ReadInt () != 0;
        } finally {
          // This runs whether Transact and the reads succeed or throw, so every call returns both
          // pooled parcels exactly once.
          _reply.Recycle ();
          _data.Recycle ();
        }
        return _result;
      }
    }
  }
}
