namespace Valrinor.Web.Moduller.RaporIzleme
{
    public partial class RaporIzlemeListesi
    {
        protected global::System.Web.UI.WebControls.Literal ltrlRaporYolu;

        protected global::System.Web.UI.WebControls.HiddenField hdnToList;

        protected global::System.Web.UI.WebControls.HiddenField hdnSelectedTableName;

        protected global::System.Web.UI.WebControls.HiddenField hdnMasterRaporId;

        protected global::System.Web.UI.WebControls.HiddenField hdnFiltreZorunluMu;

        protected global::System.Web.UI.WebControls.HiddenField hdnFiltreGirildiMi;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl cardRaporArama;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl cardRaporGorselleri;

        protected global::System.Web.UI.WebControls.Literal ltrlGeri;

        protected global::System.Web.UI.WebControls.Repeater rptDokumanlar;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl FilterDiv;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divMevcutRaporBilgisi;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divRaporGruplari;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divRaporlar;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl RaporGrupButonlariDiv;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divRaporIzleme;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ToListDiv;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl cardRaporBilgi;

        protected global::System.Web.UI.WebControls.Literal ltrlRaporBilgi;
    }
}
