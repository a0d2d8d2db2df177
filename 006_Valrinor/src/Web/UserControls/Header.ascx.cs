/*
 * Fills the header's announcement menu on the first request. Page_Load takes the numeric user id
 * from the identity and fetches that user's announcement summaries from ValrinorClientService. It
 * then writes either a "not found" message, or a counter plus one link item per announcement, into
 * two literals.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using Valrinor.Temel;
using Valrinor.Web.Classes;

namespace Valrinor.Web.UserControls
{
    public class Header : BaseUserControlPage
    {
        protected Literal ltrlDuyuruAdeti;
        protected Literal ltrlDuyuruItems;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPostBack)
            {
                return;
            }
            StringBuilder html = new StringBuilder();
            int kullaniciId = BaseUtils.strToInt(Page.User.Identity.Name);
            // An id of 0 returns before any literal is set, so neither a counter nor a list is
            // rendered.
            if (kullaniciId == 0)
            {
                return;
            }
            List<DuyuruOzetLeri> duyurular = new ValrinorClientService().DuyurulariGetir(kullaniciId);
            if (duyurular.Count == 0)
            {
                // With no announcements the counter literal is never set, so only this message
                // shows.
                html.Append("<p style='text-align: center;'>Duyuru bulunamadı</p>");
            }
            else
            {
                ltrlDuyuruAdeti.Text = "<i class='tmn-counts'>" + duyurular.Count.ToString() + "</i>";
                foreach (DuyuruOzetLeri duyuru in duyurular)
                {
                    string ozet = duyuru.DuyuruOzeti;
                    // Cut to 200 characters before encoding, so the cut cannot split an entity
                    // such as &amp;. A 250-character summary keeps its first 200, and every item
                    // gets "..." appended, even short ones.
                    if (ozet.Length >= 200)
                    {
                        ozet = duyuru.DuyuruOzeti.Substring(0, 200);
                    }
                    string baslik = HttpUtility.HtmlEncode(duyuru.DuyuruBasligi);
                    ozet = HttpUtility.HtmlEncode(ozet);
                    // Every item links to the same announcement list page, resolved from the
                    // application root.
                    html.Append("<a class='lv-item' href='" + Page.ResolveUrl("~/Moduller/Duyuru/DuyuruIzlemeListesi.aspx") + "'>\r\n                                    <div class='media'>\r\n                                        <div class='media-body'>\r\n                                            <div class='lv-title'>" + baslik + "</div>\r\n                                            <small class='lv-small'>" + ozet + "...</small>\r\n                                        </div>\r\n                                    </div>\r\n                                </a>");
                }
            }
            ltrlDuyuruItems.Text = html.ToString();
        }

        protected void btnModuleGit_Click(object sender, EventArgs e)
        {
        }
    }
}
