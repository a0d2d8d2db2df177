/*
 * Writes a value under the machine registry key that both readers use. It checks that Oku and Oku2
 * return it, and that Oku gives an empty string for a value that does not exist.
 */
using Microsoft.Win32;
using Valrinor.Temel.Service.Araclar;
using Xunit;

namespace Valrinor.Tests.Native
{
    public class RegeditHelperTests
    {
        [Fact]
        public void ParametrelerAnahtarindanOkunur()
        {
            // Written where the admin panel's Parametreler keeps the portal settings.
            using (var anahtar = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SelteRia\Valrinor"))
            {
                anahtar.SetValue("NativeTestAlani", "http://localhost/valrinor");
            }

            Assert.Equal("http://localhost/valrinor", RegeditHelper.Oku("NativeTestAlani"));
            Assert.Equal("http://localhost/valrinor", RegeditHelper.Oku2("NativeTestAlani"));
            Assert.Equal("", RegeditHelper.Oku("NativeTestYok"));
        }
    }
}
