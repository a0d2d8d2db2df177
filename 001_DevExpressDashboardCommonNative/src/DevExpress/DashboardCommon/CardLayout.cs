/*
 * Object model of a built card layout. A CardLayout holds its rows in display order. Each row is
 * either a CardRow, holding elements and an indent, or a sparkline row with no content of its own.
 * Every row carries a vertical alignment, and every element carries a horizontal alignment.
 */
using System.Collections.Generic;

namespace DevExpress.DashboardCommon {
    /// <summary>
    /// Rows of a card, top to bottom, as a layout template builds them.
    /// </summary>
    public class CardLayout {
        /// <summary>
        /// The field is read-only, so the list instance never changes; callers fill and clear it
        /// through Rows.
        /// </summary>
        readonly List<CardRowBase> rows = new List<CardRowBase>();
        public List<CardRowBase> Rows { get { return rows; } }
    }

    public abstract class CardRowBase {
        public CardVerticalAlignment VerticalAlignment { get; set; }
    }

    public class CardRow : CardRowBase {
        readonly List<CardRowElement> elements = new List<CardRowElement>();
        public List<CardRowElement> Elements { get { return elements; } }
        public int Indent { get; set; }
    }

    public class CardSparklineRow : CardRowBase {
    }

    public abstract class CardRowElement {
        public CardHorizontalAlignment HorizontalAlignment { get; set; }
    }

    public class CardRowDataElement : CardRowElement {
        public CardRowDataElementType ValueType { get; set; }
        /// <summary>
        /// DimensionIndex selects the dimension that ValueType refers to; nothing here checks its
        /// range.
        /// </summary>
        public int DimensionIndex { get; set; }
        public int FontSize { get; set; }
        public CardPredefinedColor PredefinedForeColor { get; set; }
    }

    public class CardRowIndicatorElement : CardRowElement {
    }
}
