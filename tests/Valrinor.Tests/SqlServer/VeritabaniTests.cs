/*
 * Integration tests over the migrated SQL database. They cover the Entity Framework unit of work
 * and repository with their change logs, the seed data, login and user lookup, and which
 * announcements each user sees. They also cover parameter lookup, error logging, and raw SQL
 * through ExecuteSql, including a view in a second database. Each step opens its own EFUnitOfWork,
 * so later reads go to the database rather than to entities a context already tracks.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Valrinor.Temel;
using Valrinor.Temel.Araclar;
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Entity.Models;
using Valrinor.Temel.Entity.UnitOfWork;
using Valrinor.Temel.Service.Entity.Models;
using Xunit;
using static Valrinor.Temel.Araclar.Enums;

namespace Valrinor.Tests.SqlServer
{
    /// <summary>
    /// By the time the constructor runs, the shared fixture has already set up the server, the
    /// registry settings and the migrations.
    /// </summary>
    [Collection("SqlServer")]
    public class VeritabaniTests
    {
        private readonly SqlServerFixture _sunucu;
        public VeritabaniTests(SqlServerFixture sunucu) { _sunucu = sunucu; }

        /// <summary>
        /// Adds one entity and saves it under the given user id in a short-lived unit of work; the
        /// Id is read after saving, once the database has assigned it.
        /// </summary>
        private static int Kaydet<T>(T kayit, int kullaniciId) where T : TemelModel
        {
            using (var uow = new EFUnitOfWork(new EFContext()))
            {
                uow.GetRepository<T>().Ekle(kayit);
                uow.DegisiklikleriKaydet(kullaniciId);
                return kayit.Id;
            }
        }

        /// <summary>
        /// All change-log rows for one record of one table, oldest first by Id.
        /// </summary>
        private static _Lannezo_Tml_tLog[] Loglar(int kaynakId, string tablo)
        {
            using (var uow = new EFUnitOfWork(new EFContext()))
                return uow.GetRepository<_Lannezo_Tml_tLog>().GetAll(l => l.KaynakId == kaynakId && l.TabloAdi == tablo).OrderBy(l => l.Id).ToArray();
        }

        [Fact]
        public void Seed_KullanicilariVeParametreleriYazar()
        {
            using (var uow = new EFUnitOfWork(new EFContext()))
            {
                // Seed makes user 1 valrinor as Admin and user 2 demo as a standard user.
                var kullanicilar = uow.GetRepository<_Lannezo_Tml_tKullanici>().GetAll(k => k.Id <= 2).OrderBy(k => k.Id).ToList();
                Assert.Equal(new[] { "valrinor", "demo" }, kullanicilar.Select(k => k.KullaniciAdi));
                Assert.Equal("Admin,StandartKullanici", string.Join(",", kullanicilar.Select(k => k.KullaniciTuru)));
                // Ids 1 to 9 hold the seeded parameters, in this order.
                var parametreler = uow.GetRepository<_Lannezo_Tml_tParametre>().GetAll(p => p.Id <= 9).Select(p => p.NesneAdi).ToList();
                Assert.Equal(new[] { "VarsayilanSirket", "AnasayfaSayfasi", "SirketSecimi", "SolMenuDurum", "TemaRenkKodu", "Firmaismi", "FirmaLogosuYolu", "emailIleGiris", "ValrinorUrl" }, parametreler);
                Assert.Equal("SirketVeritabanlari", uow.ExecuteSql("SELECT name FROM sys.views WHERE object_id = OBJECT_ID(N'[dbo].[SirketVeritabanlari]')").Rows[0][0]);
            }
        }

        [Fact]
        public void EFRepository_EkleBulGuncelleSil_LogYazar()
        {
            var grup = new _Lannezo_Valrinor_tRaporGrup { GrupAdi = "Satış Raporları", AnaSayfadaGozukecekMi = true, FileData = new byte[] { 1, 2, 255 }, GoruntulenmeSirasi = 7 };
            int id;
            using (var uow = new EFUnitOfWork(new EFContext()))
            {
                var repo = uow.GetRepository<_Lannezo_Valrinor_tRaporGrup>();
                repo.Ekle(grup);
                // DegisiklikleriKaydet returns the number of rows written, and its argument is the
                // user id put on the log.
                Assert.Equal(1, uow.DegisiklikleriKaydet(2));
                id = grup.Id;
                Assert.True(id > 0);
            }
            using (var uow = new EFUnitOfWork(new EFContext()))
            {
                var repo = uow.GetRepository<_Lannezo_Valrinor_tRaporGrup>();
                var okunan = repo.GetById(id);
                Assert.Equal(new byte[] { 1, 2, 255 }, okunan.FileData);
                Assert.True(okunan.AnaSayfadaGozukecekMi);
                Assert.Equal(id, repo.Get(g => g.GrupAdi == "Satış Raporları").Id);
                // Get returns the first match, or null when nothing matches.
                Assert.Null(repo.Get(g => g.GrupAdi == "yok"));
                Assert.Single(repo.GetAll(g => g.Id == id && g.GoruntulenmeSirasi == 7));
                // A string condition whose @0 and @1 are filled from the arguments that follow it.
                Assert.Equal(id, repo.GetAll("GrupAdi == @0 && GoruntulenmeSirasi > @1", "Satış Raporları", 6).Single().Id);

                okunan.GrupAdi = "Stok Raporları";
                repo.Guncelle(okunan);
                Assert.Equal(1, uow.DegisiklikleriKaydet(1));
            }
            using (var uow = new EFUnitOfWork(new EFContext()))
            {
                var repo = uow.GetRepository<_Lannezo_Valrinor_tRaporGrup>();
                Assert.Equal("Stok Raporları", repo.GetById(id).GrupAdi);
                // Sil only marks the row: it still reads back, with Silindi true.
                repo.Sil(id);
                uow.DegisiklikleriKaydet(1);
            }
            using (var uow = new EFUnitOfWork(new EFContext()))
            {
                var repo = uow.GetRepository<_Lannezo_Valrinor_tRaporGrup>();
                var silinen = repo.GetById(id);
                Assert.True(silinen.Silindi);
                // SilKalici removes the row, so GetById then returns null.
                repo.SilKalici(silinen);
                uow.DegisiklikleriKaydet(2);
                Assert.Null(repo.GetById(id));
            }

            var loglar = Loglar(id, "_Lannezo_Valrinor_tRaporGrup");
            // Four saves give four logs in order: add by user 2, update by 1, soft delete by 1,
            // hard delete by 2; both deletes are logged as Silindi.
            Assert.Equal("Eklendi,Guncellendi,Silindi,Silindi", string.Join(",", loglar.Select(l => l.LogTuru)));
            Assert.Equal(new[] { 2, 1, 1, 2 }, loglar.Select(l => l.KullaniciId));
            // Kolonlar and Degerler are comma-separated lists whose positions match, as the Id
            // lookup below relies on.
            Assert.Contains("GrupAdi", loglar[1].Kolonlar.Split(','));
            Assert.Contains("Stok Raporları", loglar[1].Degerler.Split(','));
            // the added row's values are those it was saved with, its new Id among them
            Assert.Equal(id.ToString(), loglar[0].Degerler.Split(',')[Array.IndexOf(loglar[0].Kolonlar.Split(','), "Id")]);
        }

        [Fact]
        public void Login_GetKullaniciId_KullaniciHelper()
        {
            var servis = new ValrinorClientService();
            // The seeded admin logs in with admin; a wrong password or an unknown user gives
            // false.
            Assert.True(servis.Login("valrinor", "admin"));
            Assert.False(servis.Login("valrinor", "yanlis"));
            Assert.False(servis.Login("olmayan", "admin"));
            // The demo user's id is 2, and KullaniciHelper returns null for an unknown name.
            Assert.Equal(2, servis.GetKullaniciId("demo", "demo"));
            Assert.Equal("Valrinor Demo Kullanıcı - 1", KullaniciHelper.Getir("demo").TamAdi);
            Assert.Null(KullaniciHelper.Getir("olmayan"));
        }

        [Fact]
        public void DuyurulariGetir_AdminHepsiniStandartYetkiliOlanlariGorur()
        {
            DateTime bugun = DateTime.Today;
            // basGun and bitGun are day offsets from today for the start and end dates. Each byte
            // in demoYetkisi adds a permission row for user 2 with that YetkisiVarMi value.
            _Lannezo_Valrinor_tDuyuru Duyuru(string baslik, bool aktif, int basGun, int bitGun, params byte[] demoYetkisi)
            {
                var d = new _Lannezo_Valrinor_tDuyuru
                {
                    DuyuruTarihi = bugun, DuyuruKullaniciId = 1, DuyuruBasligi = baslik, DuyuruOzeti = "özet", DuyuruIcerigi = "içerik",
                    AktifMi = aktif, DuyuruBaslangicTarihi = bugun.AddDays(basGun), DuyuruBitisTarihi = bugun.AddDays(bitGun)
                };
                foreach (var y in demoYetkisi) d.tDuyuruYetkileri.Add(new _Lannezo_Valrinor_tDuyuruYetkileri { KullaniciId = 2, YetkisiVarMi = y });
                return d;
            }
            // yetkili is active and allowed for user 2, yetkisiz is active with permission 0,
            // pasif is inactive, bitmis ended yesterday, and sonGun ends today with no permission
            // rows.
            Kaydet(Duyuru("D-yetkili", true, -1, 1, 1), 1);
            Kaydet(Duyuru("D-yetkisiz", true, 0, 1, 0), 1);
            Kaydet(Duyuru("D-pasif", false, -1, 1, 1), 1);
            Kaydet(Duyuru("D-bitmis", true, -5, -1, 1), 1);
            Kaydet(Duyuru("D-sonGun", true, -2, 0), 1);
            var ilkGun = Duyuru("D-ilkGun", true, 0, 2);
            // Start moved to 23:00 today, later than the current time for most of the day; the
            // admin list below still expects it.
            ilkGun.DuyuruBaslangicTarihi = bugun.AddHours(23);
            Kaydet(ilkGun, 1);

            var servis = new ValrinorClientService();
            // Admin user 1 gets every active announcement whose dates cover today, with or without
            // permission rows, so pasif and bitmis are left out; the D- filter ignores other rows
            // in the shared database.
            Assert.Equal(new[] { "D-ilkGun", "D-sonGun", "D-yetkili", "D-yetkisiz" }, servis.DuyurulariGetir(1).Select(d => d.DuyuruBasligi).Where(b => b.StartsWith("D-")).OrderBy(b => b));
            var demo = servis.DuyurulariGetir(2);
            // User 2 sees only the announcement whose permission row is set to 1; a row set to 0,
            // or no row at all, hides it.
            Assert.Equal(new[] { "D-yetkili" }, demo.Select(d => d.DuyuruBasligi).Where(b => b.StartsWith("D-")));
            Assert.Equal("içerik", demo.First(d => d.DuyuruBasligi == "D-yetkili").DuyuruIcerigi);
        }

        [Fact]
        public void ParametreHelper_GetirVeDegerGetir()
        {
            // Static parameters include SolMenuDurum, and no Enum parameters are seeded.
            Assert.Contains(ParametreHelper.Getir(ParametreTuru.Static), p => p.NesneAdi == "SolMenuDurum");
            Assert.Empty(ParametreHelper.Getir(ParametreTuru.Enum));
            Assert.True(ParametreHelper.Getir("Parametre").Count >= 9);
            Assert.Equal("Hayır", ParametreHelper.Getir("Parametre", "SirketSecimi").NesneDegeri);
            Assert.Equal("~/Content/img/logo.png", ParametreHelper.Getir(ParametreTuru.Static, "Parametre", "FirmaLogosuYolu").NesneDegeri);
            // FirmaLogosuYolu is stored as Static, so asking for it as type Parametre gives null.
            Assert.Null(ParametreHelper.Getir(ParametreTuru.Parametre, "Parametre", "FirmaLogosuYolu"));
            Assert.Equal("#003363", ParametreHelper.DegerGetir(ParametreTuru.Static, "Parametre", "TemaRenkKodu"));
            // DegerGetir returns the value string alone, or null for an unknown name.
            Assert.Null(ParametreHelper.DegerGetir(ParametreTuru.Static, "Parametre", "Yok"));
        }

        [Fact]
        public void HataLogYaz_VeritabaninaKullaniciylaYazar()
        {
            // The second overload adds the method name; the last argument is the user id stored on
            // the error row.
            new Exception("bozuk").HataLogYaz(HataLogYazTuru.Database, HataLogTuru.UygulamaHatasi, "Test hatası 42", 2);
            new Exception("bozuk").HataLogYaz(HataLogYazTuru.Database, HataLogTuru.UygulamaHatasi, "Test hatası 43", "Metod", 1);

            using (var uow = new EFUnitOfWork(new EFContext()))
            {
                var hata = uow.GetRepository<_Lannezo_Tml_tHataLog>().Get(h => h.HataDetayi == "Test hatası 42");
                Assert.Equal(HataLogTuru.UygulamaHatasi, hata.HataLogTuru);
                Assert.Equal(2, hata.KullaniciId);
                // Writing the error row also writes one change log, with the same user id.
                Assert.Equal(2, Loglar(hata.Id, "_Lannezo_Tml_tHataLog").Single().KullaniciId);
                hata = uow.GetRepository<_Lannezo_Tml_tHataLog>().Get(h => h.HataDetayi == "Test hatası 43");
                Assert.Equal(1, hata.KullaniciId);
                Assert.Equal("Metod", hata.HataninOlustuguMetod);
            }
        }

        [Fact]
        public void ExecuteSql_IkinciVeritabanindakiView()
        {
            // Sets up Sirket01 with a Satis table and a vSatis view outside the project code; the
            // IF guards let each statement run where the object already exists.
            _sunucu.Calistir("master", "IF db_id(N'Sirket01') IS NULL CREATE DATABASE [Sirket01]");
            _sunucu.Calistir("Sirket01", "IF OBJECT_ID(N'dbo.Satis') IS NULL BEGIN CREATE TABLE dbo.Satis (Id int IDENTITY(1,1) PRIMARY KEY, _Cari nvarchar(20), Tutar decimal(18,2), Tarih datetime) "
                + "INSERT INTO dbo.Satis (_Cari, Tutar, Tarih) VALUES (N'C1', 10.5, '2024-01-02'), (N'C2', 3, '2024-01-03'), (N'C1', 7.25, '2024-02-01') END");
            // CREATE VIEW must be the only statement in its batch, so it runs through
            // sp_executesql inside the IF.
            _sunucu.Calistir("Sirket01", "IF NOT EXISTS (SELECT * FROM sys.views WHERE object_id = OBJECT_ID(N'[dbo].[vSatis]')) EXEC dbo.sp_executesql @statement = N'CREATE VIEW dbo.vSatis AS SELECT _Cari, Tutar, Tarih FROM dbo.Satis'");

            using (var uow = new EFUnitOfWork(new EFContext()))
            {
                // A three-part name reaches the other database over the EFContext connection; the
                // two C1 rows are 10.5 and 7.25.
                DataTable dt = uow.ExecuteSql("select * from Sirket01.dbo.vSatis where 1=1 AND [_Cari] = 'C1'");
                Assert.Equal(new[] { 10.5m, 7.25m }, dt.Rows.Cast<DataRow>().Select(r => (decimal)r["Tutar"]));
                Assert.Equal(new DateTime(2024, 2, 1), dt.Rows[1]["Tarih"]);

                dt = uow.ExecuteSql("SELECT TOP 5 * FROM Sirket01.dbo.vSatis WHERE 1=1  Order by  [Tutar]  DESC");
                Assert.Equal(new object[] { 10.5m, 7.25m, 3m }, dt.Rows.Cast<DataRow>().Select(r => r["Tutar"]));

                // In LIKE, [_] matches a literal underscore, so only _Cari qualifies.
                dt = uow.ExecuteSql("SELECT COLUMN_NAME, DATA_TYPE FROM Sirket01.information_schema.columns WHERE table_name ='vSatis' and COLUMN_NAME like '[_]%'");
                Assert.Equal("_Cari|nvarchar", string.Join(";", dt.Rows.Cast<DataRow>().Select(r => r[0] + "|" + r[1])));
                dt = uow.ExecuteSql("SELECT COLUMN_NAME,DATA_TYPE,ORDINAL_POSITION FROM [Sirket01].INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME='vSatis' ");
                // Tarih is the view's third column, datetime at ordinal 3.
                Assert.Equal("Tarih|datetime|3", string.Join("|", dt.Rows[2].ItemArray));
            }
        }

        [Fact]
        public void ExecuteSql_HataliCumle_SqlHatasi()
        {
            using (var context = new EFContext())
            {
                // A failing ExecuteSql throws SqlException and leaves the connection closed.
                Assert.Throws<SqlException>(() => context.ExecuteSql("SELECT * FROM Sirket99.dbo.Yok"));
                Assert.Equal(ConnectionState.Closed, context.Database.Connection.State);
                var hata = Assert.Throws<SqlException>(() => context.Database.ExecuteSqlCommand("UPDATE dbo.YokTablo SET A = 1"));
                // 208 is SQL Server's error number for an invalid object name.
                Assert.Equal(208, hata.Number);
            }
        }
    }
}
