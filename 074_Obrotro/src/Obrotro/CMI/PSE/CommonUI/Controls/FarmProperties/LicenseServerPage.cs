/*
 * Edits the license server name and port for a farm or server model, and on apply asks the model
 * to check that server before accepting the change. The page is offered only when the model allows
 * editing license server settings. PreSyncValidate checks the control values and prompts about a
 * blank name. PostSyncValidate, per its summary, runs after the values reach the model; it calls
 * the model's license check and asks the user whether to keep a server that did not pass. Both
 * steps share m_continueAnyway, which holds the user's latest decision and is cleared whenever the
 * name or port text changes, so an edited value is checked again.
 */
#region =========== NAMESPACE AND IMPORTS ============
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Servers;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.Validators;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.Extension;
using Obrotro.CMI.PSE.Core.Interfaces;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager;
#endregion
namespace Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties {

    /// <summary>
    /// The attribute exempts u_txtName from the accessible-name rule named in
    /// UTTypes.AccessibleName.
    /// </summary>
    [SuppressUTOnField(UTTypes.AccessibleName,
   "Accessible name intentionally doesn't match", "u_txtName")]
    public class LicenseServerPage : UseFarmPageBase
    {
        #region ====== Constructors ======

        /// <summary>
        /// Constructor
        /// </summary>
        public LicenseServerPage()
            : base("PSE:ServerDefault:LicenseServer")
        {
            InitializeComponent();

            // Only in streaming server extension mode is the page description replaced, with a
            // localized string from u_strings; in every other mode it is left unchanged.
            if (CMIExtension.ExtensionMode == ExtensionMode.StreamingServer)
            {
                PropertyPageDescription = u_strings["LicenseServerDesc_StreamingServer"];
            }

            u_txtName.MaxLength = 256;  // 256 is max per GIST
        }
       
        #endregion ----- Constructors -----

        #region ====== IPropertyPage Members ======

        /// <summary>
        /// Used to test whether this page should display
        /// </summary>
        /// <returns></returns>
        public override bool CanIncludePage(IDataModel dataModel)
        {
            //Validate inputs
            if (dataModel == null)
            {
                // A model that does not implement IUseFarmSettings fails the cast below with
                // InvalidCastException rather than returning false.
                throw new ArgumentNullException("dataModel");
            }

            //Can only change if admin can edit
            return (((IUseFarmSettings)dataModel).CanEditLicenseSeverSettings);
        }

        #endregion

        #region ====== Abstracts ======

        /// <summary>
        ///  writes to the model when the user applies the changes to the UI.
        /// </summary>
        protected override DataSourceBindings CreateBindings()
        {
            IDataModel dataModel = DataModel;
            DataSourceBindings bindings = new DataSourceBindings(typeof(UseFarmSettingsPropertyModelBase));

            // If it is a server, add the farm settings header.
            if (dataModel is ServerPropertyModel)
            {
                // Only server models get the header that binds to
                // "UseFarmSettingsForLicenseServer" and is attached to panel1; a farm model binds
                // the two fields directly.
                EnableFarmSettingHeader(bindings, "UseFarmSettingsForLicenseServer", panel1);
            }

            // LICENSE SERVER NAME
            IBinding binding = bindings.Add("LicenseServerName", u_txtName, "Text");
            binding.Validate += ServerNameValidator.Validate;
            // The name binding is checked by ServerNameValidator, and its SyncFlag is set to
            // AutoSync.Both.
            binding.SyncFlag = AutoSync.Both;

            // LICENSE SERVER PORT
            binding = bindings.Add("LicenseServerPort", u_portNumber);
            // The port goes through LicenseServerPortValidator for formatting, parsing and
            // validation instead of a plain property binding.
            binding.Format += LicenseServerPortValidator.Format;
            binding.Parse += LicenseServerPortValidator.Parse;
            binding.Validate += LicenseServerPortValidator.Validate;
            // u_txtName already reaches OnLSChanged through InitializeComponent, so after this
            // line edits to either field clear m_continueAnyway.
            u_portNumber.TextChanged += OnLSChanged; //Reset licensed server validated flag if user changes anything

            return bindings;
        }

        protected override bool PreSyncValidate()
        {
            string serverName = u_txtName.Text;
            decimal portNumber = u_portNumber.Value;
            // u_portNumber has a Maximum of 65535, so this range check should never fail; if it
            // does, the assert reports it and the page refuses to sync.
            if ((portNumber < 0) || (portNumber > 65535))
            {
                PSE.Core.ServiceManager.Services.Tracer.Main.Assert(
                    portNumber >= 0 && portNumber <= 65535,
                    "Bug: We shouldn't reach this point with an invalid server port.");
                return false;
            }

            // A blank name is questioned only while the box is enabled. The page continues only
            // when ShowConfirm returns false. That same value goes into m_continueAnyway, so
            // SkipValidationTest will then skip the server check in PostSyncValidate.
            if (u_txtName.Enabled && String.IsNullOrEmpty(serverName))
            {
                m_continueAnyway = !Services.Message.ShowConfirm(
                    this,
                    u_strings["LS_BlankServerName"],
                    u_strings["LS_Title"],
                    CtxButton.No);

                return m_continueAnyway;
            }

            return base.PreSyncValidate();
        }

        /// <summary>
        /// Validates the settings after writing to the model. (saves if Ok is clicked)
        /// </summary>
        /// <returns><b>True</b> if validations succeed, <b>False</b> otherwise. </returns>
        protected override bool PostSyncValidate()
        {
            string txtStatus = String.Empty;
            string serverName = u_txtName.Text;
            // The model's check runs only when SkipValidationTest returns false.
            if (!SkipValidationTest())
            {
                IUseFarmSettings model = (IUseFarmSettings)DataModel;
                // add wait cursor
                Cursor.Current = Cursors.WaitCursor;
                // The cursor is set to the wait cursor around this call and then to Arrow, not
                // back to its previous value.
                LicenseServerStatus status = model.ValidateServerLicense();
                Cursor.Current = Cursors.Arrow;

                if (status == LicenseServerStatus.Valid)
                {
                    // A Valid result sets the flag, so the check is not repeated until the name or
                    // port changes. Control then falls through to base.PostSyncValidate.
                    m_continueAnyway = true;
                }
                else
                {
                    string farmTypeString;

                    // The product name inserted into the message depends on whether the farm's
                    // type includes the IMA flag.
                    if (model.FarmType[ProductTypes.IMA])
                    {
                        farmTypeString = ResString.GetGlobal("$MetaFramePS");
                    }
                    else
                    {
                        farmTypeString = ResString.GetGlobal("$Tarpon_Product_Name");
                    }

                    // For example, an Incompatible status formats "LS_Incompatible" with the
                    // server name and the product name. Unknown formats its message with the
                    // server name only.
                    switch (status)
                    {
                        case LicenseServerStatus.Incompatible:
                            txtStatus = u_strings.Format("LS_Incompatible", serverName, farmTypeString);
                            break;
                        case LicenseServerStatus.Invalid:
                            txtStatus = u_strings.Format("LS_Invalid", serverName, farmTypeString);
                            break;
                        case LicenseServerStatus.Unknown:
                            txtStatus = u_strings.Format("LS_Unknown", serverName);
                            break;
                    }

                    // Here a true answer means keep the setting. The answer is stored so that a
                    // repeated apply does not ask again. This path returns without calling
                    // base.PostSyncValidate.
                    m_continueAnyway = Services.Message.ShowConfirm(this, txtStatus, u_strings["LS_Title"], CtxButton.No);
                    return m_continueAnyway;
                }

            }

            return base.PostSyncValidate();
        }

        /// <summary>
        /// Returns true when the page uses farm settings or is not dirty. Otherwise it returns
        /// whatever m_continueAnyway currently holds.
        /// </summary>
        private bool SkipValidationTest()
        {
            if (IsUsingFarmSettings || (!IsDirty))
            {
                return true;
            }

            return m_continueAnyway;
        }
        #endregion

        #region ===== Control event handlers ======

        /// <summary>
        /// Reset licensed server validated flag if user changes anything
        /// </summary>
        private void OnLSChanged(object sender, EventArgs e)
        {
            // Clearing the flag forces SkipValidationTest to run the license check again on the
            // next apply.
            m_continueAnyway = false;
        }

        #endregion

        #region ====== Boilerplate ======

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LicenseServerPage));
            this.panel1 = new System.Windows.Forms.Panel();
            this.u_portNumber = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_txtName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_strings = new Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_portNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.u_portNumber);
            this.panel1.Controls.Add(this.u_txtName);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // u_portNumber
            // 
            resources.ApplyResources(this.u_portNumber, "u_portNumber");
            this.u_portNumber.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.u_portNumber.Name = "u_portNumber";
            this.u_portNumber.Value = new decimal(new int[] {
            27000,
            0,
            0,
            0});
            // 
            // u_txtName
            // 
            resources.ApplyResources(this.u_txtName, "u_txtName");
            this.u_txtName.Name = "u_txtName";
            this.u_txtName.TextChanged += new System.EventHandler(this.OnLSChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label1.MultiLine = true;
            this.label1.Name = "label1";
            this.label1.TruncatedToolTipText = null;
            this.label1.UnTruncatedToolTipText = null;
            // 
            // u_strings
            // 
            this.u_strings["LS_Title"] = resources.GetString("LS_Title");
            this.u_strings["LS_Incompatible"] = resources.GetString("LS_Incompatible");
            this.u_strings["LS_Invalid"] = resources.GetString("LS_Invalid");
            this.u_strings["LS_Unknown"] = resources.GetString("LS_Unknown");
            this.u_strings["LS_BlankServerName"] = resources.GetString("LS_BlankServerName");
            this.u_strings["LicenseServerDesc_StreamingServer"] = resources.GetString("LicenseServerDesc_StreamingServer");
            // 
            // LicenseServerPage
            // 
            this.Controls.Add(this.panel1);
            this.Name = "LicenseServerPage";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_portNumber)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion ----- Boilerplate -----
        #region ====== Members ======
        /// <summary>
        /// Set by PreSyncValidate, by PostSyncValidate and by a Valid status; cleared by
        /// OnLSChanged.
        /// </summary>
        private bool m_continueAnyway;
        #endregion ----- Members -----

        #region ====== UI Members ======
        private IContainer components;
        private Panel panel1;
        private Label label2;
        private Label label3;
        private TextBox u_txtName;
        private TLabel label1;
        private IntegerUpDown u_portNumber;
        /// <summary>
        /// Holds the localized prompt, title and description strings that InitializeComponent loads
        /// from the resources.
        /// </summary>
        private StringDictionary u_strings;
        #endregion ----- UI Members -----
    }//class
}
