/*
 * Reads the parameter list stored in the current session and gives the whole list, one value by
 * NesneAdi, or the count. When the session holds no list, these fall back to an empty list, the
 * default value or -1.
 */
using Valrinor.Temel.Entity.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Valrinor.Temel.Araclar
{
    /// <summary>
    /// Every member needs a live HttpContext with session state. Session["Parametreler"] must hold
    /// a List&lt;_Lannezo_Tml_tParametre&gt;, or the cast throws.
    /// </summary>
    public static class SessionParametreHelper
    {
        #region Değişkenler
        /// <summary>
        /// Static fields are shared by every request and session in the process, not kept per user.
        /// </summary>
        public static string ValrinorUrl = string.Empty;
        public static string emailIleGiris = "Hayır";
        #endregion
        public static List<_Lannezo_Tml_tParametre> GetAll()
        {
            var parametreler = HttpContext.Current.Session["Parametreler"];
            if (parametreler != null)
            {
                return (List<_Lannezo_Tml_tParametre>)parametreler;
            }
            return new List<_Lannezo_Tml_tParametre>();
        }


        /// <summary>
        /// Returns NesneDegeri of the first entry whose NesneAdi matches exactly, which can itself
        /// be null; varsayilanDeger is returned when there is no list or no match.
        /// </summary>
        public static string GetParamValue(string nesneAdi, string varsayilanDeger = "")
        {
            var parametreler = HttpContext.Current.Session["Parametreler"];
            if (parametreler != null)
            {
                var param = ((List<_Lannezo_Tml_tParametre>)parametreler);
                var queries = param.Where(x => x.NesneAdi == nesneAdi);
                if (queries.Count() > 0)
                    return (from x in param where x.NesneAdi == nesneAdi select x).FirstOrDefault().NesneDegeri;
                else
                    return varsayilanDeger;
            }
            return varsayilanDeger;
        }

        public static int GetParamsCount()
        {
            var parametreler = HttpContext.Current.Session["Parametreler"];
            if (parametreler != null)
            {
                List<_Lannezo_Tml_tParametre> ret = (List<_Lannezo_Tml_tParametre>)parametreler;
                return ret.Count;
            }
            // -1 marks a session without a list, which keeps it apart from a stored empty list,
            // whose count is 0.
            return -1;
        }

    }
}
