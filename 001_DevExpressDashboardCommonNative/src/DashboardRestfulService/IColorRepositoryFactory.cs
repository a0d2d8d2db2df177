/*
 * Builds a ColorRepository for a dashboard that is identified only by its id string.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
    public interface IColorRepositoryFactory {
        ColorRepository CreateColorRepository(string dashboardId);
    }
}
