// Stand-in for the Windows service manager: installed services are lines "name<TAB>program" in services.txt beside the program, run under mono-service with a lock file holding the pid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Configuration.Install;

namespace System.Configuration.Install
{
    public class InstallContext
    {
        /// <summary>Arguments "/name=value" (or "-name=value") become Parameters["name"].</summary>
        public InstallContext(string logFilePath, string[] commandLine)
        {
            Parameters = new StringDictionary();
            foreach (string arg in commandLine ?? new string[0])
            {
                string s = arg.TrimStart('/', '-');
                int i = s.IndexOf('=');
                Parameters[i < 0 ? s : s.Substring(0, i)] = i < 0 ? "true" : s.Substring(i + 1);
            }
        }

        public StringDictionary Parameters { get; private set; }
    }

    public class Installer : Component
    {
        public InstallContext Context { get; set; }
        public Installer Parent { get; set; }
        public virtual void Install(IDictionary stateSaver) { }
        public virtual void Uninstall(IDictionary savedState) { }
    }
}

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus { Stopped = 1, StartPending, StopPending, Running, ContinuePending, PausePending, Paused }
    public enum ServiceAccount { LocalService, NetworkService, LocalSystem, User }
    public enum ServiceStartMode { Boot, System, Automatic, Manual, Disabled }

    internal static class ServisKaydi
    {
        static string Klasor { get { return AppDomain.CurrentDomain.BaseDirectory; } }
        static string Dosya { get { return Path.Combine(Klasor, "services.txt"); } }

        internal static string Kilit(string ad) { return Path.Combine(Klasor, ad + ".lock"); }

        internal static Dictionary<string, string> Oku()
        {
            var d = new Dictionary<string, string>();
            if (File.Exists(Dosya))
                foreach (string satir in File.ReadAllLines(Dosya).Where(s => s.Contains("\t")))
                    d[satir.Split('\t')[0]] = satir.Split('\t')[1];
            return d;
        }

        internal static void Yaz(Dictionary<string, string> d)
        {
            File.WriteAllLines(Dosya, d.Select(k => k.Key + "\t" + k.Value));
        }

        /// <summary>Pid of the running service, or 0.</summary>
        internal static int Pid(string ad)
        {
            int pid;
            if (!File.Exists(Kilit(ad)) || !int.TryParse(File.ReadAllText(Kilit(ad)).Trim(), out pid))
                return 0;
            try { return Process.GetProcessById(pid).HasExited ? 0 : pid; }
            catch (ArgumentException) { return 0; }
        }

        internal static bool Bekle(Func<bool> kosul, int adet = 100)
        {
            for (int i = 0; i < adet && !kosul(); i++)
                Thread.Sleep(100);
            return kosul();
        }
    }

    public class TimeoutException : SystemException
    {
        public TimeoutException(string message) : base(message) { }
    }

    public class ServiceController : Component
    {
        public ServiceController(string name) { ServiceName = name; }

        public string ServiceName { get; set; }

        public static ServiceController[] GetServices()
        {
            return ServisKaydi.Oku().Keys.Select(k => new ServiceController(k)).ToArray();
        }

        public ServiceControllerStatus Status
        {
            // Status is Running when the lock file names a live pid, and Stopped otherwise; the
            // pending and paused states the real ServiceController reports never appear.
            get { return ServisKaydi.Pid(ServiceName) > 0 ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped; }
        }

        public void Start()
        {
            string program;
            if (!ServisKaydi.Oku().TryGetValue(ServiceName, out program))
                throw new InvalidOperationException("Service " + ServiceName + " was not found.");
            if (ServisKaydi.Pid(ServiceName) > 0)
                throw new InvalidOperationException("An instance of the service is already running.");
            // mono-service will not start while a lock file is left by an instance that ended
            File.Delete(ServisKaydi.Kilit(ServiceName));
            var psi = new ProcessStartInfo("mono-service", "-l:" + ServisKaydi.Kilit(ServiceName) + " -d:" + Path.GetDirectoryName(program) + " " + program) { UseShellExecute = false };
            // Start waits for mono-service to exit and then up to about ten seconds for a live
            // pid, whereas the real Start returns once the start request is sent.
            Process.Start(psi).WaitForExit();
            ServisKaydi.Bekle(() => ServisKaydi.Pid(ServiceName) > 0);
        }

        /// <summary>Polls Status until it is desiredStatus; TimeoutException when timeout passes first.</summary>
        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            if (!ServisKaydi.Bekle(() => Status == desiredStatus, (int)(timeout.TotalMilliseconds / 100)))
                throw new TimeoutException("Time out has expired and the operation has not been completed.");
        }

        public void Stop()
        {
            int pid = ServisKaydi.Pid(ServiceName);
            if (pid == 0)
                throw new InvalidOperationException("The service has not been started.");
            // The process gets a plain kill, and Stop waits up to about ten seconds for it to end;
            // the real Stop returns after sending the stop request.
            Process.Start(new ProcessStartInfo("kill", pid.ToString()) { UseShellExecute = false }).WaitForExit();
            ServisKaydi.Bekle(() => ServisKaydi.Pid(ServiceName) == 0);
        }
    }

    public class ServiceProcessInstaller : Installer
    {
        public ServiceAccount Account { get; set; }
    }

    public class ServiceInstaller : Installer
    {
        public string ServiceName { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public ServiceStartMode StartType { get; set; }

        /// <summary>Records ServiceName with the program Context's /assemblypath names.</summary>
        public override void Install(IDictionary stateSaver)
        {
            var d = ServisKaydi.Oku();
            if (d.ContainsKey(ServiceName))
                throw new InvalidOperationException("The specified service already exists.");
            // Only the program path is recorded; StartType, DisplayName, Description and the
            // account, which the real installer registers, are ignored.
            d[ServiceName] = Context.Parameters["assemblypath"].Replace('\\', Path.DirectorySeparatorChar);
            ServisKaydi.Yaz(d);
        }

        public override void Uninstall(IDictionary savedState)
        {
            var d = ServisKaydi.Oku();
            if (!d.Remove(ServiceName))
                throw new InvalidOperationException("The specified service does not exist as an installed service.");
            // a running service is stopped before it is removed, as Windows does
            if (ServisKaydi.Pid(ServiceName) > 0)
                new ServiceController(ServiceName).Stop();
            ServisKaydi.Yaz(d);
        }
    }
}
