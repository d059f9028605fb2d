/*
 * Stand-in for user32.dll's FindWindow and ShowWindow, for Mono on Linux (Mono has no user32).
 * Used by 029_Alnotor's synchronizer (Alnotor.ZalvaVik.Synchronizer.exe, MainForm.Main: only one copy runs, found by its
 * window title) through <dllmap dll="user32.dll" target="libuser32.so"/> in Alnotor.ZalvaVik.Synchronizer.exe.config.
 * Windows are those of the X server in $DISPLAY (Mono's WinForms draws there): FindWindow looks for a window whose
 * title (_NET_WM_NAME, else WM_NAME) is lpWindowName (the class name is not looked at) and returns its X window id, 0
 * when there is none or no display; ShowWindow maps and raises it. libX11 is loaded when first needed.
 */
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>

typedef unsigned long XID;
typedef void Display;

static struct {
	void *lib;
	Display *(*OpenDisplay)(const char *);
	int (*CloseDisplay)(Display *);
	XID (*DefaultRootWindow)(Display *);
	int (*QueryTree)(Display *, XID, XID *, XID *, XID **, unsigned int *);
	int (*Free)(void *);
	int (*FetchName)(Display *, XID, char **);
	XID (*InternAtom)(Display *, const char *, int);
	int (*GetWindowProperty)(Display *, XID, XID, long, long, int, XID, XID *, int *, unsigned long *, unsigned long *, unsigned char **);
	int (*MapRaised)(Display *, XID);
	int (*Flush)(Display *);
} x;

static int load_x11(void)
{
	if (x.lib) return 1;
	void *lib = dlopen("libX11.so.6", RTLD_NOW);
	if (!lib) return 0;
	x.OpenDisplay = dlsym(lib, "XOpenDisplay");
	x.CloseDisplay = dlsym(lib, "XCloseDisplay");
	x.DefaultRootWindow = dlsym(lib, "XDefaultRootWindow");
	x.QueryTree = dlsym(lib, "XQueryTree");
	x.Free = dlsym(lib, "XFree");
	x.FetchName = dlsym(lib, "XFetchName");
	x.InternAtom = dlsym(lib, "XInternAtom");
	x.GetWindowProperty = dlsym(lib, "XGetWindowProperty");
	x.MapRaised = dlsym(lib, "XMapRaised");
	x.Flush = dlsym(lib, "XFlush");
	x.lib = lib;
	return 1;
}

static int title_is(Display *d, XID w, const char *title)
{
	XID type;
	int format;
	unsigned long count, after;
	unsigned char *value = NULL;
	int same = 0;
	XID utf8 = x.InternAtom(d, "UTF8_STRING", 0);
	if (x.GetWindowProperty(d, w, x.InternAtom(d, "_NET_WM_NAME", 0), 0, 1024, 0, utf8, &type, &format, &count, &after, &value) == 0 && value) {
		same = strcmp((char *)value, title) == 0;
		x.Free(value);
		if (count > 0) return same;
	}
	char *name = NULL;
	if (x.FetchName(d, w, &name) && name) {
		same = strcmp(name, title) == 0;
		x.Free(name);
	}
	return same;
}

static XID find(Display *d, XID w, const char *title)
{
	if (title_is(d, w, title)) return w;
	XID root, parent, *children = NULL, found = 0;
	unsigned int n = 0;
	if (!x.QueryTree(d, w, &root, &parent, &children, &n)) return 0;
	for (unsigned int i = 0; i < n && !found; i++) found = find(d, children[i], title);
	if (children) x.Free(children);
	return found;
}

int FindWindow(const char *lpClassName, const char *lpWindowName)
{
	(void)lpClassName;
	if (!lpWindowName || !load_x11()) return 0;
	Display *d = x.OpenDisplay(NULL);
	if (!d) return 0;
	XID w = find(d, x.DefaultRootWindow(d), lpWindowName);
	x.CloseDisplay(d);
	return (int)w;
}

int ShowWindow(int hWnd, int nCmdShow)
{
	(void)nCmdShow;
	if (!hWnd || !load_x11()) return 0;
	Display *d = x.OpenDisplay(NULL);
	if (!d) return 0;
	x.MapRaised(d, (XID)(unsigned int)hWnd);
	x.Flush(d);
	x.CloseDisplay(d);
	return 1;
}
