/*
 * Stand-in for the Casio terminals' SystemLib.dll (libSystemLib.so; Mono finds it beside 058's CasioMobileComputer by
 * the library's name): the terminal's model and device id code that GetDeviceId reads. This machine is no Casio
 * terminal: the model number and the id code are those set in SYSTEMLIB_MODEL and SYSTEMLIB_DEVICEID; without them the
 * calls answer FUNCTION_UNSUPPORT, as on a terminal that lacks them.
 */
#include <stdlib.h>

#define SYS_TRUE 0x00000001u
#define FUNCTION_UNSUPPORT 0xFFFFFFFAu

unsigned SysGetModelName(int *dwModel, int *dwVersion, int *dwPlatform)
{
    const char *model = getenv("SYSTEMLIB_MODEL");
    if (model == NULL) return FUNCTION_UNSUPPORT;
    *dwModel = atoi(model);
    *dwVersion = 0;
    *dwPlatform = 0;
    return SYS_TRUE;
}

/* pdwDevID: the caller's 1024 UTF-16 characters, filled up to a NUL. */
unsigned SysGetDeviceIDCode(unsigned short *pdwDevID)
{
    const char *id = getenv("SYSTEMLIB_DEVICEID");
    int i;
    if (id == NULL) return FUNCTION_UNSUPPORT;
    for (i = 0; id[i] && i < 1023; i++) pdwDevID[i] = (unsigned char)id[i];
    pdwDevID[i] = 0;
    return SYS_TRUE;
}
