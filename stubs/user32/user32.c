/* Stand-in for the Windows user32 library: the window calls the program makes, answered plainly
 * for a desktop that has no Win32 windows (no active window, nothing to flash, hot keys accepted).
 * Built by the program's csproj as libuser32.so and mapped for Mono by App.config's dllmap. */
#include <stdint.h>

typedef intptr_t HWND;

/* No Win32 window is ever active here. */
HWND GetActiveWindow(void) { return 0; }

/* Returns the window's previous flash state: it was never flashing. */
int FlashWindow(HWND hWnd, int bInvert) { return 0; }

/* No window procedure receives the message, so the result is 0. */
intptr_t SendMessage(HWND hWnd, uint32_t Msg, intptr_t wParam, intptr_t lParam) { return 0; }

/* The hot key registration succeeds (nonzero), and so does its removal. */
int RegisterHotKey(HWND hWnd, int id, uint32_t fsModifiers, uint32_t vk) { return 1; }

int UnregisterHotKey(HWND hWnd, int id) { return 1; }
