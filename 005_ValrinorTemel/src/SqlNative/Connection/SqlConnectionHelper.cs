/*
 * Builds SQL Server connection strings for SqlRepository. Server, user and password come from
 * cfgSqlServer.ini next to the executable, and the database name is given per instance.
 */
using System.Data.SqlClient;
using Valrinor.Temel.Araclar;
using Valrinor.Temel.SqlNative.UnitOfWork;

namespace Valrinor.Temel.SqlNative.Connection
{
    public class SqlConnectionHelper : ISqlConnectionHelper
    {
        private readonly string _host;
        private readonly string _userId;
        private readonly string _password;
        private readonly string _catalog;

        public SqlConnectionHelper(string veriTabani)
        {
            var fo = new FileOperation();
            // The ini file is read once, in the constructor, so edits to it affect only helpers
            // created afterwards.
            var ini = new IniFile(fo.GetExePath() + "\\cfgSqlServer.ini");

            _host = ini.IniReadValue(false, "SqlServer", "Sunucu");
            _userId = ini.IniReadValue(false, "SqlServer", "Kullanici");
            _password = ini.IniReadValue(false, "SqlServer", "Sifre");
            _catalog = veriTabani;
        }

        public SqlConnectionStringBuilder CreateConnectionString()
        {
            var connBuilder = new SqlConnectionStringBuilder
            {
                UserID = _userId,
                Password = _password,
                InitialCatalog = _catalog,
                DataSource = _host,
                ApplicationName = "FenberixTemelProjeApp"
            };
            // The builder itself is returned rather than a string, and callers read its
            // ConnectionString.
            return connBuilder;
        }
    }
}
