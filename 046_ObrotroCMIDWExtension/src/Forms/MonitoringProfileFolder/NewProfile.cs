/*
 * A modal dialog that collects a name and a settings source for a new monitoring profile, then
 * creates and saves that profile in the folder passed to the constructor. The constructor stores
 * the folder, its farm, the extension and a context, then disables the server-default option if
 * the permission check fails. The browse button asks the framework to pick an existing profile and
 * keeps the result for the OK handler. The OK handler checks the name and then the selection, and
 * keeps the dialog open on failure. Otherwise it builds an SDK profile, copies settings from the
 * chosen source, saves it, and sends any exception to the extension's SDK error handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.DWExtension.CmoTypes.Config;
using Obrotro.CMI.DWExtension.CmoTypes.Farm;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.CpsSdk.Base;
using Obrotro.CMI.DWExtension.Permissions;

namespace Obrotro.CMI.DWExtension.Forms.MonitoringProfileFolder
{
    /// <summary>
    /// Presents a form that allows the User to enter a new monitoring profile which will be added to the specified
    /// folder.
    /// </summary>
    public class NewProfile : Form
    {

        private TextBox u_profileNameField;
        private TextBox u_selectedProfile;
        private Button u_browseButton;
        private Button u_cancelButton;
        private Button u_okButton;
        private Label u_profileNameLabel;
        private RadioButton u_obrotroDefaultRadio;
        private RadioButton u_serverDefaultRadio;
        private RadioButton u_existingProfileRadio;
        private Obrotro.WinFormsControls.Forms.TLabel u_StandardSettingsHelpLabel;
        private ErrorProvider u_errorProvider;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Folder that receives the new profile; the OK handler reads its FarmCmo, Key and
        /// SdkObject connection.
        /// </summary>
        private MonitoringProfileFolderCmo m_rootFolder;
        private RadioButton u_noMetricsRadio;
        private Obrotro.CMI.DWExtension.CmoTypes.Farm.Cmo m_farmCmo;
        private DWCmiExtension m_extension;
        /// <summary>
        /// Null until a browse returns a monitoring profile; read by SelectedProfileValid and by
        /// the copy step in the OK handler.
        /// </summary>
        private MonitoringProfileCmo m_browsedProfile;
        private object m_context;
        #region Constructor, dispose...
        /// <summary>
        /// Only builds the controls; the public constructor chains here so every control exists
        /// before the permission check touches them.
        /// </summary>
        private NewProfile()
            : base()
        {           
            InitializeComponent();
        }

        /// <summary>
        /// The farm is read from rootFolder, so rootFolder must not be null.
        /// </summary>
        public NewProfile(MonitoringProfileFolderCmo rootFolder, DWCmiExtension extension, object context)
            : this()
        {
            m_farmCmo = rootFolder.FarmCmo;
            m_rootFolder = rootFolder;
            m_extension = extension;
            m_context = context;
            // disable controls if no permissions
            DisableUIBasedOnOBDAPermissions();
        }
        #endregion

        #region Permissions
        /// <summary>
        /// Checks MFPrivilegeViewKcAlertConfig against the farm for versions from Unknown to Ohio.
        /// If it is missing, the server-default radio is disabled and shows an error icon with a
        /// localised reason. The Obrotro-default radio starts checked, so a usable choice remains.
        /// </summary>
        private void DisableUIBasedOnOBDAPermissions()
        {
            PLVPermissions plv = new PLVPermissions(
                CpsVersion.Unknown,
                CpsVersion.Ohio,
                DWPermissions.MFPrivilegeViewKcAlertConfig,
                DWPermissions.None);

            PLVContext permissionsObject = new PLVContext(m_farmCmo);
            if (!PLVCheck.PermittedToView(plv, permissionsObject))
            {
                // Current Class Specific Service Config = server default so can not apply this
                this.u_serverDefaultRadio.Enabled = false;
                this.u_errorProvider.SetIconAlignment(this.u_serverDefaultRadio, ErrorIconAlignment.MiddleRight);
                this.u_errorProvider.SetError(this.u_serverDefaultRadio, LocalisedString.Load("$NewProfile_NoServerDefaultPermissions"));
            }
        }
        #endregion Permissions

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets the name the user entered.
        /// </summary>
        public string ProfileName
        {
            // Returns the raw text; the saved name is trimmed in the OK handler.
            get { return u_profileNameField.Text; }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewProfile));
            this.u_profileNameLabel = new System.Windows.Forms.Label();
            this.u_profileNameField = new System.Windows.Forms.TextBox();
            this.u_obrotroDefaultRadio = new System.Windows.Forms.RadioButton();
            this.u_serverDefaultRadio = new System.Windows.Forms.RadioButton();
            this.u_existingProfileRadio = new System.Windows.Forms.RadioButton();
            this.u_selectedProfile = new System.Windows.Forms.TextBox();
            this.u_browseButton = new System.Windows.Forms.Button();
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.u_okButton = new System.Windows.Forms.Button();
            this.u_StandardSettingsHelpLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.u_noMetricsRadio = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.u_errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // u_profileNameLabel
            // 
            resources.ApplyResources(this.u_profileNameLabel, "u_profileNameLabel");
            this.u_profileNameLabel.Name = "u_profileNameLabel";
            // 
            // u_profileNameField
            // 
            resources.ApplyResources(this.u_profileNameField, "u_profileNameField");
            this.u_profileNameField.Name = "u_profileNameField";
            // 
            // u_obrotroDefaultRadio
            // 
            this.u_obrotroDefaultRadio.Checked = true;
            resources.ApplyResources(this.u_obrotroDefaultRadio, "u_obrotroDefaultRadio");
            this.u_obrotroDefaultRadio.Name = "u_obrotroDefaultRadio";
            this.u_obrotroDefaultRadio.TabStop = true;
            // 
            // u_serverDefaultRadio
            // 
            resources.ApplyResources(this.u_serverDefaultRadio, "u_serverDefaultRadio");
            this.u_serverDefaultRadio.Name = "u_serverDefaultRadio";
            // 
            // u_existingProfileRadio
            // 
            resources.ApplyResources(this.u_existingProfileRadio, "u_existingProfileRadio");
            this.u_existingProfileRadio.Name = "u_existingProfileRadio";
            this.u_existingProfileRadio.CheckedChanged += new System.EventHandler(this.u_existingProfileRadio_CheckedChanged);
            // 
            // u_selectedProfile
            // 
            resources.ApplyResources(this.u_selectedProfile, "u_selectedProfile");
            this.u_selectedProfile.Name = "u_selectedProfile";
            this.u_selectedProfile.ReadOnly = true;
            // 
            // u_browseButton
            // 
            resources.ApplyResources(this.u_browseButton, "u_browseButton");
            this.u_browseButton.Name = "u_browseButton";
            this.u_browseButton.Click += new System.EventHandler(this.u_browseButton_Click);
            // 
            // u_cancelButton
            // 
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.CausesValidation = false;
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_cancelButton.Name = "u_cancelButton";
            // 
            // u_okButton
            // 
            resources.ApplyResources(this.u_okButton, "u_okButton");
            this.u_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.u_okButton.Name = "u_okButton";
            this.u_okButton.Click += new System.EventHandler(this.u_okButton_Click);
            // 
            // u_StandardSettingsHelpLabel
            // 
            this.u_StandardSettingsHelpLabel.AccessibleName = null;
            this.u_StandardSettingsHelpLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_StandardSettingsHelpLabel, "u_StandardSettingsHelpLabel");
            this.u_StandardSettingsHelpLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_StandardSettingsHelpLabel.MultiLine = true;
            this.u_StandardSettingsHelpLabel.Name = "u_StandardSettingsHelpLabel";
            this.u_StandardSettingsHelpLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.u_StandardSettingsHelpLabel.TruncatedToolTipText = null;
            this.u_StandardSettingsHelpLabel.UnTruncatedToolTipText = null;
            // 
            // u_errorProvider
            // 
            this.u_errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.u_errorProvider.ContainerControl = this;
            resources.ApplyResources(this.u_errorProvider, "u_errorProvider");
            // 
            // u_noMetricsRadio
            // 
            resources.ApplyResources(this.u_noMetricsRadio, "u_noMetricsRadio");
            this.u_noMetricsRadio.Name = "u_noMetricsRadio";
            // 
            // NewProfile
            // 
            this.AcceptButton = this.u_okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_cancelButton;
            this.Controls.Add(this.u_noMetricsRadio);
            this.Controls.Add(this.u_StandardSettingsHelpLabel);
            this.Controls.Add(this.u_okButton);
            this.Controls.Add(this.u_cancelButton);
            this.Controls.Add(this.u_browseButton);
            this.Controls.Add(this.u_selectedProfile);
            this.Controls.Add(this.u_obrotroDefaultRadio);
            this.Controls.Add(this.u_profileNameField);
            this.Controls.Add(this.u_existingProfileRadio);
            this.Controls.Add(this.u_serverDefaultRadio);
            this.Controls.Add(this.u_profileNameLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewProfile";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.NewProfile_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.u_errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Opens the framework's single-object picker rooted at the top-level monitoring profile
        /// folder and limited to MonitoringProfileCmoType. The "as" cast yields null if nothing
        /// comes back or the object is not a MonitoringProfileCmo.
        /// </summary>
        private void u_browseButton_Click(object sender, EventArgs e)
        {
            ICmo browsed = m_extension.Framework.SelectSingleObject(
                m_extension, 
                m_context, 
                m_farmCmo.DiscoveredObjectsLookup.TopLevelMonitoringProfileFolderCmo.CmoTreeNode, 
                new CollectionOfICboType(new ICboType[] { MonitoringProfileCmoType.Instance }), 
                new CollectionOfICmo());
            m_browsedProfile = browsed as MonitoringProfileCmo;
            if (m_browsedProfile != null)
            {
                this.u_selectedProfile.Text = m_browsedProfile.Name;
            }
        }
        
        /// <summary>
        /// False only when the existing-profile radio is checked and nothing has been browsed. In
        /// that case each read of this property also shows a warning box.
        /// </summary>
        private bool SelectedProfileValid
        {
            get
            {
                if (u_existingProfileRadio.Checked)
                {
                    if (m_browsedProfile == null)
                    {
                        CtxMessageBox.Show(LocalisedString.Load("$MustSelectProfileText"), LocalisedString.Load("$MustSelectProfileCaption"), CtxButton.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// The OK button's DialogResult is OK, so without a reset the form would close. Setting
        /// DialogResult to None keeps it open after a failed check.
        /// </summary>
        private void u_okButton_Click(object sender, EventArgs e)
        {
            // name is invalid
            if (!MonitoringProfileCmo.ValidProfileName(u_profileNameField.Text, m_rootFolder.FarmCmo))
            {
                this.DialogResult = DialogResult.None;
                return;
            }

            if (!SelectedProfileValid)
            {
                this.DialogResult = DialogResult.None;
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                Obrotro.CpsSdk.MonitoringProfile newProfile = m_rootFolder.SdkObject.FarmConnection.CreateObject<Obrotro.CpsSdk.MonitoringProfile>();
                // The cast through object lets the compiler accept the conversion; at run time it
                // throws InvalidCastException if Key is not that TypedKey type.
                newProfile.ParentFolderTypedKey = (Obrotro.CpsSdk.TypedKey<Obrotro.CpsSdk.MonitoringProfileFolder>)(object)m_rootFolder.Key;
                // ValidProfileName checked the untrimmed text, but the stored name is trimmed.
                newProfile.Name = u_profileNameField.Text.Trim();
           
                //copy the value instead of setting a reference
                if (!u_obrotroDefaultRadio.Checked)
                {
                    // SelectedProfileValid has already ensured m_browsedProfile is set here.
                    // Metrics, summary schedule and ignored processes are copied from its SDK
                    // object.
                    if (u_existingProfileRadio.Checked)
                    {
                        newProfile.ServerPerformanceMetrics.CopyFrom(m_browsedProfile.SdkObject.ServerPerformanceMetrics);
                        newProfile.MetricSummarySchedule.CopyFrom(m_browsedProfile.SdkObject.MetricSummarySchedule);
                        newProfile.IgnoredProcesses.CopyFrom(m_browsedProfile.SdkObject.IgnoredProcesses);
                    }
                    else if (u_serverDefaultRadio.Checked)
                    {
                        //get the source object
                        newProfile.ServerPerformanceMetrics.CopyFrom(this.m_farmCmo.DiscoveredObjectsLookup.ServerDefaultConfigCmo.SdkObject.ServerPerformanceMetrics);
                        // Settings come from the farm's server-default configuration object, which
                        // the permission check may have made unavailable through the disabled
                        // radio.
                        newProfile.MetricSummarySchedule.CopyFrom(this.m_farmCmo.DiscoveredObjectsLookup.ServerDefaultConfigCmo.SdkObject.MetricSummarySchedule);
                        newProfile.IgnoredProcesses.CopyFrom(this.m_farmCmo.DiscoveredObjectsLookup.ServerDefaultConfigCmo.SdkObject.IgnoredProcesses);
                    }
                    else if (u_noMetricsRadio.Checked)
                    {
                        // Only the metrics are cleared; the schedule and ignored processes keep
                        // the values the new object was created with.
                        newProfile.ServerPerformanceMetrics.Clear();
                    }
                    else
                    {
                        return;
                    }
                }

                // With the Obrotro default selected nothing is copied, and the new object's
                // initial values are saved as they are.
                newProfile.Save();
            }
            catch (Exception sdkError)
            {
                // SDK failures during creation, copy or save are passed to the extension's handler
                // instead of propagating.
                m_extension.SDKErrorHandler.HandleSdkException(sdkError);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void u_existingProfileRadio_CheckedChanged(object sender, EventArgs e)
        {
            // The text box and browse button are usable only while the existing-profile option is
            // selected.
            u_selectedProfile.Enabled = u_browseButton.Enabled = u_existingProfileRadio.Checked;
        }

        private void NewProfile_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (m_extension != null)
            {
                // Help is shown only when an extension was supplied, which the public constructor
                // does.
                m_extension.Framework.ShowHelp(DWCmiExtension.GetHelpTopic());
            }
        }
    }
}
