/*
 * Runs the web project under mono with Xsp4.exe from the test output folder, as a child process,
 * and gives the tests browser-like HTTP helpers. Baslat seeds fixture rows, finds the solution
 * folder by walking up from the output directory, picks a free loopback port, starts the server
 * and blocks until it prints its root-directory line. Adres is set only then, so Istemci works
 * only after Baslat. GirisYap posts the sign-in form together with the page's hidden fields, and
 * Sayfa turns any non-200 answer into an exception. Dispose kills the process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Entity.Models;
using Valrinor.Temel.Service.Entity.Models;
using static Valrinor.Temel.Araclar.Enums;

namespace Valrinor.Tests.Web
{
    /// <summary>
    /// Serves 006_Valrinor with the xsp4 stand-in on a free loopback port, started once the SQL
    /// Server stand-in has pointed the registry at its database; adds the pages' test data.
    /// </summary>
    public class SiteSunucusu : IDisposable
    {
        /// <summary>
        /// VeriEkle looks up Rapor1 to tell whether its rows are already in, and SiteTests matches
        /// both names in the page.
        /// </summary>
        public const string Rapor1 = "0 Web Raporu 1";
        public const string Rapor2 = "0 Web Raporu 2";
        /// <summary>
        /// Null until Baslat has seen the server start.
        /// </summary>
        public string Adres { get; private set; }
        private Process sunucu;

        public void Baslat()
        {
            // Every test constructor calls Baslat. After the first call on this fixture instance
            // it returns at once.
            if (sunucu != null)
            {
                return;
            }
            VeriEkle();
            string kok = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(kok, "Valrinor.sln"))) kok = Path.GetDirectoryName(kok.TrimEnd(Path.DirectorySeparatorChar));
            // Port 0 lets the OS choose a free port. The listener is stopped so xsp4 can bind that
            // port.
            TcpListener bos = new TcpListener(IPAddress.Loopback, 0);
            bos.Start();
            int port = ((IPEndPoint)bos.LocalEndpoint).Port;
            bos.Stop();
            string xsp = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Xsp4.exe");
            // UseShellExecute must be false for standard output to be redirected.
            sunucu = Process.Start(new ProcessStartInfo("mono", "\"" + xsp + "\" --root \"" + Path.Combine(kok, "006_Valrinor") + "\" --address 127.0.0.1 --port " + port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Skips lines until one starts with "Root directory". A null line means the output
            // closed, so the loop throws instead of spinning.
            while (!(sunucu.StandardOutput.ReadLine() ?? throw new InvalidOperationException("xsp4 stand-in did not start")).StartsWith("Root directory")) { }
            Adres = "http://127.0.0.1:" + port + "/";
        }

        private static void VeriEkle()
        {
            using (EFContext context = new EFContext())
            {
                // Each test class serving the site has its own copy of this fixture; the rows go in once.
                if (context.tRaporTanimlama.Any(r => r.RaporAdi == Rapor1))
                {
                    return;
                }
                // FileData only needs to be non-empty here.
                _Lannezo_Valrinor_tRaporGrup grup = new _Lannezo_Valrinor_tRaporGrup { GrupAdi = "Web Testi", FileData = new byte[] { 1 } };
                context.tRaporGrup.Add(grup);
                context.SaveChanges();
                _Lannezo_Valrinor_tRaporTanimlama rapor2 = new _Lannezo_Valrinor_tRaporTanimlama { RaporGrupId = grup.Id, RaporAdi = Rapor2, RaporViewAdi = "vWeb", AnasayfadaGosterilsinMi = true };
                // Only user id 2 gets a right, and only to Rapor2; Rapor1 has no rights rows. Rows
                // added through the navigation collection take the report's id on save.
                rapor2.tRaporYetkileri.Add(new _Lannezo_Valrinor_tRaporYetkileri { KullaniciId = 2, YetkisiVarMi = 1 });
                context.tRaporTanimlama.Add(new _Lannezo_Valrinor_tRaporTanimlama { RaporGrupId = grup.Id, RaporAdi = Rapor1, RaporViewAdi = "vWeb", AnasayfadaGosterilsinMi = true });
                context.tRaporTanimlama.Add(rapor2);
                // Three announcements: one with a right for user 2, one with no rights rows, and
                // one marked for the home page.
                _Lannezo_Valrinor_tDuyuru yetkili = Duyuru("W-yetkili");
                yetkili.tDuyuruYetkileri.Add(new _Lannezo_Valrinor_tDuyuruYetkileri { KullaniciId = 2, YetkisiVarMi = 1 });
                context.tDuyuru.Add(yetkili);
                context.tDuyuru.Add(Duyuru("W-yetkisiz"));
                _Lannezo_Valrinor_tDuyuru anaSayfada = Duyuru("W-anasayfa");
                anaSayfada.AnaSayfadaYayinlansinMi = true;
                context.tDuyuru.Add(anaSayfada);
                // webadmin has its own default company, which SiteTests expects to find in the
                // session after sign-in.
                context.tKullanici.Add(new _Lannezo_Tml_tKullanici { KullaniciAdi = "webadmin", KullaniciSifresi = "w1", TamAdi = "Web Admin", KullaniciTuru = KullaniciTuru.Admin, KullaniciGrupId = 1, VarsayilanSirketi = "WebSirketi" });
                context.SaveChanges();
            }
        }

        private static _Lannezo_Valrinor_tDuyuru Duyuru(string baslik)
        {
            // Active, with a window from yesterday to tomorrow, so the announcement is current on
            // whatever day the tests run.
            return new _Lannezo_Valrinor_tDuyuru { DuyuruTarihi = DateTime.Today, DuyuruKullaniciId = 1, DuyuruBasligi = baslik, DuyuruOzeti = "özet", DuyuruIcerigi = "içerik", AktifMi = true, DuyuruBaslangicTarihi = DateTime.Today.AddDays(-1), DuyuruBitisTarihi = DateTime.Today.AddDays(1) };
        }

        /// <summary>A browser of its own: keeps cookies, does not follow redirects.</summary>
        public HttpClient Istemci()
        {
            // Cookies keep the sign-in between requests. AllowAutoRedirect is false so tests can
            // see a 302 and its Location.
            return new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false }) { BaseAddress = new Uri(Adres) };
        }

        /// <summary>Fills in and sends the sign-in form as a browser does.</summary>
        public HttpResponseMessage GirisYap(HttpClient istemci, string kullaniciAdi, string sifre)
        {
            // The form page is fetched first so its hidden fields, such as the view state, can be
            // sent back. The regex expects name, id and value in exactly that order.
            string sayfa = istemci.GetStringAsync("Giris.aspx").Result;
            Dictionary<string, string> alanlar = new Dictionary<string, string>();
            foreach (Match gizli in Regex.Matches(sayfa, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]+\" value=\"([^\"]*)\""))
            {
                // Attribute values come HTML-encoded. They are decoded here because
                // FormUrlEncodedContent encodes them again.
                alanlar[gizli.Groups[1].Value] = WebUtility.HtmlDecode(gizli.Groups[2].Value);
            }
            alanlar["txtKullaniciAdi"] = kullaniciAdi;
            alanlar["txtSifre"] = sifre;
            // Sending the button's name with its caption tells the page which button was pressed.
            alanlar["btnGiris"] = "Giriş";
            // The response is returned unchecked. A successful sign-in is a 302, not a 200.
            return istemci.PostAsync("Giris.aspx", new FormUrlEncodedContent(alanlar)).Result;
        }

        public string Sayfa(HttpClient istemci, string adres)
        {
            HttpResponseMessage yanit = istemci.GetAsync(adres).Result;
            Assert200(yanit);
            return yanit.Content.ReadAsStringAsync().Result;
        }

        private static void Assert200(HttpResponseMessage yanit)
        {
            // The Location header is included so a redirect, for example to sign-in, shows where
            // it pointed.
            if (yanit.StatusCode != HttpStatusCode.OK) throw new InvalidOperationException(yanit.RequestMessage.RequestUri + ": " + (int)yanit.StatusCode + " " + yanit.Headers.Location);
        }

        public void Dispose()
        {
            if (sunucu != null)
            {
                // Kill throws InvalidOperationException when the process has already exited, and
                // that is ignored.
                try { sunucu.Kill(); sunucu.WaitForExit(5000); } catch (InvalidOperationException) { }
            }
        }
    }
}
