/*
 * Configures DevExpress reporting once, when the application starts. Callback errors from web
 * controls are routed to Application_Error, and the end-user designer uses the Bindings data
 * binding mode. The document viewer, query builder and report designer run with default session
 * state. It also lets the designer's data source wizard offer connection strings from the
 * configuration file, then initializes the designer.
 */
using System;
using System.Web;
using System.Web.SessionState;
using DevExpress.Web;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Web;
using DevExpress.XtraReports.Web.QueryBuilder.Native;
using DevExpress.XtraReports.Web.ReportDesigner;
using DevExpress.XtraReports.Web.ReportDesigner.Native;
using DevExpress.XtraReports.Web.WebDocumentViewer.Native;

namespace Valrinor.Web
{
    public class Global : HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            // Subscribed at startup so that callback errors raised by any DevExpress web control
            // reach this application's error handler.
            ASPxWebControl.CallbackError += new EventHandler(Application_Error);
            DevExpress.XtraReports.Configuration.Settings.Default.UserDesignerOptions.DataBindingMode = DataBindingMode.Bindings;
            WebDocumentViewerBootstrapper.SessionState = SessionStateBehavior.Default;
            QueryBuilderBootstrapper.SessionState = SessionStateBehavior.Default;
            ReportDesignerBootstrapper.SessionState = SessionStateBehavior.Default;
            DefaultReportDesignerContainer.RegisterDataSourceWizardConfigFileConnectionStringsProvider();
            ASPxReportDesigner.StaticInitialize();
        }

        protected void Session_Start(object sender, EventArgs e)
        {
        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {
        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {
        }

        protected void Application_Error(object sender, EventArgs e)
        {
        }

        protected void Session_End(object sender, EventArgs e)
        {
        }

        protected void Application_End(object sender, EventArgs e)
        {
        }
    }
}
