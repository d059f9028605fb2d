/*
 * Stand-in for Windows ole32.dll (libole32.so): CoCreateInstance for the one COM class that the 1C add-ins create,
 * the standard Global Interface Table (CLSID_StdGlobalInterfaceTable), through which _1C.IAsyncEventSTAWrapper keeps
 * the 1C host's event sink. Mono's System.__ComObject calls CoCreateInstance from ole32.dll when such a class is
 * created; the DirectShow classes of the CE cameras come from dshow.c (built into the same library), other CLSIDs get
 * REGDB_E_CLASSNOTREG. CoInitializeEx and CoUninitialize (123's DS5 camera) have nothing to set up here.
 *
 * The table keeps each registered interface pointer (with a reference) under a cookie, 1, 2, ...; every process has
 * one apartment here, so GetInterfaceFromGlobal hands back the pointer itself with a new reference.
 */
#include <stdint.h>
#include <string.h>

typedef int32_t HRESULT;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef struct IUnknownVtbl {
    HRESULT (*QueryInterface)(void *self, const GUID *riid, void **ppv);
    uint32_t (*AddRef)(void *self);
    uint32_t (*Release)(void *self);
} IUnknownVtbl;
typedef struct { IUnknownVtbl *vtbl; } IUnknown;

#define S_OK 0
#define E_INVALIDARG ((HRESULT)0x80070057)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define MAX_ENTRIES 256

static const GUID CLSID_StdGlobalInterfaceTable = {0x00000323, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IUnknown = {0x00000000, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IGlobalInterfaceTable = {0x00000146, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};

static IUnknown *entries[MAX_ENTRIES];
HRESULT dshow_create(const GUID *clsid, const GUID *riid, void **ppv);

typedef struct {
    HRESULT (*QueryInterface)(void *self, const GUID *riid, void **ppv);
    uint32_t (*AddRef)(void *self);
    uint32_t (*Release)(void *self);
    HRESULT (*RegisterInterfaceInGlobal)(void *self, IUnknown *unk, const GUID *riid, uint32_t *cookie);
    HRESULT (*RevokeInterfaceFromGlobal)(void *self, uint32_t cookie);
    HRESULT (*GetInterfaceFromGlobal)(void *self, uint32_t cookie, const GUID *riid, void **ppv);
} GitVtbl;

static HRESULT git_query(void *self, const GUID *riid, void **ppv)
{
    if (memcmp(riid, &IID_IUnknown, sizeof(GUID)) == 0 || memcmp(riid, &IID_IGlobalInterfaceTable, sizeof(GUID)) == 0) {
        *ppv = self;
        return S_OK;
    }
    *ppv = 0;
    return E_NOINTERFACE;
}
static uint32_t git_addref(void *self) { (void)self; return 1; }
static uint32_t git_release(void *self) { (void)self; return 1; }

static HRESULT git_register(void *self, IUnknown *unk, const GUID *riid, uint32_t *cookie)
{
    (void)self; (void)riid;
    for (uint32_t i = 0; i < MAX_ENTRIES; i++)
        if (entries[i] == 0) {
            unk->vtbl->AddRef(unk);
            entries[i] = unk;
            *cookie = i + 1;
            return S_OK;
        }
    return E_INVALIDARG;
}

static HRESULT git_revoke(void *self, uint32_t cookie)
{
    (void)self;
    if (cookie == 0 || cookie > MAX_ENTRIES || entries[cookie - 1] == 0)
        return E_INVALIDARG;
    IUnknown *unk = entries[cookie - 1];
    entries[cookie - 1] = 0;
    unk->vtbl->Release(unk);
    return S_OK;
}

static HRESULT git_get(void *self, uint32_t cookie, const GUID *riid, void **ppv)
{
    (void)self;
    if (cookie == 0 || cookie > MAX_ENTRIES || entries[cookie - 1] == 0)
        return E_INVALIDARG;
    return entries[cookie - 1]->vtbl->QueryInterface(entries[cookie - 1], riid, ppv);
}

static GitVtbl git_vtbl = { git_query, git_addref, git_release, git_register, git_revoke, git_get };
static struct { GitVtbl *vtbl; } git = { &git_vtbl };

HRESULT CoCreateInstance(const GUID *rclsid, void *outer, uint32_t context, const GUID *riid, void **ppv)
{
    (void)outer; (void)context;
    if (memcmp(rclsid, &CLSID_StdGlobalInterfaceTable, sizeof(GUID)) != 0)
        return dshow_create(rclsid, riid, ppv);
    return git_query(&git, riid, ppv);
}

HRESULT CoInitializeEx(void *reserved, uint32_t coinit) { (void)reserved; (void)coinit; return S_OK; }

void CoUninitialize(void) { }
