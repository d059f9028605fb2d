/*
 * Stand-in for the DirectShow capture graph of the Windows CE camera terminals (123's DS5Camera; 132's IxvenorV5Camera
 * creates the same classes), built into the ole32.dll stand-in (libole32.so), whose CoCreateInstance hands its classes
 * out: the filter graph (IGraphBuilder, IMediaControl, IMediaEventEx), the capture graph builder
 * (ICaptureGraphBuilder2), the camera's capture filter (IBaseFilter, IAMVideoControl, IPersistPropertyBag) with its
 * "Capture", "Still" and "Preview" output pins (IPin, IAMStreamConfig; RGB565 in a VIDEOINFOHEADER, 320x240 and 640x480
 * on the capture and preview pins, 640x480 and 800x600 on the still pin), the video renderer (IBaseFilter, IVideoWindow) and the sample
 * grabber of SampleGrabberFilter.dll (IBaseFilter, ISampleGrabber). RenderStream connects the source's pin of the
 * category to the renderer; IAMVideoControl.SetMode(still pin, trigger) hands the connected grabber's callback one still
 * frame in the pin's format, bottom-up RGB565: what the lens sees is the 24- or 32-bit BMP file named by
 * $DIRECTSHOW_SCENE, else grey. The vtable slots follow the interfaces as DirectShowNETCF declares them (a dual
 * interface's after IDispatch's four); the slots no job calls answer E_NOTIMPL. Objects live as long as the process.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t HRESULT;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef struct {
    GUID majortype, subtype;
    int32_t bFixedSizeSamples, bTemporalCompression;
    uint32_t lSampleSize;
    GUID formattype;
    void *pUnk;
    uint32_t cbFormat;
    void *pbFormat;
} AM_MEDIA_TYPE;
typedef struct {
    int32_t rcSource[4], rcTarget[4];
    uint32_t dwBitRate, dwBitErrorRate;
    int64_t AvgTimePerFrame;
    int32_t biSize, biWidth, biHeight;
    int16_t biPlanes, biBitCount;
    int32_t biCompression, biSizeImage, biXPelsPerMeter, biYPelsPerMeter, biClrUsed, biClrImportant;
} VIDEOINFOHEADER;

#define S_OK 0
#define S_FALSE 1
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_ABORT ((HRESULT)0x80004004)
#define E_FAIL ((HRESULT)0x80004005)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)
#define VIDEO_CONTROL_TRIGGER 0x0008

#define DSGUID(n) {n, 0x0ad4, 0x11ce, {0xb0, 0x3a, 0x00, 0x20, 0xaf, 0x0b, 0xa7, 0x70}}
static const GUID IID_IUnknown = {0, 0, 0, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID CLSID_FilterGraph = {0xE436EBB3, 0x524F, 0x11CE, {0x9F, 0x53, 0x00, 0x20, 0xAF, 0x0B, 0xA7, 0x70}};
static const GUID CLSID_CaptureGraphBuilder = {0xBF87B6E1, 0x8C27, 0x11d0, {0xB3, 0xF0, 0x00, 0xAA, 0x00, 0x37, 0x61, 0xC5}};
static const GUID CLSID_VideoCapture = {0xF80B6E95, 0xB55A, 0x4619, {0xAE, 0xC4, 0xA1, 0x0E, 0xAE, 0xDE, 0x98, 0x0C}};
static const GUID CLSID_VideoRenderer = {0x70E102B0, 0x5556, 0x11CE, {0x97, 0xC0, 0x00, 0xAA, 0x00, 0x55, 0x59, 0x5A}};
static const GUID CLSID_SampleGrabber = {0x9e9a6c25, 0x7d1b, 0x4b6c, {0x9f, 0x2d, 0x3c, 0x0a, 0x8a, 0x5f, 0x1e, 0x02}};
static const GUID IID_ISampleGrabber = {0x9e9a6c25, 0x7d1b, 0x4b6c, {0x9f, 0x2d, 0x3c, 0x0a, 0x8a, 0x5f, 0x1e, 0x01}};
static const GUID IID_IGraphBuilder = DSGUID(0x56a868a9);
static const GUID IID_IFilterGraph2 = {0x36b73882, 0xc2c8, 0x11cf, {0x8b, 0x46, 0x00, 0x80, 0x5f, 0x6c, 0xef, 0x60}};
static const GUID IID_IMediaControl = DSGUID(0x56a868b1);
static const GUID IID_IMediaEventEx = DSGUID(0x56a868c0);
static const GUID IID_IVideoWindow = DSGUID(0x56a868b4);
static const GUID IID_IBaseFilter = DSGUID(0x56a86895);
static const GUID IID_IPin = DSGUID(0x56a86891);
static const GUID IID_IEnumPins = DSGUID(0x56a86892);
static const GUID IID_IEnumFilters = DSGUID(0x56a86893);
static const GUID IID_IEnumMediaTypes = {0x89c31040, 0x846b, 0x11ce, {0x97, 0xd3, 0x00, 0xaa, 0x00, 0x55, 0x59, 0x5a}};
static const GUID IID_ICaptureGraphBuilder2 = {0x93E5A4E0, 0x2D50, 0x11d2, {0xAB, 0xFA, 0x00, 0xA0, 0xC9, 0xC6, 0xE3, 0x8D}};
static const GUID IID_IAMStreamConfig = {0xC6E13340, 0x30AC, 0x11D0, {0xA1, 0x8C, 0x00, 0xA0, 0xC9, 0x11, 0x89, 0x56}};
static const GUID IID_IAMVideoControl = {0x6A2E0670, 0x28E4, 0x11D0, {0xA1, 0x8C, 0x00, 0xA0, 0xC9, 0x11, 0x89, 0x56}};
static const GUID IID_IPersistPropertyBag = {0x37D84F60, 0x42CB, 0x11CE, {0x81, 0x35, 0x00, 0xAA, 0x00, 0x4B, 0xB8, 0x51}};
static const GUID PIN_CATEGORY_CAPTURE = {0xfb6c4281, 0x0353, 0x11d1, {0x90, 0x5f, 0x00, 0x00, 0xc0, 0xcc, 0x16, 0xba}};
static const GUID PIN_CATEGORY_PREVIEW = {0xfb6c4282, 0x0353, 0x11d1, {0x90, 0x5f, 0x00, 0x00, 0xc0, 0xcc, 0x16, 0xba}};
static const GUID PIN_CATEGORY_STILL = {0xfb6c428a, 0x0353, 0x11d1, {0x90, 0x5f, 0x00, 0x00, 0xc0, 0xcc, 0x16, 0xba}};
static const GUID MEDIATYPE_Video = {0x73646976, 0x0000, 0x0010, {0x80, 0x00, 0x00, 0xAA, 0x00, 0x38, 0x9B, 0x71}};
static const GUID MEDIASUBTYPE_RGB565 = {0xe436eb7b, 0x524f, 0x11ce, {0x9f, 0x53, 0x00, 0x20, 0xaf, 0x0b, 0xa7, 0x70}};
static const GUID FORMAT_VideoInfo = {0x05589f80, 0xc356, 0x11ce, {0xbf, 0x01, 0x00, 0xaa, 0x00, 0x55, 0x59, 0x5a}};

/* An object and its interfaces: each interface pointer leads to its vtable and back to the object. */
typedef struct obj obj;
typedef struct { void **vtbl; obj *o; } iface;
struct obj {
    iface ifs[3];
    const GUID *iids[3][2];
    obj *items[8];              /* graph: its filters; capture filter: its pins */
    int count, pos;             /* the items; an enumerator's place */
    obj *of;                    /* an enumerator's source; a pin's filter */
    const GUID *category;       /* pin */
    const char *id;
    int sizes[2][2], width, height;
    obj *peer;                  /* the filter a pin is rendered to */
    void (*callback)(void *buffer, int length); /* grabber */
};

static int same(const GUID *a, const GUID *b) { return memcmp(a, b, sizeof(GUID)) == 0; }

static HRESULT notimpl(void) { return E_NOTIMPL; }
static HRESULT ok(void) { return S_OK; }
static uint32_t one(void) { return 1; }

static HRESULT qi(iface *self, const GUID *riid, void **ppv)
{
    obj *o = self->o;
    if (same(riid, &IID_IUnknown)) {
        *ppv = &o->ifs[0];
        return S_OK;
    }
    for (int i = 0; i < 3; i++)
        for (int j = 0; j < 2; j++)
            if (o->iids[i][j] && same(riid, o->iids[i][j])) {
                *ppv = &o->ifs[i];
                return S_OK;
            }
    *ppv = 0;
    return E_NOINTERFACE;
}

static void **vtable(void **vt, int n)
{
    for (int i = 3; i < n; i++)
        vt[i] = (void *)notimpl;
    vt[0] = (void *)qi;
    vt[1] = (void *)one;
    vt[2] = (void *)one;
    return vt;
}

static obj *make(void **vt0, const GUID *a0, const GUID *b0, void **vt1, const GUID *a1, void **vt2, const GUID *a2)
{
    obj *o = calloc(1, sizeof(obj));
    o->ifs[0].vtbl = vt0; o->iids[0][0] = a0; o->iids[0][1] = b0;
    o->ifs[1].vtbl = vt1; o->iids[1][0] = a1;
    o->ifs[2].vtbl = vt2; o->iids[2][0] = a2;
    for (int i = 0; i < 3; i++)
        o->ifs[i].o = o;
    return o;
}

/* Enumerators of pins and filters (IEnumPins, IEnumFilters: Next, Skip, Reset) and of a pin's media types. */
static HRESULT enum_next(iface *self, int n, void **pp, int *fetched)
{
    obj *e = self->o;
    (void)n;
    if (e->pos >= e->of->count) {
        *pp = 0;
        if (fetched) *fetched = 0;
        return S_FALSE;
    }
    *pp = &e->of->items[e->pos++]->ifs[0];
    if (fetched) *fetched = 1;
    return S_OK;
}
static HRESULT enum_reset(iface *self) { self->o->pos = 0; return S_OK; }

static AM_MEDIA_TYPE *media_type(int width, int height)
{
    AM_MEDIA_TYPE *mt = calloc(1, sizeof(AM_MEDIA_TYPE));
    VIDEOINFOHEADER *vih = calloc(1, sizeof(VIDEOINFOHEADER));
    mt->majortype = MEDIATYPE_Video;
    mt->subtype = MEDIASUBTYPE_RGB565;
    mt->bFixedSizeSamples = 1;
    mt->lSampleSize = (uint32_t)(width * height * 2);
    mt->formattype = FORMAT_VideoInfo;
    mt->cbFormat = sizeof(VIDEOINFOHEADER);
    mt->pbFormat = vih;
    vih->biSize = 40;
    vih->biWidth = width;
    vih->biHeight = height;
    vih->biPlanes = 1;
    vih->biBitCount = 16;
    vih->biSizeImage = width * height * 2;
    return mt;
}

static HRESULT types_next(iface *self, int n, AM_MEDIA_TYPE **pp, int *fetched)
{
    obj *e = self->o;
    (void)n;
    if (e->pos >= 2) {
        *pp = 0;
        if (fetched) *fetched = 0;
        return S_FALSE;
    }
    *pp = media_type(e->of->sizes[e->pos][0], e->of->sizes[e->pos][1]);
    e->pos++;
    if (fetched) *fetched = 1;
    return S_OK;
}

static void *enum_vt[7], *types_vt[7];

static obj *enumerator(obj *of, void **vt, const GUID *iid)
{
    obj *e = make(vt, iid, 0, 0, 0, 0, 0);
    e->of = of;
    return e;
}

/* The filter graph. */
static HRESULT graph_add(iface *self, iface *filter, const uint16_t *name)
{
    obj *g = self->o;
    (void)name;
    if (g->count == 8) return E_FAIL;
    g->items[g->count++] = filter->o;
    return S_OK;
}
static HRESULT graph_remove(iface *self, iface *filter)
{
    obj *g = self->o;
    for (int i = 0; i < g->count; i++)
        if (g->items[i] == filter->o) {
            memmove(&g->items[i], &g->items[i + 1], (size_t)(g->count - i - 1) * sizeof(obj *));
            g->count--;
            return S_OK;
        }
    return E_FAIL;
}
static HRESULT graph_enum(iface *self, void **pp)
{
    *pp = &enumerator(self->o, enum_vt, &IID_IEnumFilters)->ifs[0];
    return S_OK;
}
/* IMediaEventEx.GetEvent: the still frames raise no graph event, so the queue is always empty. */
static HRESULT graph_event(iface *self, int *code, int *p1, int *p2, int timeout)
{
    (void)self; (void)timeout;
    *code = *p1 = *p2 = 0;
    return E_ABORT;
}

/* The capture graph builder. */
static obj *pin_of(obj *filter, const GUID *category)
{
    for (int i = 0; i < filter->count; i++)
        if (same(filter->items[i]->category, category))
            return filter->items[i];
    return 0;
}
static HRESULT builder_render(iface *self, const GUID *category, const GUID *type, iface *source, iface *compressor, iface *renderer)
{
    obj *pin = pin_of(source->o, category);
    (void)self; (void)type; (void)compressor;
    if (!pin || !renderer) return E_FAIL;
    pin->peer = renderer->o;
    return S_OK;
}
static HRESULT builder_findpin(iface *self, iface *source, int dir, const GUID *category, const GUID *type, int unconnected, int num, void **pp)
{
    obj *pin = pin_of(source->o, category);
    (void)self; (void)dir; (void)type; (void)unconnected; (void)num;
    *pp = pin ? &pin->ifs[0] : 0;
    return pin ? S_OK : E_FAIL;
}

/* The capture filter and its pins. */
static HRESULT filter_enumpins(iface *self, void **pp)
{
    *pp = &enumerator(self->o, enum_vt, &IID_IEnumPins)->ifs[0];
    return S_OK;
}
static HRESULT pin_id(iface *self, uint16_t **id)
{
    const char *s = self->o->id;
    size_t n = strlen(s);
    *id = malloc((n + 1) * sizeof(uint16_t));
    for (size_t i = 0; i <= n; i++)
        (*id)[i] = (uint8_t)s[i];
    return S_OK;
}
static HRESULT pin_direction(iface *self, int *dir) { (void)self; *dir = 1; return S_OK; }
static HRESULT pin_types(iface *self, void **pp)
{
    *pp = &enumerator(self->o, types_vt, &IID_IEnumMediaTypes)->ifs[0];
    return S_OK;
}
static HRESULT pin_setformat(iface *self, const AM_MEDIA_TYPE *mt)
{
    const VIDEOINFOHEADER *vih = mt->pbFormat;
    if (!same(&mt->formattype, &FORMAT_VideoInfo)) return E_FAIL;
    self->o->width = vih->biWidth;
    self->o->height = vih->biHeight < 0 ? -vih->biHeight : vih->biHeight;
    return S_OK;
}
static HRESULT pin_getformat(iface *self, AM_MEDIA_TYPE **pmt)
{
    *pmt = media_type(self->o->width, self->o->height);
    return S_OK;
}

/* The scene's pixel (x, y from the top) scaled to a frame of width x height, as blue, green, red. */
static void scene_pixel(const uint8_t *bmp, long size, int x, int y, int width, int height, uint8_t bgr[3])
{
    int32_t offset, w, h;
    int16_t bpp;
    bgr[0] = bgr[1] = bgr[2] = 128;
    if (!bmp || size < 54 || bmp[0] != 'B' || bmp[1] != 'M') return;
    memcpy(&offset, bmp + 10, 4);
    memcpy(&w, bmp + 18, 4);
    memcpy(&h, bmp + 22, 4);
    memcpy(&bpp, bmp + 28, 2);
    if (bpp != 24 && bpp != 32) return;
    int rows = h < 0 ? -h : h, sx = x * w / width, sy = y * rows / height;
    long stride = ((long)w * bpp + 31) / 32 * 4, at = offset + (h > 0 ? rows - 1 - sy : sy) * stride + sx * (bpp / 8);
    if (at + 3 <= size) memcpy(bgr, bmp + at, 3);
}

static HRESULT capture_setmode(iface *self, iface *pin, uint32_t mode)
{
    obj *p = pin->o;
    (void)self;
    if (!(mode & VIDEO_CONTROL_TRIGGER) || !p->peer || !p->peer->callback) return S_OK;
    uint8_t *bmp = 0;
    long size = 0;
    const char *scene = getenv("DIRECTSHOW_SCENE");
    FILE *f = scene ? fopen(scene, "rb") : 0;
    if (f) {
        fseek(f, 0, SEEK_END);
        size = ftell(f);
        fseek(f, 0, SEEK_SET);
        bmp = malloc((size_t)size);
        if (fread(bmp, 1, (size_t)size, f) != (size_t)size) size = 0;
        fclose(f);
    }
    int w = p->width, h = p->height;
    uint8_t *frame = malloc((size_t)w * h * 2), bgr[3];
    for (int y = 0; y < h; y++)
        for (int x = 0; x < w; x++) {
            scene_pixel(bmp, size, x, h - 1 - y, w, h, bgr);
            uint16_t pixel = (uint16_t)(((bgr[2] >> 3) << 11) | ((bgr[1] >> 2) << 5) | (bgr[0] >> 3));
            frame[2 * (y * w + x)] = (uint8_t)pixel;
            frame[2 * (y * w + x) + 1] = (uint8_t)(pixel >> 8);
        }
    p->peer->callback(frame, w * h * 2);
    free(frame);
    free(bmp);
    return S_OK;
}

static HRESULT grabber_register(iface *self, void (*callback)(void *, int)) { self->o->callback = callback; return S_OK; }

static void *graph_vt[18], *control_vt[16], *event_vt[16], *builder_vt[12], *filter_vt[15], *capture_vt[9],
    *bag_vt[7], *pin_vt[17], *config_vt[7], *window_vt[46], *grabber_vt[4];

static obj *new_pin(obj *filter, const GUID *category, const char *id, int w0, int h0, int w1, int h1)
{
    obj *pin = make(pin_vt, &IID_IPin, 0, config_vt, &IID_IAMStreamConfig, 0, 0);
    pin->of = filter;
    pin->category = category;
    pin->id = id;
    pin->sizes[0][0] = w0; pin->sizes[0][1] = h0;
    pin->sizes[1][0] = w1; pin->sizes[1][1] = h1;
    pin->width = w0;
    pin->height = h0;
    filter->items[filter->count++] = pin;
    return pin;
}

static void init(void)
{
    if (graph_vt[0]) return;
    vtable(enum_vt, 7)[3] = (void *)enum_next;
    enum_vt[5] = (void *)enum_reset;
    vtable(types_vt, 7)[3] = (void *)types_next;
    types_vt[5] = (void *)enum_reset;
    vtable(graph_vt, 18)[3] = (void *)graph_add;
    graph_vt[4] = (void *)graph_remove;
    graph_vt[5] = (void *)graph_enum;
    graph_vt[15] = (void *)ok;                      /* SetLogFile */
    vtable(control_vt, 16)[7] = (void *)ok;         /* Run */
    control_vt[8] = control_vt[9] = control_vt[15] = (void *)ok; /* Pause, Stop, StopWhenReady */
    vtable(event_vt, 16)[8] = (void *)graph_event;
    event_vt[13] = event_vt[14] = (void *)ok;       /* SetNotifyWindow, SetNotifyFlags */
    vtable(builder_vt, 12)[3] = (void *)ok;         /* SetFiltergraph */
    builder_vt[7] = (void *)builder_render;
    builder_vt[11] = (void *)builder_findpin;
    vtable(filter_vt, 15)[10] = (void *)filter_enumpins;
    vtable(capture_vt, 9)[4] = (void *)capture_setmode;
    vtable(bag_vt, 7)[5] = (void *)ok;              /* Load: the camera is the one device here */
    vtable(pin_vt, 17)[9] = (void *)pin_direction;
    pin_vt[10] = (void *)pin_id;
    pin_vt[12] = (void *)pin_types;
    vtable(config_vt, 7)[3] = (void *)pin_setformat;
    config_vt[4] = (void *)pin_getformat;
    vtable(window_vt, 46)[9] = (void *)ok;          /* put_WindowStyle */
    window_vt[19] = window_vt[29] = (void *)ok;     /* put_Visible, put_Owner */
    vtable(grabber_vt, 4)[3] = (void *)grabber_register;
}

HRESULT dshow_create(const GUID *clsid, const GUID *riid, void **ppv)
{
    obj *o;
    init();
    if (same(clsid, &CLSID_FilterGraph))
        o = make(graph_vt, &IID_IGraphBuilder, &IID_IFilterGraph2, control_vt, &IID_IMediaControl, event_vt, &IID_IMediaEventEx);
    else if (same(clsid, &CLSID_CaptureGraphBuilder))
        o = make(builder_vt, &IID_ICaptureGraphBuilder2, 0, 0, 0, 0, 0);
    else if (same(clsid, &CLSID_VideoCapture)) {
        o = make(filter_vt, &IID_IBaseFilter, 0, capture_vt, &IID_IAMVideoControl, bag_vt, &IID_IPersistPropertyBag);
        new_pin(o, &PIN_CATEGORY_CAPTURE, "Capture", 320, 240, 640, 480);
        new_pin(o, &PIN_CATEGORY_STILL, "Still", 640, 480, 800, 600);
        new_pin(o, &PIN_CATEGORY_PREVIEW, "Preview", 320, 240, 640, 480);
    }
    else if (same(clsid, &CLSID_VideoRenderer))
        o = make(filter_vt, &IID_IBaseFilter, 0, window_vt, &IID_IVideoWindow, 0, 0);
    else if (same(clsid, &CLSID_SampleGrabber))
        o = make(filter_vt, &IID_IBaseFilter, 0, grabber_vt, &IID_ISampleGrabber, 0, 0);
    else {
        *ppv = 0;
        return REGDB_E_CLASSNOTREG;
    }
    return qi(&o->ifs[0], riid, ppv);
}
