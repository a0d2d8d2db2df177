/*
 * Seeds the database after migrations run: it creates a SQL view of company database names, then
 * adds starter user groups, users and parameter rows only where the tables or names show they are
 * missing. Seed can run again on later migrations, so each step has a guard: an existence check in
 * SQL, the current row count of tParametre, or a lookup on NesneAdi. Parameter rows are saved one
 * at a time, so each following Count() reads the state that the earlier step left in the database.
 */
namespace Valrinor.Temel.Service.Migrations
{
    using static Valrinor.Temel.Araclar.Enums;
    using Valrinor.Temel.Entity.Context;
    using Valrinor.Temel.Entity.Models;
    using Valrinor.Temel.Service.Entity.Models;
    using System;
    using System.Data.Entity.Migrations;
    using System.Linq;

    /// <summary>
    /// Migration settings for EFContext; Seed below runs after the database is brought up to date.
    /// </summary>
    internal sealed class Configuration : DbMigrationsConfiguration<EFContext>
    {
        public Configuration()
        {
            // Lets Entity Framework apply model changes without an explicit migration class for
            // each one.
            this.AutomaticMigrationsEnabled = true;
        }

        /// <summary>
        /// Each block here must be safe to repeat, because Seed runs again against a database that
        /// already holds data.
        /// </summary>
        protected override void Seed(EFContext context)
        {
            //SirketVeritabanlari view create
            String SirketVeritabanlariViewCreate = @"IF NOT EXISTS (SELECT * FROM sys.views WHERE object_id = OBJECT_ID(N'[dbo].[SirketVeritabanlari]')) EXEC dbo.sp_executesql @statement = N' CREATE VIEW dbo.SirketVeritabanlari AS SELECT SIRKET AS DatabaseName FROM NETSIS.dbo.SIRKETLER30 '";
            // The view is created through sp_executesql because SQL Server requires CREATE VIEW to
            // be the only statement in its batch. The IF NOT EXISTS check on sys.views stops a
            // second run from failing on the existing view. The view exposes the SIRKET column of
            // another database's SIRKETLER30 table as DatabaseName.
            context.Database.ExecuteSqlCommand(SirketVeritabanlariViewCreate);

            int Say;


            //Şifre (admin,demo) - (Grup1,Grup2)
            if(context.tKullaniciGrup.Count() == 0 && context.tKullanici.Count() == 0)
            {
                // Reached only when both the group and user tables are empty; if either holds a
                // row, no groups or users are added.
                _Lannezo_Tml_tKullaniciGrup KullaniciGrup1 = new _Lannezo_Tml_tKullaniciGrup();
                KullaniciGrup1.Id = 1;
                KullaniciGrup1.GrupAdi = "Yöneticiler";
                context.tKullaniciGrup.Add(KullaniciGrup1);

                _Lannezo_Tml_tKullanici Kullanici = new _Lannezo_Tml_tKullanici();
                Kullanici.Id = 1;
                Kullanici.KullaniciAdi = "valrinor";
                Kullanici.KullaniciSifresi = "admin";
                Kullanici.KullaniciTuru = KullaniciTuru.Admin;
                Kullanici.TamAdi = "Fenberix İnovasyon - Admin";
                // Points at group Id 1, added just above; the single SaveChanges at the end of
                // this block writes both.
                Kullanici.KullaniciGrupId = 1;
                context.tKullanici.Add(Kullanici);

                _Lannezo_Tml_tKullaniciGrup KullaniciGrup2 = new _Lannezo_Tml_tKullaniciGrup();
                KullaniciGrup2.Id = 2;
                KullaniciGrup2.GrupAdi = "Kullanıcılar";
                context.tKullaniciGrup.Add(KullaniciGrup2);

                _Lannezo_Tml_tKullanici Kullanici2 = new _Lannezo_Tml_tKullanici();
                Kullanici2.Id = 2;
                Kullanici2.KullaniciAdi = "demo";
                Kullanici2.KullaniciSifresi = "demo";
                Kullanici2.KullaniciTuru = KullaniciTuru.StandartKullanici;
                Kullanici2.TamAdi = "Valrinor Demo Kullanıcı - 1";
                // Links the demo user to the second group, Id 2.
                Kullanici2.KullaniciGrupId = 2;
                context.tKullanici.Add(Kullanici2);

                context.SaveChanges();
            }

            // Parameters are added in stages gated by count: an empty table gets two rows, a count
            // of 2 gets SirketSecimi, 3 gets SolMenuDurum and 4 gets three more. From empty, one
            // run goes 0, 2, 3, 4, then 7. A table with any other count, such as 5 or 6, skips
            // every later count stage.
            Say = context.tParametre.Count();
            if (Say == 0)
            {
                _Lannezo_Tml_tParametre Parametre = new _Lannezo_Tml_tParametre();
                Parametre.ParametreTuru = ParametreTuru.Static;
                Parametre.SinifAdi = "Parametre";
                Parametre.NesneAdi = "VarsayilanSirket";
                Parametre.NesneDegeri = "";
                Parametre.NesneAciklama = "Rapor verilerinin alınacağı şirket veritabanı adı.";
                // Both rows of this first stage are stored with Silindi set to true; the later
                // rows do not set it.
                Parametre.Silindi = true;
                context.tParametre.Add(Parametre);
                // Saving after each Add matters because Count() queries the database, so the
                // checks that follow would not see unsaved rows.
                context.SaveChanges();

                _Lannezo_Tml_tParametre Parametre1 = new _Lannezo_Tml_tParametre();
                Parametre1.ParametreTuru = ParametreTuru.Static;
                Parametre1.SinifAdi = "Parametre";
                Parametre1.NesneAdi = "AnasayfaSayfasi";
                Parametre1.NesneDegeri = "~/AnaSayfa.aspx";
                Parametre1.NesneAciklama = "Anasayfadaki yüklenecek sayfa URL olarak belirtilmelidir. Ör: ~/Moduller/Rapor/VideoGoruntule.aspx";
                Parametre1.Silindi = true;
                context.tParametre.Add(Parametre1);
                context.SaveChanges();
            }
            Say = context.tParametre.Count();
            // Only a table that holds exactly the two first-stage rows gets this row, which raises
            // the count to 3 for the next check.
            if (Say == 2)
            {
                _Lannezo_Tml_tParametre Parametre2 = new _Lannezo_Tml_tParametre();
                Parametre2.ParametreTuru = ParametreTuru.Static;
                Parametre2.SinifAdi = "Parametre";
                Parametre2.NesneAdi = "SirketSecimi";
                Parametre2.NesneDegeri = "Hayır";
                Parametre2.NesneAciklama = "Şirket seçim panelini aktif eder. Ör: Evet / Hayır";
                context.tParametre.Add(Parametre2);
                context.SaveChanges();
            }
            Say = context.tParametre.Count();
            if (Say == 3)
            {
                _Lannezo_Tml_tParametre Parametre3 = new _Lannezo_Tml_tParametre();
                Parametre3.ParametreTuru = ParametreTuru.Static;
                Parametre3.SinifAdi = "Parametre";
                Parametre3.NesneAdi = "SolMenuDurum";
                Parametre3.NesneDegeri = "Kapalı";
                Parametre3.NesneAciklama = "Sol menünün sürekli açık veya kapalı gelmesini sağlar. Ör: Açık / Kapalı";
                context.tParametre.Add(Parametre3);
                context.SaveChanges();
            }
            Say = context.tParametre.Count();
            // This stage adds three rows at once, leaving seven. No later count check looks past
            // 4, so these rows are never added twice.
            if (Say == 4)
            {
                _Lannezo_Tml_tParametre Parametre4 = new _Lannezo_Tml_tParametre();
                Parametre4.ParametreTuru = ParametreTuru.Static;
                Parametre4.SinifAdi = "Parametre";
                Parametre4.NesneAdi = "TemaRenkKodu";
                Parametre4.NesneDegeri = "#003363";
                Parametre4.NesneAciklama = "Valrinor Teması'nın belirli kısımlarının rengini değiştirebilirsiniz. Boş geçilmesi durumunda default : #2196f3(mavi) olacaktır";
                context.tParametre.Add(Parametre4);
                context.SaveChanges();

                Parametre4 = new _Lannezo_Tml_tParametre();
                Parametre4.ParametreTuru = ParametreTuru.Static;
                Parametre4.SinifAdi = "Parametre";
                Parametre4.NesneAdi = "Firmaismi";
                Parametre4.NesneDegeri = "Valrinor - Görsel İş Zekası Analiz";
                Parametre4.NesneAciklama = "Anasayfada üst kısımdaki firma ismi";
                context.tParametre.Add(Parametre4);
                context.SaveChanges();

                Parametre4 = new _Lannezo_Tml_tParametre();
                Parametre4.ParametreTuru = ParametreTuru.Static;
                Parametre4.SinifAdi = "Parametre";
                Parametre4.NesneAdi = "FirmaLogosuYolu";
                Parametre4.NesneDegeri = "~/Content/img/logo.png";
                Parametre4.NesneAciklama = "Logo yolu Ör: ~/Content/img/logo.png";
                context.tParametre.Add(Parametre4);
                context.SaveChanges();
            }

            // From here rows are checked by NesneAdi rather than by count, so each is added once
            // whatever else the table holds. On a fresh database this brings the total to nine
            // rows.
            if (context.tParametre.Where(b => b.NesneAdi == "emailIleGiris").Count() == 0)
            {
                _Lannezo_Tml_tParametre Parametre5 = new _Lannezo_Tml_tParametre();
                Parametre5.ParametreTuru = ParametreTuru.Static;
                Parametre5.SinifAdi = "Parametre";
                Parametre5.NesneAdi = "emailIleGiris";
                // Stores whatever the helper's emailIleGiris member holds when Seed runs; later
                // changes to the helper do not update this row.
                Parametre5.NesneDegeri = Valrinor.Temel.Araclar.SessionParametreHelper.emailIleGiris;
                Parametre5.NesneAciklama = "Kullanıcıların emailine gönderilen şifre ile giriş sağlayabilmesini aktif eder. Ör: Evet / Hayır";
                context.tParametre.Add(Parametre5);
                context.SaveChanges();
            }

            if (context.tParametre.Where(b => b.NesneAdi == "ValrinorUrl").Count() == 0)
            {
                _Lannezo_Tml_tParametre Parametre6 = new _Lannezo_Tml_tParametre();
                Parametre6.ParametreTuru = ParametreTuru.Static;
                Parametre6.SinifAdi = "Parametre";
                Parametre6.NesneAdi = "ValrinorUrl";
                // Same pattern as above: inserted once, with the helper's ValrinorUrl value at
                // seed time.
                Parametre6.NesneDegeri = Valrinor.Temel.Araclar.SessionParametreHelper.ValrinorUrl;
                Parametre6.NesneAciklama = "Valrinor'nın giriş linki";
                context.tParametre.Add(Parametre6);
                context.SaveChanges();
            }

        }
    }
}
