/*
 * An obsolete treemap export size mode enumeration, superseded by the one in
 * DevExpress.DashboardCommon.
 */
namespace DevExpress.DashboardWeb
{
    [System.Obsolete("The TreemapExportSizeMode enumeration is obsolete now. " +
    "Use the TreemapExportSizeMode enumeration from the DevExpress.DashboardCommon namespace instead. " +
    "To learn more, see the following KB article: https://support.example/Question/Details/T488764")]
    public enum TreemapExportSizeMode
    {
        None = 0,
        /// <summary>
        /// Zoom is 2, matching Zoom in the map and range filter enumerations.
        /// </summary>
        Zoom = 2
    }
}
