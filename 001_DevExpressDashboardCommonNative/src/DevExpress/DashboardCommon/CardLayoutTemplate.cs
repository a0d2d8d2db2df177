using System.Xml.Linq;

namespace DevExpress.DashboardCommon {
    /// <summary>
    /// Base of the preset card layouts. It keeps the card's width limits, which start at the
    /// template's defaults, and saves and loads them; a template adds its own elements.
    /// </summary>
    public abstract class CardLayoutTemplate {
        const string xmlMinWidth = "MinWidth";
        const string xmlMaxWidth = "MaxWidth";

        protected CardLayoutTemplate() {
            MinWidth = DefaultMinimumWidth;
            MaxWidth = DefaultMaximumWidth;
        }

        public int MinWidth { get; set; }
        /// <summary>
        /// Null means the width has no upper limit.
        /// </summary>
        public int? MaxWidth { get; set; }

        protected internal abstract CardLayoutTemplateType Type { get; }
        protected abstract string ClassName { get; }
        protected virtual int DefaultMinimumWidth { get { return 200; } }
        protected virtual int? DefaultMaximumWidth { get { return null; } }

        public abstract CardLayout GetLayout();
        protected internal abstract CardLayoutTemplate CreateInstance();

        /// <summary>
        /// MaxWidth is written only when it has a value; a missing attribute loads as no limit.
        /// </summary>
        protected internal virtual void SaveToXml(XElement element) {
            element.Add(new XAttribute(xmlMinWidth, MinWidth));
            if(MaxWidth.HasValue)
                element.Add(new XAttribute(xmlMaxWidth, MaxWidth.Value));
        }
        protected internal virtual void LoadFromXml(XElement element) {
            XAttribute minWidth = element.Attribute(xmlMinWidth);
            if(minWidth != null)
                MinWidth = (int)minWidth;
            MaxWidth = (int?)element.Attribute(xmlMaxWidth);
        }
    }
}
