/*
 * Stand-in for the Windows DLL functions that the project imports (advapi32, kernel32, user32),
 * so that its code runs under Mono on Linux. The Makefile builds this one file into
 * libadvapi32.so, libkernel32.so and libuser32.so, which Mono finds through LD_LIBRARY_PATH.
 * Mono's own configuration sends every kernel32.dll import to the process's own symbols, so
 * libkernel32.so is also named in LD_PRELOAD.
 *
 * SetServiceStatus and SetSystemTime append what they are given, one line a call, to the file
 * named by the environment setting LCARS_WIN32_RECORD; without it nothing is recorded.
 * LoadLibraryA, LoadString and FreeLibrary read a text file whose lines are "id=text".
 */
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* The native SERVICE_STATUS: seven 32-bit DWORDs. */
typedef struct {
    uint32_t dwServiceType;
    uint32_t dwCurrentState;
    uint32_t dwControlsAccepted;
    uint32_t dwWin32ExitCode;
    uint32_t dwServiceSpecificExitCode;
    uint32_t dwCheckPoint;
    uint32_t dwWaitHint;
} SERVICE_STATUS;

/* The native SYSTEMTIME: eight 16-bit WORDs, in UTC for SetSystemTime. */
typedef struct {
    uint16_t wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SYSTEMTIME;

static void record(const char *format, ...)
{
    const char *path = getenv("LCARS_WIN32_RECORD");
    FILE *file;
    va_list args;
    if (path == NULL || (file = fopen(path, "a")) == NULL)
        return;
    va_start(args, format);
    vfprintf(file, format, args);
    va_end(args);
    fclose(file);
}

int SetServiceStatus(void *handle, SERVICE_STATUS *status)
{
    (void)handle;
    record("SetServiceStatus %u\n", status->dwCurrentState);
    return status->dwCurrentState >= 1 && status->dwCurrentState <= 7;
}

int SetSystemTime(const SYSTEMTIME *time)
{
    record("SetSystemTime %04u-%02u-%02uT%02u:%02u:%02u.%03uZ\n", time->wYear, time->wMonth,
           time->wDay, time->wHour, time->wMinute, time->wSecond, time->wMilliseconds);
    return 1;
}

void *LoadLibraryA(const char *path)
{
    return fopen(path, "r");
}

/* Copies the text stored under id into buffer and returns its length; 0 when there is none. */
int LoadString(void *module, unsigned int id, char *buffer, int bufferMax)
{
    FILE *file = module;
    char line[4096];
    char *end;
    size_t length;
    if (file == NULL || buffer == NULL || bufferMax <= 0)
        return 0;
    rewind(file);
    while (fgets(line, sizeof line, file) != NULL) {
        if (strtoul(line, &end, 10) != id || end == line || *end != '=')
            continue;
        length = strcspn(end + 1, "\r\n");
        if (length > (size_t)bufferMax - 1)
            length = (size_t)bufferMax - 1;
        memcpy(buffer, end + 1, length);
        buffer[length] = '\0';
        return (int)length;
    }
    buffer[0] = '\0';
    return 0;
}

int FreeLibrary(void *module)
{
    return module != NULL && fclose(module) == 0;
}
