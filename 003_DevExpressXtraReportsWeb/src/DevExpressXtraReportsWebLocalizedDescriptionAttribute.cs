using System;
using System.ComponentModel;

namespace DevExpress.XtraReports.Web {
    /// <summary>
    /// Property description given by its localization key; with no localized strings in this
    /// library the key itself is the description.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Event)]
    public class DevExpressXtraReportsWebLocalizedDescriptionAttribute : DescriptionAttribute {
        public DevExpressXtraReportsWebLocalizedDescriptionAttribute(string key) : base(key) {
        }
    }
}
