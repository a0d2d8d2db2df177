/*
 * Serves JSON endpoints for a report's column list, the parameter table and user groups, each
 * reading its inputs from the request parameter collection. GetColumnNameList asks the database
 * catalog for the underscore-prefixed columns of a report's view. It hides the column named by the
 * report's FieldAdi from non-admin users, then filters the rows with SatirlardaAra and pages them
 * in memory by page number. The parameter and user-group lists follow the GetWhereText filter,
 * GetSiralama ordering, Skip and Take pattern, where offset counts rows. Both deletes report their
 * outcome as a type flag of 1 or 0 with a message. The user-group delete refuses while any user
 * still belongs to the group.
 */
using Valrinor.Temel.Entity.Models;
using Valrinor.Temel.Entity.Repositories;
using Valrinor.Temel.Service.Entity.Models;
using Valrinor.Temel.Entity.UnitOfWork;
using Valrinor.Web.Classes;
using Newtonsoft.Json;
using System;
using System.Collections.Specialized;
using System.Data;
using System.Dynamic;
using System.IO.Compression;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Security;
using System.Web.Services;
using System.Collections.Generic;

namespace Valrinor
{
    public partial class DataService : System.Web.Services.WebService
    {
        /// <summary>
        /// Returns the catalog columns of the view behind the report given by ReportId, as
        /// string-valued rows paged by page number.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public void GetColumnNameList()
        {
            try
            {
                int offset = 0;
                int limit = 0;
                // id stays 0 when ReportId is absent, and the report lookup below then uses that
                // 0.
                int id = 0;
                string text = "";
                string order = "";
                string databaseName = "";
                string tableName = "";
                string cariKodColumn = "";
                NameValueCollection parameters = HttpContext.Current.Request.Params;
                if (parameters.AllKeys.Any(m => m.Contains("offset")))
                {
                    offset = Convert.ToInt32(parameters["offset"]);
                }
                if (parameters.AllKeys.Any(m => m.Contains("limit")))
                {
                    limit = Convert.ToInt32(parameters["limit"]);
                }
                if (parameters.AllKeys.Any(m => m.Contains("search")))
                {
                    text = parameters["search"];
                }
                if (parameters.AllKeys.Any(m => m.Contains("sort")))
                {
                    string sort = parameters["sort"];
                }
                if (parameters.AllKeys.Any(m => m.Contains("order")))
                {
                    order = parameters["order"];
                }
                // databaseName picks whose catalog is queried. When it is empty, nothing is placed
                // before .information_schema in the SQL text.
                if (parameters.AllKeys.Any(m => m.Contains("databaseName")))
                {
                    databaseName = parameters["databaseName"];
                }
                if (parameters.AllKeys.Any(m => m.Contains("ReportId")))
                {
                    id = Convert.ToInt32(parameters["ReportId"]);
                }
                using EFUnitOfWork unitOfWork = new EFUnitOfWork(new Valrinor.Temel.Entity.Context.EFContext());
                // The user id comes from the forms authentication ticket name via strToInt. The
                // cast requires a FormsIdentity, and any other identity type throws into the catch
                // block.
                int userId = ((FormsIdentity)HttpContext.Current.User.Identity).Ticket.Name.strToInt();
                _Lannezo_Tml_tKullanici kullanici = unitOfWork.GetRepository<_Lannezo_Tml_tKullanici>().GetById(userId);
                _Lannezo_Valrinor_tRaporTanimlama raporTanimlama = unitOfWork.GetRepository<_Lannezo_Valrinor_tRaporTanimlama>().GetById(id);
                // The report's RaporViewAdi names the view whose columns are listed.
                tableName = raporTanimlama.RaporViewAdi;
                // Only when CariBazliRaporMu is set does FieldAdi name a column to hide. Otherwise
                // cariKodColumn stays empty and nothing is hidden.
                if (raporTanimlama.CariBazliRaporMu)
                {
                    cariKodColumn = raporTanimlama.FieldAdi;
                }
                // Any closing bracket in the database name is doubled inside its brackets, and any
                // single quote in the table name is doubled, before both are spliced into the SQL
                // text. Example: a table name a'b becomes a''b.
                string databasePart = string.IsNullOrEmpty(databaseName) ? "" : "[" + databaseName.Replace("]", "]]") + "]";
                string tablePart = (tableName ?? "").Replace("'", "''");
                // LIKE '[_]%' treats the underscore literally, so only columns whose names start
                // with _ come back, each with its DATA_TYPE.
                var data = unitOfWork.ExecuteSql("SELECT COLUMN_NAME, DATA_TYPE FROM " + databasePart + ".information_schema.columns WHERE table_name ='" + tablePart + "' and COLUMN_NAME like '[_]%'");
                List<object> values = new List<object>();
                int columnCount = data.Columns.Count;
                // Admins receive every returned column. The else branch drops the one column whose
                // name equals cariKodColumn.
                if (kullanici.KullaniciTuru == Valrinor.Temel.Araclar.Enums.KullaniciTuru.Admin)
                {
                    foreach (DataRow row in data.Rows)
                    {
                        // Each DataRow is copied into an ExpandoObject keyed by the result's
                        // column names, with every value turned into a string. This lets the
                        // serializer emit plain objects with COLUMN_NAME and DATA_TYPE.
                        IDictionary<string, object> expando = new ExpandoObject();
                        for (int j = 0; j < columnCount; j++)
                        {
                            string columnName = row.Table.Columns[j].ColumnName;
                            string value = row[columnName].ToString();
                            expando[columnName] = value;
                        }
                        values.Add(expando);
                    }
                }
                else
                {
                    foreach (DataRow row in data.Rows)
                    {
                        // An empty cariKodColumn keeps every row. Otherwise only the column whose
                        // name matches exactly, in a case-sensitive comparison, is skipped.
                        if (cariKodColumn == "" || cariKodColumn != row["COLUMN_NAME"].ToString())
                        {
                            IDictionary<string, object> expando = new ExpandoObject();
                            for (int j = 0; j < columnCount; j++)
                            {
                                string columnName = row.Table.Columns[j].ColumnName;
                                string value = row[columnName].ToString();
                                expando[columnName] = value;
                            }
                            values.Add(expando);
                        }
                    }
                }
                if (data == null)
                {
                    throw new Exception("");
                }
                // A missing or zero limit becomes 10 before it is used for paging and echoed back.
                if (limit == 0)
                {
                    limit = 10;
                }
                JavaScriptSerializer js = new JavaScriptSerializer();
                // Here offset is a 1-based page number, unlike the row offset in the other lists.
                // Example: offset 3 with limit 10 gives startRow 20, which is rows 21 to 30.
                // Offset 0 gives -10, which Skip treats as 0, so the first page comes back.
                int startRow = offset == 1 ? 0 : limit * (offset - 1);
                // Search filtering runs before paging, so total counts only the matching columns.
                values = SatirlardaAra(values, text);
                // This reply uses JavaScriptSerializer and echoes offset and the effective limit
                // next to rows and total.
                string responseText = js.Serialize(new
                {
                    offset,
                    limit,
                    rows = values.Skip(startRow).Take(limit).ToArray(),
                    total = values.Count()
                });
                var response = HttpContext.Current.Response;
                response.AddHeader("Content-Type", "application/json");
                response.Filter = new GZipStream(response.Filter, CompressionMode.Compress);
                response.AppendHeader("Content-Encoding", "gzip");
                response.ContentEncoding = Encoding.UTF8;
                response.ContentType = "application/json; charset=UTF-8";
                response.Write(responseText);
            }
            catch (Exception ex)
            {
                // This error reply is not compressed, because the gzip filter is attached only
                // just before the success write.
                HttpContext.Current.Response.ContentType = "application/json; charset=UTF-8";
                HttpContext.Current.Response.Write(JsonConvert.SerializeObject("Bir hata oluştu. Hata: " + ex.Message));
            }
        }
        /// <summary>
        /// Lists rows of the parameter table with search, sort and row-offset paging.
        /// </summary>
        [WebMethod]
        public void GetParametreList()
        {
            int offset = 0;
            int limit = 0;
            string search = "";
            string sort = "";
            string order = "";
            NameValueCollection parameters = HttpContext.Current.Request.Params;
            if (parameters.AllKeys.Any(m => m.Contains("offset")))
            {
                offset = Convert.ToInt32(parameters["offset"]);
            }
            if (parameters.AllKeys.Any(m => m.Contains("limit")))
            {
                limit = Convert.ToInt32(parameters["limit"]);
            }
            if (parameters.AllKeys.Any(m => m.Contains("search")))
            {
                search = parameters["search"];
            }
            if (parameters.AllKeys.Any(m => m.Contains("sort")))
            {
                sort = parameters["sort"];
            }
            if (parameters.AllKeys.Any(m => m.Contains("order")))
            {
                order = parameters["order"];
            }
            if (string.IsNullOrEmpty(sort))
            {
                sort = "Id";
            }
            if (string.IsNullOrEmpty(order))
            {
                order = "asc";
            }
            // Search text is matched against the NesneAdi, NesneDegeri and NesneAciklama columns.
            string where = GetWhereText(search, "NesneAdi", "NesneDegeri", "NesneAciklama");
            try
            {
                using EFUnitOfWork unitOfWork = new EFUnitOfWork(new Valrinor.Temel.Entity.Context.EFContext());
                var parametreList = unitOfWork.GetRepository<_Lannezo_Tml_tParametre>().GetAll(where, search);
                // Ordering is applied to the projection before paging, so Skip and Take walk
                // through sorted rows.
                var data =
                    parametreList.Select(x => new
                    {
                        x.Id,
                        x.ParametreTuru,
                        x.SinifAdi,
                        x.NesneAdi,
                        x.NesneDegeri,
                        x.NesneAciklama
                    }).OrderBy(
                GetSiralama(sort, order));

                // offset counts rows to skip here, so offset 20 with limit 10 returns matches 21
                // to 30. An absent limit leaves 0 and an empty rows array, and total still counts
                // every match.
                string jsonText = JsonConvert.SerializeObject(new
                {
                    rows = data.Skip(offset).Take(limit).ToArray(),
                    total = data.Count()
                });
                var response = HttpContext.Current.Response;
                response.AddHeader("Content-Type", "application/json");
                response.Filter = new GZipStream(response.Filter, CompressionMode.Compress);
                response.AppendHeader("Content-Encoding", "gzip");
                response.ContentEncoding = Encoding.UTF8;
                response.ContentType = "application/json; charset=UTF-8";
                response.Write(jsonText);
            }
            catch (Exception ex)
            {
                // Failures answer with a compressed bare JSON string instead of the rows/total
                // object.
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
        /// Deletes one parameter row chosen by the Id request parameter. A missing Id becomes 0
        /// through Convert.ToInt32.
        /// </summary>
        [WebMethod]
        public void DeleteParametre()
        {
            try
            {
                using EFUnitOfWork unitOfWork = new EFUnitOfWork(new Valrinor.Temel.Entity.Context.EFContext());
                int id = Convert.ToInt32(HttpContext.Current.Request.Params["Id"]);
                unitOfWork.GetRepository<_Lannezo_Tml_tParametre>().Sil(id);
                // The save receives the caller's identity name converted to an int by strToInt.
                // The success reply is written only after the save returns.
                unitOfWork.DegisiklikleriKaydet(HttpContext.Current.User.Identity.Name.strToInt());
                var response = HttpContext.Current.Response;
                response.AddHeader("Content-Type", "application/json");
                response.ContentEncoding = Encoding.UTF8;
                response.ContentType = "application/json; charset=UTF-8";
                // type 1 marks success, and the catch block sends type 0 with the exception
                // message. Neither reply is gzip-compressed.
                var value = new
                {
                    type = 1,
                    message = "Kayıt başarılı bir şekilde silindi."
                };
                response.Write(JsonConvert.SerializeObject(value));
            }
            catch (Exception hata)
            {
                var response = HttpContext.Current.Response;
                response.AddHeader("Content-Type", "application/json");
                response.ContentEncoding = Encoding.UTF8;
                response.ContentType = "application/json; charset=UTF-8";
                var value = new
                {
                    type = 0,
                    message = hata.Message
                };
                response.Write(JsonConvert.SerializeObject(value));
            }
        }
        /// <summary>
        /// Lists user groups, searched by GrupAdi, with row-offset paging.
        /// </summary>
        [WebMethod]
        public void GetKullaniciGrupList()
        {
            int offset = 0;
            int limit = 0;
            string search = "";
            string sort = "";
            string order = "";
            NameValueCollection parameters = HttpContext.Current.Request.Params;
            if (parameters.AllKeys.Any(m => m.Contains("offset")))
            {
                offset = Convert.ToInt32(parameters["offset"]);
            }
            if (parameters.AllKeys.Any(m => m.Contains("limit")))
            {
                limit = Convert.ToInt32(parameters["limit"]);
            }
            if (parameters.AllKeys.Any(m => m.Contains("search")))
            {
                search = parameters["search"];
            }
            if (parameters.AllKeys.Any(m => m.Contains("sort")))
            {
                sort = parameters["sort"];
            }
            if (parameters.AllKeys.Any(m => m.Contains("order")))
            {
                order = parameters["order"];
            }
            if (string.IsNullOrEmpty(sort))
            {
                sort = "Id";
            }
            if (string.IsNullOrEmpty(order))
            {
                order = "asc";
            }
            string where = GetWhereText(search, "GrupAdi");
            try
            {
                using EFUnitOfWork unitOfWork = new EFUnitOfWork(new Valrinor.Temel.Entity.Context.EFContext());
                var kullaniciGrupList = unitOfWork.GetRepository<_Lannezo_Tml_tKullaniciGrup>().GetAll(where, search);
                var data =
                    kullaniciGrupList.Select(x => new
                    {
                        x.Id,
                        x.GrupAdi
                    }).OrderBy(
                GetSiralama(sort, order));

                // Paging matches GetParametreList: Skip takes a row count, and total counts every
                // match from the same query.
                string jsonText = JsonConvert.SerializeObject(new
                {
                    rows = data.Skip(offset).Take(limit).ToArray(),
                    total = data.Count()
                });
                var response = HttpContext.Current.Response;
                response.AddHeader("Content-Type", "application/json");
                response.Filter = new GZipStream(response.Filter, CompressionMode.Compress);
                response.AppendHeader("Content-Encoding", "gzip");
                response.ContentEncoding = Encoding.UTF8;
                response.ContentType = "application/json; charset=UTF-8";
                response.Write(jsonText);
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

        /// <summary>
        /// Deletes a user group only when no user still refers to it.
        /// </summary>
        [WebMethod]
        public void DeleteKullaniciGrup()
        {
            try
            {
                using EFUnitOfWork unitOfWork = new EFUnitOfWork(new Valrinor.Temel.Entity.Context.EFContext());
                var Id = Convert.ToInt32(HttpContext.Current.Request.Params["Id"]);
                var grupRepository = unitOfWork.GetRepository<_Lannezo_Tml_tKullaniciGrup>();
                var kullaniciRepository = unitOfWork.GetRepository<_Lannezo_Tml_tKullanici>();
                // Headers are set before the check because both outcomes write a JSON reply to
                // this response.
                var response = HttpContext.Current.Response;
                response.AddHeader("Content-Type", "application/json");
                response.ContentEncoding = Encoding.UTF8;
                response.ContentType = "application/json; charset=UTF-8";
                // Users are matched on KullaniciGrupId, and Any() runs the query. A single member
                // is enough to block the delete.
                var kullaniciGrup = kullaniciRepository.GetAll(m => m.KullaniciGrupId == Id);
                // An empty group is removed and saved under the caller's user id. Otherwise
                // nothing is changed, and type 0 carries the refusal message.
                if (!kullaniciGrup.Any())
                {
                    grupRepository.Sil(Id);
                    unitOfWork.DegisiklikleriKaydet(HttpContext.Current.User.Identity.Name.strToInt());
                    var value = new
                    {
                        type = 1,
                        message = "Kayıt başarılı bir şekilde silindi."
                    };
                    response.Write(JsonConvert.SerializeObject(value));
                }
                else
                {
                    var value = new
                    {
                        type = 0,
                        message = "Kullanıcı grubu silinemez.Bu kullanici grubuna ait tanımlanmış kullanıcılar bulunmaktadır !"
                    };
                    response.Write(JsonConvert.SerializeObject(value));
                }
            }
            catch (Exception hata)
            {
                // Exceptions, such as a non-numeric Id failing Convert.ToInt32, are reported with
                // type 0 and the exception message.
                var response = HttpContext.Current.Response;
                response.AddHeader("Content-Type", "application/json");
                response.ContentEncoding = Encoding.UTF8;
                response.ContentType = "application/json; charset=UTF-8";
                var value = new
                {
                    type = 0,
                    message = hata.Message
                };
                response.Write(JsonConvert.SerializeObject(value));
            }
        }
    }
}
