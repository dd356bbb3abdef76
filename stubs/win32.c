/*
 * Stand-in for the parts of Windows' user32 and gdi32 that OCR_Capture calls, for Mono on X11.
 * OCR_Capture.exe.config maps user32.dll and gdi32.dll here (dllmap).
 * X11 gives no global hotkeys: RegisterHotKey succeeds and does nothing else.
 * GetDeviceCaps answers HORZRES and DESKTOPHORZRES with the X display's real width.
 */
#include <X11/Xlib.h>

#define HORZRES 8
#define DESKTOPHORZRES 118

int RegisterHotKey(void *hWnd, int id, int fsModifiers, int vk)
{
    return 1;
}

int UnregisterHotKey(void *hWnd, int id)
{
    return 1;
}

int GetDeviceCaps(void *hdc, int nIndex)
{
    Display *display;
    int width;

    if (nIndex != HORZRES && nIndex != DESKTOPHORZRES)
        return 0;
    display = XOpenDisplay(NULL);
    if (display == NULL)
        return 0;
    width = DisplayWidth(display, DefaultScreen(display));
    XCloseDisplay(display);
    return width;
}
