/*
 * Test page that fills an ASPxGridView in server mode from the user table.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Web.UI.HtmlControls;
using DevExpress.Data.Linq;
using DevExpress.Web;
using Valrinor.Temel.Entity.Context;
using Valrinor.Temel.Entity.Models;

namespace Valrinor.Web
{
    public class devextest : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected ASPxGridView gv1;
        protected EntityServerModeDataSource EntityServerModeDataSource1;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each selecting call gives the data source a query that projects only Id, KullaniciAdi
        /// and TamAdi, so the grid pages and sorts those columns in the database. It also clears
        /// the grid's focused row.
        /// </summary>
        protected void EntityServerModeDataSource1_Selecting(object sender, LinqServerModeDataSourceSelectEventArgs e)
        {
            DbSet<_Lannezo_Tml_tKullanici> kullanicilar = new EFContext().tKullanici;
            IQueryable sorgu = kullanicilar.Select(s => new { s.Id, s.KullaniciAdi, s.TamAdi });
            e.QueryableSource = sorgu;
            gv1.FocusedRowIndex = -1;
        }
    }
}
