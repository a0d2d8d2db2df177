/*
 * Groups four read-only hooks: the palette provider and the item calculation, export document and
 * dashboard customization services declared in this namespace.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
public interface IDataServiceConfigurator {
        ICustomPaletteProvider CustomPaletteProvider { get; }
        ICustomizeItemDataCalculationService CustomizeItemDataCalculationService { get; }
        IExportDocumentCustomizationService ExportDocumentCustomizationService { get; }
        IDashboardCustomizationService DashboardCustomizationService { get;  }
    }
}
