/*
 * Builds an HttpContext with an in-process session by hand and makes it current, so
 * SessionParametreHelper can be tested without a web server. Before the Parametreler entry exists,
 * the count is -1, the list is empty and the given default is returned. Once a list is stored,
 * that same list object is returned, and for a repeated name the first entry wins.
 */
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.SessionState;
using Valrinor.Temel.Araclar;
using Valrinor.Temel.Entity.Models;
using Xunit;

namespace Valrinor.Tests.Native
{
    public class SessionParametreHelperTests
    {
        [Fact]
        public void OturumdakiParametrelerOkunur()
        {
            var context = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("oturum", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            // The helper reads HttpContext.Current, so it is set before the calls and cleared in
            // finally, which keeps later tests from seeing it.
            HttpContext.Current = context;
            try
            {
                Assert.Equal(-1, SessionParametreHelper.GetParamsCount());
                Assert.Empty(SessionParametreHelper.GetAll());
                Assert.Equal("yok", SessionParametreHelper.GetParamValue("ValrinorUrl", "yok"));

                var liste = new List<_Lannezo_Tml_tParametre>
                {
                    new _Lannezo_Tml_tParametre { NesneAdi = "ValrinorUrl", NesneDegeri = "http://localhost/valrinor" },
                    new _Lannezo_Tml_tParametre { NesneAdi = "ValrinorUrl", NesneDegeri = "ikinci" }
                };
                context.Session["Parametreler"] = liste;

                Assert.Same(liste, SessionParametreHelper.GetAll());
                Assert.Equal(2, SessionParametreHelper.GetParamsCount());
                Assert.Equal("http://localhost/valrinor", SessionParametreHelper.GetParamValue("ValrinorUrl"));
                // An unknown name with no default gives an empty string.
                Assert.Equal("", SessionParametreHelper.GetParamValue("Yok"));
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}
