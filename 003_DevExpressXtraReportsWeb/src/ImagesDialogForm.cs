/*
 * Extends the skinned image set with a close-button image that each instance creates in its
 * constructor, so markup and designers fill in an existing object.
 */
using DevExpress.Web;
using DevExpress.Web.Internal;
using System.ComponentModel;
using System.Web.UI;

namespace DevExpress.XtraReports.Web {
    public class ImagesDialogForm : ImagesBase {
        public ImagesDialogForm(ISkinOwner skinOwner) : base(skinOwner) {
            this.CloseButtonImage = new HeaderButtonImageProperties();
        }
        [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentPropertyAttribute(true), AutoFormatEnable]
        public HeaderButtonImageProperties CloseButtonImage { get; private set; }
    }
}
