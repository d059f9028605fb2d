/*
 * Stand-in for winspool.drv (the Windows print spooler API), for Mono on Linux.
 * Used by 158_MelleVia (MelleVia.PrintProcessor.Util.exe, RawPrinterApi) and 042's installer
 * (RfidPrintingInstaller.dll) through <dllmap dll="winspool.drv" target="libwinspool.so"/> in their .config.
 *
 * Only the print processor calls that the program's jobs make:
 * AddPrintProcessor, DeletePrintProcessor, EnumPrintProcessors (level 1);
 * and for 041's printer lookup OpenPrinterW, GetPrinter (level 2: name, port, driver), ClosePrinter.
 * A printer is a file <store>/printers/<name> whose first line is its driver name and second its port.
 * For 131's RawPrinter (the print server's raw label jobs): StartDocPrinterW, StartPagePrinter, WritePrinter,
 * EndPagePrinter, EndDocPrinter; a job's bytes land in <store>/jobs/<printer>-<job id>.prn.
 * The registered processors are kept as files in one folder, one file a processor,
 * named by the processor and holding its DLL name (its folders are not processors):
 *   $WINSPOOL_STORE, else $HOME/.winspool, else /tmp/winspool.
 * The built-in "winprint" is always listed, as on Windows. As the spooler, AddPrintProcessor
 * finds the processor DLL in the print-processor folder, here <store>/prtprocs, and fails with
 * ERROR_MOD_NOT_FOUND (126) when it is not there.
 * Mono marshals CharSet.Auto strings as UTF-8 here and reads errno as the last Win32 error.
 */
#include <dirent.h>
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define ERROR_ACCESS_DENIED 5
#define ERROR_MOD_NOT_FOUND 126
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_INVALID_LEVEL 124
#define ERROR_UNKNOWN_PRINTPROCESSOR 1798
#define ERROR_INVALID_PRINTER_NAME 1801
#define BUILTIN_PROCESSOR "winprint"

static void store_dir(char *buf, size_t size)
{
    const char *dir = getenv("WINSPOOL_STORE");
    const char *home = getenv("HOME");
    if (dir && *dir)
        snprintf(buf, size, "%s", dir);
    else if (home && *home)
        snprintf(buf, size, "%s/.winspool", home);
    else
        snprintf(buf, size, "/tmp/winspool");
}

/* Fills path with the store file of name; 0 when the name cannot be a file name. */
static int processor_path(const char *name, char *path, size_t size)
{
    char dir[4096];
    if (!name || !*name || strchr(name, '/') || name[0] == '.')
        return 0;
    store_dir(dir, sizeof dir);
    snprintf(path, size, "%s/%s", dir, name);
    return 1;
}

int AddPrintProcessor(const char *pName, const char *pEnvironment, const char *pPathName,
                      const char *pPrintProcessorName)
{
    char dir[4096], path[4352], dll[8448];
    FILE *f;
    (void)pName; (void)pEnvironment;
    if (!pPathName || !*pPathName || strchr(pPathName, '/') || !processor_path(pPrintProcessorName, path, sizeof path)) {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    store_dir(dir, sizeof dir);
    snprintf(dll, sizeof dll, "%s/prtprocs/%s", dir, pPathName);
    if (access(dll, F_OK) != 0) {
        errno = ERROR_MOD_NOT_FOUND;
        return 0;
    }
    mkdir(dir, 0755);
    f = fopen(path, "w");
    if (!f) {
        errno = ERROR_ACCESS_DENIED;
        return 0;
    }
    fprintf(f, "%s\n", pPathName);
    fclose(f);
    return 1;
}

int DeletePrintProcessor(const char *pName, const char *pEnvironment, const char *pPrintProcessorName)
{
    char path[4352];
    (void)pName; (void)pEnvironment;
    if (!processor_path(pPrintProcessorName, path, sizeof path) || unlink(path) != 0) {
        errno = ERROR_UNKNOWN_PRINTPROCESSOR;
        return 0;
    }
    return 1;
}

static int compare_names(const void *a, const void *b)
{
    return strcmp(*(char *const *)a, *(char *const *)b);
}

/* Returns BOOL widened to a pointer, since the caller declares the result as IntPtr. */
intptr_t EnumPrintProcessors(const char *pName, const char *pEnvironment, uint32_t Level,
                             unsigned char *pPrintProcessorInfo, uint32_t cbBuf,
                             uint32_t *pcbNeeded, uint32_t *pcReturned)
{
    char dir[4096];
    char *names[1024];
    size_t count = 0, needed, i;
    DIR *d;
    struct dirent *e;
    char *text;
    (void)pName; (void)pEnvironment;
    if (Level != 1) {
        errno = ERROR_INVALID_LEVEL;
        return 0;
    }
    names[count++] = strdup(BUILTIN_PROCESSOR);
    store_dir(dir, sizeof dir);
    d = opendir(dir);
    /* Only the processors' files: the store's prtprocs, printers and jobs folders are no processors. */
    while (d && (e = readdir(d)) != NULL && count < 1024) {
        char path[8448];
        struct stat st;
        snprintf(path, sizeof path, "%s/%s", dir, e->d_name);
        if (e->d_name[0] != '.' && strcmp(e->d_name, BUILTIN_PROCESSOR) != 0 && stat(path, &st) == 0 && S_ISREG(st.st_mode))
            names[count++] = strdup(e->d_name);
    }
    if (d)
        closedir(d);
    qsort(names + 1, count - 1, sizeof names[0], compare_names);

    /* PRINTPROCESSOR_INFO_1 entries first, then the names they point to, in one buffer. */
    needed = count * sizeof(char *);
    for (i = 0; i < count; i++)
        needed += strlen(names[i]) + 1;
    *pcbNeeded = (uint32_t)needed;
    *pcReturned = 0;
    if (!pPrintProcessorInfo || cbBuf < needed) {
        for (i = 0; i < count; i++)
            free(names[i]);
        errno = ERROR_INSUFFICIENT_BUFFER;
        return 0;
    }
    text = (char *)pPrintProcessorInfo + count * sizeof(char *);
    for (i = 0; i < count; i++) {
        ((char **)pPrintProcessorInfo)[i] = text;
        strcpy(text, names[i]);
        text += strlen(names[i]) + 1;
        free(names[i]);
    }
    *pcReturned = (uint32_t)count;
    return 1;
}

/* The handle: the printer's name (GetPrinter reads it as the handle), then its open job's file. */
struct printer {
    char name[1024];
    FILE *job;
};

int OpenPrinterW(const char *pPrinterName, void **phPrinter, void *pDefault)
{
    char dir[4096], path[8448];
    struct printer *printer;
    (void)pDefault;
    store_dir(dir, sizeof dir);
    if (!pPrinterName || !*pPrinterName || strchr(pPrinterName, '/') || pPrinterName[0] == '.'
        || strlen(pPrinterName) >= sizeof printer->name) {
        errno = ERROR_INVALID_PRINTER_NAME;
        return 0;
    }
    snprintf(path, sizeof path, "%s/printers/%s", dir, pPrinterName);
    if (access(path, R_OK) != 0) {
        errno = ERROR_INVALID_PRINTER_NAME;
        return 0;
    }
    printer = calloc(1, sizeof *printer);
    strcpy(printer->name, pPrinterName);
    *phPrinter = printer;
    return 1;
}

int ClosePrinter(void *hPrinter)
{
    struct printer *printer = hPrinter;
    if (printer && printer->job)
        fclose(printer->job);
    free(printer);
    return 1;
}

/* Returns the job id: the first number n for which <store>/jobs/<printer>-<n>.prn does not exist yet. */
int StartDocPrinterW(void *hPrinter, uint32_t Level, void *pDocInfo)
{
    struct printer *printer = hPrinter;
    char dir[4096], path[9472];
    int id;
    (void)Level; (void)pDocInfo;
    store_dir(dir, sizeof dir);
    mkdir(dir, 0755);
    strcat(dir, "/jobs");
    mkdir(dir, 0755);
    for (id = 1; ; id++) {
        snprintf(path, sizeof path, "%s/%s-%d.prn", dir, printer->name, id);
        if (access(path, F_OK) != 0)
            break;
    }
    printer->job = fopen(path, "wb");
    if (!printer->job) {
        errno = ERROR_ACCESS_DENIED;
        return 0;
    }
    return id;
}

int StartPagePrinter(void *hPrinter)
{
    return ((struct printer *)hPrinter)->job != NULL;
}

int WritePrinter(void *hPrinter, const void *pBuf, uint32_t cbBuf, uint32_t *pcWritten)
{
    struct printer *printer = hPrinter;
    if (!printer->job) {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    *pcWritten = (uint32_t)fwrite(pBuf, 1, cbBuf, printer->job);
    return *pcWritten == cbBuf;
}

int EndPagePrinter(void *hPrinter)
{
    return ((struct printer *)hPrinter)->job != NULL;
}

int EndDocPrinter(void *hPrinter)
{
    struct printer *printer = hPrinter;
    if (!printer->job)
        return 0;
    fclose(printer->job);
    printer->job = NULL;
    return 1;
}

/* PRINTER_INFO_2: 7 strings, pDevMode, 4 strings, pSecurityDescriptor, 8 numbers; the strings follow in the buffer. */
int GetPrinter(void *hPrinter, uint32_t Level, unsigned char *pPrinter, uint32_t cbBuf, uint32_t *pcbNeeded)
{
    char dir[4096], path[8448], driver[1024] = "", port[1024] = "";
    const char *name = (const char *)hPrinter;
    size_t head = 13 * sizeof(void *) + 8 * sizeof(uint32_t), needed;
    char *text;
    FILE *f;
    if (Level != 2) {
        errno = ERROR_INVALID_LEVEL;
        return 0;
    }
    store_dir(dir, sizeof dir);
    snprintf(path, sizeof path, "%s/printers/%s", dir, name);
    f = fopen(path, "r");
    if (!f) {
        errno = ERROR_INVALID_PRINTER_NAME;
        return 0;
    }
    if (fgets(driver, sizeof driver, f))
        driver[strcspn(driver, "\r\n")] = 0;
    if (fgets(port, sizeof port, f))
        port[strcspn(port, "\r\n")] = 0;
    fclose(f);
    needed = head + strlen(name) + 1 + strlen(port) + 1 + strlen(driver) + 1;
    *pcbNeeded = (uint32_t)needed;
    if (!pPrinter || cbBuf < needed) {
        errno = ERROR_INSUFFICIENT_BUFFER;
        return 0;
    }
    memset(pPrinter, 0, head);
    text = (char *)pPrinter + head;
    ((char **)pPrinter)[1] = strcpy(text, name);
    text += strlen(name) + 1;
    ((char **)pPrinter)[3] = strcpy(text, port);
    text += strlen(port) + 1;
    ((char **)pPrinter)[4] = strcpy(text, driver);
    return 1;
}
