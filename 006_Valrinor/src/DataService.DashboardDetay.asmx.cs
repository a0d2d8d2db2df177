/*
 * Provides JSON web methods that delete a report definition and maintain the detail rows of a
 * single-screen dashboard: saving, listing and fetching them, plus listing the dashboards
 * themselves. Each method reads its input from the request Params. It opens its own EFUnitOfWork
 * over a new EFContext and writes the reply straight to the current HttpContext response instead
 * of returning a value. Writes are persisted only by DegisiklikleriKaydet, which takes the numeric
 * user id parsed from the identity name. The two list methods share one pattern: optional paging
 * and sorting keys, a where text from GetWhereText, a dynamic order from GetSiralama, a Skip/Take
 * page with a total, and a gzip-compressed body. Failures are caught and reported as JSON text
 * rather than thrown to the caller.
 */
using System;
using System.IO.Compression;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Entity.Repositories;
using Valrinor.Temel.Entity.UnitOfWork;
using Valrinor.Temel.Service.Entity.Models;
using Newtonsoft.Json;
namespace Valrinor
{
    public partial class DataService : System.Web.Services.WebService
    {

        #region TabloAyarlari

        /// <summary>
        /// Deletes one report definition by its Id parameter. It replies with {Result = 1} on
        /// success or {Result = 0, Message = exception text} on any failure, setting the JSON
        /// headers separately in each branch.
        /// </summary>
        [WebMethod]
        public void DeleteRapor()
        {
            try
            {
                using (var unitOfWork = new EFUnitOfWork(new EFContext()))
                {
                    // Parsing happens inside the try, so a non-numeric Id ends in the catch and is
                    // reported as Result 0. An absent Id converts from a null string to 0.
                    int id = Convert.ToInt32(HttpContext.Current.Request.Params["Id"]);
                    unitOfWork.GetRepository<_Lannezo_Valrinor_tRaporTanimlama>().Sil(id);
                    // Sil only stages the removal; nothing reaches the database until this commit,
                    // which is stamped with the caller's user id.
                    unitOfWork.DegisiklikleriKaydet(Web.Classes.BaseUtils.strToInt(HttpContext.Current.User.Identity.Name));
                    HttpContext.Current.Response.AddHeader("Content-Type", "application/json");
                    HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.UTF8;
                    HttpContext.Current.Response.ContentType = "application/json; charset=UTF-8";
                    var model = new { Result = 1, Message = "Kayıt başarılı bir şekilde silindi." };
                    HttpContext.Current.Response.Write(JsonConvert.SerializeObject(model));
                }


            }
            catch (Exception ex)
            {
                HttpContext.Current.Response.AddHeader("Content-Type", "application/json");
                HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.UTF8;
                HttpContext.Current.Response.ContentType = "application/json; charset=UTF-8";
                var model = new { Result = 0, Message = ex.Message };
                HttpContext.Current.Response.Write(JsonConvert.SerializeObject(model));
            }
        }

        #endregion

        #region Dashboard Detay CRUD IŞLEMLERİ

        /// <summary>
        /// Inserts or updates one dashboard detail row, then replies with {Result, Message}.
        /// Missing numeric keys convert from null to 0, and missing text keys stay null.
        /// </summary>
        [WebMethod]
        public void DashboardDetayKaydet()
        {
            int id = Convert.ToInt32(HttpContext.Current.Request.Params["id"]);
            int kulId = Web.Classes.BaseUtils.strToInt(HttpContext.Current.User.Identity.Name);
            int ustId = Convert.ToInt32(HttpContext.Current.Request.Params["ustid"]);
            int dashboardId = Convert.ToInt32(HttpContext.Current.Request.Params["dashboardid"]);
            int raporId = Convert.ToInt32(HttpContext.Current.Request.Params["raporid"]);
            string kolonIsmi = HttpContext.Current.Request.Params["kolonismi"];
            string kolonIsmiUst = HttpContext.Current.Request.Params["kolonismiust"];
            int sira = Convert.ToInt32(HttpContext.Current.Request.Params["sira"]);

            // The headers are set once before any work, so the duplicate-order reply, the success
            // reply and the catch all go out as UTF-8 JSON.
            var response = HttpContext.Current.Response;
            response.AddHeader("Content-Type", "application/json");
            response.ContentEncoding = System.Text.Encoding.UTF8;
            response.ContentType = "application/json; charset=UTF-8";

            try
            {
                using (var unitOfWork = new EFUnitOfWork(new EFContext()))
                {
                    var repos = unitOfWork.GetRepository<_Lannezo_Valrinor_tTekEkranDetay>();

                    // Sira must be unique among live siblings: same parent (UstID), same
                    // dashboard, and not deleted. The row being edited is excluded by Id != id.
                    // For example, when editing row 5 with sira 2, a sibling row 7 that already
                    // has sira 2 blocks the save, but row 5's own sira 2 does not.
                    var dashboardDetay = repos.Get(x =>
                        x.UstID == ustId && x.TekEkranID == dashboardId && x.Id != id && x.Sira == sira && x.Silindi == false);
                    if (dashboardDetay != null)
                    {
                        var hataModel = new
                        {
                            Result = 0,
                            Message = "Aynı sıra numarasına ait başka bir tek ekran detay raporu bulunuyor, lütfen başka bir sıra seçiniz"
                        };
                        response.Write(JsonConvert.SerializeObject(hataModel));
                        // Returning inside the using block still disposes the unit of work, and
                        // nothing has been staged, so no partial change is saved.
                        return;
                    }

                    // An id of 0 or below, including an absent id, means a new record; any
                    // positive id is treated as an existing row to update.
                    if (id <= 0)
                    {
                        var dashboard = new _Lannezo_Valrinor_tTekEkranDetay
                        {
                            TekEkranID = dashboardId,
                            KolonIsmi = kolonIsmi,
                            KolonIsmiUst = kolonIsmiUst,
                            RaporID = raporId,
                            Sira = sira,
                            UstID = ustId
                        };

                        repos.Ekle(dashboard);
                    }
                    else
                    {
                        // Every editable field is overwritten from the request, so a field the
                        // client leaves out is cleared (null or 0) rather than kept.
                        var dashboard = repos.GetById(id);
                        dashboard.TekEkranID = dashboardId;
                        dashboard.KolonIsmi = kolonIsmi;
                        dashboard.KolonIsmiUst = kolonIsmiUst;
                        dashboard.RaporID = raporId;
                        dashboard.Sira = sira;
                        dashboard.UstID = ustId;

                        repos.Guncelle(dashboard);
                    }

                    // One commit covers both the insert and the update path.
                    unitOfWork.DegisiklikleriKaydet(kulId);

                    var model = new
                    {
                        Result = 1,
                        Message = "Kayıt başarılı bir şekilde oluşturuldu"
                    };

                    response.Write(JsonConvert.SerializeObject(model));
                }
            }
            catch (Exception exception)
            {
                // The exception text is appended to a fixed prefix so the client can show the
                // cause.
                var model = new


                {
                    Result = 0,
                    Message = "Kaydedilirken bir hata oluştu.Hata: " + exception.Message
                };
                response.Write(JsonConvert.SerializeObject(model));
            }
        }

        /// <summary>
        /// Serves one page of dashboards for a grid as {rows, total}. Aktif and MenudeGoster are
        /// turned into display text after sorting.
        /// </summary>
        [WebMethod]
        public void GetDashboardList()
        {
            int offset = 0;
            int limit = 0;
            string search = "";
            string sort = "";
            string order = "";
            var collection = HttpContext.Current.Request.Params;
            // Keys are detected by substring, so any key containing "offset" passes this test. If
            // only a longer key is present, the indexer still reads the exact key "offset", gets
            // null, and the value falls back to 0.
            if (collection.AllKeys.Any(m => m.Contains("offset")))
            {
                offset = Convert.ToInt32(collection["offset"]);
            }
            if (collection.AllKeys.Any(m => m.Contains("limit")))
            {
                limit = Convert.ToInt32(collection["limit"]);
            }
            if (collection.AllKeys.Any(m => m.Contains("search")))
            {
                search = collection["search"];
            }
            if (collection.AllKeys.Any(m => m.Contains("sort")))
            {
                sort = collection["sort"];
            }
            if (collection.AllKeys.Any(m => m.Contains("order")))
            {
                order = collection["order"];
            }

            // Without a sort column and direction, the list is ordered by Id ascending.
            if (string.IsNullOrEmpty(sort))
            {
                sort = "Id";
            }
            if (string.IsNullOrEmpty(order))
            {
                order = "asc";
            }

            // The where text and the raw search value are handed to GetAll together; "Baslik"
            // names the dashboard title column.
            string whereText = GetWhereText(search, "Baslik");
            try
            {
                using (var unitOfWork = new EFUnitOfWork(new EFContext()))
                {
                    var dashboardRepos = unitOfWork.GetRepository<_Lannezo_Valrinor_tTekEkran>().GetAll(whereText, search);

                    // Ordering is applied to the first projection, so a sort name must be one of
                    // Id, Baslik, Aktif or MenudeGoster. Sorting on Aktif therefore orders by the
                    // boolean, and only afterwards are the flags mapped to "Aktif"/"Pasif".
                    var list =
                        dashboardRepos.Select(x => new { x.Id, x.Baslik, x.Aktif, x.MenudeGoster })
                            .OrderBy(GetSiralama(sort, order))
                            .Select(x => new { x.Id, x.Baslik, Aktif = x.Aktif ? "Aktif" : "Pasif", MenudeGoster = x.MenudeGoster ? "Aktif" : "Pasif" });
                    // Here offset is a row count: offset 20 with limit 10 returns rows 21–30.
                    // total counts the whole filtered set. A limit of 0 (absent) yields an empty
                    // rows array while total is still filled.
                    var dataList = new { rows = list.Skip(offset).Take(limit).ToArray(), total = list.Count() };
                    var value = JsonConvert.SerializeObject(dataList);
                    HttpContext.Current.Response.AddHeader("Content-Type", "application/json");
                    // The response filter is wrapped in a GZipStream, so the body is compressed on
                    // output. The Content-Encoding header must accompany it or clients would read
                    // raw gzip bytes.
                    HttpContext.Current.Response.Filter = new GZipStream(HttpContext.Current.Response.Filter, CompressionMode.Compress);
                    HttpContext.Current.Response.AppendHeader("Content-Encoding", "gzip");
                    HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.UTF8;
                    HttpContext.Current.Response.ContentType = "application/json; charset=UTF-8";
                    HttpContext.Current.Response.Write(value);
                }
            }
            catch (Exception ex)
            {
                HttpContext.Current.Response.AddHeader("Content-Type", "application/json");
                HttpContext.Current.Response.Filter = new GZipStream(HttpContext.Current.Response.Filter, CompressionMode.Compress);
                HttpContext.Current.Response.AppendHeader("Content-Encoding", "gzip");
                HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.UTF8;
                HttpContext.Current.Response.ContentType = "application/json; charset=UTF-8";
                // The error body is a bare JSON string, not the {rows, total} shape, so the grid
                // receives no rows on failure.
                HttpContext.Current.Response.Write(JsonConvert.SerializeObject("Bir hata oluştu. Hata: " + ex.Message));
            }
        }

        /// <summary>
        /// Serves one page of detail rows belonging to the dashboard given by dashID. Each row
        /// carries its own report name and the report name of its parent row.
        /// </summary>
        [WebMethod]
        public void GetDashboardDetayList()
        {
            int offset = 0;
            int limit = 0;
            int dashID = 0;
            string search = "";
            string sort = "";
            string order = "";
            var collection = HttpContext.Current.Request.Params;
            if (collection.AllKeys.Any(m => m.Contains("offset")))
            {
                offset = Convert.ToInt32(collection["offset"]);
            }
            if (collection.AllKeys.Any(m => m.Contains("limit")))
            {
                limit = Convert.ToInt32(collection["limit"]);
            }
            if (collection.AllKeys.Any(m => m.Contains("search")))
            {
                search = collection["search"];
            }
            if (collection.AllKeys.Any(m => m.Contains("sort")))
            {
                sort = collection["sort"];
            }
            if (collection.AllKeys.Any(m => m.Contains("order")))
            {
                order = collection["order"];
            }
            if (collection.AllKeys.Any(m => m.Contains("dashID")))
            {
                dashID = Convert.ToInt32(collection["dashID"]);
            }

            // Without a dashID the method returns before setting headers or writing anything, so
            // the client gets an empty response.
            if (dashID == 0)
            {
                return;
            }


            if (string.IsNullOrEmpty(sort))
            {
                sort = "Id";
            }
            if (string.IsNullOrEmpty(order))
            {
                order = "asc";
            }

            string whereText = GetWhereText(search, "");
            try
            {
                using (var unitOfWork = new EFUnitOfWork(new EFContext()))
                {
                    // The dashboard filter and the ordering are applied before projection. The
                    // sort names therefore refer to entity properties such as Id or Sira.
                    var DashboardDetayRepos =
                        unitOfWork.GetRepository<_Lannezo_Valrinor_tTekEkranDetay>()
                            .GetAll(whereText, search)
                            .Where(w => w.TekEkranID == dashID)
                            .OrderBy(GetSiralama(sort, order));

                    // The parent name is looked up inside the same filtered query. A parent that
                    // the search text or the dashboard filter excludes contributes no UstRaporAdi
                    // for its children.
                    var value = DashboardDetayRepos.Select(t =>
                        new
                        {
                            t.Id,
                            RaporAdi = t.Rapor.RaporAdi,
                            UstRaporAdi = DashboardDetayRepos.Where(r => r.Id == t.UstID && r.TekEkranID == dashID).FirstOrDefault().Rapor.RaporAdi,
                            t.KolonIsmi,
                            t.KolonIsmiUst,
                            t.Sira
                        }
                    );

                    // Paging and counting both run against the projected query, so total reflects
                    // the same filter as the rows.
                    var list = value.Skip(offset).Take(limit).ToArray();
                    var dataList = new { rows = list, total = value.Count() };
                    var json = JsonConvert.SerializeObject(dataList);
                    HttpContext.Current.Response.AddHeader("Content-Type", "application/json");
                    HttpContext.Current.Response.Filter = new GZipStream(HttpContext.Current.Response.Filter, CompressionMode.Compress);
                    HttpContext.Current.Response.AppendHeader("Content-Encoding", "gzip");
                    HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.UTF8;
                    HttpContext.Current.Response.ContentType = "application/json; charset=UTF-8";
                    HttpContext.Current.Response.Write(json);
                }
            }
            catch (Exception ex)
            {
                HttpContext.Current.Response.AddHeader("Content-Type", "application/json");
                HttpContext.Current.Response.Filter = new GZipStream(HttpContext.Current.Response.Filter, CompressionMode.Compress);
                HttpContext.Current.Response.AppendHeader("Content-Encoding", "gzip");
                HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.UTF8;
                HttpContext.Current.Response.ContentType = "application/json; charset=UTF-8";
                HttpContext.Current.Response.Write(JsonConvert.SerializeObject("Hata: " + ex.Message));
            }
        }

        /// <summary>
        /// Returns one detail row for an edit form as {Result, Message, Entity}.
        /// </summary>
        [WebMethod]
        public void GetDashboardDetay()
        {
            var response = HttpContext.Current.Response;
            response.AddHeader("Content-Type", "application/json");
            response.ContentEncoding = System.Text.Encoding.UTF8;
            response.ContentType = "application/json; charset=UTF-8";
            try
            {
                // An unknown id makes GetById yield nothing. The field reads below then throw, and
                // the catch replies with Result 0.
                int id = Convert.ToInt32(HttpContext.Current.Request.Params["id"]);
                using (var unitOfWork = new EFUnitOfWork(new EFContext()))
                {
                    var repos = unitOfWork.GetRepository<_Lannezo_Valrinor_tTekEkranDetay>();
                    var model = repos.GetById(id);
                    // Only RaporID, KolonIsmi, KolonIsmiUst, UstID and Sira are copied into a
                    // fresh entity. The loaded record itself is never serialized, and Id and
                    // TekEkranID are absent from the reply.
                    response.Write(JsonConvert.SerializeObject(new
                    {
                        Result = 1,
                        Message = "",
                        Entity = new _Lannezo_Valrinor_tTekEkranDetay()
                        {
                            RaporID = model.RaporID,
                            KolonIsmi = model.KolonIsmi,
                            KolonIsmiUst = model.KolonIsmiUst,
                            UstID = model.UstID,
                            Sira = model.Sira
                        }
                    }));

                }
            }
            catch (Exception ex)
            {
                response.Write(JsonConvert.SerializeObject(new
                {
                    Result = 0,
                    Message = "Kayıt alınırken bir hata oluştu Hata: " + ex.Message
                }));
            }
        }
        #endregion
    }
}
