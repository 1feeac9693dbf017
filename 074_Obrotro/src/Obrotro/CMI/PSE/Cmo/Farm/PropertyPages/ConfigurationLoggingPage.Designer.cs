using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.CommonUI;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages
{
	public class ConfigurationLoggingPage : ValidatingPageBase
	{
        private UIController m_uiController;
        private IConfigurationLoggingInfo m_configInfo;
        private FarmPropertyModel m_model;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button u_btnConfigureDatabase;
        private System.Windows.Forms.Label u_connectionType;
        private Obrotro.WinFormsControls.Forms.TLabel label1;
        private System.Windows.Forms.CheckBox u_cbAllowFarmChanges;
        private Obrotro.WinFormsControls.Forms.TLabel label3;
        private System.Windows.Forms.CheckBox u_cbEnableLogging;
        private System.Windows.Forms.CheckBox u_cbAskForCredentials;
        private System.Windows.Forms.TextBox u_txtConnectionType;

        public static string Id {
            get { return "PSE:FarmWide:ConfigurationLog"; }
        }

        public ConfigurationLoggingPage()
            : base(Id)
		{
			InitializeComponent();
			CreateUIController();

            if (Core.Extension.CMIExtension.ExtensionMode ==
                PSE.Core.Extension.ExtensionMode.StreamingServer)
            {
                this.PropertyPageDescription =
                    Core.ServiceManager.Services.ResString.Get(
                    PSESubsystem.Farm,
                    "$ConfigLoggingDesc_StreamingServer");
            }
		}

        public override bool CanIncludePage(IDataModel dataModel)
        {
            FarmPropertyModel model = (FarmPropertyModel)dataModel;
            return LicensableFeature.AdministratorAuditLogging.IsSupportedOn(dataModel) && model.CanEditConfigurationLogSettings;
        }

		private void CreateUIController()
		{
			m_uiController = new UIController();

			m_uiController.Add( u_cbEnableLogging, EnableChildrenWhen.Checked)
				.Add(u_cbAllowFarmChanges);

			m_uiController.InitializeController();
		}

        protected override DataSourceBindings CreateBindings()
		{
			m_model = (FarmPropertyModel)DataModel;
			m_configInfo = m_model.ConfigurationLoggingInfo;
            DataSourceBindings bindings = new DataSourceBindings(typeof(FarmPropertyModel));

            UpdateConnectionType();
            bindings.Add("ConfigurationLoggingEnabled", u_cbEnableLogging, "Checked");
            bindings.Add("AllowChangesWhileDisconnected", u_cbAllowFarmChanges, "Checked");
            bindings.Add("RequireCredentialsOnClearLog", u_cbAskForCredentials, "Checked");
            return bindings;
        }

        private void UpdateConnectionType()
		{
			string dbType = string.Empty;
            bool enableEvents = true;
			switch (m_configInfo.DatabaseType)
			{
				case DatabaseType.Unknown:
                    enableEvents = false;
					dbType = Core.ServiceManager.Services.ResString.Get(
                        PSESubsystem.Farm, "$DatabaseType_Unknown");
					break;

                case DatabaseType.Sql:
					dbType = Core.ServiceManager.Services.ResString.Get(
                        PSESubsystem.Farm, "$DatabaseType_Sql");
					break;

				case DatabaseType.Oracle:
					dbType = Core.ServiceManager.Services.ResString.Get(
                        PSESubsystem.Farm, "$DatabaseType_Oracle");
					break;

				case DatabaseType.DB2:
					dbType = Core.ServiceManager.Services.ResString.Get(
                        PSESubsystem.Farm, "$DatabaseType_DB2");
					break;
			}
			u_txtConnectionType.Text = dbType;

            u_cbEnableLogging.Enabled = enableEvents;
            u_cbAskForCredentials.Enabled = enableEvents;
        }

		private void u_btnConfigureDatabase_Click(object sender, EventArgs e)
		{
			PSE.Cmo.Farm.AuditLog.Wizard.Wizard wiz = new PSE.Cmo.Farm.AuditLog.Wizard.Wizard(this.m_configInfo);
			
			wiz.ShowDialog(this);
			if (wiz.DialogResult == DialogResult.OK)
			{
				UpdateConnectionType();
				m_model.ConfigurationLoggingInfo = m_configInfo;
                this.IsDirty = true;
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

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationLoggingPage));
            this.u_txtConnectionType = new System.Windows.Forms.TextBox();
            this.u_btnConfigureDatabase = new System.Windows.Forms.Button();
            this.u_connectionType = new System.Windows.Forms.Label();
            this.label1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_cbAllowFarmChanges = new System.Windows.Forms.CheckBox();
            this.label3 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_cbEnableLogging = new System.Windows.Forms.CheckBox();
            this.u_cbAskForCredentials = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // u_txtConnectionType
            // 
            resources.ApplyResources(this.u_txtConnectionType, "u_txtConnectionType");
            this.u_txtConnectionType.Name = "u_txtConnectionType";
            this.u_txtConnectionType.ReadOnly = true;
            // 
            // u_btnConfigureDatabase
            // 
            resources.ApplyResources(this.u_btnConfigureDatabase, "u_btnConfigureDatabase");
            this.u_btnConfigureDatabase.Name = "u_btnConfigureDatabase";
            this.u_btnConfigureDatabase.UseVisualStyleBackColor = true;
            this.u_btnConfigureDatabase.Click += new System.EventHandler(this.u_btnConfigureDatabase_Click);
            // 
            // u_connectionType
            // 
            resources.ApplyResources(this.u_connectionType, "u_connectionType");
            this.u_connectionType.Name = "u_connectionType";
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
            // u_cbAllowFarmChanges
            // 
            resources.ApplyResources(this.u_cbAllowFarmChanges, "u_cbAllowFarmChanges");
            this.u_cbAllowFarmChanges.Name = "u_cbAllowFarmChanges";
            this.u_cbAllowFarmChanges.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.SystemColors.Control;
            this.label3.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label3.MultiLine = true;
            this.label3.Name = "label3";
            this.label3.TruncatedToolTipText = null;
            this.label3.UnTruncatedToolTipText = null;
            // 
            // u_cbEnableLogging
            // 
            resources.ApplyResources(this.u_cbEnableLogging, "u_cbEnableLogging");
            this.u_cbEnableLogging.Name = "u_cbEnableLogging";
            this.u_cbEnableLogging.UseVisualStyleBackColor = true;
            // 
            // u_cbAskForCredentials
            // 
            resources.ApplyResources(this.u_cbAskForCredentials, "u_cbAskForCredentials");
            this.u_cbAskForCredentials.Name = "u_cbAskForCredentials";
            this.u_cbAskForCredentials.UseVisualStyleBackColor = true;
            // 
            // ConfigurationLoggingPage
            // 
            this.Controls.Add(this.u_txtConnectionType);
            this.Controls.Add(this.u_cbEnableLogging);
            this.Controls.Add(this.u_btnConfigureDatabase);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.u_connectionType);
            this.Controls.Add(this.u_cbAllowFarmChanges);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.u_cbAskForCredentials);
            this.Name = "ConfigurationLoggingPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
	}
}
