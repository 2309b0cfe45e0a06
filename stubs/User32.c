/* Stand-in für die Windows-API User32 außerhalb von Windows: nur GetKeyState, die das Programm
   aufruft. Liest den wirklichen Zustand der Taste auf dem X-Display (XQueryKeymap): negativ, wenn
   gedrückt, 0 wenn nicht oder ohne Display. Gebaut als libUser32.so neben der exe. */
#include <X11/Xlib.h>
#include <X11/keysym.h>

static int down(Display *dpy, const char *keys, KeySym sym)
{
	KeyCode code = XKeysymToKeycode(dpy, sym);
	return code && (keys[code / 8] & (1 << (code % 8)));
}

short GetKeyState(int vKey)
{
	char keys[32];
	int pressed = 0;
	Display *dpy = XOpenDisplay(NULL);
	if (!dpy) return 0;
	XQueryKeymap(dpy, keys);
	if (vKey == 0x11)		/* Keys.ControlKey: eine der beiden Strg-Tasten */
		pressed = down(dpy, keys, XK_Control_L) || down(dpy, keys, XK_Control_R);
	else if (vKey == 0xA0)	/* Keys.LShiftKey: die linke Umschalttaste */
		pressed = down(dpy, keys, XK_Shift_L);
	XCloseDisplay(dpy);
	return pressed ? (short)0x8000 : 0;
}
