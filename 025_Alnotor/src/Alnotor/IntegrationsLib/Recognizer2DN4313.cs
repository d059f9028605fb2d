/*
 * Connects a barcode scanner driver to two Android binder services and translates scanner and
 * per-symbology settings into calls on them. OnCreateInternal registers mReceiver for the start
 * and stop actions. The two connection getters look up the BarcodeProcessService binder, wrap it
 * as an AIDC interface or as a settings interface, cache it in an instance field and in a static
 * slot on the stub Proxy, and register a callback or a data receiver once per process. The AIDC
 * primitives pass reader indexes and timing values almost unchanged to barcodeAidcService. The
 * symbology primitives turn a RecognizerSymbology plus an int array, a bool or an EANAddendaMode
 * into groups of N4313_ calls on barcodeInterface, without null checks or exception handling of
 * their own.
 */
using System;
using Android.Content;
using Android.OS;
using CoreWrapper;
using IBarcodeAidcInterface = App.Torrador.Barcodetray.IBarcodeAidcInterface;
using IBarcodeInterface = App.Torrador.Barcodetray.IBarcodeInterface;
using R = Alnotor.IntegrationsLib.Resource;

namespace Alnotor.IntegrationsLib;

partial class Recognizer2DN4313
{
	private static string BarcodeProcessPackage = "org.magneton.csiprocess";
	private static string BarcodeProcessClass = "org.magneton.csiprocess.barcode.BarcodeProcess";
	/// <summary>
	/// Explicit package and component of the AIDC service that barcodeAidcServiceInternal starts
	/// before it looks up a binder; StartService can reach the service only if both strings match
	/// what is installed on the device.
	/// </summary>
	private static string BarcodeServicePackage = "org.magneton.barcodetray";
	private static string BarcodeServiceClass = "org.magneton.barcodetray.BarcodeAidcService";

	/// <summary>
	/// Registers mReceiver on AndroidEnvironment.Context so that only broadcasts whose action is
	/// StartActionName or StopActionName reach it. The value RegisterReceiver returns is kept in
	/// mRegisteredBroadcast.
	/// </summary>
	private void OnCreateInternal()
	{
		IntentFilter filter = new IntentFilter ();
		filter.AddAction (Recognizer2DN4313.StartActionName);
		filter.AddAction (Recognizer2DN4313.StopActionName);
		mRegisteredBroadcast = AndroidEnvironment.Context.RegisterReceiver (mReceiver, filter);
	}

	/// <summary>
	/// Connects to the AIDC service on first use and reports whether a connection is available. A
	/// cached mBarcodeAidcService returns true at once. Otherwise, and only while no process-wide
	/// proxy exists, it starts the service, looks up the binder, wraps it, publishes it in the
	/// static Proxy.@interface slot and registers mBarcodeCallback. After that, the result comes
	/// from obtainServiceInternal.
	/// </summary>
	bool barcodeAidcServiceInternal {
		get {
			if (mBarcodeAidcService != null)
				return true;

			// The static slot is shared by every instance in the process, so only the first
			// instance to connect starts the service and registers a callback. A later instance
			// whose own field is still empty skips straight to obtainServiceInternal.
			if (App.Torrador.Barcodetray.IBarcodeAidcInterface.Stub.Proxy.@interface == null) {
				Intent intent = new Intent ();
				intent.SetPackage (BarcodeServicePackage);
				intent.SetClassName (BarcodeServicePackage, BarcodeServiceClass);
				// StartService is asynchronous, so the GetService lookup just below can still find
				// no binder on a first attempt. In that case the getter returns false, and because
				// the field and the slot both stay null, the next access tries again.
				CfEnvironment.Android.CtxMain.StartService (intent);
				Android.OS.IBinder binder = ServiceManager.GetService (Recognizer2DN4313.BarcodeProcessService);
				// A missing binder leaves mBarcodeAidcService null, and the check that follows
				// turns that into false without touching the static slot.
				if (binder != null)
					mBarcodeAidcService = App.Torrador.Barcodetray.IBarcodeAidcInterface.Stub.AsInterface (binder);

				if (mBarcodeAidcService == null)
					return false;

				// The slot is published before Register, so it is already set if Register throws.
				// Register is outside any try, so its exception leaves the getter.
				App.Torrador.Barcodetray.IBarcodeAidcInterface.Stub.Proxy.@interface = mBarcodeAidcService;
				mBarcodeAidcService.Register (mBarcodeCallback);
			}
			// Reached both after a fresh connection and when another instance had already filled
			// the static slot. In both cases its result alone decides the return value.
			if (obtainServiceInternal () == false)
				return false;
			return true;
		}
	}

	/// <summary>
	/// Same lazy connection as barcodeAidcServiceInternal, but for the settings interface: it wraps
	/// the binder with IBarcodeInterfaceStub.AsInterface, publishes it in Proxy.barcodeInterface
	/// and registers mDataReceiveriBinder. It never calls StartService, so it returns false while
	/// the binder is not yet published under BarcodeProcessService.
	/// </summary>
	bool barcodeInterfaceInternal {
		get {
			if (mBarcodeInterfaceService != null)
				return true;

			if (App.Torrador.Barcodetray.IBarcodeAidcInterface.Stub.Proxy.barcodeInterface == null) {
				// Uses the same service name as the AIDC getter, so one looked-up binder is
				// wrapped as both interfaces.
				Android.OS.IBinder binder = ServiceManager.GetService (Recognizer2DN4313.BarcodeProcessService);
				if (binder != null)
					mBarcodeInterfaceService = App.Torrador.Barcodetray.IBarcodeInterfaceStub.AsInterface (binder);

				if (mBarcodeInterfaceService == null)
					return false;

				// Unlike the AIDC getter, a failure while registering the data receiver is written
				// to the console and swallowed, so the getter still goes on to
				// obtainServiceInternal. The static slot is assigned before the call that can
				// fail, so it stays set.
				try {
					App.Torrador.Barcodetray.IBarcodeAidcInterface.Stub.Proxy.barcodeInterface = mBarcodeInterfaceService;
					mBarcodeInterfaceService.N4313_RegisterDataReceiver (mDataReceiveriBinder);
				}
				catch (Android.OS.RemoteException remoteExc) {
					Console.WriteLine (remoteExc.Message);
				}
				catch (Exception e) {
					Console.WriteLine (e.Message);
				}
			}
			if (obtainServiceInternal () == false)
				return false;
			return true;
		}
	}

	#region IBarcodeAIDC primitives

	/// <summary>
	/// Reader indexes arrive as ulong and are cast to Int64 for the service. In the default
	/// unchecked context a value above long.MaxValue wraps to a negative number; for example, 2^63
	/// becomes long.MinValue.
	/// </summary>
	void activateReaderInternal(ulong index)
	{
		barcodeAidcService.ActivateReader ((Int64)index);
	}

	void deactivateReaderInternal(ulong index)
	{
		barcodeAidcService.DeactivateReader ((Int64)index);
	}

	/// <summary>
	/// Returns the service's own boolean. DoAim and, below, DoDecode receive the index converted in
	/// the same way.
	/// </summary>
	bool doAimInternal(ulong index)
	{
		return barcodeAidcService.DoAim ((Int64)index);
	}

	bool doSingleScanInternal(ulong index)
	{
		return barcodeAidcService.DoDecode ((Int64)index);
	}

	void abortScanInternal(ulong index)
	{
		barcodeAidcService.Cancel ((Int64)index);
	}

	/// <summary>
	/// Any mode other than OutputModeTo.BROADCAST, unknown values included, selects the clipboard
	/// flag, so this method never rejects a mode.
	/// </summary>
	bool setOutputInternal(int mode)
	{
		string method = mode == OutputModeTo.BROADCAST ? IBarcodeAidcInterface.ActionFlagBroadcast : IBarcodeAidcInterface.ActionFlagClipboard;
		return barcodeAidcService.SetOutput (method);
	}

	/// <summary>
	/// Sends the raw string to the same SetOutput call without mapping or validating it.
	/// </summary>
	bool setOutput2Internal(string str)
	{
		return barcodeAidcService.SetOutput (str);
	}

	/// <summary>
	/// Only SINGLE, MULTI and CONTINUOUS pass. Any other value throws before the service is
	/// contacted. An accepted mode is sent unchanged, so the service receives the numeric
	/// TriggerToggleMode constant itself.
	/// </summary>
	bool setScanTriggerInternal(int mode)
	{
		switch (mode) {
			case TriggerToggleMode.SINGLE:
			case TriggerToggleMode.MULTI:
			case TriggerToggleMode.CONTINUOUS:
				break;
			default:
				throw new ArgumentOutOfRangeException ("mode");
		}
		return barcodeAidcService.SetTriggerMode (mode);
	}

	/// <summary>
	/// The single-scan timeout goes to SetDuration in milliseconds exactly as given, with no range
	/// check.
	/// </summary>
	bool setSingleScanTimeoutInternal(int milliSec)
	{
		return barcodeAidcService.SetDuration (milliSec);
	}

	/// <summary>
	/// Sends the value to SetIntervalTime, the same service call that
	/// setContinuousScanIntervalInternal makes, so whichever of the two runs last supplies the
	/// value most recently sent.
	/// </summary>
	bool setDecodeAttemptTimeoutInternal(int milliSec)
	{
		return barcodeAidcService.SetIntervalTime (milliSec);
	}

	bool setContinuousScanIntervalInternal(int milliSec)
	{
		return barcodeAidcService.SetIntervalTime (milliSec);
	}

	/// <summary>
	/// Count and interval for multiple-scan mode each go to their own service setter without
	/// validation.
	/// </summary>
	bool setMultipleScanCountInternal(int count)
	{
		return barcodeAidcService.SetMultipleCount (count);
	}

	bool setMultipleScanIntervalInternal(int milliSec)
	{
		return barcodeAidcService.SetMultipleInterval (milliSec);
	}

	/// <summary>
	/// Reads the service's Version property on every call and caches nothing.
	/// </summary>
	String getFirmwareVersionInternal()
	{
		return barcodeAidcService.Version;
	}

	/// <summary>
	/// Takes no input and returns nothing; it only triggers SaveConfiguration on the AIDC service.
	/// </summary>
	void setStartUpInternal()
	{
		barcodeAidcService.SaveConfiguration ();
	}

	#endregion

	#region IBarcodeInterface primitives

	/// <summary>
	/// Writes the numeric options of one symbology from a positional array whose layout depends on
	/// symb. Code128 and DataMatrix take [min, max]; Code39 takes [min, max, redundancy, check
	/// digit]; Codabar and MSI take [min, max, check digit]; PDF417 and Code93 take [min, max,
	/// redundancy]; Interleaved2of5 takes [redundancy, min, max, check digit]. Calls run in index
	/// order, so an array that is too short throws IndexOutOfRangeException after the earlier
	/// values were already sent. Extra elements are ignored, and the setters' results are
	/// discarded.
	/// </summary>
	void setSymbologyNumberInternal(Recognizer.RecognizerSymbology symb, params int[] value)
	{
		switch (symb) {
			case Recognizer.RecognizerSymbology.Code128:
				barcodeInterface.N4313_SetCode128MinLength (value[0]);
				barcodeInterface.N4313_SetCode128MaxLength (value[1]);
				break;
			case Recognizer.RecognizerSymbology.Code39:
				barcodeInterface.N4313_SetCode39MinLength (value[0]);
				barcodeInterface.N4313_SetCode39MaxLength (value[1]);
				barcodeInterface.N4313_SetCode39Redundancy (value[2]);
				barcodeInterface.N4313_SetCode39CheckDigit (value[3]);
				break;
			case Recognizer.RecognizerSymbology.Codabar:
				barcodeInterface.N4313_SetCodabarMinLength (value[0]);
				barcodeInterface.N4313_SetCodabarMaxLength (value[1]);
				barcodeInterface.N4313_SetCodabarCheckDigit (value[2]);
				break;
			case Recognizer.RecognizerSymbology.DataMatrix:
				barcodeInterface.N4313_SetDatamatrixMinLength (value[0]);
				barcodeInterface.N4313_SetDatamatrixMaxLength (value[1]);
				break;
			case Recognizer.RecognizerSymbology.PDF417:
				barcodeInterface.N4313_SetPdf417MinLength (value[0]);
				barcodeInterface.N4313_SetPdf417MaxLength (value[1]);
				barcodeInterface.N4313_SetPdf417Redundancy (value[2]);
				break;
			// Interleaved 2 of 5 is the only layout that puts redundancy first: value = {2, 4, 20,
			// 1} sends redundancy 2, minimum 4, maximum 20 and check digit 1.
			case Recognizer.RecognizerSymbology.Interleaved2of5:
				barcodeInterface.N4313_SetInterleaved2of5Redundancy (value[0]);
				barcodeInterface.N4313_SetInterleaved2of5MinLength (value[1]);
				barcodeInterface.N4313_SetInterleaved2of5MaxLength (value[2]);
				barcodeInterface.N4313_SetInterleaved2of5CheckDigit (value[3]);
				break;
			case Recognizer.RecognizerSymbology.Code93:
				barcodeInterface.N4313_SetCode93MinLength (value[0]);
				barcodeInterface.N4313_SetCode93MaxLength (value[1]);
				barcodeInterface.N4313_SetCode93Redundancy (value[2]);
				break;
			case RecognizerSymbology.MSI:
				barcodeInterface.N4313_SetMSIMinLength (value[0]);
				barcodeInterface.N4313_SetMSIMaxLength (value[1]);
				barcodeInterface.N4313_SetMSICheckDigit (value[2]);
				break;
			// The symbologies listed from here on have no numeric settings here. They throw a
			// plain Exception carrying the localized irc_set_prop_failed text, while a value
			// outside every case throws ArgumentOutOfRangeException.
			case RECOGNIZER_SYMBOL_POSITRACK128:
			case RECOGNIZER_SYMBOL_CODE32:
			case Recognizer.RecognizerSymbology.UPCA:
			case Recognizer.RecognizerSymbology.UPCE:
			case Recognizer.RecognizerSymbology.UPCE1:
			case Recognizer.RecognizerSymbology.EAN13:
			case Recognizer.RecognizerSymbology.EAN8:
			case Recognizer.RecognizerSymbology.EAN128:
			case Recognizer.RecognizerSymbology.EANJAN13:
			case Recognizer.RecognizerSymbology.EANJAN8:
			case Recognizer.RecognizerSymbology.Plessey:
			case Recognizer.RecognizerSymbology.IATA25:
			case Recognizer.RecognizerSymbology.COOPTRADEOFF25:
			case Recognizer.RecognizerSymbology.MATRIX25:
			case Recognizer.RecognizerSymbology.KOREAPOST:
			case Recognizer.RecognizerSymbology.NEC25:
			case Recognizer.RecognizerSymbology.PARAFARMACODE:
			case RECOGNIZER_SYMBOL_ITALY32:
			case Recognizer.RecognizerSymbology.UPU:
			case Recognizer.RecognizerSymbology.POSTNET:
			case Recognizer.RecognizerSymbology.POSTAL4STATE:
			case Recognizer.RecognizerSymbology.RM4SCC:
			case Recognizer.RecognizerSymbology.KIX:
			case Recognizer.RecognizerSymbology.AUSTRALIAN:
			case Recognizer.RecognizerSymbology.JAPPOST:
			case Recognizer.RecognizerSymbology.PLANET:
			case Recognizer.RecognizerSymbology.MAILMARKFIM3:
			case Recognizer.RecognizerSymbology.MAILMARKFIM4:
			case Recognizer.RecognizerSymbology.MAXICODE:
			case Recognizer.RecognizerSymbology.CODE11:
			case Recognizer.RecognizerSymbology.GS1DATABAR_EXPANDED:
			case Recognizer.RecognizerSymbology.GS1DATABAR_LIMITED:
			case Recognizer.RecognizerSymbology.GS1DATABAR:
			case Recognizer.RecognizerSymbology.AZTEC:
			case Recognizer.RecognizerSymbology.CHINESEMAIL:
			case Recognizer.RecognizerSymbology.USPSINTELLIGENTMAIL:
			case Recognizer.RecognizerSymbology.KOREANSALES:
			case Recognizer.RecognizerSymbology.PLAIN2of5:
			case Recognizer.RecognizerSymbology.HANXIN:
			case Recognizer.RecognizerSymbology.GridMatrix:
			case Recognizer.RecognizerSymbology.MicroPDF:
			case Recognizer.RecognizerSymbology.BOOKLANDEAN:
			case Recognizer.RecognizerSymbology.CODABLOCK:
			case Recognizer.RecognizerSymbology.OCR:
			case Recognizer.RecognizerSymbology.TRIOPTIC39:
			case Recognizer.RecognizerSymbology.PHARMACODEONETRACK:
			case Recognizer.RecognizerSymbology.QRCODE:
			case Recognizer.RecognizerSymbology.GS1COMPOSITE:
			case Recognizer.RecognizerSymbology.MESA:
			case Recognizer.RecognizerSymbology.GS1DATAMATRIX:
			case Recognizer.RecognizerSymbology.GS1QR:
			case Recognizer.RecognizerSymbology.IQR:
				throw new Exception (RecognizerHost.Context.GetCfString (R.String.irc_set_prop_failed));
			default:
				throw new ArgumentOutOfRangeException ("symb");
		}
	}

	/// <summary>
	/// Applies one flag to every boolean option grouped under symb and returns true. It returns
	/// false for symbologies without boolean options and throws ArgumentOutOfRangeException for
	/// values outside every case. The N4313_ setters' own results are discarded, so true means only
	/// that the calls were sent.
	/// </summary>
	bool setSymbologyBooleanInternal(Recognizer.RecognizerSymbology symb, bool value)
	{
		switch (symb) {
			case Recognizer.RecognizerSymbology.Code128:
				barcodeInterface.N4313_SetCode128ISBTConcatenation (value);
				return true;
			case Recognizer.RecognizerSymbology.Code39:
				// The Code39 group also writes ConvertToCode32, the same option that the CODE32
				// and ITALY32 cases set on their own, so setting Code39 changes what those cases
				// read back.
				barcodeInterface.N4313_SetCode39REmptyData (value);
				barcodeInterface.N4313_SetCode39ConvertToCode32 (value);
				barcodeInterface.N4313_SetCode39FullASCII (value);
				return true;
			case Recognizer.RecognizerSymbology.Codabar:
				barcodeInterface.N4313_SetCodabarTransmitStartStopChar (value);
				return true;
			case Recognizer.RecognizerSymbology.DataMatrix:
			case Recognizer.RecognizerSymbology.PDF417:
				return false;
			case Recognizer.RecognizerSymbology.Interleaved2of5:
				barcodeInterface.N4313_SetInterleaved2of5ConvertITFTo14Digit (value);
				barcodeInterface.N4313_SetInterleaved2of5FollettFormatting (value);
				barcodeInterface.N4313_SetInterleaved2of5NULLCharacters (value);
				return true;
			case Recognizer.RecognizerSymbology.Code93:
			case Recognizer.RecognizerSymbology.MSI:
			case RECOGNIZER_SYMBOL_POSITRACK128:
				return false;
			case RECOGNIZER_SYMBOL_CODE32:
				barcodeInterface.N4313_SetCode39ConvertToCode32 (value);
				return true;
			// UPCA, UPCE and UPCE1 share one group: any of the three writes all eight UPC flags,
			// so this method cannot set them independently.
			case Recognizer.RecognizerSymbology.UPCA:
			case Recognizer.RecognizerSymbology.UPCE1:
			case Recognizer.RecognizerSymbology.UPCE:
				barcodeInterface.N4313_SetUPCAPreamble (value);
				barcodeInterface.N4313_SetUPCACheckDigit (value);
				barcodeInterface.N4313_SetUPCE1Preamble (value);
				barcodeInterface.N4313_SetUPCE1CheckDigit (value);
				barcodeInterface.N4313_SetUPCE1ConvertUPCE1ToUPCA (value);
				barcodeInterface.N4313_SetUPCEPreamble (value);
				barcodeInterface.N4313_SetUPCECheckDigit (value);
				barcodeInterface.N4313_SetUPCEConvertUPCEToUPCA (value);
				return true;
			// EAN13 and EAN8 share a group that also writes every addenda-required flag, replacing
			// any mode set through setSymbologyEanAddendaMode. Afterwards,
			// getSymbologyEanAddendaModeInternal reports REQUIRED if value was true and NEVER if
			// it was false.
			case Recognizer.RecognizerSymbology.EAN13:
			case Recognizer.RecognizerSymbology.EAN8:
				barcodeInterface.N4313_SetEAN13CheckDigit (value);
				barcodeInterface.N4313_SetEAN13ISBNConvertTo13Digit (value);
				barcodeInterface.N4313_SetEAN13ISBNTranslate (value);
				barcodeInterface.N4313_SetEAN13ISSNReformat (value);
				barcodeInterface.N4313_SetEAN13ISSNTranslate (value);
				barcodeInterface.N4313_SetEAN13AddendaSeparator (value);
				barcodeInterface.N4313_SetEAN13_2CheckAddenda (value);
				barcodeInterface.N4313_SetEAN13_5CheckAddenda (value);
				barcodeInterface.N4313_SetEAN13AddendaRequired (value);
				barcodeInterface.N4313_SetEAN13BeginningWith2AddendaRequired (value);
				barcodeInterface.N4313_SetEAN13BeginningWith290AddendaRequired (value);
				barcodeInterface.N4313_SetEAN13BeginningWith977AddendaRequired (value);
				barcodeInterface.N4313_SetEAN13BeginningWith978AddendaRequired (value);
				barcodeInterface.N4313_SetEAN13BeginningWith979AddendaRequired (value);

				barcodeInterface.N4313_SetEAN8Preamble (value);
				barcodeInterface.N4313_SetEAN8CheckDigit (value);
				barcodeInterface.N4313_SetEAN8AddendaSeparator (value);
				barcodeInterface.N4313_SetEAN8_2CheckAddenda (value);
				barcodeInterface.N4313_SetEAN8_5CheckAddenda (value);
				barcodeInterface.N4313_SetEAN8AddendaRequired (value);
				return true;
			case Recognizer.RecognizerSymbology.EAN128:
			case Recognizer.RecognizerSymbology.EANJAN13:
			case Recognizer.RecognizerSymbology.EANJAN8:
			case Recognizer.RecognizerSymbology.Plessey:
			case Recognizer.RecognizerSymbology.IATA25:
			case Recognizer.RecognizerSymbology.COOPTRADEOFF25:
			case Recognizer.RecognizerSymbology.MATRIX25:
			case Recognizer.RecognizerSymbology.KOREAPOST:
			case Recognizer.RecognizerSymbology.NEC25:
			case Recognizer.RecognizerSymbology.PARAFARMACODE:
				return false;
			case RECOGNIZER_SYMBOL_ITALY32:
				barcodeInterface.N4313_SetCode39ConvertToCode32 (value);
				return true;
			case Recognizer.RecognizerSymbology.UPU:
			case Recognizer.RecognizerSymbology.POSTNET:
			case Recognizer.RecognizerSymbology.POSTAL4STATE:
			case Recognizer.RecognizerSymbology.RM4SCC:
			case Recognizer.RecognizerSymbology.KIX:
			case Recognizer.RecognizerSymbology.AUSTRALIAN:
			case Recognizer.RecognizerSymbology.JAPPOST:
			case Recognizer.RecognizerSymbology.PLANET:
			case Recognizer.RecognizerSymbology.MAILMARKFIM3:
			case Recognizer.RecognizerSymbology.MAILMARKFIM4:
			case Recognizer.RecognizerSymbology.MAXICODE:
			case Recognizer.RecognizerSymbology.CODE11:
			case Recognizer.RecognizerSymbology.GS1DATABAR_EXPANDED:
			case Recognizer.RecognizerSymbology.GS1DATABAR_LIMITED:
			case Recognizer.RecognizerSymbology.GS1DATABAR:
			case Recognizer.RecognizerSymbology.AZTEC:
				return false;
			case Recognizer.RecognizerSymbology.CHINESEMAIL:
				barcodeInterface.N4313_SetChineseMailConvertTo39 (value);
				return true;
			case Recognizer.RecognizerSymbology.USPSINTELLIGENTMAIL:
			case Recognizer.RecognizerSymbology.KOREANSALES:
			case Recognizer.RecognizerSymbology.PLAIN2of5:
			case Recognizer.RecognizerSymbology.HANXIN:
			case Recognizer.RecognizerSymbology.GridMatrix:
			case Recognizer.RecognizerSymbology.MicroPDF:
			case Recognizer.RecognizerSymbology.BOOKLANDEAN:
			case Recognizer.RecognizerSymbology.CODABLOCK:
			case Recognizer.RecognizerSymbology.OCR:
			case Recognizer.RecognizerSymbology.TRIOPTIC39:
			case Recognizer.RecognizerSymbology.PHARMACODEONETRACK:
			case Recognizer.RecognizerSymbology.QRCODE:
			case Recognizer.RecognizerSymbology.GS1COMPOSITE:
			case Recognizer.RecognizerSymbology.MESA:
			case Recognizer.RecognizerSymbology.GS1DATAMATRIX:
			case Recognizer.RecognizerSymbology.GS1QR:
			case Recognizer.RecognizerSymbology.IQR:
				return false;
			default:
				throw new ArgumentOutOfRangeException ("symb");
		}
	}

	/// <summary>
	/// Whatever prop holds, this writes only the Interleaved 2 of 5 Follett formatting option and
	/// returns true without looking at the setter's result.
	/// </summary>
	bool setSymbologyBoolean2Internal(int prop, bool value)
	{
		barcodeInterface.N4313_SetInterleaved2of5FollettFormatting (value);
		return true;
	}

	/// <summary>
	/// Encodes the mode as seven flags: six EAN13 addenda flags plus the EAN8 required flag.
	/// REQUIRED sets only the general EAN13 flag and EAN8; NOT_BEGINNING_WITH_290 sets only the
	/// 979-prefix flag; NEVER clears all seven. Every branch writes all seven, so no earlier
	/// setting carries over. getSymbologyEanAddendaModeInternal decodes the same flags.
	/// </summary>
	void setSymbologyEanAddendaMode(EANAddendaMode mode)
	{
		switch (mode) {
			case EANAddendaMode.REQUIRED:
				barcodeInterface.N4313_SetEAN13AddendaRequired (true);
				barcodeInterface.N4313_SetEAN13BeginningWith2AddendaRequired (false);
				barcodeInterface.N4313_SetEAN13BeginningWith290AddendaRequired (false);
				barcodeInterface.N4313_SetEAN13BeginningWith977AddendaRequired (false);
				barcodeInterface.N4313_SetEAN13BeginningWith978AddendaRequired (false);
				barcodeInterface.N4313_SetEAN13BeginningWith979AddendaRequired (false);

				barcodeInterface.N4313_SetEAN8AddendaRequired (true);
				break;
			case EANAddendaMode.NOT_BEGINNING_WITH_290:
				barcodeInterface.N4313_SetEAN13AddendaRequired (false);
				barcodeInterface.N4313_SetEAN13BeginningWith2AddendaRequired (false);
				barcodeInterface.N4313_SetEAN13BeginningWith290AddendaRequired (false);
				barcodeInterface.N4313_SetEAN13BeginningWith977AddendaRequired (false);
				barcodeInterface.N4313_SetEAN13BeginningWith978AddendaRequired (false);
				barcodeInterface.N4313_SetEAN13BeginningWith979AddendaRequired (true);

				barcodeInterface.N4313_SetEAN8AddendaRequired (false);
				break;
			case EANAddendaMode.NEVER:
				barcodeInterface.N4313_SetEAN13AddendaRequired (false);
				barcodeInterface.N4313_SetEAN13BeginningWith2AddendaRequired (false);
				barcodeInterface.N4313_SetEAN13BeginningWith290AddendaRequired (false);
				barcodeInterface.N4313_SetEAN13BeginningWith977AddendaRequired (false);
				barcodeInterface.N4313_SetEAN13BeginningWith978AddendaRequired (false);
				barcodeInterface.N4313_SetEAN13BeginningWith979AddendaRequired (false);

				barcodeInterface.N4313_SetEAN8AddendaRequired (false);
				break;

			default:
				throw new ArgumentOutOfRangeException ("mode");
		}
	}

	/// <summary>
	/// Reads the numeric options into a new array with the positional layout
	/// setSymbologyNumberInternal expects, so a value read here can be written back unchanged.
	/// Unlike the setter, any other symbology does not throw: value1 stays null and the result is
	/// false.
	/// </summary>
	bool getSymbologyNumberInternal(Recognizer.RecognizerSymbology symb, out int[] value1)
	{
		value1 = null;
		switch (symb) {
			case RecognizerSymbology.Code128:
				value1 = new int[2];
				value1[0] = barcodeInterface.N4313_GetCode128MinLength();
				value1[1] = barcodeInterface.N4313_GetCode128MaxLength();
				return true;
			case RecognizerSymbology.Code39:
				value1 = new int[4];
				value1[0] = barcodeInterface.N4313_GetCode39MinLength();
				value1[1] = barcodeInterface.N4313_GetCode39MaxLength();
				value1[2] = barcodeInterface.N4313_GetCode39Redundancy();
				value1[3] = barcodeInterface.N4313_GetCode39CheckDigit();
				return true;
			case RecognizerSymbology.Codabar:
				value1 = new int[3];
				value1[0] = barcodeInterface.N4313_GetCodabarMinLength();
				value1[1] = barcodeInterface.N4313_GetCodabarMaxLength();
				value1[2] = barcodeInterface.N4313_GetCodabarCheckDigit();
				return true;
			case RecognizerSymbology.DataMatrix:
				value1 = new int[2];
				value1[0] = barcodeInterface.N4313_GetDatamatrixMinLength();
				value1[1] = barcodeInterface.N4313_GetDatamatrixMaxLength();
				return true;
			case RecognizerSymbology.PDF417:
				value1 = new int[3];
				value1[0] = barcodeInterface.N4313_GetPdf417MinLength();
				value1[1] = barcodeInterface.N4313_GetPdf417MaxLength();
				value1[2] = barcodeInterface.N4313_GetPdf417Redundancy();
				return true;
			case RecognizerSymbology.Interleaved2of5:
				value1 = new int[4];
				value1[0] = barcodeInterface.N4313_GetInterleaved2of5Redundancy();
				value1[1] = barcodeInterface.N4313_GetInterleaved2of5MinLength();
				value1[2] = barcodeInterface.N4313_GetInterleaved2of5MaxLength();
				value1[3] = barcodeInterface.N4313_GetInterleaved2of5CheckDigit();
				return true;
			case RecognizerSymbology.Code93:
				value1 = new int[3];
				value1[0] = barcodeInterface.N4313_GetCode93MinLength();
				value1[1] = barcodeInterface.N4313_GetCode93MaxLength();
				value1[2] = barcodeInterface.N4313_GetCode93Redundancy();
				return true;
			case RecognizerSymbology.MSI:
				value1 = new int[3];
				value1[0] = barcodeInterface.N4313_GetMSIMinLength();
				value1[1] = barcodeInterface.N4313_GetMSIMaxLength();
				value1[2] = barcodeInterface.N4313_GetMSICheckDigit();
				return true;
			default:
				break;
		}
		return false;
	}

	/// <summary>
	/// Returns true with a value for symbologies that have boolean options, false for those
	/// without, and throws ArgumentOutOfRangeException for values outside every case. Where a group
	/// holds several options, each read overwrites value, so the result is the last option read,
	/// while every earlier remote read still takes place.
	/// </summary>
	bool getSymbologyBooleanInternal(Recognizer.RecognizerSymbology symb, out bool value)
	{
		value = false;
		switch (symb) {
			case RecognizerSymbology.Code128:
				value = barcodeInterface.N4313_GetCode128ISBTConcatenation();
				return true;
			// value ends up as the FullASCII flag; the empty-data and Code32 reads before it are
			// overwritten.
			case RecognizerSymbology.Code39:
				value = barcodeInterface.N4313_GetCode39REmptyData();
				value = barcodeInterface.N4313_GetCode39ConvertToCode32();
				value = barcodeInterface.N4313_GetCode39FullASCII();
				return true;
			case RecognizerSymbology.Codabar:
				value = barcodeInterface.N4313_GetCodabarTransmitStartStopChar();
				return true;
			case RecognizerSymbology.DataMatrix:
			case RecognizerSymbology.PDF417:
				return false;
			// value ends up as the NULL characters flag, the third of three reads.
			case RecognizerSymbology.Interleaved2of5:
				value = barcodeInterface.N4313_GetInterleaved2of5ConvertITFTo14Digit();
				value = barcodeInterface.N4313_GetInterleaved2of5FollettFormatting();
				value = barcodeInterface.N4313_GetInterleaved2of5NULLCharacters();
				return true;
			case RecognizerSymbology.Code93:
			case RecognizerSymbology.MSI:
			case RECOGNIZER_SYMBOL_POSITRACK128:
				return false;
			case RECOGNIZER_SYMBOL_CODE32:
				value = barcodeInterface.N4313_GetCode39ConvertToCode32();
				return true;



			// value ends up as the UPCE convert-to-UPCA flag, the last of eight reads.
			case Recognizer.RecognizerSymbology.UPCA:
			case Recognizer.RecognizerSymbology.UPCE1:
			case Recognizer.RecognizerSymbology.UPCE:
				value = barcodeInterface.N4313_GetUPCAPreamble();
				value = barcodeInterface.N4313_GetUPCACheckDigit();
				value = barcodeInterface.N4313_GetUPCE1Preamble();
				value = barcodeInterface.N4313_GetUPCE1CheckDigit();
				value = barcodeInterface.N4313_GetUPCE1ConvertUPCE1ToUPCA();
				value = barcodeInterface.N4313_GetUPCEPreamble();
				value = barcodeInterface.N4313_GetUPCECheckDigit();
				value = barcodeInterface.N4313_GetUPCEConvertUPCEToUPCA();
				return true;
			// value ends up as EAN8AddendaRequired, the last of twenty remote reads.
			case Recognizer.RecognizerSymbology.EAN13:
			case Recognizer.RecognizerSymbology.EAN8:
				value = barcodeInterface.N4313_GetEAN13CheckDigit();
				value = barcodeInterface.N4313_GetEAN13ISBNConvertTo13Digit();
				value = barcodeInterface.N4313_GetEAN13ISBNTranslate();
				value = barcodeInterface.N4313_GetEAN13ISSNReformat();
				value = barcodeInterface.N4313_GetEAN13ISSNTranslate();
				value = barcodeInterface.N4313_GetEAN13AddendaSeparator();
				value = barcodeInterface.N4313_GetEAN13_2CheckAddenda();
				value = barcodeInterface.N4313_GetEAN13_5CheckAddenda();
				value = barcodeInterface.N4313_GetEAN13AddendaRequired();
				value = barcodeInterface.N4313_GetEAN13BeginningWith2AddendaRequired();
				value = barcodeInterface.N4313_GetEAN13BeginningWith290AddendaRequired();
				value = barcodeInterface.N4313_GetEAN13BeginningWith977AddendaRequired();
				value = barcodeInterface.N4313_GetEAN13BeginningWith978AddendaRequired();
				value = barcodeInterface.N4313_GetEAN13BeginningWith979AddendaRequired();

				value = barcodeInterface.N4313_GetEAN8Preamble();
				value = barcodeInterface.N4313_GetEAN8CheckDigit();
				value = barcodeInterface.N4313_GetEAN8AddendaSeparator();
				value = barcodeInterface.N4313_GetEAN8_2CheckAddenda();
				value = barcodeInterface.N4313_GetEAN8_5CheckAddenda();
				value = barcodeInterface.N4313_GetEAN8AddendaRequired();
				return true;
			case RecognizerSymbology.EAN128:
			case RecognizerSymbology.EANJAN13:
			case RecognizerSymbology.EANJAN8:
			case RecognizerSymbology.Plessey:
			case RecognizerSymbology.IATA25:
			case RecognizerSymbology.COOPTRADEOFF25:
			case RecognizerSymbology.MATRIX25:
			case RecognizerSymbology.KOREAPOST:
			case RecognizerSymbology.NEC25:
			case RecognizerSymbology.PARAFARMACODE:
				return false;
			case RECOGNIZER_SYMBOL_ITALY32:
				value = barcodeInterface.N4313_GetCode39ConvertToCode32();
				return true;
			case RecognizerSymbology.UPU:
			case RecognizerSymbology.POSTNET:
			case RecognizerSymbology.POSTAL4STATE:
			case RecognizerSymbology.RM4SCC:
			case RecognizerSymbology.KIX:
			case RecognizerSymbology.AUSTRALIAN:
			case RecognizerSymbology.JAPPOST:
			case RecognizerSymbology.PLANET:
			case RecognizerSymbology.MAILMARKFIM3:
			case RecognizerSymbology.MAILMARKFIM4:
			case RecognizerSymbology.MAXICODE:
			case RecognizerSymbology.CODE11:
			case RecognizerSymbology.GS1DATABAR_EXPANDED:
			case RecognizerSymbology.GS1DATABAR_LIMITED:
			case RecognizerSymbology.GS1DATABAR:
			case RecognizerSymbology.AZTEC:
				return false;
			case RecognizerSymbology.CHINESEMAIL:
				value = barcodeInterface.N4313_GetChineseMailConvertTo39();
				return true;
			case RecognizerSymbology.USPSINTELLIGENTMAIL:
			case RecognizerSymbology.KOREANSALES:
			case RecognizerSymbology.PLAIN2of5:
			case RecognizerSymbology.HANXIN:
			case RecognizerSymbology.GridMatrix:
			case RecognizerSymbology.MicroPDF:
			case RecognizerSymbology.BOOKLANDEAN:
			case RecognizerSymbology.CODABLOCK:
			case RecognizerSymbology.OCR:
			case RecognizerSymbology.TRIOPTIC39:
			case RecognizerSymbology.PHARMACODEONETRACK:
			case RecognizerSymbology.QRCODE:
			case RecognizerSymbology.GS1COMPOSITE:
			case RecognizerSymbology.MESA:
			case RecognizerSymbology.GS1DATAMATRIX:
			case RecognizerSymbology.GS1QR:
			case RecognizerSymbology.IQR:
				return false;
			default:
				throw new ArgumentOutOfRangeException ("symb");
		}
	}

	/// <summary>
	/// Mirrors setSymbologyBoolean2Internal: prop plays no part, and the Follett formatting flag is
	/// returned together with true.
	/// </summary>
	bool getSymbologyBoolean2Internal(int prop, out bool value)
	{
		value = barcodeInterface.N4313_GetInterleaved2of5FollettFormatting();
		return true;
	}

	/// <summary>
	/// Decodes the flags written by setSymbologyEanAddendaMode. It tests the general EAN13 flag
	/// first and the 979-prefix flag second, and consults neither EAN8 nor the other prefix flags.
	/// For example, general false with 979 true gives NOT_BEGINNING_WITH_290, and both false gives
	/// NEVER whatever the 2, 290, 977 and 978 flags hold. It always returns true.
	/// </summary>
	bool getSymbologyEanAddendaModeInternal(out EANAddendaMode mode)
	{
		// The default value only satisfies the out parameter; every path below replaces it.
		mode = new EANAddendaMode ();
		if (barcodeInterface.N4313_GetEAN13AddendaRequired ()) {
			mode = EANAddendaMode.REQUIRED;
		} else {
			if (barcodeInterface.N4313_GetEAN13BeginningWith979AddendaRequired ())
				mode = EANAddendaMode.NOT_BEGINNING_WITH_290;
			else
				mode = EANAddendaMode.NEVER;
		}
		return true;
	}

	#endregion
}
