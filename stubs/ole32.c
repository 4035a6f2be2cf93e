/*
 * Stand-in for the Windows shell, for running AppVisibilityNotifyLib off Windows (Mono).
 * Not a port of the shell: it serves the one COM class the library creates, the shell's
 * app-visibility service (CLSID 7E5FE3D9-985F-4908-91F9-EE19F9FD1514, IAppVisibility),
 * through CoCreateInstance, as Mono's COM interop asks ole32 for it. The service keeps
 * whether the Start screen shows and whether an app shows on the monitor, and calls every
 * advised IAppVisibilityEvents sink when either changes. A caller plays the shell's part
 * with AppVisibilityStub_SetLauncherVisible and AppVisibilityStub_SetAppVisible.
 * Built with gcc into libole32.so; Mono finds it through LD_LIBRARY_PATH.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t HRESULT;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;

#define S_OK 0
#define E_POINTER ((HRESULT)0x80004003)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define CONNECT_E_NOCONNECTION ((HRESULT)0x80040200)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)
#define MAV_NO_APP_VISIBLE 1
#define MAV_APP_VISIBLE 2
#define PRIMARY_MONITOR ((void *)1)

static const GUID CLSID_AppVisibility = {0x7E5FE3D9, 0x985F, 0x4908, {0x91, 0xF9, 0xEE, 0x19, 0xF9, 0xFD, 0x15, 0x14}};
static const GUID IID_IUnknown = {0x00000000, 0x0000, 0x0000, {0xC0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46}};
static const GUID IID_IAppVisibility = {0x2246EA2D, 0xCAEA, 0x4444, {0xA3, 0xC4, 0x6D, 0xE8, 0x27, 0xE4, 0x43, 0x13}};

/* IAppVisibilityEvents, as the advised sink's vtable lays it out. */
typedef struct Sink Sink;
typedef struct {
    HRESULT (*QueryInterface)(Sink *self, const GUID *iid, void **out);
    uint32_t (*AddRef)(Sink *self);
    uint32_t (*Release)(Sink *self);
    HRESULT (*AppVisibilityOnMonitorChanged)(Sink *self, void *monitor, int32_t previous, int32_t current);
    HRESULT (*LauncherVisibilityChange)(Sink *self, int32_t visible);
} SinkVtbl;
struct Sink { SinkVtbl *vtbl; };

typedef struct Service Service;
typedef struct {
    HRESULT (*QueryInterface)(Service *self, const GUID *iid, void **out);
    uint32_t (*AddRef)(Service *self);
    uint32_t (*Release)(Service *self);
    HRESULT (*GetAppVisibilityOnMonitor)(Service *self, void *monitor, int32_t *mode);
    HRESULT (*IsLauncherVisible)(Service *self, int32_t *visible);
    HRESULT (*Advise)(Service *self, Sink *sink, uint32_t *cookie);
    HRESULT (*Unadvise)(Service *self, uint32_t cookie);
} ServiceVtbl;
struct Service { ServiceVtbl *vtbl; uint32_t refs; };

/* The shell's state; a sink's cookie is its slot + 1. */
static int32_t launcher_visible;
static int32_t app_visible;
static Sink **sinks;
static uint32_t sink_slots;

static HRESULT QueryInterface(Service *self, const GUID *iid, void **out)
{
    if (!out) return E_POINTER;
    if (memcmp(iid, &IID_IUnknown, sizeof(GUID)) && memcmp(iid, &IID_IAppVisibility, sizeof(GUID))) {
        *out = NULL;
        return E_NOINTERFACE;
    }
    self->vtbl->AddRef(self);
    *out = self;
    return S_OK;
}

static uint32_t AddRef(Service *self) { return ++self->refs; }

/* One service serves every caller, as the shell's does; it outlives its references. */
static uint32_t Release(Service *self) { return self->refs ? --self->refs : 0; }

static HRESULT GetAppVisibilityOnMonitor(Service *self, void *monitor, int32_t *mode)
{
    if (!mode) return E_POINTER;
    *mode = app_visible ? MAV_APP_VISIBLE : MAV_NO_APP_VISIBLE;
    return S_OK;
}

static HRESULT IsLauncherVisible(Service *self, int32_t *visible)
{
    if (!visible) return E_POINTER;
    *visible = launcher_visible;
    return S_OK;
}

static HRESULT Advise(Service *self, Sink *sink, uint32_t *cookie)
{
    uint32_t i;
    if (!sink || !cookie) return E_POINTER;
    for (i = 0; i < sink_slots && sinks[i]; i++) {}
    if (i == sink_slots) {
        Sink **grown = realloc(sinks, (sink_slots + 16) * sizeof(Sink *));
        if (!grown) return (HRESULT)0x8007000E;
        memset(grown + sink_slots, 0, 16 * sizeof(Sink *));
        sinks = grown;
        sink_slots += 16;
    }
    sink->vtbl->AddRef(sink);
    sinks[i] = sink;
    *cookie = i + 1;
    return S_OK;
}

static HRESULT Unadvise(Service *self, uint32_t cookie)
{
    Sink *sink;
    if (cookie == 0 || cookie > sink_slots || !sinks[cookie - 1]) return CONNECT_E_NOCONNECTION;
    sink = sinks[cookie - 1];
    sinks[cookie - 1] = NULL;
    sink->vtbl->Release(sink);
    return S_OK;
}

static ServiceVtbl service_vtbl = {QueryInterface, AddRef, Release, GetAppVisibilityOnMonitor, IsLauncherVisible, Advise, Unadvise};
static Service service = {&service_vtbl, 0};

HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t context, const GUID *iid, void **out)
{
    if (!out) return E_POINTER;
    *out = NULL;
    if (memcmp(clsid, &CLSID_AppVisibility, sizeof(GUID))) return REGDB_E_CLASSNOTREG;
    return QueryInterface(&service, iid, out);
}

/* The shell's part: the Start screen is shown (non-zero) or hidden. */
void AppVisibilityStub_SetLauncherVisible(int32_t visible)
{
    uint32_t i;
    visible = visible != 0;
    if (visible == launcher_visible) return;
    launcher_visible = visible;
    for (i = 0; i < sink_slots; i++)
        if (sinks[i]) sinks[i]->vtbl->LauncherVisibilityChange(sinks[i], visible);
}

/* The shell's part: an app is shown (non-zero) or hidden on the primary monitor. */
void AppVisibilityStub_SetAppVisible(int32_t visible)
{
    uint32_t i;
    int32_t previous = app_visible ? MAV_APP_VISIBLE : MAV_NO_APP_VISIBLE;
    visible = visible != 0;
    if (visible == app_visible) return;
    app_visible = visible;
    for (i = 0; i < sink_slots; i++)
        if (sinks[i]) sinks[i]->vtbl->AppVisibilityOnMonitorChanged(sinks[i], PRIMARY_MONITOR, previous, visible ? MAV_APP_VISIBLE : MAV_NO_APP_VISIBLE);
}
