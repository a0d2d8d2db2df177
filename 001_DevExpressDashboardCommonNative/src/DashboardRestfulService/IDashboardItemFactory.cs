/*
 * Creates one item by dashboard and item id, or every item of a dashboard, and lists the column
 * names of a data source query under the given parameters.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
    using System.Collections.Generic;
using DevExpress.DashboardCommon.Native;
public interface IDashboardItemFactory {
        DashboardItem CreateDashboardItem(string dashboardId, string dashboardItemId);
        IEnumerable<DashboardItem> CreateDashboardItems(string dashboardId);
        IEnumerable<string> CollectColumns(string dashboardId, string dataSourceId, string queryName, IEnumerable<DevExpress.Data.IParameter> parameters);
    }
}
