/*
 * An obsolete export scale mode enumeration; the attribute directs callers to the same-named
 * enumeration in DevExpress.DashboardCommon.
 */
namespace DevExpress.DashboardWeb
{
    [System.Obsolete("The DashboardExportScaleMode enumeration is obsolete now. " +
    "Use the DashboardExportScaleMode enumeration from the DevExpress.DashboardCommon namespace instead. " +
    "To learn more, see the following KB article: https://support.example/Question/Details/T488764")]
    public enum DashboardExportScaleMode
    {
        /// <summary>
        /// Zero makes None the default for an unset field of this type.
        /// </summary>
        None = 0,
        UseScaleFactor = 1,
        AutoFitToPageWidth = 2,
        AutoFitWithinOnePage = 3
    }
}
