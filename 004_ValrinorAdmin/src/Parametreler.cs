/*
 * Edits the database connection settings kept in the registry. The constructor fills the text
 * boxes from the current values and decrypts the stored password first. The save button writes all
 * four values back and then closes the form.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Valrinor.Temel.Araclar;
using Valrinor.Temel.Service.Araclar;

namespace Valrinor.Admin
{
    /// <summary>
    /// Veritabanı bağlantı parametreleri: EFContext.GetConnectionString ve RegeditHelper'ın okuduğu
    /// HKLM\SOFTWARE\SelteRia\Valrinor anahtarına yazılır.
    /// </summary>
    public partial class Parametreler : Form
    {
        public Parametreler()
        {
            InitializeComponent();

            // mevcut değerler gösterilir
            txtServerName.Text = RegeditHelper.Oku("ServerName");
            txtCatalog.Text = RegeditHelper.Oku("Catalog");
            txtUserName.Text = RegeditHelper.Oku("UserName");
            txtPassword.Text = IniFile.SifreCoz(RegeditHelper.Oku("Password"), Encoding.Unicode);
        }

        private void btnKaydet_Click(object sender, EventArgs e)
        {
            // The 64-bit registry view is opened explicitly, so the key path is the same whether
            // the process runs as 32-bit or 64-bit.
            RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            // CreateSubKey opens the key if it exists and creates it otherwise; without write
            // access to LocalMachine it throws.
            using (RegistryKey rk = baseKey.CreateSubKey(@"SOFTWARE\SelteRia\Valrinor"))
            {
                rk.SetValue("ServerName", txtServerName.Text);
                rk.SetValue("Catalog", txtCatalog.Text);
                rk.SetValue("UserName", txtUserName.Text);
                // şifre EFContext'in çözdüğü biçimde (Unicode hex) saklanır
                rk.SetValue("Password", IniFile.Sifrele(txtPassword.Text, Encoding.Unicode));
            }
            this.Close();
        }
    }
}
