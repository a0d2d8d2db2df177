/*
 * Builds one item's pane content from dashboard XML, its ids and a state model.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
    using System.Xml.Linq;
    public interface IDataService {
        DashboardPaneContentEx GetItemData(XDocument dashboard, string dashboardId, string itemId, StateModel stateModel);
    }
}
