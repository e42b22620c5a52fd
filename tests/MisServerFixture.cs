using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// Data is the program's static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the stand-in office web server and message server (stubs/MisServer) on free loopback ports,
/// over a fresh copy of its data folder, for the tests of the "server" collection.
/// </summary>
public sealed class MisServerFixture : IDisposable
{
    public readonly int WebPort = FreePort(), MsgPort = FreePort();
    public readonly string DataDir = Path.Combine(Path.GetTempPath(), "misdata-" + Guid.NewGuid().ToString("N"));
    private readonly Process server;

    public MisServerFixture()
    {
        CopyDir(Path.Combine(RepoRoot, "stubs", "MisServer", "data"), DataDir);
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MisServer.exe");
        server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + WebPort + " " + MsgPort + " \"" + DataDir + "\"")
        { UseShellExecute = false, RedirectStandardOutput = true });
        server.OutputDataReceived += delegate { };
        server.BeginOutputReadLine();
        for (int i = 0; i < 100; i++)
        {
            try { using (new TcpClient("127.0.0.1", MsgPort)) { } using (new TcpClient("127.0.0.1", WebPort)) { } return; }
            catch (SocketException) { Thread.Sleep(100); }
        }
        throw new InvalidOperationException("MisServer did not start");
    }

    /// <summary>The web server as the client's Data.MISIP names it.</summary>
    public string MISIP { get { return "127.0.0.1:" + WebPort; } }

    public static string RepoRoot
    {
        get
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }

    public static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    private static void CopyDir(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
        foreach (string d in Directory.GetDirectories(from)) CopyDir(d, Path.Combine(to, Path.GetFileName(d)));
    }

    public void Dispose()
    {
        try { server.Kill(); } catch (InvalidOperationException) { }
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }
}

[CollectionDefinition("server")]
public class ServerCollection : ICollectionFixture<MisServerFixture> { }
