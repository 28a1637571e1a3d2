/*
 * Stand-in for the WibuKey runtime library (the dongle's native API), built by stubs/env.sh as
 * libWkWin64.so. It exports only the functions the programs reach. It finds no key: a local
 * session succeeds and lists no ports and no boxes; network access (the licence server) always
 * fails with ERROR_SERVER_NOT_FOUND. The control panel only reports the pages asked for, on
 * standard output and, when WIBUKEY_CPL_LOG names a file, in that file.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

#define ERROR_INVALID_HANDLE    0x01
#define ERROR_ENTRY_NOT_FOUND   0x11
#define ERROR_SERIAL_NOT_FOUND  0x12
#define ERROR_SERVER_NOT_FOUND  0x69
#define NETWORK_ACCESS          0x800000u

/* WKBACCESS as the programs marshal it (packed). */
#pragma pack(push, 1)
typedef struct {
    uint32_t flCtrl;
    int32_t lFirmCode, lUserCode;
    uint8_t bVersionHigh, bVersionLow;
    uint16_t usRefreshTime;
    uint32_t flStdCtrl;
    const char *pszAppName;
    uint16_t idNetuser;
    const char *pszServerName;
} WKBACCESS;
#pragma pack(pop)

static int last_error;
static int next_session = 1;
static int open_sessions;

static int fail(int error)
{
    last_error = error;
    return 0;
}

static int succeed(int result)
{
    last_error = 0;
    return result;
}

static int valid_session(int hwkbsys)
{
    return hwkbsys > 0 && hwkbsys < next_session;
}

int WkbGetLastError(void)
{
    return last_error;
}

int WkbAccess2(uint32_t flCtrl, const WKBACCESS *access)
{
    if ((flCtrl & NETWORK_ACCESS) || (access && access->pszServerName && *access->pszServerName))
        return fail(ERROR_SERVER_NOT_FOUND);
    open_sessions++;
    return succeed(next_session++);
}

int WkbRelease2(int hwkbsys)
{
    if (!valid_session(hwkbsys) || open_sessions == 0)
        return fail(ERROR_INVALID_HANDLE);
    open_sessions--;
    return succeed(1);
}

int WkbEnumServers2(uint32_t flCtrl, char *dest, uint32_t cbDest)
{
    if (dest && cbDest)
        *dest = 0;
    return fail(ERROR_SERVER_NOT_FOUND);
}

/* No ports: an empty '|'-separated list. */
int WkbEnumPorts2(int hwkbsys, uint32_t flCtrl, char *dest, uint32_t cbDest)
{
    if (!valid_session(hwkbsys))
        return fail(ERROR_INVALID_HANDLE);
    if (dest && cbDest)
        *dest = 0;
    return succeed(1);
}

/* The box list starts with its count, which is always 0. */
int WkbListPort2(int hwkbsys, uint32_t flCtrl, const char *port, void *dest, uint32_t cbDest)
{
    if (!valid_session(hwkbsys))
        return fail(ERROR_INVALID_HANDLE);
    memset(dest, 0, cbDest);
    return succeed(1);
}

int WkbListBox2(int hwkbsys, uint32_t flCtrl, const char *port, const void *serial, void *dest, uint32_t cbDest)
{
    return fail(valid_session(hwkbsys) ? ERROR_SERIAL_NOT_FOUND : ERROR_INVALID_HANDLE);
}

int WkbOpen2(int hwkbsys, uint32_t flCtrl, const char *port, int firmCode, int userCode, void *ctrl)
{
    return fail(valid_session(hwkbsys) ? ERROR_ENTRY_NOT_FOUND : ERROR_INVALID_HANDLE);
}

int WkbClose2(int hwkbe)
{
    return fail(ERROR_INVALID_HANDLE);
}

int WkbShowControlPanel(uint32_t pages, int startPage)
{
    const char *log = getenv("WIBUKEY_CPL_LOG");
    FILE *report = log ? fopen(log, "a") : NULL;
    printf("WibuKey control panel: pages 0x%08x, start page %d\n", pages, startPage);
    fflush(stdout);
    if (report) {
        fprintf(report, "WibuKey control panel: pages 0x%08x, start page %d\n", pages, startPage);
        fclose(report);
    }
    return succeed(1);
}
