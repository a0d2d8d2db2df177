/*
 * An internal contract for raising dashboard loading, adding, saving and ID-request events, each
 * taking its own argument object.
 */
namespace DevExpress.DashboardWeb.Native {
    internal interface IEventStorageProvider {
        void RaiseDashboardLoading(DashboardLoadingWebEventArgs args);
        void RaiseDashboardAdding(DashboardAddingWebEventArgs args);
        void RaiseDashboardSaving(DashboardSavingWebEventArgs args);
        void RaiseRequestDashboardIDs(RequestDashboardIDsWebEventArgs args);
    }
}
