/* Stand-in for Point Mobile's PM_DecodeApi.dll, the PM260/PM200 scan engine library, as 105's DecodeApi.net wrapper
   calls it: init/deinit, the numbered settings (DecodeApiSet/DecodeApiGet keep the number of each index; the module
   type 0x20001 is an IT4000 imager), the symbology properties (kept by symbology and property). No engine is attached,
   so no read comes: the engine would post its results to the window the wrapper names, which a library cannot reach
   under Mono. */
#include <string.h>

#define SLOTS 256
static unsigned int keys[SLOTS], values[SLOTS], used;

static unsigned int *slot(unsigned int key)
{
    unsigned int i;
    for (i = 0; i < used; i++)
        if (keys[i] == key)
            return &values[i];
    if (used == SLOTS)
        return 0;
    keys[used] = key;
    values[used] = key == 0x20001 ? 5 : 0;
    return &values[used++];
}

int DecodeApiInit(void) { return 1; }

int DecodeApiDeinit(void) { return 1; }

unsigned int DecodeApiSet(unsigned int index, void *buffer, unsigned int size, unsigned int number)
{
    unsigned int *v = slot(index);
    if (!v)
        return 0;
    *v = number;
    return 1;
}

unsigned int DecodeApiGet(unsigned int index, void *buffer, unsigned int size, unsigned int number, unsigned int *out)
{
    unsigned int *v = slot(index);
    if (!v)
        return 0;
    if (out)
        *out = *v;
    return 1;
}

unsigned int aDecodeSetSymProp(unsigned int sym, unsigned int prop, void *p, unsigned int n)
{
    return DecodeApiSet(0x80000000u | (sym << 8) | prop, p, 0, n);
}

unsigned int aDecodeGetSymProp(unsigned int sym, unsigned int prop, void *p, unsigned int n, unsigned int *pn)
{
    return DecodeApiGet(0x80000000u | (sym << 8) | prop, p, 0, n, pn);
}
