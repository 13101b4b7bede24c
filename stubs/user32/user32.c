/* Stand-in of the Windows desktop's user32.dll, for WallpaperManager: a small table of windows
   (the desktop's Progman and the game's own window), and the calls that restyle, re-parent and
   size a window, each printing what it did. Built by dotnet build (src/Assembly-CSharp.csproj). */
#include <stdio.h>
#include <string.h>
#include <stdint.h>

typedef struct { const char *cls; intptr_t parent; unsigned style; int x, y, cx, cy; } Window;

static Window windows[8] = { { "Progman" }, { "UnityWndClass" } };
static int count = 2;

/* Handles are table positions counted from 1; 0 is no window. */
static intptr_t Next(intptr_t parent, intptr_t after, const char *cls)
{
    for (intptr_t h = after + 1; h <= count; h++)
        if (windows[h - 1].parent == parent && (!cls || strcmp(windows[h - 1].cls, cls) == 0))
            return h;
    return 0;
}

intptr_t FindWindow(const char *cls, const char *title) { return Next(0, 0, cls); }

intptr_t FindWindowEx(intptr_t parent, intptr_t after, const char *cls, const char *title) { return Next(parent, after, cls); }

/* 0x052C sent to Progman makes a WorkerW beside it, as Windows does, once. */
int SendMessageTimeout(intptr_t hwnd, unsigned msg, intptr_t w, intptr_t l, unsigned flags, unsigned timeout, intptr_t *result)
{
    *result = 0;
    if (hwnd == 1 && msg == 0x052C && !Next(0, 0, "WorkerW"))
    {
        windows[count++] = (Window){ "WorkerW" };
        printf("user32: Progman made WorkerW %d\n", count);
        fflush(stdout);
    }
    return hwnd >= 1 && hwnd <= count;
}

intptr_t GetActiveWindow(void) { return 2; }

intptr_t GetParent(intptr_t hwnd) { return windows[hwnd - 1].parent; }

int SetWindowLong(intptr_t hwnd, int index, unsigned value)
{
    unsigned old = windows[hwnd - 1].style;
    windows[hwnd - 1].style = value;
    printf("user32: window %d (%s) style 0x%08X%s%s\n", (int)hwnd, windows[hwnd - 1].cls, value,
           value & 0x40000000 ? " child" : "", value & 0x10000000 ? " visible" : "");
    fflush(stdout);
    return (int)old;
}

intptr_t SetParent(intptr_t child, intptr_t parent)
{
    intptr_t old = windows[child - 1].parent;
    windows[child - 1].parent = parent;
    printf("user32: window %d (%s) parent %d (%s)\n", (int)child, windows[child - 1].cls, (int)parent, parent ? windows[parent - 1].cls : "desktop");
    fflush(stdout);
    return old;
}

int SetWindowPos(intptr_t hwnd, intptr_t after, int x, int y, int cx, int cy, unsigned flags)
{
    Window *w = &windows[hwnd - 1];
    w->x = x; w->y = y; w->cx = cx; w->cy = cy;
    printf("user32: window %d (%s) at %d,%d size %dx%d\n", (int)hwnd, w->cls, x, y, cx, cy);
    fflush(stdout);
    return 1;
}
