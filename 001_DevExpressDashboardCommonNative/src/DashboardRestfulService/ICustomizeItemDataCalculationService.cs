/*
 * Answers yes/no questions for items; the column check receives the requested columns plus an
 * incoming validity flag and returns a bool.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
public interface ICustomizeItemDataCalculationService {
        bool GetCalculateAllTotals(string dashboardId, string itemId);
        bool ValidateUnderlyingDataColumns(string dashboardId, string itemId, string[] requested, bool valid);
        bool AllowUnlistedColumnsInItemData();
    }
}
