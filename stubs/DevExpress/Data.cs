// Stand-in for DevExpress.Data: only the types the DevExpress pieces name in their signatures.
namespace DevExpress.Data {
    public interface IParameter { }
}
namespace DevExpress.Data.Utils {
    public interface IErrorHandler { }
    public interface IWaitFormActivator { }
}
