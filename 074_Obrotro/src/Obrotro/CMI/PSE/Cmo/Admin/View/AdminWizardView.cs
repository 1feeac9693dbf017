/*
 * Runs the add-administrator wizard dialog and pushes its result into the wizard model. The
 * constructor only sets up the dialog shell. Act builds the pages, binds three select-user page
 * properties to the model and shows the dialog modally. Only an OK result copies page values into
 * the model and calls Commit, so cancelling writes nothing. While the dialog is open, choosing the
 * custom privilege type adds the permissions page, and any other type removes it.
 */
using System;
using System.Windows.Forms;

using Obrotro.CpsSdk.Common;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;

using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Cmo.Admin.Model;

namespace Obrotro.CMI.PSE.Cmo.Admin.View
{
    public class AdminWizardView : AdminView, IAdminWizardView
    {
        #region Members.
        /// <summary>
        /// Owned by this view and disposed with it, together with the user selection page.
        /// </summary>
        WizardDialog wizard = new WizardDialog();        
        SelectUserPage m_selectUserPage;
        #endregion
        #region Implementation.
        public AdminWizardView() : base()
        {
            InitializeWizard();
        }
        #endregion
        #region Properties.
        /// <summary>
        /// Gets the wizard model associated with this view.
        /// </summary>
        protected IAdminWizardModel WizardModel
        {
            get
            {
                // Null when the base Model does not implement IAdminWizardModel.
                return Model as IAdminWizardModel;
            }
        }
        #endregion
        #region Methods.
        public void Act(IWin32Window window, IAdminWizardModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }
            // Create the controller object for this view.
            AdminController controller = new AdminController();

            // Runs before the pages are built, since the alert-contact check below reads
            // this.Model rather than the parameter.
            Initialize(model, controller);

            m_selectUserPage = new SelectUserPage(this, model.Farm);
            wizard.AddPage(m_selectUserPage);

            // Pages appear in this order: select user, then alert contact only when the farm
            // reports an RM server, then privilege type.
            if (this.Model.Farm.IsRmServerPresentInFarm)
            {
                wizard.AddPage(AlertContactPage);
            }
            wizard.AddPage(PrivTypePage);

            // Each binding pairs a model property with the same-named property on the select user
            // page.
            Bindings.Add("SelectedUsers", m_selectUserPage, "SelectedUsers");
            Bindings.Add("ShowLocalAdmins", m_selectUserPage, "ShowLocalAdmins");
            Bindings.Add("AddLocalAdmins", m_selectUserPage, "AddLocalAdmins");
                     
            if (wizard.ShowDialog(window) == DialogResult.OK)
            {
                // Page values are copied into the model before Commit reads them; without this
                // Commit would use the model's earlier values.
                Bindings.SyncAllData(Core.Interfaces.Sync.WriteToModel);
                model.Commit();
            }
        }
        #endregion
        #region Properties
        public bool EnableNextButton
        {
            set
            {
                wizard.EnableButton(EditorButton.Next, value);
            }
        }
        public override PrivilegeType PrivType
        {
            get
            {
                return base.PrivType;
            }
            set
            {
                base.PrivType = value;
                // Only CustomAdmin shows the permissions page, and switching to any other type
                // hides it again.
                ShowPermissionsPage = (value == PrivilegeType.CustomAdmin);
            }
        }
        #endregion

        #region Private
        bool ShowPermissionsPage
        {
            set
            {
                // Returns early when the page is already in the wanted state, so repeated sets
                // neither add it twice nor try to remove a page that is absent.
                if (wizard.ContainsPage(PermissionsPage) == value)
                    return;

                if (value)
                    wizard.AddPage(PermissionsPage);
                else
                    wizard.RemovePage(PermissionsPage);

                // Refreshes the buttons and steps after the page list changes.
                wizard.UpdateButtonsAndSteps();
            }
        }
        #endregion
        #region Private Methods.
        private void InitializeWizard()
        {
            #region Initialize the Wizard properties.
            wizard.SuspendLayout();;
            string title = ResString.Get(PSESubsystem.ADMIN, "$WizardTitle");
            wizard.Text = title;
            wizard.Title = title;
            wizard.IntroImage = WizardGraphic.WizardCustom1;
            wizard.Name = "AdminWizardView";
            wizard.ShowStepNumbers = false;
            wizard.SizeGripStyle = SizeGripStyle.Hide;
            wizard.Size = WizardDialog.DialogSize(EditorSize.Medium);
            wizard.Load += new EventHandler(AdminWizardView_Load);
            #endregion
            wizard.ResumeLayout(false);
        }
        #endregion
        #region Event Handlers.
        private void AdminWizardView_Load(object sender, EventArgs e)
        {
            // Next starts disabled when the dialog opens and stays so until EnableNextButton is
            // set true.
            EnableNextButton = false;
        }
        #endregion
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (wizard != null)
                    {
                        wizard.Dispose();
                    }
                    if (m_selectUserPage != null)
                    {
                        m_selectUserPage.Dispose();
                    }
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
