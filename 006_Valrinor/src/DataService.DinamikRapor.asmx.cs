/*
 * Builds and runs one configured report over a view in a named database, then turns its rows into
 * grid-ready JSON with HTML cells. The report id comes from the request or, failing that, from the
 * referring page's ToListRaporId. The report definition supplies the view name, sub-report links
 * and action buttons, and the view's columns are read from INFORMATION_SCHEMA to pick and validate
 * sort and search columns. A WHERE clause is built from the master-report link, the dashboard
 * drop-down value, the JSON search fields and a per-customer restriction. The query then runs with
 * bound search parameters. The result table gains synthetic columns for sub-report links, action
 * buttons and dashboard detail buttons, whose cells are filled with anchor markup while the rows
 * are copied into dictionaries. Rows are filtered, paged, wrapped in DataResult and written
 * gzip-compressed; any failure, including a missing permission, becomes a JSON error string.
 */
using static Valrinor.Temel.Araclar.Enums;
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Entity.Models;
using Valrinor.Temel.Entity.Repositories;
using Valrinor.Temel.Entity.UnitOfWork;
using Valrinor.Temel.Service.Entity.Models;
using Valrinor.Web.Classes;

using DevExpress.DataAccess.Sql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Dynamic;
using System.IO.Compression;
using System.Linq;
using System.Linq.Dynamic.Core;
using Newtonsoft.Json;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Services;
using System.Web.Services.Protocols;
using Valrinor.Temel.Araclar;

namespace Valrinor
{
    public partial class DataService : System.Web.Services.WebService
    {
        /// <summary>
        /// The single try around the whole body means every failure path, from a bad number to a
        /// permission refusal, ends in the gzipped JSON error string at the bottom.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public void GetDynamicReportList()
        {
            try
            {
                int offset = 0;
                int limit = 0;
                int raporId = 0;
                string search = "";
                string sort = "";
                string order = "";
                string databaseName = "";
                bool üst = false;
                string where = "";
                string filter = "";
                int masterRaporId = 0;
                string masterRaporValue = "";
                string altRaporBtn = "";
                int altRaporId1 = 0;
                string altRaporAdi1 = "";
                string altRaporKeyKolonuMaster1 = "";
                bool altRaporAktiflik1 = false;
                int altRaporId2 = 0;
                string altRaporAdi2 = "";
                string altRaporKeyKolonuMaster2 = "";
                bool altRaporAktiflik2 = false;
                int altRaporId3 = 0;
                string altRaporAdi3 = "";
                string altRaporKeyKolonuMaster3 = "";
                bool altRaporAktiflik3 = false;
                string butonAdi1 = "";
                bool butonAktiflik1 = false;
                string butonAdi2 = "";
                bool butonAktiflik2 = false;
                string butonAdi3 = "";
                bool butonAktiflik3 = false;
                int DDID = 0;
                string DDSeciliDeger = "";
                string sorguMetni = "";
                string query = "";
                // Keys are matched by substring. A request carrying only "searchText" therefore
                // also passes the "search" test, and search then reads the absent exact key as
                // null.
                var requestParams = HttpContext.Current.Request.Params;
                if (requestParams.AllKeys.Any(m => m.Contains("offset")))
                {
                    offset = Convert.ToInt32(requestParams["offset"]);
                }
                if (requestParams.AllKeys.Any(m => m.Contains("limit")))
                {
                    limit = Convert.ToInt32(requestParams["limit"]);
                }
                if (requestParams.AllKeys.Any(m => m.Contains("search")))
                {
                    search = requestParams["search"];
                }
                if (requestParams.AllKeys.Any(m => m.Contains("sort")))
                {
                    sort = requestParams["sort"];
                }
                if (requestParams.AllKeys.Any(m => m.Contains("order")))
                {
                    order = requestParams["order"];
                }
                if (requestParams.AllKeys.Any(m => m.Contains("databaseName")))
                {
                    databaseName = requestParams["databaseName"];
                }
                if (requestParams.AllKeys.Any(m => m.Contains("searchText")))
                {
                    filter = requestParams["searchText"];
                }
                if (requestParams.AllKeys.Any(m => m.Contains("ReportId")))
                {
                    raporId = Convert.ToInt32(requestParams["ReportId"]);
                }
                if (requestParams.AllKeys.Any(m => m.Contains("Turu")))
                {
                    query = requestParams["Turu"];
                }
                // The empty-string test is needed because Convert.ToInt32("") throws, whereas an
                // absent key converts from null to 0.
                if (requestParams.AllKeys.Any(m => m.Contains("masterRaporId")) && requestParams["masterRaporId"] != "")
                {
                    masterRaporId = Convert.ToInt32(requestParams["masterRaporId"]);
                }
                if (requestParams.AllKeys.Any(m => m.Contains("masterRaporValue")))
                {
                    masterRaporValue = requestParams["masterRaporValue"];
                }
                if (requestParams.AllKeys.Any(m => m.Contains("altRaporBtn")))
                {
                    altRaporBtn = requestParams["altRaporBtn"];
                }
                // ÜST RAPOR SORGULAMASI YAPILIYOR. 
                if (requestParams.AllKeys.Any(m => m.Contains("DashboardRaporMu")))
                {
                    // The flag arrives as a number, and any non-zero value turns it on. When it is
                    // on, the report runs in dashboard mode: a drop-down filter and DETAY buttons
                    // replace the sub-report column.
                    üst = Convert.ToBoolean(Convert.ToInt32(requestParams["DashboardRaporMu"]));
                }
                if (requestParams.AllKeys.Any(m => m.Contains("DDID")))
                {
                    DDID = Convert.ToInt32(requestParams["DDID"]);
                }
                if (requestParams.AllKeys.Any(m => m.Contains("DDSecilenDeger")))
                {
                    DDSeciliDeger = requestParams["DDSecilenDeger"];
                }
                using (EFUnitOfWork UOW = new EFUnitOfWork(new EFContext()))
                {
                    DataTable dtRapor = new DataTable();
                    var rBRepository = UOW.GetRepository<_Lannezo_Valrinor_tRaporTanimlama>();
                    var rYRepository = UOW.GetRepository<_Lannezo_Valrinor_tRaporYetkileri>();
                    string url = "";
                    if (HttpContext.Current.Request.UrlReferrer != null)
                    {
                        url = HttpContext.Current.Request.UrlReferrer.Query;
                    }
                    var detayRepo = UOW.GetRepository<_Lannezo_Valrinor_tTekEkranDetay>();
                    // The referrer fallback is used only when no ReportId was sent and
                    // databaseName does not contain "raporGrupId_". It reads ToListRaporId, the
                    // same parameter the sub-report links below place in their URLs.
                    if (raporId == 0 && !databaseName.Contains("raporGrupId_"))
                        if (!String.IsNullOrEmpty(url))
                        {
                            System.Collections.Specialized.NameValueCollection urlParametreleri = GetQueryStringCollection(url);
                            if (urlParametreleri != null)
                            {
                                if (urlParametreleri.Count > 0)
                                    raporId = BaseUtils.strToInt(HttpContext.Current.Server.UrlDecode(urlParametreleri["ToListRaporId"]));
                            }
                        }

                    // If no definition matches raporId (for example 0), the property reads below
                    // fail, and the caught exception becomes the error reply.
                    var RaporTanimlamaData = rBRepository.GetById(raporId);

                    bool CariBazliRaporMu = RaporTanimlamaData.CariBazliRaporMu;
                    string rapView = RaporTanimlamaData.RaporViewAdi;
                    string cariBazliRaporAdi = RaporTanimlamaData.FieldAdi;
                    int raporGrupId = RaporTanimlamaData.RaporGrupId;

                    // The sub-report and button settings are copied into locals because the row
                    // loop below reads them once per cell.
                    altRaporAdi1 = RaporTanimlamaData.AltRaporAdi1;
                    altRaporKeyKolonuMaster1 = RaporTanimlamaData.AltRaporKeyKolonuMaster1;
                    altRaporAktiflik1 = RaporTanimlamaData.AltRaporAktiflik1;

                    altRaporAdi2 = RaporTanimlamaData.AltRaporAdi2;
                    altRaporKeyKolonuMaster2 = RaporTanimlamaData.AltRaporKeyKolonuMaster2;
                    altRaporAktiflik2 = RaporTanimlamaData.AltRaporAktiflik2;

                    altRaporAdi3 = RaporTanimlamaData.AltRaporAdi3;
                    altRaporKeyKolonuMaster3 = RaporTanimlamaData.AltRaporKeyKolonuMaster3;
                    altRaporAktiflik3 = RaporTanimlamaData.AltRaporAktiflik3;

                    butonAdi1 = RaporTanimlamaData.ButonAdi1;
                    butonAktiflik1 = RaporTanimlamaData.ButonAktiflik1;

                    butonAdi2 = RaporTanimlamaData.ButonAdi2;
                    butonAktiflik2 = RaporTanimlamaData.ButonAktiflik2;

                    butonAdi3 = RaporTanimlamaData.ButonAdi3;
                    butonAktiflik3 = RaporTanimlamaData.ButonAktiflik3;

                    // DATA COLUMNLAR BELİRLENİYOR.
                    DataTable dtraporKolon = UOW.ExecuteSql("SELECT COLUMN_NAME,DATA_TYPE,ORDINAL_POSITION FROM " + SqlAd(databaseName) + ".INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME='" + rapView + "' ");

                    #region  SIRALAMA İSTENEN KOLONDAN YAPILIYOR.
                    // Eğer sıralama order yapılmamışsa default sıralama atanıyor.
                    if (sort == "")
                    {
                        // With no sort from the client, the configured sort column is used,
                        // wrapped in brackets. Otherwise the ORDINAL_POSITION (column index 2) of
                        // the first non-image column is used, which SQL Server treats as a
                        // select-list position. "1" is the last resort. The direction then comes
                        // from the definition's SiralamaDegeri.
                        if (!String.IsNullOrEmpty(RaporTanimlamaData.RaporViewSiralamaKolonuAdi))
                        {
                            sort = " [" + RaporTanimlamaData.RaporViewSiralamaKolonuAdi + "] ";
                        }
                        else
                        {
                            var ilkKolon = dtraporKolon.AsEnumerable().Where(x => (string)x["DATA_TYPE"] != "image").FirstOrDefault();

                            if (ilkKolon != null)
                                sort = ilkKolon[2].ToString();
                            else
                                sort = "1";
                        }
                        order = RaporTanimlamaData.SiralamaDegeri;
                    }
                    else
                    {
                        // A client sort name is matched by substring against COLUMN_NAME, and the
                        // first hit wins. For example, "Ad" picks "CariAdi" if that column is
                        // listed first. No match falls back to position 1.
                        var kolon = dtraporKolon.AsEnumerable().Where(b => ((string)b[0]).Contains(sort)).FirstOrDefault();
                        sort = kolon == null ? "1" : " [" + kolon["COLUMN_NAME"].ToString() + "] ";
                    }
                    #endregion
                    // CariBazlıRapor mu kontrolüde buradan sağlanıyorç
                    int kullaniciId = BaseUtils.strToInt(((System.Web.Security.FormsIdentity)HttpContext.Current.User.Identity).Ticket.Name);
                    var repoKullanici = UOW.GetRepository<_Lannezo_Tml_tKullanici>();
                    var userLogin = repoKullanici.GetById(kullaniciId);
                    string kullaniciMusterisi = repoKullanici.GetById(kullaniciId).CariKod;
                    // Administrators skip the check. Any other user needs RaporYetkisiVarMi to
                    // pass for this report, or the thrown message becomes the error reply.
                    if (userLogin.KullaniciTuru != KullaniciTuru.Admin && !BaseUtils.RaporYetkisiVarMi(UOW, raporId, kullaniciId))
                    {
                        throw new Exception("Bu raporu görüntüleme yetkiniz yok.");
                    }

                    // By this point sort always holds a value from one of the branches above, so
                    // the clause always starts with "WHERE 1=1" and every later condition can
                    // begin with AND.
                    if (!String.IsNullOrEmpty(sort))
                    {
                        where = " WHERE 1=1 ";
                    }
                    #region ÜST RAPOR QUERY
                    // When this report is opened as a sub-report, the master's key value is
                    // matched against the detail key column chosen by altRaporBtn "1", "2" or "3".
                    // Any other button value adds no condition.
                    if (masterRaporId != 0)
                    {
                        _Lannezo_Valrinor_tRaporTanimlama RaporTanimlamaReturn = rBRepository.GetById(masterRaporId);

                        if (RaporTanimlamaReturn != null && masterRaporValue != "")
                        {
                            // Single quotes are doubled so the value stays inside its SQL literal:
                            // O'Neil becomes O''Neil.
                            string masterDeger = (masterRaporValue ?? "").Replace("'", "''");
                            switch (altRaporBtn)
                            {
                                case "1":
                                    where = where + " AND [" + RaporTanimlamaReturn.AltRaporKeyKolonuDetail1 + "]='" + masterDeger + "'";
                                    break;

                                case "2":
                                    where = where + " AND [" + RaporTanimlamaReturn.AltRaporKeyKolonuDetail2 + "]='" + masterDeger + "'";
                                    break;

                                case "3":
                                    where = where + " AND [" + RaporTanimlamaReturn.AltRaporKeyKolonuDetail3 + "]='" + masterDeger + "'";
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                    #endregion

                    // Tek Ekran Detay objesi

                    _Lannezo_Valrinor_tTekEkranDetay DdKolon = new _Lannezo_Valrinor_tTekEkranDetay();
                    // DdList stays empty outside dashboard mode, which keeps the DETAY column and
                    // its buttons out of ordinary reports.
                    List<_Lannezo_Valrinor_tTekEkranDetay> DdList = new List<_Lannezo_Valrinor_tTekEkranDetay>();

                    // In dashboard mode, DDID names a dashboard detail row. Its KolonIsmi is the
                    // column filtered by the selected drop-down value, and its live children,
                    // ordered by Sira, become the DETAY buttons of each row.
                    if (üst)
                    {
                        // SEÇİLEN DROP DOWN'A GÖRE KOLON İSMİ GETİRİLYİOR
                        DdKolon = detayRepo.GetById(DDID);
                        // SEÇİLEN TEK GRİD LAYOUT'UN ALT RAPORLARI GETİRİLİYOR.
                        DdList = detayRepo.GetAll(x => x.UstID == DDID && x.Silindi == false).OrderBy(x => x.Sira).ToList();

                        if (DDSeciliDeger != "")
                        {
                            where += " AND [" + DdKolon.KolonIsmi + "]='" + (DDSeciliDeger ?? "").Replace("'", "''") + "'";
                        }
                    }

                    // ANALİTİK RAPORU, ÜST RAPOR OLARAK DÖNÜŞTÜRÜYOURUZ.
                    string komut = "";
                    var aramaParametreleri = new List<SqlParameter>();
                    // An empty filter becomes "{}" so the deserializer yields an empty dictionary
                    // instead of null.
                    if (filter == "")
                    {
                        filter = "{}";
                    }

                    #region ÜST SQL CUMLESI QUERYSİ

                    // ARAMA ALANLARI {"kolon adı": "aranan metin"} OLARAK GELİR: KOLON VIEW'IN KOLONU OLMALI, METİN PARAMETRE OLUR.
                    foreach (var arama in JsonConvert.DeserializeObject<Dictionary<string, string>>(filter))
                    {
                        // Each search key must exactly equal a column of the view, or the whole
                        // request fails. The value is bound as a parameter, not spliced in. For
                        // example, {"Ad":"ka"} adds "AND [Ad] LIKE @arama0" with the value "%ka%".
                        // The parameter count is read before Add, so the name in the SQL and the
                        // parameter name agree.
                        if (!dtraporKolon.AsEnumerable().Any(k => (string)k["COLUMN_NAME"] == arama.Key))
                            throw new Exception("Geçersiz arama alanı: " + arama.Key);
                        where += " AND [" + arama.Key.Replace("]", "]]") + "] LIKE @arama" + aramaParametreleri.Count;
                        aramaParametreleri.Add(new SqlParameter("@arama" + aramaParametreleri.Count, "%" + arama.Value + "%"));
                    }
                    // Standard users of a customer-based report see only rows whose FieldAdi
                    // column equals their own CariKod. A note is prefixed to sorguMetni to record
                    // this.
                    if (CariBazliRaporMu && userLogin.KullaniciTuru == KullaniciTuru.StandartKullanici)
                    {
                        where += " AND [" + cariBazliRaporAdi + "]='" + kullaniciMusterisi + "'";
                        sorguMetni += "(cariBazliRaporMu == true && StandartKullanici ise ";
                    }

                    // The direction is kept only if it is ASC or DESC in any case. Anything else
                    // is cleared, leaving SQL Server's default ascending order.
                    if (!String.IsNullOrWhiteSpace(order) && !new[] { "ASC", "DESC" }.Contains(order.Trim().ToUpperInvariant()))
                        order = "";

                    // The resulting command has the shape "SELECT * FROM <database>.dbo.<view>
                    // WHERE 1=1 AND … Order by [Col] DESC". The view name is used exactly as
                    // stored in the definition.
                    komut = "SELECT * FROM " + SqlAd(databaseName) + ".dbo." + rapView + where + " Order by " + sort + " " + order;
                    #endregion

                    //SQL SELECT KOMUTU OLUŞUR VE FİLL İŞLEMİ YAPILIR.
                    dtRapor = UOW.ExecuteSql(komut, aramaParametreleri.ToArray());
                    // The executed command text, after any customer note, is carried in the
                    // response object below.
                    sorguMetni = sorguMetni + komut;
                    //Analitik Rapor hazırlanması bitti.

                    #region Alt Rapor Aktifliğin kolon gösterimi
                    if (!üst)
                    {
                        // Sub-report ids are resolved by name among non-deleted definitions, and a
                        // name with no match gives 0, which suppresses that link. The column is
                        // added only when at least one sub-report is active.
                        if (altRaporAktiflik1 || altRaporAktiflik2 || altRaporAktiflik3)
                        {
                            var altRapor1 = rBRepository.Get(x => x.RaporAdi == RaporTanimlamaData.AltRaporAdi1 && x.Silindi == false);
                            altRaporId1 = altRapor1 == null ? 0 : altRapor1.Id;

                            var altRapor2 = rBRepository.Get(x => x.RaporAdi == RaporTanimlamaData.AltRaporAdi2 && x.Silindi == false);
                            altRaporId2 = altRapor2 == null ? 0 : altRapor2.Id;

                            var altRapor3 = rBRepository.Get(x => x.RaporAdi == RaporTanimlamaData.AltRaporAdi3 && x.Silindi == false);
                            altRaporId3 = altRapor3 == null ? 0 : altRapor3.Id;

                            DataColumn col = new DataColumn();
                            col.ColumnName = "ALT RAPORLAR";
                            col.Caption = "ALT RAPORLAR";

                            dtRapor.Columns.Add(col);
                        }
                    }
                    #endregion

                    #region İşlemler başlığı
                    // Administrators get all three button permissions. Other users take them from
                    // their first permission row for this report, and with no row they get none.
                    var raporYetkileri = rYRepository.GetAll(x => x.RaporId == raporId && x.KullaniciId == kullaniciId).ToList();

                    bool butonYetki1 = false;
                    bool butonYetki2 = false;
                    bool butonYetki3 = false;

                    if (userLogin.KullaniciTuru == KullaniciTuru.Admin)
                    {
                        butonYetki1 = true;
                        butonYetki2 = true;
                        butonYetki3 = true;
                    }
                    else if (raporYetkileri.Count != 0)
                    {
                        butonYetki1 = Convert.ToBoolean(raporYetkileri.FirstOrDefault().YetkisiVarMiButon1);
                        butonYetki2 = Convert.ToBoolean(raporYetkileri.FirstOrDefault().YetkisiVarMiButon2);
                        butonYetki3 = Convert.ToBoolean(raporYetkileri.FirstOrDefault().YetkisiVarMiButon3);
                    }

                    // The actions column appears when the user holds any button permission and any
                    // button is active. The pairs need not match, so a cell may end up empty.
                    if ((butonYetki1 || butonYetki2 || butonYetki3) && (butonAktiflik1 || butonAktiflik2 || butonAktiflik3))
                    {
                        DataColumn col = new DataColumn();
                        col.ColumnName = "İŞLEMLER";
                        col.Caption = "İŞLEMLER";

                        dtRapor.Columns.Add(col);
                    }
                    #endregion

                    #region Detay başlığı
                    if (üst && DdList.Count != 0)
                    {
                        DataColumn col = new DataColumn();
                        col.ColumnName = "DETAY";
                        col.Caption = "DETAY";

                        dtRapor.Columns.Add(col);
                    }
                    #endregion

                    /* DATATABLE SATIRLARINI SÖZLÜK LİSTESİNE SATIR, SATIR KOLONLARI TOPLAR
                     ZAMAN ALIYOR DİKKAT EDİNİZ */
                    var results = new List<Object>();


                    // KOLONLARIN YERLERİ SABİTLENİYOR, İKON KOLONLARI EN SONA ALINIYOR
                    Extensions.DataTableKolonSirala(dtRapor, new string[] { "DETAY", "ALT RAPORLAR", "İŞLEMLER" });

                    // The count is taken after the synthetic columns are added, so the loop visits
                    // them as well.
                    int columncount = dtRapor.Columns.Count;

                    // Rows failing AramayaUyar are dropped before paging, so the total returned
                    // further down counts only matching rows.
                    foreach (DataRow dr in dtRapor.Rows)
                    {
                        // ARAMA, HTML'E ÇEVRİLMEDEN ÖNCE VIEW'IN KENDİ DEĞERLERİNDE YAPILIR.
                        if (!AramayaUyar(dr.ItemArray, search))
                            continue;
                        IDictionary<string, Object> row = new ExpandoObject() as IDictionary<string, Object>;
                        for (int j = 0; j < columncount; j++)
                        {
                            string columnname = dr.Table.Columns[j].ColumnName;
                            // Every value is HTML-encoded first. The synthetic columns hold no
                            // data, so their cells start as empty text and only the branches below
                            // fill them.
                            string value = HttpUtility.HtmlEncode(dr[columnname].ToString());

                            // BAGLANTIDEGERI and columns starting with "_" never reach the client.
                            // They can still be read through dr, as the action buttons do with
                            // BAGLANTIDEGERI.
                            if (columnname == "BAGLANTIDEGERI" || columnname.StartsWith("_")) //baglanti stildekullanilmiyorsa bunu otomatik gizle
                                continue;

                            // KOLON İÇİN HTML CSS İŞLEMİ
                            var res = BaseUtils.KolonAdindanOzellikGetir(columnname);
                            // STiL VARSA 
                            if (!String.IsNullOrEmpty(res.stil) && res.resim != "evet")
                            {
                                // A styled non-image column is wrapped in a div carrying the style
                                // as its class.
                                value = "<div class='" + res.stil + "'>" + value + "</div>";
                                row[columnname] = value;
                            }
                            // RESİM İŞLE TABLO KOLONU
                            if (res.resim == "evet")
                            {
                                // An empty text value, as from DBNull, skips the byte cast. A row
                                // has one FileDataBase64 slot, so a later image column overwrites
                                // an earlier one. Because value now holds the base64 text, the
                                // final else of the chain below stores that text under the column
                                // name.
                                if (value != "")
                                {
                                    row[columnname] = value;

                                    Byte[] fileBytes = (Byte[])dr[j];
                                    if (fileBytes != null)
                                    {
                                        value = Convert.ToBase64String(fileBytes);
                                        row["FileDataBase64"] = value;
                                    }
                                    else
                                        row["FileDataBase64"] = "";
                                }
                            }
                            // VİDEO İŞLE TABLO KOLONU
                            if (res.video == "evet" && value != "")
                            {
                                // This check is not part of the image chain, so it runs for every
                                // column. Its else-if chain decides the synthetic columns, and its
                                // final else stores any ordinary value.
                                row[columnname] = value;

                                Byte[] fileBytes = (Byte[])dr[j];
                                if (fileBytes != null)
                                {
                                    value = Convert.ToBase64String(fileBytes);
                                    row["FileDataBase64Vid"] = value;
                                }
                                else
                                    row["FileDataBase64Vid"] = "";
                            }
                            #region Üst işlemleri

                            // ALT RAPOR KOLON İŞLEMLER
                            else if (columnname == "ALT RAPORLAR" && !üst)
                            {
                                // AKTİFLİĞİ SET EDİLMİŞ Mİ ONA BAKILIYOR
                                if (altRaporAktiflik1 && altRaporId1 != 0 && altRaporKeyKolonuMaster1 != "")
                                {
                                    // Each link carries the parameters a follow-up call reads:
                                    // ToListRaporId (the sub-report), MasterRaporId (this report),
                                    // MasterRaporValue (this row's key column, URL-encoded) and
                                    // altRaporBtn. That call then filters on the matching detail
                                    // key column.
                                    value += string.Format("<a class='btn btn-default' href='RaporIzlemeListesi.aspx?RaporGrupId={0}&ToListRaporId={1}&MasterRaporId={2}&MasterRaporValue={3}&altRaporBtn=1' data-toggle='tooltip' data-placement='top' title='Alt Rapor: {4}'><i class='zmdi zmdi-view-list'></i></a>&nbsp;", raporGrupId, altRaporId1, raporId, HttpUtility.UrlEncode(dr[altRaporKeyKolonuMaster1].ToString()), altRaporAdi1);
                                }
                                if (altRaporAktiflik2 && altRaporId2 != 0 && altRaporKeyKolonuMaster2 != "")
                                {
                                    value += string.Format("<a class='btn btn-default' href='RaporIzlemeListesi.aspx?RaporGrupId={0}&ToListRaporId={1}&MasterRaporId={2}&MasterRaporValue={3}&altRaporBtn=2' data-toggle='tooltip' data-placement='top' title='Alt Rapor: {4}'><i class='zmdi zmdi-view-list'></i></a>&nbsp;", raporGrupId, altRaporId2, raporId, HttpUtility.UrlEncode(dr[altRaporKeyKolonuMaster2].ToString()), altRaporAdi2);
                                }
                                if (altRaporAktiflik3 && altRaporId3 != 0 && altRaporKeyKolonuMaster3 != "")
                                {
                                    value += string.Format("<a class='btn btn-default' href='RaporIzlemeListesi.aspx?RaporGrupId={0}&ToListRaporId={1}&MasterRaporId={2}&MasterRaporValue={3}&altRaporBtn=3' data-toggle='tooltip' data-placement='top' title='Alt Rapor: {4}'><i class='zmdi zmdi-view-list'></i></a>&nbsp;", raporGrupId, altRaporId3, raporId, HttpUtility.UrlEncode(dr[altRaporKeyKolonuMaster3].ToString()), altRaporAdi3);
                                }
                                row[columnname] = value;
                            }
                            // İŞLEMLER BUTONU KOLON İŞLEMLER
                            else if (columnname == "İŞLEMLER")
                            {
                                // BAGLANTIDEGERI is JavaScript-string encoded and then attribute
                                // encoded, because it sits in a quoted JS string inside the
                                // onClick attribute. Without that column, a placeholder button
                                // whose tooltip reports the missing parameter is shown instead.
                                if (butonAktiflik1 && butonYetki1)
                                {
                                    if (dr.Table.Columns.Contains("BAGLANTIDEGERI"))
                                        value = string.Format("<a class='btn btn-default islem' onClick='ButonIslemYap({0}, \"{1}\", \"{2}\");' data-toggle='tooltip' data-placement='top' title='İşlem: {3}'><i class='zmdi zmdi-flash islem'></i></a>&nbsp;", raporId, HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dr["BAGLANTIDEGERI"].ToString())), "buton1", butonAdi1);
                                    else
                                        value += string.Format("<a class='btn btn-default islem' data-toggle='tooltip' data-placement='top' title='{0} butonuna bağlı viewde işlem parametresi eksik'><i class='zmdi zmdi-flash islem'></i></a>&nbsp;", butonAdi1);
                                }
                                if (butonAktiflik2 && butonYetki2)
                                {
                                    if (dr.Table.Columns.Contains("BAGLANTIDEGERI"))
                                        value += string.Format("<a class='btn btn-default islem' id='btn' onClick='ButonIslemYap({0}, \"{1}\", \"{2}\");' data-toggle='tooltip' data-placement='top' title='İşlem: {3}'><i class='zmdi zmdi-flash islem'></i></a>&nbsp;", raporId, HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dr["BAGLANTIDEGERI"].ToString())), "buton2", butonAdi2);
                                    else
                                        value += string.Format("<a class='btn btn-default islem' data-toggle='tooltip' data-placement='top' title='{0} butonuna bağlı viewde işlem parametresi eksik'><i class='zmdi zmdi-flash islem'></i></a>&nbsp;", butonAdi2);
                                }
                                if (butonAktiflik3 && butonYetki3)
                                {
                                    if (dr.Table.Columns.Contains("BAGLANTIDEGERI"))
                                        value += string.Format("<a class='btn btn-default islem' onClick='ButonIslemYap({0}, \"{1}\", \"{2}\");' data-toggle='tooltip' data-placement='top' title='İşlem: {3}'><i class='zmdi zmdi-flash islem'></i></a>&nbsp;", raporId, HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dr["BAGLANTIDEGERI"].ToString())), "buton3", butonAdi3);
                                    else
                                        value += string.Format("<a class='btn btn-default islem' data-toggle='tooltip' data-placement='top' title='{0} butonuna bağlı viewde işlem parametresi eksik'><i class='zmdi zmdi-flash islem'></i></a>&nbsp;", butonAdi3);
                                }
                                row[columnname] = value;
                            }
                            #endregion

                            else if (columnname == "DETAY")
                            {
                                // One button is made per child detail row. Each passes the child's
                                // id and this row's value from the child's KolonIsmiUst column to
                                // GridGetir.
                                if (DdList.Count != 0)
                                {
                                    foreach (_Lannezo_Valrinor_tTekEkranDetay Dd in DdList)
                                    {
                                        value += string.Format("<a class='btn btn-default secim' onClick='GridGetir({0},\"{1}\" ); ' data-toggle='tooltip' data-placement='top' title='Detay Görüntüle : {2}'><i class='zmdi zmdi-view-list secim'></i></a>&nbsp;", Dd.Id, HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dr[Dd.KolonIsmiUst].ToString())), Dd.Rapor.RaporAdi);
                                    }
                                    row[columnname] = value;
                                }
                            }
                            else
                            {
                                // Ordinary columns, including styled ones, keep their encoded and
                                // possibly wrapped value.
                                row[columnname] = value;
                            }
                        }
                        results.Add(row);
                    }
                    if (dtRapor == null)
                        throw new Exception("");

                    // An absent or zero limit means 10 rows per page here.
                    if (limit == 0)
                    {
                        limit = 10;
                    }
                    var json = new JavaScriptSerializer();
                    // offset is a 1-based page number in this method. Page 1 skips 0 rows, and
                    // page 3 with limit 10 skips 20. Page 0 gives a negative count, which Skip
                    // treats as skipping nothing.
                    var offsetResult = offset == 1 ? 0 : limit * (offset - 1);
                    string Result = "";

                    var JSdata = new List<chart>();

                    // A Turu of "AnasayfaBarChart" adds two bar series with fixed styling. Both
                    // are fed the same page of rows.
                    if (query == "AnasayfaBarChart")
                    {
                        #region ANASAYFA BAR CHART ÖZELLİKLERİ

                        /* OBJECT LERİN İÇİNE VERİ ATANIYOR */
                        var bars1 = new bars()
                        {
                            show = true,
                            barWidth = 0.08,
                            order = 1,
                            lineWidth = 0,
                            fillColor = "#8BC34A",
                        };
                        JSdata.Add(new chart
                        {
                            data = results.Skip(offsetResult).Take(limit).ToArray(),
                            label = "Tokyo",
                            bars = bars1
                        });
                        var bars2 = new bars()
                        {
                            show = true,
                            barWidth = 0.08,
                            order = 2,
                            lineWidth = 0,
                            fillColor = "#00BCD4",
                        };
                        JSdata.Add(new chart
                        {
                            data = results.Skip(offsetResult).Take(limit).ToArray(),
                            label = "Seoul",
                            bars = bars2
                        });

                        #endregion
                    }

                    // The arguments are the page number, page size, the page of rows, the count of
                    // all rows that passed the search, the command text and the chart series.
                    var Response = new DataResult<int, int, Object[], int, String, List<chart>>(offset, limit,
                        results.Skip(offsetResult).Take(limit).ToArray(), results.Count(), sorguMetni, JSdata
                    );
                    // The serializer's size cap is raised to the maximum, since rows can carry
                    // base64 image and video data.
                    json.MaxJsonLength = Int32.MaxValue;

                    Result = json.Serialize(Response);
                    #region STRİNG İŞLEMİ GZIP-HTTP POST PROTOKOLÜ
                    var httpResponse = HttpContext.Current.Response;
                    httpResponse.AddHeader("Content-Type", "application/json");

                    httpResponse.Filter = new GZipStream(httpResponse.Filter, CompressionMode.Compress);
                    httpResponse.AppendHeader("Content-Encoding", "gzip");
                    httpResponse.ContentEncoding = Encoding.UTF8;
                    httpResponse.ContentType = "application/json; charset=UTF-8";
                    httpResponse.Write(Result);
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // The error reply is gzipped like the success reply, so the client decodes both
                // the same way.
                var json = new JavaScriptSerializer();

                var httpResponse = HttpContext.Current.Response;
                httpResponse.AddHeader("Content-Type", "application/json");

                httpResponse.Filter = new GZipStream(httpResponse.Filter, CompressionMode.Compress);
                httpResponse.AppendHeader("Content-Encoding", "gzip");
                httpResponse.ContentEncoding = Encoding.UTF8;
                httpResponse.ContentType = "application/json; charset=UTF-8";
                string Result = json.Serialize("Bir hata oluştu. Hata: " + ex.Message);
                httpResponse.Write(Result);
            }
        }


    }
}
