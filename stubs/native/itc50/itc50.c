/* Stand-in for itc50.dll, the Intermec terminals' system library: ITCGetDeviceType and ITCGetSerialNumber, which
   122's IntermecMobileComputer makes its device id of. The terminal played is a CN50 (type 17) whose serial number is
   $ITC_SERIAL (default "0000000001"). */
#include <stdlib.h>
#include <string.h>

int ITCGetDeviceType(void)
{
    return 17;
}

/* The serial number into the caller's buffer of size characters (the caller's text marshalling: one byte each); 0 (S_OK). */
int ITCGetSerialNumber(char *number, int size)
{
    const char *serial = getenv("ITC_SERIAL");
    if (serial == NULL)
        serial = "0000000001";
    strncpy(number, serial, size - 1);
    number[size - 1] = 0;
    return 0;
}
