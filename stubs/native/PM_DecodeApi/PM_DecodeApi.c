/* Stand-in for Point Mobile's PM_DecodeApi.dll, the PM260/PM200 scan engine library, as 105's DecodeApi.net wrapper
   calls it: init/deinit, the numbered settings (DecodeApiSet/DecodeApiGet keep the number of each index; the module
   type 0x20001 is an IT4000 imager), the symbology properties (kept by symbology and property). No engine is attached:
   a test plays a read with PMStandInDecode (its text and symbology type), which the result index (0x30007) hands out,
   and posts the engine's WM_DECODE_DONE to the wrapper's window itself. */
#include <string.h>

/* The read, in the wrapper's DECODE_RESULT as Mono lays it out (no CharSet: its strings are 260 8-bit characters,
   dwSymType at offset 524). */
static char result_value[260];
static unsigned int result_type;

void PMStandInDecode(const char *value, unsigned int type)
{
    strncpy(result_value, value, sizeof result_value - 1);
    result_type = type;
}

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
    if (index == 0x30007 && buffer && size >= 528)
    {
        memset(buffer, 0, size);
        memcpy(buffer, result_value, sizeof result_value);
        memcpy((char *)buffer + 524, &result_type, sizeof result_type);
        return 1;
    }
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
