/*
 * Stand-in for Windows CE coredll.dll (libcoredll.so, mapped by <dllmap dll="coredll.dll"> in a
 * program's .config). It holds only the entry points that jobs here call:
 *   SHGetSpecialFolderPath - 075_CopyLink.
 *   AllKeys - 058's Casio laser scanner (Alnotor.NativeMethods): the keys' routing is CE's own, so it is taken as done.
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
