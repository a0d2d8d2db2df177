/*
 * An Entity Framework 6 DbContext whose default connection string is built from values in the
 * 64-bit LocalMachine registry view each time a context is created. OnModelCreating wires required
 * one-to-many links between the mapped entity types through explicit foreign keys, and makes any
 * property named Id a key. ExecuteSql lets callers run raw SQL over the same connection and get a
 * DataTable back, opening and closing the connection around the call.
 */
using Valrinor.Temel.Araclar;
using Valrinor.Temel.Service.Entity.Models;
using Valrinor.Temel.Entity.Models;
using System;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Linq;
using System.Text;
using Microsoft.Win32;
namespace Valrinor.Temel.Entity.Context
{
    public class EFContext : DbContext
    {
        /// <summary>
        /// GetConnectionString runs before the base constructor on every new context, so a registry
        /// change takes effect for the next instance.
        /// </summary>
        public EFContext() : base(nameOrConnectionString: GetConnectionString())
        {

        }
        public static string GetConnectionString()
        {
            // Registry64 is fixed, so a 32-bit process still reads the 64-bit key set.
            RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            // CreateSubKey opens the key, or creates it when it is absent, which needs write
            // access to LocalMachine. A newly created empty key leaves all four values blank.
            using (RegistryKey rk = baseKey.CreateSubKey(@"SOFTWARE\SelteRia\Valrinor"))
            {
                string catalog = string.Empty;
                string UserName = string.Empty;
                string Password = string.Empty;
                string DataSource = string.Empty;
                
                if (rk != null)
                {
                    if (rk.GetValue("Catalog") != null)
                        catalog= rk.GetValue("Catalog").ToString();

                    if (rk.GetValue("Password") != null)
                        Password = IniFile.SifreCoz(rk.GetValue("Password").ToString(), System.Text.Encoding.Unicode);

                    
                    if (rk.GetValue("ServerName") != null)
                        DataSource = rk.GetValue("ServerName").ToString();

                    if (rk.GetValue("UserName") != null)
                        UserName = rk.GetValue("UserName").ToString();
                }

                // Any value that is not found stays empty. For example, no ServerName gives "Data
                // Source=;", and that only fails when the connection is opened.
                // MultipleActiveResultSets lets several readers be open on one connection at once.
                return "Data Source=" + DataSource + ";Initial Catalog =" + catalog + ";User ID =" + UserName + ";Password=" + Password + "; MultipleActiveResultSets = True;";
            }
        }

        /// <summary>
        /// Takes a connection string name or a full connection string, passes it straight to
        /// DbContext, and skips the registry entirely.
        /// </summary>
        public EFContext(string _connectionStringName) : base(_connectionStringName)
        {

        }

        public DbSet<_Lannezo_Valrinor_tDuyuru> tDuyuru { get; set; }
        public DbSet<_Lannezo_Valrinor_tRaporTanimlama> tRaporTanimlama { get; set; }
        public DbSet<_Lannezo_Valrinor_tRaporYetkileri> tRaporYetkileri { get; set; }
        public DbSet<_Lannezo_Tml_tHataLog> tHataLog { get; set; }
        public DbSet<_Lannezo_Tml_tKullanici> tKullanici { get; set; }
        public DbSet<_Lannezo_Tml_tKullaniciGrup> tKullaniciGrup { get; set; }
        public DbSet<_Lannezo_Tml_tParametre> tParametre { get; set; }
        public DbSet<_Lannezo_Tml_tLog> tLog { get; set; }
        public DbSet<_Lannezo_Valrinor_tDuyuruYetkileri> tDuyuruYetkileri { get; set; }
        public DbSet<_Lannezo_Valrinor_tRaporGrup> tRaporGrup { get; set; }

        public DbSet<_Lannezo_Valrinor_tTekEkran> tTekEkran { get; set; }
        public DbSet<_Lannezo_Valrinor_tTekEkranDetay> tTekEkranDetay { get; set; }
        public DbSet<_Lannezo_Valrinor_tRaporTanimlamaBilgi> tRaporTanimlamaBilgi { get; set; }
        public DbSet<_Lannezo_Valrinor_tRaporDokumanlari> tRaporDokumanlari { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Each HasRequired/WithMany pair makes the foreign key non-nullable. EF6's default
            // conventions are not removed here, so deleting a parent cascades to these children.
            modelBuilder.Entity<_Lannezo_Tml_tLog>()
                .HasRequired(x => x.tKullanici)
                .WithMany(x => x.tLoglar)
                .HasForeignKey(x => x.KullaniciId);

            modelBuilder.Entity<_Lannezo_Tml_tHataLog>()
                .HasRequired(x => x._Lannezo_Tml_tKullanici)
                .WithMany(x => x.tHataLoglar)
                .HasForeignKey(x => x.KullaniciId);

            modelBuilder.Entity<_Lannezo_Tml_tKullanici>()
                .HasRequired(x => x.tKullaniciGrup)
                .WithMany(x => x.tKullanicilar)
                .HasForeignKey(x => x.KullaniciGrupId);

            modelBuilder.Entity<_Lannezo_Valrinor_tDuyuru>()
                .HasRequired(x => x.tKullanici)
                .WithMany(x => x.tDuyurular)
                .HasForeignKey(x => x.DuyuruKullaniciId);

            modelBuilder.Entity<_Lannezo_Valrinor_tRaporYetkileri>()
                .HasRequired(x => x.tRaporTanimlama)
                .WithMany(x => x.tRaporYetkileri)
                .HasForeignKey(x => x.RaporId);

            modelBuilder.Entity<_Lannezo_Valrinor_tDuyuruYetkileri>()
                .HasRequired(x => x.tDuyuru)
                .WithMany(x => x.tDuyuruYetkileri)
                .HasForeignKey(x => x.DuyuruId);

            modelBuilder.Entity<_Lannezo_Valrinor_tRaporTanimlama>()
                .HasRequired(x => x.tRaporGrup)
                .WithMany(x => x.tRaporlar)
                .HasForeignKey(x => x.RaporGrupId);

            modelBuilder.Entity<_Lannezo_Valrinor_tTekEkranDetay>()
                .HasRequired(x => x.Dashboard)
                .WithMany(x => x.tTekEkranDetay)
                .HasForeignKey(x => x.TekEkranID);

            modelBuilder.Entity<_Lannezo_Valrinor_tRaporTanimlamaBilgi>()
                .HasRequired(x => x.Rapor)
                .WithMany(x => x.tRaporTanimlamaBilgi)
                .HasForeignKey(x => x.RaporID);

            modelBuilder.Entity<_Lannezo_Valrinor_tRaporDokumanlari>()
                .HasRequired(x => x.tRaporTanimlama)
                .WithMany(x => x.tRaporDokumanlari)
                .HasForeignKey(x => x.RaporID);


            // The name test is case-sensitive, so only properties spelled exactly Id are made keys
            // by this rule; TekEkranID and RaporID stay plain foreign keys.
            modelBuilder.Properties()
                                 .Where(p => p.Name == "Id")
                                 .Configure(p => p.IsKey());


            base.OnModelCreating(modelBuilder);
        }

        /// <summary>
        /// Runs raw SQL on the context's own connection and returns the first result set as a
        /// DataTable; the parameters go with the command. A failing query throws its error to the caller.
        /// </summary>
        public DataTable ExecuteSql(string sql, params System.Data.Common.DbParameter[] parametreler)
        {
            DataTable resultDt = new DataTable();

            try
            {
                // The connection is opened only when it is not already open. The finally block
                // closes it whenever it is open afterwards, and that includes a connection that
                // was open before the call.
                if (Database.Connection.State != ConnectionState.Open)
                    Database.Connection.Open();

                using (var cmd = Database.Connection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    // The caller's DbParameter objects themselves are attached to this command, so
                    // they must not belong to another command at the same time.
                    cmd.Parameters.AddRange(parametreler);
                    var rdr = cmd.ExecuteReader();
                    // Load consumes the reader's rows. The reader is closed explicitly because it
                    // is not inside a using block.
                    resultDt.Load(rdr);
                    rdr.Close();
                }
            }
            catch (Exception)
            {

                // The bare throw keeps the original stack trace, and the finally block still
                // closes the connection as the exception leaves.
                throw;
            }
            finally
            {
                if (Database.Connection.State == ConnectionState.Open)
                    Database.Connection.Close();
            }
            return resultDt;
        }

    }
}
