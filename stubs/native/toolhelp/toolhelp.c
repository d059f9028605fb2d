/*
 * Stand-in for Windows CE toolhelp.dll (libtoolhelp.so; Mono finds lib<name>.so beside the assembly for
 * "toolhelp.dll"), the process snapshot of 128's Alnotor.NativeMethods that 140's ToolHelp walks (GetProcess,
 * GetProcesses; drivers look for a stray vendor process). Only those calls: CreateToolhelp32Snapshot,
 * Process32First, Process32Next, CloseToolhelp32Snapshot. The processes are this machine's, from /proc: the id and
 * the name (comm) in the CE PROCESSENTRY32 layout (th32ProcessID at 8, szExeFile UTF-16 at 36, 260 characters).
 */
#include <ctype.h>
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static int next_process(void *snapshot, unsigned char *entry)
{
	struct dirent *d;
	while ((d = readdir((DIR *)snapshot)) != NULL) {
		char path[64], name[260] = "";
		unsigned int pid;
		FILE *f;
		int i;
		if (!isdigit((unsigned char)d->d_name[0]))
			continue;
		pid = (unsigned int)strtoul(d->d_name, NULL, 10);
		snprintf(path, sizeof path, "/proc/%u/comm", pid);
		if ((f = fopen(path, "r")) == NULL)
			continue;
		if (fgets(name, sizeof name, f) == NULL)
			name[0] = '\0';
		fclose(f);
		name[strcspn(name, "\n")] = '\0';
		memset(entry + 4, 0, 564 - 4);
		memcpy(entry + 8, &pid, 4);
		for (i = 0; name[i] != '\0' && i < 259; i++)
			entry[36 + 2 * i] = (unsigned char)name[i];
		return 1;
	}
	return 0;
}

void *CreateToolhelp32Snapshot(unsigned int flags, unsigned int processId)
{
	(void)flags;
	(void)processId;
	DIR *dir = opendir("/proc");
	return dir != NULL ? (void *)dir : (void *)-1;
}

int Process32First(void *snapshot, unsigned char *entry)
{
	rewinddir((DIR *)snapshot);
	return next_process(snapshot, entry);
}

int Process32Next(void *snapshot, unsigned char *entry)
{
	return next_process(snapshot, entry);
}

int CloseToolhelp32Snapshot(void *snapshot)
{
	return closedir((DIR *)snapshot) == 0;
}
