// Namespaces of this library that ReportDesignerClientSideEvents imports; none of their types is used here.
namespace DevExpress.XtraReports.Web.ClientControls { }
namespace DevExpress.XtraReports.Web.Extensions.Helpers { }
namespace DevExpress.XtraReports.Web.QueryBuilder.Native.Client { }
namespace DevExpress.XtraReports.Web.QueryBuilder.Native.Services { }
namespace DevExpress.XtraReports.Web.ReportDesigner { }
namespace DevExpress.XtraReports.Web.ReportDesigner.Native { }
