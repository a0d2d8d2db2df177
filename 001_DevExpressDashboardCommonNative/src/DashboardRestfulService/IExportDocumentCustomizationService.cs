/*
 * Three void export hooks, each given the dashboard id and its own event args: custom export,
 * document customization and a before-export step.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
public interface IExportDocumentCustomizationService {
        void OnCustomExport(string dashboardId,  CustomExportEventArgs args);
        void OnCustomizeExportDocument(string dashboardId, CustomizeExportDocumentEventArgs args);
        void OnBeforeExportDocument(string dashboardId, BeforeExportDocumentEventArgs args);
    }
}
