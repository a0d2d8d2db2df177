/*
 * Any result comes back through the passed event args, as the method returns void.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
public interface ICustomPaletteProvider {
        void RequestCustomPalette(string dashboardId, CustomPaletteEventArgs eventArgs);
    }
}
