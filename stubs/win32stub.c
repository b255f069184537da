/*
 * Stand-in for the Windows API under Mono (shared/win32-stand-in.md).
 *
 * The three parts are Windows Forms programs; Mono runs Windows Forms itself, but not the
 * Windows functions that the code imports with DllImport. This library holds only those
 * functions, each doing what can really be done here. win32stub.config maps kernel32.dll,
 * user32.dll and imm32.dll to it; the build compiles it with gcc beside the exes.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>
#include <unistd.h>

/* ---- INI files (kernel32): sections and keys case-insensitive, as Windows reads them ---- */

typedef struct {
    char **lines;
    int count;
} IniFile;

static void ini_load(IniFile *ini, const char *file)
{
    FILE *fp = fopen(file, "rb");
    char buf[4096];

    ini->lines = NULL;
    ini->count = 0;
    if (fp == NULL) return;
    while (fgets(buf, sizeof(buf), fp) != NULL) {
        buf[strcspn(buf, "\r\n")] = '\0';
        ini->lines = realloc(ini->lines, sizeof(char *) * (ini->count + 1));
        ini->lines[ini->count++] = strdup(buf);
    }
    fclose(fp);
}

static void ini_free(IniFile *ini)
{
    for (int i = 0; i < ini->count; i++) free(ini->lines[i]);
    free(ini->lines);
}

static int ini_save(IniFile *ini, const char *file)
{
    FILE *fp = fopen(file, "wb");

    if (fp == NULL) return 0;
    for (int i = 0; i < ini->count; i++) fprintf(fp, "%s\r\n", ini->lines[i]);
    fclose(fp);
    return 1;
}

static void ini_insert(IniFile *ini, int at, const char *line)
{
    ini->lines = realloc(ini->lines, sizeof(char *) * (ini->count + 1));
    memmove(&ini->lines[at + 1], &ini->lines[at], sizeof(char *) * (ini->count - at));
    ini->lines[at] = strdup(line);
    ini->count++;
}

static void ini_remove(IniFile *ini, int at)
{
    free(ini->lines[at]);
    memmove(&ini->lines[at], &ini->lines[at + 1], sizeof(char *) * (ini->count - at - 1));
    ini->count--;
}

/* Copies s without its leading and trailing blanks into out (size n). */
static void trim_copy(char *out, const char *s, size_t len, size_t n)
{
    while (len > 0 && isspace((unsigned char)*s)) { s++; len--; }
    while (len > 0 && isspace((unsigned char)s[len - 1])) len--;
    if (len >= n) len = n - 1;
    memcpy(out, s, len);
    out[len] = '\0';
}

/* The section a line opens, or 0 when it opens none. */
static int ini_section(const char *line, char *name, size_t n)
{
    const char *open = strchr(line, '['), *close = strrchr(line, ']');

    for (const char *p = line; p < open; p++) if (!isspace((unsigned char)*p)) return 0;
    if (open == NULL || close == NULL || close < open) return 0;
    trim_copy(name, open + 1, close - open - 1, n);
    return 1;
}

/* The key of a "key=value" line (and where its value starts), or 0. */
static int ini_key(const char *line, char *name, size_t n, const char **value)
{
    const char *eq = strchr(line, '=');

    if (eq == NULL || line[0] == ';') return 0;
    trim_copy(name, line, eq - line, n);
    *value = eq + 1;
    return 1;
}

/* Finds the section's line (-1 when missing) and the line of the key in it (-1 when missing);
 * *end is the line after the section's last non-empty line. */
static int ini_find(IniFile *ini, const char *section, const char *key, int *keyline, int *end)
{
    char name[1024];
    const char *value;
    int sec = -1;

    *keyline = -1;
    *end = ini->count;
    for (int i = 0; i < ini->count; i++) {
        if (ini_section(ini->lines[i], name, sizeof(name))) {
            if (sec >= 0) break;
            if (strcasecmp(name, section) == 0) *end = (sec = i) + 1;
        } else if (sec >= 0 && ini->lines[i][0] != '\0') {
            *end = i + 1;
            if (key != NULL && *keyline < 0 && ini_key(ini->lines[i], name, sizeof(name), &value)
                && strcasecmp(name, key) == 0)
                *keyline = i;
        }
    }
    return sec;
}

/* The value of section/key into out, or 0 when the key is missing. */
static int ini_read(const char *file, const char *section, const char *key, char *out, size_t n)
{
    IniFile ini;
    int keyline, end, found = 0;
    char name[1024];
    const char *value = "";

    ini_load(&ini, file);
    if (ini_find(&ini, section, key, &keyline, &end) >= 0 && keyline >= 0) {
        ini_key(ini.lines[keyline], name, sizeof(name), &value);
        trim_copy(out, value, strlen(value), n);
        found = 1;
    }
    ini_free(&ini);
    return found;
}

unsigned int GetPrivateProfileString(const char *app, const char *key, const char *def,
                                     char *ret, unsigned int size, const char *file)
{
    char value[4096];

    if (size == 0) return 0;
    if (app == NULL || key == NULL || !ini_read(file, app, key, value, sizeof(value)))
        trim_copy(value, def ? def : "", strlen(def ? def : ""), sizeof(value));
    trim_copy(ret, value, strlen(value), size);
    return (unsigned int)strlen(ret);
}

unsigned int GetPrivateProfileInt(const char *app, const char *key, int def, const char *file)
{
    char value[4096];

    if (!ini_read(file, app, key, value, sizeof(value))) return (unsigned int)def;
    return (unsigned int)strtol(value, NULL, 10);
}

int WritePrivateProfileString(const char *app, const char *key, const char *value, const char *file)
{
    IniFile ini;
    int keyline, end, sec, ok;
    char line[4096];

    if (app == NULL) return 0;
    ini_load(&ini, file);
    sec = ini_find(&ini, app, key, &keyline, &end);
    if (key == NULL) {
        /* no key: the whole section goes */
        if (sec >= 0) for (int i = end - 1; i >= sec; i--) ini_remove(&ini, i);
    } else if (value == NULL) {
        /* no value: the key goes */
        if (keyline >= 0) ini_remove(&ini, keyline);
    } else {
        snprintf(line, sizeof(line), "%s=%s", key, value);
        if (keyline >= 0) {
            free(ini.lines[keyline]);
            ini.lines[keyline] = strdup(line);
        } else if (sec >= 0) {
            ini_insert(&ini, end, line);
        } else {
            snprintf(line, sizeof(line), "[%s]", app);
            ini_insert(&ini, ini.count, line);
            snprintf(line, sizeof(line), "%s=%s", key, value);
            ini_insert(&ini, ini.count, line);
        }
    }
    ok = ini_save(&ini, file);
    ini_free(&ini);
    return ok;
}

/* ---- paths (kernel32): no 8.3 names here, so the short path is the path as it is ---- */

unsigned int GetShortPathName(const char *longPath, char *shortPath, unsigned int size)
{
    size_t len = strlen(longPath);

    if (shortPath == NULL || len + 1 > size) return (unsigned int)(len + 1);
    memcpy(shortPath, longPath, len + 1);
    return (unsigned int)len;
}

/* ---- key and mouse input (user32): one line per event in the file WIN32_STUB_INPUT_LOG ---- */

static void log_input(const char *format, int a, int b)
{
    const char *file = getenv("WIN32_STUB_INPUT_LOG");
    FILE *fp = (file != NULL && file[0] != '\0') ? fopen(file, "a") : stderr;

    if (fp == NULL) return;
    fprintf(fp, format, a, b);
    fputc('\n', fp);
    if (fp != stderr) fclose(fp);
}

/* The IME open state: closed at start, toggled by a key-down of Kanji (25) or ProcessKey (229). */
static int ime_open;

void keybd_event(unsigned char vk, unsigned char scan, unsigned int flags, uintptr_t extra)
{
    int up = (flags & 0x0002) != 0;    /* KEYEVENTF_KEYUP */

    if (!up && (vk == 25 || vk == 229)) ime_open = !ime_open;
    log_input(up ? "key %d up" : "key %d down", vk, 0);
}

/* The low-level mouse hook (WH_MOUSE_LL): sees each mouse event before it is logged. */
typedef struct {
    int x, y;
    unsigned int mouseData, flags, time;
    uintptr_t dwExtraInfo;
} MSLLHOOKSTRUCT;

typedef intptr_t (*HOOKPROC)(int code, uintptr_t wParam, intptr_t lParam);

static HOOKPROC mouse_hook;
static int cursor_x, cursor_y;

void *SetWindowsHookEx(int idHook, HOOKPROC proc, void *hMod, unsigned int threadId)
{
    if (idHook != 14) return NULL;     /* WH_MOUSE_LL only */
    mouse_hook = proc;
    return (void *)(intptr_t)idHook;
}

int UnhookWindowsHookEx(void *hook)
{
    if (hook != (void *)(intptr_t)14 || mouse_hook == NULL) return 0;
    mouse_hook = NULL;
    return 1;
}

intptr_t CallNextHookEx(void *hook, int code, uintptr_t wParam, intptr_t lParam)
{
    return 0;
}

/* Hands one event to the hook; logs it unless the hook swallows it. */
static void mouse_one(unsigned int message, const char *format, int a, int b, int data, uintptr_t extra)
{
    MSLLHOOKSTRUCT info = { cursor_x, cursor_y, (unsigned int)data, 0, 0, extra };

    if (mouse_hook != NULL && mouse_hook(0, message, (intptr_t)&info) != 0) return;
    log_input(format, a, b);
}

void mouse_event(unsigned int flags, int dx, int dy, int data, uintptr_t extra)
{
    static const struct { unsigned int flag, message; const char *name; } buttons[] = {
        { 0x0002, 0x0201, "mouse leftdown" },   { 0x0004, 0x0202, "mouse leftup" },
        { 0x0008, 0x0204, "mouse rightdown" },  { 0x0010, 0x0205, "mouse rightup" },
        { 0x0020, 0x0207, "mouse middledown" }, { 0x0040, 0x0208, "mouse middleup" },
    };

    if (flags & 0x0001) {              /* MOUSEEVENTF_MOVE, relative unless ABSOLUTE */
        if (flags & 0x8000) { cursor_x = dx; cursor_y = dy; }
        else { cursor_x += dx; cursor_y += dy; }
        mouse_one(0x0200, "mouse move %d %d", cursor_x, cursor_y, 0, extra);
    }
    for (size_t i = 0; i < sizeof(buttons) / sizeof(buttons[0]); i++)
        if (flags & buttons[i].flag) mouse_one(buttons[i].message, buttons[i].name, 0, 0, 0, extra);
    if (flags & 0x0800) log_input("mouse wheel %d", data, 0);
}

/* ---- the foreground process (user32): the id in the file WIN32_STUB_FOREGROUND_PID ---- */

void *GetForegroundWindow(void)
{
    return (void *)1;
}

unsigned int GetWindowThreadProcessId(void *hwnd, unsigned int *processId)
{
    const char *file = getenv("WIN32_STUB_FOREGROUND_PID");
    FILE *fp = (file != NULL && file[0] != '\0') ? fopen(file, "r") : NULL;
    int pid = 0;

    if (fp != NULL) {
        if (fscanf(fp, "%d", &pid) != 1) pid = 0;
        fclose(fp);
    }
    if (pid <= 0) pid = getpid();
    if (processId != NULL) *processId = (unsigned int)pid;
    return (unsigned int)pid;
}

/* ---- the IME (imm32, user32): the open state kept above ---- */

void *ImmGetDefaultIMEWnd(void *hwnd)
{
    return (void *)2;
}

intptr_t SendMessage(void *hwnd, unsigned int msg, uintptr_t wParam, intptr_t lParam)
{
    /* WM_IME_CONTROL with IMC_GETOPENSTATUS to the IME window */
    if (hwnd == (void *)2 && msg == 0x0283 && wParam == 0x0005) return ime_open;
    return 0;
}

/* ---- raw input (user32): the handle is the address of a RAWINPUT block the caller built ---- */

typedef struct {
    unsigned int dwType, dwSize;
    void *hDevice;
    uintptr_t wParam;
} RAWINPUTHEADER;

int RegisterRawInputDevices(const void *devices, unsigned int count, unsigned int size)
{
    return 1;
}

unsigned int GetRawInputData(void *rawInput, unsigned int command, void *data, unsigned int *size, unsigned int headerSize)
{
    const RAWINPUTHEADER *header = rawInput;
    unsigned int need;

    if (header == NULL || size == NULL || headerSize != sizeof(RAWINPUTHEADER)) return (unsigned int)-1;
    if (command == 0x10000003) need = header->dwSize;       /* RID_INPUT */
    else if (command == 0x10000005) need = headerSize;      /* RID_HEADER */
    else return (unsigned int)-1;
    if (data == NULL) {
        *size = need;
        return 0;
    }
    if (*size < need) return (unsigned int)-1;
    memcpy(data, rawInput, need);
    return need;
}
