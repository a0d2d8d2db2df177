/*
 * Returns a dashboard-wide ColorRepository; all collaborators are passed in on each call: data
 * models, sessions, item and repository factories, and palette.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
public interface IColoringServer {
        ColorRepository GetGlobalColoringRepository(string dashboardId, IDataSourceModelsProvider dataSourceModelsProvider, IDataSessionProvider dataSessionProvider, IDashboardItemFactory dashboardItemFactory, IColorRepositoryFactory colorRepositoryFactory, DashboardPalette palette);
    }
}
