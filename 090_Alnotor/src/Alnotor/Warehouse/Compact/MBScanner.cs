/*
 * Wraps the native SE4500.dll imager behind the BarcodeScanner base class. Create makes sure the
 * DLL is in the directory returned by Helper.GetCurrentDirectory, copying it from an embedded
 * resource if it is absent. The private constructor then creates a hidden message window on the
 * form thread, opens the imager against that window's handle, and rejects any library version
 * other than the one pinned in the constants. The window turns registered trigger down and up
 * messages into ScanStart and ScanStop, and turns a decoded-barcode message into TurnOff followed
 * by AcceptScan, which raises OnScan. Symbology switching goes through SetEnable and IsEnabled,
 * which keep a dictionary of flags that EnableBarcodeType reads to choose its path.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

using Alnotor.Common;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse.Compact
{
	#region MBScanner

	/// <summary>
	/// Интерфейс со сканером штрих-кодов планшетного компьютера CipherLab 9200
	/// </summary>
	internal class MBScanner : BarcodeScanner
	{
		#region Constants

		/// <summary>
		/// Chunk size in bytes for copying the embedded DLL to disk in DeploySE4500Dll. For
		/// example, a 10,000-byte resource is written as 4096, 4096 and 1808 bytes, followed by one
		/// empty read that ends the loop.
		/// </summary>
		private const int COPY_BUFFER_SIZE = 4096;

		/// <summary>
		/// Manifest resource name that the DLL is copied from. It must match the embedded
		/// resource's full name exactly, or GetManifestResourceStream returns null and deployment
		/// fails.
		/// </summary>
		private const string SE4500_STREAM_NAME = "Alnotor.Compact.Core.CipherLab._9200.MBScanner.SE4500.dll";
		/// <summary>
		/// Compared with the version the library reports in the constructor. Both major and minor
		/// must match exactly, or construction throws.
		/// </summary>
		private const int SE4500_VERSION_MAJOR = 0xF69C;
		private const int SE4500_VERSION_MINOR = 0x0117;

		#endregion

		#region Fields

		/// <summary>
		/// Hidden message window whose Hwnd is passed to MBImagerOpen, so the imager's
		/// notifications arrive there. It is created through FormStack.Invoke and holds a back
		/// reference to this scanner.
		/// </summary>
		private WindowProc _wndProc;
		/// <summary>
		/// Passed to MBImagerScanStart in ScanStart, where it is marshalled as an unmanaged
		/// function pointer.
		/// </summary>
		private PFNCALLBACK _callbackDecodeData;
		/// <summary>
		/// Soft gate for ScanStart and ScanStop: while it is false, trigger presses and releases do
		/// not reach the imager. TurnOn sets it and TurnOff clears it; the window procedure calls
		/// TurnOff after each decoded barcode.
		/// </summary>
		private bool _fTurnedOn;

		#endregion

		#region SE4500.DLL native function
		/// <summary>
		/// Bare file name used by the DllImport declarations below, so the loader resolves it
		/// through its normal search. Create puts a copy in the current directory before the
		/// constructor makes the first native call.
		/// </summary>
		internal const string MB_DLL = "SE4500.dll";

		/// <summary>
		/// Attaches the imager and directs its notifications to the given window.
		/// StartScannerModule passes the hidden window's Hwnd and tries a second time after
		/// MBRES_ERR_ATTACH_SCANNER.
		/// </summary>
		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerOpen( IntPtr hWnd );

		/// <summary>
		/// Detaches the imager. StopScannerModule calls it after MBImagerScanStop, whether or not
		/// the stop succeeded.
		/// </summary>
		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerClose();

		/// <summary>
		/// Chooses how decoded data is delivered. StartScannerModule sets RECV_TYPE.SPEC_EVENT
		/// right after a successful open.
		/// </summary>
		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetReceiveType( RECV_TYPE recvType );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetReceiveType( out RECV_TYPE recvType );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetWindow( IntPtr hWnd );

		/// <summary>
		/// Starts a decode session. Because the delegate is marshalled as a raw function pointer,
		/// the native side cannot keep the managed delegate alive on its own.
		/// </summary>
		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerScanStart( [MarshalAs(UnmanagedType.FunctionPtr)] PFNCALLBACK callbackDecodingData );

		/// <summary>
		/// Ends a decode session. ScanStop calls it on trigger release and StopScannerModule calls
		/// it before closing.
		/// </summary>
		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerScanStop();

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetTimeOut( int nTimeOut );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetTimeOut( out int nTimeOut );

		/// <summary>
		/// Prefix and suffix setters take a single byte each; the matching getters return the
		/// current byte through an out parameter.
		/// </summary>
		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetPrefix1( Byte byPrefix1 );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetPrefix2( Byte byPrefix2 );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetPrefix1( out Byte byPrefix1 );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetPrefix2( out Byte byPrefix2 );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSuffix1( Byte bySuffix1 );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSuffix2( Byte bySuffix2 );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSuffix1( out Byte bySuffix1 );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSuffix2( out Byte bySuffix2 );

		/// <summary>
		/// Sound settings are chosen per SCAN_RESULT value, so each result value passed as the
		/// first argument has its own setting.
		/// </summary>
		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSoundType( SCAN_RESULT scanResult, SND_TYPE sndType );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSoundType( SCAN_RESULT scanResult, out SND_TYPE sndType );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSoundPath( SCAN_RESULT scanResult, [MarshalAs(UnmanagedType.LPTStr)] string strPath );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSoundPath( SCAN_RESULT scanResult, [MarshalAs(UnmanagedType.LPTStr)] string strPath );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetDelay( DELAY_TYPE delayType, int nDelay );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetDelay( out DELAY_TYPE delayType, out int nDelay );

		/// <summary>
		/// Fills a VERSION struct. The constructor compares its nMajor and nMinor fields with the
		/// pinned constants.
		/// </summary>
		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetVersion( out VERSION pstVersion );

		/// <summary>
		/// Enables every symbology in one call. After a success, EnableDefaultBarcodeTypes marks
		/// each BarcodeType value true in the dictionary.
		/// </summary>
		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSymboleAllEnable();

		/// <summary>
		/// Disables every symbology. EnableBarcodeType calls it before enabling one type when the
		/// dictionary does not show a single enabled type.
		/// </summary>
		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSymboleAllDisable();

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSymboleEnable( SYMBOLOGY_ENABLE symbologyEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSymboleEnable( out SYMBOLOGY_ENABLE symbologyEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerPreviewSetCameraHandle( IntPtr hWnd );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerPreviewStart( ref MBIMAGER_CAMERAOPTION cameraOption );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerPreviewStop();

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerCaptureImage( [MarshalAs(UnmanagedType.LPTStr)] string strPath );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetAimer( [MarshalAs(UnmanagedType.Bool)] bool fOn );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetLight( [MarshalAs(UnmanagedType.Bool)] bool fOn );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetMultiscan( [MarshalAs(UnmanagedType.Bool)] bool fOn );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetMultiscan( [MarshalAs(UnmanagedType.Bool)] out bool fOn );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSameSymbolTimeout( int nTimeout );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSameSymbolTimeout( out int nTimeout );

		/// <summary>
		/// Getter group: each MBImagerGetSetup* import fills out parameters with one symbology's
		/// current settings. IsEnabled calls several of them and keeps only the enable flag.
		/// </summary>
		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupUPCA( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupUPCE( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupUPCE1( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupEAN8( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupEAN13( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupBooklandEAN( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupUPCEANJANSupplementals( out UPCEANJAN_SUPPLEMENTALS penSupplement );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupUPCEANJANSupplementalRedundancy( out int pnRedundancy );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupUPCTransmitCheckDigit(
			[MarshalAs(UnmanagedType.Bool)] out bool pbUPCA, 
			[MarshalAs(UnmanagedType.Bool)] out bool pbUPCE, 
			[MarshalAs(UnmanagedType.Bool)] out bool pbUPCE1);

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupUPCPreamble( out UPCPreamble penUPCA, out UPCPreamble penUPCE, out UPCPreamble penUPCE1 );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupUPCEToUPCA( 
			[MarshalAs(UnmanagedType.Bool)] out bool pbUPCE, 
			[MarshalAs(UnmanagedType.Bool)] out bool pbUPCE1 );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupEAN8JAN8Extend( [MarshalAs(UnmanagedType.Bool)] out bool pbExtend );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupBooklandISBNFormat( out BooklandISBNFormat penFormat );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupUCCCouponExtendedCode( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupCouponReport( out CouponSymbols penCouponCode );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupISSNEAN( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		/// <summary>
		/// Returns the Code 128 enable flag together with its accepted length range; IsEnabled
		/// discards the two lengths.
		/// </summary>
		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupCode128( 
			[MarshalAs(UnmanagedType.Bool)] out bool pbEnable, 
			out int pnMinLength, 
			out int pnMaxLength );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupGS1_128( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupISBT128( 
			[MarshalAs(UnmanagedType.Bool)] out bool pbEnable, 
			out ISBTConcatenation penConcatenation, 
			[MarshalAs(UnmanagedType.Bool)] out bool pbCheckTable, 
			out int pnRedundancy );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupTriopticCode39Enable( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupCode39( 
			[MarshalAs(UnmanagedType.Bool)] out bool pbEnable, 
			out int pnMinLength, 
			out int pnMaxLength,
			[MarshalAs(UnmanagedType.Bool)] out bool pbConvertCode39ToCode32,
			[MarshalAs(UnmanagedType.Bool)] out bool pbPrefix,
			[MarshalAs(UnmanagedType.Bool)] out bool pbCheckDighitVerification,
			[MarshalAs(UnmanagedType.Bool)] out bool pbTransmitCheckDigit,
			[MarshalAs(UnmanagedType.Bool)] out bool pbFullASCIIConversion );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupCode93(
			[MarshalAs(UnmanagedType.Bool)] out bool pbEnable, 
			out int pnMinLength,
			out int pnMaxLength );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupCode11( 
			[MarshalAs(UnmanagedType.Bool)] out bool pbEnable, 
			out int pnMinLength,
			out int pnMaxLength,
			out Code11CheckDigitVerification penCheckDigitVerification,
			[MarshalAs(UnmanagedType.Bool)] out bool pbTransmitCheckDigit );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupITF( 
			[MarshalAs(UnmanagedType.Bool)] out bool pbEnable, 
			out int pnMinLength,
			out int pnMaxLength,
			out ITF2of5CheckDigitVerification penITF2of5CheckDigitVerification,
			[MarshalAs(UnmanagedType.Bool)] out bool pbTransmitCheckDigit,
			[MarshalAs(UnmanagedType.Bool)] out bool pbConvertToEAN13  );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupDTF( 
			[MarshalAs(UnmanagedType.Bool)] out bool pbEnable, 
			out int pnMinLength,
			out int pnMaxLength );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupCodabar( 
			[MarshalAs(UnmanagedType.Bool)] out bool pbEnable, 
			out int pnMinLength,
			out int pnMaxLength,
			[MarshalAs(UnmanagedType.Bool)] out bool pbCLSIEditing,
			[MarshalAs(UnmanagedType.Bool)] out bool pbNOTISEditing );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupMSI( 
			[MarshalAs(UnmanagedType.Bool)] out bool pbEnable, 
			out int pnMinLength,
			out int pnMaxLength,
			out MSICheckDigit penCheckDigit,
			[MarshalAs(UnmanagedType.Bool)] out bool pbTransmitCheckDigits,
			out MSICheckDigitAlgorithm penAlgorithm );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupChinese2Of5( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupKorean3Of5( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupMatrix2Of5( 
			[MarshalAs(UnmanagedType.Bool)] out bool pbEnable, 
			out int pnMinLength,
			out int pnMaxLength,
			[MarshalAs(UnmanagedType.Bool)] out bool pbRedundancy,
			[MarshalAs(UnmanagedType.Bool)] out bool pbCheckDigit,
			[MarshalAs(UnmanagedType.Bool)] out bool pbTransmitCheckDigit );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupInverse1D( out INVERSE1D penInverse1D );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupUSPostnet( 
			[MarshalAs(UnmanagedType.Bool)] out bool pbEnable,
			[MarshalAs(UnmanagedType.Bool)] out bool pbTransmitCheckDigit );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupUSPlanet( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupUKPostnet( 
			[MarshalAs(UnmanagedType.Bool)] out bool pbEnable,
			[MarshalAs(UnmanagedType.Bool)] out bool pbTransmitCheckDigit );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupJapanPostal( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupAustraliaPostal( 
			[MarshalAs(UnmanagedType.Bool)] out bool pbEnable, 
			out AustraliaPostFormat penAusformat );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupNetherlandsKIX( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupUSPS4CB( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupUPUFICSPostal( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupGS1Databar( 
			[MarshalAs(UnmanagedType.Bool)] out bool pbGS1Databar14Enable, 
			[MarshalAs(UnmanagedType.Bool)] out bool pbGS1DatabarLimitedEnable,
			out int pnGS1DatabarLimitedSecurityLevel,
			[MarshalAs(UnmanagedType.Bool)] out bool pbExpanded,
			[MarshalAs(UnmanagedType.Bool)] out bool pbConvertToUPCEAN);

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupComposite( 
			[MarshalAs(UnmanagedType.Bool)] out bool pbCCCEnable,
			[MarshalAs(UnmanagedType.Bool)] out bool pbCCABEnable,
			[MarshalAs(UnmanagedType.Bool)] out bool pbTLC39,
			out UPCCompositeMode penCompositeMode,
			[MarshalAs(UnmanagedType.Bool)] out bool pbGS1_128EmulationModeForUCCEANComposteCode );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupPDF417( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupMicroPDF417( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupCode128Emulation( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupDataMatrix( 
			[MarshalAs(UnmanagedType.Bool)] out bool pbEnable, 
			out InverseImage penInverse,
			out DataMatrixDecodeMirrorImages penMirrorImage );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupMaxicode( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupQRCode( 
			[MarshalAs(UnmanagedType.Bool)] out bool pbEnable,
			out InverseImage penInverse );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupMicroQR( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupAztec( 
			[MarshalAs(UnmanagedType.Bool)] out bool pbEnable,
			out InverseImage penInverse );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupOCR_A( 
			[MarshalAs(UnmanagedType.Bool)] out bool pbEnable,
			out OCRA_VARIANT penVariant );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupOCR_B( 
			[MarshalAs(UnmanagedType.Bool)] out bool pbEnable,
			out OCRB_VARIANT penVariant );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupOCR_MICR_E13B( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupOCR_USCurrency( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupOCR_Orientation( out OCR_Orientation penDegree );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupOCR_Lines( out OCR_Lines penLines );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupOCR_Characters( out int pnMinLength, out int pnMaxLength );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupOCR_SecurityLevel( out int pnLevel );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupOCR_QuietZone( out int pnRange );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupOCR_BrightIllumination( [MarshalAs(UnmanagedType.Bool)] out bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupOCR_Template( [MarshalAs(UnmanagedType.LPTStr)] String ptzTemplate );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupOCR_CheckDigitModulus( out int pnModulus );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupOCR_CheckDigitMultiplier( [MarshalAs(UnmanagedType.LPTStr)] out string ptzTemplate );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupOCR_CheckDigitValidation( out OCR_CheckDigitValidation penValidation );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupOCR_InverseOCR( out InverseImage penInverse );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerGetSetupCommonOptions( 
			out RedundancyLevel penRedundancyLevel,
			out SecurityLevel penSecurityLevel,
			out IntercharacterGapSize penIntercharacterGapSize );

		/// <summary>
		/// Setter group: each MBImagerSetSetup* import takes the full option set for one symbology.
		/// Changing only the enable flag therefore still means supplying the other values, as
		/// SetEnable does for DataMatrix and QR.
		/// </summary>
		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupUPCA( [MarshalAs(UnmanagedType.Bool)]bool bEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupUPCE( [MarshalAs(UnmanagedType.Bool)] bool bEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupUPCE1( [MarshalAs(UnmanagedType.Bool)] bool bEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupEAN8( [MarshalAs(UnmanagedType.Bool)] bool bEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupEAN13( [MarshalAs(UnmanagedType.Bool)] bool bEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupBooklandEAN( [MarshalAs(UnmanagedType.Bool)] bool bEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupUPCEANJANSupplementals( UPCEANJAN_SUPPLEMENTALS enSupplement );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupUPCEANJANSupplementalRedundancy( int nRedundancy );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupUPCTransmitCheckDigit( 
			[MarshalAs(UnmanagedType.Bool)] bool nUPCA,
			[MarshalAs(UnmanagedType.Bool)] bool nUPCE, 
			[MarshalAs(UnmanagedType.Bool)] bool nUPCE1 );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupUPCPreamble( UPCPreamble enUPCA, UPCPreamble enUPCE, UPCPreamble enUPCE1 );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupUPCEToUPCA( 
			[MarshalAs(UnmanagedType.Bool)] bool bUPCE,
			[MarshalAs(UnmanagedType.Bool)] bool bUPCE1 );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupEAN8JAN8Extend( [MarshalAs(UnmanagedType.Bool)] bool bExtend );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupBooklandISBNFormat( BooklandISBNFormat enFormat );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupUCCCouponExtendedCode( [MarshalAs(UnmanagedType.Bool)] bool bEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupCouponReport( CouponSymbols enCouponCode );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupISSNEAN( [MarshalAs(UnmanagedType.Bool)] bool bEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupCode128( 
			[MarshalAs(UnmanagedType.Bool)] bool bEnable, 
			int nMinLength,
			int nMaxLength );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupGS1_128( [MarshalAs(UnmanagedType.Bool)] bool bEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupISBT128( 
			[MarshalAs(UnmanagedType.Bool)] bool bEnable, 
			ISBTConcatenation enConcatenation, 
			[MarshalAs(UnmanagedType.Bool)] bool bCheckTable, 
			int nRedundancy );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupTriopticCode39Enable( [MarshalAs(UnmanagedType.Bool)] bool bEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupCode39( 
			[MarshalAs(UnmanagedType.Bool)] bool bEnable, 
			int nMinLength,
			int nMaxLength,
			[MarshalAs(UnmanagedType.Bool)] bool bConvertCode39ToCode32,
			[MarshalAs(UnmanagedType.Bool)] bool bPrefix,
			[MarshalAs(UnmanagedType.Bool)] bool bCheckDighitVerification,
			[MarshalAs(UnmanagedType.Bool)] bool bTransmitCheckDigit,
			[MarshalAs(UnmanagedType.Bool)] bool bFullASCIIConversion );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupCode93(
			[MarshalAs(UnmanagedType.Bool)] bool bEnable, 
			int nMinLength,
			int nMaxLength );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupCode11( 
			[MarshalAs(UnmanagedType.Bool)] bool bEnable, 
			int nMinLength,
			int nMaxLength,
			Code11CheckDigitVerification enCode11CheckDigitVerification,
			[MarshalAs(UnmanagedType.Bool)] bool bTransmitCode11CheckDigit );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupITF( 
			[MarshalAs(UnmanagedType.Bool)] bool bEnable, 
			int nMinLength,
			int nMaxLength,
			ITF2of5CheckDigitVerification penITF2of5CheckDigitVerification,
			[MarshalAs(UnmanagedType.Bool)] bool bTransmitCheckDigit,
			[MarshalAs(UnmanagedType.Bool)] bool bConvertToEAN13 );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupDTF( 
			[MarshalAs(UnmanagedType.Bool)] bool bEnable, 
			int nMinLength,
			int nMaxLength );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupCodabar( 
			[MarshalAs(UnmanagedType.Bool)] bool bEnable, 
			int nMinLength,
			int nMaxLength,
			[MarshalAs(UnmanagedType.Bool)] bool bCLSIEditing,
			[MarshalAs(UnmanagedType.Bool)] bool bNOTISEditing );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupMSI( 
			[MarshalAs(UnmanagedType.Bool)] bool bEnable, 
			int nMinLength,
			int nMaxLength,
			MSICheckDigit enCheckDigit,
			[MarshalAs(UnmanagedType.Bool)] bool bTransmitCheckDigits,
			MSICheckDigitAlgorithm enAlgorithm );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupChinese2Of5( [MarshalAs(UnmanagedType.Bool)] bool bEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupKorean3Of5( [MarshalAs(UnmanagedType.Bool)] bool bEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupMatrix2Of5( 
			[MarshalAs(UnmanagedType.Bool)] bool bEnable, 
			int nMinLength,
			int nMaxLength,
			[MarshalAs(UnmanagedType.Bool)] bool bRedundancy,
			[MarshalAs(UnmanagedType.Bool)] bool bCheckDigit,
			[MarshalAs(UnmanagedType.Bool)] bool bTransmitCheckDigit );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupInverse1D( INVERSE1D enInverse1D );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupUSPostnet( 
			[MarshalAs(UnmanagedType.Bool)] bool bEnable,
			[MarshalAs(UnmanagedType.Bool)] bool bTransmitCheckDigit );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupUSPlanet( [MarshalAs(UnmanagedType.Bool)] bool bEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupUKPostnet( 
			[MarshalAs(UnmanagedType.Bool)] bool bEnable,
			[MarshalAs(UnmanagedType.Bool)] bool bTransmitCheckDigit );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupJapanPostal( [MarshalAs(UnmanagedType.Bool)] bool bEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupAustraliaPostal( 
			[MarshalAs(UnmanagedType.Bool)] bool bEnable, 
			AustraliaPostFormat enAusformat );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupNetherlandsKIX( [MarshalAs(UnmanagedType.Bool)] bool bEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupUSPS4CB( [MarshalAs(UnmanagedType.Bool)] bool bEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupUPUFICSPostal( [MarshalAs(UnmanagedType.Bool)] bool bEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupGS1Databar( 
			[MarshalAs(UnmanagedType.Bool)] bool bGS1Databar14Enable, 
			[MarshalAs(UnmanagedType.Bool)] bool bGS1DatabarLimitedEnable,
			int nGS1DatabarLimitedSecurityLevel,
			[MarshalAs(UnmanagedType.Bool)] bool bExpanded,
			[MarshalAs(UnmanagedType.Bool)] bool bConvertToUPCEAN );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupComposite( 
			[MarshalAs(UnmanagedType.Bool)] bool bCCCEnable,
			[MarshalAs(UnmanagedType.Bool)] bool bCCABEnable,
			[MarshalAs(UnmanagedType.Bool)] bool bTLC39,
			UPCCompositeMode enCompositeMode, 
			[MarshalAs(UnmanagedType.Bool)] bool bGS1_128EmulationModeForUCCEANComposteCode );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupPDF417( [MarshalAs(UnmanagedType.Bool)]bool bEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupMicroPDF417( [MarshalAs(UnmanagedType.Bool)] bool bEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupCode128Emulation( [MarshalAs(UnmanagedType.Bool)] bool bEnable );

		/// <summary>
		/// SetEnable passes InverseAutodetect and Auto here, so every DataMatrix toggle also sets
		/// these two options to those values.
		/// </summary>
		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupDataMatrix( 
			[MarshalAs(UnmanagedType.Bool)] bool bEnable, 
			InverseImage enInverse,
			DataMatrixDecodeMirrorImages enMirrorImage );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupMaxicode( [MarshalAs(UnmanagedType.Bool)] bool bEnable );

		/// <summary>
		/// SetEnable passes InverseAutodetect, so every QR toggle also sets inverse handling to
		/// autodetect.
		/// </summary>
		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupQRCode( [MarshalAs(UnmanagedType.Bool)] bool bEnable, InverseImage enInverse );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupMicroQR( [MarshalAs(UnmanagedType.Bool)] bool bEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupAztec( [MarshalAs(UnmanagedType.Bool)] bool bEnable, InverseImage enInverse );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupOCR_A( 
			[MarshalAs(UnmanagedType.Bool)] bool bEnable,
			OCRA_VARIANT enVariant );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupOCR_B( 
			[MarshalAs(UnmanagedType.Bool)] bool bEnable,
			OCRB_VARIANT enVariant );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupOCR_MICR_E13B( [MarshalAs(UnmanagedType.Bool)] bool bEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupOCR_USCurrency( [MarshalAs(UnmanagedType.Bool)] bool pbEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupOCR_Orientation( OCR_Orientation enDegree );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupOCR_Lines( OCR_Lines enLines );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupOCR_Characters( int nMinLength, int nMaxLength );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupOCR_SecurityLevel( int nLevel );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupOCR_QuietZone( int nRange );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupOCR_BrightIllumination( [MarshalAs(UnmanagedType.Bool)] bool bEnable );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupOCR_Template( [MarshalAs(UnmanagedType.LPTStr)] String ptzTemplate );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupOCR_CheckDigitModulus( int nModulus );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupOCR_CheckDigitMultiplier( [MarshalAs(UnmanagedType.LPTStr)] String ptzTemplate );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupOCR_CheckDigitValidation( OCR_CheckDigitValidation enValidation );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupOCR_InverseOCR( InverseImage enInverse );

		[DllImport(MB_DLL)] internal static extern MB_RESULT MBImagerSetSetupCommonOptions( 
			RedundancyLevel enRedundancyLevel,
			SecurityLevel enSecurityLevel,
			IntercharacterGapSize enIntercharacterGapSize );
		#endregion

		#region Properties

		/// <summary>
		/// Reports only the soft flag that gates trigger handling. It does not show whether the
		/// imager is open; the imager is opened during construction and closed by
		/// StopScannerModule.
		/// </summary>
		public override bool IsTurnedOn
		{
			get { return _fTurnedOn; }
		}
		#endregion

		#region Methods

		/// <summary>
		/// Maps the imager's type code to the application's BarcodeType. All six 128-family codes
		/// fold into EAN128, so a TYPE_GS1_128 read and a TYPE_CCA_EAN128 read both reach OnScan as
		/// EAN128. TYPE_Unknown and any code without a case yield None.
		/// </summary>
		private static BarcodeType GetBarcodeType( BARCODE_2DTYPE barcode2dType )
		{
			switch ( barcode2dType )
			{
				case BARCODE_2DTYPE.TYPE_Unknown:
					return BarcodeType.None;
				case BARCODE_2DTYPE.TYPE_DataMatrix:
					return BarcodeType.DataMatrix;
				case BARCODE_2DTYPE.TYPE_EAN8:
					return BarcodeType.EAN8;
				case BARCODE_2DTYPE.TYPE_EAN13:
					return BarcodeType.EAN13;
				case BARCODE_2DTYPE.TYPE_PDF417:
					return BarcodeType.PDF417;
				case BARCODE_2DTYPE.TYPE_QR:
					return BarcodeType.QR;
				case BARCODE_2DTYPE.TYPE_EAN128:
				case BARCODE_2DTYPE.TYPE_UCCEAN128:
				case BARCODE_2DTYPE.TYPE_GS1_128:
				case BARCODE_2DTYPE.TYPE_CCA_EAN128:
				case BARCODE_2DTYPE.TYPE_CCC_EAN128:
				case BARCODE_2DTYPE.TYPE_CCB_EAN128:
					return BarcodeType.EAN128;
			}

			return BarcodeType.None;
		}
		/// <summary>
		/// Reverse mapping. Since six imager codes fold into EAN128 on the way in, EAN128 maps back
		/// only to TYPE_EAN128, and a round trip that starts at TYPE_GS1_128 ends at TYPE_EAN128.
		/// Types without a case give TYPE_Unknown.
		/// </summary>
		private static BARCODE_2DTYPE GetBarcodeType( BarcodeType barcodeType )
		{
			switch ( barcodeType )
			{
				case BarcodeType.None:
					return BARCODE_2DTYPE.TYPE_Unknown;
				case BarcodeType.DataMatrix:
					return BARCODE_2DTYPE.TYPE_DataMatrix;
				case BarcodeType.EAN8:
					return BARCODE_2DTYPE.TYPE_EAN8;
				case BarcodeType.EAN13:
					return BARCODE_2DTYPE.TYPE_EAN13;
				case BarcodeType.PDF417:
					return BARCODE_2DTYPE.TYPE_PDF417;
				case BarcodeType.QR:
					return BARCODE_2DTYPE.TYPE_QR;
				case BarcodeType.EAN128:
					return BARCODE_2DTYPE.TYPE_EAN128;
			}

			return BARCODE_2DTYPE.TYPE_Unknown;
		}
		/// <summary>
		/// Factory that returns null instead of throwing. It logs and returns null when the DLL
		/// cannot be deployed or when construction throws, so callers must check the result. An
		/// existing file at the target path is used as it is and is not overwritten from the
		/// resource.
		/// </summary>
		internal static MBScanner Create()
		{
			try
			{
				var strCurrentDirectory = Helper.GetCurrentDirectory();
				var strSE4500Dll = System.IO.Path.Combine( strCurrentDirectory, MB_DLL );
				if ( System.IO.File.Exists( strSE4500Dll ) )
				{
					// Reads the existing file's version info but does not use the result. Any
					// exception raised here lands in the catch below, and Create returns null.
					FileVersionInfo.GetVersionInfo( strSE4500Dll );
				}
				else
				{
					// The library has to be on disk before the constructor runs, because the
					// constructor's native calls load it.
					if ( !DeploySE4500Dll( strSE4500Dll ) )
						return null;
				}
				// The private constructor can still throw, for example when the open fails or the
				// version does not match. The catch turns that into a null return.
				return new MBScanner();
			}
			catch ( Exception ex )
			{
				Log.Write( "CipherLab9200MBScanner::Create failed", ex );
				return null;
			}
		}
		/// <summary>
		/// Streams the embedded resource into a new file at the given path. Any failure, including
		/// a missing resource, is logged and returns false.
		/// </summary>
		private static bool DeploySE4500Dll( string strSE4500Dll )
		{
			try
			{
				// Поток необходим для копирования библиотеки из ресурсов сборки
				var objCurrentType = typeof ( MBScanner );
				var objCurrentAssembly = objCurrentType.Assembly;
				using ( var objStreamSE4500Dll = objCurrentAssembly.GetManifestResourceStream( MBScanner.SE4500_STREAM_NAME ) )
				{
					// GetManifestResourceStream returns null for an unknown name. Throwing here
					// sends that case through the same catch and log as other failures.
					if ( objStreamSE4500Dll == null )
						throw new Exception( "SE4500 Resource stream not found" );

					// File.OpenWrite creates the file when it is absent. Create calls this only
					// after File.Exists has returned false for the same path.
					using ( var objFileStreamSE4500Dll = System.IO.File.OpenWrite( strSE4500Dll ) )
					{
						var arr = new byte[MBScanner.COPY_BUFFER_SIZE];
						int nBytes;
						// Copies until Read returns 0. Each Write uses nBytes rather than the
						// buffer length, so a short final read writes no leftover bytes, and the
						// last pass writes nothing.
						do
						{
							nBytes = objStreamSE4500Dll.Read( arr, 0, arr.Length );
							objFileStreamSE4500Dll.Write( arr, 0, nBytes );
						} while ( nBytes > 0 );
					}
				}

				return true;
			}
			catch ( Exception ex )
			{
				Log.Write( "CipherLab9200MBScanner::DeploySE4500Dll failed", ex );
				return false;
			}
		}

		/// <summary>
		/// Cache of enable flags keyed by BarcodeType, written by SetEnable, IsEnabled,
		/// EnableDefaultBarcodeTypes and EnableBarcodeType. It starts empty, and it holds what this
		/// class last set or read, not a live view of the imager.
		/// </summary>
		private Dictionary<BarcodeType, bool> _dictCurrent = new Dictionary<BarcodeType, bool>();

		/// <summary>
		/// Order matters here. The window must exist before StartScannerModule passes its Hwnd to
		/// MBImagerOpen, and the version query runs only once the imager is open. Every failure
		/// path throws, and Create turns that into null.
		/// </summary>
		private MBScanner()
		{
			// WINDOW CLASS
			CompactForms.FormStack.Invoke( () => _wndProc = new WindowProc( this ) );
			// One-time check on a pool thread. After 30 seconds it logs an error if the window
			// handle no longer refers to a live window. Exceptions inside the check are swallowed,
			// and the check changes no state.
			ThreadPool.QueueUserWorkItem( o =>
				{
					Thread.Sleep( 30000 );
					try
					{
						// _wndProc is assigned inside the form-thread Invoke; the null test covers
						// the case where that assignment has not happened.
						if ( _wndProc != null && NativeMethods.IsWindow( this._wndProc.Hwnd ) == 0 )
						{
							Log.Write( "MBScanner.WINDOW IS DEAD!!!", Log.LogType.Error );
						}
					}
					catch { }
				} );

			// Deregisters two drivers, opens the imager and selects event delivery. It throws on
			// failure, which aborts construction.
			StartScannerModule();

			VERSION pstVersion;
			MB_RESULT res = MBImagerGetVersion( out pstVersion );
			if ( res != MB_RESULT.MBRES_SUCCESS )
			{
				var strError = string.Format( "{0}::constructor::MBImagerGetVersion failed: {1}", GetType().Name, res );
				Log.Write( strError );
				throw new Exception( strError );
			}

			// Requires an exact match on both parts, so a library that loads but reports any other
			// version is still rejected.
			if ( pstVersion.nMajor != SE4500_VERSION_MAJOR || pstVersion.nMinor != SE4500_VERSION_MINOR )
			{
				// The template passes through LR.Get before formatting, so any translated text
				// must keep the placeholders {0}, {1} and {2}.
				var str = string.Format( 
					LR.Get( "{0}::constructor::The SE4500 library version is not supported: Major = {1}, Minor = {2}" ),
					GetType().Name,
					pstVersion.nMajor,
					pstVersion.nMinor );
				throw new Exception( str );
			}
		}

		/// <summary>
		/// Releases a registered device driver by name before the imager is opened. A name with no
		/// valid service handle counts as success. Only a failed DeregisterService call or an
		/// exception returns false, and both are logged.
		/// </summary>
		private bool DeregisterServices( string strServiceName )
		{
			try
			{
				var pBrdAddon = NativeMethods.GetServiceHandle( strServiceName, null, 0 );
				// An invalid handle is treated as nothing to deregister, so the method returns
				// true without calling DeregisterService.
				if ( NativeMethods.IsInvalidHandle( pBrdAddon ) )
					return true;

				if ( !NativeMethods.DeregisterService( pBrdAddon ) )
				{
					Log.Write( "CipherLab9200MobileComputer::DeregisterServices::DeregisterService(BRD) failed: " + NativeMethods.GetLastError() );
					return false;
				}
				return true;
			}
			catch ( Exception ex )
			{
				Log.Write( "CipherLab9200MobileComputer::DeregisterServices failed", ex );
				return false;
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Both overrides are empty, so this class does not save or restore symbology state. The
		/// imager and the dictionary keep whatever was last set.
		/// </summary>
		public override void BackupSymbologySettings()
		{
		}
		public override void RestoreSymbologySettings()
		{
		}

		/// <summary>
		/// Enables all imager symbologies in one call and then marks every enum value as enabled.
		/// If the native call fails, it logs and returns with the dictionary unchanged.
		/// </summary>
		public override void EnableDefaultBarcodeTypes()
		{
			var res = MBImagerSetSymboleAllEnable();
			if ( res != MB_RESULT.MBRES_SUCCESS )
			{
				var strError = string.Format( "{0}::EnableDefaultBarcodeTypes::MBImagerSetSymboleAllEnable failed: {1}", GetType().Name, res );
				Log.Write( strError );
				return;
			}

			// After this loop the dictionary holds one true entry per enum value, so
			// IsCurrentlyEnabledMoreThanOneSymbology will report true.
			var lstTypes = Helper.GetEnumValues<BarcodeType>();
			foreach ( var t in lstTypes )
			{
				_dictCurrent[t] = true;
			}
		}
		/// <summary>
		/// Counts true entries and stops at the second one. With fewer than two entries it returns
		/// true, which sends EnableBarcodeType down the disable-everything path. Example: {EAN8:
		/// true, QR: false} counts 1 and returns false; {EAN8: true, QR: true} returns true at the
		/// second true entry.
		/// </summary>
		private bool IsCurrentlyEnabledMoreThanOneSymbology()
		{
			if ( _dictCurrent.Count < 2 )
				return true;

			var nCount = 0;
			foreach ( var b in _dictCurrent.Values )
			{
				if ( b )
				{
					nCount++;
				}
				if ( nCount > 1 )
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Returns the first key whose flag is true, or BarcodeType.None if none is.
		/// EnableBarcodeType calls it only when the dictionary has at least two entries and at most
		/// one of them is true, so the result does not depend on enumeration order.
		/// </summary>
		private BarcodeType GetCurrentlyEnabledSingleSymbology()
		{
			foreach ( var p in _dictCurrent )
			{
				if ( p.Value )
				{
					var barcodeType = p.Key;
					return barcodeType;
				}
			}

			return BarcodeType.None;
		}

		/// <summary>
		/// When enableOnlyThis is set and the type can be switched, either every type is disabled
		/// or only the single currently enabled one is. Then the requested type is enabled. If the
		/// requested type is already the only enabled one, the method does nothing.
		/// </summary>
		public override void EnableBarcodeType( BarcodeType type, bool enableOnlyThis )
		{
			if ( enableOnlyThis )
			{
				// Only the five types that SetEnable supports can be made exclusive. Any other
				// type is logged and ignored, and the imager is not touched.
				if ( !CanSetEnable( type ) )
				{
					var strError = string.Format( "{0}::EnableBarcodeType({1}) cannot be switched", GetType().Name, type );
					Log.Write( strError );
					return;
				}
				// Bulk path: disables everything on the imager, then marks every type false. The
				// dictionary is set to false even when the native call failed, so afterwards it
				// can disagree with the imager.
				if ( IsCurrentlyEnabledMoreThanOneSymbology() )
				{
					var res = MBImagerSetSymboleAllDisable();
					if ( res != MB_RESULT.MBRES_SUCCESS )
					{
						var strError = string.Format( "{0}::EnableBarcodeType::MBImagerSetSymboleAllDisable failed: {1}", GetType().Name, res );
						Log.Write( strError );
					}

					// After this every entry is false. The SetEnable below then makes the
					// requested type the only true entry, and a later exclusive call goes down the
					// single-enabled path.
					var lstTypes = Helper.GetEnumValues<BarcodeType>();
					foreach ( var t in lstTypes )
					{
						_dictCurrent[t] = false;
					}
				}
				else
				{
					// Single-enabled path. If the one enabled type is already the requested one,
					// nothing happens. Otherwise DisableBarcodeType switches it off after
					// rereading its state from the imager. If no entry is true, None is passed and
					// DisableBarcodeType returns at IsEnabled's default branch.
					var barcodeType = GetCurrentlyEnabledSingleSymbology();
					if ( barcodeType == type )
						return;
					DisableBarcodeType( barcodeType );
				}

				// The result is not checked here. On failure SetEnable has already logged the
				// error and left the dictionary entry unchanged.
				SetEnable( type, true );
			}
			else
			{
				// Non-exclusive path. It queries the imager first, so a type that is already
				// enabled costs no set call. Types that SetEnable has no case for fall through to
				// a false return with no native set.
				if ( IsEnabled( type ) )
					return;
				SetEnable( type, true );
			}
		}
		/// <summary>
		/// Asks the imager before switching, so disabling a type that is already off costs only the
		/// query. For types that IsEnabled has no case for, it returns false and nothing further
		/// happens.
		/// </summary>
		public override void DisableBarcodeType( BarcodeType type )
		{
			if ( !IsEnabled( type ) )
				return;
			SetEnable( type, false );
		}
		/// <summary>
		/// List of the types that SetEnable has a case for; when a type is added, keep the two
		/// switches in step.
		/// </summary>
		private static bool CanSetEnable( BarcodeType barcodeType )
		{
			switch ( barcodeType )
			{
				case BarcodeType.EAN8:
				case BarcodeType.EAN13:
				case BarcodeType.DataMatrix:
				case BarcodeType.PDF417:
				case BarcodeType.QR:
					return true;
			}
			return false;
		}
		/// <summary>
		/// Dispatches to the matching native setter and records fEnable in the dictionary only
		/// after MBRES_SUCCESS, so a failed call leaves the cached flag as it was. Types outside
		/// the five cases return false without any native call.
		/// </summary>
		private bool SetEnable( BarcodeType barcodeType, bool fEnable )
		{
			MB_RESULT res;

			switch ( barcodeType )
			{
				case BarcodeType.EAN8:
					res = MBImagerSetSetupEAN8( fEnable );
					break;
				case BarcodeType.EAN13:
					res = MBImagerSetSetupEAN13( fEnable );
					break;
				case BarcodeType.DataMatrix:
					res = MBImagerSetSetupDataMatrix( fEnable, InverseImage.InverseAutodetect, DataMatrixDecodeMirrorImages.Auto );
					break;
				case BarcodeType.PDF417:
					res = MBImagerSetSetupPDF417( fEnable );
					break;
				case BarcodeType.QR:
					res = MBImagerSetSetupQRCode( fEnable, InverseImage.InverseAutodetect );
					break;
				default:
					return false;
			}

			if ( res != MB_RESULT.MBRES_SUCCESS )
			{
				var strError = string.Format( "{0}::SetEnable({1}, {2}) failed: {3}", GetType().Name, barcodeType, fEnable, res  );
				Log.Write( strError );
				return false;
			}

			// The cache is written only after the imager has accepted the change.
			_dictCurrent[barcodeType] = fEnable;
			return true;
		}
		/// <summary>
		/// Queries the imager for one type's enable flag, discards the extra settings each getter
		/// returns, and caches the answer. Types without a case return false with no call and no
		/// cache entry. A failed call also returns false and leaves the cache untouched. More types
		/// can be read here than SetEnable can switch; Code39, for example, is readable but not
		/// settable.
		/// </summary>
		private bool IsEnabled( BarcodeType barcodeType )
		{
			var fEnable = false;

			// Throwaway out targets. Several getters share them because only fEnable is kept.
			int minLength, maxLength, redundancy;
			bool b1, b2, b3, b4, b5, b6;
			ISBTConcatenation enConcat;
			Code11CheckDigitVerification en;
			InverseImage inv;
			DataMatrixDecodeMirrorImages en2;
			MB_RESULT res;

			switch ( barcodeType )
			{
				case BarcodeType.EAN8:
					res = MBImagerGetSetupEAN8( out fEnable );
					break;
				case BarcodeType.EAN13:
					res = MBImagerGetSetupEAN13( out fEnable );
					break;
				case BarcodeType.BooklandEAN:
					res = MBImagerGetSetupBooklandEAN( out fEnable );
					break;
				case BarcodeType.Code128:
					res = MBImagerGetSetupCode128( out fEnable, out minLength, out maxLength );
					break;
				case BarcodeType.EAN128:
					res = MBImagerGetSetupGS1_128( out fEnable );
					break;
				case BarcodeType.ISBT128:
					res = MBImagerGetSetupISBT128( out fEnable, out enConcat, out b1, out redundancy );
					break;
				case BarcodeType.Code39:
					res = MBImagerGetSetupCode39( out fEnable, out minLength, out maxLength, out b2, out b3, out b4, out b5, out b6 );
					break;
				case BarcodeType.Code93:
					res = MBImagerGetSetupCode93( out fEnable, out minLength, out maxLength );
					break;
				case BarcodeType.Code11:
					res = MBImagerGetSetupCode11( out fEnable, out minLength, out maxLength, out en, out b5 );
					break;
				case BarcodeType.DataMatrix:
					res = MBImagerGetSetupDataMatrix( out fEnable, out inv, out en2 );
					break;
				case BarcodeType.QR:
					res = MBImagerGetSetupQRCode( out fEnable, out inv );
					break;
				case BarcodeType.UPCA:
					res = MBImagerGetSetupUPCA( out fEnable );
					break;
				case BarcodeType.UPCE:
					res = MBImagerGetSetupUPCE( out fEnable );
					break;
				case BarcodeType.UPCE1:
					res = MBImagerGetSetupUPCE1( out fEnable );
					break;
				case BarcodeType.TriopticCode39:
					res = MBImagerGetSetupTriopticCode39Enable( out fEnable );
					break;
				case BarcodeType.PDF417:
					res = MBImagerGetSetupPDF417( out fEnable );
					break;
				default:
					return fEnable;
			}

			if ( res != MB_RESULT.MBRES_SUCCESS )
			{
				var strError = string.Format( "{0}::IsEnabled({1}) failed: {2}", GetType().Name, barcodeType, res );
				Log.Write( strError );
				return false;
			}

			// This can overwrite an entry written earlier by EnableDefaultBarcodeTypes or the bulk
			// disable, bringing it back in line with the imager.
			_dictCurrent[barcodeType] = fEnable;
			return fEnable;
		}

		/// <summary>
		/// Frees the imager from two registered drivers, opens it against the hidden window and
		/// sets event delivery. Every failure is logged and then thrown. The constructor runs it
		/// before the version check.
		/// </summary>
		public override void StartScannerModule()
		{
			// Both deregistrations run before MBImagerOpen; a failure of either one throws before
			// the open is attempted.
			if ( !DeregisterServices( "BRD0:" ) )
			{
				var strError = string.Format( "{0}::StartScannerModule::DeregisterServices failed", GetType().Name );
				Log.Write( strError );
				throw new Exception( strError );
			}

			if ( !DeregisterServices( "SCA1:" ) )
			{
				var strError = string.Format( "{0}::StartScannerModule::DeregisterServices failed", GetType().Name );
				Log.Write( strError );
				throw new Exception( strError );
			}

			var nResult = MB_RESULT.MBRES_SUCCESS;
			// Makes at most two attempts, and repeats only when the open returned
			// MBRES_ERR_ATTACH_SCANNER. Success or any other error ends the loop. ATTACH then
			// SUCCESS continues; ATTACH then ATTACH leaves ATTACH in nResult and throws below.
			for ( var i = 0; i < 2; i++ )
			{
				nResult = MBImagerOpen( _wndProc.Hwnd );
				if ( nResult == MB_RESULT.MBRES_SUCCESS ||
					nResult != MB_RESULT.MBRES_ERR_ATTACH_SCANNER )
				{
					break;
				}
			}

			if ( nResult != MB_RESULT.MBRES_SUCCESS )
			{
				var strError = string.Format( "{0}::StartScannerModule::MBImagerOpen failed: {1}", GetType().Name, nResult );
				Log.Write( strError );
				throw new Exception( strError );
			}

			// Runs only after a successful open. The window procedure's WM_MBSCANNER_READBARCODE
			// handler reads the barcode text from lParam and the type code from wParam.
			nResult = MBImagerSetReceiveType( RECV_TYPE.SPEC_EVENT );
			if ( nResult != MB_RESULT.MBRES_SUCCESS )
			{
				var strError = string.Format( "{0}::StartScannerModule::MBImagerSetReceiveType failed: {1}", GetType().Name, nResult );
				Log.Write( strError );
				throw new Exception( strError );
			}
		}

		/// <summary>
		/// Stops any running scan and then closes the imager. Each failure is logged without
		/// throwing, so a failed stop does not prevent the close.
		/// </summary>
		public override void StopScannerModule()
		{
			var nResult = MBImagerScanStop();
			if ( nResult != MB_RESULT.MBRES_SUCCESS )
			{
				var strError = string.Format( "{0}::Dispose::MBImagerScanStop failed: {1}", GetType().Name, nResult );
				Log.Write( strError );
			}

			nResult = MBImagerClose();
			if ( nResult != MB_RESULT.MBRES_SUCCESS )
			{
				var strError = string.Format( "{0}::Dispose::MBImagerClose failed: {1}", GetType().Name, nResult );
				Log.Write( strError );
			}
		}

		/// <summary>
		/// Only sets the soft flag; no native call is made, and the imager stays open whichever way
		/// the flag is set.
		/// </summary>
		public override void TurnOn()
		{
			_fTurnedOn = true;
		}
		public override void TurnOff()
		{
			_fTurnedOn = false;
		}
		/// <summary>
		/// Called from the window procedure on a trigger-down message. It does nothing while the
		/// scanner is turned off, and a start failure is only logged.
		/// </summary>
		public void ScanStart()
		{
			if ( !_fTurnedOn )
				return;

			var nResult = MBImagerScanStart( _callbackDecodeData );
			if ( nResult != MB_RESULT.MBRES_SUCCESS )
			{
				var strError = string.Format( "{0}::ScanStart::MBImagerScanStart failed: {1}", GetType().Name, nResult );
				Log.Write( strError );
			}
		}
		/// <summary>
		/// Trigger-up counterpart of ScanStart. MBRES_ERR is ignored without logging, while other
		/// failures are logged.
		/// </summary>
		public void ScanStop()
		{
			if ( !_fTurnedOn )
				return;

			var nResult = MBImagerScanStop();
			if ( nResult != MB_RESULT.MBRES_SUCCESS )
			{
				if ( nResult == MB_RESULT.MBRES_ERR )
				{
					return;
				}

				var strError = string.Format( "{0}::ScanStop::MBImagerScanStop failed: {1}", GetType().Name, nResult );
				Log.Write( strError );
			}
		}
		/// <summary>
		/// Passes the barcode to the base class OnScan. The window procedure calls it right after
		/// TurnOff, so handlers run with the scanner already turned off.
		/// </summary>
		public void AcceptScan( string strBarcode, BarcodeType barcodeType )
		{
			OnScan( strBarcode, barcodeType );
		}

		/// <summary>
		/// Base disposal runs first; after it the imager is stopped and closed.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			StopScannerModule();
		}
		#endregion

		#region WindowProc

		/// <summary>
		/// Message-only window that receives the imager's notifications and the registered trigger
		/// messages and routes them to the owning scanner. Messages reach WndProc on the thread
		/// that created the window, which the scanner's constructor sets up through
		/// FormStack.Invoke.
		/// </summary>
		private class WindowProc : Microsoft.WindowsCE.Forms.MessageWindow
		{
			#region Constants
			/// <summary>
			/// Fixed message numbers compared directly with m.Msg. Only READBARCODE,
			/// READBARCODEFAIL and INTERRUPT_MSG are handled; CAMERA, SLEEPWAKEUP and CAMERA_EVENT
			/// fall through to the base procedure.
			/// </summary>
			private const UInt32 WM_MBSCANNER_READBARCODE = 0x464;
			private const UInt32 WM_MBSCANNER_READBARCODEFAIL = 0x465;
			private const UInt32 WM_MBSCANNER_CAMERA = 0x466;
			private const UInt32 WM_MBSCANNER_SLEEPWAKEUP = 0x467;
			private const UInt32 WM_MBSCANNER_INTERRUPT_MSG = 0xFBA;
			private const UInt32 WM_CAMERA_EVENT = 0x16C0;
			#endregion

			/// <summary>
			/// LED_DEVICE is passed to NLedSetDevice as the setting id, and LED_NUMBER selects the
			/// LED in the settings struct used on each successful read.
			/// </summary>
			private const int LED_DEVICE = 2;
			private const int LED_NUMBER = 3;

			/// <summary>
			/// Back reference used to call TurnOff, AcceptScan, ScanStart and ScanStop from
			/// WndProc.
			/// </summary>
			private MBScanner _scanner;

			/// <summary>
			/// Registered message ids for the two trigger down and up events. RegisterWindowMessage
			/// returns the same id for the same string across the system, so these match the ids
			/// registered by whatever posts the trigger messages.
			/// </summary>
			private UInt32 _nUser1Down;
			private UInt32 _nUser1Up;
			private UInt32 _nUser2Down;
			private UInt32 _nUser2Up;

			/// <summary>
			/// Settings struct reused for every LED call. Only LedNum is set, in the constructor;
			/// the other fields keep their default values.
			/// </summary>
			private NativeMethods.NLED_SETTINGS_INFO _nledSettingsInfo;

			public WindowProc( MBScanner scanner )
			{
				_scanner = scanner;

				_nUser1Down = NativeMethods.RegisterWindowMessage( "WM_USER1DOWN" );
				_nUser1Up = NativeMethods.RegisterWindowMessage( "WM_USER1UP" );
				_nUser2Down = NativeMethods.RegisterWindowMessage( "WM_USER2DOWN" );
				_nUser2Up = NativeMethods.RegisterWindowMessage( "WM_USER2UP" );

				_nledSettingsInfo = new NativeMethods.NLED_SETTINGS_INFO();
				_nledSettingsInfo.LedNum = LED_NUMBER;
			}
			/// <summary>
			/// Checks messages in this order: decoded barcode, trigger down, trigger up, decode
			/// failure, interrupt, then the base procedure for everything else. The registered ids
			/// are only known at run time, which is why the checks are if statements rather than
			/// switch cases.
			/// </summary>
			protected override void WndProc( ref Microsoft.WindowsCE.Forms.Message m )
			{
				if ( m.Msg == WM_MBSCANNER_READBARCODE )
				{
					// An LED failure is logged but does not stop the read from being delivered.
					if ( !NativeMethods.NLedSetDevice( LED_DEVICE, ref _nledSettingsInfo ) )
					{
						var strError = string.Format( "{0}::WndProc:NLedSetDevice failed: {1}", GetType().Name, NativeMethods.GetLastError() );
						Log.Write( strError );
					}

					// PtrToStringUni copies the null-terminated UTF-16 text at lParam into a
					// managed string. A null or empty result drops the message, and the scanner
					// stays turned on.
					var strBarcode = Marshal.PtrToStringUni( m.LParam );
					if ( string.IsNullOrEmpty( strBarcode ) )
						return;

					// wParam carries the imager's type code, which is converted with
					// GetBarcodeType; for example, TYPE_GS1_128 arrives as EAN128.
					var barcode2dType = (BARCODE_2DTYPE) m.WParam.ToInt32();
					var barcodeType = GetBarcodeType( barcode2dType );

					// TurnOff runs before AcceptScan, so while scan handlers run and afterwards,
					// trigger messages are ignored until something calls TurnOn again.
					_scanner.TurnOff();
					_scanner.AcceptScan( strBarcode, barcodeType );
					return;
				}

				if ( m.Msg == _nUser1Down || m.Msg == _nUser2Down )
				{
					_scanner.ScanStart();
					return;
				}

				if ( m.Msg == _nUser1Up || m.Msg == _nUser2Up )
				{
					_scanner.ScanStop();
					return;
				}

				if ( m.Msg == WM_MBSCANNER_READBARCODEFAIL )
				{
					// A failed decode is only logged with its raw wParam and lParam; the scanner
					// state does not change.
					var str = string.Format( "{0}::WndProc:WM_MBSCANNER_READBARCODE, wParam = {1}, lParam = {2}", GetType().Name, m.WParam, m.LParam );
					Log.Write( str );
					return;
				}

				if ( m.Msg == WM_MBSCANNER_INTERRUPT_MSG )
				{
					var str = string.Format( "{0}::WndProc:WM_MBSCANNER_INTERRUPT_MSG, wParam = {1}, lParam = {2}", GetType().Name, m.WParam, m.LParam );
					Log.Write( str );
					return;
				}

				// Anything not matched above goes to MessageWindow's default processing.
				base.WndProc( ref m );
			}
		}
		#endregion

		#region PFNCALLBACK

		/// <summary>
		/// Signature of the native decode callback, which receives an MB_BARCODE. ScanStart passes
		/// _callbackDecodeData, of this type, to MBImagerScanStart.
		/// </summary>
		internal delegate void PFNCALLBACK( MB_BARCODE barcode );
		#endregion
	}

	#endregion
}
