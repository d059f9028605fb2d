/*
 * Stand-in for kernel32.dll's GetTickCount, for Mono on Linux (Mono has no kernel32).
 * Used by 047_Alnotor's updater (Alnotor.Update.exe, MainForm logs the system running time) through
 * <dllmap dll="kernel32.dll" target="libkernel32.so"/> in Alnotor.Update.exe.config.
 * Only GetTickCount: milliseconds since the system started (CLOCK_MONOTONIC), wrapping at 2^32 as on Windows.
 */
#include <stdint.h>
#include <time.h>

uint32_t GetTickCount(void)
{
	struct timespec ts;
	clock_gettime(CLOCK_MONOTONIC, &ts);
	return (uint32_t)((uint64_t)ts.tv_sec * 1000u + (uint64_t)ts.tv_nsec / 1000000u);
}

/*
 * LoadLibrary and FreeLibrary, for 115's Terminal (Alnotor.Warehouse.Com), which asks whether ActiveSync is installed by
 * loading Rapi.dll; the synchronizer (Alnotor.ZalvaVik.Synchronizer.exe.config) maps kernel32.dll here. A library is
 * found under its own name or as Mono names native libraries ("Rapi.dll" -> "librapi.so"); there is no rapi library on
 * Linux, so ActiveSync reads as not installed and the synchronizer looks for an Android device.
 */
#include <ctype.h>
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

void *LoadLibrary(const char *name)
{
	void *lib = dlopen(name, RTLD_NOW);
	if (lib || !name) return lib;
	char mono[256];
	size_t n = strlen(name);
	if (n > 4 && strcasecmp(name + n - 4, ".dll") == 0) n -= 4;
	if (n > sizeof mono - 8) return NULL;
	snprintf(mono, sizeof mono, "lib%.*s.so", (int)n, name);
	for (char *c = mono; *c; c++) *c = (char)tolower((unsigned char)*c);
	return dlopen(mono, RTLD_NOW);
}

int FreeLibrary(void *lib)
{
	return lib && dlclose(lib) == 0;
}
