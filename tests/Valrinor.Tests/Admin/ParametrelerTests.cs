/*
 * Saves four connection settings through the parameters form and checks that they reach the
 * registry, the EF connection string and a newly opened form. The registry values the test touches
 * are read first and put back afterwards, with missing ones deleted. The machine therefore keeps
 * its previous settings even when an assertion fails.
 */
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Valrinor.Admin;
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Service.Araclar;
using Xunit;
using static Valrinor.Tests.Admin.AdminPaneliTests;

namespace Valrinor.Tests.Admin
{
    // In the SqlServer collection, whose fixture gives the registry its own folder before anything reads it.
    [Collection("SqlServer")]
    public class ParametrelerTests : IClassFixture<XvfbFixture>
    {
        /// <summary>
        /// Opens the product key in the 64-bit view of HKLM, creating it when absent; each caller
        /// disposes the key it gets.
        /// </summary>
        static RegistryKey Anahtar()
        {
            return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).CreateSubKey(@"SOFTWARE\SelteRia\Valrinor");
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
                // The expected string is matched character for character, including the spaces
                // around some of the '=' signs.
                Assert.Equal("Data Source=127.0.0.1,1433;Initial Catalog =ValrinorDb;User ID =sa;Password=Gizli1; MultipleActiveResultSets = True;", EFContext.GetConnectionString());
                Assert.Equal("ValrinorDb", RegeditHelper.Oku("Catalog"));
                // The password is not stored as typed, yet the next assertion shows that a new
                // form turns it back into the typed text.
                Assert.Equal("470069007A006C0069003100", RegeditHelper.Oku("Password"));
                using (var f = new Parametreler())
                    Assert.Equal("Gizli1", Bul(f, "txtPassword").Text);
            }
            finally
            {
                // GetValue gave null for a value that did not exist, so those values are deleted;
                // passing false stops DeleteValue from throwing if the value is already gone.
                using (RegistryKey anahtar = Anahtar())
                    for (int i = 0; i < alanlar.Length; i++)
                        if (eski[i] == null) anahtar.DeleteValue(alanlar[i], false); else anahtar.SetValue(alanlar[i], eski[i]);
            }
        }
    }
}
