/*
 * Names of embedded client scripts and images, built by joining a namespace-style prefix with a
 * file name.
 */
namespace DevExpress.DashboardWeb.Native {
    static class WebFormsConstants {
        /// <summary>
        /// The trailing dot lets a file name be appended directly: this prefix plus "Common.js"
        /// gives "DevExpress.DashboardWeb.Scripts.Common.js".
        /// </summary>
        internal const string ClientResourcesScriptsPath = "DevExpress.DashboardWeb.Scripts.";
        internal const string DashboardViewerImagesPath = "DevExpress.DashboardWeb.Images.";
        /// <summary>
        /// Each script name concatenates at compile time, since both parts are constants.
        /// </summary>
        internal const string ScriptsCheckerResourceName = ClientResourcesScriptsPath + "scriptschecker.js";
        internal const string JQueryCheckerResourceName = ClientResourcesScriptsPath + "jquerychecker.js";
        internal const string CommonScriptResourceName = ClientResourcesScriptsPath + "Common.js";
        internal const string ClientDataAPIScriptResourceName = ClientResourcesScriptsPath + "ClientDataAPI.js";
        internal const string DashboardDesignerScriptResourceName = ClientResourcesScriptsPath + "DashboardDesigner.js";
    }
}
