/*
 * Stand-in for the Reader Mode agent where the OS is not Windows, built as a native program named
 * ReaderMode.exe. It opens its settings dialog as an X window of class "#32770" captioned
 * "Advanced Settings", logs to ReaderMode.log in its working folder, and runs until it is killed.
 */
#include <stdio.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

/* The ClientMessage type that the user32 stand-in's PostMessage sends. */
#define POSTED_MESSAGE_ATOM "USER32_POSTED_MESSAGE"
#define WM_READERMODE_OFF 0x0469

static void write_log(const char *line)
{
    FILE *log = fopen("ReaderMode.log", "a");
    if (log != NULL)
    {
        fprintf(log, "%s\n", line);
        fclose(log);
    }
}

int main(void)
{
    Display *display = XOpenDisplay(NULL);
    Window dialog;
    Atom postedMessage;
    XClassHint hint = { "ReaderMode", "#32770" };
    XEvent event;
    if (display == NULL)
    {
        fprintf(stderr, "ReaderMode: cannot open display\n");
        return 1;
    }
    dialog = XCreateSimpleWindow(display, DefaultRootWindow(display), 0, 0, 320, 200, 0, 0, 0);
    XStoreName(display, dialog, "Advanced Settings");
    XSetClassHint(display, dialog, &hint);
    postedMessage = XInternAtom(display, POSTED_MESSAGE_ATOM, False);
    XSync(display, False);
    write_log("reader mode on");
    for (;;)
    {
        XNextEvent(display, &event);
        if (event.type == ClientMessage && event.xclient.message_type == postedMessage
            && event.xclient.data.l[0] == WM_READERMODE_OFF)
        {
            write_log("reader mode off");
        }
    }
}
