/* Stand-in for the two calls Form1 imports from User32.dll, a Windows host's keyboard calls. It
 * presses the keys on the X display ($DISPLAY) through XTest. Built by run.sh into
 * libUser32.so, the name Mono's probing of "User32.dll" finds. Only the virtual-key codes Form1
 * sends: 0x10 Shift, 0xDB '[', 0xDD ']', '0'-'9' and 'A'-'Z'. */
#include <X11/Xlib.h>
#include <X11/keysym.h>
#include <X11/extensions/XTest.h>

#define KEYEVENTF_KEYUP 2

static Display *display;

static KeySym keysym_of(unsigned char vk)
{
  if (vk == 0x10) return XK_Shift_L;
  if (vk == 0xDB) return XK_bracketleft;
  if (vk == 0xDD) return XK_bracketright;
  if (vk >= '0' && vk <= '9') return XK_0 + (vk - '0');
  if (vk >= 'A' && vk <= 'Z') return XK_a + (vk - 'A');
  return NoSymbol;
}

void keybd_event(unsigned char vk, unsigned char scan, unsigned int flags, unsigned int extra)
{
  KeySym keysym = keysym_of(vk);
  if (keysym == NoSymbol) return;
  if (display == NULL) display = XOpenDisplay(NULL);
  if (display == NULL) return;
  XTestFakeKeyEvent(display, XKeysymToKeycode(display, keysym), (flags & KEYEVENTF_KEYUP) ? False : True, CurrentTime);
  XFlush(display);
}

/* The character's virtual-key code in the low byte: a lowercase letter gives its uppercase code. */
short VkKeyScanA(char c)
{
  if (c >= 'a' && c <= 'z') return c - 'a' + 'A';
  return (unsigned char)c;
}
