/* Stands in for the modem-control lines a pseudo-terminal lacks (Mono 6.8's SerialPort.Open sets DTR/RTS
 * through TIOCMGET/TIOCMSET, which a pty answers with ENOTTY on Linux >= 5.13; hosts.md section 1).
 * LD_PRELOAD shim: when the real ioctl fails on a pty (char major 136-143) for TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC,
 * it keeps the line bits per descriptor itself. Real serial ports are untouched.
 * If PTYSHIM_LOG names a file, every RTS/DTR change on a pty is appended to it as one line:
 *   <milliseconds since 1970, 3 decimals> <device> RTS=<0|1> DTR=<0|1>
 * Build: gcc -shared -fPIC -o ptyshim.so ptyshim.c -ldl     Use: LD_PRELOAD=/path/ptyshim.so mono ... */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>
#include <time.h>
#include <unistd.h>

static int lines[4096];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static void log_change(int fd, int before, int after)
{
    const char *path = getenv("PTYSHIM_LOG");
    if (path == NULL || ((before ^ after) & (TIOCM_RTS | TIOCM_DTR)) == 0)
    {
        return;
    }
    char proc[64], dev[256];
    snprintf(proc, sizeof proc, "/proc/self/fd/%d", fd);
    ssize_t n = readlink(proc, dev, sizeof dev - 1);
    dev[n < 0 ? 0 : n] = 0;
    struct timespec ts;
    clock_gettime(CLOCK_REALTIME, &ts);
    FILE *f = fopen(path, "a");
    if (f != NULL)
    {
        fprintf(f, "%.3f %s RTS=%d DTR=%d\n", ts.tv_sec * 1000.0 + ts.tv_nsec / 1e6, dev,
                (after & TIOCM_RTS) != 0, (after & TIOCM_DTR) != 0);
        fclose(f);
    }
}

int ioctl(int fd, unsigned long req, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, req);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (real == NULL)
    {
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    }
    int r = real(fd, req, arg);
    if (r == 0 || fd < 0 || fd >= 4096 || arg == NULL
        || (req != TIOCMGET && req != TIOCMSET && req != TIOCMBIS && req != TIOCMBIC))
    {
        return r;
    }
    struct stat st;
    if (fstat(fd, &st) != 0 || !S_ISCHR(st.st_mode) || major(st.st_rdev) < 136 || major(st.st_rdev) > 143)
    {
        return r;
    }
    pthread_mutex_lock(&lock);
    int before = lines[fd], v = *(int *)arg;
    if (req == TIOCMGET)
    {
        *(int *)arg = before;
    }
    else
    {
        lines[fd] = req == TIOCMSET ? v : req == TIOCMBIS ? (before | v) : (before & ~v);
        log_change(fd, before, lines[fd]);
    }
    pthread_mutex_unlock(&lock);
    errno = 0;
    return 0;
}
