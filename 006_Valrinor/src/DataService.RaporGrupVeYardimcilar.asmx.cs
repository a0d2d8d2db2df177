/*
 * Serves the report-group screens and runs report button SQL. Announcement permissions are saved
 * per user or fanned out to every standard user of a group, report groups are listed as paged gzip
 * JSON and deleted when no report definition points at them, and a report's stored button
 * statement is run against a chosen database. Paging, search and sort values come from
 * Request.Params, not from method arguments. GetWhereText and GetSiralama turn them into Dynamic
 * LINQ text that GetAll and OrderBy consume. Each write method opens its own unit of work and
 * calls DegisiklikleriKaydet after every single entity change.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Text.RegularExpressions;
using System.Web;
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Entity.Models;
using Valrinor.Temel.Entity.Repositories;
using Valrinor.Temel.Entity.UnitOfWork;
using Valrinor.Web;
using Newtonsoft.Json;
using System.Web.Services;
using System.IO.Compression;
using Valrinor.Web.Classes;
using System.Text;
using Valrinor.Temel.Service.Entity.Models;

namespace Valrinor
{
    public partial class DataService : WebService
    {
        /// <summary>
        /// Type picks the mode. "Kullanici" treats each element as one permission row, and
        /// "KullaniciGrup" applies each row to a whole group; any other Type changes nothing. There
        /// is no try here, so a failed cast or lookup throws out of the web method. Rows already
        /// handled before the failure have already passed through DegisiklikleriKaydet.
        /// </summary>
        [WebMethod]
        public void SaveDuyuruYetkileri(List<object> valuesList, String Type)
        {
            using (var uow = new EFUnitOfWork(new EFContext()))
            {
                var rep = uow.GetRepository<_Lannezo_Valrinor_tDuyuruYetkileri>();

                if (Type == "Kullanici")
                {
                    // Every element must be a Dictionary<string, object>, or the loop's implicit
                    // cast throws InvalidCastException. Each value must be a boxed int for the
                    // (int) unboxing casts below to succeed.
                    foreach (Dictionary<string, object> dictionary in valuesList)
                    {
                        int Id = (int)dictionary["Id"];
                        int kullaniciId = (int)dictionary["KullaniciId"];
                        // The announcement id is read from the "RaporId" key, the same key name
                        // that SaveRaporYetkileri uses for reports.
                        int duyuruId = (int)dictionary["RaporId"];
                        int YetkisiVarMi = (int)dictionary["YetkisiVarMi"];
                        // An Id of 0 marks a row that is not stored yet, such as the placeholder
                        // rows GetDuyuruYayinlaList sends, so it is inserted. Any other Id updates
                        // the stored row.
                        if (Id == 0)
                        {
                            _Lannezo_Valrinor_tDuyuruYetkileri duyuruYetkileri = new _Lannezo_Valrinor_tDuyuruYetkileri();
                            duyuruYetkileri.KullaniciId = kullaniciId;
                            duyuruYetkileri.DuyuruId = duyuruId;
                            // The int-to-byte cast is unchecked, so only 0–255 keep their value;
                            // for example, 256 becomes 0.
                            duyuruYetkileri.YetkisiVarMi = (byte)YetkisiVarMi;
                            rep.Ekle(duyuruYetkileri);
                            uow.DegisiklikleriKaydet(HttpContext.Current.User.Identity.Name.strToInt());
                        }
                        else
                        {
                            var entity = rep.GetById(Id);
                            // On update only YetkisiVarMi changes; the row's KullaniciId and
                            // RaporId values are ignored.
                            entity.YetkisiVarMi = (byte)YetkisiVarMi;
                            rep.Guncelle(entity);
                            uow.DegisiklikleriKaydet(HttpContext.Current.User.Identity.Name.strToInt());
                        }
                    }
                }
                else if (Type == "KullaniciGrup")
                {
                    var repKullanici = uow.GetRepository<_Lannezo_Tml_tKullanici>();

                    foreach (var data in valuesList)
                    {
                        Dictionary<string, object> dictionary = (Dictionary<string, object>)data;
                        int Id = (int)dictionary["Id"];
                        // In group mode the "KullaniciId" key carries a user-group id, not a user
                        // id. The row's "Id" is read but never used in this branch.
                        int KullaniciGrupId = (int)dictionary["KullaniciId"];
                        int duyuruId = (int)dictionary["RaporId"];
                        int YetkisiVarMi = (int)dictionary["YetkisiVarMi"];
                        // The group's users are loaded before the zero check below. A group id of
                        // 0 therefore still costs a query, but it matches no work.
                        var kullanicilarListesi = repKullanici.GetAll(m => m.KullaniciTuru == Temel.Araclar.Enums.KullaniciTuru.StandartKullanici && m.KullaniciGrupId == KullaniciGrupId).ToList();
                        // Rows with a zero group or announcement id are skipped entirely.
                        if (KullaniciGrupId != 0 && duyuruId != 0)
                        {
                            foreach (var kullanici in kullanicilarListesi)
                            {
                                // The existing row is found by the user and announcement pair, so
                                // a user who already has a row is updated, not duplicated. The
                                // pair is queried twice: once with Any and once with
                                // FirstOrDefault.
                                if (rep.GetAll().Where(m => m.KullaniciId == kullanici.Id && m.DuyuruId == duyuruId).Any())
                                {
                                    var entity = rep.GetAll().Where(m => m.KullaniciId == kullanici.Id && m.DuyuruId == duyuruId).FirstOrDefault();
                                    entity.YetkisiVarMi = (byte)YetkisiVarMi;
                                    rep.Guncelle(entity);
                                    uow.DegisiklikleriKaydet(HttpContext.Current.User.Identity.Name.strToInt());
                                }
                                else
                                {
                                    _Lannezo_Valrinor_tDuyuruYetkileri duyuruYetkileri = new _Lannezo_Valrinor_tDuyuruYetkileri();
                                    duyuruYetkileri.KullaniciId = kullanici.Id;
                                    duyuruYetkileri.DuyuruId = duyuruId;
                                    duyuruYetkileri.YetkisiVarMi = (byte)YetkisiVarMi;
                                    rep.Ekle(duyuruYetkileri);
                                    uow.DegisiklikleriKaydet(HttpContext.Current.User.Identity.Name.strToInt());
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads offset, limit, search, sort and order from the request. Empty sort and order fall
        /// back to "Id asc". Keys are tested by substring, so a key such as "xlimit" passes the
        /// check, but the value is still read by the exact key. A missing value makes
        /// Convert.ToInt32(null) return 0. With the default limit of 0, Take(0) returns no rows
        /// while total still counts them all.
        /// </summary>
        [WebMethod]
        public void GetRaporGrupList()
        {
            int offset = 0, limit = 0;
            string search = "", sort = "", order = "";

            var parametreler = HttpContext.Current.Request.Params;
            if (parametreler.AllKeys.Any(m => m.Contains("offset")))
                offset = Convert.ToInt32(parametreler["offset"]);

            if (parametreler.AllKeys.Any(m => m.Contains("limit")))
                limit = Convert.ToInt32(parametreler["limit"]);

            if (parametreler.AllKeys.Any(m => m.Contains("search")))
                search = parametreler["search"];

            if (parametreler.AllKeys.Any(m => m.Contains("sort")))
                sort = parametreler["sort"];

            if (parametreler.AllKeys.Any(m => m.Contains("order")))
                order = parametreler["order"];

            if (string.IsNullOrEmpty(sort))
                sort = "Id";

            if (string.IsNullOrEmpty(order))
                order = "asc";

            // The search text itself is passed as parameter @0 to GetAll, matching the @0 that
            // GetWhereText writes into the filter.
            var whereText = GetWhereText(search, "GrupAdi");
            try
            {
                using (EFUnitOfWork uow = new EFUnitOfWork(new EFContext()))
                {
                    // Filtering, projection and ordering stay in one query. GetSiralama throws for
                    // an invalid sort or order, and the catch below reports that as a message.
                    var raporGrupList = uow.GetRepository<_Lannezo_Valrinor_tRaporGrup>().GetAll(whereText, search).Select(
                        x => new
                        {
                            x.Id,
                            x.GrupAdi,
                            x.AnaSayfadaGozukecekMi,
                            x.UstId,
                            x.FileData
                        })
                        .OrderBy(GetSiralama(sort, order));
                    // Groups with UstId 0 get a fixed label. For the rest, the parent's GrupAdi is
                    // looked up inside the same filtered and sorted raporGrupList query.
                    var raporGruplari = raporGrupList.Select(g => new
                    {
                        g.Id,
                        g.GrupAdi,
                        g.AnaSayfadaGozukecekMi,
                        UstRaporGrup = g.UstId == 0 ? "Bu Üst Rapor Grubu" : raporGrupList.Where(u => u.Id == g.UstId).FirstOrDefault().GrupAdi,
                        Resmi = g.FileData
                    });
                    // Two queries run here: one for the requested page and one for the count. For
                    // example, offset 20 and limit 10 return rows 21–30, while total counts every
                    // row that matches the filter.
                    string json = JsonConvert.SerializeObject(new
                    {
                        rows = raporGruplari.Skip(offset).Take(limit).ToArray(),
                        total = raporGruplari.Count()
                    });

                    var response = HttpContext.Current.Response;
                    response.AddHeader("Content-Type", "application/json");
                    // Output is wrapped in a GZipStream before anything is written, and
                    // Content-Encoding is set to match, so the client must accept gzip.
                    response.Filter = new GZipStream(response.Filter, CompressionMode.Compress);
                    response.AppendHeader("Content-Encoding", "gzip");
                    response.ContentEncoding = Encoding.UTF8;
                    response.ContentType = "application/json; charset=UTF-8";
                    response.Write(json);
                }
            }
            catch (Exception ex)
            {
                // The error path uses the same gzip headers, but the body is only the exception
                // message as a JSON string, not a rows/total object.
                var response = HttpContext.Current.Response;
                response.AddHeader("Content-Type", "application/json");
                response.Filter = new GZipStream(response.Filter, CompressionMode.Compress);
                response.AppendHeader("Content-Encoding", "gzip");
                response.ContentEncoding = Encoding.UTF8;
                response.ContentType = "application/json; charset=UTF-8";
                response.Write(JsonConvert.SerializeObject(ex.Message));
            }

        }

        /// <summary>
        /// Deletes the group whose Id comes from the request. It returns {Durum, Mesaj} with Durum
        /// 1 on success and 0 when the delete is refused or fails. Unlike the list method, this
        /// response is not gzipped.
        /// </summary>
        [WebMethod]
        public void DeleteRaporGrup()
        {
            try
            {
                using (EFUnitOfWork uow = new EFUnitOfWork(new EFContext()))
                {
                    var id = Convert.ToInt32(HttpContext.Current.Request.Params["Id"]);
                    var rep = uow.GetRepository<_Lannezo_Valrinor_tRaporGrup>();
                    var repRapor = uow.GetRepository<_Lannezo_Valrinor_tRaporTanimlama>();
                    var response = HttpContext.Current.Response;
                    response.AddHeader("Content-Type", "application/json");
                    response.ContentEncoding = Encoding.UTF8;
                    response.ContentType = "application/json; charset=UTF-8";
                    // Any report definition whose RaporGrupId equals this id blocks the delete.
                    if (repRapor.GetAll(m => m.RaporGrupId == id).Any())
                    {
                        var message = new
                        {
                            Durum = 0,
                            Mesaj = "Rapor grubu silinemez.Bu rapor grubuna ait tanımlanmış raporlar bulunmaktadır !"
                        };
                        response.Write(JsonConvert.SerializeObject(message));
                    }
                    else
                    {
                        // Sil and DegisiklikleriKaydet run only on this branch, so a refused
                        // delete leaves nothing pending.
                        rep.Sil(id);
                        uow.DegisiklikleriKaydet(HttpContext.Current.User.Identity.Name.strToInt());

                        var message = new
                        {
                            Durum = 1,
                            Mesaj = "Kayıt başarılı bir şekilde silindi."
                        };
                        response.Write(JsonConvert.SerializeObject(message));
                    }
                }
            }
            catch (Exception ex)
            {
                var response = HttpContext.Current.Response;
                response.AddHeader("Content-Type", "application/json");
                response.ContentEncoding = Encoding.UTF8;
                response.ContentType = "application/json; charset=UTF-8";
                var message = new
                {
                    Durum = 0,
                    Mesaj = ex.Message
                };
                response.Write(JsonConvert.SerializeObject(message));
            }
        }

        /// <summary>
        /// A private serialisation shape. Its lowercase property names become the exact JSON keys.
        /// </summary>
        private class chart
        {
            public Array data { get; set; }
            public string label { get; set; }
            public bars bars { get; set; }
        }

        private class bars
        {
            public bool show { get; set; }
            public double barWidth { get; set; }
            public int order { get; set; }
            public int lineWidth { get; set; }
            public string fillColor { get; set; }
        }

        private static string GetWhereText(string searchText, params string[] paramList)
        {
            // Deleted rows (Sil marks them) stay out of the lists.
            if (string.IsNullOrWhiteSpace(searchText) || !paramList.Any()) return "Silindi == false";
            return "Silindi == false && (" + string.Join(" OR ", paramList.Select(x => $"({GetNullControlledString(x)}.Contains(@0))")) + ")";
        }

        /// <summary>
        /// Each dotted path gets a null check for every prefix. Tracing "A.B.C": the prefixes are
        /// "A", "A.B" and "A.B.C", which join to "A != null &amp;&amp; A.B != null &amp;&amp;
        /// A.B.C". The last prefix carries no check, so the caller can append .Contains.
        /// </summary>
        private static string GetNullControlledString(string input)
        {
            string[] splitted = input.Split('.');
            return string.Join(" != null && ", splitted.Select((value, index) => string.Join(".", splitted.Where((subValue, subIndex) => subIndex < index + 1))));
        }

        // The list's order as the request gives it: a field name (or a path of them) and asc or desc; anything else is refused.
        private static string GetSiralama(string sort, string order)
        {
            // Example: ("GrupAdi", "DESC") returns "GrupAdi DESC" because the order test ignores
            // case. ("Id;x", "asc") throws, because the sort test allows only word characters and
            // dots.
            if (!Regex.IsMatch(sort ?? "", @"^\w+(\.\w+)*$") || !Regex.IsMatch(order ?? "", "^(asc|desc)$", RegexOptions.IgnoreCase))
                throw new Exception("Geçersiz sıralama.");
            return sort + " " + order;
        }

        // Whether one of the values holds the search text; every row does when there is none.
        private static bool AramayaUyar(IEnumerable<object> degerler, string search)
        {
            // Each value goes through Convert.ToString, so a null value becomes an empty string.
            // For example, a value of 42 matches the search "4".
            return string.IsNullOrEmpty(search) || degerler.Any(d => Convert.ToString(d).IndexOf(search, StringComparison.CurrentCultureIgnoreCase) >= 0);
        }

        // The rows (ExpandoObject) that hold the search text in one of their values.
        private static List<object> SatirlardaAra(List<object> satirlar, string search)
        {
            // Every row must implement IDictionary<string, object>; otherwise the cast throws.
            return satirlar.Where(s => AramayaUyar(((IDictionary<string, object>)s).Values, search)).ToList();
        }

        /// <summary>
        /// Splits on '&amp;' and then on '='. Only a leading or trailing '?' is trimmed from each
        /// key, and no percent-decoding is done. Example: "?a=1&amp;b" gives a = "1" and b = "".
        /// For "x=a=b", only "a" is kept, because the text after a second '=' is dropped. Repeated
        /// keys go through NameValueCollection.Add, so both values are kept.
        /// </summary>
        public static NameValueCollection GetQueryStringCollection(string url)
        {
            var urlParams = string.Empty;
            var parameters = new NameValueCollection();
            var keypair = url.Split('&');

            if (keypair != null && keypair.Count() > 0)
            {
                for (int i = 0; i < keypair.Count(); i++)
                {
                    var pair = keypair[i].Split('=');
                    parameters.Add(pair[0].Trim('?'), pair.Length > 1 ? pair[1] : string.Empty);
                }
            }
            return parameters;
        }

        private static string SqlMetin(string deger)
        {
            // Doubles single quotes so the value can sit inside a '...' SQL literal: O'Neil
            // becomes O''Neil. Null becomes an empty string.
            return deger == null ? string.Empty : deger.Replace("'", "''");
        }

        private static string SqlAd(string ad)
        {
            // Strips outer brackets, doubles any inner ']', and wraps the name in brackets. "[Db]"
            // becomes "[Db]", "a]b" becomes "[a]]b]", and null becomes "[]".
            return "[" + (ad ?? string.Empty).Trim('[', ']').Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Builds "USE [db]; &lt;stored statement&gt; WHERE [&lt;stored column&gt;]='&lt;row
        /// value&gt;'" from the report definition and runs it. It writes Durum, Mesaj and the built
        /// statement back as plain JSON; all three are returned on every path.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public void ButonSqlCalistir()
        {
            var response = HttpContext.Current.Response;
            response.AddHeader("Content-Type", "application/json");
            response.ContentEncoding = Encoding.UTF8;
            response.ContentType = "application/json; charset=UTF-8";

            // A missing or empty raporId converts to 0, which the check below rejects.
            var raporId = Convert.ToInt32(HttpContext.Current.Request.Params["raporId"]);
            var databaseName = HttpContext.Current.Request.Params["databaseName"];
            var secilenSatirDegeri = HttpContext.Current.Request.Params["secilenSatirDegeri"];
            var hangiButon = HttpContext.Current.Request.Params["hangiButon"];

            int Durum = 0;
            string Mesaj = "";
            string sqlCumlesi = "";
            // All four arguments are required; if any is absent, the method writes the message and
            // returns before opening a database context.
            if (raporId == 0 || string.IsNullOrEmpty(secilenSatirDegeri) || string.IsNullOrEmpty(hangiButon) || string.IsNullOrEmpty(databaseName))
            {
                Durum = 0;
                Mesaj = "Bu butonun çalışması için gerekli argümanlar mevcut değil. Daha sonra tekrar deneyiniz.";
                response.Write(JsonConvert.SerializeObject(new { Durum, Mesaj, sqlCumlesi }));
                return;
            }
            try
            {
                using (var uow = new EFUnitOfWork(new EFContext()))
                {
                    var raporTanimlama = uow.GetRepository<_Lannezo_Valrinor_tRaporTanimlama>().GetById(raporId);
                    switch (hangiButon)
                    {
                        case "buton1":
                            // Example: database Db, statement "UPDATE T SET X=1", column Kod and
                            // row value A'1 give "USE [Db]; UPDATE T SET X=1 WHERE [Kod]='A''1'".
                            // The stored statement must end where a WHERE clause can follow.
                            sqlCumlesi = "USE " + SqlAd(databaseName) + "; " + raporTanimlama.ButonSqlCumlesi1 + " WHERE [" + raporTanimlama.ButonSqlCumlesiEslesmeKolonu1 + "]='" + SqlMetin(secilenSatirDegeri) + "'";
                            break;
                        case "buton2":
                            sqlCumlesi = "USE " + SqlAd(databaseName) + ";" + raporTanimlama.ButonSqlCumlesi2 + " WHERE [" + raporTanimlama.ButonSqlCumlesiEslesmeKolonu2 + "]='" + SqlMetin(secilenSatirDegeri) + "'";
                            break;
                        case "buton3":
                            sqlCumlesi = "USE " + SqlAd(databaseName) + ";" + raporTanimlama.ButonSqlCumlesi3 + " WHERE [" + raporTanimlama.ButonSqlCumlesiEslesmeKolonu3 + "]='" + SqlMetin(secilenSatirDegeri) + "'";
                            break;
                        // An unknown hangiButon writes a response with Durum still 0 and returns
                        // without executing anything.
                        default:
                            Mesaj = "Bu butonun çalışması için gerekli argümanlar mevcut değil. Daha sonra tekrar deneyiniz.";
                            response.Write(JsonConvert.SerializeObject(new { Durum, Mesaj, sqlCumlesi }));
                            return;
                    }
                    // The USE and the button statement go to ExecuteSql as one batch. Durum
                    // becomes 1 only after it returns without throwing.
                    uow.ExecuteSql(sqlCumlesi);
                    Durum = 1;
                    Mesaj = "İşlem başarılı bir şekilde gerçekleştirildi.";
                }
            }
            catch (Exception ex)
            {
                Durum = 0;
                // Only InnerException is appended to the message, and string concatenation turns a
                // null InnerException into nothing, so the text can end at the prefix.
                Mesaj = "İşlem yürütülerken bir hata meydana geldi Hata şu:" + ex.InnerException;
            }

            var message = new
            {
                Durum = Durum,
                Mesaj = Mesaj,
                sqlCumlesi
            };
            response.Write(JsonConvert.SerializeObject(message));
        }
    }
}
