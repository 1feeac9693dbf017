/*
 * A wizard page that lists the security roles returned by the Get-WFSRole cmdlet so the user can
 * pick roles to apply or remove. Initialize must run before the page loads, because the Loaded
 * handler reads the SecurityRoleWizard it stores. Loading fills the list through an in-process
 * PowerShell runspace, preselecting roles already in SelectedRoles. Each selection change copies
 * the selected roles back to SelectedRoles and asks WizardManager to refresh the button states.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

using UIHelper;
using Obrotro.WorkflowStudio.Services.WorkflowContracts;

namespace WFSManagementUI
{
    /// <summary>
    /// Interaction logic for SecurityRolesSelectionPage.xaml
    /// </summary>
    public partial class SecurityRolesSelectionPage : Page, IWizardPage
    {
        WizardManager wizardManager;
        SecurityRoleWizard securityRoleWizard;
        /// <summary>
        /// Raised while the list is filled, so selection changes caused by preselecting items do
        /// not overwrite SelectedRoles.
        /// </summary>
        bool populatingMasterList;
        bool canGoBack;
        bool canGoNext;
        bool canFinish;

        public SecurityRolesSelectionPage()
        {
            InitializeComponent();
            // Back is always allowed from this page.
            canGoBack = true;
            this.Loaded += new RoutedEventHandler(RolesSelectionPage_Loaded);
        }

        void RolesSelectionPage_Loaded(object sender, RoutedEventArgs e)
        {
            RolesList.SelectionChanged += new SelectionChangedEventHandler(RolesList_SelectionChanged);
            
            // This below needs to be done first, because we're binding the managed list to the UI list
            // and if done the other way around, we lose the selection.
            PopulateMasterRolesList();

            // Finally we update the buttons using the managed list.
            UpdateButtons();
        }

        void RolesList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!populatingMasterList)
            {
                // SelectedRoles is rebuilt from scratch, so it always mirrors the list's current
                // selection.
                securityRoleWizard.SelectedRoles.Clear();

                // add every checked Role to the master list
                foreach (ListBoxItem item in RolesList.SelectedItems)
                {
                    securityRoleWizard.SelectedRoles.Add(item.Content.ToString());
                }
            }

            UpdateButtons();
        }
        
        /// <summary>
        /// Compares names case-insensitively in the current UI culture, so admin matches Admin.
        /// </summary>
        bool IsRoleSelected(string role)
        {
            // This will preselect any roles which are already assigned on the remote server.
            if (securityRoleWizard.SelectedRoles.Count > 0)
            {
                foreach (string str in securityRoleWizard.SelectedRoles)
                {
                    if (string.Compare(str, role, true, CultureInfo.CurrentUICulture) == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        bool PopulateMasterRolesList()
        {
            bool success = false;
            populatingMasterList = true;

            // With no servers, the list is left as it is and false is returned.
            if (securityRoleWizard.Servers.Count == 0)
            {
                return success;
            }

            try
            {
                RolesList.Items.Clear();

                // Create a configuration for loading the hosted WFS snapin
                RunspaceConfiguration runspaceConfiguration = RunspaceConfiguration.Create();
                // Add the WFS snapin
                PSSnapInException snapInException = null;

                // A snap-in load failure that throws ends in the catch below, which shows the
                // error.
                runspaceConfiguration.AddPSSnapIn("Obrotro.WorkflowStudio.Cmdlets", out snapInException);

                Runspace runspace = RunspaceFactory.CreateRunspace(runspaceConfiguration);
                runspace.Open();

                // Create a pipeline for executing Get-WFSRole
                Pipeline pipeline = runspace.CreatePipeline();
                System.Collections.ObjectModel.Collection<System.Management.Automation.PSObject> roles = null;
                // Create the command.  
                System.Management.Automation.Runspaces.Command getRoleInfo = new Command("Get-WFSRole");

                // Add it to the pipeline  
                pipeline.Commands.Add(getRoleInfo);
                // Invoke the pipeline  
                roles = pipeline.Invoke();

                foreach (System.Management.Automation.PSObject role in roles)
                {
                    // Cast PSObject BaseObject with GALRETIARoleInfo for easier coding
                    GALRETIARoleInfo cROLES = role.BaseObject as GALRETIARoleInfo;

                    // Objects that are not GALRETIARoleInfo are skipped.
                    if (cROLES != null)
                    {
                        ListBoxItem roleItem = new ListBoxItem();

                        roleItem.Content = cROLES.RoleName;
                        // IsSelected is set while populatingMasterList is raised, so the
                        // SelectionChanged handler leaves SelectedRoles untouched.
                        roleItem.IsSelected = IsRoleSelected(cROLES.RoleName);

                        RolesList.Items.Add(roleItem);
                    }
                }

                success = true;
            }
            catch (Exception ex)
            {
                // Any failure shows a message built from the exception text, leaves the list with
                // whatever was added so far and returns false.
                string message = string.Format(CultureInfo.InvariantCulture, Properties.Resources.CannotGetRolesListMessage, ex.Message);
                MessageBox.Show(message, Properties.Resources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                populatingMasterList = false;
            }

            return success;
        }

        #region IWizardPage Members

        public void SaveState()
        {
        }
        
        /// <summary>
        /// Only the first call takes effect; extraData must be a SecurityRoleWizard, and IsAddMode
        /// picks the apply or remove header.
        /// </summary>
        public void Initialize(WizardManager wizard, object extraData)
        {
            if (wizardManager == null)
            {
                wizardManager = wizard;
                securityRoleWizard = (SecurityRoleWizard)extraData;
                if (securityRoleWizard.IsAddMode)
                {
                    HeaderText.Text = Properties.Resources.SelectRolesMessageToApply;
                }
                else
                {
                    HeaderText.Text = Properties.Resources.SelectRolesMessageToRemove;
                }
            }
        }

        public bool CanGoBack
        {
            get
            {
                return canGoBack;
            }
        }

        public bool CanGoNext
        {
            get
            {
                return canGoNext;
            }
        }

        public bool CanFinish
        {
            get
            {
                return canFinish;
            }
        }

        public bool CanCancel
        {
            get
            {
                return true;
            }
        }

        #endregion


        /// <summary>
        /// Finish is always disabled here, and Next is enabled only when at least one role is
        /// selected; WizardManager then reads these flags through the Can properties.
        /// </summary>
        void UpdateButtons()
        {
            canFinish = false;

            // you must have at least one role selected
            if (RolesList.SelectedItems.Count > 0)
            {
                canGoNext = true;
            }
            else
            {
                canGoNext = false;
            }

            wizardManager.UpdateButtonStates();
        }
    }
}
