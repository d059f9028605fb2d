/*
 * Stand-in for SSI2.dll, the SEUIC (AutoID) terminals' SSI scanner library (libSSI2.so; Mono finds it beside its
 * caller by the library's name), with the calls 010's AutoID7 driver makes: the window registered for the reader's
 * message, scanning enabled or not, the pending code (SSI_GetData fills the BARCODE block: type, length, 64 bytes of
 * code) until SSI_ResetData; SSI_ReadOK (the beep) is taken as done and SSI_GetBarcodeName gives an empty name.
 * SSIStandInScan(code, type) plays a decode: while scanning is enabled it keeps the code and returns the registered
 * window, which the library then sends its message with SM_DATAREADY; otherwise it returns 0.
 */
#include <stdio.h>
#include <string.h>

typedef struct { unsigned type, len; char code[64]; } BARCODE;

static void *window;
static int enabled, ready;
static BARCODE pending;

int SSI_Register(void *hwnd, unsigned msg) { (void)msg; window = hwnd; return 1; }
void SSI_Unregister(void *hwnd, unsigned msg) { (void)hwnd; (void)msg; window = NULL; }
int SSI_EnableScan(void) { enabled = 1; return 1; }
int SSI_DisableScan(void) { enabled = 0; return 1; }
void SSI_ReadOK(unsigned type) { (void)type; }
void SSI_ResetData(void) { ready = 0; }

int SSI_GetBarcodeName(char *buffer, int len)
{
	if (len > 0)
		buffer[0] = '\0';
	return 1;
}

int SSI_GetData(BARCODE *barcode)
{
	if (!ready)
		return 0;
	*barcode = pending;
	return 1;
}

void *SSIStandInScan(const char *code, unsigned type)
{
	if (!enabled || window == NULL)
		return NULL;
	memset(&pending, 0, sizeof pending);
	snprintf(pending.code, sizeof pending.code, "%s", code);
	pending.type = type;
	pending.len = (unsigned)strlen(pending.code);
	ready = 1;
	return window;
}
