/*
 * Exposes connection parameters, an object data source fill service and an extended schema
 * provider; IDataEventsProvider inherits it and both Acquire methods take it.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
    using DevExpress.DataAccess.Sql;

    public interface IFillDataSourceEventsProvider {
        IServiceDataConnectionParametersProvider DataConnectionParametersProvider { get; }
        IObjectDataSourceCustomFillService CustomObjectDataSourceFillService { get; }
        IDBSchemaProviderEx DbSchemaProviderEx { get; }
    }
}
