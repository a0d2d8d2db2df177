/*
 * On a first load only, turns each announcement the service returns for the signed-in user into a
 * card with its title and full text, and puts all the cards into the literal at once.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using Valrinor.Temel;
using Valrinor.Web.Classes;

namespace Valrinor.Web.Moduller.Duyuru
{
    /// <summary>
    /// The signed-in user's announcements, each with its title and full text; the header's
    /// announcement links lead here.
    /// </summary>
    public class DuyuruIzlemeListesi : System.Web.UI.Page
    {
        protected Literal ltrlDuyurular;

        protected void Page_Load(object sender, EventArgs e)
        {
            int kullaniciId = BaseUtils.strToInt(User.Identity.Name);
            // The id comes from the identity name. A result of 0, or any postback, returns before
            // the service is called, so the literal keeps whatever it already holds.
            if (IsPostBack || kullaniciId == 0)
            {
                return;
            }
            StringBuilder html = new StringBuilder();
            foreach (DuyuruOzetLeri duyuru in new ValrinorClientService().DuyurulariGetir(kullaniciId))
            {
                // The title and body are HTML-encoded, so any markup in them shows as text. The
                // card's id is "duyuru" followed by the number, for example duyuru42 for id 42,
                // which makes each card a link target.
                html.Append("<div class='card' id='duyuru" + duyuru.DuyuruId + "'><div class='card-header'><h2>" + HttpUtility.HtmlEncode(duyuru.DuyuruBasligi) + "</h2></div><div class='card-body card-padding'>" + HttpUtility.HtmlEncode(duyuru.DuyuruIcerigi) + "</div></div>");
            }
            ltrlDuyurular.Text = html.ToString();
        }
    }
}
