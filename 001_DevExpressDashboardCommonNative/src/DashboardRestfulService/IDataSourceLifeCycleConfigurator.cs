/*
 * Chooses a refresh timeout for each dashboard, data source and query, and receives the default
 * timeout as input.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
    using System;

    public interface IDataSourceLifeCycleConfigurator {
        TimeSpan GetRefreshTimeout(string dashboardId, string dataSourceId, string queryName, TimeSpan defaultRefreshTimeout);
    }
}
