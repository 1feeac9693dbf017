/*
 * A Windows Forms panel that shows the details of one SessionCmo as read-only text labels.
 * InitializeComponent builds every label and both group boxes, taking their text, position and
 * size from the class's resource file. The session constructor then stores the session and calls
 * Init, which copies the session's values into the value labels. OnRefresh reloads the same
 * session object and calls Init again, so the labels always show its latest state.
 */
namespace Obrotro.CMI.PSE.Cmo.Session.View
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Resources;
    using System.Globalization;

    /// <summary>
    /// Panel showing one session's client and session details, split between a client information
    /// group and an other-information group.
    /// </summary>
    public class InfoView : Obrotro.CMI.PSE.BaseClasses.CustomViewBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// The two group boxes parent all the labels. Each box takes its caption and bounds from
        /// resources, and its TabStop is off.
        /// </summary>
        private System.Windows.Forms.GroupBox u_ClientInformationGroupBox;
        private System.Windows.Forms.GroupBox u_OtherInformationGroup;
        /// <summary>
        /// Fields come in pairs: a value label whose UText Init overwrites, and a matching ...Label
        /// caption whose text comes only from resources. The Name and the resource key of each
        /// control equal its field name, so renaming a field means renaming its resource entries
        /// too.
        /// </summary>
        private Obrotro.WinFormsControls.Forms.TLabel u_Encryption;
        private Obrotro.WinFormsControls.Forms.TLabel u_EncryptionLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_UserName;
        private Obrotro.WinFormsControls.Forms.TLabel u_UserNameLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_Directory;
        private Obrotro.WinFormsControls.Forms.TLabel u_DirectoryLabell;
        private Obrotro.WinFormsControls.Forms.TLabel u_BuildNumber;
        private Obrotro.WinFormsControls.Forms.TLabel u_BuildNumberLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_ClientName;
        private Obrotro.WinFormsControls.Forms.TLabel u_ClientNameLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_ProductID;
        private Obrotro.WinFormsControls.Forms.TLabel u_ProductIDLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_HardwareID;
        private Obrotro.WinFormsControls.Forms.TLabel u_HardwareIDLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_ClientAddress;
        private Obrotro.WinFormsControls.Forms.TLabel u_ClientAddressLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_ColorDepth;
        private Obrotro.WinFormsControls.Forms.TLabel u_ColorDepthLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_ClientBuffers;
        private Obrotro.WinFormsControls.Forms.TLabel u_ClientBuffersLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_Resolution;
        private Obrotro.WinFormsControls.Forms.TLabel u_ResolutionLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_License;
        private Obrotro.WinFormsControls.Forms.TLabel u_LicenseLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_ServerBuffers;
        private Obrotro.WinFormsControls.Forms.TLabel u_ServerBuffersLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_Modem;
        private Obrotro.WinFormsControls.Forms.TLabel u_ModemLabel;

        /// <summary>
        /// Set once by the session constructor and never reassigned. Init and OnRefresh read it on
        /// every call.
        /// </summary>
        private SessionCmo m_session;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // base.Dispose is called whether disposing is true or false, so the base class always
            // gets its own cleanup call, even when components is null.
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InfoView));
            this.u_Encryption = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_EncryptionLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_UserName = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_UserNameLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_Directory = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_DirectoryLabell = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_BuildNumber = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_BuildNumberLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ClientName = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ClientNameLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ClientInformationGroupBox = new System.Windows.Forms.GroupBox();
            this.u_OtherInformationGroup = new System.Windows.Forms.GroupBox();
            this.u_ProductID = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ProductIDLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_HardwareID = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_HardwareIDLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ClientAddress = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ClientAddressLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ColorDepth = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ColorDepthLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ClientBuffers = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ClientBuffersLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_Resolution = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ResolutionLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_License = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_LicenseLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ServerBuffers = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ServerBuffersLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_Modem = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ModemLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ClientInformationGroupBox.SuspendLayout();
            this.u_OtherInformationGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_Encryption
            // 
            resources.ApplyResources(this.u_Encryption, "u_Encryption");
            this.u_Encryption.Name = "u_Encryption";
            // 
            // u_EncryptionLabel
            // 
            resources.ApplyResources(this.u_EncryptionLabel, "u_EncryptionLabel");
            this.u_EncryptionLabel.Name = "u_EncryptionLabel";
            // 
            // u_UserName
            // 
            resources.ApplyResources(this.u_UserName, "u_UserName");
            this.u_UserName.Name = "u_UserName";
            // 
            // u_UserNameLabel
            // 
            resources.ApplyResources(this.u_UserNameLabel, "u_UserNameLabel");
            this.u_UserNameLabel.Name = "u_UserNameLabel";
            // 
            // u_Directory
            // 
            resources.ApplyResources(this.u_Directory, "u_Directory");
            this.u_Directory.Name = "u_Directory";
            // 
            // u_DirectoryLabell
            // 
            resources.ApplyResources(this.u_DirectoryLabell, "u_DirectoryLabell");
            this.u_DirectoryLabell.Name = "u_DirectoryLabell";
            // 
            // u_BuildNumber
            // 
            resources.ApplyResources(this.u_BuildNumber, "u_BuildNumber");
            this.u_BuildNumber.Name = "u_BuildNumber";
            // 
            // u_BuildNumberLabel
            // 
            resources.ApplyResources(this.u_BuildNumberLabel, "u_BuildNumberLabel");
            this.u_BuildNumberLabel.Name = "u_BuildNumberLabel";
            // 
            // u_ClientName
            // 
            resources.ApplyResources(this.u_ClientName, "u_ClientName");
            this.u_ClientName.Name = "u_ClientName";
            // 
            // u_ClientNameLabel
            // 
            resources.ApplyResources(this.u_ClientNameLabel, "u_ClientNameLabel");
            this.u_ClientNameLabel.Name = "u_ClientNameLabel";
            // 
            // u_ClientInformationGroupBox
            // 
            this.u_ClientInformationGroupBox.Controls.Add(this.u_ClientName);
            this.u_ClientInformationGroupBox.Controls.Add(this.u_BuildNumber);
            this.u_ClientInformationGroupBox.Controls.Add(this.u_Directory);
            this.u_ClientInformationGroupBox.Controls.Add(this.u_ProductID);
            this.u_ClientInformationGroupBox.Controls.Add(this.u_HardwareID);
            this.u_ClientInformationGroupBox.Controls.Add(this.u_ClientAddress);
            this.u_ClientInformationGroupBox.Controls.Add(this.u_ResolutionLabel);
            this.u_ClientInformationGroupBox.Controls.Add(this.u_Resolution);
            this.u_ClientInformationGroupBox.Controls.Add(this.u_ClientBuffersLabel);
            this.u_ClientInformationGroupBox.Controls.Add(this.u_ColorDepth);
            this.u_ClientInformationGroupBox.Controls.Add(this.u_ColorDepthLabel);
            this.u_ClientInformationGroupBox.Controls.Add(this.u_ClientBuffers);
            this.u_ClientInformationGroupBox.Controls.Add(this.u_ClientAddressLabel);
            this.u_ClientInformationGroupBox.Controls.Add(this.u_ClientNameLabel);
            this.u_ClientInformationGroupBox.Controls.Add(this.u_HardwareIDLabel);
            this.u_ClientInformationGroupBox.Controls.Add(this.u_BuildNumberLabel);
            this.u_ClientInformationGroupBox.Controls.Add(this.u_ProductIDLabel);
            this.u_ClientInformationGroupBox.Controls.Add(this.u_DirectoryLabell);
            resources.ApplyResources(this.u_ClientInformationGroupBox, "u_ClientInformationGroupBox");
            this.u_ClientInformationGroupBox.Name = "u_ClientInformationGroupBox";
            this.u_ClientInformationGroupBox.TabStop = false;
            // 
            // u_OtherInformationGroup
            // 
            this.u_OtherInformationGroup.Controls.Add(this.u_Modem);
            this.u_OtherInformationGroup.Controls.Add(this.u_UserNameLabel);
            this.u_OtherInformationGroup.Controls.Add(this.u_ServerBuffers);
            this.u_OtherInformationGroup.Controls.Add(this.u_ModemLabel);
            this.u_OtherInformationGroup.Controls.Add(this.u_License);
            this.u_OtherInformationGroup.Controls.Add(this.u_EncryptionLabel);
            this.u_OtherInformationGroup.Controls.Add(this.u_Encryption);
            this.u_OtherInformationGroup.Controls.Add(this.u_LicenseLabel);
            this.u_OtherInformationGroup.Controls.Add(this.u_UserName);
            this.u_OtherInformationGroup.Controls.Add(this.u_ServerBuffersLabel);
            resources.ApplyResources(this.u_OtherInformationGroup, "u_OtherInformationGroup");
            this.u_OtherInformationGroup.Name = "u_OtherInformationGroup";
            this.u_OtherInformationGroup.TabStop = false;
            // 
            // u_ProductID
            // 
            resources.ApplyResources(this.u_ProductID, "u_ProductID");
            this.u_ProductID.Name = "u_ProductID";
            // 
            // u_ProductIDLabel
            // 
            resources.ApplyResources(this.u_ProductIDLabel, "u_ProductIDLabel");
            this.u_ProductIDLabel.Name = "u_ProductIDLabel";
            // 
            // u_HardwareID
            // 
            resources.ApplyResources(this.u_HardwareID, "u_HardwareID");
            this.u_HardwareID.Name = "u_HardwareID";
            // 
            // u_HardwareIDLabel
            // 
            resources.ApplyResources(this.u_HardwareIDLabel, "u_HardwareIDLabel");
            this.u_HardwareIDLabel.Name = "u_HardwareIDLabel";
            // 
            // u_ClientAddress
            // 
            resources.ApplyResources(this.u_ClientAddress, "u_ClientAddress");
            this.u_ClientAddress.Name = "u_ClientAddress";
            // 
            // u_ClientAddressLabel
            // 
            resources.ApplyResources(this.u_ClientAddressLabel, "u_ClientAddressLabel");
            this.u_ClientAddressLabel.Name = "u_ClientAddressLabel";
            // 
            // u_ColorDepth
            // 
            resources.ApplyResources(this.u_ColorDepth, "u_ColorDepth");
            this.u_ColorDepth.Name = "u_ColorDepth";
            // 
            // u_ColorDepthLabel
            // 
            resources.ApplyResources(this.u_ColorDepthLabel, "u_ColorDepthLabel");
            this.u_ColorDepthLabel.Name = "u_ColorDepthLabel";
            // 
            // u_ClientBuffers
            // 
            resources.ApplyResources(this.u_ClientBuffers, "u_ClientBuffers");
            this.u_ClientBuffers.Name = "u_ClientBuffers";
            // 
            // u_ClientBuffersLabel
            // 
            resources.ApplyResources(this.u_ClientBuffersLabel, "u_ClientBuffersLabel");
            this.u_ClientBuffersLabel.Name = "u_ClientBuffersLabel";
            // 
            // u_Resolution
            // 
            resources.ApplyResources(this.u_Resolution, "u_Resolution");
            this.u_Resolution.Name = "u_Resolution";
            // 
            // u_ResolutionLabel
            // 
            resources.ApplyResources(this.u_ResolutionLabel, "u_ResolutionLabel");
            this.u_ResolutionLabel.Name = "u_ResolutionLabel";
            // 
            // u_License
            // 
            resources.ApplyResources(this.u_License, "u_License");
            this.u_License.Name = "u_License";
            // 
            // u_LicenseLabel
            // 
            resources.ApplyResources(this.u_LicenseLabel, "u_LicenseLabel");
            this.u_LicenseLabel.Name = "u_LicenseLabel";
            // 
            // u_ServerBuffers
            // 
            resources.ApplyResources(this.u_ServerBuffers, "u_ServerBuffers");
            this.u_ServerBuffers.Name = "u_ServerBuffers";
            // 
            // u_ServerBuffersLabel
            // 
            resources.ApplyResources(this.u_ServerBuffersLabel, "u_ServerBuffersLabel");
            this.u_ServerBuffersLabel.Name = "u_ServerBuffersLabel";
            // 
            // u_Modem
            // 
            resources.ApplyResources(this.u_Modem, "u_Modem");
            this.u_Modem.Name = "u_Modem";
            // 
            // u_ModemLabel
            // 
            resources.ApplyResources(this.u_ModemLabel, "u_ModemLabel");
            this.u_ModemLabel.Name = "u_ModemLabel";
            // 
            // InfoView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_ClientInformationGroupBox);
            this.Controls.Add(this.u_OtherInformationGroup);
            this.Name = "InfoView";
            this.u_ClientInformationGroupBox.ResumeLayout(false);
            this.u_OtherInformationGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// This constructor is private, so every instance comes through the session constructor and
        /// has m_session set before Init reads it.
        /// </summary>
        private InfoView()
        {
            // The labels must exist before Init writes to them. The session constructor chains to
            // this one with this(), which guarantees that order.
            this.InitializeComponent();
        }
        /// <summary>
        /// session must not be null, because Init dereferences it before the constructor returns.
        /// </summary>
        internal InfoView(SessionCmo session) : this()
        {
            m_session = session;
            // Init runs inside the constructor, so a new view shows the session's values at once,
            // with no refresh needed.
            Init();
        }

        /// <summary>
        /// The session is refreshed before Init so that the labels are filled from the reloaded
        /// values.
        /// </summary>
        public override void OnRefresh()
        {
            this.m_session.Refresh();
            Init();
        }

        /// <summary>
        /// Runs at construction and on each refresh, and rewrites every label it sets. Numeric
        /// session values are turned into text here.
        /// </summary>
        private void Init()
        {
            // Text values such as ClientName, ClientDirectory and ClientId are assigned as they
            // are. Numeric values are converted with ToString before assignment.
            u_ClientName.UText = m_session.ClientName;
            u_BuildNumber.UText = m_session.ClientBuild.ToString();    
            u_Directory.UText = m_session.ClientDirectory;
            // Unlike the build number and colour depth, the product id is formatted with the
            // current culture explicitly.
            u_ProductID.UText = m_session.ClientProductId.ToString(CultureInfo.CurrentCulture); 
            u_HardwareID.UText = m_session.ClientId;
            u_ClientAddress.UText = m_session.ClientAddress;
            u_ColorDepth.UText = m_session.ClientColorDepth.ToString();
            u_Resolution.UText = m_session.ClientResolution;

            u_UserName.UText = m_session.User;
            // The encryption label takes the session's localized level text, not a raw value.
            u_Encryption.UText = m_session.EncryptionLevelLocalized;
            u_License.UText = m_session.ClientLicense;
            u_Modem.UText = m_session.ModemName;
            // u_ClientBuffers sits in the client information group, though it is set next to the
            // other group's fields. u_ServerBuffers sits in the other group.
            u_ClientBuffers.UText = m_session.ClientBuffers;
            u_ServerBuffers.UText = m_session.ServerBuffers;
        }
    }
}
