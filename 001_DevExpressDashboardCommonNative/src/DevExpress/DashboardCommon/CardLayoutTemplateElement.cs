/*
 * Saves and loads layout template slots as XML. SaveToXml and LoadFromXml create or find the named
 * child element, then hand it to the virtual SaveContent and LoadContent. Subclasses extend these
 * by calling base first, so the Visible attribute is always written before their own attributes.
 * On load, a missing attribute, or a missing child element, leaves the property's current value in
 * place.
 */
using System;
using System.Xml.Linq;

namespace DevExpress.DashboardCommon {
    /// <summary>
    /// One slot of a layout template. It is saved as a child element, under the name the template
    /// gives, of the template's own element.
    /// </summary>
    public class CardLayoutTemplateElement {
        const string xmlVisible = "Visible";

        /// <summary>
        /// Defaults to true, so a loaded slot stays visible unless its XML says otherwise.
        /// </summary>
        public bool Visible { get; set; } = true;
        public CardLayoutTemplate Context { get; set; }

        internal void SaveToXml(XElement element, string elementName) {
            XElement child = new XElement(elementName);
            SaveContent(child);
            element.Add(child);
        }
        internal void LoadFromXml(XElement element, string elementName) {
            XElement child = element.Element(elementName);
            // An absent child is skipped without error and every default is kept.
            if(child != null)
                LoadContent(child);
        }
        protected virtual void SaveContent(XElement element) {
            element.Add(new XAttribute(xmlVisible, Visible));
        }
        protected virtual void LoadContent(XElement element) {
            // The explicit bool conversion accepts true, false, 1 or 0 and throws FormatException
            // on other text.
            XAttribute visible = element.Attribute(xmlVisible);
            if(visible != null)
                Visible = (bool)visible;
        }
    }

    /// <summary>
    /// A slot that shows a value: which one (ValueType) and of which dimension (DimensionIndex).
    /// </summary>
    public class CardLayoutTemplateDataElement : CardLayoutTemplateElement {
        const string xmlValueType = "ValueType";
        const string xmlDimensionIndex = "DimensionIndex";

        public CardRowDataElementType ValueType { get; set; }
        public int DimensionIndex { get; set; }

        protected override void SaveContent(XElement element) {
            base.SaveContent(element);
            element.Add(new XAttribute(xmlValueType, ValueType));
            element.Add(new XAttribute(xmlDimensionIndex, DimensionIndex));
        }
        protected override void LoadContent(XElement element) {
            base.LoadContent(element);
            // Saving writes the enum name, for example PercentVariation, so a round trip parses
            // back; Enum.Parse is case-sensitive and throws on an unknown name.
            XAttribute valueType = element.Attribute(xmlValueType);
            if(valueType != null)
                ValueType = (CardRowDataElementType)Enum.Parse(typeof(CardRowDataElementType), valueType.Value);
            XAttribute dimensionIndex = element.Attribute(xmlDimensionIndex);
            if(dimensionIndex != null)
                DimensionIndex = (int)dimensionIndex;
        }
    }
}
