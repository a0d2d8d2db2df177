// Stand-in for xsp4: runs one request through ASP.NET inside the site's app domain.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;
using System.Web.Hosting;

namespace Xsp4
{
    [Serializable]
    public class Istek
    {
        public string Verb;
        public string RawUrl;
        public string Protocol;
        public string LocalAddress;
        public int LocalPort;
        public string RemoteAddress;
        public int RemotePort;
        public string[][] Headers;
        public byte[] Body;
    }

    [Serializable]
    public class Yanit
    {
        public int Status = 200;
        public string StatusDescription = "OK";
        public List<string[]> Headers = new List<string[]>();
        public byte[] Body;
    }

    public class SiteHost : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public Yanit Process(Istek istek)
        {
            IstekIsleyici isleyici = new IstekIsleyici(istek);
            HttpRuntime.ProcessRequest(isleyici);
            isleyici.Bitti.WaitOne();
            isleyici.Yanit.Body = isleyici.Govde.ToArray();
            return isleyici.Yanit;
        }
    }

    public class IstekIsleyici : HttpWorkerRequest
    {
        private readonly Istek istek;
        private readonly string yol;
        private readonly string sorgu;
        private readonly string dosyaYolu;
        private readonly string yolBilgisi;
        public readonly Yanit Yanit = new Yanit();
        public readonly MemoryStream Govde = new MemoryStream();
        public readonly System.Threading.ManualResetEvent Bitti = new System.Threading.ManualResetEvent(false);

        public IstekIsleyici(Istek istek)
        {
            this.istek = istek;
            int soru = istek.RawUrl.IndexOf('?');
            yol = HttpUtility.UrlDecode(soru < 0 ? istek.RawUrl : istek.RawUrl.Substring(0, soru));
            sorgu = soru < 0 ? "" : istek.RawUrl.Substring(soru + 1);
            // "/DataService.asmx/GetRapor": the part after an existing file is the path info.
            dosyaYolu = yol;
            yolBilgisi = "";
            string[] parcalar = yol.Split('/');
            string onEk = "";
            for (int i = 1; i < parcalar.Length; i++)
            {
                onEk += "/" + parcalar[i];
                if (i < parcalar.Length - 1 && File.Exists(MapPath(onEk)))
                {
                    dosyaYolu = onEk;
                    yolBilgisi = yol.Substring(onEk.Length);
                    break;
                }
            }
        }

        public override string GetUriPath() { return yol; }
        public override string GetFilePath() { return dosyaYolu; }
        public override string GetPathInfo() { return yolBilgisi; }
        public override string GetFilePathTranslated() { return MapPath(dosyaYolu); }
        public override string GetQueryString() { return sorgu; }
        public override byte[] GetQueryStringRawBytes() { return Encoding.UTF8.GetBytes(sorgu); }
        public override string GetRawUrl() { return istek.RawUrl; }
        public override string GetHttpVerbName() { return istek.Verb; }
        public override string GetHttpVersion() { return istek.Protocol; }
        public override string GetRemoteAddress() { return istek.RemoteAddress; }
        public override int GetRemotePort() { return istek.RemotePort; }
        public override string GetLocalAddress() { return istek.LocalAddress; }
        public override int GetLocalPort() { return istek.LocalPort; }
        public override string GetServerName() { return istek.LocalAddress; }
        public override string GetAppPath() { return HttpRuntime.AppDomainAppVirtualPath; }
        public override string GetAppPathTranslated() { return HttpRuntime.AppDomainAppPath; }

        public override string MapPath(string virtualPath)
        {
            string goreli = (virtualPath ?? "").TrimStart('/').Replace('/', Path.DirectorySeparatorChar);
            return Path.Combine(HttpRuntime.AppDomainAppPath, goreli);
        }

        private string Baslik(string ad)
        {
            foreach (string[] baslik in istek.Headers)
            {
                if (string.Equals(baslik[0], ad, StringComparison.OrdinalIgnoreCase))
                {
                    return baslik[1];
                }
            }
            return null;
        }

        public override string GetKnownRequestHeader(int index) { return Baslik(GetKnownRequestHeaderName(index)); }
        public override string GetUnknownRequestHeader(string name) { return Baslik(name); }

        public override string[][] GetUnknownRequestHeaders()
        {
            List<string[]> bilinmeyen = new List<string[]>();
            foreach (string[] baslik in istek.Headers)
            {
                if (GetKnownRequestHeaderIndex(baslik[0]) < 0)
                {
                    bilinmeyen.Add(baslik);
                }
            }
            return bilinmeyen.ToArray();
        }

        public override string GetServerVariable(string name)
        {
            switch (name)
            {
                case "SERVER_SOFTWARE": return "xsp4 stand-in";
                case "HTTPS": return "off";
                default: return "";
            }
        }

        public override byte[] GetPreloadedEntityBody() { return istek.Body; }
        public override int GetPreloadedEntityBodyLength() { return istek.Body.Length; }
        public override int GetTotalEntityBodyLength() { return istek.Body.Length; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }
        public override bool IsClientConnected() { return true; }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            Yanit.Status = statusCode;
            Yanit.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            Yanit.Headers.Add(new[] { GetKnownResponseHeaderName(index), value });
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            Yanit.Headers.Add(new[] { name, value });
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            Govde.Write(data, 0, length);
        }

        public override void SendResponseFromMemory(IntPtr data, int length)
        {
            byte[] kopya = new byte[length];
            Marshal.Copy(data, kopya, 0, length);
            Govde.Write(kopya, 0, length);
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (FileStream dosya = File.OpenRead(filename))
            {
                if (length < 0)
                {
                    length = dosya.Length - offset;
                }
                byte[] kopya = new byte[length];
                dosya.Seek(offset, SeekOrigin.Begin);
                int okunan = 0;
                while (okunan < length)
                {
                    okunan += dosya.Read(kopya, okunan, (int)length - okunan);
                }
                Govde.Write(kopya, 0, kopya.Length);
            }
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A flush sends nothing here: output stays in Govde until EndOfRequest and then goes out
        /// as one body with a Content-Length. xsp4 instead writes flushed output to the connection
        /// while the page runs.
        /// </summary>
        public override void FlushResponse(bool finalFlush)
        {
        }

        public override void EndOfRequest()
        {
            Bitti.Set();
        }
    }
}
