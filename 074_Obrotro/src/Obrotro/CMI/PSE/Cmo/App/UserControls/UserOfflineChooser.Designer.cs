using System;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.UserGroupControl;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.CommonUI;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;
using Obrotro.CMI.PSE.Cmo.Farm;

namespace Obrotro.CMI.PSE.Cmo.App.UserControls
{
	public class UserOfflineChooser : UserControl, IUserChooser
	{
		private AppDataModel m_dataModel;
		public event EventHandler UsersListChanged;
		private System.ComponentModel.IContainer components;
		protected UserGroupControl userGroupControl;
		private Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel offlineHelpLbl;
        private Button configureOfflineButton;
        private Core.CommonUI.Controls.StringDictionary strings;

		public UserOfflineChooser()
		{
			InitializeComponent();
			ButtonHandler.HookAllButtons(this);
            this.userGroupControl.AllObjects =
                new CollectionOfIIdentity();
            this.userGroupControl.ListDisplayName =
                Obrotro.CMI.PSE.Core.ServiceManager.Services.ResString.GetGlobal("$ConfiguredUsers");
		}

		#region IUserChooser Members

		public void CreateBindings(DataSourceBindings appCmoBindings, AppDataModel dataModel)
		{
            m_dataModel = dataModel;
            userGroupControl.UsersListChanged += OnUsersListChanged;
		}

		public void UpdateFromModel()
		{
			CollectionOfIIdentity users = m_dataModel.Users;

			if ((users != null) && users.Count > 0)
			{
                userGroupControl.AllObjects = users;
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

			return true;
		}

		public bool IsVisible
		{
			get { return Visible; }
			set { Visible = value; }
		}

		#endregion

        private void OnUsersListChanged(object sender, EventArgs e)
        {
            CollectionOfIIdentity users = this.userGroupControl.AllObjects;
            this.m_dataModel.VerifyUsers(this, users);
            this.userGroupControl.AllObjects = users;

            if (this.UsersListChanged != null)
                this.UsersListChanged(sender, e);
        }

        private void configureOfflineButton_Click(object sender, EventArgs e)
        {
            CollectionOfICmo cmos = new CollectionOfICmo();
            cmos.Add(this.m_dataModel.Farm);
            try
            {
                this.m_dataModel.Farm.Refresh();
            }
            catch(Exception ex)
            {
                Core.ServiceManager.Services.Exception.DisplayExceptionError(
                    this, ex, strings["ErrorReadingOfflineUsersText"],
                    strings["ErrorOfflineUsersTitle"]);
                return;
            }

            FarmPropertyModel model = FarmPropertyModel.CreateInstance(cmos);
            model.SaveState();
            try
            {
                Dialog.FarmOfflineLicenseUsersDialog dialog =
                    new Cmo.App.Dialog.FarmOfflineLicenseUsersDialog();
                dialog.DataModel = model;

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    dialog.CommitToModel();
                    try
                    {
                        model.Commit();
                    }
                    catch 
                    {
                        model.Rollback(); 
                        throw;
                    }
                }
                else
                {
                    model.RestoreState();
                }
            }
            catch(Exception ex)
            {
                model.RestoreState();

                Core.ServiceManager.Services.Exception.DisplayExceptionError(
                    this, ex, strings["ErrorWritingOfflineUsersText"],
                    strings["ErrorOfflineUsersTitle"]);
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserOfflineChooser));
            this.userGroupControl = new Obrotro.CMI.CmiLib.CustomControls.UserGroupControl.UserGroupControl();
            this.offlineHelpLbl = new Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel(this.components);
            this.configureOfflineButton = new System.Windows.Forms.Button();
            this.strings = new Core.CommonUI.Controls.StringDictionary();
            this.SuspendLayout();
            // 
            // userGroupControl
            // 
            resources.ApplyResources(this.userGroupControl, "userGroupControl");
            this.userGroupControl.ListDisplayName = "Configured &items:";
            this.userGroupControl.MultiSelect = true;
            this.userGroupControl.Name = "userGroupControl";
            // 
            // offlineHelpLbl
            // 
            resources.ApplyResources(this.offlineHelpLbl, "offlineHelpLbl");
            this.offlineHelpLbl.Name = "offlineHelpLbl";
            this.offlineHelpLbl.TabStop = true;
            this.offlineHelpLbl.UseCompatibleTextRendering = true;
            // 
            // configureOfflineButton
            // 
            resources.ApplyResources(this.configureOfflineButton, "configureOfflineButton");
            this.configureOfflineButton.Name = "configureOfflineButton";
            this.configureOfflineButton.UseVisualStyleBackColor = true;
            this.configureOfflineButton.Click += new System.EventHandler(this.configureOfflineButton_Click);
            // 
            // Strings
            // 
            this.strings["ErrorReadingOfflineUsersText"] = resources.GetString("ErrorReadingOfflineUsersText");
            this.strings["ErrorWritingOfflineUsersText"] = resources.GetString("ErrorWritingOfflineUsersText");
            this.strings["ErrorOfflineUsersTitle"] = resources.GetString("ErrorOfflineUsersTitle");
            // 
            // UserOfflineChooser
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.configureOfflineButton);
            this.Controls.Add(this.offlineHelpLbl);
            this.Controls.Add(this.userGroupControl);
            this.Name = "UserOfflineChooser";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
		}
	}
}
