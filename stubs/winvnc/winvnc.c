/*
 * Stand-in for the VNC server winvnc\WinVNC.exe that the program starts for remote control
 * (AcceptRemoteDesk, FormCommunicate.MenuInviteControl_Click) and stops by its process name
 * "WinVNC". It serves nothing: it only stays running until it is killed.
 * Built by gcc into the output's winvnc/WinVNC.exe (a native program, so that Mono's
 * Process.GetProcessesByName("WinVNC") finds it).
 */
#include <unistd.h>

int main(void)
{
    for (;;)
        pause();
    return 0;
}
