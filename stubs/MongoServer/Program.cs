// Stand-in for MongoDB: listens on 127.0.0.1 (port from --port, 0 picks a free one) and keeps the collections in memory.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace MongoServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 27017;
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--port") port = int.Parse(args[i + 1]);

            var dinleyici = new TcpListener(IPAddress.Loopback, port);
            dinleyici.Start();
            // The first line tells the chosen port, so a starter that asked for port 0 can read it.
            Console.WriteLine("MongoServer listening on 127.0.0.1:" + ((IPEndPoint)dinleyici.LocalEndpoint).Port);

            var sunucu = new Sunucu();
            while (true)
            {
                var istemci = dinleyici.AcceptTcpClient();
                new Thread(() => sunucu.Baglanti(istemci)) { IsBackground = true }.Start();
            }
        }
    }
}
