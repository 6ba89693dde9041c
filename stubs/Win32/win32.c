/*
 * Stand-in for the two Windows calls that GVChartControl makes, for Mono on X11:
 * user32 SetParent, which embeds a child-style chart in its host's window, and
 * kernel32 SetEvent, which wakes a host that waits for chart events.
 * GVChartControl.dll.config maps both DLL names to this library off Windows.
 */
#include <stdint.h>
#include <unistd.h>
#include <X11/Xlib.h>

static Display *display;

/* Under Mono a form's handle is an X client window inside the form's outer window: that outer
 * window (the handle's X parent) is moved into the new parent at 0,0. Returns its old parent. */
void *SetParent(void *child, void *parent)
{
	Window root, outer, previous, *children;
	unsigned int count;

	if (!display && !(display = XOpenDisplay(NULL)))
		return 0;
	if (!XQueryTree(display, (Window)child, &root, &outer, &children, &count))
		return 0;
	if (children)
		XFree(children);
	if (!XQueryTree(display, outer, &root, &previous, &children, &count))
		return 0;
	if (children)
		XFree(children);
	XReparentWindow(display, outer, (Window)parent, 0, 0);
	XSync(display, False);
	return (void *)previous;
}

/* The handle is a Linux eventfd descriptor: its count goes up by one. Nonzero on success. */
int SetEvent(void *handle)
{
	uint64_t one = 1;

	return write((int)(intptr_t)handle, &one, sizeof one) == sizeof one;
}
