/*
 * Stand-in for bbappapi.dll, the Bluebird Pidion barcode reader API (libbbappapi.so; Mono finds it beside its caller
 * by the library's name), with the calls 101's driver makes: one reader, opened, its beep and virtual wedge set, the
 * client window it notifies, scanning enabled or not; GetDecodeDataNType hands over the last decode (UTF-8, as Mono
 * marshals the caller's StringBuilder) and its symbology number. BBStandInScan(code, type) plays a decode: while
 * scanning is enabled it keeps the code and returns the client window, which the reader then notifies with
 * WM_BROADCOMM_BARCODE_SCANNED; otherwise it returns 0. Results: 0 done, 1 not open.
 */
#include <stdio.h>
#include <string.h>

static int opened, enabled;
static void *client;
static char code[512];
static unsigned char code_type;

unsigned BBBarcodeOpen(int enableTrigger) { (void)enableTrigger; opened = 1; return 1; }
unsigned BBBarcodeSetBeep(unsigned h, int duration, int high, int count) { (void)h; (void)duration; (void)high; (void)count; return opened ? 0 : 1; }
unsigned BBBarcodeSetVirtualWedge(unsigned h, int use) { (void)h; (void)use; return opened ? 0 : 1; }
unsigned BBBarcodeSetClientHandle(unsigned h, void *window) { (void)h; client = window; return opened ? 0 : 1; }
unsigned BBBarcodeReleaseClientHandle(unsigned h) { (void)h; client = NULL; return 0; }
unsigned BBBarcodeClose(unsigned h) { (void)h; opened = enabled = 0; return 0; }

unsigned BBBarcodeScanEnable(unsigned h, int enable)
{
	(void)h;
	if (!opened)
		return 1;
	enabled = enable;
	return 0;
}

unsigned BBBarcodeGetDecodeDataNType(unsigned h, char *buffer, unsigned char *type, int size, int *read)
{
	(void)h;
	if (!opened || size <= 0)
		return 1;
	snprintf(buffer, (size_t)size, "%s", code);
	*type = code_type;
	*read = (int)strlen(buffer);
	return 0;
}

void *BBStandInScan(const char *barcode, unsigned char type)
{
	if (!opened || !enabled)
		return NULL;
	snprintf(code, sizeof code, "%s", barcode);
	code_type = type;
	return client;
}
