/* Stand-in of the Windows desktop's user32.dll, for WallpaperManager: a small table of windows
   (the desktop's Progman with the shell view SHELLDLL_DefView inside it, and the game's own
   window) in z-order, and the calls that restyle, re-parent and size a window, each printing what
   it did. Built by dotnet build (src/Assembly-CSharp.csproj). */
#include <stdio.h>
#include <string.h>
#include <stdint.h>

typedef struct { const char *cls; intptr_t parent; unsigned style; int x, y, cx, cy; } Window;

static Window windows[8] = { { "Progman" }, { "UnityWndClass" }, { "SHELLDLL_DefView", 1 } };
static int count = 3;
/* The handles in z-order, top first: the game's window above the desktop. */
static intptr_t order[8] = { 2, 1, 3 };

/* Handles are table positions counted from 1; 0 is no window. */
static intptr_t Next(intptr_t parent, intptr_t after, const char *cls)
{
    int i = 0;
    while (after && i < count && order[i++] != after)
        ;
    for (; i < count; i++)
        if (windows[order[i] - 1].parent == parent && (!cls || strcmp(windows[order[i] - 1].cls, cls) == 0))
            return order[i];
    return 0;
}

intptr_t FindWindow(const char *cls, const char *title) { return Next(0, 0, cls); }

intptr_t FindWindowEx(intptr_t parent, intptr_t after, const char *cls, const char *title) { return Next(parent, after, cls); }

/* 0x052C sent to Progman, once, moves the shell view into a new WorkerW and makes an empty WorkerW
   behind it, both just above Progman in z-order, as Windows does. */
int SendMessageTimeout(intptr_t hwnd, unsigned msg, intptr_t w, intptr_t l, unsigned flags, unsigned timeout, intptr_t *result)
{
    *result = 0;
    if (hwnd == 1 && msg == 0x052C && !Next(0, 0, "WorkerW"))
    {
        int progman = 0;
        while (order[progman] != 1)
            progman++;
        memmove(order + progman + 2, order + progman, (count - progman) * sizeof *order);
        windows[count] = (Window){ "WorkerW" };
        windows[count + 1] = (Window){ "WorkerW" };
        order[progman] = count + 1;
        order[progman + 1] = count + 2;
        windows[2].parent = count + 1;
        count += 2;
        printf("user32: Progman moved SHELLDLL_DefView into WorkerW %d and made WorkerW %d\n", count - 1, count);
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
