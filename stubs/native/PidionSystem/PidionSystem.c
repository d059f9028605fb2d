/*
 * Stand-in for PidionSystem.dll of the Bluebird Pidion terminals (libPidionSystem.so; Mono finds it beside its caller
 * by the library's name): GetPidionPlatformID, the platform id the played terminal takes from $PIDION_PLATFORMID
 * (FALSE when unset), written into the caller's buffer (UTF-8, as Mono marshals its StringBuilder). The only call
 * 101's driver makes.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

int GetPidionPlatformID(char *buffer, int size, int *dataSize)
{
	const char *id = getenv("PIDION_PLATFORMID");
	if (id == NULL || size <= 0)
		return 0;
	snprintf(buffer, (size_t)size, "%s", id);
	*dataSize = (int)strlen(buffer);
	return 1;
}
