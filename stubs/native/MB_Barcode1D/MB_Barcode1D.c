/*
 * Stand-in for MB_Barcode1D.dll, the Proton PMC-1100's laser scanner library (libMB_Barcode1D.so; Mono finds it beside
 * its caller by the library's name), with the calls 127's driver makes: the scanner set up with the window it posts its
 * reads to (receive type, supplementals, a symbology switched off), a scan started while the scan key is held and
 * stopped on its release, the scanner closed. MBStandInScan() plays a read: while a scan is started it returns that
 * window, to which the scanner then posts the code (WM_MB_BarcodeApp_Read); otherwise it returns 0. Results: 0 done.
 */
#include <stddef.h>

static void *window;
static int scanning;

int MBScannerInit(void *hWnd) { window = hWnd; return 0; }
int MBScannerClose(void *hWnd) { (void)hWnd; window = NULL; scanning = 0; return 0; }
int MBScannerSetReceiveType(int type) { (void)type; return 0; }
int MBScannerSetSupplementals(int supplementals) { (void)supplementals; return 0; }
int MBBarcodeSetEnable(int type, int enable) { (void)type; (void)enable; return 0; }
int MBScannerScanStart(void *callback) { (void)callback; scanning = 1; return 0; }
int MBScannerScanStop(void) { scanning = 0; return 0; }

void *MBStandInScan(void) { return scanning ? window : NULL; }
