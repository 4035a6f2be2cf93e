/*
 * Stand-in for the Windows shell's user32, for running AppVisibilityNotifyLib off Windows (Mono).
 * It has the one call the library makes: the handle of the (single) primary monitor.
 * Built with gcc into libuser32.so; Mono finds it through LD_LIBRARY_PATH.
 */
#include <stdint.h>

void *MonitorFromWindow(void *window, uint32_t flags)
{
    return (void *)1;
}
