/* Stand-in for a real serial port's modem lines and parity: an LD_PRELOAD shim.
 * Mono's SerialPort asks the port for its modem lines, which a pseudo-terminal (the simulated
 * bus of stubs/bus.py) refuses. This shim answers TIOCMGET, TIOCMSET, TIOCMBIS and TIOCMBIC as
 * a port with no lines set would, and passes every other request on.
 * A pseudo-terminal also drops the parity bits of its settings. On one, tcsetattr keeps them in
 * the input flags instead (INPCK for parity, PARMRK for odd), where the bus reads them, and
 * tcgetattr gives them back as they were set.
 * Build: gcc -shared -fPIC -o stubs/ptyioctl.so stubs/ptyioctl.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <stdlib.h>
#include <string.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *) = 0;
    va_list ap;
    void *arg;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (request == TIOCMGET) {
        *(int *)arg = 0;
        return 0;
    }
    if (request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)
        return 0;
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    return real_ioctl(fd, request, arg);
}

static int is_pty(int fd)
{
    char name[64];
    return ttyname_r(fd, name, sizeof(name)) == 0 && strncmp(name, "/dev/pts/", 9) == 0;
}

int tcsetattr(int fd, int action, const struct termios *t)
{
    static int (*real_tcsetattr)(int, int, const struct termios *) = 0;
    struct termios k = *t;

    if (!real_tcsetattr)
        real_tcsetattr = (int (*)(int, int, const struct termios *))dlsym(RTLD_NEXT, "tcsetattr");
    if (is_pty(fd)) {
        k.c_iflag &= ~(INPCK | PARMRK);
        if (k.c_cflag & PARENB)
            k.c_iflag |= INPCK | ((k.c_cflag & PARODD) ? PARMRK : 0);
        k.c_cflag &= ~(PARENB | PARODD);
    }
    return real_tcsetattr(fd, action, &k);
}

int tcgetattr(int fd, struct termios *t)
{
    static int (*real_tcgetattr)(int, struct termios *) = 0;
    int r;

    if (!real_tcgetattr)
        real_tcgetattr = (int (*)(int, struct termios *))dlsym(RTLD_NEXT, "tcgetattr");
    r = real_tcgetattr(fd, t);
    if (r == 0 && is_pty(fd) && (t->c_iflag & INPCK)) {
        t->c_cflag |= PARENB | ((t->c_iflag & PARMRK) ? PARODD : 0);
        t->c_iflag &= ~(INPCK | PARMRK);
    }
    return r;
}
