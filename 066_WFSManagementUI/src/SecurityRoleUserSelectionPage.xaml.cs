using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;

using UIHelper;
using Obrotro.WorkflowStudio.CustomActivities.Editors;

namespace WFSManagementUI
{
    //Interaction logic for SecurityRoleUserSelectionPage.xaml
    public partial class SecurityRoleUserSelectionPage : Page, IWizardPage
    {
        //Wizard manager. This will be passed from the wizard when
        //the page is displayed
        private WizardManager wizardManager = null;
        private SecurityRoleWizard securityRoleWizard = null;

        private bool canGoBack;
        private bool canGoNext;
        private bool canFinish;

        /// <summary>
        /// The users list holds ADsPath strings, and SelectedUsers on the wizard holds the
        /// ADObjects behind them.
        /// </summary>
        public SecurityRoleUserSelectionPage()
        {
            InitializeComponent();

            //set the focus on the user list
            this.UsersList.Focus();

            // The Loaded handler needs securityRoleWizard and wizardManager, so Initialize must
            // run before the page loads.
            this.Loaded += new RoutedEventHandler(UserSelectionPage_Loaded);
        }

        //User selection page loaded
        void UserSelectionPage_Loaded(object sender, RoutedEventArgs e)
        {
            this.RefreshList();
            this.UpdateButtons();
        }

        //User Exists
        private bool UserExists(ADObject user)
        {
            foreach (ADObject specifiedUser in this.securityRoleWizard.SelectedUsers)
            {
                if (string.Compare(specifiedUser.ADsPath,user.ADsPath, true, System.Globalization.CultureInfo.CurrentUICulture) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        //Add clicked
        private void AddClicked(object sender, RoutedEventArgs e)
        {
            //Show user selector
            SecurityUtils handler = new SecurityUtils(this.securityRoleWizard.MainWindow);
            // A null result means the picker was cancelled. Users already chosen are skipped, so
            // SelectedUsers has no duplicate paths.
            ADObject[] specifiedUsers =  handler.SelectUsers(this.securityRoleWizard);

            //Add the specified users unless the user cancelled
            if (specifiedUsers != null)
            {
                foreach (ADObject specifiedUser in specifiedUsers)
                {
                    if(!UserExists(specifiedUser))
                    {
                        this.securityRoleWizard.SelectedUsers.Add(specifiedUser);
                    }
                }
                this.RefreshList();
            }

            // Runs even after a cancel, so the wizard buttons always match the list.
            this.UpdateButtons();
        }

        //Refresh List
        private void RefreshList()
        {
            // The list is rebuilt from SelectedUsers, and the first entry is selected so Remove
            // has a target.
            this.UsersList.Items.Clear();
            foreach (ADObject user in this.securityRoleWizard.SelectedUsers)
            {
                this.UsersList.Items.Add(user.ADsPath);
            }
            if (this.UsersList.Items.Count > 0)
            {
                this.UsersList.SelectedIndex = 0;
            }
        }


        //Remove clicked
        private void RemoveClicked(object sender, RoutedEventArgs e)
        {
            //No item slected
            if(this.UsersList.SelectedItems.Count == 0)
            {
                return;
            }

            // The list shows ADsPath strings, so removal finds the matching user by path. Only the
            // first match is removed, and the list allows one selection at a time.
            string selectedUser = this.UsersList.SelectedItem.ToString();

            //Remove from the selected users
            for (int i = 0; i < this.securityRoleWizard.SelectedUsers.Count; i++)
            {
                string user = this.securityRoleWizard.SelectedUsers[i].ADsPath;
                if (string.Compare(user, selectedUser, true, System.Globalization.CultureInfo.CurrentUICulture) == 0)
                {
                    this.securityRoleWizard.SelectedUsers.RemoveAt(i);
                    break;
                }
            }
            this.RefreshList();

            this.UpdateButtons();
        }

        //Save State
        public void SaveState()
        {
        }

        //Initialize the page
        public void Initialize(WizardManager wizard, object extraData)
        {
            //if wizardManager is not set, it means it is the first time 
            //the page is being initialized 
            if (this.wizardManager == null)
            {
                this.wizardManager = wizard;

                //Record the extra data. In this case, it is a reference to the SecurityRoleWizard
                this.securityRoleWizard = (SecurityRoleWizard)extraData;

                if (this.securityRoleWizard.IsAddMode)
                {
                    HeaderText.Text = WFSManagementUI.Properties.Resources.SpecifyUsersToAddSelectedServers;
                }
                else
                {
                    HeaderText.Text = WFSManagementUI.Properties.Resources.SpecifyUsersToRemoveSelectedServers;
                }
            }
        }

        //Can go back
        public bool CanGoBack
        {
            get
            {
                return this.canGoBack;
            }
        }

        //Can go next
        public bool CanGoNext
        {
            get
            {
                return this.canGoNext;
            }
        }

        //Can finish
        public bool CanFinish
        {
            get
            {
                return this.canFinish;
            }
        }

        //Can cancel
        public bool CanCancel
        {
            get
            {
                return true;
            }
        }

        //Update buttons
        private void UpdateButtons()
        {
            // Back and Finish are never offered from this page. Next and Remove both need at least
            // one user.
            this.canFinish = false;
            this.canGoBack = false;

            if (UsersList.Items.Count > 0)
            {
                //Go Next and enable remove button
                this.canGoNext = true;
                this.Remove.IsEnabled = true;
            }
            else
            {
                //Cant Go Next and disable the remove button
                this.canGoNext = false;
                this.Remove.IsEnabled = false;
            }

            // Asks the wizard to read CanGoBack, CanGoNext and CanFinish again after they change.
            this.wizardManager.UpdateButtonStates();
        }
    }
}
