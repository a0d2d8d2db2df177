/*
 * Receives an IDashboardCustomizationService from outside through a single setter method.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
    public interface IDashboardCustomizationProvider {
        void SetDashboardCustomizationService(IDashboardCustomizationService dataSourceCustomizationService);
    }
}
