/*
 * Stand-in for msvcrt.dll's _controlfp, for Mono on Linux (no msvcrt there). Used by 087's Main (the configuration
 * designer), which masks every floating-point exception before the designer starts; mapped by
 * <dllmap dll="msvcrt.dll" target="libmsvcrt.so"/> in Alnotor.Warehouse.MethadataDesigner.exe.config.
 * Linux starts a process with every floating-point exception masked already, so the control word is only kept:
 * the bits of the mask take the new value's, and the word is returned, as _controlfp returns it.
 */
static unsigned int control_word = 0x9001F;

unsigned int _controlfp(unsigned int value, unsigned int mask)
{
	control_word = (control_word & ~mask) | (value & mask);
	return control_word;
}
