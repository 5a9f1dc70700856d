/* Stand-in for the kernel32 functions of the plug-in's keyboard hook (Windows is not available
 * here): each returns a non-zero value. */
#include <stdint.h>

intptr_t GetModuleHandle(const char *name)
{
    return 1;
}

int GetCurrentThreadId(void)
{
    return 1;
}
