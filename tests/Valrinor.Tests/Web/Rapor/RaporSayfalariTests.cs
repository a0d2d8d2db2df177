/*
 * Tests the report browser page and devextest over HTTP against the running site, signing in as
 * one of the seeded users and checking fragments of the returned HTML. The first test instance
 * seeds the groups, reports, company database and users into a static field, and every instance
 * then starts the site; later instances reuse both. The helpers chain sign-in, fetch and entity
 * decoding, so assertions compare against plain text such as "Bölge Satışları". Ids are read from
 * the seeded data rather than written into the tests, because identity values depend on what was
 * inserted before.
 */
using System.Net;
using System.Net.Http;
using Valrinor.Tests.SqlServer;
using Xunit;

namespace Valrinor.Tests.Web.Rapor
{
    /// <summary>RaporIzlemeListesi's views and devextest through the xsp4 stand-in, signed in as a browser is.</summary>
    [Collection("SqlServer")]
    public class RaporSayfalariTests : IClassFixture<SiteSunucusu>
    {
        private const string Liste = "Moduller/Rapor/RaporIzlemeListesi.aspx";
        /// <summary>
        /// Static because xUnit builds a new instance for every test. The null check in the
        /// constructor makes the rows go in only once, and tests in the "SqlServer" collection run
        /// one at a time, so two instances never run that check together.
        /// </summary>
        private static RaporVerisi veri;
        private readonly SiteSunucusu site;

        public RaporSayfalariTests(SqlServerFixture sql, SiteSunucusu site)
        {
            if (veri == null) veri = new RaporVerisi(sql);
            this.site = site;
            site.Baslat();
        }

        /// <summary>
        /// Each call makes a fresh client with its own cookie jar and signs in with the user name
        /// as the password, which is how RaporVerisi creates its users. The sign-in response is not
        /// checked, so a failed login shows up later as a non-200 error from Sayfa.
        /// </summary>
        private HttpClient Istemci(string kullanici)
        {
            HttpClient istemci = site.Istemci();
            site.GirisYap(istemci, kullanici, kullanici);
            return istemci;
        }

        /// <summary>
        /// Decoding entities lets the expected strings hold literal Turkish letters and
        /// apostrophes. Sayfa has already thrown if the status was not 200.
        /// </summary>
        private string Ac(string kullanici, string adres)
        {
            return WebUtility.HtmlDecode(site.Sayfa(Istemci(kullanici), adres));
        }

        /// <summary>
        /// Opens one report inside the subgroup, for example
        /// RaporGrupId=AltGrupId&amp;ToListRaporId=SatisRaporId.
        /// </summary>
        private string RaporAdresi(int raporId)
        {
            return Liste + "?RaporGrupId=" + veri.AltGrupId + "&ToListRaporId=" + raporId;
        }

        [Fact]
        public void GrupsuzAcilis_UstGruplariListeler()
        {
            // Without RaporGrupId only top-level groups are listed: Satış appears, its child Bölge
            // Satışları does not, and the breadcrumb is empty.
            string sayfa = Ac("raporadmin", Liste);

            Assert.Contains("<a href=/Moduller/Rapor/RaporIzlemeListesi.aspx?RaporGrupId=" + veri.UstGrupId + " class='bp-title bgm-bluegray'><h2 style='font-size:13px!important;'>Satış </h2></a>", sayfa);
            Assert.DoesNotContain("Bölge Satışları", sayfa);
            Assert.Contains("<ol class=\"breadcrumb\"></ol>", sayfa);
        }

        [Fact]
        public void GrupAcilisi_BaslikKartiAltGruplarVeRaporlar()
        {
            string sayfa = Ac("raporadmin", Liste + "?RaporGrupId=" + veri.AltGrupId);

            // The header card goes back to the parent group and shows the group's picture and name.
            Assert.Contains("<a href ='/Moduller/Rapor/RaporIzlemeListesi.aspx?RaporGrupId=" + veri.UstGrupId + "' class='btn btn-danger", sayfa);
            // The group's stored picture is inlined as base64 in the img src, so the test can
            // match its start.
            Assert.Contains("<img class='img-thumbnail img-responsive' onClick='GrupResimGoster(this)' src='data:image/* ;base64,iVBOR", sayfa);
            Assert.Contains("<p style='font-weight: bold;'>Bölge Satışları</p>", sayfa);
            // The child group is a tile with the bgm-bluegray class, while the two reports are
            // tiles without it and link with ToListRaporId.
            Assert.Contains("RaporGrupId=" + veri.EgeGrupId + " class='bp-title bgm-bluegray'><h2 style='font-size:13px!important;'>Ege </h2>", sayfa);
            Assert.Contains("RaporGrupId=" + veri.AltGrupId + "&ToListRaporId=" + veri.SatisRaporId + " class='bp-title'><h2 style='font-size:13px!important;'>Aylık Satış </h2>", sayfa);
            Assert.Contains("RaporGrupId=" + veri.AltGrupId + "&ToListRaporId=" + veri.KarRaporId + " class='bp-title'><h2 style='font-size:13px!important;'>Kâr </h2>", sayfa);
        }

        [Fact]
        public void RaporAcilisi_ResimlerAramaAlanlariVeToList()
        {
            string sayfa = Ac("raporadmin", RaporAdresi(veri.SatisRaporId));

            // Opening a report replaces the group buttons with the report view.
            Assert.DoesNotContain("id=\"RaporGrupButonlariDiv\"", sayfa);
            // The report's attached document is shown with a positive numeric data-id, and the
            // same base64 data is used in data-image and in the img src.
            Assert.Matches("<a href=\"#\" data-id='[1-9][0-9]*' data-image='data:image/\\*;base64,iVBOR[^']+' onclick=\"GrupResimGoster\\(this\\)\"><img src='data:image/\\*;base64,iVBOR", sayfa);
            Assert.Contains("<h2>Aylık Satış</h2>", sayfa);
            // Only the columns marked arama=evet become fields; a datetime column gets the date range picker.
            Assert.Contains("<p class='c-black f-500 m-b-20 m-t-20'>Cari Adı</p> <div class='form-group fg-float'><div class='fg-line'><input id='kontrolsira_0' name='Cari Adı:arama=evet' style='border: 1px solid #ddd;' data-tipi='nvarchar' type='text' class=' form-control input-sm fg-input '>", sayfa);
            // The name attribute keeps the whole view alias, including the comma and the option.
            Assert.Contains("name='Tarih,arama=evet' style='border: 1px solid #ddd;' data-tipi='datetime' type='text' class=' form-control input-sm fg-input reportrange'>", sayfa);
            // Tutar has no arama=evet in vSatis, so it appears nowhere on the page.
            Assert.DoesNotContain("Tutar", sayfa);
            // The hidden field carries the report's RaporViewAdi.
            Assert.Contains("id=\"hdnSelectedTableName\" name=\"hdnSelectedTableName\" value=\"vSatis\"", sayfa);
            Assert.Contains("ToList();//]]>", sayfa);
        }

        [Fact]
        public void RaporYetkisi_YetkisizRaporListelenmezAcilinceGrubaDoner()
        {
            HttpClient istemci = Istemci("raporcu");
            string grup = site.Sayfa(istemci, Liste + "?RaporGrupId=" + veri.AltGrupId);
            // GetAsync is called directly because Sayfa would throw on the expected 302. The same
            // client is reused so the sign-in cookie carries over.
            HttpResponseMessage yanit = istemci.GetAsync(RaporAdresi(veri.KarRaporId)).Result;

            Assert.Contains("ToListRaporId=" + veri.SatisRaporId + " ", grup);
            Assert.DoesNotContain("ToListRaporId=" + veri.KarRaporId + " ", grup);
            // A report the user has no right to sends them back to its group instead of rendering.
            Assert.Equal(HttpStatusCode.Found, yanit.StatusCode);
            Assert.EndsWith("/Moduller/Rapor/RaporIzlemeListesi.aspx?RaporGrupId=" + veri.AltGrupId, yanit.Headers.Location.OriginalString);
            // The report raporcu does have a right to still opens for the same session.
            Assert.Contains("<h2>Aylık Satış</h2>", site.Sayfa(istemci, RaporAdresi(veri.SatisRaporId)));
        }

        [Fact]
        public void RaporAcilisi_SirketSecilmemisse_UyariGosterir()
        {
            // sirketsiz has a right to the report but no VarsayilanSirketi, so the page warns and
            // does not render the report.
            string sayfa = Ac("sirketsiz", RaporAdresi(veri.SatisRaporId));

            Assert.Contains("notify(\"Lütfen menüden şirket seçimi yapınız.\", 'warning', \"\", 2000);", sayfa);
            Assert.DoesNotContain("<h2>Aylık Satış</h2>", sayfa);
        }

        [Fact]
        public void OzetKartlari_TekSatirDegerGosterirSatirsizViewUyarir()
        {
            string sayfa = Ac("raporadmin", RaporAdresi(veri.SatisRaporId));

            // vCiroOzet returns one row, 1000 + 500 = 1500, and its alias "Toplam
            // Ciro:stil=col-sm-4" gives both the label and the column class.
            Assert.Contains("<div class='col-sm-4 text-center'><div class='form-group fg-line'><p class='f-500 m-b-5 f-700'>Toplam Ciro</p><p>1500</p></div></div>", sayfa);
            // vBekleyen filters on Tutar < 0 and matches no row, so an info card names the view
            // instead of showing a value.
            Assert.Contains("<p class='f-500 m-b-5 f-700 c-deeporange'>Bilgi</p><p><b>vBekleyen</b> viewinde kayıt yok tekrar kontrol ediniz.</p>", sayfa);
        }

        [Fact]
        public void RaporGrupYoluHtmlGetir_AnasayfadanGrubaKadarSiralar()
        {
            string sayfa = Ac("raporadmin", Liste + "?RaporGrupId=" + veri.EgeGrupId);

            string yol = "/Moduller/Rapor/RaporIzlemeListesi.aspx?RaporGrupId=";
            // For the third-level group the breadcrumb runs from Anasayfa through each ancestor to
            // the group itself, in that order.
            Assert.Contains("<ol class=\"breadcrumb\"><li><a href=/AnaSayfa.aspx>Anasayfa</a></li><li><a href=" + yol + veri.UstGrupId + ">Satış</a></li><li><a href=" + yol + veri.AltGrupId + ">Bölge Satışları</a></li><li><a href=" + yol + veri.EgeGrupId + ">Ege</a></li></ol>", sayfa);
        }

        [Fact]
        public void Devextest_KullanicilariTablodaListeler()
        {
            string sayfa = Ac("raporadmin", "devextest.aspx");

            Assert.Contains("<table id=\"gv1\">", sayfa);
            // Users are listed in a plain table headed Id, KullaniciAdi, TamAdi, with user 1
            // first.
            Assert.Contains("<tr><th>Id</th><th>KullaniciAdi</th><th>TamAdi</th></tr><tr><td>1</td><td>valrinor</td><td>Fenberix İnovasyon - Admin</td></tr>", sayfa);
            // Users added by RaporVerisi are listed as well.
            Assert.Contains("<td>raporcu</td><td>Raporcu</td></tr>", sayfa);
            Assert.DoesNotContain("dxgvFocusedRow", sayfa);
        }
    }
}
