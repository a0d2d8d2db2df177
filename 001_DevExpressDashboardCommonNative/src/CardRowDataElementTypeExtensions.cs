using DevExpress.DashboardCommon;

namespace DevExpress.DashboardCommon.Native {
    public static class CardRowDataElementTypeExtensions {
        /// <summary>
        /// True for the value types that show a variation between actual and target values.
        /// </summary>
        public static bool IsDeltaVariation(this CardRowDataElementType valueType) {
            return valueType == CardRowDataElementType.AbsoluteVariation || valueType == CardRowDataElementType.PercentVariation;
        }
    }
}
