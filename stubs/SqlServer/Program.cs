// Stand-in for SQL Server: listens for TDS on 127.0.0.1 and runs each statement on SQLite, one file per database.
// Usage: dotnet SqlServer.dll --port 14330 --data ./sqldata [--verbose] [--owner-pid N]   (--port 0 picks a free port and prints it; with --owner-pid it ends when that process ends)
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static bool Verbose;

        public static int Main(string[] args)
        {
            int port = 1433;
            string data = "sqldata";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
                else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
                else if (args[i] == "--verbose") Verbose = true;
                else if (args[i] == "--owner-pid" && i + 1 < args.Length) WatchOwner(int.Parse(args[++i]));
                else { Console.Error.WriteLine("usage: SqlServer --port N --data FOLDER [--verbose] [--owner-pid N]"); return 2; }
            }
            data = Path.GetFullPath(data);
            Directory.CreateDirectory(data);
            // Only the loopback address is bound, so unlike SQL Server no other machine can
            // connect.
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SqlServer stand-in listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + " data " + data);
            Console.Out.Flush();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                var t = new Thread(() => new Connection(client, data).Run()) { IsBackground = true };
                t.Start();
            }
        }

        static void WatchOwner(int pid)
        {
            new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(2000);
                    try { if (Process.GetProcessById(pid).HasExited) break; }
                    catch (ArgumentException) { break; }
                }
                Environment.Exit(0);
            }) { IsBackground = true }.Start();
        }

        public static void Log(string s)
        {
            if (Verbose) Console.Error.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff ") + s);
        }
    }
}
