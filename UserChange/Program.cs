/*
 * Relaunches SYBELOR.exe from this program's directory after every SYBELOR process it finds has
 * exited, and only when started with the single argument "s". It finds those processes by name,
 * and on Linux also takes the parent process if its command line names SYBELOR.exe. It polls each
 * one every 200 ms.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace UserChange
{
    /*
     *  描 述：SYBELOR用户切换程序。注销/切换用户时由SYBELOR以参数 s 启动，
     *        等待启动它的SYBELOR进程结束后，重新启动同目录下的SYBELOR.exe，回到登录窗口。
     */
    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length == 0 || args[0] != "s")
            {
                return;
            }
            //Windows下按进程名找SYBELOR；Mono下托管程序的进程名是mono-sgen，故看父进程（/proc/self/stat的第4项），父进程已结束时第4项是收养本程序的进程
            List<Process> old = new List<Process>(Process.GetProcessesByName("SYBELOR"));
            if (File.Exists("/proc/self/stat"))
            {
                // Index 3 of the space-separated stat line is the parent process ID.
                string ppid = File.ReadAllText("/proc/self/stat").Split(' ')[3];
                if (File.ReadAllText("/proc/" + ppid + "/cmdline").Contains("SYBELOR.exe"))
                {
                    old.Add(Process.GetProcessById(int.Parse(ppid)));
                }
            }
            //Mono下WaitForExit不等待非子进程，故轮询
            foreach (Process p in old)
            {
                while (!p.HasExited)
                {
                    Thread.Sleep(200);
                }
            }
            // The path is built from this assembly's location, not the working directory, so
            // SYBELOR.exe must sit beside it.
            Process.Start(Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "SYBELOR.exe"));
        }
    }
}
