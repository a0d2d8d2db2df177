namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
    /// <summary>
    /// Types named only in the signatures of these interfaces; nothing calls a member, so they are
    /// declared empty.
    /// </summary>
    public class ColorRepository { }
    public class DataSourceKey { }
    public class AcquireDataSourceResult { }
    public class DashboardPaneContentEx { }
    public class StateModel { }
    public interface IHolder<T> { }
    public interface IDataSourceModelsProvider { }
    public interface IDataSessionProvider { }
    public interface IServiceDataConnectionParametersProvider { }
    public interface IObjectDataSourceCustomFillService { }
    public interface ICalculatedFieldsExpressionsProvider { }
    public interface IDashboardExcelCustomizationService { }
    public interface IDashboardExtractCustomizationService { }
}
