/*
 * Serves three JSON endpoints for announcements and report definitions. Each one reads its inputs
 * from the request parameter collection, not from method arguments, and writes its reply straight
 * to the response. The two list methods share one flow. They read paging, search and sort values
 * and fall back to Id ascending. They build a filter with GetWhereText and query the repository
 * inside a unit of work. They order the results with GetSiralama through Dynamic LINQ, then page
 * and count that same query. Replies are gzip-compressed JSON, except for the delete reply. The
 * search method merges matching reports and report groups into one list tagged by kind.
 */
using Valrinor.Temel.Entity.UnitOfWork;
using Valrinor.Web.Classes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Services;

namespace Valrinor
{
    public partial class DataService : WebService
    {
        #region Duyuru
        [WebMethod]
        public void GetDuyuruList()
        {
            // Defaults hold when a parameter is absent. If limit stays 0, Take(0) returns no rows,
            // while total still counts every match.
            int offset = 0, limit = 0;
            string query = "", sort = "", order = "";

            var param = HttpContext.Current.Request.Params;
            // The key test passes for any key that merely contains the text, so a key such as
            // "xoffset" also passes. In that case param["offset"] is null, and Convert.ToInt32
            // turns null into 0.
            if (param.AllKeys.Any(m => m.Contains("offset")))
                offset = Convert.ToInt32(param["offset"]);

            if (param.AllKeys.Any(m => m.Contains("limit")))
                limit = Convert.ToInt32(param["limit"]);

            if (param.AllKeys.Any(m => m.Contains("search")))
                query = param["search"];

            if (param.AllKeys.Any(m => m.Contains("sort")))
                sort = param["sort"];

            if (param.AllKeys.Any(m => m.Contains("order")))
                order = param["order"];

            // Empty or missing sort and order fall back to Id ascending, so GetSiralama always
            // receives non-empty values.
            if (string.IsNullOrEmpty(sort))
                sort = "Id";
            if (string.IsNullOrEmpty(order))
                order = "asc";

            // Search text is matched against the announcement title and content columns. Both the
            // built criteria and the raw query are handed to GetAll.
            string criteria = GetWhereText(query, "DuyuruBasligi", "DuyuruIcerigi");

            try
            {
                using (IEFUnitOfWork unitofwork = new EFUnitOfWork(new Temel.Entity.Context.EFContext()))
                {
                    // The ordering is applied to the projection before paging, so Skip and Take
                    // walk through rows that are already sorted.
                    var result_tmp = unitofwork.GetRepository<Temel.Service.Entity.Models._Lannezo_Valrinor_tDuyuru>().GetAll(criteria, query).Select(x => new { x.Id, x.DuyuruTarihi, x.DuyuruBaslangicTarihi, x.DuyuruBitisTarihi, x.DuyuruBasligi, x.DuyuruOzeti, x.AktifMi, x.AnaSayfadaYayinlansinMi })
                          .OrderBy(GetSiralama(sort, order));
                    // rows and total come from the same ordered query, so the store is asked
                    // twice: once for the page and once for the full count. Example: offset 20
                    // with limit 10 returns matches 21 to 30, while total counts all matches.
                    var result = new
                    {
                        rows = result_tmp.Skip(offset).Take(limit).ToArray(),
                        total = result_tmp.Count()
                    };

                    string responseBody = JsonConvert.SerializeObject(result);
                    var response = HttpContext.Current.Response;
                    response.AddHeader("Content-Type", "application/json");
                    // Wrapping Filter in a GZipStream before Write sends every byte written
                    // afterwards through the compressor. The Content-Encoding header tells the
                    // client to inflate the body.
                    response.Filter = new GZipStream(response.Filter, CompressionMode.Compress);
                    response.AppendHeader("Content-Encoding", "gzip");
                    response.ContentEncoding = Encoding.UTF8;
                    response.ContentType = "application/json; charset=UTF-8";
                    response.Write(responseBody);
                }
            }
            catch (Exception ex)
            {
                // The failure reply is a bare JSON string rather than the rows/total object,
                // compressed the same way as a success.
                var response = HttpContext.Current.Response;
                response.AddHeader("Content-Type", "application/json");
                response.Filter = new GZipStream(response.Filter, CompressionMode.Compress);
                response.AppendHeader("Content-Encoding", "gzip");
                response.ContentEncoding = Encoding.UTF8;
                response.ContentType = "application/json; charset=UTF-8";
                response.Write(JsonConvert.SerializeObject("Bir hata oluştu. Hata: " + ex.Message));
            }

        }

        /// <summary>
        /// Deletes one announcement chosen by the Id request parameter and saves under the user id
        /// that BaseUtils.strToInt parses from the identity name.
        /// </summary>
        [WebMethod]
        public void DeleteDuyuru()
        {
            try
            {
                using (IEFUnitOfWork unitofwork = new EFUnitOfWork(new Temel.Entity.Context.EFContext()))
                {
                    // A missing Id makes Convert.ToInt32 return 0, and that 0 is passed to Sil.
                    var id = Convert.ToInt32(HttpContext.Current.Request.Params["Id"]);
                    unitofwork.GetRepository<Temel.Service.Entity.Models._Lannezo_Valrinor_tDuyuru>().Sil(id);
                    // The success reply is written only after DegisiklikleriKaydet returns; if it
                    // throws, the catch block answers instead.
                    unitofwork.DegisiklikleriKaydet(BaseUtils.strToInt(HttpContext.Current.User.Identity.Name));
                    var response = HttpContext.Current.Response;
                    response.AddHeader("Content-Type", "application/json");
                    response.ContentEncoding = Encoding.UTF8;
                    response.ContentType = "application/json; charset=UTF-8";
                    // Hata is 1 here and 0 in the catch block, and Mesaj carries the text.
                    var result = new { Hata = 1, Mesaj = "Kayıt başarılı bir şekilde silindi." };
                    response.Write(JsonConvert.SerializeObject(result));
                }
            }
            catch (Exception ex)
            {
                // The delete reply is not gzip-compressed on either path, unlike the list methods.
                var response = HttpContext.Current.Response;
                response.AddHeader("Content-Type", "application/json");
                response.ContentEncoding = Encoding.UTF8;
                response.ContentType = "application/json; charset=UTF-8";
                var result = new { Hata = 0, Mesaj = ex.Message };
                response.Write(JsonConvert.SerializeObject(result));
            }
        }
        #endregion

        #region Rapor
        /// <summary>
        /// Follows the same flow as GetDuyuruList, over report definitions.
        /// </summary>
        [WebMethod]
        public void GetRaporList()
        {
            int offset = 0, limit = 0;
            string query = "", sort = "", order = "";

            var param = HttpContext.Current.Request.Params;
            if (param.AllKeys.Any(m => m.Contains("offset")))
                offset = Convert.ToInt32(param["offset"]);

            if (param.AllKeys.Any(m => m.Contains("limit")))
                limit = Convert.ToInt32(param["limit"]);

            if (param.AllKeys.Any(m => m.Contains("search")))
                query = param["search"];

            if (param.AllKeys.Any(m => m.Contains("sort")))
                sort = param["sort"];

            if (param.AllKeys.Any(m => m.Contains("order")))
                order = param["order"];

            if (string.IsNullOrEmpty(sort))
                sort = "Id";
            if (string.IsNullOrEmpty(order))
                order = "asc";

            // tRaporGrup.GrupAdi reaches through the navigation property, so the search also
            // matches the owning group's name.
            string criteria = GetWhereText(query, "tRaporGrup.GrupAdi", "RaporAdi", "RaporViewAdi", "RaporVeriTabaniAdi");

            try
            {
                using (IEFUnitOfWork unitofwork = new EFUnitOfWork(new Temel.Entity.Context.EFContext()))
                {
                    // GrupAdi is flattened out of tRaporGrup, so each row carries the group name
                    // next to its RaporGrupId.
                    var result_tmp = unitofwork.GetRepository<Temel.Service.Entity.Models._Lannezo_Valrinor_tRaporTanimlama>().GetAll(criteria, query).Select(x => new { x.Id, x.RaporGrupId, GrupAdi = x.tRaporGrup.GrupAdi, x.RaporAdi, x.RaporViewAdi, x.RaporVeriTabaniAdi })
                          .OrderBy(GetSiralama(sort, order));
                    var result = new
                    {
                        rows = result_tmp.Skip(offset).Take(limit).ToArray(),
                        total = result_tmp.Count()
                    };

                    string responseBody = JsonConvert.SerializeObject(result);
                    var response = HttpContext.Current.Response;
                    response.AddHeader("Content-Type", "application/json");
                    response.Filter = new GZipStream(response.Filter, CompressionMode.Compress);
                    response.AppendHeader("Content-Encoding", "gzip");
                    response.ContentEncoding = Encoding.UTF8;
                    response.ContentType = "application/json; charset=UTF-8";
                    response.Write(responseBody);
                }
            }
            catch (Exception ex)
            {
                var response = HttpContext.Current.Response;
                response.AddHeader("Content-Type", "application/json");
                response.Filter = new GZipStream(response.Filter, CompressionMode.Compress);
                response.AppendHeader("Content-Encoding", "gzip");
                response.ContentEncoding = Encoding.UTF8;
                response.ContentType = "application/json; charset=UTF-8";
                response.Write(JsonConvert.SerializeObject("Bir hata oluştu. Hata: " + ex.Message));
            }
        }
        #endregion

        #region Rapor Arama
        /// <summary>
        /// One row of the combined search result. Turu is "Rapor" for a report, with every field
        /// set. For a report group Turu is "Grup", RaporId stays 0 and RaporAdi stays null.
        /// </summary>
        class RaporArama
        {
            public string Turu { get; set; }
            public int GrupId { get; set; }
            public string GrupAdi { get; set; }
            public int RaporId { get; set; }
            public string RaporAdi { get; set; }
        }

        /// <summary>
        /// Searches reports and report groups by name and returns both in one list.
        /// </summary>
        [WebMethod]
        public void GetRaporveRaporGrupList()
        {
            string query = "";
            string sort = "";
            string order = "";
            // Headers and the gzip filter are set once up front because every path below,
            // including the catch, writes to this same response.
            var response = HttpContext.Current.Response;
            response.AddHeader("Content-Type", "application/json");
            response.Filter = new GZipStream(response.Filter, CompressionMode.Compress);
            response.AppendHeader("Content-Encoding", "gzip");
            response.ContentEncoding = Encoding.UTF8;
            response.ContentType = "application/json; charset=UTF-8";

            var param = HttpContext.Current.Request.Params;
            if (param.AllKeys.Any(m => m.Contains("offset")))
                Convert.ToInt32(param["offset"]);

            if (param.AllKeys.Any(m => m.Contains("limit")))
                Convert.ToInt32(param["limit"]);
            if (param.AllKeys.Any(m => m.Contains("search")))
                query = param["search"];

            if (param.AllKeys.Any(m => m.Contains("sort")))
                sort = param["sort"];

            if (param.AllKeys.Any(m => m.Contains("order")))
                order = param["order"];

            // The default is RaporId because the report query below projects Id under that name.
            if (string.IsNullOrEmpty(sort))
                sort = "RaporId";
            if (string.IsNullOrEmpty(order))
                order = "asc";

            List<RaporArama> result_list = new List<RaporArama>();

            // With no search text the reply is {"total": []} and the database is not queried. Here
            // total holds the array, not a count.
            if (string.IsNullOrEmpty(query))
            {
                var result = new
                {
                    total = result_list.ToArray()
                };
                var responseBody = JsonConvert.SerializeObject(result);
                response.Write(responseBody);
            }
            else
            {

                //rapor aramada kullanılmayan ve admin panelde kullanılan ve listelerde gözükmesi iznini bekleyen raporlaın bulunmaması işlemi.
                var criteria = GetWhereText(query, "GrupAdi");
                try
                {
                    using (IEFUnitOfWork unitofwork = new EFUnitOfWork(new Temel.Entity.Context.EFContext()))
                    {
                        // Reports match when RaporAdi contains the raw query, and are kept only
                        // when ListelerdeGozukme and Silindi are both false. The GetSiralama
                        // ordering applies to this projection, whose properties are RaporId,
                        // RaporAdi, GrupId and GrupAdi.
                        var raporlar = unitofwork.GetRepository<Temel.Service.Entity.Models._Lannezo_Valrinor_tRaporTanimlama>().GetAll(b => b.RaporAdi.Contains(query) && b.ListelerdeGozukme == false && b.Silindi == false).Select(x => new { RaporId = x.Id, x.RaporAdi, GrupId = x.RaporGrupId, GrupAdi = x.tRaporGrup.GrupAdi })
                          .OrderBy(GetSiralama(sort, order)).ToList();

                        if (raporlar.Count > 0)
                        {
                            foreach (var item in raporlar)
                            {
                                result_list.Add(new RaporArama()
                                {
                                    Turu = "Rapor",
                                    GrupId = item.GrupId,
                                    GrupAdi = item.GrupAdi,
                                    RaporId = item.RaporId,
                                    RaporAdi = item.RaporAdi
                                });
                            }
                        }


                        // Groups are filtered with the GrupAdi criteria built above and are not
                        // sorted. They follow all the reports in the list.
                        var raporGruplari = unitofwork.GetRepository<Temel.Service.Entity.Models._Lannezo_Valrinor_tRaporGrup>().GetAll(criteria, query).Select(x => new { GrupId = x.Id, GrupAdi = x.GrupAdi }).ToList();

                        if (raporGruplari.Count > 0)
                        {
                            foreach (var item in raporGruplari)
                            {
                                result_list.Add(new RaporArama()
                                {
                                    Turu = "Grup",
                                    GrupAdi = item.GrupAdi,
                                    GrupId = item.GrupId
                                });
                            }
                        }
                        // The combined array goes out under the key total, with reports first and
                        // groups after them.
                        var result = new
                        {
                            total = result_list.ToArray()
                        };
                        var responseBody = JsonConvert.SerializeObject(result);
                        response.Write(responseBody);
                    }
                }
                catch (Exception ex)
                {
                    // The error string is written into the response that is already being
                    // compressed.
                    response.Write(JsonConvert.SerializeObject("Bir hata oluştu. Hata: " + ex.Message));
                }

            }
        }
        #endregion
    }
}
