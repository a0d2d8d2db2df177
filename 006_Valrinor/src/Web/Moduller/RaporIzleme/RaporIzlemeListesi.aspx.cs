/*
 * Serves a report browser page that works in three modes chosen by the query string. With no
 * RaporGrupId it shows the top-level report groups. With RaporGrupId alone it shows that group's
 * header, its child groups and the reports the user may see. With ToListRaporId as well, it opens
 * one report through Listele, which fills controls, hidden fields and a startup script that the
 * client page uses to load report data. The listing helpers each open their own EFUnitOfWork and
 * return HTML that Page_Load writes into server-side divs. The user id, user type and today's date
 * are copied into fields only on the first load, and later helpers read them from there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Valrinor.Temel.Entity.UnitOfWork;
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Entity.Repositories;
using System.Web.Security;
using Valrinor.Web.Classes;
using Valrinor.Temel.Service.Entity.Models;
using static Valrinor.Temel.Araclar.Enums;
using Valrinor.Temel.Entity.Models;
using System.Data;
using DevExpress.XtraReports.UI;
using System.Text;


namespace Valrinor.Web.Moduller.RaporIzleme
{
    public partial class RaporIzlemeListesi : BasePage
    {

        #region Değişkenler


        /// <summary>
        /// Midnight of today, so date-window comparisons ignore the time of day; Page_Load sets it
        /// again on the first load.
        /// </summary>
        DateTime Now = DateTime.Now.Date;
        /// <summary>
        /// Parsed from the forms identity name on the first load only; on a postback it stays 0.
        /// </summary>
        int GYKullaniciId;
        /// <summary>
        /// Taken from the forms ticket's UserData on the first load only, and compared with
        /// KullaniciTuru enum names as strings; on a postback it stays empty.
        /// </summary>
        string GYKullaniciTuru = "";
        /// <summary>
        /// Copied from the query string so the helpers called from Page_Load can use it; it is not
        /// kept across postbacks.
        /// </summary>
        int RaporGrupId;
        int RaporId;
        /// <summary>
        /// Physical path of the fallback picture, resolved from the application root on every
        /// request.
        /// </summary>
        string defaultImgPath = "";
        /// <summary>
        /// Placeholder until Page_Load overwrites it with the fallback picture; it is used wherever
        /// a report has no document of its own or a group has no picture.
        /// </summary>
        byte[] defaultImgData = new byte[1];
        #endregion

        #region Sayfa Ayarları

        /// <summary>
        /// Loads the fallback picture on every request, then does all the building only on the
        /// first GET, because the generated HTML is not rebuilt on postback.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            defaultImgPath = Server.MapPath("~/Content/img/resimyok.png");
            // The fallback image must be loaded before any builder runs, since each of them
            // substitutes it for a missing group or report picture.
            defaultImgData = System.IO.File.ReadAllBytes(defaultImgPath);
            if (!IsPostBack)
            {
                Now = DateTime.Now.Date;
                GYKullaniciId = Classes.BaseUtils.strToInt(Page.User.Identity.Name);
                GYKullaniciTuru =((FormsIdentity)Page.User.Identity).Ticket.UserData;


                // A non-numeric RaporGrupId or ToListRaporId makes Convert.ToInt32 throw a
                // FormatException, so only numeric ids reach the helpers.
                if (Request.QueryString.AllKeys.Contains("RaporGrupId"))
                {
                    RaporGrupId = Convert.ToInt32(Request.QueryString.Get("RaporGrupId"));

                    if (Request.QueryString.AllKeys.Contains("ToListRaporId"))
                    {
                        RaporId = Convert.ToInt32(Request.QueryString.Get("ToListRaporId"));
                        // Opening a report needs a selected company, because that session value is
                        // used as the database name for the view queries. An empty value or the
                        // "SEÇİNİZ" prompt counts as no selection, and the page then shows a
                        // warning for 2000 ms instead of the report.
                        if (Session["SeciliSirket"] == null || Session["SeciliSirket"].ToString() == "SEÇİNİZ" || Session["SeciliSirket"].ToString() == "")
                        {
                            Classes.BaseUtils.notifyMessage(
                                                  "Lütfen menüden şirket seçimi yapınız.",
                                                  Temel.Araclar.Enums.notifyMesajTipi.warning,
                                                  "", 2000);
                        }
                        else
                        {
                            Listele(RaporGrupId, RaporId);
                            // The group search card is hidden once a report is open, so only the
                            // report's own filter area shows.
                            cardRaporArama.Visible = false;
                        }

                     }
                    else
                    {
                        // Group mode builds three independent sections; each returns an empty
                        // string when it has nothing to show, so an empty section simply
                        // disappears.
                        divMevcutRaporBilgisi.InnerHtml = UstRaporGrubuBilgileriGetir(RaporGrupId);
                        divRaporGruplari.InnerHtml = RaporGruplariniGetir(RaporGrupId);
                        divRaporlar.InnerHtml = RaporlariGetir(RaporGrupId);
                    }
                    // The breadcrumb is built whenever a group id is given, including in report
                    // mode and when the company warning was shown.
                    ltrlRaporYolu.Text = RaporGrupYoluHtmlGetir(RaporGrupId);
              }
                else
                {
                    // Id 0 selects the groups whose UstId is 0, which are the top-level groups.
                    divRaporGruplari.InnerHtml = RaporGruplariniGetir(0);
              }

            }

        }

        #endregion


        /// <summary>
        /// Returns a card grid of the undeleted child groups of raporGrupId, in GoruntulenmeSirasi
        /// order, or an empty string when there are none. Each tile links back to this page with
        /// the child's id, so clicking a tile goes one level down.
        /// </summary>
        string RaporGruplariniGetir(int raporGrupId)
        {
            string html = "";

            using (EFUnitOfWork unitOfWork = new EFUnitOfWork(new EFContext()))
            {
                int kullaniciId = Classes.BaseUtils.strToInt(Page.User.Identity.Name);
                IEFRepository<_Lannezo_Tml_tKullanici> kullaniciRepository =
                                                 unitOfWork.GetRepository<_Lannezo_Tml_tKullanici>();

                IEFRepository<_Lannezo_Valrinor_tRaporGrup> RaporGrupRepository = unitOfWork.GetRepository<_Lannezo_Valrinor_tRaporGrup>();
                List<_Lannezo_Valrinor_tRaporGrup> raporGruplariModel = RaporGrupRepository.GetAll(m => m.Silindi == false && m.UstId == raporGrupId).OrderBy(m => m.GoruntulenmeSirasi).ToList();


                if (raporGruplariModel.Count != 0)
                {
                    html += "<div class='block-header'><h2>Rapor Grupları</h2><small>Rapor grupları listelenmektedir.</small></div>";
                    html += "<div class='card'><div class='card-body card-padding'>";
                    html += "<div class='row'>";
                    foreach (_Lannezo_Valrinor_tRaporGrup item in raporGruplariModel)
                    {
                        // Only the child group id is put in the link, so opening a child starts
                        // that group's listing without a report.
                        string url = Page.ResolveUrl("~/Moduller/Rapor/RaporIzlemeListesi.aspx?RaporGrupId=" + item.Id);
                        // The group name is HTML-encoded. The picture is resized to 165 by 110 and
                        // inlined as base64, so no separate image request is needed.
                        html += @"<div class='col-sm-2'>
	                        <div class='card blog-post'>
		                        <div class='bp-header' style='overflow: hidden; text-align: center;' ><a href=" + url + @" ><img style='width: 100%;' src='data:image/* ;base64," + Convert.ToBase64String(ResimBoyutlandir(item.FileData ?? defaultImgData,165,110)) + @"'></a><a href=" + url + @" class='bp-title bgm-bluegray'><h2 style='font-size:13px!important;'>" + HttpUtility.HtmlEncode(item.GrupAdi) + @" </h2></a>
		                        </div>
	                        </div>
                        </div>";
                    }
                    html += "</div>";
                    html += "</div>";
                    html += "</div>";
                }


            }
            return html;
        }

        /// <summary>
        /// Returns a card grid of the reports in raporGrupId that the current user may see, or an
        /// empty string when none qualify. Reports flagged ListelerdeGozukme are left out of the
        /// grid.
        /// </summary>
        string RaporlariGetir(int raporGrupId)
        {
            string html = "";

            using (EFUnitOfWork unitOfWork = new EFUnitOfWork(new EFContext()))
            {

                IEFRepository<_Lannezo_Valrinor_tRaporTanimlama> RaporRepository = unitOfWork.GetRepository<_Lannezo_Valrinor_tRaporTanimlama>();
                // Standard (StandartKullanici) users see a report only if they hold a permission row with
                // YetkisiVarMi == 1 whose date window contains today. A null start or end date
                // counts as open on that side; for example, a null end date means the permission
                // never expires. Other user types see every undeleted report. This uses the
                // GYKullaniciTuru and GYKullaniciId fields, which are only set on the first load.
                List<_Lannezo_Valrinor_tRaporTanimlama> raporlarModel = RaporRepository.GetAll(m => m.Silindi == false && m.ListelerdeGozukme == false && m.RaporGrupId == raporGrupId && (GYKullaniciTuru == Temel.Araclar.Enums.KullaniciTuru.StandartKullanici.ToString() ? m.tRaporYetkileri.Any(y => Now >= (y.GoruntulenmeBaslangicTarihi ?? Now) && Now <= (y.GoruntulenmeBitisTarihi ?? Now) && y.RaporId == m.Id && y.YetkisiVarMi == 1 && y.KullaniciId == GYKullaniciId) : true)).OrderBy(m => m.GoruntulenmeSirasi).ToList();

                if (raporlarModel.Count != 0)
                {
                    html += "<div class='block-header'><h2>Raporlar</h2><small>Rapor grubuna bağlı raporlar listelenmektedir.</small></div>";
                    html += "<div class='card'><div class='card-body card-padding'>";
                    html += "<div class='row'>";
                    foreach (_Lannezo_Valrinor_tRaporTanimlama item in raporlarModel)
                    {
                        // The tile picture is the report's first document marked VarsayilanMi; a
                        // report without such a document shows the fallback picture.
                        _Lannezo_Valrinor_tRaporDokumanlari raporDokumani = item.tRaporDokumanlari.Where(b => b.RaporID == item.Id && b.VarsayilanMi).FirstOrDefault<_Lannezo_Valrinor_tRaporDokumanlari>();
                        Byte[] raporResmiVeri = defaultImgData;
                        if (raporDokumani != null)
                        {
                            raporResmiVeri = raporDokumani.Veri;
                        }
                        // The link carries both the group id and ToListRaporId, which makes
                        // Page_Load open the report through Listele instead of listing the group.
                        string url = Page.ResolveUrl("~/Moduller/Rapor/RaporIzlemeListesi.aspx?RaporGrupId=" + item.RaporGrupId + "&ToListRaporId=" + item.Id);

                        html += @"<div class='col-sm-2'>
	                        <div class='card blog-post'>
		                        <div class='bp-header' style='overflow: hidden; text-align: center;' ><a href=" + url + @" ><img style='width: 100%;' src='data:image/* ;base64," + Convert.ToBase64String(ResimBoyutlandir(raporResmiVeri, 164, 110)) + @"'></a><a href=" + url + @" class='bp-title'><h2 style='font-size:13px!important;'>" + HttpUtility.HtmlEncode(item.RaporAdi) + @" </h2></a>
		                        </div>
	                        </div>
                        </div>";
                    }
                    html += "</div>";
                    html += "</div>";
                    html += "</div>";
                }


            }
            return html;
        }

        /// <summary>
        /// Builds the header card for the current group: a back button, the group picture and the
        /// group name. When the group is missing or deleted, only the empty card wrappers are
        /// returned.
        /// </summary>
        public string UstRaporGrubuBilgileriGetir(int RaporGrupId)
        {
            StringBuilder html = new StringBuilder();

            using (EFUnitOfWork unitOfWork = new EFUnitOfWork(new EFContext()))
            {


                int kullaniciId = Classes.BaseUtils.strToInt(Page.User.Identity.Name);
                IEFRepository<_Lannezo_Tml_tKullanici> tKullaniciRepository = unitOfWork.GetRepository<_Lannezo_Tml_tKullanici>();
                IEFRepository<_Lannezo_Valrinor_tRaporGrup> _tRaporGrupRepository = unitOfWork.GetRepository<_Lannezo_Valrinor_tRaporGrup>();
                IEFRepository<_Lannezo_Valrinor_tRaporTanimlama> _tRaporTanimlamaRepository = unitOfWork.GetRepository<_Lannezo_Valrinor_tRaporTanimlama>();

                _Lannezo_Valrinor_tRaporGrup raporGrup = _tRaporGrupRepository.Get(m => m.Silindi == false && m.Id == RaporGrupId);


                html.Append("<div class='card'>");
                html.Append("<div class='card-header'>");
                html.Append("<div class='row'>");
                if (raporGrup != null)
                {
                    string url = "";
                    // A group with UstId 0 is top-level, so its back button goes to the page with
                    // no group id, which shows the root list; otherwise it goes to the parent
                    // group.
                    if (raporGrup.UstId != 0)
                    {
                        url = Page.ResolveUrl("~/Moduller/Rapor/RaporIzlemeListesi.aspx?RaporGrupId=" + raporGrup.UstId);
                    }
                    else
                    {
                        url = Page.ResolveUrl("~/Moduller/Rapor/RaporIzlemeListesi.aspx");
                    }
                    html.Append("<div class='col-sm-6'>");
					html.Append("<div class='col-sm-1'>");
					html.Append("<a href ='" + url + "' class='btn btn-danger waves-effect zmdi zmdi-arrow-back pull-left' style='width: auto; margin-right: 20px;'>");
					html.Append("</a>");
					html.Append("</div>");
                    html.Append("<div class='col-sm-2'>");
                    html.Append("<div class='profile-img-container'>");
                    // The full-size picture is used here, not a resized copy. It is also put in
                    // data-image so the client GrupResimGoster handler can show it enlarged.
                    html.Append("<img class='img-thumbnail img-responsive' onClick='GrupResimGoster(this)' src='data:image/* ;base64," + Convert.ToBase64String(raporGrup.FileData ?? defaultImgData) + "' >");
                    html.Append("<a href='#' onClick='GrupResimGoster(this)' data-image='data:image/* ;base64," + Convert.ToBase64String(raporGrup.FileData ?? defaultImgData) + "' ><span class='him-icon zmdi zmdi-search'></span></a>");
                    html.Append("</div>");
                    html.Append("</div>");
                    html.Append("<div class='col-sm-7'>");
                    html.Append("<blockquote class='m-b-25'>");
                    html.Append("<p style='font-weight: bold;'>" + HttpUtility.HtmlEncode(raporGrup.GrupAdi) + "</p>");
                    html.Append("</blockquote>");
                    html.Append("</div>");
                    html.Append("</div>");

                    html.Append("<div class='col-sm-6'>");
                    html.Append("</div>");
                }
                html.Append("</div>");
                html.Append("</div>");
                html.Append("</div>");



            }
            return html.ToString();
        }

        /// <summary>
        /// Opens a single report. Admins only need the report to exist and not be
        /// deleted. Everyone else also needs a permission row valid today. If either check fails,
        /// the page redirects back to the group listing.
        /// </summary>
        public void Listele(int raporGrupId, int raporId)
        {
            // Switches the page from listing mode to report mode before any checks, so these
            // visibility changes are already made even when a later branch redirects.
            RaporGrupButonlariDiv.Visible = false;
            FilterDiv.Visible = true;
            divRaporIzleme.Visible = true;
            cardRaporGorselleri.Visible = true;

            using (EFUnitOfWork unitOfWork = new EFUnitOfWork(new EFContext()))
            {
                int kullaniciId = Classes.BaseUtils.strToInt(Page.User.Identity.Name);
                IEFRepository<_Lannezo_Tml_tKullanici> tKullaniciRepository = unitOfWork.GetRepository<_Lannezo_Tml_tKullanici>();
                // The user type here comes from the database row, not from the ticket's
                // GYKullaniciTuru field that the other helpers use.
                _Lannezo_Tml_tKullanici loginKullanici = tKullaniciRepository.GetById(kullaniciId);
                IEFRepository<_Lannezo_Valrinor_tRaporTanimlama> _tRaporTanimlamaRepository = unitOfWork.GetRepository<_Lannezo_Valrinor_tRaporTanimlama>();
                if (loginKullanici.KullaniciTuru == KullaniciTuru.Admin)
                {
                    // Existence is checked with a filtered query first, because GetById alone
                    // would not exclude deleted reports.
                    if (_tRaporTanimlamaRepository.GetAll(m => m.Silindi == false && m.Id == raporId).Any())
                {
                    _Lannezo_Valrinor_tRaporTanimlama selectedRapor = _tRaporTanimlamaRepository.GetById(raporId);
                        // Page_Load calls this only after checking that the session value is set
                        // and is not the prompt text.
                        string SeciliSirket = Session["SeciliSirket"].ToString();
                        string raporAdi = selectedRapor.RaporAdi;
                        string viewAdi = selectedRapor.RaporViewAdi;
                        bool cariBazliRaporMu = selectedRapor.CariBazliRaporMu;
                        string fieldAdi = selectedRapor.FieldAdi;
                        List<_Lannezo_Valrinor_tRaporDokumanlari> dokumanlar = selectedRapor.tRaporDokumanlari.ToList();
                        // A report with no documents still gets one placeholder holding the
                        // fallback picture, so the repeater always binds at least one item; that
                        // item's Id is 0.
                        if (dokumanlar.Count == 0)
                        {
                            dokumanlar.Add(new _Lannezo_Valrinor_tRaporDokumanlari() { Veri = defaultImgData });
                        }

                        // Each repeater item is a tuple of the full image source, a thumbnail
                        // resized to 115 by 100, and the document id. Select is lazy, so the
                        // images are converted during DataBind.
                        var model = dokumanlar.Select(b => new Tuple<string, string, int>(
                            ByteToImageSrc(b.Veri, "*", "image"), ByteToImageSrc(ResimBoyutlandir(b.Veri, 115, 100), "*", "image"), b.Id
                            ));
                        rptDokumanlar.DataSource = model;
                        rptDokumanlar.DataBind();
                        // The back link returns to the group listing; the title is just the report
                        // name.
                        FilterDiv.InnerHtml = AramaKriterleriniOlustur(Temel.Araclar.Enums.KullaniciTuru.Admin, cariBazliRaporMu, fieldAdi, SeciliSirket, Request.FilePath + "?RaporGrupId=" + raporGrupId, "", raporAdi, viewAdi);
                        // When the report was opened from another report, the back button uses
                        // browser history instead, and the title becomes "master name > report
                        // name". This second call replaces the FilterDiv HTML and the back link
                        // built just above.
                        if (Request.QueryString.AllKeys.Contains("MasterRaporId")) {
                            string URL = "#";
                            _Lannezo_Valrinor_tRaporTanimlama masterRapor = _tRaporTanimlamaRepository.GetById(Convert.ToInt32(Request.QueryString.Get("MasterRaporId")));

                            FilterDiv.InnerHtml = AramaKriterleriniOlustur(Temel.Araclar.Enums.KullaniciTuru.Admin, cariBazliRaporMu, fieldAdi, SeciliSirket, URL, "onClick='javascript: history.go(-1)'", masterRapor.RaporAdi + " > " + raporAdi, viewAdi);
                        }
                        _Lannezo_Valrinor_tRaporTanimlama rapor = _tRaporTanimlamaRepository.GetById(raporId);
                    // The view name goes to a hidden field so the client-side list call knows
                    // which view to query.
                    hdnSelectedTableName.Value = rapor.RaporViewAdi;
                        // When a filter is required, nothing is loaded until the user searches.
                        // Otherwise a ToList() startup script loads the list as soon as the page
                        // opens.
                        if (rapor.RaporIzlemeFiltreZorunlulugu)
                        {
                            hdnFiltreZorunluMu.Value = "1";
                        }
                        else
                        {
                            hdnFiltreZorunluMu.Value = "0";
                            Page.ClientScript.RegisterStartupScript(this.GetType(), "ToList", "ToList();", true);
                        }

                        // In the admin branch the info cards are always filled, whatever the
                        // filter setting.
                        RaporDetayBilgiBas(raporId);


                    }
                    else
                    {
                        // Response.Redirect with a single argument ends the response, so nothing
                        // after it runs for this request.
                        Response.Redirect("RaporIzlemeListesi.aspx?RaporGrupId=" + raporGrupId);
                    }

                }
                else
                {

                    // Non-admins must pass the BaseUtils permission check before the report's
                    // existence is even looked at; a failed check redirects just like a missing
                    // report.
                    if (BaseUtils.RaporYetkisiVarMi(unitOfWork, raporId, kullaniciId))
                    {
                        if (_tRaporTanimlamaRepository.GetAll(m => m.Silindi == false && m.Id == raporId).Any())
                        {
                            _Lannezo_Valrinor_tRaporTanimlama selectedRapor = _tRaporTanimlamaRepository.GetById(raporId);
                            string raporAdi = selectedRapor.RaporAdi;
                            string SeciliSirket = Session["SeciliSirket"].ToString();
                            string viewAdi = selectedRapor.RaporViewAdi;
                            bool cariBazliRaporMu = selectedRapor.CariBazliRaporMu;
                            string fieldAdi = selectedRapor.FieldAdi;
                            List<_Lannezo_Valrinor_tRaporDokumanlari> dokumanlar = selectedRapor.tRaporDokumanlari.ToList();
                            if (dokumanlar.Count == 0)
                            {
                                dokumanlar.Add(new _Lannezo_Valrinor_tRaporDokumanlari() { Veri = defaultImgData });
                            }

                            // Unlike the admin branch, both tuple slots get the full-size image
                            // here, with no resized thumbnail.
                            var model = dokumanlar.Select(b => new Tuple<string, string, int>(
                                ByteToImageSrc(b.Veri, "*", "image"), ByteToImageSrc(b.Veri, "*", "image"), b.Id
                                ));
                            rptDokumanlar.DataSource = model;
                            rptDokumanlar.DataBind();
                            FilterDiv.InnerHtml = AramaKriterleriniOlustur(Temel.Araclar.Enums.KullaniciTuru.StandartKullanici, cariBazliRaporMu, fieldAdi, SeciliSirket, Request.FilePath + "?RaporGrupId=" + raporGrupId, "", raporAdi, viewAdi);
                            if (Request.QueryString.AllKeys.Contains("MasterRaporId"))
                            {
                                string URL = "#";
                                _Lannezo_Valrinor_tRaporTanimlama masterRapor = _tRaporTanimlamaRepository.GetById(Convert.ToInt32(Request.QueryString.Get("MasterRaporId")));

                                FilterDiv.InnerHtml = AramaKriterleriniOlustur(Temel.Araclar.Enums.KullaniciTuru.StandartKullanici, cariBazliRaporMu, fieldAdi, SeciliSirket, URL, "onClick='javascript: history.go(-1)'", masterRapor.RaporAdi + " > " + raporAdi, viewAdi);
                            }

                            _Lannezo_Valrinor_tRaporTanimlama rapor = _tRaporTanimlamaRepository.GetById(raporId);
                            hdnSelectedTableName.Value = rapor.RaporViewAdi;
                            if (rapor.RaporIzlemeFiltreZorunlulugu)
                            {
                                hdnFiltreZorunluMu.Value = "1";
                            }
                            else
                            {
                                hdnFiltreZorunluMu.Value = "0";
                                Page.ClientScript.RegisterStartupScript(this.GetType(), "ToList", "ToList();", true);
                                // For non-admins the info cards are filled only when no filter is
                                // required.
                                RaporDetayBilgiBas(raporId);
                            }
                        }
                        else
                        {
                            Response.Redirect("RaporIzlemeListesi.aspx?RaporGrupId=" + raporGrupId);
                        }


                    }
                    else
                    {
                        Response.Redirect("RaporIzlemeListesi.aspx?RaporGrupId=" + raporGrupId);
                    }




                }
            }

        }

        /// <summary>
        /// Fills the report info cards. Each info row names a view; the first cell of its field
        /// list is used as a caption, and the first cell of the view's single row is shown as the
        /// value.
        /// </summary>
        public void RaporDetayBilgiBas(int raporid)
		{
            // Cleared first because each info row appends to this literal.
            ltrlRaporBilgi.Text = "";

            using (EFUnitOfWork unitOfWork = new EFUnitOfWork(new EFContext()))
            {
                IEFRepository<_Lannezo_Valrinor_tRaporTanimlama> _tRaporTanimlamaRepository = unitOfWork.GetRepository<_Lannezo_Valrinor_tRaporTanimlama>();
                IEFRepository<_Lannezo_Valrinor_tRaporTanimlamaBilgi> _tRaporTanimlamaBilgiRepository = unitOfWork.GetRepository<_Lannezo_Valrinor_tRaporTanimlamaBilgi>();
                _Lannezo_Valrinor_tRaporTanimlama rapor = _tRaporTanimlamaRepository.GetById(raporid);

                if (rapor != null)
                {
                    // For reports with CariBazliRaporMu set, only users whose ticket type is Admin
                    // see the info cards; others return here with the literal left empty and the
                    // card still hidden.
                    if (rapor.CariBazliRaporMu)
                    {
                        if (GYKullaniciTuru != Temel.Araclar.Enums.KullaniciTuru.Admin.ToString())
                        {
                            return;
                        }
                    }

                    var raporBilgileri = _tRaporTanimlamaBilgiRepository.GetAll(b => b.RaporID == raporid).ToList();
                    if (raporBilgileri.Count > 0)
                    {
                        cardRaporBilgi.Visible = true;
                        foreach (var item in raporBilgileri)
						{
                            // The first cell of this result is treated as a column name, which
                            // supplies the card's caption and style below.
                            DataTable dtResult = BaseUtils.ViewAlanlariGetirViewli(item.ViewAdi, Session["SeciliSirket"].ToString(), "");
                            if (dtResult.Rows.Count > 0)
                            {
                                var val = dtResult.Rows[0][0];
                                // Both names are bracket-quoted by SqlAdiKoru. For example,
                                // company ABC and view vToplam give "select * from
                                // [ABC].dbo.[vToplam] where 1=1".
                                string query = "select * from " + SqlAdiKoru(Session["SeciliSirket"].ToString()) + ".dbo." + SqlAdiKoru(item.ViewAdi) + " where 1=1";
                                DataTable dt = unitOfWork.ExecuteSql(query);
                                // Exactly one row is needed to show a value; zero rows or several
                                // rows both produce the "no record" card.
                                if (dt.Rows.Count == 1)
                                {
                                    var vals = dt.Rows[0][0];

                                    var kolonOzellik = BaseUtils.KolonAdindanOzellikGetir(val.ToString());
                                    // A column with no style of its own falls back to a
                                    // quarter-width centred cell.
                                    kolonOzellik.stil = (kolonOzellik.stil == null) ? "col-sm-3 text-center" : kolonOzellik.stil;
                                    ltrlRaporBilgi.Text += string.Format(@"<div class='{0} text-center'><div class='form-group fg-line'><p class='f-500 m-b-5 f-700'>{1}</p><p>{2}</p></div></div>", HttpUtility.HtmlEncode(kolonOzellik.stil), HttpUtility.HtmlEncode(BaseUtils.KolonAdiDuzelt(val.ToString())), HttpUtility.HtmlEncode(vals.ToString()));
                                }
                                else
                                {
                                    ltrlRaporBilgi.Text += string.Format(@"<div class='col-sm-3 text-center'><div class='form-group fg-line'><p class='f-500 m-b-5 f-700 c-deeporange'>Bilgi</p><p><b>{0}</b> viewinde kayıt yok tekrar kontrol ediniz.</p></div></div>", HttpUtility.HtmlEncode(item.ViewAdi));

                                }
                            }
                            else
                            {
                                // An empty field list for the view produces a warning card naming
                                // the view.
                                ltrlRaporBilgi.Text += string.Format(@"<div class='col-sm-3 text-center'><div class='form-group fg-line'><p class='f-500 m-b-5 f-700 c-deeporange'>Uyarı</p><p><b>{0}</b> viewini tekrar kontrol ediniz.</p></div></div>", HttpUtility.HtmlEncode(item.ViewAdi));

                            }

                        }
                    }
                }
            }

        }

        /// <summary>
        /// Builds the breadcrumb from the given group up to the root, recursing once per ancestor
        /// and prepending each level. For example, with group 7 under group 3 and group 3 at UstId
        /// 0, it yields Anasayfa, then 3, then 7.
        /// </summary>
        public string RaporGrupYoluHtmlGetir(int id)
        {
            string html = "";

            using (EFUnitOfWork unitOfWork = new EFUnitOfWork(new EFContext()))
            {
                IEFRepository<_Lannezo_Valrinor_tRaporGrup> raporGrupRepository = unitOfWork.GetRepository<_Lannezo_Valrinor_tRaporGrup>();
                _Lannezo_Valrinor_tRaporGrup raporGrupData = raporGrupRepository.Get(x => x.Id == id && x.Silindi == false);
                if (raporGrupData != null)
                {
                    // Prepending, rather than appending, keeps ancestors to the left of the
                    // current group as the recursion unwinds.
                    html = "<li><a href=" + Page.ResolveUrl("~/Moduller/Rapor/RaporIzlemeListesi.aspx?RaporGrupId=" + raporGrupData.Id) + ">" + HttpUtility.HtmlEncode(raporGrupData.GrupAdi) + "</a></li>" + html;
                    if (raporGrupData.UstId == 0)
                    {
                        html = "<li><a href=" + Page.ResolveUrl("~/AnaSayfa.aspx") + ">Anasayfa</a></li>" + html;
                    }
                    else
                    {
                        // This lookup ignores Silindi, but the recursive call filters deleted
                        // groups. A deleted parent therefore returns an empty string, and the path
                        // stops there without a home link. The UstId chain must end at 0, since
                        // each level recurses once.
                        var ustGrup = raporGrupRepository.Get(x => x.Id == raporGrupData.UstId);
                        if (ustGrup != null)
                        {
                            html = RaporGrupYoluHtmlGetir(ustGrup.Id) + html;
                        }
                    }

                }


            }

            return html;
        }

        /// <summary>
        /// Builds the search form for a report view and, as a side effect, sets the back button
        /// literal from link and onClick. A search input is generated for each view column whose
        /// name contains "arama=evet"; with no such columns only a title header is returned.
        /// </summary>
        string AramaKriterleriniOlustur(KullaniciTuru kullaniciTuru, bool cariBazliRaporMu, string fieldAdi, string veriTabaniAdi, string link, string onClick, string baslik, string selectedViewName)
        {
            string html = "";
            ltrlGeri.Text = "<a href ='" + link + "' " + onClick + "  class='btn btn-danger btn-icon waves-effect waves-circle waves-float'><i class='zmdi zmdi-arrow-back'></i></a>";

            using (EFUnitOfWork unitOfWork = new EFUnitOfWork(new EFContext()))
            {
                IEFRepository<_Lannezo_Valrinor_tRaporGrup> RaporGrupRepository = unitOfWork.GetRepository<_Lannezo_Valrinor_tRaporGrup>();


                // The database name is bracket-quoted and the view name has its single quotes
                // doubled, because both are placed straight into the SQL text; a null view name
                // becomes an empty string.
                DataTable dt = unitOfWork.ExecuteSql(
                    String.Format("SELECT COLUMN_NAME, DATA_TYPE FROM {0}.INFORMATION_SCHEMA.COLUMNS WHERE table_name ='{1}' and COLUMN_NAME like '%arama=evet%' ", SqlAdiKoru(veriTabaniAdi), (selectedViewName ?? "").Replace("'", "''")));
                StringBuilder stringBuilder = new StringBuilder();

                int count = dt.Rows.Count;
                if (count != 0)
                {
                    // The search card starts by closing two elements, so it ends the surrounding
                    // markup before adding its own.
                    stringBuilder.Append("</div>");
                    stringBuilder.Append("</div>");
                    string AramaKriterleri = "";
                    string htmlPadding = "";
                    for (int i = 0; i < count; i++)
                    {
                        string kolonAdi = dt.Rows[i]["COLUMN_NAME"].ToString();

                        // The label is the part of the column name before the first colon, cut
                        // further at the first comma. For example, "Musteri,x:arama=evet" gives
                        // the label "Musteri".
                        string[] kolonAdlari = kolonAdi.Split(':');
                        string aramaAdi = kolonAdlari[0];
                        string[] multipl = kolonAdlari[0].Split(',');
                        if (multipl.Count() > 1)
                        {
                            aramaAdi = multipl[0];
                        }

                        string kolonTipi = dt.Rows[i]["DATA_TYPE"].ToString();
                        string ozelCSS = " form-control input-sm fg-input ";
                        // The input is skipped only for a non-admin on a CariBazliRaporMu report
                        // when the column is the report's FieldAdi. Admins and non-cari reports
                        // get every search column.
                        if (kullaniciTuru == Temel.Araclar.Enums.KullaniciTuru.Admin || fieldAdi != kolonAdi || cariBazliRaporMu == false)
                        {
                            // The input's name holds the full column name and data-tipi holds its
                            // SQL type, for the client to read when it builds the query; datetime
                            // columns also get the reportrange class.
                            AramaKriterleri += string.Format(@"<div class='col-sm-3'><p class='c-black f-500 m-b-20 m-t-20'>{0}</p> <div class='form-group fg-float'><div class='fg-line'><input id='kontrolsira_{1}' name='{2}' style='border: 1px solid #ddd;' data-tipi='{3}' type='text' class='{4}'></div></div></div>", HttpUtility.HtmlEncode(aramaAdi), i, HttpUtility.HtmlEncode(kolonAdi), HttpUtility.HtmlEncode(kolonTipi), ozelCSS + (kolonTipi == "datetime" ? "reportrange" : ""));
                        }
                    }
                    string SearchButtons = string.Format(@"<div class='card header'><h2>{0}</h2><div id='AramaDiv' class='row'> <p class='text-center' style='font-size: 20px;'><i class='zmdi zmdi-search zmdi-hc-fw'></i>Arama Kriterleri</p> {1}</div><div  onClick='ToList();' class='btn btn-info btn-icon waves-effect waves-circle waves-float' style='float: right;'><i class='zmdi zmdi-search'></i></div></div>  ", HttpUtility.HtmlEncode(baslik), AramaKriterleri);


                    stringBuilder.Append(SearchButtons);
                    html = stringBuilder.ToString();
                }
                else
                {
                    stringBuilder.Append("<div class='row'>");
                    stringBuilder.Append("<div>");

                    stringBuilder.Append("</div>");
                    stringBuilder.Append("</div>");
                    stringBuilder.Append("<div class='card - header'><h2>" + HttpUtility.HtmlEncode(baslik) + @"  </h2></div>");
                    html = stringBuilder.ToString();
                }
                return html;
            }
        }

        /// <summary>
        /// Bracket-quotes an SQL identifier and doubles any closing bracket inside it, so "a]b"
        /// becomes "[a]]b]" and null becomes "[]".
        /// </summary>
        static string SqlAdiKoru(string ad)
        {
            return "[" + (ad ?? "").Replace("]", "]]") + "]";
        }

    }
}
