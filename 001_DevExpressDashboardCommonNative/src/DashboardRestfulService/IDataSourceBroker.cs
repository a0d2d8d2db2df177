/*
 * Returns an IHolder that wraps a data source for the given fill events, and is itself disposable.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
    using System;
public interface IDataSourceBroker : IDisposable {
        IHolder<IDashboardDataSource> Acquire(IFillDataSourceEventsProvider fillEvents);
    }
}
