/*
 * Edits SNMP session traps: a master checkbox, four trap checkboxes, and a session-limit count
 * ranging from 1 to 65535. For a server model, inclusion requires the ManageSnmp permission on its
 * server. For any other model it requires CanEditSettings. In both cases the edition must support
 * the SnmpSupport feature. A UIController ties control enabling to the checkboxes, the master over
 * the four traps and the session-limit trap over the count. CreateBindings binds each control to a
 * model property, and edits to the count mark the page dirty.
 */
#region =========== NAMESPACE AND IMPORTS ============
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CpsSdk.Common;
#endregion

namespace Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties
{
    public class SnmpPage : UseFarmPageBase
    {
        #region ====== Constructors ======
       
        /// <summary>
        /// Constructor
        /// </summary>
        public SnmpPage()
            :base("PSE:ServerDefault:SNMP")
        {
            InitializeComponent();
            // The controller is set up after InitializeComponent because it refers to controls
            // that are created there.
            InitializeUIController();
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
                throw new ArgumentNullException("dataModel");
            }

            //hide if server cannot configure SNMP traps
            ServerPropertyModel serverDataModel = dataModel as ServerPropertyModel;            
            // For server models the ManageSnmp permission takes the place of the CanEditSettings
            // check. Both paths still have to pass the license test below.
            if (serverDataModel!= null)
            {
                ServerCmo server = serverDataModel.Server;
                if(! server.HasPermission( AdminTask.ManageSnmp))
                {
                    return(false);
                }                
            }
            else if(!((IUseFarmSettings)dataModel).CanEditSettings)
            {
                return(false);
            }


            //hide if license doesn't support it
            return (LicensableFeature.SnmpSupport.IsSupportedOn(                                     
                    (ISupportEditionChecks)dataModel));
        }
        #endregion ----- IPropertyPage Members -----

        #region ====== Protected members ======
        /// <summary>
        /// Initializes the UIController
        /// </summary>
        private void InitializeUIController()
        {
            // With EnableChildrenWhen.Checked, the four trap checkboxes added here follow the
            // checked state of u_cbTrapsEnabled.
            UIController.Add(
                u_cbTrapsEnabled,
                EnableChildrenWhen.Checked)
                    .Add(u_cbLogonTrap)
                    .Add(u_cbLogoffTrap)
                    .Add(u_cbDisconnectTrap)
                    .Add(u_cbSessionLimitTrap);
            //sub controllers
            UIController.Add(u_cbSessionLimitTrap, EnableChildrenWhen.Checked)
                    .Add(u_sessionLimit);

            // Called once, after every parent and child has been registered.
            UIController.InitializeController();

        }

        /// <summary>
        /// Creates binding between the property model and the dialog page
        /// </summary>
        protected override DataSourceBindings CreateBindings()
        {
            IDataModel dataModel = DataModel;
            bool isAServer = dataModel is ServerPropertyModel;
            DataSourceBindings bindings = new DataSourceBindings(typeof(UseFarmSettingsPropertyModelBase));
            if(isAServer)
            {
                // Only server models get the "UseFarmSettingsForSnmpTraps" header over panel1.
                EnableFarmSettingHeader(bindings, "UseFarmSettingsForSnmpTraps", panel1);
            }
            bindings.Add("SessionTrapsEnabled", u_cbTrapsEnabled, "Checked");
            bindings.Add("LogonTrap", u_cbLogonTrap, "Checked");
            bindings.Add("LogoffTrap", u_cbLogoffTrap, "Checked");
            bindings.Add("DisconnectTrap", u_cbDisconnectTrap, "Checked");
            bindings.Add("SessionLimitReached", u_cbSessionLimitTrap, "Checked");
            // The count is bound without a property name. Its range of 1 to 65535 comes from the
            // designer settings.
            bindings.Add("SessionLimitPerServer", u_sessionLimit);
            // Typing in the count box sets IsDirty directly through SetDirty, so an edited count
            // counts as a change to save.
            u_sessionLimit.TextChanged += SetDirty;            
            return (bindings);

        }

        /// <summary>
        /// Makes the page dirty so that the contents get saved
        /// </summary>
        private void SetDirty(object sender, EventArgs e)
        {
            // Sets the base class flag that other pages read in their validation, for example
            // through SkipValidationTest.
            IsDirty = true;
        }

        #endregion ----- Protected members -----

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SnmpPage));
            this.panel1 = new System.Windows.Forms.Panel();
            this.u_gbTraps = new System.Windows.Forms.GroupBox();
            this.u_sessionLimit = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.u_cbSessionLimitTrap = new System.Windows.Forms.CheckBox();
            this.u_cbDisconnectTrap = new System.Windows.Forms.CheckBox();
            this.u_cbLogoffTrap = new System.Windows.Forms.CheckBox();
            this.u_cbLogonTrap = new System.Windows.Forms.CheckBox();
            this.u_cbTrapsEnabled = new System.Windows.Forms.CheckBox();
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panel1.SuspendLayout();
            this.u_gbTraps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_sessionLimit)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.u_gbTraps);
            this.panel1.Controls.Add(this.u_cbTrapsEnabled);
            this.panel1.Controls.Add(this.label1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // u_gbTraps
            // 
            resources.ApplyResources(this.u_gbTraps, "u_gbTraps");
            this.u_gbTraps.Controls.Add(this.u_sessionLimit);
            this.u_gbTraps.Controls.Add(this.u_cbSessionLimitTrap);
            this.u_gbTraps.Controls.Add(this.u_cbDisconnectTrap);
            this.u_gbTraps.Controls.Add(this.u_cbLogoffTrap);
            this.u_gbTraps.Controls.Add(this.u_cbLogonTrap);
            this.u_gbTraps.Name = "u_gbTraps";
            this.u_gbTraps.TabStop = false;
            // 
            // u_sessionLimit
            // 
            resources.ApplyResources(this.u_sessionLimit, "u_sessionLimit");
            this.u_sessionLimit.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.u_sessionLimit.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.u_sessionLimit.Name = "u_sessionLimit";
            this.u_sessionLimit.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // u_cbSessionLimitTrap
            // 
            resources.ApplyResources(this.u_cbSessionLimitTrap, "u_cbSessionLimitTrap");
            this.u_cbSessionLimitTrap.Name = "u_cbSessionLimitTrap";
            this.u_cbSessionLimitTrap.UseVisualStyleBackColor = true;
            // 
            // u_cbDisconnectTrap
            // 
            resources.ApplyResources(this.u_cbDisconnectTrap, "u_cbDisconnectTrap");
            this.u_cbDisconnectTrap.Name = "u_cbDisconnectTrap";
            this.u_cbDisconnectTrap.UseVisualStyleBackColor = true;
            // 
            // u_cbLogoffTrap
            // 
            resources.ApplyResources(this.u_cbLogoffTrap, "u_cbLogoffTrap");
            this.u_cbLogoffTrap.Name = "u_cbLogoffTrap";
            this.u_cbLogoffTrap.UseVisualStyleBackColor = true;
            // 
            // u_cbLogonTrap
            // 
            resources.ApplyResources(this.u_cbLogonTrap, "u_cbLogonTrap");
            this.u_cbLogonTrap.Name = "u_cbLogonTrap";
            this.u_cbLogonTrap.UseVisualStyleBackColor = true;
            // 
            // u_cbTrapsEnabled
            // 
            resources.ApplyResources(this.u_cbTrapsEnabled, "u_cbTrapsEnabled");
            this.u_cbTrapsEnabled.Name = "u_cbTrapsEnabled";
            this.u_cbTrapsEnabled.UseVisualStyleBackColor = true;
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
            // SnmpPage
            // 
            this.Controls.Add(this.panel1);
            this.Name = "SnmpPage";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.panel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panel1.ResumeLayout(false);
            this.u_gbTraps.ResumeLayout(false);
            this.u_gbTraps.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_sessionLimit)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion ----- Boilerplate -----
        #region ====== UI Members ======
        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private IContainer components;
        private Panel panel1;
        private CheckBox u_cbTrapsEnabled;
        private TLabel label1;
        private GroupBox u_gbTraps;
        private IntegerUpDown u_sessionLimit;
        private CheckBox u_cbSessionLimitTrap;
        private CheckBox u_cbDisconnectTrap;
        private CheckBox u_cbLogoffTrap;
        private CheckBox u_cbLogonTrap;

        #endregion ----- UI Members -----
    }//class
} //ns
