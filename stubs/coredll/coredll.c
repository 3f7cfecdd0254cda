/*
 * Stand-in for the handheld's coredll.dll (Windows CE), for running the programs under Mono on
 * Linux. It holds only the functions that the updater and the driver program call:
 *   CreateProcess, WaitForSingleObject, GetExitCodeProcess, CloseHandle: start a program
 *     (backslashes become slashes; a .NET exe runs under mono) and wait for it; a handle is the
 *     process id;
 *   FindWindow: finds no window (0); ShowWindow: does nothing;
 *   SystemParametersInfo: fails (0), so no OEM or platform text is reported;
 *   GetDeviceUniqueID: 20 bytes made from the application data and this machine's id;
 *   SetLocalTime: succeeds without touching this machine's clock;
 *   PlaySound, keybd_event: there is no speaker or keyboard driver to drive; they do nothing.
 * The build compiles it with gcc into libcoredll.so, libCoredll.so and libCoreDll.so.
 */
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/types.h>
#include <signal.h>
#include <sys/wait.h>
#include <unistd.h>

#define STILL_ACTIVE 259
#define WAIT_OBJECT_0 0
#define WAIT_TIMEOUT 258
#define MAX_ARGS 64

typedef struct {
    int hProcess;
    int hThread;
    int dwProcessId;
    int dwThreadId;
} PROCESS_INFORMATION;

static void to_slashes(char *s)
{
    for (; *s; s++) {
        if (*s == '\\') {
            *s = '/';
        }
    }
}

/* Splits a command line into words; double quotes group words with spaces. */
static int split_args(char *line, char **argv, int max)
{
    int argc = 0;
    char *p = line;
    while (*p && argc < max) {
        while (*p == ' ') {
            p++;
        }
        if (!*p) {
            break;
        }
        char *out = p;
        argv[argc++] = out;
        int quoted = 0;
        while (*p && (quoted || *p != ' ')) {
            if (*p == '"') {
                quoted = !quoted;
                p++;
                continue;
            }
            *out++ = *p++;
        }
        if (*p) {
            p++;
        }
        *out = '\0';
    }
    return argc;
}

static int is_managed(const char *path)
{
    char magic[2] = {0, 0};
    int fd = open(path, O_RDONLY);
    if (fd < 0) {
        return 0;
    }
    ssize_t n = read(fd, magic, 2);
    close(fd);
    return n == 2 && magic[0] == 'M' && magic[1] == 'Z';
}

int CreateProcess(const char *imageName, const char *cmdLine, void *pa, void *ta, int inherit,
                  int flags, void *env, void *curDir, void *si, PROCESS_INFORMATION *pi)
{
    if (imageName == NULL) {
        return 0;
    }
    char *image = strdup(imageName);
    char *line = strdup(cmdLine ? cmdLine : "");
    to_slashes(image);
    to_slashes(line);
    if (access(image, F_OK) != 0) {
        free(image);
        free(line);
        return 0;
    }

    char *argv[MAX_ARGS + 3];
    int argc = 0;
    if (is_managed(image)) {
        argv[argc++] = "mono";
    }
    argv[argc++] = image;
    argc += split_args(line, argv + argc, MAX_ARGS);
    argv[argc] = NULL;

    pid_t pid = fork();
    if (pid == 0) {
        execvp(argv[0], argv);
        _exit(127);
    }
    free(image);
    free(line);
    if (pid < 0) {
        return 0;
    }

    if (pi != NULL) {
        pi->hProcess = pid;
        pi->hThread = pid;
        pi->dwProcessId = pid;
        pi->dwThreadId = pid;
    }
    return 1;
}

/*
 * Each spelling of the library is loaded as a copy of its own, so nothing is kept here between
 * calls: waiting leaves the ended child waitable (WNOWAIT), and CloseHandle reaps it.
 */
int WaitForSingleObject(intptr_t handle, int milliseconds)
{
    siginfo_t info;
    for (int waited = 0;; waited += 10) {
        memset(&info, 0, sizeof(info));
        int flags = WEXITED | WNOWAIT | (milliseconds == -1 ? 0 : WNOHANG);
        if (waitid(P_PID, (id_t)handle, &info, flags) != 0 || info.si_pid != 0) {
            return WAIT_OBJECT_0;
        }
        if (waited >= milliseconds) {
            return WAIT_TIMEOUT;
        }
        usleep(10000);
    }
}

int GetExitCodeProcess(intptr_t handle, int *exitCode)
{
    siginfo_t info;
    memset(&info, 0, sizeof(info));
    if (waitid(P_PID, (id_t)handle, &info, WEXITED | WNOWAIT | WNOHANG) != 0) {
        return 0;
    }
    if (info.si_pid == 0) {
        *exitCode = STILL_ACTIVE;
    } else {
        *exitCode = info.si_code == CLD_EXITED ? info.si_status : 1;
    }
    return 1;
}

int CloseHandle(intptr_t handle)
{
    waitpid((pid_t)handle, NULL, WNOHANG);
    return 1;
}

intptr_t FindWindow(const char *className, const char *windowName)
{
    return 0;
}

int ShowWindow(int hwnd, int cmdShow)
{
    return 0;
}

int SystemParametersInfo(int action, int param, char *pvParam, int winIni)
{
    return 0;
}

int GetDeviceUniqueID(const unsigned char *appData, int appDataLen, int version,
                      unsigned char *deviceId, unsigned int *deviceIdLen)
{
    char machine[64] = "";
    FILE *f = fopen("/etc/machine-id", "r");
    if (f != NULL) {
        if (fgets(machine, sizeof(machine), f) == NULL) {
            machine[0] = '\0';
        }
        fclose(f);
    }
    if (machine[0] == '\0') {
        gethostname(machine, sizeof(machine) - 1);
    }

    /* FNV-1a over the machine id and the application data, one seed per 4 output bytes */
    for (int block = 0; block < 5; block++) {
        uint32_t h = 2166136261u ^ (uint32_t)(block * 0x9e3779b9u);
        for (const char *p = machine; *p && *p != '\n'; p++) {
            h = (h ^ (unsigned char)*p) * 16777619u;
        }
        for (int i = 0; i < appDataLen; i++) {
            h = (h ^ appData[i]) * 16777619u;
        }
        memcpy(deviceId + block * 4, &h, 4);
    }
    if (deviceIdLen != NULL) {
        *deviceIdLen = 20;
    }
    return 0;
}

int SetLocalTime(const void *systemTime)
{
    return 1;
}

int PlaySound(const char *sound, intptr_t module, int flags)
{
    return 1;
}

void keybd_event(unsigned char vk, unsigned char scan, int flags, int extra)
{
}
