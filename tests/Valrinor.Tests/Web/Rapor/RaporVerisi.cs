/*
 * Seeds what the report browser tests read: a company database with a sales table and three views,
 * and in the application database a three-level group chain, two reports in the middle group,
 * three users and per-report rights. View column aliases carry options after the label, such as
 * "arama=evet" and "stil=col-sm-4", which the tests expect the page to turn into search fields and
 * card classes. Everything goes through one EFUnitOfWork and is saved in steps, because later rows
 * need ids assigned by earlier saves. The ids are copied to public fields at the end so tests can
 * build URLs.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Entity.Models;
using Valrinor.Temel.Entity.UnitOfWork;
using Valrinor.Temel.Service.Entity.Models;
using Valrinor.Tests.SqlServer;
using static Valrinor.Temel.Araclar.Enums;

namespace Valrinor.Tests.Web.Rapor
{
    /// <summary>
    /// Report data for the report browser: groups Satış (top) > Bölge Satışları > Ege, each with a picture; in the subgroup the
    /// reports Aylık Satış (a document, two info views, the right for raporcu) and Kâr (no right for raporcu); a company
    /// database RAPORSIRKET with the report's view and the info views; users raporadmin (Admin), raporcu (standard) with
    /// that company and sirketsiz (standard, no company). Passwords equal the user names.
    /// </summary>
    public class RaporVerisi
    {
        /// <summary>
        /// Database name, also set as the VarsayilanSirketi of raporadmin and raporcu, so their
        /// report views run against this database.
        /// </summary>
        public const string Sirket = "RAPORSIRKET";
        /// <summary>
        /// Set only at the end of the constructor, after the last save.
        /// </summary>
        public int UstGrupId, AltGrupId, EgeGrupId, SatisRaporId, KarRaporId;

        public RaporVerisi(SqlServerFixture sunucu)
        {
            // The DB_ID check creates the database only when it does not exist yet.
            sunucu.Calistir("master", "IF DB_ID('" + Sirket + "') IS NULL CREATE DATABASE " + Sirket);
            // Two rows that sum to 1000 + 500 = 1500, the figure the summary card expects. Neither
            // amount is negative, so vBekleyen stays empty.
            sunucu.Calistir(Sirket, "CREATE TABLE tSatis (Cari nvarchar(50), Tutar int, Tarih datetime); INSERT INTO tSatis VALUES (N'Ada Ltd', 1000, '2026-01-05'), (N'Kaya AŞ', 500, '2026-02-07')");
            // Cari and Tarih carry arama=evet and become search fields. Tutar has no option and
            // gets no field. The two aliases use ':' and ',' as separators, and the page output
            // keeps each alias as written.
            sunucu.Calistir(Sirket, "CREATE VIEW vSatis AS SELECT Cari AS [Cari Adı:arama=evet], Tutar AS [Tutar], Tarih AS [Tarih,arama=evet] FROM tSatis");
            // A one-row aggregate view, rendered as a summary card.
            sunucu.Calistir(Sirket, "CREATE VIEW vCiroOzet AS SELECT SUM(Tutar) AS [Toplam Ciro:stil=col-sm-4] FROM tSatis");
            // Tutar < 0 matches neither row, so the view returns no rows.
            sunucu.Calistir(Sirket, "CREATE VIEW vBekleyen AS SELECT Tutar AS [Bekleyen] FROM tSatis WHERE Tutar < 0");

            using (var uow = new EFUnitOfWork(new EFContext()))
            {
                var ust = new _Lannezo_Valrinor_tRaporGrup { UstId = 0, GrupAdi = "Satış", FileData = Resim(Color.Red), GoruntulenmeSirasi = 1 };
                uow.GetRepository<_Lannezo_Valrinor_tRaporGrup>().Ekle(ust);
                // Saving here gives ust its Id before alt uses it as UstId. UstId = 0 makes ust a
                // top-level group.
                uow.DegisiklikleriKaydet(1);
                var alt = new _Lannezo_Valrinor_tRaporGrup { UstId = ust.Id, GrupAdi = "Bölge Satışları", FileData = Resim(Color.Blue), GoruntulenmeSirasi = 1 };
                uow.GetRepository<_Lannezo_Valrinor_tRaporGrup>().Ekle(alt);
                uow.DegisiklikleriKaydet(1);
                var ege = new _Lannezo_Valrinor_tRaporGrup { UstId = alt.Id, GrupAdi = "Ege", FileData = Resim(Color.Yellow), GoruntulenmeSirasi = 1 };
                // ege is not saved until the save that follows the users, and its Id is read only
                // after that.
                uow.GetRepository<_Lannezo_Valrinor_tRaporGrup>().Ekle(ege);

                var satis = new _Lannezo_Valrinor_tRaporTanimlama { RaporGrupId = alt.Id, RaporAdi = "Aylık Satış", RaporViewAdi = "vSatis", GoruntulenmeSirasi = 1 };
                // Kâr uses the same view and differs from Aylık Satış only in its order and in
                // having no rights rows.
                var kar = new _Lannezo_Valrinor_tRaporTanimlama { RaporGrupId = alt.Id, RaporAdi = "Kâr", RaporViewAdi = "vSatis", GoruntulenmeSirasi = 2 };
                uow.GetRepository<_Lannezo_Valrinor_tRaporTanimlama>().Ekle(satis);
                uow.GetRepository<_Lannezo_Valrinor_tRaporTanimlama>().Ekle(kar);
                var kullanicilar = uow.GetRepository<_Lannezo_Tml_tKullanici>();
                var admin = new _Lannezo_Tml_tKullanici { KullaniciAdi = "raporadmin", KullaniciSifresi = "raporadmin", KullaniciTuru = KullaniciTuru.Admin, TamAdi = "Rapor Admin", KullaniciGrupId = 1, VarsayilanSirketi = Sirket };
                var raporcu = new _Lannezo_Tml_tKullanici { KullaniciAdi = "raporcu", KullaniciSifresi = "raporcu", KullaniciTuru = KullaniciTuru.StandartKullanici, TamAdi = "Raporcu", KullaniciGrupId = 2, VarsayilanSirketi = Sirket };
                // No VarsayilanSirketi is set, which is what triggers the company-selection
                // warning.
                var sirketsiz = new _Lannezo_Tml_tKullanici { KullaniciAdi = "sirketsiz", KullaniciSifresi = "sirketsiz", KullaniciTuru = KullaniciTuru.StandartKullanici, TamAdi = "Şirketsiz", KullaniciGrupId = 2 };
                kullanicilar.Ekle(admin);
                kullanicilar.Ekle(raporcu);
                kullanicilar.Ekle(sirketsiz);
                // This save gives satis, raporcu and sirketsiz their Ids before the rows below
                // reference them.
                uow.DegisiklikleriKaydet(1);

                // The default document whose picture is shown when the report opens.
                uow.GetRepository<_Lannezo_Valrinor_tRaporDokumanlari>().Ekle(new _Lannezo_Valrinor_tRaporDokumanlari { RaporID = satis.Id, Adi = "kapak.png", Tipi = "image/png", Veri = Resim(Color.Green), VarsayilanMi = true });
                uow.GetRepository<_Lannezo_Valrinor_tRaporTanimlamaBilgi>().Ekle(new _Lannezo_Valrinor_tRaporTanimlamaBilgi { RaporID = satis.Id, ViewAdi = "vCiroOzet", Aktif = true, Sira = 1 });
                uow.GetRepository<_Lannezo_Valrinor_tRaporTanimlamaBilgi>().Ekle(new _Lannezo_Valrinor_tRaporTanimlamaBilgi { RaporID = satis.Id, ViewAdi = "vBekleyen", Aktif = true, Sira = 2 });
                // Rights rows exist only for Aylık Satış, so raporcu cannot see Kâr. raporadmin is
                // Admin and has no rows.
                uow.GetRepository<_Lannezo_Valrinor_tRaporYetkileri>().Ekle(new _Lannezo_Valrinor_tRaporYetkileri { RaporId = satis.Id, KullaniciId = raporcu.Id, YetkisiVarMi = 1 });
                uow.GetRepository<_Lannezo_Valrinor_tRaporYetkileri>().Ekle(new _Lannezo_Valrinor_tRaporYetkileri { RaporId = satis.Id, KullaniciId = sirketsiz.Id, YetkisiVarMi = 1 });
                uow.DegisiklikleriKaydet(1);

                UstGrupId = ust.Id; AltGrupId = alt.Id; EgeGrupId = ege.Id; SatisRaporId = satis.Id; KarRaporId = kar.Id;
            }
        }

        /// <summary>
        /// Returns an 8×6 PNG filled with one colour. Each group and the document get a different
        /// colour, so their bytes differ.
        /// </summary>
        static byte[] Resim(Color renk)
        {
            using (var resim = new Bitmap(8, 6))
            using (var akis = new MemoryStream())
            {
                using (var g = Graphics.FromImage(resim)) g.Clear(renk);
                resim.Save(akis, ImageFormat.Png);
                return akis.ToArray();
            }
        }
    }
}
