/* Stand-in for the kernel32.dll console calls of src/main.cs, for Mono on Linux.
   There is no Windows console here: standard input has no console handle, so
   GetConsoleMode answers FALSE, as Windows does when standard input is no console. */
#include <stdint.h>

void *GetStdHandle(int nStdHandle)
{
    return 0;
}

int GetConsoleMode(void *hConsoleHandle, uint32_t *lpMode)
{
    return 0;
}

int SetConsoleMode(void *hConsoleHandle, uint32_t dwMode)
{
    return 0;
}
