/*
 * ASMX web methods for the dashboard screens. Each reads its arguments from Request.Params and
 * writes JSON directly to the response instead of returning a value. GetDashboardGridText builds
 * the HTML for one dashboard detail: a search form from the report view's columns and an empty
 * table shell, plus the ids the page script needs. The delete methods soft-delete through
 * EFRepository.Sil and then commit with DegisiklikleriKaydet, which logs the change under the user
 * id parsed from the identity name. Each method opens its own unit of work and reports failure as
 * JSON, not as an HTTP error status.
 */
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Entity.UnitOfWork;
using Valrinor.Temel.Service.Entity.Models;
using Valrinor.Web.Classes;
using System;
using System.ComponentModel.Design;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Linq.Expressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Web.Script.Serialization;
namespace Valrinor
{
    public partial class DataService : System.Web.Services.WebService
    {
        /// <summary>
        /// Reads DDID and databaseName, and answers with gzip-compressed JSON holding the HTML in
        /// liste plus tabloAdi, raporId, DDID, BabaID, gridName, KolonIsmi and RaporZorunluFiltre.
        /// </summary>
        [WebMethod]
        public void GetDashboardGridText()
        {
            try
            {
                // A missing DDID becomes 0; non-numeric text throws FormatException, which the
                // catch below turns into an error message.
                int DDID = Convert.ToInt32(HttpContext.Current.Request.Params["DDID"]);
                string databaseName = HttpContext.Current.Request.Params["databaseName"];
                StringBuilder liste = new StringBuilder();
                string raporAdi = "Rapor";
                string tabloAdi = "";
                string gridName = "";
                int raporId = 0;
                int BabaID = 0;
                string KolonIsmi = "";
                bool RaporZorunluFiltre = false;
                using (var unitOfWork = new EFUnitOfWork(new EFContext()))
                {
                    // Get uses FirstOrDefault, so null means no detail with this id belongs to an
                    // active dashboard that is not soft-deleted.
                    var ddDetay = unitOfWork.GetRepository<_Lannezo_Valrinor_tTekEkranDetay>().Get(x => x.Id == DDID && x.Dashboard.Aktif == true && x.Dashboard.Silindi == false);
                    if (ddDetay == null) { throw new Exception("Pano detayı bulunamadı."); }
                    raporId = ddDetay.Rapor.Id;
                    // Element ids come from the detail id, so several details can share one page;
                    // detail 42 gives table_42 and GridBlok_42.
                    tabloAdi = "table_" + ddDetay.Id;
                    raporAdi = ddDetay.Rapor.RaporAdi;
                    RaporZorunluFiltre = ddDetay.Rapor.RaporIzlemeFiltreZorunlulugu;
                    DDID = ddDetay.Id;
                    BabaID = ddDetay.UstID;
                    gridName = "GridBlok_" + ddDetay.Id;
                    KolonIsmi = ddDetay.KolonIsmi;

                    // Lists the report view's columns in the named database, keeping names that
                    // contain arama=evet and dropping names that start with an underscore. ESCAPE
                    // makes that underscore literal, because a bare _ in LIKE matches any single
                    // character. The database name is bracket-quoted with ] doubled, and the view
                    // name is quoted with ' doubled.
                    DataTable dt = unitOfWork.ExecuteSql(string.Format(@"SELECT COLUMN_NAME, DATA_TYPE FROM [{0}].INFORMATION_SCHEMA.COLUMNS WHERE table_name ='{1}' and COLUMN_NAME like '%arama=evet%'  AND COLUMN_NAME NOT LIKE '\_%' ESCAPE '\' ", (databaseName ?? "").Replace("]", "]]"), (ddDetay.Rapor.RaporViewAdi ?? "").Replace("'", "''")));

                    string aramaDiv = "";
                    string aramaDivFinal = "";
                    // With no matching columns, aramaDivFinal stays empty and the card header
                    // shows no search form and no search button.
                    if (dt.Rows.Count != 0)
                    {
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            string kolAdi = dt.Rows[i]["COLUMN_NAME"].ToString();
                            // The label is the text before the first colon, cut again at the first
                            // comma. For example, Tutar:arama=evet gives Tutar, and
                            // Tarih,gun:arama=evet gives Tarih.
                            string[] Kol = kolAdi.Split(':');
                            string YazilacakKol = Kol[0];
                            string[] OndenGelenDegerPartTarihMi = Kol[0].Split(',');
                            if (OndenGelenDegerPartTarihMi.Count() > 1)
                            {
                                YazilacakKol = OndenGelenDegerPartTarihMi[0];
                            }

                            string boyut = dt.Rows[i]["DATA_TYPE"].ToString();
                            string divh = "form-control input-sm fg-input ";
                            // Each field is a col-sm-3 block. Its input id uses the loop index i,
                            // its name holds the full column name, and data-tipi holds the SQL
                            // type; datetime columns also get the reportrange class.
                            string div = string.Format(@"<div class='col-sm-3'><p class='c-black f-500 m-b-20 m-t-20'>{0}</p> <div class='form-group fg-float'><div class='fg-line'><input id='kontrolsira_{1}' name='{2}' data-tipi='{3}' type='text' class='{4}'></div></div></div>", YazilacakKol, i, kolAdi, boyut, (boyut == "datetime") ? "reportrange " + divh : divh);
                            aramaDiv = aramaDiv + div;
                        }
                        // Wraps the fields in a row with id AramaDiv_ followed by DDID, and adds a
                        // search button whose click calls the page's ToList function.
                        aramaDivFinal = string.Format(
@"<div id='AramaDiv_{0}' class='row'> <p class='text-center' style='font-size: 20px;'><i class='zmdi zmdi-search zmdi-hc-fw'></i>Arama Kriterleri</p> {1}</div><div onClick='ToList();' class='btn btn-info btn-icon waves-effect waves-circle waves-float' style='float: right;'><i class='zmdi zmdi-search'></i></div>", DDID, aramaDiv);
                    }

                    // The thead is left empty. The data- attributes configure the table for
                    // server-side paging, with ajaxRequest as its loader and rowStyle as its row
                    // styler, so those names must exist in the page script.
                    liste.Append(@"    
                    
                    <div class='row'>
                        <div class='card'>
                            <div class='card-body card-padding'>
                                <div class='card header'><h2>" + raporAdi + "</h2><small id='RaporAltBaslik_" + DDID + @"'></small> " + aramaDivFinal + @"</div>
                                <div style='overflow-x: auto;'>
                                    <table class='table' id='" + tabloAdi + @"'
                                        data-toolbar='#toolbar'
                                        data-ajax='ajaxRequest'
                                        data-search='false'
                                        data-search-align='left'
                                        data-show-refresh='true'
                                        data-show-toggle='false'
                                        data-show-columns='true'
                                        data-show-export='false'
                                        data-minimum-count-columns='2'
                                        data-show-pagination-switch='false'
                                        data-pagination='true'
                                        data-id-field='Id'
                                        data-locale='tr-TR'
                                        data-show-footer='false'
                                        data-side-pagination='server'
                                        data-row-style='rowStyle'
                                        data-sort-order='asc'>
                                        <thead>
                                            <tr>
                           
                                        </tr>
                                    </thead>
                                </table>
                            </div>
                        </div>
                    </div>
                </div>
                ");
                }

                // The anonymous type's property names become the JSON keys, so renaming one of
                // these locals changes the response shape.
                var model = new { tabloAdi, liste = liste.ToString(), raporId, DDID, BabaID, gridName, KolonIsmi, RaporZorunluFiltre };
                String returnValue = JsonConvert.SerializeObject(model);
                HttpResponse response = HttpContext.Current.Response;
                response.AddHeader("Content-Type", "application/json");
                // The GZipStream filter compresses the body, and the Content-Encoding header tells
                // the client to inflate it; these two lines must stay together.
                response.Filter = new GZipStream(response.Filter, CompressionMode.Compress);
                response.AppendHeader("Content-Encoding", "gzip");
                response.ContentEncoding = Encoding.UTF8;
                response.ContentType = "application/json; charset=UTF-8";
                response.Write(returnValue);
            }
            catch (Exception exception)
            {
                HttpResponse response = HttpContext.Current.Response;
                response.AddHeader("Content-Type", "application/json");
                response.Filter = new GZipStream(response.Filter, CompressionMode.Compress);
                response.AppendHeader("Content-Encoding", "gzip");
                response.ContentEncoding = Encoding.UTF8;
                response.ContentType = "application/json; charset=UTF-8";
                // On failure the body is a JSON string, not the object above, so a client must
                // check the type of what it receives.
                response.Write(JsonConvert.SerializeObject("GridGetir Hata:" + exception.Message));
            }


        }
        /// <summary>
        /// Soft-deletes one detail by Id and answers with returnValue 1 and a message, or with
        /// returnValue 0 and the exception text.
        /// </summary>
        [WebMethod]
        public void DeleteDashboardDetay()
        {
            try
            {
                using (var unitOfWork = new EFUnitOfWork(new EFContext()))
                {
                    // A missing Id becomes 0; when no detail has that id, GetById returns null,
                    // Sil throws, and the answer carries returnValue 0.
                    int Id = Convert.ToInt32(HttpContext.Current.Request.Params["Id"]);

                    unitOfWork.GetRepository<_Lannezo_Valrinor_tTekEkranDetay>().Sil(Id);




                    // Commits the Silindi flag and writes a Silindi log row under the user id
                    // parsed from the authenticated identity name.
                    unitOfWork.DegisiklikleriKaydet(BaseUtils.strToInt(HttpContext.Current.User.Identity.Name));

                    // Unlike GetDashboardGridText, this response is not gzip-compressed.
                    HttpResponse response = HttpContext.Current.Response;
                    response.AddHeader("Content-Type", "application/json");
                    response.ContentEncoding = Encoding.UTF8;
                    response.ContentType = "application/json; charset=UTF-8";
                    var model = new { returnValue = 1, msg = "Kayıt başarılı bir şekilde silindi." };
                    response.Write(JsonConvert.SerializeObject(model));
                }
            }
            catch (Exception exception)
            {

                HttpResponse response = HttpContext.Current.Response;
                response.AddHeader("Content-Type", "application/json");
                response.ContentEncoding = Encoding.UTF8;
                response.ContentType = "application/json; charset=UTF-8";
                var model = new { returnValue = 0, msg = exception.Message };
                response.Write(JsonConvert.SerializeObject(model));
            }



        }
        /// <summary>
        /// Performs the same soft delete, commit and response as DeleteDashboardDetay.
        /// </summary>
        [WebMethod]
        public void TestDeleteDashboardDetay()
        {
            try
            {
                using (var unitOfWork = new EFUnitOfWork(new EFContext()))
                {
                    int Id = Convert.ToInt32(HttpContext.Current.Request.Params["Id"]);

                    unitOfWork.GetRepository<_Lannezo_Valrinor_tTekEkranDetay>().Sil(Id);




                    unitOfWork.DegisiklikleriKaydet(BaseUtils.strToInt(HttpContext.Current.User.Identity.Name));

                    HttpResponse response = HttpContext.Current.Response;
                    response.AddHeader("Content-Type", "application/json");
                    response.ContentEncoding = Encoding.UTF8;
                    response.ContentType = "application/json; charset=UTF-8";
                    var model = new { returnValue = 1, msg = "Kayıt başarılı bir şekilde silindi." };
                    response.Write(JsonConvert.SerializeObject(model));
                }
            }
            catch (Exception exception)
            {

                HttpResponse response = HttpContext.Current.Response;
                response.AddHeader("Content-Type", "application/json");
                response.ContentEncoding = Encoding.UTF8;
                response.ContentType = "application/json; charset=UTF-8";
                var model = new { returnValue = 0, msg = exception.Message };
                response.Write(JsonConvert.SerializeObject(model));
            }



        }
        /// <summary>
        /// Soft-deletes a dashboard together with all of its details in one commit.
        /// </summary>
        [WebMethod]
        public void DeleteDashboard()
        {
            try
            {
                using (var unitOfWork = new EFUnitOfWork(new EFContext()))
                {
                    int Id = Convert.ToInt32(HttpContext.Current.Request.Params["Id"]);

                    var dashboardRepository = unitOfWork.GetRepository<_Lannezo_Valrinor_tTekEkran>();
                    var detayRepository = unitOfWork.GetRepository<_Lannezo_Valrinor_tTekEkranDetay>();



                    // ToList runs the query once, and the reader is closed before the loop changes
                    // tracked state.
                    var dashboardDetaylari = detayRepository.GetAll(x => x.TekEkranID == Id).ToList();
                    foreach (var detay in dashboardDetaylari)
                    {
                        // Each detail is only flagged Silindi, so its row stays in the table.
                        detayRepository.Sil(detay);
                    }



                    // Sil(int) loads the dashboard by Id. An unknown Id throws here, before any
                    // save, so no detail is flagged either.
                    dashboardRepository.Sil(Id);

                    // A single DegisiklikleriKaydet call saves the dashboard and its details
                    // together and writes a Silindi log row for each of them.
                    unitOfWork.DegisiklikleriKaydet(BaseUtils.strToInt(HttpContext.Current.User.Identity.Name));

                    HttpResponse response = HttpContext.Current.Response;
                    response.AddHeader("Content-Type", "application/json");
                    response.ContentEncoding = Encoding.UTF8;
                    response.ContentType = "application/json; charset=UTF-8";
                    var model = new { returnValue = 1, msg = "Kayıt başarılı bir şekilde silindi." };
                    response.Write(JsonConvert.SerializeObject(model));
                }
            }
            catch (Exception exception)
            {

                HttpResponse response = HttpContext.Current.Response;
                response.AddHeader("Content-Type", "application/json");
                response.ContentEncoding = Encoding.UTF8;
                response.ContentType = "application/json; charset=UTF-8";
                var model = new { returnValue = 0, msg = exception.Message };
                response.Write(JsonConvert.SerializeObject(model));
            }
        }
    }
}
