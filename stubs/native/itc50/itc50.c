/* Stand-in for itc50.dll, the Intermec terminals' system library: ITCGetDeviceType and ITCGetSerialNumber, which
   122's IntermecMobileComputer makes its device id of. The terminal played is of the type $ITC_DEVICETYPE (a number; 17 is
   a CN50) and its serial number is $ITC_SERIAL (empty when unset). */
#include <stdlib.h>
#include <string.h>

int ITCGetDeviceType(void)
{
    const char *type = getenv("ITC_DEVICETYPE");
    return type == NULL ? 0 : atoi(type);
}

/* The serial number into the caller's buffer of size characters (the caller's text marshalling: one byte each); 0 (S_OK). */
int ITCGetSerialNumber(char *number, int size)
{
    const char *serial = getenv("ITC_SERIAL");
    if (serial == NULL)
        serial = "";
    strncpy(number, serial, size - 1);
    number[size - 1] = 0;
    return 0;
}
