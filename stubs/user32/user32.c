/*
 * Stand-in for user32.dll's FindWindow and PostMessage where the OS is not Windows, built with
 * libX11 into libuser32.so beside ReaderModeOff.exe. It works on the X display that DISPLAY
 * names: a window handle is an X window id, and a posted message is an X ClientMessage.
 */
#include <stdint.h>
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

/* The ClientMessage type that carries a posted message; the agent stand-in reads the same atom. */
#define POSTED_MESSAGE_ATOM "USER32_POSTED_MESSAGE"

static int x_error;

static int on_x_error(Display *display, XErrorEvent *error)
{
    x_error = 1;
    return 0;
}

static int is_match(Display *display, Window window, const char *className, const char *caption)
{
    char *name = NULL;
    XClassHint hint = { NULL, NULL };
    int match = 0;
    if (XFetchName(display, window, &name) && name != NULL && strcmp(name, caption) == 0)
    {
        match = className == NULL
            || (XGetClassHint(display, window, &hint) && hint.res_class != NULL && strcmp(hint.res_class, className) == 0);
    }
    if (name != NULL)
    {
        XFree(name);
    }
    if (hint.res_name != NULL)
    {
        XFree(hint.res_name);
    }
    if (hint.res_class != NULL)
    {
        XFree(hint.res_class);
    }
    return match;
}

static Window find_in_tree(Display *display, Window window, const char *className, const char *caption)
{
    Window root, parent, *children = NULL, found = 0;
    unsigned int count = 0, i;
    if (is_match(display, window, className, caption))
    {
        return window;
    }
    if (XQueryTree(display, window, &root, &parent, &children, &count))
    {
        for (i = 0; i < count && found == 0; i++)
        {
            found = find_in_tree(display, children[i], className, caption);
        }
        if (children != NULL)
        {
            XFree(children);
        }
    }
    return found;
}

intptr_t FindWindow(const char *strClassName, const char *strWindowName)
{
    Display *display = XOpenDisplay(NULL);
    Window found = 0;
    if (display == NULL)
    {
        return 0;
    }
    XSetErrorHandler(on_x_error);
    if (strWindowName != NULL)
    {
        found = find_in_tree(display, DefaultRootWindow(display), strClassName, strWindowName);
    }
    XCloseDisplay(display);
    return (intptr_t)found;
}

int PostMessage(int hWnd, unsigned int Msg, int wParam, int lParam)
{
    Display *display = XOpenDisplay(NULL);
    XEvent event;
    Status sent;
    if (display == NULL)
    {
        return 0;
    }
    XSetErrorHandler(on_x_error);
    x_error = 0;
    memset(&event, 0, sizeof(event));
    event.xclient.type = ClientMessage;
    event.xclient.window = (Window)hWnd;
    event.xclient.message_type = XInternAtom(display, POSTED_MESSAGE_ATOM, False);
    event.xclient.format = 32;
    event.xclient.data.l[0] = Msg;
    event.xclient.data.l[1] = wParam;
    event.xclient.data.l[2] = lParam;
    sent = XSendEvent(display, (Window)hWnd, False, NoEventMask, &event);
    XSync(display, False);
    XCloseDisplay(display);
    return sent != 0 && !x_error;
}
