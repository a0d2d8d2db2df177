/*
 * Checks sign-in, the home page, the header and the announcement list as different users see them.
 * The checks use the rows SiteSunucusu.VeriEkle adds, signing in as webadmin from there and as
 * valrinor and demo. Each test makes its own clients so sessions never mix. Where a right matters,
 * a demo page and an admin page are compared within the same test.
 */
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using Valrinor.Temel.Araclar;
using Valrinor.Tests.SqlServer;
using Xunit;

namespace Valrinor.Tests.Web
{
    /// <summary>The site's pages through the xsp4 stand-in, as a browser sees them.</summary>
    [Collection("SqlServer")]
    public class SiteTests : IClassFixture<SiteSunucusu>
    {
        private readonly SiteSunucusu site;

        public SiteTests(SqlServerFixture sql, SiteSunucusu site)
        {
            this.site = site;
            site.Baslat();
        }

        [Fact]
        public void Giris_DogruSifre_BiletVeSirketVerirAnaSayfayaGonderir()
        {
            HttpClient istemci = site.Istemci();
            HttpResponseMessage yanit = site.GirisYap(istemci, "webadmin", "w1");

            // Success is a 302 to the home page, which the client does not follow.
            Assert.Equal(HttpStatusCode.Found, yanit.StatusCode);
            Assert.Equal("/AnaSayfa.aspx", yanit.Headers.Location.OriginalString);
            string sayfa = site.Sayfa(istemci, "AnaSayfa.aspx");
            // The ticket's name is the user id (the header reads the user by it); the session holds the user's company.
            Assert.Contains("<li class=\"h-user\">Web Admin</li>", sayfa);
            Assert.Contains("encodeURIComponent('WebSirketi')", sayfa);
        }

        [Fact]
        public void Giris_YanlisSifre_MesajGosterirBiletVermez()
        {
            HttpClient istemci = site.Istemci();
            HttpResponseMessage yanit = site.GirisYap(istemci, "valrinor", "yanlis");

            // A wrong password re-renders the form with a 200 and a message.
            Assert.Equal(HttpStatusCode.OK, yanit.StatusCode);
            Assert.Contains("Kullanıcı adı veya şifre hatalı.", yanit.Content.ReadAsStringAsync().Result);
            // The home page still redirects afterwards, which shows that no ticket was issued.
            Assert.Equal(HttpStatusCode.Found, istemci.GetAsync("AnaSayfa.aspx").Result.StatusCode);
        }

        [Fact]
        public void AnaSayfa_Admin_IkiRaporuDaGosterir()
        {
            HttpClient istemci = site.Istemci();
            site.GirisYap(istemci, "valrinor", "admin");
            string sayfa = site.Sayfa(istemci, "AnaSayfa.aspx");

            Assert.Contains("<span id=\"lblRapor1Adi\">Rapor Adı: " + SiteSunucusu.Rapor1 + "</span>", sayfa);
            Assert.Contains("<span id=\"lblRapor2Adi\">Rapor Adı: " + SiteSunucusu.Rapor2 + "</span>", sayfa);
            // One "Tümünü Gör" link for each of the two reports.
            Assert.Equal(2, Regex.Matches(sayfa, ">Tümünü Gör</a>").Count);
            Assert.Contains("Rapor1Listele();Rapor2Listele();", sayfa);
        }

        [Fact]
        public void AnaSayfa_StandartKullanici_YalnizYetkiliRaporuVeParametreSirketi()
        {
            HttpClient istemci = site.Istemci();
            site.GirisYap(istemci, "demo", "demo");
            string sayfa = site.Sayfa(istemci, "AnaSayfa.aspx");

            // demo's only visible report fills the first slot, so it appears as Rapor1Adi even
            // though it is Rapor2. The second card is not rendered.
            Assert.Contains("<span id=\"lblRapor1Adi\">Rapor Adı: " + SiteSunucusu.Rapor2 + "</span>", sayfa);
            Assert.DoesNotContain(SiteSunucusu.Rapor1, sayfa);
            Assert.DoesNotContain("id=\"divRapor2\"", sayfa);
            // demo has no company of its own: the parameter's company is taken.
            Assert.Contains("encodeURIComponent('" + ParametreHelper.Getir("Parametre", "VarsayilanSirket").NesneDegeri + "')", sayfa);
        }

        [Fact]
        public void Header_DuyuruListesi_KullanicininDuyurulari()
        {
            HttpClient demo = site.Istemci();
            site.GirisYap(demo, "demo", "demo");
            string sayfa = site.Sayfa(demo, "AnaSayfa.aspx");
            HttpClient admin = site.Istemci();
            site.GirisYap(admin, "valrinor", "admin");
            string adminSayfasi = site.Sayfa(admin, "AnaSayfa.aspx");

            // The counter in the header must equal the number of announcement items listed.
            int adet = int.Parse(Regex.Match(sayfa, "<i class='tmn-counts'>(\\d+)</i>").Groups[1].Value);
            Assert.Equal(adet, Regex.Matches(sayfa, "<a class='lv-item'").Count);
            Assert.Contains("<div class='lv-title'>W-yetkili</div>", sayfa);
            Assert.DoesNotContain("W-yetkisiz", sayfa);
            // The admin also sees the announcement that has no rights rows.
            Assert.Contains("<div class='lv-title'>W-yetkisiz</div>", adminSayfasi);
        }

        [Fact]
        public void DuyuruIzlemeListesi_KullanicininDuyurulariBaslikVeIcerikleriyle()
        {
            HttpClient demo = site.Istemci();
            site.GirisYap(demo, "demo", "demo");
            string sayfa = site.Sayfa(demo, "Moduller/Duyuru/DuyuruIzlemeListesi.aspx");

            // The content is HTML-encoded in the page, so the expected text is encoded the same
            // way.
            Assert.Contains("<h2>W-yetkili</h2></div><div class='card-body card-padding'>" + HttpUtility.HtmlEncode("içerik") + "</div>", sayfa);
            Assert.DoesNotContain("W-yetkisiz", sayfa);
            Assert.Contains("<li class=\"h-user\">", sayfa);
        }

        [Fact]
        public void AnaSayfa_DuyurularYatay_YalnizAnaSayfadaYayinlananlar()
        {
            HttpClient admin = site.Istemci();
            site.GirisYap(admin, "valrinor", "admin");
            string sayfa = site.Sayfa(admin, "AnaSayfa.aspx");

            // Only the announcement marked AnaSayfadaYayinlansinMi gets a horizontal card.
            Assert.Contains("<div class='card-header'><h2>W-anasayfa</h2>", sayfa);
            Assert.DoesNotContain("<h2>W-yetkisiz</h2>", sayfa);
            // The other announcements still appear in the header list.
            Assert.Contains("<div class='lv-title'>W-yetkisiz</div>", sayfa);
        }
    }
}
