/*
 * Single-bit modifier flags, combined by bitwise OR; MOD_None sets none.
 */
using System;

[Flags]
internal enum HotkeyModifiers : int
{
    MOD_None = 0,
    MOD_ALT = 0x1,
    MOD_CONTROL = 0x2,
    MOD_SHIFT = 0x4,
    MOD_WIN = 0x8
}
