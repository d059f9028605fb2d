/*
 * Stand-in for the Windows Mobile shell's sound calls in aygshell.dll (libaygshell.so; Mono finds it beside its caller
 * by the library's name), those 057's WM6AudioPlayer makes: SndPlaySync "plays" a sound file by appending its path, a
 * line each, to the file $AYGSHELL_PLAYED (these machines have no speaker to hand it to); SndClose is taken as done.
 * Results as aygshell's: 0 done, SND_ERR_GENERAL (0x8000FFFF) when the sound cannot be played.
 */
#include <stdio.h>
#include <stdlib.h>

unsigned SndPlaySync(const char *path, unsigned flags)
{
	const char *played = getenv("AYGSHELL_PLAYED");
	FILE *f;
	(void)flags;
	if (played == NULL || (f = fopen(played, "a")) == NULL)
		return 0x8000FFFFu;
	fprintf(f, "%s\n", path);
	fclose(f);
	return 0;
}

unsigned SndClose(void *sound)
{
	(void)sound;
	return 0;
}
