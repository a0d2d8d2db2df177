/*
 * Extends IDataServer with dashboard operations: getting a factory, refreshing or reloading a
 * named data source, and applying an untyped column list to an item.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
    using System;
    using System.Collections.Generic;
public interface IDashboardDataServer : IDataServer, IDisposable {
        IDashboardFactory GetDashboardFactory();
        void RefreshDataSource(string dataSourceName, Dictionary<string, List<string>> schema);
        void ReloadDataSource(string dataSourceName, string[] queries, List<DevExpress.Data.IParameter> parameters, IDataEventsProvider  dataEventsProvider);
        void ApplyExternalSchema(string itemName, System.Collections.IList untypedColumnNames);
    }
}
