/*
 * Starts the service's WCF endpoint in process on a free loopback port and calls it through a
 * BasicHttpBinding channel. It checks login, user lookup and that an announcement inserted first
 * comes back for the user it was granted to. The database row is written before the service opens,
 * and the service is stopped in a finally block whatever the assertions do.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Transactions;
using Valrinor.Temel;
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Service.Entity.Models;
using Valrinor.Tests.SqlServer;
using Valrinor.WinService;
using Xunit;

namespace Valrinor.Tests.Admin
{
    [Collection("SqlServer")]
    public class WinServiceTests
    {
        /// <summary>
        /// The subclass exists only to reach OnStart and OnStop, so the test can start and stop the
        /// service directly from code.
        /// </summary>
        class Servis : ValrinorService
        {
            // Mono's ServiceHost.Open leaves a transaction as Transaction.Current on the opening thread; it is cleared so the
            // xunit thread's later database calls do not enlist in it.
            public void Ac() { OnStart(new string[0]); Transaction.Current = null; }
            public void Kapat() { OnStop(); Transaction.Current = null; }
        }

        [Fact]
        public void Servis_WCF_kanalindan_cevap_verir()
        {
            using (var c = new EFContext())
            {
                var d = new _Lannezo_Valrinor_tDuyuru { DuyuruTarihi = DateTime.Today, DuyuruKullaniciId = 1, DuyuruBasligi = "WCF-duyuru", DuyuruOzeti = "WCF özet", DuyuruIcerigi = "WCF içerik",
                    AktifMi = true, DuyuruBaslangicTarihi = DateTime.Today.AddDays(-1), DuyuruBitisTarihi = DateTime.Today.AddDays(1) };
                // DuyurulariGetir(2) below asks for the user given this permission row.
                d.tDuyuruYetkileri.Add(new _Lannezo_Valrinor_tDuyuruYetkileri { KullaniciId = 2, YetkisiVarMi = 1 });
                c.tDuyuru.Add(d);
                c.SaveChanges();
            }
            // Port 0 makes the system pick a free port; the listener is stopped at once so the
            // service can bind that number.
            var dinleyici = new TcpListener(IPAddress.Loopback, 0);
            dinleyici.Start();
            int port = ((IPEndPoint)dinleyici.LocalEndpoint).Port;
            dinleyici.Stop();

            var servis = new Servis { Adres = "http://127.0.0.1:" + port + "/Valrinor/ValrinorClientService" };
            servis.Ac();
            try
            {
                var fabrika = new ChannelFactory<IValrinorClientService>(new BasicHttpBinding(), servis.Adres);
                IValrinorClientService kanal = fabrika.CreateChannel();
                Assert.True(kanal.Login("valrinor", "admin"));
                Assert.False(kanal.Login("valrinor", "yanlis"));
                Assert.Equal(2, kanal.GetKullaniciId("demo", "demo"));
                // Single fails unless exactly one returned announcement has this title.
                Assert.Equal("WCF içerik", kanal.DuyurulariGetir(2).Single(k => k.DuyuruBasligi == "WCF-duyuru").DuyuruIcerigi);
                fabrika.Close();
            }
            finally { servis.Kapat(); }
        }
    }
}
