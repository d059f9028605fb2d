/*
 * Stand-in for userial.dll of the CipherLab 9500 terminals (libuserial.so; Mono finds it beside its caller by the
 * library's name): ReadSerial, the terminal's serial number, which the played terminal takes from $USERIAL_SERIAL
 * (ASCII, NUL-padded to the caller's buffer; 0 bytes when unset). The only call 110's driver makes.
 */
#include <stdlib.h>
#include <string.h>

int ReadSerial(unsigned char *buffer, int size, int param)
{
	const char *serial = getenv("USERIAL_SERIAL");
	int n = serial == NULL ? 0 : (int)strlen(serial);
	(void)param;
	if (n > size)
		n = size;
	memset(buffer, 0, (size_t)size);
	if (n > 0)
		memcpy(buffer, serial, (size_t)n);
	return n;
}
