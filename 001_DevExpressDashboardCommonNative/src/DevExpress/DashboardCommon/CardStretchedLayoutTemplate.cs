/*
 * Describes a full-size card with five stacked rows (top, main, sub and two bottom rows) plus an
 * optional sparkline, and turns that description into a CardLayout. Seven element objects hold the
 * settings, and the constructor makes this template the Context of each one. GetLayout maps each
 * visible data element to a row element with its own alignment, font size and color. It places the
 * delta indicator at the right end of the top row and appends a bottom-aligned sparkline row when
 * that element is visible. SaveToXml and LoadFromXml first hand the XML element to the base class
 * and then to each element under a fixed key.
 */
using System.Xml.Linq;
using DevExpress.DashboardCommon.Native;

namespace DevExpress.DashboardCommon {
    public class CardStretchedLayoutTemplate : CardLayoutTemplate {
        #region const
        /// <summary>
        /// These are the child keys that SaveToXml and LoadFromXml share. Changing one changes
        /// where that element's data is stored and where it is looked for.
        /// </summary>
        private const string xmlTopValue = "TopValue";
        private const string xmlMainValue = "MainValue";
        private const string xmlSubValue = "SubValue";
        private const string xmlBottomValue1 = "BottomValue1";
        private const string xmlBottomValue2 = "BottomValue2";
        private const string xmlDeltaIndicator = "DeltaIndicator";
        private const string xmlSparkline = "Sparkline";
        private const string Name = "CardStretchedLayoutTemplate";
        #endregion

        #region Properties
        /// <summary>
        /// Content visibility makes the designer serialize the element's properties instead of
        /// replacing the object; the getter returns a field that is never reassigned in this class.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter, DevExpress.Dashboard.v19.2.Win.Design, Version=19.2.14.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
        [System.ComponentModel.Description("Provides access to the value displayed at the top of the card.")]
        public CardLayoutTemplateDataElement TopValue { get { return topValue; } }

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
        [System.ComponentModel.Description("Provides access to the first value displayed at the bottom of the card.")]
        public CardLayoutTemplateDataElement BottomValue1 { get { return bottomValue1; } }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter, DevExpress.Dashboard.v19.2.Win.Design, Version=19.2.14.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
        [System.ComponentModel.Description("Provides access to the second value displayed at the bottom of the card.")]
        public CardLayoutTemplateDataElement BottomValue2 { get { return bottomValue2; } }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter, DevExpress.Dashboard.v19.2.Win.Design, Version=19.2.14.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
        [System.ComponentModel.Description("Provides access to the delta indicator displayed within the card.")]
        public CardLayoutTemplateElement DeltaIndicator { get { return deltaIndicator; } }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        [System.ComponentModel.TypeConverter("DevExpress.DashboardWin.Design.DisplayNameObjectConverter, DevExpress.Dashboard.v19.2.Win.Design, Version=19.2.14.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a")]
        [System.ComponentModel.Description("Provides access to the sparkline displayed within the card.")]
        public CardLayoutTemplateElement Sparkline { get { return sparkline; } }

        /// <summary>
        /// Unlike the lightweight template, this class overrides neither DefaultMinimumWidth nor
        /// DefaultMaximumWidth, so the width defaults come from the base class.
        /// </summary>
        protected internal override CardLayoutTemplateType Type { get { return CardLayoutTemplateType.Stretched; } }
        #endregion
        protected override string ClassName { get { return Name; } }
        /// <summary>
        /// The default value types run from the actual value at the top, through the title and
        /// subtitle in the middle, to the percent and absolute variations in the two bottom rows.
        /// </summary>
        CardLayoutTemplateDataElement topValue = new CardLayoutTemplateDataElement() { ValueType = CardRowDataElementType.ActualValue };
        CardLayoutTemplateDataElement mainValue = new CardLayoutTemplateDataElement() { ValueType = CardRowDataElementType.Title };
        CardLayoutTemplateDataElement subValue = new CardLayoutTemplateDataElement() { ValueType = CardRowDataElementType.Subtitle };
        CardLayoutTemplateDataElement bottomValue1 = new CardLayoutTemplateDataElement() { ValueType = CardRowDataElementType.PercentVariation };
        CardLayoutTemplateDataElement bottomValue2 = new CardLayoutTemplateDataElement() { ValueType = CardRowDataElementType.AbsoluteVariation };
        /// <summary>
        /// Neither of these sets Visible, so they start with CardLayoutTemplateElement's default
        /// visibility, whereas the lightweight template explicitly hides both.
        /// </summary>
        CardLayoutTemplateElement deltaIndicator = new CardLayoutTemplateElement();
        CardLayoutTemplateElement sparkline = new CardLayoutTemplateElement();

        /// <summary>
        /// All seven elements, including the indicator and the sparkline, get this template as
        /// their Context, so each one refers back to the template that owns it.
        /// </summary>
        public CardStretchedLayoutTemplate()
            : base() {
            mainValue.Context = this;
            subValue.Context = this;
            topValue.Context = this;
            bottomValue1.Context = this;
            bottomValue2.Context = this;
            deltaIndicator.Context = this;
            sparkline.Context = this;
        }

        /// <summary>
        /// Builds a new layout on every call. The five rows are always added in a fixed order, even
        /// when they are empty, and the sparkline row only when it is visible. Example: with every
        /// element shown, the card has six rows: top (size 11, left), main (18, centered), sub (11,
        /// centered), first bottom (11, right), second bottom (20, right), and then the sparkline.
        /// </summary>
        public override CardLayout GetLayout() {
            CardLayout layout = new CardLayout();

            CardRow topRow = new CardRow() { VerticalAlignment = CardVerticalAlignment.Top };
            // The data elements are read through their public properties, and the indicator and
            // sparkline through their fields. The properties return those same fields, so both
            // routes give the same object.
            if(TopValue.Visible) { 
                CardRowDataElement topElement = new CardRowDataElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Left,
                    ValueType = TopValue.ValueType,
                    DimensionIndex = TopValue.DimensionIndex,
                    FontSize = 11,
                    PredefinedForeColor = TopValue.ValueType.IsDeltaVariation() ? CardPredefinedColor.Negative : CardPredefinedColor.TextLight
                };
                topRow.Elements.Add(topElement);
            }
            // The indicator shares the top row with the top value but is right-aligned, so the two
            // sit at opposite ends of the line.
            if(deltaIndicator.Visible) {
                CardRowIndicatorElement indicatorElement = new CardRowIndicatorElement() { HorizontalAlignment = CardHorizontalAlignment.Right };
                topRow.Elements.Add(indicatorElement);
            }

            // The main value has font size 18 and uses TextDark unless its type is a delta
            // variation.
            CardRow mainRow = new CardRow() { VerticalAlignment = CardVerticalAlignment.Center };
            if(MainValue.Visible) { 
                CardRowDataElement mainElement = new CardRowDataElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Center,
                    DimensionIndex = MainValue.DimensionIndex,
                    ValueType = MainValue.ValueType,
                    FontSize = 18,
                    PredefinedForeColor = MainValue.ValueType.IsDeltaVariation() ? CardPredefinedColor.Negative : CardPredefinedColor.TextDark
                };
                mainRow.Elements.Add(mainElement);
            }
            // The sub value uses the same size 11 and TextLight as the top value, but it is
            // centered.
            CardRow subRow = new CardRow() { VerticalAlignment = CardVerticalAlignment.Center };
            if(SubValue.Visible) { 
                CardRowDataElement subElement = new CardRowDataElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Center,
                    ValueType = SubValue.ValueType,
                    DimensionIndex = SubValue.DimensionIndex,
                    FontSize = 11,
                    PredefinedForeColor = SubValue.ValueType.IsDeltaVariation() ? CardPredefinedColor.Negative : CardPredefinedColor.TextLight
                };
                subRow.Elements.Add(subElement);
            }
            // Both bottom rows are aligned to the bottom and the right, and they use TextDark for
            // non-delta types. Whether the default percent and absolute variation types get the
            // Negative color instead depends on IsDeltaVariation.
            CardRow bottomRow1 = new CardRow() { VerticalAlignment = CardVerticalAlignment.Bottom };
            if(BottomValue1.Visible) { 
                CardRowDataElement bottomElement1 = new CardRowDataElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Right,
                    ValueType = BottomValue1.ValueType,
                    DimensionIndex = BottomValue1.DimensionIndex,
                    FontSize = 11,
                    PredefinedForeColor = BottomValue1.ValueType.IsDeltaVariation() ? CardPredefinedColor.Negative : CardPredefinedColor.TextDark
                };
                bottomRow1.Elements.Add(bottomElement1);
            }
            CardRow bottomRow2 = new CardRow() { VerticalAlignment = CardVerticalAlignment.Bottom };
            // The second bottom value uses font size 20, which is larger than the main value's 18
            // and the largest on the card.
            if(BottomValue2.Visible) { 
                CardRowDataElement bottomElement2 = new CardRowDataElement() {
                    HorizontalAlignment = CardHorizontalAlignment.Right,
                    ValueType = BottomValue2.ValueType,
                    DimensionIndex = BottomValue2.DimensionIndex,
                    FontSize = 20,
                    PredefinedForeColor = BottomValue2.ValueType.IsDeltaVariation() ? CardPredefinedColor.Negative : CardPredefinedColor.TextDark
                };
                bottomRow2.Elements.Add(bottomElement2);
            }

            // The rows are added as one sequence, so the top row is always first and the second
            // bottom row is always last among the text rows.
            layout.Rows.AddRange(new CardRowBase[] { topRow, mainRow, subRow, bottomRow1, bottomRow2 });
            // When visible, the sparkline row is aligned to the bottom and appended after every
            // text row.
            if(sparkline.Visible) { 
                CardSparklineRow sparklineRow = new CardSparklineRow() { VerticalAlignment = CardVerticalAlignment.Bottom };
                layout.Rows.Add(sparklineRow);
            }
            return layout;
        }

        /// <summary>
        /// Returns a new template with default elements, not a copy of this template's settings.
        /// </summary>
        protected internal override CardLayoutTemplate CreateInstance() {
            return new CardStretchedLayoutTemplate();
        }
        /// <summary>
        /// The base settings are written first, and then the seven elements follow, each under its
        /// own key.
        /// </summary>
        protected internal override void SaveToXml(XElement element) {
            base.SaveToXml(element);
            topValue.SaveToXml(element, xmlTopValue);
            mainValue.SaveToXml(element, xmlMainValue);
            subValue.SaveToXml(element, xmlSubValue);
            bottomValue1.SaveToXml(element, xmlBottomValue1);
            bottomValue2.SaveToXml(element, xmlBottomValue2);
            deltaIndicator.SaveToXml(element, xmlDeltaIndicator);
            sparkline.SaveToXml(element, xmlSparkline);
        }
        /// <summary>
        /// Reads in the same order and under the same keys as SaveToXml, so an element added to one
        /// method must also be added to the other.
        /// </summary>
        protected internal override void LoadFromXml(XElement element) {
            base.LoadFromXml(element);
            topValue.LoadFromXml(element, xmlTopValue);
            mainValue.LoadFromXml(element, xmlMainValue);
            subValue.LoadFromXml(element, xmlSubValue);
            bottomValue1.LoadFromXml(element, xmlBottomValue1);
            bottomValue2.LoadFromXml(element, xmlBottomValue2);
            deltaIndicator.LoadFromXml(element, xmlDeltaIndicator);
            sparkline.LoadFromXml(element, xmlSparkline);
        }
    }
}
