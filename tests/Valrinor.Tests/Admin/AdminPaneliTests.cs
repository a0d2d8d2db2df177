using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Valrinor.Admin;
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Service.Araclar;
using Xunit;

namespace Valrinor.Tests.Admin
{
    [Collection("Admin")]
    public class AdminPaneliTests
    {
        // the test host is not the panel's exe: the service exe sits in the test output folder
        public AdminPaneliTests() { AdminPaneli.appPath = System.AppDomain.CurrentDomain.BaseDirectory; }

        static Control Bul(Form f, string ad) { return f.Controls.Find(ad, true)[0]; }

        static string Durum(Form f) { return Bul(f, "txtSerStatus").Text; }

        static void Tikla(Form f, string ad) { ((Button)Bul(f, ad)).PerformClick(); }

        /// <summary>Kur: the firewall question is answered No.</summary>
        static void Kur(Form f)
        {
            var t = new Timer { Interval = 200 };
            t.Tick += (s, e) =>
            {
                Form soru = Application.OpenForms.Cast<Form>().FirstOrDefault(k => k.GetType().Name == "MessageBoxForm");
                if (soru != null) { t.Stop(); soru.DialogResult = DialogResult.No; }
            };
            t.Start();
            Tikla(f, "btnServisKur");
            t.Dispose();
        }

        static RegistryKey Anahtar()
        {
            return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).CreateSubKey(@"SOFTWARE\SelteRia\Valrinor");
        }

        static AdminPaneli Panel()
        {
            var p = new AdminPaneli();
            p.Show();
            return p;
        }

        [Fact]
        public void Kurulu_degilse_yalnizca_Kur_acik()
        {
            using (var p = Panel())
            {
                Assert.Equal("Servis Kurulu Değil", Durum(p));
                Assert.True(Bul(p, "btnServisKur").Enabled);
                Assert.False(Bul(p, "btnServisKaldir").Enabled || Bul(p, "btnServisBaslat").Enabled || Bul(p, "btnServisDurdur").Enabled);
            }
        }

        [Fact]
        public void Kur_durmus_servisi_gosterir_Kaldir_siler()
        {
            using (var p = Panel())
            {
                Kur(p);
                try
                {
                    // a new panel shows what the last one installed
                    using (var yeni = Panel())
                    {
                        Assert.Equal("Servis Çalışmıyor", Durum(yeni));
                        Assert.True(Bul(yeni, "btnServisBaslat").Enabled && Bul(yeni, "btnServisKaldir").Enabled);
                        Assert.False(Bul(yeni, "btnServisKur").Enabled || Bul(yeni, "btnServisDurdur").Enabled);
                    }
                }
                finally { Tikla(p, "btnServisKaldir"); }
                Assert.Equal("Servis Kurulu Değil", Durum(p));
            }
        }

        [Fact]
        public void Baslat_calisiyor_Durdur_calismiyor()
        {
            using (var p = Panel())
            {
                Kur(p);
                try
                {
                    Tikla(p, "btnServisBaslat");
                    Assert.Equal("Servis Çalışıyor", Durum(p));
                    Assert.True(Bul(p, "btnServisDurdur").Enabled);
                    Assert.False(Bul(p, "btnServisBaslat").Enabled);
                    Tikla(p, "btnServisDurdur");
                    Assert.Equal("Servis Çalışmıyor", Durum(p));
                }
                finally
                {
                    if (Bul(p, "btnServisDurdur").Enabled) Tikla(p, "btnServisDurdur");
                    Tikla(p, "btnServisKaldir");
                }
            }
        }

        [Fact]
        public void Parametreler_kaydedilir_ve_okunur()
        {
            string[] alanlar = { "ServerName", "Catalog", "UserName", "Password" };
            object[] eski;
            using (RegistryKey anahtar = Anahtar())
                eski = alanlar.Select(a => anahtar.GetValue(a)).ToArray();
            try
            {
                using (var f = new Parametreler())
                {
                    f.Show();
                    Bul(f, "txtServerName").Text = "127.0.0.1,1433";
                    Bul(f, "txtCatalog").Text = "ValrinorDb";
                    Bul(f, "txtUserName").Text = "sa";
                    Bul(f, "txtPassword").Text = "Gizli1";
                    Tikla(f, "btnKaydet");
                }
                Assert.Equal("Data Source=127.0.0.1,1433;Initial Catalog =ValrinorDb;User ID =sa;Password=Gizli1; MultipleActiveResultSets = True;", EFContext.GetConnectionString());
                Assert.Equal("ValrinorDb", RegeditHelper.Oku("Catalog"));
                Assert.Equal("470069007A006C0069003100", RegeditHelper.Oku("Password"));
                using (var f = new Parametreler())
                    Assert.Equal("Gizli1", Bul(f, "txtPassword").Text);
            }
            finally
            {
                using (RegistryKey anahtar = Anahtar())
                    for (int i = 0; i < alanlar.Length; i++)
                        if (eski[i] == null) anahtar.DeleteValue(alanlar[i], false); else anahtar.SetValue(alanlar[i], eski[i]);
            }
        }
    }
}
