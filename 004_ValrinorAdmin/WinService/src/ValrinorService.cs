/*
 * Hosts ValrinorClientService as a Windows service. Main passes one instance to the service
 * control manager. OnStart opens a WCF ServiceHost at Adres with a single endpoint at the base
 * address, and OnStop closes it.
 */
using System;
using System.ServiceModel;
using System.ServiceProcess;
using Valrinor.Temel;

namespace Valrinor.WinService
{
    /// <summary>
    /// IValrinorClientService'i 8733 portunda basicHttpBinding ile sunan Windows servisi.
    /// </summary>
    public class ValrinorService : ServiceBase
    {
        public string Adres = "http://localhost:8733/Valrinor/ValrinorClientService";

        private ServiceHost host;

        public ValrinorService()
        {
            ServiceName = "ValrinorService";
        }

        static void Main()
        {
            ServiceBase.Run(new ValrinorService());
        }

        protected override void OnStart(string[] args)
        {
            host = new ServiceHost(typeof(ValrinorClientService), new Uri(Adres));
            host.AddServiceEndpoint(typeof(IValrinorClientService), new BasicHttpBinding(), "");
            host.Open();
        }

        protected override void OnStop()
        {
            // host stays null if OnStart never ran or the ServiceHost constructor threw, so this
            // check prevents a NullReferenceException on stop.
            if (host != null)
                host.Close();
        }
    }
}
