/*
 * An obsolete range filter export size mode enumeration; use the DevExpress.DashboardCommon one
 * instead.
 */
namespace DevExpress.DashboardWeb
{
    [System.Obsolete("The RangeFilterExportSizeMode enumeration is obsolete now. " +
    "Use the RangeFilterExportSizeMode enumeration from the DevExpress.DashboardCommon namespace instead. " +
    "To learn more, see the following KB article: https://support.example/Question/Details/T488764")]
    public enum RangeFilterExportSizeMode
    {
        None = 0,
        Stretch = 1,
        /// <summary>
        /// Values here run 0 to 2 without a gap, while map and treemap modes define only 0 and 2.
        /// </summary>
        Zoom = 2
    }
}
