using System;
using System.Data;
using System.Data.Common;
using System.Web;
using System.Web.UI;
using System.Linq;
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Entity.UnitOfWork;
using Valrinor.Temel.Service.Entity.Models;
using static Valrinor.Temel.Araclar.Enums;

namespace Valrinor.Web.Classes
{
    /// <summary>
    /// Properties a column name carries after its title, e.g. "Tutar:stil=col-sm-3,arama=evet".
    /// A property the name does not carry stays null.
    /// </summary>
    public class KolonOzellik
    {
        public string stil { get; set; }
        public string arama { get; set; }
        public string resim { get; set; }
        public string video { get; set; }
    }

    public static class BaseUtils
    {
        /// <summary>
        /// Whether the user has a right row on the report (not deleted, YetkisiVarMi 1) whose date
        /// window holds today; a null start or end date leaves that side open.
        /// </summary>
        public static bool RaporYetkisiVarMi(IEFUnitOfWork unitOfWork, int raporId, int kullaniciId)
        {
            DateTime Now = DateTime.Now.Date;
            return unitOfWork.GetRepository<_Lannezo_Valrinor_tRaporYetkileri>().GetAll(m => m.Silindi == false && m.RaporId == raporId && m.KullaniciId == kullaniciId && m.YetkisiVarMi == 1 && Now >= (m.GoruntulenmeBaslangicTarihi ?? Now) && Now <= (m.GoruntulenmeBitisTarihi ?? Now)).Any();
        }

        /// <summary>
        /// Text that is not a whole number gives 0.
        /// </summary>
        public static int strToInt(this string deger)
        {
            int sonuc;
            return int.TryParse(deger, out sonuc) ? sonuc : 0;
        }

        /// <summary>
        /// Shows a notice on the page being served once it has loaded in the browser.
        /// </summary>
        public static void notifyMessage(string mesaj, notifyMesajTipi tip, string baslik, int sure)
        {
            Page page = HttpContext.Current.Handler as Page;
            if (page == null)
            {
                return;
            }
            page.ClientScript.RegisterClientScriptBlock(typeof(BaseUtils), "notify",
                "function notify(mesaj, tip, baslik, sure) { var d = document.createElement('div'); d.className = 'alert alert-' + tip; d.setAttribute('role', 'alert'); d.textContent = (baslik ? baslik + ' ' : '') + mesaj; document.body.insertBefore(d, document.body.firstChild); setTimeout(function () { d.parentNode.removeChild(d); }, sure); }", true);
            page.ClientScript.RegisterStartupScript(typeof(BaseUtils), "notifyMessage",
                "notify(" + HttpUtility.JavaScriptStringEncode(mesaj, true) + ", '" + tip + "', " + HttpUtility.JavaScriptStringEncode(baslik, true) + ", " + sure + ");", true);
        }

        /// <summary>
        /// Reads the properties written after the title: the parts after the first ':' or ','
        /// that hold "ad=deger".
        /// </summary>
        public static KolonOzellik KolonAdindanOzellikGetir(string kolonAdi)
        {
            KolonOzellik ozellik = new KolonOzellik();
            string[] parcalar = (kolonAdi ?? "").Split(':', ',');
            for (int i = 1; i < parcalar.Length; i++)
            {
                int esittir = parcalar[i].IndexOf('=');
                if (esittir < 0)
                {
                    continue;
                }
                string deger = parcalar[i].Substring(esittir + 1).Trim();
                switch (parcalar[i].Substring(0, esittir).Trim().ToLowerInvariant())
                {
                    case "stil": ozellik.stil = deger; break;
                    case "arama": ozellik.arama = deger; break;
                    case "resim": ozellik.resim = deger; break;
                    case "video": ozellik.video = deger; break;
                }
            }
            return ozellik;
        }

        /// <summary>
        /// The column's title: its name without the properties.
        /// </summary>
        public static string KolonAdiDuzelt(string kolonAdi)
        {
            return (kolonAdi ?? "").Split(':', ',')[0].Trim();
        }

        /// <summary>
        /// The columns (COLUMN_NAME, DATA_TYPE) of a view in the given database, in their order;
        /// a filter keeps only the column names containing it.
        /// </summary>
        public static DataTable ViewAlanlariGetirViewli(string viewAdi, string veriTabaniAdi, string filtre)
        {
            DataTable tablo = new DataTable();
            using (EFContext context = new EFContext())
            {
                DbConnection baglanti = context.Database.Connection;
                baglanti.Open();
                using (DbCommand komut = baglanti.CreateCommand())
                {
                    komut.CommandText = "SELECT COLUMN_NAME, DATA_TYPE FROM [" + (veriTabaniAdi ?? "").Replace("]", "]]") + "].INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @viewAdi AND COLUMN_NAME LIKE @filtre ORDER BY ORDINAL_POSITION";
                    DbParameter pView = komut.CreateParameter();
                    pView.ParameterName = "@viewAdi";
                    pView.Value = viewAdi ?? "";
                    komut.Parameters.Add(pView);
                    DbParameter pFiltre = komut.CreateParameter();
                    pFiltre.ParameterName = "@filtre";
                    pFiltre.Value = "%" + (filtre ?? "") + "%";
                    komut.Parameters.Add(pFiltre);
                    using (DbDataReader okuyucu = komut.ExecuteReader())
                    {
                        tablo.Load(okuyucu);
                    }
                }
            }
            return tablo;
        }
    }
}
