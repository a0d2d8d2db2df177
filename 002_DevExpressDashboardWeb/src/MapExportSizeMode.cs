/*
 * An obsolete map export size mode enumeration; callers are pointed to the
 * DevExpress.DashboardCommon one.
 */
namespace DevExpress.DashboardWeb
{
    [System.Obsolete("The MapExportSizeMode enumeration is obsolete now. " +
    "Use the MapExportSizeMode enumeration from the DevExpress.DashboardCommon namespace instead. " +
    "To learn more, see the following KB article: https://support.example/Question/Details/T488764")]
    public enum MapExportSizeMode
    {
        None = 0,
        /// <summary>
        /// Zoom is fixed at 2, so no member here has the value 1.
        /// </summary>
        Zoom = 2
    }
}
