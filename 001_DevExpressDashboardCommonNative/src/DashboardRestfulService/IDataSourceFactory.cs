/*
 * Returns a data source's XML and a calculated-fields provider, each looked up by dashboard and
 * data source id.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
    using System.Xml.Linq;

    public interface IDataSourceFactory {
        XElement GetDataSourceXml(string dashboardId, string dataSourceId);
        ICalculatedFieldsExpressionsProvider CreateCalculatedFieldsProvider(string dashboardId, string dataSourceId);
    }
}
