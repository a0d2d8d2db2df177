/*
 * Taken by IDashboardDataServer.ReloadDataSource; inherits the fill and key event providers and
 * adds getters for lifetime, connection-string and data-directory patching, Excel and extract
 * customization, errors and a wait form.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
    using DevExpress.Data.Utils;
    using DevExpress.DataAccess.Wizard.Services;

    public interface IDataEventsProvider : IFillDataSourceEventsProvider, IDataSourceKeyEventsProvider {
        IDataSourceLifeCycleConfigurator LifeCycleConfigurator { get; }
        IConnectionStringsService AppConfigPatcherService { get; }
        IDataDirectoryPatchingService DataDirectoryPatchingService { get; }
        IDashboardExcelCustomizationService ExcelCustomizationService { get; }
        IDashboardExtractCustomizationService ExtractCustomizationService { get; }
        IErrorHandler ErrorHandler { get; }
        IWaitFormActivator WaitFormActivator { get; }
    }
}
