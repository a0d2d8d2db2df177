/*
 * Two ways to deliver underlying data: as a DataSet, or as a list with a schema.
 */
namespace DevExpress.DashboardCommon.Native {
    using System.Data;
    using DevExpress.Data;
public enum UnderlyingDataFormat {
        DataSet,
        ListAndSchema
    }
}
