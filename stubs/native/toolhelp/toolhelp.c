/*
 * Stand-in for Windows CE toolhelp.dll (libtoolhelp.so; Mono finds it beside the caller by the library's name):
 * the process snapshot that 140's ToolHelp.GetProcess reads (058's Casio scanners end the vendor's demo programs by
 * name). The snapshot lists this machine's processes from /proc: the entry is CE's PROCESSENTRY32 (564 bytes,
 * th32ProcessID at 8, the exe name in UTF-16 at 36), the name being the process's /proc/<pid>/comm.
 */
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { int count, next; unsigned pid[4096]; char name[4096][16]; } snapshot;

void *CreateToolhelp32Snapshot(unsigned flags, unsigned processId)
{
    snapshot *s = calloc(1, sizeof(snapshot));
    DIR *d = opendir("/proc");
    struct dirent *e;
    (void)flags; (void)processId;
    if (s == NULL || d == NULL) { free(s); if (d) closedir(d); return (void *)-1; }
    while ((e = readdir(d)) != NULL && s->count < 4096)
    {
        char path[300];
        FILE *f;
        if (e->d_name[0] < '0' || e->d_name[0] > '9') continue;
        snprintf(path, sizeof path, "/proc/%s/comm", e->d_name);
        if ((f = fopen(path, "r")) == NULL) continue;
        if (fgets(s->name[s->count], 16, f) != NULL)
        {
            s->name[s->count][strcspn(s->name[s->count], "\n")] = '\0';
            s->pid[s->count++] = (unsigned)atoi(e->d_name);
        }
        fclose(f);
    }
    closedir(d);
    return s;
}

int Process32Next(snapshot *s, unsigned char *entry)
{
    int i;
    if (s->next >= s->count) return 0;
    memset(entry + 4, 0, 560);
    memcpy(entry + 8, &s->pid[s->next], 4);
    for (i = 0; s->name[s->next][i]; i++) entry[36 + 2 * i] = (unsigned char)s->name[s->next][i];
    s->next++;
    return 1;
}

int Process32First(snapshot *s, unsigned char *entry)
{
    s->next = 0;
    return Process32Next(s, entry);
}

int CloseToolhelp32Snapshot(snapshot *s)
{
    free(s);
    return 1;
}
