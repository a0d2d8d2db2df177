/*
 * Serves and saves per-user report and announcement permissions for a paged grid. The list methods
 * pair every non-deleted report or announcement with the user's stored permission row. Where no
 * row exists, they create an unsaved placeholder whose Id keeps its default value, so the grid
 * always shows one row per item. Saving a row with Id 0 then inserts it, and any other Id updates
 * it. Group saves copy one row's settings onto every standard user of the group. Both list
 * responses are gzip JSON.
 */
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Entity.Models;
using Valrinor.Temel.Entity.UnitOfWork;
using Valrinor.Temel.Service.Entity.Models;
using Valrinor.Web.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Web.Security;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Valrinor
{
    public partial class DataService : System.Web.Services.WebService
    {
        /// <summary>
        /// Id is the user whose report permissions are listed. The page number "current" is
        /// 1-based, and a rowCount of -1 means all rows. The search key is read as "searcPhrase",
        /// exactly as spelled.
        /// </summary>
        [WebMethod]
        public void GetRaporYetkileriList(int Id, string Type)
        {
            int current = 0;
            int rowCount = 0;
            string searchPhrase = string.Empty;

            var requestParams = HttpContext.Current.Request.Params;
            if (requestParams.AllKeys.Any(m => m.Contains("current")))
            {
                current = Convert.ToInt32(requestParams["current"]);
            }
            if (requestParams.AllKeys.Any(m => m.Contains("rowCount")))
            {
                rowCount = Convert.ToInt32(requestParams["rowCount"]);
            }
            if (requestParams.AllKeys.Any(m => m.Contains("searcPhrase")))
            {
                searchPhrase = requestParams["searcPhrase"];
            }
            try
            {
                using (EFUnitOfWork UOW = new EFUnitOfWork(new EFContext()))
                {
                    // All of this user's permission rows are loaded once, then matched in memory
                    // per report. List.Find returns the first row when a report has several.
                    var yetkiList = UOW.GetRepository<_Lannezo_Valrinor_tRaporYetkileri>().GetAll().Where(x => x.KullaniciId == Id).ToList();
                    var tumRaporlar = UOW.GetRepository<_Lannezo_Valrinor_tRaporTanimlama>().GetAll(x => x.Silindi == false).ToList();
                    if (tumRaporlar == null)
                        throw new Exception("");

                    List<_Lannezo_Valrinor_tRaporYetkileri> gosterilecekler = new List<_Lannezo_Valrinor_tRaporYetkileri>();
                    foreach (var rapor in tumRaporlar)
                    {
                        var kayit = yetkiList.Find(x => x.RaporId == rapor.Id);

                        // A report without a stored row gets a placeholder with every flag at 0
                        // and no dates. Its Id keeps the default, so a later SaveRaporYetkileri
                        // call inserts it.
                        if (kayit == null)
                        {
                            _Lannezo_Valrinor_tRaporYetkileri YeniKayit = new _Lannezo_Valrinor_tRaporYetkileri();
                            YeniKayit.KullaniciId = Id;
                            YeniKayit.RaporId = rapor.Id;
                            // Attaching the loaded definition lets the projection below read
                            // RaporAdi and the group name from this placeholder.
                            YeniKayit.tRaporTanimlama = rapor;
                            YeniKayit.YetkisiVarMi = 0;
                            YeniKayit.YetkisiVarMiButon1 = 0;
                            YeniKayit.YetkisiVarMiButon2 = 0;
                            YeniKayit.YetkisiVarMiButon3 = 0;
                            YeniKayit.GoruntulenmeBaslangicTarihi = null;
                            YeniKayit.GoruntulenmeBitisTarihi = null;
                            gosterilecekler.Add(YeniKayit);
                        }
                        else
                        {
                            // The name on the row's related definition is set from the freshly
                            // loaded non-deleted report list.
                            kayit.tRaporTanimlama.RaporAdi = rapor.RaporAdi;
                            gosterilecekler.Add(kayit);
                        }

                    }
                    var serializer = new JavaScriptSerializer();
                    // The skip count is computed before rowCount is replaced. Example: current 3
                    // and rowCount 10 skip 20. With current 2 and rowCount -1, the skip is -1, and
                    // Skip treats a negative count as 0, so the page starts at the first row.
                    int kactanBaslayacak = current == 1 ? 0 : rowCount * (current - 1);
                    string JsonData = "";
                    // Example: rowCount -1 with 35 rows becomes Take(35), so the whole list comes
                    // back as one page.
                    if (rowCount == -1)
                        rowCount = gosterilecekler.Count();
                    if (String.IsNullOrEmpty(searchPhrase))
                    {

                        // Sorted by report name with string.Compare, which is culture-aware and
                        // case-sensitive. Sorting happens before Skip/Take, so pages follow the
                        // name order.
                        gosterilecekler.Sort(delegate (_Lannezo_Valrinor_tRaporYetkileri x, _Lannezo_Valrinor_tRaporYetkileri y)
                        {
                           return string.Compare(x.tRaporTanimlama.RaporAdi, y.tRaporTanimlama.RaporAdi);
                        });
                        // Dates are written as dd.MM.yyyy, or as an empty string when null;
                        // SaveRaporYetkileri accepts the empty string back as null. Total is the
                        // count before paging.
                        var data = new
                        {
                            current = current,
                            rowCount = rowCount,
                            rows = gosterilecekler.Skip(kactanBaslayacak).Take(rowCount).Select(m => new
                            {
                                m.Id
                                ,
                                m.KullaniciId
                                ,
                                m.tRaporTanimlama.RaporAdi
                                ,
                                m.tRaporTanimlama.tRaporGrup.GrupAdi
                                ,
                                m.RaporId
                                ,
                                m.YetkisiVarMi
                                ,
                                m.YetkisiVarMiButon1
                                ,
                                m.YetkisiVarMiButon2
                                ,
                                m.YetkisiVarMiButon3
                                ,
                                GoruntulenmeBaslangicTarihi = m.GoruntulenmeBaslangicTarihi != null ? m.GoruntulenmeBaslangicTarihi?.ToString("dd.MM.yyyy") :"",
                                GoruntulenmeBitisTarihi= m.GoruntulenmeBitisTarihi != null ? m.GoruntulenmeBitisTarihi?.ToString("dd.MM.yyyy") : ""

                            }).ToArray(),
                            total = gosterilecekler.Count()
                        };
                        JsonData = serializer.Serialize(data);

                    }


                    var raw = HttpContext.Current.Response;
                    raw.AddHeader("Content-Type", "application/json");
                    // The response stream is wrapped in gzip before the write, and
                    // Content-Encoding is set to match.
                    raw.Filter = new System.IO.Compression.GZipStream(raw.Filter, System.IO.Compression.CompressionMode.Compress);
                    raw.AppendHeader("Content-Encoding", "gzip");
                    raw.ContentEncoding = System.Text.Encoding.UTF8;
                    raw.ContentType = "application/json; charset=UTF-8";
                    raw.Write(JsonData);
                }
            }
            catch (Exception ex)
            {
                // On failure the body is only the exception message serialized as a JSON string.
                var raw = HttpContext.Current.Response;
                raw.AddHeader("Content-Type", "application/json");
                raw.Filter = new System.IO.Compression.GZipStream(raw.Filter, System.IO.Compression.CompressionMode.Compress);
                raw.AppendHeader("Content-Encoding", "gzip");
                raw.ContentEncoding = System.Text.Encoding.UTF8;
                raw.ContentType = "application/json; charset=UTF-8";
                raw.Write(new JavaScriptSerializer().Serialize(ex.Message));
            }
        }
        /// <summary>
        /// Type "Kullanici" saves each row as one user's permission. "KullaniciGrup" treats the
        /// row's KullaniciId as a group id and writes the row to every standard user in that group.
        /// Each row needs boxed int values for Id, KullaniciId, RaporId and the four flags, and
        /// string values for both dates.
        /// </summary>
        [WebMethod]
        public void SaveRaporYetkileri(List<object> valuesList, string Type)
        {

            using (EFUnitOfWork UOW = new EFUnitOfWork(new EFContext()))
            {
                var raporYetkileriRepo = UOW.GetRepository<_Lannezo_Valrinor_tRaporYetkileri>();
                if (Type == "Kullanici")
                {
                    foreach (Dictionary<string, object> rapor in valuesList)
                    {
                        var id = (int)rapor["Id"];
                        var kullaniciId = (int)rapor["KullaniciId"];
                        var raporId = (int)rapor["RaporId"];
                        var yetkisiVarMi = (int)rapor["YetkisiVarMi"];
                        var yetkisiVarMiButon1 = (int)rapor["YetkisiVarMiButon1"];
                        var yetkisiVarMiButon2 = (int)rapor["YetkisiVarMiButon2"];
                        var yetkisiVarMiButon3 = (int)rapor["YetkisiVarMiButon3"];

                        // An empty date string becomes null. Any other text goes through
                        // Convert.ToDateTime with the current culture, and invalid text throws out
                        // of the method. A JSON null casts to a null string, which passes the !=
                        // "" test, and Convert.ToDateTime(null) returns DateTime.MinValue.
                        var baslangic = (string)rapor["GoruntulenmeBaslangicTarihi"];
                        var bitis = (string)rapor["GoruntulenmeBitisTarihi"];

                        DateTime? gorBaslangic = null;
                        if (baslangic != "")
                        {
                            gorBaslangic = Convert.ToDateTime(baslangic);
                        }
                        DateTime? gorBitis = null;
                        if (bitis != "")
                        {
                            gorBitis = Convert.ToDateTime(bitis);
                        }

                        // An Id of 0 inserts a new row with the given user and report. Otherwise
                        // the stored row is loaded by Id, and only its flags and dates are
                        // replaced.
                        if (id == 0)
                        {
                            _Lannezo_Valrinor_tRaporYetkileri yeniYetki = new _Lannezo_Valrinor_tRaporYetkileri();
                            yeniYetki.KullaniciId = kullaniciId;
                            yeniYetki.RaporId = raporId;
                            // Flags are cast int-to-byte unchecked, so values above 255 wrap.
                            yeniYetki.YetkisiVarMi = (byte)yetkisiVarMi;
                            yeniYetki.YetkisiVarMiButon1 = (byte)yetkisiVarMiButon1;
                            yeniYetki.YetkisiVarMiButon2 = (byte)yetkisiVarMiButon2;
                            yeniYetki.YetkisiVarMiButon3 = (byte)yetkisiVarMiButon3;
                            yeniYetki.GoruntulenmeBaslangicTarihi = gorBaslangic;
                            yeniYetki.GoruntulenmeBitisTarihi = gorBitis;
                            raporYetkileriRepo.Ekle(yeniYetki);
                            UOW.DegisiklikleriKaydet(BaseUtils.strToInt(HttpContext.Current.User.Identity.Name));
                        }
                        else
                        {
                            var mevcutDeger = raporYetkileriRepo.GetById(id);
                            mevcutDeger.YetkisiVarMi = (byte)yetkisiVarMi;
                            mevcutDeger.YetkisiVarMiButon1 = (byte)yetkisiVarMiButon1;
                            mevcutDeger.YetkisiVarMiButon2 = (byte)yetkisiVarMiButon2;
                            mevcutDeger.YetkisiVarMiButon3 = (byte)yetkisiVarMiButon3;
                            mevcutDeger.GoruntulenmeBaslangicTarihi = gorBaslangic;
                            mevcutDeger.GoruntulenmeBitisTarihi = gorBitis;
                            raporYetkileriRepo.Guncelle(mevcutDeger);
                            UOW.DegisiklikleriKaydet(BaseUtils.strToInt(HttpContext.Current.User.Identity.Name));
                        }
                    }
                }
                else if (Type == "KullaniciGrup")
                {
                    var KullaniciRepo = UOW.GetRepository<_Lannezo_Tml_tKullanici>();

                    foreach (Dictionary<string, object> rapor in valuesList)
                    {
                        // In group mode the row's Id is never used; matching is by user and report
                        // instead.
                        var id = (int)rapor["Id"];
                        var kullaniciId = (int)rapor["KullaniciId"];
                        var raporId = (int)rapor["RaporId"];
                        var yetkisiVarMi = (int)rapor["YetkisiVarMi"];
                        var yetkisiVarMiButon1 = (int)rapor["YetkisiVarMiButon1"];
                        var yetkisiVarMiButon2 = (int)rapor["YetkisiVarMiButon2"];
                        var yetkisiVarMiButon3 = (int)rapor["YetkisiVarMiButon3"];

                        var baslangic = (string)rapor["GoruntulenmeBaslangicTarihi"];
                        var bitis = (string)rapor["GoruntulenmeBitisTarihi"];

                        DateTime? gorBaslangic = null;
                        if (baslangic != "")
                        {
                            gorBaslangic = Convert.ToDateTime(baslangic);
                        }
                        DateTime? gorBitis = null;
                        if (bitis != "")
                        {
                            gorBitis = Convert.ToDateTime(bitis);
                        }
                        // The dates are parsed before this check, so a bad date throws even for a
                        // row that would be skipped for a zero group or report id.
                        if (kullaniciId != 0 && raporId != 0)
                        {
                            // Only standard users in the group receive the permission.
                            List<_Lannezo_Tml_tKullanici> kullaniciList = KullaniciRepo.GetAll(m=>m.KullaniciTuru==Temel.Araclar.Enums.KullaniciTuru.StandartKullanici && m.KullaniciGrupId==kullaniciId).ToList();

                            foreach (var kullanici in kullaniciList)
                            {
                                // Each user's existing row for this report is updated in place; a
                                // user with no row gets a new one. The pair is queried twice.
                                if (raporYetkileriRepo.GetAll().Where(m => m.KullaniciId==kullanici.Id && m.RaporId == raporId).Any()) 
                                {
                                    var yetki = raporYetkileriRepo.GetAll().Where(m => m.KullaniciId == kullanici.Id && m.RaporId == raporId).FirstOrDefault();
                                    yetki.YetkisiVarMi = (byte)yetkisiVarMi;
                                    yetki.YetkisiVarMiButon1 = (byte)yetkisiVarMiButon1;
                                    yetki.YetkisiVarMiButon2 = (byte)yetkisiVarMiButon2;
                                    yetki.YetkisiVarMiButon3 = (byte)yetkisiVarMiButon3;
                                    yetki.GoruntulenmeBaslangicTarihi = gorBaslangic;
                                    yetki.GoruntulenmeBitisTarihi = gorBitis;
                                    raporYetkileriRepo.Guncelle(yetki);
                                    UOW.DegisiklikleriKaydet(BaseUtils.strToInt(HttpContext.Current.User.Identity.Name));
                                }
                                else
                                {
                                    _Lannezo_Valrinor_tRaporYetkileri yeniYetki = new _Lannezo_Valrinor_tRaporYetkileri();
                                    yeniYetki.KullaniciId = kullanici.Id;
                                    yeniYetki.RaporId = raporId;
                                    yeniYetki.YetkisiVarMi = (byte)yetkisiVarMi;
                                    yeniYetki.YetkisiVarMiButon1 = (byte)yetkisiVarMiButon1;
                                    yeniYetki.YetkisiVarMiButon2 = (byte)yetkisiVarMiButon2;
                                    yeniYetki.YetkisiVarMiButon3 = (byte)yetkisiVarMiButon3;
                                    yeniYetki.GoruntulenmeBaslangicTarihi = gorBaslangic;
                                    yeniYetki.GoruntulenmeBitisTarihi = gorBitis;
                                    raporYetkileriRepo.Ekle(yeniYetki);
                                    UOW.DegisiklikleriKaydet(BaseUtils.strToInt(HttpContext.Current.User.Identity.Name));
                                }
                            }
                        }
                    }
                
                }
            }
        }
        /// <summary>
        /// Same flow as GetRaporYetkileriList, but for announcements: a placeholder only carries
        /// YetkisiVarMi, rows sort by DuyuruBasligi, and SaveDuyuruYetkileri is the matching save.
        /// </summary>
        [WebMethod]
        public void GetDuyuruYayinlaList(int Id)
        {
            int current = 0;
            int rowCount = 0;
            string searchPhrase = string.Empty;

            var requestParams = HttpContext.Current.Request.Params;
            if (requestParams.AllKeys.Any(m => m.Contains("current")))
            {
                current = Convert.ToInt32(requestParams["current"]);
            }
            if (requestParams.AllKeys.Any(m => m.Contains("rowCount")))
            {
                rowCount = Convert.ToInt32(requestParams["rowCount"]);
            }
            if (requestParams.AllKeys.Any(m => m.Contains("searcPhrase")))
            {
                searchPhrase = requestParams["searcPhrase"];
            }

            try
            {

                using (EFUnitOfWork UOW = new EFUnitOfWork(new EFContext()))
                {
                    // The user's announcement permission rows are loaded into memory once and
                    // matched per announcement.
                    var yetkiList = UOW.GetRepository<_Lannezo_Valrinor_tDuyuruYetkileri>().GetAll().Where(x => x.KullaniciId == Id).ToList();
                    var tumDuyurular = UOW.GetRepository<_Lannezo_Valrinor_tDuyuru>().GetAll(x => x.Silindi == false).ToList();
                    if (tumDuyurular == null)
                        throw new Exception("");

                    List<_Lannezo_Valrinor_tDuyuruYetkileri> gosterilecekler = new List<_Lannezo_Valrinor_tDuyuruYetkileri>();
                    foreach (var duyuru in tumDuyurular)
                    {
                        var kayit = yetkiList.Find(x => x.DuyuruId == duyuru.Id);

                        // An announcement without a stored row gets a placeholder with
                        // YetkisiVarMi 0 and the default Id. SaveDuyuruYetkileri inserts such a
                        // row when it comes back with Id 0.
                        if (kayit == null)
                        {
                            _Lannezo_Valrinor_tDuyuruYetkileri YeniKayit = new _Lannezo_Valrinor_tDuyuruYetkileri();
                            YeniKayit.KullaniciId = Id;
                            YeniKayit.DuyuruId = duyuru.Id;
                            // The attached announcement supplies DuyuruBasligi for both the sort
                            // and the projection.
                            YeniKayit.tDuyuru = duyuru;
                            YeniKayit.YetkisiVarMi = 0;
                            gosterilecekler.Add(YeniKayit);
                        }
                        else
                        {
                            kayit.tDuyuru.DuyuruBasligi = duyuru.DuyuruBasligi;
                            gosterilecekler.Add(kayit);
                        }
                    }

                    var serializer = new JavaScriptSerializer();
                    // This paging arithmetic matches GetRaporYetkileriList: current 2 with
                    // rowCount 25 skips 25, and the skip is computed before rowCount -1 is
                    // replaced by the full count.
                    int kactanBaslayacak = current == 1 ? 0 : rowCount * (current - 1);
                    string JsonData = "";
                    if (rowCount == -1)
                        rowCount = gosterilecekler.Count();

                    if (String.IsNullOrEmpty(searchPhrase))
                    {
                        // Sorting by title before Skip/Take keeps each page in title order.
                        gosterilecekler.Sort(delegate (_Lannezo_Valrinor_tDuyuruYetkileri x, _Lannezo_Valrinor_tDuyuruYetkileri y)
                        {
                            return string.Compare(x.tDuyuru.DuyuruBasligi, y.tDuyuru.DuyuruBasligi);
                        });

                        // Total counts every announcement row before paging, so the grid can size
                        // its pager.
                        var data = new
                        {
                            current = current,
                            rowCount = rowCount,
                            rows = gosterilecekler
                            .Skip(kactanBaslayacak).Take(rowCount)
                            .Select(m => new
                            {
                                m.Id,
                                m.KullaniciId,
                                m.tDuyuru.DuyuruBasligi,
                                m.DuyuruId,
                                m.YetkisiVarMi
                            }).ToArray(),
                            total = gosterilecekler.Count()
                        };
                        JsonData = serializer.Serialize(data);
                    }


                    var raw = HttpContext.Current.Response;
                    raw.AddHeader("Content-Type", "application/json");
                    raw.Filter = new System.IO.Compression.GZipStream(raw.Filter, System.IO.Compression.CompressionMode.Compress);
                    raw.AppendHeader("Content-Encoding", "gzip");
                    raw.ContentEncoding = System.Text.Encoding.UTF8;
                    raw.ContentType = "application/json; charset=UTF-8";
                    raw.Write(JsonData);
                }
            }
            catch (Exception ex)
            {
                var raw = HttpContext.Current.Response;
                raw.AddHeader("Content-Type", "application/json");
                raw.Filter = new System.IO.Compression.GZipStream(raw.Filter, System.IO.Compression.CompressionMode.Compress);
                raw.AppendHeader("Content-Encoding", "gzip");
                raw.ContentEncoding = System.Text.Encoding.UTF8;
                raw.ContentType = "application/json; charset=UTF-8";
                // The error body is a JSON string made of a fixed prefix followed by the exception
                // message.
                raw.Write(new JavaScriptSerializer().Serialize("Bir hata oluştu. Hata: " + ex.Message));
            }

        }



    }
}
