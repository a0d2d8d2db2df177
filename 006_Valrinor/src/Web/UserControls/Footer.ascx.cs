/*
 * Writes a one-item footer list, linking to the developer's site, into menuDiv on every load,
 * postbacks included.
 */
using System;
using System.Text;
using System.Web.UI.HtmlControls;

namespace Valrinor.Web.UserControls
{
    public class Footer : System.Web.UI.UserControl
    {
        protected HtmlGenericControl menuDiv;

        protected void Page_Load(object sender, EventArgs e)
        {
            FenberixHizmet();
        }

        private void FenberixHizmet()
        {
            StringBuilder html = new StringBuilder();
            html.Append("<ul class='f-menu'>");
            // ResolveUrl returns an absolute address unchanged, so the link points to exactly this
            // site.
            string adres = Page.ResolveUrl("http://www.vendor.example");
            html.Append("<li><a href ='" + adres + "'>Örnek Firma © Tarafından Geliştirilmiştir</a></li>");
            html.Append("</ul>");
            menuDiv.InnerHtml = html.ToString();
        }
    }
}
