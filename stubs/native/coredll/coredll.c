/*
 * Stand-in for Windows CE coredll.dll (libcoredll.so, mapped by <dllmap dll="coredll.dll"> in a
 * program's .config). It holds only the entry points that jobs here call:
 *   SHGetSpecialFolderPath - 075_CopyLink.
 *   AllKeys - 058's Casio laser scanner (Alnotor.NativeMethods): the keys' routing is CE's own, so it is taken as done.
 *   KernelIoControl - 155's Unitech driver's device id (below).
 *   SystemParametersInfo - the Symbol drivers' OEM string (081's Alnotor.Environment.OemInfo; at the end).
 *   GetTickCount - the handheld client's screens (154's FormControl): the keystrokes' timing that tells a
 *     keyboard-wedge scan from typing (at the end).
 *
 * Folders: CSIDL_PROGRAMS (0x2) is $COREDLL_PROGRAMS, else $HOME/Windows/Start Menu/Programs;
 * CSIDL_DESKTOPDIRECTORY (0x10) is $COREDLL_DESKTOP, else $HOME/Windows/Desktop (the CE layout
 * under the home folder). Other CSIDLs fail. fCreate is not acted on (the callers pass FALSE).
 *
 * On CE the buffer is LPWSTR; Mono marshals the callers' StringBuilder (default CharSet.Ansi) as a
 * UTF-8 char buffer, so the path is written here as UTF-8, at most MAX_PATH bytes with the NUL.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_PATH 260
#define CSIDL_PROGRAMS 0x0002
#define CSIDL_DESKTOPDIRECTORY 0x0010

static int folder_path(const char *env, const char *below_home, char *out)
{
    const char *dir = getenv(env);
    int n;
    if (dir != NULL && dir[0] != '\0')
        n = snprintf(out, MAX_PATH, "%s", dir);
    else
    {
        const char *home = getenv("HOME");
        if (home == NULL)
            return 0;
        n = snprintf(out, MAX_PATH, "%s/%s", home, below_home);
    }
    if (n < 0 || n >= MAX_PATH)
    {
        out[0] = '\0';
        return 0;
    }
    return 1;
}

/*
 * Registered window messages and point-to-point message queues (the CipherLab drivers): RegisterWindowMessage gives
 * each name (UTF-16, as CE's; the names are ASCII) its own id from 0xC000, the same on every call; CreateMsgQueue
 * opens the queue of a name (the reader's side and the driver's share it), WriteMsgQueue keeps a copy of each message
 * (up to 16), ReadMsgQueue hands back the oldest one at once (no wait: the played reader writes before it announces
 * the message).
 */
typedef struct { unsigned dwSize, dwFlags, dwMaxMessages, cbMaxMessage; int bReadAccess; } MSGQUEUEOPTIONS;
typedef struct { char name[64]; unsigned max; int count; unsigned size[16]; unsigned char *data[16]; } msgqueue;

static char message_names[64][64];
static int message_count;
static msgqueue queues[16];
static int queue_count;

unsigned RegisterWindowMessage(const unsigned short *wide)
{
    char name[64];
    int i;
    for (i = 0; i < 63 && wide[i] != 0; i++)
        name[i] = (char)wide[i];
    name[i] = '\0';
    for (i = 0; i < message_count; i++)
        if (strcmp(message_names[i], name) == 0)
            return 0xC000 + i;
    if (message_count == 64)
        return 0;
    snprintf(message_names[message_count], 64, "%s", name);
    return 0xC000 + message_count++;
}

void *CreateMsgQueue(const char *name, MSGQUEUEOPTIONS *options)
{
    int i;
    for (i = 0; i < queue_count; i++)
        if (strcmp(queues[i].name, name) == 0)
            return &queues[i];
    if (queue_count == 16)
        return NULL;
    snprintf(queues[queue_count].name, 64, "%s", name);
    queues[queue_count].max = options->cbMaxMessage;
    return &queues[queue_count++];
}

int WriteMsgQueue(msgqueue *queue, const void *buffer, unsigned size, unsigned timeout, unsigned flags)
{
    (void)timeout;
    (void)flags;
    if (queue->count == 16 || size > queue->max)
        return 0;
    queue->data[queue->count] = malloc(size);
    memcpy(queue->data[queue->count], buffer, size);
    queue->size[queue->count++] = size;
    return 1;
}

int ReadMsgQueue(msgqueue *queue, void *buffer, unsigned size, unsigned *read, unsigned timeout, unsigned *flags)
{
    (void)timeout;
    if (queue->count == 0 || queue->size[0] > size)
        return 0;
    memcpy(buffer, queue->data[0], queue->size[0]);
    *read = queue->size[0];
    *flags = 0;
    free(queue->data[0]);
    memmove(queue->data, queue->data + 1, (size_t)(queue->count - 1) * sizeof queue->data[0]);
    memmove(queue->size, queue->size + 1, (size_t)(queue->count - 1) * sizeof queue->size[0]);
    queue->count--;
    return 1;
}

int SHGetSpecialFolderPath(void *hwndOwner, char *lpszPath, int nFolder, int fCreate)
{
    (void)hwndOwner;
    (void)fCreate;
    if (lpszPath == NULL)
        return 0;
    switch (nFolder)
    {
    case CSIDL_PROGRAMS:
        return folder_path("COREDLL_PROGRAMS", "Windows/Start Menu/Programs", lpszPath);
    case CSIDL_DESKTOPDIRECTORY:
        return folder_path("COREDLL_DESKTOP", "Windows/Desktop", lpszPath);
    default:
        return 0;
    }
}

int AllKeys(int bAllKeys)
{
    (void)bAllKeys;
    return 1;
}

/*
 * The device manager and files (123's DS5 camera, 132's Ixvenor V5 camera). FindFirstDevice by the camera class's GUID
 * finds the one camera, CAM1:; FindClose ends the search. CreateFile opens a file by its UTF-16 name (CE's backslashes as
 * slashes) with open(2) (the handle is the descriptor): GENERIC_READ/GENERIC_WRITE give the access, CREATE_NEW (1), CREATE_ALWAYS (2),
 * OPEN_EXISTING (3), OPEN_ALWAYS (4) and TRUNCATE_EXISTING (5) the creation; the sharing is not acted on.
 */
#include <fcntl.h>
#include <stdint.h>

typedef struct {
    unsigned dwSize;
    void *hDevice, *hParentDevice;
    uint16_t szLegacyName[6], szDeviceKey[260], szDeviceName[260], szBusName[260];
} DEVMGR_DEVICE_INFORMATION;

static const unsigned char camera_class[16] = {0x05, 0x8A, 0x99, 0xCB, 0x2C, 0x12, 0x66, 0x41, 0x84, 0x6A, 0x93, 0x3E, 0x4D, 0x7E, 0x3C, 0x86};

static void wide(uint16_t *to, const char *from)
{
    while ((*to++ = (unsigned char)*from++) != 0)
        ;
}

void *FindFirstDevice(int searchType, const void *searchParam, DEVMGR_DEVICE_INFORMATION *pdi)
{
    if (searchType != 3 || memcmp(searchParam, camera_class, 16) != 0)
        return (void *)-1;
    wide(pdi->szLegacyName, "CAM1:");
    wide(pdi->szDeviceName, "$device\\CAM1");
    pdi->hDevice = (void *)1;
    return (void *)1;
}

int FindClose(void *hFindFile)
{
    return hFindFile == (void *)1;
}

void *CreateFile(const uint16_t *fileName, unsigned desiredAccess, unsigned shareMode, void *securityAttributes, unsigned creationDisposition, unsigned flagsAndAttributes, void *templateFile)
{
    static const int creation[6] = {0, O_CREAT | O_EXCL, O_CREAT | O_TRUNC, 0, O_CREAT, O_TRUNC};
    char name[MAX_PATH];
    int i, access = (desiredAccess & 0x80000000u) ? ((desiredAccess & 0x40000000u) ? O_RDWR : O_RDONLY) : O_WRONLY;
    (void)shareMode; (void)securityAttributes; (void)flagsAndAttributes; (void)templateFile;
    for (i = 0; i < MAX_PATH - 1 && fileName[i] != 0; i++)
        name[i] = fileName[i] == '\\' ? '/' : (char)fileName[i];
    name[i] = '\0';
    return (void *)(intptr_t)open(name, access | (creationDisposition < 6 ? creation[creationDisposition] : 0), 0644);
}

/*
 * KernelIoControl (155's Unitech driver): IOCTL_HAL_GET_DEVICEID (0x01010054) fills the DEVICE_ID block (size, then
 * offset and length of the preset id and of the platform id) with $COREDLL_PRESETID and $COREDLL_PLATFORMID as UTF-16,
 * as the driver reads them; any other code, or an output buffer too small, fails with ERROR_NOT_SUPPORTED (50) as the last
 * error (errno, which Mono's GetLastWin32Error reads).
 */
#include <errno.h>

int KernelIoControl(int code, void *inBuf, int inSize, unsigned char *outBuf, int outSize, int *returned)
{
    const char *preset = getenv("COREDLL_PRESETID"), *platform = getenv("COREDLL_PLATFORMID");
    unsigned header[5], presetBytes, platformBytes;
    (void)inBuf; (void)inSize;
    errno = 50;
    if (code != 0x01010054 || preset == NULL || platform == NULL)
        return 0;
    presetBytes = 2 * (strlen(preset) + 1);
    platformBytes = 2 * (strlen(platform) + 1);
    header[0] = sizeof header + presetBytes + platformBytes;
    header[1] = sizeof header;
    header[2] = presetBytes;
    header[3] = sizeof header + presetBytes;
    header[4] = platformBytes;
    if (outBuf == NULL || (unsigned)outSize < header[0])
        return 0;
    errno = 0;
    memcpy(outBuf, header, sizeof header);
    wide((uint16_t *)(outBuf + header[1]), preset);
    wide((uint16_t *)(outBuf + header[3]), platform);
    *returned = (int)header[0];
    return 1;
}

/*
 * SystemParametersInfo: only SPI_GETOEMINFO (258), the terminal's OEM string, which is $COREDLL_OEMINFO as UTF-16 (the
 * caller marshals its buffer as Unicode, as CE's is), at most uiParam bytes with the NUL; none set, or another action,
 * fails.
 */
int SystemParametersInfo(unsigned action, unsigned param, uint16_t *buffer, unsigned winIni)
{
    const char *oem = getenv("COREDLL_OEMINFO");
    (void)winIni;
    if (action != 258 || oem == NULL || buffer == NULL || 2 * (strlen(oem) + 1) > param)
        return 0;
    wide(buffer, oem);
    return 1;
}

/* Milliseconds since the system started (CE's tick count), from the monotonic clock; wraps as CE's does. */
#include <time.h>
unsigned GetTickCount(void)
{
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    return (unsigned)((unsigned long long)now.tv_sec * 1000u + now.tv_nsec / 1000000);
}
