/*
 * Runs the site's DataService.asmx methods end to end, over HTTP against a hosted site and a SQL
 * Server database. DataServiceVerisi is a class fixture: on the first test it builds the DsSirket
 * database from a script, inserts shared users, groups, reports and a dashboard through the entity
 * layer, and signs a client in as an admin. Each test then posts form or JSON bodies through that
 * client, parses the JSON answer and checks it. Failed calls come back as a bare JSON string
 * instead of an object. Tests add their own rows through Ekle and look up soft-deleted ones
 * through Bul. Because the database is shared by the whole class, searches use titles unique to
 * each test.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Linq;
using Newtonsoft.Json.Linq;
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Entity.Models;
using Valrinor.Temel.Entity.UnitOfWork;
using Valrinor.Temel.Service.Entity.Models;
using Valrinor.Tests.SqlServer;
using Xunit;
using static Valrinor.Temel.Araclar.Enums;

namespace Valrinor.Tests.Web.DataService
{
    /// <summary>The rows the data service's tests share: the company database DsSirket, a dealer group with two users, a report on its view and a dashboard with one detail; and a browser signed in to the site as valrinor (Admin).</summary>
    public class DataServiceVerisi
    {
        /// <summary>
        /// Ids of the shared rows, filled by Hazirla and read by the tests to build their requests.
        /// </summary>
        public int Bayiler, Bayi1, Bayi2, RaporGrup, Rapor, Pano, Detay;
        /// <summary>
        /// Stays null until Hazirla has finished, so it also marks the shared data as built.
        /// </summary>
        private HttpClient _istemci;

        public void Hazirla(SqlServerFixture sql, SiteSunucusu site)
        {
            // The test class constructor calls Hazirla for every test; this return makes the
            // script and the inserts run only once per fixture.
            if (_istemci != null) return;
            // The script is split on lines starting with GO, since GO is a batch separator and not
            // SQL; the first batch runs in master and the rest in DsSirket.
            string[] parcalar = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Web", "DataService", "DsSirket.sql")).Split(new[] { "\nGO" }, StringSplitOptions.RemoveEmptyEntries);
            sql.Calistir("master", parcalar[0]);
            foreach (string parca in parcalar.Skip(1)) sql.Calistir("DsSirket", parca);
            // The inserts depend on each other: the group comes before its users, the report group
            // before the report, and the dashboard before its detail, because each takes the Id
            // returned by the previous one.
            Bayiler = DataServiceTests.Ekle(new _Lannezo_Tml_tKullaniciGrup { GrupAdi = "Bayiler" });
            Bayi1 = DataServiceTests.Ekle(new _Lannezo_Tml_tKullanici { KullaniciAdi = "bayi1", KullaniciSifresi = "b1", KullaniciTuru = KullaniciTuru.StandartKullanici, TamAdi = "Bayi Bir", KullaniciGrupId = Bayiler, CariKod = "C001" });
            Bayi2 = DataServiceTests.Ekle(new _Lannezo_Tml_tKullanici { KullaniciAdi = "bayi2", KullaniciSifresi = "b2", KullaniciTuru = KullaniciTuru.StandartKullanici, TamAdi = "Bayi İki", KullaniciGrupId = Bayiler, CariKod = "C002" });
            RaporGrup = DataServiceTests.Ekle(new _Lannezo_Valrinor_tRaporGrup { GrupAdi = "Satış Raporları", FileData = new byte[] { 1 } });
            // The report filters by the current account with _CariKod as the hidden field, sorts
            // by SiparisNo, and has button 1 running an UPDATE matched on the Id column; later
            // tests check each of these.
            Rapor = DataServiceTests.Ekle(new _Lannezo_Valrinor_tRaporTanimlama
            {
                RaporGrupId = RaporGrup, RaporAdi = "Sipariş Listesi", RaporVeriTabaniAdi = "DsSirket", RaporViewAdi = "vSiparis", CariBazliRaporMu = true, FieldAdi = "_CariKod",
                RaporViewSiralamaKolonuAdi = "SiparisNo", SiralamaDegeri = "ASC",
                ButonAdi1 = "Onayla", ButonSqlCumlesi1 = "UPDATE dbo.Siparis SET Durum = N'Onaylandı'", ButonSqlCumlesiEslesmeKolonu1 = "Id", ButonAktiflik1 = true
            });
            Pano = DataServiceTests.Ekle(new _Lannezo_Valrinor_tTekEkran { Baslik = "Satış Panosu", Aktif = true, MenudeGoster = true });
            Detay = DataServiceTests.Ekle(new _Lannezo_Valrinor_tTekEkranDetay { TekEkranID = Pano, RaporID = Rapor, Sira = 1, KolonIsmi = "_CariKod", KolonIsmiUst = "" });
            // Every Post below uses this signed-in admin client unless another client is passed.
            _istemci = site.Istemci();
            site.GirisYap(_istemci, "valrinor", "admin");
        }

        /// <summary>A POST to the data service as the pages send it (form fields, or JSON for the rights tables); the gzipped answer as text.</summary>
        public string Post(string metot, string govde, string icerikTuru = "application/x-www-form-urlencoded", HttpClient istemci = null)
        {
            // The method name is appended to a relative path under the client's base address;
            // .Result waits for the call synchronously.
            HttpResponseMessage yanit = (istemci ?? _istemci).PostAsync("DataService.asmx/" + metot, new StringContent(govde, Encoding.UTF8, icerikTuru)).Result;
            Stream akis = yanit.Content.ReadAsStreamAsync().Result;
            // The body is decompressed only when the response says it is gzipped; otherwise the
            // raw stream is read.
            if (yanit.Content.Headers.ContentEncoding.Contains("gzip")) akis = new GZipStream(akis, CompressionMode.Decompress);
            using (var okuyucu = new StreamReader(akis, Encoding.UTF8)) return okuyucu.ReadToEnd();
        }
    }

    /// <summary>
    /// The SqlServer collection supplies the shared SqlServerFixture injected below, and keeps this
    /// class from running in parallel with the other classes in that collection.
    /// </summary>
    [Collection("SqlServer")]
    public class DataServiceTests : IClassFixture<SiteSunucusu>, IClassFixture<DataServiceVerisi>
    {
        private readonly DataServiceVerisi _s;
        private readonly SiteSunucusu _site;

        public DataServiceTests(SqlServerFixture sql, SiteSunucusu site, DataServiceVerisi veri)
        {
            // The site is started before Hazirla, which needs it to sign in.
            site.Baslat();
            _site = site;
            _s = veri;
            _s.Hazirla(sql, site);
        }

        /// <summary>
        /// Inserts one row in its own unit of work and returns the Id read from the entity after
        /// the save.
        /// </summary>
        internal static int Ekle<T>(T kayit) where T : TemelModel
        {
            using (var uow = new EFUnitOfWork(new EFContext()))
            {
                uow.GetRepository<T>().Ekle(kayit);
                uow.DegisiklikleriKaydet(1);
                return kayit.Id;
            }
        }

        /// <summary>
        /// Reads a row by Id in a fresh context; used to check the Silindi flag on rows the service
        /// deleted.
        /// </summary>
        private static T Bul<T>(int id) where T : TemelModel
        {
            using (var uow = new EFUnitOfWork(new EFContext())) return uow.GetRepository<T>().GetById(id);
        }

        /// <summary>
        /// Parses every answer as a JToken, because error answers are JSON strings and not objects.
        /// </summary>
        private JToken Post(string metot, string form) => JToken.Parse(_s.Post(metot, form));

        /// <summary>
        /// An active announcement visible from today for a week, under user 1.
        /// </summary>
        private int Duyuru(string baslik) => Ekle(new _Lannezo_Valrinor_tDuyuru { DuyuruBasligi = baslik, DuyuruOzeti = "Özet", DuyuruIcerigi = "İçerik", DuyuruKullaniciId = 1, DuyuruTarihi = DateTime.Today, DuyuruBaslangicTarihi = DateTime.Today, DuyuruBitisTarihi = DateTime.Today.AddDays(7), AktifMi = true });

        #region Lists

        [Fact]
        public void GetDuyuruList_AraSiralaSayfala()
        {
            Duyuru("Liste Duyurusu A");
            Duyuru("Liste Duyurusu B");
            // Both titles match; sorted descending the order is B, A, and offset 1 with limit 1
            // skips B, so the page holds A, while total still counts both matches.
            var j = Post("GetDuyuruList", "search=Liste+Duyurusu&sort=DuyuruBasligi&order=desc&offset=1&limit=1");
            Assert.Equal(2, (int)j["total"]);
            Assert.Equal("Liste Duyurusu A", (string)j["rows"].Single()["DuyuruBasligi"]);
        }

        [Fact]
        public void GetRaporList_AramaGrupAdinaDaBakar()
        {
            // "Satış Rap" matches only the group name, so the search also covers the group.
            var j = Post("GetRaporList", "search=Satış+Rap&offset=0&limit=10");
            Assert.Contains(j["rows"], r => (int)r["Id"] == _s.Rapor && (string)r["GrupAdi"] == "Satış Raporları" && (string)r["RaporViewAdi"] == "vSiparis");
        }

        [Fact]
        public void GetRaporveRaporGrupList_RaporVeGrupBulur()
        {
            // This method returns its rows under "total" as an array; an empty search gives an
            // empty array.
            var j = Post("GetRaporveRaporGrupList", "search=Sipariş");
            Assert.Contains(j["total"], r => (string)r["Turu"] == "Rapor" && (int)r["RaporId"] == _s.Rapor && (string)r["GrupAdi"] == "Satış Raporları");
            Assert.Empty(Post("GetRaporveRaporGrupList", "search=")["total"]);
        }

        [Fact]
        public void GetRaporGrupList_UstGrubuYazar()
        {
            // A child of the shared group shows the parent's name, and a top-level group shows the
            // fixed text "Bu Üst Rapor Grubu".
            int alt = Ekle(new _Lannezo_Valrinor_tRaporGrup { GrupAdi = "Satış Alt Grubu", UstId = _s.RaporGrup });
            var j = Post("GetRaporGrupList", "search=Satış&sort=GrupAdi&order=asc&offset=0&limit=10");
            Assert.Equal("Satış Raporları", (string)j["rows"].Single(r => (int)r["Id"] == alt)["UstRaporGrup"]);
            Assert.Equal("Bu Üst Rapor Grubu", (string)j["rows"].Single(r => (int)r["Id"] == _s.RaporGrup)["UstRaporGrup"]);
        }

        [Fact]
        public void GetKullaniciList_GrupAdiylaArar()
        {
            // The search matches the group name and returns its users; descending by name puts
            // bayi2 first.
            var j = Post("GetKullaniciList", "search=Bayiler&sort=KullaniciAdi&order=desc&offset=0&limit=10");
            Assert.Equal(new[] { "bayi2", "bayi1" }, j["rows"].Select(r => (string)r["KullaniciAdi"]).Take(2));
        }

        [Fact]
        public void GetKullaniciGrupList_Arar()
        {
            var j = Post("GetKullaniciGrupList", "search=Bayi&offset=0&limit=10");
            Assert.Equal(1, (int)j["total"]);
            Assert.Equal(_s.Bayiler, (int)j["rows"][0]["Id"]);
        }

        [Fact]
        public void GetParametreList_AciklamadaArar()
        {
            // "Sol men" matches a parameter's description; that parameter comes from the
            // database's own data, not from this class.
            var j = Post("GetParametreList", "search=Sol+men&offset=0&limit=10");
            Assert.Equal("SolMenuDurum", (string)j["rows"].Single()["NesneAdi"]);
        }

        [Fact]
        public void GetDashboardList_AktifligiYaziylaVerir()
        {
            // The Aktif flag comes back as the text "Aktif", not as a boolean.
            var j = Post("GetDashboardList", "search=Satış+Pano&offset=0&limit=10");
            var satir = j["rows"].Single();
            Assert.Equal(_s.Pano, (int)satir["Id"]);
            Assert.Equal("Aktif", (string)satir["Aktif"]);
        }

        [Fact]
        public void GetDashboardDetayList_PanonunDetaylari()
        {
            var j = Post("GetDashboardDetayList", "dashID=" + _s.Pano + "&offset=0&limit=10");
            Assert.Contains(j["rows"], r => (int)r["Id"] == _s.Detay && (string)r["RaporAdi"] == "Sipariş Listesi");
        }

        [Fact]
        public void GetRaporYetkileriList_YetkisizRaporlarSifirla()
        {
            // Rows are sorted by report name in the current culture, and a report the user has no
            // right on is still listed, with YetkisiVarMi 0.
            var j = Post("GetRaporYetkileriList", "Id=" + _s.Bayi1 + "&Type=Kullanici&current=1&rowCount=-1");
            var adlar = j["rows"].Select(r => (string)r["RaporAdi"]).ToList();
            Assert.Equal(adlar.OrderBy(a => a, StringComparer.CurrentCulture), adlar);
            Assert.Equal(0, (int)j["rows"].Single(r => (int)r["RaporId"] == _s.Rapor)["YetkisiVarMi"]);
        }

        [Fact]
        public void GetDuyuruYayinlaList_DuyurulariListeler()
        {
            int id = Duyuru("Yayın Duyurusu");
            var j = Post("GetDuyuruYayinlaList", "Id=" + _s.Bayi1 + "&current=1&rowCount=-1");
            Assert.Equal(0, (int)j["rows"].Single(r => (int)r["DuyuruId"] == id)["YetkisiVarMi"]);
        }

        #endregion

        #region Reports

        [Fact]
        public void GetRapor_ViewiOkur()
        {
            // In the report calls offset is a 1-based page number: sorted by Tutar descending,
            // page 1 of size 2 holds Kitap and Defter. Toplam counts all four rows, and the
            // column's name carries its ":arama=evet" suffix.
            var j = Post("GetRapor", "RaporId=" + _s.Rapor + "&databaseName=DsSirket&sort=Tutar&order=desc&offset=1&limit=2");
            Assert.Equal(4, (int)j["Toplam"]);
            Assert.Equal(new[] { "Kitap", "Defter" }, j["Raporlar"].Select(r => (string)r["Urun:arama=evet"]));
        }

        [Fact]
        public void GetDynamicReportList_SiralarVeIslemButonuKoyar()
        {
            var j = Post("GetDynamicReportList", "ReportId=" + _s.Rapor + "&databaseName=DsSirket&sort=Tutar&order=desc&offset=2&limit=2");
            // Page 2 of size 2 starts with the third row by Tutar, Kalem, which follows Kitap and
            // Defter.
            Assert.Equal(4, (int)j["total"]);
            var satir = j["rows"][0];
            Assert.Equal("Kalem", (string)satir["Urun:arama=evet"]);
            // The hidden filter column _CariKod is left out of the grid rows.
            Assert.Null(satir["_CariKod"]);
            // The İŞLEMLER cell holds a call with the report Id, the row's value in the button's
            // match column Id, and the button name.
            Assert.Contains("ButonIslemYap(" + _s.Rapor + ", \"1\", \"buton1\")", (string)satir["İŞLEMLER"]);
        }

        /// <summary>
        /// A report over every order line, with no account filter, to test search and rights on
        /// plain data.
        /// </summary>
        private int SatirRaporu() => Ekle(new _Lannezo_Valrinor_tRaporTanimlama { RaporGrupId = _s.RaporGrup, RaporAdi = "Tüm Satırlar", RaporVeriTabaniAdi = "DsSirket", RaporViewAdi = "vSiparisSatir", RaporViewSiralamaKolonuAdi = "Id", SiralamaDegeri = "ASC" });

        [Fact]
        public void GetRapor_TumSatirlarAramaVeYetki()
        {
            int rapor = SatirRaporu();
            string form = "RaporId=" + rapor + "&databaseName=DsSirket&offset=1&limit=10";
            Assert.Equal(6, (int)Post("GetRapor", form)["Toplam"]);
            // The search ignores case; GetRapor returns the raw text with a bare "&", unlike the
            // grid list below.
            Assert.Equal(new[] { "Kalem ucu", "Kalem & Silgi" }, Post("GetRapor", form + "&search=kalem")["Raporlar"].Select(r => (string)r["Urun"]));

            // a standard user reads a report only with a right on it
            var bayi = _site.Istemci();
            _site.GirisYap(bayi, "bayi2", "b2");
            // A standard user with no right row gets an error string; the grid method takes
            // ReportId instead of RaporId, so the form is rewritten.
            Assert.Equal("Bir hata oluştu. Hata: Bu raporu görüntüleme yetkiniz yok.", (string)JToken.Parse(_s.Post("GetRapor", form, istemci: bayi)));
            Assert.Equal("Bir hata oluştu. Hata: Bu raporu görüntüleme yetkiniz yok.", (string)JToken.Parse(_s.Post("GetDynamicReportList", form.Replace("RaporId", "ReportId"), istemci: bayi)));
            // Once a right row exists for bayi2, the same request returns all six rows.
            Ekle(new _Lannezo_Valrinor_tRaporYetkileri { RaporId = rapor, KullaniciId = _s.Bayi2, YetkisiVarMi = 1 });
            Assert.Equal(6, (int)JToken.Parse(_s.Post("GetRapor", form, istemci: bayi))["Toplam"]);
        }

        [Fact]
        public void GetDynamicReportList_AramaAlanlariVeHtml()
        {
            string form = "ReportId=" + SatirRaporu() + "&databaseName=DsSirket&offset=1&limit=10";
            // searchText is a JSON object of column to text; grid cells come back HTML-encoded, so
            // "&" reads "&amp;".
            var j = Post("GetDynamicReportList", form + "&searchText=" + Uri.EscapeDataString("{\"Urun\":\"kalem\"}"));
            Assert.Equal(new[] { "Kalem ucu", "Kalem &amp; Silgi" }, j["rows"].Select(r => (string)r["Urun"]));
            // With an empty searchText, the plain search parameter searches across columns; %C3%87
            // is the UTF-8 encoding of "Ç".
            Assert.Equal("Kitap ayracı", System.Net.WebUtility.HtmlDecode((string)Post("GetDynamicReportList", form + "&searchText=&search=ayra")["rows"].Single()["Urun"]));
            Assert.Single(Post("GetDynamicReportList", form + "&searchText=&search=%C3%87izgili")["rows"]);
        }

        [Fact]
        public void GetDynamicReportList_AltRaporSecilenSiparisinSatirlari()
        {
            // The sub-report is found by the name given in AltRaporAdi1, so it must exist under
            // that name; the master's SiparisNo is matched against the detail's SiparisId.
            Ekle(new _Lannezo_Valrinor_tRaporTanimlama { RaporGrupId = _s.RaporGrup, RaporAdi = "Sipariş Satırları", RaporVeriTabaniAdi = "DsSirket", RaporViewAdi = "vSiparisSatir", RaporViewSiralamaKolonuAdi = "Id", SiralamaDegeri = "ASC" });
            int ana = Ekle(new _Lannezo_Valrinor_tRaporTanimlama
            {
                RaporGrupId = _s.RaporGrup, RaporAdi = "Siparişler", RaporVeriTabaniAdi = "DsSirket", RaporViewAdi = "vSiparis", RaporViewSiralamaKolonuAdi = "SiparisNo", SiralamaDegeri = "ASC",
                AltRaporAdi1 = "Sipariş Satırları", AltRaporKeyKolonuMaster1 = "SiparisNo", AltRaporKeyKolonuDetail1 = "SiparisId", AltRaporAktiflik1 = true
            });
            // the second order's ALT RAPORLAR link, its query string passed on as the page's ToList() sends it
            string link = (string)Post("GetDynamicReportList", "ReportId=" + ana + "&databaseName=DsSirket&offset=1&limit=10")["rows"][1]["ALT RAPORLAR"];
            // Takes the query string out of the link's href and parses it into the parameters the
            // page would send.
            var adres = System.Web.HttpUtility.ParseQueryString(System.Text.RegularExpressions.Regex.Match(link, "href='[^?]*\\?([^']*)'").Groups[1].Value);
            var j = Post("GetDynamicReportList", "ReportId=" + adres["ToListRaporId"] + "&databaseName=DsSirket&searchText=&offset=1&limit=100&masterRaporId=" + adres["MasterRaporId"] + "&masterRaporValue=" + adres["MasterRaporValue"] + "&altRaporBtn=" + adres["altRaporBtn"]);
            // Only the lines of the second order come back, in Id order.
            Assert.Equal(new[] { "Kareli defter", "Çizgili defter" }, j["rows"].Select(r => System.Net.WebUtility.HtmlDecode((string)r["Urun"])));
        }

        [Fact]
        public void GetColumnNameList_GizliKolonlar()
        {
            var j = Post("GetColumnNameList", "ReportId=" + _s.Rapor + "&databaseName=DsSirket");
            // The report's hidden field _CariKod is the only column listed.
            Assert.Equal("_CariKod", (string)j["rows"].Single()["COLUMN_NAME"]);
        }

        [Fact]
        public void GetDashboardGridText_Tablo()
        {
            // DDID is the dashboard detail Id; the answer carries the report Id and an HTML table
            // with the report name as a heading and one input per searchable column.
            var j = Post("GetDashboardGridText", "DDID=" + _s.Detay + "&databaseName=DsSirket");
            Assert.Equal(_s.Rapor, (int)j["raporId"]);
            Assert.Contains("<h2>Sipariş Listesi</h2>", (string)j["liste"]);
            Assert.Contains("name='Urun:arama=evet'", (string)j["liste"]);
        }

        [Fact]
        public void ButonSqlCalistir_SatirdaCalisir()
        {
            // Runs button 1 on the row whose Id is 3; Durum 1 means success.
            var j = Post("ButonSqlCalistir", "raporId=" + _s.Rapor + "&databaseName=DsSirket&secilenSatirDegeri=3&hangiButon=buton1");
            Assert.Equal(1, (int)j["Durum"]);
            var rapor = Post("GetRapor", "RaporId=" + _s.Rapor + "&databaseName=DsSirket&offset=1&limit=5")["Raporlar"];
            // Only the third row changes even though the statement has no WHERE, so the service
            // limits it to the selected row through the match column.
            Assert.Equal(new[] { "Yeni", "Yeni", "Onaylandı", "Yeni" }, rapor.Select(r => (string)r["Durum"]));
        }

        #endregion

        #region Saves

        [Fact]
        public void SaveRaporYetkileri_KullaniciyaYetkiVerir()
        {
            // A rights row with Id 0, a right on button 1 and an empty end date, sent in the JSON
            // body the rights page posts.
            string yetki = "{\"Id\":0,\"KullaniciId\":" + _s.Bayi2 + ",\"RaporId\":" + _s.Rapor + ",\"YetkisiVarMi\":1,\"YetkisiVarMiButon1\":1,\"YetkisiVarMiButon2\":0,\"YetkisiVarMiButon3\":0,\"GoruntulenmeBaslangicTarihi\":\"2026-03-01\",\"GoruntulenmeBitisTarihi\":\"\"}";
            _s.Post("SaveRaporYetkileri", "{\"valuesList\":[" + yetki + "],\"Type\":\"Kullanici\"}", "application/json");
            var satir = Post("GetRaporYetkileriList", "Id=" + _s.Bayi2 + "&Type=Kullanici&current=1&rowCount=-1")["rows"].Single(r => (int)r["RaporId"] == _s.Rapor);
            Assert.Equal(1, (int)satir["YetkisiVarMiButon1"]);
            // The list gives dates as day.month.year.
            Assert.Equal("01.03.2026", (string)satir["GoruntulenmeBaslangicTarihi"]);

            // the row as the list gives it, saved back: its dates read in the site's culture come back the same
            satir["GoruntulenmeBitisTarihi"] = "25.06.2026";
            _s.Post("SaveRaporYetkileri", "{\"valuesList\":[" + satir.ToString(Newtonsoft.Json.Formatting.None) + "],\"Type\":\"Kullanici\"}", "application/json");
            satir = Post("GetRaporYetkileriList", "Id=" + _s.Bayi2 + "&Type=Kullanici&current=1&rowCount=-1")["rows"].Single(r => (int)r["RaporId"] == _s.Rapor);
            Assert.Equal("01.03.2026 25.06.2026", satir["GoruntulenmeBaslangicTarihi"] + " " + satir["GoruntulenmeBitisTarihi"]);
        }

        [Fact]
        public void SaveDuyuruYetkileri_GrubunKullanicilarinaVerir()
        {
            int id = Duyuru("Grup Duyurusu");
            // With Type KullaniciGrup, KullaniciId carries the group Id and RaporId the
            // announcement Id, and every user in the group gets the right.
            _s.Post("SaveDuyuruYetkileri", "{\"valuesList\":[{\"Id\":0,\"KullaniciId\":" + _s.Bayiler + ",\"RaporId\":" + id + ",\"YetkisiVarMi\":1}],\"Type\":\"KullaniciGrup\"}", "application/json");
            foreach (int kullanici in new[] { _s.Bayi1, _s.Bayi2 })
                Assert.Equal(1, (int)Post("GetDuyuruYayinlaList", "Id=" + kullanici + "&current=1&rowCount=-1")["rows"].Single(r => (int)r["DuyuruId"] == id)["YetkisiVarMi"]);
        }

        [Fact]
        public void DashboardDetayKaydet_EklerVeAyniSirayiReddeder()
        {
            // The new detail hangs under the shared detail through ustid, with sira 1.
            string form = "id=0&ustid=" + _s.Detay + "&dashboardid=" + _s.Pano + "&raporid=" + _s.Rapor + "&kolonismi=SiparisNo&kolonismiust=_CariKod&sira=1";
            Assert.Equal(1, (int)Post("DashboardDetayKaydet", form)["Result"]);
            var satir = Post("GetDashboardDetayList", "dashID=" + _s.Pano + "&offset=0&limit=10")["rows"].Single(r => (string)r["KolonIsmi"] == "SiparisNo");
            Assert.Equal("Sipariş Listesi", (string)satir["UstRaporAdi"]);
            // The same form saved again is refused, because sira 1 is already taken.
            var hata = Post("DashboardDetayKaydet", form);
            Assert.Equal(0, (int)hata["Result"]);
            Assert.StartsWith("Aynı sıra numarasına ait başka bir tek ekran detay raporu bulunuyor", (string)hata["Message"]);
        }

        [Fact]
        public void GetDashboardDetay_KaydiVerir()
        {
            // The record comes back wrapped under "Entity".
            var j = Post("GetDashboardDetay", "id=" + _s.Detay);
            Assert.Equal(_s.Rapor, (int)j["Entity"]["RaporID"]);
            Assert.Equal("_CariKod", (string)j["Entity"]["KolonIsmi"]);
        }

        #endregion

        #region Deletes

        [Fact]
        public void DeleteDuyuru_ListedenDuser()
        {
            Duyuru("Silinecek Duyuru");
            int id = Duyuru("Silinecek Duyuru");
            // Hata 1 is the success answer here; of the two announcements with the same title,
            // only the deleted one leaves the list and the publish list.
            Assert.Equal(1, (int)Post("DeleteDuyuru", "Id=" + id)["Hata"]);
            Assert.Equal(1, (int)Post("GetDuyuruList", "search=Silinecek+Duyuru&offset=0&limit=10")["total"]);
            Assert.DoesNotContain(Post("GetDuyuruYayinlaList", "Id=" + _s.Bayi1 + "&current=1&rowCount=-1")["rows"], r => (int)r["DuyuruId"] == id);
        }

        [Fact]
        public void DeleteRapor_ListedenDuser()
        {
            int id = Ekle(new _Lannezo_Valrinor_tRaporTanimlama { RaporGrupId = _s.RaporGrup, RaporAdi = "Silinecek Rapor" });
            // A deleted report leaves the report list, the combined search and the rights list.
            Assert.Equal(1, (int)Post("DeleteRapor", "Id=" + id)["Result"]);
            Assert.Equal(0, (int)Post("GetRaporList", "search=Silinecek+Rapor&offset=0&limit=10")["total"]);
            Assert.Empty(Post("GetRaporveRaporGrupList", "search=Silinecek+Rapor")["total"]);
            Assert.DoesNotContain(Post("GetRaporYetkileriList", "Id=" + _s.Bayi1 + "&Type=Kullanici&current=1&rowCount=-1")["rows"], r => (int)r["RaporId"] == id);
        }

        [Fact]
        public void DeleteRaporGrup_RaporuOlaniSilmez()
        {
            // A group that still has reports is not deleted and gives Durum 0; an empty group is
            // deleted.
            Assert.Equal(0, (int)Post("DeleteRaporGrup", "Id=" + _s.RaporGrup)["Durum"]);
            int bos = Ekle(new _Lannezo_Valrinor_tRaporGrup { GrupAdi = "Boş Rapor Grubu" });
            Assert.Equal(1, (int)Post("DeleteRaporGrup", "Id=" + bos)["Durum"]);
            Assert.Equal(0, (int)Post("GetRaporGrupList", "search=Boş+Rapor&offset=0&limit=10")["total"]);
        }

        [Fact]
        public void DeleteKullaniciGrup_KullanicisiOlaniSilmez()
        {
            // A group with users is refused with this exact message; an empty one gives type 1.
            Assert.Equal("Kullanıcı grubu silinemez.Bu kullanici grubuna ait tanımlanmış kullanıcılar bulunmaktadır !", (string)Post("DeleteKullaniciGrup", "Id=" + _s.Bayiler)["message"]);
            int bos = Ekle(new _Lannezo_Tml_tKullaniciGrup { GrupAdi = "Boş Grup" });
            Assert.Equal(1, (int)Post("DeleteKullaniciGrup", "Id=" + bos)["type"]);
            Assert.Equal(0, (int)Post("GetKullaniciGrupList", "search=Boş+Grup&offset=0&limit=10")["total"]);
        }

        [Fact]
        public void DeleteKullanici_ListedenDuser()
        {
            int id = Ekle(new _Lannezo_Tml_tKullanici { KullaniciAdi = "silinecek", KullaniciSifresi = "x", KullaniciTuru = KullaniciTuru.StandartKullanici, KullaniciGrupId = _s.Bayiler });
            // Each delete method reports success under its own key: Satir, type, returnValue.
            Assert.Equal(1, (int)Post("DeleteKullanici", "Id=" + id)["Satir"]);
            Assert.Equal(0, (int)Post("GetKullaniciList", "search=silinecek&offset=0&limit=10")["total"]);
        }

        [Fact]
        public void DeleteParametre_ListedenDuser()
        {
            int id = Ekle(new _Lannezo_Tml_tParametre { ParametreTuru = ParametreTuru.Parametre, SinifAdi = "Test", NesneAdi = "SilinecekParametre", NesneDegeri = "1" });
            Assert.Equal(1, (int)Post("DeleteParametre", "Id=" + id)["type"]);
            Assert.Equal(0, (int)Post("GetParametreList", "search=SilinecekParametre&offset=0&limit=10")["total"]);
        }

        [Fact]
        public void DeleteDashboardDetay_ListedenDuser()
        {
            int id = Ekle(new _Lannezo_Valrinor_tTekEkranDetay { TekEkranID = _s.Pano, RaporID = _s.Rapor, Sira = 5, KolonIsmi = "Silinecek" });
            Assert.Equal(1, (int)Post("DeleteDashboardDetay", "Id=" + id)["returnValue"]);
            Assert.DoesNotContain(Post("GetDashboardDetayList", "dashID=" + _s.Pano + "&offset=0&limit=10")["rows"], r => (int)r["Id"] == id);
        }

        [Fact]
        public void TestDeleteDashboardDetay_Siler()
        {
            int id = Ekle(new _Lannezo_Valrinor_tTekEkranDetay { TekEkranID = _s.Pano, RaporID = _s.Rapor, Sira = 6, KolonIsmi = "Deneme" });
            Assert.Equal(1, (int)Post("TestDeleteDashboardDetay", "Id=" + id)["returnValue"]);
            // The row remains in the table with Silindi set.
            Assert.True(Bul<_Lannezo_Valrinor_tTekEkranDetay>(id).Silindi);
        }

        [Fact]
        public void DeleteDashboard_DetaylariylaSiler()
        {
            int pano = Ekle(new _Lannezo_Valrinor_tTekEkran { Baslik = "Silinecek Pano", Aktif = true });
            int detay = Ekle(new _Lannezo_Valrinor_tTekEkranDetay { TekEkranID = pano, RaporID = _s.Rapor, Sira = 1 });
            // Deleting a dashboard also marks its details Silindi.
            Assert.Equal(1, (int)Post("DeleteDashboard", "Id=" + pano)["returnValue"]);
            Assert.True(Bul<_Lannezo_Valrinor_tTekEkranDetay>(detay).Silindi);
            Assert.Equal(0, (int)Post("GetDashboardList", "search=Silinecek+Pano&offset=0&limit=10")["total"]);
        }

        #endregion

        #region Failing requests

        [Fact]
        public void Liste_GecersizVeritabaniAdi_HataYazar()
        {
            // A database name with extra SQL is rejected with a fixed message.
            Assert.Equal("Bir hata oluştu. Hata: Geçersiz veritabanı adı.", (string)Post("GetRapor", "RaporId=" + _s.Rapor + "&databaseName=DsSirket;DROP"));
        }

        [Fact]
        public void Liste_GecersizSiralama_HataYazar()
        {
            // A sort value holding more than one column is rejected; the two methods word the
            // error differently, and the detail list has no prefix.
            Assert.Equal("Bir hata oluştu. Hata: Geçersiz sıralama.", (string)Post("GetDashboardList", "sort=Baslik+desc,+Id&offset=0&limit=10"));
            Assert.Equal("Hata: Geçersiz sıralama.", (string)Post("GetDashboardDetayList", "dashID=" + _s.Pano + "&sort=Sira+desc,+Id&offset=0&limit=10"));
        }

        [Fact]
        public void Silme_IdYok_HataYazar()
        {
            // With no Id in the body the answer is Hata 0 with a message, not an HTTP error.
            var j = Post("DeleteDuyuru", "");
            Assert.Equal(0, (int)j["Hata"]);
            Assert.False(string.IsNullOrEmpty((string)j["Mesaj"]));
        }

        [Fact]
        public void Kaydetme_OlmayanKayit_HataYazar()
        {
            // An Id with no row fails to save, and the message starts with the save error prefix.
            var j = Post("DashboardDetayKaydet", "id=999999&dashboardid=" + _s.Pano + "&raporid=" + _s.Rapor + "&sira=9");
            Assert.Equal(0, (int)j["Result"]);
            Assert.StartsWith("Kaydedilirken bir hata oluştu.Hata: ", (string)j["Message"]);
        }

        [Fact]
        public void ButonSqlCalistir_ArgumanEksik_HataYazar()
        {
            // A missing raporId and an unknown button name both give the same message.
            var j = Post("ButonSqlCalistir", "databaseName=DsSirket&secilenSatirDegeri=1&hangiButon=buton1");
            Assert.Equal("Bu butonun çalışması için gerekli argümanlar mevcut değil. Daha sonra tekrar deneyiniz.", (string)j["Mesaj"]);
            j = Post("ButonSqlCalistir", "raporId=" + _s.Rapor + "&databaseName=DsSirket&secilenSatirDegeri=1&hangiButon=buton9");
            Assert.Equal("Bu butonun çalışması için gerekli argümanlar mevcut değil. Daha sonra tekrar deneyiniz.", (string)j["Mesaj"]);
        }

        #endregion
    }
}
