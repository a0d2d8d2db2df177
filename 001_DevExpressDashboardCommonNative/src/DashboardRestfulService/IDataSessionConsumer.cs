/*
 * Supplies a data session id string on request, through a single method.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService  { 
    public interface IDataSessionConsumer {
        string GetDataSessionId();
    }
}
