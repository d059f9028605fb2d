/*
 * Stand-in for MB_Barcode2D.dll, the Proton PMC-1200's imager library (libMB_Barcode2D.so; Mono finds it beside its
 * caller by the library's name), with the calls 080's driver makes: the imager opened with the window it posts its
 * reads to, its setup (EAN-13, all symbologies, message delivery) taken, a scan started while the scan key is held and
 * stopped on its release, the scan sound. MBStandInScan() plays a read: while a scan is started it returns that window,
 * to which the imager then posts the code (MB_MSG_DATA_FROM_IMAG); otherwise it returns 0. Results: 0 done.
 */
#include <stddef.h>

static void *window;
static int scanning;

int MBImagerOpen(void *hWnd) { window = hWnd; return 0; }
int MBImagerClose(void) { window = NULL; scanning = 0; return 0; }
int MBImagerSetWindow(void *hWnd) { window = hWnd; return 0; }
int MBImagerSetSetupEAN13(int xmitCheckDigit, int addendaReq, int addendaSeparator, int addenda2Digit, int addenda5Digit)
{
	(void)xmitCheckDigit; (void)addendaReq; (void)addendaSeparator; (void)addenda2Digit; (void)addenda5Digit;
	return 0;
}
int MBImagerSetAllEnable(void) { return 0; }
int MBImagerSetReceiveType(int type) { (void)type; return 0; }
int MBImagerScanStart(void *callback) { (void)callback; scanning = 1; return 0; }
int MBImagerScanStop(void) { scanning = 0; return 0; }
int MBImagerPlayScanSound(void) { return 0; }

void *MBStandInScan(void) { return scanning ? window : NULL; }
