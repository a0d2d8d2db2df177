/*
 * Combines the data source, item and color repository factories, and adds creating a title,
 * reading parameters and cloning a layout from given items.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
    using System.Collections.Generic;
using DevExpress.DashboardCommon.Native;
public interface IDashboardFactory : IDataSourceFactory, IDashboardItemFactory, IColorRepositoryFactory {
        DashboardTitle CreateTitle(string dashboardId);
        DashboardParameterCollection GetParameters();
        DashboardLayoutGroup CloneLayout(IEnumerable<DashboardItem> dashboardItems);
    }
}
