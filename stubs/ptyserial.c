/* Stand-in for the modem-control lines that a pseudo-terminal lacks, preloaded (LD_PRELOAD)
   into mono so that SerialPort.Open works on the Octopus device stand-in: TIOCMGET, TIOCMSET,
   TIOCMBIS and TIOCMBIC calls that fail with ENOTTY succeed, TIOCMGET reporting no line set.
   Every other ioctl goes through unchanged.
   Build: gcc -shared -fPIC -o stubs/ptyserial.so stubs/ptyserial.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (real_ioctl == NULL)
    {
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    }
    result = real_ioctl(fd, request, arg);
    if ((result == -1) && (errno == ENOTTY))
    {
        switch (request)
        {
            case TIOCMGET:
                *(int *)arg = 0;
                return 0;
            case TIOCMSET:
            case TIOCMBIS:
            case TIOCMBIC:
                return 0;
        }
    }
    return result;
}
