using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Configuration.Internal;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Valrinor.Tests.Mongo
{
    /// <summary>
    /// Starts the MongoDB stand-in (stubs/MongoServer) on a free loopback port and points the appSettings
    /// MongoDbConnectionString and MongoDbName, which MnContext reads, at it.
    /// </summary>
    public class MongoSunucuFixture : IDisposable
    {
        private readonly Process _sunucu;

        public MongoSunucuFixture()
        {
            var kok = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(kok.FullName, "Valrinor.sln"))) kok = kok.Parent;
            var dll = Directory.GetFiles(Path.Combine(kok.FullName, "stubs", "MongoServer", "bin"), "MongoServer.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();

            _sunucu = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" --port 0") { UseShellExecute = false, RedirectStandardOutput = true });
            var satir = _sunucu.StandardOutput.ReadLine();
            Ayarla("MongoDbConnectionString", "mongodb://127.0.0.1:" + satir.Substring(satir.LastIndexOf(':') + 1));
            Ayarla("MongoDbName", "ValrinorTest");
        }

        /// <summary>
        /// Mono reads the configuration once and RefreshSection does not reload it, so the loaded settings are changed in place:
        /// in the program's configuration, or, once System.Web has taken over the configuration system, in its cached appSettings.
        /// </summary>
        private static void Ayarla(string anahtar, string deger)
        {
            var sistem = (IInternalConfigSystem)typeof(ConfigurationManager).GetProperty("ConfigurationSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var ayarOzelligi = sistem.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance);
            if (ayarOzelligi != null)
            {
                var ayar = (Configuration)ayarOzelligi.GetValue(sistem);
                ayar.AppSettings.Settings.Remove(anahtar);
                ayar.AppSettings.Settings.Add(anahtar, deger);
            }
            else
            {
                var ayarlar = (NameValueCollection)sistem.GetSection("appSettings");
                typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ayarlar, false);
                ayarlar[anahtar] = deger;
            }
        }

        public void Dispose()
        {
            _sunucu.Kill();
            _sunucu.WaitForExit();
            _sunucu.Dispose();
        }
    }

    [CollectionDefinition("Mongo")]
    public class MongoKoleksiyonu : ICollectionFixture<MongoSunucuFixture>
    {
    }
}
