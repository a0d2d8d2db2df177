/*
 * Checks that DpContext takes its connection strings from appSettings. DpContext runs in a
 * separate application domain whose configuration file holds only two of the three keys, and the
 * values it read are passed back through domain data.
 */
using System;
using System.IO;
using Valrinor.Temel.Dapper.Context;
using Xunit;

namespace Valrinor.Tests.Native
{
    public class DpContextTests
    {
        [Fact]
        public void BaglantiDizeleriAppSettingstenOkunurEksikAnahtarBosKalir()
        {
            // DpContext reads the program's own config file, so it runs in a domain whose config
            // holds two of the three keys.
            string config = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".config");
            // The Dapper value is written with %26 and the expected strings hold & in its place.
            File.WriteAllText(config, "<configuration><appSettings>"
                + "<add key=\"DapperConnectionString\" value=\"Server=a;Password=x%26y\" />"
                + "<add key=\"NetsisConnectionString\" value=\"Server=n\" />"
                + "</appSettings></configuration>");
            var alan = AppDomain.CreateDomain("DpContext", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = config
            });
            try
            {
                alan.DoCallBack(Oku);
                var sonuc = (string[])alan.GetData("sonuc");
                // connectionString and nowConnectionString both come from the Dapper key,
                // netsisConnectionString comes from its own key, and the absent third key leaves
                // lastConnectionString empty.
                Assert.Equal(new[] { "Server=a;Password=x&y", "Server=a;Password=x&y", "Server=n", "" }, sonuc);
            }
            finally
            {
                // In finally, so the domain is unloaded and the temporary config removed even when
                // an assert fails.
                AppDomain.Unload(alan);
                File.Delete(config);
            }
        }

        /// <summary>
        /// Static so DoCallBack can run it inside the other domain; the string array goes back
        /// through SetData.
        /// </summary>
        private static void Oku()
        {
            var c = new DpContext();
            AppDomain.CurrentDomain.SetData("sonuc", new[] { c.connectionString, c.nowConnectionString, c.netsisConnectionString, c.lastConnectionString });
        }
    }
}
