/*
 * Three void hooks for data source, field list and item, so any outcome must travel through the
 * event args each one receives.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
public interface IDashboardCustomizationService {
        void CustomizeDataSourceOnDataRequest(CustomizeDataSourceEventArgs args);
        void CustomizeFieldList(CustomizeFieldListEventArgs fieldListEventArgs);
        void CustomizeDashboardItemOnDataRequest(CustomizeDashboardItemEventArgs args);
    }
}
