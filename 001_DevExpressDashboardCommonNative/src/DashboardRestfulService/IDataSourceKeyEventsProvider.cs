/*
 * Exposes a parameter customizer and a data session consumer; IDataEventsProvider inherits this
 * interface.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {

    public interface IDataSourceKeyEventsProvider {
        IServiceCustomParametersProvider CustomParametersProvider { get; }
        IDataSessionConsumer DataSessionConsumer { get; }
    }
}
