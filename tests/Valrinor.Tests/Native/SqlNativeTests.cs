/*
 * Drives the native SQL repository against the shared SQL Server database, with an INI file next
 * to the program supplying the server, user and password. The test creates a table, inserts with
 * parameters, commits one transaction and rolls back another. It then checks the count, the row
 * data, and the error log written for a failing query.
 */
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Valrinor.Temel.Araclar;
using Valrinor.Temel.SqlNative.Context;
using Valrinor.Tests.SqlServer;
using Xunit;

namespace Valrinor.Tests.Native
{
    [Collection("SqlServer")]
    public class SqlNativeTests
    {
        private readonly SqlServerFixture _sunucu;
        public SqlNativeTests(SqlServerFixture sunucu) { _sunucu = sunucu; }

        [Fact]
        public void SqlRepository_IniAyarlariylaSorgularVeIslemleriCalistirir()
        {
            // cfgSqlServer.ini beside the program, written the way SqlConnectionHelper reads it.
            var ini = new IniFile(new FileOperation().GetExePath() + "\\cfgSqlServer.ini");
            // The port comes from the fixture, which takes whatever free port the server picked.
            ini.IniWriteValue(false, "SqlServer", "Sunucu", "127.0.0.1," + _sunucu.Port);
            ini.IniWriteValue(false, "SqlServer", "Kullanici", "sa");
            ini.IniWriteValue(false, "SqlServer", "Sifre", "Valrinor.1");

            var repo = SqlContext.Create(SqlServerFixture.Katalog);
            repo.OpenConnection();
            repo.ExecuteNonQuery("CREATE TABLE NativeOrnek (Alan1 nvarchar(50), Alan4 decimal(18,2))");
            repo.AddParameter(new SqlParameter("@alan1", "düz"));
            repo.AddParameter(new SqlParameter("@alan4", 12.5m));
            repo.ExecuteNonQuery("INSERT INTO NativeOrnek (Alan1, Alan4) VALUES (@alan1, @alan4)");
            // Cleared before the transaction commands, which use literal values.
            repo.ClearParameters();

            repo.BeginTransaction();
            repo.ExecuteNonQuery("INSERT INTO NativeOrnek (Alan1, Alan4) VALUES (N'onaylanan', 1)");
            repo.CommitTransaction();
            repo.BeginTransaction();
            repo.ExecuteNonQuery("INSERT INTO NativeOrnek (Alan1, Alan4) VALUES (N'geri alinan', 2)");
            repo.RollbackTransaction();

            // Only the parameterized row and the committed row remain, so the count is 2.
            Assert.Equal(2, repo.ExecuteScalar("SELECT COUNT(*) FROM NativeOrnek"));
            // Ordered by Alan4 descending, so 12.5 comes before 1.
            DataTable tablo = repo.ExecuteQuery("SELECT Alan1, Alan4 FROM NativeOrnek ORDER BY Alan4 DESC");
            Assert.Equal(new object[] { "düz", 12.5m }, tablo.Rows[0].ItemArray);
            Assert.Equal("onaylanan", tablo.Rows[1]["Alan1"]);

            var hata = Assert.Throws<SqlException>(() => repo.ExecuteQuery("SELECT * FROM Olmayan"));
            string log = File.ReadAllText(Log.Instance.DosyaYolu);
            // The failing query's message, followed by the class and method names, is written to
            // the log file with \n separators.
            Assert.Contains(hata.Message + "\nHatanın oluştuğu yer :\n", log);
            Assert.Contains("SqlRepository -> ExecuteQuery\n", log);
            repo.CloseConnection();
        }
    }
}
