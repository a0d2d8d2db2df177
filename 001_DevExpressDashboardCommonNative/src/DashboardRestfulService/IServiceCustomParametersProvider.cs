/*
 * Takes a dashboard id and its parameter list and returns a parameter list.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
using System.Collections.Generic;
public interface IServiceCustomParametersProvider {
        List<DevExpress.Data.IParameter> CustomizeParameters(string dashboardId, List<DevExpress.Data.IParameter> parameters);
    }
}
