/* Stand-in for the user32 functions of the plug-in's keyboard hook (Windows is not available
 * here): one low-level hook procedure is kept, and DeliverKey lets the CAD host stand-in send it a
 * key press and release as the system would. */
#include <stdint.h>

typedef int (*HookProc)(int nCode, int wParam, intptr_t lParam);

typedef struct {
    uint32_t vkCode, scanCode, flags, time;
    uintptr_t dwExtraInfo;
} KeyboardHookStruct;

enum { WM_KEYDOWN = 0x100, WM_KEYUP = 0x101, LLKHF_UP = 0x80 };

static HookProc hook;

int SetWindowsHookEx(int idHook, HookProc lpfn, intptr_t hInstance, int threadId)
{
    hook = lpfn;
    return lpfn ? 1 : 0;
}

int UnhookWindowsHookEx(int hHook)
{
    hook = 0;
    return 1;
}

int CallNextHookEx(int hHook, int nCode, int wParam, intptr_t lParam)
{
    return 0;
}

/* The extra export: a key down, then up, to the kept procedure while one is set. */
void DeliverKey(uint32_t vkCode)
{
    KeyboardHookStruct key = { vkCode, 0, 0, 0, 0 };
    if (hook) hook(0, WM_KEYDOWN, (intptr_t)&key);
    key.flags = LLKHF_UP;
    if (hook) hook(0, WM_KEYUP, (intptr_t)&key);
}
