/*
 * Stands in for the two kernel32.dll entries GetAndSetSystemTime calls (Windows only), mapped by
 * the program's ZalleDor.exe.config (dllmap): GetSystemTime gives this machine's real UTC time;
 * SetSystemTime never changes this machine's clock and answers FALSE, as Windows does for a
 * caller without the right to set it.
 */
#include <sys/time.h>
#include <time.h>

typedef struct
{
    unsigned short wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SYSTEMTIME;

void GetSystemTime(SYSTEMTIME *st)
{
    struct timeval tv;
    struct tm t;
    gettimeofday(&tv, 0);
    gmtime_r(&tv.tv_sec, &t);
    st->wYear = t.tm_year + 1900;
    st->wMonth = t.tm_mon + 1;
    st->wDayOfWeek = t.tm_wday;
    st->wDay = t.tm_mday;
    st->wHour = t.tm_hour;
    st->wMinute = t.tm_min;
    st->wSecond = t.tm_sec;
    st->wMilliseconds = tv.tv_usec / 1000;
}

int SetSystemTime(const SYSTEMTIME *st)
{
    (void)st;
    return 0;
}
