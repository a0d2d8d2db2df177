/*
 * Writes plain and encrypted values to a temporary INI file and reads them back. The checks cover
 * a rewrite replacing a value, the encrypted flag round-tripping, the stored text equalling
 * Sifrele with Unicode encoding, and a missing key reading as empty.
 */
using System.IO;
using Valrinor.Temel.Araclar;
using Xunit;

namespace Valrinor.Tests.Native
{
    public class IniFileTests
    {
        [Fact]
        public void YazilanDegerDuzVeSifreliGeriOkunur()
        {
            string yol = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini");
            try
            {
                var ini = new IniFile(yol);
                ini.IniWriteValue(false, "SqlServer", "Sunucu", "127.0.0.1,1433");
                ini.IniWriteValue(true, "SqlServer", "Sifre", "Gizli&1");
                // A second write to the same key replaces the first.
                ini.IniWriteValue(false, "SqlServer", "Sunucu", "localhost");

                Assert.Equal("localhost", ini.IniReadValue(false, "SqlServer", "Sunucu"));
                Assert.Equal("Gizli&1", ini.IniReadValue(true, "SqlServer", "Sifre"));
                Assert.Equal(IniFile.Sifrele("Gizli&1", System.Text.Encoding.Unicode), ini.IniReadValue(false, "SqlServer", "Sifre"));
                Assert.Equal("", ini.IniReadValue(true, "SqlServer", "Yok"));
            }
            finally
            {
                File.Delete(yol);
            }
        }
    }
}
