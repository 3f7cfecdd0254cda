/*
 * Part of the COM4 printer stand-in (see printer.sh). Mono's SerialPort sets the RTS line when it
 * opens a port, and a pseudo-terminal has no modem lines: the kernel refuses the ioctl and the
 * port won't open. Preloaded into the program (LD_PRELOAD), this answers those two ioctls on a
 * terminal that has no modem lines as a serial line would: reading gives the lines last set.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

static int lines;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (real_ioctl == NULL) {
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    }
    int result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY && request == TIOCMGET) {
        *(int *)arg = lines;
        return 0;
    }
    if (result == -1 && errno == ENOTTY && request == TIOCMSET) {
        lines = *(int *)arg;
        return 0;
    }
    return result;
}
