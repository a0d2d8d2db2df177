using System;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using Valrinor.Temel;
using Valrinor.Temel.Araclar;
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Entity.Models;
using Valrinor.Temel.Entity.UnitOfWork;

namespace Valrinor.Web
{
    /// <summary>
    /// Sign-in: issues the forms ticket the pages read (Name = user id, UserData = user kind) and
    /// chooses the company the reports read from.
    /// </summary>
    public class Giris : System.Web.UI.Page
    {
        protected TextBox txtKullaniciAdi;
        protected TextBox txtSifre;
        protected Button btnGiris;
        protected Label lblMesaj;

        protected void btnGiris_Click(object sender, EventArgs e)
        {
            string kullaniciAdi = txtKullaniciAdi.Text.Trim();
            string sifre = txtSifre.Text;
            ValrinorClientService servis = new ValrinorClientService();
            if (!servis.Login(kullaniciAdi, sifre))
            {
                lblMesaj.Text = "Kullanıcı adı veya şifre hatalı.";
                return;
            }
            int kullaniciId = servis.GetKullaniciId(kullaniciAdi, sifre);
            _Lannezo_Tml_tKullanici kullanici;
            using (EFUnitOfWork unitOfWork = new EFUnitOfWork(new EFContext()))
            {
                kullanici = unitOfWork.GetRepository<_Lannezo_Tml_tKullanici>().GetById(kullaniciId);
            }

            // Mono fills Timeout and the cookie settings only here.
            FormsAuthentication.Initialize();
            FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, kullaniciId.ToString(), DateTime.Now, DateTime.Now.Add(FormsAuthentication.Timeout), false, kullanici.KullaniciTuru.ToString(), FormsAuthentication.FormsCookiePath);
            HttpCookie cookie = new HttpCookie(FormsAuthentication.FormsCookieName, FormsAuthentication.Encrypt(ticket));
            cookie.Path = FormsAuthentication.FormsCookiePath;
            cookie.HttpOnly = true;
            Response.Cookies.Add(cookie);

            // The user's own company; without one, the company set in the parameters.
            string sirket = kullanici.VarsayilanSirketi;
            if (string.IsNullOrEmpty(sirket))
            {
                _Lannezo_Tml_tParametre parametre = ParametreHelper.Getir("Parametre", "VarsayilanSirket");
                sirket = parametre == null ? "" : parametre.NesneDegeri;
            }
            Session["SeciliSirket"] = sirket;

            // Without a ReturnUrl, Mono's GetRedirectUrl gives /index.aspx instead of the defaultUrl.
            string adres = Request.QueryString["ReturnUrl"] == null ? FormsAuthentication.DefaultUrl : FormsAuthentication.GetRedirectUrl(kullaniciId.ToString(), false);
            Response.Redirect(adres, false);
        }
    }
}
