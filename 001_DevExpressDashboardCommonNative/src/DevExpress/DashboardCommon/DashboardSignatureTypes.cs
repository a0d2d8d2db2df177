/*
 * Placeholder types that let code naming these dashboard model and event types compile. The event
 * argument classes derive from EventArgs and add no members, so handlers receive no data through
 * them.
 */
using System;

namespace DevExpress.DashboardCommon {
    /// <summary>
    /// Dashboard model types named only in the DashboardRestfulService signatures; declared empty.
    /// </summary>
    public class DashboardItem { }
    public class DashboardTitle { }
    public class DashboardParameterCollection { }
    public class DashboardLayoutGroup { }
    public class DashboardPalette { }
    public interface IDashboardDataSource { }
    public class CustomPaletteEventArgs : EventArgs { }
    public class CustomizeDataSourceEventArgs : EventArgs { }
    public class CustomizeFieldListEventArgs : EventArgs { }
    public class CustomizeDashboardItemEventArgs : EventArgs { }
    public class CustomExportEventArgs : EventArgs { }
    public class CustomizeExportDocumentEventArgs : EventArgs { }
    public class BeforeExportDocumentEventArgs : EventArgs { }
}
