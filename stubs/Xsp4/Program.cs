// Stand-in for xsp4: serves an ASP.NET site folder (markup, Web.config, bin/) on a loopback port with the runtime's own System.Web.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web.Hosting;

namespace Xsp4
{
    public static class Program
    {
        /// <summary>
        /// xsp4's options: --root DIR, --address ADDR, --port N. Prints the address once it listens.
        /// </summary>
        public static int Main(string[] args)
        {
            string root = ".";
            string address = "127.0.0.1";
            int port = 8080;
            // Only --root, --address and --port are read, and each takes the next argument.
            // Anything else is skipped, including a last option that has no value, while xsp4
            // itself accepts many more options.
            for (int i = 0; i + 1 < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--root": root = args[++i]; break;
                    case "--address": address = args[++i]; break;
                    case "--port": port = int.Parse(args[++i]); break;
                }
            }
            root = Path.GetFullPath(root);
            // The site's app domain loads the host class from the site's bin.
            string kendisi = typeof(Program).Assembly.Location;
            File.Copy(kendisi, Path.Combine(root, "bin", Path.GetFileName(kendisi)), true);

            Site site = new Site(root);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://" + address + ":" + port + "/");
            listener.Start();
            Console.WriteLine("Listening on address: " + address);
            Console.WriteLine("Listening on port: " + port);
            Console.WriteLine("Root directory: " + root);
            // This stub serves until the process is killed, while xsp4 stops when Return is
            // pressed unless it is given --nonstop.
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => site.Serve(context));
            }
        }
    }

    /// <summary>
    /// The site's app domain; made again when ASP.NET unloads it (e.g. after bin changed).
    /// </summary>
    public class Site
    {
        private readonly string root;
        private SiteHost host;

        public Site(string root)
        {
            this.root = root;
        }

        private SiteHost Host(bool yeni)
        {
            lock (this)
            {
                if (host == null || yeni)
                {
                    host = (SiteHost)ApplicationHost.CreateApplicationHost(typeof(SiteHost), "/", root);
                }
                return host;
            }
        }

        public void Serve(HttpListenerContext context)
        {
            try
            {
                HttpListenerRequest request = context.Request;
                Istek istek = new Istek();
                istek.Verb = request.HttpMethod;
                istek.RawUrl = request.RawUrl;
                istek.Protocol = "HTTP/" + request.ProtocolVersion;
                istek.LocalAddress = request.LocalEndPoint.Address.ToString();
                istek.LocalPort = request.LocalEndPoint.Port;
                istek.RemoteAddress = request.RemoteEndPoint.Address.ToString();
                istek.RemotePort = request.RemoteEndPoint.Port;
                istek.Headers = new string[request.Headers.Count][];
                for (int i = 0; i < request.Headers.Count; i++)
                {
                    istek.Headers[i] = new[] { request.Headers.GetKey(i), request.Headers.Get(i) };
                }
                using (MemoryStream govde = new MemoryStream())
                {
                    request.InputStream.CopyTo(govde);
                    istek.Body = govde.ToArray();
                }

                Yanit yanit;
                try
                {
                    yanit = Host(false).Process(istek);
                }
                catch (AppDomainUnloadedException)
                {
                    yanit = Host(true).Process(istek);
                }

                HttpListenerResponse response = context.Response;
                response.StatusCode = yanit.Status;
                response.StatusDescription = yanit.StatusDescription ?? "";
                foreach (string[] baslik in yanit.Headers)
                {
                    if (string.Equals(baslik[0], "Content-Length", StringComparison.OrdinalIgnoreCase)
                        || string.Equals(baslik[0], "Transfer-Encoding", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    if (string.Equals(baslik[0], "Content-Type", StringComparison.OrdinalIgnoreCase))
                    {
                        response.ContentType = baslik[1];
                        continue;
                    }
                    response.Headers.Add(baslik[0], baslik[1]);
                }
                response.ContentLength64 = yanit.Body.Length;
                response.OutputStream.Write(yanit.Body, 0, yanit.Body.Length);
                response.Close();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                try
                {
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
