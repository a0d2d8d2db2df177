using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using DevExpress.XtraReports.Web.Extensions;

namespace Valrinor.Web.Classes
{
    /// <summary>
    /// Keeps each user's report layouts as files under App_Data/Raporlar/&lt;kullanıcı adı&gt;; a
    /// layout's url is its file name. It is registered for the whole application, so the user's
    /// name is kept in the user's session and each call reads it from the request it serves.
    /// </summary>
    public class ReportStorage : ReportStorageWebExtension
    {
        private const string OturumAnahtari = "sesRaporKullaniciAdi";
        private readonly string anaKlasor;

        public ReportStorage(HttpContext context, string kullaniciAdi)
        {
            anaKlasor = context.Server.MapPath("~/App_Data/Raporlar");
            context.Session[OturumAnahtari] = Path.GetFileName(kullaniciAdi ?? "");
        }

        private string klasor
        {
            get { return Path.Combine(anaKlasor, System.Convert.ToString(HttpContext.Current.Session[OturumAnahtari])); }
        }

        private string Dosya(string url)
        {
            return Path.Combine(klasor, Path.GetFileName(url ?? ""));
        }

        public override bool IsValidUrl(string url)
        {
            return !string.IsNullOrEmpty(url) && Path.GetFileName(url) == url;
        }

        public override bool CanSetData(string url)
        {
            return IsValidUrl(url);
        }

        public override byte[] GetData(string url)
        {
            return File.Exists(Dosya(url)) ? File.ReadAllBytes(Dosya(url)) : null;
        }

        public override Dictionary<string, string> GetUrls()
        {
            if (!Directory.Exists(klasor))
            {
                return new Dictionary<string, string>();
            }
            return Directory.GetFiles(klasor).Select(Path.GetFileName).ToDictionary(f => f, f => f);
        }

        public override void SetData(byte[] layout, string url)
        {
            Directory.CreateDirectory(klasor);
            File.WriteAllBytes(Dosya(url), layout);
        }

        public override string SetNewData(byte[] layout, string defaultUrl)
        {
            SetData(layout, defaultUrl);
            return defaultUrl;
        }
    }
}
