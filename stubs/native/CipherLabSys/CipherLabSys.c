/*
 * Stand-in for the CipherLab 9300 system library 9300CE_SYS.dll (built as lib9300CE_SYS.so; the 9500's and 9600's have the
 * same entry point; built again as libSystemMobile.so it plays the CP30/CP50's SystemMobile.dll, whose SYSINFO block starts the
 * same way, for 152's driver): GetSysInfo, the only entry point 072's and 152's drivers call. It fills the SYSINFO block's
 * device description and serial numbers (16 bytes each, NUL-padded ASCII) from $CIPHERLAB_DEVDESC, $CIPHERLAB_SERIAL,
 * $CIPHERLAB_SERIAL_RO and $CIPHERLAB_SERIAL_PCBA (missing ones stay empty) and answers 0, success.
 */
#include <stdlib.h>
#include <string.h>

typedef struct {
    char DevDesc[16], DevCFG[16], SerialNum[16], SerialNumReadOnly[16], SerialNumPCBA[16];
} SYSINFO_HEAD;

static void put(char *field, const char *env)
{
    const char *value = getenv(env);
    if (value != NULL)
        strncpy(field, value, 15);
}

int GetSysInfo(SYSINFO_HEAD *info)
{
    put(info->DevDesc, "CIPHERLAB_DEVDESC");
    put(info->SerialNum, "CIPHERLAB_SERIAL");
    put(info->SerialNumReadOnly, "CIPHERLAB_SERIAL_RO");
    put(info->SerialNumPCBA, "CIPHERLAB_SERIAL_PCBA");
    return 0;
}
