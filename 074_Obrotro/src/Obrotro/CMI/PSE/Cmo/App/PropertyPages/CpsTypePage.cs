/*
 * Lets the user pick an application's type (desktop, content, or an application that is streamed
 * to the client, accessed from a server, or streamed-then-server) and writes the choice to the app
 * data model as an ordered list of protocol types. PageActivate reads that list into the radio
 * buttons and combo while updatingState is set, and UIStateChanged turns the control state back
 * into the list and the quick-help text. A UIController enables the application-type group only
 * when appRB is checked, and the server combo only when streamToClientRB is unchecked. In
 * Properties mode the controls are read-only, and in ChangeType mode the page reports BypassMode
 * until the type changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.CommonUI;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CpsSdk.Common;
using Obrotro.WinFormsControls;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.Interfaces;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    /// <summary>
    /// The Asset Type selection page
    /// </summary>
    [SuppressUTOnClassAttribute((UTTypes)512, "Shares strings with CpsTypePageAdv")]
    public class CpsTypePage : ValidatingPageBase
    {
        private UIController uiController;
        /// <summary>
        /// True while code, not the user, is setting controls; UIStateChanged still refreshes quick
        /// help then, but it does not write to the model.
        /// </summary>
        private bool updatingState;
        /// <summary>
        /// Passed to CheckLocationFta so that it can show popups during validation.
        /// </summary>
        private IPopupHandler m_popupHandler;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton desktopRB;
        private System.Windows.Forms.RadioButton contentRB;
        private System.Windows.Forms.RadioButton appRB;
        private System.Windows.Forms.GroupBox appTypeGroup;
        private System.Windows.Forms.RadioButton streamToClientRB;
        private System.Windows.Forms.RadioButton streamedThenServerRB;
        private System.Windows.Forms.RadioButton serverAccessedRB;
        private System.Windows.Forms.ComboBox serverAppCombo;
        private System.Windows.Forms.Label serverAppLbl;
        private Obrotro.WinFormsControls.Forms.TLabel changeNoteLbl;
        private System.Windows.Forms.GroupBox quickHelpGroup;
        private System.Windows.Forms.PictureBox u_icon;
        private System.Windows.Forms.RichTextBox quickHelpRichTextBox;

        public static string Id
        {
            get
            {
                return "CpsType";
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public CpsTypePage() : base(Id)
        {
            InitializeComponent();
            u_icon.Image = ServiceManager.Services.ResIcon.GetCachedImage(IconId.Warning, IconType.Auto, IconColorDepth.Auto);

            // The controller is filled with both enable rules before InitializeController runs.
            CreateUIController();

            uiController.InitializeController();

            m_popupHandler = PopupHandlerFactory.CreateInstance(this, PSESubsystem.String);

            // Selecting index 0 raises SelectedIndexChanged, and the flag keeps that call to
            // UIStateChanged from touching the model; finally clears the flag even if a handler
            // throws.
            updatingState = true;

            try
            {
                serverAppCombo.SelectedIndex = 0;
            }
            finally
            {
                updatingState = false;
            }
        }

        public override bool CanIncludePage(IDataModel dataModel)
        {
            AppDataModel model = (AppDataModel)dataModel;
            // Included only for farms whose type includes the IMA product and where application
            // streaming or the installation manager is supported on the model.
            return model.Farm.FarmType[ProductTypes.ProductTypeIMA] && (LicensableFeature.ApplicationStreaming.IsSupportedOn(model) ||
                (LicensableFeature.InstallationManager.IsSupportedOn(model)));
        }

        public override string DynamicParentId
        {
            get
            {
                return BasicCategoryPage.Id;
            }
        }

        private void CreateUIController()
        {
            uiController = new UIController();

            // While appRB is checked, the whole streaming/server group is enabled.
            uiController.Add(appRB, EnableChildrenWhen.Checked).
                Add(appTypeGroup);

            // The server combo and its label are enabled only when the app is not purely streamed
            // to the client, since only the other two choices add a server-side type.
            uiController.Add(streamToClientRB, EnableChildrenWhen.Unchecked).
                Add(serverAppLbl).Add(serverAppCombo);
        }

        public override void PageActivate(EditorNavigation navigation)
        {
            // Setting Checked raises CheckedChanged on each control, and the flag keeps those
            // calls from writing partial state back to the model.
            updatingState = true;

            try
            {
                contentRB.Checked = this.AppDataModel.AppTypes.Contains(AppProtocolTypes.Content);
                desktopRB.Checked = this.AppDataModel.AppTypes.Contains(AppProtocolTypes.VM_Hosted_Apps);

                // Any list that holds neither Content nor VM_Hosted_Apps, including an empty one,
                // is shown as an application.
                appRB.Checked = !contentRB.Checked && !desktopRB.Checked;
                if (appRB.Checked)
                {
                    AppProtocolTypes serverAppType = default(AppProtocolTypes);
                    // One entry is either StreamedToClient or a server type. Two entries mean
                    // streamed-then-server, with the server type second, in the same order
                    // UIStateChanged builds them. Example: [StreamedToClient, ICA_Streamed] checks
                    // streamedThenServerRB and selects combo index 1.
                    if (this.AppDataModel.AppTypes.Count == 1)
                    {
                        streamToClientRB.Checked = this.AppDataModel.AppTypes[0] == AppProtocolTypes.StreamedToClient;
                        serverAccessedRB.Checked = !streamToClientRB.Checked;
                        streamedThenServerRB.Checked = false;
                        serverAppType = this.AppDataModel.AppTypes[0];
                    }
                    else if (this.AppDataModel.AppTypes.Count == 2)
                    {
                        streamToClientRB.Checked = false;
                        serverAccessedRB.Checked = false;
                        streamedThenServerRB.Checked = true;
                        serverAppType = this.AppDataModel.AppTypes[1];
                    }
                    // Index 0 is ICA_Installed and 1 is ICA_Streamed, matching UIStateChanged. Any
                    // other value, such as StreamedToClient alone or the default left by an empty
                    // or longer list, leaves the combo as it was.
                    switch (serverAppType)
                    {
                        case AppProtocolTypes.ICA_Installed:
                        {
                            serverAppCombo.SelectedIndex = 0;
                            break;
                        }
                        case AppProtocolTypes.ICA_Streamed:
                        {
                            serverAppCombo.SelectedIndex = 1;
                            break;
                        }
                    }
                }
            }
            finally
            {
                updatingState = false;
            }

            // In Properties mode the type is shown but cannot be edited; this runs after the flag
            // is cleared and before base activation.
            if (this.AppDataModel.Mode == AppDataModelMode.Properties)
            {
                desktopRB.Enabled = false;
                contentRB.Enabled = false;
                appRB.Enabled = false;
                streamToClientRB.Enabled = false;
                serverAccessedRB.Enabled = false;
                streamedThenServerRB.Enabled = false;
                serverAppCombo.Enabled = false;
            }
            base.PageActivate(navigation);
        }

        public override ValidationState LastValidationState
        {
            get
            {
                // In ChangeType mode the page reports BypassMode until the model says the type has
                // changed; otherwise the base class's state is used.
                if (this.AppDataModel.Mode == AppDataModelMode.ChangeType && !this.AppDataModel.HasTypeChanged)
                {
                    return ValidationState.BypassMode;
                }
                return base.LastValidationState;
            }
        }

        protected override bool PostSyncValidate()
        {
            // The location check runs only outside Properties mode, and a false result stops
            // validation before the base checks run.
            if (this.AppDataModel.Mode != AppDataModelMode.Properties)
            {
                if (!this.AppDataModel.CheckLocationFta(this, m_popupHandler))
                {
                    return false;
                }
            }
            return base.PostSyncValidate();
        }

        /// <summary>
        /// Rebuilds the whole type list and help key from the current state of every control, so it
        /// gives the same result whichever control raised the event.
        /// </summary>
        private void UIStateChanged(object sender, EventArgs e)
        {
            List<AppProtocolTypes> appTypes = new List<AppProtocolTypes>();

            string quickHelpResString;

            if (desktopRB.Checked)
            {
                appTypes.Add(AppProtocolTypes.VM_Hosted_Apps);
                quickHelpResString = "$Quickhelp_Desktop";
            }
            else if (contentRB.Checked)
            {
                appTypes.Add(AppProtocolTypes.Content);
                quickHelpResString = "$Quickhelp_Content";
            }
            else if (streamToClientRB.Checked)
            {
                appTypes.Add(AppProtocolTypes.StreamedToClient);
                quickHelpResString = "$Quickhelp_StreamedToDesktop";
            }
            else
            {
                // Reaching here means neither desktopRB, contentRB nor streamToClientRB is
                // checked. streamedThenServerRB adds StreamedToClient first; otherwise the app is
                // server-accessed only.
                if (streamedThenServerRB.Checked)
                {
                    appTypes.Add(AppProtocolTypes.StreamedToClient);
                    quickHelpResString = "$Quickhelp_Streamed_And_";
                }
                else
                {
                    quickHelpResString = "$Quickhelp_";
                }

                // Index 0 maps to ICA_Installed, and any other index, including -1 when nothing is
                // selected, maps to ICA_Streamed. Example: streamedThenServerRB with index 1 gives
                // [StreamedToClient, ICA_Streamed] and the key
                // "$Quickhelp_Streamed_And_StreamedICA".
                if (serverAppCombo.SelectedIndex == 0)
                {
                    appTypes.Add(AppProtocolTypes.ICA_Installed);
                    quickHelpResString += "InstalledICA";
                }
                else
                {
                    appTypes.Add(AppProtocolTypes.ICA_Streamed);
                    quickHelpResString += "StreamedICA";
                }
            }

            if (quickHelpResString != null)
            {
                quickHelpRichTextBox.Text = ServiceManager.Services.ResString.Get(PSESubsystem.String, quickHelpResString);
                // The accessible name mirrors the help text so that screen readers announce it.
                quickHelpRichTextBox.AccessibleName = quickHelpRichTextBox.Text;
            }

            // Help text is refreshed first so it follows the controls even during PageActivate.
            // The model is left alone when there is no data model yet or when the change came from
            // code.
            if (DataModel == null || updatingState) return;

            ReadOnlyCollection<AppProtocolTypes> types = new ReadOnlyCollection<AppProtocolTypes>(appTypes);
            this.AppDataModel.SetAppType(types);
            
            // Lets the base page re-evaluate validity after the model update.
            OnValidChanged();
        }

        /// <summary>
        /// Typed view of DataModel; a model of any other type throws on the cast.
        /// </summary>
        private AppDataModel AppDataModel
        {
            get
            {
                return (AppDataModel)DataModel;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. desktopRB and serverAccessedRB start checked. The three top-level radio
        /// buttons sit directly on the page and the other three inside appTypeGroup, so WinForms
        /// treats them as two separate exclusive groups. Every radio button and the combo's
        /// SelectedIndexChanged route to UIStateChanged, and the combo holds two resource items in
        /// the index order the code relies on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CpsTypePage));
            this.desktopRB = new System.Windows.Forms.RadioButton();
            this.contentRB = new System.Windows.Forms.RadioButton();
            this.appRB = new System.Windows.Forms.RadioButton();
            this.appTypeGroup = new System.Windows.Forms.GroupBox();
            this.serverAppCombo = new System.Windows.Forms.ComboBox();
            this.serverAppLbl = new System.Windows.Forms.Label();
            this.streamedThenServerRB = new System.Windows.Forms.RadioButton();
            this.serverAccessedRB = new System.Windows.Forms.RadioButton();
            this.streamToClientRB = new System.Windows.Forms.RadioButton();
            this.changeNoteLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.quickHelpGroup = new System.Windows.Forms.GroupBox();
            this.quickHelpRichTextBox = new System.Windows.Forms.RichTextBox();
            this.u_icon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.appTypeGroup.SuspendLayout();
            this.quickHelpGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_icon)).BeginInit();
            this.SuspendLayout();

            resources.ApplyResources(this.desktopRB, "desktopRB");
            this.desktopRB.Checked = true;
            this.desktopRB.Name = "desktopRB";
            this.desktopRB.TabStop = true;
            this.desktopRB.CheckedChanged += new System.EventHandler(this.UIStateChanged);

            resources.ApplyResources(this.contentRB, "contentRB");
            this.contentRB.Name = "contentRB";
            this.contentRB.CheckedChanged += new System.EventHandler(this.UIStateChanged);

            resources.ApplyResources(this.appRB, "appRB");
            this.appRB.Name = "appRB";
            this.appRB.CheckedChanged += new System.EventHandler(this.UIStateChanged);

            resources.ApplyResources(this.appTypeGroup, "appTypeGroup");
            this.appTypeGroup.Controls.Add(this.serverAppCombo);
            this.appTypeGroup.Controls.Add(this.serverAppLbl);
            this.appTypeGroup.Controls.Add(this.streamedThenServerRB);
            this.appTypeGroup.Controls.Add(this.serverAccessedRB);
            this.appTypeGroup.Controls.Add(this.streamToClientRB);
            this.appTypeGroup.Name = "appTypeGroup";
            this.appTypeGroup.TabStop = false;

            resources.ApplyResources(this.serverAppCombo, "serverAppCombo");
            this.serverAppCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.serverAppCombo.FormattingEnabled = true;
            this.serverAppCombo.Items.AddRange(new object[] {
                resources.GetString("serverAppCombo.Items"),
                resources.GetString("serverAppCombo.Items2")});
            this.serverAppCombo.Name = "serverAppCombo";
            this.serverAppCombo.SelectedIndexChanged += new System.EventHandler(this.UIStateChanged);

            resources.ApplyResources(this.serverAppLbl, "serverAppLbl");
            this.serverAppLbl.Name = "serverAppLbl";

            resources.ApplyResources(this.streamedThenServerRB, "streamedThenServerRB");
            this.streamedThenServerRB.Name = "streamedThenServerRB";
            this.streamedThenServerRB.CheckedChanged += new System.EventHandler(this.UIStateChanged);

            resources.ApplyResources(this.serverAccessedRB, "serverAccessedRB");
            this.serverAccessedRB.Checked = true;
            this.serverAccessedRB.Name = "serverAccessedRB";
            this.serverAccessedRB.TabStop = true;
            this.serverAccessedRB.CheckedChanged += new System.EventHandler(this.UIStateChanged);

            resources.ApplyResources(this.streamToClientRB, "streamToClientRB");
            this.streamToClientRB.Name = "streamToClientRB";
            this.streamToClientRB.CheckedChanged += new System.EventHandler(this.UIStateChanged);

            this.changeNoteLbl.AccessibleName = null;
            resources.ApplyResources(this.changeNoteLbl, "changeNoteLbl");
            this.changeNoteLbl.BackColor = System.Drawing.SystemColors.Control;
            this.changeNoteLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.changeNoteLbl.MultiLine = true;
            this.changeNoteLbl.Name = "changeNoteLbl";
            this.changeNoteLbl.TruncatedToolTipText = null;
            this.changeNoteLbl.UnTruncatedToolTipText = null;

            resources.ApplyResources(this.quickHelpGroup, "quickHelpGroup");
            this.quickHelpGroup.Controls.Add(this.quickHelpRichTextBox);
            this.quickHelpGroup.Name = "quickHelpGroup";
            this.quickHelpGroup.TabStop = false;

            this.quickHelpRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.quickHelpRichTextBox, "quickHelpRichTextBox");
            this.quickHelpRichTextBox.Name = "quickHelpRichTextBox";
            this.quickHelpRichTextBox.ReadOnly = true;

            resources.ApplyResources(this.u_icon, "u_icon");
            this.u_icon.Name = "u_icon";
            this.u_icon.TabStop = false;

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.u_icon);
            this.Controls.Add(this.changeNoteLbl);
            this.Controls.Add(this.appTypeGroup);
            this.Controls.Add(this.appRB);
            this.Controls.Add(this.contentRB);
            this.Controls.Add(this.desktopRB);
            this.Controls.Add(this.quickHelpGroup);
            this.Name = "CpsTypePage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.appTypeGroup.ResumeLayout(false);
            this.appTypeGroup.PerformLayout();
            this.quickHelpGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.u_icon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
