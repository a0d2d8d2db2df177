// Stand-in for the report settings and start-up calls the site makes; each keeps what it is given, the report designer itself is not rebuilt.
using System.Collections.Generic;
using System.Web.SessionState;

namespace DevExpress.XtraReports.UI
{
    public enum DataBindingMode
    {
        Expressions,
        Bindings
    }
}

namespace DevExpress.XtraReports.Configuration
{
    public class UserDesignerOptions
    {
        public DevExpress.XtraReports.UI.DataBindingMode DataBindingMode { get; set; }
    }

    public class Settings
    {
        public static Settings Default { get; } = new Settings();

        public UserDesignerOptions UserDesignerOptions { get; } = new UserDesignerOptions();
    }
}

namespace DevExpress.XtraReports.Web.WebDocumentViewer.Native
{
    public static class WebDocumentViewerBootstrapper
    {
        public static SessionStateBehavior SessionState { get; set; }
    }
}

namespace DevExpress.XtraReports.Web.QueryBuilder.Native
{
    public static class QueryBuilderBootstrapper
    {
        public static SessionStateBehavior SessionState { get; set; }
    }
}

namespace DevExpress.XtraReports.Web.ReportDesigner.Native
{
    public static class ReportDesignerBootstrapper
    {
        public static SessionStateBehavior SessionState { get; set; }
    }
}

namespace DevExpress.XtraReports.Web.ReportDesigner
{
    public static class DefaultReportDesignerContainer
    {
        /// <summary>True once the site asked the data source wizard to list the config file's connection strings.</summary>
        public static bool ConfigFileConnectionStringsProviderRegistered { get; private set; }

        public static void RegisterDataSourceWizardConfigFileConnectionStringsProvider()
        {
            ConfigFileConnectionStringsProviderRegistered = true;
        }
    }
}

namespace DevExpress.XtraReports.Web
{
    public static class ASPxReportDesigner
    {
        public static bool Initialized { get; private set; }

        public static void StaticInitialize()
        {
            Initialized = true;
        }
    }
}

namespace DevExpress.XtraReports.Web.Extensions
{
    /// <summary>Where report layouts are kept: a subclass stores and reads them by url; one instance is registered for the application.</summary>
    public abstract class ReportStorageWebExtension
    {
        public static ReportStorageWebExtension Instance { get; private set; }

        public static void RegisterExtensionGlobal(ReportStorageWebExtension extension)
        {
            Instance = extension;
        }

        public abstract bool IsValidUrl(string url);

        public abstract bool CanSetData(string url);

        public abstract byte[] GetData(string url);

        public abstract Dictionary<string, string> GetUrls();

        public abstract void SetData(byte[] layout, string url);

        public abstract string SetNewData(byte[] layout, string defaultUrl);
    }
}
