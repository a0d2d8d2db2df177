/*
 * Serves report rows, a paged user list and user deletion as ASP.NET script-service web methods
 * that read their inputs from Request.Params and write JSON straight into the response instead of
 * returning a value. GetRapor loads a report definition, checks the caller's right to see it, runs
 * a SQL query on the report's view, turns the rows into dynamic objects, then searches, pages and
 * gzip-compresses them. GetKullaniciList filters, orders and pages user entities through the
 * repository. DeleteKullanici removes one user and saves under the caller's id. Each method opens
 * its own EFUnitOfWork and reports failures as a JSON message rather than an HTTP error status.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Dynamic;
using System.IO.Compression;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Services;
using DevExpress.DataAccess.Sql;
using System.Web.Script.Serialization;
using System.Web.Security;
using System.Web.Services;
using static Valrinor.Temel.Araclar.Enums;
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Entity.Models;
using Valrinor.Temel.Entity.Repositories;
using Valrinor.Temel.Entity.UnitOfWork;
using Valrinor.Temel.Service.Entity.Models;
using Valrinor.Web.Classes;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Valrinor
{
    /// <summary>
    /// Summary description for DataService
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [ScriptService]
    public partial class DataService : System.Web.Services.WebService
    {
        /// <summary>
        /// Returns one page of a report's rows as gzip-compressed JSON with offset, limit, the page
        /// in Raporlar and the searched row count in Toplam. All rows are fetched from SQL and held
        /// in memory. Search and paging happen afterwards in C#.
        /// </summary>
        [System.Web.Services.WebMethod]
        public void GetRapor()
        {
            try
            {
                #region Parametre tanımları

                // Defaults used when a parameter is absent. An offset of 0 pages like 1, and a
                // limit of 0 is replaced by 10 further down.
                int offset = 0;
                int limit = 0;
                int raporId = 0;
                string search = "";
                string sortField = "";
                string sortOrder = "";
                string databaseName = "";
                string filter = "";

                // Params merges query string, form, cookie and server variables, so these values
                // may come from either a GET or a POST.
                var q = HttpContext.Current.Request.Params;


                // Presence is tested by substring on key names, but the value is read by exact
                // key. If only a key like "xoffset" exists, q["offset"] is null and
                // Convert.ToInt32(null) yields 0.
                if (q.AllKeys.Any(m => m.Contains("offset")))
                {
                    offset = Convert.ToInt32(q["offset"]);
                }

                if (q.AllKeys.Any(m => m.Contains("limit")))
                {
                    limit = Convert.ToInt32(q["limit"]);
                }

                if (q.AllKeys.Any(m => m.Contains("search")))
                {
                    search = q["search"];
                }

                if (q.AllKeys.Any(m => m.Contains("sort")))
                {
                    sortField = q["sort"];
                }

                if (q.AllKeys.Any(m => m.Contains("order")))
                {
                    sortOrder = q["order"];
                }

                if (q.AllKeys.Any(m => m.Contains("databaseName")))
                {
                    databaseName = q["databaseName"];
                }

                if (q.AllKeys.Any(m => m.Contains("RaporId")))
                {
                    raporId = Convert.ToInt32(q["RaporId"]);
                }
                #endregion

                // Only "asc" or "desc" in any case is kept. Anything else becomes empty, so the
                // ORDER BY falls back to SQL Server's default ascending order.
                if (!string.Equals(sortOrder, "asc", StringComparison.OrdinalIgnoreCase) &&
                    !string.Equals(sortOrder, "desc", StringComparison.OrdinalIgnoreCase))
                {
                    sortOrder = "";
                }

                // The database name may hold only word characters (letters, digits, underscore),
                // or be empty, because it is concatenated into every query below.
                if (!Regex.IsMatch(databaseName ?? "", @"^\w*$"))
                {
                    throw new Exception("Geçersiz veritabanı adı.");
                }

                using (var uow = new EFUnitOfWork(new EFContext()))
                {
                    var raporRepo = uow.GetRepository<_Lannezo_Valrinor_tRaporTanimlama>();
                    var raporYetkileriRepo = uow.GetRepository<_Lannezo_Valrinor_tRaporYetkileri>();
                    // The report definition supplies the view name, the optional customer-filter
                    // field and the default sort column used to build the SQL.
                    var rapor = raporRepo.GetById(raporId);

                    var cariBazliRapor = rapor.CariBazliRaporMu;
                    var raporViewAdi = rapor.RaporViewAdi;
                    var CariAlanAdi = rapor.FieldAdi;
                    var raporGrupId = rapor.RaporGrupId;

                    // Without a client sort, the report's configured sort column is used. Failing
                    // that, a column position is read from the view's INFORMATION_SCHEMA entry,
                    // skipping image columns.
                    if (sortField == "")
                    {
                        if (!String.IsNullOrEmpty(rapor.RaporViewSiralamaKolonuAdi))
                        {
                            sortField = " [" + rapor.RaporViewSiralamaKolonuAdi + "] ";
                        }
                        else
                        {
                            // Rows[0][0] throws if the view has no matching columns. That ends in
                            // the catch block's JSON error message.
                            var order =
                                uow.ExecuteSql("SELECT top 1 ORDINAL_POSITION FROM " + databaseName +
                                              ".INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME='" + raporViewAdi + "' and DATA_TYPE <> 'image'")
                                   .Rows[0][0].ToString();
                            // A DBNull position converts to "", so it falls back to "1". A numeric
                            // ORDER BY sorts by column position; for example, position 2 gives
                            // "Order by 2 asc".
                            sortField = order == "" ? "1" : order;
                        }
                    }
                    else
                    {
                        // The client's column name is wrapped in brackets with any "]" doubled, so
                        // a value like "a]b" becomes "[a]]b]" and stays one identifier.
                        sortField = " [" + (sortField ?? "").Replace("]", "]]") + "] ";
                    }

                    // The logged-in user's numeric id is parsed from the forms authentication
                    // ticket name.
                    var KullaniciId =
                        BaseUtils.strToInt(
                            ((FormsIdentity)HttpContext.Current.User.Identity).Ticket.Name);
                    var kullaniciRepository = uow.GetRepository<_Lannezo_Tml_tKullanici>();
                    var kullanici = kullaniciRepository.GetById(KullaniciId);
                    // Admins see every report. Other user types need a permission that
                    // BaseUtils.RaporYetkisiVarMi finds for this report and user.
                    if (kullanici.KullaniciTuru != KullaniciTuru.Admin && !BaseUtils.RaporYetkisiVarMi(uow, raporId, KullaniciId))
                    {
                        throw new Exception("Bu raporu görüntüleme yetkiniz yok.");
                    }
                    // The user's customer code has its single quotes doubled before it is embedded
                    // in a quoted SQL string literal. A null code becomes "".
                    var TedarikciKarti = (kullaniciRepository.GetById(KullaniciId).CariKod ?? "").Replace("'", "''");
                    // "1=1" lets every further condition be appended uniformly with " AND ".
                    var where = " WHERE 1=1 ";

                    var dt = new DataTable();

                    if (filter == "")
                    {
                        if (cariBazliRapor)
                        {
                            // In customer-based reports, only standard users are restricted to
                            // rows whose configured field equals their own customer code. Other
                            // user types get the unfiltered view.
                            if (kullanici.KullaniciTuru == KullaniciTuru.StandartKullanici)
                            {
                                where += " AND [" + CariAlanAdi + "] = '" + TedarikciKarti + "'";

                                dt = uow.ExecuteSql("SELECT * FROM " + databaseName + ".dbo." + raporViewAdi + where + " Order by " + sortField + " " + sortOrder);
                            }
                            else
                            {
                                dt = uow.ExecuteSql("SELECT * FROM " + databaseName + ".dbo." + raporViewAdi + where + " Order by " + sortField + " " + sortOrder);
                            }
                        }
                        else
                        {
                            dt = uow.ExecuteSql("SELECT * FROM " + databaseName + ".dbo." + raporViewAdi + where + " Order by " + sortField + " " + sortOrder);
                        }
                    }
                    else
                    {
                        if (cariBazliRapor)
                        {
                            if (kullanici.KullaniciTuru == KullaniciTuru.StandartKullanici)
                            {
                                where += " AND " + filter + " and [" + CariAlanAdi + "]='" + TedarikciKarti + "'";

                                dt = uow.ExecuteSql("SELECT * FROM " + databaseName + ".dbo." + raporViewAdi + where + " Order by " + sortField + " " + sortOrder);
                            }
                            else
                            {
                                where += " AND " + filter;
                                dt = uow.ExecuteSql("SELECT * FROM " + databaseName + ".dbo." + raporViewAdi + where + " Order by " + sortField + " " + sortOrder);
                            }
                        }
                        else
                        {
                            where += " AND " + filter;
                            dt = uow.ExecuteSql("SELECT * FROM " + databaseName + ".dbo." + raporViewAdi + where + " Order by " + sortField + " " + sortOrder);
                        }
                    }


                    var dyn = new List<object>();

                    var columnCount = dt.Columns.Count;

                    foreach (DataRow row in dt.Rows)
                    {
                        // Each row becomes an ExpandoObject viewed as a dictionary, so column
                        // names become JSON property names for JavaScriptSerializer.
                        IDictionary<string, object> exo = new ExpandoObject();

                        for (var i = 0; i < columnCount; i++)
                        {
                            var columnName = row.Table.Columns[i].ColumnName;
                            // Every value is stringified, so numbers and dates reach the client as
                            // text and DBNull becomes "".
                            var columnData = (row[columnName]).ToString();

                            // The BAGLANTIDEGERI column is never sent to the client.
                            if (columnName != "BAGLANTIDEGERI")
                            {
                                // For a non-empty "img_" column, the raw bytes are also sent as
                                // Base64 under the fixed key FileDataBase64. With several such
                                // columns in a row, the last one processed overwrites the key.
                                if (columnName.Contains("img_") && columnData != "")
                                {
                                    exo[columnName] = columnData;

                                    // The cast assumes the column holds binary data. A value of
                                    // another type throws and ends in the JSON error reply.
                                    byte[] fileData = (byte[])row[i];

                                    if (fileData != null)
                                    {
                                        columnData = Convert.ToBase64String(fileData);
                                        exo["FileDataBase64"] = columnData;
                                    }
                                    else
                                    {
                                        exo["FileDataBase64"] = "";
                                    }
                                }
                                // The "vid_" case mirrors the image case with the key
                                // FileDataBase64Vid. Its else branch also stores the plain string
                                // for every other column, including "img_" ones again.
                                if (columnName.Contains("vid_") && columnData != "")
                                {
                                    exo[columnName] = columnData;

                                    byte[] fileData = (byte[])row[i];

                                    if (fileData != null)
                                    {
                                        columnData = Convert.ToBase64String(fileData);
                                        exo["FileDataBase64Vid"] = columnData;
                                    }
                                    else
                                    {
                                        exo["FileDataBase64Vid"] = "";
                                    }
                                }
                                else
                                {
                                    exo[columnName] = columnData;
                                }
                            }
                        }

                        dyn.Add(exo);
                    }

                    if (dt == null)
                    {
                        throw new Exception("");
                    }
                    // A missing or zero limit defaults to a page size of 10.
                    if (limit == 0)
                    {
                        limit = 10;
                    }
                    var javaScriptSerializer = new JavaScriptSerializer();
                    // Offset is a 1-based page number. For example, offset 3 with limit 10 gives
                    // start 20. Offset 0 gives -10, and Skip treats a negative count as 0, so it
                    // acts like page 1.
                    var start = offset == 1 ? 0 : (limit * (offset - 1));
                    // Search runs on the flattened rows before paging, so Toplam counts only the
                    // matching rows and the page is cut from those.
                    dyn = SatirlardaAra(dyn, search);
                    var datasource = new
                    {
                        offset,
                        limit,
                        Raporlar = dyn.Skip(start).Take(limit).ToArray(),
                        Toplam = dyn.Count()
                    };
                    // Base64 image and video data can far exceed JavaScriptSerializer's default
                    // maximum length, which would make Serialize throw.
                    javaScriptSerializer.MaxJsonLength = Int32.MaxValue;
                    var rapordatas = javaScriptSerializer.Serialize(datasource);

                    HttpResponse response = HttpContext.Current.Response;

                    response.AddHeader("Content-Type", "application/json");

                    // Wrapping Response.Filter compresses everything written after this point. The
                    // Content-Encoding header tells the client to decompress it.
                    response.Filter = new GZipStream(response.Filter, CompressionMode.Compress);

                    response.AppendHeader("Content-Encoding", "gzip");

                    response.ContentEncoding = System.Text.Encoding.UTF8;

                    // This final ContentType assignment decides the header value, adding the UTF-8
                    // charset to the earlier one.
                    response.ContentType = "application/json; charset=UTF-8";

                    response.Write(rapordatas);
                }
            }
            catch (Exception exc)
            {
                // Errors are returned as a single JSON string with the exception message,
                // compressed the same way, and the HTTP status is left unchanged.
                JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();

                HttpResponse response = HttpContext.Current.Response;

                response.AddHeader("Content-Type", "application/json");

                response.Filter = new GZipStream(response.Filter, CompressionMode.Compress);

                response.AppendHeader("Content-Encoding", "gzip");

                response.ContentEncoding = System.Text.Encoding.UTF8;

                response.ContentType = "application/json; charset=UTF-8";

                var data = javaScriptSerializer.Serialize("Bir hata oluştu. Hata: " + exc.Message);

                response.Write(data);
            }
        }

        /// <summary>
        /// Returns users as gzip JSON shaped as rows plus total. Offset here is a row count to
        /// skip, not a page number as in GetRapor.
        /// </summary>
        [System.Web.Services.WebMethod]
        public void GetKullaniciList()
        {
            #region Parametre tanımları
            int offset = 0;
            int limit = 0;
            string search = "";
            string sortField = "";
            string sortOrder = "";

            var q = HttpContext.Current.Request.Params;


            // Parameters use the same substring-presence test as GetRapor. Missing numeric values
            // become 0.
            if (q.AllKeys.Any(m => m.Contains("offset")))
            {
                offset = Convert.ToInt32(q["offset"]);
            }

            if (q.AllKeys.Any(m => m.Contains("limit")))
            {
                limit = Convert.ToInt32(q["limit"]);
            }

            if (q.AllKeys.Any(m => m.Contains("search")))
            {
                search = q["search"];
            }

            if (q.AllKeys.Any(m => m.Contains("sort")))
            {
                sortField = q["sort"];
            }

            if (q.AllKeys.Any(m => m.Contains("order")))
            {
                sortOrder = q["order"];
            }

            // Empty sort settings default to ordering by Id ascending.
            if (string.IsNullOrEmpty(sortField))
            {
                sortField = "Id";
            }

            if (string.IsNullOrEmpty(sortOrder))
            {
                sortOrder = "asc";
            }

            #endregion

            // GetWhereText builds a filter over group name, user name, full name and mail address
            // from the search text. GetAll receives that filter together with the search value.
            var where = GetWhereText(search, "tKullaniciGrup.GrupAdi", nameof(_Lannezo_Tml_tKullanici.KullaniciAdi),
                nameof(_Lannezo_Tml_tKullanici.TamAdi), nameof(_Lannezo_Tml_tKullanici.MailAdresi));


            try
            {
                using (var uow = new EFUnitOfWork(new EFContext()))
                {
                    // The projection reaches into the related tKullaniciGrup entity for GrupAdi.
                    // The string returned by GetSiralama is applied through
                    // System.Linq.Dynamic.Core's OrderBy.
                    var list = uow.GetRepository<_Lannezo_Tml_tKullanici>().GetAll(where, search).Select(c => new
                    {
                        c.Id,
                        c.KullaniciAdi,
                        c.TamAdi,
                        c.KullaniciTuru,
                        c.MailAdresi,
                        c.tKullaniciGrup.GrupAdi,
                        c.VarsayilanSirketi,

                    }).OrderBy(GetSiralama(sortField, sortOrder));

                    // The total is counted on the filtered, ordered query before Skip and Take, so
                    // it reflects all matches rather than the page.
                    var count = list.Count();
                    // Unlike GetRapor, limit has no default here: a limit of 0 makes Take(0)
                    // return an empty page while total still counts all matches.
                    var listeSonuc = list.Skip(offset).Take(limit);
                    // Newtonsoft.Json serializes the anonymous page. KullaniciTuru is written with
                    // the serializer's default enum handling.
                    var final = JsonConvert.SerializeObject(new
                    {
                        rows = listeSonuc.ToArray(),
                        total = count
                    });

                    HttpResponse response = HttpContext.Current.Response;

                    response.AddHeader("Content-Type", "application/json");

                    response.Filter = new GZipStream(response.Filter, CompressionMode.Compress);

                    response.AppendHeader("Content-Encoding", "gzip");

                    response.ContentEncoding = System.Text.Encoding.UTF8;

                    response.ContentType = "application/json; charset=UTF-8";

                    response.Write(final);
                }
            }
            catch (Exception ex)
            {
                // Errors produce a JSON string message with the same gzip and content headers as a
                // successful reply.
                HttpResponse response = HttpContext.Current.Response;

                response.AddHeader("Content-Type", "application/json");

                response.Filter = new GZipStream(response.Filter, CompressionMode.Compress);

                response.AppendHeader("Content-Encoding", "gzip");

                response.ContentEncoding = System.Text.Encoding.UTF8;

                response.ContentType = "application/json; charset=UTF-8";

                response.Write(JsonConvert.SerializeObject("Bir hata oluştu. Hata: " + ex.Message));
            }
        }

        /// <summary>
        /// Deletes the user whose id is in the "Id" parameter and writes an uncompressed JSON
        /// result with Satir set to 1 on success or 0 on failure.
        /// </summary>
        [System.Web.Services.WebMethod]
        public void DeleteKullanici()
        {
            try
            {
                using (var uow = new EFUnitOfWork(new EFContext()))
                {
                    // A missing Id converts to 0, which is still passed to Sil.
                    int kullaniciId = Convert.ToInt32(HttpContext.Current.Request.Params["Id"]);
                    uow.GetRepository<_Lannezo_Tml_tKullanici>().Sil(kullaniciId);
                    // Changes are saved with the caller's id parsed from Identity.Name, so the
                    // deletion is attributed to the acting user.
                    uow.DegisiklikleriKaydet(BaseUtils.strToInt(HttpContext.Current.User.Identity.Name));

                    var response = HttpContext.Current.Response;
                    response.AddHeader("Content-Type", "application/json");
                    response.ContentEncoding = System.Text.Encoding.UTF8;
                    response.ContentType = "application/json; charset=UTF-8";
                    // The success message is written only after saving returns without throwing.
                    var sonuc = new { Satir = 1, Mesaj = "Kayıt başarılı bir şekilde silindi." };
                    response.Write(JsonConvert.SerializeObject(sonuc));
                }
            }
            catch (Exception exc)
            {
                HttpResponse response = HttpContext.Current.Response;
                response.AddHeader("Content-Type", "application/json");
                response.ContentEncoding = System.Text.Encoding.UTF8;
                response.ContentType = "application/json; charset=UTF-8";
                // Any failure from lookup, deletion or saving is reported with Satir 0 and the
                // exception text as Mesaj.
                var sonuc = new { Satir = 0, Mesaj = exc.Message };
                response.Write(JsonConvert.SerializeObject(sonuc));
            }
        }
    }
}
