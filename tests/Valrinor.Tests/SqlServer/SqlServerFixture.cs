/*
 * Created once for all classes in the SqlServer collection and disposed after them. The
 * constructor finds the solution root, launches the server program as a child process and reads
 * its port from the first output line. It then writes the connection settings to the registry and
 * applies the migrations. Calistir runs setup SQL, and Dispose stops the process and removes the
 * data folder.
 */
using System;
using System.Data.Entity.Migrations;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Text;
using Microsoft.Win32;
using Valrinor.Temel.Araclar;
using Valrinor.Temel.Entity.Context;
using Xunit;

namespace Valrinor.Tests.SqlServer
{
    /// <summary>Shared fixture ([Collection("SqlServer")]): starts the SQL Server stand-in on a free loopback port with a fresh data folder, points the registry key EFContext reads at its database Valrinor, and runs the project's migrations Configuration with its Seed.</summary>
    public class SqlServerFixture : IDisposable
    {
        public const string Katalog = "Valrinor";
        public int Port { get; private set; }
        public string VeriKlasoru { get; private set; }
        private readonly Process _sunucu;

        public SqlServerFixture()
        {
            // Walks up from the test output folder to the folder that holds Valrinor.sln.
            string kok = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(kok, "Valrinor.sln"))) kok = Path.GetDirectoryName(kok.TrimEnd(Path.DirectorySeparatorChar));
            // The folder above the output folder is taken as the build configuration: for
            // bin\Debug\ followed by a framework folder this gives Debug, which selects the
            // matching server build.
            string konfig = Path.GetFileName(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar)));
            string dll = Path.Combine(kok, "stubs", "SqlServer", "bin", konfig, "net10.0", "SqlServer.dll");
            VeriKlasoru = Path.Combine(Path.GetTempPath(), "valrinor-sql-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(VeriKlasoru);

            // Port 0 lets the server choose a free port; this process's id is passed as the owner
            // pid.
            _sunucu = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" --port 0 --data \"" + VeriKlasoru + "\" --owner-pid " + Process.GetCurrentProcess().Id)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            string satir = _sunucu.StandardOutput.ReadLine() ?? throw new InvalidOperationException("SQL Server stand-in did not start: " + dll);
            Port = int.Parse(satir.Split(':')[1].Split(' ')[0]);

            // On Mono the registry is kept in files; a fresh folder keeps the machine's own settings untouched.
            if (Type.GetType("Mono.Runtime") != null && Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(VeriKlasoru, "registry"));
            // The 64-bit view of HKLM receives the address with this port, the catalog, the user,
            // and the password encrypted by Sifrele.
            using (var rk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).CreateSubKey(@"SOFTWARE\SelteRia\Valrinor"))
            {
                rk.SetValue("ServerName", "127.0.0.1," + Port);
                rk.SetValue("Catalog", Katalog);
                rk.SetValue("UserName", "sa");
                rk.SetValue("Password", IniFile.Sifrele("Valrinor.1", Encoding.Unicode));
            }

            // Looked up by name in the EFContext assembly and created with nonPublic set. Update
            // applies pending migrations and then runs Seed.
            var konfigurasyon = (DbMigrationsConfiguration)Activator.CreateInstance(
                typeof(EFContext).Assembly.GetType("Valrinor.Temel.Service.Migrations.Configuration"), true);
            new DbMigrator(konfigurasyon).Update();
        }

        /// <summary>Runs T-SQL on the stand-in outside the project's code (test setup only).</summary>
        public void Calistir(string veritabani, string sql)
        {
            // A fresh connection on each call, to whichever database is named, so master can be
            // used to create others.
            using (var baglanti = new SqlConnection("Data Source=127.0.0.1," + Port + ";Initial Catalog=" + veritabani + ";User ID=sa;Password=x"))
            using (var komut = new SqlCommand(sql, baglanti))
            {
                baglanti.Open();
                komut.ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            // Pooled connections are cleared first, so none stay open to the server being stopped.
            SqlConnection.ClearAllPools();
            // Kill throws InvalidOperationException when the process has already exited, and that
            // is ignored; the folder delete likewise ignores IOException.
            try { _sunucu.Kill(); _sunucu.WaitForExit(5000); } catch (InvalidOperationException) { }
            try { Directory.Delete(VeriKlasoru, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Ties the collection name to the fixture, so xUnit shares one instance across every class
    /// marked with that collection.
    /// </summary>
    [CollectionDefinition("SqlServer")]
    public class SqlServerCollection : ICollectionFixture<SqlServerFixture> { }
}
