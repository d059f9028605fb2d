/*
 * Stand-in for the Casio terminals' laser scanner library OBReadLib.dll (libOBReadLib.so; Mono finds it beside 058's
 * CasioLaserScanner by the library's name), the calls the driver makes. The scanner is opened and closed (OBROpen says
 * OBR_PON when it is open already); the settings calls are taken as they come. OBRStandInScan plays the laser reading
 * a code: while the scanner is open it keeps the code for OBRGets and returns the window that OBRSetScanningNotification
 * named for OBR_MESSAGE, to which the library posts WM_OBR_SCANNING (the caller delivers it); else it returns 0.
 */
#include <string.h>

#define OBR_OK 0u
#define OBR_PON 0xFFFF0000u
#define OBR_ERROR_SCANNING 0xFFFF0008u
#define OBR_MESSAGE 1u

static int opened;
static void *notify;
static char data[256];
static unsigned char length;
static unsigned code;
static int pending;

unsigned OBROpen(void *hWnd, unsigned dwMode) { (void)hWnd; (void)dwMode; if (opened) return OBR_PON; opened = 1; return OBR_OK; }
unsigned OBRClose(void) { opened = 0; return OBR_OK; }
unsigned OBRLoadConfigFile(void) { return OBR_OK; }
unsigned OBRSetDefaultSymbology(void) { return OBR_OK; }
unsigned OBRSetBuffType(unsigned char byType) { (void)byType; return OBR_OK; }
unsigned OBRSetScanningNotification(unsigned dwMode, void *hWnd) { notify = dwMode == OBR_MESSAGE ? hWnd : 0; return OBR_OK; }
unsigned OBRSetScanningCounter(int nCounter) { (void)nCounter; return OBR_OK; }
unsigned OBRSetMultiStepReading(unsigned char byMode) { (void)byMode; return OBR_OK; }
unsigned OBRSetScanningType(unsigned char byType) { (void)byType; return OBR_OK; }
unsigned OBRSetBuzzer(unsigned char byMode) { (void)byMode; return OBR_OK; }
unsigned OBRSetVibrator(unsigned dwMode) { (void)dwMode; return OBR_OK; }
unsigned OBRSetCode39Option(unsigned char a, unsigned char b, unsigned char c, unsigned char d, unsigned char e, unsigned char f) { (void)a; (void)b; (void)c; (void)d; (void)e; (void)f; return OBR_OK; }
unsigned OBRSetITFOption(unsigned char a, unsigned char b, unsigned char c, unsigned char d, unsigned char e) { (void)a; (void)b; (void)c; (void)d; (void)e; return OBR_OK; }

unsigned OBRGets(unsigned char *pData, unsigned *pCode, unsigned char *pLength)
{
    if (!pending) return OBR_ERROR_SCANNING;
    memcpy(pData, data, length);
    *pCode = code;
    *pLength = length;
    pending = 0;
    return OBR_OK;
}

void *OBRStandInScan(const char *barcode, unsigned type)
{
    if (!opened) return 0;
    length = (unsigned char)strnlen(barcode, 255);
    memcpy(data, barcode, length);
    code = type;
    pending = 1;
    return notify;
}
