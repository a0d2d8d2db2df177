/*
 * Marks the keys matching a predicate for reload and returns them with a long marker;
 * AcquireDataSource takes a key and a long time marker.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
    using System;

    public interface IDataServer : IDisposable {
        Tuple<DataSourceKey[], long> MarkDataSourcesForReload(Func<DataSourceKey, bool> predicate);
        AcquireDataSourceResult AcquireDataSource(DataSourceKey key, long timeMarker, IFillDataSourceEventsProvider eventProvider, IDataSourceLifeCycleConfigurator lifeCycleConfigurator);
    }
}
