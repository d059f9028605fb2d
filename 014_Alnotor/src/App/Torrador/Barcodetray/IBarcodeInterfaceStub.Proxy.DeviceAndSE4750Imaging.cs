/*
 * Client-side Binder proxy methods for the barcode interface: each one packs its arguments into a
 * freshly obtained Parcel behind the interface descriptor token, sends a synchronous transaction
 * to remote under its own transaction code from IBarcodeInterfaceStub, rethrows any exception the
 * service reported, and then decodes at most one return value from the reply. The methods share no
 * state apart from remote and the descriptor and code constants, and each call obtains its own
 * parcels, so no call order is required between them. Booleans travel as ints, with 1 or 0 going
 * out and any nonzero value read back as true. Strings and floats use the matching Parcel writers
 * and readers. Methods without the SE4750_ prefix cover general scanner, key and device settings,
 * and the SE4750_ methods send the same kind of request under their own codes.
 */
#pragma warning disable 1591

namespace App.Torrador.Barcodetray
{
	public abstract partial class IBarcodeInterfaceStub : global::Android.OS.Binder, global::Android.OS.IInterface, IBarcodeInterface
	{
		public partial class Proxy : global::Java.Lang.Object, global::Android.OS.IInterface, IBarcodeInterface
		{
			/// <summary>
			/// Sends only the interface token and returns the service's answer as a boolean, read
			/// from a single int in the reply.
			/// </summary>
			public bool GetModifyCharacterEnable ()
			{
				// Parcel.Obtain takes parcels from a shared pool. The finally block hands them
				// back with Recycle, so they are released even when Transact or ReadException
				// throws.
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					// The token has to be the first thing in the request, because the receiving
					// side checks it against its own descriptor before it reads any arguments.
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					// Flags 0 make this a blocking two-way call, so _reply is filled before
					// Transact returns. The transaction code selects the operation on the service
					// side, and the same request under a different code would run a different
					// operation.
					remote.Transact (IBarcodeInterfaceStub.TransactionGetModifyCharacterEnable, _data, _reply, 0);
					// ReadException consumes the status header at the front of the reply and
					// throws if the service reported an error. It must come before the result
					// read, or the header would be decoded as the result.
					_reply.ReadException ();
					// The service answers with an int. For example, 1 gives true, 0 gives false,
					// and any other nonzero value such as 2 also gives true.
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				// The return happens after the finally block has recycled both parcels. This is
				// fine because _result is a plain value copied out beforehand.
				return _result;
			}

			/// <summary>
			/// strCharacter may be null, and WriteString encodes null separately from an empty
			/// string, so the service can tell the two apart. The boolean result comes back as a
			/// nonzero int.
			/// </summary>
			public bool SetModifiyGSCharacter (string? strCharacter)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// Parcel data is sequential, so arguments go after the token in exactly the
					// order the receiver reads them.
					_data.WriteString (strCharacter);

					remote.Transact (IBarcodeInterfaceStub.TransactionSetModifiyGSCharacter, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns whatever string the service wrote. If the service wrote null, ReadString
			/// yields null, which the nullable return type passes through unchanged.
			/// </summary>
			public string? GetModifiyGSCharacter ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				string _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionGetModifiyGSCharacter, _data, _reply, 0);
					_reply.ReadException ();
					// The value is read straight after the status header. No default value is
					// substituted when it is null or empty.
					_result = _reply.ReadString ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// enable cannot be written as a bool here, so it is sent as an int.
			/// </summary>
			public bool SetRDPKeyEnable (bool enable)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					// The ternary maps true to 1 and false to 0, matching the nonzero test that
					// the getters use on the way back.
					_data.WriteInt (enable ? 1 : 0);

					remote.Transact (IBarcodeInterfaceStub.TransactionSetRDPKeyEnable, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads the state that SetRDPKeyEnable changes. This method sends no arguments and
			/// returns true for any nonzero reply int.
			/// </summary>
			public bool GetRDPKeyEnable ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionGetRDPKeyEnable, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends no arguments and reads no result. The reply is still examined so that a
			/// failure reported by the service surfaces as an exception here.
			/// </summary>
			public void SetAllSymbologyEnable ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSetAllSymbologyEnable, _data, _reply, 0);
					// The status header is the only thing read from the reply in this void method.
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}

			/// <summary>
			/// Has the same shape as SetAllSymbologyEnable and differs only in its transaction
			/// code.
			/// </summary>
			public void SetAllSymbologyDisable ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSetAllSymbologyDisable, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}

			/// <summary>
			/// Writes two ints in order, the identifier and then the flag. For example, (5, true)
			/// sends 5 then 1. nIdentifier is not range-checked here, so only the service decides
			/// which values are valid.
			/// </summary>
			public bool SetSymbologyEnable (int nIdentifier, bool bEnable)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nIdentifier);
					_data.WriteInt (bEnable ? 1 : 0);

					remote.Transact (IBarcodeInterfaceStub.TransactionSetSymbologyEnable, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the service's string for the barcode type, which is null if the service
			/// wrote null.
			/// </summary>
			public string? GetBarcodeType ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				string _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionGetBarcodeType, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadString ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Has the same request and reply layout as GetBarcodeType, under its own transaction
			/// code.
			/// </summary>
			public string? GetPDAModel ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				string _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionGetPDAModel, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadString ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// key_name is an int passed through unchanged. For example, (3, false) sends 3 then 0,
			/// and the reply int is turned into the returned boolean.
			/// </summary>
			public bool SetScanKeyEnable (int key_name, bool enable)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (key_name);
					_data.WriteInt (enable ? 1 : 0);

					remote.Transact (IBarcodeInterfaceStub.TransactionSetScanKeyEnable, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Unlike the other getters, this one sends an argument, because the service answers
			/// for the single key that key_name selects.
			/// </summary>
			public bool GetScanKeyEnable (int key_name)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (key_name);

					remote.Transact (IBarcodeInterfaceStub.TransactionGetScanKeyEnable, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the flag as 1 or 0 and returns true when the reply int is nonzero.
			/// </summary>
			public bool SetNotiIconEnable (bool enable)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (enable ? 1 : 0);

					remote.Transact (IBarcodeInterfaceStub.TransactionSetNotiIconEnable, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends only the token and code. Apart from an exception the service may report,
			/// nothing comes back.
			/// </summary>
			public void SE4750_StartVideo ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_StartVideo, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}

			/// <summary>
			/// Uses the same void, argument-free pattern as SE4750_StartVideo under its own code.
			/// </summary>
			public void SE4750_StopVideo ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_StopVideo, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}

			/// <summary>
			/// The reply carries only the status header, so no image data is returned through this
			/// call.
			/// </summary>
			public void SE4750_TakeSnap ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_TakeSnap, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}

			/// <summary>
			/// nPWLevel goes out unchecked, so any int reaches the service. The service's answer
			/// comes back as a nonzero-means-true int.
			/// </summary>
			public bool SE4750_SetIllumiationPowerLevel (int nPWLevel)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nPWLevel);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetIllumiationPowerLevel, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the reply int as is, with no nonzero-to-boolean conversion, so the level
			/// reads back as the number the service sent.
			/// </summary>
			public int SE4750_GetIllumiationPowerLevel ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				int _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetIllumiationPowerLevel, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// The flag is encoded as 1 or 0, and the result is true when the service replies with
			/// a nonzero int.
			/// </summary>
			public bool SE4750_SetPicklistMode (bool bEnable)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bEnable ? 1 : 0);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetPicklistMode, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads back the state set by SE4750_SetPicklistMode as a nonzero-means-true int.
			/// </summary>
			public bool SE4750_GetPicklistMode ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetPicklistMode, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// The timeout is written with WriteFloat, so a value such as 0.5f arrives as a float,
			/// not an int. The success flag still comes back as an int.
			/// </summary>
			public bool SE4750_SetTimeoutDecodeSameSymbol (float fTimeout)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteFloat (fTimeout);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetTimeoutDecodeSameSymbol, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// The reply is read with ReadFloat, so the service must place a float right after the
			/// status header for this value to decode correctly.
			/// </summary>
			public float SE4750_GetTimeoutDecodeSameSymbol ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				float _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetTimeoutDecodeSameSymbol, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadFloat ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// nChar is sent as a raw int with no check or conversion to a character on this side.
			/// </summary>
			public bool SE4750_SetTransmitCodeIDCharacter (int nChar)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nChar);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetTransmitCodeIDCharacter, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the int exactly as the service wrote it, matching the int sent by
			/// SE4750_SetTransmitCodeIDCharacter.
			/// </summary>
			public int SE4750_GetTransmitCodeIDCharacter ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				int _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetTransmitCodeIDCharacter, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// bTrasmit is encoded as 1 or 0, like every other boolean argument in this proxy.
			/// </summary>
			public bool SE4750_SetTransmitNoReadMessage (bool bTrasmit)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bTrasmit ? 1 : 0);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetTransmitNoReadMessage, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns true for any nonzero reply int.
			/// </summary>
			public bool SE4750_GetTransmitNoReadMessage ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetTransmitNoReadMessage, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the flag as 1 or 0 and returns whether the service replied nonzero.
			/// </summary>
			public bool SE4750_SetFuzzy1DProcessing (bool bProcessing)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bProcessing ? 1 : 0);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetFuzzy1DProcessing, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads back the value set by SE4750_SetFuzzy1DProcessing.
			/// </summary>
			public bool SE4750_GetFuzzy1DProcessing ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetFuzzy1DProcessing, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Uses the same boolean setter pattern: one int argument and one int result.
			/// </summary>
			public bool SE4750_SetMobilePhoneDisplayMode (bool bEnable)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bEnable ? 1 : 0);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetMobilePhoneDisplayMode, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns true for any nonzero reply int, as the other boolean getters do.
			/// </summary>
			public bool SE4750_GetMobilePhoneDisplayMode ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetMobilePhoneDisplayMode, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends the cropping flag as 1 or 0. The four edge values are set by separate
			/// transactions below, so each call changes only its own setting.
			/// </summary>
			public bool SE4750_SetImageCropping (bool bEnable)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bEnable ? 1 : 0);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetImageCropping, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Reads back the flag set by SE4750_SetImageCropping.
			/// </summary>
			public bool SE4750_GetImageCropping ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetImageCropping, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// nTop is passed through unchecked. Nothing here compares it with the bottom, left or
			/// right values, so consistency between the edges is left to the service.
			/// </summary>
			public bool SE4750_SetCropToPixelTopAddresses (int nTop)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nTop);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetCropToPixelTopAddresses, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the top value as a raw int from the reply.
			/// </summary>
			public int SE4750_GetCropToPixelTopAddresses ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				int _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetCropToPixelTopAddresses, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends nBottom as an int, with the same unchecked pattern as the top-edge setter.
			/// </summary>
			public bool SE4750_SetCropToPixelBottomAddresses (int nBottom)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nBottom);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetCropToPixelBottomAddresses, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the bottom value as the raw reply int.
			/// </summary>
			public int SE4750_GetCropToPixelnBottomAddresses ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				int _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetCropToPixelnBottomAddresses, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends nLeft unchecked and returns the service's nonzero-means-true answer.
			/// </summary>
			public bool SE4750_SetCropToPixelLeftAddresses (int nLeft)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nLeft);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetCropToPixelLeftAddresses, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the left value as the raw reply int.
			/// </summary>
			public int SE4750_GetCropToPixelnLeftAddresses ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				int _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetCropToPixelnLeftAddresses, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends nRight unchecked, in the same way as the other three edge setters.
			/// </summary>
			public bool SE4750_SetCropToPixelRightAddresses (int nRight)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nRight);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetCropToPixelRightAddresses, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Returns the right value as the raw reply int.
			/// </summary>
			public int SE4750_GetCropToPixelnRightAddresses ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				int _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_GetCropToPixelnRightAddresses, _data, _reply, 0);
					_reply.ReadException ();
					_result = _reply.ReadInt ();
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// A void call with no arguments, in which only a reported exception comes back.
			/// </summary>
			public void SE4750_SetAllEnable ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetAllEnable, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}

			/// <summary>
			/// Mirrors SE4750_SetAllEnable under its own transaction code.
			/// </summary>
			public void SE4750_SetAllDisable ()
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetAllDisable, _data, _reply, 0);
					_reply.ReadException ();
				} finally {
					_data.Recycle ();
				}
			}

			/// <summary>
			/// The argument layout matches SetSymbologyEnable, an int followed by a 1 or 0 flag,
			/// but a separate transaction code routes it to a different operation.
			/// </summary>
			public bool SE4750_SetSymbologyEnable (int nIdent, bool bEnable)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nIdent);
					_data.WriteInt (bEnable ? 1 : 0);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetSymbologyEnable, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// nSupplement is sent as a raw int, so its valid values are decided entirely by the
			/// service.
			/// </summary>
			public bool SE4750_SetUPC_EAN_JAN_Supplementals (int nSupplement)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nSupplement);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_Supplementals, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Sends one int and returns the service's answer as a boolean.
			/// </summary>
			public bool SE4750_SetUPC_EAN_JAN_SupplementalsRedundancy (int nSupplementalsRedundancy)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nSupplementalsRedundancy);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_SupplementalsRedundancy, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// nAIMIDFormat is passed through unchanged, following the same int-in, boolean-out
			/// pattern as the other SE4750_SetUPC_EAN_JAN_ methods.
			/// </summary>
			public bool SE4750_SetUPC_EAN_JAN_Supplemental_AIM_ID_Format (int nAIMIDFormat)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (nAIMIDFormat);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_Supplemental_AIM_ID_Format, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// The flag is sent as 1 or 0, and the reply is read as nonzero-means-true.
			/// </summary>
			public bool SE4750_SetUPC_EAN_JAN_TransmitUPCACheckDigit (bool bTransmitUPCACheckDigit)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bTransmitUPCACheckDigit ? 1 : 0);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_TransmitUPCACheckDigit, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}

			/// <summary>
			/// Has the same layout as the UPC-A check-digit setter under its own transaction code,
			/// so the two settings are changed independently.
			/// </summary>
			public bool SE4750_SetUPC_EAN_JAN_TransmitUPCECheckDigit (bool bTransmitUPCECheckDigit)
			{
				global::Android.OS.Parcel	_data = global::Android.OS.Parcel.Obtain ();
				global::Android.OS.Parcel	_reply = global::Android.OS.Parcel.Obtain ();
				bool _result;
				try {
					_data.WriteInterfaceToken (IBarcodeInterfaceStub.descriptor);
					_data.WriteInt (bTransmitUPCECheckDigit ? 1 : 0);

					remote.Transact (IBarcodeInterfaceStub.TransactionSE4750_SetUPC_EAN_JAN_TransmitUPCECheckDigit, _data, _reply, 0);
					_reply.ReadException ();
					_result = (0 != _reply.ReadInt ());
				} finally {
					_reply.Recycle ();
					_data.Recycle ();
				}
				return _result;
			}
		}
	}
}
#pragma warning restore 1591
