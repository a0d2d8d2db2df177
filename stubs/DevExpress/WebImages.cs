// Stand-in for DevExpress.Web image settings: the base, its skin owner and header button images.
namespace DevExpress.Web {
    public interface ISkinOwner { }

    public class ImagesBase {
        public ImagesBase(ISkinOwner skinOwner) {
            SkinOwner = skinOwner;
        }
        protected ISkinOwner SkinOwner { get; private set; }
    }

    public class HeaderButtonImageProperties {
        public string Url { get; set; }
    }
}
namespace DevExpress.Web.Internal {
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class AutoFormatEnableAttribute : System.Attribute { }
}
namespace DevExpress.Web.Design {
    /// <summary>Named by type-name string in Editor attributes; no design-time behaviour here.</summary>
    public class CommonDesignerEditor : System.Drawing.Design.UITypeEditor { }
}
