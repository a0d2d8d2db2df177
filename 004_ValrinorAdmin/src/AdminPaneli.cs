/*
 * Shows and controls the Windows service named "ValrinorService": ServisiKontrolEt reads the
 * installed service list, writes a status text and enables only the buttons that fit the current
 * state. The start, stop, install and uninstall handlers act through ServiceController or
 * ServiceInstaller. Each calls ServisiKontrolEt after success and again in its catch block, so the
 * buttons and text are refreshed whether or not the action threw. Install and uninstall build
 * their InstallContext from appPath, the folder of the running executable. The parameters button
 * opens a separate Parametreler dialog modally.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Configuration.Install;
using System.ServiceProcess;
using System.Diagnostics;
using System.IO;
using Valrinor.Temel;
using System.Collections.Specialized;

namespace Valrinor.Admin
{
    public partial class AdminPaneli : Form
    {
        /// <summary>
        /// Set once when the type is first used. It is the folder holding this exe with no trailing
        /// separator, e.g. "C:\Valrinor" for "C:\Valrinor\Admin.exe", which is why the install path
        /// adds "\\" itself.
        /// </summary>
        public static string appPath = Path.GetDirectoryName(Application.ExecutablePath);
       
        public AdminPaneli()
        {
            InitializeComponent();

            // The controls must exist before their Enabled and Text are set, so this runs after
            // InitializeComponent.
            ServisiKontrolEt();

        }

        /// <summary>
        /// servis için gerekli kontroller yapılır
        /// </summary>
        private void ServisiKontrolEt()
        {
            ServiceController[] scServices;
            scServices = ServiceController.GetServices();
            // Matches the name exactly and case-sensitively; when no installed service has that
            // name the result is null and the not-installed branch runs.
            ServiceController servis = scServices.FirstOrDefault(k=>k.ServiceName.Equals("ValrinorService"));
            if (servis != null)// servis kurulu ise
            {
                btnServisKur.Enabled = false;
                btnServisKaldir.Enabled = true;
                // servisi başlatılıp başlatılmadığını öğrenmek için
                ServiceController swController = new ServiceController("ValrinorService");

                // eğer servis başlatmış ise
                if (swController.Status == ServiceControllerStatus.Running)
                {
                    txtSerStatus.Text = "Servis Çalışıyor";
                    btnServisBaslat.Enabled = false;
                    btnServisDurdur.Enabled = true;
                }
                else // servis başlatmamış ise
                {
                    // Any status other than Running, such as Stopped, StartPending or Paused,
                    // lands here and enables Start.
                    txtSerStatus.Text = "Servis Çalışmıyor";
                    btnServisBaslat.Enabled = true;
                    btnServisDurdur.Enabled = false;
                }
                // Disposes only the separate controller made for the status check; the loop below
                // disposes every controller returned by GetServices, including the one held in
                // servis.
                swController.Dispose();

            }
            else // servis kurulu değil ise
            {
                btnServisKur.Enabled = true;
                btnServisKaldir.Enabled = false;
                txtSerStatus.Text = "Servis Kurulu Değil";
                btnServisDurdur.Enabled = false;
                btnServisBaslat.Enabled = false;
            }
            foreach (ServiceController sc in scServices)
                sc.Dispose();
        }

        private void btnServisBaslat_Click(object sender, EventArgs e)
        {
            // If the call throws, the error is shown, the status refreshed and the cursor reset.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // servisi başlat
                ServiceController[] scServices;
                scServices = ServiceController.GetServices();
                ServiceController servis = scServices.FirstOrDefault(k => k.ServiceName.Equals("ValrinorService"));
                if (servis != null)
                {
                    // Runs only when the service is installed; otherwise the handler skips the
                    // refresh and just disposes the list.
                    servis.Start();
                    // Start returns before the service is up, so the refresh waits for Running.
                    servis.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                    ServisiKontrolEt();
                }
                foreach (ServiceController sc in scServices)
                    sc.Dispose();

            }
            catch (Exception ex)
            {
                MessageBox.Show("Servis başlatılamadı: " + ex.Message, "Hata");
                ServisiKontrolEt();
            }
            // Reached on both the success and the catch path, since the catch handles every
            // exception.
            this.Cursor = Cursors.Arrow;
        }

        private void btnServisDurdur_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // servisi durdur
                ServiceController[] scServices;
                scServices = ServiceController.GetServices();
                ServiceController servis = scServices.FirstOrDefault(k => k.ServiceName.Equals("ValrinorService"));
                if (servis != null)
                {
                    servis.Stop();
                    // Stop returns before the service has stopped, so this waits up to 30 seconds;
                    // a timeout throws and the catch reports it.
                    servis.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                    ServisiKontrolEt();
                }
                foreach (ServiceController sc in scServices)
                    sc.Dispose();

            }
            catch (Exception ex)
            {
                MessageBox.Show("Servis durdurulamadı: " + ex.Message, "Hata");
                ServisiKontrolEt();
            }
            this.Cursor = Cursors.Arrow;

        }

        private void btnServisKur_Click(object sender, EventArgs e)
        {            
            // Asked before the wait cursor is set and outside the try, so errors from
            // FirewallHelper are not handled by this handler's message box.
            DialogResult fwkuralSor =MessageBox.Show("Güvenlik duvarı servisin portu için kural eklensin mi ?","Uyarı",MessageBoxButtons.YesNo);
            if (fwkuralSor == DialogResult.Yes)
            {
                // The rule is looked up by the name "Valrinor", so installing again adds no duplicate.
                // It is added before the install runs and stays even if the install throws.
                if (!FirewallHelper.IsRuleExists("Valrinor"))
                    FirewallHelper.AddRule("Valrinor", "Valrinor Windows Servisi portu", "8733");                       
            }
             this.Cursor = Cursors.WaitCursor;
            try
            {
                ServiceProcessInstaller procInstaller = new ServiceProcessInstaller();
                // ServiceInstaller takes its account from its Parent, which is set to this process
                // installer further down.
                procInstaller.Account = ServiceAccount.LocalSystem;
                // servisi kur
                ServiceInstaller servisKur = new ServiceInstaller();
                // servisin hangi dizinden çalışacağı alınır.
                // Builds "/assemblypath=<appPath>\Valrinor.WinService.exe", e.g.
                // "/assemblypath=C:\Valrinor\Valrinor.WinService.exe" when appPath is "C:\Valrinor". This
                // registers that exe as the service, so it must sit in the same folder as this
                // panel.
                string fileName = string.Format("/assemblypath={0}", appPath + "\\Valrinor.WinService.exe");
                string[] cmdline = { fileName };
                // The first argument is the log file path, here given appPath; the command line
                // supplies the "assemblypath" parameter that the installer reads to find the exe
                // to register.
                InstallContext ic = new InstallContext(appPath, cmdline);
                //servisin çalışacağı dizin
                servisKur.Context = ic;
                servisKur.ServiceName = "ValrinorService";
                servisKur.DisplayName = "Valrinor Servis";
                servisKur.Description = "Bu servis Valrinor program işlemlerini içerir.";
                // Automatic means Windows starts the service at boot, but installing does not
                // start it now, so the status shows not running until Start is pressed.
                servisKur.StartType = ServiceStartMode.Automatic;
                servisKur.Parent = procInstaller;
                // Install records its saved state into this dictionary, which is not kept, so
                // nothing later reads it.
                ListDictionary state = new ListDictionary();
                servisKur.Install(state);
                ServisiKontrolEt();

            }
            catch (Exception ex)
            {
                MessageBox.Show("Servis kurulamadı: " + ex.Message, "Hata");
                ServisiKontrolEt();
            }
            this.Cursor = Cursors.Arrow;
        }

        private void btnServisKaldir_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // servisi kaldırır
                ServiceInstaller servisKaldir = new ServiceInstaller();
                // Uninstall needs only the service name; the null command line gives the context
                // no parameters.
                InstallContext ic = new InstallContext(appPath, null);
                servisKaldir.Context = ic;
                servisKaldir.ServiceName = "ValrinorService";
                servisKaldir.Uninstall(null);
                ServisiKontrolEt();

            }
            catch (Exception ex)
            {
                MessageBox.Show("Servis kaldırılamadı: " + ex.Message, "Hata");
                ServisiKontrolEt();
            }
            this.Cursor = Cursors.Arrow;

        }

        private void btnParametreEkle_Click(object sender, EventArgs e)
        {
            Parametreler parametre = new Parametreler();
            // Blocks until the Parametreler form closes; the service status is not refreshed
            // afterwards.
            parametre.ShowDialog();
        }

    }
}
