/*
 * Enumerations for card layouts: which template kind builds a layout, which value a data element
 * shows, how rows and elements align, and which predefined text color an element uses.
 */
namespace DevExpress.DashboardCommon {
    public enum CardLayoutTemplateType {
        Lightweight,
        Stretched
    }

    public enum CardRowDataElementType {
        Title,
        Subtitle,
        ActualValue,
        AbsoluteVariation,
        PercentVariation
    }

    public enum CardVerticalAlignment {
        Top,
        Center,
        Bottom
    }

    public enum CardHorizontalAlignment {
        Left,
        Center,
        Right
    }

    public enum CardPredefinedColor {
        TextDark,
        TextLight,
        Negative
    }
}
