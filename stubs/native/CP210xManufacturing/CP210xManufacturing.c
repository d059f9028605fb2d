/*
 * Stand-in for CP210xManufacturing.dll (Silicon Labs' library for the CP210x USB to UART bridges), for Mono on Linux.
 * Used by 102_MelleViaJalsaRia's SerialNumber (MelleVia.JalsaRia.dll; the RRU9809USB-L reader's id is made from its
 * bridge's serial number) through <dllmap dll="CP210xManufacturing.dll" target="libCP210xManufacturing.so"/> in
 * MelleVia.JalsaRia.dll.config.
 * No bridge is attached to these machines: this plays one, whose serial number is "0001" (not yet set) until
 * CP210x_SetSerialNumber sets it; it is kept for the process. Only the calls the driver makes: CP210x_GetNumDevices,
 * CP210x_Open, CP210x_Close, CP210x_GetDeviceSerialNumber, CP210x_SetSerialNumber (ASCII strings). 0 is success.
 */
#include <stdint.h>
#include <string.h>

static char serial[256] = "0001";

int CP210x_GetNumDevices(uint32_t *deviceNumb)
{
	*deviceNumb = 1;
	return 0;
}

int CP210x_Open(uint32_t deviceNumb, void **deviceHandle)
{
	*deviceHandle = serial;
	return 0;
}

int CP210x_Close(void *deviceHandle)
{
	return 0;
}

int CP210x_GetDeviceSerialNumber(void *deviceHandle, char *product, unsigned char *length, int32_t convertToASCII)
{
	size_t n = strlen(serial);
	if (n >= *length)
		n = *length - 1;
	memcpy(product, serial, n);
	product[n] = 0;
	*length = (unsigned char)n;
	return 0;
}

int CP210x_SetSerialNumber(void *deviceHandle, char *product, unsigned char length, int32_t convertToUnicode)
{
	memcpy(serial, product, length);
	serial[length] = 0;
	return 0;
}
