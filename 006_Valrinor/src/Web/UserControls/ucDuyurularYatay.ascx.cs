/*
 * On a first load only, gets the signed-in user's announcements, keeps those marked for the home
 * page, and writes them into the literal as one row of cards showing each announcement's title and
 * summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using Valrinor.Temel;
using Valrinor.Web.Classes;

namespace Valrinor.Web.UserControls
{
    /// <summary>
    /// The signed-in user's announcements, side by side.
    /// </summary>
    public class ucDuyurularYatay : System.Web.UI.UserControl
    {
        protected Literal ltrlDuyurular;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPostBack)
            {
                return;
            }
            // The id is parsed from the identity name. A 0 ends the load before the service is
            // called, so nothing is written to the literal.
            int kullaniciId = BaseUtils.strToInt(Page.User.Identity.Name);
            if (kullaniciId == 0)
            {
                return;
            }
            // Yalnız ana sayfada yayınlanması istenen duyurular gösterilir.
            List<DuyuruOzetLeri> duyurular = new ValrinorClientService().DuyurulariGetir(kullaniciId).Where(d => d.AnaSayfadaYayinlansinMi).ToList();
            StringBuilder html = new StringBuilder();
            // The row wrapper is written even when the filter leaves no announcements, so an empty
            // row is rendered in that case.
            html.Append("<div class='row'>");
            foreach (DuyuruOzetLeri duyuru in duyurular)
            {
                // This control shows the summary rather than the full text. Both fields are
                // HTML-encoded, so tags in them appear as literal text.
                html.Append("<div class='col-sm-3'><div class='card'><div class='card-header'><h2>" + HttpUtility.HtmlEncode(duyuru.DuyuruBasligi) + "</h2></div><div class='card-body card-padding'>" + HttpUtility.HtmlEncode(duyuru.DuyuruOzeti) + "</div></div></div>");
            }
            html.Append("</div>");
            ltrlDuyurular.Text = html.ToString();
        }
    }
}
