/*
 * Builds the home page for a signed-in user on the first request. Page_Load reads the user type
 * and numeric id from the forms identity, loads the user row, registers a report storage under
 * that user's name and redirects when the user has another default page. Otherwise it queries at
 * most two home-page reports the user may see and fills the two report panels. Each panel gets a
 * name, a hidden report id, a "see all" link and a startup call to a client-side listing function.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DevExpress.XtraReports.Web.Extensions;
using static Valrinor.Temel.Araclar.Enums;
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Entity.Models;
using Valrinor.Temel.Entity.UnitOfWork;
using Valrinor.Web.Classes;
using _Lannezo_Valrinor_tRaporTanimlama = Valrinor.Temel.Service.Entity.Models._Lannezo_Valrinor_tRaporTanimlama;

namespace Valrinor.Web
{
    public class AnaSayfa : System.Web.UI.Page
    {
        /// <summary>
        /// Today's date at midnight, set only on the first request. The permission window compares
        /// against it, so an end date of today still matches: an end of 00:00 today passes Now
        /// &lt;= end.
        /// </summary>
        private DateTime Now;
        /// <summary>
        /// Parsed from the identity name, which holds the numeric user id. It loads the user row
        /// and matches permission rows, and it is set only on the first request, so on postback it
        /// stays 0.
        /// </summary>
        private int kullaniciId;
        /// <summary>
        /// User type text from the forms ticket's UserData. A match with the enum name
        /// StandartKullanici decides whether permission rows are checked.
        /// </summary>
        private string GYKullaniciTuru = "";

        protected HiddenField hdnRapor1;
        protected HiddenField hdnRapor2;
        protected HiddenField hdnRapor3;
        protected HiddenField hdnRapor4;
        protected Valrinor.Web.UserControls.ucDuyurularYatay DuyurularYatay;
        protected HtmlGenericControl divRapor1;
        protected Label lblRapor1Adi;
        protected Literal ltrlTumunuGorRapor1;
        protected HtmlGenericControl divRapor2;
        protected Label lblRapor2Adi;
        protected Literal ltrlTumunuGorRapor2;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Everything runs once per page visit; on postback nothing here runs, so the startup
            // scripts are not registered again.
            if (!IsPostBack)
            {
                Now = DateTime.Now.Date;
                GYKullaniciTuru = ((FormsIdentity)Page.User.Identity).Ticket.UserData;
                kullaniciId = BaseUtils.strToInt(Page.User.Identity.Name);
                Session["sesKullaniciAdi"] = Page.User.Identity.Name;
                using (EFUnitOfWork unitOfWork = new EFUnitOfWork(new EFContext()))
                {
                    string varsayilanSayfa = "";
                    string kullaniciAdi = "";
                    _Lannezo_Tml_tKullanici kullanici = unitOfWork.GetRepository<_Lannezo_Tml_tKullanici>().GetById(kullaniciId);
                    // A missing user row leaves both strings empty, so no redirect happens and the
                    // storage is registered with an empty user name.
                    if (kullanici != null)
                    {
                        varsayilanSayfa = kullanici.VarsayilanSayfasi;
                        kullaniciAdi = kullanici.KullaniciAdi;
                    }
                    // Registered before the redirect check, so it happens even for users who are
                    // sent elsewhere.
                    ReportStorageWebExtension.RegisterExtensionGlobal(new ReportStorage(Context, kullaniciAdi));
                    // Redirects only when a default page is set and differs from this page's
                    // app-relative path, such as ~/AnaSayfa.aspx. The comparison keeps a user
                    // whose default page is this page from redirecting in a loop.
                    if (varsayilanSayfa != "" && varsayilanSayfa != null && varsayilanSayfa != Page.AppRelativeVirtualPath)
                    {
                        // With endResponse true the request stops here, so the report panels below
                        // are never filled for a redirected user.
                        Response.Redirect(varsayilanSayfa, true);
                    }

                    // Only the "StandartKullanici" type is checked against permission rows. Other types
                    // see every non-deleted home-page report. A null start or end date is replaced
                    // by Now, which leaves that side of the window open. Ordered by name before
                    // Take(2), since there are two panels.
                    List<_Lannezo_Valrinor_tRaporTanimlama> raporlar = unitOfWork.GetRepository<_Lannezo_Valrinor_tRaporTanimlama>()
                        .GetAll(n => n.Silindi == false
                            && n.AnasayfadaGosterilsinMi == true
                            && (GYKullaniciTuru == KullaniciTuru.StandartKullanici.ToString()
                                ? n.tRaporYetkileri.Any(y =>
                                    Now >= (y.GoruntulenmeBaslangicTarihi == null ? (DateTime?)Now : y.GoruntulenmeBaslangicTarihi)
                                    && Now <= (y.GoruntulenmeBitisTarihi == null ? (DateTime?)Now : y.GoruntulenmeBitisTarihi)
                                    && y.RaporId == n.Id
                                    && y.YetkisiVarMi == 1
                                    && y.KullaniciId == kullaniciId)
                                : true))
                        .OrderBy(n => n.RaporAdi)
                        .Take(2)
                        .ToList();

                    // Both panels start hidden, and each index of the result turns on one panel.
                    // Zero reports show none, and one report shows only the first. For example,
                    // names C, A, B put A in panel 1 and B in panel 2.
                    divRapor1.Visible = false;
                    divRapor2.Visible = false;
                    for (int i = 0; i < raporlar.Count; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                divRapor1.Visible = true;
                                // The hidden field carries the report id to the client-side
                                // Rapor1Listele call, which runs after the page loads.
                                hdnRapor1.Value = raporlar[0].Id.ToString();
                                // The report name is HTML-encoded before it reaches the label.
                                lblRapor1Adi.Text = "Rapor Adı: " + HttpUtility.HtmlEncode(raporlar[0].RaporAdi.ToString());
                                ltrlTumunuGorRapor1.Text = "<a class='lv-footer' href='Moduller/Rapor/RaporIzlemeListesi.aspx?RaporGrupId=" + raporlar[0].RaporGrupId.ToString() + "&ToListRaporId=" + raporlar[0].Id + "' >Tümünü Gör</a>";
                                ltrlTumunuGorRapor1.Visible = true;
                                // The script key lets this call be registered only once per page.
                                Page.ClientScript.RegisterStartupScript(GetType(), "Rapor1Listele", "Rapor1Listele();", true);
                                break;
                            case 1:
                                divRapor2.Visible = true;
                                // Same steps as panel 1, using the second report of the ordered
                                // result.
                                hdnRapor2.Value = raporlar[1].Id.ToString();
                                lblRapor2Adi.Text = "Rapor Adı: " + HttpUtility.HtmlEncode(raporlar[1].RaporAdi.ToString());
                                ltrlTumunuGorRapor2.Text = "<a class='lv-footer' href='Moduller/Rapor/RaporIzlemeListesi.aspx?RaporGrupId=" + raporlar[1].RaporGrupId.ToString() + "&ToListRaporId=" + raporlar[1].Id + "' >Tümünü Gör</a>";
                                ltrlTumunuGorRapor2.Visible = true;
                                Page.ClientScript.RegisterStartupScript(GetType(), "Rapor2Listele", "Rapor2Listele();", true);
                                break;
                        }
                    }
                }
            }
        }
    }
}
