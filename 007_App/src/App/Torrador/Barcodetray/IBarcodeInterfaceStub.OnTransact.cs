/*
 * Receives Binder transactions on the service side and routes each one to a barcode method that
 * this stub calls on itself. Each integer code from 1 to 222 selects one method. Its arguments are
 * read from data, and its result is written to reply. Every numbered case follows the same steps
 * in the same order: check the interface token against descriptor, read arguments in the order the
 * caller wrote them, call the method, write the no-exception header, and append the return value
 * if there is one. One extra code answers a descriptor query, and every other code is handed to
 * the base Binder implementation.
 */
using System;
using Java.Interop;
using Android.Runtime;
using Android.OS;

namespace App.Torrador.Barcodetray
{
	public abstract partial class IBarcodeInterfaceStub : Android.OS.Binder, Android.OS.IInterface, Android.Runtime.IJavaObject, System.IDisposable, global::App.Torrador.Barcodetray.IBarcodeInterface
	{
		/// <summary>
		/// Returns true for every code handled in the switch, and only after that case has finished
		/// writing reply. No case inspects flags; it is only forwarded to base.OnTransact.
		/// Arguments are read from data and results are written to reply, so a case must never read
		/// a value from reply or write a result into data.
		/// </summary>
		protected override bool OnTransact (int code, global::Android.OS.Parcel data, global::Android.OS.Parcel reply, int flags)
		{
			// The integer code is the only thing that selects the method. The numbers must stay
			// identical to the ones the calling side uses, because moving or renumbering a case
			// would silently make an existing client invoke a different method with a mismatched
			// parcel layout.
			switch (code)
			{
				// The default section is listed first, but in C# its position has no effect on
				// matching. It is reached only when code equals none of the case labels 1 through
				// 222.
				default:
				{
					// This single code is served without EnforceInterface and without a
					// no-exception header. The reply holds nothing but the descriptor string,
					// which lets a client ask this binder which interface it implements before
					// making any numbered call.
					if (code == 1598968902) {
						reply.WriteString (descriptor);
						return true;
					}
					// Any other unrecognized code leaves the switch here and reaches
					// base.OnTransact at the end of the method, and the value base.OnTransact
					// returns becomes this method's result.
					break;
				}
				case 1:
				{
					// EnforceInterface reads the interface token that the caller placed at the
					// front of data and throws if that token differs from descriptor, so none of
					// the methods below run for a parcel built for another interface. It must come
					// before any argument read, because the token comes before the arguments in
					// the parcel.
					data.EnforceInterface (descriptor);
					// Open takes no arguments, so data is not read any further after the token
					// check. Its int result is passed back unchanged, and this stub gives no
					// meaning of its own to particular values such as 0 or negative numbers.
					int _result = this.Open ();
					// The header has to be written before the result, because the reply is laid
					// out as status first and payload second. A caller that reads the status and
					// then the int expects exactly that order.
					reply.WriteNoException ();
					// An int result is written as a single int. For example, a return of 3 becomes
					// one int 3 in reply, directly after the header.
					reply.WriteInt (_result);
					// Returning true tells the Binder layer that this code was handled, so control
					// does not reach base.OnTransact for it.
					return true;
				}
				case 2:
				{
					data.EnforceInterface (descriptor);
					// Close follows the same layout as Open: no arguments, then the header, then
					// one int result.
					int _result = this.Close ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 3:
				{
					data.EnforceInterface (descriptor);
					// IsBarcodeOpened returns a bool, but no boolean writer is used for the reply,
					// so the value is converted to an int.
					bool _result = this.IsBarcodeOpened ();
					reply.WriteNoException ();
					// True is sent as 1 and false as 0. The caller must read an int here and
					// compare it against 0 to turn it back into a bool.
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 4:
				{
					data.EnforceInterface (descriptor);
					// ScanStart takes no arguments and returns an int. Nothing in this dispatch
					// checks whether Open was called first; any ordering between Open, ScanStart,
					// ScanStop and Close is left to the methods themselves.
					int _result = this.ScanStart ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 5:
				{
					data.EnforceInterface (descriptor);
					// ScanStop mirrors ScanStart: no arguments are read, and one int result
					// follows the header.
					int _result = this.ScanStop ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 6:
				{
					data.EnforceInterface (descriptor);
					// IsScanEnable returns a bool, which goes back as the int 1 or 0, in the same
					// way as for IsBarcodeOpened.
					bool _result = this.IsScanEnable ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 7:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					// A boolean argument arrives as an int. Any nonzero value counts as true, so a
					// caller sending 2 or -1 has the same effect as one sending 1, and only 0
					// gives false.
					_arg0 = (0 != data.ReadInt ());
					// SetScanEnable returns nothing, so after this call the reply holds only the
					// no-exception header and the caller should read no value.
					this.SetScanEnable (_arg0);
					reply.WriteNoException ();
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 8:
				{
					data.EnforceInterface (descriptor);
					// A string result is written with WriteString. If GetVersionInfo returns null,
					// the Parcel string encoding writes a null marker, and the caller reads null
					// back rather than an empty string.
					string _result = this.GetVersionInfo ();
					reply.WriteNoException ();
					reply.WriteString (_result);
					return true;
				}
				case 9:
				{
					data.EnforceInterface (descriptor);
					float _arg0;
					// ReadFloat consumes one 32-bit float, so the caller must have written a float
					// at this position. An int or a double written there would be misread rather
					// than converted.
					_arg0 = data.ReadFloat ();
					// SetScanTimeout returns a bool, which is sent back as the int 1 or 0 after
					// the header, so the caller can find out whether the new timeout was taken.
					bool _result = this.SetScanTimeout (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteFloat (_arg0);
					return true;
				}
				case 10:
				{
					data.EnforceInterface (descriptor);
					// GetScanTimeout is one of the few getters whose result is a float. It is
					// written with WriteFloat, so the caller has to read it back with the matching
					// float reader.
					float _result = this.GetScanTimeout ();
					reply.WriteNoException ();
					reply.WriteFloat (_result);
					return true;
				}
				case 11:
				{
					data.EnforceInterface (descriptor);
					// GetRecvType returns an int that goes back unchanged. Code 12 is its setter
					// and takes an int as well.
					int _result = this.GetRecvType ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 12:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					// An int argument is read exactly as it was sent, with no range check at this
					// layer. Any limit on the value must be enforced by SetRecvType itself.
					_arg0 = data.ReadInt ();
					// SetRecvType returns nothing, so the reply holds only the header.
					this.SetRecvType (_arg0);
					reply.WriteNoException ();
					data.WriteInt (_arg0);
					return true;
				}
				case 13:
				{
					data.EnforceInterface (descriptor);
					string _arg0;
					// ReadString returns null if the caller wrote a null string. No null check is
					// made here, so SetPrefix1 may receive null and must cope with it.
					_arg0 = data.ReadString ();
					// SetPrefix1 returns a bool, which is sent back as the int 1 or 0.
					bool _result = this.SetPrefix1 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteString (_arg0);
					return true;
				}
				case 14:
				{
					data.EnforceInterface (descriptor);
					// The prefix and suffix values are kept in pairs of codes: 13 and 14 set and
					// get prefix 1, 15 and 16 handle prefix 2, 17 and 18 suffix 1, and 19 and 20
					// suffix 2. In each pair the setter has the odd number.
					string _result = this.GetPrefix1 ();
					reply.WriteNoException ();
					reply.WriteString (_result);
					return true;
				}
				case 15:
				{
					data.EnforceInterface (descriptor);
					string _arg0;
					_arg0 = data.ReadString ();
					// The same layout as code 13: one string argument, then a bool result that
					// goes back as the int 1 or 0.
					bool _result = this.SetPrefix2 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteString (_arg0);
					return true;
				}
				case 16:
				{
					data.EnforceInterface (descriptor);
					string _result = this.GetPrefix2 ();
					reply.WriteNoException ();
					reply.WriteString (_result);
					return true;
				}
				case 17:
				{
					data.EnforceInterface (descriptor);
					string _arg0;
					_arg0 = data.ReadString ();
					// The suffix setters use the same string-in, bool-out layout as the prefix
					// setters above.
					bool _result = this.SetSuffix1 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteString (_arg0);
					return true;
				}
				case 18:
				{
					data.EnforceInterface (descriptor);
					string _result = this.GetSuffix1 ();
					reply.WriteNoException ();
					reply.WriteString (_result);
					return true;
				}
				case 19:
				{
					data.EnforceInterface (descriptor);
					string _arg0;
					_arg0 = data.ReadString ();
					// The last of the four string setters in this group; the value it stores is
					// read back through code 20.
					bool _result = this.SetSuffix2 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteString (_arg0);
					return true;
				}
				case 20:
				{
					data.EnforceInterface (descriptor);
					string _result = this.GetSuffix2 ();
					reply.WriteNoException ();
					reply.WriteString (_result);
					return true;
				}
				case 21:
				{
					data.EnforceInterface (descriptor);
					// From this point the pairing is reversed: 21 and 22 get and set the
					// keyup-stop flag, and 23 and 24 get and set the multi-scan flag. In these
					// pairs the getter has the odd number.
					bool _result = this.GetEnableKeyupStop ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 22:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					// The nonzero test converts the int to a bool before SetEnableKeyupStop is
					// called, so the method receives only true or false.
					_arg0 = (0 != data.ReadInt ());
					this.SetEnableKeyupStop (_arg0);
					reply.WriteNoException ();
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 23:
				{
					data.EnforceInterface (descriptor);
					// GetMultiScan returns a bool, which is sent back as the int 1 or 0.
					bool _result = this.GetMultiScan ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 24:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					// As with code 22, any nonzero int means true, and the setter returns nothing,
					// so the reply carries only the header.
					_arg0 = (0 != data.ReadInt ());
					this.SetMultiScan (_arg0);
					reply.WriteNoException ();
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 25:
				{
					data.EnforceInterface (descriptor);
					// Codes 25 to 32 are get and set pairs for int settings (success notification,
					// fail notification, delay mode and custom delay time). In each pair the
					// getter has the odd code and the setter the even one.
					int _result = this.GetScanSuccessNoti ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 26:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					// SetScanSuccessNoti takes the int exactly as it was sent and returns nothing.
					_arg0 = data.ReadInt ();
					this.SetScanSuccessNoti (_arg0);
					reply.WriteNoException ();
					data.WriteInt (_arg0);
					return true;
				}
				case 27:
				{
					data.EnforceInterface (descriptor);
					// GetScanFailNoti returns an int, and its setter is code 28.
					int _result = this.GetScanFailNoti ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 28:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					// The int is passed through without any check, and no result is written after
					// the header.
					_arg0 = data.ReadInt ();
					this.SetScanFailNoti (_arg0);
					reply.WriteNoException ();
					data.WriteInt (_arg0);
					return true;
				}
				case 29:
				{
					data.EnforceInterface (descriptor);
					// GetDelayMode returns an int, and its setter is code 30.
					int _result = this.GetDelayMode ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 30:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					// No check here ties the delay mode to the custom delay time; each value is
					// stored through its own code.
					_arg0 = data.ReadInt ();
					this.SetDelayMode (_arg0);
					reply.WriteNoException ();
					data.WriteInt (_arg0);
					return true;
				}
				case 31:
				{
					data.EnforceInterface (descriptor);
					// GetCustomDelayTime returns an int, and its setter is code 32.
					int _result = this.GetCustomDelayTime ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 32:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					// SetCustomDelayTime returns nothing, so the caller should not read any value
					// after the header.
					_arg0 = data.ReadInt ();
					this.SetCustomDelayTime (_arg0);
					reply.WriteNoException ();
					data.WriteInt (_arg0);
					return true;
				}
				case 33:
				{
					data.EnforceInterface (descriptor);
					// No case in this switch calls a setter for GetDelayTime. Through this
					// interface its value can only be read.
					int _result = this.GetDelayTime ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 34:
				{
					data.EnforceInterface (descriptor);
					// Codes 34 to 39 are get and set pairs for three strings (the intent name, the
					// barcode data string and the symbology data string). In each pair the getter
					// has the even code.
					string _result = this.GetIntentName ();
					reply.WriteNoException ();
					reply.WriteString (_result);
					return true;
				}
				case 35:
				{
					data.EnforceInterface (descriptor);
					string _arg0;
					// The string may be null when the caller wrote null, and SetIntentName
					// receives it unchecked.
					_arg0 = data.ReadString ();
					// Unlike the prefix and suffix setters, SetIntentName returns nothing, so the
					// reply ends after the header.
					this.SetIntentName (_arg0);
					reply.WriteNoException ();
					data.WriteString (_arg0);
					return true;
				}
				case 36:
				{
					data.EnforceInterface (descriptor);
					// GetIntentBarcodeData returns a string, and a null result reaches the caller
					// as null.
					string _result = this.GetIntentBarcodeData ();
					reply.WriteNoException ();
					reply.WriteString (_result);
					return true;
				}
				case 37:
				{
					data.EnforceInterface (descriptor);
					string _arg0;
					_arg0 = data.ReadString ();
					// SetIntentBarcodeData returns nothing, so no value follows the header.
					this.SetIntentBarcodeData (_arg0);
					reply.WriteNoException ();
					data.WriteString (_arg0);
					return true;
				}
				case 38:
				{
					data.EnforceInterface (descriptor);
					// GetIntentSymData has its setter at code 39.
					string _result = this.GetIntentSymData ();
					reply.WriteNoException ();
					reply.WriteString (_result);
					return true;
				}
				case 39:
				{
					data.EnforceInterface (descriptor);
					string _arg0;
					_arg0 = data.ReadString ();
					// This is the third string setter with a void result, so the reply ends after
					// the header.
					this.SetIntentSymData (_arg0);
					reply.WriteNoException ();
					data.WriteString (_arg0);
					return true;
				}
				case 40:
				{
					data.EnforceInterface (descriptor);
					// GetDecodingCharset returns a string, and its setter is code 41.
					string _result = this.GetDecodingCharset ();
					reply.WriteNoException ();
					reply.WriteString (_result);
					return true;
				}
				case 41:
				{
					data.EnforceInterface (descriptor);
					string _arg0;
					_arg0 = data.ReadString ();
					// SetDecodingCharset returns a bool, so the caller learns whether the charset
					// string was taken. The result goes back as the int 1 or 0.
					bool _result = this.SetDecodingCharset (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteString (_arg0);
					return true;
				}
				case 42:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					// SetURLDirection takes a bool built by the nonzero test and returns a bool;
					// both travel as ints on the wire.
					bool _result = this.SetURLDirection (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 43:
				{
					data.EnforceInterface (descriptor);
					// GetURLDirection returns a bool, which is sent back as 1 or 0.
					bool _result = this.GetURLDirection ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 44:
				{
					data.EnforceInterface (descriptor);
					// Codes 44 to 46 call methods that take no arguments and return nothing, so
					// the only thing written to the reply is the header.
					this.SE4750_StartVideo ();
					reply.WriteNoException ();
					return true;
				}
				case 45:
				{
					data.EnforceInterface (descriptor);
					this.SE4750_StopVideo ();
					reply.WriteNoException ();
					return true;
				}
				case 46:
				{
					data.EnforceInterface (descriptor);
					// SE4750_TakeSnap also returns nothing. Nothing from it is carried back
					// through this reply, only the header.
					this.SE4750_TakeSnap ();
					reply.WriteNoException ();
					return true;
				}
				case 47:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					// From code 47 on, most SE4750_ setters return a bool that goes back as the
					// int 1 or 0, even when the argument they take is an int.
					bool _result = this.SE4750_SetIllumiationPowerLevel (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 48:
				{
					data.EnforceInterface (descriptor);
					// The matching getter returns the int level unchanged.
					int _result = this.SE4750_GetIllumiationPowerLevel ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 49:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					// The picklist flag arrives as an int and is converted with the nonzero test,
					// so 0 disables it and any other value enables it.
					bool _result = this.SE4750_SetPicklistMode (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 50:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetPicklistMode ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 51:
				{
					data.EnforceInterface (descriptor);
					float _arg0;
					_arg0 = data.ReadFloat ();
					// Like SetScanTimeout, this setter takes a float argument, so the caller must
					// write a float at this position.
					bool _result = this.SE4750_SetTimeoutDecodeSameSymbol (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteFloat (_arg0);
					return true;
				}
				case 52:
				{
					data.EnforceInterface (descriptor);
					// A float result is written with WriteFloat, which makes this case and code 10
					// the only two float getters in the switch.
					float _result = this.SE4750_GetTimeoutDecodeSameSymbol ();
					reply.WriteNoException ();
					reply.WriteFloat (_result);
					return true;
				}
				case 53:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					// The int argument is passed through without any check, and the bool result
					// goes back as the int 1 or 0.
					bool _result = this.SE4750_SetTransmitCodeIDCharacter (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 54:
				{
					data.EnforceInterface (descriptor);
					// The getter for code 53 returns an int, written directly after the header.
					int _result = this.SE4750_GetTransmitCodeIDCharacter ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 55:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					// Codes 55 to 62 are set and get pairs for bool options, with the setter on
					// the odd code. For example, 57 sets fuzzy 1D processing and 58 reads it back.
					bool _result = this.SE4750_SetTransmitNoReadMessage (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 56:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetTransmitNoReadMessage ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 57:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					// The setter receives true for any nonzero int, and its bool result goes back
					// as the int 1 or 0.
					bool _result = this.SE4750_SetFuzzy1DProcessing (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 58:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetFuzzy1DProcessing ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 59:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					// Code 59 sets the mobile phone display mode, and code 60 returns it as 1 or
					// 0.
					bool _result = this.SE4750_SetMobilePhoneDisplayMode (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 60:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetMobilePhoneDisplayMode ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 61:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					// Code 61 sets image cropping. The crop edges themselves are set separately
					// through codes 63 to 70.
					bool _result = this.SE4750_SetImageCropping (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 62:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetImageCropping ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 63:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					// The four crop edges alternate setter and getter: 63 and 64 handle top, 65
					// and 66 bottom, 67 and 68 left, and 69 and 70 right. Each setter takes one
					// int, passes it through unchecked and returns a bool.
					bool _result = this.SE4750_SetCropToPixelTopAddresses (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 64:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetCropToPixelTopAddresses ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 65:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetCropToPixelBottomAddresses (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 66:
				{
					data.EnforceInterface (descriptor);
					// The getter names differ from their setters, so any code that pairs them must
					// use the names exactly as written here.
					int _result = this.SE4750_GetCropToPixelnBottomAddresses ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 67:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetCropToPixelLeftAddresses (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 68:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetCropToPixelnLeftAddresses ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 69:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetCropToPixelRightAddresses (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 70:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetCropToPixelnRightAddresses ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 71:
				{
					data.EnforceInterface (descriptor);
					// Codes 71 and 72 take no arguments and return nothing. Their reply carries
					// only the header.
					this.SE4750_SetAllEnable ();
					reply.WriteNoException ();
					return true;
				}
				case 72:
				{
					data.EnforceInterface (descriptor);
					this.SE4750_SetAllDisable ();
					reply.WriteNoException ();
					return true;
				}
				case 73:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _arg1;
					_arg1 = (0 != data.ReadInt ());
					// Two arguments are read in the order the caller wrote them: first an int,
					// then a bool sent as an int. For example, a data payload of 5 then 1 gives
					// _arg0 = 5 and _arg1 = true. Swapping the two reads would pass the flag as
					// the int.
					bool _result = this.SE4750_SetSymbologyEnable (_arg0, _arg1);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					data.WriteInt ((_arg1) ? 1 : 0);
					return true;
				}
				case 74:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					// Codes 74 to 88 are fifteen setters whose getters sit at codes 89 to 103 in
					// the same order, so each getter's code is its setter's code plus 15. For
					// example, setter 80 pairs with getter 95.
					bool _result = this.SE4750_SetUPC_EAN_JAN_Supplementals (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 75:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetUPC_EAN_JAN_SupplementalsRedundancy (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 76:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetUPC_EAN_JAN_Supplemental_AIM_ID_Format (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 77:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					// The check-digit setters from 77 to 79 take bools, while their neighbours 74
					// to 76 and 80 to 82 take ints. The caller must write the matching kind of
					// value for each code.
					bool _result = this.SE4750_SetUPC_EAN_JAN_TransmitUPCACheckDigit (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 78:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					bool _result = this.SE4750_SetUPC_EAN_JAN_TransmitUPCECheckDigit (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 79:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					bool _result = this.SE4750_SetUPC_EAN_JAN_TransmitUPCE1CheckDigit (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 80:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					// Each preamble setter takes an int that is passed through without a range
					// check.
					bool _result = this.SE4750_SetUPC_EAN_JAN_UPCA_Preamble (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 81:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetUPC_EAN_JAN_UPCE_Preamble (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 82:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetUPC_EAN_JAN_UPCE1_Preamble (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 83:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					// Code 83 takes a bool; its getter is code 98, following the offset of 15.
					bool _result = this.SE4750_SetUPC_EAN_JAN_ConvertUPCEToA (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 84:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					bool _result = this.SE4750_SetUPC_EAN_JAN_ConvertUPCE1ToA (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 85:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					bool _result = this.SE4750_SetUPC_EAN_JAN_EAN8_JAN8_Extend (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 86:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetUPC_EAN_JAN_BooklandISBNFormat (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 87:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					// Code 87 takes a bool and code 88 takes an int. Their getters are codes 102
					// and 103.
					bool _result = this.SE4750_SetUPC_EAN_JAN_UCC_Coupon_Extended_Code (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 88:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetUPC_EAN_JAN_UCC_Coupon_Report (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 89:
				{
					data.EnforceInterface (descriptor);
					// The getters begin here and follow the setter order from 74 onward. Getters
					// whose setter takes an int return an int, and those whose setter takes a bool
					// return a bool as 1 or 0.
					int _result = this.SE4750_GetUPC_EAN_JAN_Supplementals ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 90:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetUPC_EAN_JAN_SupplementalsRedundancy ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 91:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetUPC_EAN_JAN_Supplemental_AIM_ID_Format ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 92:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetUPC_EAN_JAN_TransmitUPCACheckDigit ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 93:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetUPC_EAN_JAN_TransmitUPCECheckDigit ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 94:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetUPC_EAN_JAN_TransmitUPCE1CheckDigit ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 95:
				{
					data.EnforceInterface (descriptor);
					// Getter 95 returns the value stored by setter 80, and 96 and 97 do the same
					// for setters 81 and 82.
					int _result = this.SE4750_GetUPC_EAN_JAN_UPCA_Preamble ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 96:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetUPC_EAN_JAN_UPCE_Preamble ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 97:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetUPC_EAN_JAN_UPCE1_Preamble ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 98:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetUPC_EAN_JAN_ConvertUPCEToA ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 99:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetUPC_EAN_JAN_ConvertUPCE1ToA ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 100:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetUPC_EAN_JAN_EAN8_JAN8_Extend ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 101:
				{
					data.EnforceInterface (descriptor);
					// Getter 101 returns the int that setter 86 stores.
					int _result = this.SE4750_GetUPC_EAN_JAN_BooklandISBNFormat ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 102:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetUPC_EAN_JAN_UCC_Coupon_Extended_Code ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 103:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetUPC_EAN_JAN_UCC_Coupon_Report ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 104:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					// Codes 104 to 108 are setters, and their getters are codes 109 to 113 in the
					// same order (an offset of 5). For example, 107 sets the table check and 112
					// reads it back.
					bool _result = this.SE4750_SetCode128Length1 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 105:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetCode128Length2 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 106:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetISBTConcatencation (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 107:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					// This is the only bool setter in this group, so its getter at code 112 is the
					// only one here to return 1 or 0.
					bool _result = this.SE4750_SetCheckISBTTable (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 108:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetISBTConcatenationRedundancy (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 109:
				{
					data.EnforceInterface (descriptor);
					// Getter 109 returns the int that setter 104 stores.
					int _result = this.SE4750_GetCode128Length1 ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 110:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetCode128Length2 ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 111:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetISBTConcatencation ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 112:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetCheckISBTTable ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 113:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetISBTConcatenationRedundancy ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 114:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					// Codes 114 to 120 are seven setters with getters at 121 to 127 (an offset of
					// 7). Only 116 and 117 take ints; the other five take bools.
					bool _result = this.SE4750_SetCode39ConvertCode39ToCode32 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 115:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					bool _result = this.SE4750_SetCode39ConvertCode32Prefix (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 116:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					// The two length values are separate setters, and nothing at this layer
					// compares them, so the order of Length1 and Length2 is not checked.
					bool _result = this.SE4750_SetCode39Length1 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 117:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetCode39Length2 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 118:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					bool _result = this.SE4750_SetCode39CheckDigitVerification (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 119:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					bool _result = this.SE4750_SetCode39TransmitCheckDigit (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 120:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					bool _result = this.SE4750_SetCode39FullASCIIConversion (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 121:
				{
					data.EnforceInterface (descriptor);
					// The Code39 getters start here. For example, getter 123 returns the value
					// stored by setter 116.
					bool _result = this.SE4750_GetCode39ConvertCode39ToCode32 ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 122:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetCode39ConvertCode32Prefix ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 123:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetCode39Length1 ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 124:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetCode39Length2 ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 125:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetCode39CheckDigitVerification ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 126:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetCode39TransmitCheckDigit ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 127:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetCode39FullASCIIConversion ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 128:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					// Code93 has only the two length values: setters at 128 and 129, getters at
					// 130 and 131.
					bool _result = this.SE4750_SetCode93Length1 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 129:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetCode93Length2 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 130:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetCode93Length1 ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 131:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetCode93Length2 ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 132:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					// Codes 132 to 135 are setters, and codes 136 to 139 are their getters (an
					// offset of 4). Unlike Code39, the check digit verification here is an int,
					// both when set at 134 and when read at 138.
					bool _result = this.SE4750_SetCode11Length1 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 133:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetCode11Length2 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 134:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetCode11CheckDigitVerification (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 135:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					bool _result = this.SE4750_SetCode11TransmitCheckDigits (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 136:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetCode11Length1 ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 137:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetCode11Length2 ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 138:
				{
					data.EnforceInterface (descriptor);
					// Getter 138 returns the int that setter 134 stores, not a 1 or 0 bool.
					int _result = this.SE4750_GetCode11CheckDigitVerification ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 139:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetCode11TransmitCheckDigits ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 140:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					// Codes 140 to 145 are six setters with getters at 146 to 151 (an offset of
					// 6). The setters at 143 and 144 take bools; the rest take ints.
					bool _result = this.SE4750_SetInterleaved2of5Length1 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 141:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetInterleaved2of5Length2 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 142:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetInterleaved2of5CheckDigitVerification (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 143:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					bool _result = this.SE4750_SetInterleaved2of5TransmitCheckDigits (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 144:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					bool _result = this.SE4750_SetInterleaved2of5ConvertI25ToEAN13 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 145:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					// The security level setter at 145 takes an int, and its getter at 151 returns
					// it unchanged.
					bool _result = this.SE4750_SetInterleaved2of5SecurityLevel (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 146:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetInterleaved2of5Length1 ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 147:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetInterleaved2of5Length2 ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 148:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetInterleaved2of5CheckDigitVerification ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 149:
				{
					data.EnforceInterface (descriptor);
					// Getter 149 returns a bool as 1 or 0, matching the bool argument of setter
					// 143.
					bool _result = this.SE4750_GetInterleaved2of5TransmitCheckDigits ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 150:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetInterleaved2of5ConvertI25ToEAN13 ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 151:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetInterleaved2of5SecurityLevel ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 152:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					// The discrete length pair uses setters 152 and 153 and getters 154 and 155.
					bool _result = this.SE4750_SetDiscreteLength1 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 153:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetDiscreteLength2 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 154:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetDiscreteLength1 ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 155:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetDiscreteLength2 ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 156:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					// Codes 156 to 159 are setters and 160 to 163 are their getters (an offset of
					// 4). The two length setters take ints, and the two editing setters take
					// bools.
					bool _result = this.SE4750_SetCodabarLength1 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 157:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetCodabarLength2 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 158:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					bool _result = this.SE4750_SetCodabarCLSIEditing (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 159:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					bool _result = this.SE4750_SetCodabarNOTISEditing (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 160:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetCodabarLength1 ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 161:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetCodabarLength2 ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 162:
				{
					data.EnforceInterface (descriptor);
					// Getter 162 returns the bool stored by setter 158 as 1 or 0.
					bool _result = this.SE4750_GetCodabarCLSIEditing ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 163:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetCodabarNOTISEditing ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 164:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					// Codes 164 to 168 are setters and 169 to 173 are their getters (an offset of
					// 5). Only 167 takes a bool; the check digit and algorithm setters take ints.
					bool _result = this.SE4750_SetMSILength1 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 165:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetMSILength2 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 166:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetMSICheckDigit (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 167:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					bool _result = this.SE4750_SetMSITransmitCheckDigit (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 168:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetMSICheckDigitAlgorithm (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 169:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetMSILength1 ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 170:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetMSILength2 ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 171:
				{
					data.EnforceInterface (descriptor);
					// Getter 171 returns the int that setter 166 stores.
					int _result = this.SE4750_GetMSICheckDigit ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 172:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetMSITransmitCheckDigit ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 173:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetMSICheckDigitAlgorithm ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 174:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					// Codes 174 to 178 are setters with getters at 179 to 183 (an offset of 5).
					// The lengths are ints, and the redundancy and check-digit options are bools.
					bool _result = this.SE4750_SetMatrix2of5Length1 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 175:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetMatrix2of5Length2 (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 176:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					bool _result = this.SE4750_SetMatrix2of5Redundancy (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 177:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					bool _result = this.SE4750_SetMatrix2of5CheckDigit (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 178:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					bool _result = this.SE4750_SetMatrix2of5TransmitCheckDigit (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 179:
				{
					data.EnforceInterface (descriptor);
					// The getter name at 179 differs from its setter name, but it still pairs with
					// setter 174 by code.
					int _result = this.SE4750_GetMatrix2of5ILength1 ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 180:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetMatrix2of5Length2 ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 181:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetMatrix2of5Redundancy ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 182:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetMatrix2of5CheckDigit ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 183:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetMatrix2of5TransmitCheckDigit ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 184:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					// Codes 184 to 191 go back to alternating pairs, each setter directly followed
					// by its getter. 184 takes an int, 186 and 188 take bools, and 190 takes an
					// int.
					bool _result = this.SE4750_SetInverse1D (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 185:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetInverse1D ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 186:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					bool _result = this.SE4750_SetUSPostalTransmitCheckDigit (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 187:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetUSPostalTransmitCheckDigit ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 188:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					bool _result = this.SE4750_SetUKPostalTransmitCheckDigit (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 189:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetUKPostalTransmitCheckDigit ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 190:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					// The format setter takes an int that is passed through without a check, and
					// getter 191 returns it.
					bool _result = this.SE4750_SetAustraliaPostFormat (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 191:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetAustraliaPostFormat ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 192:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					// Codes 192 and 193 are setters and 194 and 195 their getters, in the same
					// order: an int security level first, then a bool conversion flag.
					bool _result = this.SE4750_SetGS1DatabarLimitedSecurityLevel (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 193:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					bool _result = this.SE4750_SetGS1DatabarConvertToUPC_EAN (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 194:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetGS1DatabarLimitedSecurityLevel ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 195:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetGS1DatabarConvertToUPC_EAN ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 196:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					// Codes 196 and 197 are setters with getters at 198 and 199. The composite
					// mode is an int, and the emulation mode is a bool.
					bool _result = this.SE4750_SetUPCCompositeMode (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 197:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					bool _result = this.SE4750_SetGS1128EmulationModeForUCC_EANCompositeCodes (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 198:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetUPCCompositeMode ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 199:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetGS1128EmulationModeForUCC_EANCompositeCodes ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 200:
				{
					data.EnforceInterface (descriptor);
					bool _arg0;
					_arg0 = (0 != data.ReadInt ());
					// Codes 200 and 201 are an adjacent set and get pair for one bool option.
					bool _result = this.SE4750_SetMicroPDFCode128Emulation (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt ((_arg0) ? 1 : 0);
					return true;
				}
				case 201:
				{
					data.EnforceInterface (descriptor);
					bool _result = this.SE4750_GetMicroPDFCode128Emulation ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
				case 202:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					// Codes 202 and 203 are int setters with getters at 204 and 205, in the same
					// order.
					bool _result = this.SE4750_SetDataMatrixInverse (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 203:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetDataMatrixDecodeMirrorImage (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 204:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetDataMatrixInverse ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 205:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetDataMatrixDecodeMirrorImage ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 206:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					// Codes 206 to 211 are adjacent set and get pairs for the inverse setting of
					// three symbologies. Each takes an int and returns it unchanged from the
					// getter.
					bool _result = this.SE4750_SetQRInverse (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 207:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetQRInverse ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 208:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetAztecInverse (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 209:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetAztecInverse ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 210:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetHanXinInverse (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 211:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetHanXinInverse ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 212:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					// Codes 212 to 215 are four int setters whose getters are 216 to 219 in the
					// same order (an offset of 4). For example, 215 sets the illumination current
					// limit and 219 reads it back.
					bool _result = this.SE4750_SetRedundancyLevel (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 213:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetSecurityLevel (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 214:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetIntercharacterGapSize (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 215:
				{
					data.EnforceInterface (descriptor);
					int _arg0;
					_arg0 = data.ReadInt ();
					bool _result = this.SE4750_SetIlluminationCurrentLimit (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteInt (_arg0);
					return true;
				}
				case 216:
				{
					data.EnforceInterface (descriptor);
					// The getters here return the ints stored by setters 212 to 215, each written
					// unchanged after the header.
					int _result = this.SE4750_GetRedundancyLevel ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 217:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetSecurityLevel ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 218:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetIntercharacterGapSize ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 219:
				{
					data.EnforceInterface (descriptor);
					int _result = this.SE4750_GetIlluminationCurrentLimit ();
					reply.WriteNoException ();
					reply.WriteInt (_result);
					return true;
				}
				case 220:
				{
					data.EnforceInterface (descriptor);
					string _arg0;
					_arg0 = data.ReadString ();
					// ExportSetting takes a string that may be null and returns a bool, which goes
					// back as 1 or 0. What the string denotes is decided by the method, not by
					// this dispatch.
					bool _result = this.ExportSetting (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteString (_arg0);
					return true;
				}
				case 221:
				{
					data.EnforceInterface (descriptor);
					string _arg0;
					_arg0 = data.ReadString ();
					// ImportSetting has the same layout as ExportSetting: one string argument,
					// then a bool result.
					bool _result = this.ImportSetting (_arg0);
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					data.WriteString (_arg0);
					return true;
				}
				case 222:
				{
					data.EnforceInterface (descriptor);
					// DefaultSetting takes no arguments, and its bool result is the last value
					// that any numbered case writes.
					bool _result = this.DefaultSetting ();
					reply.WriteNoException ();
					reply.WriteInt ((_result) ? 1 : 0);
					return true;
				}
			}
			// This line is reached only from the default section, meaning a code that is neither a
			// numbered case nor the descriptor query. Whatever base.OnTransact returns becomes the
			// result, so codes the base class does not recognize are left unhandled by this stub.
			return base.OnTransact (code, data, reply, flags);
		}
	}
}
