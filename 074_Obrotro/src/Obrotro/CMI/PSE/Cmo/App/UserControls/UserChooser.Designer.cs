using System;

using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.UserGroupControl;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.CommonUI;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
using Obrotro.CMI.PSE.Cmo.Farm;

namespace Obrotro.CMI.PSE.Cmo.App.UserControls
{
	public sealed class UserChooser : UserControl, IUserChooser
	{
		private UIController m_uiController;
		private AppDataModel m_dataModel;
		public event EventHandler UsersListChanged;
		private System.ComponentModel.IContainer components;
		public RadioButton explicitRB;
		public RadioButton anonymousRB;
		public UserGroupControl userGroupControl;
        private Panel panel1;

		public UserChooser()
		{
			InitializeComponent();
			CreateUIController();
			m_uiController.InitializeController();

            this.userGroupControl.AllObjects =
                new CollectionOfIIdentity();
            this.userGroupControl.ListDisplayName =
                Obrotro.CMI.PSE.Core.ServiceManager.Services.ResString.GetGlobal("$ConfiguredUsers");
			ButtonHandler.HookAllButtons(this);
		}

		private void CreateUIController()
		{
			m_uiController = new UIController();

            m_uiController.Add(explicitRB, EnableChildrenWhen.Checked)
                .Add(this.userGroupControl);
		}

		#region IUserChooser Members

		public void CreateBindings(DataSourceBindings appCmoBindings, AppDataModel dataModel)
		{
			if (appCmoBindings == null)
				throw new System.ArgumentNullException("appCmoBindings");

            m_dataModel = dataModel;

            appCmoBindings.Add("Anonymous",
                new RadioButton[] { this.anonymousRB, this.explicitRB },
                new object[] { true, false }, true);

            userGroupControl.UsersListChanged += OnUsersListChanged;
		}

		public void UpdateFromModel()
		{
			CollectionOfIIdentity users = m_dataModel.Users;

			if ((users != null) && users.Count > 0)
			{
				this.userGroupControl.AllObjects = users;
			}
		}

		public void SetObjectPickers(CollectionOfIObjectPicker pickers)
		{
			if (pickers == null)
				throw new ArgumentNullException("pickers");

			foreach (IObjectPicker op in pickers)
			{
				IPseObjectPicker pso = op as IPseObjectPicker;
				pso.Parent = this.userGroupControl;
			}

			this.userGroupControl.ObjectPickerCollection = pickers;
		}

		public bool CommitToModel(bool showUI)
		{
            if (this.anonymousRB.Checked)
            {
                m_dataModel.Users = null;
            }
            else
            {
                if ((this.userGroupControl.AllObjects == null) ||
                    (this.userGroupControl.AllObjects.Count == 0))
                {
                    if (showUI && !Core.ServiceManager.Services.Message.ShowConfirm(
                        this, Core.ServiceManager.Resources.PSESubsystem.App,
                        "$WarningNoUsersText", "$WarningNoUsersTitle",
                        Obrotro.WinFormsControls.Forms.CtxButton.No))
                    {
                        return false;
                    }
                }

                // store the users
                m_dataModel.Users = userGroupControl.AllObjects;
            }
			return true;
		}

		public bool IsVisible
		{
			get { return Visible; }
			set { Visible = value; }
		}

		#endregion

        void OnUsersListChanged(object sender, EventArgs e)
        {
			CollectionOfIIdentity users = this.userGroupControl.AllObjects;
			this.m_dataModel.VerifyUsers(this, users);
			this.userGroupControl.AllObjects = users;

            if (this.UsersListChanged != null)
                this.UsersListChanged(sender, e);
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
            this.explicitRB = new System.Windows.Forms.RadioButton();
            this.anonymousRB = new System.Windows.Forms.RadioButton();
            this.userGroupControl = new Obrotro.CMI.CmiLib.CustomControls.UserGroupControl.UserGroupControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // explicitRB
            // 
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserChooser));
            resources.ApplyResources(this.explicitRB, "explicitRB");
            this.explicitRB.Name = "explicitRB";
            this.explicitRB.TabStop = true;
            this.explicitRB.UseVisualStyleBackColor = true;
            // 
            // anonymousRB
            // 
            resources.ApplyResources(this.anonymousRB, "anonymousRB");
            this.anonymousRB.Name = "anonymousRB";
            this.anonymousRB.TabStop = true;
            this.anonymousRB.UseVisualStyleBackColor = true;
            // 
            // userGroupControl
            // 
            resources.ApplyResources(this.userGroupControl, "userGroupControl");
            this.userGroupControl.MultiSelect = true;
            this.userGroupControl.Name = "userGroupControl";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.userGroupControl);
            this.panel1.Name = "panel1";
            // 
            // UserChooser
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.explicitRB);
            this.Controls.Add(this.anonymousRB);
            this.Name = "UserChooser";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
	}
}
