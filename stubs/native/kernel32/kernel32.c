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
