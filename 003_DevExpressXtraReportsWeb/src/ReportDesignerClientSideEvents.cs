/*
 * Exposes the client-side event handlers of a report designer as string properties that page
 * markup and the design surface can set. Each property is a thin accessor whose getter and setter
 * pass one fixed key to the inherited GetEventHandler and SetEventHandler, so the base class
 * stores the handler text under that key and reads it back from there. Designer events use the
 * plain constant names, and events of the embedded preview use the same words with the prefix
 * "Preview". AddEventNames lists all of these keys after the base class's own, and each key it
 * adds matches exactly one property here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Web.UI;
using DevExpress.Web;
using DevExpress.Web.Design;
using DevExpress.Web.Internal;
using DevExpress.XtraReports.Web.ClientControls;
using DevExpress.XtraReports.Web.Extensions.Helpers;
using DevExpress.XtraReports.Web.QueryBuilder.Native.Client;
using DevExpress.XtraReports.Web.QueryBuilder.Native.Services;
using DevExpress.XtraReports.Web.ReportDesigner;
using DevExpress.XtraReports.Web.ReportDesigner.Native;

namespace DevExpress.XtraReports.Web {
    /// <summary>
    /// Relies on CommonClientSideEvents for the storage of handler strings and for its own event
    /// names, and adds only the keys below and the properties that read and write them.
    /// </summary>
    public class ReportDesignerClientSideEvents : CommonClientSideEvents {
        /// <summary>
        /// Assembly-qualified type name passed to every Editor attribute below, so each handler
        /// property opens in the same design-time editor; because it is a string, it is resolved
        /// only when a designer loads it, not at compile time.
        /// </summary>
        const string DefaultEditorType = "DevExpress.Web.Design.CommonDesignerEditor, DevExpress.Web.v19.2.Design, Version=19.2.14.0, Culture=neutral, PublicKeyToken=b88d1754d700e49a";
        /// <summary>
        /// Keys under which handlers are stored; AddEventNames adds each one too, so renaming a
        /// constant changes the stored key and the listed event name together.
        /// </summary>
        const string SaveCommandExecuteName = "SaveCommandExecute";
        const string CustomizeMenuActionsName = "CustomizeMenuActions";
        const string CustomizeParameterEditorsName = "CustomizeParameterEditors";
        const string CustomizeParameterLookUpSourceName = "CustomizeParameterLookUpSource";
        const string ExitDesignerName = "ExitDesigner";
        const string ReportSavingName = "ReportSaving";
        const string ReportSavedName = "ReportSaved";
        const string ReportOpeningName = "ReportOpening";
        const string ReportOpenedName = "ReportOpened";
        const string ReportTabClosingName = "ReportTabClosing";
        const string ReportTabClosedName = "ReportTabClosed";
        const string TabChangedName = "TabChanged";
        const string ComponentAddedName = "ComponentAdded";
        const string CustomizeElementsName = "CustomizeElements";
        const string CustomizeSaveDialogName = "CustomizeSaveDialog";
        const string CustomizeSaveAsDialogName = "CustomizeSaveAsDialog";
        const string CustomizeOpenDialogName = "CustomizeOpenDialog";
        const string CustomizeToolboxName = "CustomizeToolbox";
        const string CustomizeFieldListActionsName = "CustomizeFieldListActions";
        const string CustomizeLocalizationName = "CustomizeLocalization";
        const string CustomizeWizardName = "CustomizeWizard";
        /// <summary>
        /// Joined to a preview event word, e.g. "Preview" + "Click" gives "PreviewClick"; it keeps
        /// preview keys such as "PreviewCustomizeElements" apart from the designer's own
        /// "CustomizeElements".
        /// </summary>
        const string ViewerPrefix = "Preview";

        /// <summary>
        /// DefaultValue("") marks the empty string as the unset state for designer serialization,
        /// LocalizableAttribute(false) keeps the handler text out of localized resources, and
        /// NotifyParentProperty(true) reports edits to the owning property; every property below
        /// carries the same set.
        /// </summary>
        [DevExpressXtraReportsWebLocalizedDescription("ReportDesignerClientSideEventsSaveCommandExecute")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string SaveCommandExecute {
            // Returns whatever the base class holds for this key; the value for a key that was
            // never set comes from GetEventHandler, not from this accessor.
            get { return GetEventHandler(SaveCommandExecuteName); }
            // Writes through to the same key the getter reads, so an assigned value is what the
            // getter and the event-name list both refer to.
            set { SetEventHandler(SaveCommandExecuteName, value); }
        }

        /// <summary>
        /// Shares its key word with PreviewCustomizeMenuActions, but the two stay separate because
        /// only that one carries the Preview prefix.
        /// </summary>
        [DevExpressXtraReportsWebLocalizedDescription("ReportDesignerClientSideEventsCustomizeMenuActions")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string CustomizeMenuActions {
            get { return GetEventHandler(CustomizeMenuActionsName); }
            set { SetEventHandler(CustomizeMenuActionsName, value); }
        }

        /// <summary>
        /// Stored under "CustomizeParameterEditors", a key distinct from
        /// "CustomizeParameterLookUpSource" below even though both begin alike, so each handler is
        /// kept on its own.
        /// </summary>
        [DevExpressXtraReportsWebLocalizedDescription("ReportDesignerClientSideEventsCustomizeParameterEditors")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string CustomizeParameterEditors {
            get { return GetEventHandler(CustomizeParameterEditorsName); }
            set { SetEventHandler(CustomizeParameterEditorsName, value); }
        }

        /// <summary>
        /// Like every property here, it holds handler text as a plain string; nothing in this class
        /// parses or checks it before handing it to SetEventHandler.
        /// </summary>
        [DevExpressXtraReportsWebLocalizedDescription("ReportDesignerClientSideEventsCustomizeParameterLookUpSource")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string CustomizeParameterLookUpSource {
            get { return GetEventHandler(CustomizeParameterLookUpSourceName); }
            set { SetEventHandler(CustomizeParameterLookUpSourceName, value); }
        }

        /// <summary>
        /// The description key starts with WebClientReportDesigner instead of
        /// ReportDesignerClientSideEvents; it is only a resource lookup and has no effect on the
        /// stored key ExitDesignerName.
        /// </summary>
        [DevExpressXtraReportsWebLocalizedDescription("WebClientReportDesignerExitDesigner")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string ExitDesigner {
            get { return GetEventHandler(ExitDesignerName); }
            set { SetEventHandler(ExitDesignerName, value); }
        }

        /// <summary>
        /// ReportSaving and ReportSaved are stored under distinct keys, so a handler set on one is
        /// not returned by the other.
        /// </summary>
        [DevExpressXtraReportsWebLocalizedDescription("WebClientReportDesignerReportSaving")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string ReportSaving {
            get { return GetEventHandler(ReportSavingName); }
            set { SetEventHandler(ReportSavingName, value); }
        }

        [DevExpressXtraReportsWebLocalizedDescription("WebClientReportDesignerReportSaved")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string ReportSaved {
            get { return GetEventHandler(ReportSavedName); }
            set { SetEventHandler(ReportSavedName, value); }
        }

        /// <summary>
        /// ReportOpening and ReportOpened follow the saving pair: two keys, two independent handler
        /// strings, both listed in AddEventNames.
        /// </summary>
        [DevExpressXtraReportsWebLocalizedDescription("WebClientReportDesignerReportOpening")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string ReportOpening {
            get { return GetEventHandler(ReportOpeningName); }
            set { SetEventHandler(ReportOpeningName, value); }
        }

        [DevExpressXtraReportsWebLocalizedDescription("WebClientReportDesignerReportOpened")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string ReportOpened {
            get { return GetEventHandler(ReportOpenedName); }
            set { SetEventHandler(ReportOpenedName, value); }
        }

        /// <summary>
        /// The tab-closing pair follows the same pattern: "ReportTabClosing" and "ReportTabClosed"
        /// are separate keys, and TabChanged below adds a third tab-related key.
        /// </summary>
        [DevExpressXtraReportsWebLocalizedDescription("WebClientReportDesignerReportTabClosing")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string ReportTabClosing {
            get { return GetEventHandler(ReportTabClosingName); }
            set { SetEventHandler(ReportTabClosingName, value); }
        }

        [DevExpressXtraReportsWebLocalizedDescription("WebClientReportDesignerReportTabClosed")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string ReportTabClosed {
            get { return GetEventHandler(ReportTabClosedName); }
            set { SetEventHandler(ReportTabClosedName, value); }
        }

        [DevExpressXtraReportsWebLocalizedDescription("WebClientReportDesignerTabChanged")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string TabChanged {
            get { return GetEventHandler(TabChangedName); }
            set { SetEventHandler(TabChangedName, value); }
        }

        /// <summary>
        /// Stored under "ComponentAdded"; its description key uses the WebClientReportDesigner
        /// prefix like the report and tab events, while the Customize properties use
        /// ReportDesignerClientSideEvents.
        /// </summary>
        [DevExpressXtraReportsWebLocalizedDescription("WebClientReportDesignerComponentAdded")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string ComponentAdded {
            get { return GetEventHandler(ComponentAddedName); }
            set { SetEventHandler(ComponentAddedName, value); }
        }

        /// <summary>
        /// Key "CustomizeElements" without prefix; the preview counterpart below uses
        /// "PreviewCustomizeElements", so setting one leaves the other untouched.
        /// </summary>
        [DevExpressXtraReportsWebLocalizedDescription("ReportDesignerClientSideEventsCustomizeElements")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string CustomizeElements {
            get { return GetEventHandler(CustomizeElementsName); }
            set { SetEventHandler(CustomizeElementsName, value); }
        }

        /// <summary>
        /// The save, save-as and open dialog properties each have their own key, so a handler
        /// assigned to CustomizeSaveDialog is not shared with CustomizeSaveAsDialog.
        /// </summary>
        [DevExpressXtraReportsWebLocalizedDescription("ReportDesignerClientSideEventsCustomizeSaveDialog")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string CustomizeSaveDialog {
            get { return GetEventHandler(CustomizeSaveDialogName); }
            set { SetEventHandler(CustomizeSaveDialogName, value); }
        }

        [DevExpressXtraReportsWebLocalizedDescription("ReportDesignerClientSideEventsCustomizeSaveAsDialog")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string CustomizeSaveAsDialog {
            get { return GetEventHandler(CustomizeSaveAsDialogName); }
            set { SetEventHandler(CustomizeSaveAsDialogName, value); }
        }

        [DevExpressXtraReportsWebLocalizedDescription("ReportDesignerClientSideEventsCustomizeOpenDialog")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string CustomizeOpenDialog {
            get { return GetEventHandler(CustomizeOpenDialogName); }
            set { SetEventHandler(CustomizeOpenDialogName, value); }
        }

        [DevExpressXtraReportsWebLocalizedDescription("ReportDesignerClientSideEventsCustomizeToolbox")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string CustomizeToolbox {
            get { return GetEventHandler(CustomizeToolboxName); }
            set { SetEventHandler(CustomizeToolboxName, value); }
        }

        /// <summary>
        /// Key "CustomizeFieldListActions"; unlike the menu-actions key, it has no preview
        /// counterpart in this class.
        /// </summary>
        [DevExpressXtraReportsWebLocalizedDescription("ReportDesignerClientSideEventsCustomizeFieldListActions")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string CustomizeFieldListActions {
            get { return GetEventHandler(CustomizeFieldListActionsName); }
            set { SetEventHandler(CustomizeFieldListActionsName, value); }
        }

        /// <summary>
        /// Key "CustomizeLocalization"; the getter and the setter go through the same constant, so
        /// they cannot drift apart.
        /// </summary>
        [DevExpressXtraReportsWebLocalizedDescription("ReportDesignerClientSideEventsCustomizeLocalization")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string CustomizeLocalization {
            get { return GetEventHandler(CustomizeLocalizationName); }
            set { SetEventHandler(CustomizeLocalizationName, value); }
        }

        /// <summary>
        /// Last designer-level property; its key "CustomizeWizard" is also the last designer entry
        /// in AddEventNames, just before the preview keys.
        /// </summary>
        [DevExpressXtraReportsWebLocalizedDescription("ReportDesignerClientSideEventsCustomizeWizard")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string CustomizeWizard {
            get { return GetEventHandler(CustomizeWizardName); }
            set { SetEventHandler(CustomizeWizardName, value); }
        }


        /// <summary>
        /// Preview properties build their key from ViewerPrefix on each call, e.g. "Preview" +
        /// "DocumentReady" gives "PreviewDocumentReady"; the getter, the setter and AddEventNames
        /// must join the same literal for all three to refer to one key.
        /// </summary>
        [DevExpressXtraReportsWebLocalizedDescription("WebClientReportDesignerPreviewDocumentReady")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string PreviewDocumentReady {
            get { return GetEventHandler(ViewerPrefix + "DocumentReady"); }
            set { SetEventHandler(ViewerPrefix + "DocumentReady", value); }
        }

        /// <summary>
        /// Key "PreviewEditingFieldChanged", built by joining as above; this class has no
        /// unprefixed "EditingFieldChanged" key.
        /// </summary>
        [DevExpressXtraReportsWebLocalizedDescription("WebClientReportDesignerPreviewEditingFieldChanged")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string PreviewEditingFieldChanged {
            get { return GetEventHandler(ViewerPrefix + "EditingFieldChanged"); }
            set { SetEventHandler(ViewerPrefix + "EditingFieldChanged", value); }
        }

        /// <summary>
        /// PreviewParametersSubmitted and PreviewParametersReset below are separate keys;
        /// AddEventNames lists Reset before Submitted, the reverse of the property order.
        /// </summary>
        [DevExpressXtraReportsWebLocalizedDescription("WebClientReportDesignerPreviewParametersSubmitted")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string PreviewParametersSubmitted {
            get { return GetEventHandler(ViewerPrefix + "ParametersSubmitted"); }
            set { SetEventHandler(ViewerPrefix + "ParametersSubmitted", value); }
        }

        [DevExpressXtraReportsWebLocalizedDescription("WebClientReportDesignerPreviewParametersReset")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string PreviewParametersReset {
            get { return GetEventHandler(ViewerPrefix + "ParametersReset"); }
            set { SetEventHandler(ViewerPrefix + "ParametersReset", value); }
        }

        /// <summary>
        /// Key "PreviewClick"; it is the first preview entry in AddEventNames although it is the
        /// fifth preview property.
        /// </summary>
        [DevExpressXtraReportsWebLocalizedDescription("WebClientReportDesignerPreviewClick")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string PreviewClick {
            get { return GetEventHandler(ViewerPrefix + "Click"); }
            set { SetEventHandler(ViewerPrefix + "Click", value); }
        }

        /// <summary>
        /// Key "PreviewCustomizeElements", which differs from the designer's "CustomizeElements"
        /// only by the prefix; both are kept and listed.
        /// </summary>
        [DevExpressXtraReportsWebLocalizedDescription("ReportDesignerClientSideEventsPreviewCustomizeElements")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string PreviewCustomizeElements {
            get { return GetEventHandler(ViewerPrefix + "CustomizeElements"); }
            set { SetEventHandler(ViewerPrefix + "CustomizeElements", value); }
        }

        /// <summary>
        /// Key "PreviewCustomizeMenuActions", the preview counterpart of CustomizeMenuActions,
        /// stored and listed separately.
        /// </summary>
        [DevExpressXtraReportsWebLocalizedDescription("ReportDesignerClientSideEventsPreviewCustomizeMenuActions")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string PreviewCustomizeMenuActions {
            get { return GetEventHandler(ViewerPrefix + "CustomizeMenuActions"); }
            set { SetEventHandler(ViewerPrefix + "CustomizeMenuActions", value); }
        }

        /// <summary>
        /// Has no designer-level counterpart here; its key "PreviewCustomizeExportOptions" appears
        /// only in the preview group of AddEventNames.
        /// </summary>
        [DevExpressXtraReportsWebLocalizedDescription("ReportDesignerClientSideEventsPreviewCustomizeExportOptions")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizableAttribute(false)]
        [Editor(DefaultEditorType, typeof(UITypeEditor))]
        public string PreviewCustomizeExportOptions {
            get { return GetEventHandler(ViewerPrefix + "CustomizeExportOptions"); }
            set { SetEventHandler(ViewerPrefix + "CustomizeExportOptions", value); }
        }

        /// <summary>
        /// Fills the list of event names for this object: the base adds its own first, then come
        /// the 21 designer keys and the 8 preview keys, one for each property of this class.
        /// </summary>
        protected override void AddEventNames(List<string> names) {
            // Runs first so the base names precede these; without it the list would lack the base
            // class's events.
            base.AddEventNames(names);
            // The order here differs from the property order (ReportOpened comes before
            // ReportOpening, for example); it sets only the position in the list, not which keys
            // exist.
            names.Add(SaveCommandExecuteName);
            names.Add(CustomizeMenuActionsName);
            names.Add(CustomizeParameterEditorsName);
            names.Add(CustomizeParameterLookUpSourceName);
            names.Add(ExitDesignerName);
            names.Add(ReportOpenedName);
            names.Add(ReportOpeningName);
            names.Add(ReportTabClosedName);
            names.Add(ReportTabClosingName);
            names.Add(TabChangedName);
            names.Add(ReportSavedName);
            names.Add(ReportSavingName);
            names.Add(ComponentAddedName);
            names.Add(CustomizeElementsName);
            names.Add(CustomizeSaveDialogName);
            names.Add(CustomizeSaveAsDialogName);
            names.Add(CustomizeOpenDialogName);
            names.Add(CustomizeToolboxName);
            names.Add(CustomizeFieldListActionsName);
            names.Add(CustomizeLocalizationName);
            names.Add(CustomizeWizardName);

            // Preview keys are built with the same joining the properties use, so "Preview" +
            // "Click" here matches the key of PreviewClick.
            names.Add(ViewerPrefix + "Click");
            names.Add(ViewerPrefix + "DocumentReady");
            names.Add(ViewerPrefix + "EditingFieldChanged");
            names.Add(ViewerPrefix + "ParametersReset");
            names.Add(ViewerPrefix + "ParametersSubmitted");
            names.Add(ViewerPrefix + "CustomizeElements");
            names.Add(ViewerPrefix + "CustomizeMenuActions");
            // Last preview key; each preview property has its matching entry here, and a new one
            // keeps that pairing only if its suffix is added as well.
            names.Add(ViewerPrefix + "CustomizeExportOptions");
        }
    }
}
