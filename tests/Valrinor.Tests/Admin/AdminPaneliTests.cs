/*
 * Drives the service admin form through its buttons and checks the status text and which buttons
 * are enabled before install, after install, while running and after removal. Each test shows a
 * real form, clicks buttons by name with PerformClick and reads controls found by name. The
 * install state is therefore shared across panels and across tests, so every test that installs
 * removes the service again in a finally block and the next test starts from the uninstalled
 * state.
 */
using System.Linq;
using System.Windows.Forms;
using Valrinor.Admin;
using Xunit;

namespace Valrinor.Tests.Admin
{
    /// <summary>
    /// Tests in one xunit collection never run in parallel, which these tests need because they all
    /// install and remove the same service.
    /// </summary>
    [Collection("Admin")]
    public class AdminPaneliTests
    {
        // the test host is not the panel's exe: the service exe sits in the test output folder
        public AdminPaneliTests() { AdminPaneli.appPath = System.AppDomain.CurrentDomain.BaseDirectory; }

        /// <summary>
        /// Searches nested controls too and takes the first match; a name that is not found throws
        /// instead of returning null.
        /// </summary>
        internal static Control Bul(Form f, string ad) { return f.Controls.Find(ad, true)[0]; }

        static string Durum(Form f) { return Bul(f, "txtSerStatus").Text; }

        internal static void Tikla(Form f, string ad) { ((Button)Bul(f, ad)).PerformClick(); }

        /// <summary>Kur: the firewall question is answered No.</summary>
        static void Kur(Form f)
        {
            // The firewall question is a modal box, so the click below does not return until the
            // box closes. The timer ticks inside that modal loop, finds the box by its type name
            // and closes it by setting DialogResult, then stops itself so only one box is
            // answered.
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

        /// <summary>
        /// Show raises the form's Load event, which a form that is only constructed never gets.
        /// </summary>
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
                // Reached only when the assertions above passed; it checks that Kaldir left the
                // first panel showing the not-installed status.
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
                    // Stop is still enabled only if an assertion failed while the service was
                    // running, so the service is stopped before it is removed.
                    if (Bul(p, "btnServisDurdur").Enabled) Tikla(p, "btnServisDurdur");
                    Tikla(p, "btnServisKaldir");
                }
            }
        }
    }
}
