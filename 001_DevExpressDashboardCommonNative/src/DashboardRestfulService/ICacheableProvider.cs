/*
 * Exposes the same two getters that IFillDataSourceEventsProvider declares, without its schema
 * provider.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
    public interface ICacheableProvider {
        IServiceDataConnectionParametersProvider DataConnectionParametersProvider { get; }
        IObjectDataSourceCustomFillService CustomObjectDataSourceFillService { get; }
    }
}
