// Stand-in for the DevExpress web controls the site uses: the callback error event, the grid and the server-mode data source.
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Data.Linq;

namespace DevExpress.Web
{
    public class ASPxWebControl : WebControl
    {
        /// <summary>Raised for errors in control callbacks; the site sends them to Application_Error.</summary>
        public static event EventHandler CallbackError;

        /// <summary>Lets a control report a callback error to whoever listens.</summary>
        public static void RaiseCallbackError(object sender, EventArgs e)
        {
            EventHandler handler = CallbackError;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
    }

    /// <summary>Plain table grid: asks its data source for the rows and renders one table row per item.</summary>
    public class ASPxGridView : DataBoundControl
    {
        public int FocusedRowIndex { get; set; }

        private IEnumerable satirlar;

        protected override void PerformDataBinding(IEnumerable data)
        {
            satirlar = data;
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Table; }
        }

        /// <summary>
        /// Every bound row is rendered with no paging, sorting or declared columns, unlike the
        /// DevExpress grid. The header cells come from the first row's properties.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (satirlar == null)
            {
                return;
            }
            PropertyDescriptorCollection kolonlar = null;
            int sira = 0;
            foreach (object satir in satirlar)
            {
                if (kolonlar == null)
                {
                    kolonlar = TypeDescriptor.GetProperties(satir);
                    writer.Write("<tr>");
                    foreach (PropertyDescriptor kolon in kolonlar)
                    {
                        writer.Write("<th>" + HttpUtility.HtmlEncode(kolon.Name) + "</th>");
                    }
                    writer.Write("</tr>");
                }
                writer.Write(sira == FocusedRowIndex ? "<tr class='dxgvFocusedRow'>" : "<tr>");
                foreach (PropertyDescriptor kolon in kolonlar)
                {
                    writer.Write("<td>" + HttpUtility.HtmlEncode(Convert.ToString(kolon.GetValue(satir))) + "</td>");
                }
                writer.Write("</tr>");
                sira++;
            }
        }
    }

    /// <summary>Data source whose Selecting handler hands over the query; the rows are read from it when a control binds.</summary>
    public class EntityServerModeDataSource : DataSourceControl
    {
        public event EventHandler<LinqServerModeDataSourceSelectEventArgs> Selecting;

        protected override DataSourceView GetView(string viewName)
        {
            return new SorguGorunumu(this, viewName);
        }

        protected override ICollection GetViewNames()
        {
            return new[] { "DefaultView" };
        }

        internal IEnumerable Sec()
        {
            LinqServerModeDataSourceSelectEventArgs e = new LinqServerModeDataSourceSelectEventArgs();
            EventHandler<LinqServerModeDataSourceSelectEventArgs> handler = Selecting;
            if (handler != null)
            {
                handler(this, e);
            }
            // Every row of the query is read into memory here at once, unlike the DevExpress
            // server-mode source, which queries only the rows the bound control needs.
            ArrayList satirlar = new ArrayList();
            if (e.QueryableSource != null)
            {
                foreach (object satir in e.QueryableSource)
                {
                    satirlar.Add(satir);
                }
            }
            return satirlar;
        }

        private class SorguGorunumu : DataSourceView
        {
            private readonly EntityServerModeDataSource kaynak;

            public SorguGorunumu(EntityServerModeDataSource kaynak, string ad) : base(kaynak, ad)
            {
                this.kaynak = kaynak;
            }

            protected override IEnumerable ExecuteSelect(DataSourceSelectArguments arguments)
            {
                return kaynak.Sec();
            }
        }
    }
}

namespace DevExpress.Data.Linq
{
    public class LinqServerModeDataSourceSelectEventArgs : EventArgs
    {
        public IQueryable QueryableSource { get; set; }
    }
}
