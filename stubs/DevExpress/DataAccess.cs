// Stand-in for DevExpress.DataAccess: only the types the DevExpress pieces name in their signatures.
namespace DevExpress.DataAccess.Sql {
    public interface IDBSchemaProviderEx { }
}
namespace DevExpress.DataAccess.Wizard.Services {
    public interface IConnectionStringsService { }
    public interface IDataDirectoryPatchingService { }
}
