/*
 * Stand-in for a serial adapter's modem lines: an LD_PRELOAD library for Mono's SerialPort on a
 * pseudo-terminal (the socat pair that stands for the board's serial line). A pty refuses the
 * modem-line ioctls (TIOCMGET, TIOCMSET, TIOCMBIS, TIOCMBIC) with "Inappropriate ioctl for
 * device", which makes SerialPort.Open fail. This library answers them there instead: the lines
 * it is told to set are kept per descriptor and read back by TIOCMGET. Every other ioctl, and
 * these on any other device, go to the real ioctl.
 *
 * Build: gcc -shared -fPIC -o libptyfix.so ptyfix.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

#define MAX_FDS 1024

static int lines[MAX_FDS];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int result;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result == -1 && (errno == ENOTTY || errno == EINVAL) && fd >= 0 && fd < MAX_FDS)
    {
        int *bits = (int *)arg;
        switch (request)
        {
        case TIOCMGET:
            *bits = lines[fd] | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
            return 0;
        case TIOCMSET:
            lines[fd] = *bits;
            return 0;
        case TIOCMBIS:
            lines[fd] |= *bits;
            return 0;
        case TIOCMBIC:
            lines[fd] &= ~*bits;
            return 0;
        }
    }
    return result;
}
