using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Valrinor.Tests.SqlServer;

namespace Valrinor.Tests.Web.DataService
{
    /// <summary>Serves 006_Valrinor with the xsp4 stand-in on a free loopback port (it reads the registry the SQL fixture set) and signs in through Giris.aspx; requests keep the sign-in cookies.</summary>
    public class SiteIstemcisi : IDisposable
    {
        private Process _site;
        private readonly CookieContainer _cerezler = new CookieContainer();
        public string Adres { get; private set; }

        public void Baslat(string kullaniciAdi, string sifre)
        {
            if (_site != null) return;
            string kok = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(kok, "Valrinor.sln"))) kok = Path.GetDirectoryName(kok.TrimEnd(Path.DirectorySeparatorChar));
            string konfig = Path.GetFileName(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar)));
            var dinleyici = new TcpListener(IPAddress.Loopback, 0);
            dinleyici.Start();
            int port = ((IPEndPoint)dinleyici.LocalEndpoint).Port;
            dinleyici.Stop();
            _site = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(kok, "stubs", "Xsp4", "bin", konfig, "net48", "Xsp4.exe") + "\" --root \"" + Path.Combine(kok, "006_Valrinor") + "\" --address 127.0.0.1 --port " + port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            while (!(_site.StandardOutput.ReadLine() ?? throw new InvalidOperationException("xsp4 stand-in did not start")).StartsWith("Root directory")) { }
            Adres = "http://127.0.0.1:" + port;

            string giris = Istek("/Giris.aspx", null, null);
            var form = new StringBuilder();
            foreach (Match m in Regex.Matches(giris, "<input type=\"hidden\" name=\"([^\"]+)\"[^>]*value=\"([^\"]*)\""))
                form.Append(m.Groups[1].Value).Append('=').Append(Uri.EscapeDataString(WebUtility.HtmlDecode(m.Groups[2].Value))).Append('&');
            form.Append("txtKullaniciAdi=" + kullaniciAdi + "&txtSifre=" + sifre + "&btnGiris=Giri%C5%9F");
            Istek("/Giris.aspx", form.ToString(), "application/x-www-form-urlencoded");
        }

        /// <summary>A POST of the form fields, as the site's lists and buttons send them.</summary>
        public string Post(string metot, string form) => Istek("/DataService.asmx/" + metot, form ?? "", "application/x-www-form-urlencoded");

        /// <summary>A JSON POST, as the pages send the rights tables.</summary>
        public string PostJson(string metot, string json) => Istek("/DataService.asmx/" + metot, json, "application/json; charset=utf-8");

        private string Istek(string yol, string govde, string icerikTuru)
        {
            var istek = (HttpWebRequest)WebRequest.Create(Adres + yol);
            istek.CookieContainer = _cerezler;
            istek.AutomaticDecompression = DecompressionMethods.GZip;
            istek.AllowAutoRedirect = false;
            istek.Timeout = 120000;
            if (govde != null)
            {
                istek.Method = "POST";
                istek.ContentType = icerikTuru;
                byte[] veri = Encoding.UTF8.GetBytes(govde);
                using (var akis = istek.GetRequestStream()) akis.Write(veri, 0, veri.Length);
            }
            HttpWebResponse yanit;
            try { yanit = (HttpWebResponse)istek.GetResponse(); }
            catch (WebException ex) when (ex.Response != null) { yanit = (HttpWebResponse)ex.Response; }
            using (yanit)
            using (var okuyucu = new StreamReader(yanit.GetResponseStream(), Encoding.UTF8))
                return okuyucu.ReadToEnd();
        }

        public void Dispose()
        {
            if (_site == null) return;
            try { _site.Kill(); _site.WaitForExit(5000); } catch (InvalidOperationException) { }
        }
    }
}
