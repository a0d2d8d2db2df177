/*
 * Tests the extension methods and helpers from Valrinor.Temel.Araclar directly, with no database
 * or site behind them. Covered are month bounds, mapping DataTable rows to objects, the call path
 * text of an exception, enum descriptions, column ordering, Id and INI text encoding, the
 * GuidString property, file operations and the log file. Each test stands alone; only the file
 * tests touch disk, in a fresh temp folder or the log folder next to the test binaries.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Valrinor.Temel.Araclar;
using Xunit;

namespace Valrinor.Tests.Temel
{
    public class AraclarTests
    {
        /// <summary>
        /// Target type for CastList: Adi starts with a value so the test can see whether a DBNull
        /// cell overwrites it or leaves it.
        /// </summary>
        public class Satir
        {
            public int Id { get; set; }
            public string Adi { get; set; } = "varsayilan";
        }

        [Fact]
        public void AyinIlkVeSonGunu_ArtikYildaSubat()
        {
            // The input has a time of day, but the expected values are at midnight, so both
            // results drop the time; in a leap-year February the last day is the 29th.
            var tarih = new DateTime(2024, 2, 15, 13, 45, 0);
            Assert.Equal(new DateTime(2024, 2, 1), tarih.AyinIlkGunu());
            Assert.Equal(new DateTime(2024, 2, 29), tarih.AyinSonGunu());
        }

        [Fact]
        public void CastList_SatirlariNesneyeCevirir_DbNullVarsayilaniKorur()
        {
            var tablo = new DataTable();
            tablo.Columns.Add("Id", typeof(int));
            tablo.Columns.Add("Adi", typeof(string));
            // The Fazla column has no matching property, and the mapping still succeeds, so
            // CastList ignores surplus columns.
            tablo.Columns.Add("Fazla", typeof(string));
            tablo.Rows.Add(1, "Bir", "x");
            // The second row's Adi is DBNull, and the result keeps the property's initial value
            // for it instead of null.
            tablo.Rows.Add(2, DBNull.Value, "y");

            var liste = tablo.CastList<Satir>();

            Assert.Equal(new[] { 1, 2 }, liste.Select(s => s.Id));
            Assert.Equal(new[] { "Bir", "varsayilan" }, liste.Select(s => s.Adi));
        }

        /// <summary>
        /// NoInlining keeps HataFirlat as its own frame in the stack trace, so MetodAdi can find it
        /// by name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void HataFirlat()
        {
            throw new InvalidOperationException("hata");
        }

        [Fact]
        public void MetodAdi_DistanIceCagriYolu()
        {
            try
            {
                HataFirlat();
            }
            catch (Exception ex)
            {
                string yol = ex.MetodAdi();
                // MetodAdi writes frames as "Class -> Method", outer caller first: the test method
                // must appear before the method that threw.
                int test = yol.IndexOf("AraclarTests -> MetodAdi_DistanIceCagriYolu");
                int firlatan = yol.IndexOf("AraclarTests -> HataFirlat");
                Assert.True(test >= 0 && firlatan > test, yol);
                Assert.EndsWith("----------------------", yol);
            }
        }

        [Fact]
        public void GetEnumDescription_AciklamaYoksaAdi()
        {
            // Eczane and Admin come back as their member names, so they carry no description;
            // ErrorUrl returns text that differs from its name, so that text comes from a
            // description.
            Assert.Equal("Eczane", Enums.MusteriTipi.Eczane.GetEnumDescription());
            Assert.Equal("Admin", Enums.KullaniciTuru.Admin.GetEnumDescription());
            Assert.Equal("error-url", Enums.MesajTuru.ErrorUrl.GetEnumDescription());
        }

        [Fact]
        public void DataTableKolonSirala_OlmayanAdlarAtlanir()
        {
            var tablo = new DataTable();
            tablo.Columns.Add("A");
            tablo.Columns.Add("B");
            tablo.Columns.Add("C");

            // "X" is not a column and is skipped; C and A move to the front in the given order,
            // and the unnamed B follows them.
            Extensions.DataTableKolonSirala(tablo, "C", "X", "A");

            Assert.Equal(new[] { "C", "A", "B" }, tablo.Columns.Cast<DataColumn>().Select(k => k.ColumnName));
        }

        [Fact]
        public void IdSifrele_IdCozGeriVerir_CozulemeyenSifirOlur()
        {
            // The encoded form of the Id contains no digit 1, decodes back to the same number, and
            // text that does not decode gives 0 instead of an exception.
            string sifreli = 1234567890.IdSifrele();
            Assert.DoesNotContain("1", sifreli);
            Assert.Equal(1234567890, sifreli.IdCoz());
            Assert.Equal(0, "bozukmetin".IdCoz());
        }

        [Fact]
        public void GuidString_AdresDostuVeTekil()
        {
            // Two reads of the property give different values, so the getter makes a new value on
            // each read; the result is at most 22 characters and holds no '=', '+' or '/'.
            string a = Extensions.GuidString, b = Extensions.GuidString;
            Assert.NotEqual(a, b);
            Assert.True(a.Length <= 22);
            Assert.DoesNotContain(a, c => c == '=' || c == '+' || c == '/');
        }

        [Fact]
        public void Sifrele_SifreCoz_TekUzunlukGecersiz()
        {
            // Sifrele writes each byte of the encoded text as two hex digits: "Ab" in UTF-16
            // little-endian is 41 00 62 00; an odd-length input cannot form whole bytes, so
            // SifreCoz answers with a message, and null gives an empty string.
            Assert.Equal("41006200", IniFile.Sifrele("Ab", Encoding.Unicode));
            Assert.Equal("Şifre1", IniFile.SifreCoz(IniFile.Sifrele("Şifre1", Encoding.Unicode), Encoding.Unicode));
            Assert.Equal("Geçersiz kod", IniFile.SifreCoz("410", Encoding.Unicode));
            Assert.Equal("", IniFile.SifreCoz(null, Encoding.Unicode));
        }

        [Fact]
        public void FileOperation_KlasorDosyaIslemleri()
        {
            var islem = new FileOperation();
            // A new Guid in the folder name keeps repeated or parallel runs from sharing a folder.
            string klasor = Path.Combine(Path.GetTempPath(), "valrinor-" + Guid.NewGuid().ToString("N"));
            islem.CreateFolder(klasor);
            string dosya = Path.Combine(klasor, "a.txt");
            // Disposing the writer closes the file before the existence check and the delete.
            using (var yazici = islem.CreateText(dosya))
                yazici.Write("x");

            Assert.True(islem.FileExists(dosya));
            Assert.Equal(new[] { dosya }, islem.GetFiles(klasor));
            islem.DeleteFile(dosya);
            Assert.False(islem.FileExists(dosya));
            // Assert.Throws matches the exact type, so GetFiles on a missing folder throws a plain
            // Exception, not a subclass.
            Assert.Throws<Exception>(() => islem.GetFiles(Path.Combine(klasor, "yok")));
            // Directory.Delete without recursion succeeds only because the file was already
            // deleted and the folder is empty.
            Directory.Delete(klasor);
        }

        [Fact]
        public void Log_PrograminYanindakiDosyayaSatirEkler()
        {
            // The Guid makes the message unique, so the last line of the log can only match if it
            // was written by this call.
            string mesaj = "deneme " + Guid.NewGuid();
            Log.Instance.Yaz(mesaj);

            string dosya = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "Log.txt");
            string satir = File.ReadAllLines(dosya).Last();
            Assert.EndsWith(" " + mesaj, satir);
            // A line begins with a 19-character date and time, then a space and the message.
            Assert.True(DateTime.TryParse(satir.Substring(0, 19), out _), satir);
        }
    }
}
