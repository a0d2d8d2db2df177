/*
 * Describes a compact card with three centered text rows and an optional sparkline, and turns that
 * description into a CardLayout. Five element objects hold the settings, and the constructor makes
 * this template the Context of each one. GetLayout reads their Visible, ValueType and
 * DimensionIndex and maps each visible element to a row element with a fixed alignment, font size
 * and color. SaveToXml and LoadFromXml first hand the XML element to the base class, and then let
 * each element write or read itself under its own key.
 */
using System.Xml.Linq;
using DevExpress.DashboardCommon.Native;

namespace DevExpress.DashboardCommon {
    public class CardLightweightLayoutTemplate : CardLayoutTemplate {
        #region const
        /// <summary>
        /// These are the child keys for the elements. SaveToXml and LoadFromXml both use the same
        /// constants, so renaming one changes the stored key in both directions, and data saved
        /// under the old key is no longer passed to that element.
        /// </summary>
        private const string xmlMainValue = "MainValue";
        private const string xmlSubValue = "SubValue";
        private const string xmlBottomValue = "BottomValue";
        private const string xmlDeltaIndicator = "DeltaIndicator";
        private const string xmlSparkline = "Sparkline";
        private const string Name = "CardLightweightLayoutTemplate";
        /// <summary>
        /// DefaultMinimumWidth and DefaultMaximumWidth report these bounds, so this template
        /// defaults to a width range of 100 to 150.
        /// </summary>
        const int DefaultMinWidth = 100;
        const int DefaultMaxWidth = 150;
        #endregion
        #region Properties
        /// <summary>
        /// Content visibility makes the designer serialize the element's own properties rather than
        /// assign a new object. That fits here because the getter returns a field that is created
        /// with the template and is not reassigned in this class.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter, DevExpress.Dashboard.v19.2.Win.Design, Version=19.2.14.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
        [System.ComponentModel.Description("Provides access to the main value displayed within a card.")]
        public CardLayoutTemplateDataElement MainValue { get { return mainValue; } }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter, DevExpress.Dashboard.v19.2.Win.Design, Version=19.2.14.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
        [System.ComponentModel.Description("Provides access to a sub-value displayed within a card.")]
        public CardLayoutTemplateDataElement SubValue { get { return subValue; } }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter, DevExpress.Dashboard.v19.2.Win.Design, Version=19.2.14.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
        [System.ComponentModel.Description("Provides access to a value displayed at the bottom of the card.")]
        public CardLayoutTemplateDataElement BottomValue { get { return bottomValue; } }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter, DevExpress.Dashboard.v19.2.Win.Design, Version=19.2.14.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
        [System.ComponentModel.Description("Provides access to the delta indicator displayed within the card.")]
        public CardLayoutTemplateElement DeltaIndicator { get { return deltaIndicator; } }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter, DevExpress.Dashboard.v19.2.Win.Design, Version=19.2.14.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
        [System.ComponentModel.Description("Provides access to the sparkline displayed within the card.")]
        public CardLayoutTemplateElement Sparkline { get { return sparkline; } }

        /// <summary>
        /// Identifies this template kind as Lightweight, while the stretched template returns
        /// Stretched.
        /// </summary>
        protected internal override CardLayoutTemplateType Type { get { return CardLayoutTemplateType.Lightweight; } }
        protected override int DefaultMinimumWidth { get { return DefaultMinWidth; } }
        protected override int? DefaultMaximumWidth { get { return DefaultMaxWidth; } }
        protected override string ClassName { get { return Name; } }
        #endregion       
        /// <summary>
        /// By default the main slot shows the actual value, the sub slot the title and the bottom
        /// slot the subtitle. The delta indicator and the sparkline are explicitly hidden, so
        /// GetLayout adds neither until their Visible is set to true.
        /// </summary>
        CardLayoutTemplateDataElement mainValue = new CardLayoutTemplateDataElement() { ValueType = CardRowDataElementType.ActualValue };
        CardLayoutTemplateDataElement subValue = new CardLayoutTemplateDataElement() { ValueType = CardRowDataElementType.Title };
        CardLayoutTemplateDataElement bottomValue = new CardLayoutTemplateDataElement() { ValueType = CardRowDataElementType.Subtitle };
        CardLayoutTemplateElement deltaIndicator = new CardLayoutTemplateElement() { Visible = false };
        CardLayoutTemplateElement sparkline = new CardLayoutTemplateElement() { Visible = false };

        /// <summary>
        /// Context is assigned to every element: the main, sub and bottom values, the indicator and the trend line.
        /// </summary>
        public CardLightweightLayoutTemplate()
            : base() {
            mainValue.Context = this;
            subValue.Context = this;
            bottomValue.Context = this;
            deltaIndicator.Context = this;
            sparkline.Context = this;
        }

        /// <summary>
        /// Builds a new CardLayout on every call, so edits to the elements appear the next time it
        /// is called. The main, sub and bottom rows are always added, even when their element is
        /// hidden, which leaves an empty row in that place. Only the sparkline row is left out
        /// entirely. Example: with all three data elements visible and the other two left at their
        /// defaults, the rows are main (actual value, size 16), sub (title, 9), bottom (subtitle,
        /// 9), and there is no fourth row.
        /// </summary>
        public override CardLayout GetLayout() {
            CardLayout layout = new CardLayout();

            CardRow mainRow = new CardRow() { VerticalAlignment = CardVerticalAlignment.Center };
            if(mainValue.Visible) { 
                // Any value type that IsDeltaVariation flags is drawn in the Negative color,
                // whatever slot it sits in. Other types use TextDark here and TextLight in the two
                // smaller rows.
                CardRowDataElement mainElement = new CardRowDataElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Center,
                    DimensionIndex = mainValue.DimensionIndex,
                    ValueType = mainValue.ValueType,
                    FontSize = 16,
                    PredefinedForeColor = mainValue.ValueType.IsDeltaVariation() ? CardPredefinedColor.Negative : CardPredefinedColor.TextDark
                };
                mainRow.Elements.Add(mainElement);
            }
            // The indicator is added after the main value in the same centered row, and it takes
            // no value type or dimension from any element.
            if(deltaIndicator.Visible) {
                CardRowIndicatorElement indicatorElement = new CardRowIndicatorElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Center
                };
                mainRow.Elements.Add(indicatorElement);
            }
            // Only the sub row sets Indent to 0; the other rows keep CardRow's default indent.
            CardRow subRow = new CardRow() { VerticalAlignment = CardVerticalAlignment.Center, Indent = 0 };
            if(subValue.Visible) { 
                CardRowDataElement subElement = new CardRowDataElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Center,
                    ValueType = subValue.ValueType,
                    DimensionIndex = subValue.DimensionIndex,
                    FontSize = 9,
                    PredefinedForeColor = subValue.ValueType.IsDeltaVariation() ? CardPredefinedColor.Negative : CardPredefinedColor.TextLight
                };
                subRow.Elements.Add(subElement);
            }
            CardRow bottomRow = new CardRow() { VerticalAlignment = CardVerticalAlignment.Center };
            if(bottomValue.Visible) { 
                CardRowDataElement bottomElement = new CardRowDataElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Center,
                    DimensionIndex = bottomValue.DimensionIndex,
                    ValueType = bottomValue.ValueType,
                    FontSize = 9,
                    PredefinedForeColor = bottomValue.ValueType.IsDeltaVariation() ? CardPredefinedColor.Negative : CardPredefinedColor.TextLight
                };
                bottomRow.Elements.Add(bottomElement);
            }
            // The three rows are added as one sequence, so on the card they always appear in the
            // order main, sub, bottom.
            layout.Rows.AddRange(new CardRowBase[] { mainRow, subRow, bottomRow });
            // When the sparkline is visible, its row is appended after the three text rows, so it
            // always comes last.
            if(sparkline.Visible) { 
                CardSparklineRow sparklineRow = new CardSparklineRow() { VerticalAlignment = CardVerticalAlignment.Center };
                layout.Rows.Add(sparklineRow);
            }
            return layout;
        }

        /// <summary>
        /// Returns a new template with default elements, not a copy of this template's current
        /// settings.
        /// </summary>
        protected internal override CardLayoutTemplate CreateInstance() {
            return new CardLightweightLayoutTemplate();
        }
        /// <summary>
        /// The base settings are written first, and then each element adds its data to the same XML
        /// element under its own key.
        /// </summary>
        protected internal override void SaveToXml(XElement element) {
            base.SaveToXml(element);
            mainValue.SaveToXml(element, xmlMainValue);
            subValue.SaveToXml(element, xmlSubValue);
            bottomValue.SaveToXml(element, xmlBottomValue);
            deltaIndicator.SaveToXml(element, xmlDeltaIndicator);
            sparkline.SaveToXml(element, xmlSparkline);
        }
        /// <summary>
        /// Uses the same order and the same keys as SaveToXml, so any new element has to be added
        /// to both methods.
        /// </summary>
        protected internal override void LoadFromXml(XElement element) {
            base.LoadFromXml(element);
            mainValue.LoadFromXml(element, xmlMainValue);
            subValue.LoadFromXml(element, xmlSubValue);
            bottomValue.LoadFromXml(element, xmlBottomValue);
            deltaIndicator.LoadFromXml(element, xmlDeltaIndicator);
            sparkline.LoadFromXml(element, xmlSparkline);
        }
    }
}
